// Stand-in for DevExpress, written from the callers in the first commit: owns the bars and items of a form.
// Once initialised (EndInit) and whenever bars or dock controls change, it puts each bar's ToolStrip into the
// BarDockControl of the bar's side (making one on Form if the form has none there), and it raises ItemClick
// for every item click. As an IDXMenuManager it shows editors' menus as context menus.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    [ToolboxItem(true)]
    public class BarManager : Component, ISupportInitialize, IDXMenuManager
    {
        private readonly Bars bars;
        private readonly BarItems items;
        private readonly BarDockControls dockControls;
        private readonly RepositoryItemCollection repositoryItems;
        private Control form;
        private int initCount;
        private readonly System.Collections.Generic.Dictionary<Control, MouseEventHandler> contextMenus = new System.Collections.Generic.Dictionary<Control, MouseEventHandler>();

        public BarManager()
        {
            bars = new Bars(this);
            items = new BarItems(this);
            dockControls = new BarDockControls(this);
            repositoryItems = new RepositoryItemCollection(this);
        }

        public BarManager(IContainer container)
            : this()
        {
            container?.Add(this);
        }

        /// <summary>The form (or user control) whose sides the bars dock to.</summary>
        public Control Form
        {
            get { return form; }
            set { form = value; LayoutBars(); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Bars Bars { get { return bars; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public BarItems Items { get { return items; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public BarDockControls DockControls { get { return dockControls; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemCollection RepositoryItems { get { return repositoryItems; } }

        /// <summary>An ImageList or ImageCollection that items with an ImageIndex take their glyph from.</summary>
        public object Images { get; set; }

        public int MaxItemId { get; set; }
        public bool AllowCustomization { get; set; } = true;
        public bool AllowQuickCustomization { get; set; } = true;
        public bool AllowMoveBarOnToolbar { get; set; } = true;
        public bool AllowShowToolbarsPopup { get; set; } = true;
        public bool AllowItemAnimatedHighlighting { get; set; } = true;
        public bool ShowFullMenus { get; set; }
        public bool UseAltKeyForMenu { get; set; } = true;
        public bool UseF10KeyForMenu { get; set; } = true;

        /// <summary>Raised after the ItemClick of any item of this manager.</summary>
        public event ItemClickEventHandler ItemClick;

        public void BeginInit()
        {
            initCount++;
        }

        public void EndInit()
        {
            if (initCount > 0) initCount--;
            LayoutBars();
        }

        /// <summary>Makes a right click on the control open the popup menu at the mouse (null detaches it).</summary>
        public void SetPopupContextMenu(Control control, PopupMenu menu)
        {
            if (control == null) return;
            if (contextMenus.TryGetValue(control, out var old)) control.MouseUp -= old;
            contextMenus.Remove(control);
            if (menu == null) return;
            MouseEventHandler handler = (s, e) => { if (e.Button == MouseButtons.Right) menu.ShowPopup(this, control.PointToScreen(e.Location)); };
            contextMenus[control] = handler;
            control.MouseUp += handler;
        }

        internal void RaiseItemClick(ItemClickEventArgs e)
        {
            ItemClick?.Invoke(this, e);
        }

        internal Image GetImage(int index)
        {
            if (index < 0) return null;
            if (Images is ImageList list) return index < list.Images.Count ? list.Images[index] : null;
            if (Images is DevExpress.Utils.ImageCollection collection) return index < collection.Count ? collection[index] : null;
            return null;
        }

        /// <summary>Puts every bar into the dock control that serves its DockStyle.</summary>
        internal void LayoutBars()
        {
            if (initCount > 0) return;
            foreach (var side in new[] { BarDockStyle.Top, BarDockStyle.Bottom, BarDockStyle.Left, BarDockStyle.Right })
            {
                var docked = bars.Where(b => b.DockStyle == side).ToList();
                var control = dockControls.FirstOrDefault(c => !(c is StandaloneBarDockControl) && c.BarDock == side);
                if (control == null && docked.Count > 0 && form != null)
                {
                    control = new BarDockControl { Dock = DockFor(side) };
                    form.Controls.Add(control);
                    dockControls.Add(control);
                    return;
                }
                control?.Arrange(docked);
            }
            foreach (var standalone in dockControls.OfType<StandaloneBarDockControl>())
                standalone.Arrange(bars.Where(b => b.DockStyle == BarDockStyle.Standalone && b.StandaloneBarDockControl == standalone));
            foreach (var bar in bars.Where(b => b.DockStyle == BarDockStyle.Standalone && b.StandaloneBarDockControl != null))
                if (!dockControls.Contains(bar.StandaloneBarDockControl))
                {
                    dockControls.Add(bar.StandaloneBarDockControl);
                    return;
                }
        }

        private static DockStyle DockFor(BarDockStyle side)
        {
            switch (side)
            {
                case BarDockStyle.Bottom: return DockStyle.Bottom;
                case BarDockStyle.Left: return DockStyle.Left;
                case BarDockStyle.Right: return DockStyle.Right;
                default: return DockStyle.Top;
            }
        }

        void IDXMenuManager.ShowPopupMenu(DXPopupMenu menu, Control control, Point pos)
        {
            menu?.ShowPopup(control, pos);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var bar in bars.ToArray()) bar.Dispose();
                foreach (var item in items.ToArray()) item.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

// Stand-in for DevExpress, written from the callers in the first commit: a context menu of item links,
// shown as a WinForms ContextMenuStrip at a screen point; BeforePopup may cancel the showing.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Menu;

namespace DevExpress.XtraBars
{
    [ToolboxItem(true)]
    public class PopupMenu : Component, IDXDropDownControl, IBarDropDown, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }

        private readonly ContextMenuStrip menu = new ContextMenuStrip();
        private readonly LinkHost host;
        private Control owner;
        private bool closedOnEntry;

        public PopupMenu()
        {
            host = new LinkHost(this, menu, true);
            menu.Opening += (s, e) =>
            {
                // mono's menu entry opens its closed drop-down on the press that has just closed it: that press keeps it closed
                bool reopen = closedOnEntry && Control.MouseButtons == MouseButtons.Left;
                closedOnEntry = false;
                if (reopen) { e.Cancel = true; return; }
                var args = new CancelEventArgs();
                BeforePopup?.Invoke(this, args);
                e.Cancel = args.Cancel || host.Links.Count == 0;
                if (!e.Cancel) Popup?.Invoke(this, EventArgs.Empty);
            };
            // A left click on what dropped it down is left to that: a DropDownButton or a bar's drop-down button closes it, its entry in a menu has closed it.
            menu.Closing += DevExpress.Utils.DropDownCloser.LeaveToOwnerButton;
            menu.Closing += (s, e) =>
            {
                if (e.Cancel || e.CloseReason != ToolStripDropDownCloseReason.AppClicked || Control.MouseButtons != MouseButtons.Left) return;
                var entry = menu.OwnerItem;
                if (owner != null && owner.RectangleToScreen(owner.ClientRectangle).Contains(Control.MousePosition)) e.Cancel = true;
                else closedOnEntry = entry != null && entry.IsOnDropDown && entry.Owner.RectangleToScreen(entry.Bounds).Contains(Control.MousePosition);
            };
            menu.Closed += (s, e) => CloseUp?.Invoke(this, EventArgs.Empty);
        }

        public PopupMenu(BarManager manager)
            : this()
        {
            Manager = manager;
        }

        public PopupMenu(IContainer container)
            : this()
        {
            container?.Add(this);
        }

        public BarManager Manager { get; set; }

        public string Name { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public LinksInfo LinksPersistInfo { get { return host.Infos; } }

        public BarItemLinkCollection ItemLinks { get { return host.ItemLinks; } }

        /// <summary>Whether the menu is open.</summary>
        public bool Visible { get { return menu.Visible; } }

        /// <summary>Raised before the menu opens; setting Cancel keeps it closed.</summary>
        public event CancelEventHandler BeforePopup;
        public event EventHandler Popup;
        public event EventHandler CloseUp;

        public BarItemLink AddItem(BarItem item)
        {
            return host.Add(item, false);
        }

        public void AddItems(BarItem[] items)
        {
            foreach (var item in items) host.Add(item, false);
        }

        /// <summary>Holds back the menu's layout while many links change.</summary>
        public void BeginUpdate()
        {
            menu.SuspendLayout();
        }

        public void EndUpdate()
        {
            menu.ResumeLayout(true);
        }

        public void ClearLinks()
        {
            host.Clear();
        }

        /// <summary>Opens the menu with its top-left corner at a screen point.</summary>
        public void ShowPopup(Point screenPoint)
        {
            menu.Show(screenPoint);
        }

        public void ShowPopup(BarManager manager, Point screenPoint)
        {
            if (manager != null) Manager = manager;
            ShowPopup(screenPoint);
        }

        public void HidePopup()
        {
            menu.Close();
        }

        void IDXDropDownControl.Show(IDXMenuManager manager, Control control, Point pos)
        {
            ShowPopup(control != null ? control.PointToScreen(pos) : pos);
            owner = control;
        }

        void IDXDropDownControl.Hide()
        {
            HidePopup();
        }

        ToolStripDropDown IBarDropDown.GetDropDown(BarManager manager)
        {
            return menu;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                host.Clear();
                menu.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

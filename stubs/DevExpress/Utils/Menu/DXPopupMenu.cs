// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    /// <summary>A context menu of DXMenuItems, shown as a ContextMenuStrip.</summary>
    public class DXPopupMenu : DXSubMenuItem, IDXDropDownControl
    {
        public DXPopupMenu() { }
        public DXPopupMenu(EventHandler beforePopup) { if (beforePopup != null) BeforePopup += beforePopup; }
        public MenuViewType MenuViewType { get; set; }
        public event EventHandler CloseUp;

        public ContextMenuStrip CreateContextMenuStrip()
        {
            var strip = new ContextMenuStrip();
            foreach (DXMenuItem item in Items)
            {
                if (!item.Visible) continue;
                if (item.BeginGroup && strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
                strip.Items.Add(item.CreateToolStripItem());
            }
            strip.Closed += delegate { var h = CloseUp; if (h != null) h(this, EventArgs.Empty); };
            return strip;
        }

        ContextMenuStrip shown;
        void IDXDropDownControl.Show(IDXMenuManager manager, Control control, Point pos) { MenuManagerHelper.ShowMenu(this, null, manager, control, pos); }
        void IDXDropDownControl.Hide() { if (shown != null) shown.Close(); }
        bool IDXDropDownControl.Visible { get { return shown != null && shown.Visible; } }

        /// <summary>Shows the menu at a point of control (client coordinates).</summary>
        public void ShowPopup(Control control, Point pos)
        {
            RaiseBeforePopup();
            if (Items.Count == 0 || control == null) return;
            shown = CreateContextMenuStrip();
            shown.Show(control, pos);
        }
    }
}

// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    /// <summary>A menu item with sub items.</summary>
    public class DXSubMenuItem : DXMenuItem
    {
        readonly DXMenuItemCollection items;
        public DXSubMenuItem() : this(string.Empty) { }
        public DXSubMenuItem(string caption) : base(caption) { items = new DXMenuItemCollection(this); }
        public DXSubMenuItem(string caption, EventHandler click) : this(caption) { if (click != null) Click += click; }

        public DXMenuItemCollection Items { get { return items; } }
        public event EventHandler BeforePopup;
        internal void RaiseBeforePopup() { var h = BeforePopup; if (h != null) h(this, EventArgs.Empty); }

        internal override ToolStripItem CreateToolStripItem()
        {
            var item = (ToolStripMenuItem)base.CreateToolStripItem();
            foreach (DXMenuItem sub in items)
            {
                if (sub.BeginGroup && item.DropDownItems.Count > 0) item.DropDownItems.Add(new ToolStripSeparator());
                item.DropDownItems.Add(sub.CreateToolStripItem());
            }
            return item;
        }
    }
}

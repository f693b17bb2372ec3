// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    /// <summary>A menu item that holds a check mark; clicking toggles it and raises CheckedChanged.</summary>
    public class DXMenuCheckItem : DXMenuItem
    {
        bool isChecked;
        public DXMenuCheckItem() { }
        public DXMenuCheckItem(string caption) : base(caption) { }
        public DXMenuCheckItem(string caption, bool check) : base(caption) { isChecked = check; }
        public DXMenuCheckItem(string caption, bool check, Image image, EventHandler checkedChanged) : base(caption, null, image) { isChecked = check; if (checkedChanged != null) CheckedChanged += checkedChanged; }

        public event EventHandler CheckedChanged;
        public bool Checked { get { return isChecked; } set { if (isChecked == value) return; isChecked = value; var h = CheckedChanged; if (h != null) h(this, EventArgs.Empty); } }

        protected override void OnClick() { Checked = !Checked; base.OnClick(); }

        internal override ToolStripItem CreateToolStripItem()
        {
            var item = (ToolStripMenuItem)base.CreateToolStripItem();
            item.Checked = Checked;
            return item;
        }
    }
}

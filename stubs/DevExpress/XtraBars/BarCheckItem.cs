// Stand-in for DevExpress, written from the callers in the first commit: an item with a check mark that
// a click turns on or off before ItemClick is raised.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarCheckItem : BarItem
    {
        private bool isChecked;

        public BarCheckItem()
        {
        }

        public BarCheckItem(BarManager barManager, bool check)
        {
            Manager = barManager;
            isChecked = check;
        }

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                UpdateLinks();
                CheckedChanged?.Invoke(this, new ItemClickEventArgs(this, null));
            }
        }

        public event ItemClickEventHandler CheckedChanged;

        internal override void OnLinkClick(BarItemLink link)
        {
            if (!Enabled) return;
            Checked = !Checked;
            RaiseItemClick(link);
        }

        internal override void ApplyTo(BarItemLink link, ToolStripItem tool)
        {
            base.ApplyTo(link, tool);
            if (tool is ToolStripButton button) button.Checked = isChecked;
            else if (tool is ToolStripMenuItem menuItem) menuItem.Checked = isChecked;
        }
    }
}

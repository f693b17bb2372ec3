// Stand-in for DevExpress, written from the callers in the first commit (they only create it and set its
// paint styles): the ribbon across the top of a form, shown as a ToolStrip docked at the top.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    [ToolboxItem(true)]
    public class RibbonControl : ToolStrip
    {
        public RibbonControl()
        {
            Dock = DockStyle.Top;
        }
    }
}

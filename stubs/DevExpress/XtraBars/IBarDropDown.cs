// Stand-in for DevExpress, written from the callers in the first commit: what a drop-down button needs from
// a PopupMenu or PopupControlContainer to open it.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    internal interface IBarDropDown
    {
        ToolStripDropDown GetDropDown(BarManager manager);
    }
}

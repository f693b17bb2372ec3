// Stand-in for DevExpress, written from the callers in the first commit (they only create it): the shared
// look settings of bars and dock panels; bars here take the WinForms ToolStrip look.
using System.ComponentModel;

namespace DevExpress.XtraBars
{
    [ToolboxItem(true)]
    public class BarAndDockingController : Component
    {
        public BarAndDockingController()
        {
        }

        public BarAndDockingController(IContainer container)
            : this()
        {
            container?.Add(this);
        }
    }
}

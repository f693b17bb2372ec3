// Stand-in for DevExpress, written from the callers in the first commit (they only create it): the owner of
// a form's dock panels; no caller makes dock panels, so it holds none.
using System.ComponentModel;

namespace DevExpress.XtraBars.Docking
{
    [ToolboxItem(true)]
    public class DockManager : Component
    {
        public DockManager()
        {
        }

        public DockManager(IContainer container)
            : this()
        {
            container?.Add(this);
        }
    }
}

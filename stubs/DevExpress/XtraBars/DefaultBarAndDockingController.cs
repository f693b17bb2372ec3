// Stand-in for DevExpress, written from the callers in the first commit (they only create it): the
// application-wide BarAndDockingController.
using System.ComponentModel;

namespace DevExpress.XtraBars
{
    [ToolboxItem(true)]
    public class DefaultBarAndDockingController : Component
    {
        private readonly BarAndDockingController controller = new BarAndDockingController();

        public DefaultBarAndDockingController()
        {
        }

        public DefaultBarAndDockingController(IContainer container)
            : this()
        {
            container?.Add(this);
        }

        public BarAndDockingController Controller { get { return controller; } }
    }
}

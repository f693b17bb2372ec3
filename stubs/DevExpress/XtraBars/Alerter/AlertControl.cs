// Stand-in for DevExpress, written from the callers in the first commit (they only create it): the
// component that shows alert windows; no caller shows one.
using System.ComponentModel;

namespace DevExpress.XtraBars.Alerter
{
    [ToolboxItem(true)]
    public class AlertControl : Component
    {
        public AlertControl()
        {
        }

        public AlertControl(IContainer container)
            : this()
        {
            container?.Add(this);
        }
    }
}

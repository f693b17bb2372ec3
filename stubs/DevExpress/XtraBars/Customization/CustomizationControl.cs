// Stand-in for DevExpress, written from the callers in the first commit (they only create it and set its
// paint styles): the bar customization panel, an empty user control here.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Customization
{
    [ToolboxItem(false)]
    public class CustomizationControl : UserControl
    {
        public CustomizationControl()
        {
        }
    }
}

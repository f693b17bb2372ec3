// Stand-in for DevExpress, written from the callers in the first commit: the status bar tied to a ribbon,
// shown as a WinForms StatusStrip.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    [ToolboxItem(true)]
    public class RibbonStatusBar : StatusStrip
    {
        public RibbonStatusBar()
        {
        }

        public RibbonStatusBar(RibbonControl ribbon)
            : this()
        {
            Ribbon = ribbon;
        }

        public RibbonControl Ribbon { get; set; }
    }
}

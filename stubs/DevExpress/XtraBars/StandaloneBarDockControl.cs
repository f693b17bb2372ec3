// Stand-in for DevExpress, written from the callers in the first commit: a dock control placed anywhere
// on a form; bars whose DockStyle is Standalone and that name it are shown in it.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    [ToolboxItem(true)]
    public class StandaloneBarDockControl : BarDockControl
    {
        public StandaloneBarDockControl()
        {
        }

        internal override BarDockStyle BarDock { get { return BarDockStyle.Standalone; } }

        internal override bool IsVertical { get { return false; } }

        /// <summary>Takes the height of its bars unless it fills or is docked to the left or right.</summary>
        internal override void UpdateSize()
        {
            if (Dock == DockStyle.None || Dock == DockStyle.Top || Dock == DockStyle.Bottom) Height = ContentSize();
        }
    }
}

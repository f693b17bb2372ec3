// Stand-in for DevExpress (not available here), written from the callers in the first commit: what a
// drop-down button opens (a bar PopupMenu or PopupControlContainer), shown at a point of a control.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    public interface IDXDropDownControl
    {
        void Show(IDXMenuManager manager, Control control, Point pos);
        void Hide();
    }
}

// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    /// <summary>Something a DropDownButton can drop down (a popup menu, a popup container).</summary>
    public interface IDXDropDownControl
    {
        void Show(IDXMenuManager manager, Control control, Point pos);
        void Hide();
        bool Visible { get; }
    }
}

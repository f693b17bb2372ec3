// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    public static class MenuManagerHelper
    {
        public static void ShowMenu(DXPopupMenu menu, object lookAndFeel, IDXMenuManager manager, Control control, Point pos)
        {
            if (menu == null) return;
            if (manager != null) manager.ShowPopupMenu(menu, control, pos);
            else menu.ShowPopup(control, pos);
        }
    }
}

// Stand-in for DevExpress, written from the callers in the first commit (they only create it): the menu of
// a ribbon's application button, a PopupMenu.
using System.ComponentModel;

namespace DevExpress.XtraBars.Ribbon
{
    [ToolboxItem(true)]
    public class ApplicationMenu : PopupMenu
    {
        public ApplicationMenu()
        {
        }

        public ApplicationMenu(IContainer container)
            : base(container)
        {
        }
    }
}

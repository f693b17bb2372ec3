// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.Utils.Menu
{
    public enum MenuViewType { Menu, RibbonMiniToolbar, Toolbar }
}

// Stand-in for DevExpress (not available here), written from the first commit's callers.
namespace DevExpress.XtraTreeList
{
    /// <summary>Which built-in context menus a TreeList offers (none are shown by this stand-in).</summary>
    public class TreeListOptionsMenu
    {
        public TreeListOptionsMenu() { EnableColumnMenu = true; EnableFooterMenu = true; }
        public bool EnableColumnMenu { get; set; }
        public bool EnableFooterMenu { get; set; }
    }
}

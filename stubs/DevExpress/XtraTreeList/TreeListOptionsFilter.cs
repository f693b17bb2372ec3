// Stand-in for DevExpress (not available here), written from the first commit's callers.
namespace DevExpress.XtraTreeList
{
    /// <summary>Filter settings of a TreeList (kept; the stand-in has no filter UI).</summary>
    public class TreeListOptionsFilter
    {
        public TreeListOptionsFilter() { AllowFilterEditor = true; }
        public bool AllowFilterEditor { get; set; }
    }
}

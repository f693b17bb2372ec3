// Stand-in for DevExpress (not available here), written from the first commit's callers.
namespace DevExpress.XtraTreeList
{
    /// <summary>Print settings of a TreeList (kept; the stand-in does not print).</summary>
    public class TreeListOptionsPrint
    {
        public TreeListOptionsPrint() { AutoWidth = true; }
        public bool AutoWidth { get; set; }
    }
}

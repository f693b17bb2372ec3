// Stand-in for DevExpress (not available here), written from the first commit's callers.
namespace DevExpress.XtraTreeList
{
    /// <summary>What a user may change about the columns: AllowSort lets a header click sort the nodes.</summary>
    public class TreeListOptionsCustomization
    {
        public TreeListOptionsCustomization() { AllowSort = true; AllowFilter = true; AllowColumnMoving = true; }
        public bool AllowSort { get; set; }
        public bool AllowFilter { get; set; }
        public bool AllowColumnMoving { get; set; }
    }
}

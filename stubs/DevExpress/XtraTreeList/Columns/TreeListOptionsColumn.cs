// Stand-in for DevExpress (not available here), written from the first commit's callers.
namespace DevExpress.XtraTreeList.Columns
{
    /// <summary>What a user may do with a column. AllowEdit/ReadOnly decide whether its cells can be edited.</summary>
    public class TreeListOptionsColumn
    {
        public TreeListOptionsColumn() { AllowEdit = true; AllowFocus = true; AllowMove = true; AllowSize = true; AllowSort = true; AllowMoveToCustomizationForm = true; }

        public bool AllowEdit { get; set; }
        public bool AllowFocus { get; set; }
        public bool AllowMove { get; set; }
        public bool AllowMoveToCustomizationForm { get; set; }
        public bool AllowSize { get; set; }
        public bool AllowSort { get; set; }
        public bool FixedWidth { get; set; }
        public bool ReadOnly { get; set; }
    }
}

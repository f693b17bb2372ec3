// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.XtraVerticalGrid.Rows
{
    /// <summary>A heading row (Properties.Caption) without values.</summary>
    public class CategoryRow : BaseRow
    {
        public CategoryRow() { }
        public CategoryRow(string caption) { Properties.Caption = caption; }
    }
}

// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using DevExpress.Data;

namespace DevExpress.XtraGrid
{
    /// <summary>A column's footer summary: what to compute over which field, and the display format.</summary>
    public class GridColumnSummaryItem
    {
        public GridColumnSummaryItem() { SummaryType = SummaryItemType.None; DisplayFormat = string.Empty; }
        public SummaryItemType SummaryType { get; set; }
        public string FieldName { get; set; }
        public string DisplayFormat { get; set; }
    }
}

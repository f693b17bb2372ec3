// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using DevExpress.Data;

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>One sort key of a view: a column and its direction.</summary>
    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder) { Column = column; SortOrder = sortOrder; }
        public GridColumn Column { get; private set; }
        public ColumnSortOrder SortOrder { get; internal set; }
    }
}

// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.XtraGrid.Columns
{
    /// <summary>Where a column (or band) is pinned while the rest scrolls.</summary>
    public enum FixedStyle { None, Left, Right }

    public enum ColumnFilterType { None, Value, Custom, Expression }
}

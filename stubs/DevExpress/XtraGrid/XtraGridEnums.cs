// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.XtraGrid
{
    /// <summary>How a column's rows are compared when sorting: by value, by display text, or by the view's CustomColumnSort.</summary>
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }

    public enum ColumnGroupInterval { Default, Value, Date, DateMonth, DateYear, DateRange, Alphabetical, DisplayText }

    public enum FormatConditionEnum { None, Equal, NotEqual, Between, NotBetween, Less, Greater, GreaterOrEqual, LessOrEqual, Expression }
}

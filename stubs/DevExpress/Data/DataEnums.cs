// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }
    public enum CacheRowValuesMode { CacheAll, Disabled }
    public enum UnboundSortMode { Default, Value, DisplayText, Custom }
}

// Stand-in for DevExpress (not available here), written from the first commit's callers.
namespace DevExpress.XtraTreeList.Data
{
    /// <summary>The value type of a column whose values the nodes keep themselves (Bound: from the data source).</summary>
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}

// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.XtraGrid.Columns
{
    /// <summary>A column's filter: a criteria string such as "[Column1] in ('a','b')" applied to the view's rows.</summary>
    public class ColumnFilterInfo
    {
        public ColumnFilterInfo() : this(ColumnFilterType.None, null, string.Empty) { }
        public ColumnFilterInfo(ColumnFilterType type, object value) : this(type, value, null) { }
        public ColumnFilterInfo(ColumnFilterType type, object value, string filterString)
        {
            Type = type; Value = value; FilterString = filterString ?? string.Empty;
        }
        public ColumnFilterType Type { get; private set; }
        public object Value { get; private set; }
        public string FilterString { get; private set; }
        internal bool IsActive { get { return Type != ColumnFilterType.None && !string.IsNullOrEmpty(FilterString); } }
    }
}

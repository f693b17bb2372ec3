// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>A snapshot list of columns (the visible or the sorted ones).</summary>
    public class GridColumnReadOnlyCollection : ReadOnlyCollectionBase
    {
        public GridColumnReadOnlyCollection(IEnumerable<GridColumn> columns) { foreach (GridColumn c in columns) InnerList.Add(c); }
        public GridColumn this[int index] { get { return (GridColumn)InnerList[index]; } }
        public bool Contains(GridColumn column) { return InnerList.Contains(column); }
        public int IndexOf(GridColumn column) { return InnerList.IndexOf(column); }
    }
}

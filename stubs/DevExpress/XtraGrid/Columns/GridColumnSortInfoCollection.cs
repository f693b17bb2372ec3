// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Collections;
using DevExpress.Data;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>The view's sort keys in priority order; any change re-sorts the view's rows.</summary>
    public class GridColumnSortInfoCollection : CollectionBase
    {
        readonly ColumnView view;
        int lockCount;

        public GridColumnSortInfoCollection(ColumnView view) { this.view = view; }

        public GridColumnSortInfo this[int index] { get { return (GridColumnSortInfo)InnerList[index]; } }

        public GridColumnSortInfo this[GridColumn column]
        {
            get { foreach (GridColumnSortInfo i in InnerList) if (i.Column == column) return i; return null; }
        }

        public int IndexOf(GridColumn column)
        {
            for (int i = 0; i < InnerList.Count; i++) if (this[i].Column == column) return i;
            return -1;
        }

        /// <summary>Sorts by column (after the existing keys); a column already present just changes direction.</summary>
        public GridColumnSortInfo Add(GridColumn column, ColumnSortOrder sortOrder)
        {
            return Add(new GridColumnSortInfo(column, sortOrder));
        }

        public GridColumnSortInfo Add(GridColumnSortInfo info)
        {
            if (info == null || info.Column == null) return null;
            int i = IndexOf(info.Column);
            if (i >= 0) InnerList.RemoveAt(i);
            if (info.SortOrder == ColumnSortOrder.None) { Changed(); return info; }
            InnerList.Add(info);
            Changed();
            return info;
        }

        public void AddRange(GridColumnSortInfo[] infos)
        {
            lockCount++;
            try { foreach (GridColumnSortInfo i in infos) Add(i); }
            finally { lockCount--; }
            Changed();
        }

        public void ClearAndAddRange(GridColumnSortInfo[] infos)
        {
            lockCount++;
            try { InnerList.Clear(); AddRange(infos); }
            finally { lockCount--; }
            Changed();
        }

        internal void Insert(int index, GridColumnSortInfo info)
        {
            int i = IndexOf(info.Column);
            if (i >= 0) InnerList.RemoveAt(i);
            InnerList.Insert(System.Math.Max(0, System.Math.Min(index, InnerList.Count)), info);
            Changed();
        }

        internal void RemoveColumn(GridColumn column)
        {
            int i = IndexOf(column);
            if (i >= 0) { InnerList.RemoveAt(i); Changed(); }
        }

        protected override void OnClearComplete() { base.OnClearComplete(); Changed(); }
        protected override void OnRemoveComplete(int index, object value) { base.OnRemoveComplete(index, value); Changed(); }

        void Changed()
        {
            if (lockCount > 0 || view == null) return;
            foreach (GridColumn c in view.Columns)
            {
                GridColumnSortInfo i = this[c];
                c.SetSortOrderCore(i == null ? ColumnSortOrder.None : i.SortOrder);
            }
            view.OnSortChanged();
        }
    }
}

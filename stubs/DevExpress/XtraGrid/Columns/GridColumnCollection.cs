// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Collections;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>The columns of a view; adding or removing one re-lays out the view's grid.</summary>
    public class GridColumnCollection : CollectionBase
    {
        readonly ColumnView view;

        public GridColumnCollection(ColumnView view) { this.view = view; }

        public ColumnView View { get { return view; } }

        public virtual GridColumn this[int index] { get { return (GridColumn)List[index]; } }

        /// <summary>The column bound to this field (or, failing that, so named); null when there is none.</summary>
        public virtual GridColumn this[string fieldName] { get { return ColumnByFieldName(fieldName) ?? ColumnByName(fieldName); } }

        public GridColumn ColumnByFieldName(string fieldName)
        {
            foreach (GridColumn c in InnerList) if (c.FieldName == fieldName) return c;
            return null;
        }

        public GridColumn ColumnByName(string name)
        {
            foreach (GridColumn c in InnerList) if (c.Name == name) return c;
            return null;
        }

        public virtual GridColumn Add() { return AddField(string.Empty); }

        public virtual void Add(GridColumn column) { if (column != null && !List.Contains(column)) List.Add(column); }

        public virtual GridColumn AddField(string fieldName)
        {
            GridColumn column = view != null ? view.CreateColumn() : new GridColumn();
            column.FieldName = fieldName;
            Add(column);
            return column;
        }

        public virtual void AddRange(GridColumn[] columns)
        {
            if (columns == null) return;
            if (view != null) view.BeginUpdate();
            try { foreach (GridColumn c in columns) Add(c); }
            finally { if (view != null) view.EndUpdate(); }
        }

        public void Insert(int index, GridColumn column) { if (column != null && !List.Contains(column)) List.Insert(index, column); }
        public void Remove(GridColumn column) { if (List.Contains(column)) List.Remove(column); }
        public bool Contains(GridColumn column) { return List.Contains(column); }
        public int IndexOf(GridColumn column) { return List.IndexOf(column); }

        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);
            if (view != null) view.OnColumnAdded((GridColumn)value);
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            base.OnRemoveComplete(index, value);
            if (view != null) view.OnColumnRemoved((GridColumn)value);
        }

        protected override void OnClear()
        {
            removing = new ArrayList(InnerList);
            base.OnClear();
        }
        ArrayList removing;

        protected override void OnClearComplete()
        {
            base.OnClearComplete();
            if (view == null || removing == null) return;
            view.BeginUpdate();
            try { foreach (GridColumn c in removing) view.OnColumnRemoved(c); }
            finally { removing = null; view.EndUpdate(); }
        }
    }
}

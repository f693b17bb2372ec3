// Stand-in for DevExpress (not available here), written from the first commit's callers.
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.XtraTreeList.Columns
{
    /// <summary>The columns of a TreeList, in creation order (AbsoluteIndex); VisibleIndex orders the shown ones.</summary>
    public class TreeListColumnCollection : IEnumerable<TreeListColumn>
    {
        readonly TreeList treeList;
        readonly List<TreeListColumn> list = new List<TreeListColumn>();

        internal TreeListColumnCollection(TreeList treeList) { this.treeList = treeList; }

        public int Count { get { return list.Count; } }
        public TreeListColumn this[int index] { get { return index >= 0 && index < list.Count ? list[index] : null; } }
        /// <summary>The column bound to the field (or, failing that, of that name); null when none.</summary>
        public TreeListColumn this[string fieldName] { get { return ColumnByFieldName(fieldName) ?? ColumnByName(fieldName); } }

        TreeListColumn ColumnByFieldName(string fieldName)
        {
            foreach (var c in list) if (string.Equals(c.FieldName, fieldName, System.StringComparison.OrdinalIgnoreCase)) return c;
            return null;
        }

        TreeListColumn ColumnByName(string name)
        {
            foreach (var c in list) if (c.Name == name) return c;
            return null;
        }

        /// <summary>Adds a new, hidden column.</summary>
        public TreeListColumn Add() { var c = new TreeListColumn(); Add(c); return c; }

        /// <summary>Adds a new, hidden column bound to the field.</summary>
        public TreeListColumn AddField(string fieldName) { var c = new TreeListColumn { FieldName = fieldName, Name = fieldName }; Add(c); return c; }

        internal void Add(TreeListColumn column)
        {
            if (column == null || list.Contains(column)) return;
            if (column.TreeList != null && column.TreeList != treeList) column.TreeList.Columns.Remove(column);
            list.Add(column);
            column.TreeList = treeList;
            treeList.LayoutChanged();
        }

        public void AddRange(TreeListColumn[] columns)
        {
            treeList.BeginUpdate();
            try { foreach (var c in columns) Add(c); }
            finally { treeList.EndUpdate(); }
        }

        internal void Remove(TreeListColumn column)
        {
            if (!list.Remove(column)) return;
            column.TreeList = null;
            treeList.LayoutChanged();
        }

        public void RemoveAt(int index) { Remove(list[index]); }

        public void Clear()
        {
            foreach (var c in list) c.TreeList = null;
            list.Clear();
            treeList.LayoutChanged();
        }

        internal int IndexOf(TreeListColumn column) { return list.IndexOf(column); }

        internal int NextVisibleIndex(TreeListColumn except)
        {
            int max = -1;
            foreach (var c in list) if (c != except && c.VisibleIndex > max) max = c.VisibleIndex;
            return max + 1;
        }

        /// <summary>The shown columns: fixed-left ones first, each group by VisibleIndex.</summary>
        internal List<TreeListColumn> GetVisibleColumns()
        {
            var v = new List<TreeListColumn>();
            foreach (var c in list) if (c.Visible) v.Add(c);
            v.Sort((a, b) => Group(a) != Group(b) ? Group(a).CompareTo(Group(b))
                : a.VisibleIndex != b.VisibleIndex ? a.VisibleIndex.CompareTo(b.VisibleIndex) : list.IndexOf(a).CompareTo(list.IndexOf(b)));
            return v;
        }

        static int Group(TreeListColumn c) { return c.Fixed == FixedStyle.Left ? 0 : 1; }

        public IEnumerator<TreeListColumn> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }
}

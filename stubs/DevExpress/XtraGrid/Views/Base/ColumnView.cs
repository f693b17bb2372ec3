// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>
    /// A view with columns over the grid's data source. Row handles are the positions of the rows after the
    /// view's filter and sort (0 .. RowCount-1); each maps to an index of the data source list.
    /// </summary>
    public abstract class ColumnView : BaseView
    {
        readonly GridColumnCollection columns;
        readonly GridColumnSortInfoCollection sortInfo;
        readonly List<GridColumn> shown = new List<GridColumn>();

        IList list;
        PropertyDescriptorCollection props = PropertyDescriptorCollection.Empty;
        readonly Dictionary<string, PropertyDescriptor> propCache = new Dictionary<string, PropertyDescriptor>();
        IBindingList notifying;
        List<int> rows = new List<int>();
        int[] handleOfListIndex = new int[0];
        bool rowsDirty = true, raisingFocus;
        int focusedRowHandle = GridControl.InvalidRowHandle, lastRowCount, dataUpdateCount, sortLockCount;
        GridColumn focusedColumn;
        string activeFilterString = string.Empty;
        bool activeFilterEnabled = true;
        readonly Dictionary<object, Dictionary<GridColumn, object>> unboundValues = new Dictionary<object, Dictionary<GridColumn, object>>();

        protected ColumnView()
        {
            columns = CreateColumnCollection();
            sortInfo = new GridColumnSortInfoCollection(this);
        }

        protected virtual GridColumnCollection CreateColumnCollection() { return new GridColumnCollection(this); }

        /// <summary>A new column of the kind this view holds.</summary>
        public virtual GridColumn CreateColumn() { return new GridColumn(); }

        public GridColumnCollection Columns { get { return columns; } }
        public GridColumnSortInfoCollection SortInfo { get { return sortInfo; } }

        public GridColumnReadOnlyCollection SortedColumns
        {
            get { var l = new List<GridColumn>(); foreach (GridColumnSortInfo i in sortInfo) l.Add(i.Column); return new GridColumnReadOnlyCollection(l); }
        }

        /// <summary>The visible columns in the order shown.</summary>
        public GridColumnReadOnlyCollection VisibleColumns { get { return new GridColumnReadOnlyCollection(GetDisplayColumns()); } }

        /// <summary>The row list the view shows: for a DataTable its DataView, else the grid's list; null when not shown.</summary>
        public object DataSource { get { return list; } }

        #region columns

        internal bool IsColumnShown(GridColumn c) { return shown.Contains(c); }
        internal int GetColumnVisibleIndex(GridColumn c) { return shown.IndexOf(c); }
        internal List<GridColumn> ShownColumns { get { return shown; } }

        internal void SetColumnVisibleIndex(GridColumn c, int index)
        {
            shown.Remove(c);
            if (index >= 0) shown.Insert(Math.Min(index, shown.Count), c);
            LayoutChangedCore();
        }

        /// <summary>The columns as the grid shows them: visible ones, left-fixed first and right-fixed last.</summary>
        internal protected virtual List<GridColumn> GetDisplayColumns()
        {
            var l = new List<GridColumn>();
            l.AddRange(shown.Where(c => c.Fixed == FixedStyle.Left));
            l.AddRange(shown.Where(c => c.Fixed == FixedStyle.None));
            l.AddRange(shown.Where(c => c.Fixed == FixedStyle.Right));
            return l;
        }

        internal virtual bool IsColumnFixedLeft(GridColumn c) { return c.Fixed == FixedStyle.Left; }

        internal virtual void OnColumnAdded(GridColumn c)
        {
            if (c.view != null && c.view != this) c.view.Columns.Remove(c);
            bool visible = c.PendingVisible;
            int index = c.PendingVisibleIndex;
            c.view = this;
            if (visible) shown.Insert(index >= 0 ? Math.Min(index, shown.Count) : shown.Count, c);
            if (c.SortOrder != ColumnSortOrder.None && sortInfo.IndexOf(c) < 0) sortInfo.Add(c, c.SortOrder);
            rowsDirty = true;
            LayoutChangedCore();
        }

        internal virtual void OnColumnRemoved(GridColumn c)
        {
            if (c.view != this) return;
            bool visible = shown.Remove(c);
            c.view = null;
            c.Visible = visible;
            sortInfo.RemoveColumn(c);
            if (focusedColumn == c) focusedColumn = null;
            rowsDirty = true;
            LayoutChangedCore();
        }

        /// <summary>A column's field, filter or grouping changed: rows are rebuilt and the grid re-laid out.</summary>
        internal void OnColumnDataChanged(GridColumn c) { rowsDirty = true; LayoutChangedCore(); }

        internal void OnColumnLayoutChanged(GridColumn c, bool structural) { if (IsColumnShown(c)) LayoutChangedCore(); }

        /// <summary>Makes one visible column per field of the data source (used when the view has no columns).</summary>
        public virtual void PopulateColumns()
        {
            BeginUpdate();
            try
            {
                Columns.Clear();
                foreach (PropertyDescriptor p in props)
                {
                    if (typeof(IList).IsAssignableFrom(p.PropertyType) && p.PropertyType != typeof(byte[])) continue;
                    GridColumn c = CreateColumn();
                    c.FieldName = p.Name;
                    c.Caption = (list as DataView)?.Table.Columns[p.Name]?.Caption ?? p.DisplayName;
                    c.Name = "col" + p.Name;
                    c.Visible = true;
                    Columns.Add(c);
                }
            }
            finally { EndUpdate(); }
        }

        internal Type GetFieldType(string fieldName)
        {
            PropertyDescriptor p = FindProperty(fieldName);
            if (p == null) return null;
            return Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
        }

        PropertyDescriptor FindProperty(string fieldName)
        {
            if (string.IsNullOrEmpty(fieldName)) return null;
            PropertyDescriptor p;
            if (!propCache.TryGetValue(fieldName, out p)) propCache[fieldName] = p = props.Find(fieldName, true);
            return p;
        }

        internal virtual void BestFitColumn(GridColumn c) { }

        /// <summary>Widens every visible column to fit its caption and cell texts.</summary>
        public virtual void BestFitColumns()
        {
            BeginUpdate();
            try { foreach (GridColumn c in GetDisplayColumns()) BestFitColumn(c); }
            finally { EndUpdate(); }
        }

        #endregion

        #region data source and rows

        internal protected override void OnDataSourceChanged()
        {
            if (notifying != null) notifying.ListChanged -= OnListChanged;
            notifying = null;
            list = null;
            props = PropertyDescriptorCollection.Empty;
            propCache.Clear();
            unboundValues.Clear();
            object ds = IsShown ? GridControl.DataSource : null;
            if (ds != null)
            {
                object l = ResolveList(ds, GridControl.DataMember ?? string.Empty);
                list = l as IList;
                if (list == null && l is IEnumerable) list = new ArrayList(((IEnumerable)l).Cast<object>().ToArray());
                if (list == null && l != null) list = new ArrayList { l };
                props = GetItemProperties(list);
                notifying = list as IBindingList;
                if (notifying != null) notifying.ListChanged += OnListChanged;
                if (Columns.Count == 0 && AutoPopulateColumns) PopulateColumns();
            }
            rowsDirty = true;
            rows = new List<int>();
            if (list != null) lastRowCount = -1; // rows rebuilt from a new source raise RowCountChanged even at the same count
            focusedRowHandle = GridControl.InvalidRowHandle;
            RaiseDataSourceChanged();
            LayoutChangedCore();
            if (list != null && dataUpdateCount == 0) EnsureRows();
        }

        internal virtual bool AutoPopulateColumns { get { return true; } }

        /// <summary>The row list of a data source: a table's default view, a data set's member table, an IListSource's list.</summary>
        static object ResolveList(object ds, string member)
        {
            DataSet set = ds as DataSet;
            if (set != null)
            {
                DataTable t = member.Length > 0 && set.Tables.Contains(member) ? set.Tables[member] : set.Tables.Count > 0 ? set.Tables[0] : null;
                return t != null ? t.DefaultView : null;
            }
            DataTable table = ds as DataTable;
            if (table != null) return table.DefaultView;
            IListSource source = ds as IListSource;
            if (source != null) ds = source.GetList();
            if (member.Length > 0 && ds is IList && ((IList)ds).Count > 0)
            {
                PropertyDescriptor p = GetItemProperties((IList)ds).Find(member, true);
                if (p != null) return p.GetValue(((IList)ds)[0]);
            }
            return ds;
        }

        /// <summary>The fields of the list's rows: from ITypedList, the list's item type, or its first row.</summary>
        static PropertyDescriptorCollection GetItemProperties(IList list)
        {
            if (list == null) return PropertyDescriptorCollection.Empty;
            ITypedList typed = list as ITypedList;
            if (typed != null) return typed.GetItemProperties(null) ?? PropertyDescriptorCollection.Empty;
            Type itemType = null;
            foreach (Type i in list.GetType().GetInterfaces())
                if (i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>)) { itemType = i.GetGenericArguments()[0]; break; }
            if (list.GetType().IsArray) itemType = list.GetType().GetElementType();
            if (itemType == null) itemType = list.GetType().GetProperty("Item", new[] { typeof(int) })?.PropertyType;
            if ((itemType == null || itemType == typeof(object)) && list.Count > 0 && list[0] != null) return TypeDescriptor.GetProperties(list[0]);
            return itemType == null ? PropertyDescriptorCollection.Empty : TypeDescriptor.GetProperties(itemType);
        }

        void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.PropertyDescriptorAdded || e.ListChangedType == ListChangedType.PropertyDescriptorDeleted
                || e.ListChangedType == ListChangedType.PropertyDescriptorChanged)
            {
                props = GetItemProperties(list);
                propCache.Clear();
            }
            rowsDirty = true;
            if (dataUpdateCount == 0) OnRowsInvalidated();
        }

        /// <summary>The data rows changed; the shown view refreshes its grid (later, on the grid's thread).</summary>
        internal protected virtual void OnRowsInvalidated() { }

        /// <summary>Re-reads the data source: filter and sort are applied again.</summary>
        public override void RefreshData() { rowsDirty = true; EnsureRows(); OnRowsInvalidated(); }

        public void BeginDataUpdate() { dataUpdateCount++; BeginUpdate(); }
        public void EndDataUpdate()
        {
            if (dataUpdateCount > 0) dataUpdateCount--;
            rowsDirty = true;
            EndUpdate();
            if (dataUpdateCount == 0) OnRowsInvalidated();
        }

        /// <summary>Sort changes between BeginSort and EndSort re-sort the rows once.</summary>
        public void BeginSort() { sortLockCount++; BeginUpdate(); }
        public void EndSort() { if (sortLockCount > 0) sortLockCount--; rowsDirty = true; EndUpdate(); }

        internal void EnsureRows()
        {
            if (!rowsDirty) return;
            rowsDirty = false;
            object focusedRow = focusedRowHandle >= 0 && focusedRowHandle < rows.Count && list != null && rows[focusedRowHandle] < list.Count ? list[rows[focusedRowHandle]] : null;
            var result = new List<int>();
            handleOfListIndex = new int[0];
            if (list != null)
            {
                Func<int, bool> fit = BuildFilter();
                int n = list.Count;
                for (int i = 0; i < n; i++) if (fit == null || fit(i)) result.Add(i);
                SortRows(result);
            }
            rows = result;
            handleOfListIndex = new int[list != null ? list.Count : 0];
            for (int i = 0; i < handleOfListIndex.Length; i++) handleOfListIndex[i] = GridControl.InvalidRowHandle;
            for (int h = 0; h < rows.Count; h++) handleOfListIndex[rows[h]] = h;
            int prev = focusedRowHandle, next;
            if (rows.Count == 0) next = GridControl.InvalidRowHandle;
            else
            {
                next = -1;
                if (focusedRow != null) { for (int h = 0; h < rows.Count; h++) if (ReferenceEquals(list[rows[h]], focusedRow)) { next = h; break; } }
                if (next < 0) next = prev < 0 ? 0 : Math.Min(prev, rows.Count - 1);
            }
            focusedRowHandle = next;
            if (rows.Count != lastRowCount) { lastRowCount = rows.Count; RaiseRowCountChanged(); }
            if (prev != next) RaiseFocusedRowChanged(prev, next);
        }

        internal protected virtual void RaiseRowCountChanged() { }

        Func<int, bool> BuildFilter()
        {
            var parts = new List<FilterCriteria>();
            try
            {
                if (activeFilterEnabled) { FilterCriteria f = FilterCriteria.Parse(activeFilterString); if (f != null) parts.Add(f); }
                foreach (GridColumn c in columns) if (c.FilterInfo.IsActive) { FilterCriteria f = FilterCriteria.Parse(c.FilterInfo.FilterString); if (f != null) parts.Add(f); }
            }
            catch (FormatException) { }
            if (parts.Count == 0) return null;
            return i =>
            {
                object row = list[i];
                Func<string, object> field = name => GetListValue(row, i, name);
                foreach (FilterCriteria f in parts) if (!f.Fit(field)) return false;
                return true;
            };
        }

        object GetListValue(object row, int listIndex, string fieldName)
        {
            GridColumn c = columns.ColumnByFieldName(fieldName);
            if (c != null) return GetListCellValue(row, listIndex, c);
            PropertyDescriptor p = FindProperty(fieldName);
            return p == null || row == null ? null : p.GetValue(row);
        }

        void SortRows(List<int> result)
        {
            var keys = new List<GridColumnSortInfo>();
            foreach (GridColumn c in columns.Cast<GridColumn>().Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex))
            {
                GridColumnSortInfo si = sortInfo[c];
                keys.Add(new GridColumnSortInfo(c, si != null ? si.SortOrder : ColumnSortOrder.Ascending));
            }
            foreach (GridColumnSortInfo si in sortInfo) if (!keys.Any(k => k.Column == si.Column)) keys.Add(si);
            if (keys.Count == 0) return;
            var cache = new Dictionary<int, object[]>();
            Func<int, object[]> key = i =>
            {
                object[] v;
                if (!cache.TryGetValue(i, out v))
                {
                    v = new object[keys.Count];
                    for (int k = 0; k < keys.Count; k++)
                    {
                        GridColumn c = keys[k].Column;
                        object value = GetListCellValue(list[i], i, c);
                        v[k] = c.SortMode == ColumnSortMode.DisplayText ? FormatCellText(c, value) : value;
                    }
                    cache[i] = v;
                }
                return v;
            };
            var sorted = result.OrderBy(i => i, Comparer<int>.Create((a, b) =>
            {
                object[] x = key(a), y = key(b);
                for (int k = 0; k < keys.Count; k++)
                {
                    int r = CompareValues(keys[k].Column, a, b, x[k], y[k]);
                    if (r != 0) return keys[k].SortOrder == ColumnSortOrder.Descending ? -r : r;
                }
                return a.CompareTo(b);
            })).ToList();
            result.Clear();
            result.AddRange(sorted);
        }

        internal protected virtual int CompareValues(GridColumn column, int listIndex1, int listIndex2, object x, object y)
        {
            return CompareValues(x, y);
        }

        internal static int CompareValues(object x, object y)
        {
            bool nx = x == null || x is DBNull, ny = y == null || y is DBNull;
            if (nx || ny) return nx == ny ? 0 : nx ? -1 : 1;
            if (x.GetType() == y.GetType() && x is IComparable) return ((IComparable)x).CompareTo(y);
            if (IsNumber(x) && IsNumber(y)) return Convert.ToDecimal(x).CompareTo(Convert.ToDecimal(y));
            return string.Compare(Convert.ToString(x, CultureInfo.CurrentCulture), Convert.ToString(y, CultureInfo.CurrentCulture), StringComparison.CurrentCulture);
        }

        static bool IsNumber(object v)
        {
            return v is int || v is long || v is short || v is byte || v is decimal || v is double || v is float || v is uint || v is ulong || v is ushort || v is sbyte;
        }

        /// <summary>Number of rows that pass the filter.</summary>
        public override int RowCount { get { EnsureRows(); return rows.Count; } }
        public int DataRowCount { get { return RowCount; } }

        public bool IsValidRowHandle(int rowHandle) { EnsureRows(); return rowHandle >= 0 && rowHandle < rows.Count; }
        public virtual bool IsGroupRow(int rowHandle) { return false; }
        public bool IsDataRow(int rowHandle) { return IsValidRowHandle(rowHandle); }

        /// <summary>Index in the data source list of the row with this handle, or -1.</summary>
        public int GetDataSourceRowIndex(int rowHandle) { EnsureRows(); return rowHandle >= 0 && rowHandle < rows.Count ? rows[rowHandle] : -1; }
        public int ViewRowHandleToDataSourceIndex(int rowHandle) { return GetDataSourceRowIndex(rowHandle); }

        /// <summary>Row handle of the data source list's row index, or InvalidRowHandle when it is filtered out.</summary>
        public int GetRowHandle(int dataSourceIndex)
        {
            EnsureRows();
            return dataSourceIndex >= 0 && dataSourceIndex < handleOfListIndex.Length ? handleOfListIndex[dataSourceIndex] : GridControl.InvalidRowHandle;
        }

        /// <summary>The data source's row object (a DataRowView for tables) of this handle, or null.</summary>
        public object GetRow(int rowHandle)
        {
            int i = GetDataSourceRowIndex(rowHandle);
            return i >= 0 && i < list.Count ? list[i] : null;
        }

        public DataRow GetDataRow(int rowHandle)
        {
            object r = GetRow(rowHandle);
            DataRowView drv = r as DataRowView;
            return drv != null ? drv.Row : r as DataRow;
        }

        public object GetFocusedRow() { return GetRow(FocusedRowHandle); }
        public DataRow GetFocusedDataRow() { return GetDataRow(FocusedRowHandle); }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            int i = GetDataSourceRowIndex(rowHandle);
            if (i < 0 || column == null || i >= list.Count) return null;
            return GetListCellValue(list[i], i, column);
        }

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            GridColumn c = columns.ColumnByFieldName(fieldName);
            if (c != null) return GetRowCellValue(rowHandle, c);
            int i = GetDataSourceRowIndex(rowHandle);
            if (i < 0 || i >= list.Count) return null;
            PropertyDescriptor p = FindProperty(fieldName);
            return p == null ? null : p.GetValue(list[i]);
        }

        public object GetFocusedRowCellValue(GridColumn column) { return GetRowCellValue(FocusedRowHandle, column); }
        public object GetFocusedRowCellValue(string fieldName) { return GetRowCellValue(FocusedRowHandle, fieldName); }

        object GetListCellValue(object row, int listIndex, GridColumn column)
        {
            if (row == null) return null;
            PropertyDescriptor p = FindProperty(column.FieldName); // a field of the data source binds the column whatever its UnboundType
            if (p != null) return p.GetValue(row);
            Dictionary<GridColumn, object> stored;
            object value = unboundValues.TryGetValue(row, out stored) && stored.ContainsKey(column) ? stored[column] : null;
            if (HasUnboundDataHandler)
            {
                var e = new CustomColumnDataEventArgs(column, RowHandleOfListIndex(listIndex), listIndex, row, value, true);
                RaiseCustomUnboundColumnData(e);
                value = e.Value;
            }
            return value;
        }

        int RowHandleOfListIndex(int listIndex)
        {
            return rowsDirty || listIndex < 0 || listIndex >= handleOfListIndex.Length ? GridControl.InvalidRowHandle : handleOfListIndex[listIndex];
        }

        /// <summary>Writes a cell: a bound column writes the data source's field, an unbound one hands the value to CustomUnboundColumnData.</summary>
        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            int i = GetDataSourceRowIndex(rowHandle);
            if (i < 0 || column == null || i >= list.Count) return;
            object row = list[i];
            PropertyDescriptor p = FindProperty(column.FieldName); // a field of the data source binds the column whatever its UnboundType
            if (p != null)
            {
                object v = ConvertValue(value, p.PropertyType);
                DataRowView drv = row as DataRowView;
                if (drv != null && drv.Row.Table.Columns.Contains(p.Name)) drv.Row[p.Name] = v ?? DBNull.Value;
                else if (!p.IsReadOnly) p.SetValue(row, v);
            }
            else
            {
                Dictionary<GridColumn, object> stored;
                if (!unboundValues.TryGetValue(row, out stored)) unboundValues[row] = stored = new Dictionary<GridColumn, object>();
                stored[column] = value;
                if (HasUnboundDataHandler) RaiseCustomUnboundColumnData(new CustomColumnDataEventArgs(column, rowHandle, i, row, value, false));
            }
            RaiseCellValueChanged(new CellValueChangedEventArgs(rowHandle, column, value));
            Invalidate();
        }

        public void SetRowCellValue(int rowHandle, string fieldName, object value)
        {
            GridColumn c = columns.ColumnByFieldName(fieldName);
            if (c != null) { SetRowCellValue(rowHandle, c, value); return; }
            object row = GetRow(rowHandle);
            PropertyDescriptor p = FindProperty(fieldName);
            if (row != null && p != null && !p.IsReadOnly) p.SetValue(row, ConvertValue(value, p.PropertyType));
        }

        public void SetFocusedRowCellValue(GridColumn column, object value) { SetRowCellValue(FocusedRowHandle, column, value); }
        public void SetFocusedRowCellValue(string fieldName, object value) { SetRowCellValue(FocusedRowHandle, fieldName, value); }

        internal static object ConvertValue(object value, Type type)
        {
            if (value == null || value is DBNull) return value is DBNull && type == typeof(object) ? value : null;
            Type t = Nullable.GetUnderlyingType(type) ?? type;
            if (t.IsInstanceOfType(value) || t == typeof(object)) return value;
            string s = value as string;
            if (s != null && s.Trim().Length == 0 && t != typeof(string)) return null;
            try
            {
                if (s != null && (t == typeof(decimal) || t == typeof(double) || t == typeof(float)))
                    return Convert.ChangeType(decimal.Parse(s, NumberStyles.Any, CultureInfo.CurrentCulture), t, CultureInfo.CurrentCulture);
                if (s != null && t.IsPrimitive && t != typeof(bool) && t != typeof(char))
                    return Convert.ChangeType(decimal.Parse(s, NumberStyles.Any, CultureInfo.CurrentCulture), t, CultureInfo.CurrentCulture);
                if (t.IsEnum) return s != null ? Enum.Parse(t, s) : Enum.ToObject(t, value);
                return Convert.ChangeType(value, t, CultureInfo.CurrentCulture);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException || ex is ArgumentException)
            {
                throw new FormatException("'" + value + "' is not a valid " + t.Name + ".", ex);
            }
        }

        /// <summary>The cell's text: the column's DisplayFormat applied to the value, then CustomColumnDisplayText.</summary>
        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            if (column == null) return string.Empty;
            object value = GetRowCellValue(rowHandle, column);
            return GetDisplayText(rowHandle, GetDataSourceRowIndex(rowHandle), column, value);
        }

        public string GetRowCellDisplayText(int rowHandle, string fieldName) { return GetRowCellDisplayText(rowHandle, columns.ColumnByFieldName(fieldName)); }

        public string GetDisplayTextByColumnValue(GridColumn column, object value)
        {
            return column == null ? Convert.ToString(value) : GetDisplayText(GridControl.InvalidRowHandle, -1, column, value);
        }

        internal string GetDisplayText(int rowHandle, int listIndex, GridColumn column, object value)
        {
            return GetDisplayText(rowHandle, listIndex, column, value, column.ColumnEdit);
        }

        /// <summary>The text of a value shown with the given editor (a lookup editor shows its display member, ...).</summary>
        internal string GetDisplayText(int rowHandle, int listIndex, GridColumn column, object value, RepositoryItem editor)
        {
            string text = FormatCellText(column, value, editor);
            if (CustomColumnDisplayText != null)
            {
                var e = new CustomColumnDisplayTextEventArgs(rowHandle, listIndex, column, value, text);
                CustomColumnDisplayText(this, e);
                text = e.DisplayText;
            }
            return text ?? string.Empty;
        }

        internal static string FormatCellText(GridColumn column, object value) { return FormatCellText(column, value, column.ColumnEdit); }

        internal static string FormatCellText(GridColumn column, object value, RepositoryItem editor)
        {
            if (!column.DisplayFormat.IsEmpty) return value == null || value is DBNull ? string.Empty : column.DisplayFormat.GetDisplayText(value);
            if (editor != null && !(editor is RepositoryItemCheckEdit)) return editor.GetDisplayText(value);
            if (value == null || value is DBNull) return string.Empty;
            if (value is DateTime)
            {
                DateTime d = (DateTime)value;
                return d.TimeOfDay == TimeSpan.Zero ? d.ToString("d", CultureInfo.CurrentCulture) : d.ToString(CultureInfo.CurrentCulture);
            }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        #endregion

        #region focus

        /// <summary>Handle of the focused row; InvalidRowHandle when there are no rows.</summary>
        public virtual int FocusedRowHandle
        {
            get { EnsureRows(); return focusedRowHandle; }
            set
            {
                EnsureRows();
                int next = rows.Count == 0 ? GridControl.InvalidRowHandle : value < 0 ? (value == GridControl.InvalidRowHandle ? value : 0) : Math.Min(value, rows.Count - 1);
                SetFocusedRowHandleCore(next);
            }
        }

        internal void SetFocusedRowHandleCore(int next)
        {
            int prev = focusedRowHandle;
            if (prev == next) return;
            focusedRowHandle = next;
            OnFocusedRowMoved(next);
            RaiseFocusedRowChanged(prev, next);
        }

        internal protected virtual void OnFocusedRowMoved(int rowHandle) { }

        void RaiseFocusedRowChanged(int prev, int next)
        {
            if (raisingFocus) return;
            raisingFocus = true;
            try { if (FocusedRowChanged != null) FocusedRowChanged(this, new FocusedRowChangedEventArgs(prev, next)); }
            finally { raisingFocus = false; }
        }

        public virtual GridColumn FocusedColumn
        {
            get { return focusedColumn; }
            set { SetFocusedColumnCore(value, true); }
        }

        internal void SetFocusedColumnCore(GridColumn column, bool moveDisplay)
        {
            if (focusedColumn == column) return;
            GridColumn prev = focusedColumn;
            focusedColumn = column;
            if (moveDisplay) OnFocusedRowMoved(FocusedRowHandle);
            if (FocusedColumnChanged != null) FocusedColumnChanged(this, new FocusedColumnChangedEventArgs(prev, column));
        }

        public void MoveFirst() { FocusedRowHandle = 0; }
        public void MovePrev() { if (FocusedRowHandle > 0) FocusedRowHandle = FocusedRowHandle - 1; }
        public void MoveNext() { if (FocusedRowHandle + 1 < RowCount) FocusedRowHandle = FocusedRowHandle + 1; }
        public void MoveLast() { if (RowCount > 0) FocusedRowHandle = RowCount - 1; }

        #endregion

        #region selection (rows of the focused row when the view does not select)

        public virtual int[] GetSelectedRows() { return FocusedRowHandle >= 0 ? new[] { FocusedRowHandle } : new int[0]; }
        public virtual int SelectedRowsCount { get { return GetSelectedRows().Length; } }
        public virtual void SelectRow(int rowHandle) { }
        public virtual void UnselectRow(int rowHandle) { }
        public virtual void SelectRows(int startRowHandle, int endRowHandle) { for (int i = Math.Min(startRowHandle, endRowHandle); i <= Math.Max(startRowHandle, endRowHandle); i++) SelectRow(i); }
        public virtual void SelectAll() { }
        public virtual void ClearSelection() { }
        public virtual bool IsRowSelected(int rowHandle) { return Array.IndexOf(GetSelectedRows(), rowHandle) >= 0; }

        #endregion

        #region editing rows

        /// <summary>Deletes the row from the data source (a DataRowView is marked deleted).</summary>
        public virtual void DeleteRow(int rowHandle)
        {
            object row = GetRow(rowHandle);
            if (row == null) return;
            DeleteListRow(row);
            rowsDirty = true;
            OnRowsInvalidated();
        }

        void DeleteListRow(object row)
        {
            DataRowView drv = row as DataRowView;
            if (drv != null) { drv.Delete(); return; }
            if (!list.IsReadOnly && !list.IsFixedSize) list.Remove(row);
        }

        public virtual void DeleteSelectedRows()
        {
            object[] selected = GetSelectedRows().Select(h => GetRow(h)).Where(r => r != null).ToArray();
            foreach (object r in selected) DeleteListRow(r);
            rowsDirty = true;
            OnRowsInvalidated();
        }

        /// <summary>Adds a new row to the data source (IBindingList.AddNew) and focuses it.</summary>
        public virtual void AddNewRow()
        {
            IBindingList bl = list as IBindingList;
            object row = bl != null && bl.AllowNew ? bl.AddNew() : null;
            DataRowView drv = row as DataRowView;
            if (drv != null) drv.EndEdit();
            rowsDirty = true;
            EnsureRows();
            if (row != null)
            {
                int li = list.IndexOf(row);
                int h = li < 0 ? -1 : rows.IndexOf(li);
                if (h >= 0) FocusedRowHandle = h;
            }
            OnRowsInvalidated();
        }

        /// <summary>Ends the edit of the focused row, committing it to the data source.</summary>
        public virtual bool UpdateCurrentRow()
        {
            CloseEditor();
            DataRowView drv = GetFocusedRow() as DataRowView;
            if (drv != null && drv.IsEdit) drv.EndEdit();
            return true;
        }

        public virtual bool PostEditor() { CloseEditor(); return true; }
        public virtual void CloseEditor() { }
        public virtual void ShowEditor() { }
        public virtual void HideEditor() { }
        public virtual bool IsEditing { get { return false; } }

        #endregion

        #region sort and filter

        internal void OnSortChanged()
        {
            rowsDirty = true;
            if (sortLockCount == 0) { EnsureRows(); OnRowsInvalidated(); }
            OnSortDisplayChanged();
        }

        internal protected virtual void OnSortDisplayChanged() { }

        internal void SetColumnSortOrder(GridColumn column, ColumnSortOrder order, bool replace)
        {
            if (replace)
            {
                sortInfo.ClearAndAddRange(order == ColumnSortOrder.None ? new GridColumnSortInfo[0] : new[] { new GridColumnSortInfo(column, order) });
                return;
            }
            if (order == ColumnSortOrder.None) sortInfo.RemoveColumn(column);
            else sortInfo.Add(column, order);
        }

        internal void SetColumnSortIndex(GridColumn column, int index)
        {
            if (index < 0) { sortInfo.RemoveColumn(column); return; }
            GridColumnSortInfo si = sortInfo[column];
            sortInfo.Insert(index, new GridColumnSortInfo(column, si != null ? si.SortOrder : ColumnSortOrder.Ascending));
        }

        public void ClearSorting() { sortInfo.Clear(); }

        public virtual void ClearGrouping()
        {
            BeginSort();
            try { foreach (GridColumn c in columns) c.GroupIndex = -1; }
            finally { EndSort(); }
        }

        /// <summary>Filter string over the fields, e.g. "[时间] != '平均值' AND [时间] != '求和'".</summary>
        public string ActiveFilterString
        {
            get { return activeFilterString; }
            set { activeFilterString = value ?? string.Empty; rowsDirty = true; OnRowsInvalidated(); }
        }

        public bool ActiveFilterEnabled
        {
            get { return activeFilterEnabled; }
            set { activeFilterEnabled = value; rowsDirty = true; OnRowsInvalidated(); }
        }

        /// <summary>Applies the columns' FilterInfo to the rows.</summary>
        public void ApplyColumnsFilter() { rowsDirty = true; OnRowsInvalidated(); }

        public void ClearColumnsFilter()
        {
            BeginUpdate();
            try { foreach (GridColumn c in columns) c.FilterInfo = new ColumnFilterInfo(); activeFilterString = string.Empty; }
            finally { EndUpdate(); }
            rowsDirty = true;
            OnRowsInvalidated();
        }

        #endregion

        #region events

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event FocusedColumnChangedEventHandler FocusedColumnChanged;
        public event CellValueChangedEventHandler CellValueChanged;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event CustomColumnDataEventHandler CustomUnboundColumnData;
        public event SelectionChangedEventHandler SelectionChanged;
        public event CancelEventHandler ShowingEditor;
        public event EventHandler HiddenEditor, ShownEditor;

        bool HasUnboundDataHandler { get { return CustomUnboundColumnData != null; } }
        void RaiseCustomUnboundColumnData(CustomColumnDataEventArgs e) { CustomUnboundColumnData(this, e); }
        internal void RaiseCellValueChanged(CellValueChangedEventArgs e) { if (CellValueChanged != null) CellValueChanged(this, e); }
        internal void RaiseSelectionChanged(SelectionChangedEventArgs e) { if (SelectionChanged != null) SelectionChanged(this, e); }
        internal bool RaiseShowingEditor() { var e = new CancelEventArgs(); if (ShowingEditor != null) ShowingEditor(this, e); return !e.Cancel; }
        internal void RaiseHiddenEditor() { if (HiddenEditor != null) HiddenEditor(this, EventArgs.Empty); }
        internal void RaiseShownEditor() { if (ShownEditor != null) ShownEditor(this, EventArgs.Empty); }

        #endregion

        #region layout

        bool layoutPending;

        /// <summary>Columns, bands or options changed; the shown grid is re-laid out (after EndUpdate when locked).</summary>
        internal void LayoutChangedCore()
        {
            if (IsLockUpdate) { layoutPending = true; return; }
            layoutPending = false;
            OnLayoutChanged();
        }

        public override void LayoutChanged() { LayoutChangedCore(); }

        protected override void OnEndUpdate() { if (!IsLockUpdate) { layoutPending = false; OnLayoutChanged(); } }

        internal void FlushPendingLayout() { if (layoutPending && !IsLockUpdate) { layoutPending = false; OnLayoutChanged(); } }

        internal protected virtual void OnLayoutChanged() { }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && notifying != null) { notifying.ListChanged -= OnListChanged; notifying = null; }
            base.Dispose(disposing);
        }
    }
}

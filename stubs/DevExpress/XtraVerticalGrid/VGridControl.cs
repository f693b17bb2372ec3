// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid
{
    /// <summary>
    /// A vertical grid: each row is a field, each record of DataSource a column (only the focused record in
    /// SingleRecordView). Shown by a WinForms DataGridView in virtual mode: cell text comes from the cell's
    /// repository item, check-box items toggle on click, plain text cells are typed in, date, combo box ... cells edit
    /// in their item's own editor over the cell, and the value is written back to the record.
    /// </summary>
    public class VGridControl : Control, ISupportInitialize
    {
        readonly DataGridView view = new DataGridView
        {
            Dock = DockStyle.Fill, VirtualMode = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, AllowUserToResizeRows = false,
            RowHeadersVisible = false, ColumnHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.CellSelect, MultiSelect = false,
            BackgroundColor = SystemColors.Window, BorderStyle = System.Windows.Forms.BorderStyle.None
        };
        readonly VGridRows rows;
        readonly RepositoryItemCollection repositoryItems = new RepositoryItemCollection();
        readonly BaseRow[] noRows = new BaseRow[0];
        object dataSource; string dataMember = string.Empty;
        IList records = new object[0];
        LayoutViewStyle layoutStyle = LayoutViewStyle.BandsView;
        int focusedRecord, updateCount;
        BaseRow[] shownRows;

        public VGridControl()
        {
            rows = new VGridRows(this);
            shownRows = noRows;
            Controls.Add(view);
            view.CellValueNeeded += OnCellValueNeeded;
            view.CellValuePushed += OnCellValuePushed;
            view.CellFormatting += OnCellFormatting;
            view.CellPainting += OnCellPainting;
            view.CellBeginEdit += OnCellBeginEdit;
            view.CellMouseClick += OnCellMouseClick;
            view.CurrentCellChanged += delegate { if (view.CurrentCell != null && view.CurrentCell.ColumnIndex > 0) focusedRecord = RecordOf(view.CurrentCell.ColumnIndex); };
            view.MouseMove += delegate(object s, MouseEventArgs e) { OnMouseMove(e); };
            view.MouseLeave += delegate(object s, EventArgs e) { OnMouseLeave(e); };
            view.MouseDown += delegate(object s, MouseEventArgs e) { OnMouseDown(e); };
            view.MouseUp += delegate(object s, MouseEventArgs e) { OnMouseUp(e); };
            view.MouseClick += delegate(object s, MouseEventArgs e) { OnMouseClick(e); };
            view.DoubleClick += delegate(object s, EventArgs e) { OnDoubleClick(e); };
            view.KeyDown += delegate(object s, KeyEventArgs e) { OnKeyDown(e); };
            RowHeaderWidth = 100; RecordWidth = 100;
        }

        public event CellValueChangedEventHandler CellValueChanged;
        public event CellValueChangedEventHandler CellValueChanging;
        public event CustomDrawRowValueCellEventHandler CustomDrawRowValueCell;
        public event GetCustomRowCellEditEventHandler CustomRecordCellEdit;
        public event GetCustomRowCellEditEventHandler CustomRecordCellEditForEditing;
        public event EventHandler FocusedRecordChanged;

        public VGridRows Rows { get { return rows; } }
        public RepositoryItemCollection RepositoryItems { get { return repositoryItems; } }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public int RowHeaderWidth { get; set; }
        public int RecordWidth { get; set; }
        public bool Editable { get; set; } = true;
        public int RecordCount { get { return records.Count; } }
        public BaseRow FocusedRow
        {
            get { var c = view.CurrentCell; return c == null || c.RowIndex < 0 || c.RowIndex >= shownRows.Length ? null : shownRows[c.RowIndex]; }
            set { int i = Array.IndexOf(shownRows, value); if (i >= 0 && view.ColumnCount > 1 && (view.CurrentCell == null || view.CurrentCell.RowIndex != i)) view.CurrentCell = view[Math.Max(1, view.CurrentCell == null ? 1 : view.CurrentCell.ColumnIndex), i]; }
        }

        public int FocusedRecord
        {
            get { return focusedRecord; }
            set
            {
                if (value < 0 || value >= records.Count || value == focusedRecord) return;
                focusedRecord = value;
                if (layoutStyle == LayoutViewStyle.SingleRecordView) view.Invalidate();
                var h = FocusedRecordChanged; if (h != null) h(this, EventArgs.Empty);
            }
        }

        public LayoutViewStyle LayoutStyle { get { return layoutStyle; } set { layoutStyle = value; LayoutChanged(); } }

        public object DataSource { get { return dataSource; } set { dataSource = value; RefreshDataSource(); } }
        public string DataMember { get { return dataMember; } set { dataMember = value ?? string.Empty; RefreshDataSource(); } }

        /// <summary>Reads the records of DataSource again (and makes one row per field when there are no rows).</summary>
        public void RefreshDataSource()
        {
            records = dataSource == null ? new object[0] : (ListBindingHelper.GetList(dataSource, dataMember) as IList ?? new object[0]);
            if (rows.Count == 0 && dataSource != null)
                foreach (PropertyDescriptor p in ListBindingHelper.GetListItemProperties(dataSource, dataMember, null))
                    rows.Add(new EditorRow(p.Name));
            if (focusedRecord >= records.Count) focusedRecord = Math.Max(0, records.Count - 1);
            LayoutChanged();
        }

        public void BeginUpdate() { updateCount++; }
        public void EndUpdate() { if (--updateCount <= 0) { updateCount = 0; LayoutChanged(); } }
        public void BeginInit() { updateCount++; }
        public void EndInit() { EndUpdate(); }

        /// <summary>Shows the rows and records again.</summary>
        internal void LayoutChanged()
        {
            if (updateCount > 0) return;
            var list = new System.Collections.Generic.List<BaseRow>();
            foreach (var r in rows) if (r.Visible) list.Add(r);
            shownRows = list.ToArray();
            int recordColumns = layoutStyle == LayoutViewStyle.SingleRecordView ? Math.Min(1, records.Count) : records.Count;
            // the columns stay when their number does not change (a refresh while a cell's editor opens keeps that cell)
            if (view.Columns.Count != recordColumns + 1)
            {
                view.Columns.Clear();
                view.Columns.Add(new DataGridViewTextBoxColumn { Width = RowHeaderWidth, ReadOnly = true, DefaultCellStyle = { BackColor = SystemColors.Control } });
                for (int i = 0; i < recordColumns; i++) view.Columns.Add(new DataGridViewTextBoxColumn { Width = RecordWidth, SortMode = DataGridViewColumnSortMode.NotSortable });
            }
            for (int i = 0; i < view.Columns.Count; i++) view.Columns[i].Width = i == 0 ? RowHeaderWidth : RecordWidth;
            if (view.RowCount != shownRows.Length) view.RowCount = shownRows.Length;
            for (int i = 0; i < shownRows.Length; i++) if (shownRows[i].Height > 0) view.Rows[i].Height = shownRows[i].Height;
            view.Invalidate();
        }

        int RecordOf(int columnIndex) { return layoutStyle == LayoutViewStyle.SingleRecordView ? focusedRecord : columnIndex - 1; }

        /// <summary>The value of a row's field in a record.</summary>
        public object GetCellValue(BaseRow row, int recordIndex)
        {
            if (row == null) return null;
            if (recordIndex < 0 || recordIndex >= records.Count || string.IsNullOrEmpty(row.Properties.FieldName)) return row.Properties.Value;
            var rec = records[recordIndex];
            var drv = rec as DataRowView;
            if (drv != null) return drv.Row.Table.Columns.Contains(row.Properties.FieldName) ? drv[row.Properties.FieldName] : null;
            var p = TypeDescriptor.GetProperties(rec).Find(row.Properties.FieldName, true);
            return p == null ? null : p.GetValue(rec);
        }

        /// <summary>Writes a value into a record (raising CellValueChanging, then CellValueChanged).</summary>
        public void SetCellValue(BaseRow row, int recordIndex, object value)
        {
            if (row == null) return;
            var changing = CellValueChanging; if (changing != null) changing(this, new CellValueChangedEventArgs(row, recordIndex, value));
            if (recordIndex < 0 || recordIndex >= records.Count || string.IsNullOrEmpty(row.Properties.FieldName)) row.Properties.Value = value;
            else
            {
                var rec = records[recordIndex];
                var drv = rec as DataRowView;
                if (drv != null) { drv[row.Properties.FieldName] = value ?? DBNull.Value; drv.EndEdit(); }
                else
                {
                    var p = TypeDescriptor.GetProperties(rec).Find(row.Properties.FieldName, true);
                    if (p != null && !p.IsReadOnly) p.SetValue(rec, value == null || p.PropertyType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType));
                }
            }
            view.Invalidate();
            var h = CellValueChanged; if (h != null) h(this, new CellValueChangedEventArgs(row, recordIndex, value));
        }

        /// <summary>The editor of a cell: the row's RowEdit unless CustomRecordCellEdit(ForEditing) changes it.</summary>
        public RepositoryItem GetRecordCellEdit(BaseRow row, int recordIndex, bool forEditing)
        {
            var e = new GetCustomRowCellEditEventArgs(row, recordIndex, row.Properties.RowEdit);
            var h = CustomRecordCellEdit; if (h != null) h(this, e);
            if (forEditing) { var f = CustomRecordCellEditForEditing; if (f != null) f(this, e); }
            return e.RepositoryItem;
        }

        public VGridHitInfo CalcHitInfo(Point pt)
        {
            var hit = view.HitTest(pt.X, pt.Y);
            if (hit.RowIndex < 0 || hit.RowIndex >= shownRows.Length) return new VGridHitInfo(pt, null, -1, HitInfoTypeEnum.Empty);
            var row = shownRows[hit.RowIndex];
            if (hit.ColumnIndex <= 0) return new VGridHitInfo(pt, row, -1, HitInfoTypeEnum.HeaderCell);
            return new VGridHitInfo(pt, row, RecordOf(hit.ColumnIndex), HitInfoTypeEnum.ValueCell);
        }

        void OnCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex >= shownRows.Length) return;
            var row = shownRows[e.RowIndex];
            e.Value = e.ColumnIndex == 0 ? row.Properties.Caption : row is CategoryRow ? null : GetCellValue(row, RecordOf(e.ColumnIndex));
        }

        void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == 0 || e.RowIndex >= shownRows.Length) return;
            var row = shownRows[e.RowIndex];
            var item = GetRecordCellEdit(row, RecordOf(e.ColumnIndex), false);
            e.Value = item != null ? item.GetDisplayText(e.Value) : row.Properties.Format.GetDisplayText(e.Value);
            e.FormattingApplied = true;
        }

        void OnCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= shownRows.Length) return;
            var row = shownRows[e.RowIndex];
            if (e.ColumnIndex == 0 || row is CategoryRow) return;
            int record = RecordOf(e.ColumnIndex);
            var appearance = new AppearanceObject(Appearance);
            appearance.BackColor = e.CellStyle.BackColor; appearance.ForeColor = e.CellStyle.ForeColor;
            if (row.Appearance.Options.UseBackColor) appearance.BackColor = row.Appearance.BackColor;
            if (row.Appearance.Options.UseForeColor) appearance.ForeColor = row.Appearance.ForeColor;
            appearance.Font = e.CellStyle.Font;
            var value = GetCellValue(row, record);
            var item = GetRecordCellEdit(row, record, false);
            using (var cache = new GraphicsCache(e.Graphics))
            {
                var args = new CustomDrawRowValueCellEventArgs(cache, e.CellBounds, appearance, row, record, value, Convert.ToString(e.FormattedValue));
                var h = CustomDrawRowValueCell; if (h != null) h(this, args);
                if (args.Handled) { e.Handled = true; return; }
                bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
                cache.FillRectangle(selected ? SystemColors.Highlight : appearance.BackColor, e.CellBounds);
                e.Paint(e.CellBounds, DataGridViewPaintParts.Border);
                var inner = Rectangle.Inflate(e.CellBounds, -1, -1);
                if (selected) appearance.ForeColor = SystemColors.HighlightText;
                if (item != null && !(item is RepositoryItemTextEdit)) item.DrawCellValue(cache, inner, value, appearance);
                else TextRenderer.DrawText(e.Graphics, args.CellText, appearance.Font, Rectangle.Inflate(inner, -2, 0), appearance.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
                e.Handled = true;
            }
        }

        void OnCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            var row = e.RowIndex < shownRows.Length ? shownRows[e.RowIndex] : null;
            var item = row == null || e.ColumnIndex == 0 ? null : GetRecordCellEdit(row, RecordOf(e.ColumnIndex), true);
            if (row == null || e.ColumnIndex == 0 || row is CategoryRow || !Editable || row.Properties.ReadOnly) e.Cancel = true;
            else if (item != null && (item.ReadOnly || !(item is RepositoryItemTextEdit))) e.Cancel = true;
            // ShowingEditor decides last (RenmeDor's UCGridVertical, not editable by default, opens its cells there)
            var h = showingEditor; if (h != null) { var a = new CancelEventArgs(); h(this, a); e.Cancel = a.Cancel; }
            if (e.Cancel || !(item is RepositoryItemTextEdit) || item.GetType() == typeof(RepositoryItemTextEdit)) return;
            // a date, combo box, button edit ... item edits in its own editor over the cell, as the grid's columns do
            e.Cancel = true;
            ShowInplaceEditor(item, row, RecordOf(e.ColumnIndex), view.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false));
        }

        BaseEdit inplace; BaseRow inplaceRow; int inplaceRecord; object inplaceValue;

        void ShowInplaceEditor(RepositoryItem item, BaseRow row, int record, Rectangle bounds)
        {
            CloseInplaceEditor(true);
            BaseEdit ed = item.CreateEditor();
            ed.InplaceMode = true;
            ed.EditValue = inplaceValue = GetCellValue(row, record);
            ed.Bounds = bounds;
            inplace = ed; inplaceRow = row; inplaceRecord = record;
            view.Controls.Add(ed);
            ed.PreviewKeyDown += (s, k) => { if (k.KeyCode == Keys.Enter || k.KeyCode == Keys.Escape) k.IsInputKey = true; }; // not the grid's dialog keys
            ed.KeyDown += (s, k) => { if (k.KeyCode == Keys.Enter || k.KeyCode == Keys.Escape) { k.Handled = true; CloseInplaceEditor(k.KeyCode == Keys.Enter); } };
            ed.Leave += delegate { if (inplace == ed) BeginInvoke(new MethodInvoker(delegate { if (inplace == ed && !ed.ContainsFocus) CloseInplaceEditor(true); })); };
            ed.Focus();
        }

        /// <summary>Closes the in-place editor, writing its value to the cell when commit is set and the user changed it.</summary>
        void CloseInplaceEditor(bool commit)
        {
            BaseEdit ed = inplace;
            if (ed == null) return;
            inplace = null;
            bool hadFocus = ed.ContainsFocus;
            try { if (commit && !Equals(ed.EditValue, inplaceValue)) SetCellValue(inplaceRow, inplaceRecord, ed.EditValue); }
            finally
            {
                view.Controls.Remove(ed);
                ed.Dispose();
                var h = hiddenEditor; if (h != null) h(this, EventArgs.Empty);
                if (hadFocus) view.Focus();
            }
        }

        void OnCellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || e.ColumnIndex <= 0 || e.RowIndex < 0 || e.RowIndex >= shownRows.Length || !Editable) return;
            var row = shownRows[e.RowIndex];
            int record = RecordOf(e.ColumnIndex);
            var check = GetRecordCellEdit(row, record, true) as RepositoryItemCheckEdit;
            if (check == null || check.ReadOnly || row.Properties.ReadOnly) return;
            var state = check.CheckStateFromValue(GetCellValue(row, record));
            SetCellValue(row, record, check.ValueFromCheckState(check.NextCheckState(state)));
        }

        void OnCellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.ColumnIndex == 0 || e.RowIndex >= shownRows.Length) return;
            var row = shownRows[e.RowIndex];
            int record = RecordOf(e.ColumnIndex);
            var item = GetRecordCellEdit(row, record, true);
            object value = e.Value;
            var text = value as string;
            if (text != null && item != null) value = item.ParseText(text);
            SetCellValue(row, record, value);
        }
            CancelEventHandler showingEditor;
        EventHandler hiddenEditor;
        /// <summary>Before a cell's editor opens (Cancel keeps it closed).</summary>
        public event CancelEventHandler ShowingEditor
        {
            add { showingEditor += value; }
            remove { showingEditor -= value; }
        }
        /// <summary>After a cell's editor closed.</summary>
        public event EventHandler HiddenEditor
        {
            add { if (hiddenEditor == null) view.CellEndEdit += (s, e) => { var h = hiddenEditor; if (h != null) h(this, EventArgs.Empty); }; hiddenEditor += value; }
            remove { hiddenEditor -= value; }
        }
    }
}

// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// The DataGridView a GridControl shows its MainView on. It runs in virtual mode: cell texts, values,
    /// appearances and edits all go through the view, and the user's clicks and keys become the view's events.
    /// </summary>
    internal sealed class GridDisplay : DataGridView
    {
        readonly GridControl owner;
        GridView view;
        bool syncing, rowSyncPending, reorderPending;
        int headerRowHeight = 22, bandLevels;
        List<BandedGridView.BandSpan> bandSpans = new List<BandedGridView.BandSpan>();

        public GridDisplay(GridControl owner)
        {
            this.owner = owner;
            VirtualMode = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            AutoGenerateColumns = false;
            DoubleBuffered = true;
            BorderStyle = BorderStyle.None;
            BackgroundColor = SystemColors.Window;
            EnableHeadersVisualStyles = false;
            RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            MultiSelect = false;
            StandardTab = true;
            ShowCellToolTips = false;
            RowHeadersWidth = 20;
        }

        internal GridView View { get { return view; } }

        GridColumn ColumnOf(int index) { return index >= 0 && index < Columns.Count ? Columns[index].Tag as GridColumn : null; }

        int IndexOf(GridColumn c)
        {
            if (c == null) return -1;
            for (int i = 0; i < Columns.Count; i++) if (Columns[i].Tag == c) return i;
            return -1;
        }

        #region layout and rows

        /// <summary>Rebuilds the columns and options from the view (null shows nothing).</summary>
        GridView layoutRequest;
        bool layoutPending;

        /// <summary>
        /// The view's columns or options changed: the grid is rebuilt once, on its thread, after the current
        /// batch of changes (at once when something needs the grid before then).
        /// </summary>
        internal void RequestLayout(GridView v)
        {
            layoutRequest = v;
            if (layoutPending) return;
            layoutPending = true;
            if (!IsHandleCreated) return;
            try { BeginInvoke(new MethodInvoker(FlushLayout)); }
            catch (InvalidOperationException) { }
        }

        void FlushLayout()
        {
            if (!layoutPending) return;
            layoutPending = false;
            GridView v = layoutRequest;
            layoutRequest = null;
            if (v != null && owner.MainView == v) ApplyLayout(v);
        }

        internal void ApplyLayout(GridView v)
        {
            if (v == null) { layoutPending = false; layoutRequest = null; }
            CloseInplaceEditor(false);
            if (IsCurrentCellInEditMode) CancelEdit();
            view = v;
            syncing = true;
            try
            {
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
                Columns.Clear();
                bandSpans = new List<BandedGridView.BandSpan>();
                bandLevels = 0;
                if (v == null) return;
                List<GridColumn> cols = v.GetDisplayColumns();
                var made = new List<DataGridViewColumn>();
                foreach (GridColumn c in cols)
                {
                    DataGridViewColumn dc = v.IsCheckColumn(c) ? new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
                    dc.Tag = c;
                    dc.Name = c.Name;
                    dc.HeaderText = c.OptionsColumn.ShowCaption ? c.DisplayCaption : string.Empty;
                    dc.MinimumWidth = Math.Max(2, c.MinWidth);
                    dc.Width = Math.Max(dc.MinimumWidth, c.Width);
                    dc.FillWeight = Math.Max(1, c.Width);
                    dc.SortMode = DataGridViewColumnSortMode.Programmatic;
                    dc.ReadOnly = !v.IsColumnEditable(c);
                    dc.Resizable = c.OptionsColumn.AllowSize && !c.OptionsColumn.FixedWidth && v.OptionsCustomization.AllowColumnResizing ? DataGridViewTriState.True : DataGridViewTriState.False;
                    AppearanceObject cell = c.AppearanceCell;
                    if (cell.TextOptions.HAlignment != HorzAlignment.Default) dc.DefaultCellStyle.Alignment = ToContentAlignment(cell.TextOptions.HAlignment);
                    dc.HeaderCell.SortGlyphDirection = ToGlyph(c.SortOrder);
                    made.Add(dc);
                }
                Columns.AddRange(made.ToArray());
                int lastLeft = cols.FindLastIndex(c => v.IsColumnFixedLeft(c));
                if (lastLeft >= 0) Columns[lastLeft].Frozen = true;

                RowHeadersVisible = v.OptionsView.ShowIndicator;
                if (v.IndicatorWidth > 0) RowHeadersWidth = Math.Max(4, v.IndicatorWidth);
                ColumnHeadersVisible = v.OptionsView.ShowColumnHeaders || (v is BandedGridView && ((BandedGridView)v).OptionsView.ShowBands);
                var banded = v as BandedGridView;
                if (banded != null) { bandSpans = banded.GetBandSpans(cols); bandLevels = bandSpans.Count == 0 ? 0 : bandSpans.Max(s => s.Level) + 1; }
                headerRowHeight = v.ColumnPanelRowHeight > 0 ? v.ColumnPanelRowHeight : Font.Height + 9;
                int colHeader = v.OptionsView.ShowColumnHeaders ? headerRowHeight : 0;
                int bandRow = banded != null && banded.BandPanelRowHeight > 0 ? banded.BandPanelRowHeight : headerRowHeight;
                ColumnHeadersHeight = Math.Max(4, Math.Min(32000, colHeader + bandLevels * bandRow));
                RowTemplate.Height = v.RowHeight > 0 ? Math.Max(2, v.RowHeight) : Font.Height + 9;
                if (v.OptionsView.ColumnAutoWidth && lastLeft < 0) AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                bool cells = v.OptionsSelection.MultiSelect && v.OptionsSelection.MultiSelectMode == GridMultiSelectMode.CellSelect;
                SelectionMode = cells ? DataGridViewSelectionMode.CellSelect : DataGridViewSelectionMode.FullRowSelect;
                MultiSelect = v.OptionsSelection.MultiSelect;
                ReadOnly = !v.OptionsBehavior.Editable || v.OptionsBehavior.ReadOnly;
                AllowUserToResizeColumns = v.OptionsCustomization.AllowColumnResizing;
                AllowUserToOrderColumns = v.OptionsCustomization.AllowColumnMoving && banded == null;
                bool h = v.HorzScrollVisibility != ScrollVisibility.Never && AutoSizeColumnsMode != DataGridViewAutoSizeColumnsMode.Fill, vs = v.VertScrollVisibility != ScrollVisibility.Never;
                ScrollBars = h && vs ? ScrollBars.Both : h ? ScrollBars.Horizontal : vs ? ScrollBars.Vertical : ScrollBars.None;
                bool hl = v.OptionsView.ShowHorzLines, vl = v.OptionsView.ShowVertLines;
                CellBorderStyle = hl && vl ? DataGridViewCellBorderStyle.Single : hl ? DataGridViewCellBorderStyle.SingleHorizontal : vl ? DataGridViewCellBorderStyle.SingleVertical : DataGridViewCellBorderStyle.None;
            }
            finally { syncing = false; }
            SyncRows();
        }

        static DataGridViewContentAlignment ToContentAlignment(HorzAlignment a)
        {
            return a == HorzAlignment.Far ? DataGridViewContentAlignment.MiddleRight : a == HorzAlignment.Center ? DataGridViewContentAlignment.MiddleCenter : DataGridViewContentAlignment.MiddleLeft;
        }

        static SortOrder ToGlyph(ColumnSortOrder o) { return o == ColumnSortOrder.Ascending ? SortOrder.Ascending : o == ColumnSortOrder.Descending ? SortOrder.Descending : SortOrder.None; }

        internal void UpdateSortGlyphs()
        {
            foreach (DataGridViewColumn dc in Columns) { var c = dc.Tag as GridColumn; if (c != null) dc.HeaderCell.SortGlyphDirection = ToGlyph(c.SortOrder); }
            Invalidate();
        }

        /// <summary>Brings the row count and the current cell in line with the view.</summary>
        internal void SyncRows()
        {
            rowSyncPending = false;
            if (view == null) return;
            int n = view.RowCount;
            syncing = true;
            try
            {
                if (Columns.Count == 0) { if (RowCount != 0) Rows.Clear(); }
                else if (RowCount != n)
                {
                    if (IsCurrentCellInEditMode) CancelEdit();
                    RowCount = n;
                }
            }
            finally { syncing = false; }
            MoveCurrentCell(view.FocusedRowHandle, view.FocusedColumn);
            Invalidate();
            owner.InvalidateNavigator();
        }

        /// <summary>The view's rows changed: the grid follows on its own thread, once.</summary>
        internal void RequestRowSync()
        {
            if (rowSyncPending) return;
            rowSyncPending = true;
            if (!IsHandleCreated) return;
            try { BeginInvoke(new MethodInvoker(delegate { if (rowSyncPending) SyncRows(); })); }
            catch (InvalidOperationException) { }
        }

        void EnsureSynced()
        {
            if (IsHandleCreated && InvokeRequired) return;
            if (layoutPending) FlushLayout();
            if (rowSyncPending) SyncRows();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            EnsureSynced();
        }

        internal void MoveCurrentCell(int rowHandle, GridColumn column)
        {
            if (layoutPending || rowSyncPending) { EnsureSynced(); if (layoutPending || rowSyncPending) return; }
            if (view == null || Columns.Count == 0) return;
            if (rowHandle < 0 || rowHandle >= RowCount) return;
            int ci = IndexOf(column);
            if (ci < 0 || !Columns[ci].Visible) ci = CurrentCellAddress.X >= 0 ? CurrentCellAddress.X : FirstVisibleColumn();
            if (ci < 0) return;
            if (CurrentCellAddress.X == ci && CurrentCellAddress.Y == rowHandle) return;
            syncing = true;
            try { CurrentCell = this[ci, rowHandle]; }
            catch (InvalidOperationException) { }
            finally { syncing = false; }
            Invalidate();
        }

        int FirstVisibleColumn()
        {
            DataGridViewColumn c = Columns.GetFirstColumn(DataGridViewElementStates.Visible);
            return c == null ? -1 : c.Index;
        }

        internal Rectangle GetCellBounds(int rowHandle, GridColumn column)
        {
            EnsureSynced();
            int ci = IndexOf(column);
            if (ci < 0 || rowHandle < 0 || rowHandle >= RowCount) return Rectangle.Empty;
            return GetCellDisplayRectangle(ci, rowHandle, false);
        }

        #endregion

        #region selection

        internal int[] GetSelectedRowHandles()
        {
            EnsureSynced();
            if (SelectionMode == DataGridViewSelectionMode.CellSelect)
                return SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex).Distinct().OrderBy(i => i).ToArray();
            return SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToArray();
        }

        internal void SelectRow(int rowHandle, bool select)
        {
            EnsureSynced();
            if (rowHandle < 0 || rowHandle >= RowCount) return;
            if (SelectionMode == DataGridViewSelectionMode.FullRowSelect) Rows[rowHandle].Selected = select;
            else foreach (DataGridViewCell c in Rows[rowHandle].Cells) c.Selected = select;
        }

        internal GridCell[] GetSelectedCells()
        {
            EnsureSynced();
            return SelectedCells.Cast<DataGridViewCell>().OrderBy(c => c.RowIndex).ThenBy(c => c.ColumnIndex)
                .Select(c => new GridCell(c.RowIndex, ColumnOf(c.ColumnIndex))).ToArray();
        }

        internal void SelectCells(int startRow, GridColumn startColumn, int endRow, GridColumn endColumn, bool select)
        {
            EnsureSynced();
            int c1 = IndexOf(startColumn), c2 = IndexOf(endColumn);
            if (c1 < 0 || c2 < 0) return;
            int r1 = Math.Max(0, Math.Min(startRow, endRow)), r2 = Math.Min(RowCount - 1, Math.Max(startRow, endRow));
            for (int r = r1; r <= r2; r++)
                for (int c = Math.Min(c1, c2); c <= Math.Max(c1, c2); c++) this[c, r].Selected = select;
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            Invalidate();
            if (view != null && !syncing) view.RaiseSelectionChanged(new SelectionChangedEventArgs());
        }

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            Invalidate();
            owner.InvalidateNavigator();
            if (syncing || view == null) return;
            Point a = CurrentCellAddress;
            if (a.X >= 0) view.SetFocusedColumnCore(ColumnOf(a.X), false);
            if (a.Y >= 0 && a.Y < view.RowCount) view.SetFocusedRowHandleCore(a.Y);
        }

        #endregion

        #region values and editing

        static bool IsChecked(object value, RepositoryItem editor)
        {
            var check = editor as RepositoryItemCheckEdit;
            if (check != null) return check.CheckStateFromValue(value) == CheckState.Checked;
            if (value == null || value is DBNull) return false;
            if (value is bool) return (bool)value;
            if (value is string) { bool b; return bool.TryParse((string)value, out b) ? b : (string)value == "1"; }
            try { return Convert.ToDecimal(value) != 0; } catch (Exception) { return false; }
        }

        protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            base.OnCellValueNeeded(e);
            if (view == null || e.RowIndex >= view.RowCount) return;
            GridColumn c = ColumnOf(e.ColumnIndex);
            if (c == null) return;
            if (Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn) e.Value = IsChecked(view.GetRowCellValue(e.RowIndex, c), c.ColumnEdit);
            else e.Value = view.GetRowCellDisplayText(e.RowIndex, c);
        }

        protected override void OnCellValuePushed(DataGridViewCellValueEventArgs e)
        {
            base.OnCellValuePushed(e);
            if (view == null || e.RowIndex >= view.RowCount) return;
            GridColumn c = ColumnOf(e.ColumnIndex);
            if (c == null) return;
            object value = e.Value;
            if (Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn)
            {
                bool on = value is bool ? (bool)value : value is CheckState && (CheckState)value == CheckState.Checked;
                var check = c.ColumnEdit as RepositoryItemCheckEdit;
                value = check != null ? check.ValueFromCheckState(on ? CheckState.Checked : CheckState.Unchecked) : on;
            }
            try { view.SetRowCellValue(e.RowIndex, c, value); }
            catch (FormatException) { }
        }

        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            base.OnCellBeginEdit(e);
            if (view == null || e.Cancel) return;
            GridColumn c = ColumnOf(e.ColumnIndex);
            if (c == null || !view.IsColumnEditable(c) || !view.RaiseShowingEditor()) { e.Cancel = true; return; }
            RepositoryItem item = restartItem;
            restartItem = null;
            if (item == null)
            {
                object source = owner.DataSource;
                item = view.GetCellEditor(e.RowIndex, c, true);
                if (owner.DataSource != source && item != null)
                {
                    // the editor event rebound the grid (a new data source moves the focus to the first row and rebuilds
                    // the columns): the editor it chose opens on the same cell once the grid has followed
                    e.Cancel = true;
                    restartItem = item;
                    int row = e.RowIndex;
                    BeginInvoke(new MethodInvoker(delegate
                    {
                        EnsureSynced();
                        view.FocusedRowHandle = row;
                        view.FocusedColumn = c;
                        MoveCurrentCell(row, c);
                        if (!BeginEdit(true)) restartItem = null;
                    }));
                    return;
                }
            }
            if (Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn || item == null || item is RepositoryItemCheckEdit || item.GetType() == typeof(RepositoryItemTextEdit)) return;
            e.Cancel = true;
            ShowInplaceEditor(item, e.RowIndex, c, e.ColumnIndex);
        }

        RepositoryItem restartItem;
        BaseEdit inplace;
        int inplaceRow;
        GridColumn inplaceColumn;
        object inplaceValue; // the editor's value as it opened

        internal bool IsInplaceEditing { get { return inplace != null; } }
        internal BaseEdit InplaceEditor { get { return inplace; } }

        /// <summary>Opens the cell's repository editor (combo box, date, spin, button edit ...) over the cell.</summary>
        void ShowInplaceEditor(RepositoryItem item, int row, GridColumn c, int col)
        {
            CloseInplaceEditor(true);
            BaseEdit ed = item.CreateEditor();
            ed.InplaceMode = true;
            ed.EditValue = view.GetRowCellValue(row, c);
            inplaceValue = ed.EditValue;
            ed.Bounds = GetCellDisplayRectangle(col, row, false);
            inplace = ed; inplaceRow = row; inplaceColumn = c;
            Controls.Add(ed);
            ed.KeyDown += (s, k) =>
            {
                if (k.KeyCode == Keys.Enter) { k.Handled = true; CloseInplaceEditor(true); }
                else if (k.KeyCode == Keys.Escape) { k.Handled = true; CloseInplaceEditor(false); }
            };
            ed.Leave += delegate { if (inplace == ed) BeginInvoke(new MethodInvoker(delegate { if (inplace == ed && !ed.ContainsFocus) CloseInplaceEditor(true); })); };
            ed.Focus();
            view.RaiseShownEditor();
        }

        /// <summary>Closes the in-place editor, writing its value to the cell when commit is set and the user changed it (a value the program set meanwhile stays).</summary>
        internal void CloseInplaceEditor(bool commit)
        {
            BaseEdit ed = inplace;
            if (ed == null) return;
            inplace = null;
            bool hadFocus = ed.ContainsFocus;
            try
            {
                if (commit && view != null && inplaceRow < view.RowCount)
                {
                    object old = view.GetRowCellValue(inplaceRow, inplaceColumn), value = ed.EditValue;
                    if (!Equals(old, value) && !Equals(inplaceValue, value) && !(value == null && old is DBNull))
                    {
                        try { view.SetRowCellValue(inplaceRow, inplaceColumn, value); }
                        catch (FormatException) { }
                    }
                }
            }
            finally
            {
                Controls.Remove(ed);
                ed.Dispose();
                if (view != null) view.RaiseHiddenEditor();
                if (hadFocus) Focus();
            }
        }

        protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            base.OnEditingControlShowing(e);
            if (view == null) return;
            Point a = CurrentCellAddress;
            GridColumn c = ColumnOf(a.X);
            var tb = e.Control as TextBox;
            if (tb != null && c != null)
            {
                object v = view.GetRowCellValue(a.Y, c);
                tb.Text = v == null || v is DBNull ? string.Empty : Convert.ToString(v);
            }
            view.RaiseShownEditor();
        }

        protected override void OnCellEndEdit(DataGridViewCellEventArgs e)
        {
            base.OnCellEndEdit(e);
            if (view != null) view.RaiseHiddenEditor();
        }

        protected override void OnCurrentCellDirtyStateChanged(EventArgs e)
        {
            base.OnCurrentCellDirtyStateChanged(e);
            if (IsCurrentCellDirty && CurrentCell is DataGridViewCheckBoxCell) CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
        {
            e.ThrowException = false;
            base.OnDataError(false, e);
        }

        #endregion

        #region painting

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            base.OnCellPainting(e);
            if (e.Handled || view == null) return;
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0) PaintCell(e);
            else if (e.RowIndex == -1 && e.ColumnIndex >= 0) PaintHeader(e);
            else if (e.ColumnIndex == -1) PaintIndicator(e);
        }

        static bool IsNumber(object v) { return v is int || v is long || v is short || v is decimal || v is double || v is float || v is byte || v is uint || v is ulong; }

        void PaintCell(DataGridViewCellPaintingEventArgs e)
        {
            int h = e.RowIndex;
            GridColumn c = ColumnOf(e.ColumnIndex);
            if (c == null || h >= view.RowCount) { e.PaintBackground(e.ClipBounds, false); e.Handled = true; return; }
            Point cur = CurrentCellAddress;
            bool focusedRow = cur.Y == h, focusedCell = focusedRow && cur.X == e.ColumnIndex;
            bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
            bool hasFocus = ContainsFocus;
            object value = view.GetRowCellValue(h, c);
            RepositoryItem editor = view.GetCellEditor(h, c, false);
            string text = view.GetDisplayText(h, view.GetDataSourceRowIndex(h), c, value, editor);
            AppearanceObject app = view.GetCellAppearance(h, c, value, selected && MultiSelect, focusedRow, focusedCell, hasFocus);
            bool check = editor == null && value is bool;
            Rectangle r = e.CellBounds;
            using (var cache = new GraphicsCache(e.Graphics))
            {
                if (view.HasCustomDrawCell)
                {
                    var args = new RowCellCustomDrawEventArgs(cache, r, app, h, c, value, text, new GridCellInfo(h, c, r));
                    view.RaiseCustomDrawCell(args);
                    if (args.Handled) { e.Paint(e.ClipBounds, DataGridViewPaintParts.Border); e.Handled = true; return; }
                    text = args.DisplayText;
                }
                FillBack(e.Graphics, cache, r, app);
                if (editor != null && DrawsOwnValue(editor)) editor.DrawCellValue(cache, Rectangle.Inflate(r, -1, -1), value, app);
                else if (check)
                {
                    int size = Math.Min(13, Math.Min(r.Width, r.Height) - 2);
                    if (size > 3)
                    {
                        var box = new Rectangle(r.X + (r.Width - size) / 2, r.Y + (r.Height - size) / 2, size, size);
                        ControlPaint.DrawCheckBox(e.Graphics, box, (IsChecked(value, editor) ? ButtonState.Checked : ButtonState.Normal) | ButtonState.Flat);
                    }
                }
                else
                {
                    HorzAlignment ha = app.TextOptions.HAlignment;
                    if (ha == HorzAlignment.Default) ha = IsNumber(value) ? HorzAlignment.Far : HorzAlignment.Near;
                    DrawText(e.Graphics, text, app, Rectangle.Inflate(r, -3, 0), ha);
                }
                e.Paint(e.ClipBounds, DataGridViewPaintParts.Border);
                if (focusedCell && hasFocus && view.FocusRectStyle == DrawFocusRectStyle.CellFocus)
                    ControlPaint.DrawFocusRectangle(e.Graphics, Rectangle.Inflate(new Rectangle(r.X, r.Y, r.Width - 1, r.Height - 1), -1, -1));
            }
            e.Handled = true;
        }

        static readonly Dictionary<Type, bool> ownDrawing = new Dictionary<Type, bool>();

        /// <summary>Whether the editor draws its cells itself (check boxes, progress bars, pictures) rather than as text.</summary>
        static bool DrawsOwnValue(RepositoryItem editor)
        {
            Type t = editor.GetType();
            bool own;
            if (!ownDrawing.TryGetValue(t, out own))
            {
                var m = t.GetMethod("DrawCellValue", new[] { typeof(GraphicsCache), typeof(Rectangle), typeof(object), typeof(AppearanceObject) });
                ownDrawing[t] = own = m != null && m.DeclaringType != typeof(RepositoryItem);
            }
            return own;
        }

        static void FillBack(Graphics g, GraphicsCache cache, Rectangle r, AppearanceObject app)
        {
            if (!app.BackColor2.IsEmpty && r.Width > 0 && r.Height > 0)
                using (var b = new LinearGradientBrush(r, app.BackColor, app.BackColor2, app.GradientMode)) g.FillRectangle(b, r);
            else g.FillRectangle(cache.GetSolidBrush(app.BackColor.IsEmpty ? SystemColors.Window : app.BackColor), r);
        }

        static void DrawText(Graphics g, string text, AppearanceObject app, Rectangle r, HorzAlignment ha)
        {
            if (string.IsNullOrEmpty(text) || r.Width <= 0) return;
            using (var f = new StringFormat(app.GetStringFormat()))
            {
                f.Alignment = ha == HorzAlignment.Far ? StringAlignment.Far : ha == HorzAlignment.Center ? StringAlignment.Center : StringAlignment.Near;
                if (app.TextOptions.VAlignment == VertAlignment.Default) f.LineAlignment = StringAlignment.Center;
                using (var b = new SolidBrush(app.GetForeColor())) g.DrawString(text, app.Font, b, r, f);
            }
        }

        Rectangle ColumnHeaderPart(Rectangle cell) { return bandLevels == 0 ? cell : new Rectangle(cell.X, cell.Bottom - Math.Max(headerRowHeight, 4), cell.Width, Math.Max(headerRowHeight, 4)); }

        void PaintHeader(DataGridViewCellPaintingEventArgs e)
        {
            GridColumn c = ColumnOf(e.ColumnIndex);
            AppearanceObject app = view.GetHeaderAppearance(c);
            Rectangle r = ColumnHeaderPart(e.CellBounds);
            if (!view.OptionsView.ShowColumnHeaders) { e.Handled = true; return; }
            using (var cache = new GraphicsCache(e.Graphics))
            {
                if (view.HasCustomDrawColumnHeader)
                {
                    var info = new HeaderObjectInfoArgs { Caption = Columns[e.ColumnIndex].HeaderText, Bounds = r, CaptionRect = Rectangle.Inflate(r, -3, 0), Cache = cache, Appearance = app };
                    var args = new ColumnHeaderCustomDrawEventArgs(cache, c, info);
                    view.RaiseCustomDrawColumnHeader(args);
                    if (args.Handled) { e.Handled = true; return; }
                }
                PaintHeaderBox(e.Graphics, cache, r, app, Columns[e.ColumnIndex].HeaderText, c != null ? c.SortOrder : ColumnSortOrder.None);
            }
            e.Handled = true;
        }

        static void PaintHeaderBox(Graphics g, GraphicsCache cache, Rectangle r, AppearanceObject app, string caption, ColumnSortOrder sort)
        {
            g.FillRectangle(cache.GetSolidBrush(app.BackColor.IsEmpty ? SystemColors.Control : app.BackColor), r);
            g.DrawLine(SystemPens.ControlDark, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);
            g.DrawLine(SystemPens.ControlDark, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
            Rectangle text = Rectangle.Inflate(r, -3, 0);
            if (sort != ColumnSortOrder.None && r.Width > 20)
            {
                text.Width -= 12;
                int x = r.Right - 12, y = r.Top + r.Height / 2;
                Point[] tri = sort == ColumnSortOrder.Ascending
                    ? new[] { new Point(x, y + 2), new Point(x + 8, y + 2), new Point(x + 4, y - 3) }
                    : new[] { new Point(x, y - 2), new Point(x + 8, y - 2), new Point(x + 4, y + 3) };
                g.FillPolygon(SystemBrushes.ControlDarkDark, tri);
            }
            DrawText(g, caption, app, text, app.TextOptions.HAlignment);
        }

        void PaintIndicator(DataGridViewCellPaintingEventArgs e)
        {
            int h = e.RowIndex;
            Rectangle r = e.CellBounds;
            using (var cache = new GraphicsCache(e.Graphics))
            {
                if (h < 0 && bandLevels > 0)
                {
                    Rectangle band = new Rectangle(r.X, r.Y, r.Width, r.Height - headerRowHeight);
                    PaintIndicatorPart(e.Graphics, cache, band, GridControl.InvalidRowHandle, IndicatorKind.Band);
                    r = new Rectangle(r.X, band.Bottom, r.Width, headerRowHeight);
                }
                PaintIndicatorPart(e.Graphics, cache, r, h < 0 ? GridControl.InvalidRowHandle : h, h < 0 ? IndicatorKind.Header : IndicatorKind.Row);
            }
            e.Handled = true;
        }

        void PaintIndicatorPart(Graphics g, GraphicsCache cache, Rectangle r, int rowHandle, IndicatorKind kind)
        {
            var info = new IndicatorObjectInfoArgs { Kind = kind, Bounds = r, Cache = cache, IsTopMost = kind != IndicatorKind.Row, Appearance = view.GetHeaderAppearance(null) };
            var args = new RowIndicatorCustomDrawEventArgs(cache, rowHandle, info);
            view.RaiseCustomDrawRowIndicator(args);
            if (args.Handled) return;
            AppearanceObject app = info.Appearance;
            g.FillRectangle(cache.GetSolidBrush(app.BackColor.IsEmpty ? SystemColors.Control : app.BackColor), r);
            g.DrawLine(SystemPens.ControlDark, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);
            g.DrawLine(SystemPens.ControlDark, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
            if (!string.IsNullOrEmpty(info.DisplayText))
            {
                HorzAlignment ha = app.TextOptions.HAlignment == HorzAlignment.Default ? HorzAlignment.Center : app.TextOptions.HAlignment;
                DrawText(g, info.DisplayText, app, Rectangle.Inflate(r, -2, 0), ha);
            }
            else if (kind == IndicatorKind.Row && rowHandle == CurrentCellAddress.Y)
            {
                int cx = r.X + r.Width / 2, cy = r.Y + r.Height / 2;
                g.FillPolygon(SystemBrushes.ControlText, new[] { new Point(cx - 2, cy - 4), new Point(cx - 2, cy + 4), new Point(cx + 2, cy) });
            }
        }

        /// <summary>Draws the band captions above their columns (banded views).</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var banded = view as BandedGridView;
            if (banded == null || bandLevels == 0 || !ColumnHeadersVisible) return;
            int bandRow = (ColumnHeadersHeight - (view.OptionsView.ShowColumnHeaders ? headerRowHeight : 0)) / bandLevels;
            int left = RowHeadersVisible ? RowHeadersWidth : 0;
            Region clip = e.Graphics.Clip;
            using (var cache = new GraphicsCache(e.Graphics))
            {
                foreach (var span in bandSpans)
                {
                    Rectangle first = GetColumnDisplayRectangle(span.First, false), last = GetColumnDisplayRectangle(span.Last, false);
                    int x1 = int.MaxValue, x2 = int.MinValue;
                    for (int i = span.First; i <= span.Last; i++)
                    {
                        Rectangle cr = GetColumnDisplayRectangle(i, false);
                        if (cr.Width <= 0) continue;
                        x1 = Math.Min(x1, cr.Left); x2 = Math.Max(x2, cr.Right);
                    }
                    if (x1 >= x2) continue;
                    int frozenRight = left + Columns.GetColumnsWidth(DataGridViewElementStates.Frozen | DataGridViewElementStates.Visible);
                    bool frozenBand = Columns[span.First].Frozen;
                    if (!frozenBand) x1 = Math.Max(x1, frozenRight);
                    if (x1 >= x2) continue;
                    int levels = span.IsLeaf ? bandLevels - span.Level : 1;
                    var r = new Rectangle(x1, span.Level * bandRow, x2 - x1, bandRow * levels);
                    AppearanceObject app = banded.GetBandAppearance(span.Band);
                    PaintHeaderBox(e.Graphics, cache, r, app, span.Band.Caption, ColumnSortOrder.None);
                }
            }
        }

        protected override void OnEnter(EventArgs e) { base.OnEnter(e); Invalidate(); }
        protected override void OnLeave(EventArgs e) { base.OnLeave(e); Invalidate(); }

        #endregion

        #region mouse, keys and hit test

        internal void CalcHitInfo(GridHitInfo hi, Point ptInGrid)
        {
            EnsureSynced();
            Point pt = new Point(ptInGrid.X - Left, ptInGrid.Y - Top);
            HitTestInfo ht = HitTest(pt.X, pt.Y);
            switch (ht.Type)
            {
                case DataGridViewHitTestType.Cell:
                    hi.HitTest = GridHitTest.RowCell; hi.RowHandle = ht.RowIndex; hi.Column = ColumnOf(ht.ColumnIndex); break;
                case DataGridViewHitTestType.ColumnHeader:
                    hi.Column = ColumnOf(ht.ColumnIndex);
                    hi.HitTest = GridHitTest.Column;
                    if (bandLevels > 0 && hi is BandedGridHitInfo)
                    {
                        int colTop = ColumnHeadersHeight - (view.OptionsView.ShowColumnHeaders ? headerRowHeight : 0);
                        if (pt.Y < colTop)
                        {
                            int bandRow = colTop / bandLevels;
                            int level = Math.Min(bandLevels - 1, pt.Y / Math.Max(1, bandRow));
                            var span = bandSpans.Where(s => ht.ColumnIndex >= s.First && ht.ColumnIndex <= s.Last && s.Level <= level)
                                .OrderByDescending(s => s.Level).FirstOrDefault();
                            ((BandedGridHitInfo)hi).Band = span != null ? span.Band : null;
                            hi.HitTest = GridHitTest.Band;
                            hi.Column = null;
                        }
                        else ((BandedGridHitInfo)hi).Band = bandSpans.Where(s => ht.ColumnIndex >= s.First && ht.ColumnIndex <= s.Last).OrderByDescending(s => s.Level).Select(s => s.Band).FirstOrDefault();
                    }
                    break;
                case DataGridViewHitTestType.RowHeader:
                    hi.HitTest = GridHitTest.RowIndicator; hi.RowHandle = ht.RowIndex; break;
                case DataGridViewHitTestType.TopLeftHeader:
                    hi.HitTest = GridHitTest.ColumnPanel; break;
                case DataGridViewHitTestType.HorizontalScrollBar:
                    hi.HitTest = GridHitTest.HScrollBar; break;
                case DataGridViewHitTestType.VerticalScrollBar:
                    hi.HitTest = GridHitTest.VScrollBar; break;
                default:
                    hi.HitTest = ClientRectangle.Contains(pt) && pt.Y >= (ColumnHeadersVisible ? ColumnHeadersHeight : 0) ? GridHitTest.EmptyRow : GridHitTest.None;
                    break;
            }
        }

        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnColumnHeaderMouseClick(e);
            if (view == null || e.Button != MouseButtons.Left) return;
            if (bandLevels > 0 && e.Y < ColumnHeadersHeight - headerRowHeight) return;
            GridColumn c = ColumnOf(e.ColumnIndex);
            if (c == null || c.OptionsColumn.AllowSort == DefaultBoolean.False || (c.OptionsColumn.AllowSort == DefaultBoolean.Default && !view.OptionsCustomization.AllowSort)) return;
            if ((ModifierKeys & Keys.Control) == Keys.Control) { view.SetColumnSortOrder(c, ColumnSortOrder.None, false); return; }
            ColumnSortOrder order = c.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
            view.SetColumnSortOrder(c, order, (ModifierKeys & Keys.Shift) != Keys.Shift);
        }

        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseClick(e);
            if (view == null || e.RowIndex < 0 || e.ColumnIndex < 0) return;
            GridColumn c = ColumnOf(e.ColumnIndex);
            Rectangle r = GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
            var me = new MouseEventArgs(e.Button, e.Clicks, r.X + e.X, r.Y + e.Y, e.Delta);
            view.RaiseRowCellClick(new RowCellClickEventArgs(me, e.RowIndex, c, view.GetRowCellValue(e.RowIndex, c)));
            if (e.Button == MouseButtons.Left && c != null && !(Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn) && !ReadOnly && !Columns[e.ColumnIndex].ReadOnly
                && CurrentCellAddress == new Point(e.ColumnIndex, e.RowIndex) && !IsCurrentCellInEditMode)
                BeginEdit(true);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            var dx = new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
            if (view != null) view.RaiseMouse(0, dx);
            if (dx.Handled) return;
            if (e.Button == MouseButtons.Right)
            {
                HitTestInfo ht = HitTest(e.X, e.Y);
                if ((ht.Type == DataGridViewHitTestType.Cell || ht.Type == DataGridViewHitTestType.RowHeader) && ht.RowIndex >= 0 && !Rows[ht.RowIndex].Selected)
                {
                    int ci = ht.ColumnIndex >= 0 ? ht.ColumnIndex : FirstVisibleColumn();
                    if (ci >= 0) { try { CurrentCell = this[ci, ht.RowIndex]; } catch (InvalidOperationException) { } }
                }
            }
            base.OnMouseDown(e);
        }

        // A click on the rows is a click on the grid control (its MouseClick handlers open context menus).
        protected override void OnMouseClick(MouseEventArgs e) { base.OnMouseClick(e); owner.RaiseMouseClick(e); }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            var dx = new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
            if (view != null) view.RaiseMouse(1, dx);
            if (!dx.Handled && view != null && e.Button == MouseButtons.Right) view.ShowContextMenu(e.Location);
        }

        protected override void OnMouseMove(MouseEventArgs e) { base.OnMouseMove(e); if (view != null) view.RaiseMouse(2, e); }
        protected override void OnMouseWheel(MouseEventArgs e) { base.OnMouseWheel(e); if (view != null) view.RaiseMouse(3, e); }
        // a click by the mouse reaches the view's Click/DoubleClick with its mouse arguments (as DXMouseEventArgs)
        protected override void OnClick(EventArgs e) { base.OnClick(e); if (view != null) view.RaiseEvent(0, DX(e)); }
        protected override void OnDoubleClick(EventArgs e) { base.OnDoubleClick(e); if (view != null) view.RaiseEvent(1, DX(e)); }
        static EventArgs DX(EventArgs e) { var m = e as MouseEventArgs; return m == null || m is DXMouseEventArgs ? e : new DXMouseEventArgs(m.Button, m.Clicks, m.X, m.Y, m.Delta); }
        protected override void OnMouseEnter(EventArgs e) { base.OnMouseEnter(e); if (view != null) view.RaiseEvent(2); }
        protected override void OnMouseLeave(EventArgs e) { base.OnMouseLeave(e); if (view != null) view.RaiseEvent(3); }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); if (view != null) view.RaiseEvent(4); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); if (view != null) view.RaiseEvent(5); }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (view != null) view.RaiseKey(true, e);
            if (!e.Handled) base.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (view != null) view.RaiseKey(false, e);
            if (!e.Handled) base.OnKeyUp(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (view != null) view.RaiseKeyPress(e);
            if (!e.Handled) base.OnKeyPress(e);
        }

        protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e)
        {
            base.OnColumnWidthChanged(e);
            if (syncing || view == null) return;
            GridColumn c = ColumnOf(e.Column.Index);
            if (c == null) return;
            if (AutoSizeColumnsMode != DataGridViewAutoSizeColumnsMode.Fill) c.SetWidthFromGrid(e.Column.Width);
            view.RaiseColumnWidthChanged(c);
        }

        protected override void OnColumnDisplayIndexChanged(DataGridViewColumnEventArgs e)
        {
            base.OnColumnDisplayIndexChanged(e);
            if (syncing || view == null || reorderPending || !IsHandleCreated) return;
            reorderPending = true;
            BeginInvoke(new MethodInvoker(delegate
            {
                reorderPending = false;
                if (view == null) return;
                var order = Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex).Select(c => c.Tag as GridColumn).Where(c => c != null).ToList();
                view.BeginUpdate();
                try { for (int i = 0; i < order.Count; i++) order[i].VisibleIndex = i; }
                finally { view.EndUpdate(); }
                view.RaiseColumnPositionChanged();
            }));
        }

        protected override void OnScroll(ScrollEventArgs e)
        {
            // Fill columns leave nothing to scroll sideways, but mono's grid scrolls to a current cell that they pass by a pixel: back to the first column
            if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll && e.NewValue != 0 && AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.Fill) { HorizontalScrollBar.Value = 0; OnResize(EventArgs.Empty); return; }
            CloseInplaceEditor(true);
            base.OnScroll(e);
            if (view == null) return;
            if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll) { Invalidate(); view.RaiseLeftCoordChanged(); }
            else view.RaiseTopRowChanged();
        }

        #endregion
    }
}

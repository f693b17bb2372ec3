// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>
    /// A table view: when it is its grid's MainView the grid shows its visible columns (in order, with their
    /// captions, formats and appearances) and its rows, lets the user sort by clicking a header, focus, select
    /// and edit cells, and raises the view's events for what the user does.
    /// </summary>
    public class GridView : ColumnView
    {
        readonly GridViewAppearances appearance = new GridViewAppearances();
        readonly StyleFormatConditionCollection formatConditions = new StyleFormatConditionCollection();
        DrawFocusRectStyle focusRectStyle = DrawFocusRectStyle.CellFocus;
        BorderStyles borderStyle = BorderStyles.Default;
        ScrollVisibility horzScroll = ScrollVisibility.Auto, vertScroll = ScrollVisibility.Auto;
        int rowHeight = -1, columnPanelRowHeight = -1, indicatorWidth = -1;
        bool findPanelVisible;

        public GridView()
        {
            OptionsBehavior = new GridOptionsBehavior();
            OptionsView = CreateOptionsView();
            OptionsSelection = new GridOptionsSelection();
            OptionsCustomization = CreateOptionsCustomization();
            OptionsMenu = new GridOptionsMenu();
            OptionsFilter = new GridOptionsFilter();
            OptionsDetail = new GridOptionsDetail();
            OptionsHint = new GridOptionsHint();
            OptionsNavigation = new GridOptionsNavigation();
            OptionsFind = new GridOptionsFind();
            foreach (ViewBaseOptions o in new ViewBaseOptions[] { OptionsBehavior, OptionsView, OptionsSelection, OptionsCustomization })
                o.Changed = LayoutChangedCore;
            appearance.Changed = Invalidate;
        }

        public GridView(GridControl grid) : this() { GridControl = grid; }

        protected virtual GridOptionsView CreateOptionsView() { return new GridOptionsView(); }
        protected virtual GridOptionsCustomization CreateOptionsCustomization() { return new GridOptionsCustomization(); }

        #region options and appearance

        public GridOptionsBehavior OptionsBehavior { get; private set; }
        public GridOptionsView OptionsView { get; private set; }
        public GridOptionsSelection OptionsSelection { get; private set; }
        public GridOptionsCustomization OptionsCustomization { get; private set; }
        public GridOptionsMenu OptionsMenu { get; private set; }
        public GridOptionsFilter OptionsFilter { get; private set; }
        public GridOptionsDetail OptionsDetail { get; private set; }
        public GridOptionsHint OptionsHint { get; private set; }
        public GridOptionsNavigation OptionsNavigation { get; private set; }
        public GridOptionsFind OptionsFind { get; private set; }
        public GridViewAppearances Appearance { get { return appearance; } }
        public StyleFormatConditionCollection FormatConditions { get { return formatConditions; } }

        public DrawFocusRectStyle FocusRectStyle { get { return focusRectStyle; } set { focusRectStyle = value; LayoutChangedCore(); } }
        public BorderStyles BorderStyle { get { return borderStyle; } set { borderStyle = value; LayoutChangedCore(); } }
        public ScrollVisibility HorzScrollVisibility { get { return horzScroll; } set { horzScroll = value; LayoutChangedCore(); } }
        public ScrollVisibility VertScrollVisibility { get { return vertScroll; } set { vertScroll = value; LayoutChangedCore(); } }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public int HorzScrollStep { get; set; }
        public int FixedLineWidth { get; set; }
        public string PreviewFieldName { get; set; }

        /// <summary>Height of a data row; -1 for the default.</summary>
        public int RowHeight { get { return rowHeight; } set { rowHeight = value; LayoutChangedCore(); } }
        public int ColumnPanelRowHeight { get { return columnPanelRowHeight; } set { columnPanelRowHeight = value; LayoutChangedCore(); } }
        /// <summary>Width of the row indicator column; -1 for the default.</summary>
        public int IndicatorWidth { get { return indicatorWidth; } set { indicatorWidth = value; LayoutChangedCore(); } }

        #endregion

        #region events

        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event RowIndicatorCustomDrawEventHandler CustomDrawRowIndicator;
        public event ColumnHeaderCustomDrawEventHandler CustomDrawColumnHeader;
        public event RowObjectCustomDrawEventHandler CustomDrawGroupRow;
        public event RowCellStyleEventHandler RowCellStyle;
        public event RowCellClickEventHandler RowCellClick;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event CustomRowCellEditEventHandler CustomRowCellEdit;
        public event CustomRowCellEditEventHandler CustomRowCellEditForEditing;
        public event EventHandler RowCountChanged, ColumnPositionChanged, LeftCoordChanged, TopRowChanged;
        public event ColumnEventHandler ColumnWidthChanged;

        internal override bool AutoPopulateColumns { get { return OptionsBehavior.AutoPopulateColumns; } }

        internal protected override void RaiseRowCountChanged() { if (RowCountChanged != null) RowCountChanged(this, EventArgs.Empty); }

        #endregion

        GridDisplay Display { get { return IsShown ? GridControl.Display : null; } }

        #region layout of the grid

        internal protected override void OnLayoutChanged()
        {
            GridDisplay d = Display;
            if (d == null) return;
            d.RequestLayout(this);
        }

        internal protected override void OnSortDisplayChanged()
        {
            GridDisplay d = Display;
            if (d != null) d.UpdateSortGlyphs();
        }

        internal protected override void OnRowsInvalidated()
        {
            GridDisplay d = Display;
            if (d != null) d.RequestRowSync();
        }

        internal protected override void OnFocusedRowMoved(int rowHandle)
        {
            GridDisplay d = Display;
            if (d != null) d.MoveCurrentCell(rowHandle, FocusedColumn);
        }

        protected override void OnGridControlChanged(GridControl old)
        {
            if (old != null && old.MainView == this) old.Display.ApplyLayout(null);
        }

        /// <summary>Whether the column's cells are shown as check boxes (check editor or a boolean field).</summary>
        internal bool IsCheckColumn(GridColumn c)
        {
            if (c.ColumnEdit != null) return c.ColumnEdit is RepositoryItemCheckEdit;
            return c.ColumnType == typeof(bool);
        }

        internal bool IsColumnEditable(GridColumn c)
        {
            return OptionsBehavior.Editable && !OptionsBehavior.ReadOnly && c.OptionsColumn.AllowEdit && !c.OptionsColumn.ReadOnly;
        }

        /// <summary>Screen bounds (in grid coordinates) of a cell, empty when it is not shown.</summary>
        internal Rectangle GetCellBounds(int rowHandle, GridColumn column)
        {
            GridDisplay d = Display;
            return d == null ? Rectangle.Empty : d.GetCellBounds(rowHandle, column);
        }

        public GridViewInfo GetViewInfo() { return new GridViewInfo(this); }

        public override void Invalidate() { GridDisplay d = Display; if (d != null) d.Invalidate(); }
        public void InvalidateRow(int rowHandle) { Invalidate(); }
        public void RefreshRow(int rowHandle) { Invalidate(); }

        /// <summary>Sets the column's width to fit its caption and the texts of (up to 1000 of) its rows.</summary>
        internal override void BestFitColumn(GridColumn c)
        {
            Font cellFont = GridControl != null ? GridControl.Font : Control.DefaultFont;
            int width = TextRenderer.MeasureText(c.DisplayCaption ?? string.Empty, appearance.HeaderPanel.Options.UseFont ? appearance.HeaderPanel.Font : cellFont).Width + 20;
            Font rowFont = c.AppearanceCell.Options.UseFont ? c.AppearanceCell.Font : appearance.Row.Options.UseFont ? appearance.Row.Font : cellFont;
            int n = Math.Min(RowCount, 1000);
            for (int h = 0; h < n; h++) width = Math.Max(width, TextRenderer.MeasureText(GetRowCellDisplayText(h, c) ?? string.Empty, rowFont).Width + 8);
            c.Width = width;
        }

        /// <summary>Index of the first row shown at the top.</summary>
        public int TopRowIndex
        {
            get { GridDisplay d = Display; return d != null ? Math.Max(0, d.FirstDisplayedScrollingRowIndex) : 0; }
            set { GridDisplay d = Display; if (d != null && value >= 0 && value < d.RowCount) d.FirstDisplayedScrollingRowIndex = value; }
        }

        /// <summary>Horizontal scroll position in pixels.</summary>
        public int LeftCoord
        {
            get { GridDisplay d = Display; return d != null ? d.HorizontalScrollingOffset : 0; }
            set { GridDisplay d = Display; if (d != null && d.Columns.Count > 0) { try { d.HorizontalScrollingOffset = Math.Max(0, value); } catch (ArgumentOutOfRangeException) { } } }
        }

        internal void RaiseLeftCoordChanged() { if (LeftCoordChanged != null) LeftCoordChanged(this, EventArgs.Empty); }
        internal void RaiseTopRowChanged() { if (TopRowChanged != null) TopRowChanged(this, EventArgs.Empty); }
        internal void RaiseColumnWidthChanged(GridColumn c) { if (ColumnWidthChanged != null) ColumnWidthChanged(this, new ColumnEventArgs(c)); }
        internal void RaiseColumnPositionChanged() { if (ColumnPositionChanged != null) ColumnPositionChanged(this, EventArgs.Empty); }

        #endregion

        #region hit test and menus

        /// <summary>What lies under a point given in the grid control's client coordinates.</summary>
        public GridHitInfo CalcHitInfo(Point pt)
        {
            var hi = CreateHitInfo();
            hi.HitPoint = pt;
            GridDisplay d = Display;
            if (d != null) d.CalcHitInfo(hi, pt);
            return hi;
        }

        public GridHitInfo CalcHitInfo(int x, int y) { return CalcHitInfo(new Point(x, y)); }

        internal virtual GridHitInfo CreateHitInfo() { return new GridHitInfo(); }

        /// <summary>Asks PopupMenuShowing handlers for a context menu at pt and shows it when they filled it.</summary>
        internal void ShowContextMenu(Point pt)
        {
            GridHitInfo hi = CalcHitInfo(pt);
            GridMenuType type = hi.InColumnPanel ? GridMenuType.Column : hi.InRow ? GridMenuType.Row : GridMenuType.User;
            var e = new PopupMenuShowingEventArgs(type, new GridViewMenu(this), hi, pt);
            if (PopupMenuShowing != null) PopupMenuShowing(this, e);
            if (!e.Allow || e.Menu == null || e.Menu.Items.Count == 0) return;
            if (GridControl.MenuManager != null) GridControl.MenuManager.ShowPopupMenu(e.Menu, GridControl, e.Point);
            else e.Menu.ShowPopup(GridControl, e.Point);
        }

        #endregion

        #region cell appearance, text and editors

        internal static void Merge(AppearanceObject target, AppearanceObject source)
        {
            if (source == null) return;
            if (source.Options.UseBackColor && !source.BackColor.IsEmpty) { target.BackColor = source.BackColor; if (!source.BackColor2.IsEmpty) target.BackColor2 = source.BackColor2; }
            if (source.Options.UseForeColor && !source.ForeColor.IsEmpty) target.ForeColor = source.ForeColor;
            if (source.Options.UseFont) target.Font = source.Font;
            if (source.Options.UseBorderColor) target.BorderColor = source.BorderColor;
            if (source.Options.UseTextOptions || source.TextOptions.HAlignment != HorzAlignment.Default)
            {
                target.TextOptions.Assign(source.TextOptions);
                target.Options.UseTextOptions = true;
            }
        }

        /// <summary>
        /// The appearance a data cell is drawn with: row, even/odd, the column's cell appearance, format
        /// conditions, then selection/focus highlights, then RowCellStyle handlers.
        /// </summary>
        internal AppearanceObject GetCellAppearance(int rowHandle, GridColumn column, object value, bool selected, bool focusedRow, bool focusedCell, bool hasFocus)
        {
            var a = new AppearanceObject();
            a.BackColor = SystemColors.Window;
            a.ForeColor = SystemColors.WindowText;
            Merge(a, appearance.Row);
            if (OptionsView.EnableAppearanceEvenRow && rowHandle % 2 == 0) Merge(a, appearance.EvenRow);
            if (OptionsView.EnableAppearanceOddRow && rowHandle % 2 == 1) Merge(a, appearance.OddRow);
            Merge(a, column.AppearanceCell);
            foreach (StyleFormatCondition fc in formatConditions)
            {
                if (!fc.Enabled) continue;
                if (fc.Column == column ? fc.Check(value) : fc.ApplyToRow && fc.Column != null && fc.Check(GetRowCellValue(rowHandle, fc.Column)))
                    Merge(a, fc.Appearance);
            }
            if (focusedRow && OptionsSelection.EnableAppearanceFocusedRow)
            {
                if (hasFocus) { a.BackColor = SystemColors.Highlight; a.ForeColor = SystemColors.HighlightText; Merge(a, appearance.FocusedRow); }
                else if (OptionsSelection.EnableAppearanceHideSelection) { a.BackColor = SystemColors.ControlLight; a.ForeColor = SystemColors.ControlText; Merge(a, appearance.HideSelectionRow); }
            }
            else if (selected)
            {
                if (hasFocus) { a.BackColor = SystemColors.Highlight; a.ForeColor = SystemColors.HighlightText; Merge(a, appearance.SelectedRow); }
                else if (OptionsSelection.EnableAppearanceHideSelection) { a.BackColor = SystemColors.ControlLight; a.ForeColor = SystemColors.ControlText; Merge(a, appearance.HideSelectionRow); }
            }
            if (focusedCell && hasFocus && OptionsSelection.EnableAppearanceFocusedCell && focusRectStyle == DrawFocusRectStyle.CellFocus) Merge(a, appearance.FocusedCell);
            if (RowCellStyle != null) RowCellStyle(this, new RowCellStyleEventArgs(rowHandle, column, a, value));
            return a;
        }

        internal AppearanceObject GetHeaderAppearance(GridColumn column)
        {
            var a = new AppearanceObject();
            a.BackColor = SystemColors.Control;
            a.ForeColor = SystemColors.ControlText;
            Merge(a, appearance.HeaderPanel);
            if (column != null) Merge(a, column.AppearanceHeader);
            return a;
        }

        /// <summary>The editor of one cell: the column's, unless a CustomRowCellEdit(ForEditing) handler picks another.</summary>
        internal RepositoryItem GetCellEditor(int rowHandle, GridColumn column, bool forEditing)
        {
            RepositoryItem item = column.ColumnEdit;
            CustomRowCellEditEventHandler h = CustomRowCellEdit;
            if (h != null)
            {
                var e = new CustomRowCellEditEventArgs(rowHandle, column, item, GetRowCellValue(rowHandle, column));
                h(this, e);
                item = e.RepositoryItem;
            }
            if (forEditing && CustomRowCellEditForEditing != null)
            {
                var e = new CustomRowCellEditEventArgs(rowHandle, column, item, GetRowCellValue(rowHandle, column));
                CustomRowCellEditForEditing(this, e);
                item = e.RepositoryItem;
            }
            return item;
        }

        internal bool HasCustomDrawCell { get { return CustomDrawCell != null; } }
        internal void RaiseCustomDrawCell(RowCellCustomDrawEventArgs e) { if (CustomDrawCell != null) CustomDrawCell(this, e); }
        internal void RaiseCustomDrawRowIndicator(RowIndicatorCustomDrawEventArgs e) { if (CustomDrawRowIndicator != null) CustomDrawRowIndicator(this, e); }
        internal bool HasCustomDrawColumnHeader { get { return CustomDrawColumnHeader != null; } }
        internal void RaiseCustomDrawColumnHeader(ColumnHeaderCustomDrawEventArgs e) { if (CustomDrawColumnHeader != null) CustomDrawColumnHeader(this, e); }
        internal void RaiseRowCellClick(RowCellClickEventArgs e) { if (RowCellClick != null) RowCellClick(this, e); }

        #endregion

        #region selection

        public override int[] GetSelectedRows()
        {
            GridDisplay d = Display;
            if (d == null || !OptionsSelection.MultiSelect) return base.GetSelectedRows();
            return d.GetSelectedRowHandles();
        }

        public override int SelectedRowsCount { get { return GetSelectedRows().Length; } }

        public override void SelectRow(int rowHandle) { GridDisplay d = Display; if (d != null && IsValidRowHandle(rowHandle)) d.SelectRow(rowHandle, true); }
        public override void UnselectRow(int rowHandle) { GridDisplay d = Display; if (d != null && IsValidRowHandle(rowHandle)) d.SelectRow(rowHandle, false); }
        public override void SelectAll() { GridDisplay d = Display; if (d != null && OptionsSelection.MultiSelect) { d.SyncRows(); d.SelectAll(); } }
        public override void ClearSelection() { GridDisplay d = Display; if (d != null) d.ClearSelection(); }

        /// <summary>Selected cells (cell multi-select), or the focused cell.</summary>
        public GridCell[] GetSelectedCells()
        {
            GridDisplay d = Display;
            if (d == null) return FocusedRowHandle >= 0 && FocusedColumn != null ? new[] { new GridCell(FocusedRowHandle, FocusedColumn) } : new GridCell[0];
            return d.GetSelectedCells();
        }

        public void SelectCell(int rowHandle, GridColumn column) { SelectCells(rowHandle, column, rowHandle, column); }
        public void SelectCell(GridCell cell) { if (cell != null) SelectCell(cell.RowHandle, cell.Column); }

        /// <summary>Selects the rectangle of cells between the two corners.</summary>
        public void SelectCells(int startRowHandle, GridColumn startColumn, int endRowHandle, GridColumn endColumn)
        {
            GridDisplay d = Display;
            if (d != null) d.SelectCells(startRowHandle, startColumn, endRowHandle, endColumn, true);
        }

        public void UnSelectCells(GridCell start, GridCell end)
        {
            GridDisplay d = Display;
            if (d != null && start != null && end != null) d.SelectCells(start.RowHandle, start.Column, end.RowHandle, end.Column, false);
        }

        #endregion

        #region editor

        public override void ShowEditor() { GridDisplay d = Display; if (d != null && !d.IsInplaceEditing) d.BeginEdit(true); }
        public override void CloseEditor() { GridDisplay d = Display; if (d == null) return; d.CloseInplaceEditor(true); if (d.IsCurrentCellInEditMode) d.EndEdit(); }
        public override void HideEditor() { GridDisplay d = Display; if (d == null) return; d.CloseInplaceEditor(false); if (d.IsCurrentCellInEditMode) d.CancelEdit(); }
        public override bool IsEditing { get { GridDisplay d = Display; return d != null && (d.IsInplaceEditing || d.IsCurrentCellInEditMode); } }

        /// <summary>The value in the open editor (the cell's value when no editor is open).</summary>
        public object EditingValue
        {
            get
            {
                GridDisplay d = Display;
                if (d != null && d.IsInplaceEditing) return d.InplaceEditor.EditValue;
                if (d != null && d.IsCurrentCellInEditMode && d.EditingControl != null) return d.EditingControl.Text;
                return GetRowCellValue(FocusedRowHandle, FocusedColumn);
            }
            set
            {
                GridDisplay d = Display;
                if (d != null && d.IsInplaceEditing) d.InplaceEditor.EditValue = value;
                else if (d != null && d.IsCurrentCellInEditMode && d.EditingControl != null) d.EditingControl.Text = Convert.ToString(value);
            }
        }

        /// <summary>Re-reads the open editor's value from the cell.</summary>
        public void RefreshEditor(bool updateEditorValue)
        {
            GridDisplay d = Display;
            if (d != null && d.IsInplaceEditing && updateEditorValue) d.InplaceEditor.EditValue = GetRowCellValue(FocusedRowHandle, FocusedColumn);
            else if (d != null && d.IsCurrentCellInEditMode && updateEditorValue && d.EditingControl != null)
                d.EditingControl.Text = Convert.ToString(GetRowCellValue(FocusedRowHandle, FocusedColumn));
        }

        #endregion

        #region groups (the stand-in shows grouped rows sorted by their group columns, without group rows)

        public override bool IsGroupRow(int rowHandle) { return false; }
        public int GetChildRowCount(int rowHandle) { return 0; }
        public int GetChildRowHandle(int rowHandle, int childIndex) { return GridControl.InvalidRowHandle; }
        public void ExpandGroupRow(int rowHandle) { }
        public void ExpandAllGroups() { }
        public void CollapseAllGroups() { }

        #endregion

        #region find panel

        public void ShowFindPanel() { if (OptionsFind.AllowFindPanel) findPanelVisible = true; }
        public void HideFindPanel() { findPanelVisible = false; }
        public bool IsFindPanelVisible { get { return findPanelVisible; } }

        #endregion

        #region layout persistence

        /// <summary>Writes the columns' order, visibility, width, sorting, display format and editability to an XML file.</summary>
        public void SaveLayoutToXml(string xmlFile) { SaveLayoutToXml(xmlFile, null); }
        public void SaveLayoutToXml(string xmlFile, OptionsLayoutBase options)
        {
            var root = new XElement("GridViewLayout");
            foreach (GridColumn c in Columns)
            {
                root.Add(new XElement("Column",
                    new XAttribute("Name", c.Name ?? string.Empty), new XAttribute("FieldName", c.FieldName),
                    new XAttribute("VisibleIndex", c.VisibleIndex), new XAttribute("Width", c.Width),
                    new XAttribute("SortIndex", SortInfo.IndexOf(c)), new XAttribute("SortOrder", c.SortOrder.ToString()),
                    new XAttribute("FormatType", c.DisplayFormat.FormatType.ToString()), new XAttribute("FormatString", c.DisplayFormat.FormatString ?? string.Empty),
                    new XAttribute("AllowEdit", c.OptionsColumn.AllowEdit)));
            }
            new XDocument(root).Save(xmlFile);
        }

        /// <summary>
        /// Restores what SaveLayoutToXml wrote onto the columns of the same names; a full-layout restore first adds the
        /// layout's columns the view lacks (name, field, display format and editability).
        /// </summary>
        public void RestoreLayoutFromXml(string xmlFile) { RestoreLayoutFromXml(xmlFile, null); }
        public void RestoreLayoutFromXml(string xmlFile, OptionsLayoutBase options)
        {
            XDocument doc = XDocument.Load(xmlFile);
            if (options == OptionsLayoutBase.FullLayout)
                foreach (XElement x in doc.Root.Elements("Column").Where(x => Columns.ColumnByName((string)x.Attribute("Name")) == null && Columns.ColumnByFieldName((string)x.Attribute("FieldName")) == null))
                {
                    GridColumn c = CreateColumn();
                    c.Name = (string)x.Attribute("Name"); c.FieldName = (string)x.Attribute("FieldName");
                    c.DisplayFormat.FormatType = (FormatType)Enum.Parse(typeof(FormatType), (string)x.Attribute("FormatType") ?? "None");
                    c.DisplayFormat.FormatString = (string)x.Attribute("FormatString") ?? string.Empty;
                    c.OptionsColumn.AllowEdit = (bool?)x.Attribute("AllowEdit") ?? true;
                    Columns.Add(c);
                }
            var items = doc.Root.Elements("Column").Select(x => new
            {
                Column = Columns.ColumnByName((string)x.Attribute("Name")) ?? Columns.ColumnByFieldName((string)x.Attribute("FieldName")),
                VisibleIndex = (int)x.Attribute("VisibleIndex"), Width = (int)x.Attribute("Width"),
                SortIndex = (int)x.Attribute("SortIndex"), SortOrder = (ColumnSortOrder)Enum.Parse(typeof(ColumnSortOrder), (string)x.Attribute("SortOrder"))
            }).Where(i => i.Column != null).ToList();
            BeginUpdate();
            try
            {
                foreach (var i in items) { i.Column.Width = i.Width; i.Column.VisibleIndex = -1; }
                foreach (var i in items.Where(i => i.VisibleIndex >= 0).OrderBy(i => i.VisibleIndex)) i.Column.VisibleIndex = i.VisibleIndex;
                SortInfo.ClearAndAddRange(items.Where(i => i.SortIndex >= 0).OrderBy(i => i.SortIndex).Select(i => new GridColumnSortInfo(i.Column, i.SortOrder)).ToArray());
            }
            finally { EndUpdate(); }
        }

        #endregion
    }
}

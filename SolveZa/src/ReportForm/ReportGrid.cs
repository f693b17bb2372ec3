/*
 * Renders a paged report grid with GDI+: a header band whose columns may carry sub-columns, one
 * row per entry of a code-keyed dictionary, a line under the selected row and a floating caption
 * while a header is dragged. The host sets Columns (which rebuilds the flat AllColumns list),
 * Width_2, GridHeight (which derives PageSize from ColumnHeight and RowHeight, so columns should
 * be in place first) and DataSource (which rebuilds Rows under a lock), then calls DrawGrid on
 * each paint. DrawGrid first runs PrePaint, which stores each displayed column's right edge in
 * HeadLocation, and all later drawing reads those positions. Horizontal scrolling toggles Display
 * on non-frozen entries of AllColumns. Selection is shared between _selectedCode and
 * _RowSelectedIndex, and the index is recomputed from the code on every paint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using LorreNor;
using System.Threading;
using DalsaVexDataCore;
using SolveZa.Service;
using System.Text.RegularExpressions;
using System.Drawing.Drawing2D;
namespace SolveZa.ReportForm
{
    /// <summary>
    /// Holds layout, data and selection state for one grid; Dispose empties collections the host
    /// handed in and drops every CodeSelectChanged subscriber.
    /// </summary>
    public class ReportGrid : IDisposable
    {
        private int _Border = 1;
        /// <summary>
        /// Default row height is whatever QuoteFontManager.Caculate_Dpi_PX returns for 22;
        /// GridHeight divides by this value, so a custom RowHeight should be set before GridHeight.
        /// </summary>
        private int _RowHeight = QuoteFontManager.Caculate_Dpi_PX(22);
        /// <summary>
        /// Kept as ColumnHeight plus PageSize whole rows rather than the height the caller asked
        /// for; see the GridHeight setter.
        /// </summary>
        private int _GridHeight;
        private int _PageSize;
        private List<GridColumn> _Columns;
        private List<GridColumn> _AllColumns;
        private List<GridRow> _Rows;
        private bool showColumnLine = false;
        private bool showRowLine = false;
        /// <summary>
        /// Drag state written by ColumnSequenceChange and read by DrawGrid: while the flag is true,
        /// the dragged column's caption is drawn at the stored point.
        /// </summary>
        private bool _columnSequenceChangeFlag;
        private int _columnIndexSequenceChange = -1;
        private Point _columnLocationSequenceChange;
        /// <summary>
        /// True once at least one non-frozen column has been hidden by scrolling; LeftRightKeyDown
        /// checks it to decide whether a left move can show anything.
        /// </summary>
        private bool _ContainsHiddenColumn;
        /// <summary>
        /// -1 means no selected row. DrawRowDataRegionLine overwrites this on each paint from
        /// _selectedCode, so the code is the lasting record of the selection.
        /// </summary>
        private int _RowSelectedIndex = -1;
        /// <summary>
        /// Row key of the selected row; 0 is treated as no selection both when painting and when
        /// raising CodeSelectChanged.
        /// </summary>
        private int _selectedCode;

        /// <summary>
        /// Written by every GridHeight assignment: true only when that assignment changed PageSize.
        /// </summary>
        private bool _PageSizeChanged;

        /// <summary>
        /// Serialises the DataSource setter so _DataSource and _Rows are replaced together; the
        /// drawing methods read both without taking it.
        /// </summary>
        private object _DataSourceLocker = new object();

        /// <summary>
        /// Outer key is a row code, which becomes GridRow.RowKey and is compared with
        /// _selectedCode; the inner map gives each field's cell element. Row order follows the
        /// dictionary's enumeration order.
        /// </summary>
        private Dictionary<int, Dictionary<FieldIndex, GridDataElement_New>> _DataSource;

        // 蓝色字体需要显示的codes
        private List<int> _BlueCodes;
        /// <summary>
        /// Codes whose StockName cell is painted with the blue name brush, but only while
        /// ShowCustHoldStock is true.
        /// </summary>
        public List<int> BlueCodes { set { _BlueCodes = value; } get { return _BlueCodes; } }

        // 红色字体需要显示的codes
        private List<int> _RedCodes;
        /// <summary>
        /// Codes whose StockName cell uses the red name brush; red wins when a code is also in
        /// BlueCodes.
        /// </summary>
        public List<int> RedCodes { set { _RedCodes = value; } get { return _RedCodes; } }

        // 需要隐藏列头的列名
        private List<string> _HiddenTitleNames;
        /// <summary>
        /// Columns whose Name is listed get no caption, sort arrow, tag image or help button in the
        /// header; their data cells are still drawn.
        /// </summary>
        public List<string> HiddenTitleNames { set { _HiddenTitleNames = value; } get { return _HiddenTitleNames; } }

        /// <summary>
        /// 边线厚度。像素值。
        /// </summary>
        public int Border
        {
            get { return _Border; }
            // Used as the width of the shared line pen and of the caption pen.
            set { _Border = value; }
        }

        private Font _columnTitleFont;
        /// <summary>
        /// Font for plain header captions and for the text part of a caption that carries a sort
        /// arrow.
        /// </summary>
        public Font ColumnTitleFont
        {
            get { return _columnTitleFont; }
            set { _columnTitleFont = value; }
        }
        private Font _font;
        /// <summary>
        /// Regular font for the suffix of a split numeric cell, such as a unit character after a
        /// number, and for the drag tip text.
        /// </summary>
        public Font Font
        {
            get { return _font; }
            set { _font = value; }
        }
        private Font _boldFont;
        /// <summary>
        /// Font for the numeric prefix of a split cell; DrawDoubleFontString compares its first
        /// font with this instance to choose number drawing over text drawing.
        /// </summary>
        public Font BoldFont
        {
            get { return _boldFont; }
            set { _boldFont = value; }
        }

        private Point _gridLocation;
        /// <summary>
        /// Top-left corner of the header; every column edge, row and line is placed relative to it.
        /// </summary>
        public Point GridLocation
        {
            get { return _gridLocation; }
            set { _gridLocation = value; }
        }

        /// <summary>
        /// 列头高度。像素值。
        /// </summary>
        public int ColumnHeight
        {
            get
            {
                // Header height is the tallest top-level ColumnHeight; with no columns it is 0,
                // and GridHeight then fits rows into the whole height.
                int height = 0;

                if (_Columns != null)
                {
                    for (int i = 0; i < _Columns.Count; i++)
                    {
                        if (_Columns[i].ColumnHeight > height)
                        {
                            height = _Columns[i].ColumnHeight;
                        }
                    }
                }

                return height;
            }
        }
        /// <summary>
        /// 数据行高。像素值。
        /// </summary>
        public int RowHeight
        {
            get { return _RowHeight; }
            set { _RowHeight = value; }
        }
        /// <summary>
        /// 表格高度。像素值。
        /// </summary>
        public int GridHeight
        {
            get { return _GridHeight; }
            set
            {
                // Integer division keeps only whole rows. Example: value 300, ColumnHeight 30,
                // RowHeight 22 gives (300-30)/22 = 12 rows and a stored height of 30 + 12*22 =
                // 294. A negative result is clamped to 0 rows.
                int RowCount = (value - ColumnHeight) / _RowHeight;
                if (RowCount < 0)
                {
                    RowCount = 0;
                }

                // When the row count is unchanged, _GridHeight keeps its earlier value even if the
                // requested height differs.
                if (_PageSize != RowCount)
                {
                    _PageSize = RowCount;
                    _GridHeight = this.ColumnHeight + _PageSize * _RowHeight;
                    _PageSizeChanged = true;
                }
                else
                {
                    _PageSizeChanged = false;
                }
            }
        }
        /// <summary>
        /// 总列宽。像素值。
        /// </summary>
        public int GridWidth
        {
            get
            {
                // Sums ColumnWidth of displayed top-level columns only, so a parent counts with
                // its own width and its sub-columns are not added. LeftRightKeyDown compares this
                // total with Width_2 to decide whether a right scroll is possible.
                int width = 0;

                if (_Columns != null)
                {
                    foreach (GridColumn column in _Columns)
                    {
                        if (column.Display)
                            width += column.ColumnWidth;
                    }
                }

                return width;
            }
        }

        // 固定宽度 像素值.
        private int _width2;
        /// <summary>
        /// 固定宽度 像素值。
        /// </summary>
        public int Width_2
        {
            // The fixed width: PrePaint turns each positive WidthPx into a share of it, the
            // header's bottom line spans it, and LeftRightKeyDown only scrolls right while
            // GridWidth exceeds it.
            get { return _width2; }
            set { _width2 = value; }
        }

        private int _right;
        /// <summary>
        /// Right clipping limit: DrawRowDataElement skips any cell whose left edge is at or beyond
        /// this x.
        /// </summary>
        public int Right
        {
            get { return _right; }
            set { _right = value; }
        }
        /// <summary>
        /// 列数。
        /// </summary>
        public int ColumnCount
        {
            get
            {
                // Counts top-level columns only; sub-columns appear in AllColumns instead.
                return _Columns.Count;
            }
        }

        /// <summary>
        /// 每页显示的行数。
        /// </summary>
        public int PageSize
        {
            get
            {
                return _PageSize;
            }
        }
        /// <summary>
        /// 每页行数(PageSize)是否变化。
        /// </summary>
        public bool PageSizeChanged
        {
            get
            {
                return _PageSizeChanged;
            }
        }

        /// <summary>
        /// 报表的列。
        /// </summary>
        public List<GridColumn> Columns
        {
            get
            {
                return _Columns;
            }
            set
            {
                // A null assignment is ignored and keeps the current columns. Any other list is
                // kept by reference and flattened at once; if it is edited in place later,
                // RefreshAllColumns must be called again to keep AllColumns in step.
                if (value != null)
                {
                    _Columns = value;
                    RefreshAllColumns();
                }
            }
        }

        /// <summary>
        /// Rebuilds _AllColumns in display order: a parent with sub-columns contributes its
        /// sub-columns, in their order, and never itself. Example: [A, B{b1,b2}, C] becomes [A, b1,
        /// b2, C]. With no columns the result is an empty list.
        /// </summary>
        public void RefreshAllColumns()
        {
            _AllColumns = new List<GridColumn>(0);

            if (_Columns == null)
            {
                return;
            }
            for (int i = 0; i < _Columns.Count; i++)
            {
                if (_Columns[i].ContainSubColumns)
                {
                    for (int j = 0; j < _Columns[i].SubColumns.Count; j++)
                    {
                        _AllColumns.Add(_Columns[i].SubColumns[j]);
                    }
                }
                else
                {
                    _AllColumns.Add(_Columns[i]);
                }

            }
        }
        /// <summary>
        /// 按照先后顺序排列的全部列(含子列)。此处的索引含隐藏列、含冻结列。只读属性。 
        /// </summary>
        public List<GridColumn> AllColumns
        {
            get
            {
                return _AllColumns;
            }
        }
        /// <summary>
        /// 报表行数据集合。
        /// </summary>
        public List<GridRow> Rows
        {
            get
            {
                return _Rows;
            }
        }



        /// <summary>
        /// 报表数据源。
        /// </summary>
        public Dictionary<int, Dictionary<FieldIndex, GridDataElement_New>> DataSource
        {
            get
            {
                return _DataSource;
            }
            set
            {
                // The lock makes a concurrent setter call wait until _Rows matches the dictionary
                // stored by the first one.
                Monitor.Enter(_DataSourceLocker);
                try
                {
                    // A null value is stored and then makes _DataSource.Count throw; the exception
                    // is logged and _Rows keeps its previous list.
                    _DataSource = value;

                    // 刷新_Rows
                    int index = 0;

                    _Rows = new List<GridRow>(_DataSource.Count);
                    // Rows get consecutive RowIndex values in the dictionary's enumeration order;
                    // DrawRowDataRegionLine relies on the same order when it maps a code back to a
                    // row index.
                    foreach (KeyValuePair<int, Dictionary<FieldIndex, GridDataElement_New>> pair in _DataSource)
                    {
                        GridRow row = new GridRow();
                        row.RowIndex = index;
                        row.RowKey = pair.Key;
                        row.RowData = pair.Value;
                        _Rows.Add(row);
                        index++;
                    }
                }
                catch (Exception ex)
                {
                    LogUtilities.LogMessage(string.Format("ReportGrid，设置DataSource出错，error: {0}", ex.Message));
                }
                finally
                {
                    Monitor.Exit(_DataSourceLocker);
                }
            }
        }

        private string _sortColumnName;
        /// <summary>
        /// 排序列名。
        /// </summary>
        public string SortColumnName
        {
            get { return _sortColumnName; }
            set { _sortColumnName = value; }
        }

        /// <summary>
        /// 排序列
        /// </summary>
        public GridColumn SortColumn
        {
            get
            {
                // Searches AllColumns, so a sub-column can be the sort column; returns null when
                // no Name matches.
                GridColumn column = null;
                foreach (GridColumn tempColumn in _AllColumns)
                {
                    if (tempColumn.Name == SortColumnName)
                    {
                        column = tempColumn;
                        break;
                    }
                }
                return column;
            }
        }
        private EStorType _storType;
        /// <summary>
        /// 排序类型。
        /// </summary>
        public EStorType StorType
        {
            get { return _storType; }
            set { _storType = value; }
        }

        /// <summary>
        /// 选中行索引。
        /// </summary>
        public int RowSelectedIndex
        {
            get { return _RowSelectedIndex; }
            set
            {
                // Negative or out-of-range values are ignored. The event fires only when the
                // chosen row's key differs from the current code, and RowKey is converted with
                // Convert.ToInt32 on each comparison.
                if (value > -1 && _Rows != null && _Rows.Count > value)
                {
                    _RowSelectedIndex = value;
                    if (_selectedCode != Convert.ToInt32(_Rows[_RowSelectedIndex].RowKey))
                    {
                        _selectedCode = Convert.ToInt32(_Rows[_RowSelectedIndex].RowKey);
                        OnCodeSelectChanged();
                    }
                }
            }
        }
        public int SelectedCode
        {
            get { return _selectedCode; }
            set
            {
                // Setting the code directly raises no event; the matching row index is found on
                // the next paint.
                _selectedCode = value;
            }
        }

        public GridRow SelectedRow
        {
            get
            {
                // Returns null when nothing is selected or the stored index lies beyond the
                // current rows, for example after DataSource shrank.
                if (_RowSelectedIndex != -1)
                {
                    if (_Rows != null && _Rows.Count > _RowSelectedIndex)
                    {
                        return _Rows[_RowSelectedIndex];
                    }
                }
                return null;
            }
        }

        public delegate void CodeSelectChangedHandler(int newCode);
        /// <summary>
        /// 当前选择股票改变时引发。
        /// </summary>
        public event CodeSelectChangedHandler CodeSelectChanged;

        /// <summary>
        /// When false, ColumnSequenceChange ignores every call, so neither the tip nor any swap
        /// happens.
        /// </summary>
        private bool _columnSequenceCanChange;
        public bool ColumnSequenceCanChange
        {
            get { return _columnSequenceCanChange; }
            set { _columnSequenceCanChange = value; }
        }
        /// <summary>
        /// 列头拖动排序过程。
        /// </summary>
        public void ColumnSequenceChange(bool columnSequenceChangeFlag, GridColumn columnSelected, Point location)
        {
            // Called with the flag true while a header is dragged, which only records the column
            // and point for the tip, and with false on drop, which may swap columns. A column not
            // found among the top-level columns leaves the stored state untouched.
            if (!this.ColumnSequenceCanChange)
            {
                return;
            }

            int columnIndex = -1;
            for (int i = 0; i < this.ColumnCount; i++)
            {
                if (_Columns[i] == columnSelected)
                {
                    columnIndex = i;
                    break;
                }
            }
            if (columnIndex == -1)
            {
                return;
            }
            // State is stored before the swap test, so after a drop the flag is false and the tip
            // disappears on the next paint.
            _columnSequenceChangeFlag = columnSequenceChangeFlag;
            _columnIndexSequenceChange = columnIndex;
            _columnLocationSequenceChange = location;

            if (!columnSequenceChangeFlag)
            {

                // Frozen columns never move, and frozen or hidden columns are never chosen as swap
                // targets.
                if (!_Columns[columnIndex].Frozen)
                {
                    // A drop right of the dragged column's right edge searches from the last
                    // column backwards for the first target whose centre the point has passed.
                    // Example: right edges 100, 180, 260 with column 0 dragged and a drop at x
                    // 250: column 2's centre is (260+180)/2 = 220, and 250 > 220, so columns 0 and
                    // 2 trade places.
                    if (location.X > _Columns[columnIndex].HeadLocation.X)
                    {
                        for (int i = 1; i < this.ColumnCount - columnIndex; i++)
                        {
                            if (!_Columns[this.ColumnCount - i].Frozen)
                            {
                                if (_Columns[this.ColumnCount - i].Display)
                                {
                                    // Averages the right edges of this entry and the one before
                                    // it, which is the target's centre when both are displayed.
                                    if (location.X > (_Columns[this.ColumnCount - i].HeadLocation.X + _Columns[this.ColumnCount - i - 1].HeadLocation.X) / 2)
                                    {
                                        GridColumn temp = _Columns[this.ColumnCount - i];
                                        // Only the two columns trade slots; the others stay where
                                        // they are, and _AllColumns keeps its old order until
                                        // RefreshAllColumns runs.
                                        _Columns[this.ColumnCount - i] = _Columns[columnIndex];
                                        _Columns[columnIndex] = temp;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                    else if (location.X < _Columns[columnIndex].HeadLocation.X - _Columns[columnIndex].ColumnWidth)
                    {
                        // A drop left of the dragged column's left edge scans from the first
                        // column and swaps with the first non-frozen displayed column whose centre
                        // lies right of the point. A drop inside the column's own span moves
                        // nothing.
                        for (int i = 0; i < columnIndex; i++)
                        {
                            if (!_Columns[i].Frozen)
                            {
                                if (_Columns[i].Display)
                                {
                                    if (location.X < _Columns[i].HeadLocation.X - _Columns[i].ColumnWidth / 2)
                                    {
                                        GridColumn temp = _Columns[i];
                                        _Columns[i] = _Columns[columnIndex];
                                        _Columns[columnIndex] = temp;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }

        }

        private bool _showCustHoldStock;
        /// <summary>
        /// Enables the blue name colour for codes in BlueCodes.
        /// </summary>
        public bool ShowCustHoldStock
        {
            get { return _showCustHoldStock; }
            set { _showCustHoldStock = value; }
        }

        /// <summary>
        /// 绘图过程。
        /// </summary>
        /// <param name="g"></param>
        public void DrawGrid(Graphics g)
        {
            // Layout must come first, because header, cell and line drawing all read the
            // HeadLocation and BottomLocation values computed here.
            PrePaint();

            // One pen sized by Border serves header and row lines and is disposed only after every
            // region has been drawn.
            Pen pen = new Pen(ColorThemeManager.CurrentColorTheme.ColumnSplitColor, Border);
            pen.DashStyle = DashStyle.Solid;

            DrawColumnTitleRegion(g, pen);//列头区域

            DrawRowDataRegion(g, pen);//数据行区域

            // The tip is drawn last so it sits above cells and lines.
            if (_columnSequenceChangeFlag)
            {
                DrawGridTips(g, _Columns[_columnIndexSequenceChange].Caption, _columnLocationSequenceChange);
            }

            pen.Dispose();
        }


        /// <summary>
        /// 表格中是否含有子列。
        /// </summary>
        public bool ContainsSubColumn
        {
            get
            {
                // Only top-level columns are checked.
                for (int i = 0; i < _Columns.Count; i++)
                {
                    if (_Columns[i].ContainSubColumns)
                    {
                        return true;
                    }
                }
                return false;
            }
        }


        /// <summary>
        /// 隐藏 显示 目标列号。
        /// </summary>
        /// <param name="index"></param>
        public void GetToCertainDispalyColumn(int index)
        {
            // Scrolls so that AllColumns[index] becomes the first shown non-frozen column, by
            // hiding or re-showing the non-frozen columns before it. Frozen entries are skipped,
            // and the scan stops at the first displayed non-frozen column or at index.
            _ContainsHiddenColumn = false;
            for (int i = 0; i < _AllColumns.Count; i++)
            {
                if (!_AllColumns[i].Frozen)
                {
                    if (_AllColumns[i].Display)
                    {
                        // No hidden column lies before index here, so every column from this one
                        // up to index-1 is hidden. Example: frozen 0-1, column 2 displayed, index
                        // 5 hides 2, 3 and 4; an index at or before this column changes nothing.
                        for (; i < index; i++)
                        {
                            _AllColumns[i].Display = false;
                            _ContainsHiddenColumn = true;
                        }
                        return;
                    }
                    else
                    {
                        // A hidden non-frozen column means the view is already scrolled. When the
                        // scan reaches index while it is still hidden, the columns from index up
                        // to the first displayed one are shown again. Example: 2 and 3 hidden, 4
                        // shown, index 3: j stops at 4, column 3 is shown, and 2 stays hidden.
                        _ContainsHiddenColumn = true;
                        if (i == index)
                        {
                            int j = index;
                            while (j < _AllColumns.Count && !_AllColumns[j].Display)
                                ++j;
                            while (j != index)
                                _AllColumns[--j].Display = true;
                            // If the column just before index is frozen, nothing non-frozen
                            // remains hidden before it, so the hidden flag is cleared.
                            if (index > 0 && _AllColumns[index - 1].Frozen)
                                _ContainsHiddenColumn = false;
                            return;
                        }
                    }
                }
            }
        }

        public string ReportCaption
        {
            get { return _reportCaption; }
            set { _reportCaption = value; }
        }

        /// <summary>
        /// 表格左右键滚动。单位 列数。 正值右移，负值左移。
        /// </summary>
        /// <param name="moveFlag"></param>
        public bool LeftRightKeyDown(int moveFlag)
        {
            // Each call moves by one column whatever the magnitude; 0 changes nothing and returns
            // false.
            if (moveFlag > 0)
            {
                // Right: only while displayed top-level width exceeds Width_2, hide the first
                // displayed non-frozen entry of AllColumns and return true.
                if (GridWidth > this.Width_2)
                {
                    for (int i = 0; i < _AllColumns.Count; i++)
                        if (!_AllColumns[i].Frozen)
                        {
                            if (_AllColumns[i].Display)
                            {
                                _AllColumns[i].Display = false;
                                _ContainsHiddenColumn = true;
                                return true;
                            }
                        }
                }
            }
            else if (moveFlag < 0)
            {
                // Left: show the hidden non-frozen column with the highest index, which after
                // right scrolls is the one next to the visible area. When none is found, the flag
                // is cleared and false returned.
                if (_ContainsHiddenColumn)
                {
                    for (int i = _AllColumns.Count - 1; i >= 0; i--)
                        if (!_AllColumns[i].Frozen)
                        {
                            if (!_AllColumns[i].Display)
                            {
                                _AllColumns[i].Display = true;
                                return true;
                            }
                        }
                    _ContainsHiddenColumn = false;
                }
            }

            return false;

        }

        /// <summary>
        /// 针对首页预下单股票，用以显示报价榜行情弹出框时，选中相应列。
        /// </summary>
        /// <param name="rowIndex">报价榜行号</param>
        public void SetRowSelectedIndex(int rowIndex)
        {
            // Same range check and code update as the RowSelectedIndex setter, but
            // CodeSelectChanged is not raised.
            if (rowIndex > -1 && _Rows != null && _Rows.Count > rowIndex)
            {
                _RowSelectedIndex = rowIndex;
                if (_selectedCode != Convert.ToInt32(_Rows[_RowSelectedIndex].RowKey))
                {
                    _selectedCode = Convert.ToInt32(_Rows[_RowSelectedIndex].RowKey);
                }
            }
        }

        //计算相关位置。
        private void PrePaint()
        {
            // 根据格列宽，计算列头区域、字段值区域各部分相对位置。
            int x = this.GridLocation.X;
            int y = this.GridLocation.Y;
            // Walks top-level columns left to right with x as a running position; hidden columns
            // neither advance x nor get new positions. HeadLocation is a column's right edge, so
            // its left edge is HeadLocation.X - ColumnWidth throughout the drawing code.
            for (int i = 0; i < ColumnCount; i++)
            {
                GridColumn column = _Columns[i];
                if (column.Display)
                {
                    if (column.ContainSubColumns)
                    {
                        for (int j = 0; j < column.SubColumns.Count; j++)
                        {
                            GridColumn subColumn = column.SubColumns[j];
                            if (subColumn.Display)
                            {
                                // A positive WidthPx is a percentage of Width_2 in integer
                                // arithmetic: Width_2 800 and WidthPx 15 give 800*15/100 = 120.
                                // Otherwise the existing ColumnWidth is kept.
                                if (subColumn.WidthPx > 0)
                                {
                                    subColumn.ColumnWidth = _width2 * subColumn.WidthPx / 100;
                                }
                                // Sub-column edges start in the lower header band,
                                // SubColumnsHeight tall, under the parent's caption band.
                                subColumn.HeadLocation = new Point(x + subColumn.ColumnWidth, y + this.ColumnHeight - column.SubColumnsHeight);
                                subColumn.BottomLocation = new Point(x + subColumn.ColumnWidth, y + this.ColumnHeight);
                                x += subColumn.ColumnWidth;
                            }
                        }
                    }
                    else
                    {
                        if (column.WidthPx > 0)
                        {
                            column.ColumnWidth = _width2 * column.WidthPx / 100;
                        }
                        x += column.ColumnWidth;
                    }
                    // The parent's edge is placed after all its sub-columns, so it ends where its
                    // last displayed sub-column ends.
                    column.HeadLocation = new Point(x, y);
                    column.BottomLocation = new Point(x, y + this.ColumnHeight);
                }
            }
        }

        /// <summary>
        /// 绘制列头区域，包含：边框，标题文字。
        /// </summary>
        /// <param name="g"></param>
        private void DrawColumnTitleRegion(Graphics g, Pen pen)
        {
            // 绘制边框包含两种情况：有无列头。
            DrawColumnBorder(g, pen);

            // 绘制标题
            DrawColumnTitle(g, pen);
        }

        /// <summary>
        /// 绘制列头边框。
        /// </summary>
        private void DrawColumnBorder(Graphics g, Pen pen)
        {
            // Outer top and left edges are drawn only when showColumnLine is on; the left one runs
            // the full _GridHeight.
            if (this.showColumnLine)
            {
                //画长
                g.DrawLine(pen, this.GridLocation, new Point(this.GridLocation.X + this.GridWidth, this.GridLocation.Y));

                //画宽
                g.DrawLine(pen, this.GridLocation, new Point(this.GridLocation.X, this.GridLocation.Y + _GridHeight));

            }

            // 列头水平线。
            Point location = this.GridLocation;
            // The header's bottom line spans Width_2 rather than GridWidth.
            g.DrawLine(pen, new Point(location.X, location.Y + ColumnHeight), new Point(location.X + Width_2, location.Y + ColumnHeight));

            // 列头区域左右分割线。
            for (int i = 0; i < ColumnCount; i++)
            {
                GridColumn column = _Columns[i];
                if (column.Display)
                {
                    if (column.ContainSubColumns)
                    {
                        // The last sub-column is skipped because the parent's right-edge line
                        // falls at the same x.
                        for (int j = 0; j < column.SubColumns.Count - 1; j++)
                        {
                            GridColumn subColumn = column.SubColumns[j];
                            if (subColumn.Display)
                            {
                                if (showColumnLine || subColumn.Split)
                                {
                                    g.DrawLine(pen, subColumn.HeadLocation, subColumn.BottomLocation);
                                }
                            }
                        }
                        // Separates a parent's caption band from its sub-column band, running from
                        // the previous displayed column's right edge to this parent's.
                        g.DrawLine(pen, new Point(location.X, location.Y + this.ColumnHeight - column.SubColumnsHeight), new Point(column.HeadLocation.X, column.HeadLocation.Y + this.ColumnHeight - column.SubColumnsHeight));
                    }

                    if (showColumnLine || column.Split)
                    {
                        // Split lines run from the header top through the full _GridHeight, so
                        // they also divide the data rows.
                        g.DrawLine(pen, column.HeadLocation, new Point(column.HeadLocation.X, column.HeadLocation.Y + _GridHeight));
                    }
                    location = column.HeadLocation;
                }

            }
        }

        private string _reportCaption;

        /// <summary>
        /// 绘制列头文字。
        /// </summary>
        private void DrawColumnTitle(Graphics g, Pen pen)
        {
            // One StringFormat is reused for all captions; its Alignment is reset for each column
            // and sub-column before drawing.
            Pen penText = new Pen(ColorThemeManager.CurrentColorTheme.CommonTextColor, Border); // 显示标题用

            StringFormat writeFormat = new StringFormat();
            writeFormat.Trimming = StringTrimming.None;
            writeFormat.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;
            writeFormat.LineAlignment = StringAlignment.Center;

            for (int i = 0; i < ColumnCount; i++)
            {
                GridColumn column = _Columns[i];
                if (column.Display)
                {
                    writeFormat.Alignment = column.Align;

                    if (column.ContainSubColumns)
                    {
                        // A parent caption uses the full column width and the upper band
                        // (ColumnHeight minus SubColumnsHeight); sub-captions and plain captions
                        // lose Caculate_Dpi_PX(6) of width as padding.
                        Size columnSize = new Size(column.ColumnWidth, ColumnHeight - column.SubColumnsHeight);
                        // 母列标题
                        DrawSingleColumnTitle(g, penText, column, columnSize, writeFormat);
                        // 子列标题
                        for (int j = 0; j < column.SubColumns.Count; j++)
                        {
                            GridColumn subColumn = column.SubColumns[j];
                            if (subColumn.Display)
                            {
                                writeFormat.Alignment = subColumn.Align;
                                columnSize = new Size(subColumn.ColumnWidth - QuoteFontManager.Caculate_Dpi_PX(6), column.SubColumnsHeight);
                                DrawSingleColumnTitle(g, penText, subColumn, columnSize, writeFormat);
                            }
                        }
                    }
                    else
                    {
                        Size columnSize = new Size(column.ColumnWidth - QuoteFontManager.Caculate_Dpi_PX(6), ColumnHeight);
                        DrawSingleColumnTitle(g, penText, column, columnSize, writeFormat);
                    }
                }


            }

            writeFormat.Dispose();
            penText.Dispose();
        }

        /// <summary>
        /// 绘制某一列的列头。
        /// </summary>
        /// <param name="g"></param>
        /// <param name="pen"></param>
        /// <param name="column"></param>
        private void DrawSingleColumnTitle(Graphics g, Pen pen, GridColumn column, Size wirteSize, StringFormat strWirteFormat)
        {
            // A listed name suppresses the whole header cell, help button included.
            if (_HiddenTitleNames != null && _HiddenTitleNames.Contains(column.Name)) return;

            String columnCaption = column.Caption;
            // 依据列排序标识
            if (SortColumnName == "StockTag" && column.Name == "StockName")
            {
                // When sorting by StockTag the arrow goes on the StockName caption, since the
                // StockTag header is drawn as an image; any other sort name puts it on the column
                // with that Name. ORIGINAL adds no arrow.
                switch (StorType)
                {
                    case EStorType.ORIGINAL:
                        break;
                    case EStorType.RISE:
                        columnCaption += " ↑";
                        break;
                    case EStorType.DROP:
                        columnCaption += " ↓";
                        break;
                }
            }
            else if (SortColumnName != "StockTag" && SortColumnName == column.Name)
            {
                switch (StorType)
                {
                    case EStorType.ORIGINAL:
                        break;
                    case EStorType.RISE:
                        columnCaption += " ↑";
                        break;
                    case EStorType.DROP:
                        columnCaption += " ↓";
                        break;
                }
            }

            // Text starts 3 scaled pixels right of the column's left edge, HeadLocation.X minus
            // ColumnWidth.
            Point beginPoint = new Point(column.HeadLocation.X - column.ColumnWidth + QuoteFontManager.Caculate_Dpi_PX(3), column.HeadLocation.Y);//QuoteFontManager.Caculate_Dpi_PX(3)设置列名距离列线的距离

            // Captions with an arrow are split at it: "Price ↑" becomes "Price " in
            // ColumnTitleFont and "↑" in Font10 with the order-flag brush. The test is on the
            // final caption, so a caption that already contains an arrow also takes this path.
            if (columnCaption.Contains("↑") || columnCaption.Contains("↓"))
            {
                Font[] fonts = new Font[2] { ColumnTitleFont, QuoteFontManager.CurrentQuoteFont.Font10 };
                SolidBrush[] brushs = new SolidBrush[2] { QuoteDrawService.BrushColorNormal, QuoteDrawService.BrushColorGridCloumnOrderFlag };
                int valueFlagLoc = columnCaption.Contains("↑") ? columnCaption.IndexOf("↑") : columnCaption.IndexOf("↓");
                DrawDoubleFontString(g, new string[2] { columnCaption.Substring(0, valueFlagLoc), columnCaption.Substring(valueFlagLoc) }, brushs, fonts, new Rectangle(beginPoint, wirteSize), strWirteFormat);
            }
            else if (column.BindIndex == FieldIndex.StockTag)
            {
                // 2016-04-28，绘制股票表态中文头。
                Rectangle imageRec = new Rectangle(beginPoint.X + QuoteFontManager.Caculate_Dpi_PX(5), beginPoint.Y + ColumnHeight / 2 - QuoteFontManager.Caculate_Dpi_PX(4), _Dc.StockTagTitleImage.Width, _Dc.StockTagTitleImage.Height);
                g.DrawImage(_Dc.StockTagTitleImage, imageRec);
            }
            else
            {
                Service.DrawTools.DrawSongFontText(g, columnCaption, QuoteDrawService.BrushColorNormal.Color, new Rectangle(beginPoint, wirteSize), strWirteFormat, ColumnTitleFont);
            }

            if (!string.IsNullOrEmpty(column.HelpButtonID))
            {
                // The help button image sits in the top-right corner, 3 scaled pixels in from the
                // right edge and down from the top.
                Rectangle btnRec = new Rectangle(column.HeadLocation.X - _Dc.HelpBtn_01_Image.Width - QuoteFontManager.Caculate_Dpi_PX(3), column.HeadLocation.Y + QuoteFontManager.Caculate_Dpi_PX(3), _Dc.HelpBtn_01_Image.Width, _Dc.HelpBtn_01_Image.Height);
                g.DrawImage(_Dc.HelpBtn_01_Image, btnRec);
            }
        }

        /// <summary>
        /// Shared instance supplying header and cell images and the StockTag value for each code.
        /// </summary>
        private DataCenterCore _Dc = DataCenterCore.CreateInstance();

        /// <summary>
        /// 绘制所有数据行区域。
        /// </summary>
        /// <param name="g"></param>
        private void DrawRowDataRegion(Graphics g, Pen pen)
        {
            if (_Rows != null)
            {
                try
                {
                    // A mismatch is logged on every paint while it lasts; _rowsCountError makes
                    // the recovery message appear once when the counts agree again.
                    if (_Rows.Count != _DataSource.Count)
                    {
                        LogUtilities.LogMessage(string.Format("[ReportGrid DataSource] Occur An Exception, Rows Count:{0}, DataSource Count:{1}.", _Rows.Count, _DataSource.Count));
                        _rowsCountError = true;
                    }
                    else if (_rowsCountError)
                    {
                        _rowsCountError = false;
                        LogUtilities.LogMessage(string.Format("[ReportGrid DataSource] Exception has disappeared."));
                    }
                }
                catch (Exception ex)
                {
                    LogUtilities.LogMessage("[ReportGrid DataSource] error:" + ex.ToString());
                }
                try
                    {
                        // Every row in _Rows is drawn, row i placed i*RowHeight below the header;
                        // PageSize is not applied here. A null row ends the loop and skips
                        // DrawRowDataRegionLine for this paint.
                        for (int rowIndex = 0; rowIndex < _Rows.Count; rowIndex++)
                        {
                            GridRow row = _Rows[rowIndex];

                            if (row == null)
                            {
                                return;
                            }

                            for (int colIndex = 0; colIndex < ColumnCount; colIndex++)
                            {
                                GridColumn column = _Columns[colIndex];
                                if (column.Display)
                                {
                                    // Plain columns need their BindIndex in the row data; parent
                                    // columns draw each displayed sub-column that has data. A
                                    // missing field leaves the cell empty.
                                    if (row.RowData.ContainsKey(column.BindIndex) || column.ContainSubColumns)
                                    {
                                        if (column.ContainSubColumns)
                                        {
                                            for (int subIndex = 0; subIndex < column.SubColumns.Count; subIndex++)
                                            {
                                                GridColumn subColumn = column.SubColumns[subIndex];
                                                if (subColumn.Display)
                                                {
                                                    if (row.RowData.ContainsKey(subColumn.BindIndex))
                                                    {
                                                        // RowKey is converted to the int code used for
                                                        // colour lists and image lookups.
                                                        DrawRowDataElement(g, subColumn, rowIndex, row.RowData[subColumn.BindIndex], Convert.ToInt32(row.RowKey));
                                                    }
                                                }
                                            }

                                        }
                                        else
                                        {
                                            DrawRowDataElement(g, column, rowIndex, row.RowData[column.BindIndex], Convert.ToInt32(row.RowKey));
                                        }
                                    }


                                }
                            }
                        }
                        // Lines are drawn after cells so cell backgrounds cannot cover the
                        // selection line.
                        DrawRowDataRegionLine(g, pen);
                    }
                    catch (Exception ex)
                    {
                        LogUtilities.LogMessage("[ReportGrid DrawRowDataRegion] error: " + ex.ToString());
                    }
            }
        }
        /// <summary>
        /// Remembers that the last paint logged a count mismatch.
        /// </summary>
        private bool _rowsCountError = false;

        /// <summary>
        /// 绘制数据元素。
        /// </summary>
        /// <param name="g"></param>
        private void DrawRowDataElement(Graphics g, GridColumn column, int rowIndex, GridDataElement_New rowDataItem, int code)
        {
            // 计算字段值绘图左上角像素坐标。
            if (rowDataItem != null &&
                column.HeadLocation.X - column.ColumnWidth < this.Right
            )
            {
                // Cells with a null element, or whose left edge is at or right of Right, are
                // skipped entirely.
                Point location = new Point();
                location.X = column.HeadLocation.X - column.ColumnWidth + QuoteFontManager.Caculate_Dpi_PX(3);
                location.Y = this.GridLocation.Y + ColumnHeight + rowIndex * RowHeight;
                // The text box is inset 3 scaled pixels on the left and ColumnWidth - 6 pixels
                // wide, while the background below covers the full column width, starting 1 scaled
                // pixel under the row top.
                Rectangle rectDataItem = new Rectangle(location, new Size(column.ColumnWidth - 6, RowHeight));

                StringFormat strWirteFormat = new StringFormat();// 字符串输出格式。
                strWirteFormat.Alignment = column.Align;
                strWirteFormat.LineAlignment = column.VAlign;
                strWirteFormat.Trimming = StringTrimming.None;
                strWirteFormat.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;

                Rectangle bgRect = new Rectangle(new Point(location.X - QuoteFontManager.Caculate_Dpi_PX(3), location.Y + QuoteFontManager.Caculate_Dpi_PX(1)), new Size(column.ColumnWidth, RowHeight - QuoteFontManager.Caculate_Dpi_PX(1)));
                if (rowDataItem.BrushBackground != null)
                    g.FillRectangle(rowDataItem.BrushBackground, bgRect);

                SolidBrush foreBrush = rowDataItem.BrushForeground;
                String strData = rowDataItem.DataContent;
                // StockName, StockCode, MultiSingle and StockTag fields have dedicated drawing;
                // any other field is classified by its first character.
                if (rowDataItem.FieldIndex == FieldIndex.StockName)
                {
                    // Red takes precedence; blue applies only when ShowCustHoldStock is on.
                    // Otherwise the element's own foreground brush is used.
                    if (_RedCodes != null && _RedCodes.Contains(code))
                    {
                        foreBrush = QuoteDrawService.BrushColorRedName;
                    }
                    else if (ShowCustHoldStock && _BlueCodes != null && _BlueCodes.Contains(code))
                    {
                        foreBrush = QuoteDrawService.BrushColorBlueName;
                    }
                    Rectangle dataRec = new Rectangle(rectDataItem.X, rectDataItem.Y - 1, rectDataItem.Width, rectDataItem.Height);
                    Service.DrawTools.DrawSongFontText(g, strData, foreBrush.Color, dataRec, strWirteFormat, QuoteFontManager.CurrentQuoteFont.Font12);
                }
                else if (rowDataItem.FieldIndex == FieldIndex.StockCode)
                {
                    Rectangle dataRec = new Rectangle(Convert.ToInt32(rectDataItem.X), Convert.ToInt32(rectDataItem.Y), Convert.ToInt32(rectDataItem.Width), Convert.ToInt32(rectDataItem.Height));
                    Service.DrawTools.DrawNumber(g, strData, foreBrush.Color, dataRec, strWirteFormat);
                }
                else if (rowDataItem.FieldIndex == FieldIndex.MultiSingle)
                {
                    Rectangle imageRec = new Rectangle(location.X - QuoteFontManager.Caculate_Dpi_PX(2), location.Y + RowHeight / 2 - QuoteFontManager.Caculate_Dpi_PX(2), _Dc.SingleInfoImage.Width, _Dc.SingleInfoImage.Height);
                    // "1" draws the single-info image and "2" the multi-info image; any other
                    // content draws nothing.
                    if (strData == "1")
                    {
                        g.DrawImage(_Dc.SingleInfoImage, imageRec);
                    }
                    else if (strData == "2")
                    {
                        g.DrawImage(_Dc.MultiInfoImage, imageRec);
                    }
                }
                else if (rowDataItem.FieldIndex == FieldIndex.StockTag)
                {
                    // 2016-04-28，绘制股票表态。
                    Rectangle imageRec = new Rectangle(location.X - QuoteFontManager.Caculate_Dpi_PX(2), location.Y + RowHeight / 2 - QuoteFontManager.Caculate_Dpi_PX(4), _Dc.StockTag_1_Image.Width, _Dc.StockTag_1_Image.Height);
                    // The tag image is chosen from the value the data center holds for the code,
                    // not from the cell text.
                    int stockTag = _Dc.GetFieldDataInt32(code, FieldIndex.StockTag);
                    Image stockImage = _Dc.GetStockFlagImage(code, (StockTag)stockTag);
                    if (stockImage != null)
                    {
                        g.DrawImage(stockImage, imageRec);
                    }
                }
                else if (!strData.StartsWith("-") && !strData.StartsWith("+") && !Regex.IsMatch(strData, "^[0-9]"))
                {
                    // Text not starting with -, + or a digit is drawn whole in Font12, 1 scaled
                    // pixel higher.
                    Rectangle dataRec = new Rectangle(rectDataItem.X, rectDataItem.Y - QuoteFontManager.Caculate_Dpi_PX(1), rectDataItem.Width, rectDataItem.Height);
                    Service.DrawTools.DrawSongFontText(g, strData, foreBrush.Color, dataRec, strWirteFormat, QuoteFontManager.CurrentQuoteFont.Font12);
                }
                else
                {
                    // Numeric text is split at its first CJK ideograph (the range 一 to 龥) or
                    // circled digit ① to ④: "12.5万" draws "12.5" in BoldFont as a number and "万"
                    // in Font. Both parts use the element's foreground brush.
                    Font[] fonts = new Font[2] { BoldFont, Font };
                    SolidBrush[] brushs = new SolidBrush[2] { foreBrush, foreBrush };
                    bool isDoubleFontString = false;
                    for (int i = 0; i < strData.Length; i++)
                    {
                        string subStr = strData.Substring(i, 1);
                        if (Regex.IsMatch(subStr, "^[一-龥]+$") || subStr.Contains("①") || subStr.Contains("②") || subStr.Contains("③") || subStr.Contains("④"))
                        {
                            DrawDoubleFontString(g, new string[2] { strData.Substring(0, i), strData.Substring(i) }, brushs, fonts, rectDataItem, strWirteFormat);
                            isDoubleFontString = true;
                            break;
                        }
                    }
                    // With no such character the whole value goes through DrawNumber.
                    if (!isDoubleFontString)
                    {
                        Service.DrawTools.DrawNumber(g, strData, foreBrush.Color, new Rectangle(Convert.ToInt32(rectDataItem.X), Convert.ToInt32(rectDataItem.Y), Convert.ToInt32(rectDataItem.Width), Convert.ToInt32(rectDataItem.Height)), strWirteFormat);
                    }
                }
                strWirteFormat.Dispose();
            }

        }

        /// <summary>绘制选中行线及数据行分隔线。
        /// 
        /// </summary>
        /// <param name="g"></param>
        private void DrawRowDataRegionLine(Graphics g, Pen pen)
        {
            // 计算选中行索引。
            if (_selectedCode != 0 && _DataSource.ContainsKey(_selectedCode))
            {
                // Maps the selected code to a row index by counting keys in enumeration order, the
                // same order DataSource used to number Rows. This replaces any index set through
                // RowSelectedIndex.
                int index = 0;
                foreach (int key in _DataSource.Keys)
                {
                    if (key == _selectedCode)
                        break;

                    ++index;
                }
                _RowSelectedIndex = index;

                // The selection line lies on the bottom edge of the selected row: row 2 with
                // header 30 and rows 22 is drawn at y = top + 30 + 3*22 = top + 96, across
                // GridWidth.
                g.DrawLine(QuoteDrawService.PenCurrentDataRowLine, new Point(GridLocation.X, GridLocation.Y + ColumnHeight + (_RowSelectedIndex + 1) * _RowHeight),
                    new Point(GridLocation.X + GridWidth, GridLocation.Y + ColumnHeight + (_RowSelectedIndex + 1) * _RowHeight));
            }
            else
            {
                // A zero code, or one absent from the data, clears the index, so SelectedRow then
                // returns null.
                _RowSelectedIndex = -1;
            }

            // 数据行分隔线。
            if (showRowLine)
            {
                // Separators are drawn for PageSize rows, however many rows hold data, each at a
                // row's bottom edge.
                for (int i = 0; i < PageSize; i++)
                {
                    if (i != _RowSelectedIndex)//绘制当前行的时候 不要绘制行线 否则行线会覆盖
                    {
                        pen.Color = Color.Red;
                        g.DrawLine(pen, new Point(GridLocation.X, GridLocation.Y + ColumnHeight + (i + 1) * _RowHeight),
                            new Point(GridLocation.X + GridWidth, GridLocation.Y + ColumnHeight + (i + 1) * _RowHeight));
                    }
                }
            }
        }

        /// <summary>
        /// 组合文本
        /// </summary>
        /// <param name="g"></param>
        /// <param name="strarray"></param>
        /// <param name="brush"></param>
        /// <param name="font"></param>
        /// <param name="writeRec"></param>
        /// <param name="wFormat"></param>
        private void DrawDoubleFontString(Graphics g, string[] strarray, SolidBrush[] brush, Font[] font, Rectangle writeRec, StringFormat wFormat)
        {
            // Draws two strings side by side in one rectangle with separate fonts and brushes; any
            // array whose length is not 2 draws nothing.
            if (strarray.Length != 2)
            {
                return;
            }

            if (brush.Length != 2)
            {
                return;
            }

            if (font.Length != 2)
            {
                return;
            }
            Rectangle strWriteRec = writeRec;
            // Near, Center and Far are each handled below; any other alignment value draws
            // nothing.
            switch (wFormat.Alignment)
            {
                default:
                    return;
                case StringAlignment.Far:
                    {
                        // Far: the first part is right-aligned in a box narrowed by the second
                        // part's measured width (plus 18 for an arrow, else 5), and the second is
                        // right-aligned in the full box, so the first ends just before the second.
                        // Example: box 100, suffix 20 wide gives a first box of 85.
                        strWriteRec.Width = strWriteRec.Width - Convert.ToInt32(g.MeasureString(strarray[1], font[1]).Width);
                        if (strarray[1].Contains("↑") || strarray[1].Contains("↓"))
                        {
                            strWriteRec.Width = strWriteRec.Width + 18;
                        }
                        else if (strarray[0].Contains("."))
                        {
                            strWriteRec.Width = strWriteRec.Width + 5;
                        }
                        else
                        {
                            strWriteRec.Width = strWriteRec.Width + 5;
                        }
                    }
                    // A first font equal to BoldFont marks a numeric prefix drawn with brush[0]
                    // through DrawNumber; otherwise the prefix is caption text drawn with the
                    // normal brush and brush[0] is not used.
                    if (font[0] == BoldFont)
                    {
                        Service.DrawTools.DrawNumber(g, strarray[0], brush[0].Color, strWriteRec, wFormat);
                    }
                    else
                    {
                        Service.DrawTools.DrawSongFontText(g, strarray[0], QuoteDrawService.BrushColorNormal.Color, strWriteRec, wFormat, font[0]);
                    }

                    strWriteRec = writeRec;
                    // The second part is raised by 1 pixel in every alignment.
                    strWriteRec.Y = strWriteRec.Y - 1;
                    Service.DrawTools.DrawSongFontText(g, strarray[1], brush[1].Color, strWriteRec, wFormat, font[1]);
                    break;
                case StringAlignment.Near:
                    if (font[0] == BoldFont)
                    {
                        Service.DrawTools.DrawNumber(g, strarray[0], brush[0].Color, strWriteRec, wFormat);
                    }
                    else
                    {
                        Service.DrawTools.DrawSongFontText(g, strarray[0], QuoteDrawService.BrushColorNormal.Color, strWriteRec, wFormat, font[0]);
                    }

                    // Near: the second part starts at the first part's measured width minus a
                    // small overlap: 7 or 6 when the first part has a decimal point, depending on
                    // whether its length is even, otherwise 3.
                    if (strarray[0].Contains("."))
                    {
                        if (strarray[0].Length % 2 == 0)
                        {
                            strWriteRec.X = strWriteRec.X + Convert.ToInt32(g.MeasureString(strarray[0], font[0]).Width) - 7;
                        }
                        else
                        {
                            strWriteRec.X = strWriteRec.X + Convert.ToInt32(g.MeasureString(strarray[0], font[0]).Width) - 6;
                        }
                    }
                    else
                    {
                        strWriteRec.X = strWriteRec.X + Convert.ToInt32(g.MeasureString(strarray[0], font[0]).Width) - 3;
                    }
                    strWriteRec.Y = strWriteRec.Y - 1;
                    // Narrowing by the first part's width keeps the second box's right edge just
                    // inside the original one.
                    strWriteRec.Width = strWriteRec.Width - Convert.ToInt32(g.MeasureString(strarray[0], font[0]).Width);
                    Service.DrawTools.DrawSongFontText(g, strarray[1], brush[1].Color, strWriteRec, wFormat, font[1]);
                    break;
                case StringAlignment.Center:
                    {
                        // Center: the first part is centred in a box narrowed by the suffix width
                        // (plus 26, 12 or 8), which shifts it left; the second is centred in a box
                        // widened by the prefix width, which shifts it right, so the two meet near
                        // the middle.
                        strWriteRec.Width = strWriteRec.Width - Convert.ToInt32(g.MeasureString(strarray[1], font[1]).Width);
                        if (strarray[1].Contains("↑") || strarray[1].Contains("↓"))
                        {
                            strWriteRec.Width = strWriteRec.Width + 26;
                        }
                        else if (strarray[0].Contains("."))
                        {
                            strWriteRec.Width = strWriteRec.Width + 12;
                        }
                        else
                        {
                            strWriteRec.Width = strWriteRec.Width + 8;
                        }
                    }
                    if (font[0] == BoldFont)
                    {
                        Service.DrawTools.DrawNumber(g, strarray[0], brush[0].Color, strWriteRec, wFormat);
                    }
                    else
                    {
                        Service.DrawTools.DrawSongFontText(g, strarray[0], QuoteDrawService.BrushColorNormal.Color, strWriteRec, wFormat, font[0]);
                    }

                    strWriteRec = writeRec;
                    strWriteRec.Y = strWriteRec.Y - 1;
                    strWriteRec.Width = strWriteRec.Width + Convert.ToInt32(g.MeasureString(strarray[0], font[0]).Width);
                    Service.DrawTools.DrawSongFontText(g, strarray[1], brush[1].Color, strWriteRec, wFormat, font[1]);
                    break;
            }
        }

        /// <summary>
        /// 拖动时显示提示信息
        /// </summary>
        /// <param name="g"></param>
        /// <param name="tipStr"></param>
        /// <param name="tipLocation"></param>
        private void DrawGridTips(Graphics g, string tipStr, Point tipLocation)
        {
            // Null text draws nothing. The tip's top-left corner is the drag point; it is the
            // text's measured width plus 20 scaled pixels wide and one Font line plus 5 tall.
            if (tipStr != null)
            {
                StringFormat tipsFormat = new StringFormat();
                tipsFormat.Alignment = StringAlignment.Center;
                tipsFormat.LineAlignment = StringAlignment.Center;
                tipsFormat.Trimming = StringTrimming.None;
                tipsFormat.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;
                SizeF tipSize = g.MeasureString(tipStr, this.Font, int.MaxValue, tipsFormat);
                Rectangle tipRectangle = new Rectangle(tipLocation.X, tipLocation.Y,
                    Convert.ToInt32(tipSize.Width) + QuoteFontManager.Caculate_Dpi_PX(20), Font.Height + QuoteFontManager.Caculate_Dpi_PX(5));
                // 绘制矩形边框
                Pen pen = new Pen(Brushes.Black, 1);
                // Black border first, then a fill inset by one scaled pixel in translucent silver
                // (alpha 100), then yellow text centred in the box.
                g.DrawRectangle(pen, tipRectangle.Left, tipRectangle.Top, tipRectangle.Width, tipRectangle.Height);
                // 绘制矩形填充
                g.FillRectangle(new SolidBrush(Color.FromArgb(100, Color.Silver)),
                    tipRectangle.X + QuoteFontManager.Caculate_Dpi_PX(1), tipRectangle.Y + QuoteFontManager.Caculate_Dpi_PX(1), tipRectangle.Width - QuoteFontManager.Caculate_Dpi_PX(2), tipRectangle.Height - QuoteFontManager.Caculate_Dpi_PX(1));
                //  绘制提示字符串
                g.DrawString(tipStr, Font, Brushes.Yellow, tipRectangle, tipsFormat);
                pen.Dispose();
                tipsFormat.Dispose();
            }
        }



        private void OnCodeSelectChanged()
        {
            // Subscribers are called synchronously, and only for a nonzero code.
            if (this.CodeSelectChanged != null)
            {
                if (_selectedCode != 0)
                {
                    this.CodeSelectChanged(_selectedCode);
                }
            }
        }

        public void Dispose()
        {
            // With the event cleared, later RowSelectedIndex changes notify nobody.
            this.CodeSelectChanged = null;
            // BlueCodes, RedCodes, HiddenTitleNames and DataSource hold the instances the host
            // assigned, so clearing them empties the host's own lists and dictionary as well;
            // afterwards the grid draws no rows.
            if (_BlueCodes != null)
            {
                _BlueCodes.Clear();
            }
            if (_RedCodes != null)
            {
                _RedCodes.Clear();
            }
            if (_HiddenTitleNames != null)
            {
                _HiddenTitleNames.Clear();
            }
            if (_Rows != null)
            {
                _Rows.Clear();
            }
            if (_AllColumns != null)
            {
                _AllColumns.Clear();
            }
            if (_DataSource != null)
            {
                _DataSource.Clear();
            }
        }
    }//end class
}//end namespace

/*
 * Lays out and paints a report grid on a GDI+ Graphics: a themed header band of columns, some of
 * which group sub columns, above rows of field-keyed dictionaries, with sort arrows, row
 * separators, a selected-row line and a drag tip. The caller sets Columns (which also builds the
 * flattened AllColumns list), Rows, fonts, location and GridHeight, then calls DrawGrid. DrawGrid
 * first runs PrePaint to store each column's right-edge HeadLocation and BottomLocation, which
 * every later drawing step and ColumnSequenceChange read. Horizontal scrolling toggles Display on
 * non-frozen entries of AllColumns, and column dragging swaps entries of Columns. Setting
 * RowSelectedIndex raises RowSelectChanged once KeyIndex is moved off its IndStock default.
 */
using CyriTo;
using LorreNor;
using SolveZa.Service;
using SolveZa.SimpleReportForm;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SolveZa.ReportForm
{
    /// <summary>
    /// 宏指数监视器例举生成器
    /// </summary>
    /// <remarks>
    /// 列举一系列实例同类对象，每个对象包含公共属性列表和动态数据列表。可列举表格格式的数据，并支持自定义样式。
    /// </remarks>
    internal class MacroIndexMonitorReportGrid : IDisposable
    {
        #region 私有属性
        //结构类
        private int _Border = 1;//表格中的线的宽度无框线是1
        private int _RowHeight = 22;//保存每行高度
        /// <summary>
        /// Header height plus a whole number of rows; only the GridHeight setter writes it, and the
        /// ExcelGrid vertical lines use it as their length.
        /// </summary>
        private int _GridHeight = 0;
        /// <summary>
        /// Number of whole rows that fit below the header, derived in the GridHeight setter;
        /// DrawRowDataRegionLine draws this many separators.
        /// </summary>
        private int _PageSize = 0;
        private List<GridColumn> _Columns = null;
        /// <summary>
        /// Flattened column list: a column with sub columns is replaced by its sub columns, others
        /// appear as themselves. Scrolling hides and shows entries of this list.
        /// </summary>
        private List<GridColumn> _AllColumns = null;
        /// <summary>
        /// Drag state saved by ColumnSequenceChange: when the flag is true, DrawGrid draws a tip
        /// with the caption of the column at the saved index at the saved point.
        /// </summary>
        private bool _columnSequenceChangeFlag = false;
        private int _columnIndexSequenceChange = -1;
        private Point _columnLocationSequenceChange = new Point();
        /// <summary>
        /// True while some non-frozen column is scrolled out of view; LeftRightKeyDown only tries
        /// to reveal columns when it is set.
        /// </summary>
        private bool _ContainsHiddenColumn = false;
        /// <summary>
        /// Reports whether the last GridHeight assignment changed PageSize.
        /// </summary>
        private bool _PageSizeChanged = false;

        private List<Dictionary<FieldIndex, object>> _Rows = null;
        private FieldIndex _KeyIndex;
        private Font _columnTitleFont = null;
        private Font _font = null;
        private Font _boldFont = null;
        private Point _gridLocation = new Point();

        /// <summary>
        /// -1 means no selected row; DrawRowDataRegionLine pulls it back to the last row when Rows
        /// shrinks.
        /// </summary>
        private int _RowSelectedIndex = -1;
        //方法类
        private bool _columnSequenceCanChange = false;

        //报表相关
        private string _reportCaption;
        /// <summary>
        /// Available display width compared against GridWidth before scrolling right; see Width_2.
        /// </summary>
        private int _width2;
        /// <summary>
        /// X coordinate beyond which row cells are not drawn; see Right.
        /// </summary>
        private int _right;
        private bool _showCustHoldStock = false;
        //排序相关
        private string _sortColumnName;
        private EStorType _storType = EStorType.None;
        private ReportStyle _ReportFormStyle;
        #endregion

        #region 公共属性
        //结构类
        /// <summary>
        /// 表格线宽
        /// </summary>
        public int Border
        {
            get { return _Border; }
            set { _Border = value; }
        }
        public Font ColumnTitleFont
        {
            get { return _columnTitleFont; }
            set { _columnTitleFont = value; }
        }

        public Font Font
        {
            get { return _font; }
            set { _font = value; }
        }

        public Font BoldFont
        {
            get { return _boldFont; }
            set { _boldFont = value; }
        }

        public Point GridLocation
        {
            get { return _gridLocation; }
            set { _gridLocation = value; }
        }

        /// <summary>
        /// Tallest header among top-level columns, so grouped columns with a sub-column band set
        /// the height of the whole header; 0 when Columns is unset.
        /// </summary>
        public int ColumnHeight
        {
            get
            {
                int columnHeight = 0;
                if (_Columns != null)
                {
                    for (int i = 0; i < _Columns.Count; i++)
                    {
                        if (_Columns[i].ColumnHeight > columnHeight)
                            columnHeight = _Columns[i].ColumnHeight;
                    }
                }
                return columnHeight;
            }
        }

        public int RowHeight
        {
            get
            {
                return _RowHeight;
            }
            set
            {
                _RowHeight = value;
            }
        }

        public int GridHeight
        {
            get
            {
                return _GridHeight;
            }
            set
            {
                // Integer division keeps only whole rows. Example: value 200, header 24, row 22
                // gives (200 - 24) / 22 = 8 rows, and the stored height becomes 24 + 8 * 22 = 200;
                // a value of 210 also gives 8 rows, so nothing is stored and PageSizeChanged turns
                // false.
                int canDisplayPageSize = (value - this.ColumnHeight) / _RowHeight;
                // A value smaller than the header can give a negative quotient, e.g. (0 - 30) / 22
                // = -1; it is clamped so no rows are shown.
                if (canDisplayPageSize < 0) canDisplayPageSize = 0;

                if (_PageSize != canDisplayPageSize)
                {
                    _PageSize = canDisplayPageSize;
                    // The stored height is snapped to the header plus whole rows rather than
                    // taking the requested value, so borders end on a row line.
                    _GridHeight = this.ColumnHeight + this._PageSize * _RowHeight;
                    _PageSizeChanged = true;
                }
                else
                {
                    _PageSizeChanged = false;
                }
            }
        }
        /// <summary>
        /// Sums the widths of displayed top-level columns only; a grouped column counts with its
        /// own ColumnWidth, not with the sum of its sub columns.
        /// </summary>
        public int GridWidth
        {
            get
            {
                int gridWidth = 0;
                if (_Columns != null)
                {
                    foreach (GridColumn column in _Columns)
                    {
                        if (column.Display)
                            gridWidth += column.ColumnWidth;
                    }
                }
                return gridWidth;
            }
        }

        /// <summary>
        /// Width the grid may occupy; LeftRightKeyDown scrolls right only while GridWidth exceeds
        /// it.
        /// </summary>
        public int Width_2
        {
            get { return _width2; }
            set { _width2 = value; }
        }

        /// <summary>
        /// Right clipping edge: DrawRowDataElement skips any cell whose left edge is at or past
        /// this X.
        /// </summary>
        public int Right
        {
            get { return _right; }
            set { _right = value; }
        }
        /// <summary>
        /// Reads _Columns directly, so Columns must be set before any method that loops over
        /// ColumnCount.
        /// </summary>
        public int ColumnCount
        {
            get
            {
                return _Columns.Count;
            }
        }
        public int PageSize
        {
            get
            {
                return _PageSize;
            }
        }

        public bool PageSizeChanged
        {
            get
            {
                return _PageSizeChanged;
            }
        }
        public List<GridColumn> Columns
        {
            get
            {
                return _Columns;
            }
            set
            {
                //值为空时不设置_Columns的值，地址改为新地址了
                if (value != null)
                {
                    // Keeps the caller's list itself, so later reordering by ColumnSequenceChange
                    // is visible to whoever owns it.
                    _Columns = value;
                    _AllColumns = new List<GridColumn>(0);

                    // Flattening example: columns A, B with sub columns b1 and b2, then C, give
                    // AllColumns A, b1, b2, C. The list is only rebuilt here, so later swaps in
                    // Columns do not reorder it.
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
            }
        }
        public List<GridColumn> AllColumns
        {
            get
            {
                return _AllColumns;
            }
        }

        /// <summary>
        /// Each row maps a field to its value; DrawRowDataRegion reads the cell for each column's
        /// BindIndex and the AppendMacIndex entry of every row.
        /// </summary>
        public List<Dictionary<FieldIndex, object>> Rows
        {
            get
            {
                return _Rows;
            }
            set
            {
                _Rows = value;
            }
        }




        /// <summary>
        /// Field whose value is passed as the key when RowSelectChanged is raised; the constructor
        /// sets IndStock, which suppresses the event.
        /// </summary>
        public FieldIndex KeyIndex
        {
            get
            {
                return _KeyIndex;
            }
            set
            {
                _KeyIndex = value;
            }
        }
        /// <summary>
        /// 排序的列名
        /// </summary>
        public string SortColumnName
        {
            get
            {
                return _sortColumnName;
            }
            set
            {
                _sortColumnName = value;
            }
        }
        /// <summary>
        /// 排序的列
        /// </summary>
        public GridColumn SortColumn
        {
            // Searches AllColumns, so a sub column can be found but a grouping parent cannot;
            // returns the first column whose Name matches, or null.
            get
            {
                GridColumn sortColumn = null;
                foreach (GridColumn column in _AllColumns)
                {
                    if (column.Name == this.SortColumnName)
                    {
                        sortColumn = column;
                        break;
                    }
                }
                return sortColumn;
            }
        }

        /// <summary>
        /// 排序方式
        /// </summary>
        public EStorType StorType
        {
            get
            {
                return _storType;
            }
            set
            {
                _storType = value;
            }
        }

        public event RowSelectChangedHandler RowSelectChanged;
        /// <summary>
        /// 选择的索引
        /// </summary>
        public int RowSelectedIndex
        {
            get
            {
                return _RowSelectedIndex;
            }
            set
            {
                // Out-of-range values, or any value while Rows is null, are ignored and the
                // previous selection stays; the event only fires for an accepted index.
                if (value > -1 && _Rows != null && _Rows.Count > value)
                {
                    _RowSelectedIndex = value;
                    // With the default KeyIndex of IndStock the index is stored silently; any
                    // other key passes that field of the chosen row plus the whole row to
                    // subscribers.
                    if (_KeyIndex != FieldIndex.IndStock)
                        OnRowSelectChanged(_Rows[value][_KeyIndex], _Rows[value]);
                }
            }
        }
        public bool ColumnSequenceCanChange
        {
            get
            {
                return _columnSequenceCanChange;
            }
            set
            {
                _columnSequenceCanChange = value;
            }
        }
        public bool ShowCustHoldStock
        {
            get { return _showCustHoldStock; }
            set { _showCustHoldStock = value; }
        }

        /// <summary>
        /// Checks only top-level columns and needs Columns to be set.
        /// </summary>
        public bool ContainsSubColumn
        {
            get
            {
                for (int i = 0; i < _Columns.Count; i++)
                {
                    if (_Columns[i].ContainSubColumns)
                        return true;
                }
                return false;
            }
        }

        public string ReportCaption
        {
            get
            {
                return _reportCaption;
            }
            set
            {
                _reportCaption = value;
            }
        }
        public ReportStyle ReportFormStyle
        {
            get
            {
                return _ReportFormStyle;
            }
            set
            {
                _ReportFormStyle = value;
            }
        }



        #endregion
        #region 公共方法
        /// <summary>
        /// 构造函数
        /// </summary>
        public MacroIndexMonitorReportGrid()
        {
            // Defaults: Excel-style borders and a KeyIndex that keeps RowSelectChanged quiet until
            // changed.
            _ReportFormStyle = ReportStyle.ExcelGrid;
            _KeyIndex = FieldIndex.IndStock;
        }
        /// <summary>
        /// Called with true while a header is dragged, which only records state so DrawGrid shows a
        /// tip, and with false on drop, which swaps columns. It does nothing when reordering is
        /// disabled or the column is not a top-level member of Columns.
        /// </summary>
        public void ColumnSequenceChange(bool columnSequenceChangeFlag, GridColumn columnSelected, Point location)
        {
            if (this.ColumnSequenceCanChange == false) { return; }
            int columnIndexSequenceChange = -1;
            for (int i = 0; i < ColumnCount; i++)
            {
                if (_Columns[i] == columnSelected)
                {
                    columnIndexSequenceChange = i;
                    break;
                }
            }
            if (columnIndexSequenceChange == -1)
                return;

            _columnSequenceChangeFlag = columnSequenceChangeFlag;
            _columnIndexSequenceChange = columnIndexSequenceChange;
            _columnLocationSequenceChange = location;

            // Drop handling works on HeadLocation.X, which PrePaint sets to each column's right
            // edge, so the left edge is HeadLocation.X minus ColumnWidth. Frozen columns are never
            // moved.
            if (!columnSequenceChangeFlag)
            {
                if (!_Columns[columnIndexSequenceChange].Frozen)
                {
                    //向右拖动列
                    if (location.X > _Columns[columnIndexSequenceChange].HeadLocation.X)
                    {
                        // Scans from the last column back toward the dragged one and swaps with
                        // the first movable, displayed column whose midpoint the drop point
                        // passes. Example: four 80-wide columns with right edges 80, 160, 240,
                        // 320; dragging index 1 and dropping at X 290 checks column 3 first, (320
                        // + 240) / 2 = 280 < 290, so columns 1 and 3 trade places while column 2
                        // stays.
                        for (int i = 1; i < ColumnCount - columnIndexSequenceChange; i++)
                        {
                            //右边有可拖动的列
                            if (!_Columns[ColumnCount - i].Frozen && _Columns[ColumnCount - i].Display)
                            {
                                if (location.X > ((_Columns[ColumnCount - i].HeadLocation.X + _Columns[ColumnCount - i - 1].HeadLocation.X) / 2))
                                {
                                    GridColumn temp = _Columns[ColumnCount - i];
                                    _Columns[ColumnCount - i] = _Columns[columnIndexSequenceChange];
                                    _Columns[columnIndexSequenceChange] = temp;
                                    break;
                                }

                            }
                        }
                    }
                    else if (location.X < _Columns[columnIndexSequenceChange].HeadLocation.X - _Columns[columnIndexSequenceChange].ColumnWidth)
                    {
                        // Scans from the first column and swaps with the first movable, displayed
                        // column whose centre lies right of the drop point. Example: right edges
                        // 80, 160, 240 with width 80, dragging index 2, drop at X 100: column 0
                        // centre 40 fails, column 1 centre 120 passes, so columns 1 and 2 swap.
                        for (int i = 0; i < columnIndexSequenceChange; i++)
                        {
                            if (!_Columns[i].Frozen && _Columns[i].Display)
                            {
                                if (location.X < (_Columns[i].HeadLocation.X - _Columns[i].ColumnWidth / 2))
                                {
                                    GridColumn temp = _Columns[i];
                                    _Columns[i] = _Columns[columnIndexSequenceChange];
                                    _Columns[columnIndexSequenceChange] = temp;
                                    break;
                                }

                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 画表格
        /// </summary>
        /// <param name="g">Graphics</param>
        public void DrawGrid(Graphics g)
        {
            // Positions must be recomputed first, because the header, borders, cells and the drag
            // tip all read HeadLocation and BottomLocation.
            PrePaint();
            #region 画列头
            //先画表头
            Pen pen = new Pen(ColorThemeManager.CurrentColorTheme.ColumnSplitColor, _Border);
            pen.DashStyle = DashStyle.Solid;
            DrawColumnTitleRegion(g, pen);
            DrawRowDataRegion(g, pen);
            //绘制拖动列
            if (this._columnSequenceChangeFlag == true)
            {
                DrawGridTips(g, this._Columns[this._columnIndexSequenceChange].Caption, this._columnLocationSequenceChange);
            }

            pen.Dispose();
            #endregion

        }

        /// <summary>
        /// Scrolls so that AllColumns[index] becomes the first non-frozen visible column. If a
        /// visible non-frozen column is reached before index, columns from there up to index - 1
        /// are hidden. If index itself is hidden, it and the hidden columns after it up to the next
        /// visible one are shown again.
        /// </summary>
        public void GetToCertainDispalyColumn(int index)
        {
            // Reset first; each hidden column met below sets it again.
            this._ContainsHiddenColumn = false;
            for (int i = 0; i < _AllColumns.Count; i++)
            {
                if (!_AllColumns[i].Frozen)
                {
                    if (_AllColumns[i].Display)
                    {
                        // Example: AllColumns F(frozen), a, b, c, d all visible and index 3: at a
                        // the loop hides a and b, stops at c, and returns with c first after the
                        // frozen column. If index is not after this column, nothing is hidden.
                        while (i < index)
                        {
                            _AllColumns[i].Display = false;
                            _ContainsHiddenColumn = true;
                            i++;
                        }
                        return;
                    }
                    else
                    {
                        _ContainsHiddenColumn = true;
                        if (i == index)
                        {
                            // Find the first visible column at or after index (or the end), then
                            // walk back showing every column from there down to index. Example: a
                            // and b hidden, c visible, index pointing at a: j stops at c, then b
                            // and a are shown.
                            int j = index;
                            while (j < _AllColumns.Count && !_AllColumns[j].Display)
                            {
                                j++;
                            }
                            while (j != index)
                            {
                                j--;
                                _AllColumns[j].Display = true;
                            }
                            // When the column just before index is frozen, no scrollable column is
                            // left hidden ahead of it, so the flag is cleared.
                            if (index > 0 && _AllColumns[index - 1].Frozen)
                            {
                                _ContainsHiddenColumn = false;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Positive moveFlag scrolls right by hiding one column, negative scrolls left by showing
        /// one, and zero does nothing. Returns true only when a column's Display changed, so
        /// callers know whether to repaint.
        /// </summary>
        public bool LeftRightKeyDown(int moveFlag)
        {
            if (moveFlag > 0)
            {
                // Scrolling right stops once the displayed columns fit within Width_2.
                if (this.GridWidth > this.Width_2)
                {
                    // Hides the first non-frozen visible entry of AllColumns, so frozen columns
                    // stay on screen while the rest shift left.
                    for (int i = 0; i < _AllColumns.Count; i++)
                    {
                        if (!_AllColumns[i].Frozen && _AllColumns[i].Display)
                        {
                            _AllColumns[i].Display = false;
                            _ContainsHiddenColumn = true;
                            return true;
                        }
                    }

                }
            }
            else if (moveFlag < 0 && _ContainsHiddenColumn)
            {
                // Scanning from the end finds the hidden column nearest the visible ones when the
                // hidden columns form a run before them, as this method and
                // GetToCertainDispalyColumn leave them.
                for (int i = _AllColumns.Count - 1; i >= 0; i--)
                {
                    if (!_AllColumns[i].Frozen && !_AllColumns[i].Display)
                    {
                        _AllColumns[i].Display = true;
                        return true;
                    }
                }
                // No hidden non-frozen column was found, so the flag is cleared and later left
                // moves stop early.
                _ContainsHiddenColumn = false;
            }
            return false;
        }


        /// <summary>
        /// 获取列索引
        /// </summary>
        /// <returns></returns>
        public List<FieldIndex> GetGridBindIndex()
        {
            // Flattens the same way AllColumns is built, but follows the current order of Columns,
            // so it reflects swaps made by dragging, and it includes hidden columns.
            List<FieldIndex> tempIndexs = new List<FieldIndex>();
            foreach (GridColumn c in this._Columns)
            {
                if (c.ContainSubColumns)
                {
                    foreach (GridColumn subC in c.SubColumns)
                    {
                        tempIndexs.Add(subC.BindIndex);
                    }
                }
                else
                    tempIndexs.Add(c.BindIndex);
            }
            return tempIndexs;
        }
        #endregion
        #region private function
        /// <summary>
        /// 计算画图位置
        /// </summary>
        private void PrePaint()
        {
            // Walks left to right from GridLocation, advancing one X past each displayed column,
            // so each HeadLocation is a right edge. Example: GridLocation (10, 5) and widths 60
            // and 80 give heads at (70, 5) and (150, 5). Hidden columns keep whatever locations
            // they had before.
            int nextColumnLeftX;
            int nextColumnLeftY;
            nextColumnLeftX = this.GridLocation.X;
            nextColumnLeftY = this.GridLocation.Y;

            for (int i = 0; i < this.ColumnCount; i++)
            {
                GridColumn column = this._Columns[i];
                if (column.Display)
                {
                    if (column.ContainSubColumns)
                    {
                        for (int j = 0; j < column.SubColumns.Count; j++)
                        {
                            GridColumn subColumn = column.SubColumns[j];
                            if (subColumn.Display)
                            {
                                // Sub columns sit in the lower band of the header: with header 40
                                // and SubColumnsHeight 20 starting at (10, 5), a 40-wide sub
                                // column gets head (50, 25) and bottom (50, 45).
                                subColumn.HeadLocation = new Point(nextColumnLeftX + subColumn.ColumnWidth, nextColumnLeftY + this.ColumnHeight - column.SubColumnsHeight);
                                subColumn.BottomLocation = new Point(nextColumnLeftX + subColumn.ColumnWidth, nextColumnLeftY + this.ColumnHeight);
                                nextColumnLeftX += subColumn.ColumnWidth;
                            }
                        }
                    }
                    else
                    {
                        // A grouped column advances X by the widths of its displayed sub columns,
                        // while GridWidth and its caption use the parent's ColumnWidth, so the two
                        // must agree for the header to line up.
                        nextColumnLeftX += column.ColumnWidth;
                    }
                    column.HeadLocation = new Point(nextColumnLeftX, nextColumnLeftY);
                    column.BottomLocation = new Point(nextColumnLeftX, nextColumnLeftY + this.ColumnHeight);

                }
            }
        }
        /// <summary>
        /// 列表头部分
        /// </summary>
        /// <param name="g"></param>
        /// <param name="pen"></param>
        private void DrawColumnTitleRegion(Graphics g, Pen pen)
        {
            // The header box spans the displayed width and the tallest header; painting order is
            // background, then lines, then captions, so later steps draw over earlier ones.
            Rectangle rectangle = new Rectangle(this.GridLocation.X, this.GridLocation.Y, this.GridWidth, this.ColumnHeight);

            DrawTitle(rectangle, g);
            DrawColumnBorder(g, pen);
            DrawColumnTitle(g, pen);
        }




        private void DrawTitle(Rectangle rectangle, Graphics graphics)//通用标题
        {
            // An empty box (no columns, or zero header height) paints nothing.
            if (rectangle.Height == 0 || rectangle.Width == 0) return;
            // Grown by one pixel in each direction so the fill also covers the right and bottom
            // border pixels.
            Rectangle rectangle2 = new Rectangle(rectangle.Left, rectangle.Top, rectangle.Width + 1, rectangle.Height + 1);
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, rectangle2);
            // Angle 90 runs the gradient from the begin colour at the top to the end colour at the
            // bottom, over the plain background fill.
            using (LinearGradientBrush brush = new LinearGradientBrush(rectangle2, ColorThemeManager.CurrentColorTheme.CommonButtonBeginColor, ColorThemeManager.CurrentColorTheme.CommonButtonEndColor, 90))
            {
                graphics.FillRectangle(brush, new Rectangle(rectangle2.Left, rectangle2.Top, rectangle2.Width + 1, rectangle2.Height));
            }
            // Light top edge and dark bottom edge frame the band.
            graphics.DrawLine(QuoteDrawService.PenCommonButtonUpHighLightColor, rectangle2.Left, rectangle2.Top, rectangle2.Right, rectangle2.Top);
            graphics.DrawLine(QuoteDrawService.PenCommonButtonDownLineColor, rectangle2.Left, rectangle2.Bottom, rectangle2.Right, rectangle2.Bottom);
        }

        /// <summary>
        /// 画列标题横线、纵线
        /// </summary>
        /// <param name="g"></param>
        /// <param name="pen"></param>
        private void DrawColumnBorder(Graphics g, Pen pen)
        {
            //画最顶横框线 
            if (_ReportFormStyle == ReportStyle.ExcelGrid)
                g.DrawLine(pen, GridLocation, new Point(GridLocation.X + GridWidth, GridLocation.Y));
            //画最左竖框线
            if (_ReportFormStyle == ReportStyle.ExcelGrid)
                g.DrawLine(pen, GridLocation, new Point(GridLocation.X, GridLocation.Y + _GridHeight));
            // Right edge of the previous displayed column, which is the left edge of the current
            // one; it starts at the grid's origin.
            Point lastColumnLocation = GridLocation;
            for (int n = 0; n < ColumnCount; n++)
            {
                GridColumn column = _Columns[n];
                if (column.Display)
                {
                    if (column.ContainSubColumns)
                    {
                        //先画纵线
                        for (int i = 0; i < column.SubColumns.Count - 1; i++)
                        {
                            GridColumn subColumn = column.SubColumns[i];
                            if (subColumn.Display)
                            {
                                if (_ReportFormStyle == ReportStyle.ExcelGrid)
                                    g.DrawLine(pen, subColumn.HeadLocation, subColumn.BottomLocation);
                            }
                        }
                        // Horizontal divider between the parent caption and the sub-column band,
                        // from the parent's left edge to its right edge; it is drawn in every
                        // style.
                        g.DrawLine(pen, new Point(lastColumnLocation.X, lastColumnLocation.Y + ColumnHeight - column.SubColumnsHeight), new Point(column.HeadLocation.X, column.HeadLocation.Y + ColumnHeight - column.SubColumnsHeight));
                    }
                    //再画纵线
                    if (_ReportFormStyle == ReportStyle.ExcelGrid)
                        g.DrawLine(pen, column.HeadLocation, new Point(column.HeadLocation.X, column.HeadLocation.Y + _GridHeight));
                    lastColumnLocation = column.HeadLocation;
                }
            }
        }
        /// <summary>
        /// 画列头
        /// </summary>
        /// <param name="g"></param>
        /// <param name="pen"></param>
        private void DrawColumnTitle(Graphics g, Pen pen)
        {
            Pen normalPen = new Pen(ColorThemeManager.CurrentColorTheme.CommonTextColor, _Border);
            // One format is shared by all captions, so Alignment is set again for each column and
            // sub column before drawing.
            StringFormat strWirteFormat = new StringFormat();
            strWirteFormat.Trimming = StringTrimming.None;
            strWirteFormat.FormatFlags = StringFormatFlags.NoWrap;
            strWirteFormat.LineAlignment = StringAlignment.Center;

            for (int i = 0; i < ColumnCount; i++)
            {
                GridColumn column = _Columns[i];
                if (column.Display)
                {
                    strWirteFormat.Alignment = column.Align;
                    if (column.ContainSubColumns)
                    {
                        // The parent caption gets the header area above the sub-column band, and
                        // each sub caption gets the band itself.
                        Size wirteSize = new Size(column.ColumnWidth, ColumnHeight - column.SubColumnsHeight);
                        DrawSingleColumnTitle(g, normalPen, column, wirteSize, strWirteFormat);
                        for (int j = 0; j < column.SubColumns.Count; j++)
                        {
                            GridColumn subColumn = column.SubColumns[j];
                            if (subColumn.Display)
                            {
                                strWirteFormat.Alignment = subColumn.Align;
                                // Six pixels narrower to match the 3-pixel left inset applied in
                                // DrawSingleColumnTitle, leaving 3 pixels on each side.
                                wirteSize = new Size(subColumn.ColumnWidth - 6, column.SubColumnsHeight);
                                DrawSingleColumnTitle(g, normalPen, subColumn, wirteSize, strWirteFormat);
                            }
                        }
                    }
                    else
                    {
                        Size wirteSize = new Size(column.ColumnWidth - 6, ColumnHeight);
                        DrawSingleColumnTitle(g, normalPen, column, wirteSize, strWirteFormat);
                    }
                }
            }
            strWirteFormat.Dispose();
            normalPen.Dispose();
        }
        /// <summary>
        /// 画列头单个元素
        /// </summary>
        /// <param name="g">绘图类</param>
        /// <param name="pen"></param>
        /// <param name="column">列头</param>
        /// <param name="wirteSize">绘图区域大小</param>
        /// <param name="strWirteFormat"></param>
        private void DrawSingleColumnTitle(Graphics g, Pen pen, GridColumn column, Size wirteSize, StringFormat strWirteFormat)
        {
            // Appends a space and an arrow to the caption of the sorted column for ASC or DESC;
            // other sort types add nothing.
            string title = column.Caption;
            // A sort on StockTag is shown on the StockName column, and the general match below
            // excludes StockTag so it never marks a column of that name.
            if (this.SortColumnName == "StockTag" && column.Name == "StockName")
            {
                switch (StorType)
                {
                    case EStorType.ASC:
                        title += " ↑";
                        break;
                    case EStorType.DESC:
                        title += " ↓";
                        break;
                }
            }
            else if (this.SortColumnName != "StockTag" && this.SortColumnName == column.Name)
            {
                switch (StorType)
                {
                    case EStorType.ASC:
                        title += " ↑";
                        break;
                    case EStorType.DESC:
                        title += " ↓";
                        break;
                }
            }
            // Caption box starts 3 pixels inside the column's left edge, at the top of its header
            // area; for sub columns that is the top of the sub band.
            Point drawPoint = new Point(column.HeadLocation.X - column.ColumnWidth + 3, column.HeadLocation.Y);
            if (column.Name == "MacroName")
            {
                // MacroName captions start 20 pixels further in and lose the same width.
                drawPoint = new Point(column.HeadLocation.X - column.ColumnWidth + 20, column.HeadLocation.Y);
                wirteSize = new Size(wirteSize.Width - 20, wirteSize.Height);
            }
            if (title.Contains("↑") || title.Contains("↓"))
            {
                Font[] font = new Font[] { ColumnTitleFont, QuoteFontManager.CurrentQuoteFont.Font10 };
                SolidBrush[] brush = new SolidBrush[] { QuoteDrawService.BrushColorNormal, QuoteDrawService.BrushColorGridCloumnOrderFlag };
                // Splits before the arrow: for "Name ↑" the first part is "Name " in the title
                // font and the second is "↑" in the 10-point font with the sort-flag brush.
                int sepIndex = title.Contains("↑") ? title.IndexOf("↑") : title.IndexOf("↓");
                DrawDoubleFontString(g, new string[] { title.Substring(0, sepIndex), title.Substring(sepIndex) }, brush, font, new Rectangle(drawPoint, wirteSize), strWirteFormat);
            }
            else
            {
                DrawTools.DrawSongFontText(g, title, QuoteDrawService.BrushColorNormal.Color, new Rectangle(drawPoint, wirteSize), strWirteFormat, this.ColumnTitleFont);
            }
        }
        #region 通用数据列表部分
        /// <summary>
        /// 画通用数据列表
        /// </summary>
        /// <param name="g"></param>
        /// <param name="pen"></param>
        private void DrawRowDataRegion(Graphics g, Pen pen)
        {
            if (this._Rows != null)
            {
                //画数据
                IEnumerator<Dictionary<FieldIndex, object>> items = this._Rows.GetEnumerator();
                // k counts rows from 0 and sets each row's vertical position.
                int k = -1;
                while (items.MoveNext())
                {
                    k++;
                    Dictionary<FieldIndex, object> rowItem = items.Current;

                    for (int i = 0; i < ColumnCount; i++)
                    {
                        GridColumn column = _Columns[i];
                        // Hidden columns are skipped, and so are plain columns whose field is
                        // missing from the row; grouped columns go on to check each sub column's
                        // field.
                        if (column.Display == false) continue;
                        if (rowItem.ContainsKey(column.BindIndex) == false && column.ContainSubColumns == false) continue;
                        // Each row's AppendMacIndex entry is cast to StockIndicatorItem; a value
                        // of another type gives null, which only disables the delete button.
                        StockIndicatorItem obj = rowItem[FieldIndex.AppendMacIndex] as StockIndicatorItem;
                        if (column.ContainSubColumns)
                        {
                            for (int m = 0; m < column.SubColumns.Count; m++)
                            {
                                GridColumn subColumn = column.SubColumns[m];
                                if (subColumn.Display && rowItem.ContainsKey(subColumn.BindIndex))
                                    DrawRowDataElement(g, subColumn, k, rowItem[subColumn.BindIndex], obj);

                            }
                        }
                        else
                            DrawRowDataElement(g, column, k, rowItem[column.BindIndex], obj);
                    }

                }
            }
            // Row lines are drawn even when there are no rows, so an empty Excel grid still shows
            // its page of separators.
            DrawRowDataRegionLine(g, pen);
        }

        private void DrawRowDataElement(Graphics g, GridColumn column, int rowIndex, object rowDataItem, StockIndicatorItem obj)
        {
            // Cells starting at or beyond Right are clipped away.
            if (column.HeadLocation.X - column.ColumnWidth >= this.Right) return;
            Point writePoint = new Point();
            writePoint.X = column.HeadLocation.X - column.ColumnWidth + 3;
            // Rows stack directly under the header: row 2 with header 24 and row height 22 starts
            // at GridLocation.Y + 24 + 44.
            writePoint.Y = GridLocation.Y + ColumnHeight + rowIndex * RowHeight;
            Rectangle rectangle = new Rectangle(writePoint, new Size(column.ColumnWidth - 6, RowHeight));
            StringFormat strWirteFormat = new StringFormat();
            strWirteFormat.Alignment = column.Align;
            strWirteFormat.LineAlignment = column.VAlign;
            strWirteFormat.Trimming = StringTrimming.None;
            strWirteFormat.FormatFlags = StringFormatFlags.NoWrap;

            // A null cell shows "--" in the unchanged-value brush; otherwise the converter returns
            // both the text and the brush to draw it with.
            SolidBrush brush = QuoteDrawService.BrushColorSame;
            string valueStr = string.Empty;
            if (rowDataItem == null)
            {
                valueStr = "--";
            }
            else
            {
                valueStr = SimpleReportGridDrawTools.ConvertToString(column.BindIndex, rowDataItem, out brush);
            }
            // Text is raised one pixel inside the row.
            Rectangle rectangle3 = new Rectangle(rectangle.X, rectangle.Y - 1, rectangle.Width, rectangle.Height);
            // ExcelGrid draws plain text in Font. LightCardReport chooses a drawing routine by
            // field and by the text's shape. Any other style draws no cell text.
            if (_ReportFormStyle == ReportStyle.ExcelGrid)
                g.DrawString(valueStr, _font, brush, rectangle3, strWirteFormat);
            else if (_ReportFormStyle == ReportStyle.LightCardReport)
            {
                if (column.BindIndex == FieldIndex.StockName)
                {
                    Rectangle r2 = new Rectangle(rectangle.X, rectangle.Y - 1, rectangle.Width, rectangle.Height);
                    DrawTools.DrawSongFontText(g, valueStr, brush.Color, r2, strWirteFormat, QuoteFontManager.CurrentQuoteFont.Font10);
                    // Customized items get a 30-pixel delete box at the right end of the name
                    // cell, painted over the name text.
                    if (obj != null && obj.IsCustomize)
                    {
                        DrawDeleteButton(g, new Rectangle(r2.Right - 30, r2.Top + 5, 30, r2.Height - 5));
                    }
                }
                else if (column.BindIndex == FieldIndex.FollowStockTag)
                {
                    Rectangle r2 = new Rectangle(Convert.ToInt32(rectangle.X), Convert.ToInt32(rectangle.Y), Convert.ToInt32(rectangle.Width), Convert.ToInt32(rectangle.Height));
                    DrawTools.DrawNumber(g, valueStr, brush.Color, r2, strWirteFormat);
                }
                else if (valueStr.StartsWith("-") || valueStr.StartsWith("+") || Regex.IsMatch(valueStr, "^[0-9]"))
                {
                    // Passing BoldFont first makes DrawDoubleFontString draw the leading part
                    // through DrawNumber with this cell's brush.
                    Font[] font = new Font[] { BoldFont, this.Font };
                    SolidBrush[] sBrush = new SolidBrush[] { brush, brush };
                    bool ishasnum = false;
                    for (int i = 0; i < valueStr.Length; i++)
                    {
                        string tempValueStr = valueStr.Substring(i, 1);
                        if (Regex.IsMatch(tempValueStr, "^[一-龥]+$") || tempValueStr.Contains("①") || tempValueStr.Contains("②") || tempValueStr.Contains("③") || tempValueStr.Contains("④"))
                        {
                            DrawDoubleFontString(g, new string[] { valueStr.Substring(0, i), valueStr.Substring(i) }, sBrush, font, rectangle, strWirteFormat);
                            ishasnum = true;
                            break;
                        }
                    }

                    if (!ishasnum)
                    {
                        DrawTools.DrawNumber(g, valueStr, brush.Color, new Rectangle(Convert.ToInt32(rectangle.X), Convert.ToInt32(rectangle.Y), Convert.ToInt32(rectangle.Width), Convert.ToInt32(rectangle.Height)), strWirteFormat);
                    }
                }
                else
                {
                    // Any other text is drawn in the 12-point font.
                    Rectangle r2 = new Rectangle(rectangle.X, rectangle.Y - 1, rectangle.Width, rectangle.Height);
                    DrawTools.DrawSongFontText(g, valueStr, brush.Color, r2, strWirteFormat, QuoteFontManager.CurrentQuoteFont.Font12);
                }


            }

            strWirteFormat.Dispose();
        }
        /// <summary>
        ///  画数据行分隔线
        /// </summary>
        /// <param name="g"></param>
        /// <param name="pen"></param> 
        private void DrawRowDataRegionLine(Graphics g, Pen pen)
        {
            if (this._Rows != null)
            {
                // Rows may have shrunk since the selection was made, so the index is pulled back
                // to the last row; with no rows it becomes -1 and nothing is highlighted.
                if (this._RowSelectedIndex >= this._Rows.Count)
                {
                    this._RowSelectedIndex = this._Rows.Count - 1;
                }
            }
            // The selected row's bottom line is drawn in the current-row pen in every style.
            // Example: Y 0, header 24, row 22, selected row 2 gives Y = 24 + 3 * 22 = 90.
            if (_RowSelectedIndex >= 0)
            {
                //画选择行不变颜色
                g.DrawLine(QuoteDrawService.PenCurrentDataRowLine,
                    new Point(this.GridLocation.X, this.GridLocation.Y + this.ColumnHeight + (_RowSelectedIndex + 1) * _RowHeight),
                    new Point(this.GridLocation.X + GridWidth, this.GridLocation.Y + this.ColumnHeight + (_RowSelectedIndex + 1) * _RowHeight)
                    );
            }
            // Excel style draws one bottom line per page row, counted by PageSize rather than by
            // the number of rows, and skips the selected row so its highlight is not overdrawn.
            if (_ReportFormStyle == ReportStyle.ExcelGrid)
                for (int i = 0; i < this.PageSize; i++)
                {
                    if (i != _RowSelectedIndex)//选择行不画横线
                    {
                        g.DrawLine(pen,
                            new Point(this.GridLocation.X, this.GridLocation.Y + this.ColumnHeight + (i + 1) * _RowHeight),
                            new Point(this.GridLocation.X + GridWidth, this.GridLocation.Y + this.ColumnHeight + (i + 1) * _RowHeight)
                            );
                    }
                }
        }
        #endregion

        private void DrawDeleteButton(Graphics g, Rectangle rec)
        {
            // Filled first to cover the name text underneath, then labelled and outlined.
            g.FillRectangle(QuoteDrawService.BrushColorBackGround, rec);
            StringFormat sf = new StringFormat();
            sf.Trimming = StringTrimming.None;
            sf.FormatFlags = StringFormatFlags.NoWrap;
            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Center;
            g.DrawString("删除", QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushColorAmount, rec, sf);
            sf.Dispose();
            g.DrawRectangle(QuoteDrawService.PenUp, rec);
        }

        /// <summary>
        /// Draws two strings side by side in different fonts and brushes within one box. It does
        /// nothing unless all three arrays have exactly two entries. When font[0] is BoldFont the
        /// first part goes through DrawNumber with brush[0]; otherwise it is drawn in the normal
        /// text colour, ignoring brush[0].
        /// </summary>
        private void DrawDoubleFontString(Graphics g, string[] strarray, SolidBrush[] brush, Font[] font, Rectangle writeRec, StringFormat wFormat)
        {
            if (strarray.Length != 2 || brush.Length != 2 || font.Length != 2) return;
            Rectangle tempRec = writeRec;

            switch (wFormat.Alignment)
            {
                // Right alignment: the first part is right-aligned in a box narrowed by the second
                // part's measured width, so it ends where the second begins; the second is
                // right-aligned in the full box. A second part holding a sort arrow gives 12
                // pixels back.
                case StringAlignment.Far:
                    tempRec.Width -= Convert.ToInt32(g.MeasureString(strarray[1], font[1]).Width);
                    if (strarray[1].Contains("↑") || strarray[1].Contains("↓"))
                        tempRec.Width += 12;
                    if (font[0] == BoldFont)
                        DrawTools.DrawNumber(g, strarray[0], brush[0].Color, tempRec, wFormat);
                    else
                        DrawTools.DrawSongFontText(g, strarray[0], QuoteDrawService.BrushColorNormal.Color, tempRec, wFormat, font[0]);
                    tempRec = writeRec;
                    DrawTools.DrawSongFontText(g, strarray[1], brush[1].Color, tempRec, wFormat, font[1]);

                    break;
                case StringAlignment.Near:

                    if (font[0] == BoldFont)
                        DrawTools.DrawNumber(g, strarray[0], brush[0].Color, tempRec, wFormat);
                    else
                        DrawTools.DrawSongFontText(g, strarray[0], QuoteDrawService.BrushColorNormal.Color, tempRec, wFormat, font[0]);
                    // Left alignment: after the first part, the box moves right by its measured
                    // width minus 2, e.g. a 40-pixel first part moves X by 38 and shrinks Width by
                    // 38.
                    tempRec.X += Convert.ToInt32(g.MeasureString(strarray[0], font[0]).Width) - 2;
                    tempRec.Width -= (Convert.ToInt32(g.MeasureString(strarray[0], font[0]).Width) - 2);

                    DrawTools.DrawSongFontText(g, strarray[1], brush[1].Color, tempRec, wFormat, font[1]);
                    break;
                case StringAlignment.Center:
                    // Centre alignment offsets the two centres. Example: a 100-wide box with a
                    // 40-pixel first part and a 20-pixel second part: the first is centred in 84
                    // pixels (centre 42), and the second in 136 pixels (centre 68).
                    tempRec.Width -= Convert.ToInt32(g.MeasureString(strarray[1], font[1]).Width) - 4;
                    if (font[0] == BoldFont)
                        DrawTools.DrawNumber(g, strarray[0], brush[0].Color, tempRec, wFormat);
                    else
                        DrawTools.DrawSongFontText(g, strarray[0], QuoteDrawService.BrushColorNormal.Color, tempRec, wFormat, font[0]);
                    tempRec = writeRec;
                    tempRec.Width += Convert.ToInt32(g.MeasureString(strarray[0], font[0]).Width) - 4;
                    DrawTools.DrawSongFontText(g, strarray[1], brush[1].Color, tempRec, wFormat, font[1]);
                    break;
                default: break;

            }

        }
        private void DrawGridTips(Graphics g, string tipStr, Point tipLocation)
        {
            if (tipStr != null)
            {
                StringFormat strFmt = new StringFormat();
                strFmt.Alignment = StringAlignment.Center;
                strFmt.LineAlignment = StringAlignment.Center;
                strFmt.Trimming = StringTrimming.None;
                strFmt.FormatFlags = StringFormatFlags.NoWrap;
                // Measured without a width limit so the caption stays on one line; the box adds 20
                // pixels of width and 5 of height around it, with its top-left corner at the drag
                // point.
                SizeF tempSize = g.MeasureString(tipStr, Font, Int32.MaxValue, strFmt);
                Rectangle tipRec = new Rectangle(tipLocation.X, tipLocation.Y, Convert.ToInt32(tempSize.Width) + 20, Font.Height + 5);

                Pen p = new Pen(Brushes.Black, 1);
                g.DrawRectangle(p, tipRec.Left, tipRec.Top, tipRec.Width, tipRec.Height);
                // Semi-transparent silver (alpha 100) is filled one pixel inside the black border
                // so the grid stays faintly visible under the tip.
                g.FillRectangle(new SolidBrush(Color.FromArgb(100, Color.Silver)), tipRec.X + 1, tipRec.Y + 1, tipRec.Width - 2, tipRec.Height - 1);
                g.DrawString(tipStr, Font, Brushes.Yellow, tipRec, strFmt);
                p.Dispose();
                strFmt.Dispose();
            }
        }
        private void OnRowSelectChanged(object keyVale, Dictionary<FieldIndex, object> rowData)
        {
            // Raised only when something is subscribed; RowSelectedIndex calls this after storing
            // the new index.
            if (RowSelectChanged != null)
            {
                RowSelectChanged(keyVale, rowData);
            }
        }


        #endregion

        #region IDisposable 成员

        public void Dispose()
        {
            // Both lists are emptied, and Rows holds the list the caller assigned, so the caller's
            // rows are cleared too; Columns and the fonts are left untouched.
            if (this._AllColumns != null) this._AllColumns.Clear();
            if (this._Rows != null) this._Rows.Clear();
        }

        #endregion
    }
}

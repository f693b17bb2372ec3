/*
 * Lays out and paints a spreadsheet-style report grid with GDI+: column headers (optionally split
 * into sub-columns), data rows taken from dictionaries keyed by FieldIndex, row separator lines
 * and a highlighted selected row. Callers set Columns (which also flattens sub-columns into
 * AllColumns), Rows, GridLocation, GridHeight and the fonts, then call DrawGrid, which runs
 * PrePaint to store each column's edge positions before titles, cells and lines are drawn from
 * them. Horizontal scrolling toggles Display on non-frozen AllColumns entries, which changes
 * GridWidth and the next layout. Header reordering is recorded by ColumnSequenceChange and drawn
 * as a tip on the next paint. Setting RowSelectedIndex raises RowSelectChanged unless KeyIndex is
 * still QUEUE_KEY.
 */
using System.Collections.Generic;
using System.Drawing;
using System;
using System.Drawing.Drawing2D;
using LorreNor;

namespace SolveZa.SimpleReportForm {
    /// <summary>
    /// Excel表格类(表格类的一些基元全部带有表头列宽)
    /// 列顺序更改
    /// 新增加表格绘图样式（为实现Bloomberg行情显示主题）
    /// 主题颜色设置
    /// 通过LeftRight键增减Column列可滚动Grid列显示范围,列累计宽度大于Width_2就不显示
    /// </summary>
    class SimpleReportGrid : IDisposable {
        /// <summary>
        /// 背景网格高度，像素
        /// 包括Grid标题行、数据内容行、空行
        /// </summary>
        private int _GridHeight = 0;
        /// <summary>
        /// Pen width in pixels for the grid lines drawn by DrawGrid and for the pen made in
        /// DrawColumnTitle.
        /// </summary>
        int _Border = 1;
        /// <summary>
        /// 表格数据内容区每行的高度，像素
        /// </summary>
        int _RowHeight = QuoteFontManager.Caculate_Dpi_PX(22);

        /// <summary>
        /// 背景网格里能显示的数据行数，即Grid显示高度除去标题行高之后能放下rows数量
        /// </summary>
        int _PageSize = 0;
        /// <summary>
        /// 表格显示的列集合
        /// </summary>
        List<GridColumn> _Columns = null;
        /// <summary>
        /// 包含SubColumns在内的所有列集合
        /// </summary>
        List<GridColumn> _AllColumns = null;

        /// <summary>
        /// 列顺序更改
        /// </summary>
        private bool _columnSequenceChangeFlag = false;
        /// <summary>
        /// Last point given to ColumnSequenceChange; DrawGrid draws the caption tip at this point
        /// while the sequence flag is true.
        /// </summary>
        private Point _columnLocationSequenceChange = new Point();
        /// <summary>
        /// Set whenever scrolling hides a non-frozen column; LeftRightKeyDown only searches for a
        /// column to show again while this is true, and clears it once none is found.
        /// </summary>
        bool _ContainsHiddenColumn = false;     //如果为true,且列宽大于表格宽度，鼠标移动到表格区域后检查

        /// <summary>
        /// Grid数据区能显示的行数发生变化时赋值_PageSizeChanged
        /// </summary>
        bool _PageSizeChanged = false;
        /// <summary>
        /// 表格显示的数据源，带KEY表达可从FieldIndex-对象的字典，每个Row对应List集中的1个Dictionary
        /// 数据源是可以滚动的，要求随时设置增加，值不能为null，否则无法显示报表
        /// </summary>
        List<Dictionary<FieldIndex, object>> _Rows = null;

        /// <summary>
        /// Field read from the selected row to produce the key passed to RowSelectChanged; the
        /// constructor's QUEUE_KEY value turns that event off.
        /// </summary>
        FieldIndex _KeyIndex;
        public int Border {
            get { return _Border; }
            set { _Border = value; }
        }

        /// <summary>
        /// ColumnTitleFont draws header text, Font draws cells in the Excel style and the drag tip,
        /// and BoldFont is matched by reference in DrawDoubleFontString to pick number drawing for
        /// the first part.
        /// </summary>
        System.Drawing.Font _columnTitleFont;
        System.Drawing.Font _font;
        System.Drawing.Font _boldFont;
        /// <summary>
        /// Top-left origin of the grid; every position computed by PrePaint and every line drawn is
        /// offset from it.
        /// </summary>
        System.Drawing.Point _gridLocation;

        bool _columnSequenceCanChange = true;
        string _reportCaption = "";
        /// <summary>
        /// Width budget compared with GridWidth in LeftRightKeyDown; columns are hidden only while
        /// the displayed width exceeds it.
        /// </summary>
        int _width2;
        /// <summary>
        /// Cells whose left edge lies at or beyond this X coordinate are not drawn.
        /// </summary>
        int _right = 0;
        bool _showCustHoldStock = false;
        /// <summary>
        /// Compared with GridColumn.Name to decide which header gets the sort arrow; StorType picks
        /// the arrow direction.
        /// </summary>
        string _sortColumnName = null;
        EStorType _storType;

        #region 属性
        public System.Drawing.Font ColumnTitleFont {
            get { return _columnTitleFont; }
            set { _columnTitleFont = value; }
        }
        public System.Drawing.Font Font {
            get { return _font; }
            set { _font = value; }
        }
        public System.Drawing.Font BoldFont {
            get { return _boldFont; }
            set { _boldFont = value; }
        }
        public System.Drawing.Point GridLocation {
            get { return _gridLocation; }
            set { _gridLocation = value; }
        }
        /// <summary>
        /// 全部列头部的高度，要求列顺序固定，满足条件最大的_Columns.Count值
        /// </summary>
        public int ColumnHeight {
            // Recomputed on every read as the tallest top-level column height; with no columns it
            // is 0, so the data area starts directly at the grid top.
            get {
                int columnHeight = 0;
                if (_Columns != null) {
                    for (int i = 0; i < _Columns.Count; i++) {
                        if (_Columns[i].ColumnHeight > columnHeight) {
                            columnHeight = _Columns[i].ColumnHeight;
                        }
                    }
                }
                return columnHeight;
            }
        }
        public int RowHeight {
            get { return _RowHeight; }
            set { _RowHeight = value; }
        }
        /// <summary>
        /// Grid显示高度
        /// </summary>
        public int GridHeight {
            get { return _GridHeight; }
            set {
                // Integer division keeps only whole rows. Example: value 300, ColumnHeight 36,
                // RowHeight 22 gives (300-36)/22 = 12 rows and a stored height of 36+12*22 = 300.
                // Setting 310 next also gives 12, so _GridHeight stays 300 and PageSizeChanged
                // becomes false.
                int pageSize = (value - ColumnHeight) / _RowHeight;
                #region 解决数据显示不全的问题
                //如果不不解决，当_GridHeight值小于_RowHeight，无数据行显示，数据交互处理时也会出错，
                if (pageSize < 0) {
                    // C# division truncates toward zero, so a negative page size only arises when
                    // the value is at least one full row below ColumnHeight; clamping keeps
                    // PageSize usable as a loop bound.
                    pageSize = 0;
                }
                #endregion
                if (_PageSize != pageSize) {
                    _PageSize = pageSize;
                    // The stored height is snapped to a whole number of rows, so the vertical
                    // lines drawn with _GridHeight end on the last row line rather than mid-row.
                    _GridHeight = this.ColumnHeight + _PageSize * _RowHeight;
                    // The flag describes only the most recent set: any later set that leaves the
                    // page size unchanged clears it again.
                    _PageSizeChanged = true;
                }
                else {
                    _PageSizeChanged = false;
                }
            }
        }
        
        /// <summary>
        /// Sums ColumnWidth of displayed top-level columns only; a sub-column group counts with its
        /// own ColumnWidth whatever its sub-columns are, and hidden sub-columns do not reduce the
        /// total.
        /// </summary>
        public int GridWidth {
            get {
                int gridWidth = 0;
                if (_Columns != null) {
                    foreach (GridColumn column in _Columns) {
                        if (column.Display) {
                            gridWidth += column.ColumnWidth;
                        }
                    }
                }
                return gridWidth;
            }
        }
        public int Width_2 {
            get { return _width2; }
            set { _width2 = value; }
        }
        public int Right {
            get { return _right; }
            set { _right = value; }
        }

        public int ColumnCount {
            // Reads _Columns directly, so Columns must be set before any layout, drawing or
            // reordering call uses this count.
            get { return _Columns.Count; }
        }
        public int PageSize {
            get { return _PageSize; }
        }
        public bool PageSizeChanged {
            get { return _PageSizeChanged; }
        }
        /// <summary>
        /// 如果_Columns为null，报表无法显示
        /// </summary>
        public List<GridColumn> Columns {
            get { return _Columns; }
            set {
                // A null value is ignored and the previous lists are kept, so assigning null never
                // clears the grid.
                if (value != null) {
                    _Columns = value;
                    // AllColumns replaces each group by its sub-columns and omits the group
                    // itself. Example: [A, G{g1, g2}, B] becomes [A, g1, g2, B]. The entries are
                    // the same objects as in Columns, so Display changes made through AllColumns
                    // are seen by the drawing loops.
                    _AllColumns = new List<GridColumn>();
                    for (int i = 0; i < _Columns.Count; i++) {
                        if (_Columns[i].ContainSubColumns) {
                            for (int j = 0; j < _Columns[i].SubColumns.Count; j++) {
                                _AllColumns.Add(_Columns[i].SubColumns[j]);
                            }
                        } else {
                            _AllColumns.Add(_Columns[i]);
                        }
                    }
                }
            }
        }
        public List<GridColumn> AllColumns {
            get { return _AllColumns; }
        }
        /// <summary>
        /// 数据源是可以滚动的，要求随时设置增加，值不能为null，否则无法显示报表
        /// 要求是数据已排好序的数据行，从第一行开始读起即可
        /// </summary>
        public List<Dictionary<FieldIndex, object>> Rows {
            get { return _Rows; }
            set { 
                // The list is kept as the same instance the caller passed, so later changes by the
                // caller show on the next paint, and Dispose empties the caller's list.
                _Rows = value;
            }
        }
        public FieldIndex KeyIndex {
            get { return _KeyIndex; }
            set { _KeyIndex = value; }
        }

        /// <summary>
        /// 报表表头排序
        /// </summary>
        public string SortColumnName {
            get { return _sortColumnName; }
            set { _sortColumnName = value; }
        }

        /// <summary>
        /// Searches AllColumns, so a group parent never matches; the result is null when no name
        /// matches, including when SortColumnName is null and no column name is null.
        /// </summary>
        public GridColumn SortColumn {
            get {
                GridColumn column = null;
                foreach (GridColumn col in _AllColumns) {
                    if (col.Name == SortColumnName) {
                        column = col;
                        break;
                    }
                }
                return column;
            }
        }

        public EStorType StorType {
            get { return _storType; }
            set { _storType = value; }
        }
        #endregion

        int _RowSelectedIndex = -1;

        /// <summary>
        /// Combined delegate of all RowSelectChanged subscribers; it is null while there are none.
        /// </summary>
        RowSelectChangedHandler fn; //转种股票时引发
        public event RowSelectChangedHandler RowSelectChanged { //转种股票时引发
            // Compare-and-swap loop: it reads the current delegate, builds the combined one, and
            // stores it only if the field still holds what was read, retrying otherwise, so
            // concurrent subscriptions are not lost without a lock.
            add {
                RowSelectChangedHandler tmp;
                RowSelectChangedHandler tmp1;
                do {
                    tmp = fn;
                    tmp1 = (RowSelectChangedHandler)Delegate.Combine(tmp, value);
                } while (System.Threading.Interlocked.CompareExchange<RowSelectChangedHandler>(ref fn, tmp1, tmp) != tmp);

            }
            // Same retry loop as add, storing the delegate with the handler removed.
            remove {
                RowSelectChangedHandler tmp;
                do {
                    tmp = fn;
                } while (System.Threading.Interlocked.CompareExchange<RowSelectChangedHandler>(ref fn, (RowSelectChangedHandler)Delegate.Remove(tmp, value), tmp) != tmp);
            }
        }

        public int RowSelectedIndex {
            get { return _RowSelectedIndex; }
            set {
                // Out-of-range values, including any value when Rows is null, are ignored and the
                // old index is kept. A valid value raises the event on every set, even when it
                // equals the current index.
                if (value > -1 && _Rows != null && _Rows.Count > value) {
                    _RowSelectedIndex = value;
                    // With the default QUEUE_KEY the index is stored but no event is raised.
                    // Otherwise the row dictionary must contain KeyIndex, since the Dictionary
                    // indexer throws KeyNotFoundException for a missing key.
                    if (_KeyIndex != FieldIndex.QUEUE_KEY) {
                        OnRowSelectChanged(_Rows[_RowSelectedIndex][_KeyIndex], _Rows[_RowSelectedIndex]);
                    }
                }
            }
        }

        public bool ColumnSequenceCanChange {
            get { return _columnSequenceCanChange; }
            set { _columnSequenceCanChange = value; }
        }

        public bool ShowCustHoldStock {
            get { return _showCustHoldStock; }
            set { _showCustHoldStock = value; }
        }

        public bool ContainsSubColumn {
            get {
                // True as soon as any top-level column has sub-columns; like ColumnCount it needs
                // Columns to have been set.
                for (int i = 0; i < _Columns.Count; i++) {
                    if (_Columns[i].ContainSubColumns) {
                        return true;
                    }
                }
                return false;
            }
        }
        public string ReportCaption {
            get { return _reportCaption; }
            set { _reportCaption = value; }
        }

        ReportStyle _ReportFormStyle;
        public ReportStyle ReportFormStyle {
            get { return _ReportFormStyle; }
            set { _ReportFormStyle = value; }
        }
        #region 构造函数
        /// <summary>
        /// The Excel style and the QUEUE_KEY key are the defaults, so rows can be selected without
        /// raising the event until KeyIndex is changed.
        /// </summary>
        public SimpleReportGrid() {
            _ReportFormStyle = ReportStyle.ExcelGrid;
            _KeyIndex = FieldIndex.QUEUE_KEY;
        }
        #endregion

        /// <summary>
        /// 报表改变列顺序
        /// </summary>
        /// <param name="columnSequenceChangeFlag"></param>
        /// <param name="columnSelected"></param>
        /// <param name="location"></param>
        int _columnIndexSequenceChange = -1;
        /// <summary>
        /// With the flag true it only records the column and the point, so DrawGrid keeps showing
        /// the caption tip. With the flag false it ends the tip and may swap the column with
        /// another. Only top-level columns are searched, so passing a sub-column or any column when
        /// reordering is disabled changes nothing.
        /// </summary>
        public void ColumnSequenceChange(bool columnSequenceChangeFlag, GridColumn columnSelected, System.Drawing.Point location) {
            if (!ColumnSequenceCanChange) {
                return;
            }
            int columnIndex = -1;
            // The selected column is located by == against the top-level list; no match returns
            // before any state is recorded, leaving the previous tip state as it was.
            for (int i = 0; i < ColumnCount; i++) {
                if (_Columns[i] == columnSelected) {
                    columnIndex = i;
                    break;
                }
            }
            if (columnIndex == -1) {
                return;
            }
            _columnSequenceChangeFlag = columnSequenceChangeFlag;
            _columnIndexSequenceChange = columnIndex;
            _columnLocationSequenceChange = location;
            // The flag is stored before this test, so a false call clears the tip on the next
            // paint even when no swap happens.
            if (!columnSequenceChangeFlag) {
                //判断需要更换位置 
                if (!_Columns[columnIndex].Frozen) {       //列不冻结
                    // HeadLocation.X is a column's right edge as set by PrePaint. For a point past
                    // it, candidates are scanned from the last column back toward the selected
                    // one, using the midpoint of the candidate's right edge and the previous
                    // column's right edge. Example: right edges 100, 180, 260, 340, selected index
                    // 0, point X 310: candidate 3 has midpoint (340+260)/2 = 300, so columns 0 and
                    // 3 swap while 1 and 2 stay put.
                    if (location.X > _Columns[columnIndex].HeadLocation.X) {
                        for (int i = 1; i < ColumnCount - columnIndex; i++) {
                            if (!_Columns[ColumnCount - i].Frozen && _Columns[ColumnCount - i].Display) {     //列未冻结并且未隐藏
                                if (location.X > (_Columns[ColumnCount - i].HeadLocation.X + _Columns[ColumnCount - i - 1].HeadLocation.X) / 2) {
                                    GridColumn temp = _Columns[ColumnCount - i];
                                    _Columns[ColumnCount - i] = _Columns[columnIndex];
                                    _Columns[columnIndex] = temp;
                                    break;
                                }
                            }
                        }
                    } else if (location.X < _Columns[columnIndex].HeadLocation.X - _Columns[columnIndex].ColumnWidth) {
                        for (int i = 0; i < columnIndex; i++) {
                            if (!_Columns[i].Frozen && _Columns[i].Display) {
                                if (location.X < _Columns[i].HeadLocation.X - _Columns[i].ColumnWidth / 2) {
                                    GridColumn temp = _Columns[i];
                                    _Columns[i] = _Columns[columnIndex];
                                    _Columns[columnIndex] = temp;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// 绘制背景网格
        /// </summary>
        /// <param name="g"></param>
        public void DrawGrid(Graphics g) {
            // Layout must run first because every later drawing step reads the HeadLocation and
            // BottomLocation values that PrePaint stores.
            PrePaint();
            // The pen is created per paint from the current theme and disposed at the end of this
            // method.
            Pen pen = new Pen(ColorThemeManager.CurrentColorTheme.ColumnSplitColor, _Border);
            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            DrawColumnTitleRegion(g, pen);
            DrawRowDataRegion(g, pen);
            // The tip is drawn last so it sits on top of the titles, cells and lines.
            if (_columnSequenceChangeFlag) {
                DrawGridTips(g, _Columns[_columnIndexSequenceChange].Caption, _columnLocationSequenceChange);
            }
            pen.Dispose();
        }

        /// <summary>
        /// Makes AllColumns[index] the first visible scrolling column. At the first non-frozen
        /// entry: if it is displayed, every entry from there up to index-1 is hidden; if it is
        /// hidden, the walk goes on to index and shows index plus the hidden entries after it up to
        /// the next displayed one. Example: F(frozen), a, b hidden, c shown, index 1: b and a are
        /// shown again, and since F is frozen the flag is cleared.
        /// </summary>
        public void GetToCertainDispalyColumn(int index) {
            _ContainsHiddenColumn = false;
            for (int i = 0; i < _AllColumns.Count; i++) {
                if (!_AllColumns[i].Frozen) {
                    if (_AllColumns[i].Display) {
                        //当前列以前的列均从窗口消失
                        while (i < index) {
                            // Hiding here does not check Frozen, so the walk relies on index being
                            // at or after the first non-frozen entry.
                            _AllColumns[i].Display = false;
                            _ContainsHiddenColumn = true;
                            i++;
                        }
                        return;
                    }
                    else {
                        _ContainsHiddenColumn = true;
                        // Hidden entries before index are passed over; only reaching index itself
                        // triggers the re-show.
                        if (i == index) {
                            int moveFlag = index;
                            while (moveFlag < _AllColumns.Count && !_AllColumns[moveFlag].Display) {
                                moveFlag++;
                            }
                            //恢复显示当前列至下一个显示列之间的隐藏列
                            while (moveFlag != index) {
                                // Walking back from the first displayed entry to index shows every
                                // hidden entry in between, so the visible run stays contiguous.
                                moveFlag--;
                                _AllColumns[moveFlag].Display = true;
                            }
                            // When the entry just before index is frozen, the flag is cleared so
                            // LeftRightKeyDown(-1) returns false without searching.
                            if (index > 0 && _AllColumns[index - 1].Frozen) {
                                _ContainsHiddenColumn = false;
                            }
                            return;
                        }
                    }
                }
            }

        }
        /// <summary>
        /// A positive moveFlag hides the first displayed non-frozen entry of AllColumns, a negative
        /// one shows the hidden non-frozen entry nearest the end, and zero does nothing. The return
        /// value is true only when a Display flag changed, so the caller can decide whether to
        /// repaint.
        /// </summary>
        public bool LeftRightKeyDown(int moveFlag) {
            if (moveFlag > 0) {
                // Example: Width_2 600 and GridWidth 640 hides one column; once the displayed
                // width is at most 600, further right moves return false.
                if (GridWidth > Width_2) {//列表的宽等于或大于表格的宽
                    for (int i = 0; i < _AllColumns.Count; i++) {
                        if (!_AllColumns[i].Frozen && _AllColumns[i].Display) {
                            _AllColumns[i].Display = false;
                            _ContainsHiddenColumn = true;
                            return true;
                        }
                    }
                    return false;
                }
                else {
                    return false;
                }
            } else if (moveFlag < 0 && _ContainsHiddenColumn) {
                // Scanning from the end finds, after right-scrolling, the hidden entry just left
                // of the visible run.
                for (int i = _AllColumns.Count - 1; i >= 0; i--) {
                    if (!_AllColumns[i].Frozen && !_AllColumns[i].Display) {
                        _AllColumns[i].Display = true;
                        return true;
                    }
                }
                // No hidden non-frozen entry is left, so the flag is cleared and later left moves
                // return false at once.
                _ContainsHiddenColumn = false;
                return false;
            } else {
                return false;
            }
        }

        /// <summary>
        /// 取得网格绑定的样式
        /// </summary>
        /// <returns></returns>
        public List<FieldIndex> GetGridBindIndex() {

            // Bind indexes follow AllColumns order, include hidden columns, and keep duplicates.
            List<FieldIndex> gridBindndex = new List<FieldIndex>();
            foreach (GridColumn column in _Columns) {
                if (column.ContainSubColumns) {
                    foreach (GridColumn subColumn in column.SubColumns) {
                        gridBindndex.Add(subColumn.BindIndex);
                    }
                } else {
                    gridBindndex.Add(column.BindIndex);
                }
            }
            return gridBindndex;
        }
        #region 成员函数

        /// <summary>
        /// 计算每个元素位置
        /// </summary>
        private void PrePaint() {
            // X starts at the grid's left and advances by each displayed width, so HeadLocation is
            // each column's right edge at the header top and BottomLocation the same edge at the
            // header bottom. A group ends at the sum of its displayed sub-column widths, not at
            // its own ColumnWidth. Hidden columns keep their old positions. Example: left 10,
            // widths 80 and 60 give right edges 90 and 150.
            int X, Y;
            GridColumn column;
            GridColumn subColumn;
            Point gridLocation = GridLocation;
            X = gridLocation.X;
            Y = gridLocation.Y;
            for (int i = 0; i < ColumnCount; i++) {
                column = _Columns[i];
                if (column.Display) {
                    if (column.ContainSubColumns) {
                        for (int j = 0; j < column.SubColumns.Count; j++) {
                            subColumn = column.SubColumns[j];
                            if (subColumn.Display) {
                                // Sub-column heads sit at the top of the sub-caption band, which
                                // is the bottom SubColumnsHeight pixels of the header.
                                subColumn.HeadLocation = new System.Drawing.Point(X + subColumn.ColumnWidth, Y + this.ColumnHeight - column.SubColumnsHeight);
                                subColumn.BottomLocation = new System.Drawing.Point(X + subColumn.ColumnWidth, Y + this.ColumnHeight);
                                X += subColumn.ColumnWidth;
                            }
                        }
                    } else {
                        X += column.ColumnWidth;
                    }
                    // Set after the sub-columns are placed, so a group's right edge is the right
                    // edge of its last displayed sub-column.
                    column.HeadLocation = new System.Drawing.Point(X, Y);
                    column.BottomLocation = new Point(X, Y + ColumnHeight);
                }
            }
        }
        /// <summary>
        /// 画背景网格的顶部格子，做封装处理，代码可读性增强
        /// </summary>
        /// <param name="g"></param>
        /// <param name="pen"></param>
        private void DrawColumnTitleRegion(Graphics g, Pen pen) {
            DrawColumnBorder(g, pen);
            DrawColumnTitle(g, pen);
        }
        /// <summary>
        /// 画标题格子边框，若有子标题则格子顶部也有边框线
        /// </summary>
        /// <param name="g"></param>
        /// <param name="pen"></param>
        private void DrawColumnBorder(Graphics g, Pen pen) {
            int i, j;
            if (_ReportFormStyle == ReportStyle.ExcelGrid) {
                // The Excel style adds the outer top border and the left border running the full
                // grid height.
                g.DrawLine(pen, GridLocation, new Point(GridLocation.X + GridWidth, GridLocation.Y));
                g.DrawLine(pen, GridLocation, new Point(GridLocation.X, GridLocation.Y + _GridHeight));
            }
            Point pt = GridLocation;
            // The line under the header is drawn in every style, across GridWidth.
            g.DrawLine(pen, new Point(pt.X, pt.Y + ColumnHeight), new Point(pt.X + GridWidth, pt.Y + ColumnHeight));
            GridColumn column;
            GridColumn subColumn;

            for (i = 0; i < ColumnCount; i++) {
                column = _Columns[i];
                if (column.Display) {
                    if (column.ContainSubColumns) {//根据子列，绘制子列头部
                        // The loop stops before the last sub-column because its right edge
                        // coincides with the group's vertical line drawn below.
                        for (j = 0; j < column.SubColumns.Count - 1; j++) {
                            subColumn = column.SubColumns[j];
                            if ((subColumn.Display) && (_ReportFormStyle == ReportStyle.ExcelGrid)) {
                                g.DrawLine(pen, subColumn.HeadLocation, subColumn.BottomLocation);        //子列头部上边框
                            }
                        }
                        // Separates the group caption from its sub-captions, running from the
                        // previous column's right edge to the group's right edge.
                        g.DrawLine(pen, new Point(pt.X, pt.Y + ColumnHeight - column.SubColumnsHeight), new Point(column.HeadLocation.X, column.HeadLocation.Y + ColumnHeight - column.SubColumnsHeight));
                    }
                    if (_ReportFormStyle == ReportStyle.ExcelGrid) {
                        // Each displayed column gets a vertical line at its right edge for the
                        // full grid height in the Excel style.
                        g.DrawLine(pen, column.HeadLocation, new Point(column.HeadLocation.X, column.HeadLocation.Y + _GridHeight));
                    }
                    // pt tracks the right edge of the previous displayed column, which is where
                    // the next group's separator starts.
                    pt = column.HeadLocation;
                }
            }
        }
        /// <summary>
        /// 画标题格子中的名称
        /// </summary>
        /// <param name="g"></param>
        /// <param name="pen"></param>
        private void DrawColumnTitle(Graphics g, Pen pen) {
            Pen pen1 = new Pen(ColorThemeManager.CurrentColorTheme.CommonTextColor, _Border);
            System.Drawing.StringFormat wFormat = new System.Drawing.StringFormat();
            wFormat.Trimming = System.Drawing.StringTrimming.None;
            wFormat.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;
            wFormat.LineAlignment = System.Drawing.StringAlignment.Center;
            for (int i = 0; i < ColumnCount; i++) {
                GridColumn column = _Columns[i];
                if (column.Display) {
                    wFormat.Alignment = column.Align;
                    if (column.ContainSubColumns) {
                        // The group caption uses the upper band at full ColumnWidth, without the
                        // inset given to other captions.
                        Size wRegionSizeColumn = new Size(column.ColumnWidth, ColumnHeight - column.SubColumnsHeight);
                        DrawSingleColumnTitle(g, pen1, column, wRegionSizeColumn, wFormat);
                        for (int j = 0; j < column.SubColumns.Count; j++) {
                            GridColumn subColumn = column.SubColumns[j];
                            if (subColumn.Display) {
                                wFormat.Alignment = subColumn.Align;        //设置表格显示对齐方式
                                // Width minus Caculate_Dpi_PX(6), together with the
                                // Caculate_Dpi_PX(3) left offset applied in DrawSingleColumnTitle,
                                // leaves a margin on both sides of the text.
                                Size wRegionSizeSubColumn = new Size(subColumn.ColumnWidth - QuoteFontManager.Caculate_Dpi_PX(6), column.SubColumnsHeight);
                                DrawSingleColumnTitle(g, pen1, subColumn, wRegionSizeSubColumn, wFormat);
                            }
                        }
                    } else {    //没有子列
                        Size wRegionSize = new Size(column.ColumnWidth - QuoteFontManager.Caculate_Dpi_PX(6), ColumnHeight);
                        DrawSingleColumnTitle(g, pen1, column, wRegionSize, wFormat);
                    }
                }
            }
            wFormat.Dispose();
            pen1.Dispose();
        }

        private void DrawSingleColumnTitle(Graphics g, Pen pen, GridColumn column, Size wirteSize, System.Drawing.StringFormat strWirteFormat) {
            string Str = column.Caption;
            System.Drawing.Point wLocation;

            // When sorting by StockTag, the arrow is shown on the StockName header instead of any
            // StockTag header; StorType Null adds no arrow.
            if (SortColumnName == "StockTag" && column.Name == "StockName") {
                switch (StorType) {
                    case EStorType.Null:
                        break;
                    case EStorType.Asc:
                        Str = Str + " ↑";
                        break;
                    case EStorType.Descend:
                        Str = Str + " ↓";
                        break;
                    default:
                        break;
                }

            } else if (SortColumnName != "StockTag" && SortColumnName == column.Name) {
                // In every other case the header whose Name equals SortColumnName gets the arrow
                // for the current StorType.
                switch (StorType) {
                    case EStorType.Null:
                        break;
                    case EStorType.Asc:
                        Str = Str + " ↑";
                        break;
                    case EStorType.Descend:
                        Str = Str + " ↓";
                        break;
                    default:
                        break;
                }
            }
            // The text box starts at the column's left edge (right edge minus width) plus a small
            // offset; Y is the head top, which for sub-columns is the top of the sub-caption band.
            wLocation = new Point(column.HeadLocation.X - column.ColumnWidth + QuoteFontManager.Caculate_Dpi_PX(3), column.HeadLocation.Y);

            // A title with an arrow is drawn in two fonts and colours. Example: "Price" sorted
            // ascending becomes "Price ↑", split into "Price " with ColumnTitleFont and "↑" with
            // Font10 and the order-flag brush.
            if (Str.Contains("↑") || Str.Contains("↓")) {
                Font[] font = { ColumnTitleFont, QuoteFontManager.CurrentQuoteFont.Font10 };
                SolidBrush[] brush = { QuoteDrawService.BrushColorNormal, QuoteDrawService.BrushColorGridCloumnOrderFlag };
                int index = Str.Contains("↑") ? Str.IndexOf("↑") : Str.IndexOf("↓");
                DrawDoubleFontString(g, new string[] { Str.Substring(0, index), Str.Substring(index) }, brush, font, new Rectangle(wLocation, wirteSize), strWirteFormat);
            } else {
                SolveZa.Service.DrawTools.DrawSongFontText(g, Str, QuoteDrawService.BrushColorNormal.Color, new Rectangle(wLocation, wirteSize), strWirteFormat, ColumnTitleFont);
            }
        }
        /// <summary>
        /// 绘制背景网格的行数据区，做封装处理，代码可读性增强
        /// </summary>
        /// <param name="g"></param>
        /// <param name="pen"></param>
        private void DrawRowDataRegion(Graphics g, Pen pen) {

            // Rows are drawn in list order starting under the header; the loop does not stop at
            // PageSize, so every entry in Rows is drawn.
            if (_Rows != null) {
                System.Collections.Generic.IEnumerator<Dictionary<FieldIndex, object>> iter = _Rows.GetEnumerator();
                int j = -1;
                while (iter.MoveNext()) {
                    j++;
                    Dictionary<FieldIndex, object> row = iter.Current;
                    for (int i = 0; i < ColumnCount; i++) {
                        GridColumn column = _Columns[i];
                        if (column.Display) {
                            // A cell is drawn only when the row dictionary has the column's key; a
                            // missing key leaves the cell blank, while a key present with a null
                            // value shows "--".
                            if (row.ContainsKey(column.BindIndex) || column.ContainSubColumns) {//外层循环是列Column数，就存在可能部分存在或部分列不存在的情况,同时头部已经存在column.Display限制列的显示范围
                                if (column.ContainSubColumns) {
                                    for (int k = 0; k < column.SubColumns.Count; k++) {
                                        GridColumn subColumn = column.SubColumns[k];
                                        if ((subColumn.Display) && (row.ContainsKey(subColumn.BindIndex))) {
                                            DrawRowDataElement(g, subColumn, j, row[subColumn.BindIndex]);
                                        }
                                    }
                                }
                                else {
                                    DrawRowDataElement(g, column, j, row[column.BindIndex]);
                                }
                            }
                        }
                    }
                }
            }
            // Lines are drawn after the cell text, so separators and the selection line lie over
            // any text reaching them.
            DrawRowDataRegionLine(g, pen);

        }
        /// <summary>
        /// 单元格绘制数据
        /// </summary>
        /// <param name="g"></param>
        /// <param name="column"></param>
        /// <param name="rowIndex"></param>
        /// <param name="rowDataItem"></param>
        private void DrawRowDataElement(Graphics g, GridColumn column, int rowIndex, object rowDataItem) {
            //只绘制背景网格范围以内的数据，解决了数据项体超出报表右区域的问题
            if (column.HeadLocation.X - column.ColumnWidth >= Right) {
                return;
            }
            // Only a left edge at or past Right skips the cell, so a cell that starts inside and
            // crosses Right is still drawn.
            Point DataPoint = new Point();
            DataPoint.X = column.HeadLocation.X - column.ColumnWidth + QuoteFontManager.Caculate_Dpi_PX(3);
            // Example: grid top 5, ColumnHeight 36, RowHeight 22, row 2 gives a text top of
            // 5+36+44 = 85.
            DataPoint.Y = GridLocation.Y + ColumnHeight + rowIndex * RowHeight;
            System.Drawing.Rectangle rec = new System.Drawing.Rectangle(DataPoint, new Size(column.ColumnWidth - QuoteFontManager.Caculate_Dpi_PX(6), RowHeight));
            System.Drawing.StringFormat wFormat = new System.Drawing.StringFormat();
            wFormat.Alignment = column.Align;
            wFormat.LineAlignment = column.VAlign;
            wFormat.Trimming = System.Drawing.StringTrimming.None;
            wFormat.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;
            SolidBrush sBrushColor = QuoteDrawService.BrushColorSame;
            string strNewValue = string.Empty;
            // Null values show "--" with BrushColorSame; any other value goes to ConvertToString,
            // which returns both the text and the brush.
            if (rowDataItem == null) {
                strNewValue = "--";
            } else {
                strNewValue = SolveZa.Service.SimpleReportGridDrawTools.ConvertToString(column.BindIndex, rowDataItem, out sBrushColor);
            }
            // The text box is raised by Caculate_Dpi_PX(1) pixels relative to the cell rectangle.
            Rectangle wRect = new Rectangle(rec.X, rec.Y - QuoteFontManager.Caculate_Dpi_PX(1), rec.Width, rec.Height);
            // The Excel style draws all text with Font through Graphics.DrawString; the other
            // style picks a drawing routine by field and by the text's first character.
            if (_ReportFormStyle == ReportStyle.ExcelGrid) {
                g.DrawString(strNewValue, _font, sBrushColor, wRect, wFormat);
            } else if (_ReportFormStyle == ReportStyle.Bloomberg) {
                if (column.BindIndex == FieldIndex.StockName) {
                    Rectangle wRect1 = new Rectangle(rec.X, rec.Y - QuoteFontManager.Caculate_Dpi_PX(1), rec.Width, rec.Height);
                    SolveZa.Service.DrawTools.DrawSongFontText(g, strNewValue, sBrushColor.Color, wRect1, wFormat, QuoteFontManager.CurrentQuoteFont.Font12);
                } else if (column.BindIndex == FieldIndex.StockCode) {
                    Rectangle wRect2 = new Rectangle(Convert.ToInt32(rec.X), Convert.ToInt32(rec.Y), Convert.ToInt32(rec.Width), Convert.ToInt32(rec.Height));
                    SolveZa.Service.DrawTools.DrawNumber(g, strNewValue, sBrushColor.Color, wRect2, wFormat);
                } else if (strNewValue.StartsWith("-") || strNewValue.StartsWith("+") || System.Text.RegularExpressions.Regex.IsMatch(strNewValue, @"^[0-9]")) {
                    Font[] wFontArray = { BoldFont, Font };
                    SolidBrush[] wBrushArray = { sBrushColor, sBrushColor };
                    bool bAlreadyDraw = false;
                    for (int i = 0; i < strNewValue.Length; i++) {
                        string str = strNewValue.Substring(i, 1);
                        if (System.Text.RegularExpressions.Regex.IsMatch(str, @"^[一-龥]+$") || str.Contains("①") || str.Contains("②") || str.Contains("③") || str.Contains("④")) {
                            DrawDoubleFontString(g, new string[] { strNewValue.Substring(0, i), strNewValue.Substring(i) }, wBrushArray, wFontArray, rec, wFormat);
                            bAlreadyDraw = true;
                            break;
                        }
                    }
                    // No such character was found, so the whole string is drawn as a number in the
                    // full cell.
                    if (!bAlreadyDraw) {
                        SolveZa.Service.DrawTools.DrawNumber(g, strNewValue, sBrushColor.Color, new Rectangle(Convert.ToInt32(rec.X), Convert.ToInt32(rec.Y), Convert.ToInt32(rec.Width), Convert.ToInt32(rec.Height)), wFormat);
                    }

                } else {
                    // Any other text is drawn with Font12, the same as stock names.
                    Rectangle wRect1 = new Rectangle(rec.X, rec.Y - QuoteFontManager.Caculate_Dpi_PX(1), rec.Width, rec.Height);
                    SolveZa.Service.DrawTools.DrawSongFontText(g, strNewValue, sBrushColor.Color, wRect1, wFormat, QuoteFontManager.CurrentQuoteFont.Font12);
                }
            }
            wFormat.Dispose();

        }
        /// <summary>
        /// 画背景网格的下半部分空表，做封装处理，代码可读性增强
        /// </summary>
        /// <param name="g"></param>
        /// <param name="pen"></param>
        private void DrawRowDataRegionLine(Graphics g, Pen pen) {
            // The selection is pulled back into range when Rows has shrunk; an empty list gives
            // -1, which hides the highlight. No event is raised for this change.
            if ((_Rows != null) && (_RowSelectedIndex >= _Rows.Count)) {
                _RowSelectedIndex = _Rows.Count - 1;
            }
            // The highlight is the bottom edge of the selected row, at (index+1) rows below the
            // header.
            if (_RowSelectedIndex >= 0) {
                g.DrawLine(LorreNor.QuoteDrawService.PenCurrentDataRowLine,
                    new Point(GridLocation.X, GridLocation.Y + ColumnHeight + (_RowSelectedIndex + 1) * _RowHeight),
                    new Point(GridLocation.X + GridWidth, GridLocation.Y + ColumnHeight + (_RowSelectedIndex + 1) * _RowHeight));
            }
            if (_ReportFormStyle == ReportStyle.ExcelGrid) {
                // Separators are drawn for every page row, including rows with no data, so the
                // empty part of the grid still looks ruled.
                for (int i = 0; i < PageSize; i++) {
                    // Skipping the selected row's line keeps the grid pen from overdrawing the
                    // highlight drawn just before.
                    if (i != _RowSelectedIndex) {
                        g.DrawLine(pen,
                            new Point(GridLocation.X, GridLocation.Y + ColumnHeight + (i + 1) * _RowHeight),
                            new Point(GridLocation.X + GridWidth, GridLocation.Y + ColumnHeight + (i + 1) * _RowHeight));
                    }
                }

            }
        }

        /// <summary>
        /// Draws two strings side by side in different fonts and brushes, placing the second by the
        /// measured width of the first plus fixed pixel adjustments that depend on the alignment.
        /// If font[0] is BoldFont by reference, the first part is drawn as a number in brush[0];
        /// otherwise it is drawn as text with BrushColorNormal.
        /// </summary>
        private void DrawDoubleFontString(Graphics g, string[] strarray, SolidBrush[] brush, System.Drawing.Font[] font, Rectangle writeRec, StringFormat wFormat) {
            // Each array must have exactly two entries; anything else returns without drawing.
            if ((strarray.Length != 2) || (brush.Length != 2) || (font.Length != 2)) {
                return;
            }
            System.Drawing.Rectangle rec = writeRec;
            switch (wFormat.Alignment) {
                case StringAlignment.Near:
                        if (ReferenceEquals(font[0], BoldFont)) {
                            SolveZa.Service.DrawTools.DrawNumber(g, strarray[0], brush[0].Color, rec, wFormat);
                        } else {
                            SolveZa.Service.DrawTools.DrawSongFontText(g, strarray[0], QuoteDrawService.BrushColorNormal.Color, rec, wFormat, font[0]);
                        }
                        // Near alignment: the second part starts at the first part's measured
                        // width minus 7 or 6 pixels when it has a dot (by even or odd length), or
                        // minus 3 otherwise. Example: "12.5" measuring 30 pixels moves the second
                        // part 23 pixels right. These offsets are not DPI-scaled.
                        if (strarray[0].Contains(".")) {
                            if (strarray[0].Length % 2 == 0) {
                                rec.X = rec.X + (Convert.ToInt32(g.MeasureString(strarray[0], font[0]).Width) - 7);
                            } else {
                                rec.X = rec.X + (Convert.ToInt32(g.MeasureString(strarray[0], font[0]).Width) - 6);
                            }

                        } else {
                            rec.X = rec.X + (Convert.ToInt32(g.MeasureString(strarray[0], font[0]).Width) - 3);
                        }
                        rec.Y -= 1;
                        rec.Width -= Convert.ToInt32(g.MeasureString(strarray[0], font[0]).Width);
                        SolveZa.Service.DrawTools.DrawSongFontText(g, strarray[1], brush[1].Color, rec, wFormat, font[1]);
                    break;
                // Far alignment: the first part is right-aligned in a box shrunk by the second
                // part's width, then widened by 18 for arrows or by 5 otherwise; the second part
                // is right-aligned in the full box. Example: width 100 and a 20-pixel second part
                // end the first part at 85.
                case StringAlignment.Far:
                    rec.Width -= Convert.ToInt32(g.MeasureString(strarray[1], font[1]).Width);
                    if (strarray[1].Contains("↑") || strarray[1].Contains("↓")) {
                        rec.Width = rec.Width + 18;
                    } else if (strarray[0].Contains(".")) {
                        rec.Width = rec.Width + 5;
                    } else {
                        rec.Width = rec.Width + 5;
                    }
                        if (ReferenceEquals(font[0], BoldFont)) {
                            SolveZa.Service.DrawTools.DrawNumber(g, strarray[0], brush[0].Color, rec, wFormat);
                        } else {
                            SolveZa.Service.DrawTools.DrawSongFontText(g, strarray[0], QuoteDrawService.BrushColorNormal.Color, rec, wFormat, font[0]);
                        }
                        rec = writeRec;
                        rec.Y -= 1;
                        SolveZa.Service.DrawTools.DrawSongFontText(g, strarray[1], brush[1].Color, rec, wFormat, font[1]);
                    break;
                // Center alignment: the first part is centred in the narrowed box (widened by 26,
                // 12 or 8 pixels), and the second part is centred in the original box widened by
                // the first part's width.
                case StringAlignment.Center:
                    rec.Width -= Convert.ToInt32(g.MeasureString(strarray[1], font[1]).Width);
                    if (strarray[1].Contains("↑") || strarray[1].Contains("↓")) {
                        rec.Width = rec.Width + 26;
                    } else if (strarray[0].Contains(".")) {
                        rec.Width = rec.Width + 12;
                    } else {
                        rec.Width = rec.Width + 8;
                    }
                        if (ReferenceEquals(font[0], BoldFont)) {
                            SolveZa.Service.DrawTools.DrawNumber(g, strarray[0], brush[0].Color, rec, wFormat);
                        } else {
                            SolveZa.Service.DrawTools.DrawSongFontText(g, strarray[0], QuoteDrawService.BrushColorNormal.Color, rec, wFormat, font[0]);
                        }
                        rec = writeRec;
                        rec.Y -= 1;
                        rec.Width += Convert.ToInt32(g.MeasureString(strarray[0], font[0]).Width);
                        SolveZa.Service.DrawTools.DrawSongFontText(g, strarray[1], brush[1].Color, rec, wFormat, font[1]);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 调整列顺序时光标后跟的tips文字提示
        /// </summary>
        /// <param name="g"></param>
        /// <param name="tipStr"></param>
        /// <param name="tipLocation"></param>
        private void DrawGridTips(Graphics g, string tipStr, Point tipLocation) {
            // A null caption draws nothing. Otherwise the box is sized from the measured text plus
            // Caculate_Dpi_PX(20) wide and the font height plus Caculate_Dpi_PX(5) tall, outlined
            // in black, filled with a semi-transparent silver (alpha 100), and the text is centred
            // in yellow.
            if (tipStr != null) {
                StringFormat wFormat = new StringFormat();
                wFormat.Alignment = StringAlignment.Center;
                wFormat.LineAlignment = StringAlignment.Center;
                wFormat.Trimming = StringTrimming.None;
                wFormat.FormatFlags = StringFormatFlags.NoWrap;

                //计算长方形的宽高
                SizeF sizeF = g.MeasureString(tipStr, Font, int.MaxValue, wFormat);
                // The box's top-left corner is the tip point itself, so the tip trails down and to
                // the right of it.
                Rectangle rtl = new Rectangle(tipLocation.X, tipLocation.Y,
                    Convert.ToInt32(sizeF.Width) + QuoteFontManager.Caculate_Dpi_PX(20), Font.Height + QuoteFontManager.Caculate_Dpi_PX(5));

                Pen pn = new Pen(Brushes.Black, 1.0f);
                g.DrawRectangle(pn, rtl.Left, rtl.Top, rtl.Width, rtl.Height);
                g.FillRectangle(new SolidBrush(Color.FromArgb(100, Color.Silver)), rtl.X + QuoteFontManager.Caculate_Dpi_PX(1), rtl.Y + QuoteFontManager.Caculate_Dpi_PX(1), rtl.Width - QuoteFontManager.Caculate_Dpi_PX(2), rtl.Height - QuoteFontManager.Caculate_Dpi_PX(1));
                //绘制内容,注意不应绘制在PictureBox控件中，如果这样操作重绘图片时内容会被清除掉
                g.DrawString(tipStr, Font, Brushes.Yellow, rtl, wFormat);

                pn.Dispose();
                wFormat.Dispose();
            }
        }

        #endregion

        /// <summary>
        /// Invokes all subscribed handlers with the key value and the whole row dictionary; with no
        /// subscribers nothing happens.
        /// </summary>
        void OnRowSelectChanged(Object keyValue, Dictionary<FieldIndex, object> rowData) {
            if (fn != null) {
                fn(keyValue, rowData);
            }
        }

        #region IDisposable 成员
        /// <summary>
        /// Only the two lists are emptied; the Rows list is the caller's own instance, so the
        /// caller sees it cleared. Fonts, Columns and the subscribed handlers are not touched.
        /// </summary>
        public void Dispose() {
            if (_AllColumns != null) {
                _AllColumns.Clear();
            }
            if (_Rows != null) {
                _Rows.Clear();
            }
        }
        #endregion
    }
}

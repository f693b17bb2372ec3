/*
 * Hosts a paged, owner-drawn report grid together with a vertical and a horizontal scroll chart,
 * and turns mouse, wheel and key input into column resizing, column reordering, sort toggling, row
 * selection and page scrolling. The full record list lives in DataSource, while _SerialNumber is
 * the index of the first record on screen. BuildDataSource copies the window of at most PageSize
 * records starting there into the grid's Rows before redraws and window changes. Mouse handling
 * works as a small state machine: OnMouseDown arms one of the column-change flags, OnMouseMove
 * acts on it while the pointer drags, and OnMouseUp applies a sort and clears every flag. Callers
 * assign DataSource and then call DrawGrid, which moves the window to the top and pushes page size
 * and total count to the vertical scroll chart.
 */
using LorreNor;
using SolveZa.Base;
using SolveZa.CommonControls;
using SolveZa.Service;
using SolveZa.SimpleReportForm;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SolveZa.ReportForm
{
    /// <summary>
    /// 自定义容器类
    /// </summary>
    class MacroIndexMonitorReportContainer : QuoteControlBase
    {
        /// <summary>
        /// 市场类型
        /// </summary>
        private string _SectorType;
        /// <summary>
        /// 报表类型
        /// </summary>
        private string _ReportType;
        /// <summary>
        /// 当前滚动条位置处于当前页中的第几行
        /// </summary>
        private int _SerialNumber;
        /// <summary>
        /// 总数据条数(例如板块报表4421，公式报表数量未知)
        /// </summary>
        private int _TotalCount;
        /// <summary>
        /// 是否正在改变列宽度
        /// </summary>
        private bool _ColumnWidthChanging;
        /// <summary>
        /// 是否正在改变列顺序
        /// </summary>
        private bool _ColumnSequenceChanging;
        /// <summary>
        /// 是否正在改变排序方式
        /// </summary>
        private bool _ColumnOrderChanging;
        /// <summary>
        /// 对指定列设置
        /// </summary>
        private GridColumn _ColumnSelected;
        /// <summary>
        /// 报表配置数据
        /// </summary>
        private ReportGridConfigAdapter _GridCfg;
        /// <summary>
        /// grid
        /// </summary>
        private MacroIndexMonitorReportGrid _Grid;
        /// <summary>
        /// vscroll
        /// </summary>
        private VScrollContainer vScroll;
        /// <summary>
        /// hscroll
        /// </summary>
        private HScrollContainer1 hScroll;
        /// <summary>
        /// 报表所有数据源
        /// </summary>
        private List<Dictionary<FieldIndex, object>> _DataSource;
        /// <summary>
        /// 横向滚动条是否显示
        /// </summary>
        private bool _ShowHScroll;
        /// <summary>
        /// 纵向滚动条是否显示
        /// </summary>
        private bool _ShowVScroll;
        /// <summary>
        /// 自定义区域
        /// </summary>
        private Rectangle _CustomerRec;

        /// <summary>
        /// 右键菜单区域
        /// </summary>
        private ContextMenuStrip _menuStrip;

        /// <summary>
        /// 行选中事件
        /// </summary>
        public event RowSelectChangedHandler RowSelectChanged;

        /// <summary>
        /// 行双击事件
        /// </summary>
        public event RowSelectChangedHandler RowDoubleClecked;

        /// <summary>
        /// 自定义事件
        /// </summary>
        public event EventHandler CustomerSettingClecked;

        /// <summary>
        /// 一键指标删除事件
        /// </summary>
        public event MacroIndexDeleteHandler MacroIndexDeleteButtonClecked;

        /// <summary>
        /// 当前key列
        /// </summary>
        public FieldIndex KeyIndex
        {
            get
            {
                // The constructor creates the grid, so after construction the grid's own key
                // column is returned; F_标识_ is the value while no grid exists.
                if (_Grid != null)
                    return _Grid.KeyIndex;
                return FieldIndex.F_标识_;
            }

            // Writes through to the grid. RowDataDoubleClecked reads this key column to choose the
            // value it passes with the double-click event.
            set
            {
                if (_Grid != null)
                    _Grid.KeyIndex = value;
            }
        }

        /// <summary>
        /// 是否显示横向滚动条
        /// </summary>
        public bool ShowHScroll
        {
            // _ShowHScroll is read only by OnSizeChanged, so a change takes effect at the next
            // resize.
            get { return _ShowHScroll; }
            set { _ShowHScroll = value; }
        }

        /// <summary>
        /// 是否显示纵向滚动条
        /// </summary>
        public bool ShowVScroll
        {
            // Like ShowHScroll, this flag is read only by OnSizeChanged, which decides from it
            // whether a 12-pixel strip is reserved on the right.
            get { return _ShowVScroll; }
            set { _ShowVScroll = value; }
        }

        /// <summary>
        /// 表格数据源
        /// </summary>
        public List<Dictionary<FieldIndex, object>> DataSource
        {
            get { return _DataSource; }
            set
            {
                // A null assignment becomes an empty list, so _TotalCount is 0 and BuildDataSource
                // yields no rows.
                _DataSource = value ?? new List<Dictionary<FieldIndex, object>>(0);
                _TotalCount = _DataSource.Count;
                // The new list is shown from its first record, but the grid's Rows and the
                // vertical scroll chart keep their old state until DrawGrid or another redraw
                // rebuilds them.
                _SerialNumber = 0;//滚动条置0
            }
        }
        /// <summary>
        /// Last pointer position accepted by MouseIsMoving. Each single left press stores it, so
        /// drag thresholds are measured from the press point first.
        /// </summary>
        private Point? _MouseTempLocation = null;

        /// <summary>
        /// Row index, within the current page, of the delete button the pointer last hovered over;
        /// -1 means none. When the pointer leaves, MouseInDeleteButton clears only
        /// _MouseInDeleteButtonFlag, so OnMouseDown checks that flag before trusting this index.
        /// </summary>
        private int _TipsRowIndex = -1;
        /// <summary>
        /// Shared no-wrap, left-aligned, vertically centred format for the custom button caption;
        /// it is disposed in Dispose.
        /// </summary>
        private StringFormat strFormat;

        /// <summary>
        /// The grid must exist before InitScroll runs, because InitScroll hands the grid's columns
        /// to the horizontal scroll chart.
        /// </summary>
        public MacroIndexMonitorReportContainer(string sectorType, string reportType)
        {
            strFormat = new StringFormat();
            strFormat.Trimming = StringTrimming.None;
            strFormat.FormatFlags = StringFormatFlags.NoWrap;
            strFormat.Alignment = StringAlignment.Near;
            strFormat.LineAlignment = StringAlignment.Center;
            this.IsSaveImg = false;
            _SectorType = sectorType;
            _ReportType = reportType;
            InitGrid(_SectorType, _ReportType);
            InitScroll();
        }
        /// <summary>
        /// 初始化Grid
        /// </summary>
        private void InitGrid(string sectorType, string reportType)
        {
            // The grid and its selection handler are set up only when no grid exists, so calling
            // this again reloads column, sort and caption settings without attaching the handler a
            // second time.
            if (_Grid == null)
            {
                _Grid = new MacroIndexMonitorReportGrid();
                _Grid.Border = 1;
                _Grid.ColumnTitleFont = QuoteFontManager.CurrentQuoteFont.Font12;
                _Grid.Font = QuoteFontManager.CurrentQuoteFont.Font10;
                _Grid.BoldFont = QuoteFontManager.CurrentQuoteFont.Font10B;
                _Grid.GridLocation = new Point(0, 0);
                // The grid's selection event is re-raised to outside listeners as RowSelectChanged
                // through Grid_RowSelectChanged.
                _Grid.RowSelectChanged += Grid_RowSelectChanged;
                _Grid.ReportCaption = "Grid表格";
            }
            // The returned configuration object is kept, and sort clicks in OnMouseUp later write
            // SortCol and StorType back into it.
            _GridCfg = ReportConfigMananger.GetInstance().GetReportConfig(sectorType, reportType);
            if (_GridCfg != null)
            {
                _Grid.Columns = _GridCfg.ColSelected;
                _Grid.SortColumnName = _GridCfg.SortCol;
                _Grid.StorType = _GridCfg.StorType;
                _Grid.ColumnSequenceCanChange = _GridCfg.ColumnSequenceCanChange;
                _Grid.ReportCaption = _GridCfg.ReportCaption;
            }
            else
            {
                // With no configuration the grid gets an empty column list, so the column loops
                // below and the scroll setup still have a list to iterate.
                _Grid.Columns = new List<GridColumn>();
            }
        }
        /// <summary>
        /// 初始化滚动条
        /// </summary>
        private void InitScroll()
        {
            hScroll = new HScrollContainer1();
            hScroll.PositionChanged += hScroll_PositionChanged;
            // Both scroll charts go into the base Charts collection, which DrawBackground iterates
            // to paint them after the grid.
            Charts.Add(hScroll);
            vScroll = new VScrollContainer();
            vScroll.Step = 3;
            vScroll.PositionChanged += vScroll_PositionChanged;
            Charts.Add(vScroll);
            // Hands the current column list to the horizontal scroll chart.
            hScroll.SetColumnMessage(_Grid.Columns);
        }
        /// <summary>
        /// 创建右键菜单
        /// </summary>
        private void CreateContextMenuStrip()
        {
            // The menu is built on the first header right-click in OnMouseDown and reused after
            // that.
            _menuStrip = new ContextMenuStrip();
            _menuStrip.Items.Add("设置指标", null, _ContextMenu_OpenSetGridColumnForm);
            _menuStrip.Items.Add("恢复默认指标", null, _ContextMenu_RestGridColumn);
        }
        /// <summary>
        /// A jumpIndex of -1 means a one-column step, whose direction comes from left_OR_right
        /// (true moves by +1 and false by -1). Any other value is passed to the grid as the display
        /// column to jump to.
        /// </summary>
        private void hScroll_PositionChanged(bool left_OR_right, int jumpIndex)
        {
            if (jumpIndex == -1)
            {
                if (left_OR_right)
                {
                    _Grid.LeftRightKeyDown(1);
                }
                else
                {
                    _Grid.LeftRightKeyDown(-1);
                }
            }
            else
            {
                _Grid.GetToCertainDispalyColumn(jumpIndex);
            }
            InvalidateRegion(this);
        }
        /// <summary>
        /// pos is the new first-record index. Redrawing happens only when it differs, and it takes
        /// the asynchronous path of DoDraw, which rebuilds Rows and invalidates through
        /// ParentControl.Invoke.
        /// </summary>
        private void vScroll_PositionChanged(int pos)
        {
            if (_SerialNumber != pos)
            {
                _SerialNumber = pos;
                DoDraw(true);
            }
        }
        private void _ContextMenu_OpenSetGridColumnForm(object sender, EventArgs e)
        {
            OpenSetGridColumnForm();
        }
        /// <summary>
        /// Reloads the configuration, then takes the reset configuration. isReset true makes
        /// SetGridColumn take the sort column and direction from that configuration as well.
        /// </summary>
        private void _ContextMenu_RestGridColumn(object sender, EventArgs e)
        {
            ReportConfigMananger.GetInstance().ReloadConfig();
            _GridCfg = ReportConfigMananger.GetInstance().ResetReportConfig(_SectorType, _ReportType);
            SetGridColumn(_GridCfg.ColSelected, true);
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            // Skips layout for a zero or negative client area, so the grid is never given negative
            // sizes.
            if (ClientRectangle.Width <= 0 || ClientRectangle.Height <= 0)
                return;
            _Grid.GridLocation = ClientRectangle.Location;
            // Each of the four branches reserves a 12-pixel strip on the right for the vertical
            // bar and/or at the bottom for the horizontal bar. For example, a 400×300 control with
            // both bars gives grid width 400-5-12=383 and grid height 300-2-12=286.
            if (_ShowVScroll && _ShowHScroll)
            {
                _Grid.Width_2 = Width - 5 - 12;
                _Grid.Right = ClientRectangle.Right - 12;
                _Grid.GridHeight = Height - 2 - 12;
                // The vertical bar starts below the column header so it lines up with the data
                // rows, and it stops 12 pixels short of the bottom, leaving the corner to the
                // horizontal bar.
                vScroll.ClientRectangle = new Rectangle(ClientRectangle.Right - 12, ClientRectangle.Y + _Grid.ColumnHeight, 12, ClientRectangle.Height - _Grid.ColumnHeight - 12);
                hScroll.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Bottom - 12, ClientRectangle.Width, 12);
            }
            else if (_ShowVScroll && !_ShowHScroll)
            {
                _Grid.Width_2 = Width - 5 - 12;
                _Grid.Right = ClientRectangle.Right - 12;
                _Grid.GridHeight = Height;
                // Without a horizontal bar, the vertical bar starts 2 pixels below the header and
                // runs to the bottom of the client area.
                vScroll.ClientRectangle = new Rectangle(ClientRectangle.Right - 12, ClientRectangle.Y + _Grid.ColumnHeight + 2, 12, ClientRectangle.Height - _Grid.ColumnHeight - 2);
            }
            else if (!_ShowVScroll && _ShowHScroll)
            {
                _Grid.Width_2 = Width;
                _Grid.Right = ClientRectangle.Right;
                _Grid.GridHeight = Height - 2 - 12;
                hScroll.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Bottom - 12, ClientRectangle.Width, 12);
            }
            else
            {
                _Grid.Width_2 = Width;
                _Grid.Right = ClientRectangle.Right;
                _Grid.GridHeight = Height - 2;
            }
            // When the grid's PageSizeChanged flag is set, the visible window and the vertical
            // bar's range are recomputed, but only if the data spans more than one page.
            if (_Grid.PageSizeChanged)
            {//如果处于开启关闭分页的过程中，数据需要重新加载一次
                if (_TotalCount > _Grid.PageSize)
                {//滚动条数据需要重新加载
                    _Grid.Rows = BuildDataSource();
                    vScroll.SetScrollData(_Grid.PageSize, _TotalCount);
                }
            }
        }
        /// <summary>
        /// Paint order is background, grid, then the scroll charts on top of the grid, and last the
        /// custom button over the header.
        /// </summary>
        public override void DrawBackground(Graphics graphics)
        {
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, ClientRectangle);
            _Grid.DrawGrid(graphics);
            foreach (QuoteChartBase item in Charts)
            {
                item.DrawBackground(graphics);
            }
            //绘制自定义控件
            if (_Grid != null && _Grid.AllColumns != null && _Grid.AllColumns.Count > 0)
            {
                // The custom button is anchored to the first entry of AllColumns. It is a
                // 38-pixel-wide box ending 2 pixels left of that column's head X and inset 3
                // pixels from the header top; e.g., head (100,0) and ColumnHeight 30 give
                // (60,3,38,26). _CustomerRec stays empty, and so cannot be clicked, until a paint
                // finds a non-negative head location.
                GridColumn column = _Grid.AllColumns[0];
                if (column.HeadLocation.X >= 0 && column.HeadLocation.Y >= 0)
                {
                    _CustomerRec = new Rectangle(column.HeadLocation.X - 40 ,
                        column.HeadLocation.Y + 3,  38 , column.ColumnHeight - 4);
                    using (LinearGradientBrush brush = new LinearGradientBrush(
                    _CustomerRec,
                    ColorThemeManager.CurrentColorTheme.CommonButtonBeginColor,
                    ColorThemeManager.CurrentColorTheme.CommonButtonEndColor, 90f))
                    {
                        graphics.FillRectangle(brush, new Rectangle(_CustomerRec.Left,
                             _CustomerRec.Top, _CustomerRec.Width,
                              _CustomerRec.Height));
                    }
                    DrawTools.DrawSongFontText(graphics, "自定义", QuoteDrawService.BrushColorAmount.Color,
                        _CustomerRec, strFormat
                       , _Grid.ColumnTitleFont);
                }
            }
        }

        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            // A header drag reorders columns. MouseIsMoving limits the updates to moves of more
            // than 5 pixels from the last accepted point.
            if (_ColumnSequenceChanging)//拖动列：改变列序
            {
                if (MouseIsMoving(e))
                {
                    // Once the drag really moves, the press no longer counts as a sort click, so
                    // OnMouseUp will not change the sort.
                    _ColumnOrderChanging = false;//拖动列意味的排序失效
                    _Grid.ColumnSequenceChange(true, _ColumnSelected, e.Location);
                    OnGridColumnPropertyChanged();
                    InvalidateRegion(this);
                }
            }
            else if (_ColumnWidthChanging)//拖动列：改变列宽度
            {
                ParentControl.Cursor = Cursors.SizeWE;
                if (MouseIsMoving(e))
                {
                    int width;
                    // HeadLocation.X acts as the column's right edge, because MouseInColumnRegion
                    // places the column body to its left. The width grows by however far the
                    // pointer is past that edge; e.g., head X 200, width 80 and pointer at 215
                    // give 95. The clamp below keeps at least 10 pixels.
                    width = e.Location.X - _ColumnSelected.HeadLocation.X + _ColumnSelected.ColumnWidth;
                    if (width < 10)
                    {//设置最小宽度
                        width = 10;
                    }
                    // Property-change handling and a repaint happen only when the clamped width
                    // really differs.
                    if (_ColumnSelected.ColumnWidth != width)
                    {
                        _ColumnSelected.ColumnWidth = width;
                        OnGridColumnPropertyChanged();
                        InvalidateRegion(this);
                    }
                }
            }
            else
            {
                // Hover over the vertical bar is left to the bar. Elsewhere the cursor shows what
                // a press would do: resize arrows at a column edge, or a hand over the custom or
                // delete button.
                if (vScroll.ClientRectangle.Contains(e.Location))
                    return;
                // Passing _ColumnSelected by ref updates it on plain hover too; OnMouseDown
                // overwrites it on the next press.
                if (MouseInColumnWidthChangeRegion(e, ref _ColumnSelected))
                {
                   
                    ParentControl.Cursor = Cursors.SizeWE;
                    return;
                }
                else if (_CustomerRec.Contains(e.Location))
                {
                    ParentControl.Cursor = Cursors.Hand;
                    return;
                }
                else if (MouseInDeleteButton(e))
                {
                    ParentControl.Cursor = Cursors.Hand;
                    return;
                }
                else
                {
                    ParentControl.Cursor = Cursors.Default;
                    // Only the plain area falls through to the base move handling.
                    base.OnMouseMove(sender, e);
                }
            }
        }

        private bool _MouseInDeleteButtonFlag;

        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(sender, e);
            // Input is handled only when this container is the base's CurrentControlBase.
            if (_Grid == null || CurrentControlBase != this)
                return;

            if (e.Button == MouseButtons.Left && e.Clicks == 1)
            {
                // Stores the press point as the reference for the 5-pixel drag threshold in
                // MouseIsMoving.
                _MouseTempLocation = e.Location;
                if (_CustomerRec.Contains(e.Location))
                {
                    if (CustomerSettingClecked != null)
                    {
                        CustomerSettingClecked(this, null);
                    }
                    return;
                }
                // Hit tests run in order: the header body before the resize strip, the delete
                // button next, and the data rows last. The else-if chain lets a press arm at most
                // one of reorder-and-sort or resize.
                if (MouseInColumnRegion(e, ref _ColumnSelected))
                {
                    // Reordering is armed only if the configuration allows it. The sort flag is
                    // armed either way, and OnMouseMove clears it again if a drag follows.
                    _ColumnSequenceChanging = _Grid.ColumnSequenceCanChange;
                    _ColumnOrderChanging = true;
                }
                else if (MouseInColumnWidthChangeRegion(e, ref _ColumnSelected))
                {
                    _ColumnWidthChanging = true;
                }
                else if (_MouseInDeleteButtonFlag)
                {
                    if (_TipsRowIndex != -1)
                    {
                        // _TipsRowIndex indexes the current page's Rows. That row's F_资讯_ value,
                        // read as a string, is the key passed to MacroIndexDeleteButtonClecked.
                        string key = _Grid.Rows[_TipsRowIndex][LorreNor.FieldIndex.F_资讯_] as string;
                        if (MacroIndexDeleteButtonClecked != null)
                        {
                            MacroIndexDeleteButtonClecked(key);
                        }
                        MessageBox.Show(key);
                    }
                    return;
                }
                else if (MouseInRowDataRegion(e) && _Grid.Rows != null)
                {
                    // The row index is the pointer's offset below the header divided by the row
                    // height, e.g., GridLocation.Y 0, header 30, row height 20 and e.Y 75 give
                    // (75-0-30)/20 = 2. It indexes the current page, not DataSource, and a redraw
                    // happens only when the selection changes.
                    if (_Grid.Rows.Count > (e.Y - _Grid.GridLocation.Y - _Grid.ColumnHeight) / _Grid.RowHeight)
                    {
                        int rowIndex = (e.Y - _Grid.GridLocation.Y - _Grid.ColumnHeight) / _Grid.RowHeight;
                        if (_Grid.RowSelectedIndex != rowIndex)
                        {
                            _Grid.RowSelectedIndex = rowIndex;
                            DoDraw(false);
                        }
                    }
                }
            }
            else if (e.Button == MouseButtons.Left && e.Clicks == 2)
            {
                // Uses the selection made by the preceding single press of the pair rather than
                // recomputing a row from the pointer.
                if (MouseInRowDataRegion(e))
                {
                    RowDataDoubleClecked();
                }
            }
            else if (e.Button == MouseButtons.Right && e.Clicks == 1)
            {
                // A right-click on data rows does nothing. Otherwise the menu appears only for
                // localized column configurations and only inside the header strip.
                if (MouseInRowDataRegion(e))
                {
                    return;
                }
                if (_GridCfg != null && _GridCfg.Localized)
                {//右键菜单只针对本地化列配置
                    // The header strip spans the client width from this.Location down ColumnHeight
                    // pixels.
                    Rectangle rect = new Rectangle();//只有表头可用，报表内容无右键菜单
                    rect.Location = this.Location;
                    rect.Width = this.ClientRectangle.Width;
                    rect.Height = _Grid.ColumnHeight;
                    if (rect.Contains(e.Location))
                    {
                        if (_menuStrip == null)
                            CreateContextMenuStrip();
                        _menuStrip.Show(ParentControl, e.Location);
                    }
                }
            }
        }
        public override void OnMouseUp(object sender, MouseEventArgs e)
        {
            base.OnMouseUp(sender, e);
            if (_Grid == null)
                return;
            // A press on a column that is sortable and has no sub-columns, without a drag, becomes
            // a sort. Clicking the same column flips between Desc and Asc, while a new column
            // starts at Desc. The grid and _GridCfg are both updated.
            if (_ColumnOrderChanging)//点击列：改变排序
            {
                if (_ColumnSelected.CanOrder && !_ColumnSelected.ContainSubColumns)
                {
                    if (_Grid.SortColumnName == _ColumnSelected.Name)
                    {//切换排序方向
                        _Grid.StorType = (_Grid.StorType == EStorType.Desc ? EStorType.Asc : EStorType.Desc);
                        _GridCfg.StorType = _Grid.StorType;
                    }
                    else
                    {
                        _Grid.SortColumnName = _ColumnSelected.Name;
                        _Grid.StorType = EStorType.Desc;
                        _GridCfg.SortCol = _Grid.SortColumnName;
                        _GridCfg.StorType = _Grid.StorType;
                    }
                    // DoDraw rebuilds the current window from DataSource before repainting.
                    DoOrder();
                    DoDraw(false);
                }
            }
            else if (_ColumnSequenceChanging)//结束：改变列序
            {
                // The final call with false marks the end of the drag at the release point.
                _Grid.ColumnSequenceChange(false, _ColumnSelected, e.Location);
                InvalidateRegion(this);
            }
            // Every release clears all three flags, ending whatever drag or click was armed.
            _ColumnOrderChanging = false;
            _ColumnSequenceChanging = false;
            _ColumnWidthChanging = false;
        }

        public override bool OnMouseWheel(object sender, MouseEventArgs e)
        {
            // The wheel is handed to the vertical scroll chart, whose PositionChanged comes back
            // through vScroll_PositionChanged.
            return vScroll.OnMouseWheel(sender, e);
        }

        public override bool OnKeyDown(object sender, KeyEventArgs e)
        {
            base.OnKeyDown(sender, e);
            if (_Grid == null)
                return false;
            switch (e.KeyData)
            {
                case Keys.Left://左箭头键-->跳到左侧滚动条
                    // LeftRightKeyDown reports whether the grid could shift one column. If it
                    // could not, the horizontal thumb is snapped to its start, and a redraw
                    // follows only when that snap reports a change.
                    if (_Grid.LeftRightKeyDown(-1))
                    {
                        hScroll.Move();
                        InvalidateRegion(this);
                    }
                    else if (hScroll.SetThumbRectToStart())
                    {
                        InvalidateRegion(this);
                    }
                    return true;
                case Keys.Right://右箭头键-->跳到右侧滚动条
                    if (_Grid.LeftRightKeyDown(1))
                    {
                        hScroll.Move();
                        InvalidateRegion(this);
                    }
                    else if (hScroll.SetThumbRectToEnd())
                    {
                        InvalidateRegion(this);
                    }
                    return true;
                // Up and Down move by one row, PageUp and PageDown by one page. Handled keys
                // return true, and all others return false.
                case Keys.Up://上箭头键-->行数据处理
                    RowDataScroll(-1);
                    return true;
                case Keys.Down://下箭头键-->行数据处理
                    RowDataScroll(1);
                    return true;
                case Keys.PageUp://PageUp方向键-->行数据处理
                    RowDataScroll(-_Grid.PageSize);
                    return true;
                case Keys.PageDown://PageDown方向键-->行数据处理
                    RowDataScroll(_Grid.PageSize);
                    return true;
                default:
                    return false;
            }
        }
        public void OpenSetGridColumnForm()
        {
            ReportViewIndexSet setForm = new ReportViewIndexSet(_SectorType, _ReportType);
            DialogResult result = setForm.ShowDialog();
            if (result == DialogResult.OK)
            {
                // Only an OK result rebuilds the grid. The columns are read again from the held
                // _GridCfg, and the current sort is kept if its column is still among them.
                SetGridColumn(_GridCfg.ColSelected, false);
            }
        }
        public void SetGridCloumnHeadFont(Font font)
        {
            if (_Grid != null)
                _Grid.ColumnTitleFont = font;
        }
        /// <summary>
        /// Row height feeds every pointer-to-row calculation in this container, so hit testing
        /// follows the new value at once.
        /// </summary>
        public void SetGridRowHeight(int height)
        {
            if (_Grid != null)
            {
                _Grid.RowHeight = height;
            }
        }
        public void SetGridStyle(ReportStyle style)
        {
            if (_Grid != null)
            {
                _Grid.ReportFormStyle = style;
            }
        }
        public void DrawGrid()
        {
            // Returns to the first page: calls DoOrder, sets the vertical range from PageSize and
            // _TotalCount, moves its thumb to 0, and resets the horizontal thumb from the columns.
            // DoDraw(false) then rebuilds Rows and repaints synchronously.
            DoOrder();
            _SerialNumber = 0;//滚动条置0
            vScroll.SetScrollData(_Grid.PageSize, _TotalCount);
            vScroll.SetPostion(_SerialNumber);
            hScroll.SetThumbRectBack(_Grid.Columns);
            DoDraw(false);
        }
        /// <summary>
        /// 鼠标指针是否处于可改变列宽的区域
        /// </summary>
        /// <param name="e"></param>
        /// <param name="columnSelected"></param>
        /// <returns></returns>
        private bool MouseInColumnWidthChangeRegion(MouseEventArgs e, ref GridColumn columnSelected)
        {
            // The resize strip is Border+5 pixels wide and starts at a column's HeadLocation, just
            // right of the body tested by MouseInColumnRegion; e.g., Border 1 gives a 6-pixel
            // strip. Columns are scanned in list order and the first hit wins.
            if (_Grid.Columns != null)
            {
                for (int i = 0; i < _Grid.Columns.Count; i++)
                {
                    GridColumn column = _Grid.Columns[i];
                    if (column.Display && column.CanWidthChange)
                    {
                        if (column.ContainSubColumns)
                        {//有子项
                            for (int k = 0; k < column.SubColumns.Count; k++)
                            {
                                GridColumn subColumn = column.SubColumns[k];
                                if (subColumn.Display)
                                {
                                    Size size = new Size();
                                    size.Width = _Grid.Border + 5;
                                    Rectangle mouseManipulationRect = new Rectangle();
                                    // For grouped columns, the last sub-column's strip spans the
                                    // full header height at the parent's head location. Inner
                                    // sub-columns get a strip only as tall as the sub-header row,
                                    // at their own location. The sub-column is returned in both
                                    // cases.
                                    if (k == column.SubColumns.Count - 1)
                                    {//图片调整列宽
                                        size.Height = _Grid.ColumnHeight;
                                        mouseManipulationRect.Location = column.HeadLocation;
                                    }
                                    else
                                    {//子选项调整列宽
                                        size.Height = column.SubColumnsHeight;
                                        mouseManipulationRect.Location = subColumn.HeadLocation;
                                    }
                                    mouseManipulationRect.Size = size;
                                    if (mouseManipulationRect.Contains(e.X, e.Y))
                                    {
                                        columnSelected = subColumn;
                                        return true;
                                    }
                                }
                            }
                        }
                        else
                        {//无子项
                            Size size = new Size();
                            size.Width = _Grid.Border + 5;
                            size.Height = _Grid.ColumnHeight;
                            Rectangle mouseManipulationRect = new Rectangle(_Grid.Columns[i].HeadLocation, size);
                            if (mouseManipulationRect.Contains(e.X, e.Y))
                            {
                                columnSelected = _Grid.Columns[i];
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 鼠标指针是否处于可改变列序的区域
        /// </summary>
        /// <param name="e"></param>
        /// <param name="columnSelected"></param>
        /// <returns></returns>
        private bool MouseInColumnRegion(MouseEventArgs e, ref GridColumn columnSelected)
        {
            // The body region runs ColumnWidth - 5 pixels from HeadLocation.X - (ColumnWidth - 5)
            // and ends at HeadLocation.X, where the resize strip begins; e.g., head X 200 and
            // width 80 cover x 125 to 199.
            if (_Grid.Columns != null)
            {
                for (int i = 0; i < _Grid.Columns.Count; i++)
                {
                    GridColumn column = _Grid.Columns[i];
                    if (column.Display)
                    {
                        // For grouped columns the parent region leaves out the sub-header row
                        // (height ColumnHeight - SubColumnsHeight), and the loop below tests that
                        // row per sub-column.
                        if (MouseIsInRegion(column.HeadLocation.X - (column.ColumnWidth - 5), column.HeadLocation.Y, column.ColumnWidth - 5, column.ContainSubColumns ? _Grid.ColumnHeight - column.SubColumnsHeight : _Grid.ColumnHeight, e.Location))
                        {//马上判断列的主区域
                            columnSelected = column;
                            return true;
                        }
                        if (column.ContainSubColumns)
                        {//有子项
                            for (int k = 0; k < column.SubColumns.Count; k++)
                            {
                                GridColumn subColumn = column.SubColumns[k];
                                if (subColumn.Display)
                                {
                                    if (MouseIsInRegion(subColumn.HeadLocation.X - (subColumn.ColumnWidth - 5), subColumn.HeadLocation.Y, subColumn.ColumnWidth - 5, column.SubColumnsHeight, e.Location))
                                    {//判断列的子区域
                                        columnSelected = subColumn;
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 鼠标指针是否处于可选行数据的区域
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool MouseInRowDataRegion(MouseEventArgs e)
        {
            // True when the pointer is strictly below the header and its computed row index is
            // less than the page's row count. The division truncates, so the first pixel rows
            // below the header count as row 0.
            if (_Grid.Rows != null)
            {
                if (e.Y > _Grid.GridLocation.Y + _Grid.ColumnHeight)
                {
                    if ((e.Y - _Grid.GridLocation.Y - _Grid.ColumnHeight) / _Grid.RowHeight < _Grid.Rows.Count)
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 判断鼠标是否正在移动
        /// </summary>
        /// <returns></returns>
        private bool MouseIsMoving(MouseEventArgs e)
        {
            // Returns true for the first move when no point is stored, or once either axis has
            // moved more than 5 pixels. It then stores the new point, so the threshold is measured
            // from the last accepted move; e.g., stored (100,50) with pointer (104,53) gives
            // false, while (106,50) gives true.
            bool flag = false;
            if (!_MouseTempLocation.HasValue)
            {
                flag = true;
            }
            else
            {
                if (Math.Abs(e.Location.X - _MouseTempLocation.Value.X) > 5)
                    flag = true;
                else if (Math.Abs(e.Location.Y - _MouseTempLocation.Value.Y) > 5)
                    flag = true;
            }
            if (flag)
                _MouseTempLocation = e.Location;
            return flag;
        }
        /// <summary>
        /// 鼠标是否处于某区域中
        /// </summary>
        /// <param name="xAxis"></param>
        /// <param name="yAxis"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="mouseLocation"></param>
        /// <returns></returns>
        private bool MouseIsInRegion(int xAxis, int yAxis, int width, int height, Point mouseLocation)
        {
            // Rectangle.Contains includes the left and top edges and excludes the right and bottom
            // edges.
            Point point = new Point();
            point.X = xAxis;
            point.Y = yAxis;
            Size size = new Size();
            size.Width = width;
            size.Height = height;
            Rectangle rect = new Rectangle(point, size);
            return rect.Contains(mouseLocation.X, mouseLocation.Y);
        }

        /// <summary>
        /// 鼠标是否进入一键指标删除按钮区域
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        protected bool MouseInDeleteButton(MouseEventArgs e)
        {
            // Only columns bound to F_关键_ carry a delete button. A hit stores the row and the flag
            // for OnMouseDown, while a miss clears the flag but leaves _TipsRowIndex unchanged.
            if (_Grid.Columns != null)
            {
                for (int i = 0; i < _Grid.Columns.Count; i++)
                {
                    var column = _Grid.Columns[i];
                    if (column.BindIndex == LorreNor.FieldIndex.F_关键_)//标识
                    {
                        int rowIndex = CheckTipsRegion(e, column);
                        if (rowIndex != -1)
                        {
                            _TipsRowIndex = rowIndex;
                            _MouseInDeleteButtonFlag = true;
                            return true;
                        }
                    }
                }
            }
            _MouseInDeleteButtonFlag = false;
            return false;
        }

        /// <summary>
        /// 行数据是否进入删除按钮区域
        /// </summary>
        /// <param name="e"></param>
        /// <param name="tipsColumn"></param>
        /// <returns></returns>
        private int CheckTipsRegion(MouseEventArgs e, GridColumn tipsColumn)
        {
            // Pointers above the data area give a negative or out-of-range index, which the range
            // check below turns into -1.
            int rowIndex = (e.Y - _Grid.GridLocation.Y - _Grid.ColumnHeight) / _Grid.RowHeight;
            if (_Grid.Rows == null)
                return -1;
            if (rowIndex < _Grid.Rows.Count && rowIndex >= 0)
            {
                //满足出现删除按钮的条件：自定义指标，行数据不为空
                StockIndicatorItem item = _Grid.Rows[rowIndex][LorreNor.FieldIndex.F_原值_] as StockIndicatorItem;
                if (item == null || !item.IsCustomize)
                    return -1;
                //限制删除按钮入侵其他列
                Rectangle rect = new Rectangle();
                // The button is 30 pixels wide, ends 3 pixels left of the column's HeadLocation.X,
                // is RowHeight - 5 high and sits at the bottom of the row. E.g., head X 300, row
                // height 25, header 30, GridLocation.Y 0 and row 2 give (267, 50+30+0+5=85, 30,
                // 20).
                rect.X = tipsColumn.HeadLocation.X - 33;
                rect.Width = 30;
                rect.Height = _Grid.RowHeight - 5;
                rect.Y = rowIndex * _Grid.RowHeight + _Grid.ColumnHeight + _Grid.GridLocation.Y + (_Grid.RowHeight - rect.Height);
                if (rect.Contains(e.Location))
                {
                    return rowIndex;
                }
                
            }
            return -1;
        }

        /// <summary>
        /// 响应上下箭头键，移动行数据
        /// </summary>
        /// <param name="rowScroll"></param>
        private void RowDataScroll(int rowScroll)
        {
            // With no data the key is ignored. With one record any key just selects row 0.
            if (_TotalCount == 0)//no data
                return;
            if (_TotalCount == 1)//one data
            {
                if (_Grid.RowSelectedIndex != 0)
                {
                    _Grid.RowSelectedIndex = 0;//first row
                    InvalidateRegion(this);
                }
                return;
            }
            // ScrollRowIndex moves the selection inside the page. It returns true only when the
            // selection sits at a page edge and more data lies beyond it, and then
            // ScrollSerialNumber shifts the window instead.
            if (ScrollRowIndex(rowScroll))
            {
                //滚动条处于某一端的时候通知父类
                ScrollSerialNumber(rowScroll);
            }
            InvalidateRegion(this);
        }

        /// <summary>
        /// 滚动当前行在都领域中的索引
        /// </summary>
        /// <param name="rowScroll"></param>
        private bool ScrollRowIndex(int rowScroll)
        {
            // rightJumpIndex is the last row index on the visible page: PageSize-1 when the data
            // exceeds a page, otherwise _TotalCount-1.
            int leftJumpIndex = _TotalCount > 0 ? 0 : -1;
            int rightJumpIndex = _TotalCount > _Grid.PageSize ? _Grid.PageSize - 1 : _TotalCount - 1;
            // When all data fits on one page, stepping past either end wraps around to the other,
            // while a large step clamps at the end. E.g., PageSize 20 and 12 records: Up on row 0
            // gives 11, and PageDown from row 5 gives 11.
            if (rowScroll < 0)
            {
                if (_Grid.RowSelectedIndex == 0)
                {
                    if (_TotalCount > _Grid.PageSize)
                    {
                        return true;
                        //下拉加载数据并跳转到页首
                    }
                    else
                    {
                        //无滚动条跳转到右页尾
                        _Grid.RowSelectedIndex = rightJumpIndex;
                    }
                }
                else if (_Grid.RowSelectedIndex + rowScroll < 0)
                {
                    _Grid.RowSelectedIndex = 0;
                }
                else
                {
                    _Grid.RowSelectedIndex = _Grid.RowSelectedIndex + rowScroll;
                }
            }
            else if (rowScroll > 0)
            {
                if (_Grid.RowSelectedIndex == rightJumpIndex)
                {
                    if (_TotalCount > _Grid.PageSize)
                    {
                        return true;
                        //上拉加载数据并跳转到本页页尾
                    }
                    else
                    {
                        //无滚动条跳转到本页页首
                        _Grid.RowSelectedIndex = leftJumpIndex;
                    }
                }
                else if (_Grid.RowSelectedIndex + rowScroll > rightJumpIndex)
                {
                    _Grid.RowSelectedIndex = rightJumpIndex;
                }
                else
                {
                    _Grid.RowSelectedIndex = _Grid.RowSelectedIndex + rowScroll;
                }
            }
            return false;
        }
        /// <summary>
        /// 滚动行数据
        /// </summary>
        /// <param name="rowScroll"></param>
        private bool ScrollSerialNumber(int rowScroll)
        {
            // Moves the window start when data exceeds a page. The last valid start is _TotalCount
            // - PageSize; e.g., 100 records and a page of 20 give 80.
            bool drawFlag = false;
            int serialNumber = _SerialNumber;
            int leftJumpIndex = _TotalCount > 0 ? 0 : -1;
            int rightJumpIndex = _TotalCount > _Grid.PageSize ? _Grid.PageSize - 1 : _TotalCount - 1;
            bool isJump = true;
            if (_TotalCount > _Grid.PageSize)
            {
                // Up at start 0 wraps to 80 and Down at 80 wraps to 0. Other steps clamp to 0..80.
                // isJump puts the selection on the first row (true) or the last row (false) of the
                // new window.
                if (rowScroll < 0)
                {
                    if (_SerialNumber == 0)
                    {//游标最上侧时，保持位置改为滚动条最下方
                        serialNumber = _TotalCount - _Grid.PageSize;
                        isJump = false;
                    }
                    else
                    {
                        if (_SerialNumber + rowScroll < 0)
                        {
                            serialNumber = 0;
                        }
                        else
                        {
                            serialNumber = _SerialNumber + rowScroll;
                        }
                        isJump = true;
                    }
                }
                else if (rowScroll > 0)
                {
                    if (_SerialNumber == (_TotalCount - _Grid.PageSize))
                    {//游标最下侧时，保持位置改为滚动条最上方
                        serialNumber = 0;
                        isJump = true;
                    }
                    else
                    {
                        if (_SerialNumber + rowScroll > _TotalCount - _Grid.PageSize)
                        {
                            serialNumber = _TotalCount - _Grid.PageSize;
                        }
                        else
                        {
                            serialNumber = _SerialNumber + rowScroll;
                        }
                        isJump = false;
                    }
                }
            }
            // Nothing changes when the start stays put. Otherwise Rows is rebuilt, the selection
            // is placed, and OnGridRowDataScrolled moves the vertical thumb.
            if (_SerialNumber != serialNumber)
            {
                _SerialNumber = serialNumber;
                _Grid.Rows = BuildDataSource();
                _Grid.RowSelectedIndex = isJump ? leftJumpIndex : rightJumpIndex;
                OnGridRowDataScrolled();
                drawFlag = true;
            }
            return drawFlag;
        }
        /// <summary>
        /// 检查滚动条数值是否满足滚动条
        /// </summary>
        /// <param name="rowScroll"></param>
        private bool CheckSerialNumber(int rowScroll)
        {
            bool drawFlag = false;
            int serialNumber = _SerialNumber;
            // count is how many records lie beyond the visible page, floored at 0. Forward
            // scrolling is considered only when it is positive.
            int count = _TotalCount - _SerialNumber - _Grid.PageSize > 0 ? _TotalCount - _SerialNumber - _Grid.PageSize : 0;
            if (rowScroll < 0)
            {
                serialNumber = _SerialNumber + rowScroll < 0 ? 0 : _SerialNumber + rowScroll;
            }
            else if (rowScroll > 0 && count > 0)
            {
                if (_TotalCount - (_SerialNumber + rowScroll) >= _Grid.PageSize)
                {
                    serialNumber = _SerialNumber + rowScroll;
                }
                else if (rowScroll < _Grid.PageSize)
                {
                    serialNumber = _TotalCount - _SerialNumber;
                }
                else
                {
                    serialNumber = _TotalCount - _Grid.PageSize;
                }
            }
            if (_SerialNumber != serialNumber)
            {
                _SerialNumber = serialNumber;
                _Grid.Rows = BuildDataSource();
                OnGridRowDataScrolled();
                drawFlag = true;
            }
            return drawFlag;
        }
        /// <summary>
        /// 设置表格列
        /// </summary>
        /// <param name="columns">列集合</param>
        /// <param name="isReset">是否还原默认设置</param>
        private void SetGridColumn(List<GridColumn> columns, bool isReset)
        {
            // When not resetting, a sort column that no longer matches any top-level column name
            // falls back to "StockCode" ascending; sub-column names are not checked. DrawGrid then
            // returns to the first page.
            _Grid.Columns = columns;
            if (isReset)
            {//恢复默认采用报表的配置进行加载
                _Grid.SortColumnName = _GridCfg.SortCol;
                _Grid.StorType = _GridCfg.StorType;
            }
            else
            {
                bool setSortColumn = true;
                foreach (var item in columns)
                {
                    if (item.Name == _Grid.SortColumnName)
                    {
                        setSortColumn = false;
                        break;
                    }
                }
                if (setSortColumn)
                {
                    _Grid.SortColumnName = "StockCode";
                    _Grid.StorType = EStorType.Asc;
                }
            }
            DrawGrid();
        }
        /// <summary>
        /// 取得当前显示区域的数据：主要排序并截取相关数据
        /// </summary>
        /// <returns></returns>
        private List<Dictionary<FieldIndex, object>> BuildDataSource()
        {
            // The window holds PageSize records from _SerialNumber, or fewer at the tail; e.g., 45
            // records, a page of 20 and start 40 give 5. The list holds the same dictionary
            // objects as DataSource, so edits through Rows reach DataSource.
            int loadCount = _SerialNumber + _Grid.PageSize > _TotalCount ? _TotalCount - _SerialNumber : _Grid.PageSize;
            List<Dictionary<FieldIndex, object>> dataSource = new List<Dictionary<FieldIndex, object>>(loadCount);
            for (int i = _SerialNumber; i < _SerialNumber + loadCount; i++)
            {
                Dictionary<FieldIndex, object> record = _DataSource[i];
                dataSource.Add(record);
            }
            return dataSource;
        }

        /// <summary>
        /// 数据源排序
        /// </summary>
        private void DoOrder()
        {
        }
        /// <summary>
        /// 重绘当前窗体(是否异步)
        /// </summary>
        /// <param name="async"></param>
        private void DoDraw(bool async)
        {
            // Rows is rebuilt before either path so that the repaint shows the current window.
            _Grid.Rows = BuildDataSource();
            if (async)//如果采用异步，请用Invoke 将绘制操作加入到Parent的线程中进行
            {
                try
                {
                    // The asynchronous path runs the parent's InvalidateRegion on the parent's UI
                    // thread through Control.Invoke. It is skipped while the parent has no handle,
                    // and any exception is logged rather than rethrown.
                    if (ParentControl.IsHandleCreated)
                    {
                        SafeDrawChart safeDrawChart = new SafeDrawChart(((CtrlCommon)ParentControl).InvalidateRegion);
                        ParentControl.Invoke(safeDrawChart, this);
                    }
                    
                }
                catch (Exception ex)
                {
                    LogUtilities.LogMessage(ex.ToString());
                }
            }
            else
                InvalidateRegion(this);
        }

        /// <summary>
        /// 改变列属性
        /// </summary>
        private void OnGridColumnPropertyChanged()
        {
            // Keeps the horizontal scroll chart in step after a change to column width or order.
            hScroll.Move();
        }
        /// <summary>
        /// 改变行数据
        /// </summary>
        private void OnGridRowDataScrolled()
        {
            // Moves the vertical thumb to the new window start.
            vScroll.SetPostion(_SerialNumber);
        }
        /// <summary>
        /// 选中行改变事件
        /// </summary>
        /// <param name="keyValue"></param>
        /// <param name="record"></param>
        private void Grid_RowSelectChanged(object keyValue, Dictionary<FieldIndex, object> record)
        {
            if (RowSelectChanged != null)
            {
                RowSelectChanged(keyValue, record);
            }
        }
        /// <summary>
        /// 选中行双击
        /// </summary>
        private void RowDataDoubleClecked()
        {
            // Stops when there is no selection, no subscriber, or a selection beyond the current
            // page. The key value comes from KeyIndex and is null when the record lacks that
            // field.
            if (_Grid.RowSelectedIndex != -1 && RowDoubleClecked != null && _Grid.RowSelectedIndex < _Grid.Rows.Count)
            {
                var record = _Grid.Rows[_Grid.RowSelectedIndex];
                if (record != null)
                {
                    object keyValue = null;
                    record.TryGetValue(_Grid.KeyIndex, out keyValue);
                    RowDoubleClecked(keyValue, record);
                }
            }
        }
        public override void Dispose()
        {
            // Handler fields are cleared first so that no listener stays referenced after
            // teardown. The context menu exists only if a header right-click created it.
            RowSelectChanged = null;
            RowDoubleClecked = null;
            CustomerSettingClecked = null;
            MacroIndexDeleteButtonClecked = null;

            if (_menuStrip != null)
                _menuStrip.Dispose();
            if (_Grid != null)
                _Grid.Dispose();
            strFormat.Dispose();
            base.Dispose();
        }

    }
}

/*
 * Shows a paged, sortable quote grid for the member codes of one sector, and handles the mouse,
 * keyboard and scroll input that drives it. Setting a sector id starts an asynchronous member
 * fetch. Its callback fills _SectorElementCache, then DrawReportForm2 runs DoOrder to build the
 * ordered _Codes list, and DoDraw runs BuildDataSource to cut one page from _SerialNumber onward.
 * CreateWorkThread starts three background loops: re-sorting, flash redraws and periodic
 * news/notice requests. Each loop only does work while the flags set by StartWorkThread are on,
 * and DestroyWorkThread aborts the loops. _Codes and _SectorElementCache are shared between the UI
 * thread and those loops under _CodeLocker, and the changed-cell dictionaries are swapped under
 * _DarkDataLocker. Most UI updates from background threads are marshalled through
 * ParentControl.Invoke, and any failure of that call is logged rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using LorreNor;
using DalsaVexDataCore;

using SolveZa.Base;
using SolveZa.Service;
using SolveZa.CommonControls;


namespace SolveZa.ReportForm
{
    /// <summary>
    /// Abstract base for the report panels: it owns one ReportGrid, optional vertical and
    /// horizontal scroll bars, popups and menus, and the ordered code list that paging reads;
    /// DoOrder, DoDraw, DoRequsetInfoMine and both SetRowSelectedIndex overloads are virtual so
    /// subclasses can change ordering, drawing and selection.
    /// </summary>
    public abstract class ReportFormContainer : QuoteControlBase
    {
        /// <summary>
        /// Sentinel sort name: SortColumnName returns it while customer order is active,
        /// SetGridSortInfo accepts it case-insensitively to switch to customer order, and
        /// SetUseCustomerOrder writes it into the grid as the sort column name.
        /// </summary>
        public static String CustomerOrderFlag = "CustomerOrder";

        /// <summary>
        /// Anchor point for MouseIsMoving; it is null until the first single left press, which sets
        /// it so that drag distance is measured from the press point.
        /// </summary>
        private Point? _MouseTempLocation = null;
        
        /// <summary>
        /// Sector type whose report config the grid was built from; it is compared with the type of
        /// each new sector id to decide whether InitGrid must reload columns.
        /// </summary>
        private string _SectorType = LorreNor.ReportConfigDefines.ST_AStock;
        private string _ReportType;
        /// <summary>
        /// True only when the constructor that takes a sectorType is used; then the SectorID setter
        /// and SetGridStockID never rebuild the grid for a different sector type.
        /// </summary>
        private bool _FixedStockType;

        /// <summary>
        /// Index in _Codes of the first row on the current page; BuildDataSource and
        /// DoRequsetInfoMine slice from here, and the vertical scroll bar position mirrors it.
        /// </summary>
        private int _SerialNumber = 0;

        /// <summary>
        /// Set by a press on a width handle; while set, OnMouseMove resizes _ColumnSelected, and
        /// OnMouseUp clears it.
        /// </summary>
        private bool _ColumnWidthChanging = false;
        /// <summary>
        /// Set by a header press when the grid allows column reordering; once the mouse moves past
        /// the threshold, OnMouseMove moves the column and cancels the pending sort.
        /// </summary>
        private bool _ColumnSequenceChanging = false;
        /// <summary>
        /// Set by any header press; if it is still set at mouse up (no drag happened), the press
        /// counts as a sort click.
        /// </summary>
        private bool _ColumnOrderChanging = false;
        /// <summary>
        /// Set by a row press while customer order is active; the drag then moves only the
        /// highlight, and OnMouseUp writes the new position into the member list.
        /// </summary>
        private bool _CustOrderChanging = false;
        /// <summary>
        /// Code of the row under the press that started a customer-order drag; OnMouseUp compares
        /// it with the final selection to see whether anything moved.
        /// </summary>
        private int _CustOrderChangeCode;
        /// <summary>
        /// Column returned by the header hit tests through their ref parameter; it is the target of
        /// resize, reorder and sort actions.
        /// </summary>
        private GridColumn _ColumnSelected;
        /// <summary>
        /// Column whose help button was last hit, recorded by MouseInColumnHelpButtonRegion and
        /// read by OnMouseDown to open its help form.
        /// </summary>
        private GridColumn _ColumnHelp;

        /// <summary>
        /// Config for the current sector type and report type, reloaded by InitGrid; when it is
        /// null, the grid gets an empty column list and the header menu is never offered.
        /// </summary>
        private ReportGridConfigAdapter _GridCfg;
        protected ReportGrid _Grid;

        /// <summary>
        /// The scroll bars are created only when their enable flag is true, so every use below is
        /// guarded by _VScrollEnable or _HScrollEnable.
        /// </summary>
        private CommonControls.VScrollContainer vScroll;
        private CommonControls.HScrollContainer1 hScroll;
        private bool _VScrollEnable = true;
        private bool _HScrollEnable = true;

        /// <summary>
        /// Header context menu with the column-setting and reset items, created lazily on the first
        /// right click in the header band.
        /// </summary>
        private ContextMenuStrip _menuStrip;
        /// <summary>
        /// Row context menu built by the MenuHelper for the model passed to SetMenuHelperStrip.
        /// </summary>
        private ContextMenuStrip _MenuItemList;

        Service.MenuHelper _MenuHelper;

        /// <summary>
        /// News popup and its content control, created together on first use by CreateNewsListTip.
        /// </summary>
        private PopupNewsListHost _PopupNewsListHost;
        private UCNewsTip _UCNewsTip;

        /// <summary>
        /// Info popup for column tips and stock tags, created together on first use by
        /// CreateInfoTip.
        /// </summary>
        private PopupInfoTipHost _PopupInfoTipHost;
        private UCInfoTip _UCInfoTip;


        /// <summary>
        /// Row whose news popup was last shown; MouseInTipsRegion re-shows the popup only when the
        /// row changes or the popup is hidden.
        /// </summary>
        private int _TipsRowIndex = -1;

        /// <summary>
        /// Re-sort request for the order thread; the draw thread sets it while highlight data is
        /// pending, and DoOrderWork clears it before each DoOrder.
        /// </summary>
        private bool _ThreadDoOrderFlag = true;

        /// <summary>
        /// Sort field and mode derived from the grid by GetGridSortInfo and passed to the list
        /// ordering in DoOrder.
        /// </summary>
        protected FieldIndex _SortFieldIndex;
        protected SortMode _SortMode;

        /// <summary>
        /// Count of _Codes after the last DoOrder; paging, wheel and key navigation all bound
        /// themselves by it.
        /// </summary>
        protected int _TotalCount = 0;
        // 最近一次信息地雷（新闻、公告）请求的 MsgId
        private int NewsRequestMsgId;

        /// <summary>
        /// Current sector id; an empty value yields an empty member list.
        /// </summary>
        private string _SectorID;

        /// <summary>
        /// Guards _Codes, _CodesInCurrentPage and the in-place reordering of _SectorElementCache,
        /// so readers never see a half-replaced or half-edited list.
        /// </summary>
        protected object _CodeLocker = new object();
        /// <summary>
        /// Guards the rotation of _DarkBackground into _LightBackground in BuildDataSource.
        /// </summary>
        protected object _DarkDataLocker = new object();

        /// <summary>
        /// Ordered codes that the grid pages through; DoOrder replaces it as a whole under the
        /// lock, and in customer order it is the very same list object as _SectorElementCache.
        /// </summary>
        protected List<int> _Codes = null;
        /// <summary>
        /// Page slice sent with the last news/notice request; it keeps its previous value when the
        /// current page is empty.
        /// </summary>
        protected List<int> _CodesInCurrentPage = null;

        /// <summary>
        /// Copy of the codes passed to SetGridBlueCode, used as the grid's blue codes once
        /// _UserCustBlueCodes is set.
        /// </summary>
        private List<int> _CustHoldStock = null;

        /// <summary>
        /// Panel shown in place of the vertical scroll bar when a customer block has no members;
        /// its bounds are updated on every resize.
        /// </summary>
        private CustReportHoldStockSet _CustReportHoldStockSet = null;

        /// <summary>
        /// Sector members in their source order, filled by the member callback or
        /// SetReportSectorElement; DoOrder orders it into _Codes.
        /// </summary>
        protected List<int> _SectorElementCache = null;


        /// <summary>
        /// When true, BuildDataSource paints changed cells with the dark brush for one build and
        /// the light brush for the next.
        /// </summary>
        protected bool _ShowBackChange = false;

        /// <summary>
        /// Value passed to the grid's ShowCustHoldStock for non-customer blocks; customer blocks
        /// always pass false.
        /// </summary>
        protected Boolean _ShowCustHoldStock = true;

        protected Boolean _CustHoldStockChanged = false;

        /// <summary>
        /// Changed fields per code: dark holds changes since the last build, light holds those from
        /// the build before. Each BuildDataSource moves dark into light and starts a new dark, so a
        /// change shows dark once, then light once, then clears.
        /// </summary>
        protected Dictionary<int, List<FieldIndex>> _DarkBackground = new Dictionary<int, List<FieldIndex>>();
        protected Dictionary<int, List<FieldIndex>> _LightBackground = new Dictionary<int, List<FieldIndex>>();

        /// <summary>
        /// Background loops started by CreateWorkThread; their references are nulled by
        /// DestroyWorkThread so they can be created again.
        /// </summary>
        protected Thread _OrderThread;
        protected Thread _DrawThread;
        protected Thread _RequestInfoMineThread;  // 报价列表新闻、公告等信息地雷请求线程
       
        /// <summary>
        /// Loop periods in milliseconds: re-sort check every 5000, highlight redraw every 500,
        /// news/notice request every 300000.
        /// </summary>
        protected int _OrderThreadInterval = 5 * 1000;
        protected int _DrawThreadInterval = 500;
        protected int _RequestInfoMineThreadInterval = 5 * 60 * 1000;  // 地雷请求时间间隔

        /// <summary>
        /// Checked on each loop pass; StartWorkThread and StopWorkThread toggle these without
        /// starting or ending the threads.
        /// </summary>
        protected bool _OrderThreadWorking = false;
        protected bool _DrawThreadWorking = false;
        protected bool _RequestInfoMineWorking = false;
        
        /// <summary>报价列表数据翻页定时器。</summary>
        System.Windows.Forms.Timer _InfoMineRequestTimer;

        /// <summary>报价列表数据翻页时间记录。</summary>
        DateTime _InfoMineRequestTime;

        /// <summary>按键翻页标记。</summary>
        bool _KeyChangingPage = false;

        /// <summary>报价列表数据翻页距离请求地雷截止时间间隔（ms）</summary>
        const int RequestTimespan = 500;

        /// <summary>判断运行地雷请求的锁标记</summary>
        bool _RequsetInfoMineLocker = false;

        /// <summary>
        /// Becomes true on the first SetGridBlueCode call; after that, DoDraw uses _CustHoldStock
        /// instead of copying the custom code list.
        /// </summary>
        bool _UserCustBlueCodes;

        /// <summary>
        /// Set by OnGetTheFirstDataPacketAndAfterDoOrder; until then, DoOrder does not send
        /// news/notice requests.
        /// </summary>
        bool _HasGottenTheFirstDataPacket = false;

        /// <summary>
        /// Cleared before each member request and set to the sector id when a matching callback
        /// arrives.
        /// </summary>
        protected String _BlockID_BlockStockListOrgCallBack = String.Empty; //用于判断GetBlockStockListOrgCallBack

        /// <summary>
        /// When true, DoOrder keeps the member list's own order, and row drags reorder it; any
        /// header sort click turns it off.
        /// </summary>
        private bool _CustomerOrder = false;

        /// <summary>
        /// Code pinned to the first row of every page; 0 means no pin. The member callback appends
        /// it to the members if it is missing.
        /// </summary>
        private int _CodeOnTop;

        /// <summary>
        /// Start time and tick stamp used only for the timing lines written to the log by the
        /// member callback.
        /// </summary>
        DateTime _debugDT;
        long _Flag;

        public int SerialNumber
        {
            get { return _SerialNumber; }
        }

        /// <summary>
        /// Reads 0 and ignores writes while no grid exists.
        /// </summary>
        public new int SelectedCode
        {
            get
            {
                if (_Grid == null)
                {
                    return 0;
                }
                return _Grid.SelectedCode;
            }
            set
            {
                if (_Grid != null)
                {
                    _Grid.SelectedCode = value;
                }
            }
        }

        public string SectorID
        {
            get { return _SectorID; }
            set
            {
                // Only a real change starts a new member fetch; setting the same id only refreshes
                // the grid columns.
                if (_SectorID != value)
                {
                    _SectorID = value;
                    // An empty id skips the type and ordering checks, and
                    // RefreshSectorElementCache then installs an empty list.
                    if (!String.IsNullOrEmpty(_SectorID)) 
                    {
                        string newSectorType = DataCenterCore.SectorType(value);
                        // InitGrid runs before _SectorType is updated, loading the config for the
                        // new type. A fixed-type container keeps its columns whatever the sector.
                        if (!_FixedStockType && newSectorType != _SectorType) 
                        {
                            InitGrid(newSectorType);
                            _SectorType = newSectorType;
                        }

                        // Customer order is automatic only for customer blocks shown in the three
                        // listed container types; every other case falls back to column sorting.
                        if (DataCenterCore.IsCustomerBlock(_SectorID)
                            && (this is MarketQuoteReportContainer || this is ProfitForecastReportContainer || this is FinancialDataReportContainer))
                        {
                            SetUseCustomerOrder();
                        }
                        else
                        {
                            _CustomerOrder = false;
                        }
                    }
                    // Starts the asynchronous member fetch; the grid is redrawn when the callback
                    // arrives, not here.
                    RefreshSectorElementCache();
                }
                else
                {
                    if (_Grid != null)
                    {
                        _Grid.RefreshAllColumns();
                    }
                }
            }
        }

        String _sectorName;
        public String SectorName
        {
            get { return _sectorName; }
            set { _sectorName = value; }
        }

        /// <summary>
        /// Only stores the value; the grid keeps its current config until InitGrid runs.
        /// </summary>
        public new string SectorType
        {
            get { return _SectorType; }
            set { _SectorType = value; }
        }

        public string ReportType
        {
            get { return _ReportType; }
            set { _ReportType = value; }
        }

        public Boolean CustomerOrder
        {
            get { return _CustomerOrder; }
            // Only stores the flag; the rows are not re-ordered until the next DoOrder.
            set { _CustomerOrder = value; }
        }

        public string SortColumnName
        {
            get 
            {
                if (_Grid != null)
                {
                    // Customer order takes precedence over any sort column the grid still holds;
                    // null means there is no grid or no sort column.
                    if (_CustomerOrder)
                    {
                        return CustomerOrderFlag;
                    }
                    if (_Grid.SortColumn != null)
                    {
                        return _Grid.SortColumn.Name;
                    }
                }
                return null; 
            }
        }

        public string SortType
        {
            get
            {
                if (_Grid != null)
                {
                    // StorDown maps to "ASC", matching GetGridSortInfo, which maps StorDown to
                    // RadixAsc; any other grid value reports "DESC".
                    if (_Grid.StorType == LorreNor.EStorType.StorDown)
                    {
                        return "ASC";
                    }
                    return "DESC";
                }
                return null;
            }
        }

        public ReportGridConfigAdapter GridConfig
        {
            get { return _GridCfg; }
        }

        /// <summary>
        /// Raised with the selected code whenever the grid reports a selection change.
        /// </summary>
        public event CodeSelectChangedHandler CodeSelectChanged;

        /// <summary>
        /// Raised with a copy of the full code list when a row is opened, before navigation.
        /// </summary>
        public event SectorElementCopyHandler ReportElementCopy;

        /// <summary>
        /// 获得第一包数据并完成排序后发生
        /// </summary>
        public event EventHandler GetTheFirstDataPacketAndAfterDoOrder;

        /// <summary>
        /// Forwarded from the row menu's multi-stock command.
        /// </summary>
        public event EventHandler MultiStock;

        /// <summary>
        /// When subscribed, replaces the built-in Excel export for the menu's export command.
        /// </summary>
        public event EventHandler ExportData;

        /// <summary>
        /// When subscribed, receives the opened code instead of the default page navigation.
        /// </summary>
        public event UrlJumpHandler UrlJump;

        /// <summary>
        /// Starts on the ST_AStock config with _FixedStockType false, so later sector ids can
        /// switch the grid to their own sector type.
        /// </summary>
        public ReportFormContainer(MarketType marketType, string reportType, Boolean vScrollEnable, Boolean hScrollEnable)
        {
            IsSaveImg = false;
            _SectorType = LorreNor.ReportConfigDefines.ST_AStock;
            _FixedStockType = false;

            _ReportType = reportType;
            _VScrollEnable = vScrollEnable;
            _HScrollEnable = hScrollEnable;

            // The row menu is set up before InitCommonSetting, so it exists before any input
            // arrives.
            SetMenuHelperStrip(Service.MenuHelper.Model_Default);
            InitCommonSetting();
        }

        /// <summary>
        /// Uses the given sector type and fixes it, so sector changes never reload a different
        /// type's column config.
        /// </summary>
        public ReportFormContainer(MarketType marketType, string sectorType, string reportType, Boolean vScrollEnable, Boolean hScrollEnable)
        {
            IsSaveImg = false;
            _SectorType = sectorType;
            _FixedStockType = true;

            _ReportType = reportType;
            _VScrollEnable = vScrollEnable;
            _HScrollEnable = hScrollEnable;

            SetMenuHelperStrip(Service.MenuHelper.Model_Default);

            InitCommonSetting();
        }

        /// <summary>
        /// The grid must exist before InitScroll, because the horizontal scroll bar is seeded from
        /// _Grid.Columns.
        /// </summary>
        private void InitCommonSetting()
        {
            _DarkBackground = new Dictionary<int, List<FieldIndex>>();
            _LightBackground = new Dictionary<int, List<FieldIndex>>();

            InitGrid(_SectorType);
            InitScroll();

            // 地雷请求时间间隔相关变量
            _InfoMineRequestTimer = new System.Windows.Forms.Timer();
            // The timer polls every 50 ms; the tick handler decides whether scrolling has paused
            // long enough to send a request.
            _InfoMineRequestTimer.Interval = 50;
            _InfoMineRequestTimer.Tick += new EventHandler(_InfoMineRequestTimer_Tick);
            _InfoMineRequestTime = new DateTime();

            _CustReportHoldStockSet = new CustReportHoldStockSet();
        }

        private void _InfoMineRequestTimer_Tick(object sender, EventArgs e)
        {
            // 用户停止翻动超过间隔且不在按键翻页中时请求地雷
            if ((DateTime.Now - _InfoMineRequestTime).TotalMilliseconds > RequestTimespan && !_KeyChangingPage)
            {
                // One request per pause; the timer is stopped here, and the wheel, scroll bar and
                // key-up handlers start it again on the next page change.
                DoRequsetInfoMine();
                _InfoMineRequestTimer.Stop();
            }
        }

        #region 事件处理
        protected override void OnSizeChanged(EventArgs e)
        {
            // A zero-by-zero client area (such as a minimized host) leaves the layout unchanged,
            // so the page size is not recomputed from an empty area.
            if (ClientRectangle.Width == 0 && ClientRectangle.Height == 0)
            {
                return;
            }

            _Grid.GridLocation = ClientRectangle.Location;

            // Vertical bar only: a 12 DPI-scaled pixel strip on the right, with the grid's right
            // edge at the bar's left edge.
            if (_VScrollEnable && !_HScrollEnable)  //VS
            {
                vScroll.ClientRectangle = new Rectangle(this.Right - QuoteFontManager.Caculate_Dpi_PX(12), this.Top, QuoteFontManager.Caculate_Dpi_PX(12), this.Height);

                _Grid.Width_2 = Width;
                _Grid.GridHeight = Height;
                _Grid.Right = vScroll.Left;

                // A new page size changes how many codes BuildDataSource takes, so the data and
                // the scroll range are rebuilt together.
                if (_Grid.PageSizeChanged)
                {
                    _Grid.DataSource = BuildDataSource();   //因pageSize变化，更新数据
                    vScroll.SetScrollData(_Grid.PageSize, _TotalCount);
                }
                // The hold-stock panel covers everything below the header row.
                _CustReportHoldStockSet.ClientRectangle = new Rectangle(Left, Top + _Grid.ColumnHeight, this.Width, Height - _Grid.ColumnHeight);
            }
            else if (!_VScrollEnable && _HScrollEnable)  //HS
            {
                _Grid.Width_2 = Width;
                _Grid.GridHeight = Height - QuoteFontManager.Caculate_Dpi_PX(13);

                _Grid.Right = this.Right;

                if (_Grid.PageSizeChanged)
                {
                    _Grid.DataSource = BuildDataSource();   //因pageSize变化，更新数据
                }

                hScroll.ClientRectangle = new Rectangle(this.Left, this.Bottom - QuoteFontManager.Caculate_Dpi_PX(12), this.Width, QuoteFontManager.Caculate_Dpi_PX(12));

                _CustReportHoldStockSet.ClientRectangle = new Rectangle(Left, Top + _Grid.ColumnHeight, this.Width, Height - _Grid.ColumnHeight - hScroll.Height);
            }
            else if (_VScrollEnable && _HScrollEnable)  //VS + HS
            {
                vScroll.ClientRectangle = new Rectangle(this.ClientRectangle.Right - QuoteFontManager.Caculate_Dpi_PX(12), this.ClientRectangle.Top, QuoteFontManager.Caculate_Dpi_PX(12), this.ClientRectangle.Height - QuoteFontManager.Caculate_Dpi_PX(13));

                hScroll.ClientRectangle = new Rectangle(this.ClientRectangle.Left, vScroll.Bottom + QuoteFontManager.Caculate_Dpi_PX(1), this.ClientRectangle.Width, QuoteFontManager.Caculate_Dpi_PX(12));

                _Grid.Width_2 = Width;
                _Grid.GridHeight = Height - QuoteFontManager.Caculate_Dpi_PX(12);

                _Grid.Right = this.ClientRectangle.Right - QuoteFontManager.Caculate_Dpi_PX(12);

                if (_Grid.PageSizeChanged)
                {
                    _Grid.DataSource = BuildDataSource();   //因pageSize变化，更新数据
                    vScroll.SetScrollData(_Grid.PageSize, _TotalCount);
                }

               _CustReportHoldStockSet.ClientRectangle = new Rectangle(Left, Top + _Grid.ColumnHeight, this.Width, Height - _Grid.ColumnHeight-hScroll.Height);
            }
            else  //none
            {
                _Grid.Width_2 = Width;
                _Grid.GridHeight = Height;
                _Grid.Right = this.ClientRectangle.Right;

                if (_Grid.PageSizeChanged)
                {
                    _Grid.DataSource = BuildDataSource();   //因pageSize变化，更新数据
                }
                _CustReportHoldStockSet.ClientRectangle = new Rectangle(Left, Top + _Grid.ColumnHeight, this.Width, Height - _Grid.ColumnHeight);
            }
            // A single invalidate covers every layout branch.
            this.InvalidateRegion(this);
        }

        public override void DrawBackground(Graphics graphics)
        {
            // Fills one scaled pixel past the client area on the right and bottom so no border is
            // left unpainted.
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width + QuoteFontManager.Caculate_Dpi_PX(1), this.ClientRectangle.Height + QuoteFontManager.Caculate_Dpi_PX(1)));

            // Each paint rebuilds the page from _Codes and _SerialNumber, so any change to either
            // appears on the next invalidate.
            _Grid.DataSource = BuildDataSource();
            _Grid.DrawGrid(graphics);

            // The charts, scroll bars and hold-stock panel included, are drawn after the grid, so
            // they appear on top of it.
            foreach (QuoteChartBase item in Charts)
            {
                item.DrawBackground(graphics);
            }
        }

        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            // The drag states are checked first, in the order column reorder, width change,
            // customer drag; hover handling runs only when no drag is active.
            if (_ColumnSequenceChanging)
            {
                if (MouseIsMoving(e))
                {
                    // Moving past the threshold turns the header press into a reorder, so the
                    // mouse up no longer counts as a sort click.
                    _ColumnOrderChanging = false;
                    _Grid.ColumnSequenceChange(true, _ColumnSelected, e.Location);
                    this.OnGridColumnPropertyChanged();
                    this.InvalidateRegion(this);
                }
            }
            else if (_ColumnWidthChanging)
            {
                this.ParentControl.Cursor = Cursors.SizeWE;

                if (MouseIsMoving(e))
                {
                    int width;
                    // HeadLocation.X is the column's right edge, so the new width follows the
                    // cursor: with width 80 and right edge 200, a cursor at 230 gives 110, and a
                    // cursor at 120 gives 0, which the next step raises to 10.
                    width = e.Location.X - _ColumnSelected.HeadLocation.X + _ColumnSelected.ColumnWidth;

                    // 列最小宽度为10
                    if (width < 10) width = 10;

                    // Redraws only when the clamped width actually differs.
                    if (_ColumnSelected.ColumnWidth != width)
                    {
                        _ColumnSelected.ColumnWidth = width;

                        this.OnGridColumnPropertyChanged();
                        this.InvalidateRegion(this);
                    }
                }
            }
            else if (_CustOrderChanging)
            {
                // While customer-dragging, only the highlight moves (no selection event); the list
                // is changed at mouse up.
                RowSelectedIndexChange(e.Location, false);
            }
            else
            {
                // 滚动条上不显示Tips
                if (_VScrollEnable)
                {
                    // No hover handling at all over the vertical scroll bar.
                    if (vScroll.ClientRectangle.Contains(e.Location))
                    {
                        return;
                    }
                }

                // The hit tests run in a fixed order and have side effects: the width test writes
                // _ColumnSelected, and the tip tests open popups. Changing the order changes which
                // popup or cursor wins.
                if (this.MouseInColumnWidthChangeRegion(e, ref _ColumnSelected))
                {
                    this.ParentControl.Cursor = Cursors.SizeWE;
                }
                else if (this.MouseInColumnTipsRegion(e))
                {
                    this.ParentControl.Cursor = Cursors.Default;
                }
                else if (this.MouseInColumnHelpButtonRegion(e))
                {
                    this.ParentControl.Cursor = Cursors.Hand;
                }
                else if (this.MouseInTipsRegion(e))
                {
                }
                else if (_CustReportHoldStockSet != null && Charts.Contains(_CustReportHoldStockSet)
                    && _CustReportHoldStockSet.ClientRectangle.Contains(e.Location))
                {
                    base.OnMouseMove(sender, e);
                }
                else
                {
                    // 关闭弹出提示框
                    if (_PopupInfoTipHost != null && _PopupInfoTipHost.Visible)
                    {
                        _PopupInfoTipHost.Close();
                    }

                    // 当鼠标离开相应区域关闭弹出框
                    if (this._PopupNewsListHost != null && this._PopupNewsListHost.Visible)
                    {
                        _PopupNewsListHost.Close();
                    }

                    // 消除碰到该列的行列尺寸调整的光标显示。
                    this.ParentControl.Cursor = Cursors.Default;

                    base.OnMouseMove(sender, e);
                }
            }
        }

        // 当鼠标离开时关闭弹出框
        public override void OnMouseLeave(MouseEventArgs e)
        {
            // Closes only the info popup; the news popup closes through OnMouseMove or its own
            // Closed handling.
            if (_PopupInfoTipHost != null && _PopupInfoTipHost.Visible)
            {
                _PopupInfoTipHost.Close();
            }
            base.OnMouseLeave(e);
        }

        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(sender, e);
            // Presses are ignored while another control is current, but the base handler has
            // already seen them.
            if (_Grid == null || CurrentControlBase != this)
            {
                return;
            }
            if (e.Button == MouseButtons.Left && e.Clicks == 1)
            {
                // The press point becomes the anchor for MouseIsMoving, so a reorder needs a move
                // of more than 5 scaled pixels from here.
                _MouseTempLocation = e.Location;
                // The order matters. A header press covers the column minus its right 5 scaled
                // pixels, and the width handle starts at the right edge. For a column of width 80
                // with right edge 200, x 125 to 199 sorts or reorders, and x from 200 up to
                // Border+5 pixels further resizes.
                if (this.MouseInColumnHelpButtonRegion(e))
                {
                    HelpButtonConfig hcfg = HelpButtonConfigManager.GetInstance().FetchHelpButtonCfg(_ColumnHelp.HelpButtonID);
                    HelpInfoForm form = new CommonControls.HelpInfoForm(hcfg);
                    form.ShowDialog();
                }
                else if (this.MouseInColumnRegion(e, ref _ColumnSelected))
                {
                    // 列顺能否调整由报价配置决定
                    _ColumnSequenceChanging = _Grid.ColumnSequenceCanChange;
                    // Assume a sort click until OnMouseMove sees a drag.
                    _ColumnOrderChanging = true;
                }
                else if (this.MouseInColumnWidthChangeRegion(e, ref _ColumnSelected))
                {
                    _ColumnWidthChanging = true;
                }
                else if (this.MouseInRowDataRegion(e))
                {
                    // Only in customer order does a row press start a drag; it uses a custom
                    // cursor and locks the host on this container until mouse up.
                    if (_CustomerOrder)
                    {
                        _CustOrderChanging = true;
                        System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(Dc.Arrow_SetUserStock_Image);
                        IntPtr hicon = bitmap.GetHicon();
                        Cursor c = new Cursor(hicon);
                        Cursor.Current = c;
                        if (ParentControl is CtrlCommon)
                        {
                            // 锁住排序区域
                            (ParentControl as CtrlCommon).LockContainer = this;
                        }
                    }
                    // The press selects the row with notification, so the code read next for the
                    // drag is the pressed row's code.
                    this.RowSelectedIndexChange(e.Location, true);

                    //记录原始位置，用于后续改动后刷新
                    _CustOrderChangeCode = _Grid.SelectedCode;
                }
            }
            else if (e.Button == MouseButtons.Left && e.Clicks == 2)
            {
                // Opens the clicked row, mapped to the linked code when the click is in the right
                // part of a ratio report.
                if (this.MouseInRowDataRegion(e))
                {
                    this.StockSelected(e.Location);
                }
            }
            else if (e.Button == MouseButtons.Right && e.Clicks == 1)
            {
                // The row is selected before the menu is built, so the menu acts on the clicked
                // code, or on its linked code via GetSelectedUnicode.
                if (MouseInRowDataRegion(e))
                {
                    RowSelectedIndexChange(e.Location, true); // 鼠标右键选择时将当前行选中
                    _MenuHelper.SetCode(this.GetSelectedUnicode(_Grid.SelectedCode, e.Location));
                    _MenuHelper.SetBlock(this._SectorID);
                    _MenuItemList.Show(ParentControl, e.Location);
                }
                else
                {
                    // The header menu is offered only when the config is Localized and the click
                    // falls in the header band (the top ColumnHeight pixels).
                    if (_GridCfg != null && _GridCfg.Localized)
                    {
                        Rectangle rect = new Rectangle();
                        rect.Location = this.Location;
                        rect.Width = this.ClientRectangle.Width;
                        rect.Height = _Grid.ColumnHeight;

                        if (rect.Contains(e.Location))
                        {
                            if (_menuStrip == null)
                            {
                                CreateContextMenuStrip();
                            }
                            _menuStrip.Show(ParentControl, e.Location);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For the two ratio reports, a click to the right of the named ratio column's right edge
        /// stands for the linked stock. With the edge at 300, x = 350 returns the linked code, and
        /// x = 300 or less returns the row's own code. The own code is also returned when no link
        /// exists or the column is not present.
        /// </summary>
        private int GetSelectedUnicode(int currentUnicode, Point location)
        {
            if (ReportType == ReportConfigDefines.Rep_A_H_StockPriceRatio)
            {
                GridColumn currCol = null;
                foreach (GridColumn col in _Grid.Columns)
                {
                    if (col.Name == "A_PriceRatio_1")
                    {
                        currCol = col;
                        break;
                    }
                }
                if (currCol != null)
                {
                    if (location.X <= currCol.HeadLocation.X)
                    {
                        return currentUnicode;
                    }
                    else
                    {
                        int hCode = 0;
                        if (ABHRelationCache.CreateInstance().TryGetHStockIDByAStock(currentUnicode, out hCode))
                        {
                            return hCode;
                        }
                        else
                        {
                            return currentUnicode;
                        }
                    }
                }
            }
            else if (ReportType == ReportConfigDefines.Rep_A_B_StockPriceRatio)
            {
                GridColumn currCol = null;
                foreach (GridColumn col in _Grid.Columns)
                {
                    if (col.Name == "A_PriceRatio_2")
                    {
                        currCol = col;
                        break;
                    }
                }
                if (currCol != null)
                {
                    if (location.X <= currCol.HeadLocation.X)
                    {
                        return currentUnicode;
                    }
                    else
                    {
                        int bCode = 0;
                        if (ABHRelationCache.CreateInstance().TryGetBStockIDByAStock(currentUnicode, out bCode))
                        {
                            return bCode;
                        }
                        else
                        {
                            return currentUnicode;
                        }
                    }
                }
            }
            return currentUnicode;
        }

        /// <summary>
        /// 花色改变
        /// </summary>
        /// <param name="e">mouse事件参数</param>
        /// <param name="invokeEvent">改变花色后是否给Grid里的改变花色事件</param>
        private void RowSelectedIndexChange(Point e, bool invokeEvent)
        {
            // The row index is the offset below the header divided by the row height: header 24,
            // rows 20 and Y 75 give (75 - 0 - 24) / 20 = 2. Indexes at or beyond the row count are
            // ignored.
            if (_Grid.Rows != null && _Grid.Rows.Count > ((e.Y - _Grid.GridLocation.Y - _Grid.ColumnHeight) / _Grid.RowHeight))
            {
                int rowSelectedIndex;
                rowSelectedIndex = (e.Y - _Grid.GridLocation.Y - _Grid.ColumnHeight) / _Grid.RowHeight;
                if (_Grid.RowSelectedIndex != rowSelectedIndex)
                {
                    // A press assigns the property, while a drag calls SetRowSelectedIndex, so the
                    // CodeSelectChanged path is kept for real selections.
                    if (invokeEvent)
                    {
                        _Grid.RowSelectedIndex = rowSelectedIndex;
                    }
                    else
                    {
                        _Grid.SetRowSelectedIndex(rowSelectedIndex);
                    }

                    // Redraws without re-sorting; only the highlight changed.
                    this.InvokeDrawData(false, false);
                }
            }
        }

        public override void OnMouseUp(object sender, MouseEventArgs e)
        {
            base.OnMouseUp(sender, e);

            if (_Grid == null)
            {
                return;
            }
            // A header press without drag: only orderable, ungrouped columns sort, and sorting by
            // a column always ends customer order.
            if (_ColumnOrderChanging)
            {
                if (_ColumnSelected.CanOrder && !this._ColumnSelected.ContainSubColumns)
                {
                    this._CustomerOrder = false;
                    if (_Grid.SortColumnName == _ColumnSelected.Name)
                    {
                        // Clicking the current sort column flips the direction. A new column
                        // starts at StorUp, which GetGridSortInfo maps to RadixDesc, so the first
                        // click on a column sorts descending.
                        _Grid.StorType = (_Grid.StorType == EStorType.StorDown ? EStorType.StorUp : EStorType.StorDown);
                    }
                    else
                    {
                        _Grid.SortColumnName = _ColumnSelected.Name;
                        _Grid.StorType = EStorType.StorUp;
                    }

                    // The sort field and mode must be re-derived before DoOrder reads them.
                    GetGridSortInfo();  // 注意，报价列表排序是用户修改行为
                    // After a new sort the view returns to the top, and the scroll bar follows.
                    this._SerialNumber = 0;

                    if (_VScrollEnable)
                    {
                        vScroll.SetPostion(_SerialNumber);
                    }

                    DoOrder();
                    _Grid.DataSource = BuildDataSource();   // 如果没有此行，会导致鼠标第一次点击列标题翻转排序方向无效。

                    // With rows present, the selection is reset to the first row through Invoke,
                    // with reset forced to true.
                    if (_Codes.Count > 0)
                    {
                        if (ParentControl != null && ParentControl.IsHandleCreated)
                        {
                            try
                            {
                                ParentControl.Invoke(new Action<bool>((bool reset) =>
                                {
                                    SetRowSelectedIndex(reset);
                                }), true);
                            }
                            catch (Exception ex)
                            {
                                LogUtilities.LogMessage(string.Format("{0}, error:{1}", GetType().Name, ex.ToString()));
                            }
                        }
                    }

                    DoDraw(false);
                }
            }
            else if (_ColumnSequenceChanging)
            {
                // Commits the dragged column into its new place and rebuilds the column layout.
                _Grid.ColumnSequenceChange(false, _ColumnSelected, e.Location);
                _Grid.RefreshAllColumns();
                this.InvalidateRegion(this);
            }
            else if (!_ColumnWidthChanging && _CustOrderChanging)
            {
                // 排序位置确有改动时才更新
                if (_Grid.SelectedCode != _CustOrderChangeCode)
                {
                    // Example with members [A,B,C,D], _SerialNumber 0, B dragged to row 3:
                    // removing B gives [A,C,D], and inserting at 0 + 3 gives [A,C,D,B]. The same
                    // absolute index goes to BlockService.MoveBlockDetails so the stored block
                    // order matches.
                    lock (_CodeLocker)
                    {
                        //删除旧记录位置
                        _SectorElementCache.Remove(_CustOrderChangeCode);
                        //插入修改位置
                        _SectorElementCache.Insert(_SerialNumber + _Grid.RowSelectedIndex, _CustOrderChangeCode);

                        // The move is keyed by the stock code field of the dragged entry, not by
                        // its internal code.
                        String Instrument = DllImportHelper.GetFieldDataString(_CustOrderChangeCode, FieldIndex.StockCode);
                        BlockService.MoveBlockDetails(_SectorID, Instrument, _SerialNumber + _Grid.RowSelectedIndex);
                    }
                    // Keeps the moved entry selected at its new row.
                    _Grid.SelectedCode = _CustOrderChangeCode;
                    this.DoDraw(false);
                }

                //解锁
                if (ParentControl is CtrlCommon)
                {
                    (ParentControl as CtrlCommon).LockContainer = null;
                    // Releases the container lock taken at mouse down, then returns focus to this
                    // container.
                    if (ParentControl is CtrlCommon)
                    {
                        (ParentControl as CtrlCommon).SetFocuse(this);
                    }
                }
            }
            // Every drag state ends at mouse up, including a reorder or a cancelled sort.
            _ColumnOrderChanging = false;
            _ColumnSequenceChanging = false;
            _ColumnWidthChanging = false;
            _CustOrderChanging = false;
        }

        public override bool OnMouseWheel(object sender, MouseEventArgs e)
        {
            // With a vertical bar, the wheel goes to the bar, whose PositionChanged event then
            // moves the page.
            if (_VScrollEnable)
            {
                vScroll.OnMouseWheel(sender, e);
            }
            else
            {
                // Without a bar, each wheel notch moves three rows. Example with 100 codes and
                // page size 20: scrolling down from 78 gives 100 - 78 - 3 = 19, not above 20, so
                // the page snaps to 80, the last full page. Scrolling up from 2 stops at 0.
                int serialNumber = _SerialNumber;
                if (e.Delta > 0)
                {
                    serialNumber = _SerialNumber - 3 > 0 ? _SerialNumber - 3 : 0;
                }
                else
                {
                    if (_TotalCount - _SerialNumber > _Grid.PageSize)
                    {
                        serialNumber = _TotalCount - _SerialNumber - 3 > _Grid.PageSize ? _SerialNumber + 3 : _TotalCount - _Grid.PageSize;
                    }
                }

                if (serialNumber != _SerialNumber)
                {
                    _SerialNumber = serialNumber;
                    this.DoDraw(false);

                    // Records the moment of the change and starts the pause timer, so news
                    // requests wait until the wheel stops.
                    _InfoMineRequestTime = DateTime.Now;
                    if (!_InfoMineRequestTimer.Enabled)
                    {
                        _InfoMineRequestTimer.Start();
                    }
                }
            }
            // The wheel is reported handled in every case.
            return true;
        }

        public override bool OnKeyDown(object sender, KeyEventArgs e)
        {
            base.OnKeyDown(sender, e);

            if (_Grid == null)
            {
                return false;
            }

            // Ctrl+Q edits the tag of the selected code in a modal form, then redraws so the tag
            // column shows the new content.
            if (Control.ModifierKeys == (Keys.Control) && e.KeyCode == Keys.Q)
            {
                if (_Grid.SelectedCode > 0)
                {
                    frmStockTagText frm = new frmStockTagText();
                    frm.SetCode(_Grid.SelectedCode);
                    string instrument = Dc.GetFieldDataString(_Grid.SelectedCode, FieldIndex.StockName);
                    frm.Text = instrument.ToString();
                    string tag = Dc.GetFieldDataString(_Grid.SelectedCode, FieldIndex.StockTagContent);
                    frm.SetTagContent(tag.ToString());
                    frm.ShowDialog();
                    frm.Dispose();
                    frm = null;
                    this.DoDraw(true);
                    return true;
                }
                return false;
            }

            switch (e.KeyData)
            {
                case Keys.Left:
                    // Left and Right shift the visible columns; when the grid cannot shift any
                    // more, the horizontal thumb is pushed to its start or end instead.
                    if (_Grid.LeftRightKeyDown(-1))
                    {
                        if (_HScrollEnable)
                        {
                            hScroll.Move();
                        }
                        this.InvalidateRegion(this);
                    }
                    else if (_HScrollEnable && hScroll.SetThumbRectToStart())
                    {
                        this.InvalidateRegion(this);
                    }
                    return true;
                case Keys.Right:
                    if (_Grid.LeftRightKeyDown(1))
                    {
                        if (_HScrollEnable)
                        {
                            hScroll.Move();
                        }
                        this.InvalidateRegion(this);
                    }
                    else if (_HScrollEnable && hScroll.SetThumbRectToEnd())
                    {
                        this.InvalidateRegion(this);
                    }
                    return true;
                case Keys.Up:
                    // Up and Down move one row, and PageUp and PageDown move a full page;
                    // RowDataScroll decides whether the selection or the page moves.
                    this.RowDataScroll(-1);
                    return true;
                case Keys.Down:
                    this.RowDataScroll(1);
                    return true;
                case Keys.PageUp:
                    this.RowDataScroll(-_Grid.PageSize);
                    return true;
                case Keys.PageDown:
                    this.RowDataScroll(_Grid.PageSize);
                    return true;
                case Keys.Enter:
                    // Enter opens the selected row without the ratio-report mapping, because there
                    // is no click position.
                    this.StockSelected();
                    return true;
            }
            return false;
        }

        public override bool OnKeyUp(object sender, KeyEventArgs e)
        {
            base.OnKeyUp(sender, e);

            if (_Grid == null)
            {
                return false;
            }
            switch (e.KeyData)
            {
                case Keys.PageDown:
                case Keys.PageUp:
                case Keys.Down:
                case Keys.Up:
                    // After keyboard paging ends on key up, the pause timer starts; its tick also
                    // checks _KeyChangingPage, so held keys never trigger requests.
                    if (_KeyChangingPage)
                    {
                        _KeyChangingPage = false;

                        _InfoMineRequestTime = DateTime.Now;
                        if (!_InfoMineRequestTimer.Enabled)
                        {
                            _InfoMineRequestTimer.Start();
                        }
                    }
                    return true;
                case Keys.Insert:
                    // Insert and Delete pass the selected code to the two user-security calls,
                    // only when a row is selected.
                    if (_Grid != null && _Grid.RowSelectedIndex != -1)
                    {
                        Dc.AddUserSecurity("0.U", _Grid.SelectedCode);
                    }
                    return true;
                case Keys.Delete:
                    if (_Grid != null && _Grid.RowSelectedIndex != -1)
                    {
                        Dc.DeleteUserSecurity("0.U", _Grid.SelectedCode);
                    }
                    return true;
            }
            return false;
        }

        // 自定义栏目通知时Grid刷新
        public override void OnCustomBlockElementUpdated(string blockId, List<string> lstUpdCodes, List<string> lstDelCodes)
        {
            // Only updates of the customer hold-stock block cause a redraw, and only when the grid
            // has members; the list is not re-sorted or fetched again.
            if (DataCenterCore.IsCustomerHoldStockBlock(blockId) && _Grid != null
                && ParentControl != null && ParentControl.IsHandleCreated
                && _SectorElementCache != null && _SectorElementCache.Count > 0)
            {
                try
                {
                    ParentControl.Invoke(new Action<bool>(
                       (args) =>
                       {
                           DoDraw(args);
                       }), true);
                }
                catch (Exception ex)
                {
                    LogUtilities.LogMessage(string.Format("{0}, error:{1}", GetType().Name, ex.ToString()));
                }
            }
            base.OnCustomBlockElementUpdated(blockId, lstUpdCodes, lstDelCodes);
        }

        public override void StartWorkThread()
        {
            // These only let the loops do work again; the threads themselves must already exist
            // via CreateWorkThread.
            _DrawThreadWorking = true;
            _OrderThreadWorking = true;
            _RequestInfoMineWorking = true;
        }

        public override void StopWorkThread()
        {
            // The threads keep sleeping and looping; DestroyWorkThread is what ends them.
            _DrawThreadWorking = false;
            _OrderThreadWorking = false;
            _RequestInfoMineWorking = false;
        }

        #endregion

        public void SetGridCloumnHeadFont(Font font)
        {
            if (_Grid != null)
            {
                _Grid.ColumnTitleFont = font;
            }
        }

        private void SetGridColumn(List<GridColumn> columns, bool isReset)
        {
            // The new columns replace the old set before the sort is chosen, so the sort column
            // name is checked against the new set.
            _Grid.Columns = columns;
            if (isReset)
            {
                //重置表头时，如果为客户板块则启用客户排序，反之则按照配置排序
                if (DataCenterCore.IsCustomerBlock(_SectorID))
                {
                    // A reset of the header re-applies customer order for customer blocks; for
                    // other blocks it restores the config's sort column and direction.
                    SetUseCustomerOrder();
                }
                else
                {
                    _CustomerOrder = false;
                    _Grid.SortColumnName = _GridCfg.SortCol;
                    _Grid.StorType = _GridCfg.StorType;
                }
            }
            else
            {
                bool existSortColumn = true;
                foreach (var col in columns)
                {
                    if (col.Name == _Grid.SortColumnName)
                    {
                        existSortColumn = false;
                        break;
                    }
                }

                if (existSortColumn && !_CustomerOrder)
                {
                    _Grid.SortColumnName = "StockCode";
                    _Grid.StorType = EStorType.StorDown;
                }
            }
            // The sort info is re-derived from whatever the branches left, and DrawReportForm2
            // then re-sorts and redraws.
            GetGridSortInfo();
            this.DrawReportForm2();
        }

        /// <summary>
        /// 设置报价排序
        /// </summary>
        /// <param name="sortColumnName">按此列排序；若为"CustomerOrder"则为客户排序。</param>
        /// <param name="sortMode"></param>
        public void SetGridSortInfo(String sortColumnName, SortMode sortMode)
        {
            // The sentinel is matched ignoring case, and it switches to customer order without
            // touching the grid's direction.
            if (CustomerOrderFlag.Equals(sortColumnName, StringComparison.OrdinalIgnoreCase))
            {
                this.SetUseCustomerOrder();
            }
            else
            {
                _CustomerOrder = false;

                // Matching searches AllColumns ignoring case. An unknown name leaves the previous
                // sort column in place, although customer order has already been turned off.
                if (_GridCfg != null && _Grid.AllColumns != null)
                {
                    GridColumn gridcolumn = null;
                    // 遍历所有列
                    foreach (var col in _Grid.AllColumns)
                    {
                        if (String.Equals(col.Name, sortColumnName, StringComparison.OrdinalIgnoreCase))
                        {
                            gridcolumn = col;
                            break;
                        }
                    }

                    if (gridcolumn != null)
                    {
                        _Grid.SortColumnName = gridcolumn.Name;
                        _SortFieldIndex = gridcolumn.BindIndex;
                        _SortMode = sortMode;
                        // RadixAsc maps to StorDown and RadixDesc to StorUp, the inverse of
                        // GetGridSortInfo; any other mode keeps the grid's direction while
                        // _SortMode stores the given value.
                        if (_SortMode == SortMode.RadixAsc)
                        {
                            _Grid.StorType = EStorType.StorDown;
                        }
                        else if (_SortMode == SortMode.RadixDesc)
                        {
                            _Grid.StorType = EStorType.StorUp;
                        }
                    }
                }
            }
            // Applies the new sort at once by re-sorting and redrawing.
            this.DrawReportForm2();
        }

        public void SetGridRowHeight(int height)
        {
            if (_Grid != null)
            {
                _Grid.RowHeight = height;
            }
        }

        public void SetGridRedCode(List<int> codes)
        {
            if (_Grid != null)
            {
                if (codes == null)
                {
                    // The grid always gets its own copy, and a null list clears the red codes.
                    _Grid.RedCodes = new List<int>(0);
                }
                else
                {
                    _Grid.RedCodes = new List<int>(codes);
                }
            }
        }

        public void SetGridBlueCode(List<int> codes)
        {
            // The flag is set even without a grid, but the list is stored only when a grid exists.
            _UserCustBlueCodes = true;

            if (_Grid != null)
            {
                if (codes == null)
                {
                    _CustHoldStock = new List<int>(0);
                }
                else
                {
                    _CustHoldStock = new List<int>(codes);
                }
            }
        }

        public void SetSerialNumber(int serialNumber)
        {
            // Takes effect on the next BuildDataSource; nothing is redrawn here.
            _SerialNumber = serialNumber;
        }

        public void SetTopCode(int code)
        {
            // Read by BuildDataSource on each build; 0 removes the pin.
            _CodeOnTop = code;
        }

        protected void CreateWorkThread()
        {
            string msg = "@@@@@@@@@@@@@";
            // Only missing threads are created, so repeated calls do not start duplicates.
            // Background threads do not keep the process alive.
            if (_OrderThread == null)
            {
                _OrderThread = new Thread(new ThreadStart(DoOrderWork));
                _OrderThread.Name = "QuoteReport_OrderThread";
                _OrderThread.IsBackground = true;
                // The loop after Start spins until the thread reports alive, so the method returns
                // only after each new thread is running.
                _OrderThread.Start();
                while (!_OrderThread.IsAlive) ;
                msg = msg + "_OrderThread Start  ";
            }
            if (_DrawThread == null)
            {
                _DrawThread = new Thread(new ThreadStart(DoDrawWork));
                _DrawThread.Name = "QuoteReport_DrawThread";
                _DrawThread.IsBackground = true;
                _DrawThread.Start();
                while (!_DrawThread.IsAlive) ;
                msg = msg + "_DrawThread Start  ";
            }
            if (_RequestInfoMineThread == null)
            {
                _RequestInfoMineThread = new Thread(new ThreadStart(DoRequestInfoMineWork));
                _RequestInfoMineThread.Name = "QuoteReport_RequestInfoMineThread";
                _RequestInfoMineThread.IsBackground = true;
                _RequestInfoMineThread.Start();
                while (!_RequestInfoMineThread.IsAlive) ;
                msg = msg + "_RequestInfoMineThread Start  ";
            }
            msg = msg + "@@@@@@@@@@@@@";
        }

        protected void DoOrderWork()
        {
            try
            {
                // The flag starts set, so the first pass with work enabled sorts at once.
                _ThreadDoOrderFlag = true;
                while (true)
                {
                    if (_OrderThreadWorking)
                    {
                        // A re-sort also runs while changed-cell data is pending, because changed
                        // values can change the order.
                        if (this._ThreadDoOrderFlag || _DarkBackground.Count > 0)
                        {
                            _ThreadDoOrderFlag = false;
                            DoOrder();
                        }
                    }
                    // The loop ends only by exception. An abort from DestroyWorkThread is not
                    // logged, while any other exception is logged and stops the sorting for good.
                    Thread.Sleep(_OrderThreadInterval);
                }
            }
            catch (Exception ex)
            {
                if (!(ex is ThreadAbortException))
                {
                    LogUtilities.LogMessage("报价列表排序出错：" + ex.ToString());
                }
            }
        }

        protected void DoDrawWork()
        {
            try
            {
                bool theFirstTime = true;
                while (true)
                {
                    // 审慎看待时间间隔
                    Thread.Sleep(_DrawThreadInterval);
                    // The loop sleeps before each check, so the first draw comes at least one
                    // interval after start.
                    if (_DrawThreadWorking)
                    {
                        // While changes are pending it redraws every pass and asks the order
                        // thread to re-sort. Example: changes at one pass draw; at the next pass
                        // with none pending, theFirstTime is still true, so one last draw lets
                        // highlights fade; later passes do nothing.
                        if (_DarkBackground.Count > 0 || _LightBackground.Count > 0)
                        {
                            this._ThreadDoOrderFlag = true;
                            theFirstTime = true;
                            this.DoDraw(true);
                        }
                        else
                        {
                            if (theFirstTime)
                            {
                                theFirstTime = false;
                                this.DoDraw(true);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (!(ex is ThreadAbortException))
                {
                    LogUtilities.LogMessage("报价列表绘图输出出错：" + ex.ToString());
                }
            }
        }

        /// <summary>
        /// 报价列表新闻、公告等信息地雷请求线程
        /// </summary>
        protected void DoRequestInfoMineWork()
        {
            // The first request is sent only after one full interval, five minutes, has passed.
            try
            {
                while (true)
                {
                    Thread.Sleep(_RequestInfoMineThreadInterval);
                    if (_RequestInfoMineWorking)
                    {
                        DoRequsetInfoMine();
                    }
                }
            }
            catch (Exception ex)
            {
                if (!(ex is ThreadAbortException))
                {
                    LogUtilities.LogMessage("报价列表新闻、公告等信息地雷请求出错：" + ex.ToString());
                }
            }
        }

        public void DestroyWorkThread()
        {
            string msg = "##############";
            if (_OrderThread != null)
            {
                // Abort followed by Join waits for each loop to end before its reference is
                // cleared, so CreateWorkThread can create it again.
                _OrderThread.Abort();
                _OrderThread.Join();
                _OrderThread = null;
                msg = msg + "_OrderThread stop  ";
            }
            if (_DrawThread != null)
            {
                _DrawThread.Abort();
                _DrawThread.Join();
                _DrawThread = null;
                msg = msg + "_DrawThread stop  ";
            }
            if (_RequestInfoMineThread != null)
            {
                _RequestInfoMineThread.Abort();
                _RequestInfoMineThread.Join();
                _RequestInfoMineThread = null;
                msg = msg + "_RequestInfoMineThread stop  ";
            }
            msg = msg + "##############";
        }

        public override void ContainerLoadOut()
        {
            // The loops are paused, not ended; Dispose ends them.
            StopWorkThread();
            base.ContainerLoadOut();
        }

        [Obsolete("现在由设置板块ID来调用并绘制ReportForm，外部不在需要。")]
        public void DrawReportForm()
        {
        }

        private void DrawReportForm2()
        {
            // Sorting comes first so _TotalCount is current when the scroll range is set, then the
            // columns are synced to the horizontal bar, and the page is drawn.
            DoOrder();
            if (_VScrollEnable)
            {
                vScroll.SetScrollData(_Grid.PageSize, _TotalCount);
                vScroll.SetPostion(_SerialNumber);
            }
            if (_HScrollEnable)
            {
                hScroll.SetThumbRectBack(_Grid.Columns);
            }
            DoDraw(false);
        }

        private void InitGrid(String sectorType)
        {
            // The grid and its selection handler are created once; later calls only reload the
            // config and replace its columns and sort.
            if (_Grid == null)
            {
                _Grid = new ReportGrid();
                _Grid.Border = 1;
                _Grid.ColumnTitleFont = QuoteFontManager.CurrentQuoteFont.Font12;
                _Grid.Font = QuoteFontManager.CurrentQuoteFont.Font10;
                _Grid.BoldFont = QuoteFontManager.CurrentQuoteFont.Font10B;
                _Grid.GridLocation = new Point(0, 0);

                this._Grid.CodeSelectChanged += new ReportGrid.CodeSelectChangedHandler(Grid_CodeSelectChanged);
                this._Grid.ReportCaption = "报价";
            }

            // The config is looked up by sector type and this container's report type.
            this._GridCfg = ReportConfigMananger.GetInstance().GetReportConfig(sectorType, this._ReportType);

            if (_GridCfg != null)
            {
                _Grid.Columns = _GridCfg.ColSelected;
                _Grid.SortColumnName = _GridCfg.SortCol;
                _Grid.StorType = _GridCfg.StorType;
                _Grid.ColumnSequenceCanChange = _GridCfg.ColumnSequenceCanChange;
                _Grid.ReportCaption = _GridCfg.ReportCaption;
                // The sort field and mode follow the config's sort column, so the next DoOrder
                // uses it.
                GetGridSortInfo();
            }
            else
            {
                _Grid.Columns = new List<GridColumn>();
            }
        }

        private void InitScroll()
        {
            if (_VScrollEnable)
            {
                // Each bar is added to Charts, which DrawBackground draws after the grid, and its
                // position events drive paging or column shifting.
                vScroll = new VScrollContainer();
                vScroll.Step = 3;
                vScroll.PositionChanged += new VScrollContainer.PositionChangedHandle(vScroll_PositionChanged);
                this.Charts.Add(vScroll);
            }

            if (_HScrollEnable)
            {
                hScroll = new HScrollContainer1();
                hScroll.PositionChanged += new HScrollContainer1.PositionChangedHandle(hScroll_PositionChanged);
                this.Charts.Add(hScroll);

                // The horizontal bar is told about the current columns.
                hScroll.SetColumnMessage(_Grid.Columns);
            }
        }
        private void CreateContextMenuStrip()
        {
            // Two items: open the column-setting dialog, and restore the default columns.
            _menuStrip = new ContextMenuStrip();
            _menuStrip.Items.Add("设置指标", null, new EventHandler(_ContextMenu_OpenSetGridColumnForm));
            _menuStrip.Items.Add("恢复默认指标", null, new EventHandler(_ContextMenu_RestGridColumn));
        }

        private void CreateNewsListTip()
        {
            // The popup and its content control are built together once; closing reopens hover
            // tips through TipsControlHost_Closed.
            if (_PopupNewsListHost == null)
            {
                _UCNewsTip = new UCNewsTip();
                _UCNewsTip.ShowDateFlag = true;
                _UCNewsTip.ShowTimeFlag = true;
                _PopupNewsListHost = new PopupNewsListHost(_UCNewsTip);
                _PopupNewsListHost.Closed += new ToolStripDropDownClosedEventHandler(TipsControlHost_Closed);
            }
        }

        private void CreateInfoTip()
        {
            if (_PopupInfoTipHost == null)
            {
                _UCInfoTip = new UCInfoTip();
                _PopupInfoTipHost = new PopupInfoTipHost(_UCInfoTip);
                _PopupInfoTipHost.Closed += new ToolStripDropDownClosedEventHandler(TipsControlHost_Closed);
            }
        }
        #region RightClick事件列表
        // 注意跟 OpenSetGridColumnForm 方法签名的区别
        private void _ContextMenu_OpenSetGridColumnForm(object sender, EventArgs e)
        {
            OpenSetGridColumnForm();
        }

        private void _ContextMenu_RestGridColumn(object sender, EventArgs e)
        {
            // The config is reloaded from its source first so the reset starts from the stored
            // defaults, then SetGridColumn applies it with reset semantics.
            ReportConfigMananger.GetInstance().ReloadConfig();
            _GridCfg = ReportConfigMananger.GetInstance().ResetReportConfig(_SectorType, _ReportType);
            SetGridColumn(_GridCfg.ColSelected, true);
        }

        #endregion
        public void SetMenuHelperStrip(String menuModel)
        {
            // The menu helper and its handlers are set up once; the menu itself is rebuilt for the
            // given model on each call.
            if (_MenuHelper == null)
            {
                _MenuHelper = new Service.MenuHelper();
                _MenuHelper.ExpertAllData += new EventHandler(_MenuHelper_ExpertAllData);
                _MenuHelper.OnTagStockCompleted += new EventHandler(_MenuHelper_OnTagStockCompleted);
                _MenuHelper.StockSearch += new EventHandler(_MenuHelper_StockSearch);
                _MenuHelper.MultiStock += new EventHandler(_MenuHelper_MultiStock);
            }
            _MenuItemList = _MenuHelper.GetReportFormMenu(0, menuModel);
        }

        /// <summary>网格当前的排序字段与方式</summary>
        public void GetGridSortInfo(out FieldIndex sortField, out SortMode sortMode)
        {
            // The values are re-derived from the grid before they are returned, so they reflect
            // any header click.
            GetGridSortInfo();
            sortField = _SortFieldIndex;
            sortMode = _SortMode;
        }

        private void GetGridSortInfo()
        {
            // Without a sort column, StockId is used. StorDown maps to RadixAsc and StorUp to
            // RadixDesc; any other value means SortMode.None.
            GridColumn c = _Grid.SortColumn;
            _SortFieldIndex = FieldIndex.StockId;
            if (c != null)
            {
                _SortFieldIndex = c.BindIndex;
            }
            _SortMode = SortMode.None;

            if (_Grid.StorType == EStorType.StorDown)
            {
                _SortMode = SortMode.RadixAsc;
            }
            else if (_Grid.StorType == EStorType.StorUp)
            {
                _SortMode = SortMode.RadixDesc;
            }
        }

        private void _MenuHelper_StockSearch(object sender, EventArgs e)
        {
            // A modal search dialog; the chosen code is handled by
            // searchForm_SecurityCodeSelected.
            SecurityKeyForm searchForm = new SecurityKeyForm();
            searchForm.SecurityCodeSelected += searchForm_SecurityCodeSelected;
            searchForm.TopMost = true;
            searchForm.StartPosition = FormStartPosition.CenterParent;

            searchForm.ShowDialog();
        }

        void searchForm_SecurityCodeSelected(object sender, SecurityKeySelectedEventArgs e)
        {
            int index = -1;
            lock (_CodeLocker)
            {
                // A code not in the current list is ignored; otherwise its row becomes the top of
                // the page and is selected.
                index = _Codes.IndexOf(e.Code);
            }
            if (index == -1)
            {
                return;
            }
            _SerialNumber = index;
            _Grid.SelectedCode = e.Code;

            OnGridRowDataScrolled();
            this.DoDraw(true);
        }

        private void _MenuHelper_OnTagStockCompleted(object sender, EventArgs args)
        {
            // Tagging can change what the tag column shows, so the list is re-sorted and redrawn
            // on the UI thread.
            if (ParentControl != null && ParentControl.IsHandleCreated)
            {
                try
                {
                    ParentControl.Invoke(new Action<int>((int i) =>
                    {
                        this.DrawReportForm2();
                    }), 0);
                }
                catch (Exception ex)
                {
                    LogUtilities.LogMessage(string.Format("{0}, error:{1}", GetType().Name, ex.ToString()));
                }
            }
        }

        private void _MenuHelper_ExpertAllData(object sender, EventArgs args)
        {
            // A subscriber to ExportData takes over the export; otherwise the built-in Excel
            // export runs.
            if (this.ExportData != null)
            {
                this.ExportData(sender, args);
            }
            else
            {
                // 未指定导出方式时由容器自行导出
                this.ExportDataToExcel();
            }
        }

        private void _MenuHelper_MultiStock(object sender, EventArgs e)
        {
            if (this.MultiStock != null)
            {
                this.MultiStock(sender, e);
            }
        }

        void Grid_CodeSelectChanged(int codeSelect)
        {
            // Passes the grid's selection change on to this container's subscribers.
            if (CodeSelectChanged != null)
            {
                CodeSelectChanged(codeSelect);
            }
        }

        /// <summary>
        /// 判断鼠标是否在某列的调整列宽区域
        /// </summary>
        /// <param name="e">鼠标坐标信息</param>
        /// <param name="columnSelected">调整列宽的列</param>
        /// <returns></returns>
        protected bool MouseInColumnWidthChangeRegion(MouseEventArgs e, ref GridColumn columnSelected)
        {
            // A width handle is a strip Border+5 scaled pixels wide that starts at the column's
            // right edge. For grouped headers, the last sub-column's handle uses the parent's
            // position and the full header height, and the others cover only the sub-header band.
            // Hidden or fixed-width columns never match.
            if (_Grid.Columns != null)
            {
                for (int i = 0; i < _Grid.Columns.Count; i++)
                {
                    var col = _Grid.Columns[i];
                    if (col.Display && col.CanWidthChange)
                    {
                        if (col.ContainSubColumns)
                        {
                            for (int j = 0; j < col.SubColumns.Count; j++)
                            {
                                var subCol = col.SubColumns[j];
                                if (subCol.Display)
                                {
                                    Size s = new Size();
                                    Rectangle r = new Rectangle();
                                    s.Width = this._Grid.Border + QuoteFontManager.Caculate_Dpi_PX(5);
                                    if (j == col.SubColumns.Count - 1)
                                    {
                                        s.Height = this._Grid.ColumnHeight;
                                        r.Location = col.HeadLocation;
                                    }
                                    else
                                    {
                                        s.Height = col.SubColumnsHeight;
                                        r.Location = subCol.HeadLocation;
                                    }
                                    r.Size = s;
                                    if (r.Contains(e.X, e.Y))
                                    {
                                        columnSelected = subCol;
                                        return true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            Size s = new Size();
                            s.Width = this._Grid.Border + QuoteFontManager.Caculate_Dpi_PX(5);
                            s.Height = this._Grid.ColumnHeight;

                            Rectangle r = new Rectangle(_Grid.Columns[i].HeadLocation, s);
                            if (r.Contains(e.X, e.Y))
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
        /// 判断鼠标是否在某列的区域内
        /// </summary>
        /// <param name="e">鼠标坐标信息</param>
        /// <param name="columnSelected">鼠标所在的列</param>
        /// <returns></returns>
        protected bool MouseInColumnRegion(MouseEventArgs e, ref GridColumn columnSelected)
        {
            // The header press area is the column width minus the right 5 scaled pixels, ending at
            // the right edge. For a grouped column, the parent's area is the header height minus
            // the sub-header band, and each sub-column matches within the band.
            if (_Grid.Columns != null)
            {
                for (int i = 0; i < _Grid.Columns.Count; i++)
                {
                    var col = _Grid.Columns[i];
                    if (col.Display)
                    {
                        if (MouseIsInRegion(col.HeadLocation.X - (col.ColumnWidth - QuoteFontManager.Caculate_Dpi_PX(5)),
                            col.HeadLocation.Y,
                            col.ColumnWidth - QuoteFontManager.Caculate_Dpi_PX(5),
                            col.ContainSubColumns ? _Grid.ColumnHeight - col.SubColumnsHeight : _Grid.ColumnHeight,
                            e.Location))
                        {
                            columnSelected = col;
                            return true;
                        }
                        if (col.ContainSubColumns)
                        {
                            for (int j = 0; j < col.SubColumns.Count; j++)
                            {
                                var subCol = col.SubColumns[j];
                                if (subCol.Display)
                                {
                                    if (MouseIsInRegion(subCol.HeadLocation.X - (subCol.ColumnWidth - QuoteFontManager.Caculate_Dpi_PX(5)),
                                        subCol.HeadLocation.Y,
                                        subCol.ColumnWidth - QuoteFontManager.Caculate_Dpi_PX(5),
                                        col.SubColumnsHeight,
                                        e.Location))
                                    {
                                        columnSelected = subCol;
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
        /// 鼠标是否在行数据区域内
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        protected bool MouseInRowDataRegion(MouseEventArgs e)
        {
            // Y must be strictly below the header, and the computed row must exist. With header
            // 24, row height 20 and 3 rows, Y 80 gives row 2 (true) and Y 90 gives row 3 (false).
            if (_Grid.Rows != null)
            {
                if (e.Y > _Grid.GridLocation.Y + _Grid.ColumnHeight)
                {
                    int rowSelectedIndex = (e.Y - _Grid.GridLocation.Y - _Grid.ColumnHeight) / _Grid.RowHeight;
                    if (rowSelectedIndex < _Grid.Rows.Count)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        protected bool MouseInColumnTipsRegion(MouseEventArgs e)
        {
            // The whole header cell of a column with ShowTip counts; a hit opens the info popup 5
            // pixels from the cursor as a side effect.
            for (int i = 0; i < _Grid.Columns.Count; i++)
            {
                var column = _Grid.Columns[i];
                Rectangle rect;
                if (column.ContainSubColumns == true)
                {
                    rect = new Rectangle(column.HeadLocation.X - column.ColumnWidth, column.HeadLocation.Y, column.ColumnWidth, column.ColumnHeight - column.SubColumnsHeight);
                }
                else
                {
                    rect = new Rectangle(column.HeadLocation.X - column.ColumnWidth, column.HeadLocation.Y, column.ColumnWidth, _Grid.ColumnHeight);
                }

                if (column.ShowTip && rect.Contains(e.Location))
                {
                    CreateInfoTip();
                    // The host flag is cleared while a popup shows; TipsControlHost_Closed sets it
                    // again.
                    CtrlCommon.SetFlagChanged(false);

                    _PopupInfoTipHost.Show(ParentControl, e.X + 5, e.Y + 5);
                    return true;
                }
            }
            return false;
        }

        protected bool MouseInColumnHelpButtonRegion(MouseEventArgs e)
        {
            for (int i = 0; i < _Grid.Columns.Count; i++)
            {
                var column = _Grid.Columns[i];

                // The button area is the help image's size, placed 3 pixels left of the column's
                // right edge and 3 pixels down; only columns with a help id count.
                Rectangle rect = new Rectangle(column.HeadLocation.X - Dc.HelpBtn_01_Image.Width - 3, column.HeadLocation.Y + 3, Dc.HelpBtn_01_Image.Width, Dc.HelpBtn_01_Image.Height);

                if (!String.IsNullOrEmpty(column.HelpButtonID) && rect.Contains(e.Location))
                {
                    _ColumnHelp = column;
                    return true;
                }
            }
            return false;
        }

        protected bool MouseInTipsRegion(MouseEventArgs e)
        {
            if (_Grid.Columns != null)
            {
                for (int i = 0; i < _Grid.Columns.Count; i++)
                {
                    var column = _Grid.Columns[i];
                    // For the column bound to 9001, the news popup opens only when it is hidden or
                    // the row changed, which avoids reopening it on every move.
                    if ((int)column.BindIndex == 9001) //资讯显示列
                    {
                        int rowIndex = CheckTipsRegion(e, column);
                        if (rowIndex != -1)
                        {
                            // 状态的变化：_PopupNewsListHost.Visible是否等于false   或  rowIndex是否更改
                            if (_PopupNewsListHost == null || !this._PopupNewsListHost.Visible || rowIndex != _TipsRowIndex)
                            {
                                // The row is remembered so moves within the same row keep the
                                // popup as it is.
                                _TipsRowIndex = rowIndex;
                                ShowTips(e, _TipsRowIndex, column);
                            }
                            return true;
                        }

                    }
                    else if (column.BindIndex == FieldIndex.StockTag)
                    {
                        // For the tag column, every hit calls ShowTips again.
                        int rowIndex = CheckTipsRegion(e, column);
                        if (rowIndex != -1)
                        {
                            _TipsRowIndex = rowIndex;
                            ShowTips(e, _TipsRowIndex, column);
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 检测是否属于显示REPORT区域(注意：！！！！和_Grid里面判断显示区域不完全相同，于columnWidth,BorderWidth有关联！！！！）
        /// </summary>
        /// <param name="e"></param>
        /// <param name="tipsColumn">需要检测的列</param>
        /// <returns>是否显示的行索引</returns>
        private int CheckTipsRegion(MouseEventArgs e, GridColumn tipsColumn)
        {
            // The hot spot is a 10-pixel-tall strip near the bottom of the row. With header 24,
            // row height 20 and grid at 0, row 2 starts at 64 and the strip covers 70 to 79,
            // across the column's full width. It returns -1 when there are no rows or the row is
            // out of range.
            int rowIndex = (e.Y - _Grid.GridLocation.Y - _Grid.ColumnHeight) / _Grid.RowHeight;
            if (_Grid.Rows == null)
            {
                return -1;
            }
            if (rowIndex < _Grid.Rows.Count && rowIndex >= 0)
            {
                Rectangle rect = new Rectangle();
                rect.X = tipsColumn.HeadLocation.X - tipsColumn.ColumnWidth;
                rect.Width = tipsColumn.ColumnWidth;
                rect.Height = 10;
                rect.Y = rowIndex * _Grid.RowHeight + _Grid.ColumnHeight + _Grid.GridLocation.Y + (_Grid.RowHeight - rect.Height) - 4;
                if (rect.Contains(e.Location))
                {
                    return rowIndex;
                }
            }
            return -1;
        }

        private void ShowTips(MouseEventArgs e, int tipsRowIndex, GridColumn tipsColumn)
        {
            // The popup lists company news and latest notices published on or after the code's
            // trade date, and it opens only when at least one entry qualifies.
            if ((int)tipsColumn.BindIndex == 9001)
            {
                CreateNewsListTip();
                List<OneInfoMineOrgDataRec> infoList = new List<OneInfoMineOrgDataRec>();
                int unicode = _Grid.Rows[tipsRowIndex].RowKey;
                Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>> list = Dc.GetInfoMineOrg(unicode);
                int time = Dc.GetTradeDate(unicode);
                if (list != null)
                {
                    List<OneInfoMineOrgDataRec> theInfoList = null;
                    if (list.ContainsKey(InfoMineOrg.CompanyNews))
                    {
                        theInfoList = list[InfoMineOrg.CompanyNews];
                        if (theInfoList != null && theInfoList.Count > 0)
                        {
                            for (int i = 0; i < theInfoList.Count; i++)
                            {
                                if (theInfoList[i].PublishDate >= time)
                                {
                                    infoList.Add(theInfoList[i]);
                                }
                            }
                        }
                    }
                    if (list.ContainsKey(InfoMineOrg.LatestNotice))
                    {
                        theInfoList = list[InfoMineOrg.LatestNotice];
                        if (theInfoList != null && theInfoList.Count > 0)
                        {
                            for (int i = 0; i < theInfoList.Count; i++)
                            {
                                if (theInfoList[i].PublishDate >= time)
                                {
                                    infoList.Add(theInfoList[i]);
                                }
                            }
                        }
                    }
                }
                if (infoList.Count > 0)
                {
                    infoList.Sort(new Comparison<OneInfoMineOrgDataRec>(
                        (a, b) =>
                        {
                            // Entries with publish date 0 go last; the rest are ordered newest
                            // first by date and time.
                            if (a.PublishDate == 0 && b.PublishDate > 0)
                            {
                                return 1;
                            }
                            else if (a.PublishDate == 0 && b.PublishDate == 0)
                            {
                                return 0;
                            }
                            else if (a.PublishDate > 0 && b.PublishDate == 0)
                            {
                                return -1;
                            }
                            DateTime dta = TimeUtilities.GetTimeFromInt(a.PublishDate, a.PublishTime);
                            DateTime dtb = TimeUtilities.GetTimeFromInt(b.PublishDate, b.PublishTime);
                            return (dta.CompareTo(dtb)) * -1;
                        }));

                    _UCNewsTip.BindInfoMine(infoList);
                    CtrlCommon.SetFlagChanged(false);
                    _PopupNewsListHost.Show(ParentControl, e.X + 1, e.Y + 1);
                }
            }
            else if (tipsColumn.BindIndex == FieldIndex.StockTag)
            {
                // Only entries tagged CustomerStock show a popup, with the stock name as title and
                // the tag text as content.
                int strTag = Dc.GetFieldDataInt32(_Grid.Rows[tipsRowIndex].RowKey, FieldIndex.StockTag);
                StockTag tag = (StockTag)strTag;
                if (tag == StockTag.CustomerStock)
                {
                    CreateInfoTip();
                    int unicode = Convert.ToInt32(_Grid.Rows[tipsRowIndex].RowKey);
                    String Instrument = Dc.GetFieldDataString(unicode, FieldIndex.StockName);
                    string tag2 = Dc.GetFieldDataString(unicode, FieldIndex.StockTagContent);
                    string tagContent = tag2 == null ? string.Empty : tag2.ToString();
                    _UCInfoTip.TipName = Instrument;
                    _UCInfoTip.TipContent = tagContent;
                    CtrlCommon.SetFlagChanged(false);

                    _PopupInfoTipHost.Show(ParentControl, e.X + 5, e.Y + 5);
                }
            }
        }

        private void TipsControlHost_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Lets the host know popups are closed again.
            CtrlCommon.SetFlagChanged(true);
        }

        protected bool MouseIsMoving(MouseEventArgs e)
        {
            // Reports movement the first time, and then only beyond 5 scaled pixels on either axis
            // from the last anchor. The anchor moves only when movement is reported: from
            // (100,100), (104,100) gives false, and (106,100) gives true and becomes the new
            // anchor.
            bool flag = false;
            if (!_MouseTempLocation.HasValue)
            {
                flag = true;
            }
            else if ((Math.Abs(e.Location.X - _MouseTempLocation.Value.X) > QuoteFontManager.Caculate_Dpi_PX(5))
                || (Math.Abs(e.Location.Y - _MouseTempLocation.Value.Y) > QuoteFontManager.Caculate_Dpi_PX(5)))
            {
                flag = true;
            }
            if (flag)
            {
                _MouseTempLocation = e.Location;
            }
            return flag;
        }

        protected bool MouseIsInRegion(int xAxis, int yAxis, int width, int height, Point mouseLocation)
        {
            Point p = new Point();
            p.X = xAxis;
            p.Y = yAxis;
            Size s = new Size();
            s.Width = width;
            s.Height = height;

            // Rectangle.Contains includes the left and top edges and excludes the right and bottom
            // ones.
            Rectangle r = new Rectangle(p, s);
            return r.Contains(mouseLocation.X, mouseLocation.Y);
        }

        protected void RowDataScroll(int rowScroll)
        {
            // An empty list ignores the key, and a single-entry list just selects its only row.
            if (_TotalCount == 0)
            {
                return;
            }
            if (_TotalCount == 1)
            {
                if (_Grid.RowSelectedIndex != 0)
                {
                    _Grid.RowSelectedIndex = 0;
                    this.InvalidateRegion(this);
                }
                return;
            }

            // ScrollRowIndex moves the selection inside the page, and it returns true only at a
            // page edge when there is more than a page of data. Only then does ScrollSerialNumber
            // shift the page, and a real shift marks keyboard paging so the news request waits for
            // key up.
            if (ScrollRowIndex(rowScroll) && ScrollSerialNumber(rowScroll))
            {
                _KeyChangingPage = true;
            }

            this.InvalidateRegion(this);
        }

        protected void RowDataScroll_OLD(int rowScroll)
        {
            if (_TotalCount == 0)
            {
                return;
            }
            if (_TotalCount == 1)
            {
                if (_Grid.RowSelectedIndex != 0)
                {
                    _Grid.RowSelectedIndex = 0;
                    this.InvalidateRegion(this);
                }
                return;
            }

            if (_Grid.RowSelectedIndex == -1)
            {
                if (rowScroll <= 0)
                {
                    _Grid.RowSelectedIndex = _TotalCount <= _Grid.PageSize ? _TotalCount - 1 : (_Grid.PageSize - 1);
                }
                this.InvalidateRegion(this);
                return;
            }

            int rowNext = _Grid.RowSelectedIndex + rowScroll;
            int rowCount = _TotalCount - _SerialNumber > _Grid.PageSize ? _Grid.PageSize : _TotalCount - _SerialNumber;
            if (rowNext < 0)
            {
                int serialOld = _SerialNumber;

                if (this.CheckSerialNumber(rowScroll))
                {
                    _KeyChangingPage = true;
                    if (_SerialNumber > serialOld)
                    {
                        _Grid.RowSelectedIndex = _Grid.PageSize - 1;
                    }
                    else
                    {
                        _Grid.RowSelectedIndex = 0;
                    }
                }
                else
                {
                    _Grid.RowSelectedIndex = _TotalCount <= _Grid.PageSize ? _TotalCount - 1 : (_Grid.PageSize - 1);
                }
                this.InvalidateRegion(this);
                return;
            }
            if (rowNext > (rowCount - 1))
            {
                if (this.CheckSerialNumber(rowScroll))
                {
                    _KeyChangingPage = true;
                    _Grid.RowSelectedIndex = _Grid.Rows.Count - 1;

                    this.InvalidateRegion(this);
                }
            }
            else
            {
                _KeyChangingPage = true;
                _Grid.RowSelectedIndex = rowNext;
                this.InvalidateRegion(this);
            }
        }

        private bool ScrollSerialNumber(int rowScroll)
        {
            // Paging wraps around. Example with 50 codes and page size 20: up from 0 jumps to 30
            // and selects the last row; down from 30 jumps to 0 and selects row 0; down by 20 from
            // 15 clamps to 30 and selects the last row. With a single page nothing moves and the
            // result is false.
            bool result = false;
            int serialNumber = _SerialNumber;
            int rowSelected = _TotalCount > 0 ? 0 : -1;
            int endRowSelected = (_TotalCount > _Grid.PageSize ? _Grid.PageSize - 1 : _TotalCount - 1);

            bool goontop = true;
            if (_TotalCount > _Grid.PageSize)
            {
                if (rowScroll < 0)
                {
                    if (_SerialNumber == 0)
                    {
                        serialNumber = _TotalCount - _Grid.PageSize;
                        goontop = false;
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
                        goontop = true;
                    }
                }
                else if (rowScroll > 0)
                {
                    if (_SerialNumber == _TotalCount - _Grid.PageSize)
                    {
                        serialNumber = 0;
                        goontop = true;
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
                        goontop = false;
                    }
                }
            }

            if (_SerialNumber != serialNumber)
            {
                _SerialNumber = serialNumber;
                // The data is rebuilt before the row is selected, so the selection lands on the
                // new page's rows.
                _Grid.DataSource = BuildDataSource();

                _Grid.RowSelectedIndex = goontop ? rowSelected : endRowSelected;

                // Keeps the vertical bar in line with the new top row.
                this.OnGridRowDataScrolled();

                result = true;
            }

            return result;
        }

        private bool ScrollRowIndex(int rowScroll)
        {
            // Within a single page the selection wraps: up from row 0 goes to the last row, and
            // down from the last row goes to row 0. Otherwise it is clamped: from row 15 with page
            // size 20, PageDown stops at row 19 and returns false, and the next PageDown at 19
            // returns true so the page shifts.
            int rowSelected = _TotalCount > 0 ? 0 : -1;
            int endRowSelected = (_TotalCount > _Grid.PageSize ? _Grid.PageSize - 1 : _TotalCount - 1);

            if (rowScroll < 0)
            {
                if (_Grid.RowSelectedIndex == 0)
                {
                    if (_TotalCount > _Grid.PageSize)
                    {
                        return true;
                    }
                    // 鼠标移动到单页的时候总量在变化
                    _Grid.RowSelectedIndex = endRowSelected;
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
                if (_Grid.RowSelectedIndex == endRowSelected)  // 修正：在当前行数据是最后一行而滚动条还没有滑动至最下端且鼠标滚轮向下滚动时
                {
                    if (_TotalCount > _Grid.PageSize)
                    {
                        return true;
                    }
                    _Grid.RowSelectedIndex = rowSelected;
                }
                else if (_Grid.RowSelectedIndex + rowScroll > endRowSelected)
                {
                    _Grid.RowSelectedIndex = endRowSelected;
                }
                else
                {
                    _Grid.RowSelectedIndex = _Grid.RowSelectedIndex + rowScroll;
                }
            }
            return false;
        }

        private bool CheckSerialNumber(int rowScroll)
        {
            bool result = false;
            int serialNumber = _SerialNumber;
            int extra = _TotalCount - _SerialNumber - _Grid.PageSize > 0 ? (_TotalCount - _SerialNumber - _Grid.PageSize) : 0;
            if (rowScroll < 0)
            {
                serialNumber = _SerialNumber + rowScroll < 0 ? 0 : _SerialNumber + rowScroll;
                if (_SerialNumber + rowScroll < 0)
                {
                    if (_TotalCount <= _Grid.PageSize)
                    {
                        serialNumber = _SerialNumber;
                    }
                    else
                    {
                        serialNumber = _TotalCount - _Grid.PageSize;
                    }
                }
            }
            else if (rowScroll > 0 && extra > 0)
            {
                if (_TotalCount - (_SerialNumber + rowScroll) >= _Grid.PageSize)
                {
                    serialNumber = _SerialNumber + rowScroll;
                }
                else
                {
                    if (rowScroll < _Grid.PageSize)
                    {
                        serialNumber = _TotalCount - _SerialNumber;
                    }
                    else
                    {
                        serialNumber = _TotalCount - _Grid.PageSize;
                    }
                }
            }

            if (_SerialNumber != serialNumber)
            {
                _SerialNumber = serialNumber;
                _Grid.DataSource = BuildDataSource();

                this.OnGridRowDataScrolled();

                result = true;
            }
            return result;
        }

        private bool CheckGridRowSelectedIndex()
        {
            return false;
        }

        #region 网格处理
        /// <summary>
        /// Builds the visible page as a map from code to per-column cells. It returns an empty map
        /// before the first DoOrder, skips codes with no field data, and gives the pinned code its
        /// own row first.
        /// </summary>
        protected Dictionary<int, Dictionary<FieldIndex, GridDataElement_New>> BuildDataSource()
        {
            Dictionary<int, Dictionary<FieldIndex, GridDataElement_New>> printData = new Dictionary<int, Dictionary<FieldIndex, GridDataElement_New>>();

            if (_Codes == null)
            {
                return printData;
            }

            List<int> unicodes = new List<int>();
            lock (_CodeLocker)
            {
                int codesCount = 0;
                // Rows taken: the page size, or the rest of the list near the end. Example with 50
                // codes, page 20 and serial 40: 10 rows. With a pinned code, one slot is kept free
                // for it, so serial 0 takes 19.
                if (_CodeOnTop == 0)
                {
                    codesCount = _SerialNumber + _Grid.PageSize > _Codes.Count ? _Codes.Count - _SerialNumber : _Grid.PageSize;
                }
                else
                {
                    codesCount = _SerialNumber + _Grid.PageSize - 1 > _Codes.Count ? _Codes.Count - _SerialNumber : _Grid.PageSize - 1;
                }

                if (codesCount > 0)
                {
                    unicodes = _Codes.GetRange(_SerialNumber, codesCount);
                }

                if (_CodeOnTop != 0)
                {
                    // If the pinned code falls inside the slice and there is more than a page of
                    // data, one extra code is taken, because the pinned code is skipped below and
                    // the page would otherwise be a row short.
                    if (unicodes.Contains(_CodeOnTop) && _TotalCount > _Grid.PageSize)
                    {
                        unicodes = _Codes.GetRange(_SerialNumber, codesCount + 1);
                    }
                }
            }

            Dictionary<int, List<FieldIndex>> flag_1 = null;
            Dictionary<int, List<FieldIndex>> flag_2 = null;

            if (_ShowBackChange == true)
            {
                try
                {
                    // Snapshot and rotation under the lock: flag_1 is a copy of the previous light
                    // set, flag_2 is the dark set, and dark then becomes the new light with a
                    // fresh dark started.
                    Monitor.Enter(_DarkDataLocker);
                    flag_1 = DataPoolCopy(_LightBackground);
                    flag_2 = _DarkBackground;
                    _LightBackground = _DarkBackground;
                    _DarkBackground = new Dictionary<int, List<FieldIndex>>();
                }
                catch (Exception ex)
                {
                    LogUtilities.LogMessage(ex.Message);
                }
                finally
                {
                    Monitor.Exit(_DarkDataLocker);
                }
            }
            Dictionary<FieldIndex, GridDataElement_New> rowData;
            if (_CodeOnTop != 0)
            {
                // The pinned row is built with number 0 and is not counted in the running numbers
                // of the other rows.
                rowData = BuildRowData(_CodeOnTop, 0, flag_1, flag_2);
                if (rowData != null)
                {
                    printData[_CodeOnTop] = rowData;
                }
            }

            int serialNumber = _SerialNumber;
            foreach (int code in unicodes)
            {
                if (code == _CodeOnTop)
                {
                    continue;
                }
                if (!DllImportHelper.FiledDataContainCode(code))
                {
                    continue;
                }

                Dictionary<FieldIndex, GridDataElement_New> data = new Dictionary<FieldIndex, GridDataElement_New>();

                foreach (GridColumn column in _Grid.AllColumns)
                {
                    GridDataElement_New geNew = new GridDataElement_New();
                    geNew.FieldIndex = column.BindIndex;
                    geNew.BrushBackground = null;

                    if ((int)column.BindIndex == 9000)   //序号列
                    {
                        // The running number continues from the page offset: with serial 40, the
                        // first row shows 41.
                        geNew.DataContent = (++serialNumber).ToString();
                        geNew.BrushForeground = QuoteDrawService.BrushCommonTextColor;
                    }
                    else if ((int)column.BindIndex == 9001)  //公告新闻类型列
                    {
                        // The count covers company news and latest notices published on or after
                        // the code's trade date. It is shown as "1" for one, "2" for more than one
                        // and "-1" for none.
                        int count = 0;
                        Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>> list = Dc.GetInfoMineOrg(code);
                        int time = Dc.GetTradeDate(code);
                        if (list != null)
                        {
                            List<OneInfoMineOrgDataRec> theInfoList = null;
                            if (list.ContainsKey(InfoMineOrg.CompanyNews))
                            {
                                theInfoList = list[InfoMineOrg.CompanyNews];
                                if (theInfoList != null && theInfoList.Count > 0)
                                {
                                    for (int i = 0; i < theInfoList.Count; i++)
                                    {
                                        if (theInfoList[i].PublishDate >= time)
                                        {
                                            count++;
                                        }
                                    }
                                }
                            }
                            if (list.ContainsKey(InfoMineOrg.LatestNotice))
                            {
                                theInfoList = list[InfoMineOrg.LatestNotice];
                                if (theInfoList != null && theInfoList.Count > 0)
                                {
                                    for (int i = 0; i < theInfoList.Count; i++)
                                    {
                                        if (theInfoList[i].PublishDate >= time)
                                        {
                                            count++;
                                        }
                                    }
                                }
                            }
                        }
                        if (count == 1)
                        {
                            geNew.DataContent = "1";
                        }
                        else if (count > 1)
                        {
                            geNew.DataContent = "2";
                        }
                        else
                        {
                            geNew.DataContent = "-1";
                        }
                    }
                    else if (column.BindIndex != FieldIndex.StockTag && column.BindIndex != FieldIndex.StockTagContent)
                    {
                        #region 数据挂接处理
                        // Tag columns get no text here. Every other column uses ReadFieldInfo's
                        // formatted value and colour, and any exception turns the cell into
                        // "Error".
                        string dataWithSign = String.Empty;
                        SolidBrush foreBrush = QuoteDrawService.BrushColorEqual;
                        try
                        {
                            ReadFieldInfo.GetFieldInfo(code, column.Format, out dataWithSign, out foreBrush);
                        }
                        catch (Exception)
                        {
                            dataWithSign = "Error";
                        }

                        geNew.DataContent = dataWithSign;
                        geNew.BrushForeground = foreBrush;
                        #endregion

                        if (this._ShowBackChange)
                        {
                            // A cell changed in this build gets the dark background, which wins
                            // over the light background for a change from the build before.
                            if (flag_2 != null && flag_2.ContainsKey(code) && flag_2[code].Contains(column.BindIndex))
                            {
                                geNew.BrushBackground = QuoteDrawService.BrushDarkBlueBackground;
                            }
                            else if (flag_1 != null && flag_1.ContainsKey(code) && flag_1[code].Contains(column.BindIndex))
                            {
                                geNew.BrushBackground = QuoteDrawService.BrushLightBlueBackground;
                            }
                        }
                    }
                    data[column.BindIndex] = geNew;
                }

                printData[code] = data;
            }
            return printData;
        }

        /// <summary>
        /// Builds the cells of one code with the same column rules as BuildDataSource and prints
        /// the given number as is. It returns null when the code has no field data, so the caller
        /// adds no row.
        /// </summary>
        private Dictionary<FieldIndex, GridDataElement_New> BuildRowData(int securityCode, int serialNumber,
            Dictionary<int, List<FieldIndex>> flag_1,
            Dictionary<int, List<FieldIndex>> flag_2)
        {
            Dictionary<FieldIndex, GridDataElement_New> rowData = null;

            if (DllImportHelper.FiledDataContainCode(securityCode))
            {
                rowData = new Dictionary<FieldIndex, GridDataElement_New>();

                foreach (GridColumn column in _Grid.AllColumns)
                {
                    GridDataElement_New geNew = new GridDataElement_New();
                    geNew.FieldIndex = column.BindIndex;
                    geNew.BrushBackground = null;

                    if ((int)column.BindIndex == 9000)
                    {
                        geNew.DataContent = serialNumber.ToString();
                        geNew.BrushForeground = QuoteDrawService.BrushCommonTextColor;
                    }
                    else if ((int)column.BindIndex == 9001)
                    {
                        int count = 0;
                        Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>> list = Dc.GetInfoMineOrg(securityCode);
                        int time = Dc.GetTradeDate(securityCode);
                        if (list != null)
                        {
                            List<OneInfoMineOrgDataRec> theInfoList = null;
                            if (list.ContainsKey(InfoMineOrg.CompanyNews))
                            {
                                theInfoList = list[InfoMineOrg.CompanyNews];
                                if (theInfoList != null && theInfoList.Count > 0)
                                {
                                    for (int i = 0; i < theInfoList.Count; i++)
                                    {
                                        if (theInfoList[i].PublishDate >= time)
                                        {
                                            count++;
                                        }
                                    }
                                }
                            }
                            if (list.ContainsKey(InfoMineOrg.LatestNotice))
                            {
                                theInfoList = list[InfoMineOrg.LatestNotice];
                                if (theInfoList != null && theInfoList.Count > 0)
                                {
                                    for (int i = 0; i < theInfoList.Count; i++)
                                    {
                                        if (theInfoList[i].PublishDate >= time)
                                        {
                                            count++;
                                        }
                                    }
                                }
                            }
                        }
                        if (count == 1)
                        {
                            geNew.DataContent = "1";
                        }
                        else if (count > 1)
                        {
                            geNew.DataContent = "2";
                        }
                        else
                        {
                            geNew.DataContent = "-1";
                        }
                    }
                    else if (column.BindIndex != FieldIndex.StockTag && column.BindIndex != FieldIndex.StockTagContent)
                    {
                        #region 数据挂接处理
                        string dataWithSign = String.Empty;
                        SolidBrush foreBrush = QuoteDrawService.BrushColorEqual;
                        try
                        {
                            ReadFieldInfo.GetFieldInfo(securityCode, column.Format, out dataWithSign, out foreBrush);
                        }
                        catch (Exception)
                        {
                            dataWithSign = "Error";
                        }

                        geNew.DataContent = dataWithSign;
                        geNew.BrushForeground = foreBrush;
                        #endregion

                        if (this._ShowBackChange)
                        {
                            if (flag_2 != null && flag_2.ContainsKey(securityCode) && flag_2[securityCode].Contains(column.BindIndex))
                            {
                                geNew.BrushBackground = QuoteDrawService.BrushDarkBlueBackground;
                            }
                            else if (flag_1 != null && flag_1.ContainsKey(securityCode) && flag_1[securityCode].Contains(column.BindIndex))
                            {
                                geNew.BrushBackground = QuoteDrawService.BrushLightBlueBackground;
                            }
                        }
                    }
                    rowData[column.BindIndex] = geNew;
                }
            }
            return rowData;
        }
        #endregion

        /// <summary>
        /// Empty hook with no effect here; subclasses may override it.
        /// </summary>
        protected virtual void AddSectorIndexDataInfo(Dictionary<int, Dictionary<FieldIndex, GridDataElement>> printData, List<FieldIndex> fields)
        {
        }

        #region 数据处理
        protected virtual void DoOrder()
        {
            try
            {
                // Customer order makes _Codes the member list itself, so drag reorders of the
                // cache show at once; otherwise the ordered list from the sort call is used, and
                // null becomes an empty list.
                if (this._CustomerOrder)
                {
                    lock (_CodeLocker)
                    {
                        _Codes = _SectorElementCache;
                    }
                }
                else
                {
                    List<int> unisort = Dc.GetQuoteCodeList(_SectorElementCache, _SortFieldIndex, _SortMode);
                    if (unisort == null)
                    {
                        unisort = new List<int>(0);
                    }

                    lock (_CodeLocker)
                    {
                        _Codes = unisort;
                    }
                }

                // Paging bounds follow the new list at once.
                _TotalCount = _Codes.Count;

                // After the first data packet, each re-sort also refreshes the news/notice request
                // for the current page.
                if (this._HasGottenTheFirstDataPacket)
                {
                    DoRequsetInfoMine();
                }
            }
            catch (Exception ex)
            {
                // A failure is only logged, so _Codes and _TotalCount may keep their earlier
                // values.
                LogUtilities.LogMessage(ex.Message);
            }
        }

        protected virtual void DoDraw(bool async)
        {
            // The page is rebuilt on the calling thread; only the invalidate is marshalled to the
            // UI thread.
            _Grid.DataSource = BuildDataSource();

            // Customer blocks never mark hold stocks. Other blocks use the list from
            // SetGridBlueCode if one was given, otherwise a fresh copy of the custom code list.
            if (DataCenterCore.IsCustomerBlock(_SectorID))
            {
                this._Grid.ShowCustHoldStock = false;
            }
            else
            {
                this._Grid.ShowCustHoldStock = this._ShowCustHoldStock;
                if (_UserCustBlueCodes)
                {
                    this._Grid.BlueCodes = _CustHoldStock;
                }
                else
                {
                    this._Grid.BlueCodes = new List<int>(Dc.CustomCodesList);
                }
            }

            try
            {
                // Invoke blocks the calling thread until the UI thread has queued the redraw;
                // failures are only logged.
                SafeDrawChart sfcht = new SafeDrawChart(((CtrlCommon)ParentControl).InvalidateRegion);
                ((CtrlCommon)ParentControl).Invoke(sfcht, this);
            }
            catch (Exception ex)
            {
                LogUtilities.LogMessage(ex.Message);
            }
        }

        protected virtual void DoRequsetInfoMine()
        {
            // The flag skips a new request while one is being prepared.
            if (_RequsetInfoMineLocker == false)
            {
                _RequsetInfoMineLocker = true;
                lock (_CodeLocker)
                {
                    // The same slice rule as BuildDataSource without the pin: at most a page,
                    // starting at _SerialNumber.
                    int count = _SerialNumber + _Grid.PageSize > _Codes.Count ? _Codes.Count - _SerialNumber : _Grid.PageSize;
                    if (count > 0)
                    {
                        _CodesInCurrentPage = _Codes.GetRange(_SerialNumber, count);
                    }
                }
                // Requests are sent only when the report config contains an info mine column.
                if (this._CodesInCurrentPage != null && this.GridConfig != null && this.GridConfig.ContainsInfoMine())
                {
                    ReqVersionedInfoDataPacket packet;
                    // Two requests go out for the same page, company news then latest notices,
                    // each for up to 500 records starting from the trade date of those codes.
                    packet = new ReqCompanyNewsVersionedDataPacket(false);
                    packet.CodeList = _CodesInCurrentPage;
                    packet.InfoOrg = InfoMineOrg.CompanyNews;
                    packet.StartDate = Dc.GetTradeDate(_CodesInCurrentPage);
                    packet.RecsCount = 500;
                    Cm.Request(packet);
                    NewsRequestMsgId = packet.MsgId;

                    packet = new ReqLatestNoticeVersionedDataPacket(false);
                    packet.CodeList = _CodesInCurrentPage;
                    packet.InfoOrg = InfoMineOrg.LatestNotice;
                    packet.StartDate = Dc.GetTradeDate(_CodesInCurrentPage);
                    packet.RecsCount = 500;
                    Cm.Request(packet);
                    NewsRequestMsgId = packet.MsgId;
                }
                _RequsetInfoMineLocker = false;
            }
        }

        protected Dictionary<int, List<FieldIndex>> DataPoolCopy(Dictionary<int, List<FieldIndex>> source)
        {
            // A deep copy: every list is new, so later edits to the source lists do not change the
            // snapshot. A null source gives null.
            Dictionary<int, List<FieldIndex>> copy = null;
            if (source != null)
            {
                copy = new Dictionary<int, List<FieldIndex>>();
                foreach (int code in source.Keys)
                {
                    copy[code] = new List<FieldIndex>();
                    foreach (FieldIndex field in source[code])
                    {
                        copy[code].Add(field);
                    }
                }
            }
            return copy;
        }

        protected void StockSelected()
        {
            // With a row selected, the full code list is copied under the lock and handed to
            // ReportElementCopy and to the host before navigation.
            if (_Grid.RowSelectedIndex != -1)
            {
                List<int> unicodes;
                lock (_CodeLocker)
                {
                    unicodes = new List<int>(_Codes);
                }

                if (this.ReportElementCopy != null)
                {
                    this.ReportElementCopy(unicodes);
                }
                if (this.ParentControl is CtrlCommon)
                {
                    (this.ParentControl as CtrlCommon).ReportElementCopy(unicodes);
                }
                // A subscriber to UrlJump receives the code; otherwise the default quote page for
                // the code opens.
                if (this.UrlJump != null)
                {
                    this.UrlJump(_Grid.SelectedCode);
                }
                else
                {
                    string url = String.Format("EM://quoteloader?view=quotestockview&type=trend&code={0}", _Grid.SelectedCode);
                    GotoPage(url);
                }
            }
        }

        protected void StockSelected(Point location)
        {
            if (_Grid.RowSelectedIndex != -1)
            {
                // The position decides whether the row's own code or its linked code is opened.
                int unicode = GetSelectedUnicode(_Grid.SelectedCode, location);
                try
                {
                    Monitor.Enter(_CodeLocker);
                    List<int> unicodes;
                    // When the mapping changed the code, the whole list is translated to linked
                    // codes in the same order, and A codes with no link are dropped.
                    if (unicode != _Grid.SelectedCode) //如果是串联报价，则传递所有的Unicode
                    {
                        unicodes = new List<int>(_Codes.Count);
                        if (ReportType == ReportConfigDefines.Rep_A_H_StockPriceRatio)
                        {
                            int hCode = 0;
                            foreach (int aCode in _Codes)
                            {
                                if (ABHRelationCache.CreateInstance().TryGetHStockIDByAStock(aCode, out hCode))
                                {
                                    unicodes.Add(hCode);
                                }
                            }
                        }
                        else if (ReportType == ReportConfigDefines.Rep_A_B_StockPriceRatio)
                        {
                            int bCode = 0;
                            foreach (int aCode in _Codes)
                            {
                                if (ABHRelationCache.CreateInstance().TryGetBStockIDByAStock(aCode, out bCode))
                                {
                                    unicodes.Add(bCode);
                                }
                            }
                        }
                    }
                    else
                    {
                        unicodes = new List<int>(_Codes);
                    }
                    if (this.ReportElementCopy != null)
                    {
                        this.ReportElementCopy(unicodes);
                    }
                    if (this.ParentControl is CtrlCommon)
                    {
                        (this.ParentControl as CtrlCommon).ReportElementCopy(unicodes);
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    // The lock is released even if copying or the copy handlers fail; those
                    // failures are ignored.
                    Monitor.Exit(_CodeLocker);
                }
                // Navigation runs outside the lock, using the mapped code.
                if (this.UrlJump != null)
                {
                    this.UrlJump(unicode);
                }
                else
                {
                    String url = String.Format("EM://quoteloader?view=quotestockview&type=trend&code={0}", unicode);
                    GotoPage(url);
                }
            }
        }

        protected void InvokeDrawData(Boolean needDoOrder, Boolean asyncDoDraw)
        {
            // Re-sorting is optional; drawing always runs.
            if (needDoOrder)
            {
                DoOrder();
            }
            DoDraw(asyncDoDraw);
        }

        protected void OnGridColumnPropertyChanged()
        {
            // Keeps the horizontal thumb in line after column widths or order change.
            if (_HScrollEnable)
            {
                hScroll.Move();
            }
        }

        protected void OnGridRowDataScrolled()
        {
            // Keeps the vertical thumb in line with the top row.
            if (_VScrollEnable)
            {
                vScroll.SetPostion(_SerialNumber);
            }
        }

        protected virtual void SetRowSelectedIndex()
        {
            try
            {
                Monitor.Enter(_CodeLocker);
                // If the selected code is still in the list, subscribers are told again; otherwise
                // the first row is selected.
                if (_Grid.SelectedCode != 0 && _Codes.Contains(_Grid.SelectedCode))
                {
                    this.Grid_CodeSelectChanged(_Grid.SelectedCode);
                }
                else
                {
                    _Grid.RowSelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                LogUtilities.LogMessage("SetRowSelectedIndex() error: " + ex.ToString());
            }
            finally
            {
                Monitor.Exit(_CodeLocker);
            }
        }

        /// <summary>
        /// 设置当前选中股票品种
        /// </summary>
        /// <param name="reset">当reset时，第一次选择默认选择第一个</param>
        protected virtual void SetRowSelectedIndex(bool reset)
        {
            try
            {
                Monitor.Enter(_CodeLocker);
                // With reset true the first row is always selected, even when the current code is
                // still in the list.
                if (_Grid.SelectedCode != 0 && _Codes.Contains(_Grid.SelectedCode) && !reset)
                {
                    this.Grid_CodeSelectChanged(_Grid.SelectedCode);
                }
                else
                {
                    _Grid.RowSelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                LogUtilities.LogMessage("SetRowSelectedIndex() error: " + ex.ToString());
            }
            finally
            {
                Monitor.Exit(_CodeLocker);
            }
        }

        public List<int> GetCodes()
        {
            // Returns a copy, so callers cannot change the list the grid pages through.
            return new List<int>(this._Codes);
        }

        #endregion

        #region 滚动条处理

        private void vScroll_PositionChanged(int pos)
        {
            // Moves the page to the bar's position, redraws, and starts the pause timer so the
            // news request waits until scrolling stops.
            if (_SerialNumber != pos)
            {
                _SerialNumber = pos;
                DoDraw(true);

                _InfoMineRequestTime = DateTime.Now;
                if (!_InfoMineRequestTimer.Enabled)
                {
                    _InfoMineRequestTimer.Start();
                }
            }
        }

        private void hScroll_PositionChanged(bool left_OR_right)
        {
            // -1 means step one column: true steps right and false steps left.
            hScroll_PositionChanged(left_OR_right, -1);
        }

        private void hScroll_PositionChanged(bool left_OR_right, int jumpIndex)
        {
            if (jumpIndex == -1)
            {
                if (left_OR_right)
                    _Grid.LeftRightKeyDown(1);
                else
                    _Grid.LeftRightKeyDown(-1);
            }
            else
            {
                // Any other index jumps straight to that display column.
                _Grid.GetToCertainDispalyColumn(jumpIndex);
            }

            this.InvalidateRegion(this);
        }

        /// <summary>
        /// 隐藏不需要显示列
        /// </summary>
        /// <param name="columnsNames"></param>
        public void HideGridTitle(List<string> columnsNames)
        {
            if (_Grid != null)
            {
                // The names are handed to the grid as they are, not copied.
                _Grid.HiddenTitleNames = columnsNames;
            }
        }
        #endregion

        #region 对外接口

        #region 快捷菜单接口
        /// <summary>
        /// 设置栏目值
        /// </summary>
        public void OpenSetGridColumnForm()
        {
            // Only OK applies the column set, and it is applied without the reset rules, so
            // customer order and the current sort are kept where possible.
            ReportViewIndexSet frm = new ReportViewIndexSet(_SectorType, _ReportType);
            DialogResult res = frm.ShowDialog();
            if (res == DialogResult.OK)
            {
                SetGridColumn(_GridCfg.ColSelected, false);
            }
        }

        /// <summary>
        /// 导出数据到Excel文件中。文件名称是：[证券板块名称]-[报价栏目名称]
        /// </summary>
        public void ExportDataToExcel()
        {
            // Export needs a sector id. The file is named "<block publish name>-<report caption>"
            // and given to the overload.
            if (String.IsNullOrEmpty(this.SectorID))
            {
                MessageBox.Show("没有获取到板块ID，无法导出数据", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // 导出的文件名使用 [xx市场行情表] 
            string reportName = string.Format("{0}-{1}", Dc.GetBlockPublishName(SectorID), _Grid.ReportCaption);

            this.ExportDataToExcel(reportName);
        }

        /// <summary>
        /// 导出数据到Excel文件中。
        /// </summary>
        /// <param name="reportName">指定导出报表的文件名，不包含扩展名</param>
        public void ExportDataToExcel(string reportName)
        {
            // Exports a copy of the ordered code list together with the grid's columns.
            List<int> unicodes = new List<int>(this._Codes);
            ReportGridDataExporter exporter = new ReportGridDataExporter(this._Grid, unicodes);
            exporter.ExportDataToExcel(reportName);
        }

        /// <summary>
        /// 定位到指定品种
        /// </summary>
        /// <param name="unicode">品种的全局ID。</param>
        public void QueryCode(int unicode)
        {
            // An absent code only shows a message. Otherwise its row becomes the top of the page
            // and is selected, subscribers are told, and the scroll bar follows.
            int index = -1;
            lock (_CodeLocker)
            {
                index = _Codes.IndexOf(unicode);
            }
            if (index == -1)
            {
                MessageBox.Show("该品种不在本列表中。", "welsadex");
                return;
            }
            _SerialNumber = index;
            _Grid.SelectedCode = unicode;
            Grid_CodeSelectChanged(_Grid.SelectedCode);
            OnGridRowDataScrolled();
            this.DoDraw(true);
        }
        /// <summary>
        /// 将排序方式修改为客户排序
        /// </summary>
        private void SetUseCustomerOrder()
        {
            // Only switches the mode and the grid's sort name; the list is re-ordered by the next
            // DoOrder.
            _CustomerOrder = true;
            _Grid.SortColumnName = CustomerOrderFlag;
        }

        /// <summary>
        /// 使用客户排序规则对板块页面报加载价排序
        /// 1、如果当前ReportContainer是客户排序，则对板块重新排序
        /// 2、如果当前ReportContainer不是客户排序，则将排序方式修改为客户排序后，对
        ///     板块重新排序
        /// </summary>
        public void UseCustomerOrder()
        {
            // Refetching the members rebuilds the list in customer order when the callback
            // arrives.
            SetUseCustomerOrder();
            RefreshSectorElementCache();
        }

        /// <summary>
        /// 设置板块ID及报价类型
        /// </summary>
        /// <param name="sectorID"></param>
        /// <param name="reportType"></param>
        public void SetGridStockID(String sectorID, String reportType)
        {
            // Without a report type this is the same as setting SectorID, including its skip for
            // an unchanged id.
            if (string.IsNullOrEmpty(reportType))
            {
                SectorID = sectorID;
                return;
            }

            // Writing the field directly bypasses the setter's equality check, so the members are
            // always fetched again.
            this._SectorID = sectorID;
            string newSectorType = DataCenterCore.SectorType(sectorID);
            if (!_FixedStockType)
            {
                // The grid config is reloaded when either the sector type or the report type
                // changes; a fixed-type container keeps both.
                if (newSectorType != _SectorType || _ReportType != reportType)
                {
                    _SectorType = newSectorType;
                    _ReportType = reportType;
                    InitGrid(_SectorType);
                }
            }

            RefreshSectorElementCache();
        }

        public void SetReportSectorElement(List<int> codes)
        {
            if (_Grid != null)
            {
                // Sets the members directly without a fetch: a null list becomes empty, otherwise
                // the list is copied, then the list is re-sorted and redrawn on the UI thread.
                _Grid.RefreshAllColumns();
            }
            if (codes == null)
            {
                _SectorElementCache = new List<int>(0);
            }
            else
            {
                _SectorElementCache = new List<int>(codes);
            }
            if (ParentControl != null && ParentControl.IsHandleCreated)
            {
                try
                {
                    ParentControl.Invoke(new Action<int>((int i) =>
                    {
                        this.DrawReportForm2();
                    }), 0);
                }
                catch (Exception e)
                {
                    // 用于记录HandleCreate还没有处理完毕
                    LogUtilities.LogMessage(string.Format("{0}, error:{1}", GetType().Name, e.ToString()));
                }
            }
        }

        public void RefreshSectorElementCache()
        {
            if (_Grid != null)
            {
                _Grid.RefreshAllColumns();
            }
            // Without a sector id the member list is emptied and the grid redrawn at once.
            if (string.IsNullOrEmpty(_SectorID))
            {
                _SectorElementCache = new List<int>(0);
                if (ParentControl != null && ParentControl.IsHandleCreated)
                {
                    try
                    {
                        ParentControl.Invoke(new Action<int>((int i) =>
                        {
                            this.DrawReportForm2();
                        }), 0);
                    }
                    catch (Exception e)
                    {
                        // 用于记录HandleCreate还没有处理完毕
                        LogUtilities.LogMessage(string.Format("{0}, error:{1}", GetType().Name, e.ToString()));
                    }
                }
            }
            else
            {
                // The ordering mode is chosen before the fetch so the callback's redraw uses it.
                if (DataCenterCore.IsCustomerBlock(_SectorID)
                    && (this is MarketQuoteReportContainer || this is ProfitForecastReportContainer || this is FinancialDataReportContainer))
                {
                    SetUseCustomerOrder();
                }
                else
                {
                    _CustomerOrder = false;
                }

                _debugDT = DateTime.Now; _Flag = _debugDT.Ticks;
                // Cleared here and set by the callback, so it tells whether the latest fetch has
                // answered.
                _BlockID_BlockStockListOrgCallBack = string.Empty;   // 初始化 standfor no call
                // Asks for the members and registers the callback that fills the cache and
                // redraws.
                Dc.GetBlockStockListOrg(_SectorID, new BlockStockListCallBack(GetBlockStockListOrgCallBack));
            }
        }

        /// <summary>
        /// 回调方法
        /// 将取到的板块成分数据存到DC中--->DC直接将数据返回到回调方法
        /// </summary>
        /// <param name="sectorID">按此参数确定集合的顺序。</param>
        /// <param name="sectorElements">被塞入的板块成分</param>
        private void GetBlockStockListOrgCallBack(string sectorID, List<int> sectorElements)
        {
            // Callbacks for any other sector id are ignored, so a late answer for an earlier
            // sector cannot replace the current members.
            if (sectorID == _SectorID)
            {
                _BlockID_BlockStockListOrgCallBack = sectorID;
                // The list object passed in becomes the cache, and in customer order it also
                // becomes _Codes at the next DoOrder.
                this._SectorElementCache = sectorElements;
                // A pinned code that is not a member is appended so it can be ordered and shown.
                if (_CodeOnTop != 0 && !_SectorElementCache.Contains(_CodeOnTop))
                    _SectorElementCache.Add(_CodeOnTop);
                // The hold-stock panel or the vertical bar is shown depending on whether the
                // customer block has members.
                SetCustReportHoldStockSetControlVisible();
                LogUtilities.LogMessage(string.Format("获取板块成分耗时：{0}(s)，Flag：{1}，板块ID：{2}，板块成分数量：{3}，对象：{4}", (DateTime.Now - _debugDT).TotalMilliseconds, _Flag, sectorID, sectorElements.Count, this.GetType().Name));
                _debugDT = DateTime.Now;

                SafeDraw safeDraw;
                // Re-sorts and redraws on the UI thread, and logs the time taken.
                if (ParentControl != null && ParentControl.IsHandleCreated)
                {
                    try
                    {
                        safeDraw = new SafeDraw(DrawReportForm2);
                        ParentControl.Invoke(safeDraw);
                    }
                    catch (Exception e)
                    {
                        // 用于记录HandleCreate还没有处理完毕
                        LogUtilities.LogMessage(string.Format("{0}, error:{1}", GetType().Name, e.ToString()));
                    }
                }
                LogUtilities.LogMessage(string.Format("根据DC中的数据第一次绘制Grid，耗时：{0}(s)，Flag：{1}", (DateTime.Now - _debugDT).TotalMilliseconds, _Flag));
            }
        }

        /// <summary>
        /// 当成功获得第一包数据后发生，但都只给容器一次机会。
        /// </summary>
        protected void OnGetTheFirstDataPacketAndAfterDoOrder()
        {
            // Once set, every later DoOrder also sends the news/notice request; subscribers are
            // called on the UI thread.
            _HasGottenTheFirstDataPacket = true;
            if (GetTheFirstDataPacketAndAfterDoOrder != null && ParentControl != null && ParentControl.IsHandleCreated)
            {
                try
                {
                    ParentControl.Invoke(new Action<int>((int i) =>
                    {
                        GetTheFirstDataPacketAndAfterDoOrder(this, null);
                    }), 0);
                }
                catch (Exception e)
                {
                    // 用于记录HandleCreate还没有处理完毕
                    LogUtilities.LogMessage(string.Format("{0}, error:{1}", GetType().Name, e.ToString()));
                }
            }
        }

        /// <summary>
        /// 根据客户板块是否为空，切换持仓设置控件与纵向滚动条的显示
        /// </summary>
        private void SetCustReportHoldStockSetControlVisible()
        {
            // An empty customer block swaps the vertical bar for the hold-stock panel and gives
            // the panel this container's host. A customer block with members, or any other block,
            // shows the bar again and removes the panel.
            if (DataCenterCore.IsCustomerBlock(_SectorID))
            {
                if (_SectorElementCache == null || _SectorElementCache.Count == 0)
                {
                    if (!Charts.Contains(_CustReportHoldStockSet))
                    {
                        Charts.Add(_CustReportHoldStockSet);
                        _CustReportHoldStockSet.ParentControl = ParentControl;
                    }
                    if (_VScrollEnable && Charts.Contains(vScroll))
                    {
                        Charts.Remove(this.vScroll);
                    }
                }
                else
                {
                    if (Charts.Contains(_CustReportHoldStockSet))
                    {
                        Charts.Remove(_CustReportHoldStockSet);
                    }
                    if (_VScrollEnable && !Charts.Contains(vScroll))
                    {
                        Charts.Add(vScroll);
                    }
                }
            }
            else
            {
                if (Charts.Contains(_CustReportHoldStockSet))
                {
                    Charts.Remove(_CustReportHoldStockSet);
                }
                if (_VScrollEnable && !Charts.Contains(vScroll))
                {
                    Charts.Add(vScroll);
                }
            }
        }

        public override void Cm_DoCMReceiveData(object sender, EmQTCP.CMRecvDataEventArgs e)
        {
            // The initial report data triggers a redraw and nothing else.
            if (e.DataPacket is ResReportInitDataPacket)
            {
                DoDraw(true);
                return;
            }

            // A news/notice response redraws only when its id matches the last request id stored
            // by DoRequsetInfoMine, which holds the latest-notice request because it is assigned
            // after both requests.
            if (e.DataPacket is ResVersionedInfoDataPacket && e.DataPacket.MsgId == NewsRequestMsgId)
            {
                DoDraw(true);
            }
            else if (e.DataPacket is ResIncrementFinanceOrgDataPacket || e.DataPacket is ResIncrementPriceOrgDataPacket)
            {
                DoDraw(true);
            }
        }

        #endregion

        #region 销毁处理

        public override void Dispose()
        {
            // Clears the code lists, then disposes the menus, menu helper and popups.
            if (_CustHoldStock != null)
            {
                _CustHoldStock.Clear();
            }
            if (_Codes != null)
            {
                _Codes.Clear();
            }
            if (_SectorElementCache != null)
            {
                _SectorElementCache.Clear();
            }

            if (_menuStrip != null)
            {
                _menuStrip.Dispose();
            }
            if (_MenuItemList != null)
            {
                _MenuItemList.Dispose();
            }

            if (_MenuHelper != null)
            {
                _MenuHelper.Dispose();
            }

            if (_PopupNewsListHost != null)
            {
                _PopupNewsListHost.Dispose();
            }

            if (_PopupInfoTipHost != null)
            {
                _PopupInfoTipHost.Dispose();
            }

            // Drops every subscriber, so no event is raised during or after teardown.
            this.CodeSelectChanged = null;
            this.ReportElementCopy = null;
            this.GetTheFirstDataPacketAndAfterDoOrder = null;
            this.MultiStock = null;
            this.UrlJump = null;
            this.ExportData = null;
            // The loops are aborted and joined here, before the grid is disposed, so no background
            // draw runs against it afterwards.
            DestroyWorkThread();

            // 关闭地雷请求只需要销毁 Timer
            if (_InfoMineRequestTimer != null)
            {
                // The pause timer is stopped and unhooked before disposal, so no tick reaches a
                // disposed container.
                if (_InfoMineRequestTimer.Enabled)
                {
                    _InfoMineRequestTimer.Stop();
                }
                _InfoMineRequestTimer.Tick -= new EventHandler(_InfoMineRequestTimer_Tick);
                _InfoMineRequestTimer.Dispose();
            }

            if (_Grid != null)
            {
                _Grid.Dispose();
            }
            base.Dispose();
        }
        #endregion

        #endregion
    }
}

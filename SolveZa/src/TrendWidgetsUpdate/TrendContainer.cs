/*
 * Shows an intraday trend view for one security code. It holds a price chart, a volume chart, four
 * swappable indicator charts, a time axis, two tab strips and a top button bar, and keeps the
 * charts in the inherited Charts list. RequestData and SubscribeData send request packets through
 * Cm for the current Code. Cm_DoCMReceiveData runs on the network thread, rebuilds chart data from
 * Dc, and hands the repaint to the UI thread. Mouse, keys, menus, tabs and buttons change shared
 * state (DayCount, PicCount, the crosshair flags, the superposed codes, the order-detail state),
 * and each change sends the requests it needs. RequestTypes must be set, which OnMarketChanged
 * does, before the request methods do anything, and the constructor must build indicators, charts,
 * buttons and menus before it assigns PicCount, because that setter uses all of them.
 */
using CyriTo;
using LorreNor;
using SolveZa.Base;
using SolveZa.CommonControls;
using SolveZa.Controls;
using SolveZa.KLineComponent;
using SolveZa.Service;
using DalsaVexDataIO;
using DalsaVexInd;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows.Forms;
using TorroVan.BlockDetails;
using TorroVan;
using LanraVel;
namespace SolveZa.TrendWidgetsUpdate
{
    /// <summary>
    /// The layout depends on the order of Charts. ChartPrice comes first and is read back as
    /// Charts[0] for the volume ratio. ChartVolume and the four indicator charts follow in panel
    /// order, then the time axis and the two tab strips.
    /// </summary>
    public class TrendContainer: SplitControlBase
    {
        public bool HasStockName;
        /// <summary>
        /// Copied into ChartPrice.FlagChartHasTitle at the start of every background draw, so
        /// changing it takes effect on the next paint.
        /// </summary>
        public bool HasTitle;
        /// <summary>
        /// When false, OnPanelSizeChanged does not position the time axis, so trendTime keeps its
        /// earlier rectangle.
        /// </summary>
        public bool HasXAxes;
        /// <summary>
        /// Enables the top reserved row: OnPanelSizeChanged gives it a font-based height and
        /// DrawForeground lays out and paints the button bar inside it.
        /// </summary>
        public bool HasTopReRec;
        /// <summary>
        /// Gates the news requests in RequestData, the news load in OnCodeChanged and the hover
        /// test for news markers in OnMouseMove.
        /// </summary>
        public bool HasNewsFlag;
        /// <summary>
        /// When false, the mouse and key handlers return early and DrawForeground paints nothing. A
        /// double click can then only navigate away, if JumpAfterDoubleClick is set.
        /// </summary>
        public bool HasAction;
        /// <summary>
        /// When set, SubscribeData also pushes the market-specific detail packet built by
        /// CreateSubDataPacket; superposed codes and the trend push are subscribed either way.
        /// </summary>
        public bool FlagSubscribeData;
        /// <summary>
        /// When set, OnPanelSizeChanged reserves an extra font-height row at the bottom and places
        /// the two tab strips in it; otherwise both strips get zero height.
        /// </summary>
        public bool FlagHasHTab;
        /// <summary>
        /// True only while the last mouse move was above the main tab strip. DrawForeground then
        /// paints the XY marks and the time value.
        /// </summary>
        public bool FlagMarkXY;
        /// <summary>
        /// Only read when HasAction is false: a double click then navigates to the full trend page
        /// of the current code.
        /// </summary>
        public bool JumpAfterDoubleClick;
        /// <summary>
        /// Unified codes of the two index keys looked up in the constructor. TryGetValue leaves
        /// them 0 when a key is missing. They decide whether the red-green timer runs and whether
        /// RequestIndexData sends anything.
        /// </summary>
        private int _shIndex;
        private int _szIndex;
        /// <summary>
        /// Limited to 1..10 by the DayCount setter; 1 means only the current day is drawn.
        /// </summary>
        private int _dayCount = 1;
        /// <summary>
        /// Starts at 0, so the constructor's PicCount assignment runs the setter for any non-zero
        /// panel count.
        /// </summary>
        private int _picCount;
        /// <summary>
        /// Left margin in pixels between the container edge and the data area. Reset to 55 on every
        /// background draw, and used as the jump target of the Right and Home keys.
        /// </summary>
        private int _preXWidth;
        private int _sufXWidth;
        /// <summary>
        /// Index into _showArr of the indicator chart that receives a newly chosen sub-tab
        /// indicator. -1 means no chart is selected, which SetChartAttributes sets whenever the
        /// panel count is 2 or less.
        /// </summary>
        private int _selectedIndex = -1;
        /// <summary>
        /// Whether the crosshair is drawn right now. JudgeCrossFag recomputes it from the pointer
        /// position and _doubleClickflag, so it turns off whenever the point leaves the data area.
        /// </summary>
        private bool _crossLineFlag;
        /// <summary>
        /// The user's crosshair wish, toggled by double click, Escape, the arrow keys and the
        /// context menu. It only shows a crosshair while JudgeCrossFag finds the point inside the
        /// chart.
        /// </summary>
        private bool _doubleClickflag;
        private ReticleTool _reticleObj = new ReticleTool();
        /// <summary>
        /// Fires every 6000 ms while running and re-requests the red-green data. It is started for
        /// the two index codes in OnCodeChanged and by StartWorkThread.
        /// </summary>
        private System.Timers.Timer _indexGreenRedTimer;
        /// <summary>
        /// Looked up from SecurityAttribute.SameMarketValue for the current market and 0 when the
        /// market is not listed. The value 4 changes which news source RequestNewsData and
        /// SetNewsData use.
        /// </summary>
        private byte _marketTypeValue;
        /// <summary>
        /// Whether the call-auction section is wanted. JudgeCallAuction combines it with DayCount
        /// and the chart's auction count into TempCallAuction.
        /// </summary>
        public bool IsCallAuction = true;
        /// <summary>
        /// Detail subscription packet for the current code, built by CreateSubDataPacket from
        /// RequestTypes[2] and added to PushDataPacketList by DataSubscribe.
        /// </summary>
        private DataPacket _dataSubReq;
        /// <summary>
        /// Non-null only while a full order-detail push is subscribed. Each unsubscribe path
        /// resends it with IsPush false and then drops the reference.
        /// </summary>
        private ReqAllOrderStockDetailLev2DataPacket _maimaiDangPacket;
        /// <summary>
        /// Whether the market index overlay is wanted. AddSuperposedCodes inserts or removes
        /// _bigBlockCode from SuperposedCodes according to it.
        /// </summary>
        private bool _bigBlockFlag;
        /// <summary>
        /// Overlay index code chosen for the current market by GetBigBlockCodeByMarketType; 0 when
        /// none applies or the current code is that index itself.
        /// </summary>
        private int _bigBlockCode;
        private bool _industryFlag;
        /// <summary>
        /// Industry number read from Dc for the current code in OnCodeChanged and superposed when
        /// _industryFlag is set.
        /// </summary>
        private int _industryCode;
        /// <summary>
        /// Push subscriptions sent for superposed codes. Entries stay in the list after
        /// unsubscription with IsPush false, which is how SuperposedDataSubscribe tells they need a
        /// new packet.
        /// </summary>
        private List<ReqStockDetailLev2DataPacket> _superposedSubReqList;
        /// <summary>
        /// The four configurable indicator charts in panel order. SetChartAttributes activates a
        /// prefix of this array, so _showArr[0] is the first indicator panel shown.
        /// </summary>
        private TrendQuoteChart[] _showArr;
        /// <summary>
        /// Points per day for the indicator cycle, saved by AddMinuteRequestPacket and sent as
        /// ApplySize in the current-day minute request.
        /// </summary>
        private int _minReturnSize;
        /// <summary>
        /// Gate for building minute K-line requests in AddMinuteRequestPacket; set true in the
        /// constructor and on every code change.
        /// </summary>
        private bool _hasDataFlag;
        /// <summary>
        /// Full K-line record for Code and IndicatorCycle, loaded by SetKLineData. Its
        /// OneDayDataList is shared by reference with IndicatorKlineList and CalculateRawData.
        /// </summary>
        private OneStockMemKLineDataRec _dataRec;
        /// <summary>
        /// Code for which RequestData last sent requests. Incoming packets are matched against this
        /// value rather than Code.
        /// </summary>
        private int _requestCode;
        /// <summary>
        /// Index in CalculateRawData of the first entry of the oldest shown day, or 0 when DayCount
        /// is 10 or no history dates are known.
        /// </summary>
        private int CalculateStartIndex;
        private EntrustedState _orderDetailState;
        /// <summary>
        /// Request and response packet types for the current market, set in OnMarketChanged.
        /// Positions 2, 4, 6 and 8 choose the detail, history K-line, minute K-line and history
        /// trend packet types.
        /// </summary>
        public Type[] RequestTypes;
        protected int RequestCode
        {
            get
            {
                return _requestCode;
            }
            set
            {
                _requestCode = value;
            }
        }
        /// <summary>
        /// The setter only acts on a change of value. It updates the check marks of the layout
        /// menu, then activates charts and sends indicator requests. Callers set HNumPanels right
        /// after it so the panel split matches.
        /// </summary>
        public int PicCount
        {
            get
            {
                return _picCount;
            }
            set
            {
                if(_picCount != value)
                {
                    _picCount = value;
                    SetPicCountChecked();
                    SetChartAttributes();
                }
            }
        }
        /// <summary>
        /// Every assignment, even of an unchanged value, makes each trend chart recompute its
        /// rectangle, because the data area depends on this margin.
        /// </summary>
        public int PreXWidth
        {
            get
            {
                return _preXWidth;
            }
            set
            {
                _preXWidth = value;
                foreach(QuoteChartBase chart in Charts)
                {
                    if(chart is TrendChartBase)
                    {
                        (chart as TrendChartBase).SetChartRect();
                    }
                }
            }
        }
        /// <summary>
        /// Right margin counterpart of PreXWidth; assignment makes every trend chart recompute its
        /// rectangle in the same way.
        /// </summary>
        public int SufXWidth
        {
            get
            {
                return _sufXWidth;
            }
            set
            {
                _sufXWidth = value;
                foreach(QuoteChartBase chart in Charts)
                {
                    if(chart is TrendChartBase)
                    {
                        (chart as TrendChartBase).SetChartRect();
                    }
                }
            }
        }
        /// <summary>
        /// Values outside 1..10 and unchanged values are ignored. The order matters: menu checks
        /// first, then the call-auction state (which needs the new count), then history trend and
        /// indicator requests for the days now shown.
        /// </summary>
        public int DayCount
        {
            get
            {
                return _dayCount;
            }
            set
            {
                if(_dayCount != value)
                {
                    if(value <= 10 && value >= 1)
                    {
                        _dayCount = value;
                        SetDayCountChecked();
                        JudgeCallAuction();
                        ReqestMultiDayData();
                        RequestIndicatorPacket();
                    }
                }
            }
        }
        /// <summary>
        /// Shows or hides the floating label form only on a real change, so repeated assignments
        /// from JudgeCrossFag do not reposition the form each time.
        /// </summary>
        public bool CrossLineFlag
        {
            get
            {
                return _crossLineFlag;
            }
            set
            {
                if(_crossLineFlag != value)
                {
                    _crossLineFlag = value;
                    if(_crossLineFlag)
                    {
                        ShowLabelForm();
                    }
                    else
                    {
                        HideLabelForm();
                    }
                }
            }
        }
        /// <summary>
        /// Full opens a new push subscription for the complete order detail. Any other state
        /// unsubscribes a held packet and drops it. The price range, menu checks and repaint are
        /// then refreshed from the stored OrderDetailData.
        /// </summary>
        public EntrustedState OrderDetailState
        {
            get
            {
                return _orderDetailState;
            }
            set
            {
                _orderDetailState = value;
                if(_orderDetailState == EntrustedState.Full)
                {
                    _maimaiDangPacket = new ReqAllOrderStockDetailLev2DataPacket();
                    _maimaiDangPacket.Code = Code;
                    _maimaiDangPacket.IsPush = true;
                    Cm.Request(_maimaiDangPacket);
                }
                else if(_maimaiDangPacket != null)
                {
                    _maimaiDangPacket.Code = Code;
                    _maimaiDangPacket.IsPush = false;
                    Cm.Request(_maimaiDangPacket);
                    _maimaiDangPacket = null;
                }
                GetMaxMinOrderDetailPrice();
                SetEntrustedChecked();
                InvalidateRegion(this);
            }
        }
        /// <summary>
        /// Number of order-detail rows shown per side in Standard state: 10 for SH level-2 markets,
        /// 20 for SZ level-2 markets and 0 otherwise, which leaves no rows in Standard state.
        /// </summary>
        public int StandardCount
        {
            get
            {
                if(SecurityAttribute.SHLevel2Stock.Contains(Market))
                {
                    return 10;
                }
                else if(SecurityAttribute.SZLevel2Stock.Contains(Market))
                {
                    return 20;
                }
                return 0;
            }
        }
        /// <summary>
        /// Cumulative volume ratio per intraday point, filled one point at a time by
        /// CalculateLiangBi.
        /// </summary>
        public List<float> DataLiangBi
        {
            get
            {
                return _dataLiangBi;
            }
            set
            {
                _dataLiangBi = value;
            }
        }
        /// <summary>
        /// Backed by the inherited field au. Becoming inactive hides a visible label form; becoming
        /// active shows it again only if the crosshair is on.
        /// </summary>
        public override bool Active
        {
            get
            {
                return au;
            }
            set
            {
                // The inequality check makes flipping au equal to assigning value, and keeps
                // repeated assignments from re-showing the label form.
                if(au != value)
                {
                    au = !au;
                    if(!au)
                    {
                        if(_labeFrom != null && _labeFrom.Visible)
                        {
                            this.HideLabelForm();
                        }
                    }
                    else
                    {
                        if(_labeFrom != null && _crossLineFlag)
                        {
                            this.ShowLabelForm();
                        }
                    }
                }
            }
        }
        public ChartType[] ChartTypes;
        public float PositionX;
        public float PositionY;
        public float MouseX;
        public float MouseY;
        /// <summary>
        /// Data index under the crosshair, set by JudgeCrossFag from
        /// ChartPrice.GetIndexByPositionX.
        /// </summary>
        public int CurrentIndex;
        /// <summary>
        /// Day of the crosshair point from the same lookup. -1 means the current day; 0, 1, ... are
        /// earlier days, with 0 the day just before the current one.
        /// </summary>
        public int CurrentDayIndex;
        public string PriceFormat;
        public OneDayRedGreenDataRec RedGreenData;
        /// <summary>
        /// Width share of the call-auction section, or 0 when it is hidden. Set by JudgeCallAuction
        /// and used in the X formulas of JudgeCrossFag and ShowNews.
        /// </summary>
        public float TempCallAuction;
        /// <summary>
        /// Codes drawn over the price chart. Kept to at most six by AddSuperposedCodes, with the
        /// index code at position 0 and the industry code after it when those overlays are on.
        /// </summary>
        public List<int> SuperposedCodes;
        public TrendQuoteChart ChartPrice;
        protected TrendQuoteChart ChartVolume;
        private TrendQuoteChart _trendIndicator1;
        private TrendQuoteChart _trendIndicator2;
        private TrendQuoteChart _trendIndicator3;
        private TrendQuoteChart _trendIndicator4;
        public TrendXTime trendTime;
        private Indicator _indicatorPrice;
        private Indicator _indicatorVol;
        private Indicator _indicatorMacd;
        private Indicator _indicatorKdj;
        private Indicator _indicatorNeiWaiPan;
        private Indicator _indicatorLiangBi;
        private Indicator _indicatorDDX;
        private Indicator _IndicatorTimeSharingGame;
        private HTabContainerNew _hMainTab;
        private HTabContainerNew _hSubTab;
        private List<string> _mainTabId;
        private string[] _mainTabCaption;
        private List<string> _subTabId;
        private string[] _subTabCaption;
        private PopupNewsListHost _popupNewsListHost;
        private UCNewsTip _uCNewsTip;
        private Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>> _infoMineData;
        private ButtonContainer _butContainer;
        private TitleButton _butHide;
        private TitleButton _butCallAuction;
        private TitleButton _butEntrustDistribution;
        private ContextMenuStrip _menuItemSuperposed;
        private ToolStripMenuItem _menuBigBlockItem;
        private ToolStripMenuItem _menuIndustryItem;
        private ToolStripMenuItem _menuUserDefineItem;
        private ToolStripMenuItem _menuDeleteItem;
        private ContextMenuStrip _menuItemList;
        private MenuHelper _menuHelper;
        private ToolStripMenuItem _menuRightItemUserDefine;
        private ToolStripMenuItem _menuRightItemDelete;
        private ToolStripMenuItem _menuRightItemBigBlock;
        private ToolStripMenuItem _menuRightItemIndustry;
        private ToolStripMenuItem _menuRightItemCross;
        private ToolStripMenuItem _menuRightItemUp;
        private ToolStripMenuItem _menuRightItemDown;
        private ToolStripMenuItem _menuRightItemKLine;
        private ToolStripMenuItem _menuRightItemBaseInfo;
        private ToolStripMenuItem _menuRightItemDealDetail;
        private ToolStripMenuItem _menuRightItemFenjia;
        private ContextMenuStrip _menuItemMultiDay;
        private ToolStripMenuItem _menuItemOne;
        private ToolStripMenuItem _menuItemTwo;
        private ToolStripMenuItem _menuItemThree;
        private ToolStripMenuItem _menuItemFour;
        private ToolStripMenuItem _menuItemFive;
        private ToolStripMenuItem _menuItemSix;
        private ToolStripMenuItem _menuItemSeven;
        private ToolStripMenuItem _menuItemEight;
        private ToolStripMenuItem _menuItemNine;
        private ToolStripMenuItem _menuItemTen;
        private ContextMenuStrip _menuItemSetCycle;
        private ToolStripMenuItem _menuItemSubCycle1;
        private ToolStripMenuItem _menuItemSubCycle5;
        private ToolStripMenuItem _menuItemSubCycle15;
        private ToolStripMenuItem _menuItemSubCycle30;
        private ToolStripMenuItem _menuItemSubCycle60;
        private ToolStripMenuItem _menuItemSubCycle120;
        private ToolStripMenuItem _menuItemSubCycleDay;
        private ToolStripMenuItem _menuItemSubCycleWeek;
        private ToolStripMenuItem _menuItemSubCycleMonth;
        private ToolStripMenuItem _menuItemSubCycleSeason;
        private ToolStripMenuItem _menuItemSubCycleYear;
        private ContextMenuStrip _menuItemEntrustDistribution;
        private ToolStripMenuItem _menuItemStandard;
        private ToolStripMenuItem _menuItemFull;
        private ToolStripMenuItem _menuItemHide;
        private ToolStripMenuItem _menuItemPicType;
        private ToolStripMenuItem _menuItemPic1;
        private ToolStripMenuItem _menuItemPic2;
        private ToolStripMenuItem _menuItemPic3;
        private ToolStripMenuItem _menuItemPic4;
        private ToolStripMenuItem _menuItemPic5;
        private ToolStripMenuItem _menuItemPic6;
        public KLineCycle IndicatorCycle;
        public List<OneKLineDataRec> IndicatorKlineList;
        public List<OneKLineDataRec> CalculateRawData;
        public StockOrderDetailDataRec OrderDetailData;
        public long OrderDetailMaxVolume;
        public float OrderDetailMaxPrice;
        public float OrderDetailMinPrice;
        private List<HButtonItemContainerBase> _subTabCaptions0;
        private List<HButtonItemContainerBase> _subTabCaptions1;
        private List<float> _dataLiangBi;
        private List<string> tempStrList = new List<string>(3);
        private List<string> tempCapitalList = new List<string>(2);
        private IApp _app = ServiceHelper.GetService<IApp>();
        private Rectangle recApp;
        /// <summary>
        /// hPanelCount becomes the initial PicCount; flagHasHTab decides whether tab strips get
        /// space; marketType is assigned before the charts are built so each chart copies it.
        /// </summary>
        public TrendContainer(int hPanelCount, bool flagHasHTab, MarketType marketType)
        {
            // 设置默认属性
            DetailData.EmCodeToUnicode.TryGetValue("000001.SH", out _shIndex);
            // The second index code is looked up the same way; both stay 0 when the key is absent,
            // and then no code matches them.
            DetailData.EmCodeToUnicode.TryGetValue("399001.SZ", out _szIndex);
            Market = marketType;
            // 十字线显示对象
            _reticleObj.ParentContainer = this;
            // 初始化默认指标
            IntialDefaultIndicatorList();
            //初始化图形
            InitialCharts();
            // Runs after InitialCharts, so the six charts exist when their default indicators are
            // assigned.
            SetDefaultIndicator();
            FlagHasHTab = flagHasHTab;
            //设置按钮
            SetButtonContainer();
            //设置菜单
            InitialContextMenuStrip();
            //设置图形展示
            PicCount = hPanelCount;
            // Keeps the inherited panel count equal to PicCount; the two are set separately at
            // each call site.
            HNumPanels = PicCount;
            IsSaveImg = true;
            //初始化叠加列表
            _hasDataFlag = true;
            SuperposedCodes = new List<int>();
            //各数据代码
            _indexGreenRedTimer = new System.Timers.Timer();
            // The timer is only configured here; it starts later, from OnCodeChanged for the index
            // codes or from StartWorkThread.
            _indexGreenRedTimer.Interval = 6000;
            // System.Timers.Timer raises Elapsed on a thread-pool thread here, so RequestIndexData
            // runs off the UI thread.
            _indexGreenRedTimer.Elapsed += new ElapsedEventHandler(RedGreenTimerElapsed);
            OrderDetailData = null;
            // Clearing the static event before subscribing leaves only the newest container's
            // handler attached, so only that container reinitialises its charts when
            // ContainerIntial is called.
            if(TimeUtilities.SummerTimeChangeEvent != null)
            {
                TimeUtilities.SummerTimeChangeEvent = null;
            }
            TimeUtilities.SummerTimeChangeEvent += new TimeUtilities.SummerTimeEventHandler(this.ContainerIntial);
        }
        /// <summary>
        /// 初始化图形框
        /// </summary>
        private void InitialCharts()
        {
            // The Main chart type marks the price chart; PreYHeight 20 reserves the strip above
            // its data area where news markers are hit-tested in OnMouseMove.
            ChartPrice = new TrendQuoteChart(ChartType.Main, this);
            ChartPrice.PreYHeight = 20;
            ChartPrice.FlagChartActive = true;
            ChartPrice.Market = Market;
            ChartVolume = new TrendQuoteChart(ChartType.Quote, this);
            ChartVolume.FlagChartActive = true;
            ChartVolume.Market = Market;
            //可配置的图形框
            this._trendIndicator1 = new TrendQuoteChart(ChartType.Quote, this);
            this._trendIndicator1.FlagChartHasTitle = true;
            this._trendIndicator1.PreYHeight = 17;
            this._trendIndicator1.Market = Market;
            this._trendIndicator2 = new TrendQuoteChart(ChartType.Quote, this);
            this._trendIndicator2.FlagChartHasTitle = true;
            this._trendIndicator2.PreYHeight = 17;
            this._trendIndicator2.Market = Market;
            this._trendIndicator3 = new TrendQuoteChart(ChartType.Quote, this);
            this._trendIndicator3.FlagChartHasTitle = true;
            this._trendIndicator3.PreYHeight = 17;
            this._trendIndicator3.Market = Market;
            this._trendIndicator4 = new TrendQuoteChart(ChartType.Quote, this);
            this._trendIndicator4.FlagChartHasTitle = true;
            this._trendIndicator4.PreYHeight = 17;
            this._trendIndicator4.Market = Market;
            SetDefaultIndicator();
            // The add order gives the layout order in OnPanelSizeChanged, which hands HArrayPanels
            // to active TrendQuoteCharts in the order they appear here.
            Charts.Add(ChartPrice); 
            Charts.Add(ChartVolume);
            Charts.Add(this._trendIndicator1);
            Charts.Add(this._trendIndicator2);
            Charts.Add(this._trendIndicator3);
            Charts.Add(this._trendIndicator4);
            // Only the four indicator charts go into _showArr, so panel-count logic and indicator
            // requests never touch the price or volume chart.
            _showArr = new[]
                           {
                this._trendIndicator1, this._trendIndicator2, this._trendIndicator3,
                this._trendIndicator4
            };
            // Sets all four indicator charts active when HNumPanels exceeds 2 and inactive
            // otherwise; the later PicCount assignment in the constructor then sets each one
            // individually.
            SetChartByHNumPanels();
            //横轴时间
            trendTime = new TrendXTime();
            trendTime.ParentControl = this;
            trendTime.Market = Market;
            Charts.Add(trendTime);
            ////横向按钮
            _hMainTab = new HTabContainerNew();
            _hMainTab.TabButtonStyle = HTabContainerNew.TABNEWSTYLE.TAB_NORMALSTYLE;
            _hMainTab.HasMoreButton = false;
            _hSubTab = new HTabContainerNew();
            _hSubTab.TabButtonStyle = HTabContainerNew.TABNEWSTYLE.TAB_NORMALSTYLE;
            // Must run after Market is set, because the sub-tab key gets a Lev1 or Lev2 suffix
            // that depends on the market.
            IntialHTab();
            Charts.Add(this._hMainTab);
            Charts.Add(this._hSubTab);
            
            
        }
        /// <summary>
        /// 初始化默认指标
        /// </summary>
        private void IntialDefaultIndicatorList()
        {
            _indicatorPrice = new Indicator();
            _indicatorPrice.IndicatorName = "Price";
            _indicatorVol = new Indicator();
            _indicatorVol.IndicatorName = "Vol";
            // MACD and KDJ are formula indicators built from a named formula source, drawn with
            // up-coordinates in the lower picture.
            _indicatorMacd = new Indicator(Formulatype.GUDUISource, "MACD");
            _indicatorMacd.PicCor = CoordinateType.UpCoordinate;
            _indicatorMacd.PicLoc = PicLocationType.DownPic;
            _indicatorKdj = new Indicator(Formulatype.GUDUISource, "KDJ");
            _indicatorKdj.PicCor = CoordinateType.UpCoordinate;
            _indicatorKdj.PicLoc = PicLocationType.DownPic;
            _indicatorNeiWaiPan = new Indicator();
            _indicatorNeiWaiPan.IndicatorName = "NeiWaiPanCha";
            _indicatorLiangBi = new Indicator();
            _indicatorLiangBi.IndicatorName = "LiangBi";
            _indicatorDDX = new Indicator();
            _indicatorDDX.IndicatorName = "分时DDX";
            _IndicatorTimeSharingGame = new Indicator();
            _IndicatorTimeSharingGame.IndicatorName = "分时博弈";
        }
        /// <summary>
        /// 设置图形默认指标
        /// </summary>
        //图形处理
        private void SetDefaultIndicator()
        {
            // Price and volume keep fixed indicators; only the four _showArr charts get indicators
            // that the tabs can replace.
            ChartPrice.IndicatorData = _indicatorPrice;
            ChartVolume.IndicatorData = _indicatorVol;
            this._trendIndicator1.IndicatorData = _indicatorMacd;
            this._trendIndicator2.IndicatorData = _indicatorKdj;
            this._trendIndicator3.IndicatorData = _indicatorNeiWaiPan;
            this._trendIndicator4.IndicatorData = _indicatorLiangBi;
        }
        /// <summary>
        /// 根据图形个数配置图形
        /// </summary>
        //图形处理
        private void SetChartByHNumPanels()
        {
            for(int i = 0; i < _showArr.Length; i++)
            {
                _showArr[i].FlagChartActive = false;
                for(int j = 0; j < (HNumPanels - 2); j++)
                {
                    _showArr[i].FlagChartActive = true;
                }
            }
        }
        /// <summary>
        /// Only plain HButtonItemContainer buttons are reset. SetSubTabCaption creates one only for
        /// the restore-default caption, so this clears that button's text colour back to normal.
        /// </summary>
        private void InitSubTabButton()
        {
            foreach(HButtonItemContainerBase item in _hSubTab.ListTabButtonContainer)
            {
                if(item is HButtonItemContainer)
                {
                    ((HButtonItemContainer)item).NormalTextColor
                        = ColorThemeManager.CurrentColorTheme.NormalTabButtonWhiteTextColor;
                }
            }
        }
        /// <summary>
        /// Puts back the four default indicators, then falls back to two panels. With PicCount 2
        /// the setter deactivates every indicator chart and clears the selection, so nothing is
        /// requested for them; if PicCount was already 2, nothing else changes.
        /// </summary>
        private void RestoreDefault()
        {
            InitSubTabButton();           
            _trendIndicator1.IndicatorData = _indicatorMacd;
            _trendIndicator2.IndicatorData = _indicatorKdj;
            _trendIndicator3.IndicatorData = _indicatorNeiWaiPan;
            _trendIndicator4.IndicatorData = _indicatorLiangBi;
            PicCount = 2;
            HNumPanels = PicCount;
        }
        //数据处理
        private void SetData()
        {
            foreach(QuoteChartBase chart in Charts)
            {
                if(chart is TrendChartBase)
                {
                    (chart as TrendChartBase).SetChartData();
                    // History days arrive after the day count changed; the past-days set is rebuilt with them.
                    (chart as TrendChartBase).SetHisChartData();
                }
            }
            // Charts[0] is ChartPrice, whose current-day minute data drives the volume ratio.
            TrendChartBase tempChart = Charts[0] as TrendChartBase;
            if(tempChart != null)
            {
                CalculateLiangBi(tempChart);
            }
        }
        /// <summary>
        /// 设置K线数据
        /// </summary>
        private void SetKLineData()
        {

            // No price adjustment and the full range are requested; the two trailing zeros are
            // passed through as given.
            _dataRec = DllImportHelper.GetKLineData(Code, IsDivideRightType.Non, IndicatorCycle, ReqKLineDataRange.All, 0,
                0);
            if(_dataRec == null)
            {
                IndicatorKlineList = null;
            }
            else
            {
                IndicatorKlineList = _dataRec.OneDayDataList;
            }           
            GetIndicatorCalculateData();
            CalculateIndicator();
        }
        /// <summary>
        /// 设置资金流向数据
        /// </summary>
        private void SetCapitalFlow()
        {
            foreach(TrendQuoteChart item in _showArr)
            {
                item.GetQuoteFinancialIndexData(item.IndicatorData);
            }
        }
        /// <summary>
        /// 计算指标
        /// </summary>
        private void CalculateIndicator()
        {
            foreach(TrendQuoteChart item in _showArr)            
            {
                item.GetQuoteIndexData();
            }
        }
        /// <summary>
        /// Finds the list index where a given trading date begins. It only checks indexes 0,
        /// minutes, 2*minutes and so on, which assumes each day fills exactly one block of that
        /// size. Example: with 240 points per day it tests 0, 240, 480 and returns the first whose
        /// combined date equals date. It returns -1 when the list is null or no block start
        /// matches.
        /// </summary>
        public int GetIndicatorIndexByDate(int date)
        {
            int minutes = TimeUtilities.GetMintKLinePointOneDay(Code, IndicatorCycle);
            if(IndicatorKlineList == null)
            {
                return - 1;
            }

            int tempIndex = 0;
            while(tempIndex < IndicatorKlineList.Count 
                && KlineAndTrendCommonTool.CombineKlineDataDate(IndicatorKlineList[tempIndex]) != date)
            {
                tempIndex = tempIndex + minutes;
            }
            // The loop also stops at the end of the list, so the date is checked again before the
            // index is returned.
            if(tempIndex < IndicatorKlineList.Count
                && KlineAndTrendCommonTool.CombineKlineDataDate(IndicatorKlineList[tempIndex]) == date)
            {
                return tempIndex;
            }

            return  -1;
        }
        /// <summary>
        /// Sets the slice of K-line data the indicators are calculated from. The raw list is always
        /// the whole K-line list; only the start index changes. Example: DayCount 3 with history
        /// dates [d0, d1, d2, d3] looks up d2 and starts at its first minute. With only two dates
        /// it uses d1.
        /// </summary>
        private void GetIndicatorCalculateData()
        {
            if(DayCount == 10)
            {
                // With ten days, the most DayCount allows, the calculation starts from the first
                // entry.
                CalculateRawData = IndicatorKlineList;
                CalculateStartIndex = 0;
            }
            else
            {
                CalculateRawData = IndicatorKlineList;
                // Without history dates there is no oldest-day date to search for, so the
                // calculation starts at index 0.
                if(Dc.GetHisTradeDate(Code) == null || Dc.GetHisTradeDate(Code).Count == 0)
                {
                    CalculateStartIndex = 0;
                    return;
                }
                // History dates are indexed by day offset, so DayCount - 1 picks the oldest shown
                // day; a shorter list gives its own oldest date.
                CalculateStartIndex = GetIndicatorIndexByDate(Dc.GetHisTradeDate(Code)[Math.Min(DayCount, Dc.GetHisTradeDate(Code).Count) - 1]);
            }
        }
        /// <summary>
        /// 计算量比
        /// </summary>
        /// <param name="tempChart"></param>
        private void CalculateLiangBi(TrendChartBase tempChart)
        {
            // The list is created on first use so DataLiangBi is never null after the first
            // calculation, even when the method returns early below.
            if(_dataLiangBi == null)
            {
                _dataLiangBi = new List<float>();
            }
            // Without current-day data there are no volumes to add up, so no points are appended.
            if(tempChart == null || tempChart.DataCurrentDay == null)
            {
                return;              
            }
            float totalVolume = Dc.GetFieldDataInt64(Code, FieldIndex.FI_VolumeFiveDayAverage);
            // A zero five-day average would divide by zero, so the ratio is left empty until a
            // non-zero average is available.
            if(totalVolume.Equals(0))
            {
                return;
            }
            // Starting at the current count keeps points already computed. ClearDataByCodeChange
            // and ClearData empty the list so a new code is computed from point 0.
            for(int index = _dataLiangBi.Count; index <= tempChart.LastPointIndex; index++)
            {
                float pointVolume = 0;
                // The volume is summed again from point 0 for each new point, so the first fill
                // costs time proportional to the square of the point count.
                for(int tempIndex = 0; tempIndex <= index; tempIndex++)
                {
                    pointVolume += DrawTools.ConvertVolForTrendStock(tempChart.DataCurrentDay.MintDatas[tempIndex].Volume,
                                                                     Market);
                }
                // index + 1 is the number of points summed so far, so the ratio compares the
                // average volume per point with the five-day average scaled by 241.
                float liangBi = pointVolume * 241 / (totalVolume * (index + 1));
                _dataLiangBi.Add(liangBi);
            }
        }
        /// <summary>
        /// Repaints through the parent control's Invoke, so the call runs on the UI thread and the
        /// calling thread waits for it. Nothing is repainted when the parent is not a CtrlCommon or
        /// its window handle does not exist yet.
        /// </summary>
        private void SafeInvalidate(object obj)
        {
            if(ParentControl is CtrlCommon && ParentControl.IsHandleCreated)
            {
                QuoteControlBase.SafeDrawChart safeD = new QuoteControlBase.SafeDrawChart(((CtrlCommon)ParentControl).InvalidateRegion);
                ((CtrlCommon)ParentControl).Invoke(safeD, obj);
            }
        }
        /// <summary>
        /// 接收数据（网络线程）：本代码（RequestCode）的分时、历史分时、详细行情和心跳到达时重算各图数据，
        /// 红绿柱到达时取红绿柱，然后重画；交易日变了重新请求
        /// </summary>
        public override void Cm_DoCMReceiveData(object sender, EmQTCP.CMRecvDataEventArgs e)
        {
            // The base handler runs first so any shared state it keeps is up to date before this
            // container rebuilds chart data.
            base.Cm_DoCMReceiveData(sender, e);
            bool flag = false;
            DataPacket packet = e.DataPacket;
            // Trend, history trend and detail packets count only when they carry RequestCode, the
            // code last requested, so late replies for a previous code do not trigger a rebuild.
            // Heartbeat packets always trigger one.
            if((packet is ResTrendOrgDataPacket && (packet as ResTrendOrgDataPacket).TrendData != null && (packet as ResTrendOrgDataPacket).TrendData.Code == RequestCode)
                || (packet is ResStockTrendDataPacket && (packet as ResStockTrendDataPacket).TrendData != null && (packet as ResStockTrendDataPacket).TrendData.Code == RequestCode)
                || (packet is ResHisTrendDataPacket && (packet as ResHisTrendDataPacket).TrendData != null && (packet as ResHisTrendDataPacket).TrendData.Code == RequestCode)
                || (packet is ResStockDetailLev2DataPacket && (packet as ResStockDetailLev2DataPacket).Code == RequestCode)
                || (packet is ResNOrderStockDetailLev2DataPacket && (packet as ResNOrderStockDetailLev2DataPacket).Codes != null && (packet as ResNOrderStockDetailLev2DataPacket).Codes.Contains(RequestCode))
                || packet is ResHeartOrgDataPacket)
            {
                SetData();
                flag = true;
            }
            // Red-green data is only requested for the two index codes, so this branch only fires
            // while one of them is shown.
            if(packet is ResRedGreenDataPacket && (packet as ResRedGreenDataPacket).Code == RequestCode)
            {
                SetIndexGreenRedData();
                flag = true;
            }
            // A new trading date makes all earlier requests stale, so everything is requested
            // again; RequestData itself returns early when Code is 0 or RequestTypes is unset.
            if(packet is ResMarketTradeDateDataPacket)
            {
                RequestData();
            }
            // A single repaint covers both rebuild branches, and it is sent to the UI thread
            // because this handler runs on the network thread.
            if(flag)
            {
                SafeInvalidate(this);
            }
        }
        /// <summary>
        /// 数据订阅接口
        /// </summary>
        public override void SubscribeData()
        {
            // Code 0 means no security is loaded; RequestTypes is null until OnMarketChanged has
            // run.
            if(Code == 0 || RequestTypes == null)
            {
                return;
            }
            if(FlagSubscribeData)
            {
                DataSubscribe();
            }
            // Superposed subscriptions are added even when FlagSubscribeData is false;
            // SuperposedDataSubscribe skips codes that already have an active push.
            SuperposedDataSubscribe();
            // 当天分时订阅一份，服务器随时钟推送新的分钟；包留在 PushDataPacketList，离开页面或换代码时退订
            List<DataPacket> trend = ChartPrice.AddRequestPacket();
            trend.ForEach(p => p.IsPush = true);
            PushDataPacketList.AddRange(trend);
            Cm.Request(trend);
        }

        /// <summary>
        /// Superposed subscriptions for codes no longer shown are cancelled first, then a held full
        /// order-detail push is ended, and the base class runs last.
        /// </summary>
        public override void CancelSubscribeData()
        {
            if(Code == 0)
            {
                return;
            }
            SuperposedDataCancelSubscribe();
            // Resending the stored packet with IsPush false ends the push; dropping the reference
            // afterwards marks the state as unsubscribed for the OrderDetailState setter.
            if(_maimaiDangPacket != null)
            {
                _maimaiDangPacket.Code = Code;
                _maimaiDangPacket.IsPush = false;
                Cm.Request(_maimaiDangPacket);
                _maimaiDangPacket = null;
            }
            base.CancelSubscribeData();
        }
        /// <summary>
        /// 数据请求接口
        /// </summary>
        public override void RequestData()
        {
            if(Code == 0 || RequestTypes == null)
            {
                return;
            }
            // Price chart data is requested first, and RequestCode is updated only afterwards.
            // Cm_DoCMReceiveData filters incoming packets by RequestCode from then on.
            Cm.Request(ChartPrice.AddRequestPacket());
            RequestIndexData();
            RequestCode = Code;
            if(HasNewsFlag)
            {
                RequestNewsData();
            }
            SuperposedDataRequest();
            // History trend days are only needed beyond the current day; ReqestMultiDayData also
            // skips days whose data is already complete.
            if(DayCount > 1)
            {
                ReqestMultiDayData();
            }
            RequestIndicatorPacket();

            // Unlike the OrderDetailState setter, this path also checks that the market is a
            // level-2 market before subscribing to the full order detail.
            if(_orderDetailState == EntrustedState.Full)
            {
                if(SecurityAttribute.SHLevel2Stock.Contains(Market) || SecurityAttribute.SZLevel2Stock.Contains(Market))
                {
                    _maimaiDangPacket = new ReqAllOrderStockDetailLev2DataPacket();
                    _maimaiDangPacket.Code = Code;
                    _maimaiDangPacket.IsPush = true;
                    Cm.Request(_maimaiDangPacket);
                }
            }
        }
        /// <summary>
        /// 布局调整
        /// </summary>
        protected override void OnPanelSizeChanged()
        {
            if(ParentControl == null)
            {
                return;
            }
            if(HasTopReRec)
            {
                // The top row is one pixel taller than the 10-point bold font so the button bar
                // drawn in DrawForeground fits inside it.
                TopReserveRectHeight = Convert.ToInt32(QuoteFontManager.CurrentQuoteFont.SzChsFont10B.Height) + 1;
            }
            // The bottom reserve is one pixel less than the font height for the time labels, plus
            // a full font height when tab strips are shown. Example: a 16-pixel font gives 15
            // pixels, or 31 with tabs.
            ReserveRectHeight = Convert.ToInt32(QuoteFontManager.CurrentQuoteFont.SzChsFont10B.Height) - 1;
            if(FlagHasHTab)
            {
                ReserveRectHeight += Convert.ToInt32(QuoteFontManager.CurrentQuoteFont.SzChsFont10B.Height);
            }

            // SetPanelSize comes from the base class; the code below reads ReserveRect and
            // HArrayPanels after it.
            SetPanelSize();
            if(!FlagHasHTab)
            {
                // Zero height keeps the hidden strips out of the layout; OnMouseMove still
                // compares the pointer with _hMainTab.Top.
                if(_hMainTab != null && _hSubTab != null)
                {
                    _hMainTab.Height = 0;
                    _hSubTab.Height = 0;
                }
            }
            else
            {
                // The main tab strip sits on the bottom row of ReserveRect and is as wide as its
                // columns; the sub strip starts right after it and takes the rest of the container
                // width.
                _hMainTab.ClientRectangle = new Rectangle(
                    ReserveRect.X, ReserveRect.Bottom - Convert.ToInt32(QuoteFontManager.CurrentQuoteFont.SzChsFont10B.Height),
                                      _hMainTab.GetAllColumnWith(),  
                    Convert.ToInt32(QuoteFontManager.CurrentQuoteFont.SzChsFont10B.Height));
                _hSubTab.ClientRectangle = new Rectangle(
                    ReserveRect.X + _hMainTab.ClientRectangle.Width, 
                    ReserveRect.Bottom - Convert.ToInt32(QuoteFontManager.CurrentQuoteFont.SzChsFont10B.Height),
                                        ClientRectangle.Width - _hMainTab.GetAllColumnWith(), 
                    Convert.ToInt32(QuoteFontManager.CurrentQuoteFont.SzChsFont10B.Height));
            }  
            // j counts active charts placed so far, so inactive charts do not use up a panel slot.
            int j = 0;
            for(int i = 0; i < Charts.Count; i++)
            {
                if(Charts[i] is TrendQuoteChart)
                {
                    if(j < HArrayPanels.Length)
                    {
                        if((Charts[i] as TrendQuoteChart).FlagChartActive)
                        {
                            // Panels after the first move down by one pixel and lose one pixel of
                            // height, leaving a one-pixel line between neighbouring charts.
                            if(j >= 1)
                            {
                                Charts[i].ClientRectangle = new Rectangle(HArrayPanels[j].X,
                                    HArrayPanels[j].Y + 1, HArrayPanels[j].Width, HArrayPanels[j].Height - 1);
                            }
                            else
                            {
                                // With a single panel the only chart still loses one pixel at the
                                // bottom; with several, the first panel is used unchanged.
                                if(HArrayPanels.Length == 1)
                                {
                                    Charts[i].ClientRectangle = new Rectangle(HArrayPanels[j].X,
                                    HArrayPanels[j].Y, HArrayPanels[j].Width, HArrayPanels[j].Height - 1);
                                }
                                else
                                {
                                   Charts[i].ClientRectangle = HArrayPanels[j]; 
                                }
                            }
                            Charts[i].SetChartRect();
                            j++;
                        }
                        else
                        {
                            // Inactive charts get an empty rectangle, so the hit tests and drawing
                            // that use ClientRectangle find nothing there.
                            Charts[i].ClientRectangle = new Rectangle(0, 0, 0, 0);
                        }
                    }
                    else
                    {
                        // Active charts beyond the number of panels also get an empty rectangle
                        // and stay hidden.
                        Charts[i].ClientRectangle = new Rectangle(0, 0, 0, 0);
                    }
                }
            }
            if(trendTime != null && HasXAxes)
            {
                // The time axis fills the bottom reserve minus the main tab height, which is 0
                // when no tabs are shown.
                trendTime.ClientRectangle = new Rectangle(this.ReserveRect.X,this.ReserveRect.Y,this.ReserveRect.Width,this.ReserveRect.Height - this._hMainTab.Height);
                trendTime.SetChartRect();
            }
            InvalidateRegion(this);
        }
        /// <summary>
        /// 鼠标移动事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            if(!HasAction)
            {
                return;
            }
            // Cleared on every move and set again below only when the pointer is above the main
            // tab strip, so the XY marks disappear once the pointer reaches the tabs.
            FlagMarkXY = false;
            bool flagCursor;
            //获得鼠标手掌效果
            if(!_hMainTab.ClientRectangle.Contains(e.Location) &&
                !_hSubTab.ClientRectangle.Contains(e.Location))
            {
                flagCursor = false;
                _butContainer.ButOnMouseMove(sender, e);
                if(_butContainer.CursorFlag)
                {
                    flagCursor = true;
                }
                // Call-auction buttons are only tested when the auction section is shown and no
                // earlier button already claimed the pointer.
                if(!TempCallAuction.Equals(0) && !flagCursor)
                {
                    ChartPrice.CallAuctionButtonContainer.ButOnMouseMove(sender, e);
                    if(ChartPrice.CallAuctionButtonContainer.CursorFlag)
                    {
                        flagCursor = true;
                    }
                }
               
                // Close buttons of active indicator charts are tested in panel order, and the
                // first hit stops the search.
                for(int i = 0; i < _showArr.Length; i++)
                {
                    if(!flagCursor && _showArr[i].FlagChartActive)
                    {
                        _showArr[i].ChartCloseButtonContainer.ButOnMouseMove(sender, e);
                        if(_showArr[i].ChartCloseButtonContainer.CursorFlag)
                        {
                            flagCursor = true;
                            break;
                        }
                    }
                }

                if(flagCursor)
                {
                    ParentControl.Cursor = Cursors.Hand;
                }
                else
                {
                    ParentControl.Cursor = Cursors.Default;
                } 
            }
            base.OnMouseMove(sender, e);
            MouseX = e.X;
            MouseY = e.Y;
            // Points below the top of the main tab strip get no crosshair update and no foreground
            // repaint.
            if(e.Y > _hMainTab.Top)
            {
                return;
            }
            FlagMarkXY = true;
            // Snaps the crosshair to the nearest data point and recomputes CrossLineFlag for the
            // new position.
            JudgeCrossFag(e.X, e.Y);
            if(HasNewsFlag && ChartPrice.DataNewsPosiX != null && ChartPrice.DataNewsPosiX.Count > 0)
            {
                string strCal = "*";
                // Each news marker is hit-tested over a band as wide as a bold asterisk, centred
                // on its X position.
                int widthCal = TextRenderer.MeasureText(strCal, QuoteFontManager.CurrentQuoteFont.Font16B).Width;
                for(int i = 0; i < ChartPrice.DataNewsPosiX.Count; i++)
                {
                    if(e.X >= ChartPrice.DataNewsPosiX[i] - (widthCal / 2f) && e.X <= ChartPrice.DataNewsPosiX[i] + (widthCal / 2f))
                    {
                        // Vertically the hit band is 4 pixels above and below the top edge of the
                        // price chart's data area.
                        if(e.Y >= ChartPrice.ClientRectangle.Y + ChartPrice.PreYHeight - 4 && e.Y <= ChartPrice.ClientRectangle.Y + ChartPrice.PreYHeight + 4)
                        {
                            // A list index is passed, so ShowNews takes the data index from
                            // ChartPrice.DataNewsIndex and ignores the -1.
                            ShowNews(i, -1, new Point(e.Location.X - 10, ChartPrice.ClientRectangle.Y + ChartPrice.PreYHeight));
                            break;
                        }
                    }  
                }
            }
            InvalidateForeground(this);
        }      
        /// <summary>
        /// 键盘事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public override bool OnKeyDown(object sender, KeyEventArgs e)
        {
            var flagEffect = false;
            if(!HasAction)
            {
                return false;
            }
            var price = 0f;
            switch(e.KeyCode)
            {
                case Keys.Up:
                    // Up and Down change the number of days only in markets that have history
                    // trends; the DayCount setter sends the requests for the new range.
                    if(SecurityAttribute.HistoryTrendMarket.Contains(Market))
                    {
                        if(DayCount > 1)
                        {
                            DayCount--;
                            flagEffect = true;
                        }
                    }
                    break;
                case Keys.Down:
                    if(SecurityAttribute.HistoryTrendMarket.Contains(Market))
                    {
                        if(DayCount < 10)
                        {
                            DayCount++;
                            flagEffect = true;
                        }
                    }    
                    break;
                case Keys.Right:
                    if(ChartPrice.DataCurrentDay == null)
                    {
                        return false;
                    }
                    // IndexAdd moves one data point right and returns both the new X position and
                    // the price at that point; Y is then derived from the price relative to the
                    // previous close.
                    PositionX = trendTime.IndexAdd(out price, true);
                    PositionY = Convert.ToSingle
                               (ChartPrice.GetPositionYByPrice
                                    (price, -1, null,
                                     ChartPrice.DataCurrentDay.PreClose));
                    MouseY = PositionY;
                    // When the crosshair was off, Right turns it on at the left edge of the data
                    // area instead of moving from the previous position.
                    if(!_crossLineFlag)
                    {
                        _doubleClickflag = true;
                        CrossLineFlag = true;
                        _menuRightItemCross.Checked = true;
                        PositionX = ClientRectangle.X + PreXWidth;
                    }
                    flagEffect = true;
                    break;
                case Keys.Left:
                    if(ChartPrice.DataCurrentDay == null)
                    {
                        return false;
                    }
                    PositionX = trendTime.IndexAdd(out price, false);
                    PositionY = Convert.ToSingle
                               (ChartPrice.GetPositionYByPrice
                                    (price, -1, null,
                                     ChartPrice.DataCurrentDay.PreClose));
                    MouseY = PositionY;
                    // When the crosshair was off, Left turns it on at the right edge of the data
                    // area.
                    if(!_crossLineFlag)
                    {
                        _doubleClickflag = true;
                        CrossLineFlag = true;
                        _menuRightItemCross.Checked = true;
                        PositionX = ClientRectangle.X + ClientRectangle.Width - SufXWidth;
                    }
                    flagEffect = true;
                    break;
                case Keys.Home:
                    // Home and End jump to the data area's edges only while the crosshair is
                    // shown.
                    if(_crossLineFlag)
                    {
                        _doubleClickflag = true;
                        PositionX = ClientRectangle.X + PreXWidth;
                        flagEffect = true;
                    }
                    break;
                case Keys.End:
                    if(_crossLineFlag)
                    {
                        _doubleClickflag = true;
                        PositionX = ClientRectangle.X + ClientRectangle.Width - SufXWidth;
                        flagEffect = true;
                    }
                    break;
                case Keys.Escape:
                    // Escape only clears the user's crosshair wish; the JudgeCrossFag call below
                    // then hides the crosshair.
                    if(_doubleClickflag)
                    {
                        _doubleClickflag = false;
                        _menuRightItemCross.Checked = false;
                        flagEffect = true;
                    }
                    break;
            }
            if(flagEffect)
            {
                JudgeCrossFag(PositionX, PositionY);
                InvalidateRegion(this);
            }
            return flagEffect;
        }
        /// <summary>
        /// 鼠标双击事件的响应动作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            if(!HasAction && JumpAfterDoubleClick && this.Code != 0)
            {
                // The page address carries the current code as its only parameter.
                string strEM = string.Format("EM://quoteloader?view=quotestockview&type=trend&code={0}", Code);
                GotoPage(strEM);
            }
            if(e.Button == MouseButtons.Right || !HasAction)
            {
                return;
            }
            // The flag and the menu check mark change together, so the context menu always shows
            // the current crosshair wish.
            if(!_doubleClickflag)
            {
                _doubleClickflag = true;
                _menuRightItemCross.Checked = true;
            }
            else
            {
                _doubleClickflag = false;
                _menuRightItemCross.Checked = false;
            }
            JudgeCrossFag(e.X, e.Y);
            InvalidateForeground(this);
        }
        /// <summary>
        /// 鼠标点击对应的响应时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void OnMouseClick(object sender, MouseEventArgs e)
        {
            if(!HasAction)
            {
                return;
            }
            base.OnMouseClick(sender, e);
            if(e.Button == MouseButtons.Left)
            {
                // Selection runs before the buttons, so a close button acts on a selection that is
                // already updated.
                JudgeSelectIndex(e); 
                _butContainer.ButOnMouseClick(sender, e);
                if(!TempCallAuction.Equals(0))
                {
                    ChartPrice.CallAuctionButtonContainer.ButOnMouseClick(sender, e);
                }
                for(int i=0;i<_showArr.Length;i++)
                {
                    if(_showArr[i].FlagChartActive)
                    {
                        _showArr[i].ChartCloseButtonContainer.ButOnMouseClick(sender, e);
                    }
                }
            }
            else
            {
                // The menu helper needs the current code before the menu opens, because its
                // add-to-list entry acts on that code.
                _menuHelper.SetCode(Code);
                _menuItemList.Show(ParentControl, e.Location);
            }
        }
        /// <summary>
        /// 股票代码改变时的响应对象
        /// </summary>
        protected override void OnCodeChanged()
        {
            ClearDataByCodeChange();
            base.OnCodeChanged();
            if(_orderDetailState == EntrustedState.Full)
            {
                // Full and Standard read different order-detail records from Dc; in Hide state
                // OrderDetailData stays null from ClearDataByCodeChange.
                OrderDetailData = Dc.GetStockOrderDetailLev2Data(Code);
            }
            else if(_orderDetailState == EntrustedState.Standard)
            {
                OrderDetailData = Dc.GetNStockOrderDetailLev2Data(Code);
            }
            GetMaxMinOrderDetailPrice();
            RedGreenData = null;
			// Only the two index codes have red-green data, so the timer runs for them alone.
			if(Code == _shIndex || Code == _szIndex)
			{
                _indexGreenRedTimer.Start();
			}
			else
			{
                _indexGreenRedTimer.Stop();
			}
            PriceFormat = SecurityAttribute.GetPriceAccuracy(Code);
            // The market comes from the new code; the market-dependent charts and request types
            // depend on it.
            Market = Dc.GetMarketType(Code);
            foreach(var item in Charts)
            {
                if(item is TrendChartBase)
                {
                    Rectangle tempRect = (item as TrendChartBase).ClientRectangle;
                    // Charts with an empty rectangle are not shown, so they are not reinitialised
                    // here.
                    if(tempRect.Width > 0)
                    {
                        if((item as TrendChartBase).ClientRectangle.Height > 0)
                        {
                            (item as TrendChartBase).Initial();
                            (item as TrendChartBase).SetChartData();
                            (item as TrendChartBase).SetHisChartData();
                        }
                    }
                }
            }
            SetKLineData();
            JudgeCallAuction();
            SetCapitalFlow();
            var tempChart = Charts[0] as TrendChartBase;
            if(tempChart != null)
            {
                CalculateLiangBi(tempChart);
            }
            if(HasNewsFlag)
            {
                SetNewsData();
            }
            // The overlay codes of the previous security are removed by value before being looked
            // up again, so a user-added code equal to one of them is removed too.
            if(SuperposedCodes != null && SuperposedCodes.Contains(_bigBlockCode))
            {
                SuperposedCodes.Remove(_bigBlockCode);
            }
            if(SuperposedCodes != null && SuperposedCodes.Contains(_industryCode))
            {
                SuperposedCodes.Remove(_industryCode);
            }

            _bigBlockCode = 0;
            _industryCode = 0;
            // 0 is returned when the new code is itself the market's index, so an index is never
            // overlaid on itself.
            _bigBlockCode = GetBigBlockCodeByMarketType();
            _industryCode = Dc.GetFieldDataInt32(Code, FieldIndex.FI_ShenWangIndustryNumber);
            // With code 0 nothing user-defined is added; the call re-inserts the index and
            // industry codes by their flags and requests their trends.
            AddSuperposedCodes(0);
            if(InvalidateWhenSizeOrCodeChange)
            {
                InvalidateRegion(this);
            }
        }
        /// <summary>
        /// 代码改变时清空数据
        /// </summary>
        private void ClearDataByCodeChange()
        {
            _hasDataFlag = true;
            if(ChartPrice.NewsDataList != null)
            {
                ChartPrice.NewsDataList.Clear();
            }
            if(_dataLiangBi != null)
            {
                _dataLiangBi.Clear();
            }
            foreach(TrendQuoteChart item in _showArr)
            {
                item.IndicatorData.QuoteData.Clear();
            }
            OrderDetailData = null;
            OrderDetailMaxVolume = 0;
            OrderDetailMaxPrice = 0;
            OrderDetailMinPrice = 0;
        }
        /// <summary>
        /// 市场改变时对应的动作
        /// </summary>
        protected override void OnMarketChanged()
        {
            // Multi-day views need history trends, so other markets fall back to one day through
            // the setter, which also re-requests.
            if(!SecurityAttribute.HistoryTrendMarket.Contains(this.Market) && DayCount != 1)
            {
                DayCount = 1;
            }
            if(_butContainer != null && !SecurityAttribute.SHLevel2Stock.Contains(Market) && !SecurityAttribute.SZLevel2Stock.Contains(Market))
            {
                if(_butContainer.LeftButtonList.Contains(_butEntrustDistribution))
                {
                    _butContainer.LeftButtonList.Remove(_butEntrustDistribution);
                }
            }
            else if(_butContainer != null && SecurityAttribute.SHLevel2Stock.Contains(Market))
            {
                // The field is set directly, bypassing the OrderDetailState setter, so no
                // subscription change or repaint happens here; SH level-2 markets cannot pick
                // Full.
                _orderDetailState = EntrustedState.Standard;
                SetEntrustedChecked();
                if(!_butContainer.LeftButtonList.Contains(_butEntrustDistribution))
                {
                    _butContainer.LeftButtonList.Add(_butEntrustDistribution);
                }
                _menuItemFull.Enabled = false;
            }
            else if(_butContainer != null && SecurityAttribute.SZLevel2Stock.Contains(Market))
            {
                _orderDetailState = EntrustedState.Standard;
                if(!_butContainer.LeftButtonList.Contains(_butEntrustDistribution))
                {
                    _butContainer.LeftButtonList.Add(_butEntrustDistribution);
                }
                // SZ level-2 markets allow the Full state, so its menu item is enabled.
                _menuItemFull.Enabled = true;
                SetEntrustedChecked();
            }

            // The call-auction button appears only for markets listed in HasCallAuctionTypeList;
            // the Contains checks keep it from being added twice.
            if(_butContainer != null && !SecurityAttribute.HasCallAuctionTypeList.Contains(Market))
            {
                if(_butContainer.LeftButtonList.Contains(_butCallAuction))
                {
                    _butContainer.LeftButtonList.Remove(_butCallAuction);
                }
            }
            else if(_butContainer != null && !_butContainer.LeftButtonList.Contains(_butCallAuction))
            {
                _butContainer.LeftButtonList.Add(_butCallAuction);
            }
            base.OnMarketChanged();
            if(_labeFrom != null)
            {
                _labeFrom.Market = Market;
            }
            // RequestData and SubscribeData return early while this is null, so nothing is
            // requested before the first market change.
            RequestTypes = SecurityAttribute.GetResAndReqDataPacketByMarket(Market);

            if(!SecurityAttribute.SameMarketValue.TryGetValue(Market, out _marketTypeValue))
            {
                _marketTypeValue = 0;
            }
            // Only charts with a visible rectangle take the new market here.
            foreach(QuoteChartBase item in Charts)
            {
                if(item is TrendChartBase)
                {
                    Rectangle tempRect = (item as TrendChartBase).ClientRectangle;
                    if(tempRect.Width > 0)
                    {
                        if((item as TrendChartBase).ClientRectangle.Height > 0)
                        {
                            item.Market = Market;
                        }
                    }
                }
            }
        }
        
        #region 绘制
        /// <summary>
        /// 背景绘制
        /// </summary>
        /// <param name="graphics"></param>
        public override void DrawBackground(Graphics graphics)
        {
            try
            {
                // Inactive containers skip the preparation and draw nothing.
                if(!Active)
                {
                    return;
                }
                SetAttributes();
                GetSuperposedData();
                JudgePreAndSufWidth();
                JudgeIsPostBackAndCalculate();
                base.DrawBackground(graphics);
                // A selected container gets a border one pixel inside its rectangle.
                if(ContainerSelected)
                {
                    graphics.DrawRectangle(
                        QuoteDrawService.PenMultiSelectedBorderColor, ClientRectangle.X, ClientRectangle.Y,
                                           ClientRectangle.Width - 1, ClientRectangle.Height - 1);
                }
            }
            catch(Exception)
            {
                
            }
        }
        /// <summary>
        /// 前景绘制
        /// </summary>
        /// <param name="graphics"></param>
        public override void DrawForeground(Graphics graphics)
        {
            try
            {
                if(!HasAction)
                {
                    return;
                }
                if(ChartVolume != null && ChartVolume.FlagChartActive)
                {
                    ChartVolume.PaintArr(graphics);
                }
                if(FlagMarkXY)
                {
                    _reticleObj.PaintXYMark(graphics);
                }
                base.DrawForeground(graphics);

                // The label form is refreshed on every foreground paint while it is visible, so
                // its values follow the crosshair.
                if(CrossLineFlag)
                {
                    _reticleObj.PaintMouseLine(graphics);
                    if(this._labeFrom != null && this._labeFrom.Visible)
                    {
                        this._labeFrom.OnFormShow();
                    }
                }

                if(FlagMarkXY)
                {
                    trendTime.PaintTimeValue(graphics);
                }
                if(HasTopReRec)
                {
                    // The button bar is laid out again on each paint from the current top reserved
                    // row, so it follows size changes without a separate layout step.
                    if(TopReserveRect.Width != 0 && TopReserveRect.Height != 0)
                    {
                        this._butContainer.ClientRectangle = new Rectangle(TopReserveRect.X, TopReserveRect.Y + 1,
                                                                          TopReserveRect.Width,
                            Convert.ToInt32(QuoteFontManager.CurrentQuoteFont.SzChsFont10B.Height));
                        this._butContainer.SetButRectangle();
                        // The hide button's text and layout follow the parent's buy/sell panel
                        // state: centred "展开" with an 11-pixel left part when hidden,
                        // right-aligned "隐藏" with a DPI-scaled right part otherwise.
                        // OnBuySellStatusChanged sets the same values.
                        if(StatusBuySell == CtrlQuoteStock.BuySellPanleStatus.Hide)
                        {
                            _butHide.ButtonName = "展开";
                            _butHide.ButtonFormat = QuoteDrawService.StringFormat_VCenter_HCenter;                           
                            _butHide.PreButtonWidth = 11;
                            _butHide.SubButtonWidth = 0;
                        }
                        else
                        {
                            _butHide.ButtonName = "隐藏";
                            _butHide.ButtonFormat = QuoteDrawService.StringFormat_VCenter_HRight;
                            _butHide.SubButtonWidth = QuoteFontManager.Caculate_Dpi_PX(11);
                            _butHide.PreButtonWidth = 0;
                        }
                        this._butContainer.DrawButtonContainer(graphics, this._butContainer.LeftButtonList);
                        this._butContainer.DrawButtonContainer(graphics, this._butContainer.RightButtonList);
                    }
                }
            }
            catch(Exception)
            {
                LogUtilities.LogMessage("trendContainer DrawForeground!!");
            }
        }
        #endregion 绘制
        /// <summary>
        /// 买卖状态变换时:"隐藏"按钮显示文字
        /// </summary>
        public override void OnBuySellStatusChanged()
        {
            if(StatusBuySell == CtrlQuoteStock.BuySellPanleStatus.Hide)
            {
                _butHide.ButtonName = "展开";
                _butHide.ButtonFormat = QuoteDrawService.StringFormat_VCenter_HCenter;
                _butHide.PreButtonWidth = 11;
                _butHide.SubButtonWidth = 0;
            }
            else
            {
                _butHide.ButtonName = "隐藏";
                _butHide.ButtonFormat = QuoteDrawService.StringFormat_VCenter_HRight;
                _butHide.SubButtonWidth = QuoteFontManager.Caculate_Dpi_PX(11);
                _butHide.PreButtonWidth = 0;
            }
        }
        /// <summary>
        /// 开始工作线程
        /// </summary>
        public override void StartWorkThread()
        {
            if(!_indexGreenRedTimer.Enabled)
            {
                _indexGreenRedTimer.Start();
            }
            base.StartWorkThread();
        }
        /// <summary>
        /// 停止工作线程
        /// </summary>
        public override void StopWorkThread()
        {
            if(_indexGreenRedTimer.Enabled)
            {
                _indexGreenRedTimer.Stop();
            }
            base.StopWorkThread();
        }
        /// <summary>
        /// The label form is shown only when the parent CtrlCommon is active and the crosshair is
        /// on; in every other case it is hidden.
        /// </summary>
        public override void ParentCtrlActive()
        {
            if(ParentControl is CtrlCommon && (ParentControl as CtrlCommon).Active && _crossLineFlag)
            {
                ShowLabelForm();
            }
            else
            {
                HideLabelForm();
            }
            base.ParentCtrlActive();
        }
        /// <summary>
        /// Uses the same test as ParentCtrlActive, so the label form's visibility follows the
        /// parent's current Active value.
        /// </summary>
        public override void ParentCtrlDeactive()
        {
            if(ParentControl is CtrlCommon && (ParentControl as CtrlCommon).Active && _crossLineFlag)
            {
                ShowLabelForm();
            }
            else
            {
                HideLabelForm();
            }
            base.ParentCtrlDeactive();
        }
        /// <summary>
        /// 内存释放:逆初始化过程
        /// </summary>
        public override void Dispose()
        {
            if(_butContainer != null)
            {
                _butContainer.Dispose();
            }
            _popupNewsListHost = null;
            _uCNewsTip = null;
            _infoMineData = null;
            _reticleObj = null;
            // Only a visible label form is hidden and disposed here.
            if(_labeFrom != null && _labeFrom.Visible)
            {
                _labeFrom.Visible = false;
                _labeFrom.DisposeForm();
                _labeFrom = null;
            }
            if(_indexGreenRedTimer.Enabled)
            {
                _indexGreenRedTimer.Stop();
            }
            // Unsubscribing with a new delegate works because delegates for the same method and
            // target compare equal.
            _indexGreenRedTimer.Elapsed -= new ElapsedEventHandler(RedGreenTimerElapsed);
            _indexGreenRedTimer.Dispose();
            TimeUtilities.SummerTimeChangeEvent -= new TimeUtilities.SummerTimeEventHandler(this.ContainerIntial);
            RequestTypes = null;
            RedGreenData = null;
            if(SuperposedCodes != null)
            {
                SuperposedCodes.Clear();
                SuperposedCodes = null;
            }
            if(_superposedSubReqList != null)
            {
                _superposedSubReqList.Clear();
                _superposedSubReqList = null;
            }
            if(_showArr != null)
            {
                _showArr = null;
            }
            _reticleObj = null;
            if(ChartPrice != null)
            {
                ChartPrice.Dispose();
            }
            if(ChartVolume != null)
            {
                ChartVolume.Dispose();
            }

            if(_trendIndicator1 != null)
            {
                _trendIndicator1.Dispose();
            }
            if(_trendIndicator2 != null)
            {
                _trendIndicator2.Dispose();
            }
            if(_trendIndicator3 != null)
            {
                _trendIndicator3.Dispose();
            }
            if(_trendIndicator4 != null)
            {
                _trendIndicator4.Dispose();
            }
            ChartPrice = null;
            ChartVolume = null;
            this._trendIndicator1 = null;
            this._trendIndicator2 = null;
            this._trendIndicator3 = null;
            this._trendIndicator4 = null;
            trendTime = null;
            _indicatorPrice = null;
            _indicatorVol = null;
            _indicatorMacd = null;
            _indicatorKdj = null;
            _indicatorNeiWaiPan = null;
            _indicatorLiangBi = null;
            _hMainTab = null;
            _hSubTab = null;
            _mainTabId = null;
            _mainTabCaption = null;
            _subTabId = null;
            _subTabCaption = null;
            _popupNewsListHost = null;
            _uCNewsTip = null;
            _infoMineData = null;
            IndicatorKlineList = null;
            _dataRec = null;
            CalculateRawData = null;
            base.Dispose();
        }

        /// <summary>
        /// Loading the system menu hides the crosshair and clears the user's crosshair wish.
        /// </summary>
        public override void SystemMenuLoad()
        {
            _doubleClickflag = false;
            CrossLineFlag = false;
            InvalidateRegion(this);
            base.SystemMenuLoad();
        }
        /// <summary>
        /// 刷新数据:供模块间接口使用
        /// </summary>
        public void RefreshData()
        {
            ClearData();
            RequestData();
            InvalidateRegion(this);
        }
        /// <summary>
        /// 代码切换时清空数据
        /// </summary>
        private void ClearData()
        {
            foreach(QuoteChartBase item in Charts)
            {
                if(item is TrendChartBase)
                {
                    (item as TrendChartBase).DataCurrentDay = null;
                }
            }
            RedGreenData = null;
            if(_dataLiangBi != null)
            {
                _dataLiangBi.Clear();
            }
            if(IndicatorKlineList != null)
            {
                IndicatorKlineList.Clear();
            }
            _dataRec = null;
            if(CalculateRawData != null)
            {
                CalculateRawData.Clear();
            }
        }
        /// <summary>
        /// 添加或删除指数，行业判断
        /// </summary>
        /// <param name="flag"></param>
        private void SubstractOrAddBigBlock(bool flag)
        {
            if(flag) //指数
            {
                if(_bigBlockFlag)
                {
                    _bigBlockFlag = false;
                    _menuBigBlockItem.Checked = false;
                    _menuRightItemBigBlock.Checked = false;
                }
                else
                {
                    _bigBlockFlag = true;
                    _menuBigBlockItem.Checked = true;
                    _menuRightItemBigBlock.Checked = true;
                }
                AddSuperposedCodes(0);
                InvalidateRegion(this);
            }
            else  //行业
            {
                if(_industryFlag)
                {
                    _industryFlag = false;
                    _menuIndustryItem.Checked = false;
                    _menuRightItemIndustry.Checked = false;
                }
                else
                {
                    _industryFlag = true;
                    _menuIndustryItem.Checked = true;
                    _menuRightItemIndustry.Checked = true;
                }
                AddSuperposedCodes(0);
                InvalidateRegion(this);
            }
        }
        /// <summary>
        /// 显示叠加菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShowSuperposedMenuStrip(object sender, MouseEventArgs e)
        {
            _menuItemSuperposed.Show(ParentControl, e.Location);
        }
        /// <summary>
        /// 删除所有叠加项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RemoveAllSuperposed(object sender, EventArgs e)
        {
            _bigBlockFlag = false;
            _menuBigBlockItem.Checked = false;
            _menuRightItemBigBlock.Checked = false;
            _industryFlag = false;
            _menuIndustryItem.Checked = false;
            _menuRightItemIndustry.Checked = false;
            SuperposedCodes.Clear();
            AddSuperposedCodes(0);
            InvalidateRegion(this);
        }
        private void SetAttributes()
        {
            ChartPrice.FlagChartHasTitle = HasTitle;
        }
        /// <summary>
        /// 时间改变，图形重新初始化
        /// </summary>
        private void ContainerIntial()
        {
            foreach(QuoteChartBase item in Charts)
            {
                if(item is TrendChartBase)
                {
                    (item as TrendChartBase).Initial();
                }
            }
        }
        /// <summary>
        /// Builds the main tab strip from Dc's main-tab data and the sub strip for the first main
        /// tab. The id lists are kept in step with the captions, so a tab index also indexes
        /// _mainTabId and _subTabId.
        /// </summary>
        private void IntialHTab()
        {
            _subTabCaptions0 = new List<HButtonItemContainerBase>();
            _subTabCaptions1 = new List<HButtonItemContainerBase>();

            GetMainTabCaption();
            List<HButtonItemTabContainer> tempList = new List<HButtonItemTabContainer>();
            foreach(string strItem in _mainTabCaption)
            {
                HButtonItemTabContainer item = new HButtonItemTabContainer();
                item.TabButtonStyle = HButtonItemContainerBase.TABBUTTONSTYLE.TS_NORMALSTYLE;
                item.Text = strItem;
                item.NormalBackColor = ColorThemeManager.CurrentColorTheme.ColorBackGround;
                item.SelectedBackColor = ColorThemeManager.CurrentColorTheme.NormalTabButtonGrayBackColor;
                item.NormalBorderColor = ColorThemeManager.CurrentColorTheme.ColorQuoteInnerSpliter;
                item.SelectedBorderColor = ColorThemeManager.CurrentColorTheme.ColorQuoteInnerSpliter;
                item.NormalTextColor = ColorThemeManager.CurrentColorTheme.NormalTabButtonWhiteTextColor;
                item.SelectedTextColor = ColorThemeManager.CurrentColorTheme.KlineButtonSpecialTextColor;
                tempList.Add(item);
            }
            _hMainTab.SetTabCaption(tempList.ToArray());
            _hMainTab.NormalBackColor = ColorThemeManager.CurrentColorTheme.NormalTabButtonGrayBackColor;
            // The first main tab is made active before its sub tabs are loaded, since ActiveIndex
            // picks the sub-tab id below.
            _hMainTab.SetIndexOnly(0);
            _hMainTab.ActiveChangedHandle += new ActiveChanged(HMainTabActiveChangedHandle);
            _hMainTab.Height = Convert.ToInt32(QuoteFontManager.CurrentQuoteFont.SzChsFont8.Height);
            GetSubTabCaptionByMainTabId(_mainTabId.ToArray()[_hMainTab.ActiveIndex]);
            SetSubTabCaption(_subTabCaption, _hMainTab.ActiveIndex);
            _hSubTab.NormalBackColor = ColorThemeManager.CurrentColorTheme.NormalTabButtonBlackBackColor;
            _hSubTab.NormalBorderColor = ColorThemeManager.CurrentColorTheme.NormalTabButtonBounderColor;
            _hSubTab.ActiveChangedHandle += HSubTabActiveChangedHandle;
            // Plain buttons in the sub strip report clicks through ButtonClick, and tab buttons
            // through ActiveChangedHandle; both reach HSubTabActiveChangedHandle.
            _hSubTab.ButtonClick += this._hSubTab_ButtonClick;
            _hSubTab.Height = Convert.ToInt32(QuoteFontManager.CurrentQuoteFont.SzChsFont8.Height);
        }
        /// <summary>
        /// Fills _mainTabId and _mainTabCaption in the same order from the "MainTab" entry of Dc's
        /// main-tab data.
        /// </summary>
        private void GetMainTabCaption()
        {
            _mainTabId = new List<string>();
            List<string> tempCaption = new List<string>();
            List<TabData> tempTabData = new List<TabData>();
            tempTabData = Dc.GetTrendMainTabData()["MainTab"];
            foreach(TabData item in tempTabData)
            {
                _mainTabId.Add(item.Id);
                tempCaption.Add(item.Name);
            }
            _mainTabCaption = tempCaption.ToArray();
        }
        /// <summary>
        /// The sub-tab key is the main tab id plus "Lev2" for level-2 markets or users with SH
        /// level-2 rights, and "Lev1" otherwise. Known ids are kept; any other id gets "_0"
        /// appended. Example: "A_B" becomes "A_B_0", which splits into three parts and is read as a
        /// formula indicator; "A" becomes "A_0" and is ignored on click.
        /// </summary>
        private void GetSubTabCaptionByMainTabId(string mainTabId)
        {
            _subTabId = new List<string>();
            List<string> tempCaption = new List<string>();
            List<TabData> tempTabData = new List<TabData>();

            if(SecurityAttribute.Level2MarketType.Contains(this.Market) || SystemConfig.UserInfo.HaveSHLevel2Right)
            {
                mainTabId += "Lev2";
            }
            else
            {
                mainTabId += "Lev1";
            }
            // The dictionary indexer expects an entry for the built key.
            tempTabData = Dc.GetTrendSubTabData()[mainTabId];
            List<string> tempList = new List<string>(4);
            tempList.Add("Default");
            tempList.Add("MaiMaiLiDao");
            tempList.Add("NeiWaiPanCha");
            tempList.Add("LiangBi");
            tempList.Add("DDX");
            tempList.Add("TimeSharingGame");
            tempList.Add("FenShiCapital");
            foreach(TabData item in tempTabData)
            {
                if(tempList.Contains(item.Id))
                {
                    _subTabId.Add(item.Id);
                }
                else
                {
                    _subTabId.Add(item.Id + "_0");
                }
                tempCaption.Add(item.Name);
            }
            _subTabCaption = tempCaption.ToArray();
        }
        /// <summary>
        /// Caches the sub-tab buttons for main tabs 0 and 1 separately and rebuilds a cache only
        /// when its size differs from the caption count; other main tab indexes leave the sub strip
        /// unchanged.
        /// </summary>
        private void SetSubTabCaption(string[] subTablist, int mainindex)
        {
            if(mainindex == 0)
            {
                if(_subTabCaptions0.Count != subTablist.Length)
                {
                    foreach(string item in subTablist)
                    {
                        // The restore-default caption becomes a plain button with no selected
                        // state, so it acts as a command and does not stay highlighted like the
                        // other tabs.
                        if(item.Equals("恢复默认"))
                        {
                            HButtonItemContainer buttonItem = new HButtonItemContainer();
                            buttonItem.TabButtonStyle = HButtonItemContainerBase.TABBUTTONSTYLE.TS_NORMALSTYLE;
                            buttonItem.Text = item;
                            buttonItem.NormalBackColor = ColorThemeManager.CurrentColorTheme.ColorBackGround;                           
                            buttonItem.NormalBorderColor = ColorThemeManager.CurrentColorTheme.ColorQuoteInnerSpliter;                          
                            buttonItem.NormalTextColor = ColorThemeManager.CurrentColorTheme.NormalTabButtonWhiteTextColor;                           
                            _subTabCaptions0.Add(buttonItem);
                        }
                        else
                        {
                            HButtonItemTabContainer buttonItem = new HButtonItemTabContainer();
                            buttonItem.TabButtonStyle = HButtonItemContainerBase.TABBUTTONSTYLE.TS_NORMALSTYLE;
                            buttonItem.Text =item;
                            buttonItem.NormalBackColor = ColorThemeManager.CurrentColorTheme.ColorBackGround;
                            buttonItem.SelectedBackColor = ColorThemeManager.CurrentColorTheme.ColorBackGround;
                            buttonItem.NormalBorderColor = ColorThemeManager.CurrentColorTheme.ColorQuoteInnerSpliter;
                            buttonItem.SelectedBorderColor = ColorThemeManager.CurrentColorTheme.ColorQuoteInnerSpliter;
                            buttonItem.NormalTextColor = ColorThemeManager.CurrentColorTheme.NormalTabButtonWhiteTextColor;
                            buttonItem.SelectedTextColor = ColorThemeManager.CurrentColorTheme.NormalTabButtonBlueTextColor;
                            _subTabCaptions0.Add(buttonItem);
                        }   
                    }
                }
                _hSubTab.SetTabCaption(_subTabCaptions0.ToArray());
            }
            else if(mainindex == 1)
            {
                if(_subTabCaptions1.Count != subTablist.Length)
                {
                    foreach(string item in subTablist)
                    {
                       HButtonItemTabContainer buttonItem = new HButtonItemTabContainer();
                       buttonItem.TabButtonStyle = HButtonItemContainerBase.TABBUTTONSTYLE.TS_NORMALSTYLE;
                       buttonItem.Text = item;
                       buttonItem.NormalBackColor = ColorThemeManager.CurrentColorTheme.ColorBackGround;
                       buttonItem.SelectedBackColor = ColorThemeManager.CurrentColorTheme.ColorBackGround;
                       buttonItem.NormalBorderColor = ColorThemeManager.CurrentColorTheme.ColorQuoteInnerSpliter;
                       buttonItem.SelectedBorderColor = ColorThemeManager.CurrentColorTheme.ColorQuoteInnerSpliter;
                       buttonItem.NormalTextColor = ColorThemeManager.CurrentColorTheme.NormalTabButtonWhiteTextColor;
                       buttonItem.SelectedTextColor = ColorThemeManager.CurrentColorTheme.NormalTabButtonBlueTextColor;
                       _subTabCaptions1.Add(buttonItem);
                    }
                }
                _hSubTab.SetTabCaption(_subTabCaptions1.ToArray());
            }
        }
        /// <summary>
        /// Reloads the sub-tab ids and captions for the newly active main tab.
        /// </summary>
        private void HMainTabActiveChangedHandle(int old, int active)
        {
            GetSubTabCaptionByMainTabId(_mainTabId.ToArray()[active]);
            SetSubTabCaption(_subTabCaption, active);
            InvalidateRegion(this);
        }
        /// <summary>
        /// Forwards a plain button click with old index -1, because plain buttons do not raise the
        /// active-changed event.
        /// </summary>
        private void _hSubTab_ButtonClick(object sender, MouseEventArgs e)
        {
            HButtonItemContainer tempButton = (HButtonItemContainer)sender;
            HSubTabActiveChangedHandle(-1, tempButton.Index);
        }
        /// <summary>
        /// Turns a sub-tab id into an action: restore defaults, show the capital-flow pair, or put
        /// one indicator into the selected chart, or into a new third panel if none is selected.
        /// </summary>
        private void HSubTabActiveChangedHandle(int old, int active)
        {
            if(_subTabId[active] == "Default")
            {
                RestoreDefault();              
                InvalidateRegion(this);
                return;
            }
            // The capital-flow pair fills the first two indicator charts and switches to four
            // panels.
            if(_subTabId[active] == "FenShiCapital")
            {
                _selectedIndex = 0;
                _showArr[_selectedIndex].IndicatorData = _indicatorDDX;
                _showArr[_selectedIndex].FlagChartActive = true;
                _showArr[_selectedIndex + 1].IndicatorData = _IndicatorTimeSharingGame;
                _showArr[_selectedIndex + 1].FlagChartActive = true;
                // When four panels are already shown, the PicCount setter will not run, so the DDX
                // request is sent here instead.
                if(PicCount == 4)
                {
                    AddIndicatorRequest(_indicatorDDX);
                }
                PicCount = 4;
                HNumPanels = PicCount;
                return;
            }
            Indicator tempindicator;
            if(_subTabId[active] == "MaiMaiLiDao")
            {
                tempindicator = new Indicator();
                tempindicator.IndicatorName = "MaiMaiLiDao";
            }
            else if(_subTabId[active] == "NeiWaiPanCha")
            {
                tempindicator = _indicatorNeiWaiPan;
            }
            else if(_subTabId[active] == "LiangBi")
            {
                tempindicator = _indicatorLiangBi;
            }
            else if(_subTabId[active] == "DDX")
            {
                tempindicator = _indicatorDDX;
            }
            else if(_subTabId[active] == "TimeSharingGame")
            {
                tempindicator = _IndicatorTimeSharingGame;
            }
            else
            {
                string[] items =_subTabId[active].Split('_');
                // Formula ids have three parts after the "_0" suffix from
                // GetSubTabCaptionByMainTabId; any other shape does nothing.
                if(items.Length == 3)
                {
                    tempindicator = TrendQuoteChart.GetIndicatorByTypeStr(_subTabId[active]);
                }
                else
                {
                    return;
                }
            }

           
            // Replacing the selected chart's indicator needs its data requested at once, because
            // the panel count does not change.
            if(GetSelectedChart() != null)
            {
                GetSelectedChart().IndicatorData = tempindicator;
                AddIndicatorRequest(tempindicator);                
                InvalidateRegion(this);
            }
            else
            {              
                // No selection means two or fewer panels; PicCount 3 then runs the setter, which
                // activates _showArr[0] and requests data for its new indicator.
                _selectedIndex = 0;
                _showArr[_selectedIndex].IndicatorData = tempindicator;
                _showArr[_selectedIndex].FlagChartActive = true;
                PicCount = 3;
                HNumPanels = PicCount;
            }
        }
        /// <summary>
        /// Returns null while _selectedIndex is -1, which callers use to mean no indicator chart is
        /// selected.
        /// </summary>
        private TrendQuoteChart GetSelectedChart()
        {
            if(_selectedIndex == -1)
            {
                return null;
            }
            return _showArr[_selectedIndex];
        }
        /// <summary>
        /// 根据当前图形个数设置相应图形状态
        /// </summary>
        private void SetChartAttributes()
        {
            if(_picCount <= 2)
            {
                _selectedIndex = -1;
            }
            else
            {
                _selectedIndex = _picCount - 3;     
            }
            if(_picCount == 1)
            {
                ChartVolume.FlagChartActive = false;
            }
            else
            {
                ChartVolume.FlagChartActive = true;
            }
            // Each newly active chart requests data for its indicator, so a larger panel count can
            // send several requests at once.
            for(int i = 0; i < _showArr.Length; i++)
            {
                if(i <= _selectedIndex)
                {
                    _showArr[i].FlagChartActive = true;
                    AddIndicatorRequest(_showArr[i].IndicatorData);
                }
                else
                {
                    _showArr[i].FlagChartActive = false;
                }
            }
        }
        /// <summary>
        /// 删除当前选定的图形
        /// </summary>
        public void DeleteSelectedChart()
        {
            if(GetSelectedChart() == null)
            {
                return;
            }
            GetSelectedChart().FlagChartActive = false;
            HNumPanels--;
            _picCount = HNumPanels;
            SetPicCountChecked();
            if(_picCount <= 2)
            {
                _selectedIndex = -1;
            }
            else
            {
                for(int i = (_showArr.Length - 1); i >= 0; i--)
                {
                    if(_showArr[i].FlagChartActive)
                    {
                        _selectedIndex = i;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// 根据指标添加对应的请求
        /// </summary>
        /// <param name="indicator"></param>
        private void AddIndicatorRequest(Indicator indicator)
        {
            List<DataPacket> tempDataList = new List<DataPacket>();
            if(indicator.IndicatorName == "MaiMaiLiDao")
            {
                tempDataList = AddMaiMaiLiDaoPackets();
            }
            else if(indicator.IndicatorName == "NeiWaiPanCha")
            {
                tempDataList = AddNeiWaiPanChaPackets();
            }
            else if(indicator.IndicatorName == "分时DDX" || indicator.IndicatorName == "分时博弈")
            {
                tempDataList = AddCapitalFlowPackets();
            }
            else if(indicator.IndicatorName != "LiangBi")
            {
                tempDataList = AddMinuteRequestPacket();
            }
            if(tempDataList != null)
            {
                Cm.Request(tempDataList);
            }
        }
        /// <summary>
        /// 计算当前需要的分钟线
        /// </summary>
        /// <returns></returns>
        private List<DataPacket> AddMinuteRequestPacket()
        {
            List<DataPacket> tempDataList = new List<DataPacket>();

            // Points per day for the indicator cycle; it is both the step size for day lookups and
            // ApplySize for the current-day request.
            _minReturnSize = TimeUtilities.GetMintKLinePointOneDay(Code, IndicatorCycle);
            int startDate = Dc.GetTradeDate(Code);
            if(Dc.GetHisTradeDate(Code) != null && Dc.GetHisTradeDate(Code).Count > 0)
            {
                // The oldest shown day, or the oldest date of a shorter list.
                startDate = Dc.GetHisTradeDate(Code)[Math.Min(DayCount, Dc.GetHisTradeDate(Code).Count) - 1];
            }
            //指标（分时线）
            if(_hasDataFlag)
            {
                int currentNowDate = Dc.GetTradeDate(Code);
                if(_dataRec != null)
                {
                    IndicatorKlineList = _dataRec.OneDayDataList;
                    if(IndicatorKlineList != null && IndicatorKlineList.Count > 0)
                    {
                        int firstDate = KlineAndTrendCommonTool.CombineKlineDataDate(IndicatorKlineList[0]);
                        int secondDate = firstDate;
                        // Count - _minReturnSize - 1 is the entry just before the last day's
                        // block. Example: 1200 entries with 240 per day gives index 959.
                        int firstDateIndex = IndicatorKlineList.Count - _minReturnSize - 1;
                        if(firstDateIndex >= 0)
                        {
                            secondDate = KlineAndTrendCommonTool.CombineKlineDataDate(IndicatorKlineList[firstDateIndex]);
                        }
                        // When cached data already reaches back to the start date, the history
                        // request is narrowed to begin at the date of that entry.
                        if(startDate >= firstDate)
                        {
                            startDate = secondDate;
                        }
                    }                    
                }
                if(startDate < currentNowDate)
                {
                    var item = GetHisDataPacket(startDate, currentNowDate);
                    if(item != null)
                    {
                        tempDataList.Add(item);
                    }
                }
                var tempDataPacket = GetNowDataPacket();
                if(tempDataPacket != null)
                {
                    tempDataList.Add(tempDataPacket);
                }
            }
            return tempDataList;
        }
        /// <summary>
        /// 计算买卖力道请求包
        /// </summary>
        /// <returns></returns>
        private List<DataPacket> AddMaiMaiLiDaoPackets()
        {
            if(Dc.GetHisTradeDate(Code) == null || Dc.GetHisTradeDate(Code).Count <= 0)
            {
                return null;
            }
            List<int> datelist = Dc.GetHisTradeDate(Code);
            List<DataPacket> tempDataList = new List<DataPacket>();
            for(int index = 0; index < DayCount; index++)
            {
                ReqTrendAskBidDataPacket maimaiDataPacket = new ReqTrendAskBidDataPacket();
                maimaiDataPacket.Code = Code;
                maimaiDataPacket.Date = datelist[index];
                maimaiDataPacket.LastRequestPoint = 0;
                tempDataList.Add(maimaiDataPacket);
            }
            return tempDataList;
        }
        /// <summary>
        /// 内外盘差请求包
        /// </summary>
        /// <returns></returns>
        private List<DataPacket> AddNeiWaiPanChaPackets()
        {
            if(Dc.GetHisTradeDate(Code) == null || Dc.GetHisTradeDate(Code).Count <= 0)
            {
                return null;
            }
            List<int> datelist = Dc.GetHisTradeDate(Code);
            List<DataPacket> tempDataList = new List<DataPacket>();
            for(int index = 0; index < DayCount; index++)
            {
                ReqTrendInOutDiffDataPacket neiWaiPanChaDataPacket = new ReqTrendInOutDiffDataPacket();
                neiWaiPanChaDataPacket.Code = Code;
                neiWaiPanChaDataPacket.Date = datelist[index];
                neiWaiPanChaDataPacket.LastRequestPoint = 0;
                tempDataList.Add(neiWaiPanChaDataPacket);
            }
            return tempDataList;
        }
        /// <summary>
        /// 资金流向指标
        /// </summary>
        /// <returns></returns>
        private List<DataPacket> AddCapitalFlowPackets()
        {
            List<DataPacket> tempDataList = new List<DataPacket>();           
            ReqTrendCaptialFlowDataPacket capitalFlowPacketFirst = new ReqTrendCaptialFlowDataPacket();
            capitalFlowPacketFirst.Code = Code;
            capitalFlowPacketFirst.IsPush = true;
            capitalFlowPacketFirst.LastRequestPoint = 0;
            tempDataList.Add(capitalFlowPacketFirst);
            return tempDataList;
        }
        /// <summary>
        /// 获取历史数据信息
        /// </summary>
        /// <param name="tempStartDate"></param>
        /// <param name="tempEndDate"></param>
        /// <returns></returns>
        private DataPacket GetHisDataPacket(int tempStartDate, int tempEndDate)
        {
            DataPacket tempDataPacket = null;
            if(RequestTypes[4] == typeof(ReqHisKLineOrgDataPacket))
            {
                tempDataPacket = new ReqHisKLineOrgDataPacket();
                (tempDataPacket as ReqHisKLineOrgDataPacket).Code = Code;
                (tempDataPacket as ReqHisKLineOrgDataPacket).Cycle = IndicatorCycle;
                (tempDataPacket as ReqHisKLineOrgDataPacket).EndDate = tempEndDate;
                (tempDataPacket as ReqHisKLineOrgDataPacket).StartDate = tempStartDate;
                (tempDataPacket as ReqHisKLineOrgDataPacket).DataRange = ReqKLineDataRange.StartDateToEndDate;
            }
            else if(RequestTypes[4] == typeof(ReqHisKLineDataPacket))
            {
                tempDataPacket = new ReqHisKLineDataPacket();
                (tempDataPacket as ReqHisKLineDataPacket).Code = Code;
                (tempDataPacket as ReqHisKLineDataPacket).Cycle = IndicatorCycle;
                (tempDataPacket as ReqHisKLineDataPacket).EndDate = tempEndDate;
                (tempDataPacket as ReqHisKLineDataPacket).StartDate = tempStartDate;
                (tempDataPacket as ReqHisKLineDataPacket).DataRange = ReqKLineDataRange.StartDateToEndDate;
            }
            else if(RequestTypes[4] == typeof(ReqHisKLineOrgDataPacket))
            {
                tempDataPacket = new ReqHisKLineOrgDataPacket();
                (tempDataPacket as ReqHisKLineOrgDataPacket).Code = Code;
                (tempDataPacket as ReqHisKLineOrgDataPacket).Cycle = IndicatorCycle;
                (tempDataPacket as ReqHisKLineOrgDataPacket).EndDate = tempEndDate;
                (tempDataPacket as ReqHisKLineOrgDataPacket).StartDate = tempStartDate;
                (tempDataPacket as ReqHisKLineOrgDataPacket).DataRange = ReqKLineDataRange.StartDateToEndDate;
            }
            return tempDataPacket;
        }
        /// <summary>
        /// 请求当天数据
        /// </summary>
        /// <returns></returns>
        private DataPacket GetNowDataPacket()
        {
            DataPacket tempDataPacket = null;
            if(RequestTypes[6] == typeof(ReqMintKLineOrgDataPacket))
            {
                tempDataPacket = new ReqMintKLineOrgDataPacket();
                (tempDataPacket as ReqMintKLineOrgDataPacket).Code = Code;
                (tempDataPacket as ReqMintKLineOrgDataPacket).Cycle = IndicatorCycle;
                (tempDataPacket as ReqMintKLineOrgDataPacket).ApplySize = _minReturnSize;
                (tempDataPacket as ReqMintKLineOrgDataPacket).DataRange = ReqKLineDataRange.SizeToNow;
               
            }
            else if(RequestTypes[6] == typeof(ReqMinKLineDataPacket))
            {
                tempDataPacket = new ReqMinKLineDataPacket();
                (tempDataPacket as ReqMinKLineDataPacket).Code = Code;
                (tempDataPacket as ReqMinKLineDataPacket).Cycle = IndicatorCycle;
                (tempDataPacket as ReqMinKLineDataPacket).ApplySize = _minReturnSize;
                (tempDataPacket as ReqMinKLineDataPacket).DataRange = ReqKLineDataRange.SizeToNow;
            }
            return tempDataPacket;
        }
        /// <summary>
        /// 设置菜单栏
        /// </summary>
        private void SetButtonContainer()
        {
            var height = QuoteFontManager.Caculate_Dpi_PX(18);
            var butFullScreen = new TitleButton();
            butFullScreen.ButtonName = "简约版面";
            butFullScreen.ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            butFullScreen.ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn;
            butFullScreen.ButIneffectiveBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            butFullScreen.ButBgBruNormal = QuoteDrawService.BrushColorBackGround;
            butFullScreen.ButtonHeight = height;
            butFullScreen.But_OnClick += delegate
                                              {
                                                  if(ParentControl is CtrlQuoteStock)
                                                  {
                                                      // ButtonTag holds the mini-layout state as a boxed
                                                      // bool; null counts as false, so the first click
                                                      // switches to the mini layout.
                                                      if(butFullScreen.ButtonTag != null &&
                                                          (bool)butFullScreen.ButtonTag)
                                                      {
                                                          (ParentControl as
                                                              CtrlQuoteStock).SetMiniLayoutStatus(false);
                                                          butFullScreen.ButtonTag = false;
                                                          butFullScreen.ButtonName = "简约版面";
                                                          butFullScreen.ButEffective = false;
                                                          InvalidateAll();
                                                      }
                                                      else
                                                      {
                                                          (ParentControl as CtrlQuoteStock).SetMiniLayoutStatus(true);
                                                          butFullScreen.ButtonTag = true;
                                                          butFullScreen.ButtonName = "经典版面";
                                                          butFullScreen.ButEffective = false;
                                                          InvalidateAll();
                                                      }
                                                  }
                                              };
            var klineButton = new TitleButton();
            klineButton.ButtonName = "K线";
            klineButton.ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            klineButton.ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn;
            klineButton.ButIneffectiveBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            klineButton.ButBgBruNormal = QuoteDrawService.BrushColorBackGround;
            klineButton.ButtonHeight = height;
            klineButton.But_OnClick += delegate
            {
                SendChangeStockIdEvent("kline", KLineCycle.CycleDay);
            };
            var mintButton = new TitleButton();
            mintButton.ButtonName = "5日";
            mintButton.SufButtonName = "▼";
            mintButton.ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            mintButton.ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn;
            mintButton.ButIneffectiveBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            mintButton.ButBgBruNormal = QuoteDrawService.BrushColorBackGround;
            mintButton.ButtonHeight = height;
            mintButton.SubButtonWidth = QuoteFontManager.Caculate_Dpi_PX(11);
            // The day-range button itself selects five days; its arrow part opens the day-count
            // menu.
            mintButton.But_OnClick += delegate
            {
                DayCount = 5;
                InvalidateRegion(this);
            };
            mintButton.SufBut_OnClick += delegate(Object sender, MouseEventArgs e) {
                _menuItemMultiDay.Show(ParentControl, e.Location);
                 };
            var fiveButton = new TitleButton();
            fiveButton.ButtonName = "5";
            fiveButton.ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            fiveButton.ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn;
            fiveButton.ButIneffectiveBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            fiveButton.ButBgBruNormal = QuoteDrawService.BrushColorBackGround;
            fiveButton.ButtonHeight = height;
            fiveButton.But_OnClick += delegate
            {
                SendChangeStockIdEvent("kline", KLineCycle.CycleMint5);
            };
            var minFifteenButton = new TitleButton();
            minFifteenButton.ButtonName = "15";
            minFifteenButton.ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            minFifteenButton.ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn;
            minFifteenButton.ButIneffectiveBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            minFifteenButton.ButBgBruNormal = QuoteDrawService.BrushColorBackGround;
            minFifteenButton.ButtonHeight = height;
            minFifteenButton.But_OnClick += delegate
            {
                SendChangeStockIdEvent("kline", KLineCycle.CycleMint15);
            };
            var minthirteenButton = new TitleButton();
            minthirteenButton.ButtonName = "30";
            minthirteenButton.ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            minthirteenButton.ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn;
            minthirteenButton.ButIneffectiveBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            minthirteenButton.ButBgBruNormal = QuoteDrawService.BrushColorBackGround;
            minthirteenButton.ButtonHeight = height;
            minthirteenButton.But_OnClick += delegate
            {
                SendChangeStockIdEvent("kline", KLineCycle.CycleMint30);
            };
            var minsixtyButton = new TitleButton();
            minsixtyButton.ButtonName = "60";
            minsixtyButton.ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            minsixtyButton.ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn;
            minsixtyButton.ButIneffectiveBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            minsixtyButton.ButBgBruNormal = QuoteDrawService.BrushColorBackGround;
            minsixtyButton.ButtonHeight = height;
            minsixtyButton.But_OnClick += delegate
            {
                SendChangeStockIdEvent("kline", KLineCycle.CycleMint60);
            };
            var dayButton = new TitleButton();
            dayButton.ButtonName = "日";
            dayButton.ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            dayButton.ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn;
            dayButton.ButIneffectiveBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            dayButton.ButBgBruNormal = QuoteDrawService.BrushColorBackGround;
            dayButton.ButtonHeight = height;
            dayButton.But_OnClick += delegate
            {
                SendChangeStockIdEvent("kline", KLineCycle.CycleDay);
            };
            var weekButton = new TitleButton();
            weekButton.ButtonName = "周";
            weekButton.ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            weekButton.ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn;
            weekButton.ButIneffectiveBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            weekButton.ButBgBruNormal = QuoteDrawService.BrushColorBackGround;
            weekButton.ButtonHeight = height;
            weekButton.But_OnClick += delegate
            {
                SendChangeStockIdEvent("kline", KLineCycle.CycleWeek);
            };
            var monthButton = new TitleButton();
            monthButton.ButtonName = "月";
            monthButton.ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            monthButton.ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn;
            monthButton.ButIneffectiveBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            monthButton.ButBgBruNormal = QuoteDrawService.BrushColorBackGround;
            monthButton.ButtonHeight = height;
            monthButton.But_OnClick += delegate
            {
                SendChangeStockIdEvent("kline", KLineCycle.CycleMonth);
            };

            var fiveMoreButton = new TitleButton();
            fiveMoreButton.ButtonName = "更多周期";
            fiveMoreButton.SufButtonName = "▼";
            fiveMoreButton.ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            fiveMoreButton.ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn;
            fiveMoreButton.ButIneffectiveBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            fiveMoreButton.ButBgBruNormal = QuoteDrawService.BrushColorBackGround;
            fiveMoreButton.ButtonHeight = height;
            fiveMoreButton.SubButtonWidth = QuoteFontManager.Caculate_Dpi_PX(11);
            fiveMoreButton.But_OnClick += delegate
            {
                SendChangeStockIdEvent("kline", KLineCycle.CycleMint1);
            };
            fiveMoreButton.SufBut_OnClick += delegate(Object sender, MouseEventArgs e) {
                _menuItemSetCycle.Show(ParentControl, e.Location);
                  };
            var saveButton = new TitleButton();
            saveButton.ButtonName = "指数叠加";
            saveButton.SufButtonName = "▼";
            saveButton.ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            saveButton.ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn;
            saveButton.ButIneffectiveBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            saveButton.ButBgBruNormal = QuoteDrawService.BrushColorBackGround;
            saveButton.ButtonHeight = height;
            saveButton.SubButtonWidth = QuoteFontManager.Caculate_Dpi_PX(11);
            saveButton.But_OnClick += delegate
            {
                SubstractOrAddBigBlock(true);
            };
            saveButton.SufBut_OnClick += this.ShowSuperposedMenuStrip;
            _butCallAuction = new TitleButton();
            _butCallAuction.ButtonName = "打开竞价";
            _butCallAuction.ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            _butCallAuction.ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn;
            _butCallAuction.ButIneffectiveBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            _butCallAuction.ButBgBruNormal = QuoteDrawService.BrushColorBackGround;
            // Toggles the wish for the call-auction section; JudgeCallAuction then decides whether
            // it can be shown and updates the button text.
            _butCallAuction.But_OnClick += delegate
            {
                if(!IsCallAuction)
                {
                    IsCallAuction = true;
                    this.JudgeCallAuction();
                    InvalidateRegion(this);
                }
                else
                {
                    IsCallAuction = false;
                    this.JudgeCallAuction();
                    InvalidateRegion(this);
                }

            };
            _butEntrustDistribution = new TitleButton();
            _butEntrustDistribution.ButtonName = "委托分布";
            _butEntrustDistribution.SufButtonName = "▼";
            _butEntrustDistribution.ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            _butEntrustDistribution.ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn;
            _butEntrustDistribution.ButIneffectiveBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            _butEntrustDistribution.ButBgBruNormal = QuoteDrawService.BrushColorBackGround;
            _butEntrustDistribution.ButtonHeight = height;
            _butEntrustDistribution.SubButtonWidth = QuoteFontManager.Caculate_Dpi_PX(11);
            // The main click toggles between Hide and Standard; Full is only reachable from the
            // arrow menu, where it may be disabled.
            _butEntrustDistribution.But_OnClick += delegate
            {
                if(this.OrderDetailState == EntrustedState.Full
                    || this.OrderDetailState == EntrustedState.Standard)
                {
                    this.OrderDetailState = EntrustedState.Hide;
                }
                else
                {
                    this.OrderDetailState = EntrustedState.Standard;
                }
            };
            _butEntrustDistribution.SufBut_OnClick += delegate(Object sender, MouseEventArgs e) {
                _menuItemEntrustDistribution.Show(ParentControl, e.Location);
                 };
            _butHide = new TitleButton();
            _butHide.PreButtonName = "<<";
            _butHide.ButtonName = "隐藏";
            _butHide.SufButtonName = ">>";
            _butHide.ButtonFormat = QuoteDrawService.StringFormat_VCenter_HRight;
            _butHide.ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            _butHide.ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn;
            _butHide.ButIneffectiveBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            _butHide.ButBgBruNormal = QuoteDrawService.BrushColorBackGround;
            _butHide.FlagAUnified = false;
            _butHide.PreButtonWidth = 0;
            _butHide.SubButtonWidth = QuoteFontManager.Caculate_Dpi_PX(11);
            // The parent cycles its buy/sell panel state; the effect flags are cleared so the
            // button does not stay highlighted after the click.
            _butHide.But_OnClick += delegate
            {
                if(ParentControl is CtrlQuoteStock)
                {
                    (ParentControl as CtrlQuoteStock).NextBuySellStatus();
                }               
                _butHide.EffectiveUnified = false;
                _butHide.ButEffective = false;
                _butHide.PreEffective = false;
                _butHide.SufEffective = false;
                InvalidateAll();

            };
            _butContainer = new ButtonContainer();
            _butContainer.ButtonContainerHeight = QuoteFontManager.Caculate_Dpi_PX(18);
            _butContainer.RightButtonList.Add(_butHide);
            _butContainer.RightButtonList.Add(butFullScreen);
            _butContainer.LeftButtonList.Add(klineButton);
            _butContainer.LeftButtonList.Add(mintButton);
            _butContainer.LeftButtonList.Add(fiveButton);
            _butContainer.LeftButtonList.Add(minFifteenButton);
            _butContainer.LeftButtonList.Add(minthirteenButton);
            _butContainer.LeftButtonList.Add(minsixtyButton);
            _butContainer.LeftButtonList.Add(dayButton);
            _butContainer.LeftButtonList.Add(weekButton);
            _butContainer.LeftButtonList.Add(monthButton);
            _butContainer.LeftButtonList.Add(fiveMoreButton);
            _butContainer.LeftButtonList.Add(saveButton);
            // The entrust button starts in the bar only for level-2 markets; OnMarketChanged adds
            // or removes it when the market changes later.
            if(SecurityAttribute.SHLevel2Stock.Contains(Market))
            {
                _butContainer.LeftButtonList.Add(_butEntrustDistribution);
            }
            else if(SecurityAttribute.SZLevel2Stock.Contains(Market))
            {
                _butContainer.LeftButtonList.Add(_butEntrustDistribution);
            }
            if(SecurityAttribute.HasCallAuctionTypeList.Contains(Market))
            {
                _butContainer.LeftButtonList.Add(_butCallAuction);
            }
        }
        /// <summary>
        /// 初始化确保菜单项
        /// </summary>
        private void InitialContextMenuStrip()
        {
            _menuItemSuperposed = new ContextMenuStrip();
            _menuBigBlockItem = new ToolStripMenuItem("指数叠加", null, delegate
            {
                SubstractOrAddBigBlock(true);
            });
            _menuIndustryItem = new ToolStripMenuItem("行业叠加", null, delegate
            {
                SubstractOrAddBigBlock(false);
            });
            _menuUserDefineItem = new ToolStripMenuItem("自定义叠加", null, delegate
            {
                var form = new StockSelectForm();
                form.ShowDialog();
                // A closed dialog with no selection leaves the overlay list unchanged.
                if(String.IsNullOrEmpty(form.StockId))
                {
                    return;
                }
                // The chosen security's basic fields are registered first, and it is added only if
                // its code key has a unified code.
                DllImportHelper.SetStockBasicField(Convert.ToInt32(form.StockPublishCode), form.StockId,
                    form.StockType, form.StockName);
                if(DetailData.EmCodeToUnicode.ContainsKey(form.StockId))
                {
                    AddSuperposedCodes(DetailData.EmCodeToUnicode[form.StockId]);
                }
            });
            _menuDeleteItem = new ToolStripMenuItem("删除叠加", null, RemoveAllSuperposed);
            _menuItemSuperposed.Items.Add(_menuBigBlockItem);
            _menuItemSuperposed.Items.Add(_menuIndustryItem);
            _menuItemSuperposed.Items.Add(_menuUserDefineItem);
            _menuItemSuperposed.Items.Add(_menuDeleteItem);
            _menuItemPicType = new ToolStripMenuItem();
            _menuItemPicType.Text = "画面组合";
            _menuItemList = new ContextMenuStrip();
            _menuRightItemBigBlock = new ToolStripMenuItem("指数叠加", null, delegate
            {
                SubstractOrAddBigBlock(true);
            });
            _menuRightItemIndustry = new ToolStripMenuItem("行业叠加", null, delegate
            {
                SubstractOrAddBigBlock(false);
            });
            _menuRightItemUserDefine = new ToolStripMenuItem("自定义叠加", null, delegate
            {
                var form = new StockSelectForm();
                form.ShowDialog();
                if(String.IsNullOrEmpty(form.StockId))
                {
                    return;
                }
                DllImportHelper.SetStockBasicField(Convert.ToInt32(form.StockPublishCode), form.StockId,
                    form.StockType, form.StockName);
                if(DetailData.EmCodeToUnicode.ContainsKey(form.StockId))
                {
                    AddSuperposedCodes(DetailData.EmCodeToUnicode[form.StockId]);
                }
            });
            _menuRightItemDelete = new ToolStripMenuItem("删除叠加", null, RemoveAllSuperposed);
            // Toggles both the user's crosshair wish and the displayed crosshair, so the crosshair
            // appears at once without waiting for a mouse move.
            _menuRightItemCross = new ToolStripMenuItem("十字光标", null, delegate
            {
                if(!_crossLineFlag)
                {
                    _doubleClickflag = true;
                    CrossLineFlag = true;
                    _menuRightItemCross.Checked = true;
                }
                else
                {
                    _doubleClickflag = false;
                    CrossLineFlag = false;
                    _menuRightItemCross.Checked = false;
                }
                InvalidateForeground(this);
            });
            _menuRightItemUp = new ToolStripMenuItem("上一只股票", null, delegate
            {
                if(ParentControl is CtrlQuoteStock)
                {
                    (ParentControl as CtrlQuoteStock).GotoNext(true, false);
                }
                InvalidateRegion(this);
            });
            _menuRightItemDown = new ToolStripMenuItem("下一只股票", null, delegate
            {
                if(ParentControl is CtrlQuoteStock)
                {
                    (ParentControl as CtrlQuoteStock).GotoNext(true, true);
                }
                InvalidateRegion(this);
            });
            _menuRightItemKLine = new ToolStripMenuItem("技术分析  F5", null, delegate
            {
                SendChangeStockIdEvent("kline", KLineCycle.CycleDay);
            });
            _menuRightItemBaseInfo = new ToolStripMenuItem("基本资料  F10", null, delegate
            {
                SendChangeStockIdEvent("f10", null);
            });
            _menuRightItemDealDetail = new ToolStripMenuItem("成交明细  F1", null, delegate
            {
                SendChangeStockIdEvent("fenshi", null);
            });
            _menuRightItemFenjia = new ToolStripMenuItem("分价  F2", null, delegate
            {
                SendChangeStockIdEvent("fenjia", null);
            });
            _menuItemList.Items.Add(_menuItemPicType);
            _menuItemList.Items.Add(_menuRightItemBigBlock);
            _menuItemList.Items.Add(_menuRightItemIndustry);
            _menuItemList.Items.Add(_menuRightItemUserDefine);
            _menuItemList.Items.Add(_menuRightItemDelete);
            _menuHelper = new MenuHelper();
            // The add-to-list entry is created with the code known at construction; OnMouseClick
            // updates the helper's code before each menu opens.
            _menuItemList.Items.Add(_menuHelper.GetAddUserSecurityMenu(Code));
            _menuItemList.Items.Add(_menuRightItemCross);
            _menuItemList.Items.Add(_menuRightItemUp);
            _menuItemList.Items.Add(_menuRightItemDown);
            _menuItemList.Items.Add(_menuRightItemKLine);
            _menuItemList.Items.Add(_menuRightItemBaseInfo);
            _menuItemList.Items.Add(_menuRightItemDealDetail);
            _menuItemList.Items.Add(_menuRightItemFenjia);
            //图形组合
            _menuItemPic1 = new ToolStripMenuItem();
            _menuItemPic1.Text = "1画面";
            // Each layout entry sets PicCount and then HNumPanels; the setter updates the check
            // marks and requests data for the charts that become active.
            _menuItemPic1.Click += delegate
                                       {           
                PicCount = 1;
                HNumPanels = PicCount;              
            };
            _menuItemPicType.DropDownItems.Add(_menuItemPic1);
            _menuItemPic2 = new ToolStripMenuItem();
            _menuItemPic2.Text = "2画面";
            _menuItemPic2.Click += delegate
                                       {
                PicCount = 2;
                HNumPanels = PicCount;                
            };
            _menuItemPicType.DropDownItems.Add(_menuItemPic2);
            _menuItemPic3 = new ToolStripMenuItem();
            _menuItemPic3.Text = "3画面";
            _menuItemPic3.Click += delegate
                                       {
                PicCount = 3;
                HNumPanels = PicCount;                
            };
            _menuItemPicType.DropDownItems.Add(_menuItemPic3);
            _menuItemPic4 = new ToolStripMenuItem();
            _menuItemPic4.Text = "4画面";
            _menuItemPic4.Click += delegate
                                       {
                PicCount = 4;
                HNumPanels = PicCount;                
            };
            _menuItemPicType.DropDownItems.Add(_menuItemPic4);
            _menuItemPic5 = new ToolStripMenuItem();
            _menuItemPic5.Text = "5画面";
            _menuItemPic5.Click += delegate
                                       {
                PicCount = 5;
                HNumPanels = PicCount;
            };
            _menuItemPicType.DropDownItems.Add(_menuItemPic5);
            _menuItemPic6 = new ToolStripMenuItem();
            _menuItemPic6.Text = "6画面";
            _menuItemPic6.Click += delegate
                                       {            
                PicCount = 6;
                HNumPanels = PicCount;
            };
            _menuItemPicType.DropDownItems.Add(_menuItemPic6);
            _menuItemEntrustDistribution = new ContextMenuStrip();
            _menuItemStandard = new ToolStripMenuItem("标准显示", null, delegate { this.OrderDetailState = EntrustedState.Standard; });
            _menuItemFull = new ToolStripMenuItem("完整显示", null, delegate { this.OrderDetailState = EntrustedState.Full; });
            _menuItemHide = new ToolStripMenuItem("隐藏委托分布", null, delegate { this.OrderDetailState = EntrustedState.Hide; });
            _menuItemEntrustDistribution.Items.AddRange(new ToolStripItem[] {
            this._menuItemStandard,
            this._menuItemFull,
            this._menuItemHide});
            _menuItemMultiDay = new ContextMenuStrip();
            _menuItemOne = new ToolStripMenuItem("分时", null, delegate {
                DayCount = 1;
                InvalidateRegion(this);
            });
            // Starts checked because _dayCount starts at 1.
            _menuItemOne.Checked = true;
            _menuItemTwo = new ToolStripMenuItem("2日", null, delegate {
                DayCount = 2;
                InvalidateRegion(this);
            });
            _menuItemThree = new ToolStripMenuItem("3日", null, delegate {
                DayCount = 3;
                InvalidateRegion(this);
            });
            _menuItemFour = new ToolStripMenuItem("4日", null, delegate {
                DayCount = 4;
                InvalidateRegion(this); 
            });
            _menuItemFive = new ToolStripMenuItem("5日", null, delegate {
                DayCount = 5;
                InvalidateRegion(this);   
            });
            _menuItemSix = new ToolStripMenuItem("6日", null, delegate {
                DayCount = 6;
                InvalidateRegion(this);   
            });
            _menuItemSeven = new ToolStripMenuItem("7日", null, delegate {
                DayCount = 7;
                InvalidateRegion(this); 
            });
            _menuItemEight = new ToolStripMenuItem("8日", null, delegate {
                DayCount = 8;
                InvalidateRegion(this);   
            });
            _menuItemNine = new ToolStripMenuItem("9日", null, delegate {
                DayCount = 9;
                InvalidateRegion(this);
            });
            _menuItemTen = new ToolStripMenuItem("10日", null, delegate {
                DayCount = 10;
                InvalidateRegion(this);
            });
            this._menuItemMultiDay.Items.AddRange(new ToolStripItem[] {
            this._menuItemOne,
            this._menuItemTwo,
            this._menuItemThree,
            this._menuItemFour,
            this._menuItemFive,
            this._menuItemSix,
            this._menuItemSeven,
            this._menuItemEight,
            this._menuItemNine,
            this._menuItemTen});
            _menuItemSetCycle = new ContextMenuStrip();
            _menuItemSubCycle1 = new ToolStripMenuItem("1分钟线", null, delegate {
                SendChangeStockIdEvent("kline", KLineCycle.CycleMint1); 
            });
            _menuItemSubCycle5 = new ToolStripMenuItem("5分钟线", null, delegate {
                SendChangeStockIdEvent("kline", KLineCycle.CycleMint5); 
            });
            _menuItemSubCycle15 = new ToolStripMenuItem("15分钟线", null, delegate {
                SendChangeStockIdEvent("kline", KLineCycle.CycleMint15); 
            });
            _menuItemSubCycle30 = new ToolStripMenuItem("30分钟线", null, delegate {
                SendChangeStockIdEvent("kline", KLineCycle.CycleMint30); 
            });
            _menuItemSubCycle60 = new ToolStripMenuItem("60分钟线", null, delegate {
                SendChangeStockIdEvent("kline", KLineCycle.CycleMint60); 
            });
            _menuItemSubCycle120 = new ToolStripMenuItem("120分钟线", null, delegate {
                SendChangeStockIdEvent("kline", KLineCycle.KLine240minMin);
            });
            _menuItemSubCycleDay = new ToolStripMenuItem("日线", null, delegate {
                SendChangeStockIdEvent("kline", KLineCycle.CycleDay);
            });
            _menuItemSubCycleWeek = new ToolStripMenuItem("周线", null, delegate {
                SendChangeStockIdEvent("kline", KLineCycle.CycleWeek); 
            });
            _menuItemSubCycleMonth = new ToolStripMenuItem("月线", null, delegate {
                SendChangeStockIdEvent("kline", KLineCycle.CycleMonth); 
            });
            _menuItemSubCycleSeason = new ToolStripMenuItem("季线", null, delegate {
                SendChangeStockIdEvent("kline", KLineCycle.CycleSeason); 
            });
            _menuItemSubCycleYear = new ToolStripMenuItem("年线", null, delegate {
                SendChangeStockIdEvent("kline", KLineCycle.CycleYear); 
            });
            this._menuItemSetCycle.Items.AddRange(new ToolStripItem[] {
            this._menuItemSubCycle1,
            this._menuItemSubCycle5,
            this._menuItemSubCycle15,
            this._menuItemSubCycle30,
            this._menuItemSubCycle60,
            this._menuItemSubCycle120,
            this._menuItemSubCycleDay,
            this._menuItemSubCycleWeek,
            this._menuItemSubCycleMonth,
            this._menuItemSubCycleSeason,
            this._menuItemSubCycleYear});
            // The initial order-detail state is set on the field directly, so no subscription is
            // made here; RequestData subscribes later if the state is Full.
            if(SecurityAttribute.SHLevel2Stock.Contains(Market))
            {
                _orderDetailState = EntrustedState.Standard;
                SetEntrustedChecked();
                _menuItemFull.Enabled = false;
            }
            else if(SecurityAttribute.SZLevel2Stock.Contains(Market))
            {
                _orderDetailState = EntrustedState.Standard;              
                _menuItemFull.Enabled = true;
                SetEntrustedChecked();
            }
        }
        /// <summary>
        /// Every item is cast to ToolStripMenuItem, so the collections passed here must hold only
        /// menu items.
        /// </summary>
        private void ClearChecked(ToolStripItemCollection tempList)
        {
            foreach(ToolStripMenuItem item in tempList)
            {
                item.Checked = false;
            }
        }
        /// <summary>
        /// The auction section is shown only when it is wanted, a single day is displayed, and the
        /// price chart reports a non-zero auction count. The button text follows the result, so
        /// with a zero count it reads "打开竞价" even while the section is wanted.
        /// </summary>
        public void JudgeCallAuction()
        {
            TempCallAuction = 0;
            if(IsCallAuction && DayCount == 1)
            {
                if(!ChartPrice.CallAuctionCount.Equals(0))
                {
                    TempCallAuction = ChartPrice.CallAuctionCount;
                }
            }
            if(TempCallAuction.Equals(0))
            {
                _butCallAuction.ButtonName = "打开竞价";
            }
            else
            {
                _butCallAuction.ButtonName = "关闭竞价";
            }
        }
        /// <summary>
        /// 根据鼠标点击位置找到所点击的图形,用于显示边框及确定采用那个指标
        /// </summary>
        /// <param name="e"></param>
        private void JudgeSelectIndex(MouseEventArgs e)
        {
            for(int i = 0; i < _showArr.Length; i++)
            {
                if(_showArr[i].FlagChartActive)
                {
                    if(_showArr[i].ClientRectangle.X < e.X)
                    {
                        if(_showArr[i].ClientRectangle.X + _showArr[i].ClientRectangle.Width > e.X)
                        {
                            if(_showArr[i].ClientRectangle.Y < e.Y)
                            {
                                if(_showArr[i].ClientRectangle.Y + _showArr[i].ClientRectangle.Height > e.Y)
                                {
                                    _selectedIndex = i;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 设置统计交易日天数的选中状态
        /// </summary>
        private void SetDayCountChecked()
        {
            ClearChecked(_menuItemMultiDay.Items);
            switch(_dayCount)
            {
                case 1:
                    _menuItemOne.Checked = true;
                    break;
                case 2:
                    _menuItemTwo.Checked = true;
                    break;
                case 3:
                    _menuItemThree.Checked = true;
                    break;
                case 4:
                    _menuItemFour.Checked = true;
                    break;
                case 5:
                    _menuItemFive.Checked = true;
                    break;
                case 6:
                    _menuItemSix.Checked = true;
                    break;
                case 7:
                    _menuItemSeven.Checked = true;
                    break;
                case 8:
                    _menuItemEight.Checked = true;
                    break;
                case 9:
                    _menuItemNine.Checked = true;
                    break;
                case 10:
                    _menuItemTen.Checked = true;
                    break;
            }
        }
        /// <summary>
        /// 设置高级版面的选中状态
        /// </summary>
        private void SetPicCountChecked()
        {    
            ClearChecked(_menuItemPicType.DropDownItems);
            switch(_picCount)
            {
                case 1:
                    _menuItemPic1.Checked = true;
                    break;
                case 2:
                    _menuItemPic2.Checked = true;
                    break;
                case 3:
                    _menuItemPic3.Checked = true;
                    break;
                case 4:
                    _menuItemPic4.Checked = true;
                    break;
                case 5:
                    _menuItemPic5.Checked = true;
                    break;
                case 6:
                    _menuItemPic6.Checked = true;
                    break;
            }
        }
        /// <summary>
        /// Checks the entrust menu item for the current state after clearing all three.
        /// </summary>
        private void SetEntrustedChecked()
        {
            ClearChecked(_menuItemEntrustDistribution.Items);
            switch(this.OrderDetailState)
            {
                case EntrustedState.Standard:
                    _menuItemStandard.Checked = true;
                    break;
                case EntrustedState.Full:
                    _menuItemFull.Checked = true;
                    break;
                case EntrustedState.Hide:
                    _menuItemHide.Checked = true;
                    break;
            }
        }
        public void InvokeInvalidate()
        {
            InvalidateRegion(this);
        }
        /// <summary>
        /// 创建相应的请求包
        /// </summary>
        private void CreateSubDataPacket()
        {
            if(RequestTypes[2] == typeof(ReqStockDetailLev2DataPacket))
            {
                _dataSubReq = new ReqStockDetailLev2DataPacket();
                (_dataSubReq as ReqStockDetailLev2DataPacket).Code = Code;
            }
            else if(RequestTypes[2] == typeof(ReqIndexDetailDataPacket))
            {
                _dataSubReq = new ReqIndexDetailDataPacket();
                if(((ReqIndexDetailDataPacket) _dataSubReq).CodeList == null)
                {
                    ((ReqIndexDetailDataPacket) _dataSubReq).CodeList = new List<int>(1);
                }
                ((ReqIndexDetailDataPacket) _dataSubReq).CodeList.Clear();
                ((ReqIndexDetailDataPacket) _dataSubReq).CodeList.Add(Code);
            }
            else if(RequestTypes[2] == typeof(ReqIndexFuturesDetailDataPacket))
            {
                _dataSubReq = new ReqIndexFuturesDetailDataPacket();
                (_dataSubReq as ReqIndexFuturesDetailDataPacket).Code = Code;
            }
            else if(RequestTypes[2] == typeof(ReqHKDetail))
            {
                _dataSubReq = new ReqHKDetail();
                (_dataSubReq as ReqHKDetail).Code = Code;
            }
            else if(RequestTypes[2] == typeof(ReqEmIndexDetailDataPacket))
            {
                _dataSubReq = new ReqEmIndexDetailDataPacket();
                (_dataSubReq as ReqEmIndexDetailDataPacket).Code = Code;
            }
            else if(RequestTypes[2] == typeof(ReqShiborDetailDataPacket))
            {
                _dataSubReq = new ReqShiborDetailDataPacket();
                (_dataSubReq as ReqShiborDetailDataPacket).Code = Code;
            }
            else if(RequestTypes[2] == typeof(ReqInterBankRepurchaseDetailDataPacket))
            {
                _dataSubReq = new ReqInterBankRepurchaseDetailDataPacket();
                (_dataSubReq as ReqInterBankRepurchaseDetailDataPacket).Code = Code;
            }
            else if(RequestTypes[2] == typeof(ReqRateSwapDetailDataPacket))
            {
                _dataSubReq = new ReqRateSwapDetailDataPacket();
                (_dataSubReq as ReqRateSwapDetailDataPacket).Code = Code;
            }
            else if(RequestTypes[2] == typeof(ReqInterBankDetailDataPacket))
            {
                _dataSubReq = new ReqInterBankDetailDataPacket();
                (_dataSubReq as ReqInterBankDetailDataPacket).Code = Code;
            }
            else if(RequestTypes[2] == typeof(ReqCSIndexDetailDataPacket))
            {
                _dataSubReq = new ReqCSIndexDetailDataPacket();
                (_dataSubReq as ReqCSIndexDetailDataPacket).Code = Code;
            }
            else if(RequestTypes[2] == typeof(ReqCSIIndexDetailDataPacket))
            {
                _dataSubReq = new ReqCSIIndexDetailDataPacket();
                (_dataSubReq as ReqCSIIndexDetailDataPacket).Code = Code;
            }
            else if(RequestTypes[2] == typeof(ReqCNIndexDetailDataPacket))
            {
                _dataSubReq = new ReqCNIndexDetailDataPacket();
                (_dataSubReq as ReqCNIndexDetailDataPacket).Code = Code;
            }
            else if(RequestTypes[2] == typeof(ReqForexDetailDataPacket))
            {
                _dataSubReq = new ReqForexDetailDataPacket();
                (_dataSubReq as ReqForexDetailDataPacket).Code = Code;
            }
            else if(RequestTypes[2] == typeof(ReqUSStockNewDetailDataPacket))
            {
                _dataSubReq = new ReqUSStockNewDetailDataPacket();
                (_dataSubReq as ReqUSStockNewDetailDataPacket).Code = Code;
            }
            else if(RequestTypes[2] == typeof(ReqOSFuturesDetailDataPacket))
            {
                _dataSubReq = new ReqOSFuturesDetailDataPacket();
                (_dataSubReq as ReqOSFuturesDetailDataPacket).Code = Code;
            }
            else if(RequestTypes[2] == typeof(ReqOSFuturesLMEDetailDataPacket))
            {
                _dataSubReq = new ReqOSFuturesLMEDetailDataPacket();
                (_dataSubReq as ReqOSFuturesLMEDetailDataPacket).Code = Code;
            }
            else if(RequestTypes[2] == typeof(ReqDomesticFuturesDataPacket))
            {
                _dataSubReq = new ReqDomesticFuturesDataPacket();
                (_dataSubReq as ReqDomesticFuturesDataPacket).Code = Code;
            }
            else if(RequestTypes[2] == typeof(ReqGlobalIndexNewDetailDataPacket))
            {
                _dataSubReq = new ReqGlobalIndexNewDetailDataPacket();
                (_dataSubReq as ReqGlobalIndexNewDetailDataPacket).Code = Code;
            }
        }
        /// <summary>
        /// 估计是否需要显示信息
        /// </summary>
        /// <param name="xValue"></param>
        /// <param name="yValue"></param>
        private void JudgeCrossFag(float xValue, float yValue)
        {
            CurrentIndex = ChartPrice.GetIndexByPositionX(true, xValue, out CurrentDayIndex);
            float ratio = 1.0f / DayCount;
            if(CurrentDayIndex == -1)
            {
                // xInit is where the current day's slice starts, after the history days to its
                // left.
                float xInit = ChartPrice.DataArea.X + (1 - ratio) * ChartPrice.ChartWidth * ChartPrice.CountWidth;
                if(TempCallAuction.Equals(0))
                {
                    xValue = (CurrentIndex / (ChartPrice.DataCountOneDay - 1f)) * ChartPrice.ChartWidth *
                                          (ChartPrice.CountWidth + ChartPrice.PreTimeCount + ChartPrice.SufTimeCount) *
                                          ratio + xInit;
                }
                else
                {
                    if(ChartPrice.DataCurrentDay != null)
                    {
                        // Auction points share the auction width share; later points are placed
                        // over the combined auction and session width.
                        if(CurrentIndex < ChartPrice.DataCurrentDay.PreMintDatas.Length)
                        {
                            xValue = (CurrentIndex * 1f / ChartPrice.DataCurrentDay.PreMintDatas.Length) *
                                     ChartPrice.ChartWidth *
                                      TempCallAuction * ratio + xInit;
                        }
                        else
                        {
                            xValue = (CurrentIndex * 1f / (ChartPrice.DataCurrentDay.PreMintDatas.Length + (ChartPrice.DataCountOneDay - 1f))) * ChartPrice.ChartWidth *
                                          (ChartPrice.CountWidth + TempCallAuction + ChartPrice.PreTimeCount + ChartPrice.SufTimeCount) *
                                          ratio + xInit;
                        }   
                    }                     
                }
            }
            else
            {
                // History day i sits DayCount - 2 - i slices from the left. Example: DayCount 3
                // puts day 0, the day before today, in the middle slice and day 1 in the leftmost.
                float separateWidth = ChartPrice.DataArea.X + ((DayCount - 1 - (CurrentDayIndex + 1)) * ratio) * ChartPrice.ChartWidth * (ChartPrice.CountWidth + ChartPrice.PreTimeCount + ChartPrice.SufTimeCount);
                xValue = ((CurrentIndex / (ChartPrice.DataCountOneDay - 1f)) * ChartPrice.ChartWidth *
                                          (ChartPrice.CountWidth + ChartPrice.PreTimeCount + ChartPrice.SufTimeCount) *
                                          ratio) + separateWidth;
            }
            PositionX = xValue;
            MouseX = xValue;
            PositionY = yValue;
            //设置光标是否显示
            if(ChartPrice.DataArea.X <= PositionX && (ChartPrice.DataArea.X + ChartPrice.DataArea.Width) >= PositionX
                && ChartPrice.DataArea.Y <= PositionY && trendTime.ClientRectangle.Y >= PositionY)
            {
                if(_doubleClickflag)
                {
                    CrossLineFlag = true;
                }
                else
                {
                    CrossLineFlag = false;
                }
            }
            else
            {
                CrossLineFlag = false;
            }
        }
        /// <summary>
        /// Picks the overlay index for the market group from three fixed code keys. Returns 0 when
        /// the key is missing, when the current code is that index, or for any other market.
        /// </summary>
        private int GetBigBlockCodeByMarketType()
        {
            var tempCode = 0;
            switch(Market)
            {
                case MarketType.SHALev1:
                case MarketType.SHALev2:
                case MarketType.ShF:
                case MarketType.ShFLevel2:
                case MarketType.shStepFund:
                case MarketType.shStepFundLevel2:
                case MarketType.shStepMergerLevel2:
                case MarketType.shStepMerger:
                    var codeSh = 0;
                    if(DetailData.EmCodeToUnicode.ContainsKey("000001.SH"))
                    {
                        codeSh = DetailData.EmCodeToUnicode["000001.SH"];
                    }
                    if(Code != codeSh)
                    {
                        tempCode = codeSh;
                    }
                    break;
                case MarketType.SZALev1:
                case MarketType.SZBLev1:
                case MarketType.SZALev2:
                case MarketType.SZBLev2:
                case MarketType.SzF:
                case MarketType.SzFLevel2:
                case MarketType.szStepFund:
                case MarketType.szStepFundLevel2:
                case MarketType.szStepMergerLevel2:
                case MarketType.szStepMerger:
                    var codeSz = 0;
                    if(DetailData.EmCodeToUnicode.ContainsKey("399001.SZ"))
                    {
                        codeSz = DetailData.EmCodeToUnicode["399001.SZ"];
                    }
                    if(Code != codeSz)
                    {
                        tempCode = codeSz;
                    }
                    break;
                case MarketType.gb:
                case MarketType.gbLevel2:
                case MarketType.sbStepFund:
                case MarketType.sbStepMerger:
                    var codeCsiIndex = 0;
                    if(DetailData.EmCodeToUnicode.ContainsKey("000300.SH"))
                    {
                        codeCsiIndex = DetailData.EmCodeToUnicode["000300.SH"];
                    }
                    if(Code != codeCsiIndex)
                    {
                        tempCode = codeCsiIndex;
                    }
                    break;
                case MarketType.downLoad:
                    break;
                case MarketType.HKNewELE:
                    break;
                case MarketType.OSLME:
                    break;
                case MarketType.HKND:
                    break;
                case MarketType.HKND_DQ_PLATE:
                    break;
                case MarketType.HKND_HS_PLATE:
                    break;
                case MarketType.HKND_Main_PLATE:
                    break;
                case MarketType.HKND_S_PLATE:
                    break;
                default:
                    break;
            }
            return tempCode;
        }
        /// <summary>
        ///  叠加请求
        /// </summary>
        private void SuperposedDataRequest()
        {
            List<DataPacket> dataList = new List<DataPacket>();
            foreach(int code in SuperposedCodes)
            {
                int lastPoint = 0;
                if(Dc.GetTrendData(code) != null)
                {
                    lastPoint = Dc.GetTrendData(code).RequestLastPoint;
                }                
                MarketType tempMarket = Dc.GetMarketType(code);
                if(tempMarket == MarketType.OSQH)
                {
                    ReqTrendOrgDataPacket stockPacket = new ReqTrendOrgDataPacket();
                    stockPacket.Code = code;
                    stockPacket.Date = Dc.GetTradeDate(this.Code);
                    stockPacket.LastRequestPoint = lastPoint;
                    dataList.Add(stockPacket);
                }
                else
                {
                    ReqStockTrendDataPacket stockPacket = new ReqStockTrendDataPacket();
                    stockPacket.Code = code;
                    stockPacket.Date = Dc.GetTradeDate(this.Code);
                    stockPacket.LastRequestPoint = lastPoint;
                    dataList.Add(stockPacket);
                }  
            }
            if(dataList.Count > 0)
            {
                Cm.Request(dataList);
            }
        }
        /// <summary>
        /// 叠加订阅
        /// </summary>
        private void SuperposedDataSubscribe()
        {
            if(_superposedSubReqList == null)
            {
                _superposedSubReqList = new List<ReqStockDetailLev2DataPacket>();
            }
            bool sfOMiss;
            foreach(int temp in SuperposedCodes)
            {
                sfOMiss = true;
                foreach(ReqStockDetailLev2DataPacket item in _superposedSubReqList)
                {
                    if(item.Code == temp && item.IsPush)
                    {
                        sfOMiss = false;
                        break;
                    }
                }
                if(sfOMiss)
                {
                    ReqStockDetailLev2DataPacket tempSuperposedSubReq = new ReqStockDetailLev2DataPacket();
                    tempSuperposedSubReq.Code = temp;
                    tempSuperposedSubReq.IsPush = true;
                    _superposedSubReqList.Add(tempSuperposedSubReq);
                    Cm.Request(tempSuperposedSubReq);
                }
            }
        }
        /// <summary>
        /// 叠加取消订阅
        /// </summary>
        private void SuperposedDataCancelSubscribe()
        {
            if(_superposedSubReqList == null)
            {
                return;
            }
            bool flag;
            foreach(ReqStockDetailLev2DataPacket item in _superposedSubReqList)
            {
                flag = true;
                foreach(int temp in SuperposedCodes)
                {
                    if(item.Code == temp || item.Code == Code)
                    {
                        if(item.IsPush)
                        {
                            flag = false;
                            break;
                        }
                    }
                }
                if(flag)
                {
                    item.IsPush = false;
                    Cm.Request(item);
                }
            }
        }
        /// <summary>
        /// 增加叠加列表
        /// </summary>
        /// <param name="code"></param>
        private void AddSuperposedCodes(int code)
        {
            if(SuperposedCodes.Count > 5)
            {
                return;
            }
            if(_bigBlockFlag && _bigBlockCode != 0)
            {
                if(!SuperposedCodes.Contains(_bigBlockCode) && SuperposedCodes.Count < 6)
                {
                    SuperposedCodes.Insert(0, _bigBlockCode);
                }
            }
            else
            {
                // With the index overlay off, its code is removed whether the flag was just turned
                // off or the code was added by hand.
                if(SuperposedCodes.Contains(_bigBlockCode))
                {
                    SuperposedCodes.Remove(_bigBlockCode);
                }
            }
            if(_industryFlag && _industryCode != 0)
            {
                if(!SuperposedCodes.Contains(_industryCode) && SuperposedCodes.Count < 6)
                {
                    // The industry code goes right after the index code when that is present,
                    // otherwise to the front.
                    if(_bigBlockFlag && _bigBlockCode != 0)
                    {
                        SuperposedCodes.Insert(1, _industryCode);
                    }   
                    else
                    {
                        SuperposedCodes.Insert(0, _industryCode); 
                    }
                }
            }
            else
            {
                if(SuperposedCodes.Contains(_industryCode))
                {
                    SuperposedCodes.Remove(_industryCode);
                }
            }
            if(code != 0)
            {
                if(!SuperposedCodes.Contains(code) && SuperposedCodes.Count < 6)
                {
                    SuperposedCodes.Add(code);
                }
            }
            // Every call re-requests all superposed trends, so toggling an overlay also refreshes
            // the ones that stay.
            SuperposedDataRequest();
        }
        /// <summary>
        /// 获取当前的叠加股列表的分时数据,提供绘制对象使用
        /// </summary>
        private void GetSuperposedData()
        {
            if(SuperposedCodes == null || SuperposedCodes.Count == 0)
            {
                ChartPrice.SuperposedRawDatas = null;
                ChartPrice.SuperposedRateDatas = null;
                return;
            }
            ChartPrice.SuperposedRawDatas = new List<OneDayTrendDataRec>();
            OneDayTrendDataRec tempDayData;
            foreach(int id in SuperposedCodes)
            {
                tempDayData = Dc.GetTrendData(id, Dc.GetTradeDate(Code));
                ChartPrice.SuperposedRawDatas.Add(tempDayData);
            }
        }
        /// <summary>
        /// 加入数据订阅
        /// </summary>
        private void DataSubscribe()
        {
            CreateSubDataPacket();
            PushDataPacketList.Add(_dataSubReq);
            _dataSubReq.IsPush = true;
            Cm.Request(_dataSubReq);
        }
        /// <summary>
        /// 加入多日数据请求
        /// </summary>
        private void ReqestMultiDayData()
        {
            if(Dc.GetHisTradeDate(Code) == null || Dc.GetHisTradeDate(Code).Count <= 0)
            {
                return;
            }
            List<int> dateList = Dc.GetHisTradeDate(Code);
            List<DataPacket> dataList = new List<DataPacket>();
            for(int i = 1; i < DayCount && i < dateList.Count; i++)
            {
                int lastPoint = -1;
                if(Dc.GetTrendData(Code, dateList[i]) != null)
                {
                    lastPoint = Dc.GetTrendData(Code, dateList[i]).RequestLastPoint;
                }
                // The history trend packet type is chosen by RequestTypes[8]; other types send
                // nothing for the day.
                if(RequestTypes[8] == typeof(ReqHisTrendDataPacket))
                {
                    if(lastPoint != TimeUtilities.GetTrendTotalPoint(Market))
                    {
                        ReqHisTrendDataPacket hisStockPacket = new ReqHisTrendDataPacket();
                        hisStockPacket.Code = Code;
                        hisStockPacket.Date = dateList[i];
                        dataList.Add(hisStockPacket);
                    }
                }
                else if(RequestTypes[8] == typeof(ReqTrendOrgDataPacket)) 
                {
                    if(lastPoint != TimeUtilities.GetTrendTotalPoint(Market))
                    {
                        ReqTrendOrgDataPacket hisStockPacket = new ReqTrendOrgDataPacket();
                        hisStockPacket.Code = Code;
                        hisStockPacket.Date = dateList[i];
                        dataList.Add(hisStockPacket);
                    }
                }
            }
            if(dataList.Count != 0)
            {
                Cm.Request(dataList);
            }
        }
        /// <summary>
        /// 加入指标数据请求
        /// </summary>
        private void RequestIndicatorPacket()
        {
            tempStrList.Clear();
            tempStrList.Add("MaiMaiLiDao");
            tempStrList.Add("NeiWaiPanCha");
            tempStrList.Add("LiangBi");
            tempCapitalList.Clear();
            tempCapitalList.Add("分时DDX");
            tempCapitalList.Add("分时博弈");
            var sfFlagMaiMaiLiDao = false;
            var sfFlagNeiWaiPanCha = false;
            var sfFlagMinPacket = false;
            var sfFlagCapitalFlow = false;
            for(int i = 0; i < _showArr.Length; i++)
            {
                if(_showArr[i].FlagChartActive
                    && _showArr[i].IndicatorData.IndicatorName == "MaiMaiLiDao"
                        && !sfFlagMaiMaiLiDao)
                {
                    AddIndicatorRequest(_showArr[i].IndicatorData);
                    sfFlagMaiMaiLiDao = true;
                }
                else if(_showArr[i].FlagChartActive
                    && _showArr[i].IndicatorData.IndicatorName == "NeiWaiPanCha"
                        && !sfFlagNeiWaiPanCha)
                {
                    AddIndicatorRequest(_showArr[i].IndicatorData);
                    sfFlagNeiWaiPanCha = true;
                }
                else if (_showArr[i].FlagChartActive
                    && tempCapitalList.Contains(_showArr[i].IndicatorData.IndicatorName)
                         && !sfFlagCapitalFlow)
                {
                    AddIndicatorRequest(_showArr[i].IndicatorData);
                    sfFlagCapitalFlow = true;
                }
                else if(_showArr[i].FlagChartActive
                    && !tempStrList.Contains(_showArr[i].IndicatorData.IndicatorName)
                    && !tempCapitalList.Contains(_showArr[i].IndicatorData.IndicatorName)
                         && !sfFlagMinPacket)
                {
                    sfFlagMinPacket = true;
                    AddIndicatorRequest(_showArr[i].IndicatorData);
                }
            }
        }
        /// <summary>
        /// 数据是否有更新对象
        /// </summary>
        private void JudgePreAndSufWidth()
        {
            PreXWidth = 55;
            SufXWidth = 55;
            foreach(QuoteChartBase item in Charts)
            {
                if(item is TrendChartBase)
                {
                    (item as TrendChartBase).GetYArr();
                }               
            }
        }
        /// <summary>
        /// 是否需要刷新布局对象
        /// </summary>
        private void JudgeIsPostBackAndCalculate()
        {
            foreach(QuoteChartBase item in Charts)
            {
                if(item is TrendQuoteChart && (item as TrendQuoteChart).FlagChartActive)
                {
                    (item as TrendQuoteChart).GetRowsCountAndRowsHeigth();
                }
            }
        }
        /// <summary>
        /// 请求指数资金流向
        /// </summary>
        private void RequestIndexData()
        {
            List<DataPacket> dataList = new List<DataPacket>();
            int lastPoint = 0;
            if(Dc.GetTrendData(Code) != null)
            {
                lastPoint = Dc.GetTrendData(Code).RequestLastPoint;
            }
            if(Code == _shIndex|| Code == _szIndex)
            {
                ReqRedGreenDataPacket greenRedPacket = new ReqRedGreenDataPacket();
                greenRedPacket.Code = Code;
                greenRedPacket.Date = Dc.GetTradeDate(Code);
                dataList.Add(greenRedPacket);
                ReqStockTrendDataPacket stockPacket = new ReqStockTrendDataPacket();
                stockPacket.Code = Code;
                stockPacket.Date = Dc.GetTradeDate(Code);
                stockPacket.LastRequestPoint = lastPoint;
                stockPacket.TrendFlag = 2;
                dataList.Add(stockPacket);
            }
            Cm.Request(dataList);
        }
        /// <summary>
        /// Runs on the timer's thread every 6000 ms while the timer is enabled.
        /// </summary>
        private void RedGreenTimerElapsed(object sender, EventArgs e)
        {
            RequestIndexData();
        }
        /// <summary>
        /// 设置指数资金流向
        /// </summary>
        private void SetIndexGreenRedData()
        {
            if(RedGreenData != null)
            {
                RedGreenData = null;
            }
            RedGreenData = Dc.GetRedGreen(Code);
        }
        /// <summary>
        /// 计算委买委卖最大值，最小值和买卖最大值
        /// </summary>
        private void GetMaxMinOrderDetailPrice()
        {
            if(OrderDetailData == null)
            {
                return;
            }
            OrderDetailMaxVolume = 0;
            OrderDetailMaxPrice = 0;
            OrderDetailMinPrice = 0;
            var tempSellCount = 0;
            var tempBuyCount = 0;
            if(_orderDetailState == EntrustedState.Standard)
            {
                // Example: an SH level-2 security in Standard state with 15 buy rows scans the
                // first 10.
                if(OrderDetailData.SellDetail.Count >= StandardCount)
                {
                    tempSellCount = StandardCount;
                }
                else
                {
                    tempSellCount = OrderDetailData.SellDetail.Count;
                }
                if(OrderDetailData.BuyDetail.Count >= StandardCount)
                {
                    tempBuyCount = StandardCount;
                }
                else
                {
                    tempBuyCount = OrderDetailData.BuyDetail.Count;
                }
            }
            else if(_orderDetailState == EntrustedState.Full)
            {
                tempSellCount = OrderDetailData.SellDetail.Count;
                tempBuyCount = OrderDetailData.BuyDetail.Count;
            }
            for(var index = 0; index < tempBuyCount; index++)
            {
                if(OrderDetailMaxVolume < OrderDetailData.BuyDetail[index].Volume)
                {
                    OrderDetailMaxVolume = OrderDetailData.BuyDetail[index].Volume;
                }
                if(OrderDetailMaxPrice < OrderDetailData.BuyDetail[index].Price)
                {
                    OrderDetailMaxPrice = OrderDetailData.BuyDetail[index].Price;
                }
                // 0 counts as unset, so the first price seen becomes the minimum.
                if(OrderDetailMinPrice > OrderDetailData.BuyDetail[index].Price
                    || OrderDetailMinPrice.Equals(0))
                {
                    OrderDetailMinPrice = OrderDetailData.BuyDetail[index].Price;
                }
            }
            for(var index = 0; index < tempSellCount; index++)
            {
                if(OrderDetailMaxVolume < OrderDetailData.SellDetail[index].Volume)
                {
                    OrderDetailMaxVolume = OrderDetailData.SellDetail[index].Volume;
                }
                if(OrderDetailMaxPrice < OrderDetailData.SellDetail[index].Price)
                {
                    OrderDetailMaxPrice = OrderDetailData.SellDetail[index].Price;
                }
                if(OrderDetailMinPrice > OrderDetailData.SellDetail[index].Price
                    || OrderDetailMinPrice.Equals(0))
                {
                    OrderDetailMinPrice = OrderDetailData.SellDetail[index].Price;
                }
            }
        }
        /// <summary>
        /// 请求快讯数据
        /// </summary>
        private void RequestNewsData()
        {
            ReqVersionedInfoDataPacket reqInfo = new ReqCompanyNewsVersionedDataPacket();
            reqInfo.CodeList = new List<int>();
            reqInfo.CodeList.Add(Code);
            reqInfo.StartDate = Dc.GetTradeDate(Code);
            reqInfo.StartTime = 0;
            reqInfo.InfoOrg = InfoMineOrg.CompanyNews;
            if(_marketTypeValue == 4)
            {
                reqInfo.InfoOrg = InfoMineOrg.LatestNotice;
            }
            Cm.Request(reqInfo);
            CurrentMsgId = reqInfo.MsgId;
            reqInfo = new ReqLatestNoticeVersionedDataPacket();
            reqInfo.CodeList = new List<int>();
            reqInfo.CodeList.Add(Code);
            reqInfo.StartDate = Dc.GetTradeDate(Code);
            reqInfo.StartTime = 0;
            reqInfo.InfoOrg = InfoMineOrg.LatestNotice;
            if(_marketTypeValue == 4)
            {
                reqInfo.InfoOrg = InfoMineOrg.LatestNotice;
            }
            Cm.Request(reqInfo);
            CurrentMsgId = reqInfo.MsgId;
        }
        /// <summary>
        /// 设置快讯数据
        /// </summary>
        private void SetNewsData()
        {
            _infoMineData = Dc.GetInfoMineOrg(Code);
            if(_infoMineData == null)
            {
                return;
            }
            List<InfoMineOrg> sOrgName = new List<InfoMineOrg>(2);
            sOrgName.Add(InfoMineOrg.CompanyNews);
            sOrgName.Add(InfoMineOrg.LatestNotice);
            if(_marketTypeValue == 4)
            {
                sOrgName = new List<InfoMineOrg>(1);
                sOrgName.Add(InfoMineOrg.LatestNotice);
            }
            ChartPrice.NewsDataList = new List<OneInfoMineOrgDataRec>();
            List<OneInfoMineOrgDataRec> recList;
            foreach(InfoMineOrg orgName in sOrgName)
            {
                if(_infoMineData.TryGetValue(orgName, out recList))
                {
                    ChartPrice.NewsDataList.AddRange(recList);
                }
            }
            if(ChartPrice.NewsDataList.Count > 0)
            {
                // The comparer returns 0 for null items; otherwise it orders by publish date and
                // time, latest first, with items whose date is 0 placed after dated ones.
                ChartPrice.NewsDataList.Sort(delegate(OneInfoMineOrgDataRec c1, OneInfoMineOrgDataRec c2)
                                                 {
                                                     if(c1 == null || c2 == null)
                                                     {
                                                         return 0;
                                                     }
                                                     //日期，时间，标题
                                                     if(c1.PublishDate == 0 && 0 < c2.PublishDate)
                                                     {
                                                         return 1;
                                                     }
                                                     if(c1.PublishDate == 0 && 0 == c2.PublishDate)
                                                     {
                                                         return 0;
                                                     }
                                                     if(0 < c1.PublishDate && c2.PublishDate == 0)
                                                     {
                                                         return -1;
                                                     }
                                                     //时间比较
                                                     DateTime date1 = TimeUtilities.GetTimeFromInt(c1.PublishDate, c1.PublishTime);
                                                     DateTime date2 = TimeUtilities.GetTimeFromInt(c2.PublishDate, c2.PublishTime);
                                                     int iresult = date1.CompareTo(date2);
                                                     return -1 * iresult;
                                                 });
            }
        }
        /// <summary>
        /// Places and fills the news popup for a data index. X follows the same slice formula as
        /// JudgeCrossFag, plus the call-auction width, from PreXWidth rather than DataArea.X. The
        /// popup only opens when news exists for that point's minute.
        /// </summary>
        private void ShowNews(int listIndex, int xIndex, Point location)
        {
            MarketTime tempTime = TimeUtilities.GetMarketTime(Code);
            int time = 0;
            float ratio = 1.0f / DayCount;
            float xInit = this.PreXWidth + (1 - ratio) * ChartPrice.ChartWidth * ChartPrice.CountWidth;
            if(listIndex != -1)
            {
                // A marker list index wins over xIndex: the data index is read from
                // ChartPrice.DataNewsIndex.
                xIndex = ChartPrice.DataNewsIndex[listIndex];
            }
            float x = (xIndex / (ChartPrice.DataCountOneDay - 1f)) * ChartPrice.ChartWidth *
             (ChartPrice.CountWidth + ChartPrice.PreTimeCount + ChartPrice.SufTimeCount) * ratio + 
             TempCallAuction * ChartPrice.ChartWidth * ratio + xInit;
            time = TimeUtilities.GetTimeFromPoint(Code, xIndex);
            List<OneInfoMineOrgDataRec> InfoList = GetDataBind(time, tempTime);
            if(InfoList == null || InfoList.Count == 0)
            {
                return;
            }
            // The popup and its content are created on first use and reused afterwards.
            if(_popupNewsListHost == null)
            {
                CreateNewMenuTips();
            }
            _uCNewsTip.BindInfoMine(InfoList);
            _popupNewsListHost.Show(ParentControl, (int)x - 10, location.Y - 5);
        }
        /// <summary>
        /// 生成一个新闻提示框，并绑定相关数据项
        /// </summary>
        private void CreateNewMenuTips()
        {
            _uCNewsTip = new UCNewsTip();
            _uCNewsTip.ShowTimeFlag = true;
            _popupNewsListHost = new PopupNewsListHost(_uCNewsTip);
            _popupNewsListHost.Closed += _PopupControlHost_Closed;
        }
        private void _PopupControlHost_Closed(object sender,ToolStripDropDownClosedEventArgs e)
        {
            CtrlCommon.SetFlagChanged(true);
        }
        /// <summary>
        /// 根据显示时间来提取需要的快讯数据
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        private List<OneInfoMineOrgDataRec> GetDataBind(int time, MarketTime marketTime)
        {
            List<OneInfoMineOrgDataRec> tempNewsList = new List<OneInfoMineOrgDataRec>();
            if(time == marketTime.TrendTimeList[0].Open)
            {
                foreach(OneInfoMineOrgDataRec item in ChartPrice.NewsDataList)
                {
                    if(item.PublishDate == Dc.GetTradeDate(Code) &&
                        Convert.ToInt32(item.PublishTime.ToString("D6").Substring(0, 4)) <= Convert.ToInt32(time.ToString("D6").Substring(0, 4)))
                    {
                        tempNewsList.Add(item);
                    }
                }
            }
            else
            {
                foreach(OneInfoMineOrgDataRec item in ChartPrice.NewsDataList)
                {
                    if(item.PublishDate == Dc.GetTradeDate(Code) &&
                        Convert.ToInt32(item.PublishTime.ToString("D6").Substring(0, 4)) == Convert.ToInt32(time.ToString("D6").Substring(0, 4)))
                    {
                        tempNewsList.Add(item);
                    }
                }
            }
            return tempNewsList;
        }
        /// <summary>
        /// Floating label form shown beside the crosshair; created on first ShowLabelForm and
        /// hidden, not disposed, by HideLabelForm.
        /// </summary>
        private TrendLabelForm _labeFrom;
        /// <summary>
        /// Creates the form once and links it to this container and its parent control. Every call
        /// moves it to the main window's top-left corner offset by 22 and 167 pixels, refreshes it,
        /// and shows it owned by the Win32Window instance if it is hidden.
        /// </summary>
        private void ShowLabelForm()
        {
            if(this._labeFrom == null)
            {
                this._labeFrom = new TrendLabelForm();
                this._labeFrom.ParentContainer = this;
                this._labeFrom.CtrlLabel.LabelChart.ParentContainer = this;
                this._labeFrom.ParentCtrlCommon = this.ParentControl;
            }
            DllImportHelper.GetWindowRect(this._app.MainFormHandle, out this.recApp);
            this._labeFrom.Location = new Point(this.recApp.Location.X + 22, this.recApp.Location.Y + 167);
            this._labeFrom.Market = this.Market;
            this._labeFrom.OnFormShow();
            if(!this._labeFrom.Visible)
            {
                this._labeFrom.Show(Win32Window.GetInstance());
            }
        }
        /// <summary>
        /// Only hides the form, so it keeps its links and state for the next ShowLabelForm call.
        /// </summary>
        public void HideLabelForm()
        {
            if(this._labeFrom != null && this._labeFrom.Visible)
            {
                this._labeFrom.Visible = false;
            }
        }
    }
}

/*
 * Shows a grid of 4, 9 or 16 small charts for the stocks of one sector, either as trend charts or
 * as k-line charts sharing one period, with a strip of buttons above the grid. SetSector asks Dc
 * for the sector's codes, ReceiveCodes passes the reply to the UI thread, ChangeContainerCode
 * sorts it into _codes, and SetContainerCode gives each grid slot the code at _firstShowCodesNum
 * plus the slot number. Charts holds the button strip first and the visible charts after it, so
 * the selected chart is read as Charts[_currentIndex + 1]. The period and grid-size handlers
 * rebuild that list, lay it out and fill its codes again. Paging by wheel or keys only moves the
 * offset, and a 20 ms timer fetches and subscribes data once paging has been idle for 0.3 s. A 400
 * ms timer, running between SetActive and SetDeactive, gathers each chart's pending redraw flag
 * and redraws either the whole grid or single charts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Timers;
using System.Runtime.ExceptionServices;
using CyriTo;
using TorroVan.BlockDetails;
using LorreNor;
using SolveZa.Base;
using SolveZa.KLineComponent;
using SolveZa.KlineTinyComponent;
using SolveZa.TrendWidgets;
using DalsaVexDataCore;
using Timer = System.Windows.Forms.Timer;

namespace SolveZa.CommonControls
{
    /// <summary>
    /// 多页k线图
    /// </summary>
    internal class MultiStockListContainer : QuoteControlBase
    {
        /// <summary>
        /// k线图周期数
        /// </summary>
        private int _kLineCycleCount = 10;
        /// <summary>
        /// 是否显示的是分时图
        /// </summary>
        private bool _showTrend = true;
        /// <summary>
        /// 当前选中的图表索引，－1表示没有选中任何一个
        /// </summary>
        private int _currentIndex = -1;
        /// <summary>
        /// 分时图控件数组
        /// </summary>
        private QuoteControlBase[] _mTrendContainer = new QuoteControlBase[16];
        /// <summary>
        /// K线控件数组
        /// </summary>
        private TinyKlineContainerConstructor[] _kLineContainer = new TinyKlineContainerConstructor[16];
        /// <summary>
        /// Sector whose stock list is current; ReceiveCodes compares each reply against it, so a
        /// reply that arrives late for a previous sector is dropped.
        /// </summary>
        private string _sectorID;
        /// <summary>
        /// 设置当前板块控件板块ID
        /// </summary>
        public string SectorID
        {
            get { return _sectorID; }
            set { _sectorID = value; }
        }
        /// <summary>
        /// 包装图表控件个数
        /// </summary>
        private int _pageCount;
        /// <summary>
        /// 行数
        /// </summary>
        private int _rowNum;
        /// <summary>
        /// 列数
        /// </summary>
        private int _colNum;
        /// <summary>
        /// 控件宽度
        /// </summary>
        private int _width;
        /// <summary>
        /// 控件高度
        /// </summary>
        private int _height;
        /// <summary>
        /// 多页图表控件上方保留高度
        /// </summary>
        private int _topReserveHeight;
        /// <summary>
        /// 按钮容器
        /// </summary>
        private ButtonContainer _buttonContainer;
        /// <summary>
        /// 定时刷新
        /// </summary>
        private readonly Timer invalidatetimer = new Timer();
        /// <summary>
        /// Time of the last wheel notch or paging key release; MouseWheelActiveTime_Tick fetches
        /// data only after 0.3 s have passed since this moment.
        /// </summary>
        private DateTime dt = new DateTime();
        /// <summary>
        /// 定时滑动消息请求
        /// </summary>
        private Timer MouseWheelActiveTimer = new Timer();

        /// <summary>
        /// 第一个显示的代码
        /// </summary>
        private int _firstShowCodesNum;//用于排序之后第一个显示的股票代码
        /// <summary>
        /// 排序之后的代码号
        /// </summary>
        List<int> _codes;
        /// <summary>
        /// 右键菜单选择周期
        /// </summary>
        private ContextMenuStrip _cycleMenuStrip;
        /// <summary>
        /// 右键菜单
        /// </summary>
        private ContextMenuStrip _menu;
        /// <summary>
        /// 四图
        /// </summary>
        private ToolStripMenuItem _menuItemFour;
        /// <summary>
        /// 九图
        /// </summary>
        private ToolStripMenuItem _menuItemNine;
        /// <summary>
        /// 十六图
        /// </summary>
        private ToolStripMenuItem _menuItemSixteen;

        /// <summary>
        /// 调整为四图
        /// </summary>
        private TitleButton buttonFourPics;
        /// <summary>
        /// 调整为九图
        /// </summary>
        private TitleButton buttonNinePics;
        /// <summary>
        /// 调整为十六图
        /// </summary>
        private TitleButton buttonSixteenPics;

        /// <summary>
        /// 请求锁，是否正在向服务器要求发送数据
        /// </summary>
        private bool requestLock;
        /// <summary>
        /// 翻页中键盘是否摁下
        /// </summary>
        private bool keyDown;
        /// <summary>
        /// Sort field and order handed to Dc.GetQuoteCodeList when the sector's codes arrive; only
        /// SetSector sets them.
        /// </summary>
        private FieldIndex _sortFieldIndex;
        private SortMode _sortMode;
        /// <summary>
        /// 获取排序规则
        /// </summary>
        public FieldIndex SortFieldIndex
        {
            get { return _sortFieldIndex; }
        }

        /// <summary>
        /// 获取排序顺序
        /// </summary>
        public SortMode SortMode
        {
            get { return _sortMode; }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public MultiStockListContainer()
        {
            // Starts empty, so ReceiveCodes matches no reply until SetSector names a sector.
            SectorID = String.Empty;
            // The grid starts as 3x3; IntialMenuStrip marks the nine-chart menu item and button to
            // match.
            _pageCount = 9;
            // Both chart arrays must exist before SetMControlBases puts the first _pageCount trend
            // charts into Charts.
            InitTrendContainer();//初始化
            InitKLineContainer();//初始化
            // The buttons are built before the menu because IntialMenuStrip recolours the
            // nine-picture button.
            IntialButtonContainer();
            IntialMenuStrip();
            // Starts in trend mode: Charts becomes the button strip plus nine trend charts, and
            // the first chart is selected because _currentIndex is still -1.
            SetMControlBases();
            // The timers are only configured here. Refresh ticks begin when SetActive starts
            // invalidatetimer, and MouseWheelActiveTimer starts when paging happens.
            invalidatetimer.Interval = 400;
            invalidatetimer.Tick += invalidatetimer_Tick;
            MouseWheelActiveTimer.Interval = 20;
            MouseWheelActiveTimer.Tick += MouseWheelActiveTime_Tick;
            InitMenuStripItems();
            // _codes stays empty until ChangeContainerCode fills it, so SetContainerCode gives
            // every slot code 0 until then.
            _codes = new List<int>();
        }

        /// <summary>
        /// 初始化k线图控件组
        /// </summary>
        private void InitKLineContainer()
        {
            // All sixteen charts are built up front, sixteen being the largest grid, so changing
            // the grid size only relinks existing charts into Charts.
            for (int i = 0; i < 16; i++)
            {
                _kLineContainer[i] = new TinyKlineContainerConstructor(2);
                _kLineContainer[i].HasCoordinateX = true;
                _kLineContainer[i].HasTitle = true;
                _kLineContainer[i].HasCoordinateY = true;
                _kLineContainer[i].HideLastData = true;
                _kLineContainer[i].ParentControl = ParentControl;
                // Redraws of the grid are driven from invalidatetimer_Tick, which reads each
                // chart's InvalidateOrNot flag; the trend charts are set up the same way.
                _kLineContainer[i].ConcentrateInvalidateFlag = true;
                _kLineContainer[i].InvalidateWhenSizeOrCodeChange = false;
                _kLineContainer[i].HasBorder = true;
                _kLineContainer[i].HasFullBorder = true;
            }
        }

        /// <summary>
        /// 初始化分时图控件数组
        /// </summary>
        private void InitTrendContainer()
        {
            for (int i = 0; i < 16; i++)
            {
                // Every chart gets the same factory arguments. The casts below assume the factory
                // returns a TrendContainer.
                _mTrendContainer[i] = CreateTrendContainerInstance.CreateTrendInstance(MarketType.SHA, 2, true, true, true, false, false, false, true, false);
                _mTrendContainer[i].ParentControl = ParentControl;
                _mTrendContainer[i].ConcentrateInvalidateFlag = true;
                _mTrendContainer[i].InvalidateWhenSizeOrCodeChange = false;
                ((TrendContainer)_mTrendContainer[i]).HasBorder = true;
                ((TrendContainer)_mTrendContainer[i]).HasFullBorder = true;
                ((TrendContainer)_mTrendContainer[i]).JumpAfterDoubleClick = true;
            }
        }

        /// <summary>
        /// 初始化右键菜单items
        /// </summary>
        private void InitMenuStripItems()
        {
            // Item order carries meaning: _cycleMenuStrip_ItemClicked uses each item's position,
            // where 0 means the trend chart and every other position minus one is cast to
            // KLineCycle.
            _cycleMenuStrip = new ContextMenuStrip();
            _cycleMenuStrip.Items.Add("分时图");
            _cycleMenuStrip.Items.Add("1分钟");
            _cycleMenuStrip.Items.Add("5分钟");
            _cycleMenuStrip.Items.Add("15分钟");
            _cycleMenuStrip.Items.Add("30分钟");
            _cycleMenuStrip.Items.Add("60分钟");
            _cycleMenuStrip.Items.Add("120分钟");
            _cycleMenuStrip.Items.Add("日线");
            _cycleMenuStrip.Items.Add("周线");
            _cycleMenuStrip.Items.Add("月线");
            _cycleMenuStrip.Items.Add("季线");
            _cycleMenuStrip.Items.Add("年线");
            _cycleMenuStrip.ItemClicked += _cycleMenuStrip_ItemClicked;
        }

        /// <summary>
        /// 初始化按钮控件组
        /// </summary>
        private void IntialButtonContainer()
        {
            _buttonContainer = new ButtonContainer();

            // Opens the stock picker; the chosen stock replaces the code of the selected chart
            // through SetInputCode.
            TitleButton button1 = new TitleButton
            {
                ButtonName = "选择股票",
                ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor,
                ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn,
                ButIneffectiveBru = QuoteDrawService.BrushKlineButtonTextNormalColor,
                ButBgBruNormal = QuoteDrawService.BrushColorBackGround,
                ButtonHeight = 18,
                SubButtonWidth = 11
            };
            button1.But_OnClick += BtnClick;

            // The main part of this button steps to the next period through ChangeCycle, and its ▼
            // part opens _cycleMenuStrip.
            TitleButton buttonSelectCycle = new TitleButton
            {
                ButtonName = "切换周期",
                SufButtonName = "▼",
                ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor,
                ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn,
                ButIneffectiveBru = QuoteDrawService.BrushKlineButtonTextNormalColor,
                ButBgBruNormal = QuoteDrawService.BrushColorBackGround,
                ButtonHeight = 18,
                SubButtonWidth = 11
            };
            buttonSelectCycle.But_OnClick += MenuItemCycleClick;
            buttonSelectCycle.SufBut_OnClick += buttonSelectCycle_SufBut_OnClick;

            // The grid-size buttons share their handlers with the right-click menu items, so
            // either path changes _pageCount, the button colours and the check marks the same way.
            buttonFourPics = new TitleButton
            {
                ButtonName = @"4图  ",
                ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor,
                ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn,
                ButIneffectiveBru = QuoteDrawService.BrushKlineButtonTextNormalColor,
                ButBgBruNormal = QuoteDrawService.BrushColorBackGround,
                ButtonHeight = 18,
                SubButtonWidth = 11
            };
            buttonFourPics.But_OnClick += MenuItemFourClick;

            buttonNinePics = new TitleButton
            {
                ButtonName = @"9图  ",
                ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor,
                ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn,
                ButIneffectiveBru = QuoteDrawService.BrushKlineButtonTextNormalColor,
                ButBgBruNormal = QuoteDrawService.BrushColorBackGround,
                ButtonHeight = 18,
                SubButtonWidth = 11
            };
            buttonNinePics.But_OnClick += MenuItemNineClick;

            buttonSixteenPics = new TitleButton
            {
                ButtonName = @"16图   ",
                ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor,
                ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn,
                ButIneffectiveBru = QuoteDrawService.BrushKlineButtonTextNormalColor,
                ButBgBruNormal = QuoteDrawService.BrushColorBackGround,
                ButtonHeight = 18,
                SubButtonWidth = 11
            };
            buttonSixteenPics.But_OnClick += MenuItemSixteenClick;

            // The order of addition fixes the left-to-right order; OnMouseMove treats the right
            // edge of the last button added here as the end of the clickable area.
            _buttonContainer.LeftButtonList.Add(button1);
            _buttonContainer.LeftButtonList.Add(buttonSelectCycle);
            _buttonContainer.LeftButtonList.Add(buttonFourPics);
            _buttonContainer.LeftButtonList.Add(buttonNinePics);
            _buttonContainer.LeftButtonList.Add(buttonSixteenPics);
        }


        /// <summary>
        /// 初始化右键菜单
        /// </summary>
        private void IntialMenuStrip()
        {
            _menu = new ContextMenuStrip();
            _menuItemFour = new ToolStripMenuItem("四图", null, MenuItemFourClick, "ItemFour");
            _menuItemNine = new ToolStripMenuItem("九图", null, MenuItemNineClick, "ItemNine");
            _menuItemSixteen = new ToolStripMenuItem("十六图", null, MenuItemSixteenClick, "ItemSixteen");
            _menu.Items.Add(_menuItemFour);
            _menu.Items.Add(_menuItemNine);
            _menu.Items.Add(_menuItemSixteen);
            // Matches the starting _pageCount of 9. MenuItemClickFunction later moves the check
            // only when one of the other two items is checked.
            _menuItemNine.Checked = true;
            if (buttonNinePics != null)
            {
                // Highlights the nine-picture button; the buttons already exist because the
                // constructor runs IntialButtonContainer first.
                SetPicNumColor(buttonNinePics, buttonFourPics, buttonSixteenPics);
            }
        }
        /// <summary>
        /// 选择周期按钮显示右键菜单
        /// </summary>
        void buttonSelectCycle_SufBut_OnClick(object sender, MouseEventArgs e)
        {
            // The period menu opens at the click point, placed relative to ParentControl.
            var p = new Point(e.X, e.Y);
            _cycleMenuStrip.Show(ParentControl, p);
        }
        /// <summary>
        /// 改变周期
        /// </summary>
        private void _cycleMenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The clicked item is found by comparing texts, which gives its position i in the
            // menu.
            for (int i = 0; i < _cycleMenuStrip.Items.Count; i++)
            {
                if (_cycleMenuStrip.Items[i].Text.Equals(e.ClickedItem.Text))
                {
                    // Remembers whether the trend grid was showing, so a switch from trend to a
                    // k-line period can swap the grid below.
                    bool preCycle = _showTrend;
                    if (i == 0)
                    {
                        // Choosing the trend item while k-lines show swaps the trend charts back
                        // in; choosing it while already in trend mode only leads to a redraw.
                        if (!_showTrend)
                        {
                            (Charts[_currentIndex + 1] as QuoteControlBase).ContainerSelected = false;
                            // The selection is cleared on the old chart before Charts is rebuilt
                            // and set on the new chart at the same grid index afterwards, so the
                            // highlight stays on the same slot.
                            SetMControlBases();
                            SetContainerRectangle();
                            SetMContainerCode(false, true);
                            _showTrend = true;
                            (Charts[_currentIndex + 1]as QuoteControlBase).ContainerSelected = true;
                            // Position 10 makes the next press of the period button give 120
                            // minutes, as traced in GetNextCycleTime.
                            _kLineCycleCount = 10;
                        }
                    }
                    else
                    {
                        // This keeps _kLineCycleCount in the numbering used by GetNextCycleTime,
                        // so the cycle button carries on from the period picked here. For example,
                        // 日线 at i = 7 gives 5.
                        _kLineCycleCount = i == 1 ? 10 : (i == 6 ? 11 : i - 2);
                        // The item position minus one is cast directly to KLineCycle; for example
                        // 1分钟 at i = 1 becomes value 0, so reordering the menu changes which
                        // period is applied.
                        var cycle = (KLineCycle)(i - 1);
                        // All sixteen k-line charts get the new period, including those outside
                        // the current grid, so a later change of grid size keeps the same period.
                        for (int j = 0; j < 16; j++)
                        {
                            _kLineContainer[j].CurrentKlineContainer.KLineCycle = cycle;
                        }
                    }

                    // Only a change from trend to a period needs the k-line grid swapped in. A
                    // period change while already in k-line mode needed only the cycle set above.
                    if (preCycle && i != 0)
                    {
                        (Charts[_currentIndex + 1]as QuoteControlBase).ContainerSelected = false;
                        SetKControlBases();
                        SetContainerRectangle();
                        SetKContainerCode(false, true);
                        _showTrend = false;
                        (Charts[_currentIndex + 1]as QuoteControlBase).ContainerSelected = true;
                    }
                    // Every choice, including the trend item while already in trend, ends with a
                    // full redraw.
                    InvalidateAll();
                    break;
                }
            }
        }
        /// <summary>
        /// 获取下一次应该显示的图的周期
        /// </summary>
        /// <returns></returns>
        private KLineCycle GetNextCycleTime()
        {
            // Steps the position and wraps it at 12. Starting from trend at 10, repeated calls
            // give 120 minutes, 5, 15, 30 and 60 minutes, day, week, month, season, year and 1
            // minute, and then return to trend.
            _kLineCycleCount = (++_kLineCycleCount) % 12;
            // Position 4 has no period of its own in the switch and is skipped, so 60 minutes (3)
            // is followed by the daily line (5).
            if (_kLineCycleCount == 4)
            {
                _kLineCycleCount++;
            }
            // After 1 minute (10) in k-line mode the step reaches 11. This sends it to 4, so the
            // default branch returns to trend, and 120 minutes is reached only from trend, where
            // 10 steps to 11.
            if (_kLineCycleCount == 11 && !_showTrend)
            {
                _kLineCycleCount = 4;
            }
            // A k-line period is assumed here, and only the default branch turns trend back on.
            _showTrend = false;
            switch (_kLineCycleCount)
            {
                case 0: return KLineCycle.CycleMint5;
                case 1: return KLineCycle.CycleMint15;
                case 2: return KLineCycle.CycleMint30;
                case 3: return KLineCycle.CycleMint60;
                case 5: return KLineCycle.CycleDay;
                case 6: return KLineCycle.CycleWeek;
                case 7: return KLineCycle.CycleMonth;
                case 8: return KLineCycle.CycleSeason;
                case 9: return KLineCycle.CycleYear;
                case 10: return KLineCycle.CycleMint1;
                case 11: return KLineCycle.CycleMint120;
                default:
                    // Reset to 10 so the step after the trend gives 120 minutes. The period
                    // returned here is not applied, because ChangeCycle checks _showTrend first.
                    _kLineCycleCount = 10;
                    _showTrend = true;
                    return KLineCycle.CycleMint120;
            }
        }
        /// <summary>
        /// 切换到下一个周期
        /// </summary>
        private void ChangeCycle()
        {
            // GetNextCycleTime updates _showTrend as a side effect, so the branches below read the
            // new mode.
            KLineCycle cycle = GetNextCycleTime();
            // Stepping back to trend rebuilds the grid with trend charts, lays it out and fills
            // their codes with the request flag set.
            if (_showTrend)
            {
                (Charts[_currentIndex + 1] as QuoteControlBase).ContainerSelected = false;
                SetMControlBases();
                SetContainerRectangle();
                SetMContainerCode(false, true);
                (Charts[_currentIndex + 1] as QuoteControlBase).ContainerSelected = true;
            }
            else
            {
                // Otherwise all sixteen k-line charts get the new period, shown or not.
                for (int i = 0; i < 16; i++)
                {
                    _kLineContainer[i].CurrentKlineContainer.KLineCycle = cycle;
                }
            }

            // Whether the first k-line chart is in Charts tells which kind of grid is shown. On
            // the first step away from trend the k-line charts are swapped in here.
            if (!Charts.Contains(_kLineContainer[0]) && !_showTrend)
            {
                (Charts[_currentIndex + 1] as QuoteControlBase).ContainerSelected = false;
                SetKControlBases();
                SetContainerRectangle();
                SetKContainerCode(false, true);
                (Charts[_currentIndex + 1] as QuoteControlBase).ContainerSelected = true;
            }
            InvalidateAll();
        }
        /// <summary>
        /// 菜单切换周期
        /// </summary>
        private void MenuItemCycleClick(object sender, EventArgs e)
        {
            // Same path as the ▼-less part of the period button.
            ChangeCycle();
        }
        /// <summary>
        /// 设置板块
        /// </summary>
        /// <param name="sectorid">板块ID</param>
        /// <param name="sortFieldIndex">排序字段</param>
        /// <param name="sortMode">排序方式</param>
        public void SetSector(string sectorid, FieldIndex sortFieldIndex, SortMode sortMode)
        {
            SectorID = sectorid;
            _sortFieldIndex = sortFieldIndex;
            _sortMode = sortMode;
            // The old codes are dropped first, so the fill call below gives every slot code 0 and
            // redraws, which blanks the grid until the new list arrives.
            _codes.Clear();
            if (_showTrend)
            {
                SetMContainerCode(true);
            }
            else
            {
                SetKContainerCode(true);
            }
            // The list comes back through ReceiveCodes, which passes it to the UI thread through
            // Invoke.
            Dc.GetBlockStockListOrg(sectorid, ReceiveCodes);
        }

        /// <summary>
        /// 接收板块成分股，切换到界面线程更新代码，忽略切换过程中的异常
        /// </summary>
        private void ReceiveCodes(string block, List<int> blockStocks)
        {
            // Replies for any sector other than the current one are ignored, so a slow reply for
            // an earlier sector cannot overwrite the grid.
            if (SectorID == block)
            {
                try
                {
                    ChangeCode changeCode = ChangeContainerCode;
                    // Invoke needs a window handle; if none exists yet, the reply is dropped and
                    // the grid stays blank.
                    if (ParentControl.IsHandleCreated)
                    {
                        ParentControl.Invoke(changeCode, blockStocks);
                    }
                }
                catch
                {
                }
            }
        }

        private delegate void ChangeCode(List<int> blockStocks);

        private void ChangeContainerCode(List<int> blockStocks)
        {
            // A custom block sorted by its own defined order keeps the list as received; every
            // other case is sorted by _sortFieldIndex and _sortMode.
            if (DataCenterCore.IsCustomerBlock(_sectorID) && _sortFieldIndex == FieldIndex.DefineOrder)
            {
                _codes = new List<int>(blockStocks); //自选股不排序
            }
            else
            {
                _codes = Dc.GetQuoteCodeList(blockStocks, _sortFieldIndex, _sortMode);
            }
            // A new list starts on the first page with the first chart selected.
            ReSetCurrentData();
            if (_showTrend)
            {
                // Fills the slots of the shown grid kind and asks for each code's data right away.
                SetMContainerCode(true, true);
            }
            else
            {
                SetKContainerCode(true, true);
            }
        }     
        /// <summary>
        /// 设置控件为激活状态，注意显示运行速度较慢
        /// </summary>
        public void SetActive()
        {
            if (!_showTrend || _firstShowCodesNum != 0 || _pageCount != 9 || _currentIndex>0) //守住仅仅分时图时的翻页状态，这种状态不用主动请求数据，其他状态要求主动请求数据
            {
                // ReSetCurrentData only moves the page offset to 0 and the selection to the first
                // chart; it does not reassign the chart codes itself.
                ReSetCurrentData();
            }
            // Refresh ticks run only between SetActive and SetDeactive.
            invalidatetimer.Start();
        }
        /// <summary>
        /// 设置为非激活状态
        /// </summary>
        public void SetDeactive()
        {
            // Only the refresh timer stops here; a pending paging timer keeps running until its
            // own tick stops it.
            invalidatetimer.Stop();
        }

        /// <summary>
        /// 选择股票
        /// </summary>
        private void BtnClick(object obj, EventArgs e)
        {
            // ShowDialog blocks until the picker closes, and the form is disposed after its result
            // has been read.
            StockSelectForm form = new StockSelectForm();
            form.ShowDialog();
            // An empty code leaves the grid unchanged.
            if (!String.IsNullOrEmpty(form.StockPublishCode))
            {
               // The stock's basic fields are registered before its code is used. The code is
               // parsed as an int for both calls.
               LorreNor.DllImportHelper.SetStockBasicField(Convert.ToInt32(form.StockPublishCode), form.StockId, form.StockType, form.StockName);
               SetInputCode(Convert.ToInt32(form.StockPublishCode));
            }
            form.Dispose();
        }

        /// <summary>
        /// 加载板块选择的个股列表
        /// </summary>
        /// <param name="code">k线图要显示的代码</param>
        public void SetInputCode(int code)
        {
            // Charts[0] is the button strip, so Charts index i is grid slot i - 1 and list
            // position _firstShowCodesNum + i - 1.
            for (int i = 0; i < Charts.Count; i++)
            {
                if (!(Charts[i]is ButtonContainer)&&(Charts[i]as QuoteControlBase).ContainerSelected)
                {
                    // Writing the code back into _codes keeps the picked stock when paging away
                    // and back; for example, offset 9 with Charts[3] selected writes _codes[11].
                    // For an empty slot past the end of the list only the chart changes.
                    if (_firstShowCodesNum+i-1<_codes.Count)
                    {
                        _codes[_firstShowCodesNum + i-1] = code;
                    }
                    (Charts[i] as QuoteControlBase).SetCode(code, true);
                    // Only the changed chart is redrawn, and the break stops after the first
                    // selected chart.
                    InvalidateRegion(Charts[i] as QuoteControlBase);
                    break;
                }
            }
        }
        /// <summary>
        /// 设置当前板块第一页的k线控件代码组
        /// </summary>
        /// <param name="Invalidate">是否刷新图表</param>
        private void SetKContainerCode(bool Invalidate)
        {
            SetKContainerCode(Invalidate, false);
        }

        /// <summary>
        /// 设置当前板块第一页的k线控件代码组
        /// </summary>
        /// <param name="Invalidate">是否刷新图表</param>
        private void SetKContainerCode(bool Invalidate, bool request)
        {
            // Only the first _pageCount entries of the k-line array are touched.
            SetContainerCode(_kLineContainer, Invalidate, request);
        }

        /// <summary>
        /// 设置当前板块第一页的分时图控件代码组
        /// </summary>
        /// <param name="Invalidate">是否刷新图表</param>
        private void SetMContainerCode(bool Invalidate)
        {
            SetMContainerCode(Invalidate, false);
        }

        /// <summary>
        /// 设置当前板块第一页的分时图控件代码组
        /// </summary>
        /// <param name="Invalidate">是否刷新图表</param>
        private void SetMContainerCode(bool Invalidate, bool request)
        {
            SetContainerCode(_mTrendContainer, Invalidate, request);
        }

        /// <summary>
        /// 设置当前板块第一页的品种代码组
        /// </summary>
        /// <param name="Invalidate">是否刷新图表</param>
        /// <param name="request">是否向服务器要求发送数据</param>
        private void SetContainerCode(QuoteControlBase[] quoteConainer, bool Invalidate, bool request)
        {
            // Only the first _pageCount slots change; slots past it keep their old codes but are
            // not in Charts.
            for (int i = 0; i < _pageCount; i++)
            {
                // Slot i shows _codes[_firstShowCodesNum + i] while the list has that position,
                // and the rest get 0. With 20 codes, offset 18 and 9 charts, slots 0 and 1 get
                // positions 18 and 19 and slots 2 to 8 get 0.
                if (_codes.Count - _firstShowCodesNum > i)
                {
                    quoteConainer[i].SetCode(_codes[_firstShowCodesNum + i], request);
                }
                else
                {
                    // Empty slots use the one-argument overload.
                    quoteConainer[i].SetCode(0);
                }
            }

            if (Invalidate)
            {
                InvalidateAll();
            }
        }

        /// <summary>
        /// 设置当前板块第一页的k线控件数组
        /// </summary>
        private void SetKControlBases()
        {
            // Every current entry, the button strip included, is deactivated before the list is
            // swapped, as the existing comment requires for charts leaving the grid.
            if (Charts != null)
            {
                if (Charts.Count > 0)
                {
                    for (int i = 0; i < Charts.Count; i++)
                    {
                        Charts[i].Active = false;//停止订阅先前的所有订阅数据，一些跨板块订阅或切换页面要求
                    }
                }
            }
            // The layout rule used across this class starts here: Charts[0] is the button strip
            // and Charts[1] to Charts[_pageCount] are the grid, so grid slot n is Charts[n + 1].
            Charts.Clear();
            Charts.Add(_buttonContainer);
            for (int i = 0; i < _pageCount; i++)
            {
                _kLineContainer[i].ParentControl = ParentControl;
                Charts.Add(_kLineContainer[i]);
            }
            // Only the first build selects a chart; later rebuilds leave the selection to their
            // callers, which set ContainerSelected around the rebuild.
            if (_currentIndex == -1)
            {
                _currentIndex = 0;
                (Charts[1] as QuoteControlBase).ContainerSelected = true;
            }
        }

        /// <summary>
        /// 设置当前板块第一页的分时图控件数组
        /// </summary>
        private void SetMControlBases()
        {
            if (Charts != null)
            {
                if (Charts.Count > 0)
                {
                    for (int i = 0; i < Charts.Count; i++)
                    {
                        // Same deactivation as in SetKControlBases, before the trend charts
                        // replace the current list.
                        Charts[i].Active = false;//停止订阅先前的所有订阅数据，一些跨板块订阅或切换页面要求
                    }
                }
            }
            Charts.Clear();
            Charts.Add(_buttonContainer);
            for (int i = 0; i < _pageCount; i++)
            {
                _mTrendContainer[i].ParentControl = ParentControl;
                Charts.Add(_mTrendContainer[i]);
            }
            // As in SetKControlBases, only the very first build selects the first chart.
            if (_currentIndex == -1)
            {
                _currentIndex = 0;
                (Charts[1] as QuoteControlBase).ContainerSelected = true;
            }
        }

        /// <summary>
        /// 鼠标单击选中添加边框
        /// </summary>
        public override void OnMouseClick(object sender, MouseEventArgs e)
        {
            // A right click opens the grid-size menu anywhere, even over the button strip, and is
            // not passed to the base handler.
            if (e.Button == MouseButtons.Right)
            {
                _menu.Show(ParentControl, e.X, e.Y);
                return;
            }
            else
            {
                // Any other click inside the button strip goes only to the buttons.
                if (_buttonContainer.ClientRectangle.Contains(e.Location))
                {
                    _buttonContainer.ButOnMouseClick(this, e);//菜单消息
                    return;
                }
                else if (e.Button == MouseButtons.Left)
                {
                    // i counts only chart entries, so it equals the grid slot and matches the
                    // meaning of _currentIndex.
                    int i = 0;
                    foreach (QuoteControlBase containerBase in Charts)
                    {
                        if (!(containerBase is ButtonContainer))
                        {
                            // Each selected chart is cleared and redrawn, then the one under the
                            // pointer is selected. A click that hits no chart leaves none selected
                            // while _currentIndex keeps its old value.
                            if (containerBase.ContainerSelected)
                            {
                                containerBase.ContainerSelected = false;//取消前个选中控件的选中状态
                                InvalidateRegion(containerBase);
                            }
                            if (containerBase.ClientRectangle.Contains(e.Location))
                            {
                                _currentIndex = i;
                                containerBase.ContainerSelected = true;//改变选中状态
                                InvalidateRegion(containerBase);
                            }
                            i++;
                        }
                    }
                }
            }
            // Left clicks on the grid, and clicks of other buttons outside the strip, also reach
            // the base handler.
            base.OnMouseClick(sender, e);
        }

        /// <summary>
        /// Ctrl通用键盘操作
        /// </summary>
        public bool DoCtrlCommon_OnKeyDown(KeyEventArgs e)
        {
            // The selected k-line chart gets the key first, and if it handles it the grid keys
            // below are skipped. Trend charts are not offered the key.
            foreach(QuoteControlBase containerBase in Charts)
            {
                if (containerBase is TinyKlineContainerConstructor)
                {
                    if (((TinyKlineContainerConstructor)containerBase).ContainerSelected)//找到选中图形
                    {
                        if (containerBase.OnKeyDown(this, e))
                        {
                            return true;
                        }
                    }
                }
            }
            switch (e.KeyCode)
            {
                case Keys.Next:
                    // Page down happens only when codes remain past the current page. With 20
                    // codes and 9 charts, offset 9 has 11 left and moves to 18; offset 18 has 2
                    // left and stays.
                    if (_codes.Count - _firstShowCodesNum > _pageCount)
                    {
                        // keyDown holds back the data fetch in MouseWheelActiveTime_Tick until the
                        // key is released.
                        keyDown = true;
                        ChangePage(true);
                    }
                    break;
                case Keys.Prior:
                    // Page up is always tried; ChangePage does nothing on the first page.
                    keyDown = true;
                    ChangePage(false);
                    break;
                case Keys.Right:
                    // Wraps within the page, so slot 8 of 9 moves to 0.
                    AddOrSubstractIndex((_currentIndex + 1) % _pageCount);
                    break;
                case Keys.Left:
                    // Adding _pageCount keeps the value non-negative before the modulo, so slot 0
                    // of 9 moves to 8.
                    AddOrSubstractIndex((_currentIndex - 1 + _pageCount) % _pageCount);
                    break;
                case Keys.Up:
                    // Up and down move the selection only in trend mode; in k-line mode they still
                    // break out and report the key as handled.
                    if (_showTrend)
                    {
                        // Moves by one row, the row length being the square root of _pageCount (2,
                        // 3 or 4). With 9 charts slot 1 moves to (1 + 9 - 3) % 9 = 7, wrapping to
                        // the bottom row.
                        AddOrSubstractIndex((_currentIndex + _pageCount - Convert.ToInt32(Math.Sqrt(_pageCount))) % _pageCount);
                    }
                    break;
                case Keys.Down:
                    if (_showTrend)
                    {
                        // With 9 charts slot 7 moves to (7 + 3) % 9 = 1, wrapping to the top row.
                        AddOrSubstractIndex((_currentIndex + Convert.ToInt32(Math.Sqrt(_pageCount))) % _pageCount);
                    }
                    break;
                case Keys.Enter:
                {
                    string httpstr;
                    // Builds a navigation string for the selected chart and hands it to GotoPage.
                    // A k-line chart adds its period as an integer, while a trend chart passes
                    // only its code.
                    if (Charts[_currentIndex + 1] is TinyKlineContainerConstructor)
                    {
                        httpstr = string.Format(@"EM://quoteloader?view=quotestockview&type=kline&code={0}&cycle={1}",(Charts[_currentIndex + 1] as QuoteControlBase).Code,Convert.ToInt32((( TinyKlineContainerConstructor)Charts[_currentIndex + 1]).CurrentKlineContainer.KLineCycle));
                    }
                    else
                    {
                        httpstr = string.Format(@"EM://quoteloader?view=quotestockview&type=trend&code={0}", (Charts[_currentIndex + 1] as QuoteControlBase).Code);
                    }
                    (Charts[_currentIndex + 1] as QuoteControlBase).GotoPage(httpstr);
                    break;
                }
                default:
                    // Keys not listed return false so the caller can handle them.
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Ctrl通用键盘操作
        /// </summary>
        public  bool DoCtrlCommon_OnKeyUp(KeyEventArgs e)
        {
            // Key-up also goes to the selected k-line chart, but its result is ignored and the
            // paging keys are handled below either way.
            foreach (QuoteControlBase containerBase in Charts)
            {
                if (containerBase is TinyKlineContainerConstructor && ((TinyKlineContainerConstructor)containerBase).ContainerSelected)//找到选中图形
                {
                    containerBase.OnKeyUp(this, e);
                }
            }
            if (e.KeyCode == Keys.Next || e.KeyCode == Keys.Prior)
            {
                // Releasing a paging key ends the hold and restarts the wait measured from now.
                keyDown = false;
                // The timer is not started while the fetch loop runs or when there is no list.
                if (!requestLock && (_codes != null))
                {
                    dt = DateTime.Now;
                    MouseWheelActiveTimer.Start();
                }
                // The paging keys are reported as handled even when the timer was not started.
                return true;
            }
            return false;
        }

        /// <summary>
        /// 鼠标移动消息
        /// </summary>
        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            // The buttons see every move so they can update their hover state.
            _buttonContainer.ButOnMouseMove(this, e);
            if (_buttonContainer.ClientRectangle.Contains(e.Location))
            {
                // The hand cursor appears only left of the last button's right edge; the rest of
                // the strip keeps the default cursor.
                if (e.X < _buttonContainer.LeftButtonList[_buttonContainer.LeftButtonList.Count - 1].PositionRect.Right)
                {
                    ParentControl.Cursor = Cursors.Hand;
                }
                else
                {
                    ParentControl.Cursor = Cursors.Default;
                }
                // The strip is redrawn for hover changes only while the pointer is over it.
                InvalidateRegion(_buttonContainer);
            }
            else
            {
                ParentControl.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// 鼠标滑动快捷键翻页
        /// </summary>
        public override bool OnMouseWheel(object sender, MouseEventArgs e)
        {
            // Paging is refused while the fetch loop runs or there is no list, and the wheel is
            // then reported as unhandled.
            if (requestLock || (_codes == null))
            {
                return false;
            }
            // A negative delta pages forward only when codes remain past the page, and a positive
            // delta pages back. A zero delta changes no page but still restarts the wait.
            if (e.Delta < 0 && _codes.Count - _firstShowCodesNum > _pageCount)
            {
                ChangePage(true);
            }
            else if (e.Delta > 0)
            {
                ChangePage(false);
            }
            dt = DateTime.Now;
            MouseWheelActiveTimer.Start();//如果在定时器周期内，后续事件来临，计时器则将回零，事件停止0.3秒开始主动请求新页的数据
            return true;
        }

        #region 用户选中按钮效果

        private void SetPicNumColor(TitleButton button1, TitleButton button2, TitleButton button3)
        {
            // The first button gets the amount brush in all three states to mark the current grid
            // size, and the other two go back to the normal brushes.
            button1.ButBru = QuoteDrawService.BrushColorAmount;
            button1.ButEffectiveBru = QuoteDrawService.BrushColorAmount;
            button1.ButIneffectiveBru = QuoteDrawService.BrushColorAmount;
            button2.ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            button2.ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn;
            button2.ButIneffectiveBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            button3.ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            button3.ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn;
            button3.ButIneffectiveBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
        }
        /// <summary>
        /// 菜单四图点击事件
        /// </summary>
        private void MenuItemFourClick(object sender, EventArgs e)
        {
            // The recolour happens even when the grid already has four charts and
            // MenuItemClickFunction returns early.
            SetPicNumColor(buttonFourPics,buttonNinePics,buttonSixteenPics);
            MenuItemClickFunction(_menuItemNine, _menuItemSixteen, _menuItemFour, 4);
        }
        /// <summary>
        /// 菜单九图点击事件
        /// </summary>
        private void MenuItemNineClick(object sender, EventArgs e)
        {
            // Nine-chart button highlighted; the menu check and grid follow in
            // MenuItemClickFunction.
            SetPicNumColor(buttonNinePics, buttonFourPics, buttonSixteenPics);
            MenuItemClickFunction(_menuItemFour, _menuItemSixteen, _menuItemNine, 9);
        }
        /// <summary>
        /// 菜单十六图鼠标点击事件
        /// </summary>
        private void MenuItemSixteenClick(object sender, EventArgs e)
        {
            // Sixteen-chart button highlighted; the menu check and grid follow in
            // MenuItemClickFunction.
            SetPicNumColor(buttonSixteenPics, buttonFourPics, buttonNinePics);
            MenuItemClickFunction(_menuItemFour, _menuItemNine, _menuItemSixteen, 16);
        }
    

        
        #endregion

        #region 界面刷新
        /// <summary>
        /// 定时修改页面信息，同步更新所有控件
        /// </summary>
        void invalidatetimer_Tick(object sender, EventArgs e)
        {
            // Counts how many grid charts have a pending redraw flag.
            int num = 0;
            for (int i = 1; i <= _pageCount; i++)
            {
                if ((Charts[i] as QuoteControlBase).InvalidateOrNot)
                {
                    num++;
                }
            }
            // When every chart is pending, the flags are cleared and the whole container is
            // redrawn in one call; otherwise each flagged chart is redrawn on its own. For example
            // 9 of 9 gives one call and 3 of 9 give three.
            if (num == _pageCount)
            {
                for (int i = 1; i <= _pageCount; i++)
                {
                    if ((Charts[i] as QuoteControlBase).InvalidateOrNot)
                    {
                        (Charts[i]as QuoteControlBase).InvalidateOrNot = false;
                    }
                }
                // Invoke runs the parent's InvalidateRegion on the control's thread and needs a
                // window handle.
                QuoteControlBase.SafeDrawChart safeDrawChart = ((CtrlCommon)ParentControl).InvalidateRegion;//区域刷新则为InvalidateRegion
                if (ParentControl.IsHandleCreated)
                {
                    ParentControl.Invoke(safeDrawChart, this);
                }
            }
            else
            {
                for (int i = 1; i <= _pageCount; i++)
                {
                    if ((Charts[i] as QuoteControlBase).InvalidateOrNot)
                    {
                        (Charts[i]as QuoteControlBase).InvalidateOrNot = false;
                        QuoteControlBase.SafeDrawChart safeDrawChart = ((CtrlCommon)ParentControl).InvalidateRegion;//区域刷新则为InvalidateRegion
                        if (ParentControl.IsHandleCreated)
                        {
                            ParentControl.Invoke(safeDrawChart, Charts[i]);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 翻页停止0.3秒后主动请求并订阅当前页的数据
        /// </summary>
        void MouseWheelActiveTime_Tick(object sender, EventArgs e)
        {
            // Polls every 20 ms and acts once 0.3 s have passed since the last paging event with
            // no paging key held. A notch at t and another at t + 0.2 s delay the fetch to about t
            // + 0.5 s.
            if ((((DateTime.Now - dt).TotalSeconds) > 0.3) && (!keyDown))
            {
                // While this loop runs, requestLock makes OnMouseWheel and the paging key-up
                // ignore paging.
                requestLock = true;
                for (int i = 1; i <= _pageCount; i++)
                {
                    // Empty slots with code 0 are skipped.
                    if ((Charts[i] as QuoteControlBase).Code != 0)
                    {
                        (Charts[i]as QuoteControlBase).RequestData();
                        (Charts[i] as QuoteControlBase).SubscribeData();
                    }
                }
                // The timer stops after one fetch, and the next paging event starts it again.
                MouseWheelActiveTimer.Stop();
                requestLock = false;
            }
        }

        #endregion

        #region 功能性函数

        /// <summary>
        /// 重复设置当前数据为第一页
        /// </summary>
        private void ReSetCurrentData()
        {
            // Only the offset and the selection are reset here; callers reassign the codes.
            _firstShowCodesNum = 0;
            (Charts[_currentIndex + 1] as QuoteControlBase).ContainerSelected = false;
            ((Charts[1])as QuoteControlBase).ContainerSelected = true;
            _currentIndex = 0;
        }

        /// <summary>
        /// 当前板块翻页
        /// </summary>
        /// <param name="Down">是否向下翻页</param>
        private void ChangePage(bool Down)
        {
            if (Down)
            {
                // The offset moves a full page, since callers have checked that more codes exist.
                // The request flag is true only when the new page is the last one: with 20 codes
                // and 9 charts, moving to 9 gives 18 >= 20, false, and moving to 18 gives 27 >=
                // 20, true. Other pages get their data from MouseWheelActiveTime_Tick.
                _firstShowCodesNum += _pageCount;
                if (_showTrend)
                {
                    SetMContainerCode(true, _firstShowCodesNum + _pageCount >= _codes.Count);
                }
                else
                {
                    SetKContainerCode(true, _firstShowCodesNum + _pageCount >= _codes.Count);
                }
            }
            else
            {
                // Page up on the first page changes nothing.
                if (_firstShowCodesNum != 0)
                {
                    // Clamps at 0 when less than a page remains before the offset; after a grid
                    // change from 9 to 4 charts, offset 9 steps back through 5 and 1 to 0.
                    if (_firstShowCodesNum - _pageCount >= 0)
                    {
                        _firstShowCodesNum -= _pageCount;
                    }
                    else
                    {
                        _firstShowCodesNum = 0;
                    }
                    if (_showTrend)
                    {
                        // No request flag here; data for the earlier page waits for the paging
                        // timer.
                        SetMContainerCode(true);
                    }
                    else
                    {
                        SetKContainerCode(true);
                    }
                }
            }
        }

        /// <summary>
        /// 加减法改变索引
        /// </summary>
        private void AddOrSubstractIndex(int position)
        {
            // -1 is seen only before any grid was built, and then the first chart is selected.
            if (_currentIndex == -1)
            {
                (Charts[1] as QuoteControlBase).ContainerSelected = true;
                _currentIndex = 0;
                InvalidateRegion(Charts[1] as QuoteControlBase);
            }
            else
            {
                (Charts[_currentIndex + 1]as QuoteControlBase).ContainerSelected = false;
                (Charts[position+1]as QuoteControlBase).ContainerSelected = true;
                // Both charts are redrawn either way; only the order differs, with the lower slot
                // redrawn first.
                if (position + 1 < _currentIndex + 1)
                {
                    InvalidateRegion(Charts[position + 1] as QuoteControlBase);
                    InvalidateRegion(Charts[_currentIndex + 1] as QuoteControlBase);
                }
                else
                {
                    InvalidateRegion(Charts[_currentIndex + 1] as QuoteControlBase);
                    InvalidateRegion(Charts[position + 1] as QuoteControlBase);
                }
                // Callers compute position with a modulo, so it stays within 0 to _pageCount - 1.
                _currentIndex = position;
            }
        }

        /// <summary>
        /// 重复设置当前索引
        /// </summary>
        private void ReSetCurrentIndex()
        {
            (Charts[_currentIndex + 1]as QuoteControlBase).ContainerSelected = false;
            // Runs while Charts still holds the old grid but _pageCount is already the new size.
            // Going from 16 to 4 charts with slot 10 selected clears slot 10 and selects slot 0,
            // while a larger grid keeps the slot.
            if (_currentIndex >= _pageCount)
            {
                _currentIndex = 0;
            }
            (Charts[_currentIndex + 1]as QuoteControlBase).ContainerSelected = true;
        }

        /// <summary>
        /// 菜单显示点击事件，主要用于实现选中条件
        /// </summary>
        private void MenuItemClickFunction(ToolStripMenuItem toolmenu1, ToolStripMenuItem toolmenu2, ToolStripMenuItem selecteditem, int count)
        {
            // Choosing the grid size already shown does nothing.
            if (_pageCount == count)
            { //当前所选菜单项选中时不执行
                return;
            }
            // The check marks and _pageCount change only when one of the other two items is
            // checked.
            if (toolmenu1.Checked || toolmenu2.Checked)
            {
                toolmenu1.Checked = false;
                toolmenu2.Checked = false;
                selecteditem.Checked = true;
                _pageCount = count;
                ReSetCurrentIndex();
            }
            // Rebuilds the grid of the current kind, lays it out and fills the codes from the
            // current offset with the request flag set.
            if (_showTrend)
            {
                SetMControlBases();
                SetContainerRectangle();
                SetMContainerCode(false, true);
            }
            else
            {
                SetKControlBases();
                SetContainerRectangle();
                SetKContainerCode(false, true);
            }
            InvalidateAll();
        }

        /// <summary>
        /// 设置所有控件包括按钮控件的大小
        /// </summary>
        private void SetContainerRectangle()
        {
            // Layout is skipped until the control has a size and Charts is filled; OnSizeChanged
            // runs it again later.
            if ((ClientRectangle.Width != 0) && (ClientRectangle.Height != 0) && (Charts.Count != 0))
            {
                // The height of the button strip comes from the current font.
                _topReserveHeight = Convert.ToInt32(QuoteFontManager.CurrentQuoteFont.SzChsFont10B.Height);
                _buttonContainer.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y + 1, ClientRectangle.Width, _topReserveHeight);
                _buttonContainer.SetButRectangle();
                int num;
                // Rows and columns are equal: 9 charts give 3x3, 4 give 2x2, and any other count
                // gives 4x4.
                if (_pageCount == 9)
                {
                    num = 3;
                }
                else if (_pageCount == 4)
                {
                    num = 2;
                }
                else
                {
                    num = 4;
                }
                for (int i = 1; i <= _pageCount; i++)
                {
                    // With width 900, height 620, a strip of 20 and 9 charts, each cell is 300 by
                    // 199, and chart i = 5 sits at row 1, column 1, at X + 300 and Y + 221.
                    // Integer division can leave a few pixels unused at the right and bottom.
                    _rowNum = (i - 1) / num;
                    _colNum = (i - 1) % num;
                    _width = (ClientRectangle.Width) / num;
                    // The 2 extra pixels separate the strip, placed at Y + 1, from the first row.
                    _height = (ClientRectangle.Height - _topReserveHeight - 2) / num;
                    Rectangle r=new Rectangle(ClientRectangle.X+_colNum * _width, ClientRectangle.Y +_topReserveHeight+2+ _rowNum * _height, _width, _height);
                    (Charts[i]as QuoteControlBase).ClientRectangle = r;
                }
            }
        }

        #endregion


        /// <summary>
        /// 尺寸发生改变
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The layout is recomputed before the redraw so the charts are drawn at their new
            // size.
            SetContainerRectangle();
            InvalidateAll();
        }

        /// <summary>
        /// 请求数据（切换代码主动行为
        /// </summary>
        public override void RequestData()
        {
            base.RequestData();
        }
        /// <summary>
        /// 订阅数据
        /// </summary>
        public override void SubscribeData()
        {
            base.SubscribeData();
        }
        /// <summary>
        /// 取消订阅数据
        /// </summary>
        public override void CancelSubscribeData()
        {
            base.CancelSubscribeData();
        }

        /// <summary>
        /// 容器释放
        /// </summary>
        public override void Dispose()
        {
            // The timers are stopped and unhooked before disposal, so no tick runs against the
            // disposed charts.
            if (_buttonContainer != null)
            {
                _buttonContainer.Dispose();
            }

            if (invalidatetimer.Enabled)
            {
                invalidatetimer.Stop();
            }
            invalidatetimer.Tick -= invalidatetimer_Tick;
            invalidatetimer.Dispose();

            if (MouseWheelActiveTimer.Enabled)
            {
                MouseWheelActiveTimer.Stop();
            }
            MouseWheelActiveTimer.Tick -= MouseWheelActiveTime_Tick;
            MouseWheelActiveTimer.Dispose();

            // All sixteen charts of each kind are disposed, not only those currently in Charts.
            if (_mTrendContainer != null)
            {
                foreach (var pTrendContainer in _mTrendContainer)
                {
                    if (pTrendContainer != null)
                    {
                        pTrendContainer.Dispose();
                    }
                }
            }
            if (_kLineContainer != null)
            {
                foreach (var pKLineContainer in _kLineContainer)
                {
                    if (pKLineContainer != null)
                    {
                        pKLineContainer.Dispose();
                    }
                }
            }
            _mTrendContainer = null;
            _kLineContainer = null;
            // Base disposal comes last, after the timers and owned charts are released.
            base.Dispose();
        }
    }
}

/*
 * Shows a grid of 4, 9 or 16 small charts, each bound to one stock from a sector's code list. The
 * user can page through the list, move a selection between cells, and switch every cell between
 * intraday trend charts and tiny K-line charts of a chosen cycle. SetSector asks for the sector's
 * codes, and the reply comes back through the ReceiveCodes callback. It is moved onto the UI
 * thread with Invoke and stored in _codes, and SetContainerCode then copies the window that starts
 * at _firstShowCodesNum into the cells. SetMControlBases and SetKControlBases put the button bar
 * at Charts[0] and the visible cells after it, so cell k is Charts[k + 1]; each selection change
 * must keep _currentIndex and the ContainerSelected flags in step. Two timers share state with the
 * input handlers: one batches repaints of cells that flagged themselves, and the other delays data
 * requests until paging has paused.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SolveZa.Base;
using TorroVan.BlockDetails;
using SolveZa.KLineComponent;
using SolveZa.KlineTinyComponent;
using SolveZa.TrendWidgets;
using SolveZa.Service;
using DalsaVexDataCore;

using LorreNor;
using CyriTo;

namespace SolveZa.QuoteMain
{
    /// <summary>
    /// 多股同列走势列表
    /// </summary>
    internal class QM_MultiStockList : QuoteControlBase
    {
        /// <summary>
        /// Number of cells shown at once: 4, 9 or 16. It sets the grid size in
        /// SetContainerRectangle, the paging step in ChangePage and the wrap-around for arrow-key
        /// moves.
        /// </summary>
        private int _pageCount;

        private int _rowNum;
        private int _colNum;
        private int _width;
        private int _height;
        private int _topReserveHeight;

        /// <summary>
        /// Position in the 0–11 cycle sequence that GetNextCycleTime steps through; 10 is the value
        /// that leads back into the sequence from trend mode, so the next step gives the daily
        /// cycle.
        /// </summary>
        private int _kLineCycleCount=10;
        /// <summary>
        /// True while the cells are trend containers and false while they are K-line containers; it
        /// picks which array the code and chart-list helpers use.
        /// </summary>
        private bool _showTrend=true;

        private ButtonContainer _MenuBtnContainer;
        /// <summary>
        /// Zero-based index of the selected cell within the visible page, or -1 before any cell has
        /// been selected; the cell itself is Charts[_currentIndex + 1].
        /// </summary>
        private int _currentIndex=-1;

        /// <summary>
        /// Offset into _codes of the stock shown in the first cell; paging moves it by _pageCount.
        /// </summary>
        private int _firstShowCodesNum;
        /// <summary>
        /// Stock codes of the current sector in display order. It is empty until ReceiveCodes
        /// delivers a list, and SetInputCode can overwrite single entries.
        /// </summary>
        private List<int> _codes;

        private ContextMenuStrip _cycleMenuStrip;

        /// <summary>
        /// Sixteen containers of each kind are built up front, so changing the page size only
        /// changes how many of them are put into Charts.
        /// </summary>
        private TrendContainer[] _mTrendContainer;
        private TinyKlineContainerConstructor[] _kLineContainer;

        private TitleButton _BtnFourPics;
        private TitleButton _BtnNinePics;
        private TitleButton _BtnSixteenPics;

        /// <summary>
        /// Ticks every 400 ms while the control is working and repaints cells whose InvalidateOrNot
        /// flag is set.
        /// </summary>
        private Timer invalidatetimer = new Timer();
        /// <summary>
        /// Set while MouseWheelActiveTime_Tick issues data requests; OnMouseWheel ignores wheel
        /// input while it is set.
        /// </summary>
        private bool requestLock;
        /// <summary>
        /// True between a PageDown/PageUp key press and its release, so the wheel timer holds back
        /// requests while the key repeats.
        /// </summary>
        private bool keyDown;

        /// <summary>
        /// Time of the last wheel turn or page-key release; the wheel timer waits until 0.3 s have
        /// passed since it.
        /// </summary>
        private DateTime dt = DateTime.MinValue;

        /// <summary>
        /// Polls every 20 ms after paging and fires the deferred data requests once paging has gone
        /// quiet.
        /// </summary>
        private Timer MouseWheelActiveTimer = new Timer();

        public bool AllowRightClick;

        private string _sectorID;

        public string SectorID
        {
            get { return _sectorID; }
            set { _sectorID = value; }
        }

        private ContextMenuStrip _menuFenshi;

        private IApp AppControlBase;

        private MenuHelper _menuHelper;

        private ToolStripMenuItem _menuF5;

        private FieldIndex _sortFieldIndex;

        public FieldIndex SortFieldIndex
        {
            get
            {
                return _sortFieldIndex;
            }
        }

        private SortMode _sortMode;

        public SortMode SortMode
        {
            get
            {
                return _sortMode;
            }
        }

        /// <summary>
        /// Starts in trend mode with 9 cells and an empty code list; SetMControlBases at the end
        /// fills Charts and selects the first cell.
        /// </summary>
        public QM_MultiStockList()
        {
            SectorID = string.Empty;
            _pageCount = 9;
            // Height kept free at the top for the button bar, taken from the bold 10-point font
            // height and scaled for DPI.
            _topReserveHeight = QuoteFontManager.Caculate_Dpi_PX(QuoteFontManager.CurrentQuoteFont.SzChsFont10B.Height);
            _codes = new List<int>();
            InitTrendContainer();
            InitKLineContainer();
            InitMenuBtnContainer();
            InitMenuStripItems();
            // This must run after the containers exist, because it puts them into Charts and marks
            // Charts[1] as selected.
            SetMControlBases();

            // The timers are configured here but not started; StartWorkThread starts the repaint
            // timer, and the wheel timer starts on the first page change.
            invalidatetimer.Interval = 400;
            invalidatetimer.Tick += new EventHandler(invalidatetimer_Tick);
            MouseWheelActiveTimer.Interval = 20;
            MouseWheelActiveTimer.Tick += new EventHandler(MouseWheelActiveTime_Tick);
        }

        /// <summary>
        /// Each trend container is set to report a needed repaint through its flag
        /// (ConcentrateInvalidateFlag) and not to repaint by itself on a size or code change, so
        /// that invalidatetimer_Tick can batch the repaints.
        /// </summary>
        private void InitTrendContainer()
        {
            _mTrendContainer = new TrendContainer[16];
            for (int i = 0; i < 16; i++)
            {
                _mTrendContainer[i] = TrendWidgets.CreateTrendContainerInstance.CreateTrendInstance(MarketType.SHA, 2, true, true, true, false, false, false, true, false);
                // ParentControl is assigned again in SetMControlBases on every rebuild, so a value
                // that is still unset here is replaced before the container is shown.
                _mTrendContainer[i].ParentControl = this.ParentControl;
                _mTrendContainer[i].ConcentrateInvalidateFlag = true;
                _mTrendContainer[i].InvalidateWhenSizeOrCodeChange = false;
                _mTrendContainer[i].HasBorder = true;
                _mTrendContainer[i].HasFullBorder = true;
                _mTrendContainer[i].JumpAfterDoubleClick = true;
                
            }
        }

        /// <summary>
        /// Builds the K-line counterparts with the same batched-repaint settings as the trend
        /// containers; ChangeCycle and the cycle menu later set the cycle on all 16 of them.
        /// </summary>
        private void InitKLineContainer()
        {
            _kLineContainer = new TinyKlineContainerConstructor[16];
            for (int i = 0; i < 16; i++)
            {
                _kLineContainer[i] = new TinyKlineContainerConstructor(2);
                _kLineContainer[i].HasCoordinateX = true;
                _kLineContainer[i].HasTitle = true;
                _kLineContainer[i].HasCoordinateY = true;
                _kLineContainer[i].HideLastData = true;
                _kLineContainer[i].ParentControl = this.ParentControl;
                _kLineContainer[i].ConcentrateInvalidateFlag = true;
                _kLineContainer[i].InvalidateWhenSizeOrCodeChange = false;
                _kLineContainer[i].HasBorder = true;
                _kLineContainer[i].HasFullBorder = true;
            }
        }

        /// <summary>
        /// Builds the five title buttons in the order they appear in the left button list. The last
        /// button in that list also sets the right edge that OnMouseMove uses for the hand cursor.
        /// </summary>
        private void InitMenuBtnContainer()
        {
            _MenuBtnContainer = new ButtonContainer();

            int buttonheight = QuoteFontManager.Caculate_Dpi_PX(18);
            int buttonwidth = QuoteFontManager.Caculate_Dpi_PX(11);
            
            TitleButton _BtnChangeStock = new TitleButton();
            _BtnChangeStock.ButtonName = "选择股票";
            _BtnChangeStock.ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            _BtnChangeStock.ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn;
            _BtnChangeStock.ButIneffectiveBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            _BtnChangeStock.ButBgBruNormal = QuoteDrawService.BrushColorBackGround;
            _BtnChangeStock.ButtonHeight = buttonheight;
            _BtnChangeStock.SubButtonWidth = buttonwidth;
            _BtnChangeStock.But_OnClick += new MouseEventHandler(MenuItem_BtnStockChange_Click);

            TitleButton _BtnSelectKLineCycle = new TitleButton();
            _BtnSelectKLineCycle.ButtonName = "切换周期";
            _BtnSelectKLineCycle.SufButtonName = "▼";
            _BtnSelectKLineCycle.ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            _BtnSelectKLineCycle.ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn;
            _BtnSelectKLineCycle.ButIneffectiveBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            _BtnSelectKLineCycle.ButBgBruNormal = QuoteDrawService.BrushColorBackGround;
            _BtnSelectKLineCycle.ButtonHeight = buttonheight;
            _BtnSelectKLineCycle.SubButtonWidth = buttonwidth;
            _BtnSelectKLineCycle.But_OnClick += new MouseEventHandler(MenuItem_BtnCycleChange_Click);
            _BtnSelectKLineCycle.SufBut_OnClick += new MouseEventHandler(MenuItem_BtnCycleChange_SufBut_OnClick);

            _BtnFourPics = new TitleButton();
            _BtnFourPics.ButtonName = "4图  ";
            _BtnFourPics.ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            _BtnFourPics.ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn;
            _BtnFourPics.ButIneffectiveBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            _BtnFourPics.ButBgBruNormal = QuoteDrawService.BrushColorBackGround;
            _BtnFourPics.ButtonHeight = buttonheight;
            _BtnFourPics.SubButtonWidth = buttonwidth;
            _BtnFourPics.But_OnClick += new MouseEventHandler(MenuItem_BtnFourPics_Click);

            _BtnNinePics = new TitleButton();
            _BtnNinePics.ButtonName = "9图  ";
            _BtnNinePics.ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            _BtnNinePics.ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn;
            _BtnNinePics.ButIneffectiveBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            _BtnNinePics.ButBgBruNormal = QuoteDrawService.BrushColorBackGround;
            _BtnNinePics.ButtonHeight = buttonheight;
            _BtnNinePics.SubButtonWidth = buttonwidth;
            _BtnNinePics.But_OnClick += new MouseEventHandler(MenuItem_BtnNinePics_Click);

            _BtnSixteenPics = new TitleButton();
            _BtnSixteenPics.ButtonName = "16图   ";
            _BtnSixteenPics.ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            _BtnSixteenPics.ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn;
            _BtnSixteenPics.ButIneffectiveBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            _BtnSixteenPics.ButBgBruNormal = QuoteDrawService.BrushColorBackGround;
            _BtnSixteenPics.ButtonHeight = buttonheight;
            _BtnSixteenPics.SubButtonWidth = buttonwidth;
            _BtnSixteenPics.But_OnClick += new MouseEventHandler(MenuItem_BtnSixteenPics_Click);

            _MenuBtnContainer.LeftButtonList.Add(_BtnChangeStock);
            _MenuBtnContainer.LeftButtonList.Add(_BtnSelectKLineCycle);
            _MenuBtnContainer.LeftButtonList.Add(_BtnFourPics);
            _MenuBtnContainer.LeftButtonList.Add(_BtnNinePics);
            _MenuBtnContainer.LeftButtonList.Add(_BtnSixteenPics);   
           
            // Highlights the 9-cell button at start so that it matches the initial _pageCount of
            // 9.
            SetPicNumColor(_BtnNinePics, _BtnFourPics, _BtnSixteenPics); 
        }

        /// <summary>
        /// The order of the cycle menu items matters: index 0 switches to trend charts, and indexes
        /// 1–11 are mapped to cycle values by index in _cycleMenuStrip_ItemClicked.
        /// </summary>
        private void InitMenuStripItems()
        {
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
            // The context menu below is shown on right-click over a cell. Its F5 item follows the
            // cell type, and its F9/F10 items open detail pages for the selected cell.
            _cycleMenuStrip.ItemClicked += new ToolStripItemClickedEventHandler(_cycleMenuStrip_ItemClicked);

            _menuHelper = new MenuHelper();

            // The F5 item is a field because OnMouseClick changes its text to match the clicked
            // cell type.
            _menuF5 = new ToolStripMenuItem("分时走势  F5", null, (a, b) =>
            {
                GotoTrendOrKline();
            }, "ItemF5");

            // The app service resolved here is used later only by the F9 path in GotoF9OrF10 to
            // open a page.
            AppControlBase = ServiceHelper.GetService<IApp>();

            ToolStripMenuItem _menuF9 = new ToolStripMenuItem("深度资料  F9", null, MenuF9Clicked, "ItemF9");

            ToolStripMenuItem _menuF10 = new ToolStripMenuItem("基本资料  F10", null, MenuF10Clicked, "ItemF10");

            _menuFenshi = new ContextMenuStrip();
            // The first item comes from the menu helper. On each right-click, OnMouseClick calls
            // _menuHelper.SetCode so that this item targets the clicked cell's stock.
            _menuFenshi.Items.Add(_menuHelper.GetAddUserSecurityMenu(Code));
            _menuFenshi.Items.Add(_menuF5);
            _menuFenshi.Items.Add(_menuF9);
            _menuFenshi.Items.Add(_menuF10);
        }

        private void MenuF10Clicked(object sender, EventArgs e)
        {
            this.GotoF9OrF10(false);
        }

        private void MenuF9Clicked(object sender, EventArgs e)
        {
            this.GotoF9OrF10(true);
        }

        private delegate void ChangeCode(List<int> blockStocks);

        /// <summary>
        /// Switches to another sector. The old codes are cleared and pushed to the cells at once,
        /// so every cell gets code 0 and shows nothing. The new list arrives later through
        /// ReceiveCodes, which replaces it in the requested sort order.
        /// </summary>
        public void SetSector(string sectorid, FieldIndex sortFieldIndex, SortMode sortMode)
        {
            SectorID = sectorid;
            _sortFieldIndex = sortFieldIndex;
            _sortMode = sortMode;

            _codes.Clear();

            if (_showTrend)
                SetMContainerCode(true);
            else
                SetKContainerCode(true);

            // The request completes through the ReceiveCodes callback, which receives the sector
            // id with the list so that replies for a sector that is no longer current can be
            // dropped.
            Dc. GetBlockStockListOrg(sectorid, ReceiveCodes);  
        }

        /// <summary>
        /// Callback for the sector code request.
        /// </summary>
        private void ReceiveCodes(string block, List<int> blockStocks)
        {
            // The reply is ignored if SetSector has since been called for another sector.
            if (this.SectorID == block)
            {
                try
                {
                    ChangeCode a = ChangeContainerCode;
                    // Invoke runs ChangeContainerCode on the parent's UI thread, and only once the
                    // parent has a window handle; without a handle the reply is dropped. Any
                    // exception is logged and not rethrown.
                    if (this.ParentControl.IsHandleCreated)
                        (ParentControl as CtrlCommon).Invoke(a, blockStocks);
                }
                catch (Exception ex)
                {
                    LogUtilities.LogMessage("多股同列出错：" + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread. It stores the new code list and shows its first page with the
        /// first cell selected, requesting data for every filled cell.
        /// </summary>
        void ChangeContainerCode(List<int> blockStocks)
        {
            // A customer block sorted by its own group order keeps the list exactly as received;
            // any other case takes the result of GetQuoteCodeList for the stored sort field and
            // mode.
            if (DataCenterCore.IsCustomerBlock(_sectorID) && _sortFieldIndex == FieldIndex.SelfGroupIndex)
                _codes = new List<int>(blockStocks);
            else
                _codes = Dc.GetQuoteCodeList(blockStocks, _sortFieldIndex, _sortMode);

            ReSetCurrentData();
            if (_showTrend)
                SetMContainerCode(true, true);
            else
                SetKContainerCode(true, true);
        }

        /// <summary>
        /// Called when the view becomes active.
        /// </summary>
        public override void StartWorkThread()
        {
            // Unless the view is in its starting state (trend mode, first page, 9 cells, first
            // cell selected), it returns to the first page with the first cell selected and
            // requests data for the shown codes before the repaint timer starts.
            if (!_showTrend || _firstShowCodesNum != 0 || _pageCount != 9 || _currentIndex > 0)
            {
                ReSetCurrentData();
                if (_showTrend)
                    SetMContainerCode(true, true);
                else
                    SetKContainerCode(true, true);
            }
            invalidatetimer.Start();
        }

        public override void StopWorkThread()
        {
            // Only the repaint timer is stopped; a wheel timer that is already running keeps going
            // until its own condition stops it.
            invalidatetimer.Stop();    
        }

        private void SetKContainerCode(bool Invalidate)
        {
            SetKContainerCode(Invalidate, false);
        }

        private void SetKContainerCode(bool Invalidate, bool request)
        {
            SetContainerCode(_kLineContainer, Invalidate, request);
        }

        private void SetMContainerCode(bool Invalidate)
        {
            SetMContainerCode(Invalidate, false);
        }

        private void SetMContainerCode(bool Invalidate, bool request)
        {
            SetContainerCode(_mTrendContainer, Invalidate, request);
        }

        /// <summary>
        /// Copies the current page of _codes into the first _pageCount cells of the given array and
        /// clears every cell past the end of the list. For example, with 20 codes, 9 cells and
        /// _firstShowCodesNum 18, cells 0 and 1 get codes 18 and 19, and cells 2–8 get code 0.
        /// </summary>
        private void SetContainerCode(QuoteControlBase[] quoteConainer, bool Invalidate, bool request)
        {
            for (int i = 0; i < _pageCount; i++)
            {
                if (_codes.Count - _firstShowCodesNum > i)
                {
                    // The request flag is passed on to the container; ChangePage passes false so
                    // that fast paging does not start a request for each page, and the wheel timer
                    // requests data afterwards.
                    quoteConainer[i].SetCode(_codes[_firstShowCodesNum + i], request);
                }
                else
                {
                    quoteConainer[i].SetCode(0);
                }
            }

            // Callers pass false when they rebuild the layout and repaint the whole control
            // themselves afterwards.
            if (Invalidate)
                InvalidateRegion(this);
        }

        /// <summary>
        /// Rebuilds Charts for K-line mode: the button bar first, then the first _pageCount K-line
        /// containers, with the charts that were there before marked inactive.
        /// </summary>
        private void SetKControlBases()
        {
            if (Charts != null && Charts.Count > 0)
            {
                for (int i = 0; i < Charts.Count; i++)
                {
                    Charts[i].Active = false;
                }
            }
            // Charts is cleared here, so callers that swap modes first deselect the cell at
            // _currentIndex + 1 and select it again in the new list after this call.
            Charts.Clear();
            Charts.Add(_MenuBtnContainer);
            for (int i = 0; i < _pageCount; i++)
            {
                _kLineContainer[i].ParentControl = ParentControl;
                Charts.Add(_kLineContainer[i]);
            }
            // Only the first build selects a cell. Later rebuilds keep _currentIndex, and the
            // caller must make sure it is still below _pageCount.
            if (_currentIndex == -1)
            {
                _currentIndex = 0;
                (Charts[1] as QuoteControlBase).ContainerSelected = true;
            }
        }

        /// <summary>
        /// Trend-mode twin of SetKControlBases, with the same ordering and selection rules.
        /// </summary>
        private void SetMControlBases()
        {
            if (Charts != null && Charts.Count > 0)
            {
                for (int i = 0; i < Charts.Count; i++)
                {
                    Charts[i].Active = false;
                }
            }
            Charts.Clear();
            Charts.Add(_MenuBtnContainer);
            for (int i = 0; i < _pageCount; i++)
            {
                _mTrendContainer[i].ParentControl = ParentControl;
                Charts.Add(_mTrendContainer[i]);
            }
            if (_currentIndex == -1)
            {
                _currentIndex = 0;
                (Charts[1] as QuoteControlBase).ContainerSelected = true;
            }
        }

        /// <summary>
        /// A click on the button bar goes only to the buttons. Any other left or right click
        /// selects the cell under the pointer and deselects the others.
        /// </summary>
        public override void OnMouseClick(object sender, MouseEventArgs e)//单击优先级：菜单区
        {
            if (_MenuBtnContainer.ClientRectangle.Contains(e.Location))
            {
                _MenuBtnContainer.ButOnMouseClick(this, e);
                return;
            }
            else
            {
                if ((e.Button == MouseButtons.Left || e.Button == MouseButtons.Right))
                {
                    // i counts only the cells, skipping the button bar, so it equals the cell's
                    // slot index and can be stored in _currentIndex.
                    int i = 0;
                    bool IsTrend = false;
                    int code = 0;
                    foreach (QuoteControlBase container in Charts)
                    {
                        if (container is ButtonContainer == false)
                        {
                            if (container.ClientRectangle.Contains(e.Location))
                            {
                                _currentIndex = i;
                                container.ContainerSelected = true;
                                code = container.Code;
                                if (container is TrendContainer)
                                {
                                    IsTrend = true;
                                }
                                InvalidateRegion(container);
                            }
                            else if (container.ContainerSelected)
                            {
                                container.ContainerSelected = false;
                                InvalidateRegion(container);
                            }
                            i++;
                           

                        }
                    }
                    // The context menu opens only over a cell that holds a stock; a click on an
                    // empty cell (code 0) or between cells shows nothing.
                    if (e.Button == MouseButtons.Right && code > 0)
                    {
                        _menuF5.Text = IsTrend ? "分时走势  F5" : "技术分析  F5";
                        _menuHelper.SetCode(code);
                        _menuFenshi.Show(ParentControl, e.X, e.Y);
                    }
                }
            }

            base.OnMouseClick(sender, e);
        }

        /// <summary>
        /// A double-click on the button bar is handled like a click. Anywhere else, the whole code
        /// list goes to the parent, which gets its own copy, so later changes to _codes do not
        /// reach it.
        /// </summary>
        public override void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (_MenuBtnContainer.ClientRectangle.Contains(e.Location))
            {
                _MenuBtnContainer.ButOnMouseClick(this, e);
                return;
            }
            else
            {
                if ((ParentControl as CtrlCommon)!=null)
                {
                    List<int> codeList = new List<int>(_codes);
                    (ParentControl as CtrlCommon).ReportElementCopy(codeList);
                }
            }            
            base.OnMouseDoubleClick(sender, e);
        }

        /// <summary>
        /// The buttons see every mouse move, so their hover state is cleared when the pointer
        /// leaves the bar. The hand cursor is shown only left of the last button's right edge.
        /// </summary>
        public override void OnMouseMove(object sender, MouseEventArgs e)//鼠标拖动优先级：菜单容器
        {
            _MenuBtnContainer.ButOnMouseMove(this, e);
            if (_MenuBtnContainer.ClientRectangle.Contains(e.Location))
            {
                if (e.X < _MenuBtnContainer.LeftButtonList[_MenuBtnContainer.LeftButtonList.Count - 1].PositionRect.Right)
                {
                    ParentControl.Cursor = Cursors.Hand;
                }
                else
                {
                    ParentControl.Cursor = Cursors.Default;
                }

                InvalidateRegion(_MenuBtnContainer);
            }
            else 
            {
                ParentControl.Cursor = Cursors.Default;
            }    
        }

        /// <summary>
        /// Scrolling down (negative Delta) moves to the next page and scrolling up to the previous
        /// one. Data is not requested here: the wheel timer waits for a pause and then requests
        /// data for the cells.
        /// </summary>
        public override bool OnMouseWheel(object sender, MouseEventArgs e)
        {
            // While the wheel timer is requesting data, wheel input is refused and reported as
            // unhandled.
            if (requestLock || _codes==null)
                return false;

            //翻页
            if (e.Delta < 0)
            {
                ChangePage(true);
            }
            else if (e.Delta > 0)
            {
                ChangePage(false);
            }
            // Each wheel step moves the quiet-period start forward, so the requests wait until
            // scrolling has stopped for 0.3 s.
            dt = System.DateTime.Now;
            MouseWheelActiveTimer.Start();

            return true;
        }

        /// <summary>
        /// A selected K-line cell gets the key first, so its own key handling takes priority. Keys
        /// it does not handle fall through to the grid navigation below.
        /// </summary>
        public override bool OnKeyDown(object sender, KeyEventArgs e)
        {
            foreach (QuoteControlBase container in Charts)
            {
                if (container is SolveZa.KlineTinyComponent.TinyKlineContainerConstructor)
                {
                    if (((TinyKlineContainerConstructor)container).ContainerSelected)
                    {
                        if (container.OnKeyDown(this, e))
                            return true;
                    }
                }
            }
            // Selection moves wrap around the page. With 9 cells, Right from cell 8 goes to (8 +
            // 1) % 9 = 0, and Up from cell 1 goes to (1 + 9 − 3) % 9 = 7, because Up and Down step
            // by the square root of the page size, which is one row.
            switch (e.KeyCode)
            {
                case Keys.Right://右
                    AddOrSubstractIndex((_currentIndex + 1) % _pageCount);
                    return true;                   
                case Keys.Left://左
                    AddOrSubstractIndex((_currentIndex + _pageCount - 1) % _pageCount);
                    return true;                    
                case Keys.Up://上
                    // Up and Down move the selection only in trend mode, but the key is reported
                    // as handled in both modes.
                    if (_showTrend)
                        AddOrSubstractIndex((_currentIndex + _pageCount - Convert.ToInt32(Math.Sqrt(_pageCount))) % _pageCount);
                    return true;
                case Keys.Down://下
                    if (_showTrend)
                        AddOrSubstractIndex((_currentIndex + Convert.ToInt32(Math.Sqrt(_pageCount))) % _pageCount);
                    return true;
                case Keys.Enter://回车
                case Keys.F5:
                    GotoTrendOrKline();
                    return true;
                case Keys.F9://详情
                case Keys.F10:
                    GotoF9OrF10(e.KeyCode == Keys.F9);
                    return true;
                // The page keys change the page at once but set keyDown, so that auto-repeat does
                // not start requests; OnKeyUp clears the flag and starts the wheel timer.
                case Keys.PageDown://翻页
                    keyDown = true;
                    ChangePage(true);
                    return true;
                case Keys.PageUp://翻页
                    keyDown = true;
                    ChangePage(false);
                    return true;        
            }

            return base.OnKeyDown(sender, e);
        }

        /// <summary>
        /// Mirrors OnKeyDown: a selected K-line cell sees the key release first.
        /// </summary>
        public override bool OnKeyUp(object sender, KeyEventArgs e)
        {
            foreach (QuoteControlBase container in Charts)
            {
                if (container is SolveZa.KlineTinyComponent.TinyKlineContainerConstructor)
                {
                    if (((TinyKlineContainerConstructor)container).ContainerSelected)
                    {
                        if (container.OnKeyUp(this, e))
                            return true;
                    }
                }
            }

            // Releasing a page key ends the hold and starts the quiet-period wait before data is
            // requested, unless a request pass is already running.
            if (e.KeyCode == Keys.PageDown || e.KeyCode == Keys.PageUp)
            {
                keyDown = false;

                if (!requestLock && _codes != null)
                {
                    dt = System.DateTime.Now;
                    MouseWheelActiveTimer.Start();
                }

                return true;
            }

            return base.OnKeyUp(sender, e);
        }

        /// <summary>
        /// 代码选择
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="e"></param>
        private void MenuItem_BtnStockChange_Click(object obj, EventArgs e)
        {
            // Opens a modal stock picker and puts the chosen stock into the selected cell; if
            // nothing is chosen, every cell stays unchanged.
            StockSelectForm selStock = new StockSelectForm();
            selStock.ShowDialog();
            if (!string.IsNullOrEmpty(selStock.StockPublishCode)) //若选中某只股票，重新请求 否则，按照原始保持不变
            {
                // The picked stock's basic fields are registered under its numeric code before the
                // cell is set to that code.
                DllImportHelper.SetStockBasicField(Convert.ToInt32(selStock.StockPublishCode), selStock.StockId, selStock.StockType, selStock.StockName);
                SetInputCode(Convert.ToInt32(selStock.StockPublishCode));
            }
            // The form is disposed only after its result fields have been read.
            selStock.Dispose();
        }

        private void MenuItem_BtnCycleChange_Click(object sender, EventArgs e)
        {
            ChangeCycle();
        }

        /// <summary>
        /// The arrow part of the cycle button opens the cycle menu at the click point; the main
        /// part of the button steps to the next cycle through ChangeCycle.
        /// </summary>
        private void MenuItem_BtnCycleChange_SufBut_OnClick(object sender, MouseEventArgs e)
        {
            Point refP = new Point(e.X, e.Y);
            _cycleMenuStrip.Show(ParentControl, refP);
        }

        /// <summary>
        /// Finds the clicked item's index by comparing its text with the menu items and applies
        /// that index: 0 means trend charts, and 1–11 mean K-line cycles.
        /// </summary>
        private void _cycleMenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            for (int i = 0; i < _cycleMenuStrip.Items.Count; i++)
            {
                if (_cycleMenuStrip.Items[i].Text.Equals(e.ClickedItem.Text))
                {
                    // The mode is captured before any change, so that a switch from trend to
                    // K-line mode is detected after _showTrend has been updated.
                    bool needReloadKcontainer = _showTrend;

                    if (i == 0)
                    {
                        // Choosing trend while already in trend mode changes nothing but the final
                        // repaint.
                        if(!_showTrend)
                        {
                            (Charts[_currentIndex + 1] as QuoteControlBase).ContainerSelected = false;

                            SetMControlBases();
                            SetContainerRectangle();
                            SetMContainerCode(false, true);

                            (Charts[_currentIndex + 1] as QuoteControlBase).ContainerSelected = true;
                           
                            // Resetting the counter to 10 means the next press of the cycle button
                            // goes from trend to the daily cycle.
                            _showTrend = true;
                            _kLineCycleCount = 10;

                        }
                    }
                    else
                    {
                        // Keeps the counter in step with the chosen item so that the cycle button
                        // continues from it. For example, item 1 gives 5, which is the 1-minute
                        // slot, and item 8 gives (8 + 4) % 12 = 0, which is the weekly slot.
                        _kLineCycleCount = (i + 4) % 12;		
                        // The item index minus one is cast straight to the enum, so menu items
                        // 1–11 must follow the enum's underlying values in order.
                        KLineCycle newKLineCycle = (KLineCycle)(i - 1);
                        for (int j = 0; j < 16; j++)
                        {
                            _kLineContainer[j].CurrentKlineContainer.KLineCycle = newKLineCycle;
                        }
                    }

                    // K-line containers are put into Charts only when coming from trend mode; in
                    // K-line mode, changing the cycle on the existing containers is enough.
                    if (needReloadKcontainer && i != 0)
                    {
                        (Charts[_currentIndex + 1] as QuoteControlBase).ContainerSelected = false;

                        SetKControlBases();
                        SetContainerRectangle();
                        SetKContainerCode(false, true);

                        (Charts[_currentIndex + 1] as QuoteControlBase).ContainerSelected = true;
                        
                        _showTrend = false;
                    }
                    
                    InvalidateRegion(this);
                    break;
                }
            }
        }

        /// <summary>
        /// Each page-size button highlights itself, resets the other two and rebuilds the grid;
        /// clicking the button of the current size does nothing.
        /// </summary>
        private void MenuItem_BtnFourPics_Click(object sender, EventArgs e)
        {
            SetPicNumColor(_BtnFourPics, _BtnNinePics, _BtnSixteenPics);
            MenuItemClickFunction(4);
        }

        private void MenuItem_BtnNinePics_Click(object sender, EventArgs e)
        {
            SetPicNumColor(_BtnNinePics, _BtnFourPics, _BtnSixteenPics);
            MenuItemClickFunction(9);
        }

        private void MenuItem_BtnSixteenPics_Click(object sender, EventArgs e)
        {
            SetPicNumColor(_BtnSixteenPics, _BtnFourPics, _BtnNinePics);
            MenuItemClickFunction(16);
        }

        /// <summary>
        /// Puts a code into the selected cell and requests its data. Charts index i maps to _codes
        /// index _firstShowCodesNum + i − 1 because the button bar is at index 0.
        /// </summary>
        public void SetInputCode(int code)
        {
            for (int i = 0; i < Charts.Count; i++)
            {
                if (Charts[i] is ButtonContainer == false)
                {
                    if ((Charts[i] as QuoteControlBase).ContainerSelected)
                    {
                        // The list is updated only when the cell lies within it. A cell past the
                        // end of the list shows the new code, but the code is not stored and is
                        // lost on the next page change.
                        if (_firstShowCodesNum + i - 1 < _codes.Count)
                            _codes[_firstShowCodesNum + i - 1] = code;
                        (Charts[i] as QuoteControlBase).SetCode(code, true);
                        InvalidateRegion(Charts[i] as QuoteControlBase);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 切换周期/分时K线
        /// </summary>
        private void ChangeCycle()
        {
            // GetNextCycleTime updates _showTrend itself, so the branch below already sees the new
            // mode.
            LorreNor.KLineCycle kLineCycle = GetNextCycleTime();
            // Going back to trend rebuilds Charts with the trend containers and keeps the same
            // cell index selected.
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
                // All 16 K-line containers get the cycle, including those not shown, so a later
                // page-size change shows the same cycle.
                for (int i = 0; i < 16; i++)
                {
                    _kLineContainer[i].CurrentKlineContainer.KLineCycle = kLineCycle;
                }
            }
            // Rebuilds Charts with K-line containers only when moving out of trend mode; it is
            // checked by whether the first K-line container is already in Charts.
            if (!Charts.Contains(_kLineContainer[0]) && !_showTrend)
            {
                (Charts[_currentIndex + 1] as QuoteControlBase).ContainerSelected = false;

                SetKControlBases();
                SetContainerRectangle();
                SetKContainerCode(false, true);

                (Charts[_currentIndex + 1] as QuoteControlBase).ContainerSelected = true;
            }
            InvalidateRegion(this);          
        }

        /// <summary>
        /// 获取下一个时间周期
        /// </summary>
        /// <returns></returns>
        private KLineCycle GetNextCycleTime()
        {
            // Steps the cycle sequence. Starting from trend mode (count 10), it gives day (11),
            // week (0), month (1), season (2), year (3), then skips 4 to give 1-minute (5) up to
            // 120-minute (10).
            _kLineCycleCount = (++_kLineCycleCount) % 12;

            // Slot 4 has no cycle of its own and is skipped when counting up.
            if (_kLineCycleCount == 4)
                _kLineCycleCount++;

            else if (_kLineCycleCount == 11 && !_showTrend)//新股决策位置会出现一个分时
                _kLineCycleCount = 4;

            // The mode is set to K-line here, and only the default branch below switches it back
            // to trend.
            _showTrend = false;

            // After the 120-minute cycle, in K-line mode, the count 11 is turned into 4 above, so
            // the default branch runs: the count resets to 10 and trend mode returns. The CycleDay
            // returned in that case is not applied, because ChangeCycle then takes the trend path.
            switch (_kLineCycleCount)
            {
                case 0: return KLineCycle.CycleWeek;
                case 1: return KLineCycle.CycleMonth;
                case 2: return KLineCycle.CycleSeason;
                case 3: return KLineCycle.CycleYear;
                case 5: return KLineCycle.CycleMint1;
                case 6: return KLineCycle.CycleMint5;
                case 7: return KLineCycle.CycleMint15;
                case 8: return KLineCycle.CycleMint30;
                case 9: return KLineCycle.CycleMint60;
                case 10: return KLineCycle.CycleMint120;
                case 11: return KLineCycle.CycleDay;
                default:
                    _kLineCycleCount = 10;
                    _showTrend = true;
                    return KLineCycle.CycleDay;
            }
        }

        /// <summary>
        /// 设置图数选择按钮的颜色
        /// </summary>
        /// <param name="button1"></param>
        /// <param name="button2"></param>
        /// <param name="button3"></param>
        private void SetPicNumColor(TitleButton button1, TitleButton button2, TitleButton button3)
        {
            // The chosen button gets the amount brush for all three states, so it stays
            // highlighted whether or not the pointer is over it. The other two get the normal
            // button brushes.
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
        /// Every 400 ms this checks which visible cells have flagged a needed repaint. Charts[1] to
        /// Charts[_pageCount] are the cells.
        /// </summary>
        private void invalidatetimer_Tick(object sender, EventArgs e)
        {
            int count = 0;
            for (int i = 1; i <= _pageCount; i++)
            {
                if ((Charts[i] as QuoteControlBase).InvalidateOrNot)
                    count++;
            }
            // When every cell is flagged, which is common after paging or a mode change, the flags
            // are cleared and the whole control is repainted once instead of once per cell.
            if (count == _pageCount)
            {
                for (int i = 1; i <= _pageCount; i++)
                {
                    if ((Charts[i] as QuoteControlBase).InvalidateOrNot)
                        (Charts[i] as QuoteControlBase).InvalidateOrNot = false;
                }
                // The repaint is sent to the parent's UI thread with Invoke, and only once the
                // parent has a window handle.
                QuoteControlBase.SafeDrawChart SafeDC = new QuoteControlBase.SafeDrawChart((ParentControl as CtrlCommon).InvalidateRegion);
                if (ParentControl.IsHandleCreated)
                    (ParentControl as CtrlCommon).Invoke(SafeDC, this);
            }
            else
            {
                // Otherwise each flagged cell is repainted on its own and its flag is cleared
                // before the call.
                for (int i = 1; i <= _pageCount; i++)
                {
                    if ((Charts[i] as QuoteControlBase).InvalidateOrNot)
                    {
                        (Charts[i] as QuoteControlBase).InvalidateOrNot = false;
                        QuoteControlBase.SafeDrawChart SafeDC = new QuoteControlBase.SafeDrawChart((ParentControl as CtrlCommon).InvalidateRegion);
                        if (ParentControl.IsHandleCreated)
                            (ParentControl as CtrlCommon).Invoke(SafeDC, Charts[i]);
                    }
                }
            }        
        }

        /// <summary>
        /// Waits until 0.3 s have passed since the last wheel turn or page-key release, with no
        /// page key held, and then requests and subscribes data for every visible cell that holds a
        /// stock.
        /// </summary>
        private void MouseWheelActiveTime_Tick(object sender, EventArgs e)
        {
            DateTime dtn =System.DateTime.Now;
            TimeSpan span = dtn - dt;
            if (span.TotalSeconds > 0.3 && !keyDown)
            {
                // The lock is held while the requests are issued, so OnMouseWheel and OnKeyUp do
                // not change the page or restart this timer meanwhile.
                requestLock = true;
                for (int i = 1; i <= _pageCount; i++)
                {
                    if (((Charts[i] as QuoteControlBase).Code) != 0)
                    {
                        (Charts[i] as QuoteControlBase).RequestData();
                        (Charts[i] as QuoteControlBase).SubscribeData();
                    }
                }

                // The timer stops after one request pass; the next wheel turn or page-key release
                // starts it again.
                MouseWheelActiveTimer.Stop();
                requestLock = false;
            }            
        }

        /// <summary>
        /// Returns to the first page and moves the selection to the first cell; the caller pushes
        /// the codes afterwards.
        /// </summary>
        private void ReSetCurrentData()
        {
            // _currentIndex must still be a valid slot here, because the old selection at
            // Charts[_currentIndex + 1] is cleared before index 0 is selected.
            _firstShowCodesNum = 0;

            (Charts[_currentIndex + 1] as QuoteControlBase).ContainerSelected = false;
            (Charts[1] as QuoteControlBase).ContainerSelected = true;
            _currentIndex = 0;
        }

        /// <summary>
        /// 多股同列翻页
        /// </summary>
        /// <param name="Down">是否往下翻一页</param>
        private void ChangePage(bool Down)
        {
            // Down moves forward only when stocks exist beyond the current page. With 20 codes and
            // 9 cells, the offset goes from 0 to 9 and then to 18; at 18, only 2 codes remain and
            // 2 is not more than 9, so paging stops.
            if (Down)//往下翻页
            {
                if (_codes.Count - _firstShowCodesNum > _pageCount)
                {
                    _firstShowCodesNum += _pageCount;
                    if (_showTrend)
                        SetMContainerCode(true, false);
                    else
                        SetKContainerCode(true, false);
                }
            }
            else//往上翻页
            {
                // Up goes back one page but not below 0. An offset that is not a multiple of the
                // page size, left by a page-size change, is clamped to 0.
                if (_firstShowCodesNum != 0)
                {
                    if (_firstShowCodesNum - _pageCount >= 0)
                    {
                        _firstShowCodesNum -= _pageCount;
                    }
                    else
                    {
                        _firstShowCodesNum = 0;
                    }
                    if (_showTrend)
                        SetMContainerCode(true);
                    else
                        SetKContainerCode(true);
                }
            }
        }

        /// <summary>
        /// 四图，九图，十六图相应的序列加或减
        /// </summary>
        /// <param name="position"></param>
        private void AddOrSubstractIndex(int position)
        {
            // Moves the selection to the given slot. If nothing has been selected yet, the first
            // key press only selects the first cell.
            if (_currentIndex == -1)//刚初始化
            {
                (Charts[1] as QuoteControlBase).ContainerSelected = true;
                _currentIndex = 0;
                InvalidateRegion(Charts[1] as QuoteControlBase);
                return;
            }
            (Charts[_currentIndex + 1] as QuoteControlBase).ContainerSelected = false;//把当前选中的股取消掉
            (Charts[position + 1] as QuoteControlBase).ContainerSelected = true;//选中某股
            // Both the old and the new cell are repainted, with the lower index repainted first.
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
            _currentIndex = position;
        }

        /// <summary>
        /// 取消上一个选择的容器中的序列
        /// </summary>
        private void ReSetCurrentIndex()
        {
            (Charts[_currentIndex + 1] as QuoteControlBase).ContainerSelected = false;
            // After the page has shrunk (for example from 16 to 4 cells) a selection past the new
            // page end moves to the first cell. Charts still holds the old list at this point, but
            // Charts[1] is the same first container in both lists.
            if (_currentIndex >= _pageCount)
            {
                _currentIndex = 0;
            }
            (Charts[_currentIndex + 1] as QuoteControlBase).ContainerSelected = true;
        }

        /// <summary>
        /// 多股同列图数选择（四图，九图，十六图处理）
        /// </summary>
        /// <param name="count"></param>
        private void MenuItemClickFunction(int count)
        {
            // _pageCount must be updated before ReSetCurrentIndex and the rebuild, because both
            // use the new size.
            if (_pageCount == count) return;
            _pageCount = count;
            // _firstShowCodesNum is kept, so the new page starts at the same stock as before.
            ReSetCurrentIndex();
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
            this.InvalidateRegion(this);
        }

        /// <summary>
        /// 设置容器显示范围
        /// </summary>
        private void SetContainerRectangle()
        {
            // Layout is skipped while the control has no size or no charts; OnSizeChanged runs it
            // again once a size is known.
            if (this.ClientRectangle.Width == 0 || this.ClientRectangle.Height == 0 || Charts.Count == 0)
                return;

            // The button bar sits one pixel below the top edge; the grid of cells starts 2 pixels
            // below the reserved height.
            _MenuBtnContainer.ClientRectangle = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y+1, this.ClientRectangle.Width, _topReserveHeight);
            _MenuBtnContainer.SetButRectangle();

            int hnum;
            // Column and row count per page size: 9 cells form a 3×3 grid, 4 cells a 2×2 grid, and
            // any other count (16) a 4×4 grid.
            if (_pageCount == 9)
            {
                hnum = 3;
            }
            else if (_pageCount == 4)
            {
                hnum = 2;
            }
            else
            {
                hnum = 4;
            }

            // Lays the cells out row by row. For example, with a client area of 900×620 and a
            // reserve of 18, each cell is 300 wide and (620 − 18 − 2) / 3 = 200 high, and cell i =
            // 5 lands at row 1, column 1, at x 300 and y 220 relative to the control.
            for (int i = 1; i <= _pageCount; i++)
            {
                _rowNum = (i - 1) / hnum;
                _colNum = (i - 1) % hnum;
                // Integer division leaves any remainder pixels unused at the right and bottom
                // edges.
                _width = this.ClientRectangle.Width / hnum;
                _height = (this.ClientRectangle.Height-_topReserveHeight-2) / hnum;

                Rectangle clientRect = new Rectangle(ClientRectangle.X + _colNum * _width, ClientRectangle.Y + _topReserveHeight + 2 + _rowNum * _height, _width, _height);
                (Charts[i] as QuoteControlBase).ClientRectangle = clientRect;
            }

        }

        private void GotoTrendOrKline()
        {
            // Acts only when the selection is a valid cell in Charts.
            if (_currentIndex >= 0 && _currentIndex + 1 < Charts.Count)
            {
                QuoteControlBase item = Charts[_currentIndex + 1] as QuoteControlBase;
                if (item == null)
                    return;

                string url;
                // The address is built from the cell's type: a K-line cell passes its code and the
                // numeric value of its current cycle, and a trend cell passes only the code.
                if (Charts[_currentIndex + 1] is SolveZa.KlineTinyComponent.TinyKlineContainerConstructor)
                {
                    url = string.Format("EM://quoteloader?view=quotestockview&type=kline&code={0}&cycle={1}", item.Code, Convert.ToInt32(((TinyKlineContainerConstructor)Charts[_currentIndex + 1]).CurrentKlineContainer.KLineCycle));
                }
                else
                {
                    url = string.Format("EM://quoteloader?view=quotestockview&type=trend&code={0}", item.Code);
                }

                // The page jump goes through the selected cell's own GotoPage.
                item.GotoPage(url);
            }
        }

        /// <summary>
        /// Opens the deep-data page (F9) or the basic-data page (F10) for the selected cell's
        /// stock.
        /// </summary>
        private void GotoF9OrF10(bool isF9)
        {
            if (_currentIndex >= 0 && _currentIndex + 1 < Charts.Count)
            {
                QuoteControlBase item = Charts[_currentIndex + 1] as QuoteControlBase;
                if (item == null)
                    return;

                int code = item.Code;
                string url;
                // F9 gets its address and page title from F9Uitlity.GetPath and opens it through
                // the app service; when the address is empty, nothing opens.
                if (isF9)
                {
                    string title;
                    url = LorreNor.F9Uitlity.GetPath(code, out title);

                    if (!string.IsNullOrEmpty(url))
                    {
                        AppControlBase.OpenPage(title, url, false);
                        return;
                    }
                }
                else
                {
                    // F10 builds a page address with the code and navigates with this control's
                    // own GotoPage, not the selected cell's.
                    url = string.Format("EM://quoteloader?view=quotestockview&type=f10&code= {0} ", code);
                    GotoPage(url);
                }
            }
        }

        /// <summary>
        /// Lays the button bar and the cells out again for the new size and repaints the whole
        /// control.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            SetContainerRectangle();
            InvalidateRegion(this);
        }

        /// <summary>
        /// Passes straight to the base class; the cells request their own data through SetCode and
        /// the wheel timer.
        /// </summary>
        public override void RequestData()
        {
            base.RequestData();
        }

        public override void SubscribeData()
        {
            base.SubscribeData();
        }

        public override void CancelSubscribeData()
        {
            base.CancelSubscribeData();
        }

        /// <summary>
        /// Unhooks and disposes the menu and both timers before disposing all 16 containers of each
        /// kind, including those not currently in Charts.
        /// </summary>
        public override void Dispose()
        {
            if (_MenuBtnContainer != null)
                _MenuBtnContainer.Dispose();
            
            _MenuBtnContainer = null;

            // Handlers are detached before the timers and the menu are disposed, so no tick or
            // click reaches a disposed object.
            _cycleMenuStrip.ItemClicked -= new ToolStripItemClickedEventHandler(_cycleMenuStrip_ItemClicked);
            _cycleMenuStrip.Dispose();

            if (invalidatetimer.Enabled)
                invalidatetimer.Stop();
            invalidatetimer.Tick -= new EventHandler(invalidatetimer_Tick);
            invalidatetimer.Dispose();

            if (MouseWheelActiveTimer.Enabled)
                MouseWheelActiveTimer.Stop();
            MouseWheelActiveTimer.Tick -= new EventHandler(MouseWheelActiveTime_Tick);
            MouseWheelActiveTimer.Dispose();

            // The arrays are set to null after disposal, so a second Dispose call skips the
            // containers.
            if (_mTrendContainer != null)
            {
                foreach (var item in _mTrendContainer)
                {
                    if (item != null)
                        item.Dispose();
                }

                _mTrendContainer = null;
            }

            if (_kLineContainer != null)
            {
                foreach (var item in _kLineContainer)
                {
                    if (item != null)
                        item.Dispose();
                }

                _kLineContainer = null;
            }
            base.Dispose();
        }
    }
}

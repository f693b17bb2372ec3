/*
 * Builds and runs a custom-stock quote page made of a quote report grid, a row of tabs (one per
 * user block), an intraday trend chart, a small K-line chart, and two news lists. Picking a tab or
 * calling SetUserStockData loads that block into the report and resets the charts and news lists
 * to it. Picking a code in the report pushes the code to both charts and raises
 * ReportCodeSelectChanged. Two hide buttons add or remove sub-containers from ControlBases and
 * then SetClientRectangle lays out what remains. OnActive and OnDeactive start and stop data
 * requests, subscriptions and the report's worker thread as a pair.
 */
namespace SolveZa.Controls
{
    using LorreNor;
    using SolveZa.Base;
    using SolveZa.CommonControls;
    using SolveZa.KlineTinyComponent;
    using SolveZa.NewsReport;
    using SolveZa.ReportForm;
    using SolveZa.TrendWidgets;
    using EmQTCP;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;

    public class CtrlCustStock : CtrlCommon
    {
        /// <summary>
        /// Backing delegate for CustStockSectorIdChanged; it is invoked with the new block id
        /// whenever the displayed block changes.
        /// </summary>
        private CustStockIdChangedHandler _CustStockSectorIdChanged;
        /// <summary>
        /// The sub-container that had focus when the current run of navigation keys began;
        /// DoCtrlCommonOnKeyUp reads it to decide whether to refresh the charts.
        /// </summary>
        private QuoteControlBase _ControlBaseKeyDownOn;
        /// <summary>
        /// True while Up/Down/PageUp/PageDown is held, so code changes in the report do not make
        /// the charts load data on every repeated key.
        /// </summary>
        private bool _keyRequset;
        private const int downRemainHeight = 0x4b;
        /// <summary>
        /// Lets only the first KeyDown of a held key (auto-repeat sends many) record the state;
        /// key-up sets it back to true.
        /// </summary>
        private bool _firsttimekeydown = true;
        /// <summary>
        /// Button that restores the user's own row order; it is added to the report's Charts and
        /// drawn over the report's top-left corner.
        /// </summary>
        private ImageButtonContainer _initCustOrderBtn;
        private IContainer components;
        private MarketQuoteReportContainer _ReportContainer;
        private QuoteControlBase mTrendStockContainer;
        private TinyKlineContainerConstructor kLineStockContainer;
        private NewsListViewWithTitleContainer newsListViewLeft;
        private NewsListViewWithTitleContainer newsListViewRight;
        private HTabContainerNew htabUserStockContainer;
        private HideArrowContainer hideArrowButton;
        /// <summary>
        /// User blocks as pairs of block id (Key) and tab caption (Value); a tab index and a list
        /// index point to the same block.
        /// </summary>
        private List<KeyValuePair<string, string>> _Blocks;

        //触发器
        public event CustStockIdChangedHandler CustStockSectorIdChanged
        {
            // Lock-free subscribe: read the current delegate, build a combined one, and store it
            // only if the field still holds what was read; if another thread changed it in
            // between, CompareExchange returns the newer value and the loop retries with it.
            add
            {
                //创建线程安全的方法，CustStockIdChangedHandler是委托
                CustStockIdChangedHandler eh = this._CustStockSectorIdChanged;
                CustStockIdChangedHandler eh2;
                CustStockIdChangedHandler eh3;
                do
                {
                    eh2 = eh;
                    eh3 = (CustStockIdChangedHandler)Delegate.Combine(eh2, value);
                    eh = Interlocked.CompareExchange<CustStockIdChangedHandler>(ref this._CustStockSectorIdChanged, eh3, eh2);
                }
                while (!object.ReferenceEquals(eh, eh2));
            }
            // Same compare-and-swap retry loop as add, using Delegate.Remove; removing a handler
            // that is not subscribed leaves the list unchanged.
            remove
            {
                CustStockIdChangedHandler eh = this._CustStockSectorIdChanged;
                CustStockIdChangedHandler eh2;
                CustStockIdChangedHandler eh3;
                do
                {
                    eh2 = eh;
                    eh3 = (CustStockIdChangedHandler)Delegate.Remove(eh2, value);
                    eh = Interlocked.CompareExchange<CustStockIdChangedHandler>(ref this._CustStockSectorIdChanged, eh3, eh2);
                }
                while (!object.ReferenceEquals(eh, eh2));
            }
        }

        private ToolTip _Tip;
        /// <summary>
        /// Last mouse position handled by OnMouseMove, in client coordinates, so the tooltip is not
        /// shown again while the pointer stands still.
        /// </summary>
        private Point pointBefore;
        private string _TipStr = "返回初始排序\r\n将自选股的排列顺序恢复成您设置的顺序";
        private CodeSelectChangedHandler _ReportCodeSelectChanged;
        private SectorElementCopyHandler _SectorElementCopy;

        /// <summary>
        /// Passes through to the report; 0 is the value this class uses for "no code selected".
        /// </summary>
        public int ReportContainerSelectedCode
        {
            get { return _ReportContainer.SelectedCode; }
            set { _ReportContainer.SelectedCode = value; }
        }

        public string SectorType
        {
            get { return _ReportContainer.SectorType; }
        }

        public string ReportType
        {
            get { return _ReportContainer.ReportType; }
        }

        /// <summary>
        /// _Blocks must be filled before InitContainers, because the tab captions are built from
        /// it; InitializeComponent creates the components container that Dispose later releases.
        /// </summary>
        public CtrlCustStock()
        {
            _Blocks = this.Dc.UserBlock;
            //订阅该事件,当自选股元素发生变化时调用
            _blockService.OnBlockElementUpdated += new LanraVel.BlockElementUpdateEventHandle(this.OnCustomBlockElementUpdated);
            _blockService.OnBlockUpdated += new LanraVel.BlockUpdateEventHandle(this.OnCustomBlockUpdated);

            InitializeComponent();

            InitContainers();
            _Tip = new ToolTip();
        }

        /// <summary>
        /// Clears the three public event delegates and unhooks handlers from the child containers
        /// and the block service, so no callback reaches this control after disposal. The block
        /// service handlers are removed even when disposing is false.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _CustStockSectorIdChanged = null;
            _ReportCodeSelectChanged = null;
            _SectorElementCopy = null;
            if (htabUserStockContainer != null)
            {
                htabUserStockContainer.HideButtonClick -= new HideButtonClickHandler(this.butContainer_HideButtonClick);
            }
            if (htabUserStockContainer != null)
            {
                htabUserStockContainer.ActiveChangedHandle -= new ActiveChanged(this.htabUserStockContainer_ActiveChangedHandle);
            }
            if (_ReportContainer != null)
            {
                _ReportContainer.CodeSelectChanged -= new CodeSelectChangedHandler(this._ReportContainer_CodeSelectChanged);
            }
            if (hideArrowButton != null)
            {
                hideArrowButton.HideArrowButtonClick -= new HideArrowContainer.HideArrowButtonClickHandler(this.hideArrowButton_HideArrowButtonClick);
            }
            if (_blockService != null)
            {
                _blockService.OnBlockElementUpdated -= new LanraVel.BlockElementUpdateEventHandle(this.OnCustomBlockElementUpdated);
                _blockService.OnBlockUpdated -= new LanraVel.BlockUpdateEventHandle(this.OnCustomBlockUpdated);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }

        /// <summary>
        /// Creates every sub-container, wires its events, and registers the containers in
        /// ControlBases. The first entry, the report, becomes CurrentControlBase. The news lists
        /// and the chart pair are later removed from and added back to this list by the two hide
        /// buttons, and SetClientRectangle only sizes the containers it needs.
        /// </summary>
        private void InitContainers()
        {
            this.htabUserStockContainer = new HTabContainerNew();
            this.htabUserStockContainer.ParentControl = this;
            this.htabUserStockContainer.TabButtonStyle = HTabContainerNew.TABNEWSTYLE.TAB_CERTAINSTYLE;
            List<HButtonItemTabContainer> tabButtons = new List<HButtonItemTabContainer>();
            //遍历自选股列表,tabButtons中的内容项来自自选股列表项
            foreach (KeyValuePair<string, string> item in _Blocks)
            {
                HButtonItemTabContainer hButtonItemCommon = new HButtonItemTabContainer();
                hButtonItemCommon.Text = item.Value.ToString();
                tabButtons.Add(hButtonItemCommon);
            }
            this.htabUserStockContainer.SetTabCaption(tabButtons.ToArray());	//设置自选股标签
            // With an empty _Blocks there are no tabs, yet index 0 is still requested; the tab
            // handler ignores indexes outside _Blocks.
            this.htabUserStockContainer.ActiveIndex = 0;	//索引为零对应左上角自选股栏
            this.htabUserStockContainer.HasHideButton = true;	//设置该栏有隐藏按钮
            this.htabUserStockContainer.HideButtonClick += new HideButtonClickHandler(this.butContainer_HideButtonClick);
            this.htabUserStockContainer.ActiveChangedHandle += new ActiveChanged(this.htabUserStockContainer_ActiveChangedHandle);	//状态改变时触发

            mTrendStockContainer = CreateTrendContainerInstance.CreateTrendInstance(MarketType.MarketStandard, 2, true, true, true, false, false, false, true, false);
            mTrendStockContainer.ParentControl = this;
            ((TrendContainer)mTrendStockContainer).HasBorder = true;
            ((TrendContainer)mTrendStockContainer).HasFullBorder = false;
            ((TrendContainer)mTrendStockContainer).JumpAfterDoubleClick = true;

            kLineStockContainer = new TinyKlineContainerConstructor(2);
            kLineStockContainer.HasCoordinateX = true;
            kLineStockContainer.HasTitle = true;
            kLineStockContainer.HasCoordinateY = true;
            kLineStockContainer.HideLastData = true;
            kLineStockContainer.ParentControl = this;

            _initCustOrderBtn = new ImageButtonContainer("btnInitCustOrder");
            _initCustOrderBtn.BtnImageCommon = this.Dc.InitCustBlockOrderImg;
            _initCustOrderBtn.BtnImageEnabled = this.Dc.InitCustBlockOrderImg;
            _initCustOrderBtn.BtnImageMouseOn = this.Dc.InitCustBlockOrder_MouseOnImg;
            _initCustOrderBtn.Click += new EventHandler(_initCustOrderBtn_Click);

            _ReportContainer = new MarketQuoteReportContainer(MarketType.MarketStandard, ReportConfigDefines.Rep_MarketQuote, true, true);
            _ReportContainer.CodeSelectChanged += new CodeSelectChangedHandler(this._ReportContainer_CodeSelectChanged);	//选中代码,改变后触发
            _ReportContainer.ReportElementCopy += new SectorElementCopyHandler(this._ReportContainer_SectorElementCopy);
            // Hides the serial-number column of the report grid, leaving the other columns
            // visible.
            List<string> hideColumns = new List<string>(1);
            hideColumns.Add("SerialNumber");
            _ReportContainer.HideGridTitle(hideColumns);
            // Registering the button as one of the report's charts makes the report own its
            // drawing, while its position is set by SetClientRectangle.
            _ReportContainer.Charts.Add(_initCustOrderBtn);
            _ReportContainer.ParentControl = this;

            this.newsListViewLeft = new NewsListViewWithTitleContainer("公司新闻", true, false, NewsListColumn.DateTime, NewsListColumn.StockNameWithInfoType, NewsListColumn.Title);
            this.newsListViewLeft.InfoMineTypes = new List<InfoMineOrg> { InfoMineOrg.Company_News };
            newsListViewLeft.ParentControl = this;
            this.newsListViewRight = new NewsListViewWithTitleContainer("公告、研报", true, false, NewsListColumn.DateTime, NewsListColumn.StockNameWithInfoType, NewsListColumn.Title);
            newsListViewRight.InfoMineTypes = new List<InfoMineOrg> { InfoMineOrg.Company_Notice, InfoMineOrg.Company_Research };
            this.newsListViewRight.ParentControl = this;

            hideArrowButton = new HideArrowContainer();
            hideArrowButton.DirectionStyle = HideArrowContainer.DIRECTIONSTYLE.DS_RIGHT;
            hideArrowButton.HideArrowButtonClick += new HideArrowContainer.HideArrowButtonClickHandler(this.hideArrowButton_HideArrowButtonClick);

            ControlBases.Add(_ReportContainer);
            ControlBases.Add(htabUserStockContainer);
            ControlBases.Add(mTrendStockContainer);
            ControlBases.Add(kLineStockContainer);
            ControlBases.Add(newsListViewLeft);
            ControlBases.Add(newsListViewRight);
            ControlBases.Add(hideArrowButton);
            CurrentControlBase = ControlBases[0];
        }

        /// <summary>
        /// Restores the report rows to the order the user set for the block, discarding any column
        /// sort.
        /// </summary>
        private void _initCustOrderBtn_Click(object sender, EventArgs e)
        {
            _ReportContainer.UseCustomerOrder();
        }

        /// <summary>
        /// Forwards the report's copy request, a list of integer codes, to whoever subscribed to
        /// SectorElementCopy.
        /// </summary>
        private void _ReportContainer_SectorElementCopy(List<int> unicode)
        {
            if (_SectorElementCopy != null) _SectorElementCopy(unicode);
        }

        public event CodeSelectChangedHandler ReportCodeSelectChanged
        {
            // Same lock-free compare-and-swap subscription pattern as CustStockSectorIdChanged.
            add
            {
                CodeSelectChangedHandler eh = this._ReportCodeSelectChanged;
                CodeSelectChangedHandler eh2;
                CodeSelectChangedHandler eh3;
                do
                {
                    eh2 = eh;
                    eh3 = (CodeSelectChangedHandler)Delegate.Combine(eh2, value);
                    eh = Interlocked.CompareExchange<CodeSelectChangedHandler>(ref this._ReportCodeSelectChanged, eh3, eh2);
                }
                while (!object.ReferenceEquals(eh, eh2));
            }
            remove
            {
                CodeSelectChangedHandler eh = this._ReportCodeSelectChanged;
                CodeSelectChangedHandler eh2;
                CodeSelectChangedHandler eh3;
                do
                {
                    eh2 = eh;
                    eh3 = (CodeSelectChangedHandler)Delegate.Remove(eh2, value);
                    eh = Interlocked.CompareExchange<CodeSelectChangedHandler>(ref this._ReportCodeSelectChanged, eh3, eh2);
                }
                while (!object.ReferenceEquals(eh, eh2));
            }
        }

        public event SectorElementCopyHandler SectorElementCopy
        {
            // Same lock-free compare-and-swap subscription pattern as the other two events.
            add
            {
                SectorElementCopyHandler eh = this._SectorElementCopy;
                SectorElementCopyHandler eh2;
                SectorElementCopyHandler eh3;
                do
                {
                    eh2 = eh;
                    eh3 = (SectorElementCopyHandler)Delegate.Combine(eh2, value);
                    eh = Interlocked.CompareExchange<SectorElementCopyHandler>(ref this._SectorElementCopy, eh3, eh2);
                }
                while (!object.ReferenceEquals(eh, eh2));
            }
            remove
            {
                SectorElementCopyHandler eh = this._SectorElementCopy;
                SectorElementCopyHandler eh2;
                SectorElementCopyHandler eh3;
                do
                {
                    eh2 = eh;
                    eh3 = (SectorElementCopyHandler)Delegate.Remove(eh2, value);
                    eh = Interlocked.CompareExchange<SectorElementCopyHandler>(ref this._SectorElementCopy, eh3, eh2);
                }
                while (!object.ReferenceEquals(eh, eh2));
            }
        }

        /// <summary>点击隐藏按钮时触发</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void butContainer_HideButtonClick(object sender, MouseEventArgs e)
        {
            // HideCondition is read before it is toggled: true means the news lists are hidden now
            // and must be added back; false means they are shown and must be removed. The Contains
            // check stops a double add or remove from creating duplicate entries.
            if (this.htabUserStockContainer.HiddenButton.HideCondition)
            {
                if (!this.ControlBases.Contains(this.newsListViewLeft))
                {
                    this.ControlBases.Add(this.newsListViewLeft);
                    this.ControlBases.Add(this.newsListViewRight);
                }
            }
            else if (this.ControlBases.Contains(this.newsListViewLeft))
            {
                this.ControlBases.Remove(this.newsListViewLeft);
                this.ControlBases.Remove(this.newsListViewRight);
            }
            // Flips the state after the list change, so SetClientRectangle picks the matching
            // layout branch.
            this.htabUserStockContainer.HiddenButton.HideCondition = !this.htabUserStockContainer.HiddenButton.HideCondition;
            this.SetClientRectangle();
            this.InvalidateAll();
        }

        /// <summary>htab状态改变事件</summary>
        /// <param name="active"></param>
        private void htabUserStockContainer_ActiveChangedHandle(int old, int active)
        {
            // Maps the new tab index to a block id; an index outside _Blocks (for example -1)
            // leaves sectorID empty and the method does nothing.
            string sectorID = string.Empty;
            if (_Blocks != null && active >= 0 && active < _Blocks.Count)
            {
                sectorID = _Blocks[active].Key;
            }
            // Reloads only when the block really changed, so clicking the tab that is already
            // active does not reset the charts or the selection.
            if (_ReportContainer.SectorID != sectorID && !string.IsNullOrEmpty(sectorID))
            {
                //所属板块改变之后
                this.mTrendStockContainer.SetCode(0);
                this.kLineStockContainer.SetCode(0);
                this.newsListViewLeft.SetBlockID(sectorID, false, true);
                this.newsListViewRight.SetBlockID(sectorID, false, true);
                this._ReportContainer.SectorID = sectorID; //设置板块ID，即自选股板块的id号
                this._ReportContainer.SelectedCode = 0;
                // When the page is inactive only the sector id is stored; OnActive later does the
                // request and subscribe for it.
                if (this.Active)
                {
                    this._ReportContainer.DrawReportForm();
                    this._ReportContainer.RequestData();
                    this._ReportContainer.SubscribeData();
                }
                if (_CustStockSectorIdChanged != null) { _CustStockSectorIdChanged(sectorID); }	//板块改变时触发该事件
            }
        }

        /// <summary>报表点击事件</summary>
        /// <param name="codeSelect"></param>
        private void _ReportContainer_CodeSelectChanged(int codeSelect)	//报表代码要选择的代码，中部大的报表
        {
            // 0 is the reset value this class passes to the charts, so it is not forwarded as a
            // real selection.
            if (codeSelect == 0)
            {
                return;
            }

            // While a navigation key is held, _keyRequset is true, so false is passed here;
            // DoCtrlCommonOnKeyUp then calls RequestData on both charts once the key is released.
            this.mTrendStockContainer.SetCode(codeSelect, !_keyRequset);
            this.kLineStockContainer.SetCode(codeSelect, !_keyRequset);

            if (_ReportCodeSelectChanged != null)
            {
                _ReportCodeSelectChanged(codeSelect);
            }
        }

        private void hideArrowButton_HideArrowButtonClick(object sender, MouseEventArgs e)
        {
            // Same read-then-toggle scheme as the tab hide button: true means the trend and K-line
            // charts are hidden now and are added back, false means they are removed.
            if (this.hideArrowButton.HideCondition)
            {
                if (!this.ControlBases.Contains(this.mTrendStockContainer))
                {
                    this.ControlBases.Add(this.mTrendStockContainer);
                    this.ControlBases.Add(this.kLineStockContainer);
                }
            }
            else if (this.ControlBases.Contains(this.mTrendStockContainer))
            {
                this.ControlBases.Remove(this.mTrendStockContainer);
                this.ControlBases.Remove(this.kLineStockContainer);
            }
            this.hideArrowButton.HideCondition = !this.hideArrowButton.HideCondition;
            this.SetClientRectangle();
            this.InvalidateAll();
        }

        /// <summary>根据板块代码切换到对应的Htab栏目</summary>
        /// <param name="sectorid"></param>
        public void SetUserStockData(string sectorid)
        {
            // With no user blocks there is no tab to point at, so nothing is changed.
            if (_Blocks == null || _Blocks.Count == 0)
                return;
            // An empty id falls back to the first block; for example, with blocks
            // [("A","Mine"),("B","Tech")], passing "" loads "A".
            if (string.IsNullOrEmpty(sectorid))
            {
                KeyValuePair<string, string> item = this._Blocks[0];
                sectorid = item.Key;
            }
            // Unlike the tab handler, the selected code is not reset here, and the event is raised
            // below, only after a matching tab is found.
            if (_ReportContainer.SectorID != sectorid)
            {
                this.mTrendStockContainer.SetCode(0);
                this.kLineStockContainer.SetCode(0);
                this.newsListViewLeft.SetBlockID(sectorid, false, true);
                this.newsListViewRight.SetBlockID(sectorid, false, true);
                this._ReportContainer.SectorID = sectorid;
                if (this.Active)
                {
                    this._ReportContainer.DrawReportForm();
                    this._ReportContainer.RequestData();
                    this._ReportContainer.SubscribeData();
                }
                if (this._Blocks != null)
                {
                    bool flag = false;
                    // Finds the tab for the new block so the tab strip matches the report.
                    // SetIndexOnly moves the highlight, and the event is raised directly here.
                    for (int i = 0; i < this._Blocks.Count; i++)
                    {
                        KeyValuePair<string, string> keyValuePair2 = this._Blocks[i];
                        if (keyValuePair2.Key.Equals(this._ReportContainer.SectorID))
                        {
                            this.htabUserStockContainer.SetIndexOnly(i);
                            if (this._CustStockSectorIdChanged != null)
                            {
                                this._CustStockSectorIdChanged(this._Blocks[i].Key.ToString());
                            }
                            flag = true;
                            break;
                        }
                    }
                    // An id that is not one of the user's blocks still loads into the report, but
                    // no tab is highlighted.
                    if (!flag)
                    {
                        this.htabUserStockContainer.ActiveIndex = -1;
                    }
                    this.InvalidateRegion(this.htabUserStockContainer);
                }
            }
        }

        public override bool CtrlCommon_OnKeyDown(KeyEventArgs e)
        {
            // Only navigation keys start a key run; the first KeyDown saves the focused
            // sub-container and turns on _keyRequset, and auto-repeat KeyDowns leave both
            // unchanged.
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.PageUp || e.KeyCode == Keys.PageDown)
            {
                if (_firsttimekeydown)
                {
                    _ControlBaseKeyDownOn = this.CurrentControlBase;
                    _keyRequset = true;
                    _firsttimekeydown = false;
                }
            }
            return base.CtrlCommon_OnKeyDown(e);
        }

        public override bool DoCtrlCommonOnKeyUp(KeyEventArgs e)
        {
            // Every KeyUp ends the key run, whichever key it is, so the next navigation key starts
            // a fresh run.
            _keyRequset = false;
            _firsttimekeydown = true;
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.PageUp || e.KeyCode == Keys.PageDown)
            {
                // The charts are refreshed only if the run started in the report, because only
                // then were code changes sent to them without loading data.
                if (_ControlBaseKeyDownOn == _ReportContainer)
                {
                    mTrendStockContainer.RequestData();
                    kLineStockContainer.RequestData();
                }
            }
            return base.DoCtrlCommonOnKeyUp(e);
        }

        protected override void OnActive()
        {
            // The block may have changed while the page was inactive (see
            // OnCustomBlockElementUpdated), so its cached members are refreshed before data is
            // requested.
            if (!string.IsNullOrEmpty(_ReportContainer.SectorID))
            {
                _ReportContainer.RefreshSectorElementCache();
            }
            // The handler is attached on activation and detached in OnDeactive, so received data
            // is handled only while the page is active.
            Cm.DoCMReceiveData += Cm_DoCMReceiveData;
            RequestData();
            SubscribeData();
            _ReportContainer.StartWorkThread();
        }

        protected override void OnDeactive()
        {
            // Undoes OnActive in reverse order: stop the worker thread, detach the receive
            // handler, then cancel the subscriptions.
            _ReportContainer.StopWorkThread();
            Cm.DoCMReceiveData -= Cm_DoCMReceiveData;
            CancelSubscribeData();
        }

        /// <summary>
        /// Ends the report's worker thread for good, unlike OnDeactive, which only stops it.
        /// </summary>
        public void DestroyWorkThread()
        {
            _ReportContainer.DestroyWorkThread();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            SetClientRectangle();
            InvalidateAll();
        }

        /// <summary>
        /// Places each sub-container in pixels. The report takes two thirds of the width and
        /// height, or the full width minus the 10-pixel arrow strip when the charts are hidden. The
        /// tab strip is 18 pixels high (0x12). Integer division truncates, so a width of 100 gives
        /// 100/3*2 = 66.
        /// </summary>
        private void SetClientRectangle()
        {
            // A zero-sized control (for example while minimized) or an empty list would give zero
            // or negative rectangles, so the layout is skipped.
            if (this.ClientRectangle.Width == 0 || this.ClientRectangle.Height == 0 || this.ControlBases.Count == 0)
            {
                return;
            }
            _initCustOrderBtn.ClientRectangle = new Rectangle(this.ClientRectangle.X + 1, this.ClientRectangle.Y + 1, 31, 18);
            if (!htabUserStockContainer.HiddenButton.HideCondition)
            {
                if (!hideArrowButton.HideCondition)
                {
                    // Example with a 900x600 client area at (0,0): the report is 600x400, the
                    // arrow is at x=600 and 10 wide, the trend chart starts at x=610 and is
                    // 290x200, and the K-line chart starts at y=201 and is 400-200-1 = 199 high,
                    // leaving a 1-pixel gap.
                    this._ReportContainer.ClientRectangle = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width / 3 * 2, this.ClientRectangle.Height / 3 * 2); //中间部分的报价2/3
                    this.hideArrowButton.ClientRectangle = new Rectangle(this._ReportContainer.Right, this._ReportContainer.Top, 10, this._ReportContainer.Height); //右边的箭头
                    this.mTrendStockContainer.ClientRectangle = new Rectangle(this.hideArrowButton.Right, this._ReportContainer.Top, this.ClientRectangle.Right - this.hideArrowButton.Right, this._ReportContainer.Height / 2);
                    this.kLineStockContainer.ClientRectangle = new Rectangle(this.hideArrowButton.Right, this.mTrendStockContainer.Bottom + 1, this.mTrendStockContainer.Width, this._ReportContainer.Bottom - this.mTrendStockContainer.Bottom - 1);
                }
                else
                {
                    this._ReportContainer.ClientRectangle = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width - 10, this.ClientRectangle.Height / 3 * 2);
                    this.hideArrowButton.ClientRectangle = new Rectangle(this._ReportContainer.Right, this._ReportContainer.Top, 10, this._ReportContainer.Height);
                }
                // The tab strip sits directly under the report; in the 900x600 example it takes
                // y=400 to 418, and the news lists share the remaining 182 pixels, 450 pixels each
                // in width.
                this.htabUserStockContainer.ClientRectangle = new Rectangle(this.ClientRectangle.X, this._ReportContainer.Bottom, this.ClientRectangle.Width, 0x12); //中间栏目，存放自选股，标签栏 
                this.newsListViewLeft.ClientRectangle = new Rectangle(this.ClientRectangle.X, this.htabUserStockContainer.Bottom, this.ClientRectangle.Width / 2, this.ClientRectangle.Bottom - this.htabUserStockContainer.Bottom);
                this.newsListViewRight.ClientRectangle = new Rectangle(this.newsListViewLeft.Right, this.newsListViewLeft.Top, this.ClientRectangle.Right - this.newsListViewLeft.Right, this.newsListViewLeft.Height);
            }
            else
            {
                if (!hideArrowButton.HideCondition)
                {
                    // With the news lists hidden, the report grows down to 18 pixels above the
                    // bottom and the tab strip fills that last band. The height comes from Bottom,
                    // which equals Height only when the client area starts at y=0.
                    this._ReportContainer.ClientRectangle = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width / 3 * 2, this.ClientRectangle.Bottom - 0x12);
                    this.hideArrowButton.ClientRectangle = new Rectangle(this._ReportContainer.Right, this._ReportContainer.Top, 10, this._ReportContainer.Height);
                    this.mTrendStockContainer.ClientRectangle = new Rectangle(this.hideArrowButton.Right, this._ReportContainer.Top, this.ClientRectangle.Right - this.hideArrowButton.Right, this._ReportContainer.Height / 2);
                    this.kLineStockContainer.ClientRectangle = new Rectangle(this.hideArrowButton.Right, this.mTrendStockContainer.Bottom + 1, this.mTrendStockContainer.Width, this._ReportContainer.Bottom - this.mTrendStockContainer.Bottom - 1);
                }
                else
                {
                    this._ReportContainer.ClientRectangle = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width - 10, this.ClientRectangle.Bottom - 0x12);
                    this.hideArrowButton.ClientRectangle = new Rectangle(this._ReportContainer.Right, this._ReportContainer.Top, 10, this._ReportContainer.Height);
                }
                this.htabUserStockContainer.ClientRectangle = new Rectangle(this.ClientRectangle.X, this._ReportContainer.Bottom, this.ClientRectangle.Width, 0x12);
            }
        }

        /// <summary>
        /// Only a change to the block currently shown, on an active page, triggers a reload; an
        /// inactive page is refreshed by OnActive instead.
        /// </summary>
        protected override void OnCustomBlockElementUpdated(string blockId, List<string> lstUpdCodes, List<string> lstDelCodes)
        {
            if (this.Active && this._ReportContainer.SectorID == blockId)
            {
                this._ReportContainer.RefreshSectorElementCache();
                this._ReportContainer.RequestData();
            }
            base.OnCustomBlockElementUpdated(blockId, lstUpdCodes, lstDelCodes);
        }

        /// <summary>
        /// Runs when the set of user blocks changes, for example when a block is added, removed or
        /// renamed. It rebuilds all tab captions from Dc.UserBlock and looks for the currently
        /// loaded block among them.
        /// </summary>
        protected override void OnCustomBlockUpdated()
        {
            this._Blocks = this.Dc.UserBlock;
            int num = -1;
            List<HButtonItemTabContainer> tabButtons = new List<HButtonItemTabContainer>();
            for (int i = 0; i < this._Blocks.Count; i++)
            {
                HButtonItemTabContainer hButtonItemCommon = new HButtonItemTabContainer();
                hButtonItemCommon.Text = this._Blocks[i].Value.ToString();
                tabButtons.Add(hButtonItemCommon);
                if (this._Blocks[i].Key.Equals(this._ReportContainer.SectorID))
                {
                    num = i;
                }
            }
            this.htabUserStockContainer.SetTabCaption(tabButtons.ToArray());
            // If the loaded block still exists, only the highlight moves to its new index.
            // Otherwise the first tab is selected and the tab handler is called by hand with (-1,
            // 0), so block 0 loads and the event fires; with no blocks left, index 0 is out of
            // range and nothing is reloaded.
            if (num != -1)
            {
                this.htabUserStockContainer.SetIndexOnly(num);
            }
            else
            {
                this.htabUserStockContainer.SetIndexOnly(0);
                this.htabUserStockContainer_ActiveChangedHandle(-1, 0);
            }
            base.OnCustomBlockUpdated();
        }

        /// <summary>
        /// Export is handled entirely by the report container; the charts and news lists are not
        /// included.
        /// </summary>
        public void ExportDataToExcel()
        {
            _ReportContainer.ExportDataToExcel();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // MousePosition is in screen coordinates; subtracting the control's screen origin
            // gives a point in client coordinates, used to place the tooltip.
            Point mousePosition = MousePosition;
            mousePosition = new Point(mousePosition.X - this.PointToScreen(new Point(0, 0)).X, MousePosition.Y - this.PointToScreen(new Point(0, 0)).Y);
            //鼠标位置不动，不显示
            if (this.pointBefore == mousePosition) { return; }
            //存在且坐标包含该点的处理
            if (_initCustOrderBtn != null && _initCustOrderBtn.ClientRectangle.Contains(e.Location))
            {
                // Shown 5 pixels right of and below the pointer, so the tip does not sit under the
                // cursor. The hit test uses e.Location, which is also in client coordinates.
                _Tip.Show(_TipStr, this, mousePosition.X + 5, mousePosition.Y + 5);
            }
            else
            {
                _Tip.Hide(this);
            }
            // Stored for every move, whether or not the tip was shown, so the next event at the
            // same point returns early.
            pointBefore = mousePosition;
        }
    }
}

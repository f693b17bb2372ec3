/*
 * Builds a sector-monitoring screen from drawn sub-containers. The top half pairs a sector index
 * quote list with an intraday-trend or K-line chart, the middle pairs that sector's constituent
 * stock list with a second chart, and the bottom strip holds two news lists. Choosing a sector
 * sets the upper chart's code, clears the lower chart and points the stock list and both news
 * lists at the sector's publish code. While Up, Down, PageUp or PageDown is held, the stock list
 * is not reloaded; after key-up a 50 ms timer loads it once 150 ms have passed. Each chart area's
 * tab strip swaps its trend container for a lazily created K-line container inside ControlBases.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SolveZa.Base;
using SolveZa.SectorCtrl;
using SolveZa.TrendWidgets;
using SolveZa.ReportForm;
using SolveZa.KlineTinyComponent;
using SolveZa.NewsReport;
using System.Drawing.Printing;
using LorreNor;
using SolveZa.Controls;
using SolveZa.CommonControls;



namespace SolveZa.Controls{
    /// <summary>
    /// 板块监控控件
    /// </summary>
    public class CtrlBlockMonitor : CtrlCommon
    {
        /// <summary>
        /// Layout constant used by SetClientRectangle. When NewsListDataRegionHidden is true, each
        /// third of the height is (Height + 47) / 3, and the news band is one third minus 47. For
        /// Height 600 this gives thirds of 215 and a news band of 168 px.
        /// </summary>
        private const int _DownRemainHeight = 47;

        /// <summary>
        /// Designer-style component container, disposed only when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Cotrols
        //近期走势窗口控件
        private QuoteControlBase mTrendBlockContainer = null;
        private QuoteControlBase mTrendStockContainer = null;

        //K线（窗口控件）
        private TinyKlineContainerConstructor kLineBlockContainer = null;
        private TinyKlineContainerConstructor kLineStockContainer = null;

        //报价列表
        private MarketQuoteReportContainer _ReportSectorIndexContainer = null;
        private MarketQuoteReportContainer _ReportSectorElementContainer = null;

        /// <summary>
        /// Tab strips above each chart area: tab 0 shows the trend container and tab 1 the K-line
        /// container.
        /// </summary>
        private SolveZa.CommonControls.HTabContainerNew hSpliterContainerNew = null;
        private SolveZa.CommonControls.HTabContainerNew hSpliterContainerStockNew = null;
        /// <summary>
        /// The left news list covers one info type. The right one covers two and owns the hide/show
        /// button wired in InitContainers.
        /// </summary>
        private NewsListViewWithTitleContainer newsListViewLeft = null;
        private NewsListViewWithTitleContainer newsListViewRight = null;

        /// <summary>
        /// Debounce timer for keyboard navigation on the index list. It is created in the
        /// constructor, so Dispose can use it without a null check.
        /// </summary>
        private Timer KeyDownAndUpTimer;

        #endregion

        /// <summary>
        /// Last codes handled by the selection handlers, so repeated notifications for the same
        /// code are ignored. The element code is reset to 0 when a new sector's stock list is
        /// loaded.
        /// </summary>
        private int _CurrentSectorIndexSelectedCode = 0;
        private int _CurrentSectorElementSelectedCode = 0;

        /// <summary>
        /// 释放顶级窗口控件占用的资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Clears outside subscribers and detaches handlers from the sub-containers before the
            // timer and base cleanup. The timer is stopped and disposed whether or not disposing
            // is true.
            ReportSectorIndexCodeSelectChanged = null;
            if (_ReportSectorIndexContainer != null)
            {
                _ReportSectorIndexContainer.CodeSelectChanged -= _ReportSectorIndexContainer_CodeSelectChanged;
            }
            ReportSectorElementCodeSelectChanged = null;
            SectorElementCopy = null;
            if (_ReportSectorElementContainer != null)
            {
                _ReportSectorElementContainer.CodeSelectChanged -= _ReportSectorElementContainer_CodeSelectChanged;
            }

            if (hSpliterContainerNew != null)
            {
                hSpliterContainerNew.ActiveChangedHandle -= hSectorStockTrendContainer_ActiveChangedHandle;
            }
            if (hSpliterContainerStockNew != null)
            {
                hSpliterContainerStockNew.ActiveChangedHandle -= hSpliterContainerStockNew_ActiveChangedHandle;
            }

            if (KeyDownAndUpTimer.Enabled)
            {
                KeyDownAndUpTimer.Stop();
            }
            KeyDownAndUpTimer.Tick -= new EventHandler(KeyDownAndUpTimer_Tick);
            KeyDownAndUpTimer.Dispose();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Sets the font-based auto scaling and the DarkGray background that shows through the 1 px
        /// gaps SetClientRectangle leaves between regions.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CtrlBlockMonitor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DarkGray;
            this.Name = "CtrlBlockMonitor";
            this.ResumeLayout(false);

        }


        /// <summary>
        /// 板块板
        /// </summary>
        public string IndexSectorType
        {
            get
            {
                // Pass-through to the index list. Like the other properties below, it throws if
                // called before InitContainers has run.
                return _ReportSectorIndexContainer.SectorType; 
            }
        }
        /// <summary>
        /// 板块报价
        /// </summary>
        public string IndexReportType
        {
            get { return _ReportSectorIndexContainer.ReportType; }
        }

        /// <summary>
        /// 个股板
        /// </summary>
        public string ElementSectorType
        {
            get
            {
                return _ReportSectorElementContainer.SectorType;
            }
        }
        /// <summary>
        /// 个股报价
        /// </summary>
        public string ElementReportType
        {
            get { return _ReportSectorElementContainer.ReportType; }
        }


        /// <summary>
        /// 索引列表的选择项
        /// </summary>
        public int ReportSectorIndexContainer_SelectedCode
        {
            // Reads and writes go straight to the index list's SelectedCode with no local caching.
            set { _ReportSectorIndexContainer.SelectedCode = value; }
            get { return _ReportSectorIndexContainer.SelectedCode; }
        }

        /// <summary>
        /// 元素列表的选择项
        /// </summary>
        public int ReportSectorElementContainer_SelectedCode
        {
            set { _ReportSectorElementContainer.SelectedCode = value; }
            get { return _ReportSectorElementContainer.SelectedCode; }
        }

        /// <summary>
        /// Raised after this control has applied an index-list selection to its charts and stock
        /// list.
        /// </summary>
        public event CodeSelectChangedHandler ReportSectorIndexCodeSelectChanged;

        /// <summary>
        /// Raised after an element-list selection has been applied to the lower chart.
        /// </summary>
        public event CodeSelectChangedHandler ReportSectorElementCodeSelectChanged;

        /// <summary>
        /// Raised when either quote list reports a copy of elements, and carries the same list of
        /// codes.
        /// </summary>
        public event SectorElementCopyHandler SectorElementCopy;

        /// <summary>
        /// Time of the last navigation key-up on the index list. The timer tick loads data only
        /// when more than 150 ms have passed since it.
        /// </summary>
        private DateTime _TimerStartDateTime = new DateTime();

        /// <summary>
        /// Containers must exist before the timer is wired, because the tick handler and Dispose
        /// read them.
        /// </summary>
        public CtrlBlockMonitor()
            : base()
        {
            InitializeComponent();

            InitContainers();

            KeyDownAndUpTimer = new Timer();
            // The 50 ms interval only polls. The real delay is the 150 ms threshold in the tick,
            // so loading happens on roughly the fourth tick after the last key-up.
            KeyDownAndUpTimer.Interval = 50;
            KeyDownAndUpTimer.Tick += new EventHandler(KeyDownAndUpTimer_Tick);
        }


        /// <summary>
        /// 原来的SetSector，可能不需要这个接口
        /// </summary>
        /// <param name="publishcode"></param>
        public void SetBlockID(string publishcode)
        {
            // Does nothing when the publish code matches the current sector. Otherwise every chart
            // is reset to code 0 and the news lists are cleared. The stock list's SectorID is
            // emptied and redrawn before the index list gets the new sector. Data is requested and
            // subscribed only while the control is Active.
            if (publishcode != _ReportSectorIndexContainer.SectorID)
            {
                mTrendBlockContainer.SetCode(0);
                // K-line containers are null until first used, so they are reset only if created.
                if (kLineBlockContainerCreated)
                {
                    kLineBlockContainer.SetCode(0);
                }

                mTrendStockContainer.SetCode(0);
                if (kLineStockContainerCreated)
                {
                    kLineStockContainer.SetCode(0);
                }

                newsListViewLeft.ClearView();
                newsListViewRight.SetCode(0, false);

                _ReportSectorElementContainer.SectorID = string.Empty;
                _ReportSectorElementContainer.DrawReportForm();

                _ReportSectorIndexContainer.SectorID = publishcode;

                if (Active)
                {
                    _ReportSectorIndexContainer.DrawReportForm();
                    _ReportSectorIndexContainer.RequestData();
                    _ReportSectorIndexContainer.SubscribeData();
                }

            }

        }

        /// <summary>
        /// 初始化对象
        /// </summary>
        private void InitContainers()
        {
            // The factory's result is cast to TrendContainer. An instance of another type would
            // throw InvalidCastException here.
            mTrendBlockContainer = CreateTrendContainerInstance.CreateTrendInstance(LorreNor.MarketType.AStock, 2, true, true, true, false, false, false, true, false);
            mTrendBlockContainer.ParentControl = this;
            ((TrendWidgets.TrendContainer)mTrendBlockContainer).HasBorder = false;
            ((TrendWidgets.TrendContainer)mTrendBlockContainer).JumpAfterDoubleClick = true;

            mTrendStockContainer = CreateTrendContainerInstance.CreateTrendInstance(LorreNor.MarketType.AStock, 2, true, true, true, false, false, false, true, false);
            mTrendStockContainer.ParentControl = this;
            ((TrendWidgets.TrendContainer)mTrendStockContainer).HasBorder = false;
            ((TrendWidgets.TrendContainer)mTrendStockContainer).JumpAfterDoubleClick = true;

            // Both quote lists use the same market and report type and differ only in sector type.
            // Their copy events share one forwarder.
            _ReportSectorIndexContainer = new MarketQuoteReportContainer(
                LorreNor.MarketType.AStock,
                LorreNor.ReportConfigDefines.ST_Index,
                LorreNor.ReportConfigDefines.Rep_MarketQuote,
                true,
                true


            );
            _ReportSectorIndexContainer.ParentControl = this;

            _ReportSectorIndexContainer.CodeSelectChanged += new ReportForm.CodeSelectChangedHandler(_ReportSectorIndexContainer_CodeSelectChanged);
            _ReportSectorIndexContainer.ReportElementCopy += new SectorElementCopyHandler(_ReportContainer_SectorElementCopy);

            _ReportSectorElementContainer = new MarketQuoteReportContainer(
                LorreNor.MarketType.AStock,
                LorreNor.ReportConfigDefines.ST_AStock,
                LorreNor.ReportConfigDefines.Rep_MarketQuote,
                true,
                true

            );
            _ReportSectorElementContainer.ParentControl = this;

            _ReportSectorElementContainer.CodeSelectChanged += new ReportForm.CodeSelectChangedHandler(_ReportSectorElementContainer_CodeSelectChanged);
            _ReportSectorElementContainer.ReportElementCopy += new SectorElementCopyHandler(_ReportContainer_SectorElementCopy);

            // ActiveIndex is set to 0 before the handler is attached, so this initial assignment
            // cannot run the swap logic.
            hSpliterContainerNew = new SolveZa.CommonControls.HTabContainerNew();
            hSpliterContainerNew.ParentControl = this;
            hSpliterContainerNew.HasDownLine = true;
            hSpliterContainerNew.DrawTheBottomSpliter = true;
            List<SolveZa.CommonControls.HButtonItemTabContainer> hSpliterSource = new List<HButtonItemTabContainer>() {
            new HButtonItemTabContainer() { Text = "分时" }, new HButtonItemTabContainer() { Text = "K线",DrawBackSpliterLine=false} };
            hSpliterContainerNew.SetTabCaption(hSpliterSource.ToArray());
            hSpliterContainerNew.TabItemWidth = 37;
            hSpliterContainerNew.ActiveIndex = 0;
            hSpliterContainerNew.ActiveChangedHandle += new SolveZa.CommonControls.ActiveChanged(hSectorStockTrendContainer_ActiveChangedHandle);

            hSpliterContainerStockNew = new SolveZa.CommonControls.HTabContainerNew();
            hSpliterContainerStockNew.ParentControl = this;
            hSpliterContainerStockNew.DrawTheBottomSpliter = true;
            List<SolveZa.CommonControls.HButtonItemTabContainer> hSpliterStockSource = new List<HButtonItemTabContainer>() {
            new HButtonItemTabContainer() { Text = "分时" }, new HButtonItemTabContainer() { Text = "K线",DrawBackSpliterLine=false} };
            hSpliterContainerStockNew.SetTabCaption(hSpliterStockSource.ToArray());
            hSpliterContainerStockNew.TabItemWidth = 37;
            hSpliterContainerStockNew.ActiveIndex = 0;
            hSpliterContainerStockNew.ActiveChangedHandle += new SolveZa.CommonControls.ActiveChanged(hSpliterContainerStockNew_ActiveChangedHandle);

            // The left list gets one InfoMineOrg filter and the right list gets two. Only the
            // right list's hide button is wired, and its handler toggles both lists.
            newsListViewLeft = new NewsListViewWithTitleContainer("公司新闻", true, false,
                NewsListColumn.DateTime, NewsListColumn.StockNameWithInfoType, NewsListColumn.Title);
            newsListViewLeft.InfoMineTypes = new List<InfoMineOrg>();
            newsListViewLeft.InfoMineTypes.Add(InfoMineOrg.RALRAVEL);
            newsListViewLeft.ParentControl = this;

            newsListViewRight = new NewsListViewWithTitleContainer("公告、研报", true, true,
                NewsListColumn.DateTime, NewsListColumn.StockNameWithInfoType, NewsListColumn.Title);

            newsListViewRight.InfoMineTypes = new List<InfoMineOrg>();
            newsListViewRight.InfoMineTypes.Add(InfoMineOrg.FUND);
            newsListViewRight.InfoMineTypes.Add(InfoMineOrg.ANALYSIS);

            newsListViewRight.ParentControl = this;
            newsListViewRight.OnHideBtnClick += new EventHandler(HideOrShowNewsListView);


            // ControlBases holds the drawn containers. The K-line containers are absent until
            // first requested, and the index list becomes the initial focus.
            ControlBases.Add(_ReportSectorIndexContainer);
            ControlBases.Add(_ReportSectorElementContainer);
            ControlBases.Add(hSpliterContainerNew);
            ControlBases.Add(hSpliterContainerStockNew);

            ControlBases.Add(mTrendBlockContainer);
            ControlBases.Add(mTrendStockContainer);
            ControlBases.Add(newsListViewLeft);
            ControlBases.Add(newsListViewRight);
            CurrentControlBase = ControlBases[0];
        }

        /// <summary>
        /// 报价列表复制成份事件转发
        /// </summary>
        /// <param name="unicode"></param>
        private void _ReportContainer_SectorElementCopy(List<int> unicode)
        {
            // Forwards only when someone has subscribed, because raising a null event would throw.
            if (SectorElementCopy != null)
            {
                SectorElementCopy(unicode);
            }
        }

        private bool kLineBlockContainerCreated = false;
        private bool kLineStockContainerCreated = false;
        /// <summary>
        /// Swaps the upper chart between trend and K-line and carries the current code across. The
        /// Contains checks make a repeated switch to the same tab a no-op. On first use, the K-line
        /// container copies the trend container's rectangle, because SetClientRectangle skips it
        /// until the Created flag is set.
        /// </summary>
        private void hSectorStockTrendContainer_ActiveChangedHandle(int old, int active)
        {
            if (active == 0 && ControlBases.Contains(kLineBlockContainer))
            {
                ControlBases.Remove(kLineBlockContainer);
                if (!ControlBases.Contains(mTrendBlockContainer))
                {
                    ControlBases.Add(mTrendBlockContainer);
                    mTrendBlockContainer.SetCode(kLineBlockContainer.Code, true);
                }

                InvalidateRegion(mTrendBlockContainer);
            }
            else if (active == 1 && ControlBases.Contains(mTrendBlockContainer))
            {
                ControlBases.Remove(mTrendBlockContainer);
                if (!kLineBlockContainerCreated)
                {
                    kLineBlockContainer = new TinyKlineContainerConstructor(2);
                    kLineBlockContainer.HasCoordinateX = true;
                    kLineBlockContainer.HasTitle = true;
                    kLineBlockContainer.HasCoordinateY = true;
                    kLineBlockContainer.HideLastData = true;
                    kLineBlockContainer.ParentControl = this;

                    kLineBlockContainer.HasBorder = false;

                    kLineBlockContainer.ClientRectangle = mTrendBlockContainer.ClientRectangle;

                    kLineBlockContainerCreated = true;
                }
                if (!ControlBases.Contains(kLineBlockContainer))
                {
                    ControlBases.Add(kLineBlockContainer);
                    kLineBlockContainer.SetCode(mTrendBlockContainer.Code, true);
                }
                InvalidateRegion(kLineBlockContainer);
            }
        }
        /// <summary>
        /// Same swap for the lower chart, except a code of 0 is not carried across, so switching
        /// with no stock selected leaves the other chart empty. Here the region is repainted only
        /// when the container was actually added.
        /// </summary>
        private void hSpliterContainerStockNew_ActiveChangedHandle(int old, int active)
        {

            if (active == 0 && ControlBases.Contains(kLineStockContainer))
            {
                ControlBases.Remove(kLineStockContainer);
                if (!ControlBases.Contains(mTrendStockContainer))
                {
                    ControlBases.Add(mTrendStockContainer);
                    if (kLineStockContainer.Code != 0)
                    {
                        mTrendStockContainer.SetCode(kLineStockContainer.Code, true);
                    }
                    InvalidateRegion(mTrendStockContainer);
                }
            }
            else if (active == 1 && ControlBases.Contains(mTrendStockContainer))
            {
                ControlBases.Remove(mTrendStockContainer);
                if (!kLineStockContainerCreated)
                {
                    kLineStockContainer = new TinyKlineContainerConstructor(2);
                    kLineStockContainer.HasCoordinateX = true;
                    kLineStockContainer.HasTitle = true;
                    kLineStockContainer.HasCoordinateY = true;
                    kLineStockContainer.HideLastData = true;
                    kLineStockContainer.ParentControl = this;

                    kLineStockContainer.HasBorder = false;

                    kLineStockContainer.ClientRectangle = mTrendStockContainer.ClientRectangle;

                    kLineStockContainerCreated = true;
                }
                if (!ControlBases.Contains(kLineStockContainer))
                {
                    ControlBases.Add(kLineStockContainer);
                    if (mTrendStockContainer.Code != 0)
                    {
                        kLineStockContainer.SetCode(mTrendStockContainer.Code, true);
                    }
                    InvalidateRegion(kLineStockContainer);
                }

            }
        }



        /// <summary>
        /// Latches on the first navigation key-down. Auto-repeat key-downs keep the container that
        /// had focus when the press began, and key-up reads it back.
        /// </summary>
        private bool _KeyDown = false;
        private QuoteControlBase ControlBaseKeyDownOn;
        /// <summary>
        /// Records the press and still lets the base class move the selection, whose handlers see
        /// _KeyDown as true.
        /// </summary>
        public override bool CtrlCommon_OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.PageUp || e.KeyCode == Keys.PageDown)
            {
                if (!_KeyDown)
                {
                    _KeyDown = true;
                    ControlBaseKeyDownOn = this.CurrentControlBase;
                }
            }
            return base.CtrlCommon_OnKeyDown(e);
        }

        /// <summary>
        /// Clears the latch and then loads data. On the index list, the timer window restarts, so
        /// each key-up pushes the load back. On the stock list, the chart on the active tab is
        /// loaded at once if it has a code.
        /// </summary>
        public override bool DoCtrlCommonOnKeyUp(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.PageUp || e.KeyCode == Keys.PageDown)
            {
                if (_KeyDown)
                {
                    _KeyDown = false;
                    if (ControlBaseKeyDownOn == _ReportSectorIndexContainer)
                    {
                        _TimerStartDateTime = DateTime.Now;
                        if (!KeyDownAndUpTimer.Enabled)
                        {
                            KeyDownAndUpTimer.Start();
                        }
                    }
                    else if (ControlBaseKeyDownOn == _ReportSectorElementContainer)
                    {
                        // ActiveIndex 1 means the tab handler has already created the K-line
                        // container, so its Code can be read.
                        if ((hSpliterContainerStockNew.ActiveIndex == 0)
                             && (mTrendStockContainer.Code != 0))
                        {
                            mTrendStockContainer.RequestData();
                            mTrendStockContainer.SubscribeData();
                        }
                        else if ((hSpliterContainerStockNew.ActiveIndex == 1)
                            && (kLineStockContainer.Code != 0))
                        {
                            kLineStockContainer.RequestData();
                            kLineStockContainer.SubscribeData();
                        }
                    }
                }

            }
            return base.DoCtrlCommonOnKeyUp(e);
        }

        /// <summary>
        /// 定时器：按键新驱动型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void KeyDownAndUpTimer_Tick(object sender, EventArgs e)
        {
            // Waits until no key is held and the last key-up is more than 150 ms old. Until then
            // the timer keeps running and polling.
            if (((DateTime.Now - _TimerStartDateTime).TotalMilliseconds > 150) && !_KeyDown)
            {
                if (ControlBaseKeyDownOn == _ReportSectorIndexContainer)
                {
                    // Maps the currently selected index code to its publish code. An empty result
                    // leaves the stock list and news untouched, but the chart below is still
                    // loaded.
                    string strPublishCode = Dc.GetEmIndexPublishCode(_ReportSectorIndexContainer.SelectedCode);
                    if (!string.IsNullOrEmpty(strPublishCode))
                    {
                        // Like the immediate path in
                        // _ReportSectorIndexContainer_CodeSelectChanged, this path requests data
                        // and calls SubscribeData on the stock list.
                        _ReportSectorElementContainer.SectorID = strPublishCode;
                        newsListViewLeft.SetBlockID(strPublishCode, false, true);
                        newsListViewRight.SetBlockID(strPublishCode, false, true);
                        _ReportSectorElementContainer.DrawReportForm();
                        _ReportSectorElementContainer.RequestData();
                        _ReportSectorElementContainer.SubscribeData();
                    }

                    // The upper chart received its code during navigation, so the chart on the
                    // active tab is now asked for data.
                    if ((hSpliterContainerNew.ActiveIndex == 0)
                        && (mTrendBlockContainer.Code != 0))
                    {
                        mTrendBlockContainer.RequestData();
                        mTrendBlockContainer.SubscribeData();
                    }
                    else if ((hSpliterContainerNew.ActiveIndex == 1)
                        && (kLineBlockContainer.Code != 0))
                    {
                        kLineBlockContainer.RequestData();
                        kLineBlockContainer.SubscribeData();
                    }

                }
                // One load per burst of key presses. The timer also stops when the key-up came
                // from another container.
                KeyDownAndUpTimer.Stop();
            }
        }

        /// <summary>
        /// 激活
        /// </summary>
        protected override void OnActive()
        {
            // The index list is drawn before base activation, and then both lists' work threads
            // are started.
            _ReportSectorIndexContainer.DrawReportForm();
            base.OnActive();

            if (_ReportSectorIndexContainer != null)
            {
                _ReportSectorIndexContainer.StartWorkThread();
            }

            if (_ReportSectorElementContainer != null)
            {
                _ReportSectorElementContainer.StartWorkThread();
            }
        }

        /// <summary>
        /// 停止
        /// </summary>
        protected override void OnDeactive()
        {
            // Work threads are stopped before base deactivation, the reverse of OnActive.
            if (_ReportSectorIndexContainer != null)
            {
                _ReportSectorIndexContainer.StopWorkThread();
            }

            if (_ReportSectorElementContainer != null)
            {
                _ReportSectorElementContainer.StopWorkThread();
            }
            base.OnDeactive();
        }

        /// <summary>
        /// 数据请求
        /// </summary>
        protected override void RequestData()
        {
            // Adds nothing to the base request.
            base.RequestData();
        }

        /// <summary>
        /// Tears down both lists' work threads, the stock list first. This is separate from
        /// OnDeactive, which only stops them.
        /// </summary>
        public void DestroyWorkThread()
        {
            if (_ReportSectorElementContainer != null) _ReportSectorElementContainer.DestroyWorkThread();

            if (_ReportSectorIndexContainer != null) _ReportSectorIndexContainer.DestroyWorkThread();
        }

        #region 事件处理

        /// <summary>
        /// Code 0 and repeats of the last code are ignored. The upper chart takes the new code,
        /// passing !_KeyDown to SetCode. The lower chart is cleared because its stock belongs to
        /// the old sector. The stock list and news are reloaded here only when no navigation key is
        /// held; otherwise the timer does it.
        /// </summary>
        void _ReportSectorIndexContainer_CodeSelectChanged(int codeSelect)
        {
            if (_CurrentSectorIndexSelectedCode == codeSelect || codeSelect == 0)
            {
                return;
            }

            _CurrentSectorIndexSelectedCode = codeSelect;
            if (hSpliterContainerNew.ActiveIndex == 0)
            {
                mTrendBlockContainer.SetCode(codeSelect, !_KeyDown);

            }
            else
            {
                kLineBlockContainer.SetCode(codeSelect, !_KeyDown);

            }
            if (hSpliterContainerStockNew.ActiveIndex == 0)
            {
                mTrendStockContainer.SetCode(0);
            }
            else
            {
                kLineStockContainer.SetCode(0);
            }

            if (!_KeyDown)
            {
                string strPublishCode = Dc.GetEmIndexPublishCode(codeSelect);  //根据codeSelect获取PublishCode

                // The reload is skipped when the sector's publish code is empty or already loaded,
                // which avoids redrawing the same stock list.
                if (!string.IsNullOrEmpty(strPublishCode) && _ReportSectorElementContainer.SectorID != strPublishCode)
                {
                    _ReportSectorElementContainer.SectorID = strPublishCode;
                    newsListViewLeft.SetBlockID(strPublishCode, false, true);
                    newsListViewRight.SetBlockID(strPublishCode, false, true);

                    if (this.Active)
                    {
                        // Resets the element code, so selecting a stock in the new list with the
                        // same code as before is not ignored as a repeat.
                        _CurrentSectorElementSelectedCode = 0;
                        _ReportSectorElementContainer.DrawReportForm();
                        _ReportSectorElementContainer.RequestData();
                        _ReportSectorElementContainer.SubscribeData();
                    }
                }
            }


            if (ReportSectorIndexCodeSelectChanged != null)
            {
                ReportSectorIndexCodeSelectChanged(codeSelect);
            }
        }


        /// <summary>
        /// Code 0 and repeats are ignored. The chart on the active lower tab takes the code, again
        /// passing !_KeyDown. During key navigation, DoCtrlCommonOnKeyUp issues the data request
        /// afterwards.
        /// </summary>
        void _ReportSectorElementContainer_CodeSelectChanged(int codeSelect)
        {
            if (_CurrentSectorElementSelectedCode == codeSelect || codeSelect == 0)
            {
                return;
            }

            _CurrentSectorElementSelectedCode = codeSelect;
            if (hSpliterContainerStockNew.ActiveIndex == 0)
            {
                mTrendStockContainer.SetCode(codeSelect, !_KeyDown);

            }
            else
            {
                kLineStockContainer.SetCode(codeSelect, !_KeyDown);
            }

            if (ReportSectorElementCodeSelectChanged != null)
            {
                ReportSectorElementCodeSelectChanged(codeSelect);
            }
        }
        #endregion


        /// <summary>
        /// Each resize recomputes every region and then repaints everything.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            SetClientRectangle();
            InvalidateAll();
        }

        /// <summary>
        /// 负责设置显示区域
        /// </summary>
        private void SetClientRectangle()
        {
            // Skips layout for a zero-sized control or before any containers are registered.
            if (this.ClientRectangle.Width == 0 || this.ClientRectangle.Height == 0 || this.ControlBases.Count == 0)
            {
                return;
            }

            ///---必须按照先设置较底的控件区域，在设置较上面的控件来设置区域
            if (newsListViewLeft.NewsListDataRegionHidden)
            {
                // With Height 600 the news band starts at Y + 432 (2 * 647 / 3 + 1) and is 168
                // high, so it ends exactly at the bottom. The stock list starts at Y + 215 and is
                // 216 high, leaving a 1 px gap above the news.
                newsListViewLeft.ClientRectangle = new Rectangle(
                ClientRectangle.X,
                ClientRectangle.Y + 2 * (this.ClientRectangle.Height + _DownRemainHeight) / 3 + 1 * 1,
                this.ClientRectangle.Width / 2,
                (this.ClientRectangle.Height + _DownRemainHeight) / 3 - _DownRemainHeight
                );

                newsListViewRight.ClientRectangle = new Rectangle(
                    newsListViewLeft.ClientRectangle.Right,
                ClientRectangle.Y + 2 * (this.ClientRectangle.Height + _DownRemainHeight) / 3 + 1 * 1,
                ClientRectangle.Right - newsListViewLeft.ClientRectangle.Right - 1 * 1,
                (this.ClientRectangle.Height + _DownRemainHeight) / 3 - _DownRemainHeight
                );

                _ReportSectorElementContainer.ClientRectangle = new Rectangle(
                    this.ClientRectangle.X,
                    ClientRectangle.Y + (this.ClientRectangle.Height + _DownRemainHeight) / 3,
                    this.ClientRectangle.Width / 2,
                    newsListViewRight.ClientRectangle.Top
                        - (ClientRectangle.Y + (this.ClientRectangle.Height + _DownRemainHeight) / 3)
                        - 1
                );
            }
            else
            {
                // In this branch the news lists shrink to their title strip along the bottom. The
                // stock list spans from halfway down the remaining height to that strip. For
                // example, with Height 600 and a 24 px title, it starts at Y + 288 and is 288
                // high.
                newsListViewLeft.ClientRectangle = new Rectangle(
                 ClientRectangle.X,
                 this.ClientRectangle.Bottom - newsListViewLeft.TitleHeight,
                 this.ClientRectangle.Width / 2,
                 newsListViewLeft.TitleHeight
                 );

                newsListViewRight.ClientRectangle = new Rectangle(
                    newsListViewLeft.Right,
                    newsListViewLeft.Top,
                    ClientRectangle.Right - newsListViewLeft.Right,
                    newsListViewLeft.Height
                );

                _ReportSectorElementContainer.ClientRectangle = new Rectangle(
                    this.ClientRectangle.X,
                    ClientRectangle.Y + (this.ClientRectangle.Height - newsListViewLeft.Height) / 2,
                    this.ClientRectangle.Width / 2,
                    this.ClientRectangle.Bottom - newsListViewLeft.Height - (ClientRectangle.Y + (this.ClientRectangle.Height - newsListViewLeft.Height) / 2)
                );
            }

            // The lower chart sits right of the stock list and is 17 px shorter. In the 600 px
            // example it ends at Y + 414, where its 18 px tab strip begins and runs down to the
            // news top.
            mTrendStockContainer.ClientRectangle = new Rectangle(
            _ReportSectorElementContainer.ClientRectangle.Right,
            _ReportSectorElementContainer.ClientRectangle.Top,
            ClientRectangle.Right - _ReportSectorElementContainer.ClientRectangle.Right - 1 * 1,
            (_ReportSectorElementContainer.ClientRectangle.Height - 17) * 1);
            if (kLineStockContainerCreated)
            {
                kLineStockContainer.ClientRectangle = new Rectangle(
                _ReportSectorElementContainer.ClientRectangle.Right,
                _ReportSectorElementContainer.ClientRectangle.Top,
                this.ClientRectangle.Right - _ReportSectorElementContainer.ClientRectangle.Right - 1 * 1,
                (_ReportSectorElementContainer.ClientRectangle.Height - 17) * 1);
            }
            hSpliterContainerStockNew.ClientRectangle = new Rectangle(
            _ReportSectorElementContainer.ClientRectangle.Right,
            newsListViewLeft.ClientRectangle.Top - 18,
            ClientRectangle.Right - _ReportSectorElementContainer.ClientRectangle.Right - 1 * 1,
            18);

            // The index list takes the space above the stock list minus 1 px: 214 px in the 600 px
            // example.
            _ReportSectorIndexContainer.ClientRectangle = new Rectangle(
                ClientRectangle.X, ClientRectangle.Y,
                _ReportSectorElementContainer.ClientRectangle.Width,
                _ReportSectorElementContainer.ClientRectangle.Top - ClientRectangle.Top - 1 * 1
            );

            // The upper chart is 18 px shorter than the index list. Its tab strip is placed 19 px
            // above the lower chart's top, so it fills the gap down to the index list's bottom,
            // from Y + 196 to Y + 214 in the example.
            mTrendBlockContainer.ClientRectangle = new Rectangle(
            _ReportSectorIndexContainer.ClientRectangle.Right,
            _ReportSectorIndexContainer.ClientRectangle.Top,
            ClientRectangle.Right - _ReportSectorIndexContainer.ClientRectangle.Right - 1 * 1,
            (_ReportSectorIndexContainer.ClientRectangle.Height - 18) * 1);
            if (kLineBlockContainerCreated)
            {
                kLineBlockContainer.ClientRectangle = new Rectangle(
                _ReportSectorIndexContainer.ClientRectangle.Right,
                _ReportSectorIndexContainer.ClientRectangle.Top,
                this.ClientRectangle.Right - _ReportSectorIndexContainer.ClientRectangle.Right - 1 * 1,
                (_ReportSectorIndexContainer.ClientRectangle.Height - 18) * 1);
            }
            hSpliterContainerNew.ClientRectangle = new Rectangle(
                _ReportSectorElementContainer.ClientRectangle.Right, mTrendStockContainer.ClientRectangle.Top - 18 * 1 - 1,
                ClientRectangle.Right - _ReportSectorIndexContainer.ClientRectangle.Right - 1 * 1,
                18
            );

        }

        private void HideMouseClick(object sender, MouseEventArgs e)
        {
        }
        private void HideOrShowNewsListView(object sender, EventArgs e)
        {
            // Expects the sender to be the arrow button. Its HideCondition stores the current
            // state and flips on each click.
            ButtonArrowsContainer btnArrows = sender as ButtonArrowsContainer;
            if (!btnArrows.HideCondition)
            {
                // Passes true to both news lists and then relayouts, which switches
                // SetClientRectangle to its other branch.
                newsListViewLeft.HideOrShowNewsListView(true);
                newsListViewRight.HideOrShowNewsListView(true);
                btnArrows.HideCondition = true;
                SetClientRectangle();
                InvalidateAll();

            }
            else
            {
                newsListViewLeft.HideOrShowNewsListView(false);
                newsListViewRight.HideOrShowNewsListView(false);
                btnArrows.HideCondition = false;
                SetClientRectangle();
                InvalidateAll();

                // The news lists are asked for data again after being shown.
                newsListViewLeft.RequestData();
                newsListViewRight.RequestData();

            }

        }

        /// <summary>
        /// 导出板块索引表数据
        /// </summary>
        public void ExportSectorIndexDataToExcel()
        {
            // Exports whatever the index list currently holds. The next method does the same for
            // the stock list.
            this._ReportSectorIndexContainer.ExportDataToExcel();
        }

        /// <summary>
        /// 导出板块成份表数据
        /// </summary>
        public void ExportSectorElementDataToExcel()
        {
            this._ReportSectorElementContainer.ExportDataToExcel();
        }
    }
}

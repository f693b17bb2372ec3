/*
 * Builds a market dashboard out of five child panels: three tabbed quote reports, a two-tab news
 * panel and an open market operations grid. The outer view creates the panels, adds them to Charts
 * and lays them out on every resize. The first report sits on top, the second fills 5/9 of the
 * remaining height, and the bottom row is split three ways. Each tabbed panel keeps a TabData list
 * in the same order as its buttons, so the active tab index selects an entry's Id. The reports
 * turn that Id into a sector for the quote grid, and the news panel builds and caches one list
 * control per Id. The operations panel polls on a timer and moves each matching response onto the
 * UI thread before it fills the grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using LorreNor;
using SolveZa.Base;
using SolveZa.CommonControls;
using SolveZa.QuoteMain;
using SolveZa.ReportForm;
using SolveZa.SimpleReportForm;
using DalsaVexDataIO;
using EmQTCP;

namespace SolveZa.QuoteMain
{


    /// <summary>
    /// Only positions and initializes the child panels; data requests go through the base class.
    /// </summary>
    public class QM_IndexFutureMainView : QM_BaseMainView
    {
        /// <summary>
        /// The three report panels; the layout code chains them, so _Report2 hangs below _Report1
        /// and _Report3 below _Report2.
        /// </summary>
        QM_IndexFutureMainView_Report _Report1;
        QM_IndexFutureMainView_Report _Report2;
        QM_IndexFutureMainView_Report _Report3;

        QM_IndexFutureMainView_News _News;
        QM_IndexFutureMainView_PublicMarketOP _PublicMarket;

        public QM_IndexFutureMainView()
        {

            // The event handlers look up each list by tab position, and each entry's Id becomes
            // the button Name and, once that tab is selected, the report's sector id.
            List<TabData> hTabData1 = new List<TabData>();
            hTabData1.Add(new TabData(0, "701003", "国债期货"));

            List<TabData> hTabData2 = new List<TabData>();
            hTabData2.Add(new TabData(0, "622001", "当季"));
            hTabData2.Add(new TabData(1, "622002", "下季"));
            hTabData2.Add(new TabData(2, "622003", "隔季"));

            List<TabData> hTabData3 = new List<TabData>();
            hTabData3.Add(new TabData(0, "802001", "SHIBOR"));
            hTabData3.Add(new TabData(1, "803001", "CHIBOR"));
            hTabData3.Add(new TabData(2, "806002", "回购定盘"));
            hTabData3.Add(new TabData(3, "801001", "银行间回购"));
            hTabData3.Add(new TabData(4, "801002", "上交所回购"));
            hTabData3.Add(new TabData(5, "801003", "深交所回购"));

            // The first two reports use both scrollbars and the Rep_MarketQuote layout; the third
            // turns both scrollbars off and uses a different report config.
            _Report1 = new QM_IndexFutureMainView_Report(hTabData1,
                 true,
                 true,
                 ReportConfigDefines.Rep_MarketQuote
                 );

            _Report2 = new QM_IndexFutureMainView_Report(hTabData2,
                 true,
                 true,
                 ReportConfigDefines.Rep_MarketQuote
                 );

            _Report3 = new QM_IndexFutureMainView_Report(hTabData3,
                        false,
                        false,
                        ReportConfigDefines.Rep_ZHP_MarketQuote_1
                        );

            _News = new QM_IndexFutureMainView_News();

            _PublicMarket = new QM_IndexFutureMainView_PublicMarketOP();

            Charts.Add(_Report1);
            Charts.Add(_Report2);
            Charts.Add(_Report3);
            Charts.Add(_News);
            Charts.Add(_PublicMarket);

        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // A zero or negative size skips layout, including base.OnSizeChanged, so no child gets
            // a negative height from the subtractions below.
            if (Width <= 0 || Height <= 0)
            {
                return;
            }

            base.OnSizeChanged(e);

            // The top report has a fixed height of 190 DPI-scaled pixels; only the second report
            // and the bottom row change with the window height.
            this._Report1.ClientRectangle = new Rectangle(this.Left,
                                                          this.Top,
                                                          this.Width,
                                                        QuoteFontManager.Caculate_Dpi_PX(190));

            // The integer division runs before the multiply, so remainders are dropped: if Height
            // is 1000 and the scaled 190 is 190, then 810/9*5 = 90*5 = 450; if Height is 990, then
            // 800/9 = 88 and the result is 440.
            this._Report2.ClientRectangle = new Rectangle(this.Left,
                                                          this._Report1.Bottom,
                                                           this.Width,
                                                          (this.Height -QuoteFontManager.Caculate_Dpi_PX(190))/9*5);


            // The bottom row runs from the second report down to this view's Bottom. If Width is
            // 1000, Report3 and _News each get 333 and _PublicMarket gets whatever width is left
            // after the two 1 px gaps.
            int newsWidth = this.Width / 3;
            this._Report3.ClientRectangle = new Rectangle(this.Left,
                                                           this._Report2.Bottom,
                                                           newsWidth,
                                                           this.Bottom - this._Report2.Bottom);

            // Each bottom panel starts one scaled pixel right of its neighbour and copies the
            // neighbour's Top and Height, so all three line up.
            this._News.ClientRectangle = new Rectangle(this._Report3.Right + QuoteFontManager.Caculate_Dpi_PX(1),
                                                        this._Report3.Top,
                                                        newsWidth,
                                                        this._Report3.Height);

            // The width comes from this.Right, not from Width, so the last panel reaches the right
            // edge whatever the rounding of Width / 3.
            this._PublicMarket.ClientRectangle = new Rectangle(this._News.Right + QuoteFontManager.Caculate_Dpi_PX(1),
                                                        this._News.Top,
                                                        this.Right - this._News.Right - QuoteFontManager.Caculate_Dpi_PX(1),
                                                 this._News.Height);


            this.InvalidateRegion(this);
        }

        public override void DrawBackground(Graphics graphics)
        {
            base.DrawBackground(graphics);
        }

        /// <summary>
        /// Only reports that have no BlockID yet get reset to their first tab, so a tab the user
        /// already picked survives repeated calls. InitView sends no request, and the news and
        /// operations panels are not touched here.
        /// </summary>
        public override void SetDefault()
        {
            if (string.IsNullOrEmpty(_Report1.BlockID))
            {
                _Report1.InitView(0);
            }
            if (string.IsNullOrEmpty(_Report2.BlockID))
            {
                _Report2.InitView(0);
            }

            if (string.IsNullOrEmpty(_Report3.BlockID))
            {
                _Report3.InitView(0);
            }
        }

        public override void RequestData()
        {
            base.RequestData();
        }
    }

    /// <summary>
    /// Puts a tab strip above a bond quote grid; the public BlockID holds the Id of the selected
    /// tab and is copied into the grid's SectorID.
    /// </summary>
    public class QM_IndexFutureMainView_Report : QuoteControlBase
    {
        List<TabData> _hTabData;
        HTabContainerNew _hTab;

        MarketQuoteReportContainer _QuoteReport;
        public string BlockID;

        public QM_IndexFutureMainView_Report(List<TabData> tabData, bool vscrollEnable, bool hscrollEnable, string reportType)
        {
            // The list is copied, so later changes to the caller's list don't shift the
            // index-to-Id lookups; an empty list throws.
            this._hTabData = new List<TabData>(tabData);
            if (tabData == null || tabData.Count == 0)
            {
                throw new Exception("不能构建HTabContainer");
            }

            // One tab button per entry, in list order; the last button draws no splitter line
            // after it.
            HButtonItemContainerBase[] buttonContainers = new HButtonItemContainerBase[tabData.Count];

            for (int i = 0; i < tabData.Count; i++)
            {
                HButtonItemTabContainer hbtn = new HButtonItemTabContainer();
                hbtn.Text = tabData[i].Name;
                hbtn.Name = tabData[i].Id;
                if (i == tabData.Count - 1)
                {
                    hbtn.DrawBackSpliterLine = false;
                }
                buttonContainers[i] = hbtn;
            }

            _hTab = new HTabContainerNew();
            _hTab.TabButtonStyle = HTabContainerNew.TABNEWSTYLE.TAB_WithBottomLine;
            _hTab.SetTabCaption(buttonContainers);
            _hTab.ActiveChangedHandle += new ActiveChanged(_hTab_ActiveChangedHandle);

            //行情报价表格
            _QuoteReport = new MarketQuoteReportContainer(MarketType.T_Bond, reportType, vscrollEnable, hscrollEnable);
            // BlockID has not been assigned yet at this point, so the grid starts with no sector
            // until InitView or a tab change sets one.
            _QuoteReport.SectorID = this.BlockID;

            Charts.Add(_hTab);
            Charts.Add(_QuoteReport);
        }

        /// <summary>
        /// Does nothing when the newly active tab has the Id already in use. Otherwise it moves the
        /// sector, resets the serial number to 0 and requests data only when the parent is an
        /// active CtrlCommon, so a hidden view updates its state without sending a request.
        /// </summary>
        void _hTab_ActiveChangedHandle(int old, int active)
        {
            if (BlockID != _hTabData[active].Id)
            {
                BlockID = _hTabData[active].Id;
                _QuoteReport.SectorID = BlockID;
                _QuoteReport.SetSerialNumber(0);
                if (ParentControl is CtrlCommon && (ParentControl as CtrlCommon).Active)
                {
                    _QuoteReport.RequestData();
                }
            }
        }


        protected override void OnSizeChanged(EventArgs e)
        {
            // The tab strip takes a fixed 20 scaled pixels at the top, and the grid takes the rest
            // of the height.
            _hTab.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width,
                                                  QuoteFontManager.Caculate_Dpi_PX(20));

            if (_QuoteReport != null)
            {
                _QuoteReport.ClientRectangle = new Rectangle(ClientRectangle.X,
                                             ClientRectangle.Y + QuoteFontManager.Caculate_Dpi_PX(20),
                                             ClientRectangle.Width, ClientRectangle.Height - QuoteFontManager.Caculate_Dpi_PX(20));
            }

            // The base handler runs after both children have been placed.
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// 仅设置活动位置,不触发任何请求事件
        /// </summary>
        /// <param name="activeIndex"></param>
        public void InitView(int activeIndex)
        {
            // activeIndex has to be a valid position in _hTabData. This leaves the report in the
            // same state as a tab change, minus the conditional request.
            _hTab.SetIndexOnly(activeIndex);
            BlockID = _hTabData[activeIndex].Id;
            _QuoteReport.SectorID = BlockID;
            _QuoteReport.SetSerialNumber(0);
        }

        public override void RequestData()
        {
            base.RequestData();
        }
    }

    /// <summary>
    /// Tabbed news area: each tab shows a list control that is built on first use, kept in a cache
    /// and swapped in and out of Charts on tab changes.
    /// </summary>
    public class QM_IndexFutureMainView_News : QuoteControlBase
    {
        List<TabData> _TabData;
        HTabContainerNew _hTab;

        /// <summary>
        /// The area below the tab strip, recomputed on each resize and given to whichever list
        /// control is current.
        /// </summary>
        Rectangle _ControlRec;

        Rectangle _MoreRec;

        /// <summary>
        /// The list control for the active tab, or null when the active Id has no case in the
        /// handler's switch.
        /// </summary>
        QuoteControlBase _currentControl = null;

        /// <summary>
        /// Cache keyed by tab Id, so each list control is built at most once and reused after later
        /// tab switches.
        /// </summary>
        Dictionary<string, QuoteControlBase> _containerControls = null;
        /// <summary>
        /// Whether the pointer is over the "more" link; it picks the text brush and the cursor
        /// shape.
        /// </summary>
        bool _isMoreMouseOn;

        public QM_IndexFutureMainView_News()
        {
            _containerControls = new Dictionary<string, QuoteControlBase>();

            _TabData = new List<TabData>();
            _TabData.Add(new TabData(0, "BondNews", "债券新闻"));
            _TabData.Add(new TabData(1, "BondSearchReport", "研究报告"));
            HButtonItemContainerBase[] buttonContainers = new HButtonItemContainerBase[_TabData.Count];
            for (int i = 0; i < _TabData.Count; i++)
            {
                HButtonItemTabContainer hbtn = new HButtonItemTabContainer();
                hbtn.Text = _TabData[i].Name;
                hbtn.Name = _TabData[i].Id;
                if (i == _TabData.Count - 1)
                {
                    hbtn.DrawBackSpliterLine = false;
                }
                buttonContainers[i] = hbtn;
            }

            _hTab = new HTabContainerNew();
            _hTab.TabButtonStyle = HTabContainerNew.TABNEWSTYLE.TAB_WithBottomLine;
            _hTab.SetTabCaption(buttonContainers);
            // ActiveIndex is set to -1 before the handler is attached and to 0 after it. If the
            // setter raises ActiveChanged, the first activation reaches the handler with old set
            // to -1, which the handler treats as nothing to detach.
            _hTab.ActiveIndex = -1;
            _hTab.ActiveChangedHandle += new ActiveChanged(_hTab_ActiveChangedHandle);
            _hTab.ActiveIndex = 0;

            Charts.Add(_hTab);
        }


        void _hTab_ActiveChangedHandle(int old, int active)
        {


            // The active position is used directly as an index into _TabData, so it must lie
            // inside that list.
            string newKey = _TabData[active].Id;

            //构建下一个对象。
            if (!_containerControls.TryGetValue(newKey, out _currentControl))
            {
                switch (newKey)
                {
                    case "BondNews":
                        {
                            // The new list takes its ParentControl from this panel at the moment
                            // it is created.
                            _currentControl = new QM_IndexFutureMainView_NewsList(InfoMineOrg.Bond, "F009");
                            _currentControl.ParentControl = this.ParentControl;

                            _containerControls.Add("BondNews", _currentControl);
                        }
                        break;
                    case "BondSearchReport":
                        {
                            _currentControl = new QM_IndexFutureMainView_NewsList(InfoMineOrg.Comment, "T004007003");
                            _currentControl.ParentControl = this.ParentControl;

                            _containerControls.Add("BondSearchReport", _currentControl);
                        }
                        break;
                    default:
                        break;
                }
            }

            // The previous tab's control is detached only if it is actually in Charts. Its
            // subscription and worker are stopped, but it stays in the cache for reuse.
            if (old != -1)
            {
                string oldKey = _TabData[old].Id;
                QuoteControlBase oldControl;
                if (_containerControls.TryGetValue(oldKey, out oldControl))
                {

                    if (Charts.Contains(oldControl))
                    {
                        oldControl.CancelSubscribeData();
                        oldControl.StopWorkThread();
                        Charts.Remove(oldControl);
                    }
                }
            }

            //就算不是首次请求，下一个对象仍然为空，则不处理。
            if (_currentControl != null && !Charts.Contains(_currentControl))
            {
                Charts.Add(_currentControl);
                // The control takes the current _ControlRec, which is still an empty rectangle if
                // no resize has happened yet.
                _currentControl.ClientRectangle = _ControlRec;
                _currentControl.RequestData();
                _currentControl.SubscribeData();
                _currentControl.StartWorkThread();
            }

            InvalidateRegion(this);
        }

        /// <summary>
        /// The handler is called directly with (0, 0) so the first tab's list restarts; setting
        /// ActiveIndex afterwards keeps the highlighted tab in step.
        /// </summary>
        public void SetDefault()
        {
            _hTab_ActiveChangedHandle(0, 0);
            _hTab.ActiveIndex = 0;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            if (Width <= 0 || Height <= 0)
            {
                return;
            }
            // The tab strip leaves 55 scaled pixels free on the right; the "more" link gets a 50
            // by 19 box inside that gap, 1 px below the top.
            _hTab.ClientRectangle = new Rectangle(Left, Top, Width - QuoteFontManager.Caculate_Dpi_PX(55), QuoteFontManager.Caculate_Dpi_PX(20));

            _MoreRec = new Rectangle(Right - QuoteFontManager.Caculate_Dpi_PX(55),
                                     Top + QuoteFontManager.Caculate_Dpi_PX(1),
                                    QuoteFontManager.Caculate_Dpi_PX(50),
                                     QuoteFontManager.Caculate_Dpi_PX(19)
                                    );

            // The list area is inset by one scaled pixel on the left, the right and under the tab
            // strip, so it stays inside the border lines drawn in DrawBackground.
            this._ControlRec = new Rectangle(Left + QuoteFontManager.Caculate_Dpi_PX(1),
                                _hTab.Bottom + QuoteFontManager.Caculate_Dpi_PX(1),
                                Width - QuoteFontManager.Caculate_Dpi_PX(2),
                                Bottom - _hTab.Bottom - QuoteFontManager.Caculate_Dpi_PX(1));

            // Only the visible control is resized; cached hidden ones pick up the current
            // _ControlRec when they are next activated.
            if (_currentControl != null)
            {
                _currentControl.ClientRectangle = _ControlRec;
            }

            this.InvalidateRegion(this);
        }

        public override void DrawBackground(Graphics graphics)
        {
            base.DrawBackground(graphics);

            try
            {
                // Draws the outer border, the side lines, a separator just above the tab strip's
                // bottom edge, and the "more" text in the hover colour while the pointer is over
                // it.
                graphics.DrawRectangle(QuoteDrawService.PenBackground, this.ClientRectangle);

                graphics.DrawLine(QuoteDrawService.PenColorInfopanelInnerTitleBkg, this.Left, this.Top, this.Left, this.Bottom);
                graphics.DrawLine(QuoteDrawService.PenColorInfopanelInnerTitleBkg, this.Left, this._hTab.Bottom - QuoteFontManager.Caculate_Dpi_PX(1), this.Right, this._hTab.Bottom - QuoteFontManager.Caculate_Dpi_PX(1));
                graphics.DrawLine(QuoteDrawService.PenColorInfopanelInnerTitleBkg, this.Right, this.Top, this.Right, this.Bottom);

                graphics.DrawString("更多…", QuoteFontManager.CurrentQuoteFont.Font9, _isMoreMouseOn ? QuoteDrawService.BrushColorNewsSelected : QuoteDrawService.BrushColorHTabFontNormal, _MoreRec, QuoteDrawService.StringFormat_VCenter_HRight);
            }
            catch (Exception ex)
            {
            }
        }

        public override void OnMouseLeave(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            // The cursor is reset on every leave, even when the hover flag was already clear.
            ParentControl.Cursor = System.Windows.Forms.Cursors.Default;
            if (_isMoreMouseOn)
            {
                _isMoreMouseOn = false;
                InvalidateRegion(this);
            }
        }

        /// <summary>
        /// The hover flag and the cursor change only when the pointer crosses the link's edge, so
        /// redraws happen once per crossing. Moves over the link return without reaching the base
        /// handler.
        /// </summary>
        public override void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (_MoreRec.Contains(e.Location))
            {
                if (!_isMoreMouseOn)
                {
                    _isMoreMouseOn = true;

                    ParentControl.Cursor = System.Windows.Forms.Cursors.Hand;

                    InvalidateRegion(this);
                }
                return;
            }
            if (_isMoreMouseOn)
            {
                _isMoreMouseOn = false;

                ParentControl.Cursor = System.Windows.Forms.Cursors.Default;
                InvalidateRegion(this);
            }
            base.OnMouseMove(sender, e);
        }
        public override void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (_MoreRec.Contains(e.Location))
            {
                // The page to open depends on the active tab position; a position other than 0 or
                // 1 opens nothing. The click is passed to the base handler in every case.
                switch (_hTab.ActiveIndex)
                {
                    case 0:
                        string url1 = "http://app.example/html_News/index.html?LeftMenuId=F888012";
                        this._AppControlBase.OpenPage("债券新闻", url1, false);
                        break;
                    case 1:
                        string url2 = "http://app.example/html_Report/index.html?LeftMenuId=F004|S004007|T004007003";
                        this._AppControlBase.OpenPage("研究报告", url2, false);
                        break;
                    default:
                        break;
                }
            }
            base.OnMouseDown(sender, e);
        }
    }

    /// <summary>
    /// Single-tab panel that fetches open market operation rows, shows them in a grid and fetches
    /// again every minute while its worker is running.
    /// </summary>
    public class QM_IndexFutureMainView_PublicMarketOP : QuoteControlBase
    {
        List<TabData> _TabData;
        HTabContainerNew _hTab;

        Rectangle _MoreRec;

        bool _isMoreMouseOn;

        SimpleReportFormContainer _ReportGrid;
        /// <summary>
        /// The latest rows from the data cache; it is replaced as a whole on each matching response
        /// and never left null after one.
        /// </summary>
        List<BondPublicOpeartionItem> _PublicOpeartionSet;

        /// <summary>
        /// Polling timer; it exists from construction but only runs between StartWorkThread and
        /// StopWorkThread.
        /// </summary>
        System.Timers.Timer _requestTimer;

        ReqBondDashboardPublicMarketOpeartion _ReqDataPacket;

        public QM_IndexFutureMainView_PublicMarketOP()
        {

            _TabData = new List<TabData>();
            _TabData.Add(new TabData(0, "BondPublicMarketOP", "公开市场操作"));

            HButtonItemContainerBase[] buttonContainers = new HButtonItemContainerBase[_TabData.Count];
            for (int i = 0; i < _TabData.Count; i++)
            {
                HButtonItemTabContainer hbtn = new HButtonItemTabContainer();
                hbtn.Text = _TabData[i].Name;
                hbtn.Name = _TabData[i].Id;
                if (i == _TabData.Count - 1)
                {
                    hbtn.DrawBackSpliterLine = false;
                }
                buttonContainers[i] = hbtn;
            }

             _hTab = new HTabContainerNew();
             _hTab.TabButtonStyle = HTabContainerNew.TABNEWSTYLE.TAB_WithBottomLine;
            _hTab.SetTabCaption(buttonContainers);
            // There is one tab and no change handler, so this only sets the highlight.
            _hTab.ActiveIndex = 0;
           

            _ReportGrid = new SimpleReportFormContainer(MarketType.T_IndexFutures, ReportConfigDefines.ST_IndexFutures, ReportConfigDefines.Rep_BondFuturePublicOperate);
            _ReportGrid.SetGridStyle(ReportStyle.QuoteReport);
            _ReportGrid.ShowHScroll = false;
            _ReportGrid.ShowVScroll = true;

            Charts.Add(_ReportGrid);
            Charts.Add(_hTab);

            // 60000 ms gives one request per minute, and AutoReset repeats it. With no
            // SynchronizingObject set, a System.Timers.Timer raises Elapsed on a thread-pool
            // thread, so RequestData runs off the UI thread.
            _requestTimer = new System.Timers.Timer(60000);//1分钟更新一次
            _requestTimer.AutoReset = true;
            _requestTimer.Elapsed += new System.Timers.ElapsedEventHandler(RequestTimer_Elapsed);


        }
        private void RequestTimer_Elapsed(Object sender, System.Timers.ElapsedEventArgs e)
        {
            RequestData();
        }

        public override void RequestData()
        {
            // Sends nothing unless the parent is an active CtrlCommon. Each send builds a new
            // packet and records its MsgId, so only the reply to the latest request is accepted.
            if (this.ParentControl != null && this.ParentControl is CtrlCommon && (this.ParentControl as CtrlCommon).Active)
            {
                _ReqDataPacket = new ReqBondDashboardPublicMarketOpeartion();
                CurrentMsgId = _ReqDataPacket.MsgId;
                Cm.Request(_ReqDataPacket);
            }
        }

        public override void StartWorkThread()
        {
            if (_requestTimer != null && !_requestTimer.Enabled)
            {
                this._requestTimer.Start();
            }
        }

        public override void StopWorkThread()
        {
            if (_requestTimer != null && _requestTimer.Enabled)
            {
                this._requestTimer.Stop();
            }
        }

        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            // Replies of another type, or with an older MsgId, are ignored.
            if (e.DataPacket is ResBondDashboardPublicMarketOpeartion && this.CurrentMsgId == e.DataPacket.MsgId)
            {
                // A null result becomes an empty list, so ShowFundManager then clears the grid
                // instead of failing.
                _PublicOpeartionSet = this.Dc.GetBondPublicOpeartionItems() ?? new List<BondPublicOpeartionItem>(0);

                // The grid is updated on the UI thread through Invoke. If the parent has no window
                // handle yet, the rows are stored but not shown until a later reply arrives.
                SafeDraw d = new SafeDraw(ShowFundManager);
                if (ParentControl != null && ParentControl.IsHandleCreated)
                {
                    ParentControl.Invoke(d);
                }
            }
        }

        /// <summary>
        /// 释放变量和对象
        /// </summary>
        public override void Dispose()
        {
            // The timer is stopped and disposed before the base cleanup, so no Elapsed call should
            // start a new request on a disposed panel.
            if (_requestTimer.Enabled)
            {
                _requestTimer.Stop();
            }
            this._requestTimer.Dispose();
            base.Dispose();
        }
        ///<summary>
        ///展示底层数据
        ///</summary>
        ///<returns></returns>
        private void ShowFundManager()
        {
            // Rebuilds the whole grid source each time, one dictionary per item holding the same
            // five fields; an empty set gives an empty grid.
            List<Dictionary<LorreNor.FieldIndex, object>> dataGridSource = new List<Dictionary<FieldIndex, object>>(_PublicOpeartionSet.Count);
            for (int i = 0; i < _PublicOpeartionSet.Count; i++)
            {
                Dictionary<LorreNor.FieldIndex, object> dic = new Dictionary<FieldIndex, object>();

                dic[LorreNor.FieldIndex.BondDate] = _PublicOpeartionSet[i].BondDate;
                dic[LorreNor.FieldIndex.CouponRate] = _PublicOpeartionSet[i].CouponRate;
                dic[LorreNor.FieldIndex.IssueVol] = _PublicOpeartionSet[i].IssueVol;
                dic[LorreNor.FieldIndex.Period] = _PublicOpeartionSet[i].Period;
                dic[LorreNor.FieldIndex.OType] = _PublicOpeartionSet[i].OType;

                dataGridSource.Add(dic);
            }

            // DrawGrid is called after DataSource is assigned so the new rows are painted.
            _ReportGrid.DataSource = dataGridSource;
            this._ReportGrid.DrawGrid();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            if (Width <= 0 || Height <= 0)
            {
                return;
            }
            // Same tab strip and link layout as the news panel; the grid is not inset on the left
            // and is one scaled pixel narrower than the panel.
            _hTab.ClientRectangle = new Rectangle(Left, Top, Width - QuoteFontManager.Caculate_Dpi_PX(55), QuoteFontManager.Caculate_Dpi_PX(20));

            _MoreRec = new Rectangle(Right - QuoteFontManager.Caculate_Dpi_PX(55),
                                     Top + QuoteFontManager.Caculate_Dpi_PX(1),
                                    QuoteFontManager.Caculate_Dpi_PX(50),
                                     QuoteFontManager.Caculate_Dpi_PX(19)
                                    );

            this._ReportGrid.ClientRectangle = new Rectangle(Left,
                                _hTab.Bottom + QuoteFontManager.Caculate_Dpi_PX(1),
                                Width - QuoteFontManager.Caculate_Dpi_PX(1),
                                Bottom - _hTab.Bottom - QuoteFontManager.Caculate_Dpi_PX(1));

            this.InvalidateRegion(this);
        }

        public override void DrawBackground(Graphics graphics)
        {
            base.DrawBackground(graphics);

            try
            {
                // Draws only the separator line under the tabs and the "more" text; this panel has
                // no outer border.
                graphics.DrawLine(QuoteDrawService.PenColorInfopanelInnerTitleBkg, this.Left, this._hTab.Bottom - QuoteFontManager.Caculate_Dpi_PX(1), this.Right, this._hTab.Bottom - QuoteFontManager.Caculate_Dpi_PX(1));
                graphics.DrawString("更多…", QuoteFontManager.CurrentQuoteFont.Font9, _isMoreMouseOn ? QuoteDrawService.BrushColorNewsSelected : QuoteDrawService.BrushColorHTabFontNormal, _MoreRec, QuoteDrawService.StringFormat_VCenter_HRight);
            }
            catch (Exception ex)
            {
            }
        }

        public override void OnMouseLeave(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            // The cursor goes back to the default on every leave, matching the news panel.
            ParentControl.Cursor = System.Windows.Forms.Cursors.Default;
            if (_isMoreMouseOn)
            {
                _isMoreMouseOn = false;
                InvalidateRegion(this);
            }
        }

        public override void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The link hover works as in the news panel: state changes only on crossing the link's
            // edge, and moves over the link skip the base handler.
            if (_MoreRec.Contains(e.Location))
            {
                if (!_isMoreMouseOn)
                {
                    _isMoreMouseOn = true;

                    ParentControl.Cursor = System.Windows.Forms.Cursors.Hand;

                    InvalidateRegion(this);
                }
                return;
            }
            if (_isMoreMouseOn)
            {
                _isMoreMouseOn = false;

                ParentControl.Cursor = System.Windows.Forms.Cursors.Default;
                InvalidateRegion(this);
            }
            base.OnMouseMove(sender, e);
        }

        public override void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (_MoreRec.Contains(e.Location))
            {
                // With a single tab, the link opens one fixed layout page, and the click still
                // reaches the base handler.
                string pageUrl = @"EM://SpecialLayout?modType=109006&TreeCode=100000000012581";
                this._AppControlBase.OpenPage("公开市场操作", pageUrl, false);
            }
            base.OnMouseDown(sender, e);
        }
    }
}

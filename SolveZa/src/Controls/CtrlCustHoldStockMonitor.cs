/*
 * Builds a composite quote screen for the user's stock blocks: a top menu strip, a quote report
 * for the chosen block, a tab strip with one tab per block, a trend chart and a small K-line chart
 * for the selected stock, and two news lists filtered to the block. Choosing a block, from a tab
 * or through SetUserStockData, points the report and both news lists at that block id and clears
 * the charts. Selecting a stock row in the report then passes its code to both charts and
 * re-raises it as ReportCodeSelectChanged. Two hide buttons add sub-containers to or remove them
 * from ControlBases, and SetClientRectangle lays out whatever is still visible. OnActive starts
 * the report's requests, subscriptions and work thread, and OnDeactive stops them.
 */
using CyriTo;
using LanraVel;
using SolveZa.Base;
using SolveZa.CommonControls;
using SolveZa.KlineTinyComponent;
using SolveZa.NewsReport;
using SolveZa.ReportForm;
using SolveZa.TrendWidgets;
using DalsaVexDataCore;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace SolveZa.Controls
{
    public class CtrlCustHoldStockMonitor : CtrlCommon //多股票走势联动显示
    {
        private IContainer components;
        private CustStyleTabContainer _HTableMenu;
        private MarketQuoteReportContainer _ReportContainer;
        private ImageButtonContainer _InitCustOrderBtn;
        private QuoteControlBase mTrendStockContainer;
        private TinyKlineContainerConstructor kLineStockContainer;
        private NewsListViewWithTitleContainer newsListViewLeft;
        private NewsListViewWithTitleContainer newsListViewRight;
        /// <summary>
        /// Tab strip with one tab per entry of _Blocks, in the same order, so a tab index is also
        /// an index into _Blocks; its HiddenButton.HideCondition is true while the news lists are
        /// hidden.
        /// </summary>
        private HTabContainerNew htabUserStockContainer;
        /// <summary>
        /// Ten-pixel strip to the right of the report; its HideCondition is true while the trend
        /// and K-line charts are hidden.
        /// </summary>
        private HideArrowContainer hideArrowButton;

        /// <summary>
        /// Block list as key/value pairs, where Key is the block id used as the report's SectorID
        /// and Value is the tab caption; it is reloaded on every OnCustomBlockUpdated.
        /// </summary>
        private List<KeyValuePair<string, string>> _Blocks;
        private const int downRemainHeight = 75;
        /// <summary>
        /// Unhooks every handler this control attached, so the child containers and the block
        /// service keep no reference back to it. This runs whether or not disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Clearing the three event backing fields drops all outside subscribers at once.
            custStockSectorIdChanged = null;
            codeSelectChanged = null;
            sectorElementCopy = null;
            if (htabUserStockContainer != null)
                htabUserStockContainer.HideButtonClick -= butContainer_HideButtonClick;
            if (htabUserStockContainer != null)
                htabUserStockContainer.ActiveChangedHandle -= htabUserStockContainer_ActiveChangedHandle;
            if (_ReportContainer != null)
                _ReportContainer.CodeSelectChanged -= _ReportContainer_CodeSelectChanged;
            if (hideArrowButton != null)
                hideArrowButton.HideArrowButtonClick -= hideArrowButton_HideArrowButtonClick;
            if (_blockService != null)
            {
                _blockService.OnBlockElementUpdated -= OnCustomBlockElementUpdated;
                _blockService.OnBlockUpdated -= OnCustomBlockUpdated;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }


        #region 定义事件
        /// <summary>
        /// Each custom event below keeps a lock-free accessor: it reads the current delegate,
        /// builds the combined or reduced list, and retries if another thread replaced the field
        /// between the read and the CompareExchange.
        /// </summary>
        private CustStockIdChangedHandler custStockSectorIdChanged;
        /// <summary>
        /// Raised with the block id when the shown block changes, whether from a tab click,
        /// SetUserStockData or a block-list reload.
        /// </summary>
        public event CustStockIdChangedHandler CustStockSectorIdChanged
        {
            add
            {
                CustStockIdChangedHandler old;
                CustStockIdChangedHandler cur;
                do
                {
                    old = custStockSectorIdChanged;
                    cur = (CustStockIdChangedHandler)System.Delegate.Combine(old, value);
                } while (System.Threading.Interlocked.CompareExchange(ref custStockSectorIdChanged, cur, old) != old);
            }
            remove
            {
                CustStockIdChangedHandler old;
                CustStockIdChangedHandler cur;
                do
                {
                    old = custStockSectorIdChanged;
                    cur = (CustStockIdChangedHandler)System.Delegate.Remove(old, value);
                } while (System.Threading.Interlocked.CompareExchange(ref custStockSectorIdChanged, cur, old) != old);
            }
        }
        private CodeSelectChangedHandler codeSelectChanged;
        /// <summary>
        /// Re-raises the report's non-zero code selections after the charts have been updated.
        /// </summary>
        public event CodeSelectChangedHandler ReportCodeSelectChanged
        {
            add
            {
                CodeSelectChangedHandler old;
                CodeSelectChangedHandler cur;
                do
                {
                    old = codeSelectChanged;
                    cur = (CodeSelectChangedHandler)System.Delegate.Combine(old, value);
                } while (System.Threading.Interlocked.CompareExchange(ref codeSelectChanged, cur, old) != old);
            }
            remove
            {
                CodeSelectChangedHandler old;
                CodeSelectChangedHandler cur;
                do
                {
                    old = codeSelectChanged;
                    cur = (CodeSelectChangedHandler)System.Delegate.Remove(old, value);
                } while (System.Threading.Interlocked.CompareExchange(ref codeSelectChanged, cur, old) != old);
            }
        }

        private SectorElementCopyHandler sectorElementCopy;
        /// <summary>
        /// Forwards the report's ReportElementCopy list of codes unchanged.
        /// </summary>
        public event SectorElementCopyHandler SectorElementCopy
        {
            add
            {
                SectorElementCopyHandler old;
                SectorElementCopyHandler cur;
                do
                {
                    old = sectorElementCopy;
                    cur = (SectorElementCopyHandler)System.Delegate.Combine(old, value);
                } while (System.Threading.Interlocked.CompareExchange(ref sectorElementCopy, cur, old) != old);
            }
            remove
            {
                SectorElementCopyHandler old;
                SectorElementCopyHandler cur;
                do
                {
                    old = sectorElementCopy;
                    cur = (SectorElementCopyHandler)System.Delegate.Remove(old, value);
                } while (System.Threading.Interlocked.CompareExchange(ref sectorElementCopy, cur, old) != old);
            }
        }
        #endregion

        #region 公开接口
        /// <summary>
        /// 获取或设置右侧内嵌行情报价表在横向滚动条上的选中项
        /// </summary>
        public int ReportContainerSelectedCode
        {
            get
            {
                return _ReportContainer.SelectedCode;
            }
            set
            {
                _ReportContainer.SelectedCode = value;
            }
        }
        /// <summary>
        /// Read-only pass-throughs to the report's current sector and report type.
        /// </summary>
        public string SectorType
        {
            get { return _ReportContainer.SectorType; }
        }
        public string ReportType
        {
            get { return _ReportContainer.ReportType; }
        }

        /// <summary>
        /// True from the first navigation key-down until the next key-up; while true, the charts
        /// receive false as SetCode's second argument.
        /// </summary>
        private bool _keyRequset = false; //是否是按键盘改变
        /// <summary>
        /// The app service is resolved once, when the field is initialized, and is used only to
        /// open the block-manager page.
        /// </summary>
        private CyriTo.IApp _AppControlBase = CyriTo.ServiceHelper.GetService<IApp>();
        #endregion
        public CtrlCustHoldStockMonitor()
        {
            // _Blocks must be loaded before InitContainers, because that method builds one tab per
            // block.
            _Blocks = Dc.UserBlock;
            _blockService.OnBlockElementUpdated += new LanraVel.BlockElementUpdateEventHandle(OnCustomBlockElementUpdated);
            _blockService.OnBlockUpdated += new LanraVel.BlockUpdateEventHandle(OnCustomBlockUpdated);

            InitializeComponent();

            // The tooltip is created after the containers, and OnMouseMove is the only code that
            // uses it.
            InitContainers();
            _Tip = new System.Windows.Forms.ToolTip();
        }

        /// <summary>
        /// Creates every child container and wires its events. The order of the ControlBases.Add
        /// calls sets the initial membership that the hide buttons later change.
        /// </summary>
        private void InitContainers()
        {
            _HTableMenu = new CustStyleTabContainer(false);
            _HTableMenu.HRightButtonContainer.ButtonClick += new System.EventHandler<MouseEventArgs>(HRightButtonContainer_ButtonClick);
            _HTableMenu.ParentControl = this;

            htabUserStockContainer = new HTabContainerNew();
            htabUserStockContainer.ParentControl = this;
            htabUserStockContainer.TabButtonStyle = HTabContainerNew.TABNEWSTYLE.TAB_CERTAINSTYLE;
            List<HButtonItemTabContainer> lst = new List<HButtonItemTabContainer>();

            // No tabs are created for an empty block list, yet ActiveIndex is still set to 0
            // below.
            foreach (var block in _Blocks)
            {
                HButtonItemTabContainer itemButton = new HButtonItemTabContainer();
                itemButton.Text = block.Value.ToString();
                lst.Add(itemButton);
            }
            htabUserStockContainer.SetTabCaption(lst.ToArray());
            htabUserStockContainer.ActiveIndex = 0;
            htabUserStockContainer.HasHideButton = true;
            htabUserStockContainer.HideButtonClick += new HideButtonClickHandler(butContainer_HideButtonClick);
            htabUserStockContainer.ActiveChangedHandle += htabUserStockContainer_ActiveChangedHandle;

            // The trend container is cast to TrendContainer, so this factory call must return that
            // type or the casts throw InvalidCastException.
            mTrendStockContainer = TrendWidgets.CreateTrendContainerInstance.CreateTrendInstance(LorreNor.MarketType.A_Share | LorreNor.MarketType.Indu_Market, 2, true, true, true, false, false, false, true, false);
            ((TrendContainer)mTrendStockContainer).ParentControl = this;
            ((TrendContainer)mTrendStockContainer).HasBorder = true;
            ((TrendContainer)mTrendStockContainer).HasFullBorder = false;
            ((TrendContainer)mTrendStockContainer).JumpAfterDoubleClick = true;

            kLineStockContainer = new KlineTinyComponent.TinyKlineContainerConstructor(2);
            kLineStockContainer.HasCoordinateX = true;
            kLineStockContainer.HasTitle = true;
            kLineStockContainer.HasCoordinateY = true;
            kLineStockContainer.HideLastData = true;
            kLineStockContainer.ParentControl = this;

            _InitCustOrderBtn = new ImageButtonContainer("btnInitCustOrder");
            _InitCustOrderBtn.BtnImageCommon = Dc.InitCustBlockOrderImg;
            _InitCustOrderBtn.BtnImageEnabled = Dc.InitCustBlockOrderImg;
            _InitCustOrderBtn.BtnImageMouseOn = Dc.InitCustBlockOrder_MouseOnImg;
            _InitCustOrderBtn.Click += _InitCustOrderBtn_Click;

            // The report is the hub of the screen: its CodeSelectChanged handler drives the
            // charts, and its ReportElementCopy handler drives the SectorElementCopy event.
            _ReportContainer = new MarketQuoteReportContainer(LorreNor.MarketType.A_Share | LorreNor.MarketType.Indu_Market, LorreNor.ReportConfigDefines.Rep_MarketQuote, true, true);

            _ReportContainer.CodeSelectChanged += new CodeSelectChangedHandler(_ReportContainer_CodeSelectChanged);
            _ReportContainer.ReportElementCopy += new SectorElementCopyHandler(_ReportContainer_SectorElementCopy);
            _ReportContainer.GetTheFirstDataPacketAndAfterDoOrder += QuoteReportContainerGetTheFirstDataPacket;
            // Hides the grid column named "SerialNumber" from the report.
            List<string> lstR = new List<string>(1);
            lstR.Add("SerialNumber");
            _ReportContainer.HideGridTitle(lstR);
            // The reset-order button is also placed in the report's Charts, and SetClientRectangle
            // puts it just under the menu strip, over the report's top-left corner.
            _ReportContainer.Charts.Add(_InitCustOrderBtn);
            _ReportContainer.ParentControl = this;

            // Left news list, limited to the CNINFO_ZIXUN source; the right list below combines
            // CNINFO_GONGGAO and CNINFO_YANBAO.
            newsListViewLeft = new NewsListViewWithTitleContainer("公司新闻", true, false, new NewsListColumn[] { 
                                                                        NewsListColumn.DateTime,
                                                                        NewsListColumn.StockNameWithInfoType,
                                                                        NewsListColumn.Title });
            newsListViewLeft.InfoMineTypes = new List<LorreNor.InfoMineOrg>();
            newsListViewLeft.InfoMineTypes.Add(LorreNor.InfoMineOrg.CNINFO_ZIXUN);
            newsListViewLeft.ParentControl = this;
            newsListViewRight = new NewsListViewWithTitleContainer("公告、研报", true, false, new NewsListColumn[] { 
                                                                        NewsListColumn.DateTime,
                                                                        NewsListColumn.StockNameWithInfoType,
                                                                        NewsListColumn.Title });
            newsListViewRight.InfoMineTypes = new List<LorreNor.InfoMineOrg>();
            newsListViewRight.InfoMineTypes.Add(LorreNor.InfoMineOrg.CNINFO_GONGGAO);
            newsListViewRight.InfoMineTypes.Add(LorreNor.InfoMineOrg.CNINFO_YANBAO);
            newsListViewRight.ParentControl = this;

            hideArrowButton = new HideArrowContainer();
            hideArrowButton.DirectionStyle = HideArrowContainer.DIRECTIONSTYLE.DS_RIGHT;

            hideArrowButton.HideArrowButtonClick += new HideArrowContainer.HideArrowButtonClickHandler(hideArrowButton_HideArrowButtonClick);

            // All nine containers start visible; butContainer_HideButtonClick and
            // hideArrowButton_HideArrowButtonClick later remove the news lists and the charts from
            // this list or add them back.
            ControlBases.Add(_HTableMenu);
            ControlBases.Add(_ReportContainer);
            ControlBases.Add(_InitCustOrderBtn);
            ControlBases.Add(htabUserStockContainer);
            ControlBases.Add(mTrendStockContainer);
            ControlBases.Add(kLineStockContainer);
            ControlBases.Add(newsListViewLeft);
            ControlBases.Add(newsListViewRight);
            ControlBases.Add(hideArrowButton);
            // The report starts as CurrentControlBase, and CtrlCommon_OnKeyDown records it when
            // keyboard navigation begins.
            CurrentControlBase = _ReportContainer;
        }

        /// <summary>
        /// Tells the report to go back to the user's own stock order.
        /// </summary>
        void _InitCustOrderBtn_Click(object sender, System.EventArgs e)
        {
            _ReportContainer.UseCustomerOrder();
        }

        void QuoteReportContainerGetTheFirstDataPacket(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Sender must be an HButtonItemContainer, or the cast throws. The action is chosen by the
        /// item's caption text, and captions not listed here do nothing.
        /// </summary>
        void HRightButtonContainer_ButtonClick(object sender, MouseEventArgs e)
        {
            HButtonItemContainer newitem = (HButtonItemContainer)sender;

            switch (newitem.Text)
            {
                case "设置指标":
                    _ReportContainer.OpenSetGridColumnForm();
                    break;
                case "设置自选":
                    _AppControlBase.OpenPage("设置自选", "EM://BlockManager", true);
                    break;
                case "到价提示":
                    MessageBox.Show("到价提示");
                    break;
                case "导出":
                    _ReportContainer.ExportDataToExcel();
                    break;
            }
        }

        /// <summary>
        /// Forwards only if someone subscribed to SectorElementCopy.
        /// </summary>
        void _ReportContainer_SectorElementCopy(List<int> unicode)
        {
            if (sectorElementCopy != null)
            {
                sectorElementCopy(unicode);
            }
        }

        /// <summary>
        /// Toggles the news panel. If HideCondition is true the lists are hidden, so they are added
        /// back; otherwise they are removed. The Contains checks stop a double add or remove.
        /// </summary>
        void butContainer_HideButtonClick(object sender, MouseEventArgs e)
        {
            if (htabUserStockContainer.HiddenButton.HideCondition == true)
            {
                if (!ControlBases.Contains(newsListViewLeft))
                {
                    ControlBases.Add(newsListViewLeft);
                    ControlBases.Add(newsListViewRight);
                }
            }
            else
            {
                if (ControlBases.Contains(newsListViewLeft))
                {
                    ControlBases.Remove(newsListViewLeft);
                    ControlBases.Remove(newsListViewRight);
                }
            }

            // The flag is flipped only after ControlBases is updated, so SetClientRectangle reads
            // the new state.
            htabUserStockContainer.HiddenButton.HideCondition = !htabUserStockContainer.HiddenButton.HideCondition;
            SetClientRectangle();
            InvalidateAll();
        }

        /// <summary>
        /// Handles a tab change by switching the report, the charts and the news lists to the block
        /// at the new index.
        /// </summary>
        void htabUserStockContainer_ActiveChangedHandle(int old, int active)
        {
            string strBlockId = string.Empty;
            // The active index is used directly as an index into _Blocks, so it must be within 0
            // and _Blocks.Count - 1.
            if (_Blocks != null)
                strBlockId = _Blocks[active].Key;

            // Nothing happens when the tab maps to the block already shown or to an empty id.
            if (_ReportContainer.SectorID != strBlockId && !string.IsNullOrEmpty(strBlockId))
            {

                // Code 0 clears both charts until a stock is picked in the new block.
                mTrendStockContainer.SetCode(0);
                kLineStockContainer.SetCode(0);

                newsListViewLeft.SetBlockID(strBlockId, false, true);
                newsListViewRight.SetBlockID(strBlockId, false, true);

                _ReportContainer.SectorID = strBlockId;
                // Unlike SetUserStockData, a tab change also resets the report's selected row to
                // 0.
                _ReportContainer.SelectedCode = 0;
                // While the control is inactive, only SectorID is changed here; drawing, requests
                // and subscriptions are left to OnActive.
                if (this.Active)
                {
                    _ReportContainer.DrawReportForm();
                    _ReportContainer.RequestData();
                    _ReportContainer.SubscribeData();
                }
                if (custStockSectorIdChanged != null)
                {
                    custStockSectorIdChanged(strBlockId);
                }
            }
        }

        /// <summary>
        /// Pushes a selected stock code from the report into both charts and then on to
        /// ReportCodeSelectChanged subscribers.
        /// </summary>
        void _ReportContainer_CodeSelectChanged(int codeSelect)
        {
            // A code of 0 stops here, so the charts and subscribers never see it; clearing the
            // charts is done directly through SetCode(0) where the block changes.
            if (codeSelect == 0)
            {
                return;
            }
            // While a navigation key is held, the charts get false as the second argument;
            // DoCtrlCommonOnKeyUp then calls RequestData on them once when the key is released.
            mTrendStockContainer.SetCode(codeSelect, !_keyRequset);
            kLineStockContainer.SetCode(codeSelect, !_keyRequset);

            if (codeSelectChanged != null)
            {
                codeSelectChanged(codeSelect);
            }
        }

        /// <summary>
        /// Toggles the chart pair in the same way as the news toggle, with HideCondition true
        /// meaning the charts are hidden.
        /// </summary>
        void hideArrowButton_HideArrowButtonClick(object sender, MouseEventArgs e)
        {
            if (hideArrowButton.HideCondition)
            {
                if (!ControlBases.Contains(mTrendStockContainer))
                {
                    ControlBases.Add(mTrendStockContainer);
                    ControlBases.Add(kLineStockContainer);
                }
            }
            else
            {
                if (ControlBases.Contains(mTrendStockContainer))
                {
                    ControlBases.Remove(mTrendStockContainer);
                    ControlBases.Remove(kLineStockContainer);
                }
            }
            hideArrowButton.HideCondition = !hideArrowButton.HideCondition;
            SetClientRectangle();
            InvalidateAll();
        }

        /// <summary>
        /// Shows the given block from outside this control and syncs the tab strip with it. A null
        /// or empty id falls back to the first block, and an empty block list makes this a no-op.
        /// </summary>
        public void SetUserStockData(string sectorid)
        {
            if (_Blocks == null || _Blocks.Count == 0)
                return;
            if (string.IsNullOrEmpty(sectorid))
            {
                KeyValuePair<string, string> item = _Blocks[0];
                sectorid = item.Key;
            }

            // Example: with _Blocks [("B1","A"),("B2","B")] and the report already on "B1", a call
            // with null resolves to "B1" and changes nothing.
            if (_ReportContainer.SectorID != sectorid)
            {
                mTrendStockContainer.SetCode(0);
                kLineStockContainer.SetCode(0);

                newsListViewLeft.SetBlockID(sectorid, false, true);
                newsListViewRight.SetBlockID(sectorid, false, true);

                _ReportContainer.SectorID = sectorid;
                // As with a tab change, data is requested only while active. The selected code is
                // not reset here.
                if (this.Active)
                {
                    _ReportContainer.DrawReportForm();
                    _ReportContainer.RequestData();
                    _ReportContainer.SubscribeData();
                }
                if (_Blocks != null)
                {
                    bool set = false;
                    for (int i = 0; i < _Blocks.Count; i++)
                    {
                        KeyValuePair<string, string> item = _Blocks[i];
                        // Matches on the report's SectorID, which was just set to sectorid. The
                        // first match moves the tab highlight and raises CustStockSectorIdChanged.
                        if (item.Key.Equals(_ReportContainer.SectorID))
                        {
                            htabUserStockContainer.SetIndexOnly(i);
                            if (custStockSectorIdChanged != null)
                            {
                                custStockSectorIdChanged(_Blocks[i].Key.ToString());
                            }
                            set = true;
                            break;
                        }
                    }
                    // An id that is not in _Blocks leaves no tab selected, while the report still
                    // shows that block.
                    if (!set)
                    {
                        htabUserStockContainer.ActiveIndex = -1;
                    }
                    InvalidateRegion(htabUserStockContainer);
                }
            }
        }

        private bool _firsttimekeydown = true;
        /// <summary>
        /// 键盘事件
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public override bool CtrlCommon_OnKeyDown(KeyEventArgs e)
        {
            // Only the first key-down of a held navigation key records which container had focus,
            // because auto-repeat sends more key-downs before the single key-up.
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.PageUp || e.KeyCode == Keys.PageDown)
            {
                if (_firsttimekeydown)
                {
                    _ControlBaseKeyDownOn = CurrentControlBase;
                    _keyRequset = true;
                    _firsttimekeydown = false;
                }
            }

            return base.CtrlCommon_OnKeyDown(e);
        }

        /// <summary>
        /// The container that was current when navigation began. On key-up, the charts reload only
        /// if this was the report.
        /// </summary>
        private QuoteControlBase _ControlBaseKeyDownOn = null;

        /// <summary>
        /// Both flags are reset on any key-up, not only on navigation keys.
        /// </summary>
        public override bool DoCtrlCommonOnKeyUp(KeyEventArgs e)
        {
            _keyRequset = false;
            _firsttimekeydown = true;
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.PageUp || e.KeyCode == Keys.PageDown)
            {
                // Scrolling through the report passed codes to the charts with false as SetCode's
                // second argument, so this one RequestData loads data for the row the user stopped
                // on.
                if (_ControlBaseKeyDownOn == _ReportContainer)
                {
                    mTrendStockContainer.RequestData();
                    kLineStockContainer.RequestData();
                }
            }
            return base.DoCtrlCommonOnKeyUp(e);
        }

        /// <summary>
        /// Activation order: refresh the report's element cache, attach the Cm receive handler,
        /// request and subscribe through the base class, then start the report's work thread.
        /// </summary>
        protected override void OnActive()
        {
            //预先激活成分股 此步激活在域控件激活之前
            if (!string.IsNullOrEmpty(_ReportContainer.SectorID))
                _ReportContainer.RefreshSectorElementCache();
            // The handler is removed in OnDeactive with a new delegate instance; that still works,
            // because delegates are compared by target and method.
            Cm.DoCMReceiveData += new System.EventHandler<EmQTCP.CMRecvDataEventArgs>(Cm_DoCMReceiveData);

            RequestData();
            SubscribeData();
            _ReportContainer.StartWorkThread();
        }
        /// <summary>
        /// Reverses OnActive: the work thread stops first, then the handler is detached and the
        /// subscriptions are cancelled.
        /// </summary>
        protected override void OnDeactive()
        {
            _ReportContainer.StopWorkThread();
            Cm.DoCMReceiveData -= new System.EventHandler<EmQTCP.CMRecvDataEventArgs>(Cm_DoCMReceiveData);
            CancelSubscribeData();
        }
        /// <summary>
        /// Unlike StopWorkThread in OnDeactive, this call is public and delegates DestroyWorkThread
        /// to the report.
        /// </summary>
        public void DestroyWorkThread()
        {
            _ReportContainer.DestroyWorkThread();
        }
        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);

            SetClientRectangle();
            InvalidateAll();
        }
        /// <summary>
        /// Lays out the visible containers from the hide states. The report gets two thirds of the
        /// width when the charts are shown, and two thirds of the height below the menu when the
        /// news lists are shown.
        /// </summary>
        private void SetClientRectangle()
        {
            // Skips layout for a zero-sized client area or before any containers are registered.
            if (this.ClientRectangle.Width == 0 || this.ClientRectangle.Height == 0 || ControlBases.Count == 0)
                return;
            // Menu strip, 18 px high, across the full width; every other container is placed below
            // its Bottom.
            _HTableMenu.ClientRectangle = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width, 18);
            // The reset-order button, 31 by 18 px, sits one pixel inside the report's top-left
            // corner.
            _InitCustOrderBtn.ClientRectangle = new Rectangle(this.ClientRectangle.X + 1, _HTableMenu.Bottom + 1, 31, 18);

            if (!htabUserStockContainer.HiddenButton.HideCondition)
            {
                if (!hideArrowButton.HideCondition)
                {
                    // Example at 900x600: the report is 600 wide (900/3*2) and 388 high
                    // ((600-18)/3*2), spanning y 18 to 406. The arrow strip is 10 wide at x 600,
                    // and the trend chart is 290 by 194 from x 610. The K-line chart runs from y
                    // 213 with height 193, and the tabs take y 406 to 424, leaving 176 px for the
                    // news lists.
                    _ReportContainer.ClientRectangle = new Rectangle(this.ClientRectangle.X, _HTableMenu.Bottom, this.ClientRectangle.Width / 3 * 2, (this.ClientRectangle.Bottom - _HTableMenu.Bottom) / 3 * 2);
                    hideArrowButton.ClientRectangle = new Rectangle(_ReportContainer.Right, _ReportContainer.Top, 10, _ReportContainer.Height);
                    mTrendStockContainer.ClientRectangle = new Rectangle(hideArrowButton.Right, _ReportContainer.Top, this.ClientRectangle.Right - hideArrowButton.Right, _ReportContainer.Height / 2);
                    kLineStockContainer.ClientRectangle = new Rectangle(hideArrowButton.Right, mTrendStockContainer.Bottom + 1, mTrendStockContainer.Width, _ReportContainer.Bottom - mTrendStockContainer.Bottom - 1);

                }
                else
                {
                    // With the charts hidden, the report takes the full width minus the 10 px
                    // arrow strip.
                    _ReportContainer.ClientRectangle = new Rectangle(this.ClientRectangle.X, _HTableMenu.Bottom, this.ClientRectangle.Width - 10, (this.ClientRectangle.Bottom - _HTableMenu.Bottom) / 3 * 2);
                    hideArrowButton.ClientRectangle = new Rectangle(_ReportContainer.Right, _ReportContainer.Top, 10, _ReportContainer.Height);
                }
                // The tab strip is always 18 px high and sits directly under the report.
                htabUserStockContainer.ClientRectangle = new Rectangle(this.ClientRectangle.X, _ReportContainer.Bottom, this.ClientRectangle.Width, 18);
                // The news lists split the remaining height; the right list takes the rest of the
                // width, so an odd width does not leave a gap.
                newsListViewLeft.ClientRectangle = new Rectangle(this.ClientRectangle.X, htabUserStockContainer.Bottom, this.ClientRectangle.Width / 2, this.ClientRectangle.Bottom - htabUserStockContainer.Bottom);
                newsListViewRight.ClientRectangle = new Rectangle(newsListViewLeft.Right, newsListViewLeft.Top, this.ClientRectangle.Right - newsListViewLeft.Right, newsListViewLeft.Height);
            }
            else
            {
                if (!hideArrowButton.HideCondition)
                {
                    // With the news hidden, the report extends to the bottom, less the 18 px kept
                    // for the tab strip.
                    _ReportContainer.ClientRectangle = new Rectangle(this.ClientRectangle.X, _HTableMenu.Bottom, this.ClientRectangle.Width / 3 * 2, this.ClientRectangle.Bottom - _HTableMenu.Bottom - 18);
                    hideArrowButton.ClientRectangle = new Rectangle(_ReportContainer.Right, _ReportContainer.Top, 10, _ReportContainer.Height);
                    mTrendStockContainer.ClientRectangle = new Rectangle(hideArrowButton.Right, _ReportContainer.Top, this.ClientRectangle.Right - hideArrowButton.Right, _ReportContainer.Height / 2);
                    kLineStockContainer.ClientRectangle = new Rectangle(hideArrowButton.Right, mTrendStockContainer.Bottom + 1, mTrendStockContainer.Width, _ReportContainer.Bottom - mTrendStockContainer.Bottom - 1);
                }
                else
                {
                    _ReportContainer.ClientRectangle = new Rectangle(this.ClientRectangle.X, _HTableMenu.Bottom, this.ClientRectangle.Width - 10, this.ClientRectangle.Bottom - _HTableMenu.Bottom - 18);
                    hideArrowButton.ClientRectangle = new Rectangle(_ReportContainer.Right, _ReportContainer.Top, 10, _ReportContainer.Height);

                }
                htabUserStockContainer.ClientRectangle = new Rectangle(this.ClientRectangle.X, _ReportContainer.Bottom, this.ClientRectangle.Width, 18);
            }
        }

        /// <summary>
        /// Reloads the report only when the changed block is the one shown and the control is
        /// active; other updates go only to the base class.
        /// </summary>
        protected override void OnCustomBlockElementUpdated(string blockId, List<string> lstUpdCodes, List<string> lstDelCodes)
        {
            if (Active && _ReportContainer.SectorID == blockId)
            {
                _ReportContainer.RefreshSectorElementCache();
                _ReportContainer.RequestData();
            }

            base.OnCustomBlockElementUpdated(blockId, lstUpdCodes, lstDelCodes);
        }

        /// <summary>
        /// Rebuilds the tabs from a fresh block list and keeps the current block selected if it
        /// still exists.
        /// </summary>
        protected override void OnCustomBlockUpdated()
        {
            _Blocks = Dc.UserBlock;
            int index = -1;
            List<HButtonItemTabContainer> lst = new List<HButtonItemTabContainer>();
            for (int i = 0; i < _Blocks.Count; i++)
            {
                HButtonItemTabContainer itemButton = new HButtonItemTabContainer();
                itemButton.Text = _Blocks[i].Value.ToString();
                lst.Add(itemButton);
                // index records the position of the block the report now shows, or stays -1 if
                // that block was removed.
                if (_Blocks[i].Key.Equals(_ReportContainer.SectorID))
                    index = i;
            }
            htabUserStockContainer.SetTabCaption(lst.ToArray());
            if (index != -1)
            {
                htabUserStockContainer.SetIndexOnly(index);
            }
            else if (_Blocks.Count > 0)
            {
                htabUserStockContainer.SetIndexOnly(0);
                // SetIndexOnly only moves the highlight, so the handler is called directly with
                // old -1 to load the first block into the report, the charts and the news. An
                // empty list leaves the report on its previous sector.
                htabUserStockContainer_ActiveChangedHandle(-1, 0);
            }

            base.OnCustomBlockUpdated();
        }

        /// <summary>
        /// Public pass-through to the report's Excel export, the same action as the menu's export
        /// caption.
        /// </summary>
        public void ExportDataToExcel()
        {
            _ReportContainer.ExportDataToExcel();
        }

        /// <summary>
        /// Text shown in the tooltip of the reset-order button.
        /// </summary>
        private string _TipStr = "返回初始排序\r\n将自选股的排列顺序恢复成您设置的顺序";
        private ToolTip _Tip;

        /// <summary>
        /// Last cursor position, relative to the control, that was handled; repeated move events at
        /// the same spot are ignored.
        /// </summary>
        private Point pointBefore;
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // The cursor position is taken from the screen and converted to control coordinates;
            // it is used for the tooltip placement and the repeat check.
            Point ctlLocaltion = new Point(Control.MousePosition.X - this.PointToScreen(new Point(0, 0)).X, Control.MousePosition.Y - this.PointToScreen(new Point(0, 0)).Y);
            if (pointBefore == ctlLocaltion)
            {
                return;
            }
            // The hit test uses e.Location against the button's rectangle. The tip is shown 5 px
            // to the right of and below the cursor, and hidden anywhere else.
            if (_InitCustOrderBtn != null && _InitCustOrderBtn.ClientRectangle.Contains(e.Location))
            {
                _Tip.Show(_TipStr, this, ctlLocaltion.X + 5, ctlLocaltion.Y + 5);
            }
            else
            {
                _Tip.Hide(this);
            }
            pointBefore = ctlLocaltion;
        }
    }


}

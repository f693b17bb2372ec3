/*
 * Shows one security in a layout of a top banner, a left vertical tab strip of main views, a right
 * buy/sell panel, a bottom horizontal tab strip of info views, and two splitters. All of these
 * parts are registered in ControlBases. CtrlMarketChanged loads the tab lists for the new market,
 * keeps or replaces the active main and info view ids, computes the right panel width and calls
 * LayOut. Setting CurrentStockCtrlId or CurrentInfoCtrlId builds the child control for that id on
 * first use, caches it, swaps it into ControlBases and makes it current. Panel status changes are
 * pushed to every ControlBases entry, and LayOut rebuilds all rectangles from the stored status
 * fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using SolveZa.Service;

using CyriTo;
using DalsaVexDataIO;

namespace SolveZa.Controls
{
    /// <summary>
    /// 个股行情容器
    /// </summary>
    public partial class CtrlQuoteStock : SolveZa.Base.CtrlCommon
    {

        #region const

        /// <summary>
        /// Signature of UpdateParams. OnStockCtrlIdChanged raises it with a table whose "type" key
        /// holds the new main view id and with flag true, but only while IsUpdateUrl is set and a
        /// handler is attached.
        /// </summary>
        public delegate void UpdateParametersHandle(Hashtable ht, bool flag);
        public event UpdateParametersHandle UpdateParams;

        /// <summary>
        /// Pixel height of the bottom info area, used by OnInfoCtrlIdChanged and LayOut. The info
        /// control gets HeightInfo - 1 rows ending at Bottom; with Bottom 800 its Top is 800 - 130
        /// + 1 = 671 and its height is 129.
        /// </summary>
        private const int HeightInfo = 130;
        /// <summary>
        /// Thickness of the vertical splitter. LayOut places it at the buy/sell panel's Left minus
        /// this width, so it sits directly against the panel.
        /// </summary>
        private const int VSplitWidth = 5;
        /// <summary>
        /// Thickness of the horizontal splitter. LayOut places it at _hTab.Top minus this height,
        /// just above the bottom tab strip.
        /// </summary>
        private const int HSplitHeight = 5;

        /// <summary>
        /// Right panel widths come from QuoteFontManager.Caculate_Dpi_PX, one for each
        /// InfoPanelWidthType handled by GetCurrentInfoPanelWidth. The Double width is also halved
        /// for the Half status.
        /// </summary>
        private readonly int WidthBuySellDouble = QuoteFontManager.Caculate_Dpi_PX(409);
        private readonly int WidthBuySellSingle = QuoteFontManager.Caculate_Dpi_PX(222);
        private readonly int WidthBuySellOpenFund = QuoteFontManager.Caculate_Dpi_PX(280);
        private readonly int WidthBuySellIF = QuoteFontManager.Caculate_Dpi_PX(280);

        /// <summary>
        /// Height of the bottom tab strip, width of the left vertical strip and height of the top
        /// banner, all read by LayOut and OnStockCtrlIdChanged to place the parts.
        /// </summary>
        private readonly int HeightTabControl1 = QuoteFontManager.Caculate_Dpi_PX(18);
        private readonly int WidthvTab = QuoteFontManager.Caculate_Dpi_PX(20);
        private readonly int TopBannerHeight = QuoteFontManager.Caculate_Dpi_PX(46);

        #endregion

        #region private memeber

        #region controls

        private SolveZa.InfoPanel.InfoPanelContainer _buySellContainer;
        private TopBanner.TopBannerContainer _topBannerContainer;
        private SolveZa.Base.VSplitControlBase _vSplit;
        private SolveZa.Base.HSplitControlBase _hSplit;

        #endregion

        #region About buy sell panel
       
        private IApp AppControlBase;

        /// <summary>
        /// Set in CtrlMarketChanged from SecurityAttribute.GetInfoPanelWidthType. It decides
        /// whether NextBuySellStatus cycles through three states or toggles between two, and which
        /// width GetCurrentInfoPanelWidth returns.
        /// </summary>
        private InfoPanelWidthType _currentInfoType;
        private BuySellPanleStatus _statusBuySell;     //当前行情交易信息面板状态
        private InfoBottomStatus _statusInfo;          //当前底部信息面板状态
        /// <summary>
        /// This is 0 while the panel is hidden. It must be recomputed after every status change and
        /// before LayOut, because LayOut reads it to size and place the right panel.
        /// </summary>
        private int _currentInfoPanelWidth;            //当前信息面板宽度

        #endregion

        #region top state
        public KLineDrawTools.UserDefinedRichText DrawToolRichText;//画线精灵面板
        #endregion

        #region tabs

        private CommonControls.VTabContainerNew _vTab;
        /// <summary>
        /// Main view controls cached by view id, so switching back reuses the existing instance.
        /// The ids "fenshi", "order" and "zhubideal" all map to one shared FenShiZhuBiContainer.
        /// </summary>
        private Dictionary<string, SolveZa.Base.QuoteControlBase> _stockControls;
        /// <summary>
        /// Main tab list for the current market, taken from GetStockTab. It is null until
        /// CtrlMarketChanged runs, and the CurrentStockCtrlId setter ignores writes while it is
        /// null.
        /// </summary>
        private List<TabData> _currentStocktTabs;
        /// <summary>
        /// Reset at the start of each CurrentStockCtrlId change and set only when the requested id,
        /// after alias mapping, is found in the tab list. The key handlers check it before touching
        /// _stockControls with the new id.
        /// </summary>
        private bool _isFindTab = false;

        private CommonControls.HTabContainerNew _hTab;
        /// <summary>
        /// Info view controls cached by bottom tab id. An id is stored only when a control was
        /// actually created for it.
        /// </summary>
        private Dictionary<string, SolveZa.Base.QuoteControlBase> _infoControls;
        private List<TabData> _currentInfoTabs;

        /// <summary>
        /// Gates the UpdateParams event raised after a main view switch. The constructor also sets
        /// it to true.
        /// </summary>
        private bool _isUpdateUrl = true;

        #endregion

        #region status

        /// <summary>
        /// Writes only when the value differs, then copies it to every ControlBases entry so child
        /// parts share one panel state. It does not recompute the width or the layout; callers do
        /// that afterwards.
        /// </summary>
        BuySellPanleStatus StatusBuySell
        {
            get { return _statusBuySell; }
            set
            {
                if (_statusBuySell != value)
                {
                    _statusBuySell = value;
                    foreach (var v in ControlBases)
                    {
                        v.StatusBuySell = _statusBuySell;
                    }
                }
            }
        }

        /// <summary>
        /// Broadcasts to every ControlBases entry like StatusBuySell, and also sets the hide
        /// button's HideCondition: Show gives false, Hide gives true. LayOut reads HideCondition to
        /// decide where the bottom tab strip goes.
        /// </summary>
        InfoBottomStatus StatusInfo
        {
            get { return _statusInfo; }
            set
            {
                if (_statusInfo != value)
                {
                    _statusInfo = value;
                    foreach (var v in ControlBases)
                    {
                        v.StatusInfoBottom = _statusInfo;
                    }
                    if (value == InfoBottomStatus.Show)
                    {
                        _hTab.HiddenButton.HideCondition = false;
                    }
                    else
                    {
                        _hTab.HiddenButton.HideCondition = true;
                    }
                }
            }
        }
        #endregion

        #region current info

        /// <summary>
        /// Set false by CtrlMarketChanged when the market has no info tabs. LayOut then collapses
        /// the bottom tabs, the info control and the horizontal splitter to zero height at Bottom.
        /// </summary>
        private bool _hasInfoPanel = true;
        /// <summary>
        /// Both ids start empty. The ContainsKey checks in LayOut therefore skip placing views
        /// until a first selection has been made.
        /// </summary>
        private string _currentStockCtrlId = string.Empty;
        private string _currentInfoCtrlId = string.Empty;

        #endregion

        #endregion

        #region construct
        /// <summary>
        /// 设置跳转股票id
        /// </summary>
        private string _urlDefaultStockId;
        /// <summary>
        /// 设置跳转股票id
        /// </summary>
        public string UrlDefaultStockId
        {
            get { return _urlDefaultStockId; }
            set { _urlDefaultStockId = value; }
        }

        public bool IsUpdateUrl
        {
            get { return _isUpdateUrl; }
            set { _isUpdateUrl = value; }
        }


        /// <summary>
        /// Creates the fixed parts and wires their events, but sets no sizes; rectangles come later
        /// from OnSizeChanged and CtrlMarketChanged through LayOut. The main and info views are
        /// created lazily when an id is first selected.
        /// </summary>
        public CtrlQuoteStock()
        {
            AppControlBase = ServiceHelper.GetService<IApp>();
            IsUpdateUrl = true;
            InitializeComponent();
            _stockControls = new Dictionary<string, SolveZa.Base.QuoteControlBase>();
            _infoControls = new Dictionary<string, SolveZa.Base.QuoteControlBase>();

            _vTab = new CommonControls.VTabContainerNew();
            _vTab.ParentControl = this;
            _vTab.ActiveIndex = 0;
            // Clicking a vertical tab ends in VTabActiveChangedHandle, which switches the main
            // view through the CurrentStockCtrlId setter.
            _vTab.ActiveChangedHandle += new CommonControls.ActiveChanged(VTabActiveChangedHandle);

            _hTab = new CommonControls.HTabContainerNew();
            _hTab.ParentControl = this;
            _hTab.ActiveIndex = 0;
            _hTab.ActiveChangedHandle += new CommonControls.ActiveChanged(_hTab_ActiveChangedHandle);
            // Turning on the hide button makes HideButtonClick available, which toggles the bottom
            // info area in the same way as the horizontal splitter.
            _hTab.HasHideButton = true;
            _hTab.HideButtonClick += new CommonControls.HideButtonClickHandler(_hTab_HideButtonClick);
            
            _buySellContainer = new SolveZa.InfoPanel.InfoPanelContainer();
            _buySellContainer.ParentControl = this;

            _topBannerContainer = new TopBanner.TopBannerContainer();
            _topBannerContainer.ParentControl = this;

            _vSplit = new SolveZa.Base.VSplitControlBase();
            _vSplit.ParentControl = this;
            _vSplit.MouseDown += new Base.VSplitControlBase.DelegateMouseDown(_vSplit_MouseDown);
           
            _hSplit = new SolveZa.Base.HSplitControlBase();
            _hSplit.ParentControl = this;
            _hSplit.MouseDown += new SolveZa.Base.HSplitControlBase.DelegateMouseDown(_hSplit_MouseDown);

            // Registering the parts in ControlBases lets the status setters, SetCode and
            // CtrlMarketChanged reach them through the shared loops.
            ControlBases.Add(_vTab);
            ControlBases.Add(_hTab);
            ControlBases.Add(_buySellContainer);
            ControlBases.Add(_topBannerContainer);

            ControlBases.Add(_vSplit);
            ControlBases.Add(_hSplit);
        }

        /// <summary>
        /// 垂直分割拖动 收起还是展开买卖信息栏
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _vSplit_MouseDown(object sender, MouseEventArgs e)
        {
            // Any mouse down on the splitter cycles the panel state instead of dragging it.
            // NextBuySellStatus already calls LayOut, so only a repaint is left to do here.
            NextBuySellStatus();
            InvalidateAll();
        }
        /// <summary>
        /// 水平分割拖动 收起还是展开状态栏
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _hSplit_MouseDown(object sender, MouseEventArgs e)
        {
            // NextInfoStatus only changes the status, so LayOut must run explicitly before the
            // repaint or the parts would keep their old rectangles.
            NextInfoStatus();
            LayOut();
            InvalidateAll();
        }

        /// <summary>
        /// 点击隐藏底部信息栏
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _hTab_HideButtonClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Follows the same path as a click on the horizontal splitter.
            NextInfoStatus();
            LayOut();
            InvalidateAll();
        }

        /// <summary>
        /// For the Double type the status steps through the enum's three numeric values and wraps
        /// from 2 back to 0. For every other type, Full or Half becomes Hide and Hide becomes Full,
        /// so Half is never reached by cycling. The width is recomputed after the status change
        /// because GetCurrentInfoPanelWidth reads _statusBuySell.
        /// </summary>
        public void NextBuySellStatus()
        {
            if (_currentInfoType == InfoPanelWidthType.Double)
            {
                StatusBuySell = (BuySellPanleStatus)(((int)_statusBuySell + 1) % 3);
            }
            else
            {
                if (_statusBuySell == BuySellPanleStatus.Full || _statusBuySell == BuySellPanleStatus.Half)
                {
                    StatusBuySell = BuySellPanleStatus.Hide;
                }
                else if (_statusBuySell == BuySellPanleStatus.Hide)
                {
                    StatusBuySell = BuySellPanleStatus.Full;
                }
            }
            _currentInfoPanelWidth = GetCurrentInfoPanelWidth(_currentInfoType);
            LayOut();
        }

        /// <summary>
        /// Goes through the StatusInfo property so the broadcast and the hide button update both
        /// happen. Callers still have to run LayOut themselves.
        /// </summary>
        public void NextInfoStatus()
        {
            if (StatusInfo == InfoBottomStatus.Hide)
            {
                StatusInfo = InfoBottomStatus.Show;
            }
            else
            {
                StatusInfo = InfoBottomStatus.Hide;
            }
        }

        /// <summary>
        /// Mini mode sets the panel to Half and hides the bottom info area; normal mode sets Full
        /// and shows it. For single-width types Half still yields the full single width, since
        /// GetCurrentInfoPanelWidth treats everything except Hide alike for those types.
        /// </summary>
        public void SetMiniLayoutStatus(bool isMini)
        {
            if (isMini)
            {
                StatusBuySell = BuySellPanleStatus.Half;
                StatusInfo = InfoBottomStatus.Hide;
            }
            else
            {
                StatusBuySell = BuySellPanleStatus.Full;
                StatusInfo = InfoBottomStatus.Show;
            }
            _currentInfoPanelWidth = GetCurrentInfoPanelWidth(_currentInfoType);
            LayOut();
            InvalidateAll();
        }

        /// <summary>
        /// Does nothing until a tab list is loaded. "order" and "zhubideal" have no tab of their
        /// own, so they are looked up as "fenshi". The original id is still stored and passed on,
        /// so the shared container can open its matching inner tab.
        /// </summary>
        public string CurrentStockCtrlId
        {
            get { return _currentStockCtrlId; }
            set
            {
                if (_currentStocktTabs == null)
                {
                    return;
                }
                if (_currentStockCtrlId != value)
                {

                    // If the id is not found, this stays false and neither the view nor
                    // _currentStockCtrlId changes.
                    _isFindTab = false;

                    string findId = value;
                    switch (value)
                    {
                        case "order":
                        case "zhubideal":
                            findId = "fenshi";
                            break;
                    }
                    foreach (var v in _currentStocktTabs)
                    {
                        if (v.Id == findId)
                        {
                            // Called before _currentStockCtrlId is overwritten, so the old id is
                            // still there to unsubscribe and detach the outgoing control.
                            OnStockCtrlIdChanged(value, _currentStockCtrlId);
                            for (int i = 0; i < _currentStocktTabs.Count; i++)
                            {
                                if (_currentStocktTabs[i].Id == findId)
                                {
                                    // Moves the strip's index to the found tab, repaints only the
                                    // strip and sets the page title from the tab name.
                                    _vTab.SetIndexOnly(i);
                                    InvalidateRegion(_vTab);
                                    SetPageTitle(_currentStocktTabs[i].Name);
                                    break;
                                }
                            }
                            // Stored even when OnStockCtrlIdChanged built no control for the id,
                            // so the current id always follows a found tab.
                            _currentStockCtrlId = value;

                            _isFindTab = true;

                            break;
                        }
                    }
                    //关闭五档明细

                    if (!_currentStockCtrlId.Equals("trend") && !_currentStockCtrlId.Equals("kline"))
                    {
                        foreach (Form childForm in Application.OpenForms)
                        {
                            if (childForm is SolveZa.InfoPanel.frmOrderQueueDetail)
                            {
                                childForm.Hide();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or builds the control for newId, detaches the outgoing control, configures and
        /// inserts the incoming one, makes it current, raises UpdateParams and resets the right
        /// panel's bottom tab for trend or kline.
        /// </summary>
        private void OnStockCtrlIdChanged(string newId, string oldId)
        {
            SolveZa.Base.QuoteControlBase control = null;
            if (_stockControls.ContainsKey(newId))
            {
                control = _stockControls[newId];
            }
            else
            {
                if (newId == "trend")
                {
                    // The trend view is configured before first use with title, action, X axis,
                    // news flag, top area and bottom tab flags, and with FlagSubscribeData off.
                    control = new TrendWidgetsUpdate.TrendContainer(2, true, CtrlMarketType);
                    (control as TrendWidgetsUpdate.TrendContainer).HasTitle = true;
                    (control as TrendWidgetsUpdate.TrendContainer).HasAction = true;
                    (control as TrendWidgetsUpdate.TrendContainer).HasXAxes = true;
                    (control as TrendWidgetsUpdate.TrendContainer).HasNewsFlag = true;
                    (control as TrendWidgetsUpdate.TrendContainer).HasTopReRec = true;
                    (control as TrendWidgetsUpdate.TrendContainer).FlagHasHTab = true;
                    (control as TrendWidgetsUpdate.TrendContainer).FlagSubscribeData = false;
                }
                else if (newId == "kline")
                {
                    // The kline view gets its title, action, axis, notice and data-title flags
                    // before first use.
                    control = new KLineComponent.KlineContainerConstructor(2);
                    (control as KLineComponent.KlineContainerConstructor).HasTopReRec = true;
                    (control as KLineComponent.KlineContainerConstructor).HasHTabFlag = true;
                    (control as KLineComponent.KlineContainerConstructor).HasCoordinateY = true;
                    (control as KLineComponent.KlineContainerConstructor).HasCoordinateX = true;
                    (control as KLineComponent.KlineContainerConstructor).HasTitle = true;
                    (control as KLineComponent.KlineContainerConstructor).HasAction = true;
                    (control as KLineComponent.KlineContainerConstructor).HasNoticeFlag = true;
                    (control as KLineComponent.KlineContainerConstructor).HasDataTitle = true;
                }
                else if (newId == "fenshi" || newId == "order" || newId == "zhubideal")
                {
                    control = new DealDetail.FenShiZhuBiContainer();
                }
                else if (newId == "fenjia")
                {
                    control = new Fenjia.FenJiaContianer();
                }
                else if (newId == "f10")
                {
                    control = new SolveZa.F10.F10ControlsContainer();
                }
                else if (newId == "f9")
                {
                    control = new SolveZa.F10.F9Container();
                }
                else if (newId == "zhubientrust")
                {
                    control = new SolveZa.ZhuBiWeiTuo.ZhuBiEntrustContainer();
                }
                else if (newId == "multicycle")
                {
                    control = new SolveZa.TrendWidgets.MultiPeriodContainer();
                }
                // The deal-detail ids share one instance. After Add under newId, the indexer
                // assigns the same object to all three keys. For example, a first "order" request
                // adds "order", then sets "fenshi" and "zhubideal" to that control. Add cannot hit
                // a duplicate here because this branch runs only when newId is missing.
                _stockControls.Add(newId, control);
                if (newId == "fenshi" || newId == "order" || newId == "zhubideal")
                {
                    _stockControls["fenshi"] = control;
                    _stockControls["order"] = control;
                    _stockControls["zhubideal"] = control;
                }
            }
            if (control != null)
            {
                // The outgoing control cancels its data subscription and loses the ChangedStockId
                // handler, so a hidden view can no longer switch views. f10 and f9 are also told
                // to Remove, and the multicycle timer is stopped. When the old and new ids share
                // the deal-detail instance, the same object is removed here and reinserted below.
                if (_stockControls.ContainsKey(oldId))//关闭原控件的请求
                {
                    _stockControls[oldId].CancelSubscribeData();
                    _stockControls[oldId].ChangedStockId -= CurrentControlBase_ChangedStockId;
                    if (oldId == "f10")
                    {
                        ((F10.F10ControlsContainer)_stockControls[oldId]).Remove();
                    }
                    else if (oldId == "multicycle")
                    {
                        ((TrendWidgets.MultiPeriodContainer)_stockControls[oldId]).invalidatetimer.Stop();
                    }
                    else if (oldId == "f9")
                    {
                        ((F10.F9Container)_stockControls[oldId]).Remove();
                    }
                    this.ControlBases.Remove(_stockControls[oldId]);
                }
                // The incoming control receives the current market and both panel statuses,
                // because it missed any broadcasts made while it was outside ControlBases. It
                // starts inactive.
                control.SetMarket(this.CtrlMarketType);
                control.StatusBuySell = this.StatusBuySell;
                control.StatusInfoBottom = this.StatusInfo;
                control.ParentControl = this;
                control.Active = false;

                // View-specific setup: f10 and f9 load their content, multicycle resets its data
                // and restarts the timer that was stopped when it last became the old view.
                if (newId == "f10")
                {
                    ((F10.F10ControlsContainer)control).SetContent();
                }
                else if (newId == "multicycle")
                {
                    ((TrendWidgets.MultiPeriodContainer)control).ReSetCurrentData();
                    ((TrendWidgets.MultiPeriodContainer)control).invalidatetimer.Start();
                }
                else if (newId == "f9")
                {
                    ((F10.F9Container)control).SetContent();
                }
                else if (newId == "order" || newId == "zhubideal" || newId == "fenshi")
                {
                    ((SolveZa.DealDetail.FenShiZhuBiContainer)control).CurrentTab = newId;
                }

                // Trend and kline share the main area with the right panel and the bottom info, so
                // their rectangle ends at _vSplit.Left and _hSplit.Top and every part is made
                // active. If the banner's Bottom were 46 and _hSplit.Top 600, the view would start
                // at 47 with height 552. Other views take the full width and height below the
                // banner, and every part except the vertical tabs, the banner and the view itself
                // is deactivated.
                if (newId == "trend" || newId == "kline")
                {
                    control.ClientRectangle = new Rectangle(this._vTab.Right, this._topBannerContainer.Bottom + 1, this._vSplit.Left - this._vTab.Right - 1, this._hSplit.Top - this._topBannerContainer.Bottom - 2);
                    foreach (var v in ControlBases)
                    {
                        v.Active = true;
                    }
                }
                else
                {
                    control.ClientRectangle = new Rectangle(this._vTab.Right, this.Top + this._topBannerContainer.Height + 1, this.Right - this._vTab.Right, this.Bottom - this._topBannerContainer.Bottom);
                    foreach (var v in ControlBases)
                    {
                        if (v != this._vTab &&v != this._topBannerContainer &&
                            v != control)
                        {
                            v.Active = false;
                        }
                    }
                }
                // Main views are inserted at the front of ControlBases, while info views are
                // appended in OnInfoCtrlIdChanged.
                ControlBases.Insert(0, control);
                CurrentControlBase = control;
                // Subscribed each time the control becomes current. This pairs with the
                // unsubscription made when it later becomes the old control, so only one handler
                // stays attached.
                CurrentControlBase.ChangedStockId += new SolveZa.Base.QuoteControlBase.ChangeStockIdHandle(CurrentControlBase_ChangedStockId);
                Hashtable ht = new Hashtable();
                ht.Add("type", newId);
                // The event reports the view switch with its id in the "type" key and flag true,
                // only when IsUpdateUrl is on and someone is listening.
                if (this.IsUpdateUrl && this.UpdateParams != null)
                {
                    this.UpdateParams(ht, true);
                }

                _currentStockCtrlId = newId;

                this.Focus();
                // Entering trend calls ResetBottomTab(true) and entering kline calls
                // ResetBottomTab(false); other views leave the right panel's bottom tab as it is.
                switch (_currentStockCtrlId)
                {
                    case "trend":
                        if (_buySellContainer == null)
                        {
                            break;
                        }
                        _buySellContainer.ResetBottomTab(true);
                        break;
                    case "kline":
                        if (_buySellContainer != null)
                        {
                            _buySellContainer.ResetBottomTab(false);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// 功能栏CtrlCommon使用
        /// </summary>
        /// <param name="stockId"></param>
        /// <param name="parma"></param>
        private void CurrentControlBase_ChangedStockId(string stockId, object parma)
        {
            CurrentControlBaseChangedStockId(stockId, parma);
        }
        /// <summary>
        /// 功能栏CtrlCommon使用，方便可以重写
        /// </summary>
        /// <param name="stockId"></param>
        /// <param name="parma"></param>
        public void CurrentControlBaseChangedStockId(string stockId, object parma)
        {
            this.CurrentStockCtrlId = stockId;
            if (_stockControls[_currentStockCtrlId] is TrendWidgetsUpdate.TrendContainer)
            {
                (_stockControls[_currentStockCtrlId] as TrendWidgetsUpdate.TrendContainer).DayCount = Convert.ToInt32(parma);
            }
            else if (_stockControls[_currentStockCtrlId] is KLineComponent.KlineContainerConstructor)
            {
                (_stockControls[_currentStockCtrlId] as KLineComponent.KlineContainerConstructor).CurrentKlineContainer.KLineCycle = (KLineCycle)parma;
            }
            _stockControls[_currentStockCtrlId].SetCode(this.Code, true);

            this.InvalidateAll();
        }

        /// <summary>
        /// active indexes _currentStocktTabs, which has the same order as the captions built in
        /// CtrlMarketChanged. After switching, the view gets the market and code again, and then
        /// layout and a full repaint follow.
        /// </summary>
        private void VTabActiveChangedHandle(int old, int active)
        {
            this.CurrentStockCtrlId = _currentStocktTabs[active].Id;
            _stockControls[_currentStockCtrlId].Market = this.CtrlMarketType;
            _stockControls[_currentStockCtrlId].SetCode(this.Code, true);
            this.LayOut();
            this.InvalidateAll();
        }

        /// <summary>
        /// Ignores ids missing from the current info tab list. For a found id it builds or reuses
        /// the control, moves the bottom strip to that tab and repaints only the strip.
        /// </summary>
        public string CurrentInfoCtrlId
        {
            get { return _currentInfoCtrlId; }
            set
            {
                if (_currentInfoCtrlId != value)
                {
                    foreach (var v in _currentInfoTabs)
                    {
                        if (v.Id == value)
                        {
                            this.OnInfoCtrlIdChanged(value, _currentInfoCtrlId);
                            for (int i = 0; i < _currentInfoTabs.Count; i++)
                            {
                                if (_currentInfoTabs[i].Id == value)
                                {
                                    _hTab.SetIndexOnly(i);
                                    InvalidateRegion(_hTab);
                                    break;
                                }
                            }

                            _currentInfoCtrlId = value;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unknown ids produce no control and leave everything unchanged. The old info control is
        /// only removed from ControlBases, without cancelling its subscription as main views do.
        /// "composition" and "ownerblock" each create their own StockOwnerBlock under separate
        /// keys.
        /// </summary>
        private void OnInfoCtrlIdChanged(string newId, string oldId)
        {
            SolveZa.Base.QuoteControlBase control = null;
            if (_infoControls.ContainsKey(newId))
            {
                control = _infoControls[newId];
            }
            else
            {
                switch (newId)
                {
                    case "newsreport":
                        control = new NewsReport.NewsReportTogetherContainer();
                        break;
                    case "news":
                        control = new NewsReport.NewsInfoContainer();
                        break;
                    case "notice":
                        control = new NewsReport.NoticeInfoContainer();
                        break;
                    case "report":
                        control = new NewsReport.ReportInfoContainer();
                        break;
                    case "data":
                        control = new CommonControls.TestControlBase();
                        break;
                    case "remind":
                        control = new NewsReport.ImportantInfoContainer();
                        break;
                    case "bbs":
                        control = new BBS.BBSContainer();
                        break;
                    case "test":
                        control = new CommonControls.TestControlBase();
                        break;
                    case "heavestock":
                        control = new SimpleReportForm.FundHeaveStockReport();
                        break;

                    case "heavehy":
                        control = new SimpleReportForm.FundHeaveIndustryReport();
                        break;

                    case "heavebond":
                        control = new SimpleReportForm.FundHeaveBondReport();
                        break;

                    case "fundmanager":
                        control = new SimpleReportForm.FundManager();
                        break;

                    case "heavefund":
                        control = new SimpleReportForm.HeaveFundReport();
                        break;
                    case "ownerblock":
                        control = new SimpleReportForm.StockOwnerBlock();
                        break;

                    case "transaction":
                        control = new Transactions.TransactionContainer();
                        break;

                    case "orderqueue":
                        control = new OrderQueue.OrderQueueContainer();
                        break;
                    case "indexelement":
                        control = new SolveZa.SimpleReportForm.IndexElement();
                        break;
                    case "marcoIndexMonitor":
                        control = new ReportForm.MacroIndexMonitorContainer();
                        break;
                    case "composition":
                        control = new SimpleReportForm.StockOwnerBlock();
                        break;
                    case "stockRelationOption":
                        control = new SimpleReportForm.StockRelationOption();
                        break;
                    case "optionRelationStock":
                        control = new SimpleReportForm.OptionRelationStock();
                        break;
                    default:
                        break;
                }

                if (control != null)
                {
                    _infoControls.Add(newId, control);
                }
            }

            if (control != null)
            {
                if (_infoControls.ContainsKey(oldId))
                {
                    this.ControlBases.Remove(_infoControls[oldId]);
                }

                control.SetMarket(this.CtrlMarketType);
                control.StatusBuySell = this.StatusBuySell;
                control.StatusInfoBottom = this.StatusInfo;
                control.ParentControl = this;
                // Initial placement in the expanded position. LayOut later moves or collapses it
                // according to StatusInfo and _hasInfoPanel.
                control.ClientRectangle = new Rectangle(_vTab.Right, this.Bottom - HeightInfo + 1, _buySellContainer.ClientRectangle.Left - _vTab.Right - 1, HeightInfo - 1);

                ControlBases.Add(control);
                this.Focus();
                CurrentControlBase = control;
                _currentInfoCtrlId = newId;
            }
        }

        /// <summary>
        /// Picking a tab while the bottom area is hidden shows it first and runs LayOut before
        /// SetCode, so the control loads with a real size, and then everything is repainted. When
        /// the area is already visible, only that control's region is repainted. Both repaints run
        /// through Invoke on the control's thread.
        /// </summary>
        private void _hTab_ActiveChangedHandle(int old, int active)
        {
            this.CurrentInfoCtrlId = _currentInfoTabs[active].Id;
            _infoControls[_currentInfoCtrlId].Market = this.CtrlMarketType;

            if (_statusInfo == InfoBottomStatus.Hide)
            {
                StatusInfo = InfoBottomStatus.Show;
                LayOut();
                _infoControls[_currentInfoCtrlId].SetCode(this.Code, true);
                SafeDrawAll drawFunc = new SafeDrawAll(InvalidateAll);
                if (this.IsInstanceCreated)
                {
                    this.Invoke(drawFunc);
                }
            }
            else
            {
                _infoControls[_currentInfoCtrlId].SetCode(this.Code, true);

                SafeDrawChart drawFunc = new SafeDrawChart(InvalidateRegion);
                if (this.IsHandleCreated)
                {
                    this.Invoke(drawFunc, _infoControls[_currentInfoCtrlId]);
                }
            }
        }

        #endregion

        /// <summary>
        /// Every resize recomputes the layout. The repaint is skipped while IsInstanceCreated is
        /// false, which CtrlMarketChanged uses during its rebuild.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            LayOut();
            if (this.IsInstanceCreated)
            {
                InvalidateAll();
            }
        }

        /// <summary>
        /// Rectangles are computed top-down: banner, vertical tabs, right panel, info control,
        /// bottom tabs, vertical splitter, horizontal splitter, then the main view. Later steps
        /// read earlier results (the vertical splitter uses _hTab.Top, the horizontal one uses
        /// _vSplit.Left), so the order matters. Null and ContainsKey guards allow a partial layout
        /// before the first market change. Any exception is logged and shown in a message box.
        /// </summary>
        private void LayOut()
        {
            try
            {
                if (_topBannerContainer != null)
                {
                    _topBannerContainer.ClientRectangle = new Rectangle(this.Left, this.Top, this.Width, TopBannerHeight);
                }

                if (_vTab != null && _topBannerContainer != null)
                {
                    // The vertical strip runs from under the banner down to Bottom, at the left
                    // edge.
                    _vTab.ClientRectangle = new Rectangle(this.Left, this.Top + _topBannerContainer.Height , WidthvTab, this.Height - _topBannerContainer.Height);
                }
                if (_buySellContainer != null && _topBannerContainer != null)
                {
                    // The right panel is right-aligned. With width 0 (hidden) its Left equals
                    // Right, so the views to its left extend to the edge.
                    _buySellContainer.ClientRectangle = new Rectangle(this.Right - _currentInfoPanelWidth, this.Top + _topBannerContainer.Height + 1, _currentInfoPanelWidth, this.Height - _topBannerContainer.Height - 1);
                }
                if (_infoControls != null && _infoControls.ContainsKey(_currentInfoCtrlId) && _vTab != null && _buySellContainer != null)
                {
                    // A hidden or missing info area becomes a zero-height rectangle at Bottom, so
                    // the parts above it can stretch down.
                    if (_statusInfo == InfoBottomStatus.Hide || !_hasInfoPanel)
                    {
                        _infoControls[_currentInfoCtrlId].ClientRectangle = new Rectangle(_vTab.Right, this.Bottom, _buySellContainer.Left - _vTab.Right, 0);
                    }
                    else
                    {
                        _infoControls[_currentInfoCtrlId].ClientRectangle = new Rectangle(_vTab.Right, this.Bottom - HeightInfo + 1, _buySellContainer.Left - _vTab.Right - 1, HeightInfo - 1);
                    }
                }
                if (_hTab != null && _infoControls != null && _infoControls.ContainsKey(_currentInfoCtrlId) && _vTab != null && _buySellContainer != null)
                {
                    // There are three placements. With no info panel, the strip collapses at
                    // Bottom and is marked hidden. With HideCondition set, the strip sits at the
                    // very bottom. Otherwise it sits directly above the info control: with the
                    // info Top at 671 and a strip height h, its Top is 671 - h - 1.
                    if (!_hasInfoPanel)
                    {
                        _hTab.ClientRectangle = new Rectangle(_vTab.Right, this.Bottom, _buySellContainer.Left - _vTab.Right - 1, 0);
                        _hTab.HiddenButton.HideCondition = true;
                    }
                    else if (_hTab.HiddenButton.HideCondition)
                    {
                        _hTab.ClientRectangle = new Rectangle(_vTab.Right, this.Bottom - HeightTabControl1 - 1, _buySellContainer.Left - _vTab.Right - 1, HeightTabControl1);
                    }
                    else
                    {
                        _hTab.ClientRectangle = new Rectangle(_vTab.Right, _infoControls[_currentInfoCtrlId].Top - HeightTabControl1 - 1, _buySellContainer.Left - _vTab.Right - 1, HeightTabControl1);
                        _hTab.HiddenButton.HideCondition = false;
                    }
                }
                if (_vSplit != null && _buySellContainer != null && _hTab != null && _topBannerContainer != null)
                {
                    // The vertical splitter spans from under the banner to the top of the bottom
                    // tab strip, so it never overlaps the bottom tabs.
                    _vSplit.ClientRectangle = new Rectangle(_buySellContainer.Left - VSplitWidth, this.Top + _topBannerContainer.Height + 1, VSplitWidth, _hTab.Top - _topBannerContainer.Bottom - 1);
                }
                if (_hSplit != null && _vSplit != null && _hTab != null && _vTab != null)
                {
                    if (_hasInfoPanel)
                    {
                        // The horizontal splitter sits just above the bottom tabs and spans from
                        // the vertical strip to the vertical splitter. It collapses to zero height
                        // when the market has no info tabs.
                        _hSplit.ClientRectangle = new Rectangle(_vTab.Right, _hTab.Top - HSplitHeight, _vSplit.Left - _vTab.Right, HSplitHeight);
                    }
                    else
                    {
                        _hSplit.ClientRectangle = new Rectangle(_vTab.Right, this.Bottom, _vSplit.Left - _vTab.Right, 0);
                    }
                }

                // Only trend and kline share the screen with the info area, so only they activate
                // it and size the main view between the splitters. Other views deactivate the info
                // control and bottom tabs and stretch over the full area below the banner.
                if (this._currentStockCtrlId == "trend" || this._currentStockCtrlId == "kline")
                {
                    if (_infoControls != null && _infoControls.Count > 0)
                    {
                        _infoControls[_currentInfoCtrlId].Active = true;
                    }
                    if (_hTab != null)
                    {
                        _hTab.Active = true;
                    }
                    if (_stockControls != null && _stockControls.ContainsKey(_currentStockCtrlId) && _vSplit != null && _vTab != null && _hSplit != null && _topBannerContainer != null)
                    {
                        _stockControls[_currentStockCtrlId].ClientRectangle = new Rectangle(_vTab.Right, _topBannerContainer.Bottom + 1, _vSplit.Left - _vTab.Right - 1, _hSplit.Top - _topBannerContainer.Bottom - 1);
                    }
                }
                else
                {
                    if (_infoControls != null && _infoControls.Count > 0)
                    {
                        _infoControls[_currentInfoCtrlId].Active = false;
                    }
                    if (_hTab != null)
                    {
                        _hTab.Active = false;
                    }
                    if (_stockControls != null && _stockControls.ContainsKey(_currentStockCtrlId) && _vTab != null && _topBannerContainer != null)
                    {
                        _stockControls[_currentStockCtrlId].ClientRectangle = new Rectangle(_vTab.Right, this.Top + _topBannerContainer.Height + 1, this.Right - _vTab.Right, this.Bottom - _topBannerContainer.Bottom);
                    }
                }
            }catch(Exception e)
            {
                LogUtilities.LogMessage("jdoe : " + e.StackTrace);
                MessageBox.Show(this, e.StackTrace, e.Message);
            }
        }

        /// <summary>
        /// IsInstanceCreated is cleared during the rebuild, which stops OnSizeChanged from
        /// repainting, and set again at the end. The new market is first pushed to every
        /// ControlBases entry.
        /// </summary>
        protected override void CtrlMarketChanged()
        {
            this.IsInstanceCreated = false;

            foreach (var v in ControlBases)
            {
                v.Market = this.CtrlMarketType;
            }

            #region about info control

            // The info tab key comes from GetMarketIdFromMarketCode. A missing key leaves
            // _currentInfoTabs null through TryGetValue, which turns the info panel off.
            string id = GetMarketIdFromMarketCode(CtrlMarketType);
            Dc.GetInfoTabData().TryGetValue(id, out _currentInfoTabs);
            if (_currentInfoTabs != null && _currentInfoTabs.Count > 0)
            {
                List<CommonControls.HButtonItemContainerBase> tabs = new List<CommonControls.HButtonItemContainerBase>();
                for (int i = 0; i < _currentInfoTabs.Count; i++)
                {
                    CommonControls.HButtonItemTabContainer temp = new CommonControls.HButtonItemTabContainer();
                    temp.Text = _currentInfoTabs[i].Name;
                    if (i == _currentInfoTabs.Count - 1)
                    {
                        //除了最后一个按钮，其他都有下划线
                        temp.DrawBackSpliterLine = false;
                    }

                    tabs.Add(temp);
                }
                _hTab.SetTabCaption(tabs.ToArray());
                bool isFind = false;
                // Keeps the current info id if the new list contains it and only moves the strip.
                // Otherwise it switches to the first tab through the setter, which builds that
                // control.
                for (int i = 0; i < _currentInfoTabs.Count; i++)
                {
                    if (_currentInfoTabs[i].Id == CurrentInfoCtrlId)
                    {
                        _hTab.SetIndexOnly(i);
                        isFind = true;
                        break;
                    }
                }
                if (!isFind)
                {
                    CurrentInfoCtrlId = _currentInfoTabs[0].Id;
                }
                _hasInfoPanel = true;
            }
            else
            {
                _hasInfoPanel = false;
            }

            #endregion

            // Rebuilds the vertical captions and the parallel id list in tab order, so a tab index
            // maps straight to _currentStocktTabs.
            _currentStocktTabs = this.GetStockTab(CtrlMarketType);
            List<string> stockTabs = new List<string>();
            _vTab.ListTabStringId.Clear();
            foreach (var v in _currentStocktTabs)
            {
                stockTabs.Add(v.Name);
                _vTab.ListTabStringId.Add(v.Id);
            }
            _vTab.SetTabCaption(stockTabs.ToArray());
            bool isFindStockTab = false;
            // Applies the same alias as the setter, so a current "order" or "zhubideal" view still
            // matches the "fenshi" tab.
            string currentId = CurrentStockCtrlId;
            switch (CurrentStockCtrlId)
            {
                case "order":
                case "zhubideal":
                    currentId = "fenshi";
                    break;
            }
            for (int i = 0; i < _currentStocktTabs.Count; i++)
            {
                if (_currentStocktTabs[i].Id == currentId)
                {
                    _vTab.SetIndexOnly(i);
                    isFindStockTab = true;
                    break;
                }
            }
            // When the current view does not exist for the new market, the first tab's view is
            // selected, for example moving from "f10" to whatever id the list starts with.
            if (!isFindStockTab)
            {
                CurrentStockCtrlId = _currentStocktTabs[0].Id;
            }

            // The width type is set before the width is computed, and the width before LayOut,
            // because each step reads the one before it.
            _currentInfoType = SecurityAttribute.GetInfoPanelWidthType(CtrlMarketType);
            _currentInfoPanelWidth = GetCurrentInfoPanelWidth(_currentInfoType);
            LayOut();
            this.IsInstanceCreated = true;
        }

        /// <summary>
        /// Maps a market type to a key of the stock tab dictionary; types not listed fall back to
        /// "SHLv1". The starting empty list is replaced by TryGetValue's out value in every branch,
        /// so a missing key returns null.
        /// </summary>
        private List<TabData> GetStockTab(MarketType mt)
        {
            Dictionary<string, List<TabData>> infoTabData = Dc.GetStockTabData();
            List<TabData> vTab = new List<TabData>(0);
            switch (mt)
            {
                case MarketType.ShangHai_Lv1_Sell:
                case MarketType.ShangHai_Lv1_Sell1:
                case MarketType.ShangHai_Fund_Sell1:
                case MarketType.ShangHai_Fund_Sell:
                case MarketType.ShangHai_Bond_Sell:
                    infoTabData.TryGetValue("SHLv1", out vTab);
                    break;

                case MarketType.ShenZheng_Lv1_Buy:
                case MarketType.ShenZheng_Lv1_Buy1:
                case MarketType.ShenZheng_Fund_Buy1:
                case MarketType.ShenZheng_Fund_Buy:
                case MarketType.ShenZheng_Bond_Buy:
                    infoTabData.TryGetValue("SZLv1", out vTab);
                    break;

                case MarketType.ShangHai_Lv2_Sell:
                case MarketType.ShangHai_Lv2_Sell1:
                case MarketType.ShangHai_Sh_hk_Sell:
                case MarketType.ShangHai_Sh_hk_Sell1:
                case MarketType.ShangHai_Lv2_option:
                    infoTabData.TryGetValue("SHLv2", out vTab);
                    break;

                case MarketType.ShenZheng_Lv2_Buy:
                case MarketType.ShenZheng_Lv2_Buy1:
                case MarketType.ShenZheng_Sz_hk_Buy:
                case MarketType.ShenZheng_Sz_hk_Buy1:
                case MarketType.ShenZheng_Lv2_Option:
                    infoTabData.TryGetValue("SZLv2", out vTab);
                    break;

                case MarketType.HK:
                    infoTabData.TryGetValue("HK", out vTab);
                    break;

                case MarketType.ZheJiang_Futures:
                case MarketType.ChongQing_Futures:
                    infoTabData.TryGetValue("IF", out vTab);
                    break;

                case MarketType.DaLian_Futures:
                case MarketType.ShangHai_Futures:
                case MarketType.TsangChun_Futures:
                case MarketType.ZhengZhou_Futures:
                case MarketType.ZhongJin_Futures:
                    infoTabData.TryGetValue("Futures", out vTab);
                    break;

                case MarketType.Repurchase:
                case MarketType.Sh_LvRepurchase:
                case MarketType.Sz_LvRepurchase:
                    infoTabData.TryGetValue("IB", out vTab);
                    break;

                case MarketType.OpenFund:
                case MarketType.OpenFund_Aggregate:
                case MarketType.OpenFund_Monetary:
                case MarketType.OpenFund_Ici:
                case MarketType.OpenFund_Iii:
                case MarketType.OpenFund_orzh:
                    infoTabData.TryGetValue("OF", out vTab);
                    break;

                case MarketType.HKRate:
                    infoTabData.TryGetValue("Rate", out vTab);
                    break;

                case MarketType.ShangHai_Monetary:
                case MarketType.ShenZhen_Monetary:
                    infoTabData.TryGetValue("MonetaryFund", out vTab);
                    break;

                case MarketType.ShenZheng_A:
                case MarketType.ShenZheng_B:
                case MarketType.SH_Security:
                    infoTabData.TryGetValue("StaticStock", out vTab);
                    break;

                case MarketType.SHINDEX:
                case MarketType.SZINDEX:
                case MarketType.ShangHai_Lv2_Index:
                case MarketType.ShenZheng_Lv2_Index:
                case MarketType.Sh_sz_index:
                case MarketType.Sh_index_Lv2_Index:
                case MarketType.Sz_index_Lv2_Index:
                    infoTabData.TryGetValue("Index", out vTab);
                    break;

                case MarketType.US:
                    infoTabData.TryGetValue("US", out vTab);
                    break;

                case MarketType.GlobalIndex:
                case MarketType.GlobalIndex_1:
                case MarketType.GlobalIndex_2:
                case MarketType.GlobalIndex_3:
                case MarketType.GlobalIndex_4:
                case MarketType.GlobalIndex_5:
                case MarketType.GlobalIndex_30m:
                case MarketType.GlobalIndex_Week:
                case MarketType.GlobalIndex_Month:
                case MarketType.GlobalIndex_Day:
                case MarketType.GlobalIndex_Minute:
                case MarketType.GlobalIndex_Lllm:
                case MarketType.GlobalIndex_Hlmv:
                case MarketType.GlobalIndex_Hllw:
                case MarketType.GlobalIndex_Vwem:
                case MarketType.GlobalIndex_Vwew:
                    infoTabData.TryGetValue("GlobalIndex", out vTab);
                    break;
                case MarketType.ShangHai_Option:
                case MarketType.ShenZheng_Option:
                case MarketType.ShangHai_Op_Call:
                case MarketType.ShangHai_Op_Put:
                case MarketType.ShenZheng_Op_Call:
                case MarketType.ShenZheng_Op_Put:
                case MarketType.Hk_Option:
                case MarketType.Hk_Op_Call:
                case MarketType.Hk_Op_Put:
                case MarketType.Hk_Op_Index:
                case MarketType.ShangHai_Concentrate:
                case MarketType.ShenZheng_Concentrate:
                case MarketType.Shanghai_Reverse_Qgzz:
                case MarketType.Shenzhen_Reverse_Qgzz:
                case MarketType.Hk_Goods:
                case MarketType.Global_Goods:
                case MarketType.Global_Futures:
                        infoTabData.TryGetValue("Option", out vTab);
                    break;
                case MarketType.ShangHai_LvRep_Sell:
                case MarketType.ShangHai_LvRep_Sell1:
                    infoTabData.TryGetValue("SHLv1Rep", out vTab);
                    break;
                case MarketType.ShenZheng_LvRep_Buy:
                case MarketType.ShenZheng_LvRep_Buy1:
                    infoTabData.TryGetValue("SHLv2Rep", out vTab);
                    break;
                default:
                    infoTabData.TryGetValue("SHLv1", out vTab);
                    break;
            }

            return vTab;
        }

        /// <summary>
        /// Shortcut that sets the code and requests its data.
        /// </summary>
        public void SetCode(int code)
        {
            SetCode(code, true);
        }
        /// <summary>
        /// Before the code goes out, the option tab at the end of the info tabs is adjusted. The
        /// market id read from field HistoryVolc decides: any nonzero value adds the "StockOption"
        /// list once, or the "HKOption" list when it equals 2, and zero removes an existing
        /// "stockRelationOption" tab. The search runs from the end and stops at the last matching
        /// tab.
        /// </summary>
        public void SetCode(int code, bool isRequest)
        {
            if (_currentInfoTabs != null)
            {
                bool isFind = false;
                int index = -1;
                for (int i = _currentInfoTabs.Count - 1; i >= 0; i--)
                {
                    if (_currentInfoTabs[i].Id == "stockRelationOption")
                    {
                        isFind = true;
                        index = i;
                        break;
                    }
                }

                int marketId = DllImportHelper.GetFieldDataInt32(code, FieldIndex.HistoryVolc);
                string typeKey = "StockOption";
                if (marketId == 2)
                {
                    typeKey = "HKOption";
                }

                if (marketId != 0)
                {
                    if (!isFind)
                    {
                        List<DalsaVexDataIO.TabData> list = null;
                        if (Dc.GetInfoTabData().TryGetValue(typeKey, out list))
                        {
                            // The first appended entry continues the existing numbering; for
                            // example, a last Index of 5 gives 6. Only that entry's name is passed
                            // to the bottom strip as a caption.
                            list[0].Index = _currentInfoTabs[_currentInfoTabs.Count - 1].Index + 1;
                            _currentInfoTabs.AddRange(list);
                            List<CommonControls.HButtonItemContainerBase> tabs = new List<CommonControls.HButtonItemContainerBase>(1);
                            CommonControls.HButtonItemTabContainer temp = new CommonControls.HButtonItemTabContainer();
                            temp.Text = list[0].Name;
                            temp.DrawBackSpliterLine = false;
                            tabs.Add(temp);
                            _hTab.SetTabCaption(tabs.ToArray(), false, true);
                        }
                    }
                }
                else if (isFind && index >= 0 && index < _currentInfoTabs.Count)
                {
                    _hTab.RemoveAt(index);
                    _currentInfoTabs.RemoveAt(index);
                }
            }

            // After the strip is repainted and the common code set, the code goes to every
            // ControlBases entry. Only the current main and info views are in that list, so cached
            // views get the code again when they are switched in.
            this.InvalidateRegion(_hTab);
            SetCommonCode(code);

            foreach (var v in ControlBases)
            {
                v.SetCode(code, isRequest);
            }
        }

        /// <summary>
        /// Applies only when the current main view is the kline container. The integer is cast to
        /// KLineCycle.
        /// </summary>
        public void SetCycle(int cycle)
        {
            if (_stockControls[_currentStockCtrlId] is KLineComponent.KlineContainerConstructor)
            {
                (_stockControls[_currentStockCtrlId] as KLineComponent.KlineContainerConstructor).CurrentKlineContainer.KLineCycle = (KLineCycle)cycle;
            }
        }

        /// <summary>
        /// Applies only when the current main view is the trend container.
        /// </summary>
        public void SetTrendDayCount(int count)
        {
            if (_stockControls[_currentStockCtrlId] is TrendWidgetsUpdate.TrendContainer)
            {
                (_stockControls[_currentStockCtrlId] as TrendWidgetsUpdate.TrendContainer).DayCount = count;
            }
        }

        /// <summary>
        /// 特殊市场特殊处理
        /// </summary>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        private string GetMarketIdFromMarketCode(MarketType marketCode)
        {
            switch (marketCode)
            {
                case MarketType.SHFundLev1: // 场内基金（行情服务器的证券类型）同 ShangHai_Fund_Sell
                case MarketType.SZFundLev1:
                case MarketType.ShangHai_Fund_Sell1:
                case MarketType.ShenZheng_Fund_Buy1:
                case MarketType.ShangHai_Fund_Sell:
                case MarketType.ShenZheng_Fund_Buy:
                case MarketType.ShangHai_Bond_Sell:
                case MarketType.ShenZheng_Bond_Buy:
                case MarketType.ShangHai_Lv1_Option:
                case MarketType.ShenZheng_Lv1_Option:
                    return "Lv1";
                case MarketType.ShangHai_Sh_hk_Sell:
                case MarketType.ShenZheng_Sz_hk_Buy:
                case MarketType.ShangHai_Sh_hk_Sell1:
                case MarketType.ShenZheng_Sz_hk_Buy1:
                case MarketType.ShangHai_Lv2_option:
                case MarketType.ShenZheng_Lv2_Option:
                    return "Lv2";
                case MarketType.ShangHai_Lv1_Sell:
                case MarketType.ShangHai_Lv1_Sell1:
                    return "SHLv1";
                case MarketType.ShangHai_Lv2_Sell:
                case MarketType.ShangHai_Lv2_Sell1:
                    return "SHLv2";
                case MarketType.ShenZheng_Lv1_Buy:
                case MarketType.ShenZheng_Lv1_Buy1:
                    return "SZLv1";
                case MarketType.ShenZheng_Lv2_Buy:
                case MarketType.ShenZheng_Lv2_Buy1:
                    return "SZLv2";
                case MarketType.ShangHai_Monetary:
                case MarketType.OpenFund:
                    return "OF";
                case MarketType.OpenFund_Aggregate:
                case MarketType.ShenZhen_Monetary:
                    return "CIP";
                case MarketType.SHINDEX:
                case MarketType.SZINDEX:
                case MarketType.GlobalIndex:
                case MarketType.ShenZheng_A:
                case MarketType.ShenZheng_B:
                case MarketType.SH_Security:
                    return "Index";
                case MarketType.ShangHai_Option:
                case MarketType.ShenZheng_Option:
                case MarketType.ShangHai_Op_Call:
                case MarketType.ShangHai_Op_Put:
                case MarketType.ShenZheng_Op_Call:
                case MarketType.ShenZheng_Op_Put:
                case MarketType.Hk_Option:
                case MarketType.Hk_Op_Call:
                case MarketType.Hk_Op_Put:
                case MarketType.Hk_Op_Index:
                    return "Option";
                case MarketType.ZheJiang_Futures://中金所
                    return "IndexFutures";
                case MarketType.HK:
                case MarketType.US:
                    return "HK";
                default:
                    return "Common";
            }
        }

        /// <summary>
        /// Hide gives 0 for every type. Double gives the full width for Full and integer half for
        /// Half; an odd width of 409 would give 204. Any other Double status falls through to the
        /// full width, as do types not listed. Single, IF and open-fund types ignore Full versus
        /// Half.
        /// </summary>
        private int GetCurrentInfoPanelWidth(InfoPanelWidthType type)
        {
            if (_statusBuySell == BuySellPanleStatus.Hide)
            {
                return 0;
            }
            switch (type)
            {
                case InfoPanelWidthType.Double:
                    if (_statusBuySell == BuySellPanleStatus.Full)
                    {
                        return WidthBuySellDouble;
                    }
                    else if (_statusBuySell == BuySellPanleStatus.Half)
                    {
                        return WidthBuySellDouble / 2;
                    }
                    break;
                case InfoPanelWidthType.CommonSingle:
                    return WidthBuySellSingle;
                case InfoPanelWidthType.IFSingle:
                    return WidthBuySellIF;
                case InfoPanelWidthType.OpenFund:
                    return WidthBuySellOpenFund;
                case InfoPanelWidthType.Adjust:
                    return WidthBuySellDouble;
            }
            return WidthBuySellDouble;
        }
        /// <summary>
        /// 加载Ctrl+Q，Ctrl+F 快捷键功能点
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public override bool DoCtrlCommonOnKeyDown(KeyEventArgs e)
        {
            if (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Control
                && e.KeyCode == System.Windows.Forms.Keys.Q)
            {
                frmStockTagText frm = new frmStockTagText();
                frm.SetCode(Code);
                frm.Text = Dc.GetFieldDataString(Code, FieldIndex.CHiName);
                frm.SetTagContent(Dc.GetFieldDataString(Code, FieldIndex.HtTag));
                frm.ShowDialog();
                frm.Dispose();
                frm = null;
                return true;
            }
            if (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Control
                && e.KeyCode == System.Windows.Forms.Keys.F
                && CurrentStockCtrlId == "kline")
            {
                SolveZa.FormulaUI.FrmFormulaList frm = new SolveZa.FormulaUI.FrmFormulaList();
                frm.OnTransportFormula += new SolveZa.FormulaUI.FrmFormulaList.TransportFormula(form_OnTransportFormula);
                frm.ShowDialog();
                frm.OnTransportFormula -= new SolveZa.FormulaUI.FrmFormulaList.TransportFormula(form_OnTransportFormula);
                frm.Dispose();
                frm = null;
            }
            if (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Control
                && e.KeyCode == System.Windows.Forms.Keys.Right
                && _currentStockCtrlId == "kline")
            {
                KLineComponent.KlineContainerConstructor container = _stockControls[_currentStockCtrlId] as KLineComponent.KlineContainerConstructor;
                if (container != null)
                {
                    container.CurrentKlineContainer.IndexRightMoveByOnKeyDown(8);
                    return true;
                }
            }
            if (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Control
                && e.KeyCode == System.Windows.Forms.Keys.Left
                && _currentStockCtrlId == "kline")
            {
                KLineComponent.KlineContainerConstructor container = _stockControls[_currentStockCtrlId] as KLineComponent.KlineContainerConstructor;
                if (container != null)
                {
                    container.CurrentKlineContainer.IndexLeftMoveByOnKeyDown(8);
                    return true;
                }
            }
            // Matches on KeyData, which includes the modifiers, so for example Ctrl+F1 does not
            // reach the F1 case.
            switch (e.KeyData)
            {
                // F1, F2 and F10 switch the view, reload the code into it and repaint the view and
                // the vertical strip.
                case Keys.F1:
                    CurrentStockCtrlId = "fenshi";
                    _stockControls[_currentStockCtrlId].SetCode(this.Code, true);
                    InvalidateRegion(_stockControls[_currentStockCtrlId]);
                    InvalidateRegion(_vTab);
                    return true;
                case Keys.F2:
                    CurrentStockCtrlId = "fenjia";
                    _stockControls[_currentStockCtrlId].SetCode(this.Code, true);
                    InvalidateRegion(_stockControls[_currentStockCtrlId]);
                    InvalidateRegion(_vTab);
                    return true;
                // F5 toggles between trend and kline. It reports the key as handled even when the
                // target tab is missing.
                case Keys.F5:
                    if (_currentStockCtrlId == "trend")
                    {
                        CurrentStockCtrlId = "kline";
                    }
                    else
                    {
                        CurrentStockCtrlId = "trend";
                    }
                    if (_isFindTab)
                    {
                        _stockControls[_currentStockCtrlId].SetCode(this.Code, true);
                        this.InvalidateAll();
                        return true;
                    }
                    else
                    {
                        return true;
                    }
                // Escape returns to trend. It returns false when trend is already showing or is
                // not in the tab list, leaving the key to the caller.
                case Keys.Escape:
                    if (_currentStockCtrlId != "trend")
                    {
                        CurrentStockCtrlId = "trend";
                        if (_isFindTab)
                        {
                            _stockControls[_currentStockCtrlId].Market = this.CtrlMarketType;
                            _stockControls[_currentStockCtrlId].SetCode(this.Code, true);
                            this.InvalidateAll();
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    return false;
                case Keys.F10:
                    CurrentStockCtrlId = "f10";
                    _stockControls[_currentStockCtrlId].SetCode(this.Code, true);
                    InvalidateRegion(_stockControls[_currentStockCtrlId]);
                    InvalidateRegion(_vTab);
                    return true;
                // F8 asks the kline container for its cycle. In other views it breaks out and ends
                // with false.
                case Keys.F8:
                    if (_currentStockCtrlId == "kline")
                    {
                        KLineComponent.KlineContainerConstructor container = _stockControls[_currentStockCtrlId] as KLineComponent.KlineContainerConstructor;
                        if (container != null)
                        {
                            container.CurrentKlineContainer.GetCycle();
                        }
                        return true;
                    }
                    break;
                // F11 reloads data in the kline or trend container and returns false for other
                // views.
                case Keys.F11: //F11刷新数据
                    if (_currentStockCtrlId == "kline")
                    {
                        KLineComponent.KlineContainerConstructor container = _stockControls[_currentStockCtrlId] as KLineComponent.KlineContainerConstructor;
                        if (container != null)
                        {
                            container.CurrentKlineContainer.RefreshData();
                            return true;
                        }
                    }
                    else if (_currentStockCtrlId == "trend")
                    {
                        TrendWidgetsUpdate.TrendContainer container = _stockControls[_currentStockCtrlId] as TrendWidgetsUpdate.TrendContainer;
                        if (container != null)
                        {
                            container.RefreshData();
                            return true;
                        }
                    }
                    return false;


                // Delete and Insert remove or add the current Code under the key "0.U".
                case Keys.Delete:
                    Dc.DeleteUserSecurity("0.U", Code);
                    return true;

                case Keys.Insert:
                    Dc.AddUserSecurity("0.U", Code);
                    return true;
                // Return toggles between trend and kline like F5, but returns false when the
                // target tab is missing or neither view is showing.
                case Keys.Return:
                    if (_currentStockCtrlId == "trend")
                    {
                        CurrentStockCtrlId = "kline";
                        if (_isFindTab)
                        {
                            _stockControls[_currentStockCtrlId].SetCode(this.Code, true);
                            InvalidateRegion(_stockControls[_currentStockCtrlId]);
                            InvalidateRegion(_vTab);
                            return true;
                        }
                        return false;
                    }
                    else if (_currentStockCtrlId == "kline")
                    {
                        CurrentStockCtrlId = "trend";
                        if (_isFindTab)
                        {
                            _stockControls[_currentStockCtrlId].SetCode(this.Code, true);
                            InvalidateRegion(_stockControls[_currentStockCtrlId]);
                            InvalidateRegion(_vTab);
                            return true;
                        }
                        return false;
                    }
                    return false;
                // Tab cycles the right panel in the same way as a click on the vertical splitter,
                // passing null event args.
                case Keys.Tab:
                    _vSplit_MouseDown(this, null);
                    return true;

            }
            return false;
        }
        /// <summary>
        /// Receives a formula picked in the Ctrl+F dialog. It goes to the selected chart if there
        /// is one, otherwise to the main chart, and only while kline is showing.
        /// </summary>
        private void form_OnTransportFormula(LorreNor.Formula f)
        {
            if (CurrentStockCtrlId == "kline")
            {
                KLineComponent.KlineContainerConstructor container = _stockControls[_currentStockCtrlId] as KLineComponent.KlineContainerConstructor;
                if (container != null)
                {
                    if (container.CurrentKlineContainer.GetSelectedChart() != null)
                    {
                        container.CurrentKlineContainer.GetSelectedChart().FormUpdateOnTransportFormula(f);
                    }
                    else
                    {
                        container.CurrentKlineContainer.ChartMain.FormUpdateOnTransportFormula(f);
                    }
                }
            }
        }
        /// <summary>
        /// CtrlQuoteStock 加载F10，F9滚轮事件
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public override bool CtrlCommon_OnMouseWheel(MouseEventArgs e)
        {
            switch (_currentStockCtrlId)
            {
                case "f9":
                case "f10":
                    return _stockControls[_currentStockCtrlId].OnMouseWheel(this, e);
                default:break;
            }
            return base.CtrlCommon_OnMouseWheel(e);
        }
        /// <summary>
        /// 加载F9和F10按键处理
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public override bool GlobeKeyDown(KeyEventArgs e)
        {
            switch (_currentStockCtrlId)
            {
                case "f9":
                case "f10":
                    if (e.KeyData == Keys.Back)
                    {
                        return false;
                    }
                    if(e.KeyData == Keys.Escape)
                    {
                        return this.DoCtrlCommonOnKeyDown(e);
                    }
                    break;

                default: break;
            }
            return base.GlobeKeyDown(e);
        }

        #region 切换股票与标题
        public delegate void NextStockHandle(bool isRequest, bool isNext);
        public event NextStockHandle NextStockEvent;

        /// <summary>
        /// Raises NextStockEvent with both flags unchanged; with no handler attached nothing
        /// happens.
        /// </summary>
        public void GotoNext(bool isRequest, bool isNext)
        {
            if (this.NextStockEvent != null)
            {
                NextStockEvent(isRequest, isNext);
            }
        }
        /// <summary>
        /// 获取当前标题.
        /// </summary>
        /// <returns></returns>
        public string GetTitle()
        {
            string title = string.Empty;
            if (this._currentStocktTabs != null && this._currentStocktTabs.Count - 1 >= this._vTab.ActiveIndex)
            {
                title = _currentStocktTabs[_vTab.ActiveIndex].Name;
            }
            return title;
        }
        #endregion

        /// <summary>
        /// When the control is deactivated, order queue detail windows are hidden, as in the
        /// CurrentStockCtrlId setter.
        /// </summary>
        protected override void OnDeactive()
        {
            base.OnDeactive();
            foreach (var childForm in Application.OpenForms)
            {
                if (childForm is SolveZa.InfoPanel.frmOrderQueueDetail)
                {
                    ((Form)childForm).Hide();
                }
            }
        }

        /// <summary>
        /// Detaches each UpdateParams handler one at a time before nulling the event, then disposes
        /// the banner, panel, tab strips, horizontal splitter and cached views, and clears their
        /// fields. NextStockEvent handlers are detached the same way, and base.DoDispose runs last.
        /// </summary>
        protected override void DoDispose()
        {
            if (UpdateParams != null)
            {
                List<UpdateParametersHandle> lstDele = new List<UpdateParametersHandle>();
                Delegate[] tempD = this.UpdateParams.GetInvocationList();
                foreach (Delegate dele in tempD)
                {
                    if (dele is UpdateParametersHandle)
                    {
                        lstDele.Add(dele as UpdateParametersHandle);
                    }
                }
                foreach (UpdateParametersHandle dele in lstDele)
                {
                    this.UpdateParams -= dele;
                }
            }
            this.UpdateParams = null;
            this.AppControlBase = null;
            if (this._buySellContainer != null)
            {
                this._buySellContainer.Dispose();
            }
            this._buySellContainer = null;
            if (this._topBannerContainer != null)
            {
                this._topBannerContainer.Dispose();
            }
            this._topBannerContainer = null;
            if (this._vTab != null)
            {
                this._vTab.Dispose();
            }
            this._vTab = null;
            if (this._hTab != null)
            {
                this._hTab.Dispose();
            }
            this._hTab = null;
            if (this._hSplit != null)
            {
                _hSplit.Dispose();
            }
            this._hSplit = null;
            if (this._infoControls != null)
            {
                foreach(var v in this._infoControls.Values)
                {
                    v.Dispose();
                }
            }
            this._infoControls = null;
            if (this._stockControls != null)
            {
                foreach(var v in this._stockControls.Values)
                {
                    v.Dispose();
                }
            }
            this._stockControls = null;
            this._currentInfoTabs = null;
            if (this.NextStockEvent != null)
            {
                List<NextStockHandle> lstDele = new List<NextStockHandle>();
                Delegate[] tempD = this.NextStockEvent.GetInvocationList();
                foreach (Delegate dele in tempD)
                {
                    if (dele is NextStockHandle)
                    {
                        lstDele.Add(dele as NextStockHandle);
                    }
                }
                foreach (NextStockHandle dele in lstDele)
                {
                    this.NextStockEvent -= dele;
                }
            }
            this.NextStockEvent = null;
            base.DoDispose();

        }

        /// <summary>
        /// Designer container created in InitializeComponent and released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Releases the designer container only on explicit disposal, then defers to the base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;            
        }

        #endregion
    }
}

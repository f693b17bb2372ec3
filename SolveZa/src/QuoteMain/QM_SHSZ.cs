/*
 * Hosts a quote page made of a report tab strip, a two-button strip, one swappable content view
 * and a sector bar along the bottom. Choosing a sector sets BlockID. Ids starting with "sys_" swap
 * in a whole main view through CreateMainView. Other ids load a tab configuration, and
 * ContainerType then picks a report, which OnContainerTypeChanged builds on first use and caches
 * in _Containers. On every switch the outgoing view's work thread is stopped and its subscription
 * cancelled before the incoming view is started and laid out. View state goes to the parent's
 * parameter stack through UpdateParamsStack, under the same keys that ContainerLoadIn reads back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using DalsaVexDataIO;
using LorreNor;
using DalsaVexDataCore;
using SolveZa.Base;
using SolveZa.CommonControls;
using SolveZa.ReportForm;
using SolveZa.SectorCtrl;

namespace SolveZa.QuoteMain
{
    internal class QM_SHSZ : QuoteControlBase
    {
        //当前显示容器
        private QuoteControlBase _CurrentContainer;
        //加入的容器
        private Dictionary<string, QuoteControlBase> _Containers;
        //当前板块
        private string _BlockID = string.Empty;
        //选择代码
        private int _SelectedCode = 0;
        //当前Tab配置名称
        private string _HTabCfgName = string.Empty;
        //当前容器类型
        private string _ContainerType = string.Empty;
        //上次显示的自定义视图
        private string _PrevCustView = string.Empty;
        //当前排序列
        private string _SortColumn = string.Empty;

        //多股排序列
        private FieldIndex _MS_SortFieldIndex = FieldIndex.PROD_CODE;
        //多股排序模式
        private SortMode _MS_SortMode = SortMode.ASC;

        //当前排序模式
        private SortMode _SortMode = SortMode.ASC;

        //序列号
        int _SerialNumber = 0;

        //大标签
        private List<TabData> _HTabData;
        /// <summary>
        /// Entries behind the button strip, loaded once from the "QuoteTabButton" set; a clicked
        /// button's Index picks its Id here.
        /// </summary>
        private List<TabData> _HButtonData;
        /// <summary>
        /// Its ActiveIndex is used everywhere as a position into _HTabData, so captions must be set
        /// from that same list.
        /// </summary>
        private HTabContainerNew _HTabContainer;
        private HTabContainerNew _HButtonContainer;
        /// <summary>
        /// Bottom bar whose SectorSelected event drives BlockID changes.
        /// </summary>
        private SectorBarContainer _SectorBarContainer;

        /// <summary>
        /// Setting a new id either swaps in a sys_ main view or reloads the report tabs for the
        /// block's configuration, keeping the current report type when the new tabs still offer it.
        /// </summary>
        private string BlockID
        {
            get { return _BlockID; }
            set 
            {
                // Assigning the current id again does nothing, so re-selecting the same sector
                // rebuilds nothing.
                if (_BlockID != value)
                {
                    // Ids such as "sys_usa…" go straight to a full main view; the tab strip and
                    // _HTabData are left as they were.
                    if (value.StartsWith("sys_"))
                    {
                        CreateMainView(value);
                    }
                    else
                    {
                        string htabCfgName = DataCenterCore.GetQuoteReqortsHTableConfig(value);
                        // Tabs are rebuilt only when the configuration name differs, so sectors
                        // that share one configuration keep the same strip and active tab.
                        if (_HTabCfgName != htabCfgName)
                        {
                            _HTabCfgName = htabCfgName;
                            // _HTabData is assigned only here, so until the first non-sys_ block
                            // it is still null.
                            InitHTableContainer();     

                            // A report type carried over from the previous block is looked up in
                            // the new tab list; a sys_ type is left for the caller to replace.
                            if (!string.IsNullOrEmpty(ContainerType) && !ContainerType.StartsWith("sys_"))
                            {
                                TabData tab = null;
                                foreach (TabData td in _HTabData)
                                {
                                    if (td.Id.Equals(ContainerType, StringComparison.OrdinalIgnoreCase))
                                    {
                                        tab = td;
                                        break;
                                    }
                                }
                                // Example: the old type was "moneyFlow" but the new configuration
                                // has no such tab, so the strip falls back to its first entry.
                                if (tab == null)
                                {
                                    _HTabContainer.SetIndexOnly(0);
                                    // _BlockID still holds the previous block at this point, so
                                    // the ContainerType setter's sys_ check is made against the
                                    // old value.
                                    ContainerType = _HTabData[_HTabContainer.ActiveIndex].Id;
                                }
                                else
                                {
                                    _HTabContainer.SetIndexOnly(tab.Index);
                                }
                            }
                        }
                    }
                    // Stored only after all switching above, which is what makes the ordering
                    // noted above hold.
                    _BlockID = value;
                }
            }
        }

        /// <summary>
        /// Case-insensitive report id. Setting it moves the tab strip to the matching tab, or to
        /// the first tab if none matches, then switches views only when the resulting tab id
        /// differs from the stored one.
        /// </summary>
        private string ContainerType
        {
            get { return _ContainerType; }
            set 
            {
                // While a sys_ block is shown, report types are ignored, because the main view
                // owns the whole area.
                if (_BlockID.StartsWith("sys_"))
                {
                    return;
                }
                // Example: "MoneyFlow" after "moneyflow" is treated as equal and nothing happens.
                if (!_ContainerType.Equals(value, StringComparison.OrdinalIgnoreCase))
                {
                    TabData tab = null;
                    foreach (TabData td in _HTabData)
                    {
                        if (td.Id.Equals(value, StringComparison.OrdinalIgnoreCase))
                        {
                            tab = td;
                            break;
                        }
                    }
                    if (tab != null)
                    {
                        _HTabContainer.SetIndexOnly(tab.Index);
                    }
                    else
                    {
                        // An unknown id selects the first tab, so the stored type always ends up
                        // as an id from _HTabData rather than the requested string.
                        _HTabContainer.SetIndexOnly(0);
                    }
                    // Button enablement follows the tab that is now active, even when the view
                    // does not change.
                    SetHButtonEnableState();

                    // The comparison uses the tab's own id, so asking for an unknown type while
                    // the first tab is already current causes no switch.
                    if (_ContainerType != _HTabData[_HTabContainer.ActiveIndex].Id)
                    {
                        // Called before _ContainerType is overwritten so the old id is still
                        // available to find and stop the outgoing view.
                        this.OnContainerTypeChanged(_HTabData[_HTabContainer.ActiveIndex].Id, _ContainerType);
                        _ContainerType = _HTabData[_HTabContainer.ActiveIndex].Id;
                        // Remembers the last report tab so SectorSelected can return to it after a
                        // main view.
                        _PrevCustView = _ContainerType;
                    }
                }
            }
        }

        public QM_SHSZ()
        {
            _Containers = new Dictionary<string, QuoteControlBase>();
            // Only the fixed strips and the sector bar are built here; report tabs wait for the
            // first BlockID.
            InitContainers();
        }

        /// <summary>
        /// Creates the tab strip, button strip and sector bar, wires their events and adds them to
        /// Charts, the list the base class shows.
        /// </summary>
        private void InitContainers()
        {
            _HTabContainer = new HTabContainerNew();
            _HTabContainer.TabButtonStyle = HTabContainerNew.TABNEWSTYLE.TAB_CERTAINSTYLE;
            // Tab changes come back through _HTabContainer_ActiveChangedHandle.
            _HTabContainer.ActiveChangedHandle += new ActiveChanged(_HTabContainer_ActiveChangedHandle);
            _HButtonContainer = new HTabContainerNew();
            _HButtonContainer.ButtonClick += new EventHandler<MouseEventArgs>(_HButtonContainer_ButtonClick);
            InitHButtonContainer();

            _SectorBarContainer = new SectorBarContainer();
            _SectorBarContainer.QuoteMainSectorBar = true;
            _SectorBarContainer.SectorSelected += new SectorSelectedHandler(_SectorBarContainer_SectorSelected);

            // Content views are added to and removed from Charts later, on each switch, while
            // these three stay for the control's lifetime.
            Charts.Add(_HTabContainer);
            Charts.Add(_HButtonContainer);
            Charts.Add(_SectorBarContainer);
        }

        /// <summary>
        /// Fills the tab strip with one caption per _HTabData entry in list order, so tab position
        /// i always refers to _HTabData[i].
        /// </summary>
        private void InitHTableContainer()
        {
            _HTabData = Dc.GetQuoteReportTabData()[_HTabCfgName];
            List<HButtonItemContainerBase> bases = new List<HButtonItemContainerBase>(_HTabData.Count);
            for (int i = 0; i < _HTabData.Count; i++)
            {
                HButtonItemTabContainer item = new HButtonItemTabContainer();
                item.Text = _HTabData[i].Name;
                bases.Add(item);
            }
            _HTabContainer.SetTabCaption(bases.ToArray());
            // Tabs are a fixed 82 units wide, scaled for DPI.
            _HTabContainer.TabItemWidth = QuoteFontManager.Caculate_Dpi_PX(82);
        }

        /// <summary>
        /// Builds the button strip from its data; the first item gets a leading splitter and the
        /// last loses its trailing one, so a single item gets both changes.
        /// </summary>
        private void InitHButtonContainer()
        {
            _HButtonData = Dc.GetMainQuoteButtonData()["QuoteTabButton"];
            List<HButtonItemContainer> bases = new List<HButtonItemContainer>(_HButtonData.Count);
            HButtonItemContainer item;
            foreach (TabData tab in _HButtonData)
            {
                item = new HButtonItemContainer();
                item.Text = tab.Name;
                if (tab == _HButtonData[0])
                {
                    item.DrawForeSpliterLine = true;
                }
                if (tab == _HButtonData[_HButtonData.Count - 1])
                {
                    item.DrawBackSpliterLine = false;
                }
                bases.Add(item);
            }
            // Every button stays visible; SetClientRectangle reserves 2 × 82 scaled units for the
            // strip, matching two 82-unit buttons.
            _HButtonContainer.HasMoreButton = false;
            _HButtonContainer.SetTabCaption(bases.ToArray());
            _HButtonContainer.TabItemWidth = QuoteFontManager.Caculate_Dpi_PX(82);
        }

        /// <summary>
        /// Greys out and disables the buttons that do not apply to the active report tab; it only
        /// acts when the strip holds exactly two buttons.
        /// </summary>
        private void SetHButtonEnableState()
        {
            if(_HButtonContainer.ListTabButtonContainer.Count == 2)
            {
                // First button: enabled only for "marketQuotation" and "financialData". For
                // example, "moneyFlow" disables it and enables only the second.
                if(_HTabData[_HTabContainer.ActiveIndex].Id.Equals("marketQuotation", StringComparison.OrdinalIgnoreCase) ||
                    _HTabData[_HTabContainer.ActiveIndex].Id.Equals("financialData", StringComparison.OrdinalIgnoreCase))
                {
                    (_HButtonContainer.ListTabButtonContainer[0] as HButtonItemContainer).Enable = true;
                    (_HButtonContainer.ListTabButtonContainer[0] as HButtonItemContainer).NormalTextColor = ColorThemeManager.CurrentColorTheme.CommonTextColor;
                }
                else
                {
                    (_HButtonContainer.ListTabButtonContainer[0] as HButtonItemContainer).Enable = false;
                    (_HButtonContainer.ListTabButtonContainer[0] as HButtonItemContainer).NormalTextColor = Color.Gray;
                }

                // Second button: enabled for the six report types that OnContainerTypeChanged
                // builds as report forms; any other tab, such as "multiStockList", disables it.
                if(_HTabData[_HTabContainer.ActiveIndex].Id.Equals("marketQuotation", StringComparison.OrdinalIgnoreCase) ||
                    _HTabData[_HTabContainer.ActiveIndex].Id.Equals("positionChange", StringComparison.OrdinalIgnoreCase) ||
                    _HTabData[_HTabContainer.ActiveIndex].Id.Equals("moneyFlow", StringComparison.OrdinalIgnoreCase) ||
                    _HTabData[_HTabContainer.ActiveIndex].Id.Equals("ddeDecision", StringComparison.OrdinalIgnoreCase) ||
                    _HTabData[_HTabContainer.ActiveIndex].Id.Equals("profitForecast", StringComparison.OrdinalIgnoreCase) ||
                    _HTabData[_HTabContainer.ActiveIndex].Id.Equals("financialData", StringComparison.OrdinalIgnoreCase))
                {
                    (_HButtonContainer.ListTabButtonContainer[1] as HButtonItemContainer).Enable = true;
                    (_HButtonContainer.ListTabButtonContainer[1] as HButtonItemContainer).NormalTextColor = ColorThemeManager.CurrentColorTheme.CommonTextColor;
                }
                else
                {
                    (_HButtonContainer.ListTabButtonContainer[1] as HButtonItemContainer).Enable = false;
                    (_HButtonContainer.ListTabButtonContainer[1] as HButtonItemContainer).NormalTextColor = Color.Gray;
                }
                // Repaints just the button strip so the colour change shows at once.
                InvalidateRegion(_HButtonContainer);
            }
        }

        /// <summary>
        /// Runs when the user changes tab. It records the outgoing state, switches the report type,
        /// shows the new view and records the new state.
        /// </summary>
        private void _HTabContainer_ActiveChangedHandle(int old, int active)
        {
            // Prevents a second switch when the tab already matches the stored type.
            if (string.Equals(ContainerType, _HTabData[active].Id, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            // The state entry is updated for the view being left before anything changes.
            UpdateParamsStack(false);
            // A code chosen in one report is not passed on to the next; ShowCurrentContainer hands
            // it 0.
            _SelectedCode = 0;
            ContainerType = _HTabData[active].Id;
            // Data is only requested and subscribed when the parent CtrlCommon exists and is
            // active; otherwise the view is just set up.
            ShowCurrentContainer((ParentControl as CtrlCommon) != null && (ParentControl as CtrlCommon).Active);
            // The entry for the new view is written with true, the flag that is passed on to the
            // parent unchanged.
            UpdateParamsStack(true);
        }

        /// <summary>
        /// Finds or builds the view for newId, then stops and detaches the view cached under oldId
        /// and starts, attaches and lays out the new one.
        /// </summary>
        private void OnContainerTypeChanged(string newId, string oldId)
        {
            QuoteControlBase qc = null;
            // Views are cached under the tab id exactly as given, so a view built once is reused,
            // keeping its own state.
            _Containers.TryGetValue(newId, out qc);
            if (qc == null)
            {
                try
                {
                    // The match is done on the lowercased id, so any casing from the tab data
                    // selects the same view type. An id outside this list leaves qc null, and then
                    // no view changes.
                    switch (newId.ToLower())
                    {
                        case "marketquotation":
                            qc = new MarketQuoteReportContainer(MarketType.AStock, ReportConfigDefines.Rep_MarketQuote, true, true);
                            break;
                        case "positionchange":
                            qc = new PositionChangeReportContainer(MarketType.AStock, ReportConfigDefines.Rep_PositionChange, true, true);
                            break;
                        case "moneyflow":
                            qc = new MoneyFlowReportContainer(MarketType.AStock, ReportConfigDefines.Rep_MoneyFlow, true, true);
                            break;
                        case "ddedecision":
                            qc = new DDEReportContainer(MarketType.AStock, ReportConfigDefines.Rep_DDEDecision, true, true);
                            break;
                        case "profitforecast":
                            qc = new ProfitForecastReportContainer(MarketType.AStock, ReportConfigDefines.Rep_ProfitForecast, true, true);
                            break;
                        case "financialdata":
                            qc = new FinancialDataReportContainer(MarketType.AStock, ReportConfigDefines.Rep_FinancialData, true, true);
                            break;

                        case "quotereportzhctrl":
                            qc = new QM_NewSysBlockComplexRank();
                            break;

                        case "multistocklist":
                            qc = new QM_MultiStockList();
                            break;
                    }
                    if(qc != null)
                    {
                        // Only report forms raise code-selection and multi-stock events; other
                        // views are created without handlers.
                        if (qc is ReportFormContainer)
                        {
                            (qc as ReportFormContainer).CodeSelectChanged += new CodeSelectChangedHandler(_ReportContainer_CodeSelectChanged);
                            (qc as ReportFormContainer).MultiStock += new EventHandler(_ReportContainer_MultiStock);
                        }
                        // The view inherits this control's parent so its own
                        // ShowCurrentContainer-style checks see the same CtrlCommon.
                        qc.ParentControl = this.ParentControl;
                        _Containers[newId] = qc;
                    }
                }
                catch (Exception ex)
                {
                    // A constructor failure is logged with its message only; qc then stays null
                    // unless it was already assigned.
                    LogUtilities.LogMessage(ex.Message);
                }
            }
            // With no new view, the old one keeps running and stays in Charts.
            if(qc != null)
            {
                QuoteControlBase ohterQc = null;
                _Containers.TryGetValue(oldId, out ohterQc);
                if (ohterQc != null)
                {
                    // The outgoing report's grid sort is copied into the multi-stock sort fields,
                    // which ShowCurrentContainer passes to QM_MultiStockList.SetSector, so the
                    // list opens sorted like the report it came from.
                    if (ohterQc is ReportFormContainer)
                    {
                        (ohterQc as ReportFormContainer).GetGridSortInfo(out _MS_SortFieldIndex, out _MS_SortMode);
                    }
                    // The old view is stopped and unsubscribed but stays in _Containers for reuse.
                    ohterQc.StopWorkThread();
                    ohterQc.CancelSubscribeData();
                    Charts.Remove(ohterQc);
                }
                _CurrentContainer = qc;
                qc.StartWorkThread();
                Charts.Add(qc);
                // Lays out the new view now; if this control has no size yet, OnSizeChanged does
                // it later.
                SetClientRectangle();
            }
        }

        /// <summary>
        /// A row picked in a report is kept here, and the current stack entry is refreshed without
        /// pushing.
        /// </summary>
        private void _ReportContainer_CodeSelectChanged(int codeSelect)
        {
            _SelectedCode = codeSelect;
            UpdateParamsStack(false);
        }

        /// <summary>
        /// Handles a report's request for the multi-stock list by selecting that tab, if the
        /// configuration has one; without such a tab nothing happens.
        /// </summary>
        private void _ReportContainer_MultiStock(object sender, EventArgs e)
        {
            for (int i = 0; i < _HTabData.Count; i++)
            {
                if (_HTabData[i].Id.Equals("multiStockList", StringComparison.OrdinalIgnoreCase))
                {
                    _HTabContainer.ActiveIndex = i;
                    return;
                }
            }
        }

        /// <summary>
        /// Finds or builds the full main view named by a sys_ block id, then replaces whichever
        /// view is current, just as OnContainerTypeChanged does for reports.
        /// </summary>
        private void CreateMainView(string mainViewName)
        {
            QuoteControlBase qc = null;
            _Containers.TryGetValue(mainViewName, out qc);
            if (qc == null)
            {
                // Views are picked by prefix but cached under the full name, so "sys_usa" and
                // "sys_usa2" would each get their own instance. A name matching no prefix builds
                // nothing and switches nothing.
                if (mainViewName.StartsWith("sys_usa"))
                {
                    qc = new QM_USAMainView();
                    qc.ParentControl = ParentControl;
                    _Containers[mainViewName] = qc;
                }
                else if(mainViewName.StartsWith("sys_future"))
                {
                    qc = new QM_FutureMainView();
                    qc.ParentControl = ParentControl;
                    _Containers[mainViewName] = qc;
                }
                else if(mainViewName.StartsWith("sys_stockindexfuture"))
                {
                    qc = new QM_StockIndexFutureMainView();
                    qc.ParentControl = ParentControl;
                    _Containers[mainViewName] = qc;
                }
                else if(mainViewName.StartsWith("sys_indexfuture"))
                {
                    qc = new QM_IndexFutureMainView();
                    qc.ParentControl = ParentControl;
                    _Containers[mainViewName] = qc;
                }
                else if(mainViewName.StartsWith("sys_option"))
                {
                    qc = new QM_OptionMainView();
                    qc.ParentControl = ParentControl;
                    _Containers[mainViewName] = qc;
                }
                else if(mainViewName.StartsWith("sys_A_H_StockPriceRatio"))
                {
                    qc = new QM_AHStockPriceRatio();
                    qc.ParentControl = ParentControl;
                    _Containers[mainViewName] = qc;
                }
                else if (mainViewName.StartsWith("sys_A_B_StockPriceRatio"))
                {
                    qc = new QM_ABStockPriceRatio();
                    qc.ParentControl = ParentControl;
                    _Containers[mainViewName] = qc;
                }
            }
            // Unlike report views, main views get no event handlers.
            if (qc != null)
            {
                QuoteControlBase ohterQc = null;
                // The outgoing view is found through the stored type, which holds either a report
                // tab id or the previous main view name.
                _Containers.TryGetValue(ContainerType, out ohterQc);
                if (ohterQc != null)
                {
                    // Only a report view is remembered as the one to return to; going from one
                    // main view to another keeps the earlier report.
                    if (!(ohterQc is QM_BaseMainView))
                    {
                        _PrevCustView = ContainerType;
                    }
                    ohterQc.StopWorkThread();
                    ohterQc.CancelSubscribeData();
                    Charts.Remove(ohterQc);
                }
                _CurrentContainer = qc;
                // Set on the field directly, skipping the setter, so no tab lookup or
                // OnContainerTypeChanged call is made for a main view name.
                _ContainerType = mainViewName;
                qc.StartWorkThread();
                Charts.Add(qc);
                SetClientRectangle();
            }
        }

        /// <summary>
        /// Routes the two known button ids to the current report form. Other ids, and clicks while
        /// a non-report view is shown, do nothing.
        /// </summary>
        void _HButtonContainer_ButtonClick(object sender, MouseEventArgs e)
        {
            // The button's Index is its position in _HButtonData, matching the order in which
            // captions were set.
            string id = _HButtonData[(sender as HButtonItemContainer).Index].Id;
            if (id.Equals("settarget", StringComparison.OrdinalIgnoreCase))
            {
                if (_CurrentContainer is ReportFormContainer)
                {
                    ReportFormContainer container = _CurrentContainer as ReportFormContainer;
                    container.OpenSetGridColumnForm();
                }
            }
            else if (id.Equals("export", StringComparison.OrdinalIgnoreCase))
            {
                if (_CurrentContainer is ReportFormContainer)
                {
                    ReportFormContainer container = _CurrentContainer as ReportFormContainer;
                    container.ExportDataToExcel();
                }
            }
        }

        /// <summary>
        /// Handles a new sector from the bottom bar in the same record, switch, show, record order
        /// that tab changes use.
        /// </summary>
        void _SectorBarContainer_SectorSelected(object sender, SectorSelectedEventArgs sectorSelected)
        {
            UpdateParamsStack(false);
            _SelectedCode = 0;
            // This may rebuild the tabs or swap in a main view; see the BlockID setter.
            this.BlockID = sectorSelected.SectorID;
            // Leaving a main view for an ordinary block restores the last report tab, or the first
            // tab if there was none. _BlockID is already updated, so the ContainerType setter
            // accepts the change.
            if ((_CurrentContainer as QM_BaseMainView) != null && !this.BlockID.StartsWith("sys_"))
            {
                if (!string.IsNullOrEmpty(_PrevCustView))
                {
                    ContainerType = _PrevCustView;
                }
                else
                {
                    _HTabContainer.SetIndexOnly(0);
                    ContainerType = _HTabData[_HTabContainer.ActiveIndex].Id;
                }
            }
            // Shows whichever view is current after the switch, possibly the same report with a
            // new sector.
            ShowCurrentContainer((ParentControl as CtrlCommon) != null && (ParentControl as CtrlCommon).Active);
            UpdateParamsStack(true);
        }

        /// <summary>
        /// Stacks the strips, the content view and the sector bar from top to bottom inside
        /// ClientRectangle; it has no effect until there is a size and a current view.
        /// </summary>
        private void SetClientRectangle()
        {
            if (ClientRectangle.Width == 0 ||
                ClientRectangle.Height == 0 || _CurrentContainer == null)
            {
                return;
            }

            // Main views take the tab and button rows for themselves, so both strips are collapsed
            // to height 0.
            if (_CurrentContainer is QM_BaseMainView)
            {
                if (_CurrentContainer is QM_FutureMainView)
                {
                    // The futures view starts one scaled pixel higher and is one pixel taller than
                    // other main views; both end at the same bottom, so the sector bar sits in the
                    // same place.
                    _CurrentContainer.ClientRectangle = new Rectangle(ClientRectangle.Left, _HTabContainer.Top - QuoteFontManager.Caculate_Dpi_PX(1), ClientRectangle.Width, ClientRectangle.Height - QuoteFontManager.Caculate_Dpi_PX(20));
                }
                else
                {
                    _CurrentContainer.ClientRectangle = new Rectangle(ClientRectangle.Left, _HTabContainer.Top, ClientRectangle.Width, ClientRectangle.Height - QuoteFontManager.Caculate_Dpi_PX(21));
                }
                // Assigning ClientRectangle below restores the height to 20 when a report view
                // returns.
                _HTabContainer.Height = 0;
                _HButtonContainer.Height = 0;
            }
            else
            {
                // Example with scaling that leaves values unchanged and a 600-pixel height: tabs
                // 0–20, a gap of 1, the view 21–579 (600 − 42 = 558 tall), a gap of 1, and the
                // sector bar 580–600.
                _HTabContainer.ClientRectangle = new Rectangle(ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Width - QuoteFontManager.Caculate_Dpi_PX(2 * 82), QuoteFontManager.Caculate_Dpi_PX(20));
                // Takes _HTabContainer.Height, so the tab strip must be placed first or the
                // buttons would keep a stale height, such as the 0 left by a main view.
                _HButtonContainer.ClientRectangle = new Rectangle(_HTabContainer.Right, ClientRectangle.Top, QuoteFontManager.Caculate_Dpi_PX(2 * 82), _HTabContainer.Height);
                // The 42 is the two 20-unit rows plus two 1-unit gaps.
                _CurrentContainer.ClientRectangle = new Rectangle(ClientRectangle.Left, _HTabContainer.Bottom + QuoteFontManager.Caculate_Dpi_PX(1), ClientRectangle.Width, ClientRectangle.Height - QuoteFontManager.Caculate_Dpi_PX(42));
            }
            // Placed below whichever view was just laid out, so it has to come last.
            _SectorBarContainer.ClientRectangle = new Rectangle(ClientRectangle.Left, _CurrentContainer.Bottom + QuoteFontManager.Caculate_Dpi_PX(1), this.Width, QuoteFontManager.Caculate_Dpi_PX(20));
        }

        /// <summary>
        /// Re-runs the layout on each resize; together with the calls made on each switch this
        /// covers both the view-before-size and size-before-view orders.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            SetClientRectangle();
        }

        /// <summary>
        /// Restores a view from a parameter table using the keys UpdateParamsStack writes. One-shot
        /// keys (sort column and type, serial number, multi-stock sort) are removed from the shared
        /// table once read, so they are applied only once.
        /// </summary>
        public override void ContainerLoadIn(Hashtable param)
        {
            // The table is kept by reference, so the Remove calls below also change _Param.
            _Param = param;
            if (param.ContainsKey("blockid"))
            {
                // Without a "blockid" key the previous block stays in force.
                this.BlockID = (string)param["blockid"];
            }
            // For sys_ blocks the BlockID setter has already chosen the main view, and report keys
            // are ignored.
            if (!this.BlockID.StartsWith("sys_"))
            {
                if (param.ContainsKey("reporttype"))
                {
                    ContainerType = (string)param["reporttype"];
                }
                else
                {
                    // With no saved report type, the first tab is used.
                    _HTabContainer.SetIndexOnly(0);
                    ContainerType = _HTabData[_HTabContainer.ActiveIndex].Id;
                }
                if (param.ContainsKey("selectedcode"))
                {
                    // UpdateParamsStack stores this as a string such as "600519", which
                    // Convert.ToInt32 parses.
                    _SelectedCode = Convert.ToInt32(param["selectedcode"]);
                }
                else
                {
                    _SelectedCode = 0;
                }
                if (param.ContainsKey("sortcolumn"))
                {
                    _SortColumn = (string)param["sortcolumn"];
                    param.Remove("sortcolumn");

                    string sorttype = "ASC";
                    if (param.ContainsKey("sorttype"))
                    {
                        sorttype = (string)param["sorttype"];
                        param.Remove("sorttype");
                    }
                    // The check is case-insensitive, and any other text counts as descending.
                    // Example: "desc" and "xyz" both give DESC, and a missing "sorttype" gives
                    // ASC.
                    if (sorttype.ToUpper() == "ASC")
                    {
                        _SortMode = SortMode.ASC;
                    }
                    else
                    {
                        _SortMode = SortMode.DESC;
                    }
                }
                else
                {
                    _SortColumn = string.Empty;
                }
                // A missing serial number becomes 0, which ShowCurrentContainer still passes on
                // because it is not negative.
                if (param.ContainsKey("serialnumber"))
                {
                    _SerialNumber = Convert.ToInt32(param["serialnumber"]);
                    param.Remove("serialnumber");
                }
                else
                {
                    _SerialNumber = 0;
                }

                // Reads the multi-stock sort. A field name that fails to parse leaves the previous
                // sort in place, and the key is removed either way.
                if (param.ContainsKey("ms_sortfiledindex"))
                {
                    try
                    {
                        _MS_SortFieldIndex = (FieldIndex)Enum.Parse(typeof(FieldIndex), param["ms_sortfiledindex"].ToString(), true);
                        // Here only "DESC", in any case, gives descending; everything else,
                        // including no key, is ascending.
                        if (param.ContainsKey("ms_sortmode") && param["ms_sortmode"].ToString().Equals("DESC", StringComparison.OrdinalIgnoreCase))
                        {
                            _MS_SortMode = SortMode.DESC;
                        }
                        else
                        {
                            _MS_SortMode = SortMode.ASC;
                        }
                        // Runs only after a successful parse, so after a failure "ms_sortmode"
                        // stays in the table.
                        param.Remove("ms_sortmode");
                    }
                    catch
                    { }
                    param.Remove("ms_sortfiledindex");
                }
            }

            // For sys_ blocks the stored type is the main view name, so this also passes after
            // CreateMainView.
            if(!string.IsNullOrEmpty(BlockID) && !string.IsNullOrEmpty(ContainerType))
            {
                _SectorBarContainer.SetSectorID(this.BlockID);
                ShowCurrentContainer((ParentControl as CtrlCommon) != null && (ParentControl as CtrlCommon).Active);

                // Starts the current view's work thread after it has been shown.
                _CurrentContainer.StartWorkThread();
            }
            // The one-shot sort and serial values have now been handed to the view; clearing them
            // stops later tab or sector switches from reapplying them.
            _SerialNumber = 0;
            _SortColumn = string.Empty;
        }

        /// <summary>
        /// Stops and unsubscribes only the view on screen; cached views were already stopped when
        /// they were replaced.
        /// </summary>
        public override void ContainerLoadOut()
        {
            _CurrentContainer.StopWorkThread();
            _CurrentContainer.CancelSubscribeData();
        }

        /// <summary>
        /// Typed codes reach only the multi-stock list and are dropped for any other view.
        /// </summary>
        public override void SetMultiStockCodeFromKeyBoard(int code)
        {
            if (_CurrentContainer is QM_MultiStockList)
            {
                (_CurrentContainer as QM_MultiStockList).SetInputCode(code);
            }
        }

        public override void DrawBackground(Graphics graphics)
        {
            base.DrawBackground(graphics);
        }

        /// <summary>
        /// Pushes this control's state into the current view according to its type, then loads data
        /// if request is true.
        /// </summary>
        private void ShowCurrentContainer(bool request)
        {
            // Main views are reset to their defaults rather than given a block.
            if (_CurrentContainer is QM_BaseMainView)
            {
                (_CurrentContainer as QM_BaseMainView).SetDefault();
            }
            else if (_CurrentContainer is ReportFormContainer)
            {
                ReportFormContainer container = _CurrentContainer as ReportFormContainer;
                container.SectorID = this.BlockID;
                container.SelectedCode = _SelectedCode;
                // A sort is applied only when ContainerLoadIn supplied one; otherwise the grid
                // keeps its current order.
                if(!string.IsNullOrEmpty(_SortColumn))
                {
                    container.SetGridSortInfo(_SortColumn, _SortMode);
                }
                if(_SerialNumber >= 0)
                {
                    container.SetSerialNumber(_SerialNumber);
                }
            }
            else if (_CurrentContainer is QM_MultiStockList)
            {
                QM_MultiStockList container = _CurrentContainer as QM_MultiStockList;
                // The market comes from the block id, and the sort comes from the fields filled by
                // ContainerLoadIn or by the last report left.
                container.SetMarket(Dc.GetMarketByPublishCode(this.BlockID));
                container.SetSector(this.BlockID, _MS_SortFieldIndex, _MS_SortMode);
            }
            else if (_CurrentContainer is QM_NewSysBlockComplexRank)
            {
                QM_NewSysBlockComplexRank container = _CurrentContainer as QM_NewSysBlockComplexRank;
                container.SetBlockId(this.BlockID);
            }
            // Data is requested once and then subscribed for updates.
            if (request)
            {
                _CurrentContainer.RequestData();
                _CurrentContainer.SubscribeData();
            }
        }

        /// <summary>
        /// Builds the parameter table for the current view and passes it to the parent CtrlCommon
        /// together with pushStack. Without that parent the table is discarded.
        /// </summary>
        private void UpdateParamsStack(bool pushStack)
        {
            Hashtable ht = new Hashtable();
            ht.Add("blockid", this.BlockID);
            // For main views only the block id is recorded, since ContainerLoadIn ignores the
            // other keys for sys_ blocks.
            if (!(_CurrentContainer is QM_BaseMainView))
            {
                ht.Add("reporttype", this.ContainerType);
                // Stored as a string; ContainerLoadIn converts it back.
                ht.Add("selectedcode", this._SelectedCode.ToString());
                if (_CurrentContainer is ReportFormContainer)
                {
                    ReportFormContainer container = _CurrentContainer as ReportFormContainer;
                    // A negative serial number is saved as 0.
                    if (container.SerialNumber >= 0)
                    {
                        ht.Add("serialnumber", container.SerialNumber);
                    }
                    else
                    {
                        ht.Add("serialnumber", 0);
                    }
                    // A sort is saved only when the grid has a sort column, and an empty sort type
                    // is written as "ASC".
                    if (!string.IsNullOrEmpty(container.SortColumnName))
                    {
                        ht.Add("sortcolumn", container.SortColumnName);
                        if (string.IsNullOrEmpty(container.SortType))
                        {
                            ht.Add("sorttype", "ASC");
                        }
                        else
                        {
                            ht.Add("sorttype", container.SortType);
                        }
                    }
                }
                else if (_CurrentContainer is QM_MultiStockList)
                {
                    QM_MultiStockList container = _CurrentContainer as QM_MultiStockList;
                    // Saved by enum name, which the case-insensitive Enum.Parse in ContainerLoadIn
                    // reads back.
                    ht.Add("ms_sortfiledindex", container.SortFieldIndex.ToString());
                    ht.Add("ms_sortmode", container.SortMode == SortMode.ASC ? "ASC" : "DESC");
                }
            }
            if (ParentControl is CtrlCommon)
            {
                (ParentControl as CtrlCommon).UpdateParamsStack(pushStack, ht);
            }
        }

        /// <summary>
        /// The cached hidden views and the sector bar (with its menus) are disposed here, then the
        /// cache is cleared; the base Dispose disposes none of the Charts, so the current view is
        /// left undisposed.
        /// </summary>
        public override void Dispose()
        {
            foreach (QuoteControlBase ctrl in _Containers.Values)
            {
                if (ctrl != _CurrentContainer)
                {
                    ctrl.Dispose();
                }
            }
            _SectorBarContainer.Dispose();
            base.Dispose();
            // Runs after base.Dispose, so the cache holds no references once disposal finishes.
            _Containers.Clear();
        }
    }
}

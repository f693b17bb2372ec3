/*
 * Hosts one swappable child view at a time, with a tab strip and a two-button strip above it and a
 * sector bar below it. Picking a sector sets BlockID. Ids starting with "sys_" swap in a full main
 * view through CreateMainView. Other ids reload the tab set for that block and route through
 * ContainerType. ContainerType resolves a tab, and OnContainerTypeChanged creates or reuses the
 * child from the _Containers cache, stops the outgoing one and starts the new one. Block, report
 * type, selected code and sort state go to the parent CtrlCommon through UpdateParamsStack, and
 * ContainerLoadIn reads the same keys back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using LorreNor;
using DalsaVexDataIO;
using SolveZa.Base;
using SolveZa.CommonControls;
using SolveZa.ReportForm;
using SolveZa.SectorCtrl;
using DalsaVexDataCore;

namespace SolveZa.QuoteMain
{
    /// <summary>
    /// 沪港通报表画面。
    /// </summary>
    internal class QM_SH_HK_Circulation : QuoteControlBase
    {
        /// <summary>
        /// Child view that is currently started and laid out, set by OnContainerTypeChanged and
        /// CreateMainView; it stays null until one of them succeeds, and SetClientRectangle returns
        /// early while it is null.
        /// </summary>
        private QuoteControlBase _CurrentContainer;
        /// <summary>
        /// Cache of created child views, keyed by tab id or by "sys_" view name, so switching back
        /// to a view reuses its instance; Dispose disposes every entry except the current one.
        /// </summary>
        private Dictionary<string, QuoteControlBase> _Containers;

        #region ---- Grid Helpers Variables ----
        /// <summary>
        /// Code of the selected row in a report grid; reset to 0 on tab and sector changes, updated
        /// by CodeSelectChanged, handed to report containers in ShowCurrentContainer and stored as
        /// "selectedcode".
        /// </summary>
        private int _SelectedCode;
        /// <summary>
        /// Direction paired with _SortColumn, parsed from "sorttype" in ContainerLoadIn.
        /// </summary>
        private SortMode _SortMode;
        /// <summary>
        /// Restored from "serialnumber" and handed to report containers; ContainerLoadIn resets it
        /// to 0 after showing, so it affects only the load that restored it.
        /// </summary>
        private int _SerialNumber;
        #endregion

        #region ----Tab Variables ----
        /// <summary>
        /// Tab definitions for the current block's config; list index i matches tab index i of
        /// _HTabContainer, and each Id is the key used by ContainerType and _Containers.
        /// </summary>
        private List<TabData> _HTabData;
        /// <summary>
        /// Button definitions read from "QuoteTabButton"; a clicked button's Index selects its
        /// entry here by position.
        /// </summary>
        private List<TabData> _HButtonData;
        private HTabContainerNew _HTabContainer;
        private HTabContainerNew _HButtonContainer;
        #endregion

        #region ---- BlockID ----
        private string _BlockID = string.Empty;
        /// <summary>
        /// Setting a new block id has side effects. A "sys_" id switches straight to a main view.
        /// Any other id looks up its tab config and, if that config differs, rebuilds the tabs and
        /// re-selects the current report type in them. _BlockID is assigned last, so code inside
        /// the setter still sees the old id; in particular, the ContainerType assignment below
        /// returns early when the previous block was a "sys_" one.
        /// </summary>
        private string BlockID
        {
            get { return _BlockID; }
            set
            {
                if (_BlockID != value)
                {
                    if (value.StartsWith("sys_"))
                    {
                        CreateMainView(value);
                    }
                    else
                    {
                        // Tabs are rebuilt only when the config name changes, so blocks that share
                        // a config keep their tab strip and current selection untouched.
                        string tabCfgName = DataCenterCore.GetQuoteReqortsHTableConfig(value);
                        if (_HTabCfgName != tabCfgName)
                        {
                            _HTabCfgName = tabCfgName;
                            InitHTableContainer();

                            // Re-aligns the highlight only when a tab report is already chosen; on
                            // a first load ContainerType is still empty, and ContainerLoadIn picks
                            // the tab afterwards.
                            if (!string.IsNullOrEmpty(ContainerType) && !ContainerType.StartsWith("sys_"))
                            {
                                TabData tabData = null;
                                foreach (TabData iterData in _HTabData)
                                {
                                    if (iterData.Id.Equals(ContainerType, StringComparison.OrdinalIgnoreCase))
                                    {
                                        tabData = iterData;
                                        break;
                                    }
                                }

                                // The current report type is absent from the new tab set, so the
                                // first tab is selected and routed through the ContainerType
                                // setter, which creates the matching child view.
                                if (tabData == null)
                                {
                                    _HTabContainer.SetIndexOnly(0);
                                    ContainerType = _HTabData[_HTabContainer.ActiveIndex].Id;
                                }
                                else
                                {
                                    // The id exists in the new tab set, so only the highlight
                                    // moves to its new index and the running child stays as it is.
                                    _HTabContainer.SetIndexOnly(tabData.Index);
                                }
                            }
                        }
                    }

                    _BlockID = value;
                }
            }
        }
        #endregion

        #region ---- ContainerType ----
        private string _HTabCfgName = string.Empty;
        private string _ContainerType = string.Empty;
        /// <summary>
        /// Resolves a requested id to a tab case-insensitively, falling back to tab 0 for unknown
        /// ids; for example, setting "foo" selects tab 0, and the type becomes that tab's Id. The
        /// setter is ignored while the block is a "sys_" one. The child is swapped only when the
        /// resolved id differs from the current one.
        /// </summary>
        private string ContainerType
        {
            get { return _ContainerType; }
            set
            {
                if (_BlockID.StartsWith("sys_"))
                {
                    return;
                }
                
                if (!_ContainerType.Equals(value, StringComparison.OrdinalIgnoreCase))
                {
                    TabData tabData = null;
                    foreach (TabData iterData in _HTabData)
                    {
                        if (iterData.Id.Equals(value, StringComparison.OrdinalIgnoreCase))
                        {
                            tabData = iterData;
                            break;
                        }
                    }

                    if (tabData != null)
                    {
                        _HTabContainer.SetIndexOnly(tabData.Index);
                    }
                    else
                    {
                        _HTabContainer.SetIndexOnly(0);
                    }
                    // Refreshed before the id comparison, so the buttons follow the highlighted
                    // tab even when no swap happens.
                    SetHButtonEnableState();

                    if (_ContainerType != _HTabData[_HTabContainer.ActiveIndex].Id)
                    {
                        // Called before _ContainerType changes, so the old id is still available
                        // to find and stop the outgoing container.
                        OnContainerTypeChanged(_HTabData[_HTabContainer.ActiveIndex].Id, _ContainerType);

                        _ContainerType = _HTabData[_HTabContainer.ActiveIndex].Id;
                        // Remembers the last tab view, so that leaving a "sys_" main view in
                        // SectorSelected can return to it.
                        _PrevCustView = ContainerType;
                    }
                }
            }
        }

        /// <summary>
        /// 当品种类型发生变化后的处理。
        /// </summary>
        /// <param name="newId">新的Id。</param>
        /// <param name="oldId">老的Id。</param>
        private void OnContainerTypeChanged(string newId, string oldId)
        {
            // Creates the child for newId on first use, matching the lowercased id; an id without
            // a case leaves container null, and then no swap takes place and the old view keeps
            // running. An exception during creation is logged and has the same effect.
            QuoteControlBase container = null;
            _Containers.TryGetValue(newId, out container);
            if (container == null)
            {
                try
                {
                    switch (newId.ToLower())
                    {
                        case "marketquotation":
                            container = new MarketQuoteReportContainer(MarketType.SH_HK_Circular, ReportConfigDefines.Rep_MarketQuote, true, true);
                            break;

                        case "positionchange":
                            container = new PositionChangeReportContainer(MarketType.SH_HK_Circular, ReportConfigDefines.Rep_PositionChange, true, true);
                            break;

                        case "moneyflow":
                            container = new MoneyFlowReportContainer(MarketType.SH_HK_Circular, ReportConfigDefines.Rep_MoneyFlow, true, true);
                            break;
                        case "ddedecision":
                            container = new DDEReportContainer(MarketType.SH_HK_Circular, ReportConfigDefines.Rep_DDEDecision, true, true);
                            break;

                        case "profitforecast":
                            container = new ProfitForecastReportContainer(MarketType.SH_HK_Circular, ReportConfigDefines.Rep_ProfitForecast, true, true);
                            break;

                        case "financialdata":
                            container = new FinancialDataReportContainer(MarketType.SH_HK_Circular, ReportConfigDefines.Rep_FinancialData, true, true);
                            break;
                        case "quotereportzhctrl":
                            container = new QM_NewSysBlockComplexRank();
                            break;
                        case "multistocklist":
                            container = new QM_MultiStockList();
                            break;
                    }

                    if (container != null)
                    {
                        // Handlers are attached only when the instance is created; cached
                        // instances are reused, so each handler is subscribed once per instance.
                        if (container is ReportFormContainer)
                        {
                            (container as ReportFormContainer).CodeSelectChanged += _ReportContainer_CodeSelectChanged;
                            (container as ReportFormContainer).MultiStock += _ReportContainer_MultiStock;
                        }

                        // The child gets this control's parent, so it reaches the same host as
                        // this control.
                        container.ParentControl = this.ParentControl;
                        _Containers[newId] = container;
                    }
                }
                catch (Exception ex)
                {
                    LogUtilities.LogMessage(ex.Message);
                }
            }

            if (container != null)
            {
                // The outgoing report grid's sort is copied into the _MS_ fields, which
                // ShowCurrentContainer later applies when the multi-stock list is shown.
                QuoteControlBase outContainer = null;
                _Containers.TryGetValue(oldId, out outContainer);
                if (outContainer != null)
                {
                    // 保存子控件排序
                    if (outContainer is ReportFormContainer)
                    {
                        (outContainer as ReportFormContainer).GetGridSortInfo(out _MS_SortFieldIndex, out _MS_SortMode);
                    }
                    // The outgoing view stops its worker, drops its subscription and leaves
                    // Charts, so one child view at a time is hosted.
                    outContainer.StopWorkThread();
                    outContainer.CancelSubscribeData();
                    Charts.Remove(outContainer);
                }

                // The new view is started, added to Charts and then laid out; the layout step does
                // nothing until this control has a nonzero size.
                _CurrentContainer = container;
                _CurrentContainer.StartWorkThread();
                Charts.Add(_CurrentContainer);
                SetClientRectangle();
            }
        }

        private string _PrevCustView = string.Empty;
        /// <summary>
        /// Builds or reuses a main view for a "sys_" block id by prefix; a name matching neither
        /// prefix changes nothing. Unlike the tab path, it writes the view name into _ContainerType
        /// directly, so later swaps and UpdateParamsStack find this view under that key.
        /// </summary>
        private void CreateMainView(string mainViewName)
        {
            QuoteControlBase container = null;
            _Containers.TryGetValue(mainViewName, out container);
            if (container == null)
            {
                if (mainViewName.StartsWith("sys_sh_hk_circulation_fullview"))
                {
                    container = new SH_HK_CirculationFullView();
                    container.ParentControl = this.ParentControl;
                    _Containers[mainViewName] = container;
                }
                else if (mainViewName.StartsWith("sys_A_H_StockPriceRatio"))
                {
                    container = new QM_AHStockPriceRatio();
                    container.ParentControl = this.ParentControl;
                    _Containers[mainViewName] = container;
                }
            }
            if (container != null)
            {
                QuoteControlBase outContainer = null;
                _Containers.TryGetValue(ContainerType, out outContainer);
                if (outContainer != null)
                {
                    // Only a tab view is recorded in _PrevCustView, so moving between main views
                    // keeps the last tab report available for restoring.
                    if (outContainer is QM_BaseMainView == false)
                    {
                        _PrevCustView = ContainerType;
                    }

                    outContainer.StopWorkThread();
                    outContainer.CancelSubscribeData();
                    Charts.Remove(outContainer);
                }

                _CurrentContainer = container;
                _ContainerType = mainViewName;
                _CurrentContainer.StartWorkThread();
                Charts.Add(_CurrentContainer);
                SetClientRectangle();
            }
        }
        #endregion

        #region ---- Sector Bar Container ----
        /// <summary>
        /// Bottom bar whose sector selection drives BlockID through
        /// _SectorBarContainer_SectorSelected.
        /// </summary>
        private SectorBarContainer _SectorBarContainer;
        #endregion

        #region ---- Multi Stock List Variables ----
        /// <summary>
        /// Sort column restored from params for report grids; cleared at the end of ContainerLoadIn
        /// so it applies to one load only.
        /// </summary>
        private string _SortColumn = string.Empty;
        /// <summary>
        /// Sort field and direction for the multi-stock list, defaulting to ZongZhi ascending;
        /// updated from the outgoing report grid and from "ms_sortfiledindex"/"ms_sortmode".
        /// </summary>
        private FieldIndex _MS_SortFieldIndex = FieldIndex.ZongZhi;
        private SortMode _MS_SortMode = SortMode.Ascending;
        #endregion

        #region ---- Methods ----
        /// <summary>
        /// Only the fixed strips and sector bar are built here; the tabs are filled once a block id
        /// is set, because the tab config depends on the block.
        /// </summary>
        public QM_SH_HK_Circulation()
        {
            _Containers = new Dictionary<string, QuoteControlBase>();
            InitContainers();
        }

        /// <summary>
        /// 初始化控件。
        /// </summary>
        private void InitContainers()
        {
            // The tab strip's ActiveChangedHandle drives report switching, and the button strip's
            // clicks drive grid actions.
            _HTabContainer = new HTabContainerNew();
            _HTabContainer.TabButtonStyle = HTabContainerNew.TABNEWSTYLE.TAB_CERTAINSTYLE;
            _HTabContainer.ActiveChangedHandle += _HTabContainer_ActiveChangedHandle;

            _HButtonContainer = new HTabContainerNew();
            _HButtonContainer.ButtonClick += _HButtonContainer_ButtonClick;
            InitHButtonContainer();

            _SectorBarContainer = new SectorBarContainer(SectorBarConstantDefines.SB_SH_HK_Circulation);
            _SectorBarContainer.QuoteMainSectorBar = true;
            _SectorBarContainer.SectorSelected += _SectorBarContainer_SectorSelected;

            // These three stay in Charts for the control's lifetime, while child views are added
            // and removed around them.
            Charts.Add(_HTabContainer);
            Charts.Add(_HButtonContainer);
            Charts.Add(_SectorBarContainer);
        }

        /// <summary>
        /// Replaces _HTabData with the list named by _HTabCfgName and builds the captions in the
        /// same order, so that tab index i keeps matching _HTabData[i]; tab width is 82 px scaled
        /// for DPI.
        /// </summary>
        private void InitHTableContainer()
        {
            _HTabData = Dc.GetQuoteReportTabData()[_HTabCfgName];
            List<HButtonItemContainerBase> tabItems = new List<HButtonItemContainerBase>(_HTabData.Count);
            for (int i = 0; i < _HTabData.Count; i++)
            {
                HButtonItemTabContainer tabItem = new HButtonItemTabContainer();
                tabItem.Text = _HTabData[i].Name;
                tabItems.Add(tabItem);
            }
            _HTabContainer.SetTabCaption(tabItems.ToArray());
            _HTabContainer.TabItemWidth = QuoteFontManager.Caculate_Dpi_PX(82);
        }

        /// <summary>
        /// 初始化按钮容器。
        /// </summary>
        private void InitHButtonContainer()
        {
            // Only the first button draws a leading splitter and the last omits its trailing one,
            // so the strip is bracketed; with a single button both settings apply to it.
            _HButtonData = Dc.GetMainQuoteButtonData()["QuoteTabButton"];
            List<HButtonItemContainer> tabItems = new List<HButtonItemContainer>(_HButtonData.Count);
            foreach (TabData tabData in _HButtonData)
            {
                HButtonItemContainer tabItem = new HButtonItemContainer();
                tabItem.Text = tabData.Name;
                if (tabData == _HButtonData[0])
                {
                    tabItem.DrawForeSpliterLine = true;
                }
                if (tabData == _HButtonData[_HButtonData.Count - 1])
                {
                    tabItem.DrawBackSpliterLine = false;
                }
                tabItems.Add(tabItem);
            }
            _HButtonContainer.HasMoreButton = false;
            _HButtonContainer.SetTabCaption(tabItems.ToArray());
            _HButtonContainer.TabItemWidth = QuoteFontManager.Caculate_Dpi_PX(82);
        }

        /// <summary>
        /// 设置按钮的状态，包含启用，禁用
        /// </summary>
        private void SetHButtonEnableState()
        {
            // Acts only when the strip holds exactly two buttons. Button 0 is enabled for the
            // marketQuotation and financialData tabs, and button 1 for all six report-grid tabs;
            // otherwise a button is disabled and greyed.
            if (_HButtonContainer.ListTabButtonContainer.Count == 2)
            {
                if (_HTabData[_HTabContainer.ActiveIndex].Id.Equals("marketQuotation", StringComparison.OrdinalIgnoreCase) ||
                    _HTabData[_HTabContainer.ActiveIndex].Id.Equals("financialData", StringComparison.OrdinalIgnoreCase))
                {
                    (_HButtonContainer.ListTabButtonContainer[0] as HButtonItemContainer).Enable = true;
                    (_HButtonContainer.ListTabButtonContainer[0] as HButtonItemContainer).NormalTextColor = ColorThemeManager.CurrentColorTheme.CommonTextColor;
                }
                else
                {
                    (_HButtonContainer.ListTabButtonContainer[0] as HButtonItemContainer).Enable = false;
                    (_HButtonContainer.ListTabButtonContainer[0] as HButtonItemContainer).NormalTextColor = System.Drawing.Color.Gray;
                }
                if (_HTabData[_HTabContainer.ActiveIndex].Id.Equals("marketQuotation", StringComparison.OrdinalIgnoreCase) ||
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
                    (_HButtonContainer.ListTabButtonContainer[1] as HButtonItemContainer).NormalTextColor = System.Drawing.Color.Gray;
                }

                // Repaints only the button strip, since only its state changed.
                InvalidateRegion(_HButtonContainer);
            }
        }

        /// <summary>
        /// 头部切换事件。
        /// </summary>
        /// <param name="old">原索引。</param>
        /// <param name="active">新索引。</param>
        private void _HTabContainer_ActiveChangedHandle(int old, int active)
        {
            // Re-selecting the tab already shown is ignored, so no state is pushed and no data is
            // requested again.
            if (string.Equals(ContainerType, _HTabData[active].Id, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            // The outgoing view's state is passed with pushStack false; after the switch, the new
            // view's state is passed with true.
            UpdateParamsStack(false);

            _SelectedCode = 0;
            ContainerType = _HTabData[active].Id;

            // Data is requested and subscribed only when the parent CtrlCommon is active;
            // otherwise the view is just configured.
            ShowCurrentContainer(ParentControl is CtrlCommon ? (ParentControl as CtrlCommon).Active : false);

            UpdateParamsStack(true);
        }

        /// <summary>
        /// 按钮点击事件。
        /// </summary>
        /// <param name="sender">事件触发对象。</param>
        /// <param name="e">鼠标事件参数。</param>
        private void _HButtonContainer_ButtonClick(object sender, MouseEventArgs e)
        {
            // The button's Index picks its definition by position in _HButtonData.
            string id = _HButtonData[(sender as HButtonItemContainer).Index].Id;

            // Both actions apply only when the current child is a report grid; for any other child
            // a click does nothing.
            if (id.Equals("setTarget", StringComparison.OrdinalIgnoreCase))
            {
                if (_CurrentContainer is ReportFormContainer)
                {
                    ReportFormContainer container = _CurrentContainer as ReportFormContainer;
                    container.OpenSetGridColumnForm();
                    return;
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
        /// 选择代码变化。
        /// </summary>
        /// <param name="codeSelect">选择代码。</param>
        private void _ReportContainer_CodeSelectChanged(int codeSelect)
        {
            // The new selection is recorded with pushStack false, so the state stays current for a
            // later load.
            _SelectedCode = codeSelect;
            UpdateParamsStack(false);
        }

        /// <summary>
        /// Switches to the multiStockList tab by setting ActiveIndex; if the tab set has no such
        /// tab, nothing happens.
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
        /// 当板块选择发生变化的反应事件。
        /// </summary>
        private void _SectorBarContainer_SectorSelected(object sender, SectorSelectedEventArgs sectorSelected)
        {
            // Same order as a tab change: outgoing state first, then the switch, then the new
            // state with pushStack true.
            UpdateParamsStack(false);

            _SelectedCode = 0;
            BlockID = sectorSelected.SectorID;
            // Leaving a "sys_" block for an ordinary one: the BlockID setter does not swap away
            // from the main view, so the last tab view is restored here, or tab 0 when none was
            // recorded. _BlockID is already updated at this point, so the ContainerType setter is
            // no longer ignored.
            if (_CurrentContainer is QM_BaseMainView && 
                BlockID.StartsWith("sys_") == false)
            {
                if (string.IsNullOrEmpty(_PrevCustView) == false)
                {
                    ContainerType = _PrevCustView;
                }
                else
                {
                    _HTabContainer.SetIndexOnly(0);
                    ContainerType = _HTabData[_HTabContainer.ActiveIndex].Id;
                }
            }

            ShowCurrentContainer(ParentControl is CtrlCommon ? (ParentControl as CtrlCommon).Active : false);

            UpdateParamsStack(true);
        }

        /// <summary>
        /// 设置控件大小。
        /// </summary>
        private void SetClientRectangle()
        {
            // Layout is skipped while the control has no size or no child. A main view starts at
            // the tab strip's top and loses 20 or 21 px to the sector bar, and both strips
            // collapse to height 0. Otherwise, in units that Caculate_Dpi_PX leaves unchanged, a
            // 1000x600 control gets an 836x20 tab strip, a 164x20 button strip at x 836, a child
            // at top+21 with height 558, and a sector bar at top+580 ending at top+600.
            if (ClientRectangle.Width == 0 || ClientRectangle.Height == 0 || _CurrentContainer == null)
            {
                return;
            }

            if (_CurrentContainer is QM_BaseMainView)
            {
                if (_CurrentContainer is QM_FutureMainView)
                {
                    _CurrentContainer.ClientRectangle = new Rectangle(ClientRectangle.Left,
                                                                     _HTabContainer.Top - QuoteFontManager.Caculate_Dpi_PX(1), //从_HTabContainer的顶部开始
                                                                     ClientRectangle.Width,
                                                                     ClientRectangle.Height - QuoteFontManager.Caculate_Dpi_PX(20));//其中20为SectorBarContainer的高度
                }
                else
                {
                    _CurrentContainer.ClientRectangle = new Rectangle(ClientRectangle.Left,
                                                    _HTabContainer.Top, //从_HTabContainer的顶部开始
                                                    ClientRectangle.Width,
                                                    ClientRectangle.Height - QuoteFontManager.Caculate_Dpi_PX(21));
                }
                _HTabContainer.Height = 0;
                _HButtonContainer.Height = 0;
            }
            else
            {
                _HTabContainer.ClientRectangle = new Rectangle(ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Width - QuoteFontManager.Caculate_Dpi_PX(164), QuoteFontManager.Caculate_Dpi_PX(20));

                _HButtonContainer.ClientRectangle = new Rectangle(_HTabContainer.Right, ClientRectangle.Top, QuoteFontManager.Caculate_Dpi_PX(164), _HTabContainer.Height);

                _CurrentContainer.ClientRectangle = new Rectangle(ClientRectangle.Left,
                                                                    _HTabContainer.Bottom + QuoteFontManager.Caculate_Dpi_PX(1), //从_HTabContainer的底部开始
                                                                    ClientRectangle.Width,
                                                                    ClientRectangle.Height - QuoteFontManager.Caculate_Dpi_PX(42));
            }

            // The sector bar is placed 1 px below the child, so it follows whichever branch sized
            // the child.
            _SectorBarContainer.ClientRectangle = new Rectangle(ClientRectangle.Left,
                                                                _CurrentContainer.Bottom + QuoteFontManager.Caculate_Dpi_PX(1), //从板块报表的底部开始
                                                                this.Width,
                                                                QuoteFontManager.Caculate_Dpi_PX(20));

        }

        #region ---- Override Methods ----
        /// <summary>
        /// Restores the view from the keys written by UpdateParamsStack. The block comes first,
        /// since it picks the tab config and may switch to a main view. For ordinary blocks it then
        /// reads the report type (tab 0 if absent), selected code, grid sort, serial number and
        /// multi-stock sort. Keys used once are removed from param, so reusing the same table does
        /// not reapply them.
        /// </summary>
        public override void ContainerLoadIn(System.Collections.Hashtable param)
        {
            _Param = param;

            if (param.ContainsKey("blockid"))
            {
                BlockID = (string) param["blockid"];
            }

            if (!BlockID.StartsWith("sys_"))
            {
                if (param.ContainsKey("reporttype"))
                {
                    ContainerType = (string) param["reporttype"];
                }
                else
                {
                    _HTabContainer.SetIndexOnly(0);
                    ContainerType = _HTabData[_HTabContainer.ActiveIndex].Id;
                }

                if (param.ContainsKey("selectedcode"))
                {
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
                    string sortType = "ASC";
                    if (param.ContainsKey("sorttype") == true)
                    {
                        sortType = (string)param["sorttype"];
                        param.Remove("sorttype");
                    }

                    // Anything but "ASC" (in any case) gives descending, so "desc" and "xyz" both
                    // sort descending.
                    if (sortType.ToUpper() == "ASC")
                    {
                        _SortMode = LorreNor.SortMode.Ascending;
                    }
                    else
                    {
                        _SortMode = LorreNor.SortMode.Descending;
                    }
                }
                else
                {
                    _SortColumn = string.Empty;
                }

                if (param.ContainsKey("serialnumber"))
                {
                    _SerialNumber = Convert.ToInt32(param["serialnumber"]);
                    param.Remove("serialnumber");
                }
                else
                {
                    _SerialNumber = 0;
                }

                // The key spelling matches UpdateParamsStack. A value that fails Enum.Parse is
                // swallowed, leaving the previous sort, and the field-index key is removed either
                // way.
                if (param.ContainsKey("ms_sortfiledindex") == true)
                {
                    try
                    {
                        _MS_SortFieldIndex = (FieldIndex)System.Enum.Parse(typeof(FieldIndex), param["ms_sortfiledindex"].ToString(), true);
                        if (param.ContainsKey("ms_sortmode") == true &&
                            string.Compare("DESC", param["ms_sortmode"].ToString(), StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            _MS_SortMode = LorreNor.SortMode.Descending;
                        }
                        else
                        {
                            _MS_SortMode = LorreNor.SortMode.Ascending;
                        }
                        if (param.ContainsKey("ms_sortmode"))
                            param.Remove("ms_sortmode");
                    }
                    catch
                    { }
                    param.Remove("ms_sortfiledindex");
                }
            }

            // A view is shown only when both values are set; for "sys_" blocks, ContainerType
            // holds the main view name written by CreateMainView.
            if (!string.IsNullOrEmpty(BlockID) && !string.IsNullOrEmpty(ContainerType))
            {
                _SectorBarContainer.SetSectorID(BlockID);

                ShowCurrentContainer(ParentControl is CtrlCommon ? (ParentControl as CtrlCommon).Active : false);

                _CurrentContainer.StartWorkThread();
            }

            // Reset so these restored values do not carry into later tab or sector switches, which
            // also call ShowCurrentContainer.
            _SerialNumber = 0;
            _SortColumn = string.Empty;
        }

        /// <summary>
        /// Only the current child is stopped; cached views were stopped when they were swapped out.
        /// </summary>
        public override void ContainerLoadOut()
        {
            _CurrentContainer.StopWorkThread();
            _CurrentContainer.CancelSubscribeData();
        }

        /// <summary>
        /// Keyboard code entry is forwarded only while the multi-stock list is shown.
        /// </summary>
        public override void SetMultiStockCodeFromKeyBoard(int code)
        {
            if (_CurrentContainer is QM_MultiStockList)
            {
                (_CurrentContainer as QM_MultiStockList).SetInputCode(code);
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            SetClientRectangle();
        }

        public override void DrawBackground(Graphics graphics)
        {
            base.DrawBackground(graphics);
        }

        /// <summary>
        /// Pushes the shared state into the child by type. Main views are reset to default. Report
        /// grids get the sector, selected code, sort (if a column is set) and serial number. The
        /// multi-stock list gets the market looked up from the block id and the _MS_ sort. The
        /// complex rank view gets the block id. With request true, data is requested and then
        /// subscribed.
        /// </summary>
        private void ShowCurrentContainer(bool request)
        {
            if (_CurrentContainer is QM_BaseMainView)
            {
                (_CurrentContainer as QM_BaseMainView).SetDefault();
            }
            else if (_CurrentContainer is ReportFormContainer)
            {
                ReportFormContainer container = (ReportFormContainer)_CurrentContainer;
                container.SectorID = BlockID;
                container.SelectedCode = _SelectedCode;
                if (!String.IsNullOrEmpty(_SortColumn))
                {
                    container.SetGridSortInfo(_SortColumn, _SortMode);
                }

                if (_SerialNumber >= 0)
                {
                    container.SetSerialNumber(_SerialNumber);
                }
            }
            else if (_CurrentContainer is QM_MultiStockList)
            {
                var multiStockList = _CurrentContainer as QM_MultiStockList;
                multiStockList.SetMarket(Dc.GetMarketByPublishCode(BlockID));
                multiStockList.SetSector(BlockID, _MS_SortFieldIndex, _MS_SortMode);
            }
            else if (_CurrentContainer is QM_NewSysBlockComplexRank)
            {
                QM_NewSysBlockComplexRank newSysBlockComplexRank = _CurrentContainer as QM_NewSysBlockComplexRank;
                newSysBlockComplexRank.SetBlockId(BlockID);
            }

            if (request)
            {
                _CurrentContainer.RequestData();
                _CurrentContainer.SubscribeData();
            }
        }

        /// <summary>
        /// Builds the same keys that ContainerLoadIn reads; a main view stores only "blockid".
        /// "selectedcode" is stored as a string and "serialnumber" as an int; both are read back
        /// with Convert.ToInt32. A negative serial number is stored as 0, and an empty sort type as
        /// "ASC".
        /// </summary>
        private void UpdateParamsStack(bool pushStack)
        {
            Hashtable hashTable = new Hashtable();
            hashTable.Add("blockid", BlockID);
            if (_CurrentContainer is QM_BaseMainView == false)
            {
                // 自定义画面
                hashTable.Add("reporttype", _ContainerType);
                hashTable.Add("selectedcode", _SelectedCode.ToString());

                if (_CurrentContainer is ReportFormContainer)
                {
                    ReportFormContainer reportFormContainer = (ReportFormContainer)_CurrentContainer;

                    if (reportFormContainer.SerialNumber >= 0)
                    {
                        hashTable.Add("serialnumber", reportFormContainer.SerialNumber);
                    }
                    else
                    {
                        hashTable.Add("serialnumber", 0);
                    }


                    if (!string.IsNullOrEmpty(reportFormContainer.SortColumnName))
                    {
                        hashTable.Add("sortcolumn", reportFormContainer.SortColumnName);
                        if (string.IsNullOrEmpty(reportFormContainer.SortType))
                        {
                            hashTable.Add("sorttype", "ASC");
                        }
                        else
                        {
                            hashTable.Add("sorttype", reportFormContainer.SortType);
                        }
                    }
                }
                else if (_CurrentContainer is QM_MultiStockList)
                {
                    QM_MultiStockList multiStockList = (QM_MultiStockList)_CurrentContainer;
                    hashTable.Add("ms_sortfiledindex", multiStockList.SortFieldIndex.ToString());
                    hashTable.Add("ms_sortmode", multiStockList.SortMode == SortMode.Ascending ? "ASC" : "DESC");
                }
            }

            // The state is reported only when the parent is a CtrlCommon; under any other parent
            // it is discarded.
            if (ParentControl is CtrlCommon)
            {
                (ParentControl as CtrlCommon).UpdateParamsStack(pushStack, hashTable);
            }
        }

        /// <summary>
        /// Cached views other than the current one are disposed here; the cache is cleared after
        /// base.Dispose.
        /// </summary>
        public override void Dispose()
        {
            foreach (QuoteControlBase conb in _Containers.Values)
            {
                if (conb != _CurrentContainer)
                {
                    conb.Dispose();
                }
            }

            base.Dispose();
            _Containers.Clear();
        }

        #endregion ---- Override Methods ----
        #endregion ---- Methods ----

    }
}

/*
 * Hosts a sector-monitoring view in which a top tab strip chooses one of four content panels, a
 * strip to its right holds column-setting and export buttons, and a bottom strip chooses the
 * sector category. Panels are built the first time their tab is chosen and cached by tab Id. Each
 * switch stops the old panel's worker thread and subscription, starts the new one and lays
 * everything out again. The chosen category, tab, selected codes and serial numbers live in
 * fields. ContainerLoadIn restores them from a Hashtable, and UpdateParamsStack sends them back to
 * a parent CtrlCommon whenever they change.
 */
using CefSharp;
using LorreNor;
using SolveZa.Base;
using SolveZa.CommonControls;
using SolveZa.ReportForm;
using SolveZa.Service;
using DalsaVexDataIO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SolveZa.QuoteMain
{
    /// <summary>
    /// 板块监测
    /// </summary>
    class QM_BlockMonitor : QuoteControlBase
    {
        /// <summary>
        /// Panel now in Charts and given the middle area; replaced only in OnContainerTypeChanged.
        /// </summary>
        private QuoteControlBase _CurrentContainer;
        /// <summary>
        /// Panels already built, keyed by the tab Id exactly as passed to OnContainerTypeChanged,
        /// so each panel is created once and reused when its tab is chosen again.
        /// </summary>
        private Dictionary<string, QuoteControlBase> _Containers;
        private List<TabData> _HTabData;//HTabContainerNew标签数据
        private List<TabData> _HButtonData;//HButtonContainer按钮数据
        private List<TabData> _HTabBlockTypeData;//HTabBlockBarContainer板块类型标签数据
        private HTabContainerNew _HTabContainer; //标签容器
        private HTabContainerNew _HButtonContainer; //操作按钮容器
        private HTabContainerNew _HTabBlockBarContainer; //板块栏容器
        /// <summary>
        /// Area below the top strips given to the current panel; recomputed in SetClientRectangle.
        /// </summary>
        private Rectangle _MiddleContainerRectangle;//中间容器矩形区域
        private ContextMenuStrip _CMSetIndex;//右键菜单[设置指标]
        private ContextMenuStrip _CMExport;//右键菜单[导出]

        //co-param
        private string _BlockType = string.Empty;
        /// <summary>
        /// Id of the active top tab; written only by the ContainerType setter, and it starts empty,
        /// so the first assignment always differs.
        /// </summary>
        private string _ContainerType = string.Empty;
        /// <summary>
        /// Selected sector code and selected element code; tab and category switches reset both to
        /// 0.
        /// </summary>
        private int _BlockCodeSelected;
        private int _StockCodeSelected;
        /// <summary>
        /// Serial numbers read by ContainerLoadIn and applied once in ShowCurrentCtrlCommon;
        /// ContainerLoadIn zeroes them again before it returns.
        /// </summary>
        private int _BlockSerialNumber;
        private int _StockSerialNumber;
        /// <summary>
        /// The setter resolves the value to a tab Id case-insensitively, selecting tab 0 when
        /// nothing matches, and moves the tab strip with SetIndexOnly. It then updates the button
        /// state and switches panels when the resolved Id differs from the stored one. Example:
        /// with "" stored, "MarketQuotation" matches "marketQuotation" at index 0, so
        /// OnContainerTypeChanged("marketQuotation", "") runs and "marketQuotation" is stored.
        /// </summary>
        private string ContainerType
        {
            get { return _ContainerType; }
            set
            {
                // Repeating the current tab in any casing does nothing, e.g. "MarketQuotation"
                // when "marketQuotation" is stored.
                if (!_ContainerType.Equals(value, StringComparison.OrdinalIgnoreCase))
                {
                    TabData tabData = null;
                    foreach (TabData item in _HTabData)
                    {
                        if (item.Id.Equals(value, StringComparison.OrdinalIgnoreCase))
                        {
                            tabData = item;
                            break;
                        }
                    }

                    if (tabData != null)
                    {
                        _HTabContainer.SetIndexOnly(tabData.Index);
                    }
                    else
                    {
                        // An unknown Id falls back to the first tab instead of leaving the strip
                        // unchanged.
                        _HTabContainer.SetIndexOnly(0);
                    }

                    SetHButtonEnableState();

                    // This compares the resolved Id, not the value, so an unknown value that falls
                    // back to tab 0 switches panels only when tab 0 is not already current.
                    if (_ContainerType != _HTabData[_HTabContainer.ActiveIndex].Id)
                    {
                        // This runs before the field is updated, so oldId still names the previous
                        // panel that has to be stopped.
                        OnContainerTypeChanged(_HTabData[_HTabContainer.ActiveIndex].Id, _ContainerType);
                        _ContainerType = _HTabData[_HTabContainer.ActiveIndex].Id;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the panel for newId from the cache, or builds it and wires its events. An Id
        /// without a case leaves ctl null, and nothing changes. If a panel is available, the old
        /// panel is stopped, unsubscribed and removed from Charts, and the new one is started and
        /// added. The bottom category strip is then moved between this control and the panel, and
        /// the layout is redone.
        /// </summary>
        private void OnContainerTypeChanged(string newId, string oldId)
        {
            QuoteControlBase ctl = null;
            // TryGetValue leaves ctl null on a miss, which sends control into the build branch.
            _Containers.TryGetValue(newId, out ctl);
            if (ctl == null)
            {
                try
                {
                    // Lowercasing lets the camelCase Ids from _HTabData match these cases.
                    switch (newId.ToLower())
                    {
                        case "marketquotation":
                            // The market-quote panel receives the category strip itself.
                            ctl = new QM_BlockMonitorMarketQuote(_HTabBlockBarContainer);
                            break;
                        case "positionchange":
                            ctl = new CodeListPositionChangeReportContainer(MarketType.M_Sector, ReportConfigDefines.ST_Index, ReportConfigDefines.Rep_PositionChange, true, true);//增仓排名
                            break;
                        case "moneyflow":
                            ctl = new CodeListMoneyFlowReportContainer(MarketType.M_Sector, ReportConfigDefines.ST_Index, ReportConfigDefines.Rep_MoneyFlow, true, true);//资金流向
                            break;
                        case "ddedecision":
                            ctl = new CodeListDDEReportContainer(MarketType.M_Sector, ReportConfigDefines.ST_Index, ReportConfigDefines.Rep_DDEDecision, true, true);//DDE决策
                            break;
                    }
                    // The market-quote panel raises separate selection events for its sector list
                    // and its element list. Report panels raise one code event and one export
                    // event.
                    if (ctl != null)
                    {
                        //注册事件
                        if (ctl is QM_BlockMonitorMarketQuote)
                        {
                            ((QM_BlockMonitorMarketQuote)ctl).BlockIndexCodeSelectChanged += QM_BlockMonitor_BlockIndexCodeSelectChanged;
                            ((QM_BlockMonitorMarketQuote)ctl).BlockElementCodeSelectChanged += QM_BlockMonitor_BlockElementCodeSelectChanged;
                            ((QM_BlockMonitorMarketQuote)ctl).ExportIndexReportData += QM_BlockMonitor_ExportIndexReportData;
                        }
                        else if (ctl is ReportFormContainer)
                        {
                            ((ReportFormContainer)ctl).SetMenuHelperStrip(MenuHelper.Model_1);
                            //代码通知
                            ((ReportFormContainer)ctl).CodeSelectChanged += _ReportContainer_CodeSelectChanged;
                            //导出
                            ((ReportFormContainer)ctl).ExportData += QM_BlockMonitor_ExportData;
                        }

                        // The new panel shares this control's ParentControl.
                        ctl.ParentControl = ParentControl;
                        _Containers[newId] = ctl;
                    }
                }
                catch (Exception err)
                {
                    // A constructor that throws is logged and leaves ctl null, so the current
                    // panel keeps running.
                    LogUtilities.LogMessage(err.ToString());
                }
            }
            if (ctl != null)
            {
                QuoteControlBase cctl = null;
                // On the first load oldId is empty, so no old panel is found and nothing is
                // stopped.
                _Containers.TryGetValue(oldId, out cctl);
                if (cctl != null)
                {
                    cctl.StopWorkThread();
                    cctl.CancelSubscribeData();
                    Charts.Remove(cctl);
                }
                _CurrentContainer = ctl;
                ctl.StartWorkThread();
                Charts.Add(ctl);
                if (_CurrentContainer is QM_BlockMonitorMarketQuote)
                {
                    // The market-quote panel got the category strip in its constructor, so the
                    // strip leaves this control's Charts. ActiveHTabBlockBar is called only when
                    // the strip was here, which is after a report panel has been shown. On the
                    // very first show the strip was never added.
                    if (Charts.Contains(_HTabBlockBarContainer))
                    {
                        Charts.Remove(_HTabBlockBarContainer);
                        ((QM_BlockMonitorMarketQuote)_CurrentContainer).ActiveHTabBlockBar();
                    }
                }
                else
                {
                    // Report panels leave the category strip to this control, and
                    // SetClientRectangle places it under the middle area.
                    if (!Charts.Contains(_HTabBlockBarContainer))
                    {
                        Charts.Add(_HTabBlockBarContainer);
                    }
                }
                // The layout has to be redone because the middle height depends on which kind of
                // panel is current.
                SetClientRectangle();
            }
        }

        /// <summary>
        /// Export request raised by a report panel; it acts only while a report panel is current
        /// and names the file with BuildExportFileName.
        /// </summary>
        private void QM_BlockMonitor_ExportData(object sender, EventArgs e)
        {
            if (_CurrentContainer is ReportFormContainer)
            {
                ((ReportFormContainer)_CurrentContainer).ExportDataToExcel(BuildExportFileName());
            }
        }

        /// <summary>
        /// Export request raised by the market-quote panel; it uses the same file name built from
        /// the category and the tab.
        /// </summary>
        private void QM_BlockMonitor_ExportIndexReportData(object sender, EventArgs e)
        {
            if (_CurrentContainer is QM_BlockMonitorMarketQuote)
            {
                ((QM_BlockMonitorMarketQuote)_CurrentContainer).ExportDataToExcel(BuildExportFileName());
            }
        }

        /// <summary>
        /// Order matters: the lists must exist before the strips read their captions, and the
        /// ContainerType setter later indexes _HTabData.
        /// </summary>
        public QM_BlockMonitor()
        {
            _Containers = new Dictionary<string, QuoteControlBase>(0);
            InitTabData();
            InitContainers();
            InitMenuStripItems();
        }

        private void InitTabData()
        {
            // Each Index must equal its position in the list, because handlers index _HTabData by
            // the strip's active index and the setter selects tabs by Index. The Ids lowercased
            // must match the switch in OnContainerTypeChanged.
            _HTabData = new List<TabData>(4);
            TabData marketQuote = new TabData { Index = 0, Id = "marketQuotation", Name = "板块监测" };//板块监测
            TabData positionChange = new TabData { Index = 1, Id = "positionChange", Name = "增仓排名" };//增仓排名
            TabData moneyFlow = new TabData { Index = 2, Id = "moneyFlow", Name = "资金流向" };//资金流向
            TabData ddeDecision = new TabData { Index = 3, Id = "ddeDecision", Name = "DDE决策" };//DDE决策

            _HTabData.Add(marketQuote);
            _HTabData.Add(positionChange);
            _HTabData.Add(moneyFlow);
            _HTabData.Add(ddeDecision);

            //按钮数据
            _HButtonData = new List<TabData>(2);
            // Order matters: SetHButtonEnableState toggles element 0 (setIndex), and the click
            // handler maps a button's Index to these Ids.
            TabData setIndexData = new TabData { Index = 0, Id = "setIndex", Name = "设置指标" };//设置指标
            TabData exportData = new TabData { Index = 1, Id = "export", Name = "导出" };//导出

            _HButtonData.Add(setIndexData);
            _HButtonData.Add(exportData);

            //板块类型数据
            _HTabBlockTypeData = new List<TabData>(4);
            // These Ids map to block types in ResetIndexMarketQuoteCodeList; the Names become part
            // of export file names.
            TabData allData = new TabData { Index = 0, Id = "allBlock", Name = "全部板块" };//全部板块
            TabData industryData = new TabData { Index = 1, Id = "industryBlock", Name = "行业板块" };//行业板块
            TabData conceptionData = new TabData { Index = 2, Id = "conceptionBlock", Name = "概念板块" };//概念板块
            TabData areaData = new TabData { Index = 3, Id = "areaBlock", Name = "地区板块" };//地区板块

            _HTabBlockTypeData.Add(allData);
            _HTabBlockTypeData.Add(industryData);
            _HTabBlockTypeData.Add(conceptionData);
            _HTabBlockTypeData.Add(areaData);
        }

        /// <summary>
        /// Builds the three strips and hooks their events. Only the top and button strips join
        /// Charts here; the category strip joins only while a report panel is current.
        /// </summary>
        private void InitContainers()
        {
            _HTabContainer = new HTabContainerNew();
            _HTabContainer.TabButtonStyle = HTabContainerNew.TABNEWSTYLE.TAB_CERTAINSTYLE;
            _HTabContainer.ActiveChangedHandle += _HTabContainer_ActiveChangedHandle;//标签页切换事件

            //初始HTableContainer
            Init_HTableContainer();

            _HButtonContainer = new HTabContainerNew();
            _HButtonContainer.ButtonClick += _HButtonContainer_ButtonClick;//按钮点击事件

            Init_HButtonContainer();

            //板块标签栏
            _HTabBlockBarContainer = new HTabContainerNew();
            _HTabBlockBarContainer.TabButtonStyle = HTabContainerNew.TABNEWSTYLE.TAB_CERTAINSTYLE;
            _HTabBlockBarContainer.ActiveChangedHandle += _HTabBlockBarContainer_ActiveChangedHandle;//板块标签容器页切换事件

            Init_HTabBlockBarContainer();

            Charts.Add(_HTabContainer);
            Charts.Add(_HButtonContainer);
        }

        /// <summary>
        /// 初始HTabContainer
        /// </summary>
        private void Init_HTableContainer()
        {
            //添加按钮
            List<HButtonItemContainerBase> btns = new List<HButtonItemContainerBase>(_HTabData.Count);
            // One caption per tab in list order, so caption i corresponds to _HTabData[i].
            for (int i = 0; i < _HTabData.Count; i++)
            {
                HButtonItemTabContainer btn = new HButtonItemTabContainer();
                btn.Text = _HTabData[i].Name;
                btns.Add(btn);
            }
            
            _HTabContainer.SetTabCaption(btns.ToArray());
            // Each tab is 82 px wide, scaled for DPI.
            _HTabContainer.TabItemWidth = QuoteFontManager.Caculate_Dpi_PX(82);// 设置每个按钮的宽度
        }

        /// <summary>
        /// 初始HButtonContainer
        /// </summary>
        private void Init_HButtonContainer()
        {
            List<HButtonItemContainer> btns = new List<HButtonItemContainer>(_HButtonData.Count);
            foreach (TabData item in _HButtonData)
            {
                HButtonItemContainer btn = new HButtonItemContainer();
                btn.Text = item.Name;
                // The first button gets a leading separator and the last loses its trailing one;
                // with two buttons each branch matches exactly one of them.
                if (item == _HButtonData[0])
                {
                    btn.DrawForeSpliterLine = true;
                }
                if (item == _HButtonData[_HButtonData.Count - 1])
                {
                    btn.DrawBackSpliterLine = false;
                }
                btns.Add(btn);
            }

            _HButtonContainer.HasMoreButton = false;
            _HButtonContainer.SetTabCaption(btns.ToArray());
            _HButtonContainer.TabItemWidth = QuoteFontManager.Caculate_Dpi_PX(82);
        }

        /// <summary>
        /// 初始化板块栏容器
        /// </summary>
        private void Init_HTabBlockBarContainer()
        {
            //添加按钮
            List<HButtonItemContainerBase> btns = new List<HButtonItemContainerBase>(_HTabBlockTypeData.Count);
            // Captions follow _HTabBlockTypeData order, so the active index maps straight to a
            // category Id.
            for (int i = 0; i < _HTabBlockTypeData.Count; i++)
            {
                HButtonItemTabContainer btn = new HButtonItemTabContainer();
                btn.Text = _HTabBlockTypeData[i].Name;
                btns.Add(btn);
            }
            _HTabBlockBarContainer.HasHideButton = false;
            _HTabBlockBarContainer.SetTabCaption(btns.ToArray());
            _HTabBlockBarContainer.TabItemWidth = QuoteFontManager.Caculate_Dpi_PX(82);
        }

        #region Container Events
        /// <summary>
        /// Ignores a click on the tab that is already current. Otherwise it clears both selected
        /// codes, because they belong to the previous panel, and switches panels through the
        /// setter. It then pushes the new state with pushStack true and reloads the panel,
        /// requesting data only while the parent CtrlCommon is active.
        /// </summary>
        private void _HTabContainer_ActiveChangedHandle(int old, int active)
        {
            if (ContainerType.Equals(_HTabData[active].Id, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            _BlockCodeSelected = 0;
            _StockCodeSelected = 0;
            // The setter calls SetIndexOnly with the index the strip already holds, then stops the
            // old panel and starts the new one.
            ContainerType = _HTabData[active].Id;
            //在页面切换事件的End
            UpdateParamsStack(true);
            ShowCurrentCtrlCommon(ParentControl is CtrlCommon && ((CtrlCommon)ParentControl).Active);
        }

        /// <summary>
        /// Maps the clicked button's Index into _HButtonData. Set-index always opens its menu 18 px
        /// below the button's top. Export opens a menu on the market-quote panel, which has sector
        /// and element tables, and exports directly from a report panel.
        /// </summary>
        private void _HButtonContainer_ButtonClick(object sender, MouseEventArgs e)
        {
            HButtonItemContainer btn = (HButtonItemContainer)sender;
            if (_HButtonData == null || _HButtonData.Count == 0)
            {
                return;
            }
            string key = _HButtonData[((HButtonItemContainer)sender).Index].Id;
            if (key.Equals("setIndex", StringComparison.OrdinalIgnoreCase))
            {
                //显示右键菜单[设置指标]
                _CMSetIndex.Show(ParentControl, new Point(btn.ClientRectangle.X, btn.ClientRectangle.Y + 18));
            }
            else if (key.Equals("export", StringComparison.OrdinalIgnoreCase))
            {
                if (_CurrentContainer is QM_BlockMonitorMarketQuote)
                {
                    //显示右键菜单[导出]
                    _CMExport.Show(ParentControl, new Point(btn.ClientRectangle.X, btn.ClientRectangle.Y + 18));
                }
                else if (_CurrentContainer is ReportFormContainer)
                {
                    ((ReportFormContainer)_CurrentContainer).ExportDataToExcel(BuildExportFileName());
                }
            }
        }

        /// <summary>
        /// 设置HButtonContainer容器按钮的可用状态
        /// </summary>
        private void SetHButtonEnableState()
        {
            // Works only when the strip holds exactly two HButtonItemContainer items. Only the
            // first (set-index) button changes: enabled with the theme text color on the
            // market-quote tab, disabled and gray on every other tab.
            if (_HButtonContainer.ListTabButtonContainer.Count == 2)
            {
                if (!(_HButtonContainer.ListTabButtonContainer[0] is HButtonItemContainer) || !(_HButtonContainer.ListTabButtonContainer[1] is HButtonItemContainer))
                {
                    return;
                }
                if (_HTabData[_HTabContainer.ActiveIndex].Id.Equals("marketQuotation", StringComparison.OrdinalIgnoreCase))
                {
                    (_HButtonContainer.ListTabButtonContainer[0] as HButtonItemContainer).Enable = true;
                    (_HButtonContainer.ListTabButtonContainer[0] as HButtonItemContainer).NormalTextColor = ColorThemeManager.CurrentColorTheme.CommonTextColor;
                }
                else
                {
                    (_HButtonContainer.ListTabButtonContainer[0] as HButtonItemContainer).Enable = false;
                    (_HButtonContainer.ListTabButtonContainer[0] as HButtonItemContainer).NormalTextColor = Color.Gray;
                }
                // Repaints the button strip so the new color shows.
                InvalidateRegion(_HButtonContainer);
            }
        }

        /// <summary>
        /// A category change clears both selected codes and takes the new category Id by the
        /// strip's index. It then pushes the state with pushStack true and reloads the current
        /// panel with that category's code list.
        /// </summary>
        private void _HTabBlockBarContainer_ActiveChangedHandle(int old, int active)
        {
            _BlockCodeSelected = 0;
            _StockCodeSelected = 0;
            _BlockType = _HTabBlockTypeData[active].Id;
            //在页面切换事件的End
            UpdateParamsStack(true);
            ShowCurrentCtrlCommon(ParentControl is CtrlCommon && ((CtrlCommon)ParentControl).Active);
        }

        /// <summary>
        /// Selection changes call UpdateParamsStack(false), while tab and category switches pass
        /// true.
        /// </summary>
        private void QM_BlockMonitor_BlockIndexCodeSelectChanged(int codeSelect)
        {
            _BlockCodeSelected = codeSelect;
            UpdateParamsStack(false);
        }

        private void QM_BlockMonitor_BlockElementCodeSelectChanged(int codeSelect)
        {
            _StockCodeSelected = codeSelect;
            UpdateParamsStack(false);
        }

        /// <summary>
        /// Report panels have one list, so their selection is kept as the stock code.
        /// </summary>
        private void _ReportContainer_CodeSelectChanged(int codeSelect)
        {
            _StockCodeSelected = codeSelect;
            UpdateParamsStack(false);
        }
        #endregion

        /// <summary>
        /// 初始全部右键菜单
        /// </summary>
        private void InitMenuStripItems()
        {
            // Both menus use the Tags "BlockIndex" and "BlockElement"; the click handlers branch
            // on Tag, not on the caption text.
            _CMSetIndex = new ContextMenuStrip();
            ToolStripMenuItem indexItem = new ToolStripMenuItem("板块设置");
            indexItem.Tag = "BlockIndex";
            indexItem.Click += _CMSetIndexMenu_Click;
            _CMSetIndex.Items.Add(indexItem);

            ToolStripMenuItem stockItem = new ToolStripMenuItem("成分设置");
            stockItem.Tag = "BlockElement";
            stockItem.Click += _CMSetIndexMenu_Click;
            _CMSetIndex.Items.Add(stockItem);

            
            _CMExport = new ContextMenuStrip();
            ToolStripMenuItem indexExportItem = new ToolStripMenuItem("板块导出");
            indexExportItem.Tag = "BlockIndex";
            indexExportItem.Click += _CMExportMenu_Click;
            _CMExport.Items.Add(indexExportItem);

            ToolStripMenuItem stockExportItem = new ToolStripMenuItem("成分导出");
            stockExportItem.Tag = "BlockElement";
            stockExportItem.Click += _CMExportMenu_Click;
            _CMExport.Items.Add(stockExportItem);
        }

        /// <summary>
        /// 右键菜单[设置板块指标|设置成分股指标]的点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _CMSetIndexMenu_Click(object sender, EventArgs e)
        {
            // The Tag picks which grid to configure on the market-quote panel; a report panel has
            // one grid, so the Tag is not passed to it.
            string type = (sender as ToolStripMenuItem).Tag.ToString();
            if (type.Equals("BlockIndex", StringComparison.OrdinalIgnoreCase)
                || type.Equals("BlockElement", StringComparison.OrdinalIgnoreCase))
            {
                if (_CurrentContainer is QM_BlockMonitorMarketQuote)
                {
                    ((QM_BlockMonitorMarketQuote)_CurrentContainer).OpenSetGridColumnForm(type);
                }
                else if (_CurrentContainer is ReportFormContainer)
                {
                    ((ReportFormContainer)_CurrentContainer).OpenSetGridColumnForm();
                }
            }
        }
        /// <summary>
        /// 右键菜单[导出板块|导出成分]的点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _CMExportMenu_Click(object sender, EventArgs e)
        {
            // Sector export uses the built file name, and element export passes the literal
            // "BlockElement". This menu is shown only while the market-quote panel is current.
            string type = (sender as ToolStripMenuItem).Tag.ToString();
            if (type.Equals("BlockIndex", StringComparison.OrdinalIgnoreCase))
            {
                if (_CurrentContainer is QM_BlockMonitorMarketQuote)
                {
                    ((QM_BlockMonitorMarketQuote)_CurrentContainer).ExportDataToExcel(BuildExportFileName());
                }
            }
            else if (type.Equals("BlockElement", StringComparison.OrdinalIgnoreCase))
            {
                if (_CurrentContainer is QM_BlockMonitorMarketQuote)
                {
                    ((QM_BlockMonitorMarketQuote)_CurrentContainer).ExportDataToExcel("BlockElement");
                }
            }
        }

        /// <summary>
        /// 设置HTabBlockBarContainer容器的ActiveIndex
        /// </summary>
        private void SetHTabBlockBarContainerActiveIndex()
        {
            // Moves the category strip to the tab whose Id matches _BlockType case-insensitively,
            // or to tab 0 when none matches.
            TabData tabData = null;
            foreach (TabData item in _HTabBlockTypeData)
            {
                if (item.Id.Equals(_BlockType, StringComparison.OrdinalIgnoreCase))
                {
                    tabData = item;
                    break;
                }
            }

            if (tabData != null)
            {
                _HTabBlockBarContainer.SetIndexOnly(tabData.Index);
            }
            else
            {
                _HTabBlockBarContainer.SetIndexOnly(0);
            }
        }

        /// <summary>
        /// Pushes the stored state into the current panel. The market-quote panel gets the category
        /// with its code list, both selected codes and both serial numbers. A report panel gets the
        /// code list, the stock code and the block serial number when it is non-negative. When
        /// request is true, data is requested and then subscribed.
        /// </summary>
        private void ShowCurrentCtrlCommon(bool request)
        {
            if (_CurrentContainer is QM_BlockMonitorMarketQuote)
            {
                QM_BlockMonitorMarketQuote view = (QM_BlockMonitorMarketQuote)_CurrentContainer;
                view.SetBlockTypeAndIndexMarketQuoteCodeList(_BlockType, ResetIndexMarketQuoteCodeList(_BlockType));
                view.BlockIndexSelectedCode = _BlockCodeSelected;
                view.BlockElementSelectedCode = _StockCodeSelected;
                view.SetSerialNumber(_BlockSerialNumber, _StockSerialNumber);
            }
            else if (_CurrentContainer is ReportFormContainer)
            {
                ReportFormContainer view = (ReportFormContainer)_CurrentContainer;
                view.SetReportSectorElement(ResetIndexMarketQuoteCodeList(_BlockType));
                view.SelectedCode = _StockCodeSelected;
                if (_BlockSerialNumber >= 0)
                {
                    view.SetSerialNumber(_BlockSerialNumber);
                } 
            }

            if (request)
            {
                _CurrentContainer.RequestData();
                _CurrentContainer.SubscribeData();
            }
        }

        /// <summary>
        /// 根据板块类型获取对应的码表列表
        /// </summary>
        private List<int> ResetIndexMarketQuoteCodeList(string blockType)
        {
            // Lowercasing lets the camelCase category Ids match these cases; "allblock" maps to
            // BT_Unkown.
            switch (blockType.ToLower())
            {
                case "allblock":
                    return Dc.GetBlockItems(EnumBlockType.BT_Unkown);

                case "industryblock":
                    return Dc.GetBlockItems(EnumBlockType.BT_Industry);

                case "conceptionblock":
                    return Dc.GetBlockItems(EnumBlockType.BT_Concept);

                case "areablock":
                    return Dc.GetBlockItems(EnumBlockType.BT_Region);

                default:
                    // An unknown category yields a new empty list, not null.
                    return new List<int>();
            }
        }

        #region Override Methods
        /// <summary>
        /// Restores state from param, using the same case-sensitive keys that UpdateParamsStack
        /// writes; a missing key falls back to a default. Convert.ToInt32 accepts both the string
        /// codes and the int serial numbers stored there. _BlockType is set before ContainerType,
        /// whose setter may build and start a panel. The category strip is then synced, the state
        /// is applied, and the serial numbers are zeroed so they apply to this load only.
        /// </summary>
        public override void ContainerLoadIn(Hashtable param)
        {
            if (param.ContainsKey("blockid"))
            {
                _BlockType = (string)param["blockid"];
            }
            else
            {
                _BlockType = _HTabBlockTypeData[0].Id;
            }

            if (param.ContainsKey("reporttype"))
            {
                ContainerType = (string)param["reporttype"];
            }
            else
            {
                // The setter matches this case-insensitively to "marketQuotation", tab 0.
                ContainerType = "MarketQuotation"; //默认值
            }

            if (param.ContainsKey("blockCodeSelected"))
            {
                _BlockCodeSelected = Convert.ToInt32(param["blockCodeSelected"]);
            }
            else
            {
                _BlockCodeSelected = 0;//默认值
            }

            if (param.ContainsKey("stockCodeSelected"))
            {
                _StockCodeSelected = Convert.ToInt32(param["stockCodeSelected"]);
            }
            else
            {
                _StockCodeSelected = 0;//默认值
            }

            if (param.ContainsKey("blockserialnumber"))
            {
                _BlockSerialNumber = Convert.ToInt32(param["blockserialnumber"]);
            }
            else
            {
                _BlockSerialNumber = 0;
            }

            if (param.ContainsKey("stockserialnumber"))
            {
                _StockSerialNumber = Convert.ToInt32(param["stockserialnumber"]);
            }
            else
            {
                _StockSerialNumber = 0;
            }

            // Skipped only when a stored "blockid" is empty, since the setter always leaves a tab
            // Id.
            if (!string.IsNullOrEmpty(_BlockType) && !string.IsNullOrEmpty(ContainerType))
            {
                SetHTabBlockBarContainerActiveIndex();
                ShowCurrentCtrlCommon(ParentControl is CtrlCommon && ((CtrlCommon)ParentControl).Active);
                // This also covers a reload of the same tab, where the setter did not switch and
                // so did not start the worker thread.
                _CurrentContainer.StartWorkThread();
            }

            _BlockSerialNumber = 0;
            _StockSerialNumber = 0;
        }

        /// <summary>
        /// Stops only the current panel; panels switched away from were already stopped and
        /// unsubscribed in OnContainerTypeChanged.
        /// </summary>
        public override void ContainerLoadOut()
        {
            _CurrentContainer.StopWorkThread();
            _CurrentContainer.CancelSubscribeData();
        }
        #endregion

        #region Override Events
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The layout is recomputed after the base handler has processed the new size.
            SetClientRectangle();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Skipped while the control has no area. Example, if the scale leaves values unchanged and
        /// ClientRectangle is (0,0,800,600): the tab strip gets 636x20 and the button strip 164x20
        /// at x 636. With the market-quote panel the middle area is 800x580. With a report panel it
        /// is 800x560, and the category strip sits at y 580, 20 high.
        /// </summary>
        private void SetClientRectangle()
        {
            if (ClientRectangle.Width == 0 || ClientRectangle.Height == 0)
            {
                return;
            }
            _HTabContainer.ClientRectangle = new Rectangle(ClientRectangle.Left, ClientRectangle.Top,
                ClientRectangle.Width - QuoteFontManager.Caculate_Dpi_PX(164), QuoteFontManager.Caculate_Dpi_PX(20));
            _HButtonContainer.ClientRectangle = new Rectangle(_HTabContainer.Right, ClientRectangle.Top,
                QuoteFontManager.Caculate_Dpi_PX(164), QuoteFontManager.Caculate_Dpi_PX(20));
            
            if (_CurrentContainer is QM_BlockMonitorMarketQuote)
            {
                _MiddleContainerRectangle = new Rectangle(ClientRectangle.Left, _HTabContainer.Bottom,
                    ClientRectangle.Width, ClientRectangle.Height - _HTabContainer.Height);
            }
            else
            {
                _MiddleContainerRectangle = new Rectangle(ClientRectangle.Left, _HTabContainer.Bottom,
                    ClientRectangle.Width, ClientRectangle.Height - _HTabContainer.Height - QuoteFontManager.Caculate_Dpi_PX(20));

                // The width here is the control's Width, not ClientRectangle.Width.
                _HTabBlockBarContainer.ClientRectangle = new Rectangle(ClientRectangle.Left, _MiddleContainerRectangle.Bottom, Width, QuoteFontManager.Caculate_Dpi_PX(20));
            }

            if (_CurrentContainer != null)
            {
                _CurrentContainer.ClientRectangle = _MiddleContainerRectangle;
            }
        }
        
        /// <summary>
        /// 更新栈缓存
        /// </summary>
        private void UpdateParamsStack(bool pushStack)
        {
            Hashtable coParam = new Hashtable();
            coParam.Add("blockid", _BlockType);
            coParam.Add("reporttype", ContainerType);
            coParam.Add("blockCodeSelected", _BlockCodeSelected.ToString());
            coParam.Add("stockCodeSelected", _StockCodeSelected.ToString());
            if (_CurrentContainer is QM_BlockMonitorMarketQuote)
            {
                QM_BlockMonitorMarketQuote view = (QM_BlockMonitorMarketQuote)_CurrentContainer;
                if (view.BlockSerialNumber >= 0)
                {
                    coParam.Add("blockserialnumber", view.BlockSerialNumber);
                }
                if (view.StockSerialNumber >= 0)
                {
                    coParam.Add("stockserialnumber", view.StockSerialNumber);
                }  
            }
            else if (_CurrentContainer is ReportFormContainer)
            {
                ReportFormContainer view = (ReportFormContainer)_CurrentContainer;
                if (view.SerialNumber >= 0)
                {
                    coParam.Add("blockserialnumber", view.SerialNumber);
                }
            }
            if (ParentControl is CtrlCommon)
            {
                ((CtrlCommon)ParentControl).UpdateParamsStack(pushStack, coParam);
            }
        }

        /// <summary>
        /// 构建导出文件名
        /// </summary>
        /// <returns></returns>
        private string BuildExportFileName()
        {
            // Names come from the active category tab and the active top tab, e.g. "全部板块" and
            // "板块监测" give "全部板块-板块监测".
            string fileSuffix1 = _HTabBlockTypeData[_HTabBlockBarContainer.ActiveIndex].Name;//板块分类名
            string fileSuffix2 = _HTabData[_HTabContainer.ActiveIndex].Name;//当前标签页
            return string.Format("{0}-{1}", fileSuffix1, fileSuffix2);
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Clears the tab lists, disposes both menus, and disposes every cached panel except the
        /// current one before calling the base Dispose.
        /// </summary>
        public override void Dispose()
        {
            _HTabData.Clear();
            _HButtonData.Clear();
            _HTabBlockTypeData.Clear();

            _CMSetIndex.Dispose();
            _CMExport.Dispose();

            foreach (var item in _Containers.Values)
            {
                if (item != _CurrentContainer)
                {
                    item.Dispose();
                }
            }
            _Containers.Clear();

            base.Dispose();
        }
        #endregion
    }
}

/*
 * Hosts a quote page for the user's own stock blocks. A top tab strip picks the report view that
 * fills the middle area, a button strip to its right offers column setup, Excel export and a sync
 * dialog, and a bottom tab bar picks the block whose stocks are listed. Block and tab changes go
 * through the BlockID and ContainerType setters, which rebuild the tabs, select the matching one
 * and, through OnContainerTypeChanged, create or reuse a cached child view and swap it into
 * Charts. ShowCurrentCtrlCommon then passes the block ID, selected code and sort state to that
 * view, and requests and subscribes data when the parent CtrlCommon is active. UpdateParamsStack
 * writes this state into a Hashtable for the parent's parameter stack, and ContainerLoadIn reads
 * the same keys back, so the key names on both sides must stay in step.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

using LorreNor;
using DalsaVexDataIO;
using DalsaVexDataCore;
using SolveZa.CommonControls;
using SolveZa.ReportForm;
using SolveZa.Base;
using SolveZa.SectorCtrl;

namespace SolveZa.QuoteMain
{
    /// <summary>
    /// 自选操盘.
    /// </summary>
    internal class QM_CustHoldStock : QuoteControlBase
    {
        /// <summary>
        /// Config name returned by DataCenterCore.GetQuoteReqortsHTableConfig for the current
        /// block; the BlockID setter rebuilds the top tabs only when this name changes.
        /// </summary>
        private string _HTabConfigName = string.Empty;
        /// <summary>
        /// Backing field of BlockID; it starts empty, so the first assignment of a non-empty ID
        /// passes the change check in the setter.
        /// </summary>
        private string _BlockID = string.Empty;
        private string _BlockName = string.Empty;
        /// <summary>
        /// Backing field of ContainerType, holding the Id of the active top tab; starting empty
        /// makes the first assignment create and show the first child view.
        /// </summary>
        private string _ContainerType = string.Empty;

        /// <summary>
        /// Sort column restored from the parameter stack by ContainerLoadIn and applied by
        /// ShowCurrentCtrlCommon; it is cleared at the end of ContainerLoadIn, so a restored sort
        /// is applied during that load only.
        /// </summary>
        private string _SortColumn = string.Empty;
        /// <summary>
        /// Sort field and direction handed to QM_MultiStockList.SetSector; they come from the stack
        /// or are read from the outgoing grid view when views are switched.
        /// </summary>
        private LorreNor.FieldIndex _MS_SortFieldIndex = LorreNor.FieldIndex.TradeTime;
        private LorreNor.SortMode _MS_SortMode = LorreNor.SortMode.Ascending;

        /// <summary>
        /// Cache of child views keyed by the tab Id passed to OnContainerTypeChanged, so each view
        /// type is built once and reused on later switches; the dictionary uses the default
        /// case-sensitive comparer.
        /// </summary>
        private Dictionary<string, QuoteControlBase> _Containers;
        /// <summary>
        /// Blocks from Dc.UserBlock as ID and display-name pairs; entry i matches tab i of the
        /// bottom block bar, which the handlers rely on when turning a tab index back into a block
        /// ID.
        /// </summary>
        private List<KeyValuePair<string, string>> _Blocks;
        /// <summary>
        /// Tab definitions of the top strip for the current config name; _HTabContainer.ActiveIndex
        /// is used as an index into this list.
        /// </summary>
        private List<TabData> _HTabData;
        private List<TabData> _HButtonData;
        /// <summary>
        /// Code of the selected stock, kept so it survives navigation through the parameter stack;
        /// zero means no selection and is reset on every block or view change.
        /// </summary>
        private int _SelectedCode;
        private SortMode _SortMode;
        /// <summary>
        /// Serial number restored into the grid view from the stack; reset to zero at the end of
        /// ContainerLoadIn.
        /// </summary>
        private int _SerialNumber;
        private HTabContainerNew _HTabContainer;
        private HTabContainerNew _HButtonContainer;
        /// <summary>
        /// Area under the top strips that is given to the current child view, recomputed in
        /// SetClientRectangle.
        /// </summary>
        private Rectangle _MiddleContainerRectangle;
        private HTabContainerNew _HTabUserBlockBarContainer;
        private QuoteControlBase _CurrentContainer;
        /// <summary>
        /// Tab item used for the "0.U" entry of the block bar; it can switch among block categories
        /// itself and reports that through OnBlockCategoryChanged.
        /// </summary>
        private HButtonItemTabCustHoldStockContainer _custHoldStockBlockButton;
        /// <summary>
        /// Set when a block bar rebuild finds the current block still present; OnBlockSyncSuccess
        /// then refreshes the view once and clears it.
        /// </summary>
        private bool needRefreshBlockElement;
        /// <summary>
        /// True until the first ContainerLoadOut; later loads rebuild the block bar because the
        /// blocks may have changed while the page was hidden.
        /// </summary>
        private bool _ContainerFirstLoadIn = true;

        public QM_CustHoldStock()
        {
            // The cache and the block list must exist before InitContainers, which reads _Blocks
            // to build the block bar.
            _Containers = new Dictionary<string, QuoteControlBase>(0);

            //初始化子块
            _Blocks = Dc.UserBlock;

            //初始化自定义板块按钮
            _custHoldStockBlockButton = new HButtonItemTabCustHoldStockContainer();
            // "0.U" is the key the block bar loops look for to decide which position this button
            // takes.
            _custHoldStockBlockButton.CustHoldStockCategoryID = "0.U";
            _custHoldStockBlockButton.OnBlockCategoryChanged += QM_CustHoldStock_OnBlockCategoryChanged;
            InitContainers();
        }

        /// <summary>
        /// 初始化容器块.
        /// </summary>
        private void InitContainers()
        {
            #region 右请求数据区域
            // Top tab strip choosing the report view; a tab change goes through
            // _HTabContainer_ActiveChangedHandle into the ContainerType setter.
            _HTabContainer = new HTabContainerNew();
            _HTabContainer.TabButtonStyle = HTabContainerNew.TABNEWSTYLE.TAB_CERTAINSTYLE;
            _HTabContainer.ActiveChangedHandle += _HTabContainer_ActiveChangedHandle;
            #endregion
            #region 水平方向按钮区域
            _HButtonContainer = new HTabContainerNew();
            _HButtonContainer.ButtonClick += _HButtonContainer_ButtonClick;
            // The function buttons are loaded once from the fixed "QuoteTabButton_CB" entry,
            // independent of the current block.
            InitHButtonContainer();
            #endregion
            #region 板块选择器
            _HTabUserBlockBarContainer = new HTabContainerNew();
            _HTabUserBlockBarContainer.TabButtonStyle = HTabContainerNew.TABNEWSTYLE.TAB_CERTAINSTYLE;
            // One tab per entry in _Blocks, in the same order, so a tab index can be used directly
            // as an index into _Blocks.
            List<HButtonItemTabContainer> tabCaption = new List<HButtonItemTabContainer>(_Blocks.Count);
            foreach (var kv in _Blocks)
            {
                HButtonItemTabContainer item;
                //自选
                if (kv.Key.Equals("0.U", StringComparison.OrdinalIgnoreCase))
                {
                    //初始化自定义板块按钮
                    _custHoldStockBlockButton.HTable = _HTabUserBlockBarContainer;
                    // For the "0.U" entry the shared custom block button is reused instead of a
                    // new item and is given the bar as its HTable.
                    item = _custHoldStockBlockButton;
                }
                else
                {
                    item = new HButtonItemTabContainer();
                }
                item.Text = kv.Value.ToString();
                tabCaption.Add(item);
            }
            _HTabUserBlockBarContainer.SetTabCaption(tabCaption.ToArray());
            // The first block tab starts active; ContainerLoadIn later moves it to the loaded
            // block.
            _HTabUserBlockBarContainer.ActiveIndex = 0;
            _HTabUserBlockBarContainer.HasHideButton = false;
            _HTabUserBlockBarContainer.HasMoreButton = true;
            _HTabUserBlockBarContainer.HasAddButton = true;
            _HTabUserBlockBarContainer.ActiveChangedHandle += _HTabUserBlockBarContainer_ActiveChangedHandle;
            _HTabUserBlockBarContainer.AddButtonClick += _HTabUserBlockBarContainer_AddButtonClick;
            #endregion
            // Only the two top strips are added to Charts here; the block bar and the child view
            // are added or removed by OnContainerTypeChanged depending on which view is active.
            Charts.Add(_HTabContainer);
            Charts.Add(_HButtonContainer);
        }
        /// <summary>
        /// 板块切换事件.
        /// </summary>
        private void QM_CustHoldStock_OnBlockCategoryChanged(object sender, SectorSelectedEventArgs sectorSelected)
        {
            // The state before the change goes to the parent's stack with pushStack false and the
            // state after it with pushStack true; the same pattern is used by the other navigation
            // handlers.
            UpdateParamsStack(false);
            _SelectedCode = 0;
            // Assigning through the BlockID setter, not the field, may rebuild the top tabs and
            // switch the child view when the new block has another tab config.
            BlockID = sectorSelected.SectorID;
            _BlockName = sectorSelected.SectorName;
            UpdateParamsStack(true);
            // Data is requested only when the parent CtrlCommon is active; otherwise the view only
            // receives its new settings.
            ShowCurrentCtrlCommon(ParentControl is CtrlCommon && ((CtrlCommon)ParentControl).Active);
        }
        /// <summary>
        /// 初始化内容区配置.
        /// </summary>
        private void InitHTableContainer()
        {
            // The top tabs are rebuilt from the tab list of the current config name; _HTabData is
            // replaced, so ActiveIndex values refer to the new list from here on.
            _HTabData = Dc.GetQuoteReportTabData()[_HTabConfigName];

            List<HButtonItemContainerBase> tabCaption = new List<HButtonItemContainerBase>(_HTabData.Count);
            for (int i = 0; i < _HTabData.Count; i++)
            {
                HButtonItemTabContainer item = new HButtonItemTabContainer();
                item.Text = _HTabData[i].Name;
                tabCaption.Add(item);
            }
            _HTabContainer.SetTabCaption(tabCaption.ToArray());
            // Each tab is 82 pixels wide after DPI scaling.
            _HTabContainer.TabItemWidth = QuoteFontManager.Caculate_Dpi_PX(82);
        }
        /// <summary>
        /// 初始化功能区域.
        /// </summary>
        private void InitHButtonContainer()
        {
            _HButtonData = Dc.GetMainQuoteButtonData()["QuoteTabButton_CB"];
            List<HButtonItemContainer> tabCaption = new List<HButtonItemContainer>(_HButtonData.Count);
            foreach (TabData item in _HButtonData)
            {
                HButtonItemContainer itemi = new HButtonItemContainer();
                itemi.Name = item.Id;
                itemi.Text = item.Name;
                // Reference comparisons give the first item a leading splitter line and the last
                // item no trailing one; with a single item both apply to it.
                if (item == _HButtonData[0])
                {
                    itemi.DrawForeSpliterLine = true;
                }
                if (item == _HButtonData[_HButtonData.Count - 1])
                {
                    itemi.DrawBackSpliterLine = false;
                }
                tabCaption.Add(itemi);
            }
            _HButtonContainer.HasMoreButton = false;
            _HButtonContainer.SetTabCaption(tabCaption.ToArray());
            _HButtonContainer.TabItemWidth = QuoteFontManager.Caculate_Dpi_PX(82);
        }
        /// <summary>
        /// 设置功能按钮状态区域.
        /// 行情表才显示设置指数按钮.
        /// </summary>
        private void SetHButtonEnableState()
        {
            // Only the "marketQuotation" tab enables the setIndex button.
            if (_HTabData[_HTabContainer.ActiveIndex].Id.Equals("marketQuotation", StringComparison.OrdinalIgnoreCase))
            {
                _HButtonContainer.SetButtonEnableState("setIndex", true);
            }
            else
            {
                _HButtonContainer.SetButtonEnableState("setIndex", false);
            }
            //表格才会存在报表设置按钮
            //结果改为行情表、主力操盘、概念排行 均存在报表设置按钮
            if (_HTabData[_HTabContainer.ActiveIndex].Id.Equals("marketQuotation", StringComparison.OrdinalIgnoreCase) ||
                 _HTabData[_HTabContainer.ActiveIndex].Id.Equals("positionChange", StringComparison.OrdinalIgnoreCase) ||
                 _HTabData[_HTabContainer.ActiveIndex].Id.Equals("moneyFlow", StringComparison.OrdinalIgnoreCase) ||
                 _HTabData[_HTabContainer.ActiveIndex].Id.Equals("ddeDecision", StringComparison.OrdinalIgnoreCase) ||
                 _HTabData[_HTabContainer.ActiveIndex].Id.Equals("profitForecast", StringComparison.OrdinalIgnoreCase) ||
                 _HTabData[_HTabContainer.ActiveIndex].Id.Equals("financialData", StringComparison.OrdinalIgnoreCase))
            {
                // Export is enabled for the six report Ids in the condition and disabled for any
                // other Id, such as multiStockList.
                _HButtonContainer.SetButtonEnableState("export", true);
            }
            else
            {
                _HButtonContainer.SetButtonEnableState("export", false);
            }
            // Repaints the button strip so the new enable states are drawn.
            InvalidateRegion(_HButtonContainer);
        }
        /// <summary>
        /// ContainerType切换触发事件.
        /// </summary>
        private void _HTabContainer_ActiveChangedHandle(int old, int active)
        {
            // Reselecting the tab that is already shown returns early, so it neither updates the
            // stack nor reloads data.
            if (string.Equals(ContainerType, _HTabData[active].Id, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            UpdateParamsStack(false);
            _SelectedCode = 0;
            // The setter maps the Id to a tab, updates the button states and swaps the child view.
            ContainerType = _HTabData[active].Id;            
            UpdateParamsStack(true);
            ShowCurrentCtrlCommon(ParentControl is CtrlCommon && ((CtrlCommon)ParentControl).Active);
        }
        /// <summary>
        /// 功能区Button点击触发事件.
        /// </summary>
        private void _HButtonContainer_ButtonClick(object sender, MouseEventArgs e)
        {
            // Guards against a click before the button data is loaded.
            if (_HButtonData == null || _HButtonData.Count == 0)
            {
                return;
            }
            // The clicked item's Index maps back into _HButtonData because the items were built
            // from it in the same order.
            string id = _HButtonData[((HButtonItemContainer)sender).Index].Id;
            if (id.Equals("settarget", StringComparison.OrdinalIgnoreCase))
            {
                // Column setup and export are handled only by the market quote and report grid
                // views; for other views these buttons do nothing.
                if (_CurrentContainer is ReportFormContainer)
                {
                    ReportFormContainer container = _CurrentContainer as ReportFormContainer;
                    container.OpenSetGridColumnForm();
                }
                else if (_CurrentContainer is QM_CustHoldStockMarketQuote)
                {
                    QM_CustHoldStockMarketQuote container = _CurrentContainer as QM_CustHoldStockMarketQuote;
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
                else if (_CurrentContainer is QM_CustHoldStockMarketQuote)
                {
                    QM_CustHoldStockMarketQuote container = _CurrentContainer as QM_CustHoldStockMarketQuote;
                    container.ExportDataToExcel();
                }
            }
            else if (id.Equals("syncCustBlock", StringComparison.OrdinalIgnoreCase))//手动同步自选股
            {
                // Opens the terminal setting form on its "UserDataSync" page as a modal dialog and
                // disposes it after it closes.
                CyriTo.TerminalSettingForm form = new CyriTo.TerminalSettingForm("UserDataSync");
                form.ShowDialog();
                form.Dispose();
                form = null;
            }
        }
        /// <summary>
        /// 选中代码改变事件.
        /// </summary>
        private void _ReportContainer_CodeSelectChanged(int codeSelect)
        {
            // A zero code is ignored, so a cleared grid selection does not overwrite the stored
            // code.
            if (codeSelect == 0)
            {
                return;
            }
            _SelectedCode = codeSelect;
            // The new code is written to the current stack state with pushStack false.
            UpdateParamsStack(false);
        }
        /// <summary>
        /// 设置ClientRectangle区域.
        /// </summary>
        private void SetClientRectangle()
        {
            // Layout is skipped while the control has no size, such as before the first resize.
            if (ClientRectangle.Width == 0 || ClientRectangle.Height == 0)
            {
                return;
            }
            // The tab strip takes the width minus 246 scaled pixels and the button strip fills
            // those 246 pixels to its right, both 20 pixels high. If scaling leaves values
            // unchanged and the width is 1000, tabs span 0 to 754 and buttons 754 to 1000.
            _HTabContainer.ClientRectangle = new Rectangle(ClientRectangle.Left, 
                                                            ClientRectangle.Top,
                                                            ClientRectangle.Width - QuoteFontManager.Caculate_Dpi_PX(246), 
                                                            QuoteFontManager.Caculate_Dpi_PX(20));
            _HButtonContainer.ClientRectangle = new Rectangle(_HTabContainer.Right,
                                                            ClientRectangle.Top,
                                                            QuoteFontManager.Caculate_Dpi_PX(246),
                                                            _HTabContainer.Height);

            // The market quote view manages the block bar itself, so it gets everything below the
            // 20-pixel top strip; other views leave 20 more pixels at the bottom for the bar, for
            // example 600 - 40 = 560 pixels of view height at 600.
            if (_CurrentContainer is QM_CustHoldStockMarketQuote)
            {
                _MiddleContainerRectangle = new Rectangle(ClientRectangle.Left,
                                                            _HTabContainer.Bottom,
                                                            ClientRectangle.Width,
                                                            ClientRectangle.Height - QuoteFontManager.Caculate_Dpi_PX(20));
            }
            else
            {
                _MiddleContainerRectangle = new Rectangle(ClientRectangle.Left,
                                                            _HTabContainer.Bottom,
                                                            ClientRectangle.Width,
                                                            ClientRectangle.Height - QuoteFontManager.Caculate_Dpi_PX(40));
                // The block bar sits directly under the middle area and spans the control's Width.
                _HTabUserBlockBarContainer.ClientRectangle = new Rectangle(ClientRectangle.Left,
                                                            _MiddleContainerRectangle.Bottom,
                                                            this.Width,
                                                            QuoteFontManager.Caculate_Dpi_PX(20));
            }

            // Before the first view is created only the strips are laid out.
            if( _CurrentContainer != null )
                _CurrentContainer.ClientRectangle = _MiddleContainerRectangle;
        }
        /// <summary>
        /// 板块标签切换事件.
        /// </summary>
        private void _HTabUserBlockBarContainer_ActiveChangedHandle(int old, int active)
        {
            UpdateParamsStack(false);
            _SelectedCode = 0;
            // The tab index is used as an index into _Blocks, which holds because both were built
            // in the same order.
            BlockID = _Blocks[active].Key;
            UpdateParamsStack(true);
            
            ShowCurrentCtrlCommon(ParentControl is CtrlCommon && ((CtrlCommon)ParentControl).Active);
        }
        /// <summary>
        /// 添加自定义按钮点击事件.
        /// </summary>
        private void _HTabUserBlockBarContainer_AddButtonClick(object sender, EventArgs e)
        {
            // Opens the block manager page in add mode so the user can create a block.
            _AppControlBase.OpenPage("设置自选", "EM://BlockManager?add=1", true);
        }
        /// <summary>
        /// 容器加载.
        /// </summary>
        /// <param name="param">额外参数集合</param>
        public override void ContainerLoadIn(System.Collections.Hashtable param)
        {
            // A passed block ID is used only if it is a quote-module customer block or one of the
            // user's blocks, compared without case; otherwise the load returns early and the page
            // keeps its previous block and view.
            if( param.ContainsKey("blockid"))
            {
                string blockid = (string)param["blockid"];
                if (_Blocks == null)
                    return;
                bool contain = DataCenterCore.IsQuoteModuleCustomerBlock(blockid);
                if (!contain )
                    foreach (KeyValuePair<string, string> kv in _Blocks)
                    {
                        if (kv.Key.Equals(blockid, StringComparison.OrdinalIgnoreCase ))
                        {
                            contain = true;
                            break;
                        }

                    }
                if (contain)
                {
                    BlockID = blockid;
                }
                else
                    return;//如果自选里没有则不作加载
            }
            else
            {
                // Without a block ID the first user block is chosen, which requires _Blocks to be
                // non-empty.
                BlockID = _Blocks[0].Key;
            }
            //非初次加载界面则重置自定义板块栏
            if (!_ContainerFirstLoadIn)
            {
                // On loads after the first the block bar is rebuilt, since blocks may have been
                // added or deleted while the page was hidden.
                RestHTabUserBlockContainer();

                //如果切换至自选，则需要刷新缓存
                BlockService.CurrentCustomBlockID = this.BlockID;
            }

            // MarketQuotation is the default view; the ContainerType setter compares without case,
            // so it matches the "marketQuotation" tab Id.
            if (param.ContainsKey("reporttype"))
                ContainerType = (string)param["reporttype"];
            else
                ContainerType = "MarketQuotation";

            #region 重载历史stack参数
            // These keys are the ones UpdateParamsStack writes, so a back navigation restores the
            // selected code, sort and serial number.
            if (param.ContainsKey("cust_selectedcode"))
            {
                _SelectedCode = Convert.ToInt32(param["cust_selectedcode"]);
            }
            else
            {
                _SelectedCode = 0;
            }

            // Sort keys are removed after reading so they apply to this load only; a missing sort
            // type means ASC, and any value other than ASC in any case gives descending order.
            if (param.ContainsKey("cust_sortcolumn"))
            {
                _SortColumn = (string)param["cust_sortcolumn"];
                param.Remove("cust_sortcolumn");
                string _sorttype = "ASC";
                if (param.ContainsKey("cust_sorttype"))
                {
                    _sorttype = (string)param["cust_sorttype"];
                    param.Remove("cust_sorttype");
                }
                if (_sorttype.ToUpper() == "ASC")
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


            // The serial number key is also removed after reading; without it the serial number
            // starts at zero.
            if (param.ContainsKey("cust_serialnumber"))
            {
                _SerialNumber = Convert.ToInt32(param["cust_serialnumber"]);
                param.Remove("cust_serialnumber");
            }
            else
            {
                _SerialNumber = 0;
            }

            // The multi-stock sort field is parsed by enum name, ignoring case; if parsing throws,
            // the previous sort values stay and the error is swallowed, and the field key is
            // removed in both cases.
            if(param.ContainsKey("cust_ms_sortfiledindex") )
            {
                try
                {
                    _MS_SortFieldIndex = (FieldIndex)Enum.Parse(typeof(FieldIndex), param["cust_ms_sortfiledindex"].ToString(), true);

                    if (param.ContainsKey("cust_ms_sortmode") &&
                        (param["cust_ms_sortmode"].ToString().Equals ("DESC",StringComparison.OrdinalIgnoreCase)) )
                    {
                        _MS_SortMode = LorreNor.SortMode.Descending;
                    }
                    else
                        _MS_SortMode = LorreNor.SortMode.Ascending;
                    if( param.ContainsKey("cust_ms_sortmode" ) )
                        param.Remove("cust_ms_sortmode");
                }
                catch
                {
                }

                param.Remove("cust_ms_sortfiledindex");
            }
            #endregion

            #region 加载相关数据
            // Data loads only when both a block and a view are set; StartWorkThread runs on the
            // view the ContainerType setter selected.
            if ( !string.IsNullOrEmpty(BlockID) 
                && !string.IsNullOrEmpty(ContainerType) )
            {
                // Moves the bar to the tab of the loaded block, falling back to the first tab.
                SetHTabUserBlockBarContainerActiveIndex();
                ShowCurrentCtrlCommon(ParentControl is CtrlCommon && ((CtrlCommon)ParentControl).Active);
                _CurrentContainer.StartWorkThread();
            }
            #endregion

            // The restored sort column is cleared and the serial number returns to zero, so later
            // calls to ShowCurrentCtrlCommon do not reapply the restored sort.
            _SerialNumber = 0;
            _SortColumn = string.Empty;
        }
        /// <summary>
        /// 容器退出.
        /// </summary>
        public override void ContainerLoadOut()
        {
            // Marks the first load as done, so the next ContainerLoadIn rebuilds the block bar.
            _ContainerFirstLoadIn = false;
            if (_CurrentContainer != null)
            {
                // Only the active view stops its thread and subscriptions; cached views stay in
                // _Containers.
                _CurrentContainer.StopWorkThread();
                _CurrentContainer.CancelSubscribeData();
            }

            //如果切换至自选等待不显示，则需要刷新缓存
            BlockService.CurrentCustomBlockID = string.Empty;
        }
        /// <summary>
        /// 设置自选股页面快速键盘录入多股代码.
        /// </summary>
        /// <param name="code"></param>
        public override void SetMultiStockCodeFromKeyBoard(int code)
        {
            // Only the multi-stock list takes codes typed on the keyboard; other views ignore
            // them.
            if (_CurrentContainer is QM_MultiStockList)
            {
                ((QM_MultiStockList)_CurrentContainer).SetInputCode(code);
            }
        }
        /// <summary>
        /// 自定义板块数据更新事件.
        /// </summary>
        public override void OnCustomBlockUpdated()
        {
            // The block list changed, so the bar is rebuilt before the base class handles the
            // event.
            RestHTabUserBlockContainer();

            base.OnCustomBlockUpdated();
        }
        /// <summary>
        /// 自定义板块数据同步完成事件.
        /// </summary>
        public override void OnBlockSyncSuccess()
        {
            RestHTabUserBlockContainer();
            // The view is refreshed after a sync only when the rebuild found the current block,
            // and the flag is then cleared.
            if (needRefreshBlockElement)
            {
                ShowCurrentCtrlCommon(ParentControl is CtrlCommon && ((CtrlCommon)ParentControl).Active);
                needRefreshBlockElement = false;
            }

            base.OnBlockSyncSuccess();
        }
        /// <summary>
        /// 重新ersHtable.
        /// </summary>
        private void RestHTabUserBlockContainer()
        {
            // Reloads the blocks from Dc.UserBlock, rebuilds the bar and then selects the tab of
            // the current block again.
            _Blocks = Dc.UserBlock;
            int activeIndex = -1;
            List<HButtonItemTabContainer> tabCaption = new List<HButtonItemTabContainer>(_Blocks.Count);
            for (int i = 0; i < _Blocks.Count; i++)
            {
                HButtonItemTabContainer item;
                var kv = _Blocks[i];
                if (kv.Key.Equals("0.U", StringComparison.OrdinalIgnoreCase))
                {
                    _custHoldStockBlockButton.HTable = _HTabUserBlockBarContainer;
                    item = _custHoldStockBlockButton;
                }
                else
                {
                    item = new HButtonItemTabContainer();
                    // Unlike InitContainers, text is set only on new items here, so the custom
                    // block button keeps its own text.
                    item.Text = _Blocks[i].Value.ToString();
                }
                tabCaption.Add(item);
                // Finding the current block records its tab and marks the view for a refresh after
                // a sync.
                if (_Blocks[i].Key.Equals(BlockID))
                {
                    activeIndex = i;
                    needRefreshBlockElement = true;
                }
            }
            _HTabUserBlockBarContainer.SetTabCaption(tabCaption.ToArray());

            // No tab matches the current ID. A quote-module customer block stays shown through the
            // custom block button at tab 0; otherwise the page falls back to "0.U" through the
            // normal tab change handler, which also updates the stack and reloads data.
            if (activeIndex == -1)
            {
                //被转换的板块已被删除，刷新为默认当前界面自选股
                if (DataCenterCore.IsQuoteModuleCustomerBlock(_BlockID))
                {
                    _HTabUserBlockBarContainer.SetIndexOnly(0);
                    _custHoldStockBlockButton.ChangeBlockCategoryOnly(_BlockID);
                }
                else
                {
                    _HTabUserBlockBarContainer.SetIndexOnly(0);
                    _custHoldStockBlockButton.ChangeBlockCategoryOnly("0.U");
                    _HTabUserBlockBarContainer_ActiveChangedHandle(-1, 0);
                }

            }
            else if (activeIndex == 0)
            {
                // Tab 0 holds the custom block button, which is told the current ID so its
                // category shows it.
                _HTabUserBlockBarContainer.SetIndexOnly(0);
                _custHoldStockBlockButton.ChangeBlockCategoryOnly(BlockID);
            }
            else
            {
                // Any other match just selects that tab again after the rebuild.
                _HTabUserBlockBarContainer.SetIndexOnly(activeIndex);
            }
        }
        /// <summary>
        /// 自定义板块元素数据变化更新事件.
        /// </summary>
        public override void OnCustomBlockElementUpdated(string blockId, List<string> lstUpdCodes, List<string> lstDelCodes)
        {
            // Acts when the change concerns the shown block, or whenever the shown block is a
            // quote-module customer block.
            if (this.BlockID == blockId || DataCenterCore.IsQuoteModuleCustomerBlock(this.BlockID))
            {
                if (lstUpdCodes == null || lstUpdCodes.Count == 0)
                {
                    // With neither updated nor deleted codes, only the market quote view's hint
                    // text is refreshed.
                    if (lstDelCodes == null || lstDelCodes.Count == 0)
                    {
                        //如果自选股分类且没有删除和新增，则是删除板块或清空板块操作，只需刷新提示语
                        if (_CurrentContainer is QM_CustHoldStockMarketQuote)
                             ((QM_CustHoldStockMarketQuote)_CurrentContainer).RefreshCustHoldStock();
                    }
                    else
                    {
                        // Deleted codes change the listed stocks, so the view is reloaded.
                        ShowCurrentCtrlCommon(ParentControl is CtrlCommon && ((CtrlCommon)ParentControl).Active);
                    }
                }
                else
                {
                    // Added or updated codes also reload the view.
                    ShowCurrentCtrlCommon(ParentControl is CtrlCommon && ((CtrlCommon)ParentControl).Active);
                }
            }

            base.OnCustomBlockElementUpdated(blockId, lstUpdCodes, lstDelCodes);
        }
        /// <summary>
        /// 设置HTabUserBlockBarContainer的ActiveIndex.
        /// </summary>
        private void SetHTabUserBlockBarContainerActiveIndex()
        {
            // Defaults to the first tab when BlockID is not in _Blocks, for example a quote-module
            // customer block shown through the custom block button.
            int activeIndex = 0;
            for (int i = 0; i < _Blocks.Count; i++)
            {
                if (BlockID.Equals(_Blocks[i].Key, StringComparison.OrdinalIgnoreCase))
                {
                    activeIndex = i;
                    break;
                }
            }
            _HTabUserBlockBarContainer.SetIndexOnly(activeIndex);
        }
        /// <summary>
        /// 显示当前容器层.
        /// </summary>
        private void ShowCurrentCtrlCommon(bool request)
        {
            // Each view type receives the block ID through its own members; the market quote and
            // report views also get the stored selection, sort and serial number.
            if (_CurrentContainer is QM_CustHoldStockMarketQuote)
            {
                QM_CustHoldStockMarketQuote container = (QM_CustHoldStockMarketQuote)_CurrentContainer;
                container.SetBlockID(BlockID);
                container.SelectedCode = _SelectedCode;

                if (string.IsNullOrEmpty(_SortColumn) == false)
                {
                    container.SetGridSortInfo(_SortColumn, _SortMode);
                }
                if (_SerialNumber >= 0)
                {
                    container.SetSerialNumber(_SerialNumber);
                }
            }
            else if (_CurrentContainer is ReportFormContainer)
            {
                ReportFormContainer container = (ReportFormContainer)_CurrentContainer;
                // When the sector is unchanged the report only reloads its element cache; SectorID
                // is assigned only on a real change.
                if (container.SectorID == BlockID)
                {
                    container.RefreshSectorElementCache();
                }
                else
                {
                    container.SectorID = BlockID;
                }
                container.SelectedCode = _SelectedCode;

                if (string.IsNullOrEmpty(_SortColumn) == false)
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
                QM_MultiStockList container = _CurrentContainer as QM_MultiStockList;
                // The multi-stock list also gets the market derived from the block ID and the
                // stored multi-stock sort.
                container.SetMarket(Dc.GetMarketByPublishCode(BlockID));
                container.SetSector(BlockID, _MS_SortFieldIndex, _MS_SortMode);
            }
            else if (_CurrentContainer is QM_NewCustBlockComplexRank)
            {
                QM_NewCustBlockComplexRank container = _CurrentContainer as QM_NewCustBlockComplexRank;
                container.SetBlockId(BlockID);
            }
            // When request is true, _CurrentContainer is used without a null check, so a view must
            // exist by then.
            if (request)
            {
                _CurrentContainer.RequestData();
                _CurrentContainer.SubscribeData();
            }
        }
        /// <summary>
        /// 更新堆栈参数.
        /// </summary>
        private void UpdateParamsStack(bool pushStack)
        {
            // Builds the Hashtable that ContainerLoadIn reads back; the key names here and there
            // must match.
            System.Collections.Hashtable stackParams = new System.Collections.Hashtable();
            stackParams.Add("blockid", this.BlockID);
            stackParams.Add("reporttype", this.ContainerType);
            stackParams.Add("cust_selectedcode", _SelectedCode.ToString());

            if (_CurrentContainer is QM_CustHoldStockMarketQuote)
            {
                QM_CustHoldStockMarketQuote container = (QM_CustHoldStockMarketQuote)_CurrentContainer;
                if (container.SerialNumber >= 0)
                {
                    // The serial number is stored as an int and the selected code as a string;
                    // ContainerLoadIn reads both with Convert.ToInt32.
                    stackParams.Add("cust_serialnumber", container.SerialNumber);
                }

                if (string.IsNullOrEmpty(container.SortColumnName) == false)
                {
                    stackParams.Add("cust_sortcolumn", container.SortColumnName);
                    // An empty sort type is stored as ASC, matching the default in
                    // ContainerLoadIn.
                    if (string.IsNullOrEmpty(container.SortType))
                    {
                        stackParams.Add("cust_sorttype", "ASC");
                    }
                    else
                    {
                        stackParams.Add("cust_sorttype", container.SortType);
                    }
                }
            }
            else if (_CurrentContainer is ReportFormContainer)
            {
                ReportFormContainer container = (ReportFormContainer)_CurrentContainer;
                if (container.SerialNumber >= 0)
                {
                    stackParams.Add("cust_serialnumber", container.SerialNumber);
                }

                if (string.IsNullOrEmpty(container.SortColumnName) == false)
                {
                    stackParams.Add("cust_sortcolumn", container.SortColumnName);
                    if (string.IsNullOrEmpty(container.SortType))
                    {
                        stackParams.Add("cust_sorttype", "ASC");
                    }
                    else
                    {
                        stackParams.Add("cust_sorttype", container.SortType);
                    }
                }
            }
            else if (_CurrentContainer is QM_MultiStockList)
            {
                QM_MultiStockList container = (QM_MultiStockList)_CurrentContainer;
                // The enum name is stored so Enum.Parse in ContainerLoadIn can turn it back into a
                // FieldIndex.
                stackParams.Add("cust_ms_sortfiledindex", container.SortFieldIndex.ToString());
                stackParams.Add("cust_ms_sortmode",
                    container.SortMode == LorreNor.SortMode.Ascending ?
                    "ASC" : "DESC");
            }
            // The table is handed over only when the parent is a CtrlCommon.
            if (this.ParentControl is CtrlCommon)
            {
                ((CtrlCommon)this.ParentControl).UpdateParamsStack(pushStack, stackParams);
            }
        }
        public override void Dispose()
        {
            // Disposes each cached view except the current one, then drops the cache before the
            // base class disposes.
            foreach (var container in _Containers.Values)
            {
                if (container != _CurrentContainer)
                {
                    container.Dispose();
                }
            }
            _Containers.Clear();
            _Containers = null;

            base.Dispose();
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Re-lays out the strips and the current view for the new size.
            SetClientRectangle();
        }
        /// <summary>
        /// 板块ID.
        /// </summary>
        private string BlockID
        {
            get
            {
                return _BlockID;
            }
            set
            {
                // The setter does work only when the ID changes, compared without case.
                if (_BlockID.Equals(value, StringComparison.OrdinalIgnoreCase) == false)
                {
                    // Blocks that map to the same config name keep the current tabs; a new config
                    // rebuilds them, keeps the current view if its Id is still listed, and
                    // otherwise switches to the first tab.
                    string configName = DataCenterCore.GetQuoteReqortsHTableConfig(value);
                    if (_HTabConfigName != configName)
                    {
                        _HTabConfigName = configName;
                        InitHTableContainer();
                        if (!string.IsNullOrEmpty(ContainerType))
                        {
                            TabData currentTabData = null;
                            foreach (var tabData in _HTabData)
                            {
                                if (tabData.Id.Equals(ContainerType, StringComparison.OrdinalIgnoreCase))
                                {
                                    currentTabData = tabData;
                                    break;
                                }
                            }
                            if (currentTabData == null)
                            {
                                _HTabContainer.SetIndexOnly(0);
                                // Assigning through the ContainerType setter swaps the child view
                                // to the first tab's view.
                                ContainerType = _HTabData[_HTabContainer.ActiveIndex].Id;
                            }
                            else
                            {
                                _HTabContainer.SetIndexOnly(currentTabData.Index);
                            }
                        }
                    }
                    // The field is set after the tab work, and BlockService.CurrentCustomBlockID
                    // follows each change.
                    _BlockID = value;
                    BlockService.CurrentCustomBlockID = _BlockID;
                }
            }
        }
        /// <summary>
        /// ContainerType.
        /// </summary>
        private string ContainerType
        {
            get
            {
                return _ContainerType;
            }
            set
            {
                // The setter does work only for a different Id, compared without case.
                if (_ContainerType.Equals(value, StringComparison.OrdinalIgnoreCase) == false)
                {
                    TabData newtabData = null;
                    foreach (var tabData in _HTabData)
                    {
                        if (tabData.Id.Equals(value, StringComparison.OrdinalIgnoreCase))
                        {
                            newtabData = tabData;
                            break;
                        }
                    }
                    // An Id not in the tab list falls back to the first tab.
                    if (newtabData != null)
                    {
                        _HTabContainer.SetIndexOnly(newtabData.Index);
                    }
                    else
                    {
                        _HTabContainer.SetIndexOnly(0);
                    }
                    //设置功能按钮相关状态
                    SetHButtonEnableState();
                    // The view is swapped only when the selected tab differs from the current
                    // type. Example: from "moneyFlow", setting "MarketQuotation" selects the tab
                    // whose Id matches ignoring case, and OnContainerTypeChanged gets that tab's
                    // Id and "moneyFlow".
                    if (_ContainerType != _HTabData[_HTabContainer.ActiveIndex].Id)
                    {
                        // The swap runs before _ContainerType changes, because
                        // OnContainerTypeChanged looks up the old view by the old value.
                        this.OnContainerTypeChanged(_HTabData[_HTabContainer.ActiveIndex].Id, _ContainerType);
                        _ContainerType = _HTabData[_HTabContainer.ActiveIndex].Id;
                    }
                }
            }
        }
        /// <summary>
        /// ContainerType数值改变触发事件.
        /// </summary>
        /// <param name="newId">新报表类型</param>
        /// <param name="oldId">旧报表类型</param>
        private void OnContainerTypeChanged(string newId, string oldId)
        {
            QuoteControlBase newContainer = null;
            // A cache miss builds a view from the lower-cased Id; an unknown Id leaves
            // newContainer null, and then nothing is swapped.
            _Containers.TryGetValue(newId, out newContainer);
            if (newContainer == null)
            {
                try
                {
                    switch (newId.ToLower())
                    {
                        case "marketquotation":
                            newContainer = new QM_CustHoldStockMarketQuote(_HTabUserBlockBarContainer);
                            break;
                        case "positionchange":       //定位:[操盘控制]中的[主力操盘]
                            newContainer = new PositionChangeReportContainer(MarketType.HGToTop,
                                ReportConfigDefines.Rep_PositionChange, true, true);
                            break;
                        case "moneyflow":             //定位:[操盘控制]中的[全球资金流]
                            newContainer = new MoneyFlowReportContainer(MarketType.HGToTop,
                                ReportConfigDefines.Rep_MoneyFlow, true, true);
                            break;
                        case "ddedecision":           //定位:[操盘控制]中的[大户操盘]
                            newContainer = new DDEReportContainer(MarketType.HGToTop,
                                ReportConfigDefines.Rep_DDEDecision, true, true);
                            break;
                        case "profitforecast":        //定位:[操盘控制]中的[价值发现]
                            newContainer = new ProfitForecastReportContainer(MarketType.HGToTop,
                                ReportConfigDefines.Rep_ProfitForecast, true, true);
                            break;
                        case "financialdata":       //财务数据
                            newContainer = new FinancialDataReportContainer(MarketType.HGToTop,
                                ReportConfigDefines.Rep_FinancialData, true, true);
                            break;
                        case "quotereportzhctrl":
                            newContainer = new QM_NewCustBlockComplexRank();
                            break;
                        case "multistocklist":
                            newContainer = new QM_MultiStockList();
                            break;
                    }
                    // Grid views report selection changes back so _SelectedCode follows the user;
                    // the market quote view can also ask to switch to the multi-stock list.
                    if (newContainer != null)
                    {
                        if( newContainer is QM_CustHoldStockMarketQuote)
                        {
                            ((QM_CustHoldStockMarketQuote)newContainer).CodeSelectChanged += _ReportContainer_CodeSelectChanged;
                            ((QM_CustHoldStockMarketQuote)newContainer).MultiStock += new EventHandler(QM_CustHoldStock_MultiStock);
                        }
                        else if (newContainer is ReportFormContainer)
                        {
                            ((ReportFormContainer)newContainer).CodeSelectChanged += _ReportContainer_CodeSelectChanged;
                        }                        
                        // New views share this page's parent control, so they can reach the same
                        // CtrlCommon.
                        newContainer.ParentControl = this.ParentControl;
                        // Cached under newId as given, so a later switch with the same Id reuses
                        // this view.
                        _Containers[newId] = newContainer;
                    }
                }
                catch(Exception ex)
                {
                    // Creation errors are logged, and the current view stays in place.
                    LogUtilities.LogMessage(ex.Message);
                }
            }

            if (newContainer != null)
            {
                QuoteControlBase oldContainer = null;
                _Containers.TryGetValue(oldId, out oldContainer);
                if (oldContainer != null)
                {
                    // The outgoing grid's sort is saved into the multi-stock sort fields, so the
                    // multi-stock list can start with it.
                    if( oldContainer is QM_CustHoldStockMarketQuote)
                    {
                        ((QM_CustHoldStockMarketQuote)oldContainer).GetGridSortInfo(out _MS_SortFieldIndex, out _MS_SortMode);
                    }             
                    else if (oldContainer is ReportFormContainer)
                    {
                        ((ReportFormContainer)oldContainer).GetGridSortInfo(out _MS_SortFieldIndex, out _MS_SortMode);
                    }

                    // Before the switch the working view's thread is stopped, the old view drops
                    // its subscriptions and leaves Charts.
                    _CurrentContainer.StopWorkThread();
                    oldContainer.CancelSubscribeData();
                    Charts.Remove(oldContainer);
                }
                
                // The new view becomes current, starts its thread and is drawn through Charts.
                _CurrentContainer = newContainer;
                newContainer.StartWorkThread();
                Charts.Add(newContainer);

                // The block bar leaves Charts for the market quote view, which got it at
                // construction and activates it here; for other views the bar is put back in
                // Charts. Layout is then redone for the new view.
                if (_CurrentContainer is QM_CustHoldStockMarketQuote && Charts.Contains(_HTabUserBlockBarContainer))
                {
                    //当前界面是为自选行情或双屏行情才显示_HTabUserBlockBarContainer
                    Charts.Remove(_HTabUserBlockBarContainer);
                    ((QM_CustHoldStockMarketQuote)_CurrentContainer).ActiveHTabUserBlockBar();
                }
                else if (!(_CurrentContainer is QM_CustHoldStockMarketQuote) && !Charts.Contains(_HTabUserBlockBarContainer))
                {
                    Charts.Add(_HTabUserBlockBarContainer);
                }
                SetClientRectangle();
            }
        }

        void QM_CustHoldStock_MultiStock(object sender, EventArgs e)
        {
            // Handles the market quote view's request by activating the multiStockList tab, which
            // runs the normal tab change path; nothing happens if the current config has no such
            // tab.
            for (int i = 0; i < _HTabData.Count; i++)
            {
                if (_HTabData[i].Id.Equals("multiStockList", StringComparison.OrdinalIgnoreCase))
                {
                    _HTabContainer.ActiveIndex = i;
                    break;
                }
            }
        }        
    }
}

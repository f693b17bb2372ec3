/*
 * Shows a collapsible sector tree on the left and a tab strip of report types on top, with one
 * report control per tab placed in the main panel. Choosing a sector sets BlockID, and choosing a
 * tab sets CurrentCtrlId. BlockID rebuilds the tab set when the sector's tab configuration
 * differs. CurrentCtrlId creates or reuses the matching control through reflection and docks it in
 * place of the old one. After either change, ShowCurrentCtrlCommon hands the sector and selected
 * code to the current control, and UpdateParameters writes the state back to ViewLoader. Controls
 * are cached by id in _CustControls, and the six grid-style ids share one instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using SolveZa.Base;
using TorroVan.Event;
using SolveZa.Controls;
using TorroVan.Data;
using DalsaVexDataIO;
using DalsaVexDataCore;
using LanraVel;
using LorreNor;
using SolveZa.ReportForm;
using SolveZa.CommonControls;
using SolveZa.SectorCtrl;

namespace AlnoRa
{
    /// <summary>
    /// 板块分析视图类
    /// </summary>
    public class QuoteReportsView : QuoteBaseView
    {
        #region 组件申明
        private System.ComponentModel.IContainer components;

        private Panel panelLeft;
        private Panel panelHTable;
        private Panel panelMain;
        private CtrlHideArrow ctrlHideArrow;
        private CtrlTreeTip ctrlTreeTip;
        #region 板块树申明
        /// <summary>
        /// Created in InitTreeListItems rather than InitializeComponent, hidden until the arrow
        /// strip expands the left panel, and bound to its data only once, in DelayLoad.
        /// </summary>
        private TorroVan.BlockTreeList.BlockTreeList _BlockTree;
        #endregion

        /// <summary>
        /// 边界线控件对象
        /// </summary>
        private CtrlBoundLine _CtrlBoundLine;

        /// <summary>
        /// 边界线移动定时器
        /// </summary>
        private Timer _BoundMoveTimer = new Timer();

        /// <summary>
        /// 鼠标按下时的横坐标
        /// </summary>
        private int mouseDownX;

        /// <summary>
        /// 鼠标是否按下
        /// </summary>
        private bool mouseDown;

        /// <summary>
        /// 左侧面板展开时的大小
        /// </summary>
        private Size LeftPanelSize;
        #endregion

        #region 变量声明
        /// <summary>
        /// Key into the dictionary returned by Dc.GetQuoteReportTabData(); the BlockID setter
        /// compares against it so the tab strip is rebuilt only when a sector maps to a different
        /// configuration name.
        /// </summary>
        private string _HTabConfigName = string.Empty;
        /// <summary>
        /// Built in the same order as the captions in InitHTableContainer, so a list index equals a
        /// hTabControl index; every `_HTabData[hTabControl.ActiveIndex]` lookup relies on that and
        /// on some tab being active.
        /// </summary>
        private List<TabData> _HTabData = new List<TabData>();
        /// <summary>
        /// Index matches hButtonControl's items, which is how hButtonControl_ButtonClick turns the
        /// clicked item's Index back into an id.
        /// </summary>
        private List<TabData> _HButtonData = new List<TabData>();
        private HTabControlNew hTabControl;
        private HTabControlNew hButtonControl;

        /// <summary>
        /// 当前模块ID
        /// </summary>
        private string _BlockID = string.Empty;
        
        /// <summary>
        /// 企业资金流向；报价-行情-异动-大单详细-成交排名 传参数如下：
        /// {reporttype:"fundFlowIndustry",sectorid:"3001"}
        /// sectorid代表点击后对应板块ID
        /// </summary>
        private string _ReportType = "";

        /// <summary>
        /// Key into _CustControls for the control now shown; while it is empty, every ContainsKey
        /// check on it fails and the delegating methods do nothing.
        /// </summary>
        private string _CurrentCtrlId = string.Empty;

        /// <summary>
        /// Cache of created report controls by id; the six grid ids all point to one instance, so
        /// Values can hold the same control several times.
        /// </summary>
        private Dictionary<string, Control> _CustControls;

        /// <summary>
        /// Changing the sector first asks for the sector's tab configuration name; only if that
        /// name differs is the tab strip rebuilt and a tab reselected, otherwise only the stored id
        /// changes.
        /// </summary>
        private string BlockID
        {
            get
            {
                return _BlockID;
            }
            set
            {
                if (_BlockID != value)
                {
                    string configName = DalsaVexDataCore.DataCenterCore.GetQuoteReqortsHTableConfig(value);
                    if (_HTabConfigName != configName)
                    {
                        _HTabConfigName = configName;
                        InitHTableContainer();
                        // With no report type yet, tab choice is left to the later CtrlType
                        // assignment, as in OnViewLoadIn where BlockID is set before CtrlType.
                        if (!String.IsNullOrEmpty(CtrlType))
                        {
                            TabData existTab = null;
                            foreach (TabData t in _HTabData)
                            {
                                if (t.Id.Equals(CtrlType,StringComparison.OrdinalIgnoreCase))
                                {
                                    existTab = t;
                                    break;
                                }
                            }
                            // The previous report type has no tab in the new set, so the first tab
                            // wins; assigning CurrentCtrlId here is what swaps the displayed
                            // control in this path. Example: type "ddeDecision" and a new set
                            // without it selects tab 0.
                            if (existTab == null)
                            {
                                //默认标签为第一个
                                hTabControl.SetIndexOnly(0);
                                _CtrlType = _HTabData[hTabControl.ActiveIndex].Id;
                                CurrentCtrlId = _CtrlType;
                            }
                            else
                            {
                                hTabControl.SetIndexOnly(existTab.Index);
                            }
                        }
                    }
                    // Stored only after the rebuild, so during the tab switch above BlockID still
                    // returns the previous sector.
                    _BlockID = value;
                }
            }
        }

        /// <summary>
        /// 当前子控件类型
        /// </summary>
        private string _CtrlType = string.Empty;
        /// <summary>
        /// The setter matches the tab id case-insensitively, falls back to tab 0 when none matches,
        /// then stores the active tab's own id. Example: "MONEYFLOW" with tab "moneyFlow" at index
        /// 2 selects index 2 and stores "moneyFlow". It does not change CurrentCtrlId; callers do
        /// that.
        /// </summary>
        private string CtrlType
        {
            get
            {
                return _CtrlType;
            }
            set
            {
                if (_CtrlType != value)
                {
                    //设置index
                    TabData existTab = null;
                    foreach (TabData t in _HTabData)
                    {
                        if (t.Id.Equals(value,StringComparison.OrdinalIgnoreCase))
                        {
                            existTab = t;
                            break;
                        }
                    }
                    if (existTab != null)
                    {
                        hTabControl.SetIndexOnly(existTab.Index);
                    }
                    else
                    {
                        hTabControl.SetIndexOnly(0);
                    }
                    // Button state depends on the active tab, so it is refreshed right after the
                    // index moves.
                    SetHButtonEnableState();
                    _CtrlType = _HTabData[hTabControl.ActiveIndex].Id;
                }
            }
        }

        /// <summary>
        /// 当前子控件ID
        /// </summary>
        private string CurrentCtrlId
        {
            get
            {
                return _CurrentCtrlId;
            }
            // OnStockCtrlIdChanged still needs the old id in _CurrentCtrlId to find the outgoing
            // control, so the field is updated only afterwards. SetPageTitle then reads the active
            // tab's name, and a view already created passes the created flag on to the new
            // control.
            set
            {
                if (_CurrentCtrlId != value)
                {
                    OnStockCtrlIdChanged(value, _CurrentCtrlId);
                    _CurrentCtrlId = value;
                    SetPageTitle();
                    if (IsInstanceCreated)
                    {
                        OnInstanceCreated();
                    }
                }
            }
        }

        /// <summary>
        /// 选中行代码
        /// </summary>
        private int _SelectedCode = 0;

        /// <summary>
        /// Set by DelayLoad after the first binding so later calls do not bind the tree again.
        /// </summary>
        private bool _isBindSysTreeList = false;

        #endregion

        /// <summary>
        /// 初始化QuoteReportsView实例
        /// </summary>
        public QuoteReportsView()
        {
            // Created before InitializeComponent and never replaced, so every later lookup can
            // assume it is non-null.
            _CustControls = new Dictionary<string, Control>();
            InitializeComponent();
            // Captures the designer width (200) before the panel is collapsed below; expanding
            // from the arrow always restores this size, not a width dragged later.
            LeftPanelSize = panelLeft.Size;
            // Needs panelLeft, ctrlTreeTip and ctrlHideArrow from InitializeComponent, since it
            // adds them to the left panel.
            InitTreeListItems();
            InitHButtonContainer();

            // The view starts collapsed: tree hidden, arrow reversed and the left panel shrunk to
            // the arrow's size (10 wide in the designer).
            _BlockTree.Visible = false;
            ctrlHideArrow.DirectionStyle = CtrlHideArrow.DIRECTIONSTYLE.REVERSAL;
            panelLeft.Size = ctrlHideArrow.Size;
        }

        /// <summary>
        /// The current control gets the first chance at the key; only when it is absent, is not a
        /// CtrlCommon or returns false does the view's own key handling run.
        /// </summary>
        public override bool GlobeKeyDown(System.Windows.Forms.Keys e)
        {
            if (_CustControls != null
                && _CustControls.ContainsKey(_CurrentCtrlId)
                && _CustControls[_CurrentCtrlId] is CtrlCommon
                && ((CtrlCommon)(_CustControls[_CurrentCtrlId])).GlobeKeyDown(new KeyEventArgs(e)))
            {
                return true;
            }

            return OnViewKeyDown(new KeyEventArgs(e));
        }

        #region 依据Id获取控件
        /// <summary>
        /// Looks up the control for newId, creating it by id through ReflectService when it is
        /// missing, then swaps it into panelMain in place of the control cached under oldId.
        /// </summary>
        private void OnStockCtrlIdChanged(string newId, string oldId)
        {
            Control ctrl = null;
            _CustControls.TryGetValue(newId, out ctrl);
            if (ctrl == null)
            {
                try
                {
                    string ctrlType = newId;
                    // Only "marketQuotation" is created under another service name; every other id
                    // is passed to ReflectService unchanged.
                    if (newId.Equals("marketQuotation", StringComparison.OrdinalIgnoreCase))
                    {
                        ctrlType = "marketQuotation_Old";
                    }
                    ctrl = SolveZa.Base.ReflectService.GetService(ctrlType) as Control;
                    if (ctrl != null)
                    {
                        // Events are wired once, at creation; cached controls are reused without
                        // rewiring, so handlers are not attached twice.
                        if (ctrl is CtrlReportForm)
                        {
                            ((CtrlReportForm)ctrl).SectorSelected += new SectorSelectedHandler(MarketQuotation_SectorMenu_SectorSelected);
                            ((CtrlReportForm)ctrl).CodeSelectChanged += new SolveZa.ReportForm.CodeSelectChangedHandler(MarketQuotation_CodeSelectChanged);
                            ((CtrlReportForm)ctrl).SectorElementCopy += new SolveZa.ReportForm.SectorElementCopyHandler(MarketQuotation_SectorElementCopy);
                        }
                        // Whichever of these six ids is requested first creates a form that is
                        // stored under all six. Later switches among them find it in the cache and
                        // only change CurrentReportFormID below.
                        if (newId == "marketQuotation" || newId == "positionChange" ||
                            newId == "moneyFlow" ||newId == "ddeDecision" ||
                            newId == "profitForecast" || newId == "financialData")
                        {
                            _CustControls["marketQuotation"] = ctrl;
                            _CustControls["positionChange"] = ctrl;
                            _CustControls["moneyFlow"] = ctrl;
                            _CustControls["ddeDecision"] = ctrl;
                            _CustControls["profitForecast"] = ctrl;
                            _CustControls["financialData"] = ctrl;
                        }
                        else
                        {
                            // Reached only when the cache had no entry for newId, so Add does not
                            // meet an existing key here.
                            _CustControls.Add(newId, ctrl);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Creation errors are logged and swallowed; when no control results, ctrl
                    // stays null and the panel keeps showing the old one.
                    LogUtilities.LogMessage(e.Message);
                }
            }
            if (ctrl != null)
            {
                Control oldCtrl = null;
                _CustControls.TryGetValue(oldId,out oldCtrl);
                // Old and new ids can name the same shared form; then nothing is added or removed
                // and the form stays in place.
                if (oldCtrl != ctrl)
                {
                    
                    // The new control is added and focused before the old one is deactivated and
                    // removed.
                    ctrl.Dock = DockStyle.Fill;
                    panelMain.Controls.Add(ctrl);
                    ctrl.Focus();
                    if (oldCtrl != null)
                    {
                        if (oldCtrl is CtrlCommon)
                        {
                            ((CtrlCommon)oldCtrl).Active = false;
                        }
                        panelMain.Controls.Remove(oldCtrl);
                    }
                }

                // Runs even when the instance did not change, which is how a tab switch between
                // the shared grid ids changes the report the form shows.
                if (ctrl is CtrlReportForm)
                {
                    ((CtrlReportForm)ctrl).CurrentReportFormID = newId;
                }
            }
        }
        #endregion

        #region 板块菜单控件事件处理

        /// <summary>
        /// A sector picked inside a report form behaves like a tree double-click: same sector
        /// ignored, otherwise the current control is reloaded and the parameters are pushed with
        /// pushStack true.
        /// </summary>
        void MarketQuotation_SectorMenu_SectorSelected(object sender, SectorSelectedEventArgs sectorSelected)
        {
            if (BlockID==sectorSelected.SectorID)
            {
                return;
            }
             BlockID = sectorSelected.SectorID;
             ShowCurrentCtrlCommon(true);
             UpdateParameters(true);
        }

        /// <summary>
        /// A row change only records the code and updates the parameters with pushStack false; the
        /// current control is not reloaded.
        /// </summary>
        void MarketQuotation_CodeSelectChanged(int codeSelect)
        {
            _SelectedCode = codeSelect;
            UpdateParameters(false);
        }

        /// <summary>
        /// Hands the copied code list to ViewLoader.CurrentBlockStocks.
        /// </summary>
        void MarketQuotation_SectorElementCopy(List<int> unicode)
        {
                ViewLoader.CurrentBlockStocks = unicode;
        }
        #endregion

        #region UI Methods

        #region panelControl初始化
        /// <summary>
        /// Replaces the tab list with the one for _HTabConfigName and rebuilds one caption per
        /// entry, in list order, so tab index and list index stay aligned.
        /// </summary>
        private void InitHTableContainer()
        {
            _HTabData = Dc.GetQuoteReportTabData()[_HTabConfigName];
            List<HButtonItemContainerBase> list = new List<HButtonItemContainerBase>();
            for (int i = 0; i < _HTabData.Count; i++)
            {
                HButtonItemTabContainer item = new HButtonItemTabContainer();
                item.Text = this._HTabData[i].Name;
                list.Add(item);
            }
            this.hTabControl.SetTabCaption(list.ToArray());
            hTabControl.TabItemWidth = 82;
        }

        /// <summary>
        /// Handles a tab change on hTabControl. It refreshes the buttons and, for a new id,
        /// switches the control. _CtrlType is written directly rather than through CtrlType, whose
        /// setter would reselect the tab. It also resets the selected code to 0, reloads the
        /// control and pushes the parameters.
        /// </summary>
        private void hTabControl_ActiveChangedHandle(int old, int active)
        {
            SetHButtonEnableState();
            if (CurrentCtrlId == _HTabData[active].Id)
            {
                return;
            }
            CurrentCtrlId = this._HTabData[active].Id;
            _CtrlType = CurrentCtrlId;
            _SelectedCode = 0;
            ShowCurrentCtrlCommon(true);
            UpdateParameters(true);
        }
        #endregion

        #region 界面按钮转换
        /// <summary>
        /// Acts only when hButtonControl holds exactly two HButtonItemContainer items. Item 0 is
        /// enabled only on the marketQuotation tab, and item 1 on any of the six shared grid tabs.
        /// Disabled items are drawn gray, enabled ones in the theme's common text color.
        /// </summary>
        private void SetHButtonEnableState()
        {
            if (hButtonControl.ListTabButtonContainer.Count == 2)
            {
                if (hButtonControl.ListTabButtonContainer[0] is HButtonItemContainer
                    && hButtonControl.ListTabButtonContainer[1] is HButtonItemContainer)
                {
                    //设置目标栏
                    if (_HTabData[hTabControl.ActiveIndex].Id == "marketQuotation")
                    {
                        (hButtonControl.ListTabButtonContainer[0] as HButtonItemContainer).Enable = true;
                        (hButtonControl.ListTabButtonContainer[0] as HButtonItemContainer).NormalTextColor = LorreNor.ColorThemeManager.CurrentColorTheme.CommonTextColor;
                    }
                    else
                    {
                        (hButtonControl.ListTabButtonContainer[0] as HButtonItemContainer).Enable = false;
                        (hButtonControl.ListTabButtonContainer[0] as HButtonItemContainer).NormalTextColor = Color.Gray;
                    }

                    //设置导出栏
                    if (_HTabData[hTabControl.ActiveIndex].Id == "marketQuotation" || 
                        _HTabData[hTabControl.ActiveIndex].Id == "positionChange" || 
                        _HTabData[hTabControl.ActiveIndex].Id == "moneyFlow" ||
                        _HTabData[hTabControl.ActiveIndex].Id == "ddeDecision" || 
                        _HTabData[hTabControl.ActiveIndex].Id == "profitForecast" || 
                        _HTabData[hTabControl.ActiveIndex].Id == "financialData")
                    {
                        (hButtonControl.ListTabButtonContainer[1] as HButtonItemContainer).Enable = true;
                        (hButtonControl.ListTabButtonContainer[1] as HButtonItemContainer).NormalTextColor = LorreNor.ColorThemeManager.CurrentColorTheme.CommonTextColor;
                    }
                    else
                    {
                        (hButtonControl.ListTabButtonContainer[1] as HButtonItemContainer).Enable = false;
                        (hButtonControl.ListTabButtonContainer[1] as HButtonItemContainer).NormalTextColor = Color.Gray;
                    }
                    // Repaints the buttons so the new enable states and colors show at once.
                    hButtonControl.InvalidateAll();
                }
            }
        }
        #endregion

        #region 初始化H按钮控制器

        /// <summary>
        /// 初始化H按钮控制
        /// </summary>
        private void InitHButtonContainer()
        {
            // Builds one button per "QuoteTabButton" entry. The first entry gets a leading
            // splitter line and the last loses its trailing one; with a single entry both apply.
            // Matching uses reference equality with the list items.
            this._HButtonData = Dc.GetMainQuoteButtonData()["QuoteTabButton"];
            List<HButtonItemContainer> list = new List<HButtonItemContainer>();
            foreach (TabData tmpItem in this._HButtonData)
            {
                HButtonItemContainer item = new HButtonItemContainer();
                item.Text = tmpItem.Name;
                if (tmpItem == this._HButtonData[0])
                {
                    item.DrawForeSpliterLine = true;
                }
                if (tmpItem == this._HButtonData[_HButtonData.Count - 1])
                {
                    item.DrawBackSpliterLine = false;
                }
                list.Add(item);
            }
            hButtonControl.HasMoreButton = false;
            this.hButtonControl.SetTabCaption(list.ToArray());
            hButtonControl.TabItemWidth = 82;
        }

        /// <summary>
        /// Maps the clicked item's Index to its id. "settarget" opens the column settings and
        /// "export" exports to Excel, both only when the current control is a CtrlReportForm. Any
        /// other id does nothing.
        /// </summary>
        private void hButtonControl_ButtonClick(object sender, MouseEventArgs e)
        {
            if (_HButtonData == null || _HButtonData.Count == 0)
            {
                return;
            }
            string btnID = _HButtonData[((HButtonItemContainer)sender).Index].Id;
            if (btnID.Equals("settarget"))
            {
                if (_CustControls.ContainsKey(_CurrentCtrlId)
                    && _CustControls[_CurrentCtrlId] is CtrlReportForm)
                {
                    CtrlReportForm form = _CustControls[_CurrentCtrlId] as CtrlReportForm;
                    form.OpenSetGridColumnForm();
                }
            }
            else if (btnID.Equals("export"))
            {
                if (_CustControls.ContainsKey(_CurrentCtrlId)
                    && _CustControls[_CurrentCtrlId] is CtrlReportForm)
                {
                    CtrlReportForm form = _CustControls[_CurrentCtrlId] as CtrlReportForm;
                    form.ExportDataToExcel();
                }
            }
        }
        #endregion

        #region 实时行情及切换操作
        /// <summary>
        /// Sends the key back to this view's own window handle so keys pressed while panelMain has
        /// focus reach the view's key handling; nothing is sent while the view has no parent.
        /// </summary>
        private void panelMain_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (this.Parent != null)
                CastleServiceHelper.SendMessage(this.Handle, 0x100, Convert.ToInt32(e.KeyData), 0);//WM_KEYDOWN
        }

        /// <summary>
        /// Same as panelMain_KeyDown, for key release.
        /// </summary>
        private void panelMain_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (this.Parent != null)
                CastleServiceHelper.SendMessage(this.Handle, 0x101, Convert.ToInt32(e.KeyData), 0);//WM_KEYUP
        }

        #endregion

        #endregion

        #region 板块树操作

        /// <summary>
        /// 初始化树节点
        /// </summary>
        private void InitTreeListItems()
        {
            _BlockTree = new TorroVan.BlockTreeList.BlockTreeList();
            _BlockTree.Dock = DockStyle.Fill;
            // Double-click and selection both change the sector, but only the selection handler
            // also resets the selected code to 0.
            _BlockTree.OnTreeListDoubleClick += new TorroVan.Event.TreeListCustomEvent.TreeListDoubleClickEventHandle(_BlockTree_OnTreeListDoubleClick);
            _BlockTree.OnTreeListItemSelected += new TorroVan.Event.TreeListCustomEvent.TreeListFilterAfterSelectItemEventHandle(_BlockTree_OnTreeListItemSelected);
            // Keys pressed in the tree are forwarded to the view's OnKeyDown.
            _BlockTree.treeList.KeyDown+=new KeyEventHandler(_BlockTree_KeyDown);                                                             
            _BlockTree.treeList.Appearance.Empty.BackColor = System.Drawing.Color.Black;
            _BlockTree.treeList.Appearance.HideSelectionRow.BackColor = ColorThemeManager.CurrentColorTheme.SelectedBackColor;
            _BlockTree.treeList.Appearance.Row.BackColor = Color.Black;
            _BlockTree.treeList.Appearance.Row.Options.UseForeColor = true;
            _BlockTree.treeList.Appearance.Row.ForeColor = ColorThemeManager.CurrentColorTheme.CommonTextColor;
            _BlockTree.treeList.Appearance.Row.Font = QuoteFontManager.CurrentQuoteFont.Font8;
            _BlockTree.IsCustomDrawNode = false;
            panelLeft.Controls.Add(_BlockTree);
            panelLeft.Controls.Add(ctrlTreeTip);
            panelLeft.Controls.Add(ctrlHideArrow);
            ctrlHideArrow.MouseMove += new MouseEventHandler(ctrlHideArrow_MouseMove);
            ctrlHideArrow.MouseLeave += new EventHandler(ctrlHideArrow_MouseLeave);
            ctrlHideArrow.MouseDown += new MouseEventHandler(ctrlHideArrow_MouseDown);
            ctrlHideArrow.MouseUp += new MouseEventHandler(ctrlHideArrow_MouseUp);

            // A 2-pixel line added to the view itself rather than panelLeft, so while dragging it
            // can move across the whole view. It stays hidden until a drag starts in
            // ctrlHideArrow_MouseDown.
            _CtrlBoundLine = new CtrlBoundLine();
            _CtrlBoundLine.Size = new Size(2, 10);
            _CtrlBoundLine.Location = new Point(0, 0);
            _CtrlBoundLine.BackColor = Color.Transparent;
            _BoundMoveTimer.Tick += new EventHandler(boundMoveTimer_Tick);
            // The line follows the mouse on each 100 ms tick, about ten updates per second,
            // between MouseDown and MouseUp.
            _BoundMoveTimer.Interval = 100;

            this.Controls.Add(_CtrlBoundLine);
            this._CtrlBoundLine.Hide();
        }

        /// <summary>
        /// 键盘事件相应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _BlockTree_KeyDown(object sender, KeyEventArgs e)
        {
            this.OnKeyDown(e);
        }

        /// <summary>
        /// Same flow as MarketQuotation_SectorMenu_SectorSelected, using the double-clicked row's
        /// ID as the sector.
        /// </summary>
        void _BlockTree_OnTreeListDoubleClick(object sender, MouseEventArgs e, BindingType rows)
        {
            if (BlockID == rows.ID)
            {
                return;
            }

            BlockID = rows.ID;
            ShowCurrentCtrlCommon(true);
            UpdateParameters(true);
        }

        /// <summary>
        /// 树型列表（自选、专家、概念、地域、组合查询、类梯队和行业）选中事件
        /// </summary>
        /// <param name="blockInfo">选中的代码表信息</param>
        /// <param name="sender">事件触发者</param>
        void _BlockTree_OnTreeListItemSelected(object sender, LanraVel.BindingType blockInfo)
        {
            // Selecting the sector already shown does nothing.
            if (BlockID == blockInfo.ID)
            {
                return;
            }

            // The sector is applied only when a current control exists. Its Active flag is passed
            // as the request flag, so an active control is reconfigured and asked for data, while
            // an inactive one is only configured and left inactive.
            if (_CustControls.ContainsKey(_CurrentCtrlId))
            {
                BlockID = blockInfo.ID;
                _SelectedCode = 0;
                ShowCurrentCtrlCommon(((CtrlCommon)_CustControls[_CurrentCtrlId]).Active);
                UpdateParameters(true);
            }
        }

        #endregion

        #region 箭头事件相应
        /// <summary>
        /// 定时器触发事件，获取鼠标现在所在位置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void boundMoveTimer_Tick(object sender, EventArgs e)
        {
            // Places the line at the mouse's X in view coordinates, less the press offset
            // mouseDownX, plus 5, clamped to 0 through Width minus line width. Example: view left
            // edge at screen 100, mouse at 350 and mouseDownX 4 give x = 251; with Width 844 the
            // cap is 842.
            int x;
            Point p = Control.MousePosition;
            x = p.X - this.PointToScreen(new Point(0, 0)).X - mouseDownX + 5;//修正边线的位置
            if (x < 0)
            {
                _CtrlBoundLine.Location = new Point(0, _CtrlBoundLine.Location.Y);
            }
            else if (x > this.Width - _CtrlBoundLine.Width)
            {
                _CtrlBoundLine.Location = new Point(this.Width - _CtrlBoundLine.Width, _CtrlBoundLine.Location.Y);
            }
            else
            {
                _CtrlBoundLine.Location = new Point(x, _CtrlBoundLine.Location.Y);
            }
        }

        /// <summary>
        /// 鼠标松开事件,拖动改变板块树菜单宽度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ctrlHideArrow_MouseUp(object sender, MouseEventArgs e)
        {
            // Ends a drag: the timer stops and the left panel width becomes the line's X plus 5,
            // with a floor of 10 and a ceiling of the view width. Example: line at X 251 gives
            // width 256, and X 3 gives 10.
            if (mouseDown)
            {
                _BoundMoveTimer.Stop();
                int width = 0;
                if (_CtrlBoundLine.Location.X - 5 < 0)
                {
                    width = 10;
                }
                else
                {
                    if (_CtrlBoundLine.Location.X + 5 > this.Width)
                    {
                        width = this.Width;
                    }
                    else
                    {
                        width = _CtrlBoundLine.Location.X + 5;
                    }
                }
                panelLeft.Size = new Size(width, panelLeft.Height);
                _CtrlBoundLine.Hide();
                mouseDown = false;
            }
            base.OnMouseUp(e);
        }

        /// <summary>
        /// 鼠标按下事件，修改菜单的开合状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ctrlHideArrow_MouseDown(object sender, MouseEventArgs e)
        {
            // With the tree visible, a press outside a 60-pixel band around the arrow's vertical
            // center starts a drag; inside the band it collapses the tree. Example: arrow height
            // 623 gives center 311, so Y above 341 or below 281 drags. With the tree hidden, any
            // press expands it.
            if (_BlockTree.Visible)
            {
                if (e.Y > (ctrlHideArrow.Height / 2 + 30) || e.Y < (ctrlHideArrow.Height / 2 - 30))
                {
                    mouseDown = true;
                    mouseDownX = e.X;
                    _CtrlBoundLine.Location = new Point(ctrlHideArrow.Location.X + 5, this.Top);
                    _CtrlBoundLine.Width = 2;
                    _CtrlBoundLine.Height = ctrlHideArrow.Height;
                    _CtrlBoundLine.Show();
                    _CtrlBoundLine.BringToFront();
                    _BoundMoveTimer.Start();
                    base.OnMouseDown(e);
                    return;
                }
            }
            if (_BlockTree.Visible)
            {
                _BlockTree.Hide();
                ctrlHideArrow.DirectionStyle = CtrlHideArrow.DIRECTIONSTYLE.REVERSAL;
                // If the panel already has the arrow's size, resizing would not repaint, so the
                // arrow is invalidated to show its new direction.
                if (panelLeft.Size != ctrlHideArrow.Size)
                {
                    panelLeft.Size = ctrlHideArrow.Size;
                }
                else
                {
                    ctrlHideArrow.Invalidate();
                }
            }
            else
            {
                panelLeft.Size = LeftPanelSize;
                ctrlHideArrow.DirectionStyle = CtrlHideArrow.DIRECTIONSTYLE.NORMAL;
                _BlockTree.Show();
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// 鼠标离开箭头事件,修改鼠标的光标样式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ctrlHideArrow_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// 鼠标在箭头上活动事件,更改鼠标的样式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ctrlHideArrow_MouseMove(object sender, MouseEventArgs e)
        {
            // Uses the same band test as ctrlHideArrow_MouseDown, so the resize cursor shows
            // exactly where a press would start a drag, and stays on throughout a drag.
            if (_BlockTree.Visible)
            {
                if (e.Y > (ctrlHideArrow.Height / 2 + 30) || e.Y < (ctrlHideArrow.Height / 2 - 30) || mouseDown)
                {
                    this.Cursor = Cursors.SizeWE;
                }
                else
                {
                    this.Cursor = Cursors.Default;
                }
            }
            else
            {
                this.Cursor = Cursors.Default;
            }
        }
        #endregion

        #region 重载

        /// <summary>
        ///设置页面标题
        /// </summary>
        protected override void SetPageTitle()
        {
            // Needs an active tab, since the title is the active tab's name; without an
            // AppControlBase the title is computed but not sent.
            string pageTitle = _HTabData[hTabControl.ActiveIndex].Name;
            if (this.AppControlBase != null)
            {
                this.AppControlBase.SetPageTitle(this.GetControlBaseHandle(), pageTitle);
            }
        }
        /// <summary>
        /// 重载加入视图事件
        /// </summary>
        /// <param name="parameters">视图所携带参数列表</param>
        public override void OnViewLoadIn(Hashtable parameters)
        {
            // Cleared first so the CtrlType setter, which ignores an unchanged value, always
            // reapplies the requested report type.
            _CtrlType = string.Empty;
            // A sector id is applied only if its trimmed length exceeds 2. Example: "3001" is
            // taken, while "" or "12" keep the current sector.
            if (parameters.ContainsKey("sectorid")
                && ((string)parameters["sectorid"]).Trim().Length > 2)
            {
                BlockID = (string)parameters["sectorid"];
            }
            if (parameters.ContainsKey("reporttype"))
            {
                CtrlType = (string)parameters["reporttype"];
            }

            if (parameters.ContainsKey("selectedcode"))
            {
                // UpdateParameters stores the code as a string, so it is converted back here; a
                // missing key resets it to 0.
                _SelectedCode = Convert.ToInt32(parameters["selectedcode"]);
            }
            else
            {
                //重置选中代码
                _SelectedCode = 0;
            }
			
            // Shows a control only when both a sector and a report type are known, switching to
            // CtrlType's control first.
            if (!String.IsNullOrEmpty(BlockID) && !String.IsNullOrEmpty(CtrlType))
            {
                CurrentCtrlId = CtrlType;
                ShowCurrentCtrlCommon(true);
            }
            base.OnViewLoadIn(parameters);
        }

        /// <summary>
        /// 重载退出当前视图加载事件
        /// </summary>
        public override void OnViewLoadOut()
        {
            // Deactivates the shown control and saves the report configuration before leaving the
            // view.
            if (_CustControls.ContainsKey(_CurrentCtrlId) && _CustControls[_CurrentCtrlId] is CtrlCommon)
            {
                ((CtrlCommon)_CustControls[_CurrentCtrlId]).Active = false;
            }
            ReportConfigMananger.GetInstance().SaveCustomerConfig();
            base.OnViewLoadOut();
        }

        /// <summary>
        /// 窗体创建时的处理
        /// </summary>
        public override void OnInstanceCreated()
        {
            // Passes the created flag to the current control; the CurrentCtrlId setter calls this
            // again after each switch so later controls receive it too.
            if (_CustControls.ContainsKey(_CurrentCtrlId) && _CustControls[_CurrentCtrlId] is CtrlCommon)
            {
                ((CtrlCommon)_CustControls[_CurrentCtrlId]).IsInstanceCreated = true;
            }
            base.OnInstanceCreated();
        }

        /// <summary>
        /// 请求所有数据
        /// </summary>
        public override void RequestAll()
        {
            // Delegates to the current control and does nothing when there is none.
            if (_CustControls.ContainsKey(_CurrentCtrlId) && _CustControls[_CurrentCtrlId] is CtrlCommon)
            {
                ((CtrlCommon)_CustControls[_CurrentCtrlId]).RequestAll();
            }
        }

        /// <summary>
        /// 视图被关闭事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Each cached report form gets DestroyWorkThread; the shared grid form appears under
            // up to six keys, so it can receive the call more than once.
            foreach (Control c in _CustControls.Values)
            {
                if (c is SolveZa.ReportForm.CtrlReportForm)
                {
                    ((SolveZa.ReportForm.CtrlReportForm)c).DestroyWorkThread();
                }
            }
            base.OnHandleDestroyed(e);
        }
        #endregion

        #region 业务逻辑

        /// <summary>
        /// 刷新参数
        /// </summary>
        /// <param name="pushStack"></param>
        private void UpdateParameters(bool pushStack)
        {
            // Writes the same three keys OnViewLoadIn reads, so loading the view with these
            // parameters restores sector, report type and selected code.
            Hashtable param = new Hashtable();
            param.Add("sectorid", BlockID);
            param.Add("reporttype", CtrlType);
            param.Add("selectedcode", _SelectedCode.ToString());
            ViewLoader.UpdateParameters(param, pushStack);
        }

        /// <summary>
        /// 显示从数据中心获得的数据
        /// </summary>
        /// <param name="request">是否向交易端请求指定代码表的数据</param>
        private void ShowCurrentCtrlCommon(bool request)
        {
            // Configures the current control by its concrete type, then optionally requests data.
            // A report form gets the sector and selected code. A multi-stock list gets market,
            // sector and sort order, and a rank view gets the sector id. Nothing happens when the
            // current control is missing or not a CtrlCommon.
            if (_CustControls.ContainsKey(_CurrentCtrlId) && _CustControls[_CurrentCtrlId] is CtrlCommon)
            {
                if (_CustControls[_CurrentCtrlId] is CtrlReportForm)
                {
                    CtrlReportForm ctrlReport = (CtrlReportForm)_CustControls[_CurrentCtrlId];
                    ctrlReport.SetMarketContainerID(this.BlockID);
                    ctrlReport.SelectedCode = this._SelectedCode;
                }
                else if (_CustControls[_CurrentCtrlId] is CtrlMultiStockList)
                {
                    CtrlMultiStockList ctrlStockList = _CustControls[_CurrentCtrlId] as CtrlMultiStockList;

                    // Defaults to stock code, descending; when the shared marketQuotation control
                    // is a CtrlMarketQuotation, its grid sort for this sector replaces the
                    // default.
                    FieldIndex sortColumn = FieldIndex.StockCode;
                    LorreNor.SortMode sortOrder = SortMode.Descend;
                    if (_CustControls.ContainsKey("marketQuotation") && _CustControls["marketQuotation"] is CtrlMarketQuotation)
                    {
                        CtrlMarketQuotation marketQuotation = _CustControls["marketQuotation"] as CtrlMarketQuotation;
                        marketQuotation.GetGridSortInfo(_BlockID, ref sortColumn, ref sortOrder);
                    }

                    ctrlStockList.SetMarket(Dc.GetMarketByPublishCode(BlockID));
                    ctrlStockList.SetSector(BlockID, sortColumn, sortOrder, true);
                }
                else if (_CustControls[_CurrentCtrlId] is CtrlRankShow)
                {
                    CtrlRankShow ctrlRankShow = _CustControls[_CurrentCtrlId] as CtrlRankShow;
                    ctrlRankShow.SetSectorId(BlockID);
                }
                // An active control is asked for all data directly, while an inactive one is only
                // set Active.
                if (request)
                {
                    if (((CtrlCommon)_CustControls[_CurrentCtrlId]).Active)
                    {
                        ((CtrlCommon)_CustControls[_CurrentCtrlId]).RequestAll();
                    }
                    else
                    {
                        ((CtrlCommon)_CustControls[_CurrentCtrlId]).Active = true;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        ///资讯加载完成后加载板块树
        /// </summary>
        public override void DelayLoad()
        {
            // The tree is filled with all block categories the first time only.
            if (!_isBindSysTreeList)
            {
                //绑定板块树
                _BlockTree.BindSysTreeList(EBlockCategory.AllBlock);
                _isBindSysTreeList = true;
            }
        }

        internal void SetMultiStockCodeFromKeyBoard(int code)
        {
            // Acts only while "multiStockList" is the current, cached control, and passes the
            // typed code to that list.
            if (this._CurrentCtrlId == "multiStockList" && _CustControls.ContainsKey(_CurrentCtrlId))
            {
                CtrlMultiStockList stockList = _CustControls[_CurrentCtrlId] as CtrlMultiStockList;
                stockList.SetInputCode(code);
            }
        }

        #region 窗体设计器生成的代码
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the component container when disposing and it exists, then lets the base
            // class dispose the controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panelLeft = new System.Windows.Forms.Panel();
            this.panelHTable = new System.Windows.Forms.Panel();
            this.panelMain = new System.Windows.Forms.Panel();
            this.hTabControl = new SolveZa.CommonControls.HTabControlNew();
            this.hButtonControl = new SolveZa.CommonControls.HTabControlNew();
            this.ctrlTreeTip = new CtrlTreeTip();
            this.ctrlHideArrow = new CtrlHideArrow();
            this.SuspendLayout();
            // 
            // panelLeft
            // 
            this.panelLeft.BackColor = System.Drawing.Color.Black;
            this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeft.Location = new System.Drawing.Point(0, 0);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(200, 623);
            this.panelLeft.TabIndex = 2;
            // 
            // panelHTable
            // 
            this.panelHTable.BackColor = System.Drawing.Color.Black;
            this.panelHTable.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHTable.Location = new System.Drawing.Point(200, 0);
            this.panelHTable.Name = "panelHTable";
            this.panelHTable.Size = new System.Drawing.Size(644, 20);
            this.panelHTable.TabIndex = 1;
            // 
            // panelMain
            // 
            this.panelMain.BackColor = System.Drawing.Color.Black;
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(200, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(644, 623);
            this.panelMain.TabIndex = 0;
            this.panelMain.KeyDown += new System.Windows.Forms.KeyEventHandler(this.panelMain_KeyDown);
            this.panelMain.KeyUp += new System.Windows.Forms.KeyEventHandler(this.panelMain_KeyUp);
            // 
            // ctrlTreeTip
            // 
            this.ctrlTreeTip.BackColor = System.Drawing.Color.Black;
            this.ctrlTreeTip.Dock = System.Windows.Forms.DockStyle.Top;
            this.ctrlTreeTip.Location = new System.Drawing.Point(0, 0);
            this.ctrlTreeTip.Name = "ctrlTreeTip";
            this.ctrlTreeTip.Size = new System.Drawing.Size(190, 27);
            this.ctrlTreeTip.TabIndex = 0;
            // 
            // ctrlHideArrow
            // 
            this.ctrlHideArrow.BackColor = System.Drawing.Color.Black;
            this.ctrlHideArrow.Dock = System.Windows.Forms.DockStyle.Right;
            this.ctrlHideArrow.DirectionStyle = SolveZa.Controls.CtrlHideArrow.DIRECTIONSTYLE.NORMAL;
            this.ctrlHideArrow.Location = new System.Drawing.Point(190, 0);
            this.ctrlHideArrow.Name = "ctrlHideArrow";
            this.ctrlHideArrow.Size = new System.Drawing.Size(10, 623);
            this.ctrlHideArrow.TabIndex = 1;
            // 
            // hTabControl
            // 
            this.hTabControl.ActiveIndex = -1;
            this.hTabControl.BackColor = System.Drawing.Color.Black;
            this.hTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hTabControl.Location = new System.Drawing.Point(0, 0);
            this.hTabControl.Name = "hTabControl";
            this.hTabControl.Size = new System.Drawing.Size(793, 18);
            this.hTabControl.TabButtonStyle = SolveZa.CommonControls.HTabContainerNew.TABNEWSTYLE.NORMAL;
            this.hTabControl.TabIndex = 0;
            this.hTabControl.TabItemWidth = 82;
            this.hTabControl.ActiveChangedHandle += new SolveZa.CommonControls.ActiveChanged(this.hTabControl_ActiveChangedHandle);
            // 
            // hButtonControl
            // 
            this.hButtonControl.ActiveIndex = -1;
            this.hButtonControl.BackColor = System.Drawing.Color.Black;
            this.hButtonControl.Dock = System.Windows.Forms.DockStyle.Right;
            this.hButtonControl.Name = "hButtonControl";
            this.hButtonControl.Size = new System.Drawing.Size(164, 18);
            this.hButtonControl.TabButtonStyle = SolveZa.CommonControls.HTabContainerNew.TABNEWSTYLE.NORMAL;
            this.hButtonControl.TabIndex = 1;
            this.hButtonControl.TabItemWidth = 82;
            this.hButtonControl.ButtonClick += new System.EventHandler<System.Windows.Forms.MouseEventArgs>(this.hButtonControl_ButtonClick);
            // 
            // QuoteReportsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.panelHTable);
            this.Controls.Add(this.panelLeft);
            this.Name = "QuoteReportsView";
            this.Size = new System.Drawing.Size(844, 623);
            this.panelHTable.Controls.Add(this.hTabControl);
            this.panelHTable.Controls.Add(this.hButtonControl);
            this.ResumeLayout(false);
        }
        #endregion
    }
}

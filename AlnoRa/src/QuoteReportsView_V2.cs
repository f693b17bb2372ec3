/*
 * Hosts a market report view with a collapsible block tree on the left, a strip of report tabs and
 * action buttons along the top, and one report control filling the main area. Picking a block in
 * the tree or a sector inside a report sets BlockID, which chooses the tab set and button set for
 * that block. Switching tabs sets CurrentCtrlId, which creates or reuses a cached report control
 * and swaps it into panelMain. ShowCurrentCtrlCommon then pushes the block, code and sort state
 * into that control. UpdateParameters writes the same state back to ViewLoader under the keys that
 * OnViewLoadIn reads, so the view can be restored from them.
 */
using CyriTo;
using TorroVan.BlockTreeList;
using TorroVan.Event;
using LanraVel;
using LorreNor;
using SolveZa.Base;
using SolveZa.CommonControls;
using SolveZa.Controls;
using SolveZa.ReportForm;
using SolveZa.SectorCtrl;
using DalsaVexDataCore;
using DalsaVexDataIO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlnoRa
{
    public class QuoteReportsView_V2 : QuoteBaseView
    {
        /// <summary>
        /// Drives the splitter drag: each tick moves the bound line to follow the mouse while the
        /// hide arrow is held down.
        /// </summary>
        private Timer _BoundMoveTimer = new Timer();
        private BlockTreeList _BlockTree;
        /// <summary>
        /// Thin vertical line shown over the view during a drag to preview where the left panel's
        /// edge will land.
        /// </summary>
        private CtrlBoundLine _CtrlBoundLine;
        /// <summary>
        /// Name of the tab configuration chosen for the current block; the tabs are rebuilt only
        /// when this name changes.
        /// </summary>
        private string _HTabConfigName = string.Empty;
        /// <summary>
        /// Null until the first block is set, so the first BlockID assignment always builds the
        /// button strip for the block's kind.
        /// </summary>
        private bool? _IsCustBlock = null;
        /// <summary>
        /// Tab entries for the current configuration; their order matches the tab captions, so
        /// hTabControl.ActiveIndex indexes straight into this list.
        /// </summary>
        private List<TabData> _HTabData = new List<TabData>();
        /// <summary>
        /// Button entries in caption order; a clicked button's Index selects its entry here.
        /// </summary>
        private List<TabData> _HButtonData = new List<TabData>();
        /// <summary>
        /// Report controls created so far, keyed by control id; the six shared report ids all map
        /// to one instance.
        /// </summary>
        private Dictionary<string, Control> _CustControls;
        /// <summary>
        /// Id of the control now shown in panelMain; it is changed only through CurrentCtrlId so
        /// the swap logic runs.
        /// </summary>
        private string _CurrentCtrlId = string.Empty;

        private IContainer components = null;
        private Panel panelLeft;
        private Panel panelHTable;
        private Panel panelMain;
        private CtrlHideArrow ctrlHideArrow;
        private CtrlTreeTip ctrlTreeTip;
        private HTabControlNew hTabControl;
        private HTabControlNew hButtonControl;

        private string _BlockID = string.Empty;
        /// <summary>
        /// 板块ID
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
                    // The setter compares against _BlockID, which is assigned only at the end, so
                    // while it runs the BlockID getter still returns the old block.
                    string cfg = DataCenterCore.GetQuoteReqortsHTableConfig(value);
                    if (_HTabConfigName != cfg)
                    {
                        _HTabConfigName = cfg;
                        // After the tabs are rebuilt, keep the current report type if the new tab
                        // set has it, matched case-insensitively.
                        InitHTableContainer();
                        if (!string.IsNullOrEmpty(CtrlType))
                        {
                            TabData data = null;
                            foreach (TabData td in _HTabData)
                            {
                                if (td.Id.Equals(CtrlType, StringComparison.OrdinalIgnoreCase))
                                {
                                    data = td;
                                    break;
                                }
                            }
                            if (data == null)
                            {
                                // The new tab set lacks the current type: fall back to the first
                                // tab and switch the shown control here, since this path does not
                                // go through hTabControl_ActiveChangedHandle.
                                hTabControl.SetIndexOnly(0);
                                _CtrlType = _HTabData[hTabControl.ActiveIndex].Id;
                                CurrentCtrlId = _CtrlType;
                            }
                            else
                            {
                                hTabControl.SetIndexOnly(data.Index);
                            }
                        }
                    }
                    bool isCustBlock = DataCenterCore.IsCustomerBlock(value);
                    // Customer blocks use the QuoteTabButton_CB button set and all other blocks
                    // use QuoteTabButton; the strip is rebuilt only when the block kind changes.
                    if (_IsCustBlock != isCustBlock)
                    {
                        _IsCustBlock = isCustBlock;
                        if (_IsCustBlock.Value)
                        {
                            InitHButtonContainer("QuoteTabButton_CB");
                        }
                        else
                        {
                            InitHButtonContainer("QuoteTabButton");
                        }
                        SetHButtonEnableState();
                    }
                    _BlockID = value;
                }
            }
        }

        private string _CtrlType = string.Empty;
        /// <summary>
        /// Only moves the tab selection; the caller switches the shown control by setting
        /// CurrentCtrlId afterwards.
        /// </summary>
        private string CtrlType {
            get { return _CtrlType; }
            set
            {
                if (_CtrlType != value)
                {
                    TabData newData = null;
                    foreach (TabData td in _HTabData)
                    {
                        if (td.Id.Equals(value, StringComparison.OrdinalIgnoreCase))
                        {
                            newData = td;
                            break;
                        }
                    }
                    if (newData != null)
                    {
                        hTabControl.SetIndexOnly(newData.Index);
                    }
                    else
                    {
                        hTabControl.SetIndexOnly(0);
                    }
                    SetHButtonEnableState();
                    _CtrlType = _HTabData[hTabControl.ActiveIndex].Id;
                }
            }
        }

        private string _ReportType = string.Empty;
        ///<summary>
        /// 当前股票代码
        /// </summary>
        private int _SelectedCode;

        /// <summary>
        /// One-shot sort column and mode read from load parameters; OnViewLoadIn clears the column
        /// again once it has been applied.
        /// </summary>
        private string _SortColumn = string.Empty;
        private SortMode _SortMode;
        /// <summary>
        /// Sort state handed to the multi-stock list; when a report form is swapped out, its grid
        /// sort is copied into these two fields.
        /// </summary>
        private FieldIndex     _MS_SortFieldIndex = FieldIndex.VolumeRatio;
        private SortMode _MS_SortMode = SortMode.Ascending;

        /// <summary>
        /// One-shot serial number from load parameters, passed to a report form and then reset to
        /// 0.
        /// </summary>
        private int _SerialNumber;
        /// <summary>
        /// X offset inside the hide arrow where the drag began, so the line keeps the same offset
        /// from the mouse.
        /// </summary>
        int mouseDownX;
        /// <summary>
        /// True while a splitter drag is in progress, between MouseDown and MouseUp on the hide
        /// arrow.
        /// </summary>
        bool mouseDown;
        bool _isBindSysTreeList;
        /// <summary>
        /// Left panel size captured after InitializeComponent; expanding the collapsed panel
        /// restores this size.
        /// </summary>
        Size LeftPanelSize;
        private string CurrentCtrlId
        {
            get { return _CurrentCtrlId; }
            set
            {
                if (_CurrentCtrlId != value)
                {
                    // Called before the field changes, so the handler still receives the old id
                    // and can find the control to remove.
                    OnStockCtrlIdChanged(value, _CurrentCtrlId);
                    _CurrentCtrlId = value;
                    SetPageTitle();
                    //命令树创建后再激活板块
                    if (IsInstanceCreated)
                    {
                        // Passes the created-instance flag on to the newly shown control.
                        OnInstanceCreated();
                    }
                }
            }
        }

        public QuoteReportsView_V2()
        {
            _CustControls = new Dictionary<string, Control>();
            InitializeComponent();
            // Captured before InitTreeListItems adds the tree, so it holds the designer size of
            // the panel.
            LeftPanelSize = panelLeft.Size;
            InitTreeListItems();
            // Starts with the non-customer button set; BlockID replaces it once a block is known.
            // No tabs exist until BlockID sets a configuration.
            InitHButtonContainer("QuoteTabButton");
            _BlockTree.Visible = true;
            ctrlHideArrow.DirectionStyle = CtrlHideArrow.DIRECTIONSTYLE.LEFT;
        }

        /// <summary>
        /// 股票控件单号改变后触发该事件
        /// </summary>
        /// <param name="newId"></param>
        /// <param name="oldId"></param>
        private void OnStockCtrlIdChanged(string newId, string oldId)
        {
            // Reuses a cached control when one exists; otherwise builds one from the id through
            // ReflectService and caches it. Creation errors are logged and leave nothing shown.
            Control ct = null;
            _CustControls.TryGetValue(newId, out ct);
            if (ct == null)
            {
                try
                {
                    ct = ReflectService.GetService(newId) as Control;
                    if (ct != null)
                    {
                        if (ct is CtrlReportForm_V2)
                        {
                            ((CtrlReportForm_V2)ct).SectorSelected += new SectorSelectedHandler(MarketQuotation_SectorMenu_SectorSelected);
                            ((CtrlReportForm_V2)ct).CodeSelectChanged += new CodeSelectChangedHandler(MarketQuotation_CodeSelectChanged);
                            ((CtrlReportForm_V2)ct).SectorElementCopy += new SectorElementCopyHandler(MarketQuotation_SectorElementCopy);
                        }

                        // These six ids share a single report form, registered under every one of
                        // their keys, so moving among them keeps the same control and only changes
                        // its CurrentReportFormID.
                        if (newId == "marketQuotation" || newId == "positionChange" || newId == "moneyFlow" || newId == "ddeDecision" || newId == "profitForecast" || newId == "financialData")
                        {
                            _CustControls["marketQuotation"] = ct;
                            _CustControls["positionChange"] = ct;
                            _CustControls["moneyFlow"] = ct;
                            _CustControls["ddeDecision"] = ct;
                            _CustControls["profitForecast"] = ct;
                            _CustControls["financialData"] = ct;
                        }
                        else
                        {
                            _CustControls.Add(newId, ct);
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogUtilities.LogMessage(ex.Message);
                }
            }

            if (ct != null)
            {
                Control dlt = null;
                _CustControls.TryGetValue(oldId, out dlt);
                // When old and new ids map to the same shared instance, nothing is added or
                // removed. For example, marketQuotation to moneyFlow skips the swap and only sets
                // CurrentReportFormID to moneyFlow.
                if (!ReferenceEquals(dlt, ct))
                {
                    ct.Dock = DockStyle.Fill;
                    panelMain.Controls.Add(ct);
                    ct.Focus();
                    if (dlt != null)
                    {
                        // The outgoing report form's grid sort is kept in _MS_SortFieldIndex and
                        // _MS_SortMode before it is removed.
                        if (dlt is CtrlReportForm_V2)
                        {
                            ((CtrlReportForm_V2)dlt).GetGridSortInfo(out _MS_SortFieldIndex, out _MS_SortMode);
                        }
                        // Deactivates the outgoing control before removing it from the panel.
                        if (dlt is CtrlCommon)
                        {
                            ((CtrlCommon)dlt).Active = false;
                        }
                        panelMain.Controls.Remove(dlt);
                    }
                }

                if (ct is CtrlReportForm_V2)
                {
                    ((CtrlReportForm_V2)ct).CurrentReportFormID = newId;
                }
            }
        }

        /// <summary>
        /// A sector picked inside a report moves the whole view to that block, refreshes the
        /// control and pushes a new parameter entry.
        /// </summary>
        private void MarketQuotation_SectorMenu_SectorSelected(object sender, SectorSelectedEventArgs sectorSelected)
        {
            if (BlockID == sectorSelected.SectorID)
            {
                return;
            }
            BlockID = sectorSelected.SectorID;

            ShowCurrentCtrlCommon(true);
            UpdateParameters(true);
        }
        /// <summary>
        /// A new code selection records the code and updates the parameters with pushStack false,
        /// so the block stays the same.
        /// </summary>
        private void MarketQuotation_CodeSelectChanged(int codeSelect)
        {
            _SelectedCode = codeSelect;

            UpdateParameters(false);
        }
        /// <summary>
        /// Hands the copied stock codes of the current block to ViewLoader.
        /// </summary>
        private void MarketQuotation_SectorElementCopy(List<int> unicode)
        {
            ViewLoader.CurrentBlockStocks = unicode;
        }
        #region 页签类型
        /// <summary>
        /// 初始化HTab
        /// </summary>
        private void InitHTableContainer()
        {
            // _HTabConfigName must be a key of the tab data dictionary, because the indexer throws
            // for a missing key.
            _HTabData = Dc.GetQuoteReportTabData()[_HTabConfigName];
            List<HButtonItemContainerBase> cs = new List<HButtonItemContainerBase>();
            for (int i = 0; i < _HTabData.Count; i++)
            {
                HButtonItemTabContainer bc = new HButtonItemTabContainer();
                bc.Text = _HTabData[i].Name;
                cs.Add(bc);
            }
            hTabControl.SetTabCaption(cs.ToArray());
            hTabControl.TabItemWidth = QuoteFontManager.Caculate_Dpi_PX(82);
        }

        /// <summary>
        /// Button states are refreshed before the early return, so they follow the active tab even
        /// when the shown control does not change.
        /// </summary>
        private void hTabControl_ActiveChangedHandle(int old, int active)
        {
            SetHButtonEnableState();
            if (CurrentCtrlId == _HTabData[active].Id)
            {
                return;
            }
            CurrentCtrlId = _HTabData[active].Id;
            _CtrlType = CurrentCtrlId;
            // The selected code is reset so the new report does not open on the previous report's
            // stock.
            _SelectedCode = 0;
            ShowCurrentCtrlCommon(true);
            UpdateParameters(true);
        }
        
        /// <summary>
        /// settarget is enabled only on marketQuotation, and export only on the six ids that share
        /// the report form.
        /// </summary>
        private void SetHButtonEnableState()
        {
            if (_HTabData[hTabControl.ActiveIndex].Id == "marketQuotation")
            {
                hButtonControl.SetButtonEnableState("settarget", true);
            }
            else
            {
                hButtonControl.SetButtonEnableState("settarget", false);
            }
            if (_HTabData[hTabControl.ActiveIndex].Id == "marketQuotation" ||
                _HTabData[hTabControl.ActiveIndex].Id == "positionChange" ||
                _HTabData[hTabControl.ActiveIndex].Id == "moneyFlow" ||
                _HTabData[hTabControl.ActiveIndex].Id == "ddeDecision" ||
                _HTabData[hTabControl.ActiveIndex].Id == "profitForecast" ||
                _HTabData[hTabControl.ActiveIndex].Id == "financialData")
            {
                hButtonControl.SetButtonEnableState("export", true);
            }
            else
            {
                hButtonControl.SetButtonEnableState("export", false);
            }
            hButtonControl.InvalidateAll();
        }
        #endregion

        #region 按钮
        private void InitHButtonContainer(string btnConfig)
        {
            _HButtonData = Dc.GetMainQuoteButtonData()[btnConfig];
            List<HButtonItemContainer> cs = new List<HButtonItemContainer>();
            foreach (TabData td in _HButtonData)
            {
                HButtonItemContainer bc = new HButtonItemContainer();
                bc.Name = td.Id;
                bc.Text = td.Name;
                // The first button draws a leading splitter and the last drops its trailing one,
                // so the strip is closed on both sides.
                if (td == _HButtonData[0])
                {
                    bc.DrawForeSpliterLine = true;
                }
                if (td == _HButtonData[_HButtonData.Count - 1])
                {
                    bc.DrawBackSpliterLine = false;
                }
                cs.Add(bc);
            }
            hButtonControl.HasMoreButton = false;
            hButtonControl.SetTabCaption(cs.ToArray());
            hButtonControl.TabItemWidth = QuoteFontManager.Caculate_Dpi_PX(82);
            // The strip is as wide as its buttons; three buttons take three times the scaled 82
            // pixels, at a fixed height of 18.
            hButtonControl.Size = new System.Drawing.Size(cs.Count * QuoteFontManager.Caculate_Dpi_PX(82), 18);
        }

        private void hButtonControl_ButtonClick(object sender, MouseEventArgs e)
        {
            if (_HButtonData == null || _HButtonData.Count == 0)
            {
                return;
            }
            // The clicked item's Index maps to the button entry of the same position in
            // _HButtonData.
            string btnId = _HButtonData[((HButtonItemContainerBase)sender).Index].Id;
            if (btnId.Equals("settarget", StringComparison.OrdinalIgnoreCase))
            {
                // settarget and export act only when the current control is a report form; other
                // controls ignore them.
                if (_CustControls.ContainsKey(_CurrentCtrlId) && _CustControls[_CurrentCtrlId] is CtrlReportForm_V2)
                {
                    CtrlReportForm_V2 reportForm = _CustControls[_CurrentCtrlId] as CtrlReportForm_V2;
                    reportForm.OpenSetGridColumnForm();
                }
            }
            else if (btnId.Equals("export", StringComparison.OrdinalIgnoreCase))
            {
                if (_CustControls.ContainsKey(_CurrentCtrlId) && _CustControls[_CurrentCtrlId] is CtrlReportForm_V2)
                {
                    CtrlReportForm_V2 reportForm = _CustControls[_CurrentCtrlId] as CtrlReportForm_V2;
                    reportForm.ExportDataToExcel();
                }
            }
            else if (btnId.Equals("syncCustBlock", StringComparison.OrdinalIgnoreCase))
            {
                // Opens terminal settings on the UserDataSync page as a modal dialog and disposes
                // it once closed.
                TerminalSettingForm setting = new TerminalSettingForm("UserDataSync");
                setting.ShowDialog();
                setting.Dispose();
                setting = null;
            }
        }
        #endregion
        

        #region 键盘事件
        private void panelMain_KeyDown(object sender, KeyEventArgs e)
        {
            // Key presses in panelMain are posted again as WM_KEYDOWN to this view's own handle
            // with KeyData as wParam, but only while the view has a parent.
            if (this.Parent != null)
            {
                CastleServiceHelper.SendMessage(this.Handle, CastleServiceHelper.WM_KEYDOWN, Convert.ToInt32(e.KeyData), 0);
            }
        }
        private void panelMain_KeyUp(object sender, KeyEventArgs e)
        {
            if (this.Parent != null)
            {
                CastleServiceHelper.SendMessage(this.Handle, CastleServiceHelper.WM_KEYUP, Convert.ToInt32(e.KeyData), 0);
            }
        }
        #endregion

        #region 树
        private void InitTreeListItems()
        {
            _BlockTree = new BlockTreeList();
            _BlockTree.Dock = DockStyle.Fill;
            _BlockTree.OnTreeListDoubleClick += new TreeListCustomEvent.TreeListDoubleClickEventHandle(_BlockTree_OnTreeListDoubleClick);
            _BlockTree.OnTreeListItemSelected += new TreeListCustomEvent.TreeListFilterAfterSelectItemEventHandle(_BlockTree_OnTreeListItemSelected);
            _BlockTree.treeList.KeyDown += new System.Windows.Forms.KeyEventHandler(_BlockTree_KeyDown);

            _BlockTree.treeList.Appearance.Empty.BackColor = Color.Black;
            _BlockTree.treeList.Appearance.HideSelectionRow.BackColor = ColorThemeManager.CurrentColorTheme.SelectedBackColor;
            _BlockTree.treeList.Appearance.Row.BackColor = Color.Black;
            _BlockTree.treeList.Appearance.Row.Options.UseForeColor = true;
            _BlockTree.treeList.Appearance.Row.ForeColor = ColorThemeManager.CurrentColorTheme.CommonTextColor;
            _BlockTree.treeList.Appearance.Row.Font = QuoteFontManager.CurrentQuoteFont.Font8;
            _BlockTree.IsCustomDrawNode = false;
            
            // Binds the system block tree for the default category.
            _BlockTree.BindSysTreeList(default(EBlockCategory));

            // WinForms docks the last-added control first, so the right-docked arrow and the top
            // tip are placed before the tree fills the remaining space.
            panelLeft.Controls.Add(_BlockTree);
            panelLeft.Controls.Add(ctrlTreeTip);
            panelLeft.Controls.Add(ctrlHideArrow);

            ctrlHideArrow.MouseMove += new MouseEventHandler(ctrlHideArrow_MouseMove);
            ctrlHideArrow.MouseLeave += new EventHandler(ctrlHideArrow_MouseLeave);
            ctrlHideArrow.MouseDown += new MouseEventHandler(ctrlHideArrow_MouseDown);
            ctrlHideArrow.MouseUp += new MouseEventHandler(ctrlHideArrow_MouseUp);
            
            // The bound line is a child of the whole view, not of panelLeft, so it can be dragged
            // beyond the panel's current edge; it stays hidden until a drag starts.
            _CtrlBoundLine = new CtrlBoundLine();
            _CtrlBoundLine.Size = new Size(2, 10);
            _CtrlBoundLine.Location = new Point(0, 0);
            _CtrlBoundLine.BackColor = Color.Transparent;

            _BoundMoveTimer.Tick += new EventHandler(boundMoveTimer_Tick);
            _BoundMoveTimer.Interval = 100;

            this.Controls.Add(_CtrlBoundLine);

            _CtrlBoundLine.Hide();
        }

        private void _BlockTree_KeyDown(object sender, KeyEventArgs e)
        {
            // Passes tree key presses to the view's own key handling.
            this.OnKeyDown(e);
        }

        /// <summary>
        /// A double-click on a new block switches the block, then shows and requests the current
        /// control and pushes the parameters.
        /// </summary>
        private void _BlockTree_OnTreeListDoubleClick(object sender, MouseEventArgs e, BindingType rows)
        {
            if (BlockID == rows.ID) return;
            BlockID = rows.ID;

            ShowCurrentCtrlCommon(true);
            UpdateParameters(true);
        }

        private void _BlockTree_OnTreeListItemSelected(object sender, BindingType blockInfo)
        {
            // A single selection is ignored when no control is shown yet.
            if (BlockID == blockInfo.ID || !_CustControls.ContainsKey(_CurrentCtrlId))
            {
                return;
            }
            BlockID = blockInfo.ID;
            _SelectedCode = 0;
            // Passing the current Active state means a single selection refreshes a control that
            // is already active but never activates an inactive one.
            ShowCurrentCtrlCommon(((CtrlCommon)_CustControls[_CurrentCtrlId]).Active);
            UpdateParameters(true);
        }

        void boundMoveTimer_Tick(object sender, EventArgs e)
        {
            Point pos = MousePosition;
            // Converts the mouse position from screen to view coordinates; the 5 offsets the line
            // to the arrow's middle. With the view at screen X 100, the mouse at 350 and
            // mouseDownX 4, newX is 250 - 4 + 5 = 251.
            int screenX = pos.X - this.PointToScreen(new Point(0, 0)).X;

            int newX = screenX - mouseDownX + 5;
            // The line is clamped to between 0 and the view width minus its own width.
            if (newX < 0)
            {
                _CtrlBoundLine.Location = new Point(0, _CtrlBoundLine.Location.Y);
            }
            else if (newX > this.Width - _CtrlBoundLine.Width)
            {
                _CtrlBoundLine.Location = new Point(this.Width - _CtrlBoundLine.Width, _CtrlBoundLine.Location.Y);
            }
            else
            {
                _CtrlBoundLine.Location = new Point(newX, _CtrlBoundLine.Location.Y);
            }
        }

        void ctrlHideArrow_MouseUp(object sender, MouseEventArgs e)
        {
            if (mouseDown)
            {
                _BoundMoveTimer.Stop();
                int width = 0;
                // The new panel width is the line position plus 5, with a floor of 10 and a cap of
                // the view width. A line at 251 gives a width of 256.
                if (_CtrlBoundLine.Location.X - 5 < 0)
                {
                    width = 10;
                }
                else if (_CtrlBoundLine.Location.X + 5 > this.Width)
                {
                    width = this.Width;
                }
                else
                {
                    width = _CtrlBoundLine.Location.X + 5;
                }

                panelLeft.Size = new Size(width, panelLeft.Height);

                _CtrlBoundLine.Hide();
                mouseDown = false;
            }

            base.OnMouseUp(e);
        }

        void ctrlHideArrow_MouseDown(object sender, MouseEventArgs e)
        {
            if (_BlockTree.Visible)
            {
                // Only the middle 60 pixels of the arrow act as the collapse button; anything
                // further from its centre starts a drag. With a height of 623 the centre is 311
                // (integer division), so a Y outside 281 to 341 begins dragging.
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
                }
                else
                {
                    _BlockTree.Hide();
                    ctrlHideArrow.DirectionStyle = CtrlHideArrow.DIRECTIONSTYLE.RIGHT;
                    // If the panel is already the arrow's size, resizing would not repaint it, so
                    // the arrow is invalidated to show its new direction.
                    if (panelLeft.Size != ctrlHideArrow.Size)
                    {
                        panelLeft.Size = ctrlHideArrow.Size;
                    }
                    else
                    {
                        ctrlHideArrow.Invalidate();
                    }
                }
            }
            else
            {
                // A click on the collapsed arrow always restores the size captured in the
                // constructor, not the last dragged width.
                panelLeft.Size = LeftPanelSize;
                ctrlHideArrow.DirectionStyle = CtrlHideArrow.DIRECTIONSTYLE.LEFT;
                _BlockTree.Show();
            }

            base.OnMouseDown(e);
        }

        void ctrlHideArrow_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        void ctrlHideArrow_MouseMove(object sender, MouseEventArgs e)
        {
            if (_BlockTree.Visible)
            {
                // Uses the same 30-pixel band as MouseDown, and keeps the resize cursor for the
                // whole drag.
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

        protected override void SetPageTitle()
        {
            // The page title is the Name of the active tab.
            string title = _HTabData[hTabControl.ActiveIndex].Name;

            if (b != null)
            {
                b.SetPageTitle(GetControlBaseHandle(), title);
            }
        }

        /// <summary>
        /// 视图加载入口
        /// </summary>
        /// <param name="parameters"></param>
        public override void OnViewLoadIn(Hashtable parameters)
        {
            // Clearing _CtrlType makes the CtrlType setter below run for any non-empty reporttype.
            _CtrlType = string.Empty;
            // Only sector ids longer than two characters after trimming are accepted. BlockID is
            // set first, so the tab set for the block exists before reporttype is matched against
            // it.
            if (parameters.ContainsKey("sectorid") && ((string)parameters["sectorid"]).Trim().Length > 2)
            {
                BlockID = (string)parameters["sectorid"];
            }
            if (parameters.ContainsKey("reporttype"))
            {
                CtrlType = (string)parameters["reporttype"];
            }
            if (parameters.ContainsKey("selectedcode"))
            {
                _SelectedCode = Convert.ToInt32(parameters["selectedcode"]);
            }
            else
            {
                _SelectedCode = 0;
            }
            if (parameters.ContainsKey("sortcolumn"))
            {
                _SortColumn = (string)parameters["sortcolumn"];
                // The sort keys are removed from the table before it reaches base.OnViewLoadIn;
                // any sorttype other than ASC, in any case, means descending.
                parameters.Remove("sortcolumn");
                string strSortType = "ASC";
                if (parameters.ContainsKey("sorttype"))
                {
                    strSortType = (string)parameters["sorttype"];
                    parameters.Remove("sorttype");
                }
                if (strSortType.ToUpper() == "ASC")
                {
                    _SortMode = SortMode.Ascending;
                }
                else
                {
                    _SortMode = SortMode.Descending;
                }
            }
            else
            {
                _SortColumn = string.Empty;
            }

            if (parameters.ContainsKey("serialnumber"))
            {
                _SerialNumber = Convert.ToInt32(parameters["serialnumber"]);
                parameters.Remove("serialnumber");
            }
            else
            {
                _SerialNumber = 0;
            }

            bool useDefaultMSsort = false;
            FieldIndex defaultMSFieldIndex = FieldIndex.Comments;
            SortMode defaultMSMode = SortMode.None;
            if (parameters.ContainsKey("ms_sortfiledindex"))
            {
                try
                {
                    // The field name is parsed ignoring case. A bad name throws before any field
                    // is assigned, the exception is swallowed, and the stored multi-stock sort
                    // stays as it was.
                    _MS_SortFieldIndex = (FieldIndex)Enum.Parse(typeof(FieldIndex), parameters["ms_sortfiledindex"].ToString(), true);
                    if (parameters.ContainsKey("ms_sortmode") &&
                        parameters["ms_sortmode"].ToString().Equals("DESC", StringComparison.OrdinalIgnoreCase))
                    {
                        _MS_SortMode = SortMode.Descending;
                    }
                    else
                    {
                        _MS_SortMode = SortMode.Ascending;
                    }
                    if (parameters.ContainsKey("ms_sortmode"))
                    {
                        parameters.Remove("ms_sortmode");
                    }
                    useDefaultMSsort = true;
                    // The parsed sort is kept in locals because setting CurrentCtrlId below may
                    // overwrite _MS_SortFieldIndex and _MS_SortMode from an outgoing report form.
                    defaultMSFieldIndex = _MS_SortFieldIndex;
                    defaultMSMode = _MS_SortMode;
                }
                catch { }
                parameters.Remove("ms_sortfiledindex");
            }
            else
            {
                useDefaultMSsort = false;
            }

            // The control is switched and shown only when both the block and the report type are
            // known.
            if (!string.IsNullOrEmpty(BlockID) && !string.IsNullOrEmpty(CtrlType))
            {
                CurrentCtrlId = CtrlType;
                if (useDefaultMSsort)
                {
                    _MS_SortFieldIndex = defaultMSFieldIndex;
                    _MS_SortMode = defaultMSMode;
                }
                ShowCurrentCtrlCommon(true);
            }

            // The serial number and sort column are one-shot: once applied above, they are cleared
            // so later refreshes leave the grid as the user set it.
            _SerialNumber = 0;
            _SortColumn = string.Empty;

            base.OnViewLoadIn(parameters);
        }

        public override void OnViewLoadOut()
        {
            //当具体报表控件为CtrlCommon  才此处理退出逻辑
            if (_CustControls.ContainsKey(_CurrentCtrlId) && _CustControls[_CurrentCtrlId] is CtrlCommon)
            {
                ((CtrlCommon)_CustControls[_CurrentCtrlId]).Active = false;
            }
            // Saves the customer report configuration on every unload.
            ReportConfigMananger.GetInstance().SaveCustomerConfig();
            base.OnViewLoadOut();
        }

        public override void OnInstanceCreated()
        {
            if (_CustControls.ContainsKey(_CurrentCtrlId) && _CustControls[_CurrentCtrlId] is CtrlCommon)
            {
                ((CtrlCommon)_CustControls[_CurrentCtrlId]).IsInstanceCreated = true;
            }
            base.OnInstanceCreated();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Stops the worker threads of the cached report forms before the handle goes away.
            foreach (Control ct in _CustControls.Values)
            {
                if (ct is CtrlReportForm_V2)
                {
                    ((CtrlReportForm_V2)ct).DestroyWorkThread();
                }
            }
            base.OnHandleDestroyed(e);
        }

        private void UpdateParameters(bool pushStack)
        {
            // Builds the same keys that OnViewLoadIn reads, so a stored entry restores block, tab,
            // code and sort.
            Hashtable parameters = new Hashtable();
            parameters.Add("sectorid", BlockID);
            parameters.Add("reporttype", CtrlType);
            parameters.Add("selectedcode", _SelectedCode.ToString());
            //加入页面排序列缓存

            if (_CustControls.ContainsKey(_CurrentCtrlId) && _CustControls[_CurrentCtrlId] is CtrlReportForm_V2)
            {
                CtrlReportForm_V2 reportForm = (CtrlReportForm_V2)_CustControls[_CurrentCtrlId];
                // A negative serial number is stored as 0; a sort column without a type is stored
                // as ASC.
                if (reportForm.SerialNumber >= 0)
                {
                    parameters.Add("serialnumber", reportForm.SerialNumber);
                }
                else
                {
                    parameters.Add("serialnumber", 0);
                }
                if (!string.IsNullOrEmpty(reportForm.SortColumnName))
                {
                    parameters.Add("sortcolumn", reportForm.SortColumnName);
                    if (string.IsNullOrEmpty(reportForm.SortType))
                    {
                        parameters.Add("sorttype", "ASC");
                    }
                    else
                    {
                        parameters.Add("sorttype", reportForm.SortType);
                    }
                }
            }

            else if (_CustControls.ContainsKey(_CurrentCtrlId) && _CustControls[_CurrentCtrlId] is CtrlMultiStockList)
            {
                CtrlMultiStockList multiStockList = (CtrlMultiStockList)_CustControls[_CurrentCtrlId];
                // For the multi-stock list, the sort is stored as the field name plus ASC or DESC,
                // which OnViewLoadIn parses back.
                parameters.Add("ms_sortfiledindex", multiStockList.SortFieldIndex.ToString());
                parameters.Add("ms_sortmode", multiStockList.SortMode == SortMode.Ascending ? "ASC" : "DESC");
            }
            ViewLoader.UpdateParameters(parameters, pushStack);

        }
        /// <summary>
        /// Pushes the block, code and sort state into the current control according to its type.
        /// Controls that are not CtrlCommon are left untouched.
        /// </summary>
        private void ShowCurrentCtrlCommon(bool request)
        {
            if (_CustControls.ContainsKey(_CurrentCtrlId) && _CustControls[_CurrentCtrlId] is CtrlCommon)
            {
                if (_CustControls[_CurrentCtrlId] is CtrlReportForm_V2)
                {
                    CtrlReportForm_V2 cMarketQuotation = (CtrlReportForm_V2)_CustControls[_CurrentCtrlId];
                    cMarketQuotation.SetMarketContainerID(BlockID);
                    cMarketQuotation.SelectedCode = _SelectedCode;

                    if (!string.IsNullOrEmpty(_SortColumn))
                    {
                        cMarketQuotation.SetGridSortInfo(_SortColumn, _SortMode);
                    }

                    // _SerialNumber is at least 0 after OnViewLoadIn resets it, so a report form
                    // gets SetSerialNumber(0) on later calls.
                    if (_SerialNumber >= 0)
                    {
                        cMarketQuotation.SetSerialNumber(_SerialNumber);
                    }
                }
                else if (_CustControls[_CurrentCtrlId] is CtrlMultiStockList)
                {
                    CtrlMultiStockList cSingleStockRT = _CustControls[_CurrentCtrlId] as CtrlMultiStockList;
                    // The multi-stock list gets both the market found for the block and the block
                    // itself, with the carried sort field and mode.
                    cSingleStockRT.SetMarket(Dc.GetMarketByPublishCode(BlockID));
                    cSingleStockRT.SetSector(BlockID, _MS_SortFieldIndex, _MS_SortMode, true);
                }
                else if (_CustControls[_CurrentCtrlId] is CtrlRankShow)
                {
                    CtrlRankShow rankControl = _CustControls[_CurrentCtrlId] as CtrlRankShow;
                    rankControl.SetSectorId(BlockID);
                }
                // When request is true, an active control re-requests all of its data, and an
                // inactive one is activated instead.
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

        public override void DelayLoad()
        {
        }

        #region 全局命令匹配处理逻辑
        /// <summary>
        /// The current control gets the first chance at a global key; view-level handling runs only
        /// when the control does not handle it.
        /// </summary>
        public override bool GlobeKeyDown(Keys e)
        {
            //处理控件的快捷键
            if (_CustControls != null && _CustControls.ContainsKey(_CurrentCtrlId) && _CustControls[_CurrentCtrlId] is CtrlCommon)
            {
                if (((CtrlCommon)_CustControls[_CurrentCtrlId]).GlobeKeyDown(new KeyEventArgs(e)))
                {
                    return true;
                }
            }
            //处理界面快捷键
            return OnViewKeyDown(new KeyEventArgs(e));
        }
        #endregion

        internal void SetMultiStockCodeFromKeyBoard(int code)
        {
            // Forwards a typed code only while the multi-stock list is the control being shown.
            if (CurrentCtrlId == "multiStockList" && _CustControls.ContainsKey(_CurrentCtrlId))
            {
                CtrlMultiStockList list = _CustControls[_CurrentCtrlId] as CtrlMultiStockList;
                list.SetInputCode(code);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: panelMain (fill), panelHTable (top) and panelLeft (left) are added in
        /// that order, so the left panel docks first, then the tab bar, and the main area fills
        /// what remains. Inside the tab bar, the buttons dock right and the tabs fill the rest,
        /// with no active tab at first.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelLeft = new System.Windows.Forms.Panel();
            this.panelHTable = new System.Windows.Forms.Panel();
            this.panelMain = new System.Windows.Forms.Panel();
            this.ctrlTreeTip = new SolveZa.Controls.CtrlTreeTip();
            this.ctrlHideArrow = new SolveZa.Controls.CtrlHideArrow();
            this.hTabControl = new SolveZa.CommonControls.HTabControlNew();
            this.hButtonControl = new SolveZa.CommonControls.HTabControlNew();
            this.SuspendLayout();
            // 
            // panelLeft
            // 
            this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeft.BackColor = System.Drawing.Color.Black;
            this.panelLeft.Location = new System.Drawing.Point(0, 0);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(200, 623);
            this.panelLeft.TabIndex = 2;
            // 
            // panelHTable
            // 
            this.panelHTable.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHTable.BackColor = System.Drawing.Color.Black;
            this.panelHTable.Location = new System.Drawing.Point(200, 0);
            this.panelHTable.Name = "panelHTable";
            this.panelHTable.Size = new System.Drawing.Size(644, 20);
            this.panelHTable.TabIndex = 1;
            // 
            // panelMain
            // 
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.BackColor = System.Drawing.Color.Black;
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
            this.ctrlHideArrow.DirectionStyle = SolveZa.Controls.CtrlHideArrow.DIRECTIONSTYLE.LEFT;
            this.ctrlHideArrow.Dock = System.Windows.Forms.DockStyle.Right;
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
            this.hTabControl.TabIndex = 0;
            this.hTabControl.TabItemWidth = QuoteFontManager.Caculate_Dpi_PX(82);
            this.hTabControl.TabButtonStyle = default(SolveZa.CommonControls.HTabContainerNew.TABNEWSTYLE);
            this.hTabControl.ActiveChangedHandle += new SolveZa.CommonControls.ActiveChanged(this.hTabControl_ActiveChangedHandle);
            // 
            // hButtonControl
            // 
            this.hButtonControl.ActiveIndex = -1;
            this.hButtonControl.BackColor = System.Drawing.Color.Black;
            this.hButtonControl.Dock = System.Windows.Forms.DockStyle.Right;
            this.hButtonControl.Name = "hButtonControl";
            this.hButtonControl.Size = new System.Drawing.Size(164, 18);
            this.hButtonControl.TabButtonStyle = default(SolveZa.CommonControls.HTabContainerNew.TABNEWSTYLE);
            this.hButtonControl.TabIndex = 1;
            this.hButtonControl.TabItemWidth = QuoteFontManager.Caculate_Dpi_PX(82);
            this.hButtonControl.ButtonClick += new System.EventHandler<System.Windows.Forms.MouseEventArgs>(this.hButtonControl_ButtonClick);
            // 
            // QuoteReportsView_V2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.panelHTable);
            this.Controls.Add(this.panelLeft);
            this.panelHTable.Controls.Add(this.hTabControl);
            this.panelHTable.Controls.Add(this.hButtonControl);
            this.Name = "QuoteReportsView";
            this.Size = new System.Drawing.Size(844, 623);
            this.ResumeLayout(false);
        }
    }
}

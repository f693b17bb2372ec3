/*
 * Hosts the financial comparison view: a tool panel on the left with an indicator tree, a stock
 * list and saved templates, and a tab strip whose sheets each hold their own ContentArea grid and
 * chart, followed by a "+" tab that adds sheets. Each sheet has one CustomerConfig in custConfs at
 * the same index as its tab, and the fields custConf and ContentArea are switched together to the
 * selected sheet's pair. Selection, add and close handlers keep tabs and configs in step and push
 * the config into the shared tool panel through DistributeCustomerConfig. Tool and grid events
 * edit custConf and ask the grid or chart to redraw, marshaling to the UI thread where needed.
 * Data extraction checks the config, runs the query on a worker thread and hands the result back
 * through CallBackQuery, while an AutoResetEvent holds deferred chart refreshes until that query
 * ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraBars;
using CyriTo;
using TorroVan;
using LanraVel;
using WeltaTia.Component;
using WeltaTia.Entity;
using WeltaTia.Tools;
using DraviNix;
using QuateMex;
using PriroVel;
using DevExpress.XtraGrid.Views.BandedGrid;
using System.Text.RegularExpressions;
using System.Threading;

namespace WeltaTia
{
    public class FinancialCompareMain : ControlBase
    {
        /// <summary>
        /// Owns the components created with it, including barManager and popupMenu from
        /// DelayLoadPopupMenu, so they are disposed together in Dispose.
        /// </summary>
        private IContainer components;
        private DevExpress.XtraEditors.PanelControl emPanelControl_ContentArea;
        /// <summary>
        /// The selected sheet's ContentArea. It is reassigned whenever a sheet is selected or
        /// added, so every handler that goes through this field acts on the selected sheet only.
        /// </summary>
        private ContentArea ContentArea;
        private ToolBox toolBox;
        /// <summary>
        /// Tab strip of sheets. New sheets are inserted at Count - 1, so the "+" page stays last.
        /// </summary>
        private EMTabControl TBC1;
        private EMTabPage Sheet1;
        /// <summary>
        /// The "+" page. Handlers recognise it by its Name "AddSheet", and it cannot be selected,
        /// so a click on it adds a sheet instead.
        /// </summary>
        private EMTabPage AddSheet;
        private PopupMenu popupMenu;
        private BarManager barManager;
        private BarButtonItem closeTab;
        private BarButtonItem closeOther;
        private BarButtonItem closeAll;
        private BarButtonItem renameTab;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.SplitterControl splitterControl;
        /// <summary>
        /// Tab page under the most recent left or right click in the tab strip. It is null when the
        /// click missed every page, and the close and rename menu items act on it.
        /// </summary>
        private EMTabPage etp;

        #region 外部变量
        /// <summary>
        /// Progress handle: -1 until TaskHelper.StartProgress fills it by ref, then used by
        /// CloseProgress and ShowWaste when the query returns.
        /// </summary>
        private Int32 Pid = -1;
        /// <summary>
        /// Config of the selected sheet. It is the same instance as the entry at that sheet's index
        /// in custConfs, so edits made through this field also land in the list.
        /// </summary>
        public CustomerConfig custConf = new CustomerConfig();

        /// <summary>
        /// User data folder set in SetDefaultUI. Template files live at Dir + TemplatePath + name,
        /// and the template handlers do nothing while it is null or empty.
        /// </summary>
        public string Dir;
        public string TemplatePath = Const.TemplatePath;
        Hashtable _UrlParameters;
        /// <summary>
        /// One config per sheet, in tab order, with the "+" page excluded. The close handlers
        /// remove entries by tab index, so this list and the tab pages must stay aligned.
        /// </summary>
        public List<CustomerConfig> custConfs = new List<CustomerConfig>();

        /// <summary>
        /// Starts unset. Each Set releases one thread waiting in asynUpdateChart: EventExtraData
        /// sets it when it rejects a request, and AsycQuery sets it after the query has run.
        /// </summary>
        public AutoResetEvent ARE_CustomerConfig = new AutoResetEvent(false);
        #endregion

        #region Form级事件,构造,析构,SetDefaultUI,RegisterEvent
        /// <summary>
        /// Builds the controls first, since RegisterEvent subscribes to toolBox, TBC1 and the first
        /// ContentArea grid created in InitializeComponent.
        /// </summary>
        public FinancialCompareMain()
        {
            InitializeComponent();

            RegisterEvent();
        }

        #region 析构
        /// <summary>
        /// Unsubscribes from the tool panel, the tab strip and the selected sheet's grid, then
        /// disposes the controls and empties every config. Any exception is logged and swallowed,
        /// so components and base.Dispose are still released. Grids of sheets other than the
        /// selected one are not unsubscribed here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (toolBox != null)
                {
                    if (toolBox.IndicatorsTree != null && toolBox.IndicatorsTree.containsTreeBase != null)
                    {
                        toolBox.IndicatorsTree.containsTreeBase.EventAddIndicator -=
                            containsTreeBase_EventAddIndicator;
                        toolBox.IndicatorsTree.containsTreeBase.EventCustomerConfigChanged -=
                            containsTreeBase_EventCustomerConfigChanged;
                        toolBox.IndicatorsTree.containsTreeBase.EventShowMessage -= containsTreeBase_EventShowMessage;
                        toolBox.IndicatorsTree.containsTreeBase.EventIsOverLimitByIndiCount -= containsTreeBase_EventIsOverLimitByIndiCount;
                    }
                    if (toolBox.StockList != null)
                    {
                        toolBox.StockList.EventSelectedStocksChanged -= StockList_EventSelectedStocksChanged;
                        toolBox.StockList.EventTooManyStock -= StockList_EventTooManyStock;
                        toolBox.StockList.EventMultyOrSingleStock -= StockList_EventMultyOrSingleStock;
                        toolBox.StockList.EventIsOverColLimitByStockCount -= StockList_EventIsOverColLimitByStockCount;
                    }
                    toolBox.DelayLoadComplete -= toolBox_DelayLoadComplete;
                }
                Load -= FinancialCompareMain_Load;
                if (TBC1 != null)
                {
                    TBC1.TabPageSelectionChanged -= TBC1_TabPageSelectionChanged;
                    TBC1.MouseClick -= TBC1_MouseClick;
                }
                // Only the grid of the current ContentArea is reached here; each sheet's grid got
                // these handlers when RegisterContentAreaEvent ran for it.
                if (ContentArea != null && ContentArea.Grid_InContentArea != null)
                {
                    ContentArea.Grid_InContentArea.EventGridStyleChanged -= Grid_InContentArea_EventGridStyleChanged;
                    ContentArea.Grid_InContentArea.EventIsOverColLimitByStyle -= Grid_InContentArea_EventIsOverColLimitByStyle;
                    ContentArea.Grid_InContentArea.EventExtraData -= Grid_InContentArea_EventExtraData;
                    ContentArea.Grid_InContentArea.EventCustomerConfigChanged -= Grid_InContentArea_EventCustomerConfigChanged;
                    ContentArea.Grid_InContentArea.EventIndicatorConfigChanged -= indicatorModifier_EventIndicatorConfigChanged;
                    ContentArea.Grid_InContentArea.EventUpdatePeriodOfGrid -= Grid_InContentArea_EventUpdatePeriodOfGrid;
                    ContentArea.Grid_InContentArea.EventShowIndicatorOrder -= Grid_InContentArea_EventShowIndicatorOrder;
                    ContentArea.Grid_InContentArea.EventIndicatorModifierEnsure -= indicatorModifier_EventIndicatorModifierEnsure;
                    ContentArea.Grid_InContentArea.EventCreateMyTemplate -= Grid_InContentArea_EventCreateMyTemplate;
                    ContentArea.Grid_InContentArea.EventSaveMyTemplate -= Grid_InContentArea_EventSaveMyTemplate;
                    ContentArea.Grid_InContentArea.EventDeleteMyTemplate -= Grid_InContentArea_EventDeleteMyTemplate;
                    ContentArea.Grid_InContentArea.EventExportMyTemplate -= Grid_InContentArea_EventExportMyTemplate;
                    ContentArea.Grid_InContentArea.EventImportMyTemplate -= Grid_InContentArea_EventImportMyTemplate;
                    ContentArea.Grid_InContentArea.EventGridBindComplete -= Grid_InContentArea_EventGridBindComplete;
                    ContentArea.Grid_InContentArea.EventExportExcel -= Grid_InContentArea_EventExportExcel;
                    ContentArea.Grid_InContentArea.EventAddNewSheet -= Grid_InContentArea_EventAddNewSheet;
                    ContentArea.Grid_InContentArea.EventRightClick -= Grid_InContentArea_EventRightClick;
                }
                if ((object[,]) ExcelValues != null)
                {
                    Array.Clear((object[,]) ExcelValues, 0, ((object[,]) ExcelValues).Length);
                    ExcelValues = null;
                }
                if (emPanelControl_ContentArea != null)
                {
                    emPanelControl_ContentArea.Dispose();
                    emPanelControl_ContentArea = null;
                }
                if (ContentArea != null)
                {
                    ContentArea.Dispose();
                    ContentArea = null;
                }
                if (toolBox != null)
                {
                    toolBox.Dispose();
                    toolBox = null;
                }
                if (TBC1 != null)
                {
                    TBC1.Dispose();
                    TBC1 = null;
                }
                if (Sheet1 != null)
                {
                    Sheet1.Dispose();
                    Sheet1 = null;
                }
                if (AddSheet != null)
                {
                    AddSheet.Dispose();
                    AddSheet = null;
                }
                if (popupMenu != null)
                {
                    popupMenu.Dispose();
                    popupMenu = null;
                }

                if (barManager != null)
                {
                    barManager.Dispose();
                    barManager = null;
                }
                if (closeTab != null)
                {
                    closeTab.Dispose();
                    closeTab = null;
                }
                if (closeOther != null)
                {
                    closeOther.Dispose();
                    closeOther = null;
                }
                if (closeAll != null)
                {
                    closeAll.Dispose();
                    closeAll = null;
                }
                if (renameTab != null)
                {
                    renameTab.Dispose();
                    renameTab = null;
                }

                if (groupControl1 != null)
                {
                    groupControl1.Dispose();
                    groupControl1 = null;
                }
                if (splitterControl != null)
                {
                    splitterControl.Dispose();
                    splitterControl = null;
                }

                if (UrlParameters != null)
                {
                    UrlParameters.Clear();
                }
                // Empties each sheet's indicator and stock lists and disposes its query table,
                // then drops the list itself, so custConfs is null afterwards.
                if (custConfs != null)
                {
                    foreach (CustomerConfig cc in custConfs)
                    {
                        if (cc.IndicatorAdapter != null && cc.IndicatorAdapter.Indicators != null)
                        {
                            cc.IndicatorAdapter.Indicators.Clear();
                        }
                        if (cc.StocksAdatper != null)
                        {
                            if (cc.StocksAdatper.AllCandidateStocks != null)
                            {
                                cc.StocksAdatper.AllCandidateStocks.Clear();
                            }
                            if (cc.StocksAdatper.DiffStocks != null)
                            {
                                cc.StocksAdatper.DiffStocks.Clear();
                            }
                            if (cc.StocksAdatper.Stocks != null)
                            {
                                cc.StocksAdatper.Stocks.Clear();
                            }
                        }
                        if (cc.QueryData != null)
                        {
                            cc.QueryData.Dispose();
                        }
                    }
                    custConfs.Clear();
                    custConfs = null;
                }
            }
            catch(Exception ex)
            {
                // Logged under the client scope with message and stack trace; nothing is rethrown.
                LogWriter.Write("数据浏览器：财务纵比dispose--", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.CLIENT);
            }

            // components is disposed only for an explicit Dispose, not from a finaliser.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            GC.SuppressFinalize(this);
            

            base.Dispose(disposing);
        }
        #endregion

        #region InitializeComponent
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            emPanelControl_ContentArea = new DevExpress.XtraEditors.PanelControl();
            TBC1 = new EMTabControl();
            Sheet1 = new EMTabPage();
            ContentArea = new ContentArea();
            AddSheet = new EMTabPage();

            toolBox = new ToolBox();
            groupControl1 = new DevExpress.XtraEditors.GroupControl();
            splitterControl = new DevExpress.XtraEditors.SplitterControl();
            ((System.ComponentModel.ISupportInitialize)(this.emPanelControl_ContentArea)).BeginInit();
            this.emPanelControl_ContentArea.SuspendLayout();
            this.AddSheet.SuspendLayout();
            this.Sheet1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TBC1)).BeginInit();
            this.TBC1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitterControl
            // 
            this.splitterControl.Dock = DockStyle.Left;
            // 
            // emPanelControl_ContentArea
            //
            this.emPanelControl_ContentArea.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.emPanelControl_ContentArea.Appearance.Options.UseBackColor = true;
            this.emPanelControl_ContentArea.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.emPanelControl_ContentArea.Controls.Add(this.TBC1);
            this.emPanelControl_ContentArea.Dock = DockStyle.Fill;
            this.emPanelControl_ContentArea.Size = new System.Drawing.Size(590, 500);
            // 
            // TBC1
            // 
            this.TBC1.Dock = DockStyle.Fill;
            this.TBC1.Font = new Font("Tahoma", 8.25F);
            TBC1.HeaderPosition = TabHeaderPosition.Top;
            this.TBC1.Location = new System.Drawing.Point(0, 0);
            TBC1.TabHeaderStyle = TabHeaderStyle.Standard;
            TBC1.BackColor = Color.FromArgb(214, 214, 214);
            // 
            // Sheet1
            // 
            Sheet1.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right));
            this.Sheet1.Controls.Add(this.ContentArea);
            Sheet1.IsDrawn = true;
            Sheet1.Selected = true;
            Sheet1.Size = new Size(588, 480);
            Sheet1.Text = "Sheet1";
            // 
            // ContentArea
            // 
            this.ContentArea.Dock = DockStyle.Fill;
            this.ContentArea.Size = new Size(588, 480);
            this.ContentArea.Name = "contentArea";
            // 
            // AddSheet
            // 
            this.AddSheet.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right));
            AddSheet.IsDrawn = true;
            this.AddSheet.Name = "AddSheet";
            this.AddSheet.Size = new System.Drawing.Size(588, 480);
            this.AddSheet.Text = "+";
            this.AddSheet.CanSelect = false;

            // 
            // 添加页面
            // 
            this.TBC1.AddTab(Sheet1, true);
            this.TBC1.AddTab(AddSheet, false);
            // 
            // toolBox
            // 
            toolBox.AutoScroll = true;
            toolBox.Dock = DockStyle.Fill;
            this.toolBox.Location = new System.Drawing.Point(2, 23);
            this.toolBox.Size = new System.Drawing.Size(221, 475);
            // 
            // groupControl1
            // 
            groupControl1.Appearance.ForeColor = Color.Transparent;
            groupControl1.Appearance.Options.UseForeColor = true;
            groupControl1.AppearanceCaption.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            groupControl1.AppearanceCaption.ForeColor = Color.DarkGray;
            groupControl1.AppearanceCaption.Options.UseFont = true;
            groupControl1.AppearanceCaption.Options.UseForeColor = true;
            this.groupControl1.Controls.Add(this.toolBox);
            this.groupControl1.Dock = DockStyle.Left;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Size = new System.Drawing.Size(base.App.TreeWidth, 500);
            this.groupControl1.Text = "财务纵比工具栏";
            // 
            // FinancialCompareMain
            // 
            this.Controls.AddRange(new Control[]
                                       {this.emPanelControl_ContentArea, this.splitterControl, this.groupControl1});
            ((System.ComponentModel.ISupportInitialize)(this.emPanelControl_ContentArea)).EndInit();
            this.emPanelControl_ContentArea.ResumeLayout(false);
            this.AddSheet.ResumeLayout(false);
            this.Sheet1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TBC1)).EndInit();
            this.TBC1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

       

        #region SetDefaultUI
        /// <summary>
        /// Called from Load. Any exception is swallowed, leaving Dir unset, which the template
        /// handlers test before they build a path.
        /// </summary>
        private void SetDefaultUI()
        {
            try
            {
                Dir = Authentication.UserInfoDir;
                BackColor = Color.FromArgb(214, 214, 214);
            }
            catch { }
        }
        #endregion
        #region Properites
        public Hashtable UrlParameters
        {
            get { return _UrlParameters; }
            set { _UrlParameters = value; }
        }
        /// <summary>
        /// Built by the current sheet's grid on every read, so it reflects whichever sheet is
        /// selected at that moment.
        /// </summary>
        public override object[,] ExcelValues
        {
            get { return ContentArea.Grid_InContentArea.GetExcelValues(); }
        }
        #endregion

        #endregion

        #region UI ChangedByEvent

        #region DistributeCustomerConfig
        /// <summary>
        /// Pushes custConf into the current grid and the shared tool panel. Callers must first
        /// point custConf and ContentArea at the same sheet, or one sheet's config is shown over
        /// another's grid. The period selector and statistics panel are created on first use for a
        /// grid.
        /// </summary>
        private void DistributeCustomerConfig()
        {
            ContentArea.Grid_InContentArea.GridStyle = custConf.GridStyle;
            toolBox.IndicatorsTree.containsTreeBase.OIndicatorAdatper = custConf.IndicatorAdapter;
            toolBox.StockList.StocksAdapter = custConf.StocksAdatper;
            if (ContentArea.Grid_InContentArea.periodSelector == null)
            {
                ContentArea.Grid_InContentArea.periodSelector = new PeriodSelector();
            }
            // The stored periods are assigned before the refresh so the selector redraws from this
            // sheet's choice and not from the previous sheet's.
            ContentArea.Grid_InContentArea.periodSelector.StatementsPeriodAddapterStored = custConf.periodAddapter;
            ContentArea.Grid_InContentArea.periodSelector.RefreshUIAccordingToPeriodStored();

            if (ContentArea.Grid_InContentArea.aspectRatioAnalysis == null)
            {
                ContentArea.Grid_InContentArea.aspectRatioAnalysis = new AspectRatioAnalysis();
            }
            ContentArea.Grid_InContentArea.aspectRatioAnalysis.AspectRatioAnalysisConfig =
                custConf.AspectRatioConfig;
            // Any earlier subscription is removed first, so a grid holds each handler only once.
            ContentArea.Grid_InContentArea.aspectRatioAnalysis.EventAspectRatioAnalysisChanged -=
                AspectRatioAnalysis_EventAspectRatioAnalysisChanged;
            ContentArea.Grid_InContentArea.aspectRatioAnalysis.EventIsOverColLimitByStatistic -=
                aspectRatioAnalysis_EventIsOverColLimitByStatistic;
            ContentArea.Grid_InContentArea.aspectRatioAnalysis.EventAspectRatioAnalysisChanged +=
                AspectRatioAnalysis_EventAspectRatioAnalysisChanged;
            ContentArea.Grid_InContentArea.aspectRatioAnalysis.EventIsOverColLimitByStatistic +=
                aspectRatioAnalysis_EventIsOverColLimitByStatistic;
        }

        /// <summary>
        /// Answers the statistics panel's limit query with the current config; IsOverMaxColLimit
        /// shows the warning itself when it returns true.
        /// </summary>
        private bool aspectRatioAnalysis_EventIsOverColLimitByStatistic()
        {
            return IsOverMaxColLimit(custConf);
        }

        #endregion
        /// <summary>
        /// Tool panel handlers first, then tab and load handlers, then those of the first sheet's
        /// grid.
        /// </summary>
        private void RegisterEvent()
        {
            RegisterToolBoxEvent();
            RegisterMainEvent();
            RegisterContentAreaEvent();
        }

        #region Main
        private void RegisterMainEvent()
        {
            Load += FinancialCompareMain_Load;
            TBC1.TabPageSelectionChanged += TBC1_TabPageSelectionChanged;
            TBC1.MouseClick += TBC1_MouseClick;
        }

        #region renameTab_ItemClick
        /// <summary>
        /// Opens the rename dialog on the clicked page. An empty name leaves the old text, and the
        /// dialog is disposed on every path.
        /// </summary>
        private void renameTab_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (etp != null)
            {
                RenameBox renameBox = new RenameBox(etp.Text, base.App);
                renameBox.StartPosition = FormStartPosition.CenterParent;
                renameBox.ShowDialog();
                if (renameBox.DialogResult == DialogResult.OK)
                {
                    string result = renameBox.textEdit_Name.Text;
                    if (!string.IsNullOrEmpty(result))
                    {
                        etp.Text = result;
                    }
                }
                renameBox.Dispose();
                renameBox = null;
            }
        }
        #endregion 

        #region closeTab_ItemClick
        /// <summary>
        /// Closes the clicked sheet and its config. When it is the only sheet, a fresh sheet takes
        /// its place, so at least one sheet stays open.
        /// </summary>
        private void closeTab_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (etp != null)
            {
                // Index of etp. Both lists are trimmed at this position.
                int selectedIndex = 0;
                while (selectedIndex < TBC1.TabPages.Count && !TBC1.TabPages[selectedIndex].Equals(etp))
                {
                    selectedIndex++;
                }
                // Two pages means one sheet plus "+". The old sheet is hidden first, a new one is
                // added and selected, and only then are the old tab and config removed.
                if (TBC1.TabPages.Count == 2)
                {
                    etp.Visible = false;

                    if (etp.Text == "Sheet1")
                    {
                        etp.Text = "ts001";
                    }
                    // The new page goes in before "+" and its config is appended. With tabs [old,
                    // +] this gives tabs [old, new, +] and configs [old, new], so the old pair
                    // still sits at selectedIndex and is removed as a pair.
                    EMTabPage page1 = AddNewSheet(true);
                    if (page1 != null)
                    {
                        TBC1.SelectedTabPage = page1;
                    }

                    TBC1.TabPages.RemoveAt(selectedIndex);
                    custConfs.RemoveAt(selectedIndex);
                    return;
                }
                else
                {
                    // The guard skips the config removal when the list is shorter than the tab
                    // index.
                    if (custConfs.Count > selectedIndex)
                    {
                        custConfs.RemoveAt(selectedIndex);
                    }
                    TBC1.TabPages.Remove(etp);
                    // After a removal the first sheet is selected, so the next selection change
                    // rebinds custConf and ContentArea by index.
                    if (TBC1.SelectedTabPage != null && TBC1.TabPages.Count > 1)
                    {
                        TBC1.SelectedTabPage = TBC1.TabPages[0];
                    }
                }
                TBC1.Invalidate();
            }
        }
        #endregion

        #region closeOther_ItemClick
        /// <summary>
        /// Removes every sheet except the clicked one and "+", together with its config at the same
        /// index. For example, with tabs [A, B, C, +] and B clicked: A goes and i steps back to 0,
        /// B is skipped, C now at 1 goes, "+" is skipped, which leaves [B, +] with configs [b].
        /// </summary>
        private void closeOther_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (etp != null)
            {
                for (Int32 i = 0; i < TBC1.TabPages.Count; i ++)
                {
                    if(TBC1.TabPages[i].Equals(etp) || TBC1.TabPages[i].Name == "AddSheet")
                        continue;
                    TBC1.RemoveTabPage(TBC1.TabPages[i]);
                    custConfs.RemoveAt(i);
                    // The decrement rechecks the position that the next page has just moved into.
                    i--;
                }
            }

        }
        #endregion

        #region closeAll_ItemClick
        /// <summary>
        /// Removes every sheet and clears all configs. The pages are gathered first, so the
        /// removals do not shift a list that is still being walked.
        /// </summary>
        private void closeAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (TBC1.SelectedTabPage != null && TBC1.TabPages.Count > 1)
            {
                List<EMTabPage> tabPages = new List<EMTabPage>();
                for (Int32 i = 0; i < TBC1.TabPages.Count; i++)
                {
                    if (TBC1.TabPages[i].Name != "AddSheet")
                    {
                        tabPages.Add(TBC1.TabPages[i]);
                    }
                }
                for (Int32 i = 0; i < tabPages.Count; i ++)
                {
                    TBC1.TabPages.Remove(tabPages[i]);
                }
                custConfs.Clear();
                // Only "+" is left, so AddNewSheet(false) names the new sheet "Sheet1" (Count is
                // 1) and inserts it at index 0 with the only config.
                if (TBC1.TabPages.Count == 1)
                {
                    EMTabPage page1 = AddNewSheet(false);
                    if (page1 != null)
                    {
                        TBC1.SelectedTabPage = page1;
                    }
                }
            }

            TBC1.Invalidate();
        }
        #endregion

        #region TBC1_MouseClick
        /// <summary>
        /// A right click shows the tab menu, with the close items hidden unless a real sheet was
        /// hit. A left click on a page named "AddSheet" either adds a sheet or rebinds the selected
        /// one.
        /// </summary>
        private void TBC1_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                HitTestResult hit = TBC1.HitTest(e.Location);
                // etp is overwritten on every click, even one that hits no page, so the menu items
                // act on the tab that was right-clicked last.
                etp = TBC1.GetTabPageByPoint(e.Location);
                if (hit == HitTestResult.TabPage && etp != null &&
                    etp.Name != "AddSheet")
                {
                    closeOther.Visibility = BarItemVisibility.Always;
                    closeTab.Visibility = BarItemVisibility.Always;
                }
                else
                {
                    closeOther.Visibility = BarItemVisibility.Never;
                    closeTab.Visibility = BarItemVisibility.Never;
                }
                // popupMenu exists only after DelayLoadPopupMenu has run following Load.
                popupMenu.ShowPopup(Control.MousePosition);
            }
            else if (e.Button == MouseButtons.Left)
            {
                HitTestResult hit = TBC1.HitTest(e.Location);
                etp = TBC1.GetTabPageByPoint(e.Location);
                if (hit == HitTestResult.TabPage && etp != null &&
                    etp.Name == "AddSheet")
                {
                    // The "+" page itself adds a sheet. Any other page with that Name rebinds the
                    // selected sheet's grid and config by index.
                    if (etp == AddSheet)
                    {
                        EMTabPage page1 = AddNewSheet(false);
                        if (page1 != null)
                        {
                            TBC1.SelectedTabPage = page1;
                        }
                    }
                    else
                    {
                        ContentArea ca =
                            TBC1.SelectedTabPage.Controls["contentArea"] as ContentArea;
                        if (ca != null)
                        {
                            ContentArea = ca;
                            // Relies on custConfs being aligned with the tab pages.
                            custConf = custConfs[TBC1.SelectedTabPageIndex];
                            DistributeCustomerConfig();
                        }
                        else
                            base.App.ShowMessageBox("", "内容区域null",
                                                    MessageBoxButtonType.OK, MessageBoxFormType.Warning);

                    }
                }

            }
        }
        #endregion

        #endregion

        #region ContentArea
        /// <summary>
        /// Subscribes this control to the current ContentArea's grid. It runs once per grid: from
        /// the constructor for the first sheet, and from AddNewContent or
        /// DelayConfigUIAccordingTemplate for later ones. A second call on the same grid would add
        /// each handler again.
        /// </summary>
        private void RegisterContentAreaEvent()
        {
            ContentArea.Grid_InContentArea.EventGridStyleChanged +=
                Grid_InContentArea_EventGridStyleChanged;
            ContentArea.Grid_InContentArea.EventIsOverColLimitByStyle +=
                Grid_InContentArea_EventIsOverColLimitByStyle;
            ContentArea.Grid_InContentArea.EventExtraData +=
                Grid_InContentArea_EventExtraData;
            ContentArea.Grid_InContentArea.EventCustomerConfigChanged +=
                Grid_InContentArea_EventCustomerConfigChanged;
            ContentArea.Grid_InContentArea.EventIndicatorConfigChanged +=
                indicatorModifier_EventIndicatorConfigChanged;
            ContentArea.Grid_InContentArea.EventUpdatePeriodOfGrid +=
                Grid_InContentArea_EventUpdatePeriodOfGrid;
            ContentArea.Grid_InContentArea.EventShowIndicatorOrder +=
                Grid_InContentArea_EventShowIndicatorOrder;
            ContentArea.Grid_InContentArea.EventIndicatorModifierEnsure +=
                indicatorModifier_EventIndicatorModifierEnsure;
            ContentArea.Grid_InContentArea.EventCreateMyTemplate +=
                Grid_InContentArea_EventCreateMyTemplate;
            ContentArea.Grid_InContentArea.EventSaveMyTemplate +=
                Grid_InContentArea_EventSaveMyTemplate;
            ContentArea.Grid_InContentArea.EventDeleteMyTemplate +=
                Grid_InContentArea_EventDeleteMyTemplate;
            ContentArea.Grid_InContentArea.EventExportMyTemplate +=
                Grid_InContentArea_EventExportMyTemplate;
            ContentArea.Grid_InContentArea.EventImportMyTemplate +=
                Grid_InContentArea_EventImportMyTemplate;
            ContentArea.Grid_InContentArea.EventGridBindComplete +=
                Grid_InContentArea_EventGridBindComplete;
            ContentArea.Grid_InContentArea.EventExportExcel +=
                Grid_InContentArea_EventExportExcel;
            ContentArea.Grid_InContentArea.EventAddNewSheet +=
                Grid_InContentArea_EventAddNewSheet;
            ContentArea.Grid_InContentArea.EventRightClick +=
                Grid_InContentArea_EventRightClick;
        }

        /// <summary>
        /// Invoked by a grid to open a new sheet; AddNewSheet also makes it current.
        /// </summary>
        private void Grid_InContentArea_EventAddNewSheet()
        {
            EMTabPage page1 = AddNewSheet(false);
            if (page1 != null)
            {
                TBC1.SelectedTabPage = page1;
            }
        }

        #region Grid_InContentArea_EventIsOverColLimitByStyle
        /// <summary>
        /// Trial check for a style menu choice. The style is switched to the S or M variant the
        /// choice maps to, the width is measured, and the old style is put back. Style3 and Style4
        /// have no single-stock variant, so with one stock the current style is measured unchanged.
        /// </summary>
        private bool Grid_InContentArea_EventIsOverColLimitByStyle(EnumStyleMenu styleMenu)
        {
            EnumGridStyle beforeChecked = custConf.GridStyle.CurrentGridStyle;
            switch (styleMenu)
            {
                case EnumStyleMenu.Style1:
                    if (custConf.StocksAdatper.MultyOrSingleStock == EnumMultyOrSingleStock.Single)
                    {
                        custConf.GridStyle.CurrentGridStyle = EnumGridStyle.S1;
                    }
                    else if (custConf.StocksAdatper.MultyOrSingleStock == EnumMultyOrSingleStock.Multy)
                    {
                        custConf.GridStyle.CurrentGridStyle = EnumGridStyle.M1;
                    }
                    break;
                case EnumStyleMenu.Style2:
                    if (custConf.StocksAdatper.MultyOrSingleStock == EnumMultyOrSingleStock.Single)
                    {
                        custConf.GridStyle.CurrentGridStyle = EnumGridStyle.S2;
                    }
                    else if (custConf.StocksAdatper.MultyOrSingleStock == EnumMultyOrSingleStock.Multy)
                    {
                        custConf.GridStyle.CurrentGridStyle = EnumGridStyle.M2;
                    }
                    break;
                case EnumStyleMenu.Style3:
                    if (custConf.StocksAdatper.MultyOrSingleStock == EnumMultyOrSingleStock.Multy)
                    {
                        custConf.GridStyle.CurrentGridStyle = EnumGridStyle.M3;
                    }
                    break;
                case EnumStyleMenu.Style4:
                    if (custConf.StocksAdatper.MultyOrSingleStock == EnumMultyOrSingleStock.Multy)
                    {
                        custConf.GridStyle.CurrentGridStyle = EnumGridStyle.M4;
                    }
                    break;
            }
            // Restoring the style keeps the check free of side effects on the config; only a
            // warning box may appear.
            bool result = IsOverMaxColLimit(custConf);
            custConf.GridStyle.CurrentGridStyle = beforeChecked;
            return result;
        }
        #endregion

        /// <summary>
        /// Hands the right click back to the grid, with this control as the owner.
        /// </summary>
        private void Grid_InContentArea_EventRightClick()
        {
            ContentArea.Grid_InContentArea.RightClick(this);
        }

        /// <summary>
        /// Exports the grid as seen: the band header is converted to HTML, the rows are taken as
        /// display text, and the file is named after the selected tab's text plus a fixed suffix
        /// ending in .xls.
        /// </summary>
        private void Grid_InContentArea_EventExportExcel(AdvBandedGridView gv, Int32 layerCount)
        {
            String saveName = TBC1.SelectedTabPage.Text + "_财务纵比.xls";
            String html = FilesHelper.ConvertHeaderToHTML(gv, layerCount);
            DataView dv = ExtractDataToDataView(gv, layerCount);
            dv.Table.TableName = "Sheet1";

            DraviNix.ClientCallBack.GetInstance().ExportService.ExportDataViewToExcel(dv, html, layerCount, saveName);
        }

        /// <summary>
        /// Builds a table of display strings, one column per band column in band order. A
        /// layerCount other than 2 or 3 gives no columns, but RowCount empty rows are still added.
        /// DataTable.Columns.Add throws on a duplicate name, so the grid columns' Name values must
        /// be unique.
        /// </summary>
        private DataView ExtractDataToDataView(AdvBandedGridView gv, Int32 layerCount)
        {
            List<BandedGridColumn> listCol = new List<BandedGridColumn>();
            if (layerCount == 2)
            {
                GetVisibleColumn2(gv, ref listCol);
            }
            else if (layerCount == 3)
            {
                GetVisibleColumn3(gv, ref listCol);
            }
            DataTable dtSource = new DataTable();
            foreach (BandedGridColumn each in listCol)
            {
                dtSource.Columns.Add(each.Name);
            }

            // Rows are read by row handle 0 to RowCount - 1, so the values follow the view's
            // current order.
            for (Int32 i = 0; i < gv.RowCount; i++)
            {
                DataRow dr = dtSource.NewRow();
                for (Int32 j = 0; j < listCol.Count; j++)
                {
                    BandedGridColumn bgc = listCol[j];
                    dr[j] = gv.GetRowCellDisplayText(i, bgc);
                }
                dtSource.Rows.Add(dr);
            }
            return dtSource.DefaultView;
        }

        /// <summary>
        /// For a three-layer header, a top band with child bands contributes its children's columns
        /// and a top band without children contributes its own. Deeper bands are not walked, and a
        /// column's Visible flag is not consulted.
        /// </summary>
        private void GetVisibleColumn3(AdvBandedGridView bgv, ref List<BandedGridColumn> listCol)
        {
            foreach (GridBand each in bgv.Bands)
            {
                //Band是否还含有Band
                if (each.Children.Count > 0)
                {
                    foreach (GridBand eachbd in each.Children)
                    {
                        if (eachbd.Columns.Count > 0)
                        {
                            foreach (BandedGridColumn col in eachbd.Columns)
                            {
                                listCol.Add(col);
                            }
                        }
                    }
                }
                else
                {
                    if (each.Columns.Count > 0)
                    {
                        foreach (BandedGridColumn col in each.Columns)
                        {
                            listCol.Add(col);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// For a two-layer header, every top band's columns are taken in band order.
        /// </summary>
        private void GetVisibleColumn2(AdvBandedGridView bgv, ref List<BandedGridColumn> listCol)
        {
            foreach (GridBand each in bgv.Bands)
            {
                if (each.Columns.Count > 0)
                {
                    foreach (BandedGridColumn col in each.Columns)
                    {
                        listCol.Add(col);
                    }
                }
            }
        }

        #region Grid_InContentArea_EventGridBindComplete
        /// <summary>
        /// Binding has finished, so the extract data menu item is enabled again.
        /// </summary>
        void Grid_InContentArea_EventGridBindComplete()
        {
            EnableGridMenue(true);
        }
        #endregion

        /// <summary>
        /// Renames the selected template file through TemplateEditor and reloads the list. Nothing
        /// happens while Dir is unset, or when the dialog returns a blank name or the same path.
        /// </summary>
        private void MyTemplates_EventRenameMyTemplate()
        {
            try
            {
                toolBox.xtraTabControl_ToolBox.SelectedTabPage = toolBox.xtraTabPage_MyTemplate;
                if ((Dir != null) && (Dir != string.Empty))
                {
                    string templateName = toolBox.MyTemplates.CurrentTemplateName;
                    string dirNew = Dir + TemplatePath + toolBox.MyTemplates.CurrentTemplateFullName;
                    TemplateEditor te = new TemplateEditor(templateName, Dir, base.App);
                    te.ShowDialog(this);
                    if ((te.DialogResult == DialogResult.OK) && (te.TemplateName != string.Empty) && (te.TemplateName != " "))
                    {
                        string newName = Dir + TemplatePath + te.TemplateFullName;
                        if (dirNew != newName)
                        {
                            // With NeedCover set, the existing file at the target path is deleted
                            // first, so the move does not fail on a name that is already taken.
                            if (te.NeedCover == true)
                            {
                                File.Delete(newName);
                            }
                            // Directory.Move also moves a single file, which is how the template
                            // file is renamed here.
                            Directory.Move(dirNew, newName);
                            toolBox.MyTemplates.LoadTemplates(Dir + TemplatePath);
                        }
                    }
                    te.Dispose();
                }
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Loads a template file chosen by the user and opens it as a new sheet. A file that
        /// FilesHelper.GetTemplate cannot read gives a message and no sheet.
        /// </summary>
        private void Grid_InContentArea_EventImportMyTemplate()
        {
            toolBox.xtraTabControl_ToolBox.SelectedTabPage = toolBox.xtraTabPage_MyTemplate;

            OpenFileDialog ofd = new OpenFileDialog();
            ofd.CheckPathExists = true;
            ofd.Filter = "财务纵比模板文件|*.FCT|所有文件|*.*";

            if ((ofd.ShowDialog() == DialogResult.OK) && (ofd.FileName != string.Empty))
            {
                if (File.Exists(ofd.FileName))
                {
                    CustomerConfig customerConfigWillBeUse = null;
                    try
                    {
                        customerConfigWillBeUse = FilesHelper.GetTemplate(ofd.FileName);
                    }
                    catch (Exception)
                    {
                        base.App.ShowMessageBox("", "非模板文件无法导入", MessageBoxButtonType.OK,
                                                MessageBoxFormType.Exclamation);
                    }
                    if (customerConfigWillBeUse != null)
                    {
                        // The full path is passed on, so the new tab is titled with the path minus
                        // its .FCT ending.
                        MyTemplates_EventUseTemplate(customerConfigWillBeUse, ofd.FileName);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the selected sheet's config to a file chosen by the user.
        /// </summary>
        private void Grid_InContentArea_EventExportMyTemplate()
        {
            toolBox.xtraTabControl_ToolBox.SelectedTabPage = toolBox.xtraTabPage_MyTemplate;

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.CheckPathExists = true;
            sfd.Filter = "财务纵比模板文件|*.FCT|所有文件|*.*";

            if ((sfd.ShowDialog() == DialogResult.OK) && (sfd.FileName != string.Empty))
            {
                FilesHelper.SaveTemplate(custConf, sfd.FileName);
            }

        }
        /// <summary>
        /// Deletes the template selected in the list after confirmation, then reloads the list. An
        /// empty current name gives an information message instead.
        /// </summary>
        private void Grid_InContentArea_EventDeleteMyTemplate()
        {
            toolBox.xtraTabControl_ToolBox.SelectedTabPage = toolBox.xtraTabPage_MyTemplate;

            if ((Dir != null) && (Dir != string.Empty))
            {
                if (toolBox.MyTemplates.CurrentTemplateFullName != string.Empty)
                {
                    if (base.App.ShowMessageBox("", "确认删除当前选中的模板", MessageBoxButtonType.OKCancel,
                                                MessageBoxFormType.ConfirDel) == DialogResult.OK)
                    {
                        string dirNew = Dir + TemplatePath + toolBox.MyTemplates.CurrentTemplateFullName;
                        FilesHelper.DeleteTemplate(dirNew);
                        toolBox.MyTemplates.LoadTemplates(Dir + TemplatePath);
                    }

                }
                else
                {
                    base.App.ShowMessageBox("", "无模板可删", MessageBoxButtonType.OK, MessageBoxFormType.Information);
                }
            }
        }
        /// <summary>
        /// Saves the selected sheet's config as a named template in the user folder, reloads the
        /// list and renames the tab after the template. The dialog starts with the tab text as the
        /// name.
        /// </summary>
        private void Grid_InContentArea_EventCreateMyTemplate()
        {
            toolBox.xtraTabControl_ToolBox.SelectedTabPage = toolBox.xtraTabPage_MyTemplate;

            if ((Dir != null) && (Dir != string.Empty))
            {
                string templateName = TBC1.SelectedTabPage.Text;
                TemplateEditor te = new TemplateEditor(templateName, Dir, base.App);
                te.ShowDialog();
                if ((te.DialogResult == DialogResult.OK) && (te.TemplateName != string.Empty) && (te.TemplateName != " "))
                {
                    String newName = Dir + TemplatePath + te.TemplateFullName;
                    FilesHelper.SaveTemplate(custConf, newName);
                    toolBox.MyTemplates.LoadTemplates(Dir + TemplatePath);
                    TBC1.SelectedTabPage.Text = te.TemplateName;
                }
                te.Dispose();
            }
        }
        /// <summary>
        /// Saving goes through the same dialog as creating; the Dir check here matches the one
        /// inside.
        /// </summary>
        private void Grid_InContentArea_EventSaveMyTemplate()
        {
            if ((Dir != null) && (Dir != string.Empty))
            {
                Grid_InContentArea_EventCreateMyTemplate();
            }
        }
        private delegate void UpdateChartEventHandle(CustomerConfig customerConfig);
        /// <summary>
        /// Queues the chart refresh on the UI thread without waiting. It is skipped before the
        /// window handle exists or after disposal, since BeginInvoke needs a live handle. The
        /// delegate is bound to the chart of whichever ContentArea is current when this runs.
        /// </summary>
        private void UpdateChart(CustomerConfig customerConfig)
        {
            if (IsHandleCreated && !IsDisposed)
            {
                BeginInvoke(new UpdateChartEventHandle(ContentArea.ChartInContentArea.ResponseCustomerConfigChange), customerConfig);
            }

        }



        /// <summary>
        /// May be raised off the UI thread, so the call is queued there first.
        /// </summary>
        private void indicatorModifier_EventIndicatorConfigChanged()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<CustomerConfig>(UpdateChart), custConf);
            }
            else
            {
                UpdateChart(custConf);
            }
        }

        private void containsTreeBase_EventCustomerConfigChanged()
        {
            UpdateChart(custConf);
        }
        /// <summary>
        /// The chart is redrawn from a worker thread that first waits for ARE_CustomerConfig, so
        /// the refresh follows the extraction started from the same grid or its rejection.
        /// </summary>
        private void Grid_InContentArea_EventCustomerConfigChanged()
        {
            System.Threading.Thread th = new Thread(asynUpdateChart);
            th.Start();
        }

        /// <summary>
        /// Started with no argument, so o is null. It blocks until one Set releases it, then reads
        /// custConf at that moment.
        /// </summary>
        private void asynUpdateChart(object o)
        {
            ARE_CustomerConfig.WaitOne();
            UpdateChart(custConf);
        }


        #region indicatorModifier_EventIndicatorModifierEnsure
        /// <summary>
        /// Rebuilds the grid with the edited indicator settings, marshaling to the UI thread when
        /// raised elsewhere.
        /// </summary>
        internal void indicatorModifier_EventIndicatorModifierEnsure()
        {
            custConf.GridStyleNeeChange();
            if (InvokeRequired)
            {
                BeginInvoke(new Action<CustomerConfig>(ContentArea.Grid_InContentArea.UseGridStyle), custConf);
            }
            else
            {
                ContentArea.Grid_InContentArea.UseGridStyle(custConf);
            }
        }
        #endregion

        /// <summary>
        /// A handle of -1 means no row is focused, so nothing is refreshed.
        /// </summary>
        internal void RefreshGridWithFocusedRow(int rowHandle)
        {
            if (rowHandle == -1) return;
            custConf.GridStyleNeeChange();
            if (InvokeRequired)
            {
                BeginInvoke(new methoed(ContentArea.Grid_InContentArea.RefreshGridWithFocusedRow), custConf, rowHandle);
            }
            else
            {
                ContentArea.Grid_InContentArea.RefreshGridWithFocusedRow(custConf, rowHandle);
            }

            
        }


        #region ShowIndicatorOrder
        void Grid_InContentArea_EventShowIndicatorOrder()
        {
            ContentArea.Grid_InContentArea.ShowIndicatorOrder(custConf);
        }
        #endregion

        #region Grid_InContentArea_EventUpdatePeriodOfGrid
        /// <summary>
        /// Stores the new period adapter in the config before the grid reads it.
        /// </summary>
        void Grid_InContentArea_EventUpdatePeriodOfGrid(PeriodAdapter spa)
        {
            custConf.periodAddapter = spa;
            custConf.GridStyleNeeChange();
            ContentArea.Grid_InContentArea.UpdateGridPeriod(custConf);
        }
        #endregion

        #region StockList_EventMultyOrSingleStock
        /// <summary>
        /// Keeps the style menu in line with single or multiple stock mode. In multiple mode each
        /// menu item maps to its M style and all four are enabled. In single mode Style1 and Style2
        /// map to S1 and S2, while Style3 and Style4, which have no single form, fall back to
        /// Style1/S1 and are disabled.
        /// </summary>
        void StockList_EventMultyOrSingleStock()
        {
            if (custConf.StocksAdatper.MultyOrSingleStock == EnumMultyOrSingleStock.Multy)
            {
                switch (custConf.GridStyle.StyleMenuSelected)
                {
                    case EnumStyleMenu.Style1:
                        custConf.GridStyle.CurrentGridStyle = EnumGridStyle.M1;
                        ContentArea.Grid_InContentArea.style1.Checked = true;
                        break;
                    case EnumStyleMenu.Style2:
                        custConf.GridStyle.CurrentGridStyle = EnumGridStyle.M2;
                        ContentArea.Grid_InContentArea.style2.Checked = true;
                        break;
                    case EnumStyleMenu.Style3:
                        custConf.GridStyle.CurrentGridStyle = EnumGridStyle.M3;
                        ContentArea.Grid_InContentArea.style3.Checked = true;
                        break;
                    case EnumStyleMenu.Style4:
                        custConf.GridStyle.CurrentGridStyle = EnumGridStyle.M4;
                        ContentArea.Grid_InContentArea.style4.Checked = true;
                        break;
                }
                ContentArea.Grid_InContentArea.style3.Enabled = true;
                ContentArea.Grid_InContentArea.style4.Enabled = true;
            }
            else if (custConf.StocksAdatper.MultyOrSingleStock == EnumMultyOrSingleStock.Single)
            {
                switch (custConf.GridStyle.StyleMenuSelected)
                {
                    case EnumStyleMenu.Style1:
                        custConf.GridStyle.CurrentGridStyle = EnumGridStyle.S1;
                        ContentArea.Grid_InContentArea.style1.Checked = true;
                        break;
                    case EnumStyleMenu.Style2:
                        custConf.GridStyle.CurrentGridStyle = EnumGridStyle.S2;
                        ContentArea.Grid_InContentArea.style2.Checked = true;
                        break;
                    // The menu choice itself is reset to Style1, so later mapping does not find
                    // Style3 again.
                    case EnumStyleMenu.Style3:
                        custConf.GridStyle.CurrentGridStyle = EnumGridStyle.S1;
                        ContentArea.Grid_InContentArea.style3.Checked = false;
                        ContentArea.Grid_InContentArea.style1.Checked = true;
                        custConf.GridStyle.StyleMenuSelected = EnumStyleMenu.Style1;
                        break;
                    case EnumStyleMenu.Style4:
                        custConf.GridStyle.CurrentGridStyle = EnumGridStyle.S1;
                        ContentArea.Grid_InContentArea.style4.Checked = false;
                        ContentArea.Grid_InContentArea.style1.Checked = true;
                        custConf.GridStyle.StyleMenuSelected = EnumStyleMenu.Style1;
                        break;
                }
                ContentArea.Grid_InContentArea.style3.Enabled = false;
                ContentArea.Grid_InContentArea.style4.Enabled = false;
            }
        }
        #endregion

        #region Grid_InContentArea_EventExtraData
        /// <summary>
        /// Checks the selected sheet's config before a query. Each rejection sets
        /// ARE_CustomerConfig so a waiting chart refresh can go on, shows a message and re-enables
        /// the extract menu. Having neither indicators nor stocks is reported first as one message.
        /// </summary>
        void Grid_InContentArea_EventExtraData()
        {
            CustomerConfig customerConfig = custConf;
            if ((customerConfig.IndicatorAdapter == null) || (customerConfig.IndicatorAdapter.Count == 0))
            {
                if ((customerConfig.StocksAdatper == null) || (customerConfig.StocksAdatper.Count == 0))
                {
                    ARE_CustomerConfig.Set();
                    base.App.ShowMessageBox("", "请先选择指标,股票", MessageBoxButtonType.OK, MessageBoxFormType.Exclamation);
                    EnableGridMenue(true);
                    return;
                }
            }
            if ((customerConfig.IndicatorAdapter == null) || (customerConfig.IndicatorAdapter.Count == 0))
            {
                ARE_CustomerConfig.Set();
                base.App.ShowMessageBox("", "请选择至少一个指标", MessageBoxButtonType.OK, MessageBoxFormType.Exclamation);
                EnableGridMenue(true);
                return;
            }
            if ((customerConfig.StocksAdatper == null) || (customerConfig.StocksAdatper.Count == 0))
            {
                ARE_CustomerConfig.Set();
                base.App.ShowMessageBox("", "请选择至少一只股票", MessageBoxButtonType.OK, MessageBoxFormType.Exclamation);
                EnableGridMenue(true);
                return;
            }
            // Without stored periods, the selector's on-screen choice is read back into the config
            // before giving up.
            if ((customerConfig.periodAddapter == null) || (customerConfig.periodAddapter.Periods == null) || (customerConfig.periodAddapter.Periods.Count == 0))
            {
                ContentArea.Grid_InContentArea.periodSelector.GetCurrentConfig();
                customerConfig.periodAddapter = ContentArea.Grid_InContentArea.periodSelector.StatementsPeriodAddapterStored;
                if ((customerConfig.periodAddapter == null) || (customerConfig.periodAddapter.Periods == null) || (customerConfig.periodAddapter.Periods.Count == 0))
                {
                    ARE_CustomerConfig.Set();
                    base.App.ShowMessageBox("", "请先选择报告期", MessageBoxButtonType.OK, MessageBoxFormType.Exclamation);
                    EnableGridMenue(true);
                    return;
                }
            }
            // Periods may exist with none of them checked, which is rejected the same way.
            if (customerConfig.periodAddapter.CheckedDatePeriod.Count == 0)
            {
                ARE_CustomerConfig.Set();
                base.App.ShowMessageBox("", "请先选择报告期", MessageBoxButtonType.OK, MessageBoxFormType.Exclamation);
                EnableGridMenue(true);
                return;
            }
            // The config object goes to the worker, so the result returns to the sheet that asked
            // for it even if another sheet is selected meanwhile.
            TaskHelper.StartProgress(ref Pid);
            Thread th = new Thread(AsycQuery);
            th.Start(custConf);
        }
        /// <summary>
        /// Enables or disables the extract data menu of the current grid.
        /// </summary>
        private void EnableGridMenue(bool p)
        {
            ContentArea.Grid_InContentArea.EnableExtractDataMenue(p);
        }
        #endregion
        /// <summary>
        /// Maps the chosen style menu item to a grid style, as in the trial check but kept. Style3
        /// and Style4 with a single stock leave the style unchanged.
        /// </summary>
        void Grid_InContentArea_EventGridStyleChanged()
        {
            switch (custConf.GridStyle.StyleMenuSelected)
            {
                case EnumStyleMenu.Style1:
                    if (custConf.StocksAdatper.MultyOrSingleStock ==
                        EnumMultyOrSingleStock.Single)
                    {
                        custConf.GridStyle.CurrentGridStyle = EnumGridStyle.S1;
                    }
                    else if (custConf.StocksAdatper.MultyOrSingleStock ==
                             EnumMultyOrSingleStock.Multy)
                    {
                        custConf.GridStyle.CurrentGridStyle = EnumGridStyle.M1;
                    }
                    break;
                case EnumStyleMenu.Style2:
                    if (custConf.StocksAdatper.MultyOrSingleStock ==
                        EnumMultyOrSingleStock.Single)
                    {
                        custConf.GridStyle.CurrentGridStyle = EnumGridStyle.S2;
                    }
                    else if (custConf.StocksAdatper.MultyOrSingleStock ==
                             EnumMultyOrSingleStock.Multy)
                    {
                        custConf.GridStyle.CurrentGridStyle = EnumGridStyle.M2;
                    }
                    break;
                case EnumStyleMenu.Style3:
                    if (custConf.StocksAdatper.MultyOrSingleStock ==
                        EnumMultyOrSingleStock.Multy)
                    {
                        custConf.GridStyle.CurrentGridStyle = EnumGridStyle.M3;
                    }
                    break;
                case EnumStyleMenu.Style4:
                    if (custConf.StocksAdatper.MultyOrSingleStock ==
                        EnumMultyOrSingleStock.Multy)
                    {
                        custConf.GridStyle.CurrentGridStyle = EnumGridStyle.M4;
                    }
                    break;
            }
            // The worker only queues ChangeGridStyle back onto the UI thread, so the change runs
            // after the current event has returned.
            new Thread(MyMethod).Start();
        }

        private void MyMethod()
        {
            BeginInvoke((new Action<CustomerConfig>(ContentArea.Grid_InContentArea.ChangeGridStyle)), custConf);
        }

        #region Grid_InContentArea_EventIsOverColLimitByIndiCount
        /// <summary>
        /// Column check for an indicator count proposed by the tree, with the other counts taken
        /// from the config.
        /// </summary>
        private bool containsTreeBase_EventIsOverLimitByIndiCount(Int32 indiCount)
        {
            return IsOverMaxColLimitByIndiCount(custConf, indiCount);
        }
        #endregion

        #region AspectRatioAnalysis_EventAspectRatioAnalysisChanged
        /// <summary>
        /// Statistics options changed: the grid statistics are rebuilt through the UI message
        /// queue.
        /// </summary>
        private void AspectRatioAnalysis_EventAspectRatioAnalysisChanged()
        {
            custConf.GridStyleNeeChange();
            BeginInvoke(new Action<CustomerConfig>(ContentArea.Grid_InContentArea.UpdateGridStatis), custConf);
        }
        #endregion
        #endregion

        #region ToolBox
        /// <summary>
        /// Subscribes to the indicator tree and the stock list now. Template list events are added
        /// later in toolBox_DelayLoadComplete.
        /// </summary>
        private void RegisterToolBoxEvent()
        {
            toolBox.IndicatorsTree.containsTreeBase.EventAddIndicator +=
                containsTreeBase_EventAddIndicator;
            toolBox.StockList.EventSelectedStocksChanged +=
                StockList_EventSelectedStocksChanged;

            // 延时加载ToolBox
            toolBox.DelayLoadComplete +=
                toolBox_DelayLoadComplete;
            toolBox.StockList.EventTooManyStock +=
                StockList_EventTooManyStock;
            toolBox.StockList.EventMultyOrSingleStock +=
                StockList_EventMultyOrSingleStock;
            toolBox.IndicatorsTree.containsTreeBase.EventCustomerConfigChanged +=
                containsTreeBase_EventCustomerConfigChanged;
            toolBox.IndicatorsTree.containsTreeBase.EventShowMessage +=
                containsTreeBase_EventShowMessage;
            toolBox.IndicatorsTree.containsTreeBase.EventIsOverLimitByIndiCount +=
                containsTreeBase_EventIsOverLimitByIndiCount;
            toolBox.StockList.EventIsOverColLimitByStockCount +=
                StockList_EventIsOverColLimitByStockCount;
        }

        /// <summary>
        /// Raised once the toolbox has finished its delayed load; the template list events are
        /// hooked only then.
        /// </summary>
        private void toolBox_DelayLoadComplete()
        {
            toolBox.MyTemplates.EventUseTemplate += MyTemplates_EventUseTemplate;
            toolBox.MyTemplates.EventDeleteMyTemplate += Grid_InContentArea_EventDeleteMyTemplate;
            toolBox.MyTemplates.EventRenameMyTemplate += MyTemplates_EventRenameMyTemplate;
        }

        /// <summary>
        /// Column check for a stock count proposed by the stock list.
        /// </summary>
        private bool StockList_EventIsOverColLimitByStockCount(Int32 stockCount)
        {
            return IsOverMaxColLimitByStockCount(custConf, stockCount);
        }

        private void containsTreeBase_EventShowMessage(String message)
        {
            base.App.ShowMessageBox("", message, MessageBoxButtonType.OK, MessageBoxFormType.Information);
        }

        private void StockList_EventTooManyStock(String message)
        {
            base.App.ShowMessageBox("", message, MessageBoxButtonType.OK, MessageBoxFormType.Information);
        }

        #region MyTemplates_EventUseTemplate
        /// <summary>
        /// Opens a config as a new sheet titled after the file name. The selection handler is
        /// detached while the page is inserted and selected, so it does not rebind by index, and
        /// the config is applied after the current message through DelayConfigUIAccordingTemplate.
        /// </summary>
        public void MyTemplates_EventUseTemplate(CustomerConfig custConf, String fileName)
        {
            TBC1.TabPageSelectionChanged -= TBC1_TabPageSelectionChanged;
            // The title is everything before the last match of any character followed by FCT.
            // "Growth.FCT" gives "Growth", while "Growth.fct" does not match (the match is case
            // sensitive) and keeps the whole name.
            Regex r = new Regex(@"(.*)(?:.FCT)");
            Match m = r.Match(fileName);
            string templatename;
            if (m.Success)
            {
                templatename = m.Groups[1].Value;
            }
            else
            {
                templatename = fileName;
            }
            EMTabPage page1 = new EMTabPage();
            page1.Text = templatename;
            page1.Name = templatename;
            ContentArea ca = new ContentArea();
            ca.DelayLoad();
            ca.Name = "contentArea";
            ca.Dock = DockStyle.Fill;
            // The config is appended while the page goes in before "+" at Count - 1, which keeps
            // both lists at the same index when they were aligned before.
            custConfs.Add(custConf);
            this.custConf = custConf;
            ContentArea = ca;
            page1.Controls.Add(ca);
            Int32 selectedTabPageIndex = this.TBC1.TabPages.Count - 1;
            TBC1.TabPages.Insert(selectedTabPageIndex, page1);
            TBC1.SelectedTabPageIndex = selectedTabPageIndex;
            TBC1.TabPageSelectionChanged += TBC1_TabPageSelectionChanged;
            BeginInvoke(new MyDelegate(DelayConfigUIAccordingTemplate));
        }

        /// <summary>
        /// Runs after UseTemplate has returned: it applies the config to the new sheet's UI, then
        /// subscribes to its grid.
        /// </summary>
        private void DelayConfigUIAccordingTemplate()
        {
            ConfigUIAccordingToTemplate(custConf);
            RegisterContentAreaEvent();
        }

        #endregion

        #region ConfigUIAccordingToTemplate
        /// <summary>
        /// Pushes the template config into the tool panel and grid, sets the grid menus to match,
        /// redraws the chart and applies the grid style.
        /// </summary>
        private void ConfigUIAccordingToTemplate(CustomerConfig custConf)
        {
            DistributeCustomerConfig();
            toolBox.StockList.RefreshStoksWithOutEvent();
            ContentArea.Grid_InContentArea.SetMenuStatusForTemplate(custConf);
            UpdateChart(this.custConf);
            ContentArea.Grid_InContentArea.UseGridStyle(custConf);
        }
        #endregion

        #region StockList_EventSelectedStocksChanged
        /// <summary>
        /// Stock selection changed: the grid is updated synchronously, then a chart redraw is
        /// queued.
        /// </summary>
        void StockList_EventSelectedStocksChanged()
        {
            custConf.GridStyleNeeChange();
            UpdateGridStocks(custConf);
            UpdateChart(custConf);
        }

        #region UpdateGridStocks
        /// <summary>
        /// Invoke waits until the grid has taken the stocks, so the chart update that follows sees
        /// them.
        /// </summary>
        private void UpdateGridStocks(CustomerConfig custConf)
        {
            Invoke(new Action<CustomerConfig>(ContentArea.Grid_InContentArea.UpdateGridStocks), custConf);
        }
        #endregion
        #endregion

        #region containsTreeBase_EventAddIndicator
        /// <summary>
        /// Adds the indicators chosen in the tree as grid rows or columns for the current config.
        /// </summary>
        void containsTreeBase_EventAddIndicator(object sender, EventArgs e)
        {
            custConf.GridStyleNeeChange();
            ContentArea.Grid_InContentArea.AddGridIndicators(custConf);

        }
        #endregion

        #region FinancialCompareMain_Load
        /// <summary>
        /// Sets up the first sheet. Its config goes to custConfs index 0 to match Sheet1, its grid
        /// is loaded and styled now, and the tool panel binding and the tab menu are queued until
        /// after Load.
        /// </summary>
        private void FinancialCompareMain_Load(object sender, EventArgs e)
        {
            SetDefaultUI();
            custConfs.Add(custConf);
            ContentArea.DelayLoad();
            ContentArea.Grid_InContentArea.UseGridStyle(custConf);
            BeginInvoke(new MyDelegate(DistributeCustomerConfig));
            BeginInvoke(new MyDelegate(DelayLoadPopupMenu));

            // Only the first grid receives this reference to its owner.
            ContentArea.Grid_InContentArea.fcm = this;
        }
        #endregion

        /// <summary>
        /// Performs the same first-sheet setup as Load, then detaches itself, so it runs once per
        /// subscription.
        /// </summary>
        private void Application_Idle(object sender, EventArgs e)
        {
            SetDefaultUI();
            custConfs.Add(custConf);
            ContentArea.DelayLoad();
            ContentArea.Grid_InContentArea.UseGridStyle(custConf);
            BeginInvoke(new MyDelegate(DistributeCustomerConfig));
            BeginInvoke(new MyDelegate(DelayLoadPopupMenu));

            Application.Idle -= Application_Idle;
        }

        #region DelayLoadPopupMenu
        /// <summary>
        /// Builds the tab context menu with close all, close others, close and rename, after Load
        /// through BeginInvoke. The items and bar manager are owned by components.
        /// </summary>
        private void DelayLoadPopupMenu()
        {
            barManager = new BarManager(components);
            popupMenu = new PopupMenu(components);
            closeAll = new BarButtonItem();
            closeOther = new BarButtonItem();
            closeTab = new BarButtonItem();
            renameTab = new BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(popupMenu)).BeginInit();

            // 
            // popupMenu
            // 
            popupMenu.LinksPersistInfo.AddRange(new LinkPersistInfo[] { new LinkPersistInfo(closeAll), new LinkPersistInfo(closeOther), new LinkPersistInfo(closeTab), new LinkPersistInfo(renameTab) });
            closeAll.ItemClick += closeAll_ItemClick;
            closeOther.ItemClick += closeOther_ItemClick;
            closeTab.ItemClick += closeTab_ItemClick;
            renameTab.ItemClick += renameTab_ItemClick;
            popupMenu.Manager = barManager;
            // 
            // closeAll
            // 
            closeAll.Caption = "关闭所有";
            // 
            // closeOther
            // 
            closeOther.Caption = "关闭其他";
            // 
            // closeTab
            // 
            closeTab.Caption = "关闭";
            // 
            // renameTab
            // 
            renameTab.Caption = "重命名";
            // 
            // barManager
            // 
            barManager.Form = this;
            barManager.Items.AddRange(new BarItem[] { closeAll, closeOther, closeTab, renameTab });
            ((System.ComponentModel.ISupportInitialize)(popupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(barManager)).EndInit();
        }
        #endregion

        #region TBC1_TabPageSelectionChanged
        /// <summary>
        /// On selecting a sheet other than "+", its ContentArea and the config at the same index
        /// become current and are pushed into the tool panel. The stock list is refreshed without
        /// raising its own change event.
        /// </summary>
        void TBC1_TabPageSelectionChanged(EMTabPageChangedEventArgs e)
        {
            if (
                e.TabPage.Selected && e.TabPage.Name != "AddSheet"
                )
            {
                ContentArea ca =
                    TBC1.SelectedTabPage.Controls["contentArea"] as ContentArea;
                if (ca != null)
                {
                    ContentArea = ca;
                    Int32 ind = TBC1.SelectedTabPageIndex;
                    // An index past the end of custConfs keeps the previous config.
                    if (custConfs.Count > ind && custConfs.Count > 0)
                    {
                        custConf = custConfs[TBC1.SelectedTabPageIndex];
                    }

                    DistributeCustomerConfig();
                    toolBox.StockList.RefreshStoksWithOutEvent();
                }

            }

        }
        #endregion

        #region AddNewSheet
        /// <summary>
        /// Creates a sheet just before "+" and makes it current. The title is "Sheet1" when
        /// replacing the last sheet, else "Sheet" followed by the current page count: with [Sheet1,
        /// +] the new page is "Sheet2".
        /// </summary>
        private EMTabPage AddNewSheet(Boolean isDeleteLastOne)
        {
            string index="";
            if (isDeleteLastOne)
            {
                index = "Sheet1";
            }
            else
            {
                index = "Sheet" + TBC1.TabPages.Count;
            }
            EMTabPage page1 = new EMTabPage();
            page1.Text = index;
            page1.Name = index;
            Int32 selectedTabPageIndex = this.TBC1.TabPages.Count - 1;
            // An empty tab strip gives -1, so the page goes to index 0.
            if (selectedTabPageIndex == -1)
            {
                selectedTabPageIndex = 0;
            }
            TBC1.TabPages.Insert(selectedTabPageIndex, page1);
            AddNewContent(page1, selectedTabPageIndex);
            return page1;
        }

        /// <summary>
        /// Gives the page a fresh ContentArea and a new default config, appended to custConfs, then
        /// makes the pair current, pushes it into the tool panel, loads the default stocks without
        /// an event, styles the grid and subscribes to it.
        /// </summary>
        private void AddNewContent(EMTabPage page1, Int32 selectedTabPageIndex)
        {
            ContentArea ca = new ContentArea();
            ca.Name = "contentArea";
            ca.Dock = DockStyle.Fill;
            page1.Controls.Add(ca);
            custConfs.Add(new CustomerConfig());
            // With a single config the index is forced to 0, as after closing every sheet.
            if (custConfs.Count == 1)
            {
                selectedTabPageIndex = 0;
            }
            // The appended config is read back by tab index, which finds it only while custConfs
            // and the tabs are aligned.
            custConf = custConfs[selectedTabPageIndex];
            ContentArea = ca;
            DistributeCustomerConfig();
            toolBox.StockList.UseDefaultStoksWithOutEvent();
            ContentArea.Grid_InContentArea.UseGridStyle(custConf);
            RegisterContentAreaEvent();
        }
        #endregion
        #region IsOverMaxColLimit
        /// <summary>
        /// Estimates the grid column count for the config's current style and warns when it exceeds
        /// Const.MaxColNum. arCount1 counts the six checked per-period growth options, arCount2 is
        /// Sum and arCount3 is Average.
        /// </summary>
        private Boolean IsOverMaxColLimit(CustomerConfig custConf)
        {
            Int32 periodCount = custConf.periodAddapter.CheckedDatePeriod.Count;
            Int32 stockCount = custConf.StocksAdatper.Count;
            Int32 indicatorCount = custConf.IndicatorAdapter.Count;
            Int32 arCount1 = 0;
            Int32 arCount2 = 0;
            Int32 arCount3 = 0;
            if (custConf.AspectRatioConfig.Average == true)
            {
                arCount3++;
            }
            if (custConf.AspectRatioConfig.ChainIncrease == true)
            {
                arCount1++;
            }
            if (custConf.AspectRatioConfig.ChainIncreaseRatio == true)
            {
                arCount1++;
            }
            if (custConf.AspectRatioConfig.FixedBaseIncrease == true)
            {
                arCount1++;
            }
            if (custConf.AspectRatioConfig.FixedBaseIncreaseRatio == true)
            {
                arCount1++;
            }
            if (custConf.AspectRatioConfig.YearIncrease == true)
            {
                arCount1++;
            }
            if (custConf.AspectRatioConfig.YearIncreaseRatio == true)
            {
                arCount1++;
            }
            if (custConf.AspectRatioConfig.Sum == true)
            {
                arCount2++;
            }
            Int32 colCount=0;
            // Example: 4 checked periods, 2 growth options, Sum and Average give S1 = 1 + 4*(1+2)
            // + 1 + 1 = 15, and with 3 stocks M1 = 1 + 4*3*3 + 3 + 3 = 43. A style outside the six
            // cases leaves 0 columns, which never exceeds the limit.
            switch (custConf.GridStyle.CurrentGridStyle)
            {
                case EnumGridStyle.S1:
                    colCount =
                        1 + periodCount * (1 + arCount1) + arCount2 + arCount3;
                    break;
                case EnumGridStyle.S2:
                    colCount =
                        1 + indicatorCount * (1 + arCount1);
                    break;
                case EnumGridStyle.M1:
                    colCount =
                        1 + periodCount * stockCount * (1 + arCount1) +
                        arCount2 * stockCount + arCount3 * stockCount;
                    break;
                case EnumGridStyle.M2:
                    colCount =
                        1 + indicatorCount * (periodCount * (1 + arCount1) + arCount2 + arCount3);
                    break;
                case EnumGridStyle.M3:
                    colCount =
                        1 + periodCount * indicatorCount * (1 + arCount1) +
                        arCount2 * indicatorCount + arCount3 * indicatorCount;
                    break;
                case EnumGridStyle.M4:
                    colCount =
                        1 + indicatorCount * stockCount * (1 + arCount1);
                    break;
            }
            // The warning box is shown here, so callers that get true need not show their own.
            if (colCount > Const.MaxColNum)
            {
                base.App.ShowMessageBox("", Const.MaxColWorning, MessageBoxButtonType.OK, MessageBoxFormType.Information);
                return true;
            }
            return false;
        }
        #endregion

        #region IsOverMaxColLimitByIndiCount
        /// <summary>
        /// Same formula as IsOverMaxColLimit, with the indicator count taken from the argument in
        /// place of the config.
        /// </summary>
        private Boolean IsOverMaxColLimitByIndiCount(CustomerConfig custConf, Int32 count)
        {
            Int32 periodCount = custConf.periodAddapter.CheckedDatePeriod.Count;
            Int32 stockCount = custConf.StocksAdatper.Count;
            Int32 indicatorCount = count;
            Int32 arCount1 = 0;
            Int32 arCount2 = 0;
            Int32 arCount3 = 0;
            if (custConf.AspectRatioConfig.Average == true)
            {
                arCount3++;
            }
            if (custConf.AspectRatioConfig.ChainIncrease == true)
            {
                arCount1++;
            }
            if (custConf.AspectRatioConfig.ChainIncreaseRatio == true)
            {
                arCount1++;
            }
            if (custConf.AspectRatioConfig.FixedBaseIncrease == true)
            {
                arCount1++;
            }
            if (custConf.AspectRatioConfig.FixedBaseIncreaseRatio == true)
            {
                arCount1++;
            }
            if (custConf.AspectRatioConfig.YearIncrease == true)
            {
                arCount1++;
            }
            if (custConf.AspectRatioConfig.YearIncreaseRatio == true)
            {
                arCount1++;
            }
            if (custConf.AspectRatioConfig.Sum == true)
            {
                arCount2++;
            }
            Int32 colCount = 0;
            switch (custConf.GridStyle.CurrentGridStyle)
            {
                case EnumGridStyle.S1:
                    colCount =
                        1 + periodCount * (1 + arCount1) + arCount2 + arCount3;
                    break;
                case EnumGridStyle.S2:
                    colCount =
                        1 + indicatorCount * (1 + arCount1);
                    break;
                case EnumGridStyle.M1:
                    colCount =
                        1 + periodCount * stockCount * (1 + arCount1) +
                        arCount2 * stockCount + arCount3 * stockCount;
                    break;
                case EnumGridStyle.M2:
                    colCount =
                        1 + indicatorCount * (periodCount * (1 + arCount1) + arCount2 + arCount3);
                    break;
                case EnumGridStyle.M3:
                    colCount =
                        1 + periodCount * indicatorCount * (1 + arCount1) +
                        arCount2 * indicatorCount + arCount3 * indicatorCount;
                    break;
                case EnumGridStyle.M4:
                    colCount =
                        1 + indicatorCount * stockCount * (1 + arCount1);
                    break;
            }
            if (colCount > Const.MaxColNum)
            {
                base.App.ShowMessageBox("", Const.MaxColWorning, MessageBoxButtonType.OK, MessageBoxFormType.Information);
                return true;
            }
            return false;
        }
        #endregion

        #region IsOverMaxColLimitByStockCount
        /// <summary>
        /// Same formula with the stock count from the argument, after the current config's style is
        /// moved to the S or M form that count implies. The caller in this class passes the current
        /// config, so that move affects the style read below. The style is restored before
        /// returning.
        /// </summary>
        private Boolean IsOverMaxColLimitByStockCount(CustomerConfig custConf, Int32 count)
        {
            //强制改变菜单
            EnumGridStyle currentValue = this.custConf.GridStyle.CurrentGridStyle;
            // More than one stock turns S1 and S2 into M1 and M2; one or none turns M1 and M2 into
            // S1 and S2 and both M3 and M4 into S1. Example: 2 stocks, S2, 5 indicators, 4 periods
            // and one growth option give M2 = 1 + 5*(4*2) = 41.
            if (count>1)
            {
                switch (this.custConf.GridStyle.CurrentGridStyle)
                {
                    case EnumGridStyle.S1:
                        this.custConf.GridStyle.CurrentGridStyle = EnumGridStyle.M1;
                        break;
                    case EnumGridStyle.S2:
                        this.custConf.GridStyle.CurrentGridStyle = EnumGridStyle.M2;
                        break;
                }
            }
            else
            {
                switch (this.custConf.GridStyle.CurrentGridStyle)
                {                        
                    case EnumGridStyle.M1:
                        this.custConf.GridStyle.CurrentGridStyle = EnumGridStyle.S1;
                        break;
                    case EnumGridStyle.M2:
                        this.custConf.GridStyle.CurrentGridStyle = EnumGridStyle.S2;
                        break;
                    case EnumGridStyle.M3:
                        this.custConf.GridStyle.CurrentGridStyle = EnumGridStyle.S1;
                        break;
                    case EnumGridStyle.M4:
                        this.custConf.GridStyle.CurrentGridStyle = EnumGridStyle.S1;
                        break;
                }
            }
            //强制判断菜单
            Int32 periodCount = custConf.periodAddapter.CheckedDatePeriod.Count;
            Int32 stockCount = count;
            Int32 indicatorCount = custConf.IndicatorAdapter.Count;
            Int32 arCount1 = 0;
            Int32 arCount2 = 0;
            Int32 arCount3 = 0;
            if (custConf.AspectRatioConfig.Average == true)
            {
                arCount3++;
            }
            if (custConf.AspectRatioConfig.ChainIncrease == true)
            {
                arCount1++;
            }
            if (custConf.AspectRatioConfig.ChainIncreaseRatio == true)
            {
                arCount1++;
            }
            if (custConf.AspectRatioConfig.FixedBaseIncrease == true)
            {
                arCount1++;
            }
            if (custConf.AspectRatioConfig.FixedBaseIncreaseRatio == true)
            {
                arCount1++;
            }
            if (custConf.AspectRatioConfig.YearIncrease == true)
            {
                arCount1++;
            }
            if (custConf.AspectRatioConfig.YearIncreaseRatio == true)
            {
                arCount1++;
            }
            if (custConf.AspectRatioConfig.Sum == true)
            {
                arCount2++;
            }
            Int32 colCount = 0;
            switch (custConf.GridStyle.CurrentGridStyle)
            {
                case EnumGridStyle.S1:
                    colCount =
                        1 + periodCount * (1 + arCount1) + arCount2 + arCount3;
                    break;
                case EnumGridStyle.S2:
                    colCount =
                        1 + indicatorCount * (1 + arCount1);
                    break;
                case EnumGridStyle.M1:
                    colCount =
                        1 + periodCount * stockCount * (1 + arCount1) +
                        arCount2 * stockCount + arCount3 * stockCount;
                    break;
                case EnumGridStyle.M2:
                    colCount =
                        1 + indicatorCount * (periodCount * (1 + arCount1) + arCount2 + arCount3);
                    break;
                case EnumGridStyle.M3:
                    colCount =
                        1 + periodCount * indicatorCount * (1 + arCount1) +
                        arCount2 * indicatorCount + arCount3 * indicatorCount;
                    break;
                case EnumGridStyle.M4:
                    colCount =
                        1 + indicatorCount * stockCount * (1 + arCount1);
                    break;
            }
            // Restored before the warning, so the config keeps its style whichever way the check
            // goes.
            this.custConf.GridStyle.CurrentGridStyle = currentValue;

            if (colCount > Const.MaxColNum)
            {
                base.App.ShowMessageBox("", Const.MaxColWorning, MessageBoxButtonType.OK, MessageBoxFormType.Information);
                return true;
            }
            return false;
        }
        #endregion      

        #endregion

        #endregion

        #region 查询
        #region CallBackQuery
        /// <summary>
        /// Runs on the UI thread with the config the query was started for. The result is read
        /// from its QueryData and shown on that config's own sheet, even when another sheet is
        /// active by now; when that sheet was closed meanwhile, only the progress is closed. A null
        /// or empty table resets the grid, closes the progress and re-enables extraction.
        /// </summary>
        public void CallBackQuery(CustomerConfig custConf)
        {
            // custConfs follows the order of the tab pages
            int index = custConfs.IndexOf(custConf);
            ContentArea contentArea = index < 0 ? null : TBC1.TabPages[index].Controls["contentArea"] as ContentArea;
            DataTable dataTable = custConf.QueryData;
            if(contentArea == null)
            {
                TaskHelper.CloseProgress(Pid);
                return;
            }
            if ((dataTable == null) || (dataTable.Rows.Count == 0))
            {
                contentArea.Grid_InContentArea.UseGridStyle(custConf);
                TaskHelper.CloseProgress(Pid);
                base.App.ShowMessageBox("", "数据为空", MessageBoxButtonType.OK, MessageBoxFormType.Warning);
                contentArea.Grid_InContentArea.EnableExtractDataMenue(true);
                return;
            }
            contentArea.Grid_InContentArea.AddDataToGrid(custConf);
            TaskHelper.CloseProgress(Pid);
            TaskHelper.ShowWaste("财务纵比提取数据", Pid);
            contentArea.Grid_InContentArea.EnableExtractDataMenue(true);
            // Called after every successful binding, as with each grid rebuild elsewhere in this
            // class.
            custConf.GridStyleNeeChange();
        }
        #endregion
        private delegate void BindDataToUI(List<BindingType> soure);
        #region AsycQuery
        /// <summary>
        /// AsycQuery
        /// </summary>
        /// <param name="o"></param>
        public void AsycQuery(object o)
        {
            // Runs on a worker thread with the config captured when the query started.
            FinancialCompareData ticks = new FinancialCompareData();
            DataTable tdt = ticks.GetFinancialCompareData((CustomerConfig)o);
            // Releases one waiting chart refresh before the result is bound.
            ARE_CustomerConfig.Set();
            // Invoke blocks this worker until CallBackQuery has run on the UI thread.
            Invoke(new Action<CustomerConfig>(CallBackQuery), new object[] { o });
        }

        #endregion
        #endregion

        /// <summary>
        /// Signature used to queue parameterless steps with BeginInvoke.
        /// </summary>
        private delegate void MyDelegate();
        /// <summary>
        /// Signature for queuing RefreshGridWithFocusedRow with a config and a row handle.
        /// </summary>
        private delegate void methoed(CustomerConfig cc, int index);
    }
}

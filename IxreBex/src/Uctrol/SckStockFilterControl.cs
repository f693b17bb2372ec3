/*
 * Hosts a screening workspace: the left side holds the indicator and saved-case trees above a
 * checkable block tree, and the right side holds a condition grid above a result grid. Indicators
 * picked from the tree or loaded from a saved case become IndexListRecord rows in ListGridBinding,
 * and each row also gets a result column whose Name and FieldName carry the record's No. A run
 * starts in ExecutiveDataFilter, which checks blocks and the expression, rebuilds the columns and
 * asks for any values marked to be asked at query time. It then requests block members, and
 * GetBlockElementsHandle sends one indicator data request per row. Data returns through the
 * IndexDataCallBack methods into acceptIndexHandle, whose event removes duplicate securities,
 * filters rows with the expression tree and binds the result on the UI thread. The IsWork flag on
 * the condition grid is shared state: it must be true when results arrive or they are dropped, and
 * binding the results clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using IxreBex.Utils;
using TorroVan.BlockTreeList;
using TorroVan.Event;
using QuateMex.Entity;
using LordeRex.Entity;
using LordeRex.ParameterForm;
using QuateMex.Util;
using CyriTo;
using LanraVel;
using DraviNix;
using System.Threading;
using QuateMex.DataService;
using IxreBex.SecuFilter;
using IxreBex.SecuFilter.Uctrol;
using IxreBex.Domain;
using WellaNia.XtraBars;
using IxreBex.Form;

namespace IxreBex.Uctrol
{
    /// <summary>
    /// 指标浏览器
    /// </summary>
    public class SckStockFilterControl : ControlBase, IndexDataCallBack
    {
        #region 控件
        /// <summary>
        /// Designer container; Dispose releases it only when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public DevExpress.XtraEditors.GroupControl groupControl_ToolBox;
        /// <summary>
        /// Holds the indicator tree and the saved-case tree (TvPargrom); double-clicks on either
        /// feed rows into the condition grid.
        /// </summary>
        public ucIndexesTabPage ucIndexesTabPage1;
        private DevExpress.XtraEditors.SplitterControl splitterControl_ToolBox;
        /// <summary>
        /// Its checked block nodes set the range of securities a run screens; ExecutiveDataFilter
        /// refuses to start with none checked.
        /// </summary>
        public StockFilterBlockTreeList specialblockTreeList;
        private DevExpress.XtraEditors.GroupControl groupControl_Block;
        private DevExpress.XtraEditors.SplitterControl splitterControl_Main;
        private DevExpress.XtraEditors.PanelControl pane_Right;
        /// <summary>
        /// Condition grid bound to ListGridBinding; it also owns the expression text box, the
        /// expression tree, the IsShowParams mode and the IsWork flag that this control reads and
        /// sets.
        /// </summary>
        private ucFilterParamsGrid ucFilterParamsGrid1;
        private DevExpress.XtraEditors.SplitterControl splitterControl_Right;
        /// <summary>
        /// Result grid. Its first two columns are fixed and survive every reset; every later column
        /// belongs to one condition row.
        /// </summary>
        private ucFilterResult ucFilterResult1;
        private EMPanelControl panelControl_Result;
        #endregion

        public DataTable resultDataTable;
        /// <summary>
        /// Written by the ExcelValues setter; the getter builds its array from the grid each time
        /// instead of returning this field.
        /// </summary>
        private object[,] _excelValues;

        public string _unitDescString = string.Empty;
        //选股方案，修改与另存方案，模块名称(名称会有不同)
        private string preUsedCaseName = "我的方案*";
        /// <summary>
        /// Static, so the service lookup runs once when the class is first used, not once per
        /// control.
        /// </summary>
        public static IPathHelper pathHelper = ServiceHelper.GetService<IPathHelper>();
        /// <summary>
        /// Collects indicator data for the request ids of the current run, gets IndexType, Requests
        /// and a copy of the member table, and raises AcceptCallBackEvent, which the constructor
        /// wires to acceptIndexHandle_AcceptCallBackEvent.
        /// </summary>
        AcceptIndexHandle acceptIndexHandle = new AcceptIndexHandle();

        /// <summary>
        /// 板块信息
        /// </summary>
        private Dictionary<string, DataRow> stockBlockDetails = new Dictionary<string, DataRow>();

        /// <summary>
        /// Lets ExecutiveDataFilter post its "choose a block" message with BeginInvoke instead of
        /// showing it inside the click.
        /// </summary>
        private delegate void ShowMessageBoxDelegate(string caption, string message);
        /// <summary>
        /// Delegate that Load posts with BeginInvoke to run DelayLoad later.
        /// </summary>
        private delegate void UI();
        /// <summary>
        /// Used with Invoke so the result grid's DataSource is set on the thread that owns the
        /// grid.
        /// </summary>
        public delegate void UpdateDtasourceDelegate(DataTable data);
        #region 变量定义
        /// <summary>
        /// Tallest header caption measured so far. InsertColumnForResultGrid resets it to 0,
        /// InsertIntoGridControl and ShowColumnCaption raise it, and ShowColumnCaption applies it
        /// as the header row height.
        /// </summary>
        private int _heightMax = 16;
        private const int GridDefaultHeight = 18;
        /// <summary>
        /// Distinct block member table of the current run, set in GetBlockElementsHandle; clearing
        /// results sets it to null, and IndexData and the handle both get copies of it.
        /// </summary>
        public DataTable GridBindingSource = new DataTable();      //记录表底层数据源
        /// <summary>
        /// Last indicator handled by InsertColumnForResultGrid or GetParameter;
        /// InsertColumnForResultGrid stores the record's own indicator here, not a clone.
        /// </summary>
        private Indicator CurrentIndex = new Indicator();
        /// <summary>
        /// Builds the "\r\n"-separated parameter caption of an indicator; the same text is used for
        /// column captions and to find a column again later.
        /// </summary>
        private IndexParaService indexParaService = new IndexParaService();

        /// <summary>
        /// Per-run request list, one entry per condition row, rebuilt under its SyncRoot in
        /// GetBlockElementsHandle.
        /// </summary>
        List<DataTransPara> DataTransParaList = new List<DataTransPara>();//指标参数集合

        /// <summary>
        /// 指标集合
        /// </summary>
        private List<Indicator> indicatorlist = new List<Indicator>();

        //结果网格
        protected readonly IndexListRecords ListGridBinding = new IndexListRecords();
        //选中的节点（树表控件）
        private Hashtable checkedSelectNodes = new Hashtable();

        //选中列的队列
        public IList<GridColumn> SelectedColumnsList = new List<GridColumn>();
        #endregion

        #region 构造函数
        /// <summary>
        /// Builds the layout first and subscribes to acceptIndexHandle afterwards, so every run's
        /// results come back to acceptIndexHandle_AcceptCallBackEvent on this instance.
        /// </summary>
        public SckStockFilterControl()
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();//用于测试代码块执行时间 
            try
            {
                InitializeComponent();
            }

            catch (Exception)
            {
                throw;
            }
            sw.Stop();
            // Subscribed once for the control's whole life; each run reuses the same handle and
            // handler.
            acceptIndexHandle.AcceptCallBackEvent += new AcceptCallBackEventHandle(acceptIndexHandle_AcceptCallBackEvent);
        }
        #endregion

        #region 切换模块时的释放资源
        protected override void Dispose(bool disposing)
        {
            // Each child is disposed only when its reference is set. An exception from one of them
            // is logged and skips the rest of the block, but base.Dispose below still runs.
            try
            {
                if (ucIndexesTabPage1 != null)
                    ucIndexesTabPage1.Dispose();

                if (ucFilterParamsGrid1 != null)
                    ucFilterParamsGrid1.Dispose();

                if (panelControl_Result != null)
                    panelControl_Result.Dispose();

                if (ucFilterResult1 != null)
                    ucFilterResult1.Dispose();

                if (specialblockTreeList != null)
                    specialblockTreeList.Dispose();

                if (groupControl_Block != null)
                    groupControl_Block.Dispose();

                if (groupControl_ToolBox != null)
                    groupControl_ToolBox.Dispose();

                if (splitterControl_Main != null)
                    splitterControl_Main.Dispose();

                if (splitterControl_Right != null)
                    splitterControl_Right.Dispose();

                // The two lists are only emptied; their entries are left as they are.
                if (DataTransParaList != null)
                    DataTransParaList.Clear();

                if (indicatorlist != null)
                    indicatorlist.Clear();

            }
            catch (Exception ex)
            {
                // Failures here are logged, so closing the module never throws out of Dispose.
                LogWriter.Write("数据浏览器：条件选股dispose--", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
            }

            // Child controls are disposed above whether or not disposing is true. The designer
            // container is released only on an explicit Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region 界面加载
        /// <summary>
        /// Builds the layout. WinForms docks the last control added first, so the tool box takes
        /// the left edge, then the main splitter, and pane_Right fills the rest. Inside the tool
        /// box the case tab page docks to the top, then its splitter, and the block group fills the
        /// rest. In the right pane the condition grid sits on top and the result grid fills. The
        /// tool box width comes from IApp.TreeWidth; when the service is missing or its lookup
        /// throws, the width falls back to 289.
        /// </summary>
        private void InitializeComponent()
        {
            this.ucIndexesTabPage1 = new ucIndexesTabPage();
            this.specialblockTreeList = new StockFilterBlockTreeList();
            this.groupControl_Block = new DevExpress.XtraEditors.GroupControl();
            this.ucFilterParamsGrid1 = new ucFilterParamsGrid();
            this.panelControl_Result = new EMPanelControl();
            this.ucFilterResult1 = new ucFilterResult();
            this.groupControl_ToolBox = new DevExpress.XtraEditors.GroupControl();
            this.splitterControl_Main = new DevExpress.XtraEditors.SplitterControl();
            this.splitterControl_Right = new DevExpress.XtraEditors.SplitterControl();
            this.splitterControl_ToolBox = new DevExpress.XtraEditors.SplitterControl();
            this.pane_Right = new DevExpress.XtraEditors.PanelControl();
            this.pane_Right.BeginInit();
            this.pane_Right.SuspendLayout();
            this.specialblockTreeList.SuspendLayout();
            this.ucIndexesTabPage1.SuspendLayout();
            this.specialblockTreeList.SuspendLayout();
            this.ucFilterParamsGrid1.SuspendLayout();
            this.panelControl_Result.BeginInit();
            this.panelControl_Result.SuspendLayout();
            this.ucFilterResult1.SuspendLayout();
            this.groupControl_ToolBox.BeginInit();
            this.groupControl_ToolBox.SuspendLayout();
            this.groupControl_Block.BeginInit();
            this.groupControl_Block.SuspendLayout();
            this.panelControl_Result.BeginInit();
            this.panelControl_Result.SuspendLayout();
            this.SuspendLayout();
            this.groupControl_ToolBox.Dock = DockStyle.Left;
            this.groupControl_ToolBox.Location = new Point(0, 0);
            IApp app = null;
            try
            {
                app = ServiceHelper.GetService<IApp>();
            }
            catch
            { }
            if (app != null)
                this.groupControl_ToolBox.Size = new Size(app.TreeWidth, 568);
            else
                this.groupControl_ToolBox.Size = new Size(289, 568);
            this.groupControl_ToolBox.TabIndex = 3;
            this.groupControl_ToolBox.Text = "指标与板块";
            this.groupControl_ToolBox.ShowCaption = true;
            this.splitterControl_Main.Location = new Point(289, 0);
            this.splitterControl_Main.Dock = DockStyle.Left;
            this.splitterControl_Main.Margin = new Padding(0);
            this.splitterControl_Main.Size = new Size(3, 568);
            this.splitterControl_Right.Location = new Point(0, 289);
            this.splitterControl_Right.Margin = new Padding(0);
            this.splitterControl_Right.Dock = DockStyle.Top;
            this.splitterControl_ToolBox.Location = new Point(300, 289);
            this.splitterControl_ToolBox.Dock = DockStyle.Top;
            this.ucIndexesTabPage1.Dock = DockStyle.Top;
            this.ucIndexesTabPage1.Location = new Point(0, 0);
            this.ucIndexesTabPage1.Margin = new Padding(0);
            this.ucIndexesTabPage1.ShowXtpCustomIndexesPage = false;
            this.ucIndexesTabPage1.ShowXtpMyProgram = true;
            this.ucIndexesTabPage1.Size = new Size(281, 302);
            this.specialblockTreeList.AnalysisUrlParameters = null;
            this.specialblockTreeList.Dock = DockStyle.Fill;
            this.specialblockTreeList.EmColumnCaption = "板块树";
            this.specialblockTreeList.EmDataMember = "Name";
            this.specialblockTreeList.EmShowUserBlockRoot = true;
            this.specialblockTreeList.EmIsShowCheckedBox = true;
            this.specialblockTreeList.EmKeyFieldCategory = "Category";
            this.specialblockTreeList.EmKeyFieldName = "ID";
            this.specialblockTreeList.EmOnlyShowSysBlock = false;
            this.specialblockTreeList.EmParentFieldName = "ParentID";
            this.specialblockTreeList.Location = new Point(0, 20);
            this.specialblockTreeList.Size = new Size(281, 241);
            this.specialblockTreeList.TabIndex = 1;
            this.specialblockTreeList.treeList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.groupControl_Block.Text = "筛选范围";
            this.groupControl_Block.Dock = DockStyle.Fill;
            this.groupControl_Block.Location = new Point(0, 0);
            this.groupControl_Block.ShowCaption = true;
            this.ucFilterParamsGrid1.Dock = DockStyle.Top;
            this.ucFilterParamsGrid1.Location = new Point(0, 0);
            this.ucFilterResult1.Dock = DockStyle.Fill;
            this.ucFilterResult1.Location = new Point(0, 0);
            this.ucFilterResult1.Size = new Size(670, 348);
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.groupControl_ToolBox.Controls.Add(groupControl_Block);
            this.groupControl_ToolBox.Controls.Add(this.splitterControl_ToolBox);
            this.groupControl_ToolBox.Controls.Add(this.ucIndexesTabPage1);
            this.pane_Right.Controls.Add(this.ucFilterResult1);
            this.pane_Right.Controls.Add(this.splitterControl_Right);
            this.pane_Right.Controls.Add(this.ucFilterParamsGrid1);
            this.pane_Right.Dock = DockStyle.Fill;
            this.Controls.Add(this.pane_Right);
            this.Controls.Add(this.splitterControl_Main);
            this.Controls.Add(this.groupControl_ToolBox);
            this.groupControl_Block.Controls.Add(this.specialblockTreeList);
            this.Name = "SckStockFilterControl";
            this.Size = new Size(963, 595);
            this.Load += new EventHandler(SckStockFilterControl_Load);
            this.pane_Right.EndInit();
            this.pane_Right.ResumeLayout(false);
            this.specialblockTreeList.ResumeLayout(false);
            this.ucIndexesTabPage1.ResumeLayout(false);
            this.specialblockTreeList.ResumeLayout(false);
            this.ucFilterParamsGrid1.ResumeLayout(false);
            this.panelControl_Result.EndInit();
            this.panelControl_Result.ResumeLayout(false);
            this.ucFilterResult1.ResumeLayout(false);
            this.groupControl_ToolBox.EndInit();
            this.groupControl_ToolBox.ResumeLayout(false);
            this.groupControl_Block.EndInit();
            this.groupControl_Block.ResumeLayout(false);
            this.panelControl_Result.EndInit();
            this.panelControl_Result.ResumeLayout(false);
            this.ResumeLayout(true);
        }

        /// <summary>
        /// 获取板块信息
        /// </summary>
        /// <returns></returns>
        public Dictionary<string,DataRow> GetStockBlockDetails()
        { 
            // Returns the live dictionary filled by GetStockCodeAndPublishCode, the same instance
            // handed to the result control, so callers see entries added by later runs.
            return stockBlockDetails;
        }
        #endregion

        #region [应用程序]

        /// <summary>
        /// [应用程序]
        /// </summary>
        public IApp App
        {
            get
            {
                // Resolves the service on every access; nothing is cached in this control.
                return ServiceHelper.GetService<IApp>(); ;
            }
        }
        #endregion

        #region [选中的节点集合]
        [Description("被勾选的节点集合")]
        public Hashtable CheckeSelectdNodes
        {
            // Returns the field itself, so callers share the same Hashtable instance.
            get { return checkedSelectNodes; }
        }
        #endregion

        #region 加载页面
        private void SckStockFilterControl_Load(object sender, EventArgs e)
        {
            // Setup runs after Load through BeginInvoke, so child controls are fully created
            // before events are wired and templates load.
            this.BeginInvoke(new UI(DelayLoad));
        }

        /// <summary>
        /// Runs once, after Load, from the posted BeginInvoke. It wires every child event to this
        /// control and loads the saved templates only after all the handlers are attached.
        /// </summary>
        private void DelayLoad()
        {
            // The block tree starts with its first node collapsed.
            specialblockTreeList.EmFirstNodeCollapse = true;

            ucIndexesTabPage1.SelectedNodeMouseDoubleClick += new TorroVan.Event.TreeListCustomEvent.TreeListDoubleClickEventHandle(ucIndexesTabPage1_SelectedNodeMouseDoubleClick);//方案选择树双击事件

            // The grid shows the same record list that AddNewIndicatorToFilterGrid and MoveIndex
            // change, which is why those methods call RefreshData after changing it.
            ucFilterParamsGrid1.ParamsGridControl.DataSource = ListGridBinding;
            // The parameter button goes to the Click2 handler, which edits the focused record in
            // place and leaves the result columns alone.
            ucFilterParamsGrid1.BtnParamsSelectClick += new ButtonPressedEventHandler(ucFilterParamsGrid1_BtnParamsSelectClick2);//添加参数的点击事件
            // Its bool result tells the condition grid whether a run was started.
            ucFilterParamsGrid1.BtnPerformFiterClick += ucFilterParamsGrid1_BtnPerformFiterClick;//执行选股
            // Stopping only tells acceptIndexHandle to stop; the button and IsWork are handled by
            // the condition grid.
            ucFilterParamsGrid1.StopFilter += ucFilterParamsGrid1_StopFilter;

            ucFilterParamsGrid1.BtnSaveToCaseHandlerClick += ucFilterParamsGrid1_BtnSaveToCaseHandlerClick;//另存为方案

            //自定义方案树双击事件
            ucIndexesTabPage1.TvPargrom.PargromDeleteClick += new EventHandler(BtnDelCase_Click);
            // Renaming a saved case opens the rename dialog in BtnEditCase_Click.
            ucIndexesTabPage1.TvPargrom.PargromModifyNameClick += new EventHandler(BtnEditCase_Click);
            // Double-clicking a saved case replaces the current conditions with the case's rows.
            ucIndexesTabPage1.TvPargrom.PargromNodeMouseDoubleClick += new ProgramNodeDoubleHandler(ucIndexesTabPage1_PargromNodeMouseDoubleClick);
            //删除参数后重置结果列
            ucFilterParamsGrid1.BtnShowHideParamClick += new ucFilterParamsGrid.ShowOrHidePara(ucFilterParamsGrid1_BtnShowHideParamClick);
            // Export builds the header HTML here and hands the grid view to the export service.
            ucFilterParamsGrid1.BtnExportExcelClick += new EventHandler(ucFilterParamsGrid1_BtnExportExcelClick);
            ucFilterParamsGrid1.BtnClearResultClick += new EventHandler(ucFilterParamsGrid1_BtnClearResultClick);
            ucFilterParamsGrid1.BtnDeleteIndexHandler += new EventHandler(ucFilterParamsGrid1_BtnDeleteIndexHandler);
            ucFilterParamsGrid1.BtnRefreshIndexHandler += new EventHandler(ucFilterParamsGrid1_BtnRefreshIndexHandler);
            // Removing all conditions drops every indicator column and unbinds the results.
            ucFilterParamsGrid1.BtnDeleteAllIndexHandler +=new EventHandler(ucFilterParamsGrid1_BtnDeleteAllIndexHandler);

            // The condition grid's range-reset bar item unchecks every block node.
            ucFilterParamsGrid1.BarClickHandler_ResetRang += CancelSelectedNodes;
            ucFilterParamsGrid1.ShowIndexHandler += ucFilterParamsGrid1_ShowIndexHandler;
            // Row moves change ListGridBinding order only; the result columns keep their
            // positions.
            ucFilterParamsGrid1.BarMoveIndexDelegate += MoveIndex;
            ucFilterParamsGrid1.ShowDescription += ShowDesc;
            ucFilterParamsGrid1.ShowHelp += ShowHelp;
            // The result grid's toggle shares the handler, so both grids always switch caption
            // mode together.
            ucFilterResult1.EventShowOrHideParaOnColumnName += new ucFilterResult.ShowOrHidePara(ucFilterParamsGrid1_BtnShowHideParamClick);//显示或者隐藏表达式    
           
            // Fills the saved-case tree after the handlers above are in place.
            ucIndexesTabPage1.LoadTemplates();
           
        }

        private void ucFilterParamsGrid1_StopFilter()
        {
            // Results that arrive later are then dropped in UpdateDataSource once IsWork is false.
            acceptIndexHandle.Stop();
        }

        /// <summary>
        /// Shows the focused condition's indicator description in a modal dialog, with fixed
        /// fallback text when it is empty.
        /// </summary>
        private void ShowDesc(int selectIndex)
        {
            string desc = string.Empty;
            if (ListGridBinding[selectIndex] != null && ListGridBinding[selectIndex].Indicator != null)
            {
                desc = ListGridBinding[selectIndex].Indicator.IndexDescription;
            }
            if (desc == string.Empty)
                desc = "该指标没有描述信息。";
            Form.ShowDescription sd = new Form.ShowDescription(desc, "指标描述");
            sd.ShowDialog();
        }
        private void ShowHelp(string mess)
        {
            // Modal; the text passed in is shown under the filter rules title.
            Form.ShowDescription sd = new Form.ShowDescription(mess, "筛选规则");
            sd.ShowDialog();
        }

        /// <summary>
        /// Moves a condition row by swapping it with its neighbour. Example: flag -1 with
        /// selectIndex 2 swaps rows 2 and 1. Any other flag value changes nothing and only
        /// refreshes the grid.
        /// </summary>
        private void MoveIndex(int flag, int selectIndex)
        {
            IndexListRecord currentRecord = null;
            IndexListRecord changeRecord = null;
            // Flag -1 swaps the row with the one above and 1 swaps it with the one below. The
            // caller must keep the neighbour in range, because the first or last row has nothing
            // to swap with.
            if (flag == -1)
            {
                currentRecord = ListGridBinding[selectIndex];
                changeRecord = ListGridBinding[selectIndex - 1];
                ListGridBinding[selectIndex] = changeRecord;
                ListGridBinding[selectIndex - 1] = currentRecord;
            }
            if (flag == 1)
            {
                currentRecord = ListGridBinding[selectIndex];
                changeRecord = ListGridBinding[selectIndex + 1];
                ListGridBinding[selectIndex] = changeRecord;
                ListGridBinding[selectIndex + 1] = currentRecord;
            }

            // The grid is bound to ListGridBinding, so the swap shows only after this refresh.
            ucFilterParamsGrid1.RefreshData();
        }

        private void specialblockTreeList_OnTreeListDoubleClick(object sender, MouseEventArgs e, BindingType rows)
        {
            var checkeds = specialblockTreeList.TreeListDataCollection;
        }

        private void specialblockTreeList_OnTreeListOnceClick(object sender, MouseEventArgs e, BindingType rows)
        {
            var checkeds = specialblockTreeList.TreeListDataCollection;
        }

        /// <summary>
        /// 设置默认选中节点
        /// </summary>
        private void SetDefaultSelectNode()
        {
        }

        #endregion
        #region 执行筛选

        /// <summary>
        /// Returning false leaves the condition grid able to start again.
        /// </summary>
        private bool ucFilterParamsGrid1_BtnPerformFiterClick()
        {
            return ExecutiveDataFilter();
        }
        #endregion
        #region 修改删除方案
        /// <summary>
        /// 选中方案执行选股
        /// </summary>
        /// <param name="templateID"></param>
        private void ucIndexesTabPage1_PargromNodeMouseDoubleClick(string templateID)
        {
            // Clears the old conditions before the case's rows are loaded.
            ucFilterParamsGrid1.RemoveAll();//把之前的参数清除
            //========保留列===========重新设置列
            GridColumn gc = (ucFilterResult1.gvSelectedStock).Columns[0];
            // The first two result columns are the fixed ones; they are kept and added back after
            // all columns are cleared, so at least two columns must exist.
            GridColumn gc1 = (ucFilterResult1.gvSelectedStock).Columns[1];
            (ucFilterResult1.gvSelectedStock).Columns.Clear();
            ucFilterResult1.gvSelectedStock.Columns.Add(gc);
            ucFilterResult1.gvSelectedStock.Columns.Add(gc1);
            CaseDefineObj currentCase = null;
            // On failure nothing else happens, which leaves an empty condition grid and only the
            // two fixed result columns.
            if (IxreBex.Utils.FilesHelper.GetAllTemplateByID(templateID, GetIndexType(), out currentCase))
            {
                // The loaded case's name becomes the default name offered by the next Save As.
                preUsedCaseName = currentCase.CaseName;
                foreach (IndexListRecord ilRecord in currentCase.LstRecords)
                {
                    Indicator indexObj = ilRecord.Indicator;
                    //执行每条规则的每个指标
                    IndexListRecord indexLR = AddNewIndicatorToFilterGrid(indexObj, false, true);
                    // Operator and value come from the saved row and are copied onto the new
                    // record, which is built from the indicator alone.
                    indexLR.OperationValue = ilRecord.OperationValue;
                    indexLR.Opsign = ilRecord.Opsign;
                    // Cases saved without an expression get one built from each row. A saved
                    // expression is written over the text box for each record instead.
                    if (currentCase.Express == null)
                    {
                        ucFilterParamsGrid1.DoExp(indexLR);
                    }
                    else
                    {
                        ucFilterParamsGrid1.tbExpression.Text = currentCase.Express;
                    }
                    // One result column per loaded row, named by the record's saved No.
                    InsertColumnForResultGrid(indexLR, indexLR.No, true);
                }
                // Results are cleared only when no screen is running, so a running screen still
                // binds its data later.
                if (!this.ucFilterParamsGrid1.IsWork)
                {
                    // Unbinds stale results so the grid shows only the new case's columns until
                    // the next run.
                    ucFilterResult1.gcSelectedStock.DataSource = null;
                }
            }
        }
        /// <summary>
        /// 删除方案
        /// </summary>
        private void BtnDelCase_Click(object sender, EventArgs e)
        {
            // The confirmation comes first, so a Cancel returns even before the selected node is
            // checked.
            if (App.ShowMessageBox("系统消息", "确认删除？", MessageBoxButtonType.OKCancel, MessageBoxFormType.Alert) == DialogResult.Cancel)
            {
                return;
            }
            TreeListNode currentNode = this.ucIndexesTabPage1.TvPargrom.SelectNode;
            if (currentNode == null)
                return;

            // The template id is read from the node's PROGRAMCODE value; an empty id leaves
            // everything unchanged.
            string id = currentNode.GetValue("PROGRAMCODE").ToString();//取模版ID
            if (!string.IsNullOrEmpty(id))
            {
                List<CaseDefineObj> models = FilesHelper.GetAllTemplatesByModule(GetIndexType());
                List<ProgramObj> pros = new List<ProgramObj>();
                // On success the remaining programs come back through pros and replace the tree's
                // list; on failure the tree is left as it was.
                if (FilesHelper.DeleteTemplateByID(id, GetIndexType(), out pros))
                {
                    this.ucIndexesTabPage1.ProgramList = pros;
                    App.ShowMessageBox("系统消息", "删除成功！", MessageBoxButtonType.OK, MessageBoxFormType.Prompt);
                }
            }


        }
        /// <summary>
        /// 编辑方案
        /// </summary>
        private void BtnEditCase_Click(object sender, EventArgs e)
        {
            // Renames the selected saved case and refreshes the case tree from the updated
            // template list.
            TreeListNode currentNode = this.ucIndexesTabPage1.TvPargrom.SelectNode;
            if (currentNode == null)
                return;

            string id = currentNode.GetValue("PROGRAMCODE").ToString();//取模版ID
            // The current name fills the dialog so the user edits it instead of retyping it.
            string caseName = currentNode.GetValue("PROGRAMNAME").ToString();
            if (!string.IsNullOrEmpty(id))
            {
                List<CaseDefineObj> models = null;
                AddCase frm = new AddCase(caseName, "修改方案");
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // A duplicate name shows a warning and opens the dialog again by calling
                    // itself. The recursion ends only on a unique name or when the user cancels.
                    if (FilesHelper.IsDuplicateName(frm.CaseName, GetIndexType()))
                    {
                        frm.Dispose();
                        frm = null;
                        App.ShowMessageBox("系统提示", "名称重复!", MessageBoxButtonType.OK, MessageBoxFormType.Alert);
                        BtnEditCase_Click(null, null);
                        return;
                    }
                    // The updated templates come back through models and are turned into
                    // ProgramObj entries for the tree.
                    FilesHelper.ModifyTemplateNameByID(id, frm.CaseName, GetIndexType(), out models);
                    App.ShowMessageBox("系统消息", "修改成功！", MessageBoxButtonType.OK, MessageBoxFormType.Prompt);
                    // Moves to the saved-case tab before its list is replaced.
                    ucIndexesTabPage1.SetTabPageAction("xtpMyCase");
                    List<ProgramObj> progs = FilesHelper.ConvertTemplatesToShow(models);

                    ucIndexesTabPage1.ProgramList = progs;
                    frm.Dispose();
                    frm = null;
                }
            }
        }

        #endregion

        #region 另存方案
        /// <summary>
        /// 另存为方案
        /// </summary>
        private void ucFilterParamsGrid1_BtnSaveToCaseHandlerClick(object sender, EventArgs e)
        {
            // The dialog starts with preUsedCaseName, the last loaded case name or the default.
            AddCase frm = new AddCase(preUsedCaseName, "另存为方案");
            frm.StartPosition = FormStartPosition.CenterScreen;

            if (frm.ShowDialog() == DialogResult.OK)
            {
                // The stored templates of the current module; used both to find a same-name case
                // and to rebuild the tree list afterwards.
                List<CaseDefineObj> currModels = FilesHelper.GetAllTemplatesByModule(GetIndexType());
                CaseDefineObj item = null;
                if (currModels != null)
                {
                    // Linear search for the first template with exactly the same name; null
                    // entries are skipped.
                    foreach (CaseDefineObj tempObj in currModels)
                    {
                        if (tempObj != null)
                        {
                            if (tempObj.CaseName == frm.CaseName)
                            {
                                item = tempObj;
                                break;
                            }
                        }
                    }
                }
                // Stays None when there is no conflict, so saving goes on without a prompt.
                DialogResult dr = DialogResult.None;
                if (item != null)
                {
                    dr = App.ShowMessageBox("系统提示", "名称有重复,是否覆盖?", MessageBoxButtonType.OKCancel, MessageBoxFormType.Alert);
                }
                // Declining to overwrite reopens the save dialog by calling itself. Closing that
                // dialog ends the chain.
                if (dr == DialogResult.Cancel)
                {
                    ucFilterParamsGrid1_BtnSaveToCaseHandlerClick(null, null);
                    return;
                }

                List<IndexListRecord> recList = new List<IndexListRecord>();
                // Rows are read in the grid's display order, so the saved case keeps the order the
                // user sees.
                for (int rowIndex = 0; rowIndex < this.ucFilterParamsGrid1.ParamsGridView.RowCount; rowIndex++)
                {
                    IndexListRecord record = (IndexListRecord)this.ucFilterParamsGrid1.ParamsGridView.GetRow(rowIndex);
                    recList.Add(record);
                }

                CaseDefineObj template = new CaseDefineObj();
                template.Id = Guid.NewGuid().ToString();
                template.CaseName = frm.CaseName;
                template.LstRecords = recList;
                // The expression text is saved as typed; loading a case later writes it back into
                // the text box.
                template.Express = this.ucFilterParamsGrid1.tbExpression.Text;
                // An existing case with the same name is deleted before the new one is saved. The
                // new one always gets a fresh Id, so its identity is not kept.
                var model = currModels.Find(o => o == null ? false : o.CaseName.Equals(template.CaseName));
                if (model != null)
                {
                    currModels.Remove(model);
                    FilesHelper.DeleteTemplate(model, GetIndexType());
                }
                // The new template is added to the in-memory list as well as saved, so the tree
                // rebuilt below includes it.
                currModels.Add(template);
                FilesHelper.SaveTemplate(template, GetIndexType());
                ucIndexesTabPage1.SetTabPageAction("xtpMyCase");
                // The tree list is rebuilt from every non-null template, with the template Id as
                // ProgramCode and the case name as ProgramName.
                List<ProgramObj> programList = new List<ProgramObj>();
                foreach (CaseDefineObj temp in currModels)
                {
                    if (temp != null)
                    {
                        ProgramObj program = new ProgramObj();
                        program.ProgramCode = temp.Id;
                        program.ProgramName = temp.CaseName;
                        programList.Add(program);
                    }
                }
                this.ucIndexesTabPage1.ProgramList = programList;
                App.ShowMessageBox("系统消息", "添加成功！", MessageBoxButtonType.OK, MessageBoxFormType.Prompt);
            }
        }

        #endregion

        #region 清除参数后重置条件选股结果的列

        /// <summary>
        /// 导出Excel的数据处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucFilterParamsGrid1_BtnExportExcelClick(object sender, EventArgs e)
        {
            // The export itself happens inside GetExportExcelData; the table and titles returned
            // through ref are not read here.
            DataTable dt = new DataTable();
            string[] titles = new string[] { };
            GetExportExcelData(ref dt, ref titles);
        }
        //抽出导出Excel的数据组装方法
        private void GetExportExcelData(ref DataTable dt, ref string[] sTitles)
        {
            // Only a DataTable source counts; a null source or one with no rows shows a message
            // and exports nothing.
            dt = ucFilterResult1.gcSelectedStock.DataSource as DataTable;
            if (dt == null || dt.Rows.Count <= 0)
            {
                App.ShowMessageBox("系统消息", "没有数据可以导出！", MessageBoxButtonType.OK, MessageBoxFormType.None);
                return;
            }
            //根据导出是否显示列进行交所列
            List<string> titles = new List<string>();
            // Header titles are the captions of visible columns in the Columns collection order.
            foreach (GridColumn gridColumn in ucFilterResult1.gvSelectedStock.Columns)
            {
                if (gridColumn.Visible)
                {
                    titles.Add(gridColumn.Caption);
                }
            }

            DevExpress.XtraGrid.Views.Grid.GridView view = ucFilterResult1.gcSelectedStock.MainView as DevExpress.XtraGrid.Views.Grid.GridView;
            sTitles = new string[titles.Count];
            sTitles = titles.ToArray();
            string strSaveFileName = string.Empty;
            // The file name and sheet name follow the module type. With no type set, the name
            // stays empty.
            if (IndexType == EnumIndicatorCategory.STOCK)
            {
                strSaveFileName = "条件选股.xls";
                view.Name = "条件选股";
            }
            else if (IndexType == EnumIndicatorCategory.FUND)
            {
                strSaveFileName = "基金筛选.xls";
                view.Name = "基金筛选";
            }
            else if (IndexType == EnumIndicatorCategory.BOND)
            {
                strSaveFileName = "债券筛选.xls";
                view.Name = "债券筛选";
            }
            // The header row is handed to the export service as HTML together with the view.
            string htmlStr = GetTableHtml(sTitles);
            ClientCallBack.GetInstance().ExportService.ExportGridViewToExcel(view, htmlStr, enumExcelValueType.HTML, strSaveFileName);
        }

        /// <summary>
        /// Builds a one-row HTML table from the titles, inserting each caption as it is. Example:
        /// {"A","B"} gives
        /// "&lt;table&gt;&lt;tr&gt;&lt;td&gt;A&lt;/td&gt;&lt;td&gt;B&lt;/td&gt;&lt;/tr&gt;&lt;/table&gt;",
        /// and no titles give "&lt;table&gt;&lt;tr&gt;&lt;/tr&gt;&lt;/table&gt;".
        /// </summary>
        private string GetTableHtml(string[] titles)
        {
            string html = string.Empty;
            StringBuilder hWeb = new StringBuilder();
            StringBuilder hTitle = new StringBuilder();
            hTitle.Append("<tr>");
            for (int i = 0; i < titles.Length; i++)
            {
                hTitle.Append("<td>");
                hTitle.Append(titles[i]);
                hTitle.Append("</td>");
            }
            hTitle.Append("</tr>");
            html = "<table>" + hTitle.ToString() + "</table>";
            return html;
        }

        /// <summary>
        /// Gives the result rows as a two-dimensional array, using the DefaultView of the bound
        /// table and the captions of the visible columns; null when no DataTable is bound.
        /// </summary>
        public override object[,] ExcelValues
        {
            get
            {
                // Uses DefaultView, so the current sorting and row filter of the bound table carry
                // into the array.
                DataTable dt = ucFilterResult1.gcSelectedStock.DataSource as DataTable;
                if (dt == null)
                    return null;
                List<string> titles = new List<string>();
                foreach (GridColumn gridColumn in ucFilterResult1.gvSelectedStock.Columns)
                {
                    if (gridColumn.Visible)
                        titles.Add(gridColumn.Caption);
                }
                return ClientCallBack.GetInstance().ExportService.ConvertDataViewToArray(dt.DefaultView, titles.ToArray());
            }
            set
            {
                // Only stored in _excelValues; the getter above reads the grid again instead.
                _excelValues = value;
            }
        }
        /// <summary>
        /// 清除结果窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucFilterParamsGrid1_BtnClearResultClick(object sender, EventArgs e)
        {
            // Nulls the member table too, so IndexData throws until a new run sets it again.
            this.GridBindingSource = null;
            this.ucFilterResult1.gcSelectedStock.DataSource = null;
            // Resets the result control's own status after its data is removed.
            this.ucFilterResult1.RestStatus();
        }

        /// <summary>
        /// 删除所有列后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucFilterParamsGrid1_BtnDeleteAllIndexHandler(object sender, EventArgs e)
        {
            // The loop runs from the end down to index 2, which removes every indicator column and
            // keeps the two fixed columns.
            for (int i = ucFilterResult1.gvSelectedStock.Columns.Count - 1; i > 1; i--)
            {
                this.ucFilterResult1.gvSelectedStock.Columns.RemoveAt(i);
            }
            // With every indicator column gone, the old rows are unbound too.
            this.ucFilterResult1.gcSelectedStock.DataSource = null;
            ucFilterResult1.RestStatus();
        }
        //删除某个指标后
        private void ucFilterParamsGrid1_BtnDeleteIndexHandler(object sender, EventArgs e)
        {
            // Kept as a separate method so the removal logic can be called on its own.
            ucFilterParamsGrid1_BtnDeleteIndexMethod(sender,e);

        }

        /// <summary>
        /// 删除某个指标后(方法)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucFilterParamsGrid1_BtnDeleteIndexMethod(object sender, EventArgs e)
        {
            //删除全部列
            int[] indexs = this.ucFilterParamsGrid1.ParamsGridView.GetSelectedRows();
            // Sorting and then reversing gives descending row indexes, so removing a higher column
            // first leaves the lower targets at their positions.
            Array.Sort(indexs);
            Array.Reverse(indexs);
            // When every row is selected, all conditions are going away, so the result rows are
            // unbound first.
            if (this.ucFilterParamsGrid1.ParamsGridView.RowCount == indexs.Length)
            {
                //当用户删除所有指标后，过滤器也置为空数据集
                this.ucFilterResult1.gcSelectedStock.DataSource = null;
            }
            //删除指定的列
            foreach (int index in indexs)
            {
                // Result-grid columns 0 and 1 are fixed and never removed, so parameter row N maps
                // to result column N+2. Example: deleting parameter row 1 targets result column 3.
                int tempIndex = index + 2;
                // A row without a matching result column is skipped, so a short column list cannot
                // throw here.
                if (this.ucFilterResult1.gvSelectedStock.Columns.Count > tempIndex)
                {
                    // Same column as Columns[tempIndex].
                    GridColumn gridColumn = ucFilterResult1.gvSelectedStock.Columns[index + 2];
                    string fildName = gridColumn.FieldName;
                    if (fildName.StartsWith("#"))
                    {
                        // Indicator columns are named "#<number>". The number is parsed here so
                        // that the later "#" columns in the DataTable can be renumbered down by
                        // one.
                        int removeIndex = Convert.ToInt32(fildName.Substring(1));
                        //移除结果集的列
                        ucFilterResult1.gvSelectedStock.Columns.Remove(gridColumn);

                        //移除该列后，把后面的列重新编号重命名
                        for (int i = index + 2; i < this.ucFilterResult1.gvSelectedStock.Columns.Count; i++)
                        {
                            // After the removal the column that followed now sits at index+2, so
                            // this loop covers every later column. Example: with #1, #2 and #3,
                            // removing #2 renames #3 to #2.
                            string temFiledName = ucFilterResult1.gvSelectedStock.Columns[i].FieldName;
                            if (temFiledName.StartsWith("#"))
                            {
                                string numberString = temFiledName.Substring(1);
                                int number = Convert.ToInt32(numberString);
                                number = number - 1;
                                this.ucFilterResult1.gvSelectedStock.Columns[i].FieldName = "#" + number.ToString();
                            }
                        }
                        //移除DataSource指定的列
                        DataView dataView = ucFilterResult1.gvSelectedStock.DataSource as DataView;
                        // Column removal in the data reaches only a DataTable bound through a
                        // DataView; with no data bound only the grid columns change.
                        if (dataView != null)
                        {
                            DataTable dataSource = dataView.Table;
                            if (dataSource.Columns.Contains(fildName))
                            {
                                // Removing the data column first frees its name for the renaming
                                // loop below.
                                dataSource.Columns.Remove(fildName);
                            }
                            // Columns are renamed in rising order, so each new name is always
                            // free. Example: with "#2" removed, "#3" becomes "#2", then "#4"
                            // becomes "#3". The loop stops at the first missing number.
                            while (dataSource.Columns.Contains('#' + (++removeIndex).ToString()))
                            {
                                DataColumn column = dataSource.Columns['#' + removeIndex.ToString()];
                                string columnNumberStr = column.ColumnName.Substring(1);
                                int columnNumber = Convert.ToInt32(columnNumberStr);
                                //编号自动减1
                                columnNumber--;
                                column.ColumnName = '#' + columnNumber.ToString();
                            }
                        }
                    }
                }
            }
        }

        public bool ShowFirstSelectedStockDetails()
        {
            // Forwards to the result control, which decides whether a selected security exists.
            return ucFilterResult1.ShowFirstSelectedStockDetails();
        }

        public bool ShowFirstSelectedStockQuote()
        {
            return ucFilterResult1.ShowFirstSelectedStockQuote();
        }

        /// <summary>
        /// 刷新结果集添加的列
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucFilterParamsGrid1_BtnRefreshIndexHandler(object sender, EventArgs e)
        {
            // With no conditions left, old result rows would mean nothing, so they are unbound.
            if (ucFilterParamsGrid1.ParamsGridView.RowCount == 0)
            {
                //当用户删除所有指标后，过滤器也置为空数据集
                ucFilterResult1.gcSelectedStock.DataSource = null;
            }

            //移除所有的列
            for (int i = ucFilterResult1.gvSelectedStock.Columns.Count - 1; i > 1; i--)
            {
                // Removes from the end down to index 2, keeping the two fixed columns.
                this.ucFilterResult1.gvSelectedStock.Columns.RemoveAt(i);
            }

            //按照新的指标队列向结果集添加列
            for (int i = 0; i < ucFilterParamsGrid1.ParamsGridView.RowCount; i++)
            {
                IndexListRecord record = ucFilterParamsGrid1.ParamsGridView.GetRow(i) as IndexListRecord;
                // Columns come back in the current row order, each named by its own record's No.
                InsertColumnForResultGrid(record, record.No, true);
            }
        }

        #endregion
        #region 左右移动
        private void ucFilterParamsGrid1_ShowIndexHandler(bool isAdd)
        {
            // Shows or hides the focused condition's result column; isAdd true shows it. Only the
            // first matching column from the right is changed.
            IndexListRecord record = ucFilterParamsGrid1.ParamsGridView.GetRow(ucFilterParamsGrid1.ParamsGridView.FocusedRowHandle) as IndexListRecord;
            if (record == null)
                return;
            // Indicator columns are found by Name, which holds the record's No set in
            // InsertIntoGridControl. The two fixed columns are never toggled.
            for (int i = ucFilterResult1.gvSelectedStock.Columns.Count - 1; i > 1; i--)
            {
                if (ucFilterResult1.gvSelectedStock.Columns[i].Name == record.No)
                {
                    ucFilterResult1.gvSelectedStock.Columns[i].Visible = isAdd;
                    break;
                }

            }
        }

        #endregion

        #region 数据处理
        /// <summary>
        /// 方案树列表的双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <param name="rows"></param>
        void ucIndexesTabPage1_SelectedNodeMouseDoubleClick(object sender, MouseEventArgs e, BindingType rows)
        {
           
            // A DefineIndicator entity is turned into a fresh Indicator with CopyFromDefine; a
            // plain Indicator is cloned, so the grid row never holds the tree's own object.
            if (rows.Entity is DefineIndicator)
            {
                DefineIndicator indexObject = rows.Entity as DefineIndicator;
                if (indexObject != null)
                {
                    Indicator newIndex = new Indicator();
                    newIndex.CopyFromDefine(indexObject);       //从定义指标中获得其自身的属性
                    AddNewIndicatorToFilterGrid(newIndex, false, false);

                }
            }
            else if (rows.Entity is Indicator)
            {
                Indicator indexObject = rows.Entity as Indicator;
                Indicator newIndex = indexObject.Clone() as Indicator;
                if (newIndex != null)
                {
                    // isMultiReportDate false lets date parameters be reformatted; isAddFromFangAn
                    // false gives the record a fresh number.
                    AddNewIndicatorToFilterGrid(newIndex, false, false);
                }
            }

        }



        /// <summary>
        /// Adds an indicator row, choosing the path by indicator.ToString(). The category type name
        /// is ignored, the plain Indicator type name is cloned, and any other text is read as
        /// DefineIndicator JSON. Text that fails to deserialize adds nothing. GetParameter uses
        /// this path with isMultiReportDate true.
        /// </summary>
        private void DoubleClickIndexTreeListNode(Indicator indicator, bool isMultiReportDate)
        {
            if (indicator == null||indicator.ToString()=="QuateMex.Entity.IndCateGory")
                return;
            if (indicator.ToString() == "QuateMex.Entity.Indicator")
            {
                Indicator indexObject = indicator as Indicator;
                Indicator newIndex = indexObject.Clone() as Indicator;
                if (newIndex != null)
                {
                    AddNewIndicatorToFilterGrid(newIndex as Indicator, isMultiReportDate, false);
                }
            }
            else
            {
                DefineIndicator di = null;
                try
                {
                    di = LanraVel.JSONHelper.DeserializeObject<DefineIndicator>(indicator.ToString());
                }
                catch (Exception)
                {
                    di = null;
                }

                if (di != null)
                {
                    Indicator newIndex = new Indicator();
                    newIndex.CopyFromDefine(di);//从定义指标中获得其自身的属性
                    AddNewIndicatorToFilterGrid(newIndex as Indicator, isMultiReportDate, false);

                }
            }


        }
        /// <summary>
        /// 显示或者隐藏表达式
        /// </summary>
        private void ucFilterParamsGrid1_BtnShowHideParamClick()
        {
            // Both grids switch between name and parameter captions together, so their headers
            // stay in the same mode.
            ucFilterResult1.ShowOrHideParaOnColumnName();
            ucFilterParamsGrid1.ShowOrHideParaOnColumnName();
        }

        /// <summary>
        /// Returns a new Graphics for this control for caption measurement, retrying when creation
        /// fails.
        /// </summary>
        private Graphics GetNewGraphics()
        {
            Graphics graphics;

            DateTime start = DateTime.Now;
            long startTicksInterval = start.Ticks;

            while (true)
            {
                try
                {
                    graphics = this.CreateGraphics();
                    break;
                }
                catch (Exception ex)
                {
                    // Keeps retrying CreateGraphics until one second has passed (10,000,000 ticks
                    // of 100 ns each), then rethrows the last failure.
                    if (DateTime.Now.Ticks - startTicksInterval > 10000000)
                    {
                        throw ex;
                    }
                    continue;
                }
            }

            return graphics;
        }

        /// <summary>
        /// Edits the focused condition's parameters. On OK it removes the old result column found
        /// by its caption, drops the record and adds a new record with its own column at the end.
        /// When several report dates were picked, GetParameter has already added the rows and
        /// returns null, so that replacement is skipped.
        /// </summary>
        private void ucFilterParamsGrid1_BtnParamsSelectClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                IndexListRecord record = ucFilterParamsGrid1.ParamsGridView.GetRow(ucFilterParamsGrid1.ParamsGridView.FocusedRowHandle) as IndexListRecord;
                if (record == null)
                {
                    App.ShowMessageBox("提示", "请选择一个参数！", MessageBoxButtonType.OK, MessageBoxFormType.None);
                    return;
                }

                // 初始化数据参数单位
                UnitCodeItem modifedUnitCodeItem = new UnitCodeItem();
                // Starts from the record's current unit; the dialog's chosen unit replaces it on
                // OK.
                modifedUnitCodeItem.OriginalUnitCode = record.SourceUnitCode;
                modifedUnitCodeItem.ShowUnitCode = record.ShowUnitCode;
                modifedUnitCodeItem.UnitName = record.ShowUnitDesc;
                modifedUnitCodeItem.UnitType = record.UnitType;

                //如果有参数，才执行
                if (record != null && record.ListParameter != null && record.ListParameter.Count > 0)
                {
                    List<ObjectParamter> objParaList = LanraVel.JSONHelper.DeserializeObject<List<ObjectParamter>>(record.Indicator.ParaMeters);

                    //获得原先的参数单位
                    UnitCodeItem preUnitCodeItem = InitDataParaUnit(record.Indicator);

                    DataParamFrm frm = new DataParamFrm();
                    // The dialog gets the record's parameter list and the unit taken from the
                    // indicator itself.
                    frm.InitParamFrmSetting(record.ListParameter, preUnitCodeItem);
                    frm.StartPosition = FormStartPosition.CenterScreen;
                    frm.ShowInTaskbar = false;
                    // Any result other than OK leaves the record and the columns as they were.
                    DialogResult result = frm.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        #region old 修改参数界面设为选择后，点击确定新的
                        // The dialog's edited list replaces the list read from the indicator.
                        objParaList = frm.CurrentList;

                        modifedUnitCodeItem = frm.CurrentUnitCodeItem;
                        // 在移除菜单的最后一项指标之前，给这个指标备份一份
                        Indicator copyIndicator = record.Indicator.Clone() as Indicator;
                        //修改其他参数
                        record.Indicator = GetParameter(record.Indicator, objParaList, modifedUnitCodeItem, frm.MultiReportList);
                        // Null means the multi-date path already rebuilt the rows and columns.
                        if (record.Indicator != null)
                        {
                            //更新结果表格的列标题
                            string str = indexParaService.GetParaCaption(copyIndicator, "\r\n");
                            // The old column is found by its parameter caption. Whether that text
                            // sits in Caption or in Tag depends on IsShowParams, which mirrors how
                            // InsertIntoGridControl stored it.
                            for (int i = this.ucFilterResult1.gvSelectedStock.Columns.Count - 1; i >= 0; i--)
                            {
                                GridColumn column = this.ucFilterResult1.gvSelectedStock.Columns[i];
                                if (ucFilterParamsGrid1.IsShowParams)
                                {
                                    if (column.Caption == str)
                                    {
                                        this.ucFilterResult1.gvSelectedStock.Columns.RemoveAt(i);
                                        break;
                                    }
                                }
                                else
                                {
                                    if ((column.Tag as String) == str)
                                    {
                                        this.ucFilterResult1.gvSelectedStock.Columns.RemoveAt(i);
                                        break;
                                    }
                                }
                            }
                            // A clone goes into the new row, so the removed record's indicator is
                            // no longer shared with it.
                            Indicator newIndicator = record.Indicator.Clone() as Indicator;
                            // Removing and adding again puts the edited condition at the end of
                            // the list.
                            ListGridBinding.Remove(record);
                            IndexListRecord indexListRecord;
                            //根据单选OR多选报表执行具体过程
                            if (frm.MultiReportList != null && frm.MultiReportList.Count > 0)
                            {
                                // true marks multi-report-date input, so its date parameters are
                                // not reformatted again.
                                indexListRecord = AddNewIndicatorToFilterGrid(newIndicator, true, false);
                            }
                            else
                            {
                                indexListRecord = AddNewIndicatorToFilterGrid(newIndicator, false, false);
                            }
                            // The new column uses the new record's No.
                            InsertColumnForResultGrid(indexListRecord, indexListRecord.No, true);
                        }
                        ucFilterResult1.Focus();
                        #endregion
                    }
                    // Disposed whether or not the user confirmed.
                    frm.Dispose();
                    frm = null;
                }
            }
            catch { }

        }

        //输入参数-参数单位
        private void ucFilterParamsGrid1_BtnParamsSelectClick2(object sender, ButtonPressedEventArgs e)
        {
            // Edits the focused condition's parameters and unit and updates only its parameter and
            // unit text; the result columns are left as they are.
            try
            {
                IndexListRecord record = ucFilterParamsGrid1.ParamsGridView.GetRow(ucFilterParamsGrid1.ParamsGridView.FocusedRowHandle) as IndexListRecord;
                if (record == null)
                {
                    App.ShowMessageBox("提示", "请选择一个参数！", MessageBoxButtonType.OK, MessageBoxFormType.None);
                    return;
                }

                // 初始化数据参数单位
                UnitCodeItem modifedUnitCodeItem = new UnitCodeItem();
                modifedUnitCodeItem.OriginalUnitCode = record.SourceUnitCode;
                modifedUnitCodeItem.ShowUnitCode = record.ShowUnitCode;
                modifedUnitCodeItem.UnitName = record.ShowUnitDesc;
                modifedUnitCodeItem.UnitType = record.UnitType;

                //如果有参数，才执行
                if (record != null && record.ListParameter != null && record.ListParameter.Count > 0)
                {
                    // Read only to decide whether any parameter is visible; the dialog itself gets
                    // record.ListParameter.
                    List<ObjectParamter> objParaList = LanraVel.JSONHelper.DeserializeObject<List<ObjectParamter>>(record.Indicator.ParaMeters);
                    bool showForm = false;
                    // The dialog opens only when at least one parameter is visible. An indicator
                    // whose parameters are all hidden gives nothing to edit.
                    foreach (ObjectParamter paramter in objParaList)
                    {
                        if (!paramter.IsHide)
                        {
                            showForm = true;
                            break;
                        }
                    }
                    if (!showForm)
                        return;

                    //获得原先的参数单位
                    UnitCodeItem preUnitCodeItem = InitDataParaUnit(record.Indicator);

                    // Same dialog setup as the other parameter handler.
                    DataParamFrm frm = new DataParamFrm();
                    frm.InitParamFrmSetting(record.ListParameter, preUnitCodeItem);
                    frm.StartPosition = FormStartPosition.CenterScreen;
                    frm.ShowInTaskbar = false;
                    DialogResult result = frm.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        #region old 修改参数界面设为选择后，点击确定新的
                        // On OK the dialog's list and unit become the input of GetParameter.
                        objParaList = frm.CurrentList;

                        modifedUnitCodeItem = frm.CurrentUnitCodeItem;
                        // 在移除菜单的最后一项指标之前，给这个指标备份一份
                        record.Indicator.Clone();
                        //修改其他参数
                        record.Indicator = GetParameter(record.Indicator, objParaList, modifedUnitCodeItem, frm.MultiReportList);
                        // The display text is computed again from the updated indicator, so the
                        // row shows the new parameter and unit values.
                        string cpArcmsg = string.Empty;
                        string cpArc = string.Empty;
                        GetParamaterAndUnit(record.Indicator, ref cpArc, ref cpArcmsg);
                        record.ShowUnitDesc = cpArcmsg;
                        record.ShowParameter = cpArc;
                        ucFilterResult1.Focus();
                        frm.Dispose();
                        frm = null;
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the edit is logged at Debug level and the grid stays as it was.
                LogWriter.Write("条件选股", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Debug);
            }

        }

        /// <summary>
        /// 清空与指标字段对应的列标题
        /// </summary>
        /// <param name="indicator"></param>
        private void UpdateCaption(Indicator indicator)
        {
            // Blanks the caption of every result column whose FieldName equals the indicator's;
            // all matches are cleared, not only the first.
            for (int gridIndex = 0; gridIndex < ucFilterResult1.gvSelectedStock.Columns.Count; gridIndex++)
            {
                GridColumn column = ucFilterResult1.gvSelectedStock.Columns[gridIndex];
                if (column.FieldName == indicator.FieldName)
                {
                    column.Caption = "";
                }
            }
        }

        /// <summary>
        /// 获取参数参数集
        /// </summary>
        /// <param name="objParaList"></param>
        private Indicator GetParameter(Indicator indicator, List<ObjectParamter> objParaList, UnitCodeItem unitCodeItem, List<ObjectParamter> MultiReportList)
        {
            //根据单选OR多选报表执行具体过程
            //多选的报表日期将放在MultiReportList里面，每个都应该查一次，并产生这样的结果集
            if (MultiReportList != null && MultiReportList.Count > 0)
            {
                // Multi-date path: the old column is found by the caption of the indicator before
                // the edit, then one row per chosen date is added.
                Indicator preInd = indicator.Clone() as Indicator;
                string preParaCaption = indexParaService.GetParaCaption(preInd, "\r\n");
                //先删除选中的行
                ucFilterParamsGrid1.ParamsGridView.DeleteRow(ucFilterParamsGrid1.ParamsGridView.FocusedRowHandle);
                //delete before add
                for (int i = this.ucFilterResult1.gvSelectedStock.Columns.Count - 1; i >= 0; i--)
                {
                    // Same Caption-or-Tag lookup as in the parameter handler; only the first match
                    // from the right is removed.
                    GridColumn column = this.ucFilterResult1.gvSelectedStock.Columns[i];
                    if (ucFilterParamsGrid1.IsShowParams)
                    {
                        if (column.Caption == preParaCaption)
                        {
                            this.ucFilterResult1.gvSelectedStock.Columns.RemoveAt(i);
                            break;
                        }
                    }
                    else
                    {
                        if ((column.Tag as String) == preParaCaption)
                        {
                            this.ucFilterResult1.gvSelectedStock.Columns.RemoveAt(i);
                            break;
                        }
                    }
                }

                //遍历ObjparaList查找报表日期的index 位置
                List<int> indexlist = new List<int>();
                // These are the positions of the report-date parameters. Every one of them is
                // replaced by the same date on each pass of the multi-date loop.
                for (int i = 0; i < objParaList.Count; i++)
                {
                    // Report-date slots are the parameters whose value is a ReportDateItem.
                    if (objParaList[i].DefaultValue is ReportDateItem)
                    {
                        indexlist.Add(i);
                    }
                }
                // One new indicator row is added for each chosen report date. A date whose
                // serialized parameters equal the original is skipped, so no duplicate row is
                // made.
                for (int j = 0; j < MultiReportList.Count; j++)
                {
                    //更换报表
                    for (int i = 0; i < indexlist.Count; i++)
                    {
                        // objParaList itself is changed on each pass, so each date overwrites the
                        // one from the pass before.
                        objParaList[indexlist[i]] = MultiReportList[j];
                    }
                    //格式化dateime为string
                    foreach (var item in objParaList)
                    {
                        // Parameter types "100" and "285" hold dates. They are normalized with
                        // GetDateForFormat before serializing, so the string comparison and the
                        // request see one format.
                        if(item.Type=="100" ||item.Type=="285")
                        {
                            if (item.DefaultValue != null)
                                item.DefaultValue =  IndexDataService.GetDateForFormat(item.DefaultValue.ToString());
                        }
                    }
                    // The serialized list is both the new ParaMeters value and the value compared
                    // to the original.
                    string newPara = LanraVel.JSONHelper.SerializeObject(objParaList);
                    if (newPara != indicator.ParaMeters)
                    {
                        // Each date gets its own clone, so the rows do not share one indicator.
                        Indicator currentIndicator = indicator.Clone() as Indicator;
                        currentIndicator.ParaMeters = newPara;

                        // TryParse leaves 0, not -1, when parsing fails, because the out parameter
                        // overwrites the initial value.
                        double code = -1;
                        double showCode = -1;
                        double type = -1;
                        double.TryParse(unitCodeItem.OriginalUnitCode, out code);
                        double.TryParse(unitCodeItem.ShowUnitCode, out showCode);
                        double.TryParse(unitCodeItem.UnitType, out type);
                        currentIndicator.OriginalUnitCode = code;
                        currentIndicator.ShowUnitCode = showCode;
                        currentIndicator.UnitCoefficient = unitCodeItem.UnitCoefficient;
                        currentIndicator.UnitName = unitCodeItem.UnitName;
                        currentIndicator.UnitRelationDesc = unitCodeItem.UnitRelationDesc;
                        currentIndicator.UnitRelationName = unitCodeItem.UnitRelationName;
                        currentIndicator.UintType = type;
                        // The row is added through the same path as a tree double-click, with
                        // isMultiReportDate true so the dates formatted above are kept.
                        DoubleClickIndexTreeListNode(currentIndicator, true);
                    }
                }
                // Null tells callers that rows were already added for every date. The caller
                // checks for null and skips its own single-row replacement.
                return null;
            }
            // Single-date path: date parameters are normalized before serializing, as in the
            // multi-date loop.
            foreach (var item in objParaList)
            {
                if (item.Type == "100" || item.Type == "285")
                {
                    if (item.DefaultValue != null)
                        item.DefaultValue = IndexDataService.GetDateForFormat(item.DefaultValue.ToString());
                }
            }
            string newParamters = LanraVel.JSONHelper.SerializeObject(objParaList);
            // Returns a clone with the new parameters and unit; the caller stores it on the
            // record.
            Indicator ind = ModifyIndicatorList(indicator, newParamters, unitCodeItem);
            // CurrentIndex gets a separate copy, so pushing parameters into its inner indicators
            // does not touch the returned indicator.
            CurrentIndex = ind.Clone() as Indicator;
            // Custom indicators get the edited values pushed down into their inner indicators.
            SetDefineIndexParameter(CurrentIndex, objParaList);
            //新指标计算
            SearchOneIndex(CurrentIndex);
            return ind;

        }


        #region 指标的数据获取

        /// <summary>
        /// Requests data for one indicator with its own parameters. Results come back through this
        /// control's IndexDataCallBack methods; the request ids are kept only in the local list.
        /// </summary>
        public void SearchOneIndex(Indicator index)
        {
            
            List<int> reqidList = new List<int>();
            List<DataTransPara> trans = new List<DataTransPara>();
            DataTransPara transPara = new DataTransPara();
            
            transPara.DataSourceEngName = index.DataSourceEngName;
            transPara.IndicatorParameters = index.ParaMeters;
            transPara.IndicatorList.Add(index);
            trans.Add(transPara);
            // Called with the fourth argument false and no security filter, unlike the full run in
            // GetBlockElementsHandle.
            IndexDataService.GetIndexData(trans, this, GetIndexType(),false,ref reqidList);
           
        }

        private void SetDefineIndexParameter(Indicator indicator, List<ObjectParamter> objParaList)
        {
            // Only a custom indicator with non-empty parameters is split up; anything else is left
            // alone.
            if (indicator.DefineIndicator != null && indicator.ParaMeters != null && indicator.ParaMeters.Length > 0)
            {
                int definePara = 0;
                foreach (Indicator inner in indicator.DefineIndicator.IdList)
                {
                    // An inner indicator with no parameters takes no slots from the outer list.
                    if (!string.IsNullOrEmpty(inner.ParaMeters))
                    {
                        List<ObjectParamter> innerObjParaList = LanraVel.JSONHelper.DeserializeObject<List<ObjectParamter>>(inner.ParaMeters);
                        int length = innerObjParaList.Count;
                        // The outer parameter list is the inner indicators' parameters joined in
                        // IdList order. definePara is the running offset. Example: inner lists of
                        // 2 and 3 take outer items 0–1 and then 2–4.
                        for (int i = 0; i < length; i++)
                        {
                            // The outer list must be at least as long as the sum of the inner
                            // lists, or this index goes out of range.
                            innerObjParaList[i] = objParaList[definePara + i];
                        }
                        inner.ParaMeters = LanraVel.JSONHelper.SerializeObject(innerObjParaList);
                        definePara += length;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// 修改指标集合
        /// </summary>
        /// <param name="indicator"></param>
        /// <param name="newParamters"></param>
        /// <returns></returns>
        private Indicator ModifyIndicatorList(Indicator indicator, string newParamters, UnitCodeItem unitCodeItem)
        {
            // Passes straight through to ModifyIndicatorDetails.
            return ModifyIndicatorDetails(indicator, newParamters, unitCodeItem);
        }

        /// <summary>
        /// 修改指标里面的参数
        /// </summary>
        /// <param name="indicator"></param>
        /// <param name="newParamters"></param>
        /// <returns></returns>
        private Indicator ModifyIndicatorDetails(Indicator indicator, string newParamters, UnitCodeItem unitCodeItem)
        {
            // Works on a clone, so the caller's indicator stays unchanged until the result is
            // assigned.
            Indicator currentIndicator = indicator.Clone() as Indicator;
            currentIndicator.ParaMeters = newParamters;

            double code = -1;
            double showCode = -1;
            double type = -1;
            double.TryParse(unitCodeItem.OriginalUnitCode, out code);
            double.TryParse(unitCodeItem.ShowUnitCode, out showCode);
            double.TryParse(unitCodeItem.UnitType, out type);
            currentIndicator.OriginalUnitCode = code;
            currentIndicator.ShowUnitCode = showCode;
            currentIndicator.UnitCoefficient = unitCodeItem.UnitCoefficient;
            currentIndicator.UnitName = unitCodeItem.UnitName;
            currentIndicator.UnitRelationDesc = unitCodeItem.UnitRelationDesc;
            currentIndicator.UnitRelationName = unitCodeItem.UnitRelationName;
            currentIndicator.UintType = type;
            return currentIndicator;
        }

        /// <summary>
        /// 初始化参数单位
        /// </summary>
        /// <param name="indicator"></param>
        /// <returns></returns>
        private UnitCodeItem InitDataParaUnit(Indicator indicator)
        {
            // Turns the indicator's numeric unit fields into the string form the dialog uses;
            // ModifyIndicatorDetails parses them back.
            return new UnitCodeItem()
            {
                OriginalUnitCode = indicator.OriginalUnitCode.ToString(),
                ShowUnitCode = indicator.ShowUnitCode.ToString(),
                UnitCoefficient = indicator.UnitCoefficient,
                UnitName = indicator.UnitName,
                UnitRelationDesc = indicator.UnitRelationDesc,
                UnitRelationName = indicator.UnitRelationName,
                UnitType = indicator.UintType.ToString()
            };
        }
        #endregion

        #region 执行选股的方法

        /// <summary>
        /// 组织数据执行选股
        /// </summary>
        /// <returns></returns>
        public void GetAllIndexBindingData()
        {
            // Collects the PublishCode of each checked block and asks the block service for their
            // members. The answer arrives later in GetBlockElementsHandle, which requests the
            // indicator data; errors here are only logged.
            try
            {
                List<string> blockIDList = new List<string>();
                // Only checked child nodes are sent; parent nodes add no codes of their own.
                foreach (BlockSectorEntity block in specialblockTreeList.CheckedChildNodes.Values)
                {
                    blockIDList.Add(block.PublishCode);
                }

                IBlockService blockService = ServiceHelper.GetService<IBlockService>();
                // The callback may run after this method returns, so nothing after this call may
                // depend on the member data.
                blockService.GetTreeListDataByPublishCodes(blockIDList, new GetBlockElementsHandle(GetBlockElementsHandle));

            }
            catch (Exception ex)
            {
                LogWriter.Write("GetAllIndexBindingData", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
            }
        }

        /// <summary>
        /// 获取证券代码和发布代码
        /// </summary>
        /// <param name="_dt"></param>
        /// <returns></returns>
        private void GetStockCodeAndPublishCode(DataTable _dt)
        {
            // Stored rows come from this copy, so later changes to the caller's table do not
            // change the dictionary entries.
            DataTable table = _dt.Copy();
            int columSecurityCode = -1;
            int columPublisid = -1;
            for (int i = 0; i < table.Columns.Count; i++)
            {
                // Both indexes stay -1 until a column with the matching caption is found.
                if (table.Columns[i].Caption == "SECURITYCODE")
                {
                    columSecurityCode = i;
                }
                if (table.Columns[i].Caption == "PUBLISHCODE")
                {
                    columPublisid = i;
                }
            }
            // Rows are stored only when both SECURITYCODE and PUBLISHCODE columns are found.
            // Columns are matched by Caption, not ColumnName.
            if (columPublisid != -1 && columSecurityCode != -1)
            {
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    // Each value is turned into a string, so a DBNull code becomes an empty key.
                    string securityCode = table.Rows[i][columSecurityCode].ToString();
                    string publishCode = table.Rows[i][columPublisid].ToString();
                    // Only the first row for each security code is kept. A later block containing
                    // the same code does not replace it.
                    if (!stockBlockDetails.ContainsKey(securityCode))
                    {
                        stockBlockDetails.Add(securityCode, table.Rows[i]);
                    }
                }
            }

        }

        /// <summary>
        /// 获得选股的回调
        /// </summary>
        /// <param name="blockCode">板块代码</param>
        /// <param name="dtElemets">板块里面的数据</param>
        private void GetBlockElementsHandle(string blockCode, Object dtElemets)
        {
            try
            {

                // The members of all selected blocks arrive as a single table.
                DataTable dt = dtElemets as DataTable;
                DataView view = new DataView(dt);
                // ToTable(true) keeps only distinct rows, so duplicate block members returned from
                // several selected blocks collapse to a single row.
                dt = view.ToTable(true);
                // Stored before any indicator request, because GetSecurityCodes and the copy given
                // to the handle both read it.
                GridBindingSource = dt;
                //存储证券代码和发布代码
                GetStockCodeAndPublishCode(dt);
                // The result control gets the shared dictionary; in this class entries are only
                // ever added to it.
                this.ucFilterResult1.SetBlockDetails(stockBlockDetails);
                // With no member table the button and IsWork are reset and no data is requested.
                if (GridBindingSource == null)
                {
                    ucFilterParamsGrid1.SetBarEnable(true);
                    ucFilterParamsGrid1.SetbtnCaption("执行筛选");
                    ucFilterParamsGrid1.IsWork = false;
                    return;
                }

                // With no condition rows nothing is requested.
                if (ucFilterParamsGrid1.ParamsGridView.RowCount > 0)
                {
                        // DataTransParaList is rebuilt under its SyncRoot, so a request already
                        // running never sees a half-filled list.
                        lock (((ICollection)DataTransParaList).SyncRoot)
                        {
                            DataTransParaList.Clear();
                            // Reads the records from ListGridBinding in list order, which is the
                            // order used for the requests.
                            IndexListRecords List = this.ListGridBinding;
                            if (List != null)
                            {
                                // Each indicator gets its own DataTransPara, and IndicatorRecord
                                // maps it back to its grid row when the data comes in.
                                for (int i = 0; i < List.Count; i++)
                                {
                                    IndexListRecord indexRecord = List[i];
                                    DataTransPara dataTransTemp = new DataTransPara();
                                    dataTransTemp.DataSourceEngName = indexRecord.Indicator.DataSourceEngName;
                                    dataTransTemp.IndicatorRecord = new Dictionary<Indicator, IndexListRecord>();
                                    dataTransTemp.IndicatorList.Add(indexRecord.Indicator);
                                    dataTransTemp.IndicatorRecord[indexRecord.Indicator] = indexRecord;
                                    DataTransParaList.Add(dataTransTemp);
                                }
                                // The member codes are joined into one comma list that limits
                                // which securities the indicator requests cover.
                                string filterStockCode = GetSecurityCodes();
                                List<int> reqIdList = new List<int>();
                                // The handle is told the module type before the requests it will
                                // collect go out.
                                acceptIndexHandle.IndexType = GetIndexType();
                                
                                // Called with the fourth argument true and the code list, unlike
                                // the single-indicator request in SearchOneIndex.
                                IndexDataService.GetIndexData(DataTransParaList, this, GetIndexType(),true, ref reqIdList,filterStockCode);
                                // Request ids are filled by GetIndexData through ref, so they are
                                // handed to acceptIndexHandle only after that call returns.
                                acceptIndexHandle.Requests = reqIdList;
                                // A copy of the block member table is given to the handle, so
                                // later changes to GridBindingSource cannot change the base rows
                                // of a running request.
                                DataTable cloneGridBindingSource = GridBindingSource.Copy();
                                acceptIndexHandle.AddBindingSource(cloneGridBindingSource);
                            }
                        }
                    
                }
                

            }
            catch (Exception ex)
            {
                // Any failure resets the button caption and clears IsWork so another run can
                // start.
                ucFilterParamsGrid1.SetBarEnable(true);
                ucFilterParamsGrid1.SetbtnCaption("执行筛选");
                ucFilterParamsGrid1.IsWork = false;
                LogWriter.Write("GetBlockElementsHandle", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
            }
        }

        /// <summary>
        /// Joins the SECURITYCODE values of the member table with commas. A missing column or table
        /// makes the loop throw; that is logged and null is returned.
        /// </summary>
        private string GetSecurityCodes()
        {
            string strb = null;
            try
            {
                StringBuilder sb = new StringBuilder();
                foreach (DataRow row in GridBindingSource.Rows)
                {
                    sb.Append(row["SECURITYCODE"].ToString());
                    sb.Append(",");
                }
                if (sb.Length > 0)
                {
                    // This drops the trailing comma. Example: codes A and B give "A,B". When there
                    // are no rows the result is null, not an empty string.
                    sb.Remove(sb.Length - 1, 1);
                    strb = sb.ToString();
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("数据浏览器：", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Debug);
            }
            return strb;
        }

        /// <summary>
        ///  向行情表中添加一列
        /// </summary>
        /// <param name="indexesObj">指标对象</param>
        /// <param name="isMultiReportDate">是否多报表日期</param>
        /// <param name="isAddFromFangAn">是否来自方案</param>
        private IndexListRecord AddNewIndicatorToFilterGrid(Indicator indexesObj, bool isMultiReportDate, bool isAddFromFangAn)
        {
            // Builds a condition record from an indicator: normalizes date parameters, works out
            // the parameter and unit text, marks chosen NameValue options and adds the record to
            // the grid.
            List<ObjectParamter> objParaList = LanraVel.JSONHelper.DeserializeObject<List<ObjectParamter>>(indexesObj.ParaMeters);

              //替换
            if (objParaList != null&& objParaList.Count>0)
            {
                // Only types "100" and "285" are touched; every other parameter keeps its value.
                objParaList.ForEach(obj =>
                {
                    if (obj.Type == "100" || obj.Type == "285")
                    {
                        // Multi-report-date indicators keep their dates as given. Indicators
                        // loaded from a saved case keep their stored values and are not
                        // reformatted.
                        if (isMultiReportDate)
                            return;
                        if (!isAddFromFangAn)
                        {
                            if (obj.DefaultValue != null)
                                obj.DefaultValue = IndexDataService.GetDateForFormat(obj.DefaultValue.ToString());
                        }
                           
                    }
                });
                // Written back only when the list has items; an empty or null list leaves
                // ParaMeters as given.
                indexesObj.ParaMeters = LanraVel.JSONHelper.SerializeObject(objParaList);
            }


            // OriginalUnitCode is passed through int.Parse, so a fractional or out-of-range code
            // throws at this point.
            String unitDesc = ucFilterParamsGrid1.GetUnitDesc(indexesObj.UintType.ToString(), int.Parse(indexesObj.OriginalUnitCode.ToString()).ToString());

            // The constructor gets the list, module unit codes and the indicator itself; operator
            // and value are filled in later by the callers that need them.
            IndexListRecord record = new IndexListRecord(ListGridBinding, indexesObj.IndicatorName, indexesObj.IndicatorCode, "", indexesObj.UintType.ToString(), null, objParaList, indexesObj.FieldName, indexesObj.DataSourceEngName, unitDesc, indexesObj.OriginalUnitCode.ToString(), indexesObj.ShowUnitCode.ToString(), indexesObj.ShowFormat, indexesObj);
            // The operator list is set to the "d" set for each new record.
            ucFilterParamsGrid1.SetOpSignList("d");
            if (isAddFromFangAn)
            {
                // Records from a saved case keep their saved number, so expressions that refer to
                // that number still resolve.
                record.No = indexesObj.NO;
            }

            string strb = string.Empty;
            string str = string.Empty;
            // str receives the parameter text and strb the unit text.
            GetParamaterAndUnit(indexesObj, ref str, ref strb);
            record.ShowUnitDesc = strb;
            record.ShowParameter = str;
          List<ObjectParamter> list = LanraVel.JSONHelper.DeserializeObject<List<ObjectParamter>>(record.Indicator.ParaMeters);
          try
                {
                    if (list != null)
                    {
                        foreach (var s in list)
                        {
                            try
                            {
                                // Parameters whose DefaultValue is a NameValue list get Selected
                                // set when the parameter caption contains the name. Values that
                                // are not lists fail to deserialize and are skipped.
                                var models = LanraVel.JSONHelper.DeserializeObject<List<NameValue>>(s.DefaultValue.ToString());
                                foreach (NameValue nValue in models)
                                {
                                    // This is a substring test on the whole parameter text.
                                    // Example: with names "A" and "AB" and text "AB", both end up
                                    // selected.
                                    if (str.Contains(nValue.Name))
                                    {
                                        nValue.Selected = true;
                                    }
                                    else
                                    {
                                        nValue.Selected = false;
                                    }
                                }
                                s.DefaultValue = LanraVel.JSONHelper.SerializeObject(models);

                            }
                            catch (Exception)
                            { }
                        }
                        // The updated selections are written back so the stored parameters match
                        // the displayed text.
                        record.Indicator.ParaMeters = LanraVel.JSONHelper.SerializeObject(list);

                    }


                }
                catch (Exception)
                { }

            ListGridBinding.Add(record);
            ucFilterParamsGrid1.RefreshData();
            // The expression is extended after the record is in the list and the grid has been
            // refreshed.
            ucFilterParamsGrid1.AddExpression();
            return record;
        }

        /// <summary>
        /// Leaner variant of AddNewIndicatorToFilterGrid: the parameters are taken as given, with
        /// no date normalization and no NameValue marking, and the new row is moved to last.
        /// </summary>
        private IndexListRecord AddNewIndicatorToFilterGrid2(Indicator indexesObj)
        {
            System.Collections.Generic.List<ObjectParamter> objParaList =
                LanraVel.JSONHelper.DeserializeObject<List<ObjectParamter>>(indexesObj.ParaMeters);

            String unitDesc = ucFilterParamsGrid1.GetUnitDesc(indexesObj.UintType.ToString(),int.Parse(indexesObj.OriginalUnitCode.ToString()).ToString());

            IndexListRecord record = new IndexListRecord(ListGridBinding, indexesObj.IndicatorName,
                                indexesObj.IndicatorCode, "", indexesObj.UintType.ToString(), null, objParaList,
                                indexesObj.FieldName,
                                indexesObj.DataSourceEngName, unitDesc,
                                indexesObj.OriginalUnitCode.ToString(),
                                indexesObj.ShowUnitCode.ToString(),
                                indexesObj.ShowFormat, indexesObj);

            ucFilterParamsGrid1.SetOpSignList("d");

            string paramterMsg = string.Empty;
            string unitDescription = string.Empty;
            // By position, unitDescription receives the parameter text and paramterMsg the unit,
            // so the two assignments below put each into the right field.
            GetParamaterAndUnit(indexesObj, ref unitDescription, ref paramterMsg);
            record.ShowUnitDesc = paramterMsg;
            record.ShowParameter = unitDescription;

            ListGridBinding.Add(record);
            ucFilterParamsGrid1.MoveLastReroced();
            ucFilterParamsGrid1.RefreshData();
            return record;
        }

        /// <summary>
        /// Returns an empty table with SECURITYCODE and SECURITYSHORTNAME columns; a new table
        /// never has them already, so both are always added.
        /// </summary>
        public static DataTable InitSectorDataTable()
        {
            DataTable dataTemp = new DataTable();
            if (!dataTemp.Columns.Contains("SECURITYCODE"))
            {
                dataTemp.Columns.Add(new DataColumn("SECURITYCODE"));
            }
            if (!dataTemp.Columns.Contains("SECURITYSHORTNAME"))
            {
                dataTemp.Columns.Add(new DataColumn("SECURITYSHORTNAME"));
            }
            return dataTemp;
        }

        /// <summary>
        /// Splits the caption into lines and each line into space-separated tokens. Example: lines
        /// "[单位] 万元" and "[周期] 年" give unit "万元" and parameter "年". A line with one token is
        /// skipped, and only the second token of each line is used. When no unit line exists, unit
        /// keeps its incoming value.
        /// </summary>
        private void GetParamaterAndUnit(Indicator indexesObj, ref string partamater, ref string unit)
        {
            var tempIndexes = indexesObj.Clone() as Indicator;
            string paramaters = indexParaService.GetParaCaption(tempIndexes, "\r\n");

            string[] args = paramaters.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            StringBuilder str = new StringBuilder("");
            foreach (string arg in args)
            {
                string argTemp = arg.Replace("  ", " ");
                string[] split = argTemp.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                if (split.Length > 1)
                {
                    if (split[0] == "[单位]")
                    {
                        unit = split[1];
                    }
                    else
                    {
                        str.Append(split[1]);
                        str.Append(";");
                    }
                }

            }

            // Parts are joined with ";" and the last ";" is trimmed. Example: "年;前复权;" becomes
            // "年;前复权".
            partamater = str.ToString().TrimEnd(new char[] { ';' });
        }
        
        /// <summary>
        /// 插入列
        /// </summary>
        /// <param name="ilRecord"></param>
        /// <param name="strNumber"></param>
        /// <param name="isInsertGrid"></param>
        /// <returns></returns>
        public void InsertColumnForResultGrid(IndexListRecord ilRecord, String strNumber, bool isInsertGrid)
        {
           
            // Writes the number into the record's own indicator, so the column Name taken from
            // indicator.NO matches record.No, which ShowIndexHandler looks up.
            CurrentIndex = ilRecord.Indicator;
            CurrentIndex.NO = strNumber;
            String NO = CurrentIndex.NO;
            
            string strParaMeters = CurrentIndex.ParaMeters;
            string UnitDesc = "";
            Indicator tempindex = CurrentIndex.Clone() as Indicator;
            string paramterMsg = indexParaService.GetParaCaption(tempindex, "\r\n");
            bool bCanCalc = false;
            // True whenever ParaMeters is not exactly "", which includes null. It becomes
            // ShowColumnCaption's isShowParam.
            bool bHasParam = strParaMeters != "";
            int width = 0;
            int height = 0;
            // The measured text follows the caption mode: the parameter text when it shows,
            // otherwise the indicator name.
            if (ucFilterParamsGrid1.IsShowParams)
            {
                width = ToolBarHelper.GetStringHeight(GetNewGraphics(), this.Font, paramterMsg);
            }
            else
            {
                width = ToolBarHelper.GetStringHeight(GetNewGraphics(), this.Font, CurrentIndex.IndicatorName);
            }

            // GetStringLength of the parameter text is passed on as the column Width.
            height = ToolBarHelper.GetStringLength(GetNewGraphics(), this.Font, paramterMsg);
            // _heightMax is reset here so ShowColumnCaption measures it again from the current
            // captions.
            _heightMax = 0;
            // With isInsertGrid false only the measuring and state updates happen; no column is
            // added.
            if (isInsertGrid)
                InsertIntoGridControl(CurrentIndex, paramterMsg, NO, paramterMsg, bCanCalc, bHasParam, UnitDesc, height, width,ilRecord.IsShow);
        }

        /// <summary>
        /// 更新指标列的标题
        /// </summary>
        /// <param name="isShowParam"></param>
        public void ShowColumnCaption(bool isShowParam)
        {
            // Goes over every column, the fixed ones included, both to measure height and to swap
            // captions.
            int height = 0;
            foreach (GridColumn column in ucFilterResult1.gvSelectedStock.Columns)
            {
                height = ToolBarHelper.GetStringHeight(GetNewGraphics(), this.Font, column.Caption);
                if (this._heightMax < height)
                    this._heightMax = height;
                // Only columns whose caption form does not match the requested mode are swapped. A
                // caption holding a line break means the parameter text is showing.
                if (isShowParam == false)
                {
                    if (column.Caption.Contains("\r\n"))
                    { }
                    else
                        continue;
                }
                else
                {
                    if (!column.Caption.Contains("\r\n"))
                    { }
                    else
                        continue;
                }
                //这里交换的是指标的名称和参数
                if (column.CustomizationCaption.Length > 0)
                {
                    // CustomizationCaption holds the text not shown, so swapping it with Caption
                    // flips a column between name and parameter form; an empty one leaves the
                    // column as it is.
                    string n = column.CustomizationCaption;
                    column.CustomizationCaption = column.Caption;
                    column.Caption = n;
                }
            }
            // The header height follows the tallest caption measured, so multi-line parameter
            // captions fit.
            this.ucFilterResult1.gvSelectedStock.ColumnPanelRowHeight = _heightMax;
        }

        private void InsertIntoGridControl(Indicator indicator, String caption, String fieldName, String cmbStr, bool canCalc, bool hasParam, String formatString, int w, int h,bool isShow)
        {
            // Setup runs between BeginUpdate and EndUpdate, so the grid repaints once.
            this.ucFilterResult1.gvSelectedStock.BeginUpdate();
            GridColumn newGridColumn = new GridColumn();
            this.ucFilterResult1.gvSelectedStock.Columns.Add(newGridColumn);
            // The new column is placed after all visible columns, so it appears last.
            newGridColumn.VisibleIndex = ucFilterResult1.gvSelectedStock.VisibleColumns.Count;
            // The text not shown in Caption goes into Tag, which the parameter-edit handlers
            // search when IsShowParams is off.
            if (ucFilterParamsGrid1.IsShowParams)
            {
                newGridColumn.Caption = caption;
                newGridColumn.Tag = indicator.IndicatorName;
            }
            else
            {
                newGridColumn.Caption = indicator.IndicatorName;
                newGridColumn.Tag = caption;
            }
            // The caller passes the record number as fieldName, so column data binds to the
            // DataTable column with that name.
            newGridColumn.FieldName = fieldName;
            // An indicator with no FieldName takes the column's "#" field name, which ties its
            // data to this column.
            if(indicator.FieldName==null)
                indicator.FieldName = newGridColumn.FieldName;
            // The caller passes the GetStringLength result as w and the GetStringHeight result as
            // h.
            newGridColumn.Width = w;
            newGridColumn.OptionsColumn.AllowEdit = false;
            newGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.Default;
            newGridColumn.OptionsColumn.AllowMove = true;
            // Name is the record's No, the key ShowIndexHandler uses to find this column.
            newGridColumn.Name = indicator.NO;
            newGridColumn.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            // The caller passes an empty formatString, and SetColumnFormat below can replace the
            // format.
            newGridColumn.DisplayFormat.FormatType = new FormatHelper()[formatString];
            newGridColumn.DisplayFormat.FormatString = formatString;
            // A hidden record still gets its column, just not shown.
            newGridColumn.Visible = isShow;

            // The header height grows to the tallest column inserted so far.
            if (_heightMax < h)
                _heightMax = h;

           
            this.ucFilterResult1.gvSelectedStock.EndUpdate();
            this.ucFilterResult1.gvSelectedStock.FocusedColumn = newGridColumn;
            // Runs the caption swap over every column, so their captions all match the mode
            // hasParam asks for.
            ShowColumnCaption(hasParam);
            // A new column is not in SelectedColumnsList yet, so this adds it.
            Ctrl_InsertIndexs(newGridColumn);
            // The data type format is applied first, and a "261" unit parameter can then override
            // the format string.
            SetColumnFormat(indicator, newGridColumn);

            SetUnitColumn(indicator, newGridColumn);
        }

        /// <summary>
        /// 设置指标的列格式
        /// </summary>
        /// <param name="indicator"></param>
        /// <param name="gridColumn"></param>
        private void SetColumnFormat(Indicator indicator, GridColumn gridColumn)
        {
            // Picks the format from the trimmed, uppercased type. Example: " long" becomes "LONG"
            // and shows 1234567 as "1,234,567"; "DECIMAL" shows four decimals; "DATETIME" shows
            // yyyy-MM-dd; any other type keeps its current format.
            if (indicator.IndDataType != null)
            {
                switch (indicator.IndDataType.ToUpper().Trim())
                {
                    case "LONG":
                        gridColumn.DisplayFormat.FormatType = FormatType.Numeric;
                        gridColumn.DisplayFormat.FormatString = "#,##0";
                        break;
                    case "DECIMAL":
                        gridColumn.DisplayFormat.FormatType = FormatType.Numeric;
                        gridColumn.DisplayFormat.FormatString = "#,##0.0000";
                        break;
                    case "STRING":
                    case "":
                        // Text types get a custom format only when a unit type is set, meaning not
                        // -1.
                        if (indicator.UintType != -1 && indicator.UintType.ToString().Length > 0)
                        {
                            gridColumn.DisplayFormat.FormatType = FormatType.Custom;//数据格式:自定义格式
                        }
                        break;
                    case "DATETIME":
                        gridColumn.DisplayFormat.FormatType = FormatType.DateTime;
                        gridColumn.DisplayFormat.FormatString = "yyyy-MM-dd";
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Looks at the first parameter of Type "261" only. Its value split on ':' must give at
        /// least two parts to set a four-decimal format. Example: "a:b" sets "#,##0.0000" and "ab"
        /// leaves the format alone. Either way the scan stops at that parameter.
        /// </summary>
        private void SetUnitColumn(Indicator indicator, GridColumn gridColumn)
        {

            if (string.IsNullOrEmpty(indicator.ParaMeters))
                return;
            List<ObjectParamter> paramList = LanraVel.JSONHelper.DeserializeObject<List<ObjectParamter>>(indicator.ParaMeters);
            if (paramList == null)
            {
                return;
            }

            foreach (ObjectParamter para in paramList)
            {
                if (para.Type == "261")
                {

                    String[] args = para.DefaultValue.ToString().Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);

                    if (args.Length < 2)
                        break;
                   
                    gridColumn.DisplayFormat.FormatString = "#,##0.0000";
                    break;
                }
            }

        }

        #endregion

#region 相同列
/// <summary>
        /// CTRL 键选择多选题
        /// </summary>
        /// <param name="gcolumn"></param>
        public void Ctrl_InsertIndexs(GridColumn gcolumn)
        {

            // Toggles the column: a listed one is removed and an unlisted one is added, so calling
            // this twice leaves the list as it was.
            if (SelectedColumnsList.Contains(gcolumn))
            {
                SelectedColumnsList.Remove(gcolumn);
            }
            else
            {

                SelectedColumnsList.Add(gcolumn);
            }

            return;
        }

      
        #endregion

        #region 选股模块，该区域的代码主要是提供给自适应板块来执行选股的方法功能
        /// <summary>
        /// 执行数据浏览器：计算数据字段的值
        /// </summary>
        public bool ExecutiveDataFilter()
        {
            // Starts a run: it checks blocks and the expression, rebuilds the result columns from
            // the rows, prompts for ask-at-query values and requests block members, then disables
            // the bar. True means the request went out; the results arrive later in the callback.
            try
            {
                // Screening needs at least one checked block. Without one the button is reset and
                // the message is posted through BeginInvoke, which needs a created handle.
                if (specialblockTreeList.GetCheckedNodeIds().Count < 1)
                {
                    ucFilterParamsGrid1.SetBarEnable(true);
                    ucFilterParamsGrid1.SetbtnCaption("执行筛选");
                    if (this.IsHandleCreated)
                    {
                        this.ucFilterParamsGrid1.SetbtnCaption("执行筛选");
                        this.ucFilterParamsGrid1.IsWork = false;
                        this.ucFilterResult1.Clear();
                        this.BeginInvoke(new ShowMessageBoxDelegate(ShowMessageBox), new object[]{ "系统提示","请选择板块！"});
                    }
                    return false;
                }
                // An invalid expression shows its messages and stops the run before any column or
                // data changes.
                if (!ValidateExpress())
                    return false;
                //先移除上次的操作
                ucFilterResult1.ClearColumn();
                //重新显示列
                for (int i = 0; i < ucFilterParamsGrid1.ParamsGridView.RowCount; i++)
                {
                    IndexListRecord record = ucFilterParamsGrid1.ParamsGridView.GetRow(i) as IndexListRecord;
                    // Columns are rebuilt in the current row order, so column numbers follow the
                    // grid.
                    InsertColumnForResultGrid(record, record.No, true);
                }
                //查询执行
                GetGridDataDoWork();
                //设置为不可用
                ucFilterParamsGrid1.SetBarEnable(false);

            }
            catch (Exception ex)
            {
                // A failure is logged and reported as not started.
                LogWriter.Write("ExecutiveDataFilter", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
                return false;
            }
            // The bar stays disabled until the callback or an error path enables it again.
            return true;
        }

        private bool ValidateExpress()
        {
            StringBuilder builder=new StringBuilder();
            // The condition grid writes its error text into builder, which becomes the message
            // shown.
            if (!ucFilterParamsGrid1.ValidateExpress(builder))
            {
                App.ShowMessageBox( "系统消息", builder.ToString(), MessageBoxButtonType.OK,MessageBoxFormType.Alert);
                return false;
            }
            return true;
        }
        /// <summary>
        /// When the character before position i is a space, removes it and moves i back by one.
        /// Example: "a (" with i at '(' becomes "a(" and i moves from 2 to 1. Nothing happens at i
        /// 0.
        /// </summary>
        private void RemovePreBlank(List<char> charList, ref int i)
        {
            if (i != 0)
            {
                if (charList[i - 1] == ' ')
                {
                    charList.RemoveAt(i - 1);
                    i = i - 1;
                }
            }
        }

        /// <summary>
        /// Removes the character at i when the one before it is a space or an opening bracket, and
        /// never at the first or last position. Example: "( x" with i at the space becomes "(x" and
        /// i moves back to 0.
        /// </summary>
        private void RemoveBlank(List<char> charList, ref int i)
        {
            if (i != 0 && i != charList.Count - 1)
            {
                if (charList[i - 1] == ' ' || charList[i - 1] == '(' || charList[i - 1] == '（')
                {
                    charList.RemoveAt(i);
                    i = i - 1;
                }
            }
        }
        /// <summary>
        /// Inserts a space at i unless the character before is already a space or an opening
        /// bracket, and moves i past it. Example: "a&gt;" with i 1 becomes "a &gt;" and i becomes
        /// 2.
        /// </summary>
        private static void InsertBlank(List<char> charList, ref int i)
        {
            if (i != 0)
            {
                if (charList[i - 1] != ' ' && charList[i - 1] != '(' && charList[i - 1] != '（')
                {
                    charList.Insert(i, ' ');
                    i = i + 1;
                }
            }
        }

        public void ShowMessageBox(string caption, string message)
        {
            // Target of the BeginInvoke in ExecutiveDataFilter, so it runs on the UI thread.
            App.ShowMessageBox(caption, message, MessageBoxButtonType.OK, MessageBoxFormType.Alert);
        }

        /// <summary>
        /// 去掉表ｔａｂｌｅ中重复的證券）
        /// </summary>
        /// <param name="table"></param> 
        public void DistinctColumnSecurityCode(DataTable table)
        {
            // Keeps the first row for each SECURITYCODE and drops empty codes, changing the table
            // in place. Example: codes A, A, empty, B leave rows A and B. The loop runs the
            // starting row count times.
            List<string> secList = new List<string>();
            int row = 0;
            int rows = table.Rows.Count;
            for (int i = 0; i < rows; i++)
            {
                // Rows is indexed by row, not by i, because a removed row shifts the later rows
                // up. row moves forward only when a row is kept. Rows with an empty code are
                // removed as well.
                string secCode = table.Rows[row]["SECURITYCODE"].ToString();
                if (string.IsNullOrEmpty(secCode))
                {
                    table.Rows.RemoveAt(row);
                }
                else if (secList.Contains(secCode))
                {
                    table.Rows.RemoveAt(row);
                }
                else
                {
                    secList.Add(secCode);
                    row++;
                }
            }
            // The list is used only during this call.
            secList.Clear();
        }

        #endregion

        #region 工作线程加入just need
        public void GetGridDataDoWork()
        {
            try
            {
                // Keys are the row indexes whose values were entered in this pass.
                Hashtable hashtable = new Hashtable();
                // Walks the rows in display order, so the prompts come one condition at a time, in
                // that order.
                for (int i = 0; i < ucFilterParamsGrid1.ParamsGridView.RowCount; i++)
                {
                    IndexListRecord record = ucFilterParamsGrid1.ParamsGridView.GetRow(i) as IndexListRecord;
                    // Conditions whose value holds the ask-at-query marker prompt the user now. On
                    // OK the typed value replaces the marker in the record. On Cancel the marker
                    // stays in place.
                    if (record.OperationValue.Contains("【查询时询问】"))
                    {
                        QueryRequest query = new QueryRequest();
                        query.StartPosition = FormStartPosition.CenterParent;
                        // The prompt label gives the condition number and name, with the unit in
                        // brackets only when one is set.
                        if (string.IsNullOrEmpty(record.ShowUnitDesc))
                        {
                            query.LableTitle = string.Format("条件{0} {1}", record.No, record.IndexName);
                        }
                        else
                            query.LableTitle = string.Format("条件{0} {1}({2})", record.No, record.IndexName, record.ShowUnitDesc);
                        
                        // Modal with this control as owner, so the run waits until the user
                        // answers.
                        DialogResult result = query.ShowDialog(this);
                        if (result == DialogResult.OK)
                        {
                            record.OperationValue = query.InputValue;
                            // Adding the same key twice throws, but each row index comes up once
                            // per pass.
                            hashtable.Add(i.ToString(), i.ToString());
                            query.Dispose();
                            query = null;
                        }

                    }
                }

                // Data fetching is asynchronous. Block members arrive in GetBlockElementsHandle,
                // and that then requests indicator data.
                GetAllIndexBindingData();
            }
            catch (Exception ex)
            {
                // The bar is re-enabled so the user can retry after a failure here.
                ucFilterParamsGrid1.SetBarEnable(true);
                ucFilterParamsGrid1.SetbtnCaption("执行筛选");
                LogWriter.Write("GetGridDataDoWork", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
            }
        }

        /// <summary>
        /// 指标数据返回后，去重并按表达式筛选，显示结果
        /// </summary>
        /// <param name="accept"></param>
        private void acceptIndexHandle_AcceptCallBackEvent(DataTable accept)
        {
            // Handles the combined data of a run: drops duplicate securities, filters rows with
            // the expression tree when needed and binds the result through Invoke. The bar is
            // re-enabled on every path but the null-data return.
            try
            {
                try
                {
                    // With no data the user is told, and the finally block still clears the
                    // expression tree.
                    if (accept == null)
                    {
                        App.ShowMessageBox("系统消息", "没有取到数据!", MessageBoxButtonType.OK, MessageBoxFormType.Alert);
                        return;
                    }
                    //按证券代码去重
                    DataTable distinctTable = accept.Clone();
                    // SECURITYCODE is made the primary key so Rows.Find can detect duplicates.
                    // Only the first row for each code is kept, and later rows with the same code
                    // are dropped.
                    distinctTable.PrimaryKey = new DataColumn[] { distinctTable.Columns["SECURITYCODE"] };
                    // Rows are checked in incoming order, so the first row for each code wins.
                    foreach (DataRow row in accept.Rows)
                    {
                        if (distinctTable.Rows.Find(row["SECURITYCODE"]) == null)
                        {
                            DataRow newRow = distinctTable.NewRow();
                            // ItemArray copies every value at once, since both tables share one
                            // schema.
                            newRow.ItemArray = row.ItemArray;
                            distinctTable.Rows.Add(newRow);
                        }
                    }
                    accept = distinctTable;
                    // The count is taken after duplicates are removed and before filtering, so it
                    // shows every security fetched.
                    ucFilterResult1.SetAllCountNum(accept.Rows.Count);

                    //判断表达式是否需要逐行匹配
                    bool needMatch = false;
                    bool boolValue = true;
                    // The tree for this run's expression comes from the condition grid; a null
                    // root or root value leaves needMatch false and keeps every row.
                    var root = ucFilterParamsGrid1.expTree.root;
                    if (root != null && root.value != null)
                    {
                        // A root node that lacks one child is a lone value. If it parses as a
                        // bool, rows are matched only when the tree holds an algebraic part. If it
                        // does not parse, every row is kept as is. A root with both children
                        // always needs per-row matching.
                        if (root.left == null || root.right == null)
                        {
                            if (bool.TryParse(root.value.Value(), out boolValue))
                                needMatch = ucFilterParamsGrid1.expTree.HasALGEBRA(root);
                            else
                                needMatch = false;
                        }
                        else
                        {
                            needMatch = true;
                        }
                    }

                    // Without matching, the table without duplicates is bound as it is.
                    DataTable resultTable = accept;
                    if (needMatch)
                    {
                        // Clone copies only the schema, so rows that pass Matching are copied
                        // value by value into an empty table with the same columns.
                        resultTable = accept.Clone();
                        foreach (DataRow row in accept.Rows)
                        {
                            // Each row is tested against the expression tree using the condition
                            // grid's indicator map.
                            if (ucFilterParamsGrid1.expTree.Matching(row, ucFilterParamsGrid1.dicIndicator))
                            {
                                DataRow newRow = resultTable.NewRow();
                                for (int i = 0; i < resultTable.Columns.Count; i++)
                                {
                                    // Copied by position, which works because resultTable was
                                    // cloned from accept and has the same columns in the same
                                    // order.
                                    newRow[i] = row[i];
                                }
                                resultTable.Rows.Add(newRow);
                            }
                        }
                    }
                    // Without a created handle the results are not shown, but the bar is still
                    // reset below.
                    if (ucFilterResult1.IsHandleCreated)
                    {
                        // This callback is not tied to the UI thread, so the grid's DataSource is
                        // set through Invoke. The call is skipped when the grid has no handle yet,
                        // because Invoke would throw.
                        ucFilterResult1.gcSelectedStock.Invoke(new UpdateDtasourceDelegate(UpdateDataSource), new object[] { resultTable });
                    }
                    // The button is reset inside a lock on the condition grid, the same lock the
                    // error path uses.
                    lock (ucFilterParamsGrid1)
                    {
                        ucFilterParamsGrid1.SetBarEnable(true);
                        ucFilterParamsGrid1.SetbtnCaption("执行筛选");
                    }
                }
                catch (Exception ex)
                {
                    lock (ucFilterParamsGrid1)
                    {
                        ucFilterParamsGrid1.SetBarEnable(true);
                        ucFilterParamsGrid1.SetbtnCaption("执行筛选");
                    }
                    // The error is logged after the bar has been reset.
                    LogWriter.Write("acceptIndexHandle_AcceptCallBackEvent", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
                }
            }
            finally
            {
                // The expression tree root is cleared on every exit path, including the early
                // return on null data. Each run must therefore rebuild the tree before matching.
                ucFilterParamsGrid1.expTree.root = null;
            }
        }

        #endregion

        public void RunWorkerCompletedEventHandler(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// 更新行情表的每一行数据
        /// </summary>
        private void UpdateDataSource(DataTable data)
        {
            // When IsWork is already false, the run was stopped or cleared, and late results are
            // thrown away instead of filling the grid.
            if (!this.ucFilterParamsGrid1.IsWork)
                return;
            // The lock is taken on the result control, and on a normal path IsWork is cleared only
            // after the new DataSource is bound.
            Monitor.Enter(this.ucFilterResult1);
            try
            {
                // BeginUpdate and EndUpdate wrap the rebind, so the grid repaints once.
                this.ucFilterResult1.gcSelectedStock.BeginUpdate();
                this.ucFilterResult1.gcSelectedStock.DataSource = data;
                this.ucFilterResult1.gcSelectedStock.EndUpdate();
                // Clearing IsWork here marks the run done, so any later delivery for it is dropped
                // at the check above.
                this.ucFilterParamsGrid1.IsWork = false;
            }
            finally
            {
                // Released in finally, so an exception from the binding still frees the lock.
                Monitor.Exit(this.ucFilterResult1);
            }
        }

        #region 取消板块选中的节点
        /// <summary>
        /// Unchecks every block node at every depth; the overload below walks the child
        /// collections.
        /// </summary>
        private void CancelSelectedNodes(object sender, ItemClickEventArgs e)
        {
            foreach (TreeListNode node in specialblockTreeList.treeList.Nodes)
            {
                node.Checked = false;
                if (node.HasChildren)
                {
                    CancelSelectedNodes(node.Nodes);
                }
            }
        }

        /// <summary>
        /// Depth-first: each node is unchecked before its children.
        /// </summary>
        private void CancelSelectedNodes(TreeListNodes nodes)
        {
            foreach (TreeListNode node in nodes)
            {
                node.Checked = false;
                if (node.HasChildren)
                {
                    CancelSelectedNodes(node.Nodes);
                }
            }
        }
        #endregion

        #region replaceNo

        /// <summary>
        /// 只匹配字符串前面的字符，之后不行
        /// </summary>
        /// <param name="expStr"></param>
        /// <param name="No"></param>
        /// <param name="temp"></param>
        /// <returns></returns>
        private string replaceNo(string expStr, string No, string temp)
        {
            // A match counts only when the next character is not a digit, so "1" never matches
            // inside "12". Example: replacing "1" with "A" in "1+12" gives "A+12". A match
            // followed by a digit stops the scan.
            for (int i = 0; i < expStr.Length; i++)
            {
                // Each position starts a fresh match attempt.
                bool isMatch = false;
                int orgNoIndex = 0;
                int endIndex = 0;
                for (int j = 0; j < No.Length; j++)
                {
                    // When No runs past the end of expStr, indexing throws, so No must fit within
                    // the rest of the string.
                    if (expStr[i + j] != No[j])
                            break;
                    // orgNoIndex remembers where the match began, for the replacement below.
                    if (j == 0)
                        orgNoIndex = i;
                    if (j == No.Length - 1)
                    {
                        endIndex = i + j;
                        isMatch = true;
                    }

                }
                if (isMatch)
                {
                    // A match at the very end of the string is always replaced, since no digit can
                    // follow it.
                    if (endIndex + 1 < expStr.Length)
                    {
                        int v;
                        // A following digit means No is only the start of a longer number, so the
                        // scan stops there.
                        if (int.TryParse(expStr[endIndex + 1].ToString(), out v))
                        { break; }
                        else
                        {
                            expStr = expStr.Remove(orgNoIndex, No.Length);
                            expStr = expStr.Insert(orgNoIndex, temp);
                            // Scanning goes on after the inserted text, and the loop's i++ skips
                            // one more character. Example: replacing "1" with "A" in "1+1" gives
                            // "A+1", scanning resumes at index 2 and gives "A+A".
                            i = orgNoIndex + temp.Length;
                        }
                    }
                    else
                    {
                        expStr = expStr.Remove(orgNoIndex, No.Length);
                        expStr = expStr.Insert(orgNoIndex, temp);
                        i = orgNoIndex + temp.Length;
                    }
                }
            }
            // Returns the input unchanged when No never appears.
            return expStr;
        }
        #endregion

        #region 条件选股相关的方法


        //如果SECURITYCODE列存在，则过滤条件列里面应该包含这个列，则直接使用，如果不存在则使用投影方法
        //前者应该是使用默认的两列，后者应该是使用条件选股的条件列
        private List<string> FilterColumns
        {
            // Builds the list of column keys for the conditions, each added once. Ordinary rows
            // add their uppercased FieldName.
            get
            {
                List<string> list = new List<string>();

                for (int i = 0; i < ucFilterParamsGrid1.ParamsGridView.RowCount; i++)
                {
                    IndexListRecord recode = ucFilterParamsGrid1.ParamsGridView.GetRow(i) as IndexListRecord;
                    // A 36-character code with dashes has the layout of a GUID text. A repeated
                    // code of this kind adds the uppercased part after the dot of each
                    // comma-separated FieldName entry.
                    if (recode.IndexCode.Length == 36 && recode.IndexCode.Contains("-"))
                    {
                        if (!list.Contains(recode.IndexCode))
                        {
                            list.Add(recode.IndexCode);
                        }
                        else
                        {
                            string tb = recode.Indicator.FieldName;
                            foreach (var ta in tb.Split(','))
                            {
                                // Every comma-separated entry must contain a dot, or indexing [1]
                                // throws. Example: "t.abc,u.def" adds "ABC" and "DEF".
                                string tc = ta.Split('.')[1].ToUpper();
                                if (!list.Contains(tc))
                                    list.Add(tc);
                            }
                        }
                    }
                    else
                    {
                        // Uppercasing makes keys that differ only in case count as one.
                        if (!list.Contains(recode.FieldName.ToUpper()))
                            list.Add(recode.FieldName.ToUpper());
                    }
                }

                return list;
            }
        }

        #endregion

        public void GetIndexData()
        {
        }

        public DataTable IndexData
        {
            get
            {
                // A copy, so callers cannot change the run's member table; after the results are
                // cleared GridBindingSource is null and this throws.
                return this.GridBindingSource.Copy();
            }
        }
        /// <summary>
        /// Module key; GetIndexType and IndexType map "stock", "bond" and "fund", and any other
        /// value gives None.
        /// </summary>
        private string modType;//股票，基金，债券ex:stock，bond，fund

        public string ModType
        {
            get { return modType; }
            set
            {
                // The value is also pushed to both child controls, so they share the same module
                // type.
                modType = value;
                ucFilterParamsGrid1.ModType = value;
                ucIndexesTabPage1.ModType = value;
            }
        }

        public void GetIndexDataCompleted(GridBindingData gbd)
        {
            // Each completed data chunk goes to the handle, which collects the run's data and
            // raises AcceptCallBackEvent.
            acceptIndexHandle.InsertIndexData(gbd);
        }

        public void AfterReceiveIndexData(int requestID)
        {
        }

        public void ShowIndexDataError(string msg, int requestID)
        {
            // A failed request is only told to the handle so it stops waiting for that id; no
            // message is shown here.
            acceptIndexHandle.IgnoreIndexData(requestID);
        }

        /// <summary>
        /// 根据模块类型取指标类别
        /// </summary>
        /// <returns></returns>
        public EnumIndicatorCategory GetIndexType()
        {
            // Case-sensitive exact matches. Example: "Stock" gives None, which the template and
            // data calls then receive as the category.
            if (this.modType == "stock")
                return EnumIndicatorCategory.STOCK;
            else if (this.modType == "bond")
                return EnumIndicatorCategory.BOND;
            else if (this.modType == "fund")
                return EnumIndicatorCategory.FUND;
            else
                return EnumIndicatorCategory.None;
        }
       
        public EnumIndicatorCategory IndexType
        {
            get
            {
                // Same mapping as GetIndexType; the export uses it to pick the file and sheet
                // name.
                if (this.modType == "stock")
                    return EnumIndicatorCategory.STOCK;
                else if (this.modType == "bond")
                    return EnumIndicatorCategory.BOND;
                else if (this.modType == "fund")
                    return EnumIndicatorCategory.FUND;
                else
                    return EnumIndicatorCategory.None;
            }
        }
        /// <summary>
        /// 拼接筛选表达式
        /// </summary>
        /// <param name="strExpression"></param>
        /// <returns></returns>
        private string GetExpression(string strExpression)
        {
            if (ucFilterParamsGrid1.ParamsGridView.RowCount > 0)
            {
                for (int i = 0; i < ucFilterParamsGrid1.ParamsGridView.RowCount; i++)
                {
                    IndexListRecord record = ucFilterParamsGrid1.ParamsGridView.GetRow(i) as IndexListRecord;
                    string tempFilter = "";

                    tempFilter = "dr[" + record.No + "].ToString()" + record.Opsign + record.OperationValue;
                }
            }
            return strExpression;
        }
    }
}

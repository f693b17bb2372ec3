#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TorroVan.BlockTreeList;
using TorroVan.Event;
using WellaNia.XtraBars;
using WellaNia.XtraEditors;
using CyriTo;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Menu;
using TorroVan.Comm;
using DevExpress.XtraGrid.Views.Grid;
using LanraVel;
using WellaNia.XtraGrid;

#endregion

namespace TorroVan.BlockDetails
{
    /// <summary>
    /// 手动输入控件
    /// </summary>
    public partial class ImportByManualControlFund : UserControl ,PriroVel.ISecurityCallBack
    {
        #region 组件设计器生成的代码

        private System.ComponentModel.IContainer components = null;
        private WellaNia.XtraBars.EMGroupControl grcResult;
        private DevExpress.XtraGrid.GridControl gcResult;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewResult;
        private WellaNia.XtraEditors.EMSimpleButton btnDel;
        private WellaNia.XtraEditors.EMSimpleButton btnClear;
        private WellaNia.XtraEditors.EMSimpleButton btnUp;
        private WellaNia.XtraEditors.EMSimpleButton btnDown;
        private DevExpress.XtraEditors.TextEdit SecurityCodeEdit;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelAdd;
        private WellaNia.XtraEditors.EMSimpleButton btnClosed;
        private WellaNia.XtraEditors.EMSimpleButton btnSave;
        private WellaNia.XtraBars.EMGroupControl gcManualBlock;
        private BlockTreeList.BlockTreeList systemTreeList;
        private WellaNia.XtraBars.EMGroupControl gcManualSelect;
        private WellaNia.XtraGrid.EMGridControl gcManualGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView gvManualSelect;
        private WellaNia.XtraEditors.EMSimpleButton btnRemoveAll;
        private WellaNia.XtraEditors.EMSimpleButton btnRemoveOne;
        private WellaNia.XtraEditors.EMSimpleButton btnAddOne;
        private WellaNia.XtraEditors.EMSimpleButton btnAddAll;

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.SecurityCodeEdit = new DevExpress.XtraEditors.TextEdit();
            this.grcResult = new WellaNia.XtraBars.EMGroupControl();
            this.gcResult = new DevExpress.XtraGrid.GridControl();
            this.gridViewResult = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.btnDel = new WellaNia.XtraEditors.EMSimpleButton();
            this.btnClear = new WellaNia.XtraEditors.EMSimpleButton();
            this.btnUp = new WellaNia.XtraEditors.EMSimpleButton();
            this.btnDown = new WellaNia.XtraEditors.EMSimpleButton();
            this.gcManualSelect = new WellaNia.XtraBars.EMGroupControl();
            this.gcManualGrid = new WellaNia.XtraGrid.EMGridControl();
            this.gvManualSelect = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcManualBlock = new WellaNia.XtraBars.EMGroupControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.btnClosed = new WellaNia.XtraEditors.EMSimpleButton();
            this.btnSave = new WellaNia.XtraEditors.EMSimpleButton();
            this.systemTreeList = new BlockTreeList.BlockTreeList();
            this.labelAdd = new DevExpress.XtraEditors.LabelControl();
            this.btnRemoveAll = new WellaNia.XtraEditors.EMSimpleButton();
            this.btnRemoveOne = new WellaNia.XtraEditors.EMSimpleButton();
            this.btnAddOne = new WellaNia.XtraEditors.EMSimpleButton();
            this.btnAddAll = new WellaNia.XtraEditors.EMSimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.SecurityCodeEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grcResult)).BeginInit();
            this.grcResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcManualSelect)).BeginInit();
            this.gcManualSelect.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcManualGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvManualSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcManualBlock)).BeginInit();
            this.SuspendLayout();
            // 
            // gcManualBlock
            // 
            this.gcManualBlock.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.gcManualBlock.Dock = System.Windows.Forms.DockStyle.None;
            this.gcManualBlock.Location = new System.Drawing.Point(5, 7);
            this.gcManualBlock.Name = "gcManualBlock";
            this.gcManualBlock.Size = new System.Drawing.Size(190, 332);
            this.gcManualBlock.TabIndex = 0;
            this.gcManualBlock.Text = "待选产品分类";
            this.gcManualBlock.Controls.Add(this.systemTreeList);
            // 
            // systemTreeList
            // 
            this.systemTreeList.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.systemTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.systemTreeList.EmShowUserBlockRoot = true;
            // 
            // gcManualSelect
            // 
            this.gcManualSelect.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.gcManualSelect.Controls.Add(this.gcManualGrid);
            this.gcManualSelect.Dock = System.Windows.Forms.DockStyle.None;
            this.gcManualSelect.Location = new System.Drawing.Point(200, 7);
            this.gcManualSelect.Name = "gcManualSelect";
            this.gcManualSelect.Size = new System.Drawing.Size(190, 332);
            this.gcManualSelect.TabIndex = 1;
            this.gcManualSelect.Text = "待选产品列表";
            this.gcManualSelect.Margin = new System.Windows.Forms.Padding(0);
            // 
            // gcManualGrid
            // 
            this.gcManualGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcManualGrid.MainView = this.gvManualSelect;
            this.gcManualGrid.Name = "gcManualGrid";
            this.gcManualGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvManualSelect});
            this.gcManualGrid.Margin = new System.Windows.Forms.Padding(0);
            // 
            // gvManualSelect
            // 
            this.gvManualSelect.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gvManualSelect.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gvManualSelect.GridControl = this.gcManualGrid;
            this.gvManualSelect.Name = "gvManualSelect";
            this.gvManualSelect.OptionsView.ShowHorzLines = false;
            this.gvManualSelect.OptionsView.ShowVertLines = false;
            this.gvManualSelect.OptionsView.ShowIndicator = false;
            this.gvManualSelect.OptionsView.ShowColumnHeaders = false;
            this.gvManualSelect.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gvManualSelect.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gvManualSelect.OptionsBehavior.Editable = false;
            this.gvManualSelect.OptionsCustomization.AllowColumnMoving = false;
            this.gvManualSelect.OptionsCustomization.AllowFilter = false;
            this.gvManualSelect.OptionsCustomization.AllowSort = false;
            this.gvManualSelect.OptionsFilter.AllowFilterEditor = false;
            this.gvManualSelect.OptionsFind.AllowFindPanel = false;
            this.gvManualSelect.OptionsMenu.EnableColumnMenu = false;
            this.gvManualSelect.OptionsMenu.EnableFooterMenu = false;
            this.gvManualSelect.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvManualSelect.OptionsMenu.ShowAutoFilterRowItem = false;
            this.gvManualSelect.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.gvManualSelect.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gvManualSelect.OptionsSelection.MultiSelect = true;
            this.gvManualSelect.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gvManualSelect.OptionsView.ShowGroupPanel = false;
            // 
            // btnAddAll
            // 
            this.btnAddAll.EMName = null;
            this.btnAddAll.Location = new System.Drawing.Point(400, 81);
            this.btnAddAll.Name = "btnAddAll";
            this.btnAddAll.Size = new System.Drawing.Size(25, 25);
            this.btnAddAll.TabIndex = 2;
            this.btnAddAll.Text = ">>";
            // 
            // btnAddOne
            // 
            this.btnAddOne.EMName = null;
            this.btnAddOne.Location = new System.Drawing.Point(400, 120);
            this.btnAddOne.Name = "btnAddOne";
            this.btnAddOne.Size = new System.Drawing.Size(25, 25);
            this.btnAddOne.TabIndex = 3;
            this.btnAddOne.Text = ">";
            // 
            // btnRemoveOne
            // 
            this.btnRemoveOne.EMName = null;
            this.btnRemoveOne.Location = new System.Drawing.Point(400, 162);
            this.btnRemoveOne.Name = "btnRemoveOne";
            this.btnRemoveOne.Size = new System.Drawing.Size(25, 25);
            this.btnRemoveOne.TabIndex = 4;
            this.btnRemoveOne.Text = "<";
            // 
            // btnRemoveAll
            // 
            this.btnRemoveAll.EMName = null;
            this.btnRemoveAll.Location = new System.Drawing.Point(400, 204);
            this.btnRemoveAll.Name = "btnRemoveAll";
            this.btnRemoveAll.Size = new System.Drawing.Size(25, 25);
            this.btnRemoveAll.TabIndex = 5;
            this.btnRemoveAll.Text = "<<";
            // 
            // grcResult
            // 
            this.grcResult.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.grcResult.Controls.Add(this.gcResult);
            this.grcResult.Dock = System.Windows.Forms.DockStyle.None;
            this.grcResult.Location = new System.Drawing.Point(435, 7);
            this.grcResult.Size = new System.Drawing.Size(190, 332);
            this.grcResult.Name = "groupControl2";
            this.grcResult.TabIndex = 6;
            // 
            // gcResult
            // 
            this.gcResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcResult.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gcResult.MainView = this.gridViewResult;
            this.gcResult.Name = "gcResult";
            this.gcResult.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewResult});
            this.gcResult.Margin = new System.Windows.Forms.Padding(0);
            // 
            // gridViewResult
            // 
            this.gridViewResult.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridViewResult.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gridViewResult.GridControl = this.gcResult;
            this.gridViewResult.Name = "gridViewResult";
            this.gridViewResult.OptionsNavigation.AutoFocusNewRow = true;
            this.gridViewResult.OptionsNavigation.AutoMoveRowFocus = true;
            this.gridViewResult.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewResult.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewResult.OptionsBehavior.Editable = false;
            this.gridViewResult.OptionsView.ShowIndicator = false;
            this.gridViewResult.OptionsView.ShowHorzLines = false;
            this.gridViewResult.OptionsView.ShowVertLines = false;
            this.gridViewResult.OptionsView.ShowColumnHeaders = false;
            this.gridViewResult.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewResult.OptionsCustomization.AllowFilter = false;
            this.gridViewResult.OptionsCustomization.AllowSort = false;
            this.gridViewResult.OptionsFilter.AllowFilterEditor = false;
            this.gridViewResult.OptionsFind.AllowFindPanel = false;
            this.gridViewResult.OptionsMenu.EnableColumnMenu = false;
            this.gridViewResult.OptionsMenu.EnableFooterMenu = false;
            this.gridViewResult.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewResult.OptionsMenu.ShowAutoFilterRowItem = false;
            this.gridViewResult.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.gridViewResult.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gridViewResult.OptionsSelection.MultiSelect = true;
            this.gridViewResult.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridViewResult.OptionsView.ShowGroupPanel = false;
            // 
            // btnDel
            // 
            this.btnDel.Location = new System.Drawing.Point(630, 82);
            this.btnDel.Name = "btnAddAll";
            this.btnDel.Size = new System.Drawing.Size(70, 23);
            this.btnDel.TabIndex = 7;
            this.btnDel.Text = "删除";
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(630, 122);
            this.btnClear.Name = "btnAddOne";
            this.btnClear.Size = new System.Drawing.Size(70, 23);
            this.btnClear.TabIndex = 8;
            this.btnClear.Text = "清空";
            // 
            // btnUp
            // 
            this.btnUp.Location = new System.Drawing.Point(630, 162);
            this.btnUp.Name = "btnRemoveOne";
            this.btnUp.Size = new System.Drawing.Size(70, 23);
            this.btnUp.TabIndex = 9;
            this.btnUp.Text = "上移";
            // 
            // btnDown
            // 
            this.btnDown.EMName = null;
            this.btnDown.Location = new System.Drawing.Point(630, 202);
            this.btnDown.Name = "btnRemoveAll";
            this.btnDown.Size = new System.Drawing.Size(70, 23);
            this.btnDown.TabIndex = 10;
            this.btnDown.Text = "下移";
            // 
            // labelAdd
            // 
            this.labelAdd.Location = new System.Drawing.Point(645, 250);
            this.labelAdd.Name = "labelAdd";
            this.labelAdd.Text = "添加产品";
            // 
            // SecurityCodeEdit
            // 
            this.SecurityCodeEdit.Dock = System.Windows.Forms.DockStyle.None;
            this.SecurityCodeEdit.Location = new System.Drawing.Point(630, 270);
            this.SecurityCodeEdit.Name = "SecurityCodeEdit";
            this.SecurityCodeEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.SecurityCodeEdit.Size = new System.Drawing.Size(75, 21);
            this.SecurityCodeEdit.TabIndex = 11;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(5, 344);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(100, 14);
            // 
            // btnSave
            // 
            this.btnSave.EMName = null;
            this.btnSave.Location = new System.Drawing.Point(500, 363);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(80, 27);
            this.btnSave.TabIndex = 12;
            this.btnSave.Text = "确定";
            // 
            // btnClosed
            // 
            this.btnClosed.EMName = null;
            this.btnClosed.Location = new System.Drawing.Point(600, 363);
            this.btnClosed.Name = "btnClosed";
            this.btnClosed.Size = new System.Drawing.Size(80, 27);
            this.btnClosed.TabIndex = 13;
            this.btnClosed.Text = "取消";
            // 
            // ImportByManualControlFund
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.grcResult);
            this.Controls.Add(this.gcManualSelect);
            this.Controls.Add(this.btnAddAll);
            this.Controls.Add(this.btnAddOne);
            this.Controls.Add(this.btnRemoveOne);
            this.Controls.Add(this.btnRemoveAll);
            this.Controls.Add(this.gcManualBlock);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnDel);
            this.Controls.Add(this.labelAdd);
            this.Controls.Add(this.SecurityCodeEdit);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnClosed);
            this.Name = "ImportByManualControl";
            this.Size = new System.Drawing.Size(700, 435);
            this.Load += new System.EventHandler(this.ImportByManualControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SecurityCodeEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grcResult)).EndInit();
            this.grcResult.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcManualSelect)).EndInit();
            this.gcManualSelect.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcManualGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvManualSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcManualBlock)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region 私有成员

        private CyriTo.IApp App = CyriTo.ServiceHelper.GetService<CyriTo.IApp>();
        
        /// <summary>
        /// 最大添加证件板块个数限制:15只
        /// </summary>
        private int _maxAddBlockElementCount = 15;
        
        /// <summary>
        /// 板块树展示基础数据类型
        /// </summary>
        private BlockTreeListCategory _blockTreeListCategoryCode = BlockTreeListCategory.FUND;
        
        /// <summary>
        /// 结果列表标题
        /// </summary>
        private string _grcResultTitle = "已选产品列表";
        
        /// <summary>
        /// 查询条件显示操作结果
        /// </summary>
        private string _selectedLimitCondition = "注释:已选产品列表最多支持15只基金!";
        
        /// <summary>
        /// 已选证券列表栏目名称
        /// </summary>
        private string _grcResultSelectTitle = "已选产品列表 (总数:{0})";

        /// <summary>
        /// 已经添加证券个数已经超出限制tip
        /// </summary>
        private string _selectedLimitConditionTip = "产品比较个数已经到达最大{0}个。";
        
        /// <summary>
        /// 选中的基金
        /// </summary>
        private string _selectBlockTreeNode = "";
        
        #endregion

        #region 公共属性

        /// <summary>
        /// 最大添加证件板块个数限制
        /// </summary>
        public int MaxAddBlockElementCount
        {
            get { return _maxAddBlockElementCount; }
            set { _maxAddBlockElementCount = value; }
        }

        /// <summary>
        /// 数据存储类别
        /// </summary>
        public BlockTreeListCategory OEBlockTreeListCategoryCode
        {
            get { return _blockTreeListCategoryCode; }
            set { _blockTreeListCategoryCode = value; }
        }

        /// <summary>
        /// 板块顺序类别，这个是为了兼容自选股类型暴露的属性
        /// </summary>
        public EBlockCategory OEBlockCategoryCode
        {
            get { return Comm.Utility.ConvertEBlockCategory(_blockTreeListCategoryCode); }
            set { _blockTreeListCategoryCode = Comm.Utility.ConvertBlockTreeListCategory(value); }
        }

        /// <summary>
        /// 已选列表标题
        /// </summary>
        public string GrcResultTitle
        {
            get { return _grcResultTitle; }
            set { _grcResultTitle = value; }
        }

        /// <summary>
        /// 已选列表标题
        /// </summary>
        public string SelectedLimitCondition
        {
            get { return _selectedLimitCondition; }
            set { _selectedLimitCondition = value; }
        }

        /// <summary>
        /// 已选证券列表栏目名称
        /// </summary>
        public string GrcResultSelectTitle
        {
            get { return _grcResultSelectTitle; }
            set { _grcResultSelectTitle = value; }
        }

        /// <summary>
        /// 已经添加证券个数已经超出限制tip
        /// </summary>
        public string SelectedLimitConditionTip
        {
            get { return _selectedLimitConditionTip; }
            set { _selectedLimitConditionTip = value; }
        }

        /// <summary>
        /// 当前已经选中的基金
        /// </summary>
        public DataTable CurrentSelectedFunds
        {
            get { return _currentSelectedFunds; }
            set { _currentSelectedFunds = value; }
        }

        /// <summary>
        /// 选中的基金的节点
        /// </summary>
        public string SelectBlockTreeNode
        {
            get { return _selectBlockTreeNode; }
            set { _selectBlockTreeNode = value; }
        }


        #endregion

        #region 构造方法

        /// <summary>
        /// 构造方法
        /// </summary>
        public ImportByManualControlFund()
        {
            InitializeComponent();
        }

        #endregion

        #region 释放资源

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (gcResult != null)
                {
                    if (gcResult.LevelTree.Nodes.Count > 0)
                    {
                        gcResult.LevelTree.Nodes.Clear();
                    }
                }

                _grcResultTitle = null;
                _selectedLimitCondition = null;

                _grcResultSelectTitle = null;
                _selectedLimitConditionTip = null;

                ReleaseEvents();

                #region 资源释放

                if (grcResult != null)
                {
                    grcResult.Dispose();
                    grcResult = null;
                }

                if (gcResult != null)
                {
                    gcResult.Dispose();
                    gcResult = null;
                }

                if (gridViewResult != null)
                {
                    gridViewResult.Dispose();
                    gridViewResult = null;
                }

                if (btnDown != null)
                {
                    btnDown.Dispose();
                    btnDown = null;
                }

                if (btnUp != null)
                {
                    btnUp.Dispose();
                    btnUp = null;
                }

                if (btnClear != null)
                {
                    btnClear.Dispose();
                    btnClear = null;
                }

                if (btnDel != null)
                {
                    btnDel.Dispose();
                    btnDel = null;
                }

                if (SecurityCodeEdit != null)
                {
                    SecurityCodeEdit.Dispose();
                    SecurityCodeEdit = null;
                }

                if (labelControl1 != null)
                {
                    labelControl1.Dispose();
                    labelControl1 = null;
                }

                if (labelAdd != null)
                {
                    labelAdd.Dispose();
                    labelAdd = null;
                }

                if (btnRemoveAll != null)
                {
                    btnRemoveAll.Dispose();
                    btnRemoveAll = null;
                }

                if (btnRemoveOne != null)
                {
                    btnRemoveOne.Dispose();
                    btnRemoveOne = null;
                }

                if (btnAddOne != null)
                {
                    btnAddOne.Dispose();
                    btnAddOne = null;
                }

                if (btnAddAll != null)
                {
                    btnAddAll.Dispose();
                    btnAddAll = null;
                }

                if (btnClosed != null)
                {
                    btnClosed.Dispose();
                    btnClosed = null;
                }

                if (btnSave != null)
                {
                    btnSave.Dispose();
                    btnSave = null;
                }

                if (gcManualBlock != null)
                {
                    gcManualBlock.Dispose();
                    gcManualBlock = null;
                }

                if (gcManualSelect != null)
                {
                    gcManualSelect.Dispose();
                    gcManualSelect = null;
                }

                if (gcManualGrid != null)
                {
                    gcManualGrid.Dispose();
                    gcManualGrid = null;
                }

                if (gvManualSelect != null)
                {
                    gvManualSelect.Dispose();
                    gvManualSelect = null;
                }

                if (systemTreeList != null)
                {
                    systemTreeList.Dispose();
                    systemTreeList = null;
                }

                #endregion
            }
            catch (Exception ex)
            {
                LogWriter.Write("板块管理", "销毁资源发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.ERROR);
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Private/Public/Protect 函数

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData()
        {
            if (_selectBlockTreeNode != "")
            {
                systemTreeList.filterForm1_OnFilterItemSelected(systemTreeList, _selectBlockTreeNode);

                systemTreeList.TreeListItemSelected(systemTreeList.treeList, systemTreeList.treeList.FocusedNode);
            }

            _isSeted = false;

            if (_currentSelectedFunds != null)
            {
                //如果有初始值的话
                _isSeted = true;

                RefreshFundInfo(_currentSelectedFunds, _isSeted);

                _currentAddBlockElementCount = _currentSelectedFunds.Rows.Count;
            }
        }

        private void ImportByManualControl_Load(object sender, EventArgs e)
        {
            systemTreeList.EmOnlyShowUserBlock = false;
            systemTreeList.EmOnlyShowSysBlock = true;
            systemTreeList.EmFirstNodeCollapse = this.EmFirstNodeCollapse;
            labelControl1.Text = _selectedLimitCondition;

            grcResult.Text = _grcResultTitle;

            systemTreeList.BindSysTreeList(_blockTreeListCategoryCode);

            BindEvents();
            InitGridViewLayOutViewAllSelect();

            InitData();
        }

        /// <summary>
        /// 绑定事件
        /// </summary>
        private void BindEvents()
        {
            systemTreeList.OnTreeListOnceClick += systemTreeList_OnTreeListOnceClick;
            systemTreeList.OnGetBlockElements += systemTreeList_OnGetBlockElements;

            SecurityCodeEdit.EditValueChanged += SecurityCodeEdit_EditValueChanged;
            SecurityCodeEdit.KeyDown += SecurityCodeEdit_KeyDown;

            btnDel.Click += btnDel_Click;
            btnClear.Click += btnClearAll_Click;
            btnUp.Click += btnUp_Click;
            btnDown.Click += btnDown_Click;

            gvManualSelect.LostFocus += gridView1_LostFocus;
            gvManualSelect.GotFocus += gridView1_GotFocus;

            gridViewResult.LostFocus += gridViewResult_LostFocus;
            gridViewResult.GotFocus += gridViewResult_GotFocus;

            btnSave.Click += btnSave_Click;
            btnClosed.Click += btnClosed_Click;

            gvManualSelect.DoubleClick += gridView1_DoubleClick;

            btnRemoveAll.Click += btnRemoveAll_Click;
            btnRemoveOne.Click += btnRemoveOne_Click;
            btnAddOne.Click += btnAddOne_Click;
            btnAddAll.Click += btnAddAll_Click;
        }

        /// <summary>
        /// 释放事件
        /// </summary>
        private void ReleaseEvents()
        {
            try
            {
                systemTreeList.OnTreeListOnceClick -= systemTreeList_OnTreeListOnceClick;

                SecurityCodeEdit.EditValueChanged -= SecurityCodeEdit_EditValueChanged;
                SecurityCodeEdit.KeyDown -= SecurityCodeEdit_KeyDown;

                btnDown.Click -= btnDown_Click;
                btnUp.Click -= btnUp_Click;
                btnClear.Click -= btnClearAll_Click;
                btnDel.Click -= btnDel_Click;

                gvManualSelect.LostFocus -= gridView1_LostFocus;
                gvManualSelect.GotFocus -= gridView1_GotFocus;

                gridViewResult.LostFocus -= gridViewResult_LostFocus;
                gridViewResult.GotFocus -= gridViewResult_GotFocus;

                btnSave.Click -= btnSave_Click;
                btnClosed.Click -= btnClosed_Click;

                gvManualSelect.DoubleClick -= gridView1_DoubleClick;

                btnRemoveAll.Click -= btnRemoveAll_Click;
                btnRemoveOne.Click -= btnRemoveOne_Click;
                btnAddOne.Click -= btnAddOne_Click;
                btnAddAll.Click -= btnAddAll_Click;
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// 板块获取成分回调函数
        /// </summary>
        /// <param name="blockCode">板块代码</param>
        /// <param name="dtElemets">成分列表</param>
        private void systemTreeList_OnGetBlockElements(string blockCode, object dtElemets)
        {
            DataTable dt = dtElemets as DataTable;

            if (dt != null && systemTreeList.SelectSectorID == blockCode)
            {
                BeginInvoke(new RefreshFormDelegate(RefreshForm), new object[] { dt });
            }
        }

        public delegate void RefreshFormDelegate(DataTable dt);

        public void RefreshForm(DataTable dt)
        {
            gcManualGrid.BeginUpdate();
            Comm.Utility.DisposeDataTable(gcManualGrid.DataSource as DataTable);
            gcManualGrid.DataSource = null;
            gcManualGrid.DataSource = dt;

            if (dt != null && dt.Rows.Count > 0)
            {
                gvManualSelect.Columns[0].Caption = "证券代码";
                gvManualSelect.Columns[1].Caption = "证券简称";

                gvManualSelect.Columns[0].Width = 38;

                gvManualSelect.Columns[2].Visible = false;
                gvManualSelect.Columns[3].Visible = false;
            }

            gcManualGrid.EndUpdate();

            ReflashGroupTitle();
        }

        /// <summary>
        /// 初始化结果视图焦点相关格式
        /// </summary>
        public void InitGridViewLayOutViewAllSelect()
        {
            #region 结果集
            gridViewResult.FocusRectStyle = DrawFocusRectStyle.None;
            gridViewResult.Appearance.FocusedCell.BackColor = Const.LostFocusBackColor;
            gridViewResult.Appearance.FocusedCell.ForeColor = Const.LostFocusForeColor;
            gridViewResult.Appearance.FocusedCell.Options.UseBackColor = true;
            gridViewResult.Appearance.FocusedCell.Options.UseForeColor = true;

            gridViewResult.Appearance.FocusedRow.BackColor = EMColor.TableSelectedRowBackColor;
            gridViewResult.Appearance.FocusedRow.ForeColor = EMColor.TableSelectedRowForeColor;
            gridViewResult.Appearance.FocusedRow.Options.UseBackColor = true;
            gridViewResult.Appearance.FocusedRow.Options.UseForeColor = true;

            gridViewResult.Appearance.GroupPanel.BackColor = EMColor.TableSelectedRowBackColor;
            gridViewResult.Appearance.GroupPanel.Options.UseBackColor = true;

            gridViewResult.FocusRectStyle = DrawFocusRectStyle.None;
            gridViewResult.Appearance.HideSelectionRow.BackColor = Const.LostFocusBackColor;
            gridViewResult.Appearance.HideSelectionRow.Options.UseForeColor = true;
            gridViewResult.Appearance.HideSelectionRow.ForeColor = Const.LostFocusForeColor;
            #endregion

            #region 全部选择gridview

            gvManualSelect.FocusRectStyle = DrawFocusRectStyle.None;
            gvManualSelect.Appearance.FocusedCell.BackColor = Const.LostFocusBackColor;
            gvManualSelect.Appearance.FocusedCell.ForeColor = Const.LostFocusForeColor;
            gvManualSelect.Appearance.FocusedCell.Options.UseBackColor = true;
            gvManualSelect.Appearance.FocusedCell.Options.UseForeColor = true;

            gvManualSelect.Appearance.FocusedRow.BackColor = EMColor.TableSelectedRowBackColor;
            gvManualSelect.Appearance.FocusedRow.ForeColor = EMColor.TableSelectedRowForeColor;
            gvManualSelect.Appearance.FocusedRow.Options.UseBackColor = true;
            gvManualSelect.Appearance.FocusedRow.Options.UseForeColor = true;

            gvManualSelect.Appearance.GroupPanel.BackColor = EMColor.TableSelectedRowBackColor;
            gvManualSelect.Appearance.GroupPanel.Options.UseBackColor = true;

            gvManualSelect.FocusRectStyle = DrawFocusRectStyle.None;
            gvManualSelect.Appearance.HideSelectionRow.BackColor = Const.LostFocusBackColor;
            gvManualSelect.Appearance.HideSelectionRow.Options.UseForeColor = true;
            gvManualSelect.Appearance.HideSelectionRow.ForeColor = Const.LostFocusForeColor;
            #endregion
        }

        /// <summary>
        /// 选中行上移，下移
        /// </summary>
        /// <param name="isUp">true上移，false下移</param>
        private void SelectItemsMove(bool isUp)
        {
            if (_currentSelectedFunds == null)
            {
                return;
            }

            int[] selectRow = gridViewResult.GetSelectedRows();

            if (selectRow.Length == 0 || gridViewResult.RowCount == 0)
            {
                return;
            }

            DataTable dt = gcResult.DataSource as DataTable;

            int minIndex = selectRow[0];
            int maxIndex = selectRow[selectRow.Length - 1];

            if (minIndex == 0)
            {
                if (isUp)
                {
                    return;
                }
            }

            if (maxIndex == dt.Rows.Count - 1 && !isUp)
            {
                return;
            }

            DataRow rowMinIndex = dt.Rows[minIndex];
            DataRow rowMaxIndex = dt.Rows[maxIndex];

            DataRow newRow = dt.NewRow();
            DataRow adjustRow = null;

            int newRowIndex = 0;
            int deleteIndex = 0;

            if (isUp)
            {
                deleteIndex = minIndex - 1;
                newRowIndex = maxIndex + 1;

                int adjustRowIndex = minIndex - 1;
                adjustRow = dt.Rows[adjustRowIndex];
            }
            else
            {
                deleteIndex = maxIndex + 2;
                newRowIndex = minIndex;

                int adjustRowIndex = maxIndex + 1;
                adjustRow = dt.Rows[adjustRowIndex];
            }

            CopyRowContent(newRow, adjustRow);

            dt.Rows.InsertAt(newRow, newRowIndex);
            dt.Rows.RemoveAt(deleteIndex);

            adjustRow = null;

            RefreshFundInfo(dt, _isSeted);

            gridViewResult.ClearSelection();

            int adjustSelRow = -1;

            foreach (int iRow in selectRow)
            {
                if (isUp)
                {
                    adjustSelRow = iRow - 1;
                }
                else
                {
                    adjustSelRow = iRow + 1;
                }

                gridViewResult.SelectRow(adjustSelRow);
                gridViewResult.FocusedRowHandle = adjustSelRow;
            }

        }

        /// <summary>
        /// 刷新已选基金信息
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="isInit"></param>
        public void RefreshFundInfo(DataTable dt, bool isInit)
        {
            gcResult.BeginUpdate();
            gcResult.DataSource = null;
            gcResult.DataSource = dt;

            if (isInit)
            {
                gridViewResult.Columns[0].Width = 44;
            }
            else
            {
                gridViewResult.Columns[0].Width = 32;
            }

            gridViewResult.Columns[2].Visible = false;
            gridViewResult.Columns[3].Visible = false;

            gcResult.EndUpdate();

            _currentSelectedFunds = dt;

            ReflashGroupTitle();
        }

        /// <summary>
        /// 复制DataRow
        /// </summary>
        /// <param name="descRow"></param>
        /// <param name="sourRow"></param>
        private void CopyRowContent(DataRow descRow, DataRow sourRow)
        {
            descRow["SECURITYCODE"] = sourRow["SECURITYCODE"];
            descRow["SECURITYSHORTNAME"] = sourRow["SECURITYSHORTNAME"];
            descRow["PUBLISHCODE"] = sourRow["PUBLISHCODE"];
            descRow["CATEGORYCODE"] = sourRow["CATEGORYCODE"];
        }

        #endregion

        #region 控件事件

        /// <summary>
        /// 选择板块
        /// </summary>
        private void systemTreeList_OnTreeListOnceClick(object sender, MouseEventArgs eventArgs, BindingType rows)
        {
            if (null == rows) return;

            _selectBlockTreeNode = rows.ID;
        }

        /// <summary>
        /// 刷新分组标题内容
        /// </summary>
        private void ReflashGroupTitle()
        {
            if (gvManualSelect.RowCount > 0)
            {
                gcManualSelect.Text = string.Format("待选产品列表 (总数:{0})", gvManualSelect.RowCount);
            }
            else
            {
                gcManualSelect.Text = string.Format("待选产品列表 (总数:{0})", 0);
            }

            if (gridViewResult.RowCount > 0)
            {
                grcResult.Text = string.Format(_grcResultSelectTitle, gridViewResult.RowCount);
            }
            else
            {
                grcResult.Text = string.Format(_grcResultSelectTitle, 0);
            }
        }

        /// <summary>
        /// 结果集区域删除选中证件
        /// </summary>
        private void btnDel_Click(object sender, EventArgs e)
        {
            if (_currentSelectedFunds == null) return;

            int[] selectedRows = gridViewResult.GetSelectedRows();
            Array.Sort(selectedRows);

            if (selectedRows == null || selectedRows.Length == 0) return;

            int delIndex = selectedRows[0];

            //不是第一行那么在马上删除的时候，选择上一行
            if (delIndex != 0)
            {
                delIndex -= 1;
            }

            try
            {
                for (int i = selectedRows.Length - 1; i >= 0; i--)
                {
                    _currentSelectedFunds.Rows.RemoveAt(selectedRows[i]);
                    _currentAddBlockElementCount -= 1;
                }

                RefreshFundInfo(_currentSelectedFunds, _isSeted);

                if (_currentSelectedFunds != null)
                {
                    if (_currentSelectedFunds.Rows.Count > delIndex)
                    {
                        gridViewResult.ClearSelection();
                        gridViewResult.SelectRow(delIndex);
                        gridViewResult.FocusedRowHandle = delIndex;
                    }
                }
            }
            finally
            {
                selectedRows = null;
            }
        }

        /// <summary>
        /// 结果集区域清空选中证件
        /// </summary>
        private void btnClearAll_Click(object sender, EventArgs e)
        {
            if (_currentSelectedFunds == null) return;
            _currentSelectedFunds.Clear();

            RefreshFundInfo(_currentSelectedFunds, _isSeted);
            _currentAddBlockElementCount = 0;
        }

        /// <summary>
        /// 结果集区域选中证件上移
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            SelectItemsMove(true);
        }

        /// <summary>
        /// 结果集区域选中证件下移
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            SelectItemsMove(false);
        }

        /// <summary>
        /// 保持已选列表，返回调用窗体
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (this.ParentForm != null)
            {
                (this.ParentForm as EMBaseForm).DialogResult = DialogResult.OK;
                this.ParentForm.Close();
            }
        }

        /// <summary>
        /// 按取消键，返回调用窗体
        /// </summary>
        private void btnClosed_Click(object sender, EventArgs e)
        {
            if (this.ParentForm != null)
            {
                _selectBlockTreeNode = "";
                _currentSelectedFunds = null;
                (this.ParentForm as EMBaseForm).DialogResult = DialogResult.Cancel;
                this.ParentForm.Close();
            }
        }

        private void SecurityCodeEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (_blockTreeListCategoryCode == BlockTreeListCategory.FUND)
            {
                PriroVel.SecuAsstAPI.Show(SecurityCodeEdit,
                SecurityCodeEdit.Parent,
                this,
                PriroVel.Data.SecuAsstBlockType.FUND);
            }
            else
            {
                PriroVel.SecuAsstAPI.Show(SecurityCodeEdit, SecurityCodeEdit.Parent, this, PriroVel.Data.SecuAsstBlockType.ALL);
            }
        }

        private void SecurityCodeEdit_KeyDown(object sender, KeyEventArgs e)
        {
            PriroVel.SecuAsstAPI.KeyDownEvent(SecurityCodeEdit, e);
        }

        private void SecurityCodeEdit_Leave(object sender, EventArgs e)
        {
            if (SecurityCodeEdit.Text.Trim() == "")
            {
                SecurityCodeEdit.Text = "在此输入证券简称或编码";
                SecurityCodeEdit.Properties.Appearance.ForeColor = Color.Silver;
            }
        }

        private void SecurityCodeEdit_Enter(object sender, EventArgs e)
        {
            if (SecurityCodeEdit.Text.Trim() == "在此输入证券简称或编码")
            {
                SecurityCodeEdit.Text = "";

                SecurityCodeEdit.Properties.Appearance.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// 新增键盘精灵所选择证券
        /// </summary>
        /// <param name="security"></param>
        public void SecurityCallBack(Security security)
        {
            SecurityCodeEdit.EditValueChanged -= SecurityCodeEdit_EditValueChanged;

            SecurityCodeEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;

            SecurityCodeEdit.Text = security.EmCode;

            if (_currentAddBlockElementCount >= _maxAddBlockElementCount)
            {
                App.ShowMessageBox("提示", string.Format(_selectedLimitConditionTip, _maxAddBlockElementCount), MessageBoxButtonType.OK, MessageBoxFormType.WarningInfo);
            }
            else
            {
                AddSecurityToResultGridView(SecurityCodeEdit.Text, security.Chinese, security.UserDefine, security.StrTypeCode);

                ReflashGroupTitle();
            }

            SecurityCodeEdit.Text = "";
            SecurityCodeEdit.EditValueChanged += SecurityCodeEdit_EditValueChanged;
        }

        /// <summary>
        /// 向结果列表添加证件
        /// </summary>
        /// <param name="securityId"></param>
        /// <param name="securityName"></param>
        /// <param name="securityPublishCode"></param>
        /// <param name="categoryCode"></param>
        private void AddSecurityToResultGridView(string securityId, string securityName, string securityPublishCode, string categoryCode)
        {
            bool exits = false;

            if (_currentSelectedFunds == null)
            {
                _currentSelectedFunds = Utility.FormatDataTable();
            }

            if (_currentSelectedFunds != null)
            {
                foreach (DataRow _row in _currentSelectedFunds.Rows)
                {
                    if (_row[0].ToString() == securityId)
                    {
                        exits = true;
                        break;
                    }
                }

                if (!exits)
                {
                    DataRow _dataRow = _currentSelectedFunds.NewRow();

                    _dataRow["SECURITYCODE"] = securityId;
                    _dataRow["SECURITYSHORTNAME"] = securityName;
                    _dataRow["PUBLISHCODE"] = securityPublishCode;
                    _dataRow["CATEGORYCODE"] = categoryCode;

                    _currentSelectedFunds.Rows.Add(_dataRow);

                    RefreshFundInfo(_currentSelectedFunds, _isSeted);

                    _currentAddBlockElementCount += 1;
                }
            }
        }

        /// <summary>
        /// 双击添加证件
        /// </summary>
        private void gridView1_DoubleClick(object sender, EventArgs e)
        {
            if (_currentAddBlockElementCount >= _maxAddBlockElementCount)
            {
                App.ShowMessageBox("提示", string.Format(_selectedLimitConditionTip, _maxAddBlockElementCount), MessageBoxButtonType.OK, MessageBoxFormType.WarningInfo);

                return;
            }

            int[] selectedRow = gvManualSelect.GetSelectedRows();

            bool flag = false;

            if (_currentSelectedFunds == null)
            {
                _currentSelectedFunds = Utility.FormatDataTable();
            }
            string securityId_view = "";
            string securityName_view = "";
            string securityPublishCode_view = "";
            string securityCategoryCode_view = "";

            try
            {
                foreach (int iRow in selectedRow)
                {
                    if (_currentAddBlockElementCount >= _maxAddBlockElementCount)
                    {
                        flag = true;
                        break;
                    }
                    securityId_view = gvManualSelect.GetRowCellValue(iRow, "SECURITYCODE").ToString();
                    securityName_view = gvManualSelect.GetRowCellValue(iRow, "SECURITYSHORTNAME").ToString();
                    securityPublishCode_view = gvManualSelect.GetRowCellValue(iRow, "PUBLISHCODE").ToString();
                    securityCategoryCode_view = gvManualSelect.GetRowCellValue(iRow, "CATEGORYCODE").ToString();

                    AddSecurityToResultGridView(securityId_view, securityName_view, securityPublishCode_view, securityCategoryCode_view);
                }

                if (flag)
                {
                    App.ShowMessageBox("提示", string.Format(_selectedLimitConditionTip, _maxAddBlockElementCount), MessageBoxButtonType.OK, MessageBoxFormType.WarningInfo);
                }
            }
            finally
            {
                selectedRow = null;
            }
        }

        /// <summary>
        /// 双击删除证件
        /// </summary>
        private void gridViewResult_DoubleClick(object sender, EventArgs e)
        {
            if (_currentSelectedFunds == null) return;

            int[] selectedRows = gridViewResult.GetSelectedRows();
            Array.Sort(selectedRows);

            try
            {
                for (int i = selectedRows.Length - 1; i >= 0; i--)
                {
                    _currentSelectedFunds.Rows.RemoveAt(selectedRows[i]);
                    _currentAddBlockElementCount -= 1;
                }

                RefreshFundInfo(_currentSelectedFunds, _isSeted);
            }
            finally
            {
                selectedRows = null;
            }
        }

        /// <summary>
        /// 全部添加证件
        /// </summary>
        private void btnAddAll_Click(object sender, EventArgs e)
        {
            if (_currentAddBlockElementCount >= _maxAddBlockElementCount)
            {
                App.ShowMessageBox("提示", string.Format(_selectedLimitConditionTip, _maxAddBlockElementCount), MessageBoxButtonType.OK, MessageBoxFormType.WarningInfo);

                return;
            }

            bool flag = false;

            if (_currentSelectedFunds == null)
            {
                _currentSelectedFunds = Utility.FormatDataTable();
            }

            string securityId_view = "";
            string securityName_view = "";
            string securityPublishCode_view = "";
            string securityCategoryCode_view = "";

            for (int rowIndex = 0; rowIndex < gvManualSelect.RowCount; rowIndex++)
            {
                if (_currentAddBlockElementCount >= _maxAddBlockElementCount)
                {
                    flag = true;
                    break;
                }

                securityId_view = gvManualSelect.GetRowCellValue(rowIndex, "SECURITYCODE").ToString();
                securityName_view = gvManualSelect.GetRowCellValue(rowIndex, "SECURITYSHORTNAME").ToString();
                securityPublishCode_view = gvManualSelect.GetRowCellValue(rowIndex, "PUBLISHCODE").ToString();
                securityCategoryCode_view = gvManualSelect.GetRowCellValue(rowIndex, "CATEGORYCODE").ToString();

                AddSecurityToResultGridView(securityId_view, securityName_view, securityPublishCode_view, securityCategoryCode_view);
            }

            if (flag)
            {
                App.ShowMessageBox("提示", string.Format(_selectedLimitConditionTip, _maxAddBlockElementCount), MessageBoxButtonType.OK, MessageBoxFormType.WarningInfo);
            }
        }

        /// <summary>
        /// 添加选中证件
        /// </summary>
        private void btnAddOne_Click(object sender, EventArgs e)
        {
            if (_currentAddBlockElementCount >= _maxAddBlockElementCount)
            {
                App.ShowMessageBox("提示", string.Format(_selectedLimitConditionTip, _maxAddBlockElementCount), MessageBoxButtonType.OK, MessageBoxFormType.WarningInfo);

                return;
            }

            int[] selectedRow = gvManualSelect.GetSelectedRows();

            bool flag = false;

            if (_currentSelectedFunds == null)
            {
                _currentSelectedFunds = Utility.FormatDataTable();
            }

            string securityId_view = "";
            string securityName_view = "";
            string securityPublishCode_view = "";
            string securityCategoryCode_view = "";

            try
            {
                foreach (int iRow in selectedRow)
                {
                    if (_currentAddBlockElementCount >= _maxAddBlockElementCount)
                    {
                        flag = true;
                        break;
                    }

                    securityId_view = gvManualSelect.GetRowCellValue(iRow, "SECURITYCODE").ToString();
                    securityName_view = gvManualSelect.GetRowCellValue(iRow, "SECURITYSHORTNAME").ToString();
                    securityPublishCode_view = gvManualSelect.GetRowCellValue(iRow, "PUBLISHCODE").ToString();
                    securityCategoryCode_view = gvManualSelect.GetRowCellValue(iRow, "CATEGORYCODE").ToString();

                    AddSecurityToResultGridView(securityId_view, securityName_view, securityPublishCode_view, securityCategoryCode_view);
                }

                if (flag)
                {
                    App.ShowMessageBox("提示", string.Format(_selectedLimitConditionTip, _maxAddBlockElementCount), MessageBoxButtonType.OK, MessageBoxFormType.WarningInfo);
                }
            }
            finally
            {
                selectedRow = null;
            }
        }

        /// <summary>
        /// 删除选中证件
        /// </summary>
        private void btnRemoveOne_Click(object sender, EventArgs e)
        {
            btnDel_Click(null, null);
        }

        /// <summary>
        /// 全部删除证件
        /// </summary>
        private void btnRemoveAll_Click(object sender, EventArgs e)
        {
            if (_currentSelectedFunds == null) return;

            for (int rowIndex = gridViewResult.RowCount - 1; rowIndex >= 0; rowIndex--)
            {
                _currentSelectedFunds.Rows.RemoveAt(rowIndex);
                _currentAddBlockElementCount -= 1;
            }

            RefreshFundInfo(_currentSelectedFunds, _isSeted);
        }

        /// <summary>
        /// 已选列表编辑框获取焦点设置背景色
        /// </summary>
        private void gridViewResult_GotFocus(object sender, EventArgs e)
        {
            gridViewResult.FocusRectStyle = DrawFocusRectStyle.None;
            gridViewResult.Appearance.FocusedCell.BackColor = EMColor.TableSelectedRowBackColor;
            gridViewResult.Appearance.FocusedCell.Options.UseBackColor = true;
            gridViewResult.Appearance.FocusedCell.ForeColor = EMColor.TableSelectedRowForeColor;
            gridViewResult.Appearance.FocusedCell.Options.UseForeColor = true;
        }

        /// <summary>
        /// 已选列表编辑框失去焦点设置背景色
        /// </summary>
        private void gridViewResult_LostFocus(object sender, EventArgs e)
        {
            gridViewResult.FocusRectStyle = DrawFocusRectStyle.None;
            gridViewResult.Appearance.FocusedCell.BackColor = Const.LostFocusBackColor;
            gridViewResult.Appearance.FocusedCell.Options.UseBackColor = true;
            gridViewResult.Appearance.FocusedCell.ForeColor = Const.LostFocusForeColor;
            gridViewResult.Appearance.FocusedCell.Options.UseForeColor = true;

            gridViewResult.Appearance.HideSelectionRow.BackColor = Const.LostFocusBackColor;
            gridViewResult.Appearance.HideSelectionRow.ForeColor = Const.LostFocusForeColor;
            gridViewResult.Appearance.HideSelectionRow.Options.UseForeColor = true;
        }

        /// <summary>
        /// 待选列表编辑框获取焦点设置背景色
        /// </summary>
        private void gridView1_GotFocus(object sender, EventArgs e)
        {
            gvManualSelect.FocusRectStyle = DrawFocusRectStyle.None;
            gvManualSelect.Appearance.FocusedCell.BackColor = EMColor.TableSelectedRowBackColor;
            gvManualSelect.Appearance.FocusedCell.Options.UseBackColor = true;
            gvManualSelect.Appearance.FocusedCell.ForeColor = EMColor.TableSelectedRowForeColor;
            gvManualSelect.Appearance.FocusedCell.Options.UseForeColor = true;
        }

        /// <summary>
        /// 待选列表编辑框失去焦点设置背景色
        /// </summary>
        private void gridView1_LostFocus(object sender, EventArgs e)
        {
            gvManualSelect.FocusRectStyle = DrawFocusRectStyle.None;
            gvManualSelect.Appearance.FocusedCell.BackColor = Const.LostFocusBackColor;
            gvManualSelect.Appearance.FocusedCell.Options.UseBackColor = true;
            gvManualSelect.Appearance.FocusedCell.ForeColor = Const.LostFocusForeColor;
            gvManualSelect.Appearance.FocusedCell.Options.UseForeColor = true;

            gvManualSelect.Appearance.HideSelectionRow.BackColor = Const.LostFocusBackColor;
            gvManualSelect.Appearance.HideSelectionRow.ForeColor = Const.LostFocusForeColor;
            gvManualSelect.Appearance.HideSelectionRow.Options.UseForeColor = true;
        }
        #endregion
    }
}

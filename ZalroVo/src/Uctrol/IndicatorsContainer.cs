/*
 * Hosts up to four indicator trees for one MacroDataType, which is fixed at construction, inside a
 * tab control laid out by InitializeComponent. On Load the first tab's tree, tlIndicators,
 * receives the public delegate fields and is bound. The My Templates, Custom and Choice template
 * trees are created only when their tab is first selected, once each, guarded by a null check on
 * their field. The button handlers forward to those trees' own handlers. Indicators sent from
 * tlIndicators go to the custom tree if it exists, or otherwise into the cached custom data, which
 * is then written to a file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalroVo.Model.Enum;
using ZalroVo.Utility;
using ZalroVo.DAL;
using ZalroVo.Entity;
using ZalroVo.BLL;
using ZalroVo.Model.Constant;

namespace ZalroVo.Uctrol
{
    public partial class IndicatorsContainer : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Lazily built trees: each stays null until its tab is first selected, which is why
        /// RefreshCustomTrees, AddIndicatorsToCustomTree and Dispose test for null.
        /// </summary>
        public MacroTemplateList TlMyModel = null;
        public MacroCustomList TlCustomModel = null;
        public MacroTemplateList TlGaoModel = null;
        /// <summary>
        /// These delegates are copied into a child tree when that tree is wired, so they must be
        /// set before Load for tlIndicators, or before a tab's first selection for the lazy trees;
        /// later assignments do not reach trees already wired.
        /// </summary>
        public BindIndicator2Grid BindIndicatorGrid;

        public BindIndicator2Grid OtherIndicators2Grid;
        public MethodInvoker ExtratIndicatorsData;
        public MethodInvoker SelectIndexFormShow;
        public GetTemptesFileIndicators GetIndicators;

        /// <summary>
        /// Picks the per-type flags in MongoDBConstant and is passed to every child tree.
        /// </summary>
        private readonly MacroDataType _currTreeType;

        /// <summary>
        /// Only builds the designer layout; the public constructor chains to it so the type is
        /// always supplied.
        /// </summary>
        private IndicatorsContainer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Subscribes to Load and tab changes after InitializeComponent, so the page selection made
        /// by the designer code does not run the handler.
        /// </summary>
        public IndicatorsContainer(MacroDataType type)
            : this()
        {
            _currTreeType = type;
            this.Load += new EventHandler(IndicatorsContainer_Load);
            this.xtraTabControl1.TabPageSelectionChanged += new CyriTo.EMTabPageChangedHandler(xtraTabControl1_TabPageSelectionChanged);
        }

        #region 构造函数
        private void IndicatorsContainer_Load(object sender, EventArgs e)
        {
            this.LoadIndicators();
        }

        /// <summary>
        /// 显示对应的行业指标集合
        /// </summary>
        public void LoadIndicators()
        {            
            // Whether the Choice template tab shows is read from a per-type flag; BindTemplateTree
            // checks the same flag again.
            this.xtraTabPage3.Visible = MongoDBConstant.DictShowChoiceTemplate[_currTreeType];

            if (MongoDBConstant.DictShowMyIndicators[_currTreeType])
            {
                try
                {
                    // The selection handler is detached while the page is made visible, so any
                    // selection change this raises does not build the custom tree. The finally
                    // block reattaches it even if the assignment throws.
                    this.xtraTabControl1.TabPageSelectionChanged -= new CyriTo.EMTabPageChangedHandler(xtraTabControl1_TabPageSelectionChanged);
                    this.xtraTabPage4.Visible = true;
                }
                finally
                {
                    this.xtraTabControl1.TabPageSelectionChanged += new CyriTo.EMTabPageChangedHandler(xtraTabControl1_TabPageSelectionChanged);
                }
            }
            
            // The current values of the host's delegates are copied into the tree here.
            // tlIndicators's request to add indicators to the custom tree comes back to
            // AddIndicatorsToCustomTree.
            this.tlIndicators.SelectIndexShow = this.SelectIndexFormShow;
            this.tlIndicators._currTreeType = _currTreeType;
            this.tlIndicators.Indicator2Grid = BindIndicatorGrid;
            this.tlIndicators.OtherIndicators2Grid = this.OtherIndicators2Grid;
            this.tlIndicators.ExtratIndicatorsData = this.ExtratIndicatorsData;
            this.tlIndicators.AddIndicator2CustomTree = new AddIndicator2CustomTree(AddIndicatorsToCustomTree);
            // Binding starts only after every delegate above has been assigned.
            this.tlIndicators.AsyncInitialBindTree();                 
        }
        #endregion

        #region TabControl的事件
        private void xtraTabControl1_TabPageSelectionChanged(CyriTo.EMTabPageChangedEventArgs e)
        {          
            // Dispatches on the page's TabIndex. Value 1 builds the custom tree, 2 the user
            // templates and 3 the Choice templates. Any other value does nothing, since
            // tlIndicators is already bound on Load.
            switch (e.TabPage.TabIndex)
            {                
                case 1://我的自定义指标
                    this.CreateMyCustomTree();
                    break;
                case 2://我的指标模板
                    this.CreateMyTempleteTree();
                    break;
                case 3://Choice指标模板
                    // The Global type never builds the Choice template tree.
                    if (_currTreeType != MacroDataType.Global)
                        this.CreateTemplateTree();
                    break;
            }
        }
        #endregion

        #region 初始化UC
        /// <summary>
        /// Builds the Choice template tree once. BeginUnboundLoad and EndUnboundLoad bracket the
        /// setup and binding, and the finally block ends the load even if binding throws. The field
        /// is assigned before the try, so a failed setup is not attempted again.
        /// </summary>
        private void CreateTemplateTree()
        {
            if (TlGaoModel == null)
            {
                TlGaoModel = new MacroTemplateList();
                try
                {
                    TlGaoModel.treeList.BeginUnboundLoad();

                    this.TlGaoModel.BackColor = StyleHelper.BackgroudColor;
                    this.TlGaoModel.Dock = System.Windows.Forms.DockStyle.Fill;
                    this.TlGaoModel.TreeType = _currTreeType;
                    this.TlGaoModel.EmColumnCaption = null;
                    this.TlGaoModel.EmDataMember = null;
                    this.TlGaoModel.EmDataSource = null;
                    this.TlGaoModel.EmFilterDataSource = null;
                    this.TlGaoModel.EmIsShowCheckedBox = false;
                    this.TlGaoModel.EmIsShowFilterBar = false;
                    this.TlGaoModel.EmKeyFieldCategory = null;
                    this.TlGaoModel.EmKeyFieldName = null;
                    this.TlGaoModel.EmListDataSource = null;
                    this.TlGaoModel.EmParentFieldName = null;
                    this.TlGaoModel.IsCustomDrawNode = true;
                    this.TlGaoModel.Location = new System.Drawing.Point(0, 0);
                    this.TlGaoModel.Size = new System.Drawing.Size(367, 325);
                    // This tree alone has its popup menu turned off and has no button panel, so it
                    // is 325 high from y 0.
                    this.TlGaoModel.IsUsePopMenu = false;
                    this.TlGaoModel.GetIndicators = this.GetIndicators;

                    // The tree is placed on its page before binding starts.
                    this.xtraTabPage3.Controls.Add(this.TlGaoModel);
                    this.BindTemplateTree();
                }
                finally
                {
                    TlGaoModel.treeList.EndUnboundLoad();
                }
            }
        }
        /// <summary>
        /// Same pattern as CreateTemplateTree for the user templates on xtraTabPage2, plus
        /// panelControl4, which holds the new and delete directory buttons.
        /// </summary>
        private void CreateMyTempleteTree()
        {
            if (TlMyModel == null)
            {
                TlMyModel = new MacroTemplateList();
                try
                {
                    TlMyModel.treeList.BeginUnboundLoad();
                    this.TlMyModel.BackColor = StyleHelper.BackgroudColor;
                    this.TlMyModel.Dock = System.Windows.Forms.DockStyle.Fill;
                    this.TlMyModel.TreeType = _currTreeType;
                    this.TlMyModel.EmColumnCaption = null;
                    this.TlMyModel.EmDataMember = null;
                    this.TlMyModel.EmDataSource = null;
                    this.TlMyModel.EmFilterDataSource = null;
                    this.TlMyModel.EmIsShowCheckedBox = false;
                    this.TlMyModel.EmIsShowFilterBar = false;
                    this.TlMyModel.EmKeyFieldCategory = null;
                    this.TlMyModel.EmKeyFieldName = null;
                    this.TlMyModel.EmListDataSource = null;
                    this.TlMyModel.EmParentFieldName = null;
                    this.TlMyModel.IsCustomDrawNode = true;
                    this.TlMyModel.Location = new System.Drawing.Point(0, 34);
                    this.TlMyModel.Size = new System.Drawing.Size(367, 291);
                    this.TlMyModel.GetIndicators = this.GetIndicators;

                    this.xtraTabPage2.Controls.Add(this.TlMyModel);
                    // WinForms docks controls from the last added to the first, so adding the Top
                    // panel after the Fill tree lets the panel take the top 34 pixels before the
                    // tree fills the rest.
                    this.xtraTabPage2.Controls.Add(this.panelControl4);

                    this.BindMyTempalteTree();
                }
                finally
                {
                    TlMyModel.treeList.EndUnboundLoad();
                }
            }
        }

        /// <summary>
        /// Same pattern for the custom indicator tree on xtraTabPage4. Unlike the template trees,
        /// it also receives the grid and lookup delegates, and it gets a Top button panel and a
        /// Bottom bar.
        /// </summary>
        private void CreateMyCustomTree()
        {
            if (TlCustomModel == null)
            {
                TlCustomModel = new MacroCustomList();
                try
                {
                    TlCustomModel.treeList.BeginUnboundLoad();
                    this.TlCustomModel.BackColor = StyleHelper.BackgroudColor;
                    this.TlCustomModel.Dock = System.Windows.Forms.DockStyle.Fill;
                    this.TlCustomModel.TreeType = _currTreeType;
                    this.TlCustomModel.EmColumnCaption = null;
                    this.TlCustomModel.EmDataMember = null;
                    this.TlCustomModel.EmDataSource = null;
                    this.TlCustomModel.EmFilterDataSource = null;
                    this.TlCustomModel.EmIsShowCheckedBox = false;
                    this.TlCustomModel.EmIsShowFilterBar = false;
                    this.TlCustomModel.EmKeyFieldCategory = null;
                    this.TlCustomModel.EmKeyFieldName = null;
                    this.TlCustomModel.EmParentFieldName = null;
                    this.TlCustomModel.IsCustomDrawNode = true;
                    this.TlCustomModel.Location = new System.Drawing.Point(0, 34);
                    this.TlCustomModel.Size = new System.Drawing.Size(367, 291);
                    this.TlCustomModel.SelectIndexShow = this.SelectIndexFormShow;
                    this.TlCustomModel.Indicator2Grid = this.BindIndicatorGrid;
                    this.TlCustomModel.OtherIndicators2Grid = this.OtherIndicators2Grid;
                    this.TlCustomModel.ExtratIndicatorsData = this.ExtratIndicatorsData;

                    this.xtraTabPage4.Controls.Add(this.TlCustomModel);
                    this.xtraTabPage4.Controls.Add(this.panelControl1);
                    // The panel and the bar are added after the Fill tree, so both are docked
                    // before the tree takes the remaining space.
                    this.xtraTabPage4.Controls.Add(this.tableLayoutPanel2);
                    this.BindMyCustomTree();
                }
                finally
                {

                    TlCustomModel.treeList.EndUnboundLoad();
                }
            }
        }
        /// <summary>
        /// If the custom tree exists, the indicators are handed to it. Otherwise, for Industry,
        /// Macro and Global only, they are merged into CustomRetriver's cached list, which is
        /// loaded first if it is empty. Any other type leaves the indicators unused.
        /// </summary>
        internal void AddIndicatorsToCustomTree(List<MacroIndicator> indicators)
        {
            if (TlCustomModel != null)
            {
                TlCustomModel.AddIndicatorsFormMainView(indicators);
            }
            else
            {
                if (_currTreeType == MacroDataType.Industry || _currTreeType == MacroDataType.Macro || _currTreeType == MacroDataType.Global)
                {
                    if (CustomRetriver.DetailBindingTypes == null || CustomRetriver.DetailBindingTypes.Count == 0)
                        CustomRetriver.GetCutomTreeDataList();
                    if (CustomRetriver.DetailBindingTypes != null && CustomRetriver.DetailBindingTypes.Count > 0)
                    {
                        DetailBindingType currDetailBindType = null;
                        // Scans from the end, so the last entry whose Entity is null is used; if
                        // none matches, null is passed on.
                        for (int i = CustomRetriver.DetailBindingTypes.Count - 1; i >= 0; i--)
                        {
                            if (CustomRetriver.DetailBindingTypes[i].Entity == null)
                            {
                                currDetailBindType = CustomRetriver.DetailBindingTypes[i];
                                break;
                            }
                        }
                        // The whole list is serialized and overwrites the file only when
                        // DoCustomOperation returns true.
                        if (CustomTreeListHandle.DoCustomOperation(currDetailBindType, indicators, CustomRetriver.DetailBindingTypes))
                            System.IO.File.WriteAllText(CsmDefineFloder.CustomInfoPath, CustomRetriver.Serialize(CustomRetriver.DetailBindingTypes));
                    }
                }
            }
        }
        /// <summary>
        /// Refreshes only the trees already created; trees that were never built load fresh data
        /// when their tab is first opened.
        /// </summary>
        internal void RefreshCustomTrees()
        {
            if (this.TlCustomModel != null)
            {
                this.TlCustomModel.RefreshBindTree();
            }
            if (TlMyModel != null)
            {
                TlMyModel.AsyncBindTemp(_currTreeType, ETempleteType.User);
            }
        }
        #endregion

        #region 自定义指标树  -- (1)按钮事件
        /// <summary>
        /// These handlers dereference the lazy trees without a check. Their panels are put on a
        /// page only by CreateMyTempleteTree or CreateMyCustomTree, so the matching tree exists by
        /// the time a button is visible.
        /// </summary>
        private void BtnAddDirectoryMouseClick(object sender, MouseEventArgs e)
        {
            this.TlMyModel.BtnAddDirectoryClick(null, null);
        }

        private void BtnDelDirectoryMouseClick(object sender, MouseEventArgs e)
        {
            this.TlMyModel.BtnDelDirectoryClick(null, null);
        }

        private void btnAddCustomMouseClick(object sender, MouseEventArgs e)
        {
            this.TlCustomModel.barBtnAppendNode_ItemClick(null, null);
        }

        private void btnDelCustomMouseClick(object sender, MouseEventArgs e)
        {
            this.TlCustomModel.barBtnDeleteNode_ItemClick(null, null);
        }
        #endregion

        #region 标题栏 - 从缓存获取/加载指标
        /// <summary>
        /// Shown under tlIndicators and delegates entirely to it.
        /// </summary>
        private void SbtnAddNewIndicatorClick(object sender, EventArgs e)
        {
            this.tlIndicators.AsyncAddIndicators();
        }
        #endregion

        #region 标题栏 - 保存自定义指标到指标树
        /// <summary>
        /// Its bar, tableLayoutPanel2, is placed only by CreateMyCustomTree, so TlCustomModel is
        /// set when this runs.
        /// </summary>
        private void SbtnAddNewIndicator2Click(object sender, EventArgs e)
        {
            TlCustomModel.AddIndicators2Grid(false);
        }
        #endregion

        #region 标题栏 - 打开指标查找窗体
        /// <summary>
        /// Shared by both find buttons; does nothing if the host never set the delegate.
        /// </summary>
        private void SbtnSelectIndexClick(object sender, EventArgs e)
        {
            if (SelectIndexFormShow != null)
            {
                SelectIndexFormShow();
            }
        }
        #endregion

        #region 标题栏 - 收缩所有节点
        /// <summary>
        /// The button is captioned restore default; it only calls tlIndicators.SetExpandAfterBound.
        /// </summary>
        private void SbtnCollaspeClick(object sender, EventArgs e)
        {
            this.tlIndicators.SetExpandAfterBound();
        }
        #endregion

        #region 初始化指标树方法
        /// <summary>
        /// Hides the Choice tab if the type's flag is off; otherwise binds system templates.
        /// </summary>
        private void BindTemplateTree()
        {
            if (MongoDBConstant.DictShowChoiceTemplate[_currTreeType])
                TlGaoModel.AsyncBindTemp(_currTreeType, ETempleteType.System);
            else
                this.xtraTabPage3.Visible = false;
        }

        /// <summary>
        /// User templates; RefreshCustomTrees rebinds with the same arguments.
        /// </summary>
        private void BindMyTempalteTree()
        {
            TlMyModel.AsyncBindTemp(_currTreeType, ETempleteType.User);
        }

        private void BindMyCustomTree()
        {
            TlCustomModel.AsyncInitialBindTree();
        }       
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposes the lazily built trees, which are not in components, together with the designer
        /// controls, whatever the value of disposing. Any exception, including one from
        /// base.Dispose, is logged and not rethrown; an exception from an earlier call skips the
        /// remaining calls, base.Dispose among them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (tlIndicators != null)
                    tlIndicators.Dispose();
                if (TlMyModel != null)
                    TlMyModel.Dispose();
                if (TlGaoModel != null)
                    TlGaoModel.Dispose();
                if (TlCustomModel != null)
                {
                    TlCustomModel.Dispose();
                }
                if (groupControl1 != null)
                    groupControl1.Dispose();
                if (xtraTabControl1 != null)
                    xtraTabControl1.Dispose();
                if (xtraTabPage1 != null)
                    xtraTabPage1.Dispose();
                if (tableLayoutPanel1 != null)
                    tableLayoutPanel1.Dispose();
                if (tableLayoutPanel2 != null)
                    tableLayoutPanel2.Dispose();
                if (sbtnCollaspe != null)
                    sbtnCollaspe.Dispose();
                if (xtraTabPage2 != null)
                    xtraTabPage2.Dispose();
                if (sbtnAddNewIndex != null)
                    sbtnAddNewIndex.Dispose();
                if (sbtnSelectIndex != null)
                    sbtnSelectIndex.Dispose();
                if (sbtnAddNewIndex2 != null)
                    sbtnAddNewIndex2.Dispose();
                if (sbtnSelectIndex2 != null)
                    sbtnSelectIndex2.Dispose();
                if (panelControl4 != null)
                    panelControl4.Dispose();
                if (panelControl1 != null)
                    panelControl1.Dispose();
                if (btnDelDirectory != null)
                    btnDelDirectory.Dispose();
                if (btnAddDirectory != null)
                    btnAddDirectory.Dispose();
                if (xtraTabPage3 != null)
                    xtraTabPage3.Dispose();
                if (StateimageList != null)
                    StateimageList.Dispose();
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                Logger.Write(ex);
            }
        }
        #endregion

    }
}

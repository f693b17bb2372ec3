using System;

namespace ZalroVo.Uctrol
{

    using ZalroVo.Utility;

    /// <summary>
    /// 模板树
    /// </summary>
    public partial class MacroTemplateList
    {

#region Vars
		
		private System.ComponentModel.IContainer components;

        private System.ComponentModel.ComponentResourceManager resources;

        private DevExpress.XtraBars.BarManager barManager1;              //定义BarManager组件

        private DevExpress.XtraBars.BarButtonItem barbtnappendtemplate;  //容器中命名

        private DevExpress.XtraBars.BarButtonItem barbtnaddchildfloder;

		private DevExpress.XtraBars.BarButtonItem barbtnaddfloder;

		private DevExpress.XtraBars.BarButtonItem barbtndeletefloder;

		private DevExpress.XtraBars.BarButtonItem barbtnrename;

		private DevExpress.XtraBars.BarButtonItem barbtnappendfloder;

		private DevExpress.XtraBars.BarButtonItem barbtnContraction;

		private DevExpress.XtraBars.BarButtonItem barbtnRefresh;

		public DevExpress.XtraBars.PopupMenu popupMenu1;        //定义PopupMenu,组件

		private DevExpress.Utils.ImageCollection imageCollection1;


        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;


        private DevExpress.XtraBars.BarDockControl barDockControlTop;

        private DevExpress.XtraBars.BarDockControl barDockControlBottom;

        private DevExpress.XtraBars.BarDockControl barDockControlLeft;

        private DevExpress.XtraBars.BarDockControl barDockControlRight;

       
        private volatile bool _isLoad = false;

        private ZalroVo.Model.Enum.MacroDataType treeType;

        private System.Collections.Generic.List<LanraVel.BindingType> emListDataSource;

        private GetTemptesFileIndicators getIndicators;

        private bool _isUsePopMenu = true; //是否启用右键菜单

        #endregion

        #region Constructors and destructors

        /// <summary>
        /// 释放组件
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (EmListDataSource != null)
                {
                    EmListDataSource.Clear();
                    EmListDataSource = null;
                }
                if (this.resources != null)
                {
                    this.resources = null;
                }
                if (this.imageCollection1 != null)
                {
                    this.imageCollection1.Dispose();
                }

                if (EmListDataSource != null)
                {
                    EmListDataSource.Clear();
                }

                if (this.barManager1 != null)
                {
                    this.barManager1.Dispose();
                }
                if (this.barbtnaddchildfloder != null)
                {
                    this.barbtnaddchildfloder.Dispose();
                }

                if (this.barbtnappendtemplate != null)
                {
                    this.barbtnappendtemplate.Dispose();
                }
                if (this.barbtnaddfloder != null)
                {
                    this.barbtnaddfloder.Dispose();
                }
                if (this.barbtndeletefloder != null)
                {
                    this.barbtndeletefloder.Dispose();
                }
                if (this.barbtnrename != null)
                {
                    this.barbtnrename.Dispose();
                }
                if (this.barbtnappendfloder != null)
                {
                    this.barbtnappendfloder.Dispose();
                }
                if (this.barbtnContraction != null)
                {
                    this.barbtnContraction.Dispose();
                }
                if (this.barbtnRefresh != null)
                {
                    this.barbtnRefresh.Dispose();
                }

                if (this.repositoryItemTextEdit1 != null)
                {
                    this.repositoryItemTextEdit1.Dispose();
                }
               
                if (this.popupMenu1 != null)
                {
                    this.popupMenu1.Dispose();
                }
                try
                {
                    DraviNix.ClientCallBack.GetInstance().UserDataSync.UserDataSyncCompleted -= new DraviNix.ClientUserDataSync.UserDataSyncCompletedHandler(UserDataSync_UserDataSyncCompleted);
                }
                catch
                {
                }

                if (disposing && (this.components != null))
                {
                    this.components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                ZalroVo.Utility.Logger.Write(ex);
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
			this.resources = new System.ComponentModel.ComponentResourceManager(typeof(MacroTemplateList));
			this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
			this.barbtnappendtemplate = new DevExpress.XtraBars.BarButtonItem();
			this.barbtnaddfloder = new DevExpress.XtraBars.BarButtonItem();
			this.barbtnaddchildfloder = new DevExpress.XtraBars.BarButtonItem();
			this.barbtndeletefloder = new DevExpress.XtraBars.BarButtonItem();
			this.barbtnrename = new DevExpress.XtraBars.BarButtonItem();
			this.barbtnappendfloder = new DevExpress.XtraBars.BarButtonItem();
			this.barbtnContraction = new DevExpress.XtraBars.BarButtonItem();
			this.barbtnRefresh = new DevExpress.XtraBars.BarButtonItem();
			this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
			this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
			this.SuspendLayout();
			// 
			// barManager1
			// 
			this.barManager1.AllowCustomization = false;
			this.barManager1.DockControls.Add(this.barDockControlTop);
			this.barManager1.DockControls.Add(this.barDockControlBottom);
			this.barManager1.DockControls.Add(this.barDockControlLeft);
			this.barManager1.DockControls.Add(this.barDockControlRight);
			this.barManager1.Form = this;
			this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barbtnappendtemplate,
            this.barbtnaddfloder,
            this.barbtnaddchildfloder,
            this.barbtndeletefloder,
            this.barbtnrename,
            this.barbtnappendfloder,
            this.barbtnContraction,
            this.barbtnRefresh});
			this.barManager1.MaxItemId = 80;
			this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1});
			// 
			// barbtnappendtemplate
			// 
			this.barbtnappendtemplate.Caption = "打开模板";
			this.barbtnappendtemplate.Id = 75;
			this.barbtnappendtemplate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barbtnappendtemplate_ItemClick);
			// 
			// barbtnaddfloder
			// 
			this.barbtnaddfloder.Caption = "新建目录";
			this.barbtnaddfloder.Id = 19;
			this.barbtnaddfloder.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BarbtnaddfloderItemClick);
			// 
			// barbtnaddchildfloder
			// 
			this.barbtnaddchildfloder.Caption = "新建子目录";
			this.barbtnaddchildfloder.Id = 18;
			this.barbtnaddchildfloder.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BarbtnaddchildfloderItemClick);
			// 
			// barbtndeletefloder
			// 
			this.barbtndeletefloder.Caption = "删除";
			this.barbtndeletefloder.Id = 20;
			this.barbtndeletefloder.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BarbtndeletefloderItemClick);
			// 
			// barbtnrename
			// 
			this.barbtnrename.Caption = "重命名";
			this.barbtnrename.Id = 22;
			this.barbtnrename.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BarbtnrenameItemClick);
			// 
			// barbtnappendfloder
			// 
			this.barbtnappendfloder.Caption = "全部展开";
			this.barbtnappendfloder.Id = 23;
			this.barbtnappendfloder.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BarbtnappendfloderItemClick);
			// 
			// barbtnContraction
			// 
			this.barbtnContraction.Caption = "全部收缩";
			this.barbtnContraction.Id = 24;
			this.barbtnContraction.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BarbtnContractionItemClick);
			// 
			// barbtnRefresh
			// 
			this.barbtnRefresh.Caption = "刷新";
			this.barbtnRefresh.Id = 25;
			this.barbtnRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BarbtnRefreshItemClick);
			// 
			// repositoryItemTextEdit1
			// 
			this.repositoryItemTextEdit1.AutoHeight = false;
			// 
			// barDockControlTop
			// 
			this.barDockControlTop.CausesValidation = false;
			this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
			this.barDockControlTop.Size = new System.Drawing.Size(277, 0);
			// 
			// barDockControlBottom
			// 
			this.barDockControlBottom.CausesValidation = false;
			this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.barDockControlBottom.Location = new System.Drawing.Point(0, 352);
			this.barDockControlBottom.Size = new System.Drawing.Size(277, 0);
			// 
			// barDockControlLeft
			// 
			this.barDockControlLeft.CausesValidation = false;
			this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
			this.barDockControlLeft.Size = new System.Drawing.Size(0, 352);
			// 
			// barDockControlRight
			// 
			this.barDockControlRight.CausesValidation = false;
			this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.barDockControlRight.Location = new System.Drawing.Point(277, 0);
			this.barDockControlRight.Size = new System.Drawing.Size(0, 352);
			// 
			// popupMenu1
			// 
			this.popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barbtnappendtemplate),
            new DevExpress.XtraBars.LinkPersistInfo(this.barbtnaddfloder, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barbtnaddchildfloder),
            new DevExpress.XtraBars.LinkPersistInfo(this.barbtndeletefloder, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barbtnrename),
            new DevExpress.XtraBars.LinkPersistInfo(this.barbtnappendfloder, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barbtnContraction),
            new DevExpress.XtraBars.LinkPersistInfo(this.barbtnRefresh, true)});
			this.popupMenu1.Manager = this.barManager1;
			this.popupMenu1.BeforePopup += new System.ComponentModel.CancelEventHandler(this.popupMenu1_BeforePopup);
			// 
			// imageCollection1
			// 
			this.imageCollection1.ImageStream = ZalroVo.Properties.Resources.Template_ImageCollection;
			this.imageCollection1.Images.SetKeyName(0, "closed.png");
			this.imageCollection1.Images.SetKeyName(1, "open.png");
			this.imageCollection1.Images.SetKeyName(2, "file.png");
			// 
			// MacroTemplateList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Controls.SetChildIndex(this.barDockControlTop, 0);
			this.Controls.SetChildIndex(this.barDockControlBottom, 0);
			this.Controls.SetChildIndex(this.barDockControlRight, 0);
			this.Controls.SetChildIndex(this.barDockControlLeft, 0);
			this.Controls.SetChildIndex(this.filterForm1, 0);
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion

     

        #region Const & Statics

        /// <summary>
        /// 绑定数据源元素
        /// </summary>
        /// <param name="treeType">树形结构类型</param>
        /// <param name="tempType">元素分类类型</param>
        private delegate void BindTempleteTreeHandel(ZalroVo.Model.Enum.MacroDataType treeType, ZalroVo.Utility.ETempleteType tempType);

        #endregion

        #region Public Properties

        /// <summary>
        /// 获取或设置当前模板树类型数据
        /// </summary>
        public ZalroVo.Model.Enum.MacroDataType TreeType
        {
            get { return this.treeType; }
            set { this.treeType = value; }
        }
        public bool IsUsePopMenu
        {
            get { return _isUsePopMenu; }
            set { _isUsePopMenu = value; }
        }
        /// <summary>
        /// 取得元素模板指标事件
        /// </summary>
        public GetTemptesFileIndicators GetIndicators 
        {
            get { return getIndicators; }
            set { getIndicators = value; }
        }

        /// <summary>
        /// DataSource 数据源
        /// </summary>
        public System.Collections.Generic.List<LanraVel.BindingType> EmListDataSource
        {
            get
            {
                return this.emListDataSource;
            }
            set
            {
                this.emListDataSource = value;
            }
        }

        #endregion  

        #region Constructors (1)

        /// <summary>
        /// Constructor
        /// </summary>
        public MacroTemplateList()
        {
            this.InitializeComponent();
            this.Load += new EventHandler(MacroTemplateList_Load);
            DraviNix.ClientCallBack.GetInstance().UserDataSync.UserDataSyncCompleted += new DraviNix.ClientUserDataSync.UserDataSyncCompletedHandler(UserDataSync_UserDataSyncCompleted);
        }

        #endregion

        #region Event Handling

        void MacroTemplateList_Load(object sender, EventArgs e)
        {
            //加载数据源,其他初始化
            this.InitProperty();
            this.treeList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.treeList.StateImageList = this.imageCollection1;
            this.treeList.GetStateImage += new DevExpress.XtraTreeList.GetStateImageEventHandler(this.treeList_GetStateImage);
            this.treeList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeList_MouseDown);
            if (IsUsePopMenu)
            {
                System.Windows.Forms.MethodInvoker mi = null;
                if (mi == null)
                {
                    mi = () => this.barManager1.SetPopupContextMenu(this, this.popupMenu1);
                }
                this.BeginInvoke(mi);
            }
        }

        void UserDataSync_UserDataSyncCompleted(string response)
        {
            try
            {
                if (response == "MacroTemplatesService")
                {
                    AsyncBindTemp(treeType, ZalroVo.Utility.ETempleteType.User);
                }
            }
            catch (Exception ex)
            {
                ZalroVo.Utility.Logger.Write(ex);
            }
        }


        void treeList_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            //重置可修改状态
            this.treeList.OptionsBehavior.Editable = false;
            this.treeList.OptionsBehavior.ShowEditorOnMouseUp = false;
            this.treeList.CloseEditor();
            if (this.IsUsePopMenu&&e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                var nodeHitInfo = this.treeList.CalcHitInfo(new System.Drawing.Point(e.X, e.Y));
                bool isNodeRow = (nodeHitInfo.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Cell);
                if (isNodeRow && !this.treeList.Selection.Contains(nodeHitInfo.Node))
                    this.treeList.FocusedNode = nodeHitInfo.Node;
            }

        }

        /// <summary>
        /// 异步绑定数据源 根据类型和模板分类  BindToTree()
        /// </summary>
        public void AsyncBindTemp(ZalroVo.Model.Enum.MacroDataType treeType, ZalroVo.Utility.ETempleteType tempType)
        {
            BindTempleteTreeHandel handel = new BindTempleteTreeHandel(BindToTree);
            handel.BeginInvoke(treeType, tempType, null, null);
        }

         /// <summary>
        /// 异步加载
        /// </summary>
        private void BindToTree(ZalroVo.Model.Enum.MacroDataType treeType, ZalroVo.Utility.ETempleteType tempType)
        {
            EmListDataSource = ZalroVo.DAL.TemplateRetriver.GetTemplateData(treeType, tempType);

            this.BeginInvoke(new System.Windows.Forms.MethodInvoker(() =>
            {
                try
                {
                    treeList.BeginUnboundLoad();   //远程加载数据时执行此操作，禁止重绘，提高速度
                    treeList.Nodes.Clear();
                    if (!_isLoad)
                    {
                        SetColumns();
                    }
                    treeList.DataSource = null;    //绑定前清空数据源
                    treeList.DataSource = EmListDataSource;  //绑定数据源 

                    _isLoad = true;
                }
                finally
                {
                    treeList.EndUnboundLoad();   //禁止重绘完成，恢复重绘

                    treeList.ExpandAll();       //展开所有节点
                }
            }));
        }


        /// <summary>
        /// 绑定列
        /// </summary>
        private void SetColumns()
        {
            try
            {
                treeList.BeginUnboundLoad();
                treeList.Columns.Clear();
                this.EmKeyFieldName = "ID";
                this.EmParentFieldName = "ParentID";
                this.EmDataMember = "Name";
                this.EmIsShowFilterBar = false;
                this.EmIsShowCheckedBox = false;
                this.EmIsShowFilterBar = false;
                this.EmIsShowCheckedBox = false;
                this.filterForm1.Visible = false;
                this.treeList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                this.treeList.Margin = new System.Windows.Forms.Padding(0);
                this.treeList.KeyFieldName = this.EmKeyFieldName;    //设置树形控件主键字段
                this.treeList.ParentFieldName = this.EmParentFieldName;  //设置树形控件父主键字段
                System.Type userType = typeof(LanraVel.BindingType);
                System.Reflection.PropertyInfo[] p = userType.GetProperties();
                DevExpress.XtraTreeList.Columns.TreeListColumn colPer = null;
                DevExpress.XtraTreeList.Columns.TreeListColumn[] colArray = new DevExpress.XtraTreeList.Columns.TreeListColumn[p.Length];
                int index = 0;
                foreach (var item in p)
                {
                    colPer = new DevExpress.XtraTreeList.Columns.TreeListColumn();
                    colPer.Name = item.Name;
                    colPer.FieldName = item.Name;
                    colPer.Caption = item.Name;
                    colPer.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String; colPer.Visible = false;
                    colPer.OptionsColumn.AllowEdit = true;
                    colArray[index] = colPer;
                    index++;
                }
                this.treeList.Columns.AddRange(colArray);
                //显示模板名称
                treeList.Columns[this.EmDataMember].Visible = true;
            }
            catch (Exception ex)
            {
                ZalroVo.Utility.Logger.Write(ex);
                throw;
            }
            finally { treeList.EndUnboundLoad(); }
        }
        public override void treeList_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            var tListNode = this.treeList.FocusedNode;  //获取焦点行节点
            if (tListNode != null)
            {
                if (GetIndicators != null)
                    GetIndicators(tListNode);//触发取得事件
            }
        }

        private void treeList_GetStateImage(object sender, DevExpress.XtraTreeList.GetStateImageEventArgs e)
        {
            //指定节点状态图片
            var cat = e.Node.GetValue("Category") as string;
            if (cat == "0")
            {
                e.NodeImageIndex = e.Node.Expanded ? 1 : 0;
            }
            else
            {
                e.NodeImageIndex = 2;
            }
        }

        /// <summary>
        /// 删除文件夹
        /// </summary>
        private void BarbtndeletefloderItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.BtnDelDirectoryClick(sender, e as EventArgs);
        }

        /// <summary>
        /// 删除文件夹
        /// </summary>
        internal void BtnDelDirectoryClick(object sender, EventArgs e)
        {
            if (this.treeList.Nodes.Count > 0)
            {
                var res = CsmDefineFloder.DoOperation(FolderOperateType.Delete, this.treeList, this.TreeType, false);
                if (res)
                {
                    AsyncBindTemp(TreeType, ZalroVo.Utility.ETempleteType.User);
                }
            }
        }

        /// <summary>
        /// 全部展开
        /// </summary>
        private void BarbtnappendfloderItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            treeList.ExpandAll();
        }

        /// <summary>
        /// 全部收缩
        /// </summary>
        private void BarbtnContractionItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            treeList.CollapseAll();
        }

        /// <summary>
        /// 刷新
        /// </summary>
        private void BarbtnRefreshItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            AsyncBindTemp(this.TreeType, ZalroVo.Utility.ETempleteType.User);
        }

        /// <summary>
        /// 创建下级目录 BarbtnaddchildfloderItemClick
        /// </summary>
        private void BarbtnaddchildfloderItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var res = CsmDefineFloder.DoOperation(FolderOperateType.New, this.treeList, this.TreeType, true);
            if (res)
                AsyncBindTemp(TreeType, ZalroVo.Utility.ETempleteType.User);
        }

        /// <summary>
        /// 右键菜单触发函数
        /// </summary>
        public void popupMenu1_BeforePopup(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (treeList.AllNodesCount > 0)
            {
                var treeListNode = treeList.FocusedNode;
                string cat = treeListNode.GetValue("Category") as string;
                bool isDirectory = (cat != null && cat.Equals("0"));
                popupMenu1.ItemLinks[3].Visible = isDirectory;
                popupMenu1.ItemLinks[1].Visible = !isDirectory;
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// 重命名文件夹 BarbtnrenameItemClick
        /// </summary>
        private void BarbtnrenameItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.treeList.OptionsBehavior.Editable = true;
            this.treeList.OptionsBehavior.ShowEditorOnMouseUp = true;
             this.treeList.ShowEditor();
            this.treeList.CellValueChanged -= new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.TreeListCellValueChanged);
            this.treeList.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.TreeListCellValueChanged);
            this.treeList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.TreeListMouseClick);
        }
        
        private void TreeListCellValueChanged(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
        {
            var list = ZalroVo.DAL.TemplateRetriver.GetTemplateData(this.TreeType, ETempleteType.User);
            var duplicate = new System.Collections.Generic.List<string>();
            try
            {

                treeList.BeginUnboundLoad();
                var tListNode = e.Node;
                var editname = e.Value as string;
                var c = e.Node.TreeList.GetDataRecordByNode(tListNode) as LanraVel.BindingType;
                if (c == null)
                {
                    return;
                }

                foreach (var item in list)
                {
                    if (item.ParentID == c.ParentID && item.Category == c.Category && item.ID != c.ID)
                    {
                        duplicate.Add(item.Name);
                    }
                }
                foreach (var item in list)
                {
                    if (item.ID == c.ID)
                    {
                        string lastchar = string.IsNullOrEmpty(editname) ? string.Empty : editname.Substring(editname.Length - 1, 1);
                        if (string.IsNullOrEmpty(editname) || editname.IndexOfAny("&|,:#$".ToCharArray()) >= 0)
                        {
                            try
                            {
                                CustomEMMessageBox.Show("文件" + (c.Entity == null ? "夹" : "") + "名称中不能包含以下字符\r\t , | # & $", CyriTo.MessageBoxFormType.OKButton);
                                e.Node["Name"] = item.Name;

                            }
                            catch (Exception ex)
                            {
                                ZalroVo.Utility.Logger.Write(ex);
                                throw;
                            }
                            finally
                            {
                                treeList.CellValueChanged -= new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.TreeListCellValueChanged);
                                treeList.OptionsBehavior.Editable = false;
                            }
                            return;
                        }
                        if (duplicate.Contains(editname))
                        {
                            try
                            {
                                CustomEMMessageBox.Show("已存在相同名称文件" + (c.Entity == null ? "夹" : ""), CyriTo.MessageBoxFormType.OKButton);
                                e.Node["Name"] = item.Name;
                            }
                            catch (Exception ex)
                            {
                                ZalroVo.Utility.Logger.Write(ex);
                                throw;
                            }
                            finally
                            {
                                treeList.CellValueChanged -= new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.TreeListCellValueChanged);
                                treeList.OptionsBehavior.Editable = false;
                            }
                            return;
                        }
                        else
                        {
                            item.Name = editname;
                        }

                    }

                }

                var hh = ZalroVo.DAL.TemplateRetriver.Serialize(list);
                System.IO.File.WriteAllText(CsmDefineFloder.TempletePath.UserTempleteConfigPath, hh);//保存用户所有的模板文件目录信息
            }
            finally
            {
                treeList.OptionsBehavior.Editable = false;
                treeList.OptionsBehavior.ShowEditorOnMouseUp = false;
               this.treeList.CloseEditor();
                list.Clear();
                duplicate.Clear();
                treeList.EndUnboundLoad();
            }
        }
        private void TreeListMouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                var fnode = treeList.FocusedNode;
                var hitinfo = treeList.CalcHitInfo(new System.Drawing.Point(e.X, e.Y));
                if (hitinfo.Node == null || (fnode != null && fnode != hitinfo.Node))
                {
                    treeList.OptionsBehavior.Editable = false;
                    treeList.OptionsBehavior.ShowEditorOnMouseUp = false;
                    this.treeList.MouseClick -= new System.Windows.Forms.MouseEventHandler(this.TreeListMouseClick);
                }
            }

        }

        /// <summary>
        /// 创建文件夹  BarbtnaddfloderItemClick
        /// </summary>
        private void BarbtnaddfloderItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.BtnAddDirectoryClick(sender, e as EventArgs);
        }

        /// <summary>
        /// 打开模板文件
        /// </summary>
        public void barbtnappendtemplate_ItemClick(object sender, EventArgs e)
        {
            this.tlMyModelMouseDoubleClick();
        }

        public void tlMyModelMouseDoubleClick()
        {
            //获取选择行          
            var tListNode = this.treeList.FocusedNode;
            if (tListNode != null)
            {
                if (GetIndicators != null)
                    GetIndicators(tListNode);//触发取得事件
            }
        }

        /// <summary>
        /// 添加目录
        /// </summary>
        internal void BtnAddDirectoryClick(object sender, EventArgs e)
        {
            treeList.Selection.Clear();
            var res = CsmDefineFloder.DoOperation(FolderOperateType.New, this.treeList, this.TreeType, false);
            if (res)
            {
                AsyncBindTemp(TreeType, ZalroVo.Utility.ETempleteType.User);
                treeList.ExpandAll();
            }
        }
           /// <summary>
        /// 打开右键菜单
        /// </summary>
        private void cv()
        {
            this.barManager1.SetPopupContextMenu( this, this.popupMenu1);
        }
        #endregion

      
    }
}

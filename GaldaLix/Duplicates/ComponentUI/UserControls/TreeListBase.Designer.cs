using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Nodes;

namespace GaldaLix.ComponentUI.UserControls
{
    /// <summary>
    /// 左侧树形视图的用户控件的基类
    /// </summary>
    public class TreeListBase : BlockControlBase
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.filterForm1 = new FilterForm();
            this.treeList = new WellaNia.XtraTreeList.EMTreeList();
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).BeginInit();
            this.SuspendLayout();
            // 
            // filterForm1
            // 
            this.filterForm1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.filterForm1.Location = new System.Drawing.Point(0, 333);
            this.filterForm1.Name = "filterForm1";
            this.filterForm1.Size = new System.Drawing.Size(244, 29);
            this.filterForm1.TabIndex = 1;
            // 
            // treeList
            // 
            this.treeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList.EMName = null;
            this.treeList.Location = new System.Drawing.Point(0, 0);
            this.treeList.Name = "treeList";
            this.treeList.OptionsBehavior.Editable = false;
            this.treeList.OptionsBehavior.PopulateServiceColumns = true;
            this.treeList.OptionsPrint.AutoWidth = false;
            this.treeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeList.OptionsView.ShowColumns = false;
            this.treeList.OptionsView.ShowHorzLines = false;
            this.treeList.OptionsView.ShowIndentAsRowStyle = true;
            this.treeList.OptionsView.ShowIndicator = false;
            this.treeList.OptionsView.ShowVertLines = false;
            this.treeList.Size = new System.Drawing.Size(244, 333);
            this.treeList.TabIndex = 2;
            this.treeList.BeforeCheckNode += new DevExpress.XtraTreeList.CheckNodeEventHandler(TreeListBeforeCheckNode);
            this.treeList.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(TreeListAfterCheckNode);
            this.treeList.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(TreeListCustomDrawNodeCell);
            this.treeList.CustomDrawNodeCheckBox += new DevExpress.XtraTreeList.CustomDrawNodeCheckBoxEventHandler(TreeListCustomDrawNodeCheckBox);
            this.treeList.MouseClick += new System.Windows.Forms.MouseEventHandler(TreeListMouseClick);
            this.treeList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(TreeListMouseDoubleClick);
            this.treeList.MouseUp += new System.Windows.Forms.MouseEventHandler(TreeListMouseUp);
            // 
            // BlockTreeListBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeList);
            this.Controls.Add(this.filterForm1);
            this.Name = "BlockTreeListBase";
            this.Size = new System.Drawing.Size(244, 362);
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        public FilterForm filterForm1;
        public WellaNia.XtraTreeList.EMTreeList treeList;

        #region 成员变量
        /// <summary>
        /// 点击数选中的节点Id
        /// </summary>
        public List<int> ListedCheckedNodeId = new List<int>();

        /// <summary>
        /// 查找的节点
        /// </summary>
        public IList<TreeListNode> SearchNodeList = new List<TreeListNode>();

        #endregion

        #region 构造函数
        public TreeListBase()
        {
            InitializeComponent();
        }
        #endregion

        #region 属性

        private DataTable emDataSource;

        /// <summary>
        /// 树数据源
        /// </summary>
        public DataTable EmDataSource
        {
            get { return emDataSource; }
            set { 
                emDataSource=value; 
            }
        }

        private string emKeyFieldName;

        /// <summary>
        /// 树表主键
        /// </summary>
        public string EmKeyFieldName
        {
            get { return emKeyFieldName; }
            set { emKeyFieldName = value; }
        }

        private string emDataMember;

        /// <summary>
        /// 数据库表名
        /// </summary>
        public string EmDataMember
        {
            get { return emDataMember; }
            set { emDataMember = value; }
        }

        private string emColumnCaption;

        /// <summary>
        /// 树的标题
        /// </summary>
        public string EmColumnCaption
        {
            get { return emColumnCaption; }
            set { emColumnCaption = value; }
        }

        private string emParentFieldName;

        /// <summary>
        /// 树表父Id
        /// </summary>
        public string EmParentFieldName
        {
            get { return emParentFieldName; }
            set { emParentFieldName = value; }
        }

        private string emKeyFieldCategory;

        /// <summary>
        /// 树的节点带下划线的字段（树的分类）
        /// </summary>
        public string EmKeyFieldCategory
        {
            get { return emKeyFieldCategory; }
            set { emKeyFieldCategory = value; }
        }

        /// <summary>
        /// 树的提示信息
        /// </summary>
        [DefaultValue("请输入:")]
        public string emFilterFormNoticeText;

        public string EmFilterFormNoticeText
        {
            get { return emFilterFormNoticeText; }
            set { emFilterFormNoticeText = value; }
        }

        /// <summary>
        /// 查询条件的TextBox是否显示
        /// </summary>
        [DefaultValue(true)]
        public bool emIsShowFilterBar;

        public bool EmIsShowFilterBar
        {
            get { return emIsShowFilterBar; }
            set { emIsShowFilterBar = value; }
        }

        /// <summary>
        /// 复选框是否显示
        /// </summary>
        [DefaultValue(false)]
        public bool emIsShowCheckedBox;

        public bool EmIsShowCheckedBox
        {
            get { return emIsShowCheckedBox; }
            set { emIsShowCheckedBox = value; }
        }

        
        /// <summary>
        /// 是否继续查找
        /// </summary>
        public bool IsContinueSearch;

        /// <summary>
        /// 查找结果的个数;
        /// </summary>
        public int SearchResultCount;
       
        #endregion

        #region 函数

        public virtual void InitProperty()
        {
           //重写 设置相应的属性
        }

        public virtual void InitControl()
        {
            //subClass 重写 初始化控件的属性
            
            //设置 树表的复选框是否可见
            treeList.OptionsView.ShowCheckBoxes = EmIsShowCheckedBox;
            //设置 复选框不使用不确定状态
            treeList.OptionsBehavior.AllowIndeterminateCheckState = false;
            
            //设置 treeList 查询的TextBox是否可见
            this.filterForm1.Visible = EmIsShowFilterBar;
            //设置 查询条件提示信息的Text
            this.filterForm1.textEdit1.Text = EmFilterFormNoticeText;
            //设置 查询文本参数
            filterForm1.FilterText = EmFilterFormNoticeText;
        }

        public virtual void InitEvents()
        {
            //重写 设置对应的控件的事件

            //子类调用 树表的查询事件
            filterForm1.OnTreeListClicked += new GaldaLix.ComponentUI.Event.TreeListCustomEvent.TreeListFilterClickEventHandle(filterForm1_OnTreeListClicked);
            //子类调用  筛选文本值改变事件
            filterForm1.OnFilterTextChanged += new GaldaLix.ComponentUI.Event.TreeListCustomEvent.FilterTextChangedEventHandle(filterForm1_OnFilterTextChanged);
        }

        private void filterForm1_OnFilterTextChanged()
        {
            //清空查询懂的节点
            this.IsContinueSearch = false;
            this.SearchNodeList.Clear();
            //重置 树表
            ResetTreeList();
            //查找结果的个数为 0
            SearchResultCount = 0;
        }

        private void filterForm1_OnTreeListClicked(string keyWords)
        {
            //按照关键字查找树表的节点，并设置相应的焦点
            SetFocusedNodeByName(treeList.Nodes, keyWords);
            
            //继续查找
            IsContinueSearch = true;
            
            //查找相应的焦点节点,并设置焦点
            SetFocusedNodeExpand();
        }

        /// <summary>
        /// 设置该节点的所有的子节点复选框状态
        /// </summary>
        /// <param name="treeListNode"></param>
        /// <param name="checkState"></param>
        public void SetCheckedChildNodes(TreeListNode treeListNode, CheckState checkState)
        {
            for (int i = 0; i < treeListNode.Nodes.Count; i++)
            {
                treeListNode.Nodes[i].CheckState = checkState;
                SetCheckedChildNodes(treeListNode.Nodes[i], checkState);
            }
        }

        /// <summary>
        /// 设置该节点的所有的父节点复选框状态
        /// </summary>
        /// <param name="treeListNode"></param>
        /// <param name="checkState"></param>
        public void SetCheckedParentNodes(TreeListNode treeListNode, CheckState checkState)
        {
            if (treeListNode.ParentNode == null) return;

            CheckState tipState = treeListNode.ParentNode.CheckState;
            for (int i = 0; i < treeListNode.ParentNode.Nodes.Count; i++)
            {
                CheckState cstate = treeListNode.ParentNode.Nodes[i].CheckState;
                if (!checkState.Equals(cstate))
                {
                    tipState = CheckState.Indeterminate;
                    break;
                }
                else
                    tipState = checkState;
            }
            treeListNode.ParentNode.CheckState = tipState;

            SetCheckedParentNodes(treeListNode.ParentNode, checkState);
        }

        /// <summary>
        /// 根据类型返回 DevExpress 的数据类型 
        /// </summary>
        /// <param name="dataColumnType"></param>
        /// <returns></returns>
        public UnboundColumnType SwitchDataColumnType(string dataColumnType)
        {
            switch (dataColumnType.ToUpper())
            {
                case "SYSTEM.INT32": return UnboundColumnType.Integer;
                case "SYSTEM.BOOLEAN": return UnboundColumnType.Boolean;
                case "SYSTEM.DECIMAL": return UnboundColumnType.Decimal;
                case "SYSTEM.DATETIME": return UnboundColumnType.DateTime;
                case "SYSTEM.OBJECT": return UnboundColumnType.Object;
            }
            return UnboundColumnType.String;
        }

        /// <summary>
        /// 收起 TreeList 的根节点
        /// </summary>
        public void ResetTreeList()
        {
            foreach (TreeListNode node in treeList.Nodes)
            {
                if (node != null)
                {
                    node.Expanded = false;
                }
            }
        }

        /// <summary>
        /// 递归向上 一级一级的展开节点
        /// </summary>
        /// <param name="node">被展开节点</param>
        internal void ExpandedNode(TreeListNode node)
        {
            //设置树表展开
            if (node != null)
            {
                node.Expanded = true;
            }

            if (node != null && node.ParentNode != null)
            {
                ExpandedNode(node.ParentNode);
            }
        }

        /// <summary>
        /// SetFocusedNode 设置树表节点的焦点
        /// </summary>
        internal void SetFocusedNodeExpand()
        {
            if (SearchNodeList.Count > 0)
            {
                TreeListNode treeNode = SearchNodeList[SearchResultCount];
                
                //递归向上 一级一级的展开节点
                ExpandedNode(treeNode);

                //设置该节点获得焦点
                treeList.SetFocusedNode(treeNode);

                //设置节点被选中
                treeNode.Selected = true;

                if (SearchResultCount + 1 == SearchNodeList.Count)
                {
                    //已经遍历完查询后的list，重新设置计数器
                    SearchResultCount = 0;
                }
                else
                {
                    SearchResultCount++;
                }

            }
        }


        /// <summary>
        /// 查询TreeList节点把符合查询条件的节点存入list
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="keyWord"></param>
        private void SetFocusedNodeByName(TreeListNodes nodes, string keyWord)
        {
            if (!IsContinueSearch)
            {
                foreach (TreeListNode node in nodes)
                {
                    if ((node["Name"] != null) && (node["Name"].ToString().IndexOf(keyWord) > -1))
                    {
                        //把符合查询的节点存入list
                        SearchNodeList.Add(node);
                        
                    }
                    if (node.HasChildren)
                    {
                        SetFocusedNodeByName(node.Nodes, keyWord);
                    }
                }
            }
        }
        /// <summary>
        /// 递归收集该节点下所有选中的子节点对应的ID
        /// </summary>
        /// <param name="parentNode"></param>
        public void GetCheckedNodeId(TreeListNode parentNode)
        {

            if (parentNode.Nodes.Count == 0)
            {
                return;
            }

            foreach (TreeListNode node in parentNode.Nodes)
            {
                if (node.CheckState == CheckState.Checked)
                {
                    DataRowView drv = treeList.GetDataRecordByNode(node) as DataRowView;
                    if (drv != null)
                    {
                        int id = (int)drv["ID"];
                        ListedCheckedNodeId.Add(id);
                    }
                }
                GetCheckedNodeId(node);

            }
        }

        /// <summary>
        /// 得到该类型列表中的数据集合
        /// </summary>
        public void GetCheckedNodes()
        {
            ListedCheckedNodeId.Clear();
            if (treeList.Nodes.Count > 0)
            {
                
                foreach (TreeListNode parentNode in treeList.Nodes)
                {
                    if (parentNode.CheckState == CheckState.Checked)
                    {
                        DataRowView drv = treeList.GetDataRecordByNode(parentNode) as DataRowView;
                        if (drv != null)
                        {
                            int id = (int)drv["ID"];
                            ListedCheckedNodeId.Add(id);
                        }
                    }

                    GetCheckedNodeId(parentNode);
                }
            }
        }

        #endregion


        #region Treelist事件
        public virtual void TreeListBeforeCheckNode(object sender, CheckNodeEventArgs e)
        {
            //事前检查
            if (Convert.ToInt64(e.Node["ParentID"]) == 0)
            {
                e.CanCheck = false;//第一级不让选择  
            }

            e.State = (e.PrevState == CheckState.Checked) ? CheckState.Unchecked : CheckState.Checked;

        }

        public virtual void TreeListAfterCheckNode(object sender, NodeEventArgs e)
        {
            SetCheckedChildNodes(e.Node, e.Node.CheckState);
            SetCheckedParentNodes(e.Node, e.Node.CheckState);
        }

        public virtual void TreeListMouseDoubleClick(object sender, MouseEventArgs e)
        {
           //重写树的MouseDoubleClick的事件
        }

        public virtual void TreeListCustomDrawNodeCheckBox(object sender, CustomDrawNodeCheckBoxEventArgs e)
        {
           
            if(e.Node["Category"].ToString()=="1")
            {
                e.Handled = true;
            }
        }

        public virtual void TreeListCustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            if (e.Node["Category"].ToString() == "1")
            {
                e.Appearance.Font = new System.Drawing.Font(e.Appearance.Font.Name, e.Appearance.Font.Size, System.Drawing.FontStyle.Bold);
            }
            else
            {
                e.Appearance.Font = new System.Drawing.Font(e.Appearance.Font.Name, e.Appearance.Font.Size, System.Drawing.FontStyle.Regular);
            }
        }

        public virtual void TreeListMouseUp(object sender, MouseEventArgs e)
        {
           //重写树的MouseUp事件
        }

        public virtual void TreeListMouseClick(object sender, MouseEventArgs e)
        {
            //重写树的MousClick事件
        }
        #endregion
    }
}

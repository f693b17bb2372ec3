/*
 * Provides a reusable user control around a DevExpress TreeList. Binding settings (key, parent,
 * display and category field names, data sources, flags) are stored as plain properties for
 * subclasses to apply in the virtual Init methods. The designer setup routes the tree's check,
 * custom-draw and mouse events to virtual handlers, so overrides replace the default behaviour. By
 * default a click toggles a node's check, is refused for nodes whose ParentID is 0, and is then
 * copied to all descendants and summarised up through the ancestors. GetCheckedNodes walks the
 * tree to collect integer IDs, and SetFocusedNodeExpand cycles through gathered search hits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Nodes;
using CyriTo;
using WellaNia.XtraEditors;
using TalreRo.SpecialCommon;
using DataRow = System.Data.DataRow;

namespace TalreRo.Controls.Items.Other
{
    /// <summary>
    /// 树形列表基类。
    /// </summary>
    public class TreeListBase : EMUserControl
    {   

        /// <summary>
        /// 要绑定的数据源.
        /// <remarks>外部设置.属性名按命名规则命名</remarks>
        /// </summary>
        private DataTable _emDataSource;
        /// <summary>
        /// 过滤要绑定的数据源.
        /// <remarks>外部设置.属性名按命名规则命名</remarks>
        /// </summary>
        private object _emFilterDataSource;
        /// <summary>
        /// 关键字字段名.
        /// </summary>
        private string _emKeyFieldName;
        /// <summary>
        /// 数据显示字段名.
        /// </summary>
        private string _emDataMember;
        /// <summary>
        /// 列名标题.属性名按命名规则命名.
        /// </summary>
        private string _emColumnCaption;
        /// <summary>
        /// 上层关键字字段名.属性名按命名规则命名.
        /// </summary>
        private string _emParentFieldName;
        /// <summary>
        /// 单位类型或科室类型字段名.属性名按命名规则命名.
        /// <para>用来区分项目组和项目</para>
        /// </summary>
        private string _emKeyFieldCategory;
        /// <summary>
        /// 过滤窗口提示文本.
        /// </summary>
        private string _emFilterFormNoticeText;
        /// <summary>
        /// 是否显示过滤栏.属性名按命名规则命名.
        /// </summary>
        private bool _emIsShowFilterBar;
        /// <summary>
        /// 是否显示复选框.属性名按命名规则命名.
        /// </summary>
        private bool _emIsShowCheckedBox;
        /// <summary>
        /// Filled by GetCheckedNodes with the integer ID of every checked node whose record is a
        /// DataRowView.
        /// </summary>
        public List<int> ListedCheckedNodeId = new List<int>();
        /// <summary>
        /// Search hits that SetFocusedNodeExpand steps through; SetFocusedNodeByName appends to it
        /// without clearing it.
        /// </summary>
        public IList<TreeListNode> SearchNodeList = new List<TreeListNode>();

        /// <summary>
        /// While true, SetFocusedNodeByName adds no hits.
        /// </summary>
        public bool IsContinueSearch = false;
        /// <summary>
        /// Index of the next hit SetFocusedNodeExpand will show; it must stay below
        /// SearchNodeList.Count.
        /// </summary>
        public int SearchResultCount = 0;

        private IContainer components;
        /// <summary>
        /// Created and configured in InitializeComponent; its events are routed to the virtual
        /// handlers of this class.
        /// </summary>
        public TreeList treeList;

        public TreeListBase()
        {
            InitializeComponent();    
        }

        #region 公共属性

        /// <summary>
        /// 要绑定的数据DataTable.
        /// </summary>
        public DataTable EmDataSource
        {
            get { return _emDataSource; }
            set { _emDataSource = value; }
        }

        /// <summary>
        /// 过滤窗口要绑定的数据源.
        /// </summary>
        public object EmFilterDataSource
        {
            get { return _emFilterDataSource; }
            set { _emFilterDataSource = value; }
        }

        /// <summary>
        /// 关键字字段名.
        /// </summary>
        public string EmKeyFieldName
        {
            get { return _emKeyFieldName; }
            set { _emKeyFieldName = value; }
        }

        /// <summary>
        /// 数据显示字段名.
        /// </summary>
        public string EmDataMember
        {
            get { return _emDataMember; }
            set { _emDataMember = value; }
        }

        /// <summary>
        /// 列名标题.属性名按命名规则命名.
        /// </summary>
        public string EmColumnCaption
        {
            get { return _emColumnCaption; }
            set { _emColumnCaption = value; }
        }

        /// <summary>
        /// 上层关键字字段名.属性名按命名规则命名.
        /// </summary>
        public string EmParentFieldName
        {
            get { return _emParentFieldName; }
            set { _emParentFieldName = value; }
        }

        /// <summary>
        /// 单位类型或科室类型字段名.属性名按命名规则命名.
        /// <para>用来区分项目组和项目</para>
        /// </summary>
        public string EmKeyFieldCategory
        {
            get { return _emKeyFieldCategory; }
            set { _emKeyFieldCategory = value; }
        }

        /// <summary>
        /// 过滤窗口提示文本.
        /// </summary>
        public string EmFilterFormNoticeText
        {
            get { return _emFilterFormNoticeText; }
            set { _emFilterFormNoticeText = value; }
        }

        /// <summary>
        /// 是否显示过滤栏.属性名按命名规则命名.
        /// </summary>
        [DefaultValue(true)]
        public bool EmIsShowFilterBar
        {
            get { return _emIsShowFilterBar; }
            set { _emIsShowFilterBar = value; }
        }

        /// <summary>
        /// 是否显示复选框.属性名按命名规则命名.
        /// </summary>
        [DefaultValue(false)]
        public bool EmIsShowCheckedBox
        {
            get { return _emIsShowCheckedBox; }
            set { _emIsShowCheckedBox = value; }
        }
        #endregion

        #region 公共方法

        /// <summary>
        /// 初始化属性的值.
        /// <remarks>各属性的在此处定义.</remarks>
        /// </summary>
        public virtual void InitProperty() { }

        /// <summary>
        /// 初始化树形列表使用时的过滤数据源.
        /// </summary>
        public virtual void InitFilterData()
        {
            GridColumn keyGridColumn = new GridColumn();
            GridColumn conGridColumn = new GridColumn();
            keyGridColumn.Caption = "gridColumn1";
            keyGridColumn.FieldName = EmKeyFieldName;
            keyGridColumn.Name = "gridColumn1";
            conGridColumn.Caption = "gridColumn2";
            conGridColumn.FieldName = EmDataMember;
            conGridColumn.Name = "gridColumn2";
            conGridColumn.Visible = true;
            conGridColumn.VisibleIndex = 1;
        }

        /// <summary>
        /// 初始化控件.
        /// </summary>
        public virtual void InitControl()
        {
            this.treeList.OptionsView.ShowCheckBoxes = this.EmIsShowCheckedBox;
            this.treeList.OptionsBehavior.AllowIndeterminateCheckState = false;
        }

        /// <summary>
        /// 初始化控件中的事件.
        /// <remarks>一般情况下不需要重写,除非你还需要添加其他事件.
        ///          事件都是通过属性来添加至初始化方法中.
        /// </remarks>
        /// </summary>
        public virtual void InitEvents()
        {
        }

        /// <summary>
        /// 设置子节点状态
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
        /// 设置父节点状态
        /// </summary>
        /// <param name="treeListNode"></param>
        /// <param name="checkState"></param>
        public void SetCheckedParentNodes(TreeListNode treeListNode, CheckState checkState)
        {
            if (treeListNode.ParentNode == null) return;
            // The loop runs at least once because the node itself is a child, so this initial
            // value is always replaced.
            CheckState state = treeListNode.ParentNode.CheckState;
            for (int i = 0; i < treeListNode.ParentNode.Nodes.Count; i++)
            {
                CheckState currState = treeListNode.ParentNode.Nodes[i].CheckState;
                if (!checkState.Equals(currState))
                {
                    state = CheckState.Indeterminate;
                    break;
                }
                state = checkState;
            }
            treeListNode.ParentNode.CheckState = state;
            SetCheckedParentNodes(treeListNode.ParentNode, checkState);
        }

        /// <summary>
        /// 将Winform系统的数据类型转换成树形控件的数据类型
        /// </summary>
        /// <param name="dataColumnType">指标元数据的指标数据类型--必填</param>
        /// <returns>数据类型</returns>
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
        /// 清除痕迹
        /// </summary>
        public void ResetTreeList()
        {
            foreach (TreeListNode node in treeList.Nodes)
            {
                if (node != null) node.Expanded = false;
            }
        }

        /// <summary>
        /// Expands the node and each of its ancestors so that the node becomes visible; null does
        /// nothing.
        /// </summary>
        internal void ExpandedNode(TreeListNode node)
        {
            if (node!= null) node.Expanded = true;
            if (node != null && node.ParentNode != null) ExpandedNode(node.ParentNode);
        }

        /// <summary>
        /// Shows the hit at SearchResultCount and then advances the index with wrap-around: with
        /// three hits, successive calls show hits 0, 1, 2, then 0 again. Does nothing when the list
        /// is empty.
        /// </summary>
        internal void SetFocusedNodeExpand()
        {
            if (SearchNodeList.Count > 0)
            {
                TreeListNode node = SearchNodeList[SearchResultCount];
                ExpandedNode(node);
                treeList.SetFocusedNode(node);
                node.Selected = true;
                if (this.SearchResultCount + 1 ==SearchNodeList.Count)
                {
                    this.SearchResultCount = 0;
                }
                else
                {
                    this.SearchResultCount += 1;
                }
            }
        }

        /// <summary>
        /// 根据名称查找节点
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="keyWord"></param>
        private void SetFocusedNodeByName(TreeListNodes nodes,string keyWord)
        {
            if(!IsContinueSearch)
            {
                foreach (TreeListNode node in nodes)
                {
                    if(node["Name"] != null && node["Name"].ToString().IndexOf(keyWord) > -1)
                    {
                        SearchNodeList.Add(node);
                    }

                    if(node.HasChildren)
                    {
                        SetFocusedNodeByName(node.Nodes, keyWord);
                    }
                }
            }
        }

        /// <summary>
        /// 获取树选中状态的节点ID
        /// </summary>
        /// <param name="parentNode"></param>
        public void GetCheckedNodeId(TreeListNode parentNode)
        {
            if(parentNode.Nodes.Count == 0)
                return;

            foreach (TreeListNode node in parentNode.Nodes)
            {
                if (node.CheckState == CheckState.Checked)
                {
                    DataRowView r = this.treeList.GetDataRecordByNode(node) as DataRowView; 
                    if(r != null)
                    {
                        int ID = (int)r["ID"];
                        this.ListedCheckedNodeId.Add(ID);
                    }
                }
                GetCheckedNodeId(node);
            }
        }

        /// <summary>
        /// 获取树选中状态的节点
        /// </summary>
        public void GetCheckedNodes()
        {
            this.ListedCheckedNodeId.Clear();
            if(treeList.Nodes.Count > 0)
            {
                foreach (TreeListNode node in treeList.Nodes)
                {
                    if (node.CheckState == CheckState.Checked)
                    {
                        DataRowView r = this.treeList.GetDataRecordByNode(node) as DataRowView;
                        if (r != null)
                        {
                            int ID = (int)r["ID"];
                            this.ListedCheckedNodeId.Add(ID);
                        }
                    }
                    GetCheckedNodeId(node);
                }
            }
        }

        //树形列表节点选中前触发事件.
        public virtual void TreeListBeforeCheckNode(object sender, CheckNodeEventArgs e)
        {
            if (Convert.ToInt64(e.Node["ParentID"]) == 0)
            {
                e.CanCheck = false;
            }
            e.State = e.PrevState == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked;
        }

        //树形列表节点选中后触发.
        public virtual void TreeListAfterCheckNode(object sender, NodeEventArgs e)
        {
            SetCheckedChildNodes(e.Node, e.Node.CheckState);
            SetCheckedParentNodes(e.Node, e.Node.CheckState);
        }

        //树形控件复选框自绘前触发.
        public virtual void TreeListCustomDrawNodeCheckBox(object sender, CustomDrawNodeCheckBoxEventArgs e)
        {
            if (e.Node["Category"].ToString() == "1")
                e.Handled = true;
        }

        //树形控件节点自绘前触发.
        public virtual void TreeListCustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            if (e.Node["Category"].ToString() == "1")
            {
                e.Appearance.Font=new Font(e.Appearance.Font.Name,e.Appearance.Font.Size,FontStyle.Bold);
                e.Appearance.ForeColor = Color.FromArgb(90, 90, 90);
            }
            else
            {
                e.Appearance.Font = new Font(e.Appearance.Font.Name, e.Appearance.Font.Size, FontStyle.Regular);
                e.Appearance.ForeColor = Color.FromArgb(90, 90, 90);
            }
        }

        #endregion

        /// <summary>
        /// 树形控件单击事件
        /// </summary>
        /// <param name="sender">树形控件</param>
        /// <param name="e">树形控件事件参数</param>
        public virtual void treeList_MouseClick(object sender, MouseEventArgs e)
        {
            
        }

        /// <summary>
        /// 树形控件双击事件
        /// </summary>
        /// <param name="sender">树形控件</param>
        /// <param name="e">树形控件事件参数</param>
        public virtual void treeList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        
        }

        /// <summary>
        /// 释放所有正在使用的资源.
        /// </summary>
        /// <param name="disposing">如果应释放托管资源,为 true；否则为 false.</param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (treeList != null)
                    this.treeList.Dispose();
                if (disposing && components != null)
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch(Exception ex)
            {
                CommonService.Log(ex);
            }
        }

        /// <summary>
        /// 树形控件鼠标抬起事件
        /// </summary>
        /// <param name="sender">树形控件</param>
        /// <param name="e">树形控件事件参数</param>
        public virtual void treeList_MouseUp(object sender, MouseEventArgs e)
        {
           
        }

        /// <summary>
        /// Every handler attached here is a virtual method of this class, so subclasses change
        /// behaviour by overriding rather than rewiring. Column headers, the indicator and grid
        /// lines are hidden, and cells are read-only.
        /// </summary>
        private void InitializeComponent()
        {
            this.treeList = new TreeList();
            ((ISupportInitialize)this.treeList).BeginInit();
            this.SuspendLayout();
            // 
            // treeList
            // 
            this.treeList.Dock = DockStyle.Fill;
            this.treeList.Location = new Point(0, 0);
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
            this.treeList.Size = new Size(277, 362);
            this.treeList.TabIndex = 2;
            this.treeList.BeforeCheckNode += new CheckNodeEventHandler(this.TreeListBeforeCheckNode);
            this.treeList.AfterCheckNode += new NodeEventHandler(this.TreeListAfterCheckNode);
            this.treeList.CustomDrawNodeCell += new CustomDrawNodeCellEventHandler(this.TreeListCustomDrawNodeCell);
            this.treeList.CustomDrawNodeCheckBox += new CustomDrawNodeCheckBoxEventHandler(this.TreeListCustomDrawNodeCheckBox);
            this.treeList.MouseClick += new MouseEventHandler(this.treeList_MouseClick);
            this.treeList.MouseDoubleClick += new MouseEventHandler(this.treeList_MouseDoubleClick);
            this.treeList.MouseUp += new MouseEventHandler(this.treeList_MouseUp);
            this.treeList.Appearance.FocusedRow.BackColor = EMColor.TreeSelectedRowBackColor;
            this.treeList.Appearance.FocusedRow.ForeColor = EMColor.TreeSelectedRowForeColor;
            this.treeList.Appearance.FocusedRow.Options.UseBackColor = true;
            this.treeList.Appearance.FocusedRow.Options.UseForeColor = true;
            this.treeList.Appearance.HideSelectionRow.BackColor = EMColor.TreeHideSelectionRowBackColor;
            this.treeList.Appearance.HideSelectionRow.Options.UseBackColor = true;
            // 
            // TreeListBase
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.treeList);
            this.DoubleBuffered = true;
            this.Name = "TreeListBase";
            this.Size = new Size(277, 362);
            ((ISupportInitialize)this.treeList).EndInit();
            this.ResumeLayout(false);
        }
    }
}

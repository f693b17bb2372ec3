/*
 * Shows a tree list with a filter bar docked beneath it, adding name search and parent/child
 * checkbox cascading. Derived controls set the Em properties, then call InitEvents to subscribe to
 * the filter bar and InitControl to apply checkbox and filter-bar settings. The tree's mouse,
 * check and draw events are wired at construction to virtual handlers that subclasses override.
 * Search state is shared by SearchNodeList, IsContinueSearch and SearchResultCount: the first
 * filter click collects matching nodes, later clicks step through them, and editing the filter
 * text clears them. GetCheckedNodes gathers checked IDs into ListedCheckedNodeId.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using GaldaLix.ComponentUI.Event;
using System;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Data;
using System.Drawing;
using DevExpress.XtraTreeList.Nodes;
using System.Collections;


namespace GaldaLix.ComponentUI.UserControls
{
    /// <summary>
    /// 带查询栏的树形列表基础控件
    /// </summary>
    public partial class WordListBase : BlockControlBase
    {
        #region 基本属性

        #region 向控件内传入的数据源

        private DataTable emDataSource;

        #endregion

        #region Key字段名称
        /// <summary>
        /// Key字段名称
        /// </summary>
        private string emKeyFieldName;

        #endregion

        /// <summary>
        /// 绑定名称
        /// </summary>
        private string emDataMember;

        /// <summary>
        /// 列标题
        /// </summary>
        private string emColumnCaption;

        /// <summary>
        /// 父节点字段名称
        /// </summary>
        private string emParentFieldName;

        /// <summary>
        /// 种类主键字段名称
        /// </summary>
        private string emKeyFieldCategory;

        #endregion

        /// <summary>
        /// 查询组件显示的文字
        /// </summary>
        [DefaultValue("请输入:")]
        public string emFilterFormNoticeText;

        /// <summary>
        /// 是否显示查询组件
        /// </summary>
        [DefaultValue(true)]
        public bool emIsShowFilterBar;

        /// <summary>
        /// 是否显示复选框
        /// </summary>
        [DefaultValue(false)]
        public bool emIsShowCheckedBox;

        #region 控件

        /// <summary>
        /// Both controls are created in InitializeComponent; the filter bar is docked at the bottom
        /// and the tree fills the rest.
        /// </summary>
        public FilterForm filterForm1;
        public WellaNia.XtraTreeList.EMTreeList treeList;

        #endregion

        /// <summary>
        /// 选中的节点
        /// </summary>
        public List<int> ListedCheckedNodeId = new List<int>();

        /// <summary>
        /// 是否继续搜索
        /// </summary>
        public bool IsContinueSearch = false;

        /// <summary>
        /// 匹配到的节点结果
        /// </summary>
        public IList<TreeListNode> SearchNodeList = new List<TreeListNode>();

        /// <summary>
        /// Index into SearchNodeList of the match that SetFocusedNodeExpand will focus next; it
        /// wraps back to 0 after the last match.
        /// </summary>
        public int SearchResultCount = 0;

        /// <summary>
        /// 构造函数
        /// </summary>
        public WordListBase()
        {
            // Builds the filter bar and tree and hooks the tree's events to the virtual handlers
            // below; the filter bar's own events are hooked only when InitEvents runs.
            InitializeComponent();
        }

        #region 属性

        /// <summary>
        /// 向控件内传入的数据源
        /// </summary>
        public DataTable EmDataSource
        {
            get{return emDataSource;}
            set{emDataSource = value;}
        }
        /// <summary>
        /// Key字段名称
        /// </summary>
        public string EmKeyFieldName
        {
            get{return emKeyFieldName;}
            set{emKeyFieldName = value;}
        }
        /// <summary>
        /// 绑定名称
        /// </summary>
        public string EmDataMember
        {
            get{return emDataMember;}
            set{emDataMember = value;}
        }
        /// <summary>
        /// 列标题
        /// </summary>
        public string EmColumnCaption
        {
            get { return emColumnCaption;}
            set{emColumnCaption = value;}
        }
        /// <summary>
        /// 父节点字段名称
        /// </summary>
        public string EmParentFieldName
        {
            get{return emParentFieldName;}
            set{emParentFieldName = value;}
        }
        /// <summary>
        /// 种类主键字段名称
        /// </summary>
        public string EmKeyFieldCategory
        {
            get{return emKeyFieldCategory;}
            set{emKeyFieldCategory = value;}
        }
        /// <summary>
        /// 查询框显示文字
        /// </summary>
        public string EmFilterFormNoticeText
        {
            get{return emFilterFormNoticeText;}
            set{emFilterFormNoticeText = value;}
        }
        /// <summary>
        /// 是否显示查询组件
        /// </summary>
        public bool EmIsShowFilterBar
        {
            get{return emIsShowFilterBar;}
            set{emIsShowFilterBar = value;}
        }
        /// <summary>
        /// 是否显示复选框
        /// </summary>
        public bool EmIsShowCheckedBox
        {
            get{return emIsShowCheckedBox;}
            set{emIsShowCheckedBox = value;}
        }

        #endregion

        /// <summary>
        /// 初始化属性
        /// </summary>
        public virtual void  InitProperty()
        {
 
        }
        
        /// <summary>
        /// 初始化控件
        /// </summary>
        public virtual void  InitControl()
        {
            // Reads the Em properties at call time, so they must already be set when InitControl
            // is called.
            this.treeList.OptionsView.ShowCheckBoxes = this.EmIsShowCheckedBox;
            // With indeterminate states disabled for clicks, a node can still become Indeterminate
            // through SetCheckedParentNodes, which assigns CheckState directly.
            this.treeList.OptionsBehavior.AllowIndeterminateCheckState = false;
            this.filterForm1.Visible = this.EmIsShowFilterBar;
            this.filterForm1.textEdit1.Text = this.EmFilterFormNoticeText;
            this.filterForm1.FilterText=this.EmFilterFormNoticeText;
        }
        /// <summary>
        /// 初始化控件事件
        /// </summary>
        public virtual void  InitEvents()
        {
            // Handlers are added, not replaced, so every call attaches one more subscription to
            // each filter event.
            this.filterForm1.OnTreeListClicked += new TreeListCustomEvent.TreeListFilterClickEventHandle(this.filterForm1_OnTreeListClicked);
            
            this.filterForm1.OnFilterTextChanged += new TreeListCustomEvent.FilterTextChangedEventHandle(this.filterForm1_OnFilterTextChanged);
        }

        /// <summary>
        /// 搜索文本改变触发事件
        /// </summary>
        private void filterForm1_OnFilterTextChanged()
        {
            //清除所有搜索结果
            this.IsContinueSearch = false;
            // Clearing the match list together with IsContinueSearch makes the next filter click
            // search again with the new text.
            this.SearchNodeList.Clear();
            //重置树控件节点样式
            this.ResetTreeList();
            // Restarts cycling at the first match of the next search.
            this.SearchResultCount = 0;
        }

        /// <summary>
        /// 搜索关键字
        /// </summary>
        /// <param name="keyWords"></param>
        private void filterForm1_OnTreeListClicked(string keyWords)
        {
            // Order matters: matches are collected while IsContinueSearch is still false, then the
            // flag is set so later clicks skip collecting and only move to the next match.
            this.SetFocusedNodeByName(this.treeList.Nodes, keyWords);
            this.IsContinueSearch = true;
            this.SetFocusedNodeExpand();
        }

        
        /// <summary>
        /// 递归方法 控制子节点选中
        /// </summary>
        /// <param name="treeListNode"></param>
        /// <param name="checkState"></param>
        public void SetCheckedChildNodes(TreeListNode treeListNode, CheckState checkState)
        {
            // Depth-first: each child is set before its own children, so the whole subtree ends up
            // with the given state.
            for (int i = 0; i < treeListNode.Nodes.Count; i++)
            {
                treeListNode.Nodes[i].CheckState = checkState;
                SetCheckedChildNodes(treeListNode.Nodes[i], checkState);
            }
        }
        /// <summary>
        /// 递归方法 控制父节点选中
        /// </summary>
        /// <param name="treeListNode"></param>
        /// <param name="checkState"></param>
        public void SetCheckedParentNodes(TreeListNode treeListNode, CheckState checkState)
        {
            // A root node has no parent to update, which also ends the climb toward the top.
            if (treeListNode.ParentNode == null) return;
            CheckState parentChecked = treeListNode.ParentNode.CheckState;

            // Compares every sibling, the node itself included, with the new state; one differing
            // sibling makes the parent Indeterminate. For example, checking one of three unchecked
            // children sets the parent to Indeterminate, while checking the last unchecked one
            // sets it to Checked.
            for (int i = 0; i < treeListNode.ParentNode.Nodes.Count; i++)
            {
                CheckState brotherChecked = treeListNode.ParentNode.Nodes[i].CheckState;
                if (!checkState.Equals(brotherChecked))
                {
                    parentChecked = System.Windows.Forms.CheckState.Indeterminate;
                    break;
                }
                else
                {
                    parentChecked = checkState;
                }
            }
            treeListNode.ParentNode.CheckState = parentChecked;
            // Passes the original state upward, so each ancestor is compared with that state
            // rather than with its updated child.
            SetCheckedParentNodes(treeListNode.ParentNode, checkState);
        }

        /// <summary>
        /// 转换数据类型 为有数据库数据类型 到 DataTable列类型的转换
        /// </summary>
        /// <param name="dataColumnType"></param>
        /// <returns></returns>
        public UnboundColumnType SwitchDataColumnType(string dataColumnType)
        {
            // Matching is on the upper-cased full type name, so case does not matter; any other
            // type, e.g. System.Int64 or System.String, falls to String.
            switch (dataColumnType.ToUpper())
            {
                case "SYSTEM.INT32":
                    return UnboundColumnType.Integer;
                case "SYSTEM.BOOLEAN":
                    return UnboundColumnType.Boolean;
                case "SYSTEM.DECIMAL":
                    return UnboundColumnType.Decimal;
                case "SYSTEM.DATETIME":
                    return UnboundColumnType.DateTime;
                case "SYSTEM.OBJECT":
                    return UnboundColumnType.Bound;
                default:
                    return UnboundColumnType.String;
            }
        }
        /// <summary>
        /// 重置树控件状态
        /// </summary>
        public void ResetTreeList()
        {
            // Iterates only the top-level nodes, so collapsing them hides deeper levels without
            // changing those levels' own Expanded flags.
            foreach (TreeListNode node in this.treeList.Nodes)
            {
                if (node!=null)
                {
                    node.Expanded = false;
                }
            }
        }
        /// <summary>
        /// 递归展开节点
        /// </summary>
        /// <param name="node"></param>
        internal void ExpandedNode(TreeListNode node)
        {
            // Expands the node and then every ancestor in turn, so a nested match becomes visible.
            if (node!=null)
            node.Expanded = true;
            if (node != null && node.ParentNode != null) 
                ExpandedNode(node.ParentNode);
        }
        /// <summary>
        /// 搜索结果树控件操作
        /// </summary>
        internal void SetFocusedNodeExpand()
        {
            // With no matches, nothing is focused and SearchResultCount stays as it is.
            if (this.SearchNodeList.Count > 0)
            {
                TreeListNode node = this.SearchNodeList[this.SearchResultCount];
                this.ExpandedNode(node);
                this.treeList.SetFocusedNode(node);
                node.Selected = true;
                // Wraps the index: with 3 matches, successive clicks focus matches 0, 1, 2 and
                // then 0 again.
                if (this.SearchResultCount + 1 == this.SearchNodeList.Count)
                {
                    this.SearchResultCount = 0;
                }
                else
                    this.SearchResultCount++;
            }
        }
        /// <summary>
        /// 搜索节点匹配字段
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="keyWord"></param>
        private void SetFocusedNodeByName(TreeListNodes nodes, string keyWord)
        {
            if (!this.IsContinueSearch)
            {
                foreach (TreeListNode node in nodes)
                {
                    // Substring match with IndexOf, which is case-sensitive; nodes whose Name
                    // value is null are not added, but their children are still searched.
                    if (node["Name"] != null && node["Name"].ToString().IndexOf(keyWord) > -1)
                    {
                        this.SearchNodeList.Add(node);
                    }
                    // Recurses into children so matches at every depth are added in tree order,
                    // each parent before its descendants.
                    if (node.HasChildren)
                        this.SetFocusedNodeByName(node.Nodes, keyWord);
                }
            }
        }
        /// <summary>
        /// 获取被选中节点
        /// </summary>
        /// <param name="parentNode"></param>
        public void GetCheckedNodeId(TreeListNode parentNode)
        {
            // Walks the subtree below parentNode only; parentNode itself is checked by the caller.
            if (parentNode.Nodes.Count == 0) return;
            foreach (TreeListNode node in parentNode.Nodes)
            {
                if (node.CheckState == CheckState.Checked)
                {
                    // Only records backed by a DataRowView contribute an ID; any other record type
                    // is skipped.
                    DataRowView drv = this.treeList.GetDataRecordByNode(node) as DataRowView;
                    if (drv != null)
                    {
                        // Expects an ID column holding an int; the cast throws for any other
                        // stored type.
                        int  id = (int)drv["ID"];
                        this.ListedCheckedNodeId.Add(id);
                    }
                        
                }
                GetCheckedNodeId(node);
            }
        }

        /// <summary>
        /// 获取被选中节点
        /// </summary>
        public void GetCheckedNodes()
        {
            // Clearing first means each call reports only the current checked set, with no
            // duplicates from earlier calls.
            this.ListedCheckedNodeId.Clear();
            if (this.treeList.Nodes.Count > 0)
            {
                foreach (TreeListNode node in this.treeList.Nodes)
                {
                    if (node.CheckState == CheckState.Checked)
                    {
                        DataRowView drv = this.treeList.GetDataRecordByNode(node) as DataRowView;
                        if (drv != null)
                        {
                            int id = (int)drv["ID"];
                            this.ListedCheckedNodeId.Add(id);
                        }
                    }
                    // Recurses whether or not the root is checked, so checked descendants of
                    // unchecked roots are included too.
                    GetCheckedNodeId(node);
                }
                
            }
        }

        /// <summary>
        /// 节点选中前事件，控制非明细节点不能被选中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void TreeListBeforeCheckNode(object sender,CheckNodeEventArgs e)
        {
            // A node whose PID is 0 cannot be checked. A null or DBNull PID counts as 0 as well,
            // and a PID that is not numeric throws.
            if(e.Node["PID"]==DBNull.Value||Convert.ToInt64(e.Node["PID"])==0)
            {
                e.CanCheck=false;
            }
            // Toggles between Checked and Unchecked only, so a click never yields Indeterminate,
            // even from an Indeterminate node, which becomes Checked.
            e.State=e.PrevState==CheckState.Checked?CheckState.Unchecked:CheckState.Checked;
        }

        /// <summary>
        /// 树状态改变后，设置该节点的所有子节点状态与其自身状态一致
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void TreeListAfterCheckNode(object sender,NodeEventArgs e)
        {
            // Children are updated first, then ancestors are recomputed from the clicked node's
            // siblings.
            SetCheckedChildNodes(e.Node,e.Node.CheckState);
            SetCheckedParentNodes(e.Node,e.Node.CheckState);
        }

        /// <summary>
        /// 树双击响应事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void TreeListMouseDoubleClick(object sender, MouseEventArgs e)
        {


        }

        /// <summary>
        /// 树自定义绘制事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void TreeListCustomDrawNodeCheckBox(object sender,CustomDrawNodeCheckBoxEventArgs e)
        {
            // Nodes whose Category is "1" have their checkbox drawing handled here without
            // painting anything, so they show no checkbox; the ToString call requires a Category
            // value on every node.
            if(e.Node["Category"].ToString()=="1")
            {
                e.Handled= true;    
            }
        }

        /// <summary>
        /// 树节单元格绘制事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void TreeListCustomDrawNodeCell(object sender,CustomDrawNodeCellEventArgs e)
        {
             if(e.Node["Category"].ToString()=="1")
             {
                 // Category "1" rows are drawn bold; every other row is reset to regular, so the
                 // font style depends only on the row's category.
                 e.Appearance.Font = new Font(e.Appearance.Font.Name,e.Appearance.Font.Size,FontStyle.Bold);
             }
             else
             {
                 e.Appearance.Font = new Font(e.Appearance.Font.Name, e.Appearance.Font.Size, FontStyle.Regular);
             }
        }

        /// <summary>
        /// 树鼠标抬起响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void TreeListMouseUp(object sender, MouseEventArgs e)
        {
            
        }

        /// <summary>
        /// 树的鼠标单击响应事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void TreeListMouseClick(object sender, MouseEventArgs e)
        {

            
        }
    }
}

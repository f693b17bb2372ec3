/*
 * Shows a tree of data rows above a filter bar and adds keyword search, cascading check boxes and
 * Category-based drawing to it. Callers set the Em* properties, then call InitControl to push them
 * into the controls and InitEvents to hook up the filter bar. The first search click gathers the
 * nodes whose Name contains the keyword into SearchNodeList, and each later click focuses the next
 * match, wrapping round; changing the filter text clears that list. Ticking a node copies its
 * state to its descendants and recomputes its ancestors, and GetCheckedNodes collects the integer
 * ID of checked rows into ListedCheckedNodeId.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using WellaNia.SignleDoc;
using WellaNia.XtraTreeList;
using GaldaLix.ComponentUI.Event;
using BrisaTia;
using BrisaTia.SignleDoc;

namespace GaldaLix.ComponentUI.UserControls
{
    public partial class WordListBase : BlockControlBase
    {
        /// <summary>
        /// DefaultValue only tells the designer which value need not be serialized; the field
        /// itself starts as null until EmFilterFormNoticeText is set.
        /// </summary>
        [System.ComponentModel.DefaultValue("请输入:")]
        public string emFilterFormNoticeText = null;
        /// <summary>
        /// Starts false, so the filter bar is hidden by InitControl unless EmIsShowFilterBar is set
        /// to true first.
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        public bool emIsShowFilterBar;
        [System.ComponentModel.DefaultValue(false)]
        public bool emIsShowCheckedBox = false;
        private DataTable emDataSource = null;
        private string emKeyFieldName = null;
        private string emDataMember = null;
        private string emColumnCaption = null;
        private string emParentFieldName = null;
        private string emKeyFieldCategory = null;
        /// <summary>
        /// True once a search has gathered its matches; while true, further search clicks only step
        /// through SearchNodeList instead of searching again.
        /// </summary>
        public bool IsContinueSearch = false;
        /// <summary>
        /// Index in SearchNodeList of the match the next search click will focus, not a count of
        /// results.
        /// </summary>
        public int SearchResultCount = 0;
        /// <summary>
        /// Refilled from scratch by GetCheckedNodes; GetCheckedNodeId only appends to it.
        /// </summary>
        public List<int> ListedCheckedNodeId = new List<int>();
        public IList<TreeListNode> SearchNodeList = new List<TreeListNode>();

        /// <summary>
        /// InitializeComponent wires the tree list's mouse, check and draw events, but the filter
        /// bar events stay unhooked until InitEvents runs.
        /// </summary>
        public WordListBase()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 数据源
        /// </summary>
        public DataTable EmDataSource
        {
            get { return emDataSource; }
            set { this.emDataSource = value; }
        }

        /// <summary>
        /// 键名
        /// </summary>
        public string EmKeyFieldName
        {
            get { return emKeyFieldName; }
            set { this.emKeyFieldName = value; }
        }

        /// <summary>
        /// 显示的字段名
        /// </summary>
        public string EmDataMember
        {
            get { return emDataMember; }
            set { this.emDataMember = value; }
        }

        /// <summary>
        /// 字段名的中文名称
        /// </summary>
        public string EmColumnCaption
        {
            get { return emColumnCaption; }
            set { this.emColumnCaption = value; }
        }

        /// <summary>
        /// 父节点字段名
        /// </summary>
        public string EmParentFieldName
        {
            get { return emParentFieldName; }
            set { this.emParentFieldName = value; }
        }

        /// <summary>
        /// 过滤字段名
        /// </summary>
        public string EmKeyFieldCategory
        {
            get { return emKeyFieldCategory; }
            set { this.emKeyFieldCategory = value; }
        }
        /// <summary>
        /// 搜索的提示文字
        /// </summary>
        public string EmFilterFormNoticeText
        {
            get { return emFilterFormNoticeText; }
            set { this.emFilterFormNoticeText = value; }
        }
        /// <summary>
        /// 是否启用搜索
        /// </summary>
        public bool EmIsShowFilterBar
        {
            get { return emIsShowFilterBar; }
            set { this.emIsShowFilterBar = value; }
        }
        /// <summary>
        /// 是否显示复选框
        /// </summary>
        public bool EmIsShowCheckedBox
        {
            get { return emIsShowCheckedBox; }
            set { this.emIsShowCheckedBox = value; }
        }

        /// <summary>
        /// 初始化公共属性
        /// </summary>
        public virtual void InitProperty()
        {

        }
        /// <summary>
        /// 初始化控件
        /// </summary>
        public virtual void InitControl()
        {
            // Reads the Em* properties once, so they must be set before this call; later changes
            // are not applied to the controls.
            this.treeList.OptionsView.ShowCheckBoxes = EmIsShowCheckedBox;
            this.treeList.OptionsBehavior.AllowIndeterminateCheckState = false;
            this.filterForm1.Visible = EmIsShowFilterBar;
            this.filterForm1.textEdit1.Text = EmFilterFormNoticeText;
            this.filterForm1.FilterText = EmFilterFormNoticeText;
        }
        /// <summary>
        /// 初始化事件
        /// </summary>
        public virtual void InitEvents()
        {
            // Each call adds another subscription, so calling InitEvents twice would run both
            // handlers twice per event.
            this.filterForm1.OnTreeListClicked += new TreeListCustomEvent.TreeListFilterClickEventHandle(filterForm1_OnTreeListClicked);
            this.filterForm1.OnFilterTextChanged += new TreeListCustomEvent.FilterTextChangedEventHandle(filterForm1_OnFilterTextChanged);
        }

        /// <summary>
        /// 搜索的文本改变之后，搜索的结果树节点集合清空
        /// </summary>
        void filterForm1_OnFilterTextChanged()
        {
            // Clearing the flag and the match list makes the next search click search again with
            // the new text; SearchResultCount returns to the first match.
            this.IsContinueSearch = false;
            this.SearchNodeList.Clear();
            // Collapses the tree so matches opened by the earlier search are hidden again.
            ResetTreeList();
            this.SearchResultCount = 0;
        }

        /// <summary>
        /// 搜索按钮事件
        /// </summary>
        /// <param name="KeyWords"></param>
        void filterForm1_OnTreeListClicked(string KeyWords)
        {
            // Matches must be gathered before IsContinueSearch is set, since SetFocusedNodeByName
            // does nothing once it is true. Example: first click with "ab" fills the list and
            // focuses match 0; the second click skips the search and focuses match 1.
            SetFocusedNodeByName(treeList.Nodes, KeyWords);
            IsContinueSearch = true;
            SetFocusedNodeExpand();
        }

        /// <summary>
        /// 递归选择子节点
        /// </summary>
        /// <param name="treeListNode"></param>
        public void SetCheckedChildNodes(TreeListNode treeListNode, CheckState checkState)
        {
            // Sets each child, then recurses, so every descendant at any depth ends up with the
            // same state as the ticked node.
            for (int i = 0; i < treeListNode.Nodes.Count; i++)
            {
                treeListNode.Nodes[i].CheckState = checkState;
                SetCheckedChildNodes(treeListNode.Nodes[i], checkState);
            }
        }

        /// <summary>
        /// 递归选择父节点
        /// </summary>
        /// <param name="treeListNode"></param>
        public void SetCheckedParentNodes(TreeListNode treeListNode, CheckState checkState)
        {
            if (treeListNode.ParentNode == null)
                return;
            // The node itself is among its parent's children, so the loop below always runs and
            // overwrites this starting value.
            CheckState state = treeListNode.ParentNode.CheckState;
            for (int i = 0; i < treeListNode.ParentNode.Nodes.Count; i++)
            {
                CheckState currentState = (CheckState)treeListNode.ParentNode.Nodes[i].CheckState;
                // One sibling that differs from the new state makes the parent Indeterminate; only
                // when all siblings match does the parent take that state.
                if (!checkState.Equals(currentState))
                {
                    state = CheckState.Indeterminate;
                    break;
                }
                else
                    state = checkState;
            }
            treeListNode.ParentNode.CheckState = state;

            // Recurses with the original state, not the parent's result. Example: ticking A while
            // sibling B is unchecked makes the parent Indeterminate; that parent then differs from
            // Checked, so the grandparent becomes Indeterminate too.
            SetCheckedParentNodes(treeListNode.ParentNode, checkState);
        }
        /// <summary>
        /// 数据类型转换
        /// </summary>
        /// <param name="dataColumnType"></param>
        /// <returns></returns>
        public DevExpress.XtraTreeList.Data.UnboundColumnType SwitchDataColumnType(string dataColumnType)
        {
            // ToUpper makes the match case-insensitive on the full type name. Example:
            // "System.Int32" gives Integer, while "System.Int64" or "System.String" falls to
            // String. A null argument throws.
            switch (dataColumnType.ToUpper())
            {
                case "SYSTEM.INT32":
                    return DevExpress.XtraTreeList.Data.UnboundColumnType.Integer;
                case "SYSTEM.BOOLEAN":
                    return DevExpress.XtraTreeList.Data.UnboundColumnType.Boolean;
                case "SYSTEM.DECIMAL":
                    return DevExpress.XtraTreeList.Data.UnboundColumnType.Decimal;
                case "SYSTEM.DATETIME":
                    return DevExpress.XtraTreeList.Data.UnboundColumnType.DateTime;
                case "SYSTEM.OBJECT":
                    return DevExpress.XtraTreeList.Data.UnboundColumnType.Object;
                default:
                    return DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            }
        }
        /// <summary>
        /// 重置树菜单，全部设为不可见
        /// </summary>
        public void ResetTreeList()
        {
            // Walks only the root collection, so only top-level nodes are collapsed; deeper nodes
            // keep their Expanded flag but are hidden under their collapsed roots.
            foreach (TreeListNode node in treeList.Nodes)
            {
                if (null != node)
                {
                    node.Expanded = false;
                }
            }
        }
        /// <summary>
        /// 展开树菜单节点
        /// </summary>
        /// <param name="node"></param>
        internal void ExpandedNode(TreeListNode node)
        {
            // Expands the node and then every ancestor up to the root, so a deeply nested match
            // becomes visible.
            if (null != node)
            {
                node.Expanded = true;
            }
            if (null != node && null != node.ParentNode)
            {
                ExpandedNode(node.ParentNode);
            }
        }
        /// <summary>
        /// 设置聚焦节点,并展开树菜单节点
        /// </summary>
        internal void SetFocusedNodeExpand()
        {
            if (SearchNodeList.Count > 0)
            {
                // Focuses, expands and selects the current match, then moves the index on. With
                // three matches, clicks show 0, 1, 2, then 0 again.
                TreeListNode curNode = SearchNodeList[SearchResultCount];
                ///展开树
                ExpandedNode(curNode);
                ///聚焦
                treeList.SetFocusedNode(curNode);
                ///选中
                curNode.Selected = true;
                if (SearchResultCount + 1 == SearchNodeList.Count)
                {
                    SearchResultCount = 0;
                }
                else
                {
                    SearchResultCount++;
                }
            }
        }
        /// <summary>
        /// 匹配树菜单节点
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="keyWord"></param>
        /// <returns></returns>
        private void SetFocusedNodeByName(TreeListNodes nodes, string keyWord)
        {
            // Visits nodes depth-first, a parent before its children, so SearchNodeList holds
            // matches in tree order; children are searched even when their parent does not match.
            if (!IsContinueSearch)
            {
                foreach (TreeListNode node in nodes)
                {
                    // IndexOf is case-sensitive, nodes with a null Name are skipped, and an empty
                    // keyword matches every node that has a Name.
                    if (null != node["Name"] && node["Name"].ToString().IndexOf(keyWord) > -1)
                    {
                        //匹配后的树节点加入到列表中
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
        /// 得到选中的节点Id
        /// </summary>
        /// <param name="parentNode"></param>
        public void GetCheckedNodeId(TreeListNode parentNode)
        {
            // For a node without children, the loop below would not run anyway, so this return
            // only ends the recursion early.
            if(parentNode.Nodes.Count==0)
            {
                return;
            }
            foreach (TreeListNode node in parentNode.Nodes)
            {
                if (node.CheckState == CheckState.Checked)
                {
                    DataRowView dataRow = this.treeList.GetDataRecordByNode(node) as DataRowView;
                    if (null != dataRow)
                    {
                        // The ID column must hold a boxed int; any other type, or DBNull, makes
                        // this cast throw.
                        int id = (int)dataRow["ID"];
                        ListedCheckedNodeId.Add(id);

                    }
                }
                // Recurses into every child whether or not it is checked, so a checked node below
                // an unchecked parent is still collected.
                this.GetCheckedNodeId(node);
            }

        }

        /// <summary>
        /// 得到已经选中的节点列表
        /// </summary>
        public void GetCheckedNodes()
        {

            // Root nodes are tested here and GetCheckedNodeId tests their descendants, so each
            // checked node is added once.
            ListedCheckedNodeId.Clear();
            if (this.treeList.Nodes.Count > 0)
            {
                foreach (TreeListNode node in this.treeList.Nodes)
                {
                    if (node.CheckState == CheckState.Checked)
                    {
                        DataRowView dataRow = this.treeList.GetDataRecordByNode(node) as DataRowView;
                        if (null != dataRow)
                        {
                            int id = (int)dataRow["ID"];
                            ListedCheckedNodeId.Add(id);

                        }
                    }
                    this.GetCheckedNodeId(node);
                }
            }
        }
        public virtual void TreeListBeforeCheckNode(object sender, CheckNodeEventArgs e)
        {
            // Rows whose PID is 0 are top-level and cannot be ticked. A DBNull PID is treated
            // as 0, so those rows are locked too.
            if (e.Node["PID"] == DBNull.Value || Convert.ToInt64(e.Node["PID"]) == 0)
            {
                e.CanCheck = false;
            }
            // The state is flipped between Checked and Unchecked, so a user click never produces
            // Indeterminate.
            e.State = e.PrevState == CheckState.Checked
                ? CheckState.Unchecked
                : CheckState.Checked;
        }

        public virtual void TreeListAfterCheckNode(object sender, NodeEventArgs e)
        {

            // Children are set before parents are recomputed, so the sibling comparison in
            // SetCheckedParentNodes uses the new state.
            this.SetCheckedChildNodes(e.Node, e.Node.CheckState);
            this.SetCheckedParentNodes(e.Node, e.Node.CheckState);
        }

        public virtual void TreeListMouseDoubleClick(object sender, MouseEventArgs e)
        {
           
        }

        public virtual void TreeListCustomDrawNodeCheckBox(object sender, CustomDrawNodeCheckBoxEventArgs e)
        {
            // Marking the event handled stops the default painting, so rows with Category "1" show
            // no check box.
            if (e.Node["Category"].ToString() == "1")
            {
                e.Handled = true;
            }
        }

        public virtual void TreeListCustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            // A new Font is built on each draw, keeping the current face and size; only the style
            // changes, bold for Category "1" and regular for the rest.
            if (e.Node["Category"].ToString() == "1")
            {
                e.Appearance.Font = new Font(e.Appearance.Font.Name, e.Appearance.Font.Size, FontStyle.Bold);
            }
            else
            {
                e.Appearance.Font = new Font(e.Appearance.Font.Name, e.Appearance.Font.Size, FontStyle.Regular);
            }
        }

        public virtual void TreeListMouseUp(object sender, MouseEventArgs e)
        {

        }

        public virtual void TreeListMouseClick(object sender, MouseEventArgs e)
        {
           
        }

    }
}

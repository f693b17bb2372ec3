/*
 * A tree list user control with a filter bar that searches nodes by name and cascades checkbox
 * state through the tree. Changing the filter text collapses the root nodes and clears earlier
 * matches. The first filter click collects every node whose "Name" contains the keyword, and each
 * later click focuses and expands the next match, wrapping back to the first. Checking a node
 * copies its state to all descendants and recalculates each ancestor, and GetCheckedNodes collects
 * the "ID" value of every checked node. The constructor only builds the designer layout, so
 * InitControl and InitEvents must be called afterwards for the Em settings and filter handlers to
 * take effect.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Nodes;
using GaldaLix.ComponentUI.Event;
namespace GaldaLix.ComponentUI.UserControls
{
    public partial class TreeListBase : BlockControlBase
    {
        #region 构造器之前的公共属性

        private DataTable emDataSource;//树状列表绑定使用的DataTable
        public DataTable EmDataSource
        {
            get { return emDataSource; }
            set { emDataSource = value; }
        }

        private string emKeyFieldName;

        public string EmKeyFieldName
        {
            get { return emKeyFieldName; }
            set { emKeyFieldName = value; }
        }

        private string emDataMember;

        public string EmDataMember
        {
            get { return emDataMember; }
            set { emDataMember = value; }
        }
        private string emColumnCaption;

        public string EmColumnCaption
        {
            get { return emColumnCaption; }
            set { emColumnCaption = value; }
        }

        private string emParentFieldName;

        public string EmParentFieldName
        {
            get { return emParentFieldName; }
            set { emParentFieldName = value; }
        }

        private string emKeyFieldCategory;
        public string EmKeyFieldCategory
        {
            get { return emKeyFieldCategory; }
            set { emKeyFieldCategory = value; }
        }
        #endregion

        /// <summary>
        /// DefaultValue only tells the designer which value needs no serialization; it does not set
        /// the field, so the notice text starts null and both flags start false until assigned.
        /// </summary>
        [System.ComponentModel.DefaultValue("请输入:")]
        public string emFilterFormNoticeText;
        [System.ComponentModel.DefaultValue(true)]
        public bool emIsShowFilterBar;

        [System.ComponentModel.DefaultValue(false)]
        public bool emIsShowCheckedBox;

        public FilterForm filterForm1;
        public WellaNia.XtraTreeList.EMTreeList treeList;

       

        #region 构造函数
        /// <summary>
        /// Only the designer layout is built here; the checkbox, filter bar and event setup happen
        /// in InitControl and InitEvents.
        /// </summary>
        public TreeListBase()
        {
            InitializeComponent();
        }
        #endregion

        #region 设计期所有属性
        public string EmFilterFormNoticeText
        {
            get { return emFilterFormNoticeText; }
            set { emFilterFormNoticeText = value; }
        }
        public bool EmIsShowFilterBar
        {
            get { return emIsShowFilterBar; }
            set { emIsShowFilterBar = value; }
        }


        public bool EmIsShowCheckedBox
        {
            get { return emIsShowCheckedBox; }
            set { emIsShowCheckedBox = value; }
        }
        #endregion

        #region 初始化

        public virtual void InitProperty()
        {
        }

        /// <summary>
        /// The Em properties are read once, when this runs, so they must be set beforehand, and
        /// later changes are not reapplied. Turning off the indeterminate state limits user clicks
        /// to two states, while SetCheckedParentNodes can still assign Indeterminate in code.
        /// </summary>
        public virtual void InitControl()
        {
            //初始化复选框的显示属性
            treeList.OptionsView.ShowCheckBoxes = EmIsShowCheckedBox;
            treeList.OptionsBehavior.AllowIndeterminateCheckState = false;
            filterForm1.Visible = EmIsShowFilterBar;
            filterForm1.textEdit1.Text = EmFilterFormNoticeText;
            filterForm1.FilterText = EmFilterFormNoticeText;
        }

        /// <summary>
        /// Each call adds another subscription, so calling this twice makes every filter event run
        /// its handler twice.
        /// </summary>
        public virtual void InitEvents()
        {
            filterForm1.OnTreeListClicked += new TreeListCustomEvent.TreeListFilterClickEventHandle(filterForm1_OnTreeListClicked);
            filterForm1.OnFilterTextChanged += new TreeListCustomEvent.FilterTextChangedEventHandle(filterForm1_OnFilterTextChanged);
        }

        #endregion

        #region  清除多次查询出的结果

        /// <summary>
        /// Resetting IsContinueSearch makes the next filter click collect matches again for the new
        /// text instead of cycling through matches for the old one.
        /// </summary>
        void filterForm1_OnFilterTextChanged()
        {
            IsContinueSearch = false;
            SearchNodeList.Clear();
            ResetTreeList();
            SearchResultCount = 0;
        }
        #endregion

        #region 统一处理查询

        /// <summary>
        /// On the first click IsContinueSearch is still false, so matches are collected. Setting it
        /// true afterwards makes later clicks skip collection and only advance through
        /// SearchNodeList.
        /// </summary>
        void filterForm1_OnTreeListClicked(string keyWords)
        {
            SetFocusedNodeByName(treeList.Nodes, keyWords);
            IsContinueSearch = true;
            SetFocusedNodeExpand();
        }
        #endregion

        #region 选中时子级与父级节点的状态

        /// <summary>
        /// 设置选择节点的子节点状态 
        /// </summary>
        /// <param name="treeListNode">节点</param>
        /// <param name="checkState">状态</param>
        public void SetCheckedChildNodes(TreeListNode treeListNode, CheckState checkState)
        {
            // Depth-first recursion: every descendant, not just direct children, receives the same
            // state.
            for (int i = 0; i < treeListNode.Nodes.Count; i++)
            {
                treeListNode.Nodes[i].CheckState = checkState;
                SetCheckedChildNodes(treeListNode.Nodes[i], checkState);
            }
        }
        /// <summary>
        /// 设置选择节点的父节点状态
        /// </summary>
        /// <param name="treeListNode">节点</param>
        /// <param name="checkState">状态</param>
        public void SetCheckedParentNodes(TreeListNode treeListNode, CheckState checkState)
        {
            // Walks up to the root. The parent becomes checkState only if all of its children
            // match it, otherwise Indeterminate. Example: children A Checked and B Unchecked,
            // called with Checked, gives Indeterminate. The recursion passes the original
            // checkState, not the parent's new state, so an Indeterminate parent makes the
            // grandparent Indeterminate too.
            if (treeListNode.ParentNode == null)
                return;
            CheckState state = treeListNode.ParentNode.CheckState;
            for (int i = 0; i < treeListNode.ParentNode.Nodes.Count; i++)
            {
                CheckState currentstate = treeListNode.ParentNode.Nodes[i].CheckState;
                if (!checkState.Equals(currentstate))
                {
                    state = CheckState.Indeterminate;
                    break;
                }
                state = checkState;
            }
            treeListNode.ParentNode.CheckState = state;
            SetCheckedParentNodes(treeListNode.ParentNode, checkState);
        }
        #endregion
        #region 其他

        /// <summary>
        /// 将DataTable的列类型转换为DevExpressTreeList列类型
        /// </summary>
        /// <param name="dataColumnType">DataTable中每个字段的数据类型</param>
        /// <returns>DevExpressTreeList列类型</returns>
        public UnboundColumnType SwitchDataColumnType(string dataColumnType)
        {
            // ToUpper makes the match case-insensitive on full type names such as "System.Int32".
            // Any other type, for example System.Int64 or System.Double, falls through to String.
            // A null argument throws.
            switch (dataColumnType.ToUpper())
            {
                case "SYSTEM.INT32":
                    return UnboundColumnType.Integer;//整型
                case "SYSTEM.BOOLEAN":
                    return UnboundColumnType.Boolean;//布尔型
                case "SYSTEM.DECIMAL":
                    return UnboundColumnType.Decimal;//十进制数
                case "SYSTEM.DATETIME":
                    return UnboundColumnType.DateTime;//日期类型
                case "SYSTEM.OBJECT":
                    return UnboundColumnType.Object;//对象类型
                default:
                    return UnboundColumnType.String;//字符串类型
            }
        }

        /// <summary>
        /// 清空查询
        /// </summary>
        public void ResetTreeList()
        {
            // Only root-level nodes are collapsed; deeper nodes keep their Expanded flag but are
            // hidden under their collapsed roots.
            foreach (TreeListNode node in treeList.Nodes)
            {
                if (node != null)
                {
                    node.Expanded = false;
                }
            }
        }
        #endregion


        #region 定位Node的处理

        /// <summary>
        /// Expands the node and then each ancestor up to the root, so the node becomes visible
        /// however deep it is.
        /// </summary>
        internal void ExpandedNode(TreeListNode node)
        {
            if (node != null) node.Expanded = true;
            if (node != null && node.ParentNode != null) ExpandedNode(node.ParentNode);
        }

        /// <summary>
        /// 定位树的展开与选中
        /// </summary>
        internal void SetFocusedNodeExpand()
        {
            // SearchResultCount is the index of the match to show next. With three matches,
            // successive calls show indexes 0, 1, 2 and then 0 again. An empty list does nothing.
            if (SearchNodeList.Count > 0)
            {
                TreeListNode node = SearchNodeList[SearchResultCount] as TreeListNode;
                ExpandedNode(node);
                treeList.SetFocusedNode(node);
                node.Selected = true;
                if (SearchResultCount + 1 == SearchNodeList.Count)
                {
                    SearchResultCount = 0;
                }
                else
                    SearchResultCount++;
            }
        }

        /// <summary>
        /// Pre-order traversal, so matches are listed in displayed tree order. The IndexOf(string)
        /// overload is case- and culture-sensitive. An empty keyword matches every node whose Name
        /// is not null, and a null keyword throws.
        /// </summary>
        private void SetFocusedNodeByName(TreeListNodes nodes, string keyWord)
        {
            if (!IsContinueSearch)
            {
                foreach (TreeListNode node in nodes)
                {
                    if (node["Name"] != null && node["Name"].ToString().IndexOf(keyWord) > -1)
                    {
                        SearchNodeList.Add(node);
                    }
                    if (node.HasChildren) SetFocusedNodeByName(node.Nodes, keyWord);
                }
            }
        }

        //用于自动记录查询次数
        public bool IsContinueSearch = false;

        /// <summary>
        /// SearchNodeList is filled only while IsContinueSearch is false and cleared only by the
        /// filter-text handler.
        /// </summary>
        public IList<TreeListNode> SearchNodeList = new List<TreeListNode>();
        public int SearchResultCount = 0;

        #endregion

        #region 获取被选中节点处理
        /// <summary>
        /// Accumulates IDs. GetCheckedNodeId never clears it, so only GetCheckedNodes gives a fresh
        /// result.
        /// </summary>
        public List<int> ListedCheckedNodeId = new List<int>();
        /// <summary>
        /// Visits all descendants of parentNode but not parentNode itself; the caller handles the
        /// roots. Unchecked and Indeterminate nodes are still descended into, so checked nodes
        /// under them are found.
        /// </summary>
        public void GetCheckedNodeId(TreeListNode parentNode)
        {
            if (parentNode.Nodes.Count == 0)
                return;
            foreach (TreeListNode node in parentNode.Nodes)
            {
                if (node.CheckState == CheckState.Checked)
                {
                    DataRowView record = treeList.GetDataRecordByNode(node) as DataRowView;
                    if (record != null)
                    {
                        // The unboxing cast requires the ID column to hold an Int32 exactly; any
                        // other numeric type throws InvalidCastException. Nodes whose record is
                        // not a DataRowView are skipped.
                        int ID = (int)record["ID"];
                        ListedCheckedNodeId.Add(ID);
                    }
                }
                GetCheckedNodeId(node);
            }
        }

        //得到所有选中节点
        public void GetCheckedNodes()
        {
            ListedCheckedNodeId.Clear();
            // Roots are tested here, and GetCheckedNodeId covers their descendants, so each node
            // is examined once.
            if (treeList.Nodes.Count > 0)
            {
                foreach (TreeListNode node in this.treeList.Nodes)
                {
                    if (node.CheckState == CheckState.Checked)
                    {
                        DataRowView record = treeList.GetDataRecordByNode(node) as DataRowView;
                        if (record != null)
                        {
                            int ID = (int)record["ID"];
                            ListedCheckedNodeId.Add(ID);
                        }
                    }
                    GetCheckedNodeId(node);
                }
            }
        }
        #endregion

        #region 树形列表操作事件处理
        /// <summary>
        /// 设置选中状态
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件源参数</param>
        public virtual void TreeListBeforeCheckNode(object sender, CheckNodeEventArgs e)
        {
            //ParentID为0的根类别节点不可选中
            if (Convert.ToInt64(e.Node["ParentID"]) == 0)
            {
                // CanCheck false blocks the change for root categories even though the next
                // statement still computes a toggled state.
                e.CanCheck = false;
            }
            //设定节点CheckBox的选择状态
            e.State = e.PrevState == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked;

        }
        /// <summary>
        /// 设置子级选中状态
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件源参数</param>
        public virtual void TreeListAfterCheckNode(object sender, NodeEventArgs e)
        {
            // Descendants are set first and then ancestors are recalculated from the node's final
            // state.
            SetCheckedChildNodes(e.Node, e.Node.CheckState);
            SetCheckedParentNodes(e.Node, e.Node.CheckState);
        }

        /// <summary>
        /// 树形列表鼠标双击事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">鼠标事件参数</param>
        public virtual void TreeListMouseDoubleClick(object sender, MouseEventArgs e)
        {
            
        }
        /// <summary>
        /// 绘制复选框样式从新设置
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件源参数</param>
        public virtual void TreeListCustomDrawNodeCheckBox(object sender, CustomDrawNodeCheckBoxEventArgs e)
        {
            // Setting Handled suppresses the default checkbox painting, so Category "1" rows show
            // no checkbox. The value is compared as text, so both an integer 1 and the string "1"
            // match. A null Category throws.
            if (e.Node["Category"].ToString() == "1")
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// 格式化文字状态
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件源参数</param>
        public virtual void TreeListCustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            // Category "1" rows are drawn bold and all others regular, keeping the original font
            // name and size.
            if (e.Node["Category"].ToString() == "1")
            {
                e.Appearance.Font = new Font(e.Appearance.Font.Name, e.Appearance.Font.Size, FontStyle.Bold);
            }
            else
            {
                e.Appearance.Font = new Font(e.Appearance.Font.Name, e.Appearance.Font.Size, FontStyle.Regular);
            }
        }
        #region 鼠标操作属性
        /// <summary>
        /// Empty virtual hooks, already wired by the designer, for subclasses to override.
        /// </summary>
        public virtual void TreeListMouseUp(object sender, MouseEventArgs e)
        {
            
        }
        public virtual void TreeListMouseClick(object sender, MouseEventArgs e)
        {
           
        }
        #endregion
        #endregion
    }
}

/*
 * Builds and manages a category and indicator tree inside a three-state tree control, from a
 * DataTable whose rows link to their parent through PCATEGORYCODE matching the parent's
 * CategoryCode. The table is loaded once into a static field shared by every instance. Its
 * ORDERNUM column is rewritten as an integer so sorting is numeric, and root rows with parent code
 * '0' are expanded recursively into TreeNodes. Each node's Tag holds a five-slot object array
 * whose last slot is a per-instance running number, which FindNodeByIndex and NodeFocusedStyle use
 * to tell nodes apart. Mouse and check events from the tree update CurrentSelectedNode and are
 * then forwarded through this control's own public events.
 */
using GalraNix.Entity;
using GalraNix.Helper;
using System;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GaldaLix.ComponentUI.UserControls
{
    public partial class Control_IndicatorTreeList : UserControl
    {
        /// <summary>
        /// Shared by all instances; here it is used only for string-to-int conversion and for the
        /// third entry of the category expression array.
        /// </summary>
        private static CommonCalculation calculation = new CommonCalculation("指标树IndicatorTreeList");

        /// <summary>
        /// When true, SetNodeTag also records each indicator node in dic_IndicatorExress as the
        /// tree is built, so it has to be set before binding.
        /// </summary>
        private bool isLoadExpress;

        public bool IsLoadExpress
        {
            get { return isLoadExpress; }
            set { isLoadExpress = value; }
        }

        /// <summary>
        /// Updated by the click, double-click and check handlers and by NodeFocusedStyle; null
        /// until one of them runs.
        /// </summary>
        private TreeNode currentSelectedNode;

        public TreeNode CurrentSelectedNode
        {
            get { return currentSelectedNode; }
            set { currentSelectedNode = value; }
        }

        /// <summary>
        /// 设置节点复选框
        /// </summary>
        private bool setNodeCheckBox;

        public bool SetNodeCheckBox
        {
            get { return setNodeCheckBox; }
            set { setNodeCheckBox = value; }
        }

        #region 公共方法
        /// <summary>
        /// Casts the current node's Tag to the five-slot array built by SetNodeTag; reading it
        /// requires CurrentSelectedNode to be non-null.
        /// </summary>
        public object[] CurrentSelectedNodeTag
        {
            get
            {
                return (object[])CurrentSelectedNode.Tag;
            }
        }
        /// <summary>
        /// hWnd is declared as int, so callers pass the handle through ToInt32; nBar takes SB_HORZ
        /// or SB_VERT.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetScrollPos", CharSet = CharSet.Auto)]
        public static extern int GetScrollPos(int hWnd, int nBar);
        [DllImport("user32.dll", EntryPoint = "SetScrollPos")]
        static extern int SetScrollPos(
        IntPtr hWnd, int nBar, int nPos, bool bRedraw);
        /// <summary>
        /// Running number stored in slot 4 of each node Tag; it is bumped once per tagged node and
        /// never reset, so numbers stay unique within one control even if the tree is bound again.
        /// </summary>
        private int Index;
        /// <summary>
        /// Static, so the first instance that finds it null or empty loads it, and every later
        /// instance reuses the same table with the ORDERNUM conversion already applied.
        /// </summary>
        public static DataTable dtTreeSource;
        public const int SB_HORZ = 0;
        public const int SB_VERT = 1;
        /// <summary>
        /// Each of these is raised after the tree's own event has updated CurrentSelectedNode, with
        /// the tree as sender and the tree's original event args.
        /// </summary>
        public event EventHandler treeView_MouseClick;
        public event EventHandler treeView_MouseDoubleClick;
        public event EventHandler treeView_AfterCheckNode;
        # endregion
        /// <summary>
        /// 是否显示checkbox
        /// </summary>
        private bool isShowCheckBox;
        public bool IsShowCheckBox
        {
            get { return isShowCheckBox; }
            set { isShowCheckBox = value; }
        }

        public Control_IndicatorTreeList()
        {
            InitializeComponent();
        }
        public Control_IndicatorTreeList(bool isShow)
        {
            // Must run before InitializeComponent, which copies isShowCheckBox into the tree's
            // IsShowCheckBox1; set afterwards, the tree would keep false.
            IsShowCheckBox = isShow;
            InitializeComponent();
        }

        public void BindTreeViewDataSet()
        {
            // The loading panel is hidden only after the root nodes are added; if adding throws,
            // the error is logged and the panel stays visible. Each call appends roots without
            // clearing nodes already present.
            panel_loading.Visible = true;
            if (!IsShowCheckBox)
            {
                this.BindTreeData();
            }
            else
            {
                if (dtTreeSource == null || dtTreeSource.Rows.Count == 0)
                {
                    dtTreeSource = IndicatorDataHelper.LoadIndexTreeData();
                    ModifyDataSource(dtTreeSource);
                }
                try
                {
                    // Roots are rows whose parent code is '0', except category '109', sorted by
                    // the integer ORDERNUM; CreateCategoryNodeArray builds each subtree.
                    threeStateOfficeTree1.Nodes.AddRange(CreateCategoryNodeArray(dtTreeSource.Select(string.Format("PCATEGORYCODE = '0' AND CATEGORYCODE <> '109'", "0"), " ORDERNUM ASC")));
                    panel_loading.Visible = false;
                }
                catch (Exception ex)
                {
                    LogHelper.Error(ex);
                }
            }

        }

        /// <summary>
        /// Replaces ORDERNUM with an int column of the same name so Select sorts numerically: the
        /// strings "10" and "9" would put 10 first, while the integers put 9 first. Rows whose
        /// value fails to parse keep DBNull in the new column.
        /// </summary>
        private void ModifyDataSource(DataTable dtTreeSource)
        {
            dtTreeSource.Columns.Add("ORDER", typeof(int));
            for (int i = 0; i < dtTreeSource.Rows.Count; i++)
            {
                int orderNum = 0;
                if (dtTreeSource.Rows[i]["ORDERNUM"] != null && Int32.TryParse(dtTreeSource.Rows[i]["ORDERNUM"].ToString(), out orderNum))
                    dtTreeSource.Rows[i]["ORDER"] = orderNum;
            }
            // Removing the old column and renaming the new one keeps the name ORDERNUM, which
            // every Select sort string and SetNodeTag read.
            dtTreeSource.Columns.Remove("ORDERNUM");
            dtTreeSource.Columns["ORDER"].ColumnName = "ORDERNUM";
        }

        public Object[] GetNodeTagSource(TreeNode treeNode)
        {
            return (object[])treeNode.Tag;
        }

        /// <summary>
        /// 正向查找树节点 从上到下
        /// </summary>
        public TreeNode FindNodeByIndex(int index)
        {
            return GetNodeByIndex(this.threeStateOfficeTree1.Nodes, index);
        }

        /// <summary>
        /// Depth-first search that checks a node's slot 4 before its children and descends only
        /// into category nodes (slot 1 equal to 0); it returns the first match or null. Example:
        /// looking for 2 under A(3) with children B(1) and C(2) checks A, then B, then returns C.
        /// </summary>
        public TreeNode GetNodeByIndex(TreeNodeCollection Array_Nodes, int index)
        {
            Object[] dataArray;
            for (int i = 0, iLength = Array_Nodes.Count; i < iLength; i++)
            {
                dataArray = (Object[])Array_Nodes[i].Tag;
                if (calculation.ConvertStrToInt(dataArray[4].ToString()) == index)
                {
                    return Array_Nodes[i];
                }
                if (dataArray[1].ToString() == "0")//判断如果是“类目” 则递归
                {
                    TreeNode return_Node = GetNodeByIndex(Array_Nodes[i].Nodes, index);
                    if (return_Node != null) return return_Node;
                }
            }
            return null;
        }
        private void Control_IndicatorTreeList_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs on a worker thread and only fills the shared table; nodes are added in
        /// RunWorkerCompleted, which is raised back on the UI thread when the worker is started
        /// from it.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            if (dtTreeSource == null || dtTreeSource.Rows.Count == 0)
            {
                dtTreeSource = IndicatorDataHelper.LoadIndexTreeData();
                ModifyDataSource(dtTreeSource);
            }
        }

        /// <summary>
        /// Follows the same path as the checkbox branch of BindTreeViewDataSet: it loads the shared
        /// table when it is null or empty, then appends the root category subtrees.
        /// </summary>
        private void BindTreeData()
        {
            if (dtTreeSource == null || dtTreeSource.Rows.Count == 0)
            {
                dtTreeSource = IndicatorDataHelper.LoadIndexTreeData();
                ModifyDataSource(dtTreeSource);
            }
            try
            {
                threeStateOfficeTree1.Nodes.AddRange(CreateCategoryNodeArray(dtTreeSource.Select(string.Format("PCATEGORYCODE = '0' AND CATEGORYCODE <> '109'"), " ORDERNUM ASC")));
                panel_loading.Visible = false;
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                // This filter keeps every root row with parent code '0', category '109' included,
                // unlike the two bind methods.
                threeStateOfficeTree1.Nodes.AddRange(CreateCategoryNodeArray(dtTreeSource.Select(string.Format("PCATEGORYCODE = '0'"), " ORDERNUM ASC")));
                panel_loading.Visible = false;
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// For each row, the rows whose PCATEGORYCODE equals its CategoryCode become its children,
        /// so the recursion stops at rows that have none. Children are tagged before their parent,
        /// so Index numbers come out in post-order: root A with children B and C gives B=1, C=2,
        /// A=3 on a fresh control. ISPCODE picks the tag kind, with 1 giving a category tag and any
        /// other value an indicator tag.
        /// </summary>
        private TreeNode[] CreateCategoryNodeArray(DataRow[] Array_dataRow)
        {
            DataRow dataRow;
            TreeNode[] Array_Nodes = new TreeNode[Array_dataRow.Length];
            string expression = string.Empty;
            TreeNode[] Array_childNodes = null;
            try
            {
                for (int i = 0, iLength = Array_dataRow.Length; i < iLength; i++)
                {
                    dataRow = Array_dataRow[i];
                    //判断节点是否还有下级目录类型的节点
                    expression = "PCATEGORYCODE = '" + dataRow["CategoryCode"].ToString() + "'";
                    DataRow[] dataRows = dtTreeSource.Select(expression, " ORDERNUM ASC");
                    Array_childNodes = CreateCategoryNodeArray(dataRows);
                    Array_Nodes[i] = new TreeNode(dataRow["CategoryName"].ToString(), Array_childNodes);
                    SetNodeTag(Array_Nodes[i], dataRow, int.Parse(dataRow["ISPCODE"].ToString()));
                }
            }
            catch (Exception ex)
            {
                // After an exception is logged, any slots not yet filled stay null in the returned
                // array.
                LogHelper.Error(ex);
            }
            return Array_Nodes;
        }



        /// <summary>
        /// Builds flat nodes with no children; passing 1 to SetNodeTag gives each of them a
        /// category tag.
        /// </summary>
        private TreeNode[] CreateIndicatorNodeArray(DataRow[] Array_dataRow)
        {
            DataRow dataRow;
            TreeNode[] Array_Nodes = new TreeNode[Array_dataRow.Length];
            for (int i = 0, iLength = Array_dataRow.Length; i < iLength; i++)
            {
                dataRow = Array_dataRow[i];
                Array_Nodes[i] = new TreeNode(dataRow["CATEGORYNAME"].ToString());
                SetNodeTag(Array_Nodes[i], dataRow, 1);
            }
            return Array_Nodes;
        }

        /// <summary>
        /// Tag layout: [0] display name, [1] 0 for a category or 1 for an indicator, [2] category
        /// code, [3] the IndicatorCate or IndicatorFunc, [4] Index. GetNodeByIndex and
        /// NodeFocusedStyle depend on slots 1 and 4.
        /// </summary>
        private void SetNodeTag(TreeNode node, DataRow dr, int isCategory)
        {
            try
            {
                IndicatorCate cate;
                IndicatorFunc func;
                Object[] dataArray;
                if (isCategory == 1)
                {
                    cate = new IndicatorCate();
                    cate.CategoryCode = dr["CategoryCode"].ToString();
                    cate.CategoryName = dr["CategoryName"].ToString();
                    cate.PCategoryCode = dr["PCATEGORYCODE"].ToString();
                    cate.CategoryDesc = dr["CATEGORYDESC"].ToString();
                    cate.OrderNum = calculation.ConvertStrToInt(dr["ORDERNUM"].ToString());
                    // Index is incremented before it is stored, so the first tagged node gets 1.
                    Index += 1;
                    node.Tag = new Object[] { cate.CategoryName, 0, cate.CategoryCode, cate, Index };
                    node.NodeFont = new Font("SimSun", 9.0f, FontStyle.Bold);
                }
                else
                {
                    func = new IndicatorFunc();
                    func.FuncCode = dr["INDICATORCODE"].ToString();
                    func.FuncEngName = dr["NORVELIX"].ToString();
                    func.CategoryCode = dr["CATEGORYCODE"].ToString();
                    func.FuncChiName = dr["CATEGORYNAME"].ToString();
                    func.FuncDESC = dr["INDICATORDESC"].ToString();
                    func.FuncSourceName = dr["DATASOURCEENGNAME"].ToString();
                    func.FuncFileCol = dr["FIELDNAME"].ToString();
                    func.FuncParameter = dr["PARAMETERS"].ToString();
                    func.FuncIndicatorCode = dr["INDICATORCODE"].ToString();
                    func.OrderNum = calculation.ConvertStrToInt(dr["ORDERNUM"].ToString());
                    func.ShowFormat = dr["SHOWFORMAT"].ToString();
                    // An empty DECIMALMARKER becomes "0" before conversion, so FuncValueDecimal
                    // defaults to 0.
                    func.FuncValueDecimal = calculation.ConvertStrToInt(String.IsNullOrEmpty(dr["DECIMALMARKER"].ToString()) ? "0" : dr["DECIMALMARKER"].ToString());
                    func.FuncPYName = dr["PYNAME"].ToString();
                    func.StaticsFieldName = dr["STATICNAME"] == null ? string.Empty : dr["STATICNAME"].ToString();
                    // FuncItemCode is assigned only for a non-empty SUBJECT; otherwise it keeps
                    // the value IndicatorFunc starts with.
                    if (dr["SUBJECT"] != null && !String.IsNullOrEmpty(dr["SUBJECT"].ToString()))
                        func.FuncItemCode = dr["SUBJECT"].ToString();
                    Index += 1;
                    node.Tag = new Object[] { func.FuncChiName, 1, func.CategoryCode, func, Index };
                    node.NodeFont = new Font("SimSun", 9.0f, FontStyle.Regular);
                    //如果加载表达式 将树节点添加到dictionary集合中
                    if (IsLoadExpress) AddInExpressDictionary(node, func);

                }
            }
            catch (Exception exc)
            {
                // If a column read throws before the Tag assignment, the error is logged and the
                // node keeps no Tag.
                LogHelper.Error("指标树控件出错", exc);
            }
        }

        /// <summary>
        /// Keyed by Index, with each value being the string array from GetIndicatorArray; it is
        /// filled only while IsLoadExpress is true.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, string[]> dic_IndicatorExress = new System.Collections.Generic.Dictionary<int, string[]>();

        /// <summary>
        /// 把树节点存到Dictionary集合中以便后期快速加载
        /// </summary>
        private void AddInExpressDictionary(TreeNode return_Node, GalraNix.Entity.IndicatorCate category)
        {
            string[] Array_strElement;
            // A key already present is overwritten instead of being passed to Add, which would
            // throw on a duplicate.
            if (!dic_IndicatorExress.TryGetValue(Index, out Array_strElement))
                dic_IndicatorExress.Add(Index, GetIndicatorArray(category, return_Node));
            else
                dic_IndicatorExress[Index] = GetIndicatorArray(category, return_Node);
        }
        /// <summary>
        /// 把树节点存到Dictionary集合中以便后期快速加载
        /// </summary>
        private void AddInExpressDictionary(TreeNode return_Node, GalraNix.Entity.IndicatorFunc func)
        {
            // Same replace-or-add rule as the category overload, keyed by the Index that
            // SetNodeTag has just incremented.
            string[] Array_strElement;
            if (!dic_IndicatorExress.TryGetValue(Index, out Array_strElement))
                dic_IndicatorExress.Add(Index, GetIndicatorArray(func, return_Node));
            else
                dic_IndicatorExress[Index] = GetIndicatorArray(func, return_Node);
        }
        /// <summary>
        /// Layout: [0] Index, [1] FuncChiName and FuncEngName joined as "X|[Y]" for names X and Y,
        /// [2] FuncPYName, [3] FuncEngName, [4] FuncChiName. It reads the current Index, so it must
        /// run right after SetNodeTag increments it.
        /// </summary>
        private string[] GetIndicatorArray(GalraNix.Entity.IndicatorFunc func, TreeNode return_Node)
        {
            return new string[] { Index.ToString(), 
                string.Format("{0}|[{1}]", func.FuncChiName, func.FuncEngName), 
                func.FuncPYName, 
                func.FuncEngName, 
                func.FuncChiName
            };
        }
        /// <summary>
        /// Category form of the same layout: slot 1 is the name, slot 2 is GetHeadCharacters of the
        /// name, and slot 3 is empty where an indicator keeps its FuncEngName.
        /// </summary>
        private string[] GetIndicatorArray(GalraNix.Entity.IndicatorCate category, TreeNode return_Node)
        {
            return new string[] { Index.ToString(), 
                string.Format("{0}",category.CategoryName), 
                calculation.GetHeadCharacters(category.CategoryName), 
                "", 
                category.CategoryName
            };
        }

        /// <summary>
        /// With no current node it simply selects the given one; otherwise it selects the node only
        /// when its slot 4 number or its text differs from the current node's, so an equal node is
        /// not selected again.
        /// </summary>
        public void NodeFocusedStyle(TreeNode node)
        {
            tmp_NodeTagSource = node.Tag as Object[];
            if (CurrentSelectedNode == null)
            {
                CurrentSelectedNode = node;
                SetNodeFocused(CurrentSelectedNode);
            }
            else if (tmp_NodeTagSource[4].ToString() != CurrentSelectedNodeTag[4].ToString() || node.Text != CurrentSelectedNode.Text)
            {
                SetNodeFocused(node);
                CurrentSelectedNode = node;
            }
        }

        public static Point GetTreeViewScrollPos(TreeView treeView)
        {
            // Returns the horizontal and vertical scrollbar positions of the tree's window as X
            // and Y.
            return new Point(GetScrollPos(treeView.Handle.ToInt32(), SB_HORZ),
            GetScrollPos(treeView.Handle.ToInt32(), SB_VERT));
        }

        public static void SetTreeViewScrollPos(TreeView treeView, Point scrollPosition)
        {
            // Passing true for bRedraw repaints each scrollbar after its position is set.
            SetScrollPos(treeView.Handle, SB_HORZ, scrollPosition.X, true);
            SetScrollPos(treeView.Handle, SB_VERT, scrollPosition.Y, true);
        }

        /// <summary>
        /// 选中状态时 颜色反转
        /// </summary>
        /// <param name="node"></param>
        private void SetNodeFocused(TreeNode node)
        {
            // Selection goes through SelectedNode; a null node is ignored.
            if (node != null)
            {
                threeStateOfficeTree1.SelectedNode = node;
            }
        }
        private Object[] tmp_NodeTagSource;
        /// <summary>
        /// Restores black-on-white colours; the double-click handler calls it on the previous node
        /// before the selection moves.
        /// </summary>
        private void SetNodeNormal(TreeNode node)
        {
            if (node != null)
            {
                node.ForeColor = Color.Black;
                node.BackColor = Color.White;
            }
        }

        private void threeStateOfficeTree1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // CurrentSelectedNode is set before the event is raised, so subscribers can read it.
            CurrentSelectedNode = e.Node;
            if (CurrentSelectedNode != null)
                if (treeView_MouseClick != null)
                    treeView_MouseClick(sender, e);
        }

        private void threeStateOfficeTree1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // The previous node is reset first, while CurrentSelectedNode still points to it,
            // before it moves to the double-clicked node.
            SetNodeNormal(CurrentSelectedNode);
            SetNodeFocused(e.Node);
            CurrentSelectedNode = e.Node;
            if (CurrentSelectedNode != null)
            {
                if (treeView_MouseDoubleClick != null)
                {
                    treeView_MouseDoubleClick(sender, e);
                }
            }
        }

        private void threeStateOfficeTree1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            CurrentSelectedNode = e.Node;
            NodeFocusedStyle(CurrentSelectedNode);
            if (treeView_AfterCheckNode != null)
            {
                treeView_AfterCheckNode(sender, e);
            }
        }
    }
}

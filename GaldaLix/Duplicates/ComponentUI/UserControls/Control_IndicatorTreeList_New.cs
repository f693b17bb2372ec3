/*
 * Shows a WinForms tree of indicator categories and indicators built from one DataTable held in a
 * static field. Because the field is static, all instances share the table, and it is loaded
 * through IndicatorDataHelper only when it is null or empty. After loading, ModifyDataSource makes
 * ORDERNUM numeric. CreateCategoryNodeArray then links rows to their parents by PCATEGORYCODE,
 * recursing from the roots, and SetNodeTag gives each node an object[] Tag of {name, kind 0 or 1,
 * category code, entity, running Index}. The lookup and selection code reads the kind and Index
 * slots of that Tag, and dic_IndicatorExress is keyed by the same Index. Mouse click, double-click
 * and check events on the tree update CurrentSelectedNode and are raised again through the
 * control's public events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using BrisaTia;
using System.Data;

using GalraNix.Helper;
using GalraNix.Entity;

using TorroVan.Forms;

namespace GaldaLix.ComponentUI.UserControls
{
    // 指标树控件
    public partial class Control_IndicatorTreeList : UserControl
    {
        /// <summary>
        /// Shared by all instances. It supplies ConvertStrToInt, used for ORDERNUM, decimal places
        /// and the Index slot, and GetHeadCharacters, used for category search keys.
        /// </summary>
        private static CommonCalculation calculation = new CommonCalculation("指标树IndicatorTreeList");
 
        // 滚动条水平位置
        public const int SB_HORZ = 0x0;
        // 滚动条垂直位置
        public const int SB_VERT = 0x1;

        // 获取滚动条位置，若是垂直滚动条则是垂直位置，若是水平滚动条则是水平位置
        [DllImport(@"user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetScrollPos(int hWnd, int nBar);

        /// <summary>
        /// Pairs with GetScrollPos above. nBar takes SB_HORZ or SB_VERT, and with bRedraw true
        /// Windows repaints the bar after its thumb moves.
        /// </summary>
        [DllImport("user32.dll")]
        static extern int SetScrollPos(IntPtr hWnd, int nBar, int nPos, bool bRedraw);

        // 展开快捷方式
        bool isLoadExpress = false;
        /// <summary>
        /// SetNodeTag reads this while building nodes, so it must be set before binding; nodes
        /// built while it is false get no entry in dic_IndicatorExress.
        /// </summary>
        public bool IsLoadExpress
        {
            set { this.isLoadExpress = value; }
            get { return this.isLoadExpress; }
        }

        TreeNode currentSelectedNode;

        public TreeNode CurrentSelectedNode
        {
            get { return currentSelectedNode; }
            set
            {
                currentSelectedNode = value;
            }
        }

        // 设置节点是否选中
        private bool setNodeCheckBox = false;
        public bool SetNodeCheckBox
        {
            get { return setNodeCheckBox; }
            set { setNodeCheckBox = value; }
        }



        /// <summary>
        /// Casts the selected node's Tag to the five-slot array built in SetNodeTag, so it throws
        /// if no node has been recorded yet.
        /// </summary>
        public object[] CurrentSelectedNodeTag
        {
            get { return (object[])CurrentSelectedNode.Tag; }
        }

        /// <summary>
        /// 树节点字典索引
        /// </summary>
        private int Index = 0;

        /// <summary>
        /// 当前控件绑定的树源
        /// </summary>
        public static DataTable dtTreeSource = null; 

        #region 自定义事件
        // 当在指标树控件点击后触发
        public event EventHandler treeView_MouseClick;

        // 当在指标树控件双击后触发
        public event EventHandler treeView_MouseDoubleClick;

        // 当在指标树控件点击复选框后触发
        public event EventHandler treeView_AfterCheckNode;
        #endregion

        // 快捷方式索引
        public Dictionary<int, string[]> dic_IndicatorExress = new Dictionary<int, string[]>();
        
        // 默认无选框
        bool isShowCheckBox = false;
        public bool IsShowCheckBox
        {
            get { return isShowCheckBox; }
            set { isShowCheckBox = value; }
        }
        /// <summary>
        /// 初始化构造函数
        /// </summary>
        public Control_IndicatorTreeList()
        {
            InitializeComponent();
        }

        public Control_IndicatorTreeList(bool isShow)
        {
            // Set before InitializeComponent because the designer copies isShowCheckBox into the
            // tree's IsShowCheckBox1 only once; changing IsShowCheckBox after construction does
            // not reach the tree.
            IsShowCheckBox = isShow;
            InitializeComponent();
        }

        /// <summary>
        /// 绑定指标树
        /// </summary>
        public void BindTreeViewDataSet()
        {
            // The loading panel is shown first and hidden only after the root nodes are added, so
            // if building throws, the panel stays visible and the error is logged. Both branches
            // load the shared table only when it is null or empty, then add the rows whose
            // PCATEGORYCODE is '0' as roots, leaving out category '109'.
            panel_loading.Visible = true;
            if (!IsShowCheckBox)
            {
                BindTreeData();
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
                    this.threeStateOfficeTree1.Nodes.AddRange(CreateCategoryNodeArray(dtTreeSource.Select(string.Format("PCATEGORYCODE = '0' AND CATEGORYCODE <> '109'"),
                        " ORDERNUM ASC")));
                    panel_loading.Visible = false;
                }
                catch (Exception ex)
                {
                    LogHelper.Error(ex);
                }
            }
           
        }

        /// <summary>
        /// 将ORDERNUM列替换为整型列，以便按数值排序
        /// </summary>
        /// <param name="dtTreeSource"></param>
        private void ModifyDataSource(DataTable dtTreeSource)
        {
            // ORDERNUM values are copied into a new int column so that the " ORDERNUM ASC" sorts
            // in Select compare numbers: as text "10" sorts before "2", while as int it sorts
            // after "9". A value that does not parse leaves its cell DBNull.
            dtTreeSource.Columns.Add("ORDER", typeof(int));
            for (int i = 0; i < dtTreeSource.Rows.Count; i++)
            {
                int test = 0;
                if (dtTreeSource.Rows[i]["ORDERNUM"] != null &&
                    int.TryParse(dtTreeSource.Rows[i]["ORDERNUM"].ToString(), out test))
                    dtTreeSource.Rows[i]["ORDER"] = test;
            }
            // The old column is removed before the rename because a DataTable cannot hold two
            // columns with the same name.
            dtTreeSource.Columns.Remove("ORDERNUM");
            dtTreeSource.Columns["ORDER"].ColumnName = "ORDERNUM";
        }

        public object[] GetNodeTagSource(TreeNode treeNode)
        {
          return (object[])treeNode.Tag;
        }
        /// <summary>
        /// 通过treeNode的索引查找树结点
        /// </summary>
        /// <param name="index">索引</param>
        /// <returns></returns>
        public TreeNode FindNodeByIndex(int index)
        {
            TreeNode treeNode = GetNodeByIndex(this.threeStateOfficeTree1.Nodes, index);
            return treeNode;
        }

        /// <summary>
        /// Searches depth-first, comparing slot 4 of each Tag (the running Index) with index. It
        /// descends only into nodes whose slot 1 is "0", the category kind, and returns the first
        /// match, or null when none matches.
        /// </summary>
        public TreeNode GetNodeByIndex(TreeNodeCollection Array_Nodes, int index)
        {
            //查找节点 
            for (int k = 0, length = Array_Nodes.Count; k < length; k++)
            {
                object[] tmp_nodeTag = (object[])Array_Nodes[k].Tag;


                if (calculation.ConvertStrToInt(tmp_nodeTag[4].ToString()) == index)
                {
                    return Array_Nodes[k];
                }

                // Slot 1 holds the int kind set in SetNodeTag, so indicator nodes (kind 1) are
                // treated as leaves here.
                if (tmp_nodeTag[1].ToString() == "0")
                {
                    TreeNode tn = GetNodeByIndex(Array_Nodes[k].Nodes, index);
                    if (tn != null)
                        return tn;
                }
            }
            return null;
        }

        private void Control_IndicatorTreeList_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 加载数据源
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs off the UI thread and touches only the shared table, never controls; the nodes
            // are added in the completed handler.
            if (dtTreeSource == null || dtTreeSource.Rows.Count == 0)
            {
                dtTreeSource = IndicatorDataHelper.LoadIndexTreeData();
                ModifyDataSource(dtTreeSource);
            }
        }

        private void BindTreeData()
        {
            if (dtTreeSource == null || dtTreeSource.Rows.Count == 0)
            {
                dtTreeSource = IndicatorDataHelper.LoadIndexTreeData();
                ModifyDataSource(dtTreeSource);
            }

            try
            {
                this.threeStateOfficeTree1.Nodes.AddRange(CreateCategoryNodeArray(dtTreeSource.Select(string.Format("PCATEGORYCODE = '0' AND CATEGORYCODE <> '109'"),
                    " ORDERNUM ASC")));

                panel_loading.Visible = false;
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// 数据加载完成
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Unlike BindTreeViewDataSet, this filter keeps category '109' among the roots. If the
            // table is still null, the exception is logged and the loading panel stays visible.
            try
            {
                this.threeStateOfficeTree1.Nodes.AddRange(CreateCategoryNodeArray(dtTreeSource.Select(string.Format("PCATEGORYCODE = '0'"), 
                    " ORDERNUM ASC")));

                panel_loading.Visible = false;
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// 生成树形结构
        /// </summary>
        /// <param name="Array_dataRow"></param>
        private TreeNode[] CreateCategoryNodeArray(DataRow[] Array_dataRow)
        {
            // Builds one TreeNode per row, first recursing into the rows whose PCATEGORYCODE
            // equals this row's CategoryCode, so the children are tagged before their parent.
            // Numbering is therefore post-order: for root A with one child B on a fresh control, B
            // gets Index 1 and A gets 2. An exception stops the loop and leaves the remaining
            // array slots null.
            DataRow row;
            TreeNode[] Array_node = new TreeNode[Array_dataRow.Length];
            string selectorData = string.Empty;
            // 存储子节点
            TreeNode[] Array_children = null;
            try
            {
                for (int i = 0, length = Array_dataRow.Length; i < length; i++)
                {
                    row = Array_dataRow[i];

                    // ISPCODE决定判断是属于指标还是属于目录
                    selectorData = "PCATEGORYCODE = '" + row["CategoryCode"].ToString() + "'";

                    DataRow[] drs = dtTreeSource.Select(selectorData, " ORDERNUM ASC");

                    Array_children = CreateCategoryNodeArray(drs);

                    // The row's ISPCODE, parsed in the next statement, picks the tag kind in
                    // SetNodeTag; a non-numeric value throws into the catch below.
                    Array_node[i] = new TreeNode(row["CategoryName"].ToString(), Array_children);

                    // 设置节点内容
                    SetNodeTag(Array_node[i], row, int.Parse(row["ISPCODE"].ToString()));
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }

            return Array_node;
        }

        /// <summary>
        /// 生成树指标
        /// </summary>
        /// <param name="Array_dataRow"></param>
        private TreeNode[] CreateIndicatorNodeArray(DataRow[] Array_dataRow)
        {
            // Every row is passed the selector 1, so these nodes get category tags read from the
            // CategoryCode, CategoryName and CATEGORYDESC columns, and they are built without
            // children.
            DataRow row;
            TreeNode[] Array_node = new TreeNode[Array_dataRow.Length];

            // 枚举dataRow添加到节点数组中
            for (int i = 0, length = Array_dataRow.Length; i < length; i++)
            {
                row = Array_dataRow[i];

                Array_node[i] = new TreeNode(row["CATEGORYNAME"].ToString());

                // 设置节点内容
                SetNodeTag(Array_node[i], row, 1);
            }

            return Array_node;
        }

        /// <summary>
        /// 设置节点内容及样式（目录或指标）
        /// </summary>
        /// <param name="node"></param>
        /// <param name="dr"></param>
        /// <param name="isCategory"></param>
        private void SetNodeTag(TreeNode node, DataRow dr, int isCategory)
        {
            // With isCategory 1, the Tag becomes {name, 0, category code, IndicatorCate, Index};
            // with any other value it becomes {Chinese name, 1, category code, IndicatorFunc,
            // Index}. A missing column throws before the Tag is assigned, so the error is logged
            // and the node keeps no Tag.
            try
            {
                if (isCategory == 1)
                {
                    IndicatorCate category = new IndicatorCate();
                    category.CategoryCode = dr["CategoryCode"].ToString();
                    category.CategoryName = dr["CategoryName"].ToString();
                    category.PCategoryCode = dr["PCATEGORYCODE"].ToString();
                    category.CategoryDesc = dr["CATEGORYDESC"].ToString();
                    category.OrderNum = calculation.ConvertStrToInt(dr["ORDERNUM"].ToString());

                    // Index rises before the Tag is built, so the first node of an instance gets
                    // 1; the counter is never reset, so binding again continues the count.
                    Index++;
                    node.Tag = new object[] { category.CategoryName, 0, category.CategoryCode, category, Index };

                    // 设定树状节点为目录，设置字体
                    node.NodeFont = new Font("SimSun", 9, FontStyle.Bold);
                }
                else
                {
                    IndicatorFunc func = new IndicatorFunc();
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
                    // An empty DECIMALMARKER is replaced by "0" before conversion.
                    func.FuncValueDecimal = calculation.ConvertStrToInt(string.IsNullOrEmpty(dr["DECIMALMARKER"].ToString()) ? "0" : dr["DECIMALMARKER"].ToString());
                    func.FuncPYName = dr["PYNAME"].ToString();
                    func.StaticsFieldName = dr["STATICNAME"] != null ? dr["STATICNAME"].ToString() : string.Empty;
                    // FuncItemCode keeps its default when SUBJECT is empty.
                    if (dr["SUBJECT"] != null && !string.IsNullOrEmpty(dr["SUBJECT"].ToString()))
                    {
                        func.FuncItemCode = dr["SUBJECT"].ToString();
                    }
                    Index++;

                     node.Tag = new object[] { func.FuncChiName, 1, func.CategoryCode, func, Index };

                    // 设定树状节点为指标树，设置字体
                    node.NodeFont = new Font("SimSun", 9, FontStyle.Regular);

                    // The entry is keyed by the Index just assigned, so its key matches slot 4 of
                    // this node's Tag.
                    if (IsLoadExpress)
                    {
                        // 加入树指标快捷方式索引
                        AddInExpressDictionary(node, func);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("指标树控件出错", ex);
            }
        }

        // 加入指标树快捷方式搜索索引字典
        private void AddInExpressDictionary(TreeNode return_Node, IndicatorCate category)
        {
            // Adds or replaces the entry under the current Index, so it must run after the Index++
            // for the node it describes.
            if (!this.dic_IndicatorExress.ContainsKey(Index))
            {
                this.dic_IndicatorExress.Add(Index, GetIndicatorArray(category, return_Node));
            }
            else
            {
                this.dic_IndicatorExress[Index] = GetIndicatorArray(category, return_Node);
            }
        }

        // 加入指标树快捷方式搜索索引字典
        private void AddInExpressDictionary(TreeNode return_Node, IndicatorFunc func)
        {
            // Same add-or-replace as the category overload; SetNodeTag calls this one for
            // indicator nodes only.
            if (!this.dic_IndicatorExress.ContainsKey(Index))
            {
                this.dic_IndicatorExress.Add(Index, GetIndicatorArray(func, return_Node));
            }
            else
            {
                this.dic_IndicatorExress[Index] = GetIndicatorArray(func, return_Node);
            }
        }

        // 生成指标树快捷方式搜索索引项
        private string[] GetIndicatorArray(IndicatorFunc func, TreeNode return_Node)
        {
            // The entry is {Index, "Chinese|[English]", pinyin name, English name, Chinese name};
            // for example, Index 7 with names A and B gives {"7", "A|[B]", …, "B", "A"}.
            int nodeOrder = func.OrderNum;

            return new string[] 
                { Index.ToString(), 
                    string.Format("{0}|[{1}]", func.FuncChiName, func.FuncEngName), 
                    func.FuncPYName, 
                    func.FuncEngName,
                    func.FuncChiName
                };
        }

        // 生成指标树快捷方式搜索索引项
        private string[] GetIndicatorArray(IndicatorCate category, TreeNode return_Node)
        {
            // Uses the same five slots as the indicator version, but slot 2 comes from
            // GetHeadCharacters on the category name and the English slot is empty.
            int nodeOrder = category.OrderNum;

            return new string[] 
                { Index.ToString(), 
                    string.Format("{0}", category.CategoryName), 
                    calculation.GetHeadCharacters(category.CategoryName),
                    "",
                    category.CategoryName
                };
        }

        // 设置当前树节点样式已被选中
        public void NodeFocusedStyle(TreeNode node)
        {
            // 存储当前节点的tag
            tmp_NodeTagSource = node.Tag as object[];

            // 第一次当前树选定的节点索引为空，将节点样式设定为已选中
            if (CurrentSelectedNode == null)
            {
                CurrentSelectedNode = node;

                SetNodeFocused(CurrentSelectedNode);
            }
            // 如果该节点的索引不为空，且当前节点索引与上一个节点索引不相同，则本次的节点设为已选中状态
            else
            {
                // Comparing both the Index slot and the text means that a node already recorded as
                // current is not selected again; any other node becomes the tree's SelectedNode
                // and then the recorded node.
                if (tmp_NodeTagSource[4].ToString() !=
                       CurrentSelectedNodeTag[4].ToString() ||
                           node.Text != CurrentSelectedNode.Text)
                {
                    SetNodeFocused(node);
                    
                    CurrentSelectedNode = node;
                }
            }
        }

        /// <summary>
        /// Returns the horizontal position as X and the vertical position as Y, in the form
        /// SetTreeViewScrollPos takes to restore a position.
        /// </summary>
        public static Point GetTreeViewScrollPos(TreeView treeView)
        {
            return new Point(GetScrollPos((int)treeView.Handle, Control_IndicatorTreeList.SB_HORZ), GetScrollPos((int)treeView.Handle, Control_IndicatorTreeList.SB_VERT));
        }
        public static void SetTreeViewScrollPos(TreeView treeView, Point scrollPosition)
        {
            SetScrollPos(treeView.Handle, Control_IndicatorTreeList.SB_HORZ, scrollPosition.X, true);
            SetScrollPos(treeView.Handle, Control_IndicatorTreeList.SB_VERT, scrollPosition.Y, true);
        }
        private void SetNodeFocused(TreeNode node)
        {
            if (node != null)
            {
                this.threeStateOfficeTree1.SelectedNode = node;
            }
        }

        /// <summary>
        /// Resets the colors to black on white; double-click calls it on the previously recorded
        /// node before moving the selection.
        /// </summary>
        private void SetNodeNormal(TreeNode node)
        {
            if (node != null)
            {
                node.ForeColor = Color.Black;
                node.BackColor = Color.White;
            }
        }

        /// <summary>
        /// NodeFocusedStyle fills this with the Tag of the node it is focusing.
        /// </summary>
        private object[] tmp_NodeTagSource;   // 完善树当前节点存储

        /// <summary>
        /// The tree's event arguments are passed on unchanged, so subscribers can cast e to
        /// TreeNodeMouseClickEventArgs; the event is raised only when a handler is attached.
        /// </summary>
        private void threeStateOfficeTree1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        { 
            CurrentSelectedNode = e.Node;

            if (CurrentSelectedNode!=null && treeView_MouseClick != null)
            {
                treeView_MouseClick(sender, e);
            }
        }

        private void threeStateOfficeTree1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // The old node's colors are reset before the new node is selected and recorded.
            SetNodeNormal(CurrentSelectedNode);

            SetNodeFocused(e.Node);

            CurrentSelectedNode = e.Node;

            if (CurrentSelectedNode != null && treeView_MouseDoubleClick != null)
            {
                treeView_MouseDoubleClick(sender, e);
            }
        }
        /// <summary>
        /// 选中CheckBox事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void threeStateOfficeTree1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Each check change records the node, passes it through NodeFocusedStyle, then raises
            // treeView_AfterCheckNode with the tree's TreeViewEventArgs.
            CurrentSelectedNode = e.Node;

            // 树节点样式为已选中
            NodeFocusedStyle(CurrentSelectedNode);

            if (treeView_AfterCheckNode != null)
            {
                treeView_AfterCheckNode(sender, e);
            }
        }
    }
}

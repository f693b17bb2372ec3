/*
 * Builds a DevExpress TreeList of categories and indicators from two DataTables fetched together
 * as a DataSet. Category rows become nested nodes, linked by PCATEGORYCODE and starting at code
 * '0'. Once that tree exists, content rows are attached as indicator leaves beneath categories
 * that have no subcategories. Every node stores four cells in column order: display name, a 0/1
 * flag (0 category, 1 indicator), category code and the entity object. Checking a node pushes the
 * same state to all its descendants and ancestors. Click, focus, Enter and check handlers record
 * CurrentSelectedNode before raising this control's public events.
 */
using System;
using System.Collections.Generic;
using GalraNix.Entity;
using BrisaTia.Utils;
using LanraVel;
using System.Data;
using System.Windows.Forms;
using GalraNix.Helper;
using MelnoVanInterface;
using System.Drawing;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;
using DevExpress.Utils;
using GaldaLix.OfficeData;

namespace GaldaLix.ComponentUI.UserControls
{
    public class IndicatorTreeList : UserControl
    {
        /// <summary>
        /// Shared by every instance; used here only to convert ORDERNUM, ISUSABLE and DECIMALMARKER
        /// strings to int and to get a category name's head characters.
        /// </summary>
        static CommonCalculation calculation = new CommonCalculation("指标树IndicatorTreeList");

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraTreeList.TreeList tvList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn NodeName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn IsCategory;
        private DevExpress.XtraTreeList.Columns.TreeListColumn CategoryCode;
        private DevExpress.XtraTreeList.Columns.TreeListColumn TreeNode;

        /// <summary>
        /// Points to the same TreeList instance as tvList, so outside code can reach the inner
        /// control.
        /// </summary>
        public DevExpress.XtraTreeList.TreeList treelist;

        #region 声明方法、变量

        /// <summary>
        /// 鼠标单击事件
        /// </summary>
        public event EventHandler treeList_MouseClick;

        /// <summary>
        /// 鼠标双击事件
        /// </summary>
        public event EventHandler treeList_MouseDoubleClick;

        /// <summary>
        /// 复选框被选中事件
        /// </summary>
        public event EventHandler treeList_AfterCheckNode;

        /// <summary>
        /// 当前选中节点
        /// </summary>
        private TreeListNode currentSelectedNode;

        /// <summary>
        /// Written by the click, focus-change, check and Enter handlers; outside code can also
        /// overwrite it.
        /// </summary>
        public TreeListNode CurrentSelectedNode
        {
            get { return currentSelectedNode; }
            set { currentSelectedNode = value; }
        }

        private string tmp_String = string.Empty;//记录上次点击的字符

        /// <summary>
        /// Starts empty so the first SetTreeDataTable call loads it; rows are read by CATEGORYCODE,
        /// PCATEGORYCODE, ORDERNUM and the other category columns.
        /// </summary>
        DataTable dtCategory = new DataTable();

        /// <summary>
        /// Indicator rows, matched to category leaves through their CATEGORYCODE column.
        /// </summary>
        DataTable dtContent = new DataTable();

        /// <summary>
        /// 是否加载东财代码树
        /// </summary>
        private bool isLoadExpress;

        /// <summary>
        /// Must be set before BindTreeList, because SetNodeValue reads it as each indicator node is
        /// appended.
        /// </summary>
        public bool IsLoadExpress
        {
            get { return isLoadExpress; }
            set { isLoadExpress = value; }
        }

        /// <summary>
        /// Counts indicator nodes appended by SetNodeValue. BindTreeList does not reset it, so a
        /// second bind keeps counting from the earlier total.
        /// </summary>
        private int Index;

        /// <summary>
        /// 东财代码字典
        /// </summary>
        public Dictionary<int, string[]> dic_IndicatorExress = new Dictionary<int, string[]>();//指标树

        #endregion

        public IndicatorTreeList()
        {
            InitializeComponent();
            // Set only after InitializeComponent, because tvList is created there.
            treelist = tvList;
        }

        #region 释放窗体/重置TreeList选中状态

        /// <summary>
        /// 释放窗体所有资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 取消树形菜单的选中状态
        /// </summary>
        public void UnCheckedTreeListNode()
        {
            // Every node is visited, child nodes included.
            var nodes = new List<TreeListNode>();
            CollectNodes(tvList.Nodes, nodes);
            foreach (TreeListNode node in nodes)
            {
                // The node is looked up again by Id and its CheckState set directly; parents and
                // children are not recomputed here.
                tvList.FindNodeByID(node.Id).CheckState = CheckState.Unchecked;
            }
        }
        #endregion

        #region 组件设计器生成的代码

        /// <summary>
        /// The four columns are in the same order as the object arrays passed to AppendNode, so the
        /// index reads elsewhere (node[1] is the flag, node[3] the entity) depend on this order.
        /// Only NodeName is visible. Nodes are appended by hand, so KeyFieldName and
        /// ParentFieldName do not build the tree here.
        /// </summary>
        private void InitializeComponent()
        {
            this.tvList = new DevExpress.XtraTreeList.TreeList();
            this.NodeName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.IsCategory = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.CategoryCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.TreeNode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            ((System.ComponentModel.ISupportInitialize)(this.tvList)).BeginInit();
            this.SuspendLayout();
            // 
            // tvList
            // 
            this.tvList.Appearance.Empty.BackColor = System.Drawing.Color.White;
            this.tvList.Appearance.Empty.Options.UseBackColor = true;
            this.tvList.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(231, 242, 254);
            this.tvList.Appearance.EvenRow.ForeColor = System.Drawing.Color.Black;
            this.tvList.Appearance.EvenRow.Options.UseBackColor = true;
            this.tvList.Appearance.EvenRow.Options.UseForeColor = true;
            this.tvList.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(193, 216, 247);
            this.tvList.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
            this.tvList.Appearance.FocusedCell.Options.UseBackColor = true;
            this.tvList.Appearance.FocusedCell.Options.UseForeColor = true;
            this.tvList.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(193, 216, 247);
            this.tvList.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.tvList.Appearance.FocusedRow.Options.UseBackColor = true;
            this.tvList.Appearance.FocusedRow.Options.UseForeColor = true;
            this.tvList.Appearance.FooterPanel.BackColor = System.Drawing.Color.FromArgb(221, 236, 254);
            this.tvList.Appearance.FooterPanel.BackColor2 = System.Drawing.Color.FromArgb(132, 171, 228);
            this.tvList.Appearance.FooterPanel.BorderColor = System.Drawing.Color.FromArgb(221, 236, 254);
            this.tvList.Appearance.FooterPanel.ForeColor = System.Drawing.Color.Black;
            this.tvList.Appearance.FooterPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.tvList.Appearance.FooterPanel.Options.UseBackColor = true;
            this.tvList.Appearance.FooterPanel.Options.UseBorderColor = true;
            this.tvList.Appearance.FooterPanel.Options.UseForeColor = true;
            this.tvList.Appearance.GroupButton.BackColor = System.Drawing.Color.FromArgb(193, 216, 247);
            this.tvList.Appearance.GroupButton.BorderColor = System.Drawing.Color.FromArgb(193, 216, 247);
            this.tvList.Appearance.GroupButton.ForeColor = System.Drawing.Color.Black;
            this.tvList.Appearance.GroupButton.Options.UseBackColor = true;
            this.tvList.Appearance.GroupButton.Options.UseBorderColor = true;
            this.tvList.Appearance.GroupButton.Options.UseForeColor = true;
            this.tvList.Appearance.GroupFooter.BackColor = System.Drawing.Color.FromArgb(193, 216, 247);
            this.tvList.Appearance.GroupFooter.BorderColor = System.Drawing.Color.FromArgb(193, 216, 247);
            this.tvList.Appearance.GroupFooter.ForeColor = System.Drawing.Color.Black;
            this.tvList.Appearance.GroupFooter.Options.UseBackColor = true;
            this.tvList.Appearance.GroupFooter.Options.UseBorderColor = true;
            this.tvList.Appearance.GroupFooter.Options.UseForeColor = true;
            this.tvList.Appearance.HeaderPanel.BackColor = System.Drawing.Color.FromArgb(221, 236, 254);
            this.tvList.Appearance.HeaderPanel.BackColor2 = System.Drawing.Color.FromArgb(132, 171, 228);
            this.tvList.Appearance.HeaderPanel.BorderColor = System.Drawing.Color.FromArgb(221, 236, 254);
            this.tvList.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
            this.tvList.Appearance.HeaderPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.tvList.Appearance.HeaderPanel.Options.UseBackColor = true;
            this.tvList.Appearance.HeaderPanel.Options.UseBorderColor = true;
            this.tvList.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.tvList.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(193, 216, 247);
            this.tvList.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.FromArgb(208, 224, 251);
            this.tvList.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.tvList.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.tvList.Appearance.HorzLine.BackColor = System.Drawing.Color.FromArgb(193, 216, 247);
            this.tvList.Appearance.HorzLine.Options.UseBackColor = true;
            this.tvList.Appearance.OddRow.BackColor = System.Drawing.Color.White;
            this.tvList.Appearance.OddRow.ForeColor = System.Drawing.Color.Black;
            this.tvList.Appearance.OddRow.Options.UseBackColor = true;
            this.tvList.Appearance.OddRow.Options.UseForeColor = true;
            this.tvList.Appearance.Preview.BackColor = System.Drawing.Color.FromArgb(249, 252, 255);
            this.tvList.Appearance.Preview.ForeColor = System.Drawing.Color.FromArgb(88, 129, 185);
            this.tvList.Appearance.Preview.Options.UseBackColor = true;
            this.tvList.Appearance.Preview.Options.UseForeColor = true;
            this.tvList.Appearance.Row.BackColor = System.Drawing.Color.White;
            this.tvList.Appearance.Row.ForeColor = System.Drawing.Color.Black;
            this.tvList.Appearance.Row.Options.UseBackColor = true;
            this.tvList.Appearance.Row.Options.UseForeColor = true;
            this.tvList.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(193, 216, 247);
            this.tvList.Appearance.SelectedRow.ForeColor = System.Drawing.Color.White;
            this.tvList.Appearance.SelectedRow.Options.UseBackColor = true;
            this.tvList.Appearance.SelectedRow.Options.UseForeColor = true;
            this.tvList.Appearance.TreeLine.BackColor = System.Drawing.Color.FromArgb(193, 216, 247);
            this.tvList.Appearance.TreeLine.Options.UseBackColor = true;
            this.tvList.Appearance.VertLine.BackColor = System.Drawing.Color.FromArgb(193, 216, 247);
            this.tvList.Appearance.VertLine.Options.UseBackColor = true;
            this.tvList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.NodeName,
            this.IsCategory,
            this.CategoryCode,
            this.TreeNode});
            this.tvList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvList.HorzScrollVisibility = DevExpress.XtraTreeList.ScrollVisibility.Always;
            this.tvList.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.tvList.KeyFieldName = "CATEGORYCODE";
            this.tvList.Location = new System.Drawing.Point(0, 0);
            this.tvList.LookAndFeel.SkinName = "Office 2010 Blue";
            this.tvList.Name = "tvList";
            this.tvList.OptionsView.ShowColumns = false;
            this.tvList.OptionsView.ShowFocusedFrame = false;
            this.tvList.OptionsView.ShowHorzLines = false;
            this.tvList.OptionsView.ShowIndicator = false;
            this.tvList.OptionsView.ShowVertLines = false;
            this.tvList.ParentFieldName = "PCATEGORYCODE";
            this.tvList.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.Default;
            this.tvList.Size = new System.Drawing.Size(285, 561);
            this.tvList.TabIndex = 0;
            this.tvList.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.tvList_NodeCellStyle);
            this.tvList.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.tvList_AfterCheckNode);
            this.tvList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.tvList_FocusedNodeChanged);
            this.tvList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvList_KeyDown);
            this.tvList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tvList_MouseClick);
            this.tvList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.tvList_MouseDoubleClick);
            // 
            // NodeName
            // 
            this.NodeName.Caption = "节点名称";
            this.NodeName.FieldName = "NodeName";
            this.NodeName.Name = "NodeName";
            this.NodeName.OptionsColumn.AllowEdit = false;
            this.NodeName.OptionsColumn.AllowMove = false;
            this.NodeName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.NodeName.OptionsColumn.AllowSort = false;
            this.NodeName.OptionsColumn.FixedWidth = true;
            this.NodeName.OptionsColumn.ReadOnly = true;
            this.NodeName.Visible = true;
            this.NodeName.VisibleIndex = 0;
            // 
            // IsCategory
            // 
            this.IsCategory.Caption = "是否是节点";
            this.IsCategory.FieldName = "IsCategory";
            this.IsCategory.Name = "IsCategory";
            this.IsCategory.OptionsColumn.AllowEdit = false;
            this.IsCategory.OptionsColumn.AllowFocus = false;
            this.IsCategory.OptionsColumn.AllowMove = false;
            this.IsCategory.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.IsCategory.OptionsColumn.AllowSort = false;
            this.IsCategory.OptionsColumn.FixedWidth = true;
            this.IsCategory.OptionsColumn.ReadOnly = true;
            this.IsCategory.Width = 95;
            // 
            // CategoryCode
            // 
            this.CategoryCode.Caption = "节点代码";
            this.CategoryCode.FieldName = "CategoryCode";
            this.CategoryCode.Name = "CategoryCode";
            this.CategoryCode.Width = 94;
            // 
            // TreeNode
            // 
            this.TreeNode.Caption = "指标或节点实体";
            this.TreeNode.FieldName = "TreeNode";
            this.TreeNode.Name = "TreeNode";
            // 
            // IndicatorTreeList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tvList);
            this.Name = "IndicatorTreeList";
            this.Size = new System.Drawing.Size(285, 561);
            ((System.ComponentModel.ISupportInitialize)(this.tvList)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region 事件
        /// <summary>
        /// 右边栏被选中的二级节点
        /// </summary>
        /// <returns></returns>
        public List<TreeListNode> GetTreeListCheckedNodes()
        {

            // Every node is examined, so checked descendants are collected too.
            var nodes = new List<TreeListNode>();
            CollectNodes(tvList.Nodes, nodes);
            var checkNodes = new List<TreeListNode>();
            for (int i = 0; i < nodes.Count; i++)
            {
                TreeListNode node = nodes[i];
                if (node.Checked)
                {
                    checkNodes.Add(node);
                }
            }
            // The list is in pre-order: each parent comes before its children, and siblings keep
            // tree order.
            return checkNodes;
        }
        /// <summary>
        /// 加载树形菜单数据源
        /// </summary>
        public void BindTreeList()
        {
            try
            {
                // Clearing first stops a rebind from stacking a second copy of the tree.
                this.tvList.Nodes.Clear();

                // The database is queried only when either table is still empty; later binds reuse
                // the cached rows.
                this.SetTreeDataTable();

                // Root categories are those whose parent code is '0', sorted by ORDERNUM; a null
                // parent makes AppendNode add them at the top level.
                BindTreeList(this.dtCategory.Select(string.Format("PCATEGORYCODE = '0'"), " ORDERNUM ASC"), null);

                // Indicators are attached only after the whole category tree exists, because
                // RecursionTree treats a node as a leaf by checking HasChildren.
                foreach (TreeListNode node in this.tvList.Nodes)
                {
                    this.RecursionTree(node);
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed, so the tree may be left half built.
                LogHelper.Error(ex);
            }
        }

        #endregion

        #region 私有方法
        /// <summary>
        /// Depth-first and pre-order: a node is added before any of its descendants.
        /// </summary>
        private void CollectNodes(TreeListNodes nodes, List<TreeListNode> list)
        {
            foreach (TreeListNode node in nodes)
            {
                list.Add(node);
                CollectNodes(node.Nodes, list);
            }
        }


        /// <summary>
        /// 绑定数据库中树形菜单
        /// </summary>
        /// <param name="drFilters">指标分类</param>
        /// <param name="node">父级字节点</param>
        private void BindTreeList(DataRow[] drFilters, TreeListNode node)
        {
            TreeListNode getNode;

            foreach (DataRow dataRow in drFilters)
            {
                getNode = this.SetNodeValue(node, dataRow, 0);
                // Each new category immediately queries its own children, and the recursion stops
                // when Select returns no rows. Single quotes are doubled for DataTable filter
                // syntax: code A'B becomes the filter PCATEGORYCODE='A''B'.
                this.BindTreeList(this.dtCategory.Select(string.Format("PCATEGORYCODE='{0}'", dataRow["CATEGORYCODE"].ToString().Replace("'", "''")), " ORDERNUM ASC"), getNode);
            }
        }

        /// <summary>
        /// 递归combox指标
        /// </summary>
        /// <param name="rootNode"></param>
        private void RecursionTree(TreeListNode rootNode)
        {
            DataRow[] dataRowsContent;

            // Only nodes below rootNode are examined, so a top-level category with no
            // subcategories gets no indicators.
            foreach (TreeListNode node in rootNode.Nodes)
            {
                // Leafness is judged before indicators are added; a category with no subcategories
                // gains indicator children here, after the loop has already passed it.
                if (node.HasChildren)
                {
                    this.RecursionTree(node);
                }
                else
                {
                    // Indicators are matched through the node's CategoryCode cell and appended in
                    // ORDERNUM order.
                    dataRowsContent = this.dtContent.Select(string.Format("CATEGORYCODE='{0}'", node["CategoryCode"].ToString().Replace("'", "''")), " ORDERNUM ASC");

                    foreach (DataRow item in dataRowsContent)
                    {
                        SetNodeValue(node, item, 1);
                    }
                }
            }
        }

        /// <summary>
        /// 设置节点值
        /// </summary>
        /// <param name="ParentCategoryCode">父节点</param>
        /// <param name="dr">数据行</param>
        /// <param name="isCategory">是否是节点 0表示节点 1表示指标</param>
        /// <returns></returns>
        private TreeListNode SetNodeValue(TreeListNode ParentCategoryCode, DataRow dr, int isCategory)
        {
            TreeListNode node = null;

            string name;

            // Computed once before the branch because both categories and indicators store it.
            int ordernum = calculation.ConvertStrToInt(dr["ORDERNUM"].ToString());

            try
            {
                if (isCategory == 0)
                {
                    name = dr["CategoryName"].ToString();

                    IndicatorCate category = new IndicatorCate();
                    category.CategoryCode = dr["CategoryCode"].ToString();
                    category.CategoryName = name;
                    category.PCategoryCode = dr["PCATEGORYCODE"].ToString();
                    category.CategoryDesc = dr["CATEGORYDESC"].ToString();
                    category.IsUsable = calculation.ConvertStrToInt(dr["ISUSABLE"].ToString());
                    category.OrderNum = ordernum;

                    // Cell values follow the column order; a flag of 0 marks a category for
                    // tvList_NodeCellStyle and the tooltip.
                    node = tvList.AppendNode(new object[] { category.CategoryName, 0, category.CategoryCode, category }, ParentCategoryCode);
                    // The font is set on the whole TreeList on every category append, not on this
                    // node.
                    node.TreeList.Font = new Font("SimSun", 12, FontStyle.Bold);
                }
                else
                {
                    IndicatorFunc indicator = new IndicatorFunc();
                    indicator.FuncCode = dr["INDICATORCODE"].ToString();
                    indicator.FuncEngName = dr["NORVELIX"].ToString();
                    indicator.CategoryCode = dr["CATEGORYCODE"].ToString();
                    indicator.FuncChiName = dr["INDICATORNAME"].ToString();
                    indicator.FuncDESC = dr["INDICATORDESC"].ToString();
                    indicator.FuncSourceName = dr["DATASOURCEENGNAME"].ToString();
                    indicator.FuncFileCol = dr["FIELDNAME"].ToString();
                    indicator.FuncParameter = dr["PARAMETERS"].ToString();
                    indicator.FuncIndicatorCode = dr["INDICATORCODE"].ToString();
                    indicator.OrderNum = ordernum;
                    indicator.ShowFormat = dr["SHOWFORMAT"].ToString();
                    // An empty DECIMALMARKER is converted as "0".
                    indicator.FuncValueDecimal = calculation.ConvertStrToInt(string.IsNullOrEmpty(dr["DECIMALMARKER"].ToString()) ? "0" : dr["DECIMALMARKER"].ToString());
                    indicator.FuncPYName = dr["PYNAME"].ToString();
                    indicator.FuncItemCode = string.IsNullOrEmpty(dr["SUBJECT"].ToString()) ? string.Empty : dr["SUBJECT"].ToString();
                    // A flag of 1 marks an indicator; the tooltip casts cell 3 to IndicatorFunc
                    // when it sees 1.
                    node = tvList.AppendNode(new object[] { indicator.FuncChiName, 1, indicator.CategoryCode, indicator }, ParentCategoryCode);

                    // Incremented for every indicator whether or not IsLoadExpress is set, so the
                    // stored number counts all indicators so far. Example: the third indicator
                    // appended gets Index 3, stored as "3".
                    Index++;
                    if (IsLoadExpress)
                    {
                        AddInExpressDictionary(node, indicator);
                    }
                }

            }
            catch (Exception ex)
            {
                // If an exception occurs before AppendNode returns, null goes back to the caller.
                LogHelper.Error(ex);
            }
            return node;
        }

        private void AddInExpressDictionary(TreeListNode return_Node, IndicatorCate category)
        {
            string[] array;
            // An entry already held under the same node Id is overwritten instead of making Add
            // throw.
            if (!dic_IndicatorExress.TryGetValue(return_Node.Id, out array))
            {
                dic_IndicatorExress.Add(return_Node.Id, GetIndicatorArray(category, return_Node));
            }
            else
            {
                dic_IndicatorExress[return_Node.Id] = GetIndicatorArray(category, return_Node);
            }
        }

        private void AddInExpressDictionary(TreeListNode return_Node, IndicatorFunc func)
        {
            string[] array;
            // Add when the node Id is new; otherwise the existing array is replaced.
            if (!dic_IndicatorExress.TryGetValue(return_Node.Id, out array))
            {
                dic_IndicatorExress.Add(return_Node.Id, GetIndicatorArray(func, return_Node));
            }
            else
            {
                dic_IndicatorExress[return_Node.Id] = GetIndicatorArray(func, return_Node);
            }
        }

        /// <summary>
        /// Array layout: [0] Index at append time, [1] "ChiName|[EngName]", [2] pinyin name, [3]
        /// English name, [4] Chinese name. Example: Chinese X, English Y gives "X|[Y]" at [1].
        /// </summary>
        private string[] GetIndicatorArray(IndicatorFunc func, TreeListNode return_Node)
        {
            int ordernum = func.OrderNum;
            string act = ordernum.ToString();

            return new string[] {
                       Index.ToString(),
                       string.Format("{0}|[{1}]",
                       func.FuncChiName, func.FuncEngName),
                       func.FuncPYName,
                       func.FuncEngName,func.FuncChiName };
        }

        /// <summary>
        /// Same five-slot layout as the indicator overload: [1] and [4] hold the name, [2] its head
        /// characters, and [3] is empty.
        /// </summary>
        private string[] GetIndicatorArray(IndicatorCate category, TreeListNode return_Node)
        {
            int ordernum = category.OrderNum;
            string act = ordernum.ToString();

            return new string[] {
                       Index.ToString(),
                       string.Format("{0}",category.CategoryName),
                       calculation.GetHeadCharacters(category.CategoryName),
                       "",category.CategoryName };
        }


        /// <summary>
        /// The result is a comma list that starts with the prefix, followed by SpecialParameter's
        /// descriptions, then every JSON parameter except Type "261". Each piece ends in a comma,
        /// and the final Substring drops the last one. Example: no special parameters and
        /// parameters A and B give "东财代码,A,B"; with nothing added, only the prefix remains.
        /// </summary>
        private string AppendFuncExpress(IndicatorFunc func)
        {
            string express = string.Format("东财代码,{0}", SpecialParameter(func.FuncEngName, func.FuncIndicatorCode));
            List<ObjectParamter> TemporaryParameter = JSONHelper.DeserializeObject<List<ObjectParamter>>(func.FuncParameter);

            if (TemporaryParameter != null)
            {
                foreach (ObjectParamter paramter in TemporaryParameter)
                {
                    if (paramter.Type == "261") continue;
                    express += paramter.Description + ",";
                }
            }

            return express.Substring(0, express.Length - 1);
        }

        private string SpecialParameter(string funcEngName, string IndicatorCode)
        {
            // Each description is followed by a comma so AppendFuncExpress can join them; the
            // result is empty when GetExtensionParametersByFunName returns null.
            string express = string.Empty;
            ExtensionParameters parameters = IndicatorFunctionUtility.GetExtensionParametersByFunName(funcEngName, IndicatorCode);
            if (parameters != null)
            {
                foreach (ObjectParamter variable in parameters.Parameters)
                {
                    express += variable.Description + ",";
                }
            }

            return express;
        }

        /// <summary>
        /// 设置
        /// </summary>
        private void SetTreeDataTable()
        {
            // A refetch happens when either table has no rows, replacing both tables.
            if (dtCategory.Rows.Count == 0 || dtContent.Rows.Count == 0)
            {
                DataSet ds = DatabaseBLL.IndicatorBLL.GetIndicatorTreeListDataSet();
                dtCategory = ds.Tables["OFF_FUNCCATEGORY"];
                dtContent = ds.Tables["OFF_FUNCDETAIL"];
            }
        }

        #endregion

        /// <summary>
        /// 跳到鼠标单击事件
        /// </summary>
        private void tvList_MouseClick(object sender, MouseEventArgs e)
        {
            if (tvList.Selection.Count > 0)
            {
                // Stored before the event fires so subscribers reading CurrentSelectedNode see the
                // clicked node; with an empty selection nothing happens.
                currentSelectedNode = tvList.Selection[0];
                if (treeList_MouseClick != null)
                {
                    treeList_MouseClick(sender, e);
                }
            }
        }

        /// <summary>
        /// 跳到鼠标双击事件
        /// </summary>
        private void tvList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (tvList.Selection.Count > 0)
            {
                // CurrentSelectedNode is updated only when something subscribes to the
                // double-click event.
                if (treeList_MouseDoubleClick != null)
                {
                    currentSelectedNode = tvList.Selection[0];
                    if (treeList_MouseDoubleClick != null)
                    {
                        treeList_MouseDoubleClick(sender, e);
                    }
                }
            }
        }

        /// <summary>
        /// 鼠标点击指标触发
        /// </summary>
        private void tvList_AfterCheckNode(object sender, NodeEventArgs e)
        {
            // The selection is read before the checked node is selected on the next line, so
            // CurrentSelectedNode can be a different node from e.Node.
            currentSelectedNode = tvList.Selection[0];
            tvList.FindNodeByID(e.Node.Id).Selected = true;

            if (e.Node.ParentNode != null)
            {
                tvList.BeginUpdate();
                // Ancestors take exactly the child's state, not a mixed state. Checking one leaf
                // checks every ancestor, and unchecking it unchecks every ancestor even if
                // siblings stay checked.
                RecursionCheckParentNode(e.Node.ParentNode, e.Node.Checked);
                tvList.EndUpdate();
            }

            if (e.Node.Nodes.Count > 0)
            {
                RecursionCheckChildNode(e.Node, e.Node.Checked);
            }

            // Raised after propagation, so subscribers calling GetTreeListCheckedNodes see the
            // final states.
            if (treeList_AfterCheckNode != null)
            {
                this.treeList_AfterCheckNode(sender, e);
            }
        }

        /// <summary>
        /// 递归 改变树形菜单子节点的选中状态
        /// </summary>
        private void RecursionCheckChildNode(TreeListNode treeNode,bool IsChecked)
        {
            // The node itself and every descendant get IsChecked; BeginUpdate/EndUpdate pairs nest
            // once per level that has children.
            if (treeNode.HasChildren)
            {
                tvList.BeginUpdate();
                treeNode.Checked = IsChecked;
                TreeListNodes nodes = treeNode.Nodes;
                for (int i = 0; i < nodes.Count; i++)
                {
                    TreeListNode node = nodes[i];
                    RecursionCheckChildNode(node,IsChecked);
                }
                tvList.EndUpdate();
            }
            else
            {
                treeNode.Checked = IsChecked;
            }
        }

        /// <summary>
        /// 递归 改变树形菜单父节点的选中状态
        /// </summary>
        /// <param name="treeNode"></param>
        private void RecursionCheckParentNode(TreeListNode treeNode,bool IsChecked)
        {
            // Walks up one parent per call until the root, setting each to the same state.
            treeNode.CheckState = IsChecked ? CheckState.Checked : CheckState.Unchecked;
            if (treeNode.ParentNode != null)
            {
                RecursionCheckParentNode(treeNode.ParentNode, IsChecked);
            }
        }

        /// <summary>
        /// 改变节点字体
        /// </summary>
        private void tvList_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            // Cell 1 is the category/indicator flag; only categories ("0") get the bold 9pt font,
            // which overrides the control font set in SetNodeValue.
            if (String.Equals(e.Node[1].ToString(), "0"))
            {
                e.Appearance.Font = new Font("微软雅黑", 9F, FontStyle.Bold);
            }
        }

        /// <summary>
        /// 提示
        /// </summary>
        private void toolTipController1_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl is TreeList)
            {
                TreeList tl = (TreeList)e.SelectedControl;
                TreeListHitInfo hInfo = tl.CalcHitInfo(e.ControlMousePosition);
                string text = string.Empty;
                if (hInfo.HitInfoType == HitInfoType.Cell)
                {
                    object tabInfo = new DevExpress.XtraTreeList.ViewInfo.TreeListCellToolTipInfo(hInfo.Node,
                        hInfo.Column, null);
                    // Indicator cells (flag 1) show the description from the entity in cell 3;
                    // categories show their name from cell 0.
                    if (int.Parse(hInfo.Node["IsCategory"].ToString()) == 1)
                        text = string.Format("函数说明：\n函数描述：{0}", ((IndicatorFunc)hInfo.Node[3]).FuncDESC);
                    else
                        text = string.Format("{0}", hInfo.Node[0].ToString());

                    e.Info = new ToolTipControlInfo(tabInfo, text);
                }
            }
        }

        /// <summary>
        /// 左右按键切换
        /// </summary>
        private void tvList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            if (tvList.Selection.Count > 0)
            {
                // Selecting the focused node makes arrow-key navigation behave like a click,
                // raising treeList_MouseClick with FocusedNodeChangedEventArgs instead of
                // MouseEventArgs.
                this.tvList.FocusedNode.Selected = true;
                currentSelectedNode = tvList.Selection[0];//缺少这个操作 ，致使单击节点不显示右侧列表
                if (treeList_MouseClick != null)
                {
                    this.treeList_MouseClick(sender, e);
                }
            }
        }
        //键盘回车触发双击事件
        private void tvList_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter raises treeList_MouseDoubleClick with KeyEventArgs, so subscribers cannot
            // assume mouse event arguments.
            if (e.KeyCode == Keys.Enter)
            {
                if (tvList.Selection.Count > 0)
                {
                    if (treeList_MouseDoubleClick != null)
                    {
                        currentSelectedNode = tvList.Selection[0];
                        if (treeList_MouseDoubleClick != null)
                        {
                            treeList_MouseDoubleClick(sender, e);
                        }
                    }
                }

            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;
using LanraVel;
using GaldaLix.OfficeData;
using GalraNix.Entity;
using BrisaTia.Utils;
using GalraNix.Helper;
using GalraNix;

namespace GaldaLix.ComponentUI.UserControls
{
    public class IndicatorTreeList : UserControl
    {
        #region Singleton
        static CommonCalculation calculation = new CommonCalculation("指标树IndicatorTreeList");
        #endregion

        #region 构造函数
        public IndicatorTreeList()
        {
            InitializeComponent();
            treelist = tvList;
        } 
        #endregion

        #region 属性
        public TreeList treelist;
        private TreeListNode currentSelectedNode;
        public TreeListNode CurrentSelectedNode
        {
            get { return currentSelectedNode; }
            set { currentSelectedNode = value; }
        }
        private bool isLoadExpress = false;
        public bool IsLoadExpress
        {
            get { return isLoadExpress; }
            set { isLoadExpress = value; }
        }
        private int Index;
        private string tmp_String = string.Empty;
        private DataTable dtCategory = new DataTable();
        private DataTable dtContent = new DataTable();
        public Dictionary<int, string[]> dic_IndicatorExress = new Dictionary<int, string[]>(); 
        #endregion

        #region 事件
        public event EventHandler treeList_MouseClick;

        public event EventHandler treeList_MouseDoubleClick;

        public event EventHandler treeList_AfterCheckNode;
        #endregion

        #region 重置指标树NODE
        /// <summary>
        /// 重置指标树NODE
        /// </summary>
        public void UnCheckedTreeListNode()
        {
            List<TreeListNode> nodes = new List<TreeListNode>();
            CollectNodes(tvList.Nodes, nodes);
            foreach (TreeListNode node in nodes)
            {
                tvList.FindNodeByID(node.Id).CheckState = CheckState.Unchecked;
            }
        } 
        #endregion

        #region 取得节点NODE LIST
        /// <summary>
        /// 取得节点NODE LIST
        /// </summary>
        /// <returns></returns>
        public List<TreeListNode> GetTreeListCheckedNodes()
        {
            List<TreeListNode> TheAllNodes = new List<TreeListNode>();
            CollectNodes(tvList.Nodes, TheAllNodes);
            List<TreeListNode> list = new List<TreeListNode>();
            TreeListNode node;
            for (int i = 0, k = TheAllNodes.Count; i < k; i++)
            {
                node = TheAllNodes[i];
                if (node.Checked)
                {
                    list.Add(node);
                }
            }
            return list;
        } 

        private void CollectNodes(TreeListNodes nodes, List<TreeListNode> list)
        {
            foreach (TreeListNode node in nodes)
            {
                list.Add(node);
                CollectNodes(node.Nodes, list);
            }
        }
        #endregion

        #region 绑定指标树
        /// <summary>
        /// 绑定指标树
        /// </summary>
        public void BindTreeList()
        {
            try
            {
                //先清空指标树之后取得DataTable,然后绑定指标树NODE
                tvList.Nodes.Clear();
                //取得节点树和节点内容
                SetTreeDataTable();
                //查询一级节点
                BindTreeList(dtCategory.Select(string.Format("PCATEGORYCODE = '0'"), " ORDERNUM ASC"), null);
                //此时绑定二级节点
                foreach (TreeListNode node in tvList.Nodes)
                {
                    //此处递归绑定指标树
                    RecursionTree(node);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }
        #endregion

        #region 绑定指标树
        /// <summary>
        /// 绑定指标树
        /// </summary>
        /// <param name="drFilters"></param>
        /// <param name="node"></param>
        private void BindTreeList(DataRow[] drFilters, TreeListNode node)
        {
            foreach (DataRow dr in drFilters)
            {
                TreeListNode node1 = SetNodeValue(node, dr, 0);
                //此处递归
                BindTreeList(dtCategory.Select(string.Format("PCATEGORYCODE='{0}'", dr["CATEGORYCODE"].ToString().Replace("'", "''")), " ORDERNUM ASC"), node1);
            }
        } 
        #endregion

        #region 递归绑定指标树
        /// <summary>
        /// 递归绑定指标树
        /// </summary>
        /// <param name="rootNode"></param>
        private void RecursionTree(TreeListNode rootNode)
        {
            foreach (TreeListNode node in rootNode.Nodes)
            {
                if (node.HasChildren)
                {
                    //此处递归调用
                    RecursionTree(node);
                }
                else
                {
                    //节点内容
                    DataRow[] drs = dtContent.Select(string.Format("CATEGORYCODE='{0}'", node["CategoryCode"].ToString().Replace("'", "''")), " ORDERNUM ASC");
                    //加载节点对应指标
                    foreach (DataRow dr in drs)
                    {
                        SetNodeValue(node, dr, 1);
                    }
                }
            } 
        } 
        #endregion

        #region 设置指标树节点值
        /// <summary>
        /// 设置指标树节点值
        /// </summary>
        /// <param name="ParentCategoryCode"></param>
        /// <param name="dr"></param>
        /// <param name="isCategory"></param>
        /// <returns></returns>
        private TreeListNode SetNodeValue(TreeListNode ParentCategoryCode, DataRow dr, int isCategory)
        {
            TreeListNode return_Node = null;
            string CategoryName;
            int orderNum = calculation.ConvertStrToInt(dr["ORDERNUM"].ToString());
            try
            {
                //根据节点信息
                if (isCategory == 0)
                {
                    //获取节点名称
                    CategoryName = dr["CategoryName"].ToString();

                    IndicatorCate category = new IndicatorCate();
                    category.CategoryCode = dr["CategoryCode"].ToString();
                    category.CategoryName = CategoryName;
                    category.PCategoryCode = dr["PCATEGORYCODE"].ToString();
                    category.CategoryDesc = dr["CATEGORYDESC"].ToString();
                    category.IsUsable = calculation.ConvertStrToInt(dr["ISUSABLE"].ToString());
                    category.OrderNum = orderNum;

                    return_Node = tvList.AppendNode(new object[] { category.CategoryName, 0, category.CategoryCode, category }, ParentCategoryCode);
                    return_Node.TreeList.Font = new System.Drawing.Font("SimSun", 12F, System.Drawing.FontStyle.Bold);
                }
                else
                {   //获取指标信息
                    IndicatorFunc func = new IndicatorFunc();
                    func.FuncCode = dr["INDICATORCODE"].ToString();
                    func.FuncEngName = dr["NORVELIX"].ToString();
                    func.CategoryCode = dr["CATEGORYCODE"].ToString();
                    func.FuncChiName = dr["INDICATORNAME"].ToString();
                    func.FuncDESC = dr["INDICATORDESC"].ToString();
                    func.FuncSourceName = dr["DATASOURCEENGNAME"].ToString();
                    func.FuncFileCol = dr["FIELDNAME"].ToString();
                    func.FuncParameter = dr["PARAMETERS"].ToString();
                    func.FuncIndicatorCode = dr["INDICATORCODE"].ToString();
                    func.OrderNum = orderNum;
                    func.ShowFormat = dr["SHOWFORMAT"].ToString();

                    func.FuncValueDecimal = calculation.ConvertStrToInt(string.IsNullOrEmpty(dr["DECIMALMARKER"].ToString()) ? "0" : dr["DECIMALMARKER"].ToString());
                    func.FuncPYName = dr["PYNAME"].ToString();
                    func.FuncItemCode = string.IsNullOrEmpty(dr["SUBJECT"].ToString()) ? string.Empty : dr["SUBJECT"].ToString();

                    return_Node = tvList.AppendNode(new object[] { func.FuncChiName, 1, func.CategoryCode, func }, ParentCategoryCode);

                    //保存指标字典信息
                    Index++;
                    if (IsLoadExpress) AddInExpressDictionary(return_Node, func);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
            return return_Node;
        } 
        #endregion

        #region ADD IN EXPRESS DICTIONARY 保存指标树指标字典
        /// <summary>
        /// 保存指标树指标字典
        /// </summary>
        /// <param name="return_Node"></param>
        /// <param name="category"></param>
        private void AddInExpressDictionary(TreeListNode return_Node, IndicatorCate category)
        {
            string[] tempString;
            if (!dic_IndicatorExress.TryGetValue(return_Node.Id, out tempString))
                dic_IndicatorExress.Add(return_Node.Id, GetIndicatorArray(category, return_Node));
            else
                dic_IndicatorExress[return_Node.Id] = GetIndicatorArray(category, return_Node);
        }

        /// <summary>
        /// 保存指标树指标字典
        /// </summary>
        /// <param name="return_Node"></param>
        /// <param name="category"></param>
        private void AddInExpressDictionary(TreeListNode return_Node, IndicatorFunc func)
        {
            string[] tempString;
            if (!dic_IndicatorExress.TryGetValue(return_Node.Id, out tempString))
                dic_IndicatorExress.Add(return_Node.Id, GetIndicatorArray(func, return_Node));
            else
                dic_IndicatorExress[return_Node.Id] = GetIndicatorArray(func, return_Node);
        } 
        #endregion

        #region 取得指标树信息
        /// <summary>
        /// 取得指标树信息
        /// </summary>
        /// <param name="func"></param>
        /// <param name="return_Node"></param>
        /// <returns></returns>
        private string[] GetIndicatorArray(IndicatorFunc func, TreeListNode return_Node)
        {
            string orderNum = func.OrderNum.ToString();
            return new string[]{
                Index.ToString(),
                string.Format("{0}|[{1}]", func.FuncChiName, func.FuncEngName),
                func.FuncPYName,
                func.FuncEngName,
                func.FuncChiName
            };
        }


        /// <summary>
        /// 取得指标树信息
        /// </summary>
        /// <param name="func"></param>
        /// <param name="return_Node"></param>
        /// <returns></returns>
        private string[] GetIndicatorArray(IndicatorCate category, TreeListNode return_Node)
        {
            string orderNum = category.OrderNum.ToString();
            return new string[]{
                Index.ToString(),
                string.Format("{0}", category.CategoryName),
                calculation.GetHeadCharacters(category.CategoryName),
                "",
                category.CategoryName
            };
        } 

        /// <summary>
        /// 取得指标树指标表达式
        /// </summary>
        /// <param name="func"></param>
        /// <returns></returns>
        private string AppendFuncExpress(IndicatorFunc func)
        {
            string toolExpress = string.Format("东财代码,{0}", SpecialParameter(func.FuncEngName, func.FuncIndicatorCode));
            List<ObjectParamter> list = JSONHelper.DeserializeObject<List<ObjectParamter>>(func.FuncParameter);
            if (list != null)
            {
                foreach (var m in list)
                {
                    if (m.Type != "261")
                        toolExpress += m.Description + ",";
                }
            }
            return toolExpress.Substring(0, toolExpress.Length - 1);
        }

        /// <summary>
        /// 取得指标树指标表达式
        /// </summary>
        /// <param name="FuncEngName"></param>
        /// <returns></returns>
        private string SpecialParameter(string funcEngName, string IndicatorCode)
        {
            string returnExpress = string.Empty;
            ExtensionParameters p = IndicatorFunctionUtility.GetExtensionParametersByFunName(funcEngName, IndicatorCode);

            if (p != null)
            {
                foreach (var m in p.Parameters)
                {
                    returnExpress += m.Description + ",";

                }
            }
            return returnExpress;
        }
        #endregion

        #region 取得指标树节点和节点内容DataTable
        /// <summary>
        /// 取得指标树节点和节点内容DataTable
        /// </summary>
        private void SetTreeDataTable()
        {
            if (dtCategory.Rows.Count == 0 || dtContent.Rows.Count == 0)
            {
                var ds = GaldaLix.OfficeData.DatabaseBLL.IndicatorBLL.GetIndicatorTreeListDataSet();
                //指标数据库中指标节点的表＿根据PCATEGORYCODE和ISUSABLE
                this.dtCategory = ds.Tables["OFF_FUNCCATEGORY"];
                //指标数据库中指标内容的表＿根据CATEGORYCODE和INDICATORNAME
                this.dtContent = ds.Tables["OFF_FUNCDETAIL"];
            }
        }
        #endregion

        #region 事件

        private void tvList_MouseClick(object sender, MouseEventArgs e)
        {
            if (tvList.Selection.Count > 0)
            {
                currentSelectedNode = tvList.Selection[0];
                if (treeList_MouseClick != null)
                    treeList_MouseClick(sender, e);
            }

        }

        private void tvList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (tvList.Selection.Count > 0 && treeList_MouseDoubleClick != null)
            {
                currentSelectedNode = tvList.Selection[0];
                if (treeList_MouseDoubleClick != null)
                    treeList_MouseDoubleClick(sender, e);
            }
        }

        private void tvList_AfterCheckNode(object sender, NodeEventArgs e)
        {
            currentSelectedNode = tvList.Selection[0];

            tvList.FindNodeByID(e.Node.Id).Selected = true;

            if (e.Node.ParentNode != null)
            {
                tvList.BeginUpdate();
                RecursionCheckParentNode(e.Node.ParentNode, e.Node.Checked);
                tvList.EndUpdate();
            }

            if (e.Node.Nodes.Count > 0)
            {
                RecursionCheckChildNode(e.Node, e.Node.Checked);
            }

            if (treeList_AfterCheckNode != null)
            {
                treeList_AfterCheckNode(sender, e);
            }
        }
        private void RecursionCheckChildNode(TreeListNode treeNode, bool IsChecked)
        {
            if (treeNode.HasChildren)
            {
                tvList.BeginUpdate();
                treeNode.Checked = IsChecked;
                TreeListNodes nodes = treeNode.Nodes;
                TreeListNode node;
                for (int i = 0, k = nodes.Count; i < k; i++)
                {
                    node = nodes[i];
                    //此处是递归调用
                    RecursionCheckChildNode(node, IsChecked);
                }

                tvList.EndUpdate();
            }
            else
                treeNode.Checked = IsChecked;
        }

        private void RecursionCheckParentNode(TreeListNode treeNode, bool IsChecked)
        {
            treeNode.CheckState = IsChecked ? CheckState.Checked : CheckState.Unchecked;
            if (treeNode.ParentNode != null)
            {
                RecursionCheckParentNode(treeNode.ParentNode, IsChecked);
            }
        }
        private void tvList_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            if (string.Equals(e.Node[1].ToString(), "0"))
                e.Appearance.Font = new Font("微软雅黑", 9F, FontStyle.Bold);
        }

        private void toolTipController1_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl is TreeList)
            {
                TreeList tree = (TreeList)e.SelectedControl;
                TreeListHitInfo info = tree.CalcHitInfo(e.ControlMousePosition);
                string ToolTip = string.Empty;
                if (info.HitInfoType == HitInfoType.Cell)
                {
                    var obj = new TreeListCellToolTipInfo(info.Node, info.Column, null);

                    if (int.Parse(info.Node["IsCategory"].ToString()) == 1)
                        ToolTip = string.Format("函数说明：\n" +
                                                "函数描述：{0}",
                            ((IndicatorFunc)info.Node[3]).FuncDESC);
                    else
                        ToolTip = string.Format("{0}", info.Node[0].ToString());

                    e.Info = new DevExpress.Utils.ToolTipControlInfo(obj, ToolTip);
                }
            }
        }
        #endregion

        private void tvList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            if (tvList.Selection.Count > 0)
            {
                tvList.FocusedNode.Selected = true;
                currentSelectedNode = tvList.Selection[0];
                if (treeList_MouseClick != null)
                    treeList_MouseClick(sender, e);
            }
        }

        private void tvList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (tvList.Selection.Count > 0 && treeList_MouseDoubleClick != null)
                {
                    currentSelectedNode = tvList.Selection[0];
                    if (treeList_MouseDoubleClick != null)
                        treeList_MouseDoubleClick(sender, e);
                }
            }
        }

        #region 设计器代码
        private IContainer components = null;
        private TreeList tvList;
        private TreeListColumn NodeName;
        private TreeListColumn IsCategory;
        private TreeListColumn CategoryCode;
        private TreeListColumn TreeNode;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tvList = new TreeList();
            this.NodeName = new TreeListColumn();
            this.IsCategory = new TreeListColumn();
            this.CategoryCode = new TreeListColumn();
            this.TreeNode = new TreeListColumn();
            ((ISupportInitialize)(this.tvList)).BeginInit();
            this.SuspendLayout();
            // 
            // tvList
            // 
            this.tvList.Appearance.Empty.BackColor = Color.White;
            this.tvList.Appearance.Empty.Options.UseBackColor = true;
            this.tvList.Appearance.EvenRow.BackColor = Color.FromArgb(231, 242, 254);
            this.tvList.Appearance.EvenRow.ForeColor = Color.Black;
            this.tvList.Appearance.EvenRow.Options.UseBackColor = true;
            this.tvList.Appearance.EvenRow.Options.UseForeColor = true;
            this.tvList.Appearance.FocusedCell.BackColor = Color.FromArgb(193, 216, 247);
            this.tvList.Appearance.FocusedCell.ForeColor = Color.Black;
            this.tvList.Appearance.FocusedCell.Options.UseBackColor = true;
            this.tvList.Appearance.FocusedCell.Options.UseForeColor = true;
            this.tvList.Appearance.FocusedRow.BackColor = Color.FromArgb(193, 216, 247);
            this.tvList.Appearance.FocusedRow.ForeColor = Color.White;
            this.tvList.Appearance.FocusedRow.Options.UseBackColor = true;
            this.tvList.Appearance.FocusedRow.Options.UseForeColor = true;
            this.tvList.Appearance.FooterPanel.BackColor = Color.FromArgb(221, 236, 254);
            this.tvList.Appearance.FooterPanel.BackColor2 = Color.FromArgb(132, 171, 228);
            this.tvList.Appearance.FooterPanel.BorderColor = Color.FromArgb(221, 236, 254);
            this.tvList.Appearance.FooterPanel.ForeColor = Color.Black;
            this.tvList.Appearance.FooterPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.tvList.Appearance.FooterPanel.Options.UseBackColor = true;
            this.tvList.Appearance.FooterPanel.Options.UseBorderColor = true;
            this.tvList.Appearance.FooterPanel.Options.UseForeColor = true;
            this.tvList.Appearance.GroupButton.BackColor = Color.FromArgb(193, 216, 247);
            this.tvList.Appearance.GroupButton.BorderColor = Color.FromArgb(193, 216, 247);
            this.tvList.Appearance.GroupButton.ForeColor = Color.Black;
            this.tvList.Appearance.GroupButton.Options.UseBackColor = true;
            this.tvList.Appearance.GroupButton.Options.UseBorderColor = true;
            this.tvList.Appearance.GroupButton.Options.UseForeColor = true;
            this.tvList.Appearance.GroupFooter.BackColor = Color.FromArgb(193, 216, 247);
            this.tvList.Appearance.GroupFooter.BorderColor = Color.FromArgb(193, 216, 247);
            this.tvList.Appearance.GroupFooter.ForeColor = Color.Black;
            this.tvList.Appearance.GroupFooter.Options.UseBackColor = true;
            this.tvList.Appearance.GroupFooter.Options.UseBorderColor = true;
            this.tvList.Appearance.GroupFooter.Options.UseForeColor = true;
            this.tvList.Appearance.HeaderPanel.BackColor = Color.FromArgb(221, 236, 254);
            this.tvList.Appearance.HeaderPanel.BackColor2 = Color.FromArgb(132, 171, 228);
            this.tvList.Appearance.HeaderPanel.BorderColor = Color.FromArgb(221, 236, 254);
            this.tvList.Appearance.HeaderPanel.ForeColor = Color.Black;
            this.tvList.Appearance.HeaderPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.tvList.Appearance.HeaderPanel.Options.UseBackColor = true;
            this.tvList.Appearance.HeaderPanel.Options.UseBorderColor = true;
            this.tvList.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.tvList.Appearance.HideSelectionRow.BackColor = Color.FromArgb(193, 216, 247);
            this.tvList.Appearance.HideSelectionRow.ForeColor = Color.FromArgb(208, 224, 251);
            this.tvList.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.tvList.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.tvList.Appearance.HorzLine.BackColor = Color.FromArgb(193, 216, 247);
            this.tvList.Appearance.HorzLine.Options.UseBackColor = true;
            this.tvList.Appearance.OddRow.BackColor = Color.White;
            this.tvList.Appearance.OddRow.ForeColor = Color.Black;
            this.tvList.Appearance.OddRow.Options.UseBackColor = true;
            this.tvList.Appearance.OddRow.Options.UseForeColor = true;
            this.tvList.Appearance.Preview.BackColor = Color.FromArgb(249, 252, 255);
            this.tvList.Appearance.Preview.ForeColor = Color.FromArgb(88, 129, 185);
            this.tvList.Appearance.Preview.Options.UseBackColor = true;
            this.tvList.Appearance.Preview.Options.UseForeColor = true;
            this.tvList.Appearance.Row.BackColor = Color.White;
            this.tvList.Appearance.Row.ForeColor = Color.Black;
            this.tvList.Appearance.Row.Options.UseBackColor = true;
            this.tvList.Appearance.Row.Options.UseForeColor = true;
            this.tvList.Appearance.SelectedRow.BackColor = Color.FromArgb(193, 216, 247);
            this.tvList.Appearance.SelectedRow.ForeColor = Color.White;
            this.tvList.Appearance.SelectedRow.Options.UseBackColor = true;
            this.tvList.Appearance.SelectedRow.Options.UseForeColor = true;
            this.tvList.Appearance.TreeLine.BackColor = Color.FromArgb(193, 216, 247);
            this.tvList.Appearance.TreeLine.Options.UseBackColor = true;
            this.tvList.Appearance.VertLine.BackColor = Color.FromArgb(193, 216, 247);
            this.tvList.Appearance.VertLine.Options.UseBackColor = true;
            this.tvList.Columns.AddRange(new TreeListColumn[] {
            this.NodeName,
            this.IsCategory,
            this.CategoryCode,
            this.TreeNode});
            this.tvList.Dock = DockStyle.Fill;
            this.tvList.HorzScrollVisibility = ScrollVisibility.Always;
            this.tvList.ImeMode = ImeMode.Disable;
            this.tvList.KeyFieldName = "CATEGORYCODE";
            this.tvList.Location = new Point(0, 0);
            this.tvList.LookAndFeel.SkinName = "Office 2010 Blue";
            this.tvList.Name = "tvList";
            this.tvList.OptionsView.ShowColumns = false;
            this.tvList.OptionsView.ShowFocusedFrame = false;
            this.tvList.OptionsView.ShowHorzLines = false;
            this.tvList.OptionsView.ShowIndicator = false;
            this.tvList.OptionsView.ShowVertLines = false;
            this.tvList.ParentFieldName = "PCATEGORYCODE";
            this.tvList.ShowButtonMode = ShowButtonModeEnum.Default;
            this.tvList.Size = new Size(285, 561);
            this.tvList.TabIndex = 0;
            this.tvList.NodeCellStyle += new GetCustomNodeCellStyleEventHandler(this.tvList_NodeCellStyle);
            this.tvList.AfterCheckNode += new NodeEventHandler(this.tvList_AfterCheckNode);
            this.tvList.FocusedNodeChanged += new FocusedNodeChangedEventHandler(this.tvList_FocusedNodeChanged);
            this.tvList.KeyDown += new KeyEventHandler(this.tvList_KeyDown);
            this.tvList.MouseClick += new MouseEventHandler(this.tvList_MouseClick);
            this.tvList.MouseDoubleClick += new MouseEventHandler(this.tvList_MouseDoubleClick);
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
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tvList);
            this.Name = "IndicatorTreeList";
            this.Size = new Size(285, 561);
            ((ISupportInitialize)(this.tvList)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}

/*
 * Shows indicator categories in a checkbox tree and turns the checked ones into nested
 * FormatedSelectedNode entries. It can also reduce the selection to a map from data source to
 * field names. BindTIndexView binds the preloaded category list, and the check handlers keep
 * descendants and ancestors consistent with each click. GetSelectedFormatedIndex collects checked
 * leaf categories and then attaches the matching indicators recursively.
 * GetSelectedDataSourceAndIndex walks that result and groups "DataSource,FieldName" pairs by data
 * source.
 */
namespace GaldaLix.ComponentUI.UserControls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using DevExpress.XtraEditors;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Columns;
    using DevExpress.XtraTreeList.Nodes;

    using WellaNia.XtraTreeList;

    using BrisaTia.Entity;
    using BrisaTia.Utils;

    public class IndexTreeList : UserControl
    {
        private EMTreeList TLIndexes;
        private TreeListColumn tLNodeName;
        private TreeListColumn tLNodeCode;
        private TreeListColumn tLNodeType;
        private TreeListColumn tLPNode;
        private TreeListColumn tLFieldName;
        private TreeListColumn tLDataSource;
        private TreeListColumn tLID;
        /// <summary>
        /// Both lists are loaded once, when the control is constructed. Categories feed the tree,
        /// and indicators are matched later by PCode in FillCategoryWithIndex.
        /// </summary>
        private readonly List<IndicatorInfo> allCategories = IndicatorUtility.GetAllCategories();
        private readonly List<IndicatorInfo> allIndicators = IndicatorUtility.GetAllIndicatores();


        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public IndexTreeList()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        /// <param name="rootValue"></param>
        public void BindTIndexView(int rootValue)
        {
            // RootValue must be set before DataSource so the tree is built from the new root; the
            // designer default is the string "101003", and here it is replaced by the int as a string.
            this.TLIndexes.RootValue = rootValue.ToString();
            // With KeyFieldName "NodeCode" and ParentFieldName "PCode", the tree links rows by
            // code, and its root nodes are those whose PCode equals RootValue.
            this.TLIndexes.DataSource = this.allCategories;
            this.TLIndexes.ExpandAll();
        }

        private void TLIndexes_BeforeCheckNode(object sender, CheckNodeEventArgs e)
        {
            // Any previous state other than Checked, including Indeterminate, becomes Checked. So
            // clicking a half-checked parent checks its whole branch instead of clearing it.
            e.State = e.PrevState == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked;
        }

        private void TLIndexes_AfterCheckNode(object sender, NodeEventArgs e)
        {
            // The new state is pushed down to every descendant first, and then each ancestor is
            // recomputed from its children.
            this.SetCheckedChildNodes(e.Node, e.Node.CheckState);
            this.SetCheckedParentNodes(e.Node, e.Node.CheckState);
        }

        private void SetCheckedChildNodes(TreeListNode node, CheckState check)
        {
            // This recurses depth-first, so a checked node forces every node below it to the same
            // state, however deep.
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                node.Nodes[i].CheckState = check;
                this.SetCheckedChildNodes(node.Nodes[i], check);
            }
        }

        private void SetCheckedParentNodes(TreeListNode node, CheckState check)
        {
            if (node.ParentNode != null)
            {
                // Siblings are scanned for any state that differs from the clicked node's state.
                // For example, if one of three children is Unchecked while the clicked one is
                // Checked, the parent becomes Indeterminate; if all three match, the parent takes
                // that state.
                bool b = false;
                for (int i = 0; i < node.ParentNode.Nodes.Count; i++)
                {
                    CheckState state = node.ParentNode.Nodes[i].CheckState;
                    if (!check.Equals(state))
                    {
                        b = !b;
                        break;
                    }
                }
                node.ParentNode.CheckState = b ? CheckState.Indeterminate : check;
                // The clicked node's state is passed upward, not the parent's result. An
                // Indeterminate parent therefore differs from it and also makes the grandparent
                // Indeterminate.
                this.SetCheckedParentNodes(node.ParentNode, check);
            }
        }

        //获取所选核算项所对应的基础数据源
        public Dictionary<string, List<string>> GetSelectedDataSourceAndIndex()
        {
            // The dictionary is built fresh on each call, so earlier selections never carry over.
            Dictionary<string, List<string>> selectedIndex = new Dictionary<string, List<string>>();
            this.GetSelectedDataSourceAndIndex(selectedIndex);
            return selectedIndex;
        }

        private void GetSelectedDataSourceAndIndex(Dictionary<string, List<string>> selectedIndex)
        {
            List<FormatedSelectedNode> formatedIndexed = this.GetSelectedFormatedIndex();
            ExtractDataSourceAndFields(selectedIndex, formatedIndexed);
        }

        private static void ExtractDataSourceAndFields(Dictionary<string, List<string>> selectedIndex, List<FormatedSelectedNode> formatedIndexed)
        {
            // A NodeType of "0" marks a grouping entry, and only its ChildrenNodes are searched.
            // Any other entry contributes its pair. For example, "Sales,Amount" and "Sales,Qty"
            // give {"Sales": ["Amount","Qty"]}, and a repeated "Sales,Amount" is ignored.
            foreach (FormatedSelectedNode node in formatedIndexed)
            {
                if (!node.NodeType.Equals("0"))
                {
                    KeyValuePair<string, string> index = node.index;
                    string[] arr = index.Value.Split(',');
                    // This is a linear scan with ordinal string equality, giving the same answer
                    // as ContainsKey for this dictionary.
                    if (!IsKeyInDictionary(selectedIndex, arr[0]))
                    {
                        List<string> list = new List<string>();
                        list.Add(arr[1]);
                        selectedIndex.Add(arr[0], list);
                    }
                    else
                    {
                        List<string> values = new List<string>();
                        if (selectedIndex.TryGetValue(arr[0], out values))
                        {
                            if (!values.Contains(arr[1]))
                            {
                                // The same list object is modified and stored again under its
                                // existing key.
                                selectedIndex.Remove(arr[0]);
                                values.Add(arr[1]);
                                selectedIndex.Add(arr[0], values);
                            }
                        }
                    }
                }
                else
                {
                    ExtractDataSourceAndFields(selectedIndex, node.ChildrenNodes);
                }
            }
        }

        private static bool IsKeyInDictionary(Dictionary<string, List<string>> dics, string key)
        {
            bool b = false;
            foreach (string k in dics.Keys)
            {
                if (k.Equals(key))
                {
                    b = true;
                    break;
                }
            }
            return b;
        }

        //把获取的所发核算的界定进行梳理
        public List<FormatedSelectedNode> GetSelectedFormatedIndex()
        {
            // The tree only supplies the checked leaf categories; their indicator children come
            // from allIndicators in the second step.
            List<FormatedSelectedNode> formatedIndexedCategory = this.GetSelectedFormatedIndexCategory();
            this.FillCategoryWithIndex(formatedIndexedCategory);

            return formatedIndexedCategory;
        }

        //返回选中的指标
        public List<FormatedSelectedNode> GetSelectedFormatedIndexCategory()
        {
            List<FormatedSelectedNode> selectedIndex = new List<FormatedSelectedNode>();
            GetSelectedFormatedIndexCategory(selectedIndex, this.TLIndexes.Nodes);
            return selectedIndex;
        }

        private void GetSelectedFormatedIndexCategory(List<FormatedSelectedNode> selectedIndex, TreeListNodes nodes)
        {
            foreach (TreeListNode node in nodes)
            {
                // This produces three spaces per level, so a level-2 node named "Cost" gets the
                // key "      Cost" with six leading spaces.
                string spance = new string(' ', node.Level * 3);
                // Both Checked and Indeterminate branches are descended, so partly selected groups
                // still yield their checked leaves; only leaf nodes become entries.
                if (!node.CheckState.Equals(CheckState.Unchecked))
                {

                    if (node.HasChildren)
                    {
                        this.GetSelectedFormatedIndexCategory(selectedIndex, node.Nodes);
                    }
                    else
                    {
                        FormatedSelectedNode formatedIndex = new FormatedSelectedNode();
                        formatedIndex.index = new KeyValuePair<string, string>(spance + node.GetDisplayText("NodeName"), string.Format("{0},{1}", node.GetDisplayText("DataSource"), node.GetDisplayText("FieldName")));
                        formatedIndex.level = node.Level;
                        formatedIndex.NodeName = node.GetDisplayText("NodeName");
                        formatedIndex.NodeCode = node.GetDisplayText("NodeCode");
                        formatedIndex.NodeType = node.GetDisplayText("NodeType");
                        formatedIndex.ChildrenNodes = new List<FormatedSelectedNode>();
                        // A level-2 leaf gets "Grandparent - Parent - Name", and a level-1 leaf
                        // gets "Parent - Name". Leaves at level 0 or at level 3 and deeper get an
                        // empty breadcrumb.
                        formatedIndex.Breadcrumb = node.Level == 2 ? string.Format("{0} - {1} - {2}", node.ParentNode.ParentNode["NodeName"], node.ParentNode.GetDisplayText("NodeName"), node.GetDisplayText("NodeName")) : (node.Level == 1 ? string.Format("{0} - {1}", node.ParentNode.GetDisplayText("NodeName"), node.GetDisplayText("NodeName")) : "");
                        selectedIndex.Add(formatedIndex);
                    }
                }
            }
        }

        //把核算属性跟相关的指标一一对应
        private void FillCategoryWithIndex(List<FormatedSelectedNode> indexed)
        {
            foreach (FormatedSelectedNode item in indexed)
            {
                // Indicators are matched to the entry by PCode equal to the entry's NodeCode, and
                // they keep the order of allIndicators.
                List<IndicatorInfo> infos = this.allIndicators.FindAll(
                    delegate(IndicatorInfo info)
                    {
                        return info.PCode == item.NodeCode;
                    }
                    );

                List<FormatedSelectedNode> nodes = new List<FormatedSelectedNode>();
                foreach (IndicatorInfo li in infos)
                {
                    FormatedSelectedNode node = new FormatedSelectedNode();
                    node.Breadcrumb = item.Breadcrumb;
                    node.NodeCode = li.NodeCode;
                    node.NodeName = li.NodeName;
                    node.level = item.level + 1;
                    node.NodeType = li.NodeType;
                    node.DataType = li.DataType;
                    node.DataUnit = li.DataUnit;
                    // The key is not indented here, unlike the keys of tree leaves.
                    node.index = new KeyValuePair<string, string>(li.NodeName,string.Format("{0},{1}",li.DataSource,li.FieldName));
                    node.ChildrenNodes = new List<FormatedSelectedNode>();
                    nodes.Add(node);
                }
                item.ChildrenNodes = nodes;

                // The recursion attaches indicators whose PCode is another indicator's NodeCode.
                // It continues level by level until a lookup returns no matches.
                this.FillCategoryWithIndex(item.ChildrenNodes);
            }
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Only designer-created components are disposed here; the tree itself is a child
            // control and is released by the base class.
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
            this.TLIndexes = new WellaNia.XtraTreeList.EMTreeList();
            this.tLNodeName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tLNodeCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tLNodeType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tLPNode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tLFieldName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tLDataSource = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tLID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            ((System.ComponentModel.ISupportInitialize)(this.TLIndexes)).BeginInit();
            this.SuspendLayout();
            //
            // TLIndexes
            //
            this.TLIndexes.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tLNodeName,
            this.tLNodeCode,
            this.tLNodeType,
            this.tLPNode,
            this.tLFieldName,
            this.tLDataSource,
            this.tLID});
            this.TLIndexes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TLIndexes.EMName = null;
            this.TLIndexes.KeyFieldName = "NodeCode";
            this.TLIndexes.Location = new System.Drawing.Point(0, 0);
            this.TLIndexes.Name = "TLIndexes";
            this.TLIndexes.OptionsBehavior.AllowIndeterminateCheckState = true;
            this.TLIndexes.OptionsBehavior.Editable = false;
            this.TLIndexes.OptionsMenu.EnableColumnMenu = false;
            this.TLIndexes.OptionsMenu.EnableFooterMenu = false;
            this.TLIndexes.OptionsView.ShowCheckBoxes = true;
            this.TLIndexes.OptionsView.ShowColumns = false;
            this.TLIndexes.OptionsView.ShowHorzLines = false;
            this.TLIndexes.OptionsView.ShowIndicator = false;
            this.TLIndexes.OptionsView.ShowVertLines = false;
            this.TLIndexes.ParentFieldName = "PCode";
            this.TLIndexes.PreviewFieldName = "NodeName";
            this.TLIndexes.RootValue = "101003";
            this.TLIndexes.Size = new System.Drawing.Size(260, 416);
            this.TLIndexes.TabIndex = 0;
            this.TLIndexes.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Percent50;
            this.TLIndexes.BeforeCheckNode += new DevExpress.XtraTreeList.CheckNodeEventHandler(this.TLIndexes_BeforeCheckNode);
            this.TLIndexes.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.TLIndexes_AfterCheckNode);
            //
            // tLNodeName
            //
            this.tLNodeName.Caption = "NodeName";
            this.tLNodeName.FieldName = "NodeName";
            this.tLNodeName.MinWidth = 32;
            this.tLNodeName.Name = "tLNodeName";
            this.tLNodeName.Visible = true;
            this.tLNodeName.VisibleIndex = 0;
            this.tLNodeName.Width = 91;
            //
            // tLNodeCode
            //
            this.tLNodeCode.Caption = "NodeCode";
            this.tLNodeCode.FieldName = "NodeCode";
            this.tLNodeCode.Name = "tLNodeCode";
            //
            // tLNodeType
            //
            this.tLNodeType.Caption = "NodeType";
            this.tLNodeType.FieldName = "NodeType";
            this.tLNodeType.Name = "tLNodeType";
            //
            // tLPNode
            //
            this.tLPNode.Caption = "PNode";
            this.tLPNode.FieldName = "PNode";
            this.tLPNode.Name = "tLPNode";
            //
            // tLFieldName
            //
            this.tLFieldName.Caption = "FieldName";
            this.tLFieldName.FieldName = "FieldName";
            this.tLFieldName.Name = "tLFieldName";
            //
            // tLDataSource
            //
            this.tLDataSource.Caption = "DataSource";
            this.tLDataSource.FieldName = "DataSource";
            this.tLDataSource.Name = "tLDataSource";
            //
            // tLID
            //
            this.tLID.Caption = "ID";
            this.tLID.FieldName = "ID";
            this.tLID.Name = "tLID";
            //
            // IndexTreeList
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TLIndexes);
            this.Name = "IndexTreeList";
            this.Size = new System.Drawing.Size(260, 416);
            ((System.ComponentModel.ISupportInitialize)(this.TLIndexes)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}

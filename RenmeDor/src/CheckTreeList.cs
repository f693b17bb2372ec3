/*
 * A DevExpress tree list with check boxes, built on TreeListBase, that shows a self-referencing
 * DataTable (rows linked by ID and PID) as a tree with only the EMCODE column visible. Callers
 * bind rows through BindData or SetDataForCashBond, may restore an earlier selection with
 * SetNodesStatus or KeepSelectNodesStatus, and read the result through SelectNodes or
 * GetColumnsANdBandsForCashBond. A user check first passes treeList_BeforeCheckNode, which can
 * veto it, then treeList_AfterCheckNode, which cascades root states to children and calls the
 * SetSelectedValue callback. Every walk is a depth-first recursion that starts from
 * treeList.Nodes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using TorroVan.BlockTreeList;
using LanraVel;

namespace RenmeDor
{
    public class CheckTreeList : TreeListBase
    {
        public bool IsHaveData = false;
        public delegate void SetSelectedValueDelegate();

        /// <summary>
        /// Optional callback run at the end of every completed check change, after the base handler
        /// and the root cascade; when it is null, nothing is called.
        /// </summary>
        public SetSelectedValueDelegate SetSelectedValue;

        private IContainer components;

        /// <summary>
        /// Matched with string.Contains against node ColumnName values, so matching is by substring
        /// inside this one string rather than by exact name. With the empty default, no named
        /// column is hidden.
        /// </summary>
        public string HiddenNodeColumnName = string.Empty;

        /// <summary>
        /// 构造器
        /// </summary>
        public CheckTreeList()
        {
            // Runs first so that components exists before the base initialisation.
            InitializeComponent();
            EmIsShowCheckedBox = true;
            EmColumnCaption = "拆借代码";
            EmIsShowFilterBar = false;
            // The Em* properties are assigned before InitControl and InitEvents run.
            base.InitControl();
            base.InitEvents();
            // The handlers go on the inner treeList, not on this wrapper control.
            treeList.BeforeCheckNode += new CheckNodeEventHandler(treeList_BeforeCheckNode);
            treeList.AfterCheckNode += new NodeEventHandler(treeList_AfterCheckNode);

            // 允许部分选择
            treeList.OptionsBehavior.AllowIndeterminateCheckState = true;
        }

        /// <summary>
        /// 选择前发生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void treeList_BeforeCheckNode(object sender, DevExpress.XtraTreeList.CheckNodeEventArgs e)
        {
            if (e.Node == null) return;
            // The node whose EMCODE is 报价基本信息 can never be checked.
            if (e.Node.GetValue("EMCODE").ToString() == "报价基本信息")
            {
                e.CanCheck = false;
                return;
            }
            // A root node other than that one is always allowed to change.
            if (e.Node.ParentNode == null) return;
            string parentValue = e.Node.ParentNode.GetValue("EMCODE").ToString();
            // Direct children of 报价基本信息 are blocked too. Deeper descendants are not checked
            // against it here.
            if (parentValue == "报价基本信息")
            {
                e.CanCheck = false;
            }
        }

        /// <summary>
        /// 绑定现券查询参考指标定义表
        /// </summary>
        /// <param name="dt"></param>
        public void SetDataForCashBond(DataTable dt)
        {
            EmIsShowCheckedBox = true;
            EmColumnCaption = string.Empty;
            EmIsShowFilterBar = false;
            // Key and parent field names are set before DataSource so the binding builds the
            // hierarchy from ID and PID.
            treeList.ParentFieldName = "PID";
            treeList.KeyFieldName = "ID";
            treeList.DataSource = dt;
            for (int i = 0; i < treeList.Columns.Count; i++)
            {
                // Only EMCODE stays visible, compared case-insensitively. Every other bound
                // column, ID and PID included, is hidden.
                if (treeList.Columns[i].FieldName.ToUpper() == "EMCODE")
                {
                    treeList.Columns[i].Visible = true;
                }
                else
                {
                    treeList.Columns[i].Visible = false;
                }
            }

            if (treeList.Nodes.Count > 0)
            {
                for (int i = 0; i < treeList.Nodes.Count; i++)
                {
                    // The initial check state comes from each row's IsChecked value, applied
                    // recursively below each root.
                    SetNodeSelectedForCashBond(treeList.Nodes[i]);
                }
            }

            // Parent states are recomputed after the child flags have been loaded.
            SetParentNodeChecked();
        }

        /// <summary>
        /// 被选中的指标
        /// </summary>
        public List<TreeListNode> SelectNodes
        {
            get
            {
                // A new list is built on every get, so later checks do not change a list returned
                // earlier.
                List<TreeListNode> selectNodes = new List<TreeListNode>();
                if (treeList.Nodes.Count > 0)
                {
                    for (int i = 0; i < treeList.Nodes.Count; i++)
                    {
                        // Nodes are added in pre-order, so a checked parent appears before its
                        // checked children.
                        GetSelectedNodes(treeList.Nodes[i], ref selectNodes);
                    }
                }
                return selectNodes;
            }
        }

        /// <summary>
        /// 现券查询-参考指标-获取被选中的结点
        /// </summary>
        /// <param name="node"></param>
        /// <param name="selectNodes"></param>
        void GetSelectedNodes(TreeListNode node, ref List<TreeListNode> selectNodes)
        {
            if (node.Checked)
            {
                selectNodes.Add(node);
            }
            if (node.HasChildren)
            {
                foreach (TreeListNode tn in node.Nodes)
                {
                    GetSelectedNodes(tn, ref selectNodes);
                }
            }
        }

        public void SetNodesSelected(string tagstring)
        {
            // Only a string containing 全部 has an effect, and it checks every node. Any other
            // string leaves the tree unchanged.
            if (tagstring == null) return;
            //是否包含全部
            if (tagstring.Contains("全部"))
            {
                this.SetAllNodeCheckStatus(true);  //全选
            }
        }

        private void treeList_AfterCheckNode(object sender, NodeEventArgs e)
        {
            // The base handler runs first, and the cascade below follows it.
            base.TreeListAfterCheckNode(sender, e);
            if (e.Node == null) return;
            // Only root nodes push their new state to their children here. Non-root nodes rely on
            // the base handler alone.
            if (e.Node.ParentNode == null)
            {
                if (e.Node.Checked)
                {
                    base.SetCheckedChildNodes(e.Node, CheckState.Checked);
                }
                else if (!e.Node.Checked)
                {
                    base.SetCheckedChildNodes(e.Node, CheckState.Unchecked);
                }
            }

            // The callback runs for every node, root or not.
            if (SetSelectedValue != null)
            {
                SetSelectedValue();
            }
        }

       
        #region 绑定报表

        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="dt"></param>
        public void BindData(DataTable dt)
        {
            // DataSource is cleared first, so the new key and parent settings apply to a fresh
            // binding of dt.
            treeList.DataSource = null;
            treeList.ParentFieldName = "PID";
            treeList.KeyFieldName = "ID";
            treeList.DataSource = dt;
            for (int i = 0; i < treeList.Columns.Count; i++)
            {
                if (treeList.Columns[i].FieldName.ToUpper() == "EMCODE")
                {
                    treeList.Columns[i].Visible = true;
                }
                else
                {
                    treeList.Columns[i].Visible = false;
                }
            }

            // The tree is expanded before every node is checked, so a fresh binding shows all
            // levels fully selected.
            treeList.ExpandAll();
            SetAllNodeCheckStatus(true);  //全选
        }



        /// <summary>
        /// 设置全部结点状态
        /// </summary>
        /// <param name="flag"></param>
        public void SetAllNodeCheckStatus(bool flag)
        {
            if (treeList.Nodes.Count > 0)
            {
                for (int i = 0; i < treeList.Nodes.Count; i++)
                {
                    SetNodeSelected(treeList.Nodes[i], flag);
                }
            }
        }

        /// <summary>
        /// 保留选中节点的状态
        /// </summary>
        /// <param name="selectcolumns"></param>
        public void SetNodesStatus(Dictionary<string, string> selectcolumns)
        {
            // A null dictionary leaves the current checks untouched. Otherwise every node is reset
            // from the dictionary.
            if (selectcolumns == null) return;
            for (int i = 0; i < treeList.Nodes.Count; i++)
            {
                ForeachNode(selectcolumns, HiddenNodeColumnName, treeList.Nodes[i]);
                   
            }
            
            SetParentNodeChecked();
        }

        /// <summary>
        /// 保留选中节点的状态
        /// </summary>
        /// <param name="selectcolumns"></param>
        public void KeepSelectNodesStatus(string selectcolumns)
        {
            // Null or empty input keeps the current checks. Any other value replaces them for
            // every node.
            if (string.IsNullOrEmpty(selectcolumns)) return;
            for (int i = 0; i < treeList.Nodes.Count; i++)
            {
                ForeachNodeToKeepSelectNodesStatus(selectcolumns, treeList.Nodes[i]);

            }

            SetParentNodeChecked();
        }


        /// <summary>
        /// 遍历结点设置状态
        /// </summary>
        /// <param name="columns"></param>
        /// <param name="node"></param>
        private void ForeachNodeToKeepSelectNodesStatus(string columns, TreeListNode node)
        {
            // Matching uses the ID column. ForeachNode uses ColumnName instead.
            string thiscolumns = node.GetValue("ID").ToString();
            // The node is checked when its quoted ID ('ID', as PopupControl writes it) occurs in
            // the string; all other nodes are unchecked, so the previous selection is replaced.
            if (columns.Contains("'" + thiscolumns + "'"))
            {
                node.Checked = true;
            }
            else
            {
                node.Checked = false;
            }

            if (node.HasChildren)
            {
                for (int i = 0; i < node.Nodes.Count; i++)
                {
                    ForeachNodeToKeepSelectNodesStatus(columns,node.Nodes[i]);
                }
            }
        }


        /// <summary>
        /// 遍历结点设置状态
        /// </summary>
        /// <param name="columns"></param>
        /// <param name="needHiddenColumns"></param>
        /// <param name="node"></param>
        private void ForeachNode(Dictionary<string, string> columns, string needHiddenColumns, TreeListNode node)
        {
            string thiscolumns = node.GetValue("ColumnName").ToString();
            // Checked only when the dictionary holds this ColumnName and the hidden string does
            // not contain it. Example: with hidden "Price,Yield", a node named Yield that is in
            // the dictionary still ends up unchecked.
            if (columns.ContainsKey(thiscolumns) && !needHiddenColumns.Contains(thiscolumns))
            {
                node.Checked = true;
            }
            else
            {
                node.Checked = false;
            }

            if (node.HasChildren)
            {
                for (int i = 0; i < node.Nodes.Count; i++)
                {
                    // Children receive the HiddenNodeColumnName field rather than the
                    // needHiddenColumns parameter. This matches because the only top-level call
                    // passes that same field.
                    ForeachNode(columns, HiddenNodeColumnName, node.Nodes[i]);
                }
            }
        }

        /// <summary>
        /// 设置父结点状态
        /// </summary>
        private void SetParentNodeChecked()
        {
            // Only second-level nodes, the children of each root, are visited. Each one passes its
            // own state to the base SetCheckedParentNodes, and deeper levels are not iterated
            // here.
            foreach (TreeListNode node in treeList.Nodes)
            {
                foreach (TreeListNode pnode in node.Nodes)
                {
                    SetCheckedParentNodes(pnode, pnode.CheckState);
                }
            }
        }
        #endregion

        /// <summary>
        /// Both dictionaries are keyed by ColumnName. bands maps a column to its parent's EMCODE,
        /// and columns maps it to its own EMCODE.
        /// </summary>
        public void GetColumnsANdBandsForCashBond(out Dictionary<string, string> bands, out Dictionary<string, string> columns)
        {
            bands = new Dictionary<string, string>();
            columns = new Dictionary<string, string>();
            for (int i = 0; i < treeList.Nodes.Count; i++)
            {
                GetNodeSelectedForCashBond(treeList.Nodes[i], ref bands, ref columns);
            }

            // The three fixed entries are always present in the result, added under band 参考指标 only
            // if no checked node supplied them.
            if (!columns.ContainsKey("bondTypeCode"))
            {
                columns.Add("bondTypeCode", "债券类型");
            }
            if (!columns.ContainsKey("couponKind"))
            {
                columns.Add("couponKind", "息票类别");
            }
            if (!columns.ContainsKey("assureWay"))
            {
                columns.Add("assureWay", "担保方式");
            }
            if (!bands.ContainsKey("bondTypeCode"))
            {
                bands.Add("bondTypeCode", "参考指标");
            }
            if (!bands.ContainsKey("couponKind"))
            {
                bands.Add("couponKind", "参考指标");
            }
            if (!bands.ContainsKey("assureWay"))
            {
                bands.Add("assureWay", "参考指标");
            }
        }

        /// <summary>
        /// 获取结点数目指示符需要展示的结点
        /// </summary>
        /// <param name="node"></param>
        /// <param name="bands"></param>
        /// <param name="columns"></param>
        private void GetNodeSelectedForCashBond(TreeListNode node, ref Dictionary<string, string> bands, ref Dictionary<string, string> columns)
        {
            bool isChecked = false;
            bool.TryParse(node.GetValue("IsChecked").ToString(),out isChecked);
            if (node.Checked)
            {
                string temp = string.Empty;
                // Nodes with an empty ColumnName, such as group nodes, add nothing but are still
                // descended into.
                if (!string.IsNullOrEmpty(node.GetValue("ColumnName").ToString()))
                {
                    temp = node.ParentNode.GetValue("EMCODE").ToString();
                    // Dictionary.Add throws ArgumentException if two checked nodes share a
                    // ColumnName.
                    bands.Add(node.GetValue("ColumnName").ToString(), temp);
                    columns.Add(node.GetValue("ColumnName").ToString(), node.GetValue("EMCODE").ToString());
                }
            }

            if (node.HasChildren)
            {
                foreach (TreeListNode tn in node.Nodes)
                {
                    GetNodeSelectedForCashBond(tn, ref bands, ref columns);
                }
            }
        }


        /// <summary>
        /// 设置结点
        /// </summary>
        /// <param name="node"></param>
        /// <param name="flag"></param>
        private void SetNodeSelected(TreeListNode node, Boolean flag)
        {
            node.Checked = flag;
            if (node.HasChildren)
            {
                foreach (TreeListNode tn in node.Nodes)
                {
                    SetNodeSelected(tn, flag);
                }
            }
        }

        /// <summary>
        /// 设置报表结点
        /// </summary>
        /// <param name="node"></param>
        private void SetNodeSelectedForCashBond(TreeListNode node)
        {
            bool isChecked = false;
            // TryParse yields false for any value other than true or false (case-insensitive), so
            // such rows start unchecked.
            bool.TryParse(node.GetValue("IsChecked").ToString(),out isChecked);
            node.Checked = isChecked;

            if (!string.IsNullOrEmpty(node.GetValue("ColumnName").ToString()))
            {
                // A node is hidden, not removed, and it still keeps the check state set just
                // above.
                if (HiddenNodeColumnName.Contains(node.GetValue("ColumnName").ToString()))
                {
                    node.Visible = false;
                }
            }
            if (node.HasChildren)
            {
                foreach (TreeListNode tn in node.Nodes)
                {
                    SetNodeSelectedForCashBond(tn);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Any exception during disposal is logged instead of propagating to the caller.
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                LogWriter.Write("债券", "初始化错误：" + ex.Message + "\r\n" + ex.StackTrace, default(LogScope));
            }
        }

        /// <summary>
        /// Creates the container that Dispose releases when disposing is true.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            AutoScaleMode = AutoScaleMode.Font;
        }
    }
}

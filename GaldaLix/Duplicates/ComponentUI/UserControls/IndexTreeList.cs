/*
 * Shows indicator categories in a checkable tree and turns the user's checks into data requests.
 * BindTIndexView binds the category list under a chosen root. Each click is pushed down to every
 * descendant and up through the ancestors, and a parent becomes indeterminate when its children
 * disagree. GetSelectedFormatedIndex collects the checked leaf categories and attaches the
 * indicators whose PCode matches each leaf's NodeCode. GetSelectedDataSourceAndIndex flattens that
 * result into a map from data source to distinct field names.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using BrisaTia;
using BrisaTia.Entity;
using BrisaTia.Utils;
namespace GaldaLix.ComponentUI.UserControls
{
    public partial class IndexTreeList : UserControl
    {
        /// <summary>
        /// Only the categories are bound to the tree. The indicators are never shown; they are
        /// attached to the selected leaves later. Both lists are loaded once, when the control is
        /// constructed.
        /// </summary>
        List<IndicatorInfo> allCategories = IndicatorUtility.GetAllCategories();
        List<IndicatorInfo> allIndicators = IndicatorUtility.GetAllIndicatores();
        public IndexTreeList()
        {
            InitializeComponent();
        }
        public void BindTIndexView(int rootValue)
        {
            // Rows whose parent field equals this value become the top-level nodes. It is set
            // before DataSource, so the tree is built against the new root.
            TLIndexes.RootValue = rootValue;
            TLIndexes.DataSource = allCategories;
            TLIndexes.ExpandAll();

        }

        private void TLIndexes_BeforeCheckNode(object sender, CheckNodeEventArgs e)
        {
            // Checked goes to Unchecked, and both Unchecked and Indeterminate go to Checked. This
            // way a click never lands on Indeterminate, although the designer allows that state
            // for the parents.
            e.State = e.PrevState == CheckState.Checked ?
                CheckState.Unchecked : CheckState.Checked;
        }

        private void TLIndexes_AfterCheckNode(object sender, NodeEventArgs e)
        {
            // Descendants take the clicked state first, then each ancestor is recomputed from its
            // children.
            SetCheckedChildNodes(e.Node, e.Node.CheckState);
            SetCheckedParentNodes(e.Node, e.Node.CheckState);
        }

        private void SetCheckedChildNodes(TreeListNode node, CheckState check)
        {
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                node.Nodes[i].CheckState = check;
                SetCheckedChildNodes(node.Nodes[i], check);
            }
        }
        /// <summary>
        /// The same check is passed up at every level, not the parent's new state. Example: a leaf
        /// is checked while its sibling is unchecked, so the parent becomes Indeterminate; the
        /// grandparent then finds that child differing from Checked and also becomes Indeterminate.
        /// </summary>
        private void SetCheckedParentNodes(TreeListNode node, CheckState check)
        {
            if (node.ParentNode != null)
            {
                bool b = false;
                for (int i = 0; i < node.ParentNode.Nodes.Count; i++)
                {
                    CheckState cc = node.ParentNode.Nodes[i].CheckState;
                    if (!check.Equals(cc))
                    {
                        b = !b;
                        break;
                    }
                }
                node.ParentNode.CheckState = b ? CheckState.Indeterminate : check;
                SetCheckedParentNodes(node.ParentNode, check);
            }
        }





        /// <summary>
        /// 获取选择的数据源及指标
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, List<string>> GetSelectedDataSourceAndIndex()
        {
            Dictionary<string, List<string>> selectedIndex = new Dictionary<string, List<string>>();
            GetSelectedDataSourceAndIndex(selectedIndex);
            return selectedIndex;
        }

        private void GetSelectedDataSourceAndIndex(Dictionary<string, List<string>> selectedIndex)
        {
            List<FormatedSelectedNode> formatedIndexes = GetSelectedFormatedIndex();
            ExtractDataSourceAndFields(selectedIndex, formatedIndexes);
        }

        /// <summary>
        /// Entries with NodeType "0" are categories and are only descended into. Every other entry
        /// carries "DataSource,FieldName", which is split into a key and a field. Each field is
        /// kept once per source: "A,x", "A,y", "A,x" gives {A: [x, y]}.
        /// </summary>
        private static void ExtractDataSourceAndFields(Dictionary<string, List<string>> selectedIndex,
            List<FormatedSelectedNode> formatedIndexed)
        {
            foreach(FormatedSelectedNode node in formatedIndexed)
            {
                if(!node.NodeType.Equals("0"))//非类别
                {
                    KeyValuePair<string, string> kv = node.index;
                    string[] dicn = kv.Value.Split(',');
                    if (!IsKeyInDictionary(selectedIndex, dicn[0]))  //如果没有数据源，添加此数据源
                    {
                        List<string> fns = new List<string>();
                        fns.Add(dicn[1]);
                        selectedIndex.Add(dicn[0], fns);
                    }
                    else     //查看是否存在相同字段，没有的话则添加
                    {
                        List<string> fns = new List<string>();
                        if (selectedIndex.TryGetValue(dicn[0], out fns) && !fns.Contains(dicn[1]))
                        {
                            selectedIndex.Remove(dicn[0]);
                            fns.Add(dicn[1]);
                            selectedIndex.Add(dicn[0], fns);
                        }
                    }
                }
                else  //如果是类别,进行递归
                {
                    ExtractDataSourceAndFields(selectedIndex, node.ChildrenNodes);
                }
            }
        }

        /// <summary>
        /// Does a linear scan with ordinal string equality, so it gives the same answer as
        /// ContainsKey with the default comparer.
        /// </summary>
        private static bool IsKeyInDictionary(Dictionary<string, List<string>> dics, string key)
        {
            bool inDic = false;
            foreach (string k in dics.Keys)
            {
                if (k.Equals(key))
                {
                    inDic = true;
                    break;
                }
            }
            return inDic;
        }

        /// <summary>
        /// 获取只包含类别的树（格式化）
        /// </summary>
        /// <returns></returns>
        public List<FormatedSelectedNode> GetSelectedFormatedIndex()
        {
            List<FormatedSelectedNode> selectedIndex = GetSelectedFormatedIndexCategory();
            FillCategoryWithIndex(selectedIndex);
            return selectedIndex;
        }

        public List<FormatedSelectedNode> GetSelectedFormatedIndexCategory()
        {
            List<FormatedSelectedNode> selectedIndex = new List<FormatedSelectedNode>();
            GetSelectedFormatedIndexCategory(selectedIndex, TLIndexes.Nodes);
            return selectedIndex;
        }

        /// <summary>
        /// An unchecked node is skipped together with its whole subtree. Checked and indeterminate
        /// nodes with children are descended into, and only childless nodes are recorded.
        /// </summary>
        private void GetSelectedFormatedIndexCategory(List<FormatedSelectedNode> selectedIndex, TreeListNodes nodes)
        {

            foreach (TreeListNode node in nodes)
            {
                // Indents the display key by three spaces per level; level 2 gives six spaces.
                string space = new string(' ', node.Level * 3);
                if (node.CheckState != CheckState.Unchecked)
                {
                    if (node.HasChildren)
                    {
                        GetSelectedFormatedIndexCategory(selectedIndex, node.Nodes);
                    }
                    else
                    {
                        FormatedSelectedNode fn = new FormatedSelectedNode();
                        fn.index = new KeyValuePair<string, string>(space + node.GetDisplayText("NodeName"),
                                    string.Format("{0},{1}", node.GetDisplayText("DataSource"), node.GetDisplayText("FieldName")));
                        fn.level = node.Level;
                        fn.NodeName = node.GetDisplayText("NodeName");
                        fn.NodeCode = node.GetDisplayText("NodeCode");
                        fn.NodeType = node.GetDisplayText("NodeType");
                        fn.ChildrenNodes = new List<FormatedSelectedNode>();
                        // Level 2 gives "Grandparent - Parent - Node" and level 1 gives "Parent -
                        // Node". Level 0 and levels deeper than 2 get an empty breadcrumb.
                        fn.Breadcrumb = node.Level == 2 ? string.Format("{0} - {1} - {2}", node.ParentNode.ParentNode["NodeName"],
                            node.ParentNode.GetDisplayText("NodeName"), node.GetDisplayText("NodeName"))
                            : node.Level == 1 ? string.Format("{0} - {1}", node.ParentNode.GetDisplayText("NodeName"), node.GetDisplayText("NodeName"))
                            : "";  //如果不是根类别   
                        selectedIndex.Add(fn);
                    }
                }
            }
        }

        private void FillCategoryWithIndex(List<FormatedSelectedNode> indexed)
        {
            foreach (FormatedSelectedNode item in indexed)
            {
                // Each entry's ChildrenNodes is replaced by the indicators whose PCode equals its
                // NodeCode. The children sit one level deeper and share its breadcrumb, and their
                // key name is not indented.
                IList<IndicatorInfo> currentIndicators = allIndicators.FindAll(info => info.PCode == item.NodeCode);
                List<FormatedSelectedNode> list = new List<FormatedSelectedNode>();
                foreach (IndicatorInfo lxi in currentIndicators)
                {
                    FormatedSelectedNode fn = new FormatedSelectedNode();
                    fn.Breadcrumb = item.Breadcrumb;
                    fn.NodeCode = lxi.NodeCode;
                    fn.NodeName = lxi.NodeName;
                    fn.level = item.level + 1;
                    fn.NodeType = lxi.NodeType;
                    fn.DataType = lxi.DataType;
                    fn.DataUnit = lxi.DataUnit;
                    fn.index = new KeyValuePair<string, string>(lxi.NodeName, string.Format("{0},{1}", lxi.DataSource, lxi.FieldName));
                    fn.ChildrenNodes = new List<FormatedSelectedNode>();
                    list.Add(fn);
                }
                item.ChildrenNodes = list;
                // The search repeats on the new children, so indicators whose PCode is another
                // indicator's code nest further down. It stops when no indicator matches.
                FillCategoryWithIndex(item.ChildrenNodes);
            }
        }
    }
}

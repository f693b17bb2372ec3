/*
 * Shows a financial indicator catalogue as a checkable tree and turns the user's checks back into
 * IndicatorNode hierarchies. The catalogue comes from an XML file whose root element is
 * EMFinReport. BindTreeList loads the document into xmlIndicate and builds a tree node for each
 * element except "item" elements, storing the element's attributes in an object array on the
 * node's Tag. The GetSelected methods walk the checked branches from the top-level nodes and
 * rebuild entities from those Tags, including an XPath derived from each node's position in the
 * tree. GetSelectedFormatedIndex then runs that XPath against the same loaded document to attach
 * "item" elements as children, so BindTreeList must have run first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using GalraNix.Const;
using GalraNix.Helper;
using BrisaTia.Entity;

namespace GaldaLix.ComponentUI.UserControls
{
    public partial class Control_IndexTreeViewNew : UserControl
    {
        /// <summary>
        /// Shared state: BindTreeList fills it and FillCategoryWithIndex queries it. Until
        /// BindTreeList succeeds it is an empty document, so item lookups find nothing.
        /// </summary>
        private XmlDocument xmlIndicate = new XmlDocument();
        /// <summary>
        /// Resolved once when the control is created. BindTreeList reloads the file from this path
        /// on every call, so changes to the file appear on the next bind.
        /// </summary>
        private readonly string path = RuntimeHelper.MapRootPath(ConstPath.FinancialReportItemConfigXmlPath);
        /// <summary>
        /// Default Constructor
        /// </summary>
        public Control_IndexTreeViewNew()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 绑定财务指标库树
        /// </summary>
        public void BindTreeList()
        {
            try
            {
                // Load runs before Clear. If loading throws, the catch runs and the tree keeps the
                // nodes from the previous bind.
                this.xmlIndicate.Load(path);

                this.treeView1.Nodes.Clear();
                // The query is relative to the document node, so it matches only when the root
                // element is named EMFinReport. Otherwise the cleared tree stays empty.
                XmlNode topNode = xmlIndicate.SelectSingleNode("EMFinReport");
                if (topNode != null)
                {
                    // Only the root's children and their descendants become tree nodes. The root
                    // itself gets no node, which is why GetXPath appends "EMFinReport" itself.
                    this.treeView1.Nodes.AddRange(BindTreeList(topNode.ChildNodes));
                }

                this.treeView1.ExpandAll();
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so callers get no signal that the tree is
                // empty or stale.
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// Recursively builds tree nodes for one level of XML children. Text, comments and "item"
        /// elements are skipped, so items appear only later through FillCategoryWithIndex, and an
        /// element whose only children are items becomes a leaf.
        /// </summary>
        private TreeNode[] BindTreeList(XmlNodeList drFilters)
        {
            List<TreeNode> collect = new List<TreeNode>();
            IndicatorNode indexEm;
            foreach (XmlNode item in drFilters)
            {
                if (item.NodeType == XmlNodeType.Element && !item.Name.Equals("item"))
                {
                    // An empty function name makes the entity take its own funcname attribute, or,
                    // for item elements, the parent's.
                    indexEm = GenerateIndicatorNodeFormNode(item,string.Empty);
                    TreeNode tr = new TreeNode(indexEm.NodeShowName, BindTreeList(item.ChildNodes));
                    // Tag layout, read by position in GenerateIndicatorNodeFromTreeListNode and
                    // GetXPath: 0 show name, 1 tag name, 2 category flag (always 0 here), 3 show
                    // level, 4 function name, 5 item id, 6 bold, 7 ref, 8 the entity. Changing the
                    // order breaks those readers.
                    tr.Tag = new object[] { indexEm.NodeShowName, indexEm.NodeTagName, 0,indexEm.NodeShowLevel,indexEm.FunctionName,indexEm.ItemId,indexEm.IsBold,indexEm.NodeRef,indexEm };
                    collect.Add(tr);
                }
            }
            return collect.ToArray();
        }

        /// <summary>
        /// Maps one XML element's attributes onto a new IndicatorNode with an empty child list;
        /// missing attributes become empty strings. A non-empty tfunctionName overrides any
        /// funcname attribute, which FillCategoryWithIndex uses to give referenced items the
        /// referencing node's function. XPath and IsCategory are not set here.
        /// </summary>
        private static IndicatorNode GenerateIndicatorNodeFormNode(XmlNode cnode,string tfunctionName)
        {
            string strFunctionName = string.Empty;
            if (string.IsNullOrEmpty(tfunctionName))
            {
                strFunctionName = cnode.Attributes!=null&&cnode.Attributes["funcname"] != null ? cnode.Attributes["funcname"].Value : string.Empty;
                // Only item elements fall back to the parent's funcname. For example, <Group
                // funcname="F"><item name="X"/></Group> gives the item FunctionName "F" when it
                // has no funcname of its own.
                if (string.IsNullOrEmpty(strFunctionName)&&cnode.Name.Equals("item"))
                {
                    XmlNode pnode = cnode.ParentNode;
                    strFunctionName = pnode != null ? pnode.Attributes != null && pnode.Attributes["funcname"] != null ? pnode.Attributes["funcname"].Value : string.Empty : string.Empty;
                }
            }
            else
            {
                strFunctionName = tfunctionName;
            }
            string nodeName = cnode.Attributes != null && cnode.Attributes["name"] != null ? cnode.Attributes["name"].Value : string.Empty;
            string showname = cnode.Attributes != null && cnode.Attributes["showname"] != null ? cnode.Attributes["showname"].Value : string.Empty;
            if (string.IsNullOrEmpty(showname)) showname = cnode.Name;
            // For items the show name is always the name attribute, even when a showname attribute
            // exists, and it is empty when name is missing.
            if (cnode.Name.Equals("item")) showname = cnode.Attributes != null && cnode.Attributes["name"] != null ? cnode.Attributes["name"].Value : string.Empty;
            string showlevel = cnode.Attributes != null && cnode.Attributes["showlevel"] != null ? cnode.Attributes["showlevel"].Value : string.Empty;
            // Only the exact text "1" makes a node bold; values such as "true" give false.
            bool isbold = cnode.Attributes != null && cnode.Attributes["bold"] != null && cnode.Attributes["bold"].Value.Equals("1") ? true : false;
            string scode = cnode.Attributes != null && cnode.Attributes["scode"] != null ? cnode.Attributes["scode"].Value : string.Empty;
            string divunit = cnode.Attributes != null && cnode.Attributes["divunit"] != null ? cnode.Attributes["divunit"].Value : string.Empty;
            string noderef = cnode.Attributes != null && cnode.Attributes["ref"] != null ? cnode.Attributes["ref"].Value : string.Empty;
            return new IndicatorNode
                   {
                       DivUnit = divunit,
                       FunctionName = strFunctionName,
                       IsBold = isbold,
                       ItemId = scode,
                       NodeShowLevel = showlevel,
                       NodeName = nodeName,
                       NodeShowName = showname,
                       NodeTagName = cnode.Name,
                       NodeRef = noderef,
                       ChildrenNodes = new List<IndicatorNode>()
                   };
        }
        /// <summary>
        /// 从指标树TreeNode 生成指标Em实体
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private IndicatorNode GenerateIndicatorNodeFromTreeListNode(TreeNode node)
        {
            // Expects a Tag built by BindTreeList. For a node with any other Tag, obj is null and
            // the indexing below throws.
            object[] obj = node.Tag as object[];

            // Tag index 2 is always 0 from BindTreeList, so IsCategory comes out true for every
            // tree node. Index 6 holds a bool whose ToString is "True" or "False", which
            // bool.Parse reads back.
            return new IndicatorNode
            {
                NodeShowName = obj[0].ToString(),
                NodeTagName = obj[1].ToString(),
                IsCategory = obj[2].ToString().Equals("0") ? true : false,
                NodeShowLevel = obj[3].ToString(),
                FunctionName=obj[4].ToString(),
                ItemId=obj[5].ToString(),
                IsBold=bool.Parse(obj[6].ToString()),
                NodeRef=obj[7].ToString(),
                XPath=GetXPath(node),
                ChildrenNodes = new List<IndicatorNode>()
            };
        }
        /// <summary>
        /// Collects tag names from this node up to its top-level ancestor, deepest first.
        /// </summary>
        private void GetXPath(TreeNode cnode,List<string> list)
        {
            list.Add(((object[])cnode.Tag)[1].ToString());
            if (cnode.Parent != null)
            {
                GetXPath(cnode.Parent, list);
            }

        }
        private string GetXPath(TreeNode cnode)
        {
            List<string> list = new List<string>();
            GetXPath(cnode, list);
            // The XPath is built from tag names only. Example: node Assets under top-level Balance
            // gives the list [Assets, Balance, EMFinReport], read backwards below as
            // "/EMFinReport/Balance/Assets". Attributes are not part of the path, so it matches
            // every element with the same chain of names.
            list.Add("EMFinReport");
            StringBuilder stb = new StringBuilder();
            for (int i = list.Count; i > 0; i--)
            {
                stb.AppendFormat("/{0}", list[i - 1]);
            }
            return stb.ToString();
        }
        /// <summary>
        /// 获取指标库所选中的指标
        /// </summary>
        public List<IndicatorNode> GetSelectedFormatedIndexCategory()
        {

            // Returns one entity per top-level node that has something checked beneath it, or an
            // empty list when nothing is checked.
            List<IndicatorNode> selectedIndexes = new List<IndicatorNode>();
            //获取当前树状视图中的节点对象集合
            GetSelectedFormatedIndexCategory(selectedIndexes, this.treeView1.Nodes);

            return selectedIndexes;
        }
        /// <summary>
        /// 获取指标库所选中的指标
        /// </summary>
        public List<List<IndicatorNode>> GetSelectedSingleFormatedIndexCategory()
        {

            // Unlike GetSelectedFormatedIndexCategory, each inner list holds one entity, the top
            // of a single chain from a top-level node down to one checked branch.
            List<List<IndicatorNode>> selectedIndexes = new List<List<IndicatorNode>>();
            //获取当前树状视图中的节点对象集合
            GetSelectedFormatedIndexesCategory(selectedIndexes, this.treeView1.Nodes);

            return selectedIndexes;
        }
        /// <summary>
        /// Only top-level nodes are scanned, and their showlevel (Tag index 3) fixes the depth. "1"
        /// yields one chain per checked grandchild and "2" one per checked child; any other value
        /// adds nothing. Example: a level-1 root R with child A whose leaves a1 and a2 are checked
        /// gives two lists, R&gt;A&gt;a1 and R&gt;A&gt;a2.
        /// </summary>
        private void GetSelectedFormatedIndexesCategory(List< List<IndicatorNode>> selectedIndexes, TreeNodeCollection nodes)
        {
            object[] objDatas;
            foreach (TreeNode node in nodes)
            {
                if (IsHaveChildNodeChecked(node))
                {
                    objDatas = node.Tag as object[];
                    if (objDatas[3].ToString().Equals("1"))
                    {
                        foreach (var item in node.Nodes)
                        {
                            TreeNode itenode = item as TreeNode;
                            if (IsHaveChildNodeChecked(itenode))
                            {
                                foreach (TreeNode item1 in itenode.Nodes)
                                {
                                    if (IsHaveChildNodeChecked(item1))
                                    {
                                        IndicatorNode indicatorItem = new IndicatorNode();
                                        List<IndicatorNode> tchild = new List<IndicatorNode>();
                                        // Parent and child entities are regenerated from the Tags
                                        // for every chain, so chains never share IndicatorNode
                                        // instances.
                                        indicatorItem = GenerateIndicatorNodeFromTreeListNode(itenode);
                                        List<IndicatorNode> indicatorNodesItem = new List<IndicatorNode>();
                                        IndicatorNode indicatorNodePItem = new IndicatorNode();
                                        indicatorNodePItem = GenerateIndicatorNodeFromTreeListNode(node);
                                        List<IndicatorNode> indicatorTEmPItems = new List<IndicatorNode>();
                                        IndicatorNode indicatorNodeP = GenerateIndicatorNodeFromTreeListNode(item1);
                                        tchild.Clear();
                                        tchild.Add(indicatorNodeP);
                                        indicatorItem.ChildrenNodes = tchild;
                                        indicatorNodesItem.Clear();
                                        indicatorNodesItem.Add(indicatorItem);
                                        indicatorNodePItem.ChildrenNodes = indicatorNodesItem;
                                        indicatorTEmPItems.Clear();
                                        indicatorTEmPItems.Add(indicatorNodePItem);
                                        selectedIndexes.Add(indicatorTEmPItems);
                                    }
                                }
                            }
                        }
                    }
                    else if (objDatas[3].ToString().Equals("2"))
                    {
                        foreach (var item in node.Nodes)
                        {
                            TreeNode itenode = item as TreeNode;
                            List<IndicatorNode> indicatorNodesItem = new List<IndicatorNode>();
                            List<IndicatorNode> indicatorTEmPItems = new List<IndicatorNode>();
                            if (IsHaveChildNodeChecked(itenode))
                            {
                                IndicatorNode indicatorItem = new IndicatorNode();
                                IndicatorNode indicatorNodePItem = new IndicatorNode();
                                indicatorNodePItem = GenerateIndicatorNodeFromTreeListNode(node);
                                indicatorItem = GenerateIndicatorNodeFromTreeListNode(itenode);
                                indicatorNodesItem.Add(indicatorItem);
                                indicatorNodePItem.ChildrenNodes = indicatorNodesItem;
                                indicatorTEmPItems.Clear();
                                indicatorTEmPItems.Add(indicatorNodePItem);
                                selectedIndexes.Add(indicatorTEmPItems);
                            }
                        }
                    }

                }
            }


        }
        /// <summary>
        /// Builds one entity per top-level node that has a checked descendant. Only the branches
        /// containing a check are nested, down to grandchildren for showlevel "1" and to children
        /// for "2".
        /// </summary>
        private void GetSelectedFormatedIndexCategory(List<IndicatorNode> selectedIndex, TreeNodeCollection nodes)
        {
            object[] objDatas;
            foreach (TreeNode node in nodes)
            {
                if (IsHaveChildNodeChecked(node))
                {
                    objDatas = node.Tag as object[];
                    IndicatorNode indicatorItem = new IndicatorNode();
                    // Any showlevel other than "1" or "2" adds the entity with no children and no
                    // tree data, because it is only a fresh IndicatorNode.
                    if (objDatas[3].ToString().Equals("1"))
                    {
                        indicatorItem = GenerateIndicatorNodeFromTreeListNode(node);
                        List<IndicatorNode> indicatorNodesItem = new List<IndicatorNode>();
                        IndicatorNode indicatorNodePItem = new IndicatorNode();
                        foreach (var item in node.Nodes)
                        {
                            TreeNode itenode = item as TreeNode;
                            if (IsHaveChildNodeChecked(itenode))
                            {
                                // A child counts as selected if it is a checked leaf or has any
                                // checked descendant. Its own check box is ignored when it has
                                // children.
                                indicatorNodePItem = GenerateIndicatorNodeFromTreeListNode(itenode);
                                List<IndicatorNode> indicatorTEmPItems = new List<IndicatorNode>();
                                foreach (TreeNode item1 in itenode.Nodes)
                                {
                                    if (IsHaveChildNodeChecked(item1))
                                    {
                                        IndicatorNode indicatorNodeP = GenerateIndicatorNodeFromTreeListNode(item1);
                                        indicatorTEmPItems.Add(indicatorNodeP);
                                    }
                                }
                                // A child that is itself a checked leaf gets an empty child list
                                // here.
                                indicatorNodePItem.ChildrenNodes = indicatorTEmPItems;
                                indicatorNodesItem.Add(indicatorNodePItem);
                            }
                        }
                        indicatorItem.ChildrenNodes = indicatorNodesItem;
                    }
                    else if (objDatas[3].ToString().Equals("2"))
                    {
                        indicatorItem = GenerateIndicatorNodeFromTreeListNode(node);
                        List<IndicatorNode> indicatorNodesItem = new List<IndicatorNode>();
                        IndicatorNode indicatorNodePItem = new IndicatorNode();
                        foreach (var item in node.Nodes)
                        {
                            TreeNode itenode = item as TreeNode;
                            if (IsHaveChildNodeChecked(itenode))
                            {
                                indicatorNodePItem = GenerateIndicatorNodeFromTreeListNode(itenode);
                                indicatorNodesItem.Add(indicatorNodePItem);
                            }
                        }
                        indicatorItem.ChildrenNodes = indicatorNodesItem;
                    }
                    selectedIndex.Add(indicatorItem);
                }
            }
        }

        /// <summary>
        /// 节点是否有子节点选中
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private bool IsHaveChildNodeChecked(TreeNode node)
        {
            // True when the node is a checked leaf or any of its descendants is checked. A
            // parent's own Checked state is never consulted.
            bool isCheck = false;
            IsHaveChildNodeChecked(node, ref isCheck);
            return isCheck;
        }

        /// <param name="node"></param>
        /// <param name="isCheck"></param>
        private void IsHaveChildNodeChecked(TreeNode node, ref bool isCheck)
        {
            // Leaves report their own state; for parents, only the descendants count.
            if (node.Nodes.Count > 0)
            {
                foreach (TreeNode child in node.Nodes)
                {
                    if (child.Checked)
                    {
                        isCheck = true;
                        // The return exits only this level of the recursion. Callers above keep
                        // looping, but isCheck stays true, so the result is unchanged.
                        return;
                    }
                    IsHaveChildNodeChecked(child, ref isCheck);
                }
            }
            else
            {
                if (node.Checked)
                {

                    isCheck = true;
                }
            }
        }

        /// <summary>
        /// Get selected formated index
        /// </summary>
        public List<IndicatorNode> GetSelectedFormatedIndex()
        {
            // Builds the checked hierarchy from the tree, then fills children with the items found
            // in the loaded XML.
            var categroy = GetSelectedFormatedIndexCategory();
            FillCategoryWithIndex(categroy);
            return categroy;

        }
        /// <summary>
        /// Get selected formated index
        /// </summary>
        public List<IndicatorNode> GetSelectedFormatedIndex(List<IndicatorNode> categroy)
        {
            // The caller's list is left unchanged. Each entry is passed through GetDeepCopy, and
            // the new list is filled and returned.
            List<IndicatorNode> tcategorythread = new List<IndicatorNode>();
            foreach (IndicatorNode item in categroy)
            {
                tcategorythread.Add(item.GetDeepCopy());
            }
            FillCategoryWithIndex(tcategorythread);
            return tcategorythread;

        }
        /// <summary>
        /// Walks the entities depth first. Where the XML has item elements under an entity's path,
        /// ChildrenNodes is replaced with entities built from those items. Where none are found,
        /// the existing children stay and are searched in turn. A null list is ignored.
        /// </summary>
        private void FillCategoryWithIndex(List<IndicatorNode> indexed)
        {
            if (indexed!=null)
            {
                XmlNodeList cnodes;
                foreach (IndicatorNode cedata in indexed)
                {
                    if (string.IsNullOrEmpty(cedata.NodeRef))
                    {
                        // Without a ref, items are looked up directly under the entity's own
                        // element.
                        cnodes = xmlIndicate.SelectNodes(cedata.XPath + "/item");
                        if (cnodes.Count > 0)
                        {
                            List<IndicatorNode> indexsitem = new List<IndicatorNode>();
                            foreach (var item in cnodes)
                            {
                                XmlNode itemnode = (XmlNode)item;
                                indexsitem.Add(GenerateIndicatorNodeFormNode(itemnode, string.Empty));
                            }
                            cedata.ChildrenNodes = indexsitem;
                        }
                    }
                    else
                    {
                        // With a ref, the last step of the XPath is replaced by the ref, so the
                        // lookup moves to a sibling element. Example: XPath
                        // "/EMFinReport/Balance/Assets" with ref "Liabilities" gives
                        // "/EMFinReport/Balance/Liabilities/item". This local hides the path
                        // field.
                        string path = cedata.XPath.Substring(0, cedata.XPath.LastIndexOf("/") + 1) + cedata.NodeRef + "/item";
                        cnodes = xmlIndicate.SelectNodes(path);
                        if (cnodes.Count > 0)
                        {
                            List<IndicatorNode> indexsitem = new List<IndicatorNode>();
                            foreach (var item in cnodes)
                            {
                                XmlNode itemnode = (XmlNode)item;
                                // Referenced items take this entity's FunctionName, not a funcname
                                // from their own location.
                                indexsitem.Add(GenerateIndicatorNodeFormNode(itemnode, cedata.FunctionName));
                            }
                            cedata.ChildrenNodes = indexsitem;
                        }
                    }
                    // Recurses into the children, including items that have just been attached, so
                    // each item's own children are also filled from the catalogue. The XPath and
                    // NodeRef values on those items come from GenerateIndicatorNodeFormNode.
                    FillCategoryWithIndex(cedata.ChildrenNodes);
                }
            }   
        }

    }
}

/*
 * Shows a checkable tree of indicator categories read from an XML configuration file, and turns
 * the user's checks into nested IndicatorNode lists. BindTreeList loads the document into the
 * shared xmlIndicate field and builds one TreeNode per non-"item" element, keeping that element's
 * attributes in an object array in the node's Tag. The selection getters walk the top two or three
 * tree levels and rebuild IndicatorNode objects from those Tag arrays. Each rebuilt node gets an
 * XPath that points back into the same document. FillCategoryWithIndex then follows those XPaths
 * to attach the "item" elements as leaves, so BindTreeList must run before any fill.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using BrisaTia.Entity;
using System.Xml;
using GalraNix.Const;
using GalraNix.Helper;
using DevExpress.XtraTreeList;

namespace GaldaLix.ComponentUI.UserControls
{
    public partial class Control_IndexTreeViewNew : UserControl
    {
        /// <summary>
        /// Filled by BindTreeList and queried again by FillCategoryWithIndex, so the XPaths built
        /// from the tree only match while this same loaded document is kept.
        /// </summary>
        XmlDocument xmlIndicate = new XmlDocument();
        /// <summary>
        /// Resolved once per control instance; every BindTreeList call reloads from this same file.
        /// </summary>
        readonly string path = RuntimeHelper.MapRootPath(ConstPath.FinancialReportItemConfigXmlPath);

        /// <summary>
        /// 构造函数
        /// </summary>
        public Control_IndexTreeViewNew()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 绑定树示指标目录, 会原来数据清空
        /// </summary>
        public void BindTreeList()
        {
            // Load runs before Clear, so a file that can't be read or parsed leaves the previous
            // tree in place, and the exception is only logged.
            try
            {
                this.xmlIndicate.Load(path);
                this.treeView1.Nodes.Clear();
                // If the root element isn't EMFinReport, nothing is added and the tree stays empty
                // after the Clear.
                XmlNode emFinReoport = this.xmlIndicate.SelectSingleNode("EMFinReport");
                if (emFinReoport != null)
                {
                    this.treeView1.Nodes.AddRange(this.BindTreeList(emFinReoport.ChildNodes));
                }
                this.treeView1.ExpandAll();
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// 递归方法将xmlDocment成员属性绑定到树上
        /// </summary>
        /// <param name="drFilters"></param>
        private TreeNode[] BindTreeList(XmlNodeList drFilters)
        {
            // Builds one tree level from the given XML children; the recursion in the TreeNode
            // constructor call repeats this for every level below.
            List<TreeNode> list = new List<TreeNode>();
            foreach (XmlNode item in drFilters)
            {
                // 非item的才是目录
                if (item.NodeType == XmlNodeType.Element && !item.Name.Equals("item"))
                {
                    // Text, comment and "item" nodes are skipped, so the tree holds only category
                    // elements; the items are attached later by FillCategoryWithIndex. With an
                    // empty function name, a category keeps only its own funcname attribute,
                    // because the parent lookup applies to "item" elements alone.
                    IndicatorNode categroy = GenerateIndicatorNodeFormNode(item,string.Empty);
                    // The children are built before this node and handed to the constructor, so
                    // the tree depth mirrors the XML element nesting.
                    TreeNode tn = new TreeNode(categroy.NodeShowName, this.BindTreeList(item.ChildNodes));
                    // Tag layout: show name, element name, 0, show level, funcname, scode, bold
                    // flag, ref, then the IndicatorNode itself. The 0 makes every tree node read
                    // back as a category.
                    tn.Tag = new object[] { categroy.NodeShowName,
                        categroy.NodeTagName ,
                        0,
                        categroy.NodeShowLevel,
                        categroy.FunctionName,
                        categroy.ItemId,
                        categroy.IsBold, categroy.NodeRef,categroy};

                    list.Add(tn);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// 把xmlNode对象转换成系数的indicatorNode指标类型对象
        /// </summary>
        /// <param name="cnode">xmlNode对象</param>
        /// <param name="tfunctionName">不在给xmlNode对象赋功能类型的时候用,功能类型继承</param>
        /// <returns>系数的功能指标对象</returns>
        private static IndicatorNode GenerateIndicatorNodeFormNode(XmlNode cnode, string tfunctionName)
        {
            // The funcname rule, traced: an item with no funcname under <Income funcname="F1">
            // gets "F1", while a non-empty tfunctionName overrides both the item's value and its
            // parent's.
            string funcName = string.Empty;
            // 继承父节点的func属性
            if (string.IsNullOrEmpty(tfunctionName))
            {
                // Attributes is null for non-element nodes, so each attribute read checks it
                // before the indexer.
                funcName = cnode.Attributes != null && cnode.Attributes["funcname"] != null ? cnode.Attributes["funcname"].Value : string.Empty;
                if (string.IsNullOrEmpty(funcName))
                {
                    if (cnode.Name.Equals("item"))
                    {
                        XmlNode tempNode = cnode.ParentNode;
                        funcName = tempNode!=null? (tempNode.Attributes != null && tempNode.Attributes["funcname"] != null ? tempNode.Attributes["funcname"].Value : string.Empty) : string.Empty;
                    }
                }
            }
            else
            {
                funcName = tfunctionName;
            }
            string name = cnode.Attributes != null && cnode.Attributes["name"] != null ? cnode.Attributes["name"].Value : string.Empty;
            string showName = cnode.Attributes != null && cnode.Attributes["showname"] != null ? cnode.Attributes["showname"].Value : string.Empty;
            if (string.IsNullOrEmpty(showName))
            {
                showName = cnode.Name;
            }
            // For an "item" the name attribute replaces the show name even when name is absent, so
            // such an item shows an empty string and not its element name.
            if (cnode.Name.Equals("item"))
            {
                showName = cnode.Attributes != null && cnode.Attributes["name"] != null ? cnode.Attributes["name"].Value : string.Empty;
            }

            string showLevel = cnode.Attributes != null && cnode.Attributes["showlevel"] != null ? cnode.Attributes["showlevel"].Value : string.Empty;
            // Only the exact text "1" counts as bold; "true" or "01" give false.
            bool isbold = cnode.Attributes != null && cnode.Attributes["bold"] != null && cnode.Attributes["bold"].Value.Equals("1") ? true : false;
            string scode = cnode.Attributes != null && cnode.Attributes["scode"] != null ? cnode.Attributes["scode"].Value : string.Empty;
            string divunit = cnode.Attributes != null && cnode.Attributes["divunit"] != null ? cnode.Attributes["divunit"].Value : string.Empty;
            string reference = cnode.Attributes != null && cnode.Attributes["ref"] != null ? cnode.Attributes["ref"].Value : string.Empty;
            // XPath is left unset here, so nodes built from XML carry no path back into the
            // document.
            return new IndicatorNode()
            {
                DivUnit = divunit,
                FunctionName = funcName,
                IsBold = isbold,
                ItemId = scode,
                NodeShowLevel = showLevel,
                NodeName = name,
                NodeShowName = showName,
                NodeTagName = cnode.Name,
                NodeRef = reference,
                ChildrenNodes = new List<IndicatorNode>()
            };
        }

        /// <summary>
        /// 由TreeListNode的对象生产成IndicatorNode的业务能能指标对象
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private IndicatorNode GenerateIndicatorNodeFromTreeListNode(TreeNode node)
        {
            // Needs the Tag array written by BindTreeList; any other Tag makes tagArray null and
            // the indexing throws. DivUnit, NodeName and the IndicatorNode at index 8 are not read
            // back.
            object[] tagArray = node.Tag as object[];
            return new IndicatorNode()
            {
                NodeShowName = tagArray[0].ToString(),
                NodeTagName = tagArray[1].ToString(),
                IsCategory = tagArray[2].ToString().Equals("0") ? true : false,
                NodeShowLevel = tagArray[3].ToString(),
                FunctionName = tagArray[4].ToString(),
                ItemId = tagArray[5].ToString(),
                IsBold = Boolean.Parse(tagArray[6].ToString()),
                NodeRef = tagArray[7].ToString(),
                XPath = GetXPath(node),
                ChildrenNodes = new List<IndicatorNode>()
            };
        }

        /// <summary>
        /// Collects element names (Tag index 1) from this node up to the tree root, so the list
        /// ends up ordered leaf first.
        /// </summary>
        private void GetXPath(TreeNode cnode, List<string> list)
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
            this.GetXPath(cnode, list);
            // The XML root has no tree node, so its name is added by hand as the last, outermost
            // step.
            list.Add("EMFinReport");
            StringBuilder sb = new StringBuilder();
            // Walks the list backwards. For C under B under A, the list [C, B, A, EMFinReport]
            // becomes "/EMFinReport/A/B/C". The path has names only and no positions, so it
            // matches every element that shares that name chain.
            for (int i = list.Count; i > 0; i--)
            {
                sb.AppendFormat("/{0}", list[i - 1]);
            }

            return sb.ToString();
        }

        /// <summary>
        /// 得到目录集用与计算
        /// </summary>
        /// <returns></returns>
        public List<IndicatorNode> GetSelectedFormatedIndexCategory()
        {
            // Each returned entry is one selected top-level category with its selected children;
            // the items themselves are not attached here.
            List<IndicatorNode> selectedIndex = new List<IndicatorNode>();
            this.GetSelectedFormatedIndexCategory(selectedIndex, this.treeView1.Nodes);
            return selectedIndex;
        }


        public List<List<IndicatorNode>> GetSelectedSingleFormatedIndexCategory()
        {
            // Each inner list holds one chain that runs from a top-level category down to a single
            // selected child or grandchild.
            List<List<IndicatorNode>> selectedIndexes = new List<List<IndicatorNode>>();
            this.GetSelectedFormatedIndexesCategory(selectedIndexes, this.treeView1.Nodes);
            return selectedIndexes;
        }

        /// <summary>
        /// Only top-level nodes are tested here, and their Tag index 3 (showlevel) decides the
        /// depth. A value of "1" reads three levels, "2" reads two, and any other value adds
        /// nothing.
        /// </summary>
        private void GetSelectedFormatedIndexesCategory(List<List<IndicatorNode>> selectedIndexes, TreeNodeCollection nodes)
        {
            foreach (TreeNode cnode in nodes)
            {
                //Node是目录或指标并且被选中
                if (IsHaveChildNodeChecked(cnode))
                {
                    object[] newArray = cnode.Tag as object[];
                    if (newArray[3].ToString().Equals("1"))
                    {
                        foreach (TreeNode caNode in cnode.Nodes)
                        {
                            if (IsHaveChildNodeChecked(caNode))
                            {
                                foreach (TreeNode ccNode in caNode.Nodes)
                                {
                                    if (IsHaveChildNodeChecked(ccNode))
                                    {
                                        // One entry is added for each selected grandchild. Top A
                                        // with child B1 holding checked C1 and C2 yields two
                                        // entries, [A→B1→C1] and [A→B1→C2], each built from fresh
                                        // IndicatorNode objects.
                                        IndicatorNode tcategory = new IndicatorNode();
                                        List<IndicatorNode> tcategoryList = new List<IndicatorNode>();
                                        //第一层目录
                                        tcategory = GenerateIndicatorNodeFromTreeListNode(caNode);
                                        IndicatorNode tcategoryNew = GenerateIndicatorNodeFromTreeListNode(cnode);
                                        List<IndicatorNode> tcategoryListNew = new List<IndicatorNode>();
                                        tcategoryListNew.Clear();

                                        IndicatorNode curIndicator = GenerateIndicatorNodeFromTreeListNode(ccNode);
                                        List<IndicatorNode> cIndices = new List<IndicatorNode>();
                                        cIndices.Clear();
                                        cIndices.Add(curIndicator);
                                        tcategory.ChildrenNodes = cIndices;
                                        tcategoryList.Clear();
                                        tcategoryList.Add(tcategory);
                                        tcategoryNew.ChildrenNodes = tcategoryList;
                                        tcategoryListNew.Clear();
                                        tcategoryListNew.Add(tcategoryNew);
                                        selectedIndexes.Add(tcategoryListNew);
                                    }
                                }
                            }
                        }
                    }
                    else if (newArray[3].ToString().Equals("2"))
                    {
                        // At showlevel "2", each checked child gives its own [parent→child] entry.
                        foreach (TreeNode caNode in cnode.Nodes)
                        {
                            List<IndicatorNode> cIndices = new List<IndicatorNode>();
                            List<IndicatorNode> tcategoryList = new List<IndicatorNode>();
                            if (IsHaveChildNodeChecked(caNode))
                            {
                                IndicatorNode tcategory = new IndicatorNode();
                                IndicatorNode tcategoryNew = new IndicatorNode();

                                tcategory = GenerateIndicatorNodeFromTreeListNode(cnode);
                                IndicatorNode curIndicator = GenerateIndicatorNodeFromTreeListNode(caNode);
                                cIndices.Add(curIndicator);
                                tcategory.ChildrenNodes = cIndices;
                                tcategoryList.Clear();
                                tcategoryList.Add(tcategory);
                                selectedIndexes.Add(tcategoryList);
                            }
                        }
                    }
                }
            }
        }

        private void GetSelectedFormatedIndexCategory(List<IndicatorNode> selectedIndex, TreeNodeCollection nodes)
        {
            foreach (TreeNode cnode in nodes)
            {
                if (IsHaveChildNodeChecked(cnode))
                {
                    object[] newArray = cnode.Tag as object[];

                    // With a showlevel other than "1" or "2", this default IndicatorNode is still
                    // added to the result, with none of its fields set.
                    IndicatorNode categroy = new IndicatorNode();
                    if (newArray[3].ToString().Equals("1"))
                    {
                        categroy = GenerateIndicatorNodeFromTreeListNode(cnode);
                        List<IndicatorNode> indexList = new List<IndicatorNode>();
                        IndicatorNode temp = new IndicatorNode();
                        // A child is kept when any node below it is checked. Its ChildrenNodes
                        // lists only the checked grandchildren, and that list is empty when the
                        // child is itself a checked leaf.
                        foreach (TreeNode cCnode in cnode.Nodes)
                        {
                            if (IsHaveChildNodeChecked(cCnode))
                            {
                                temp = GenerateIndicatorNodeFromTreeListNode(cCnode);
                                List<IndicatorNode> indexList1 = new List<IndicatorNode>();
                                foreach (TreeNode cCCnode in cCnode.Nodes)
                                {
                                    if (IsHaveChildNodeChecked(cCCnode))
                                    {
                                        IndicatorNode curIndicator = GenerateIndicatorNodeFromTreeListNode(cCCnode);
                                        indexList1.Add(curIndicator);
                                    }
                                }
                                temp.ChildrenNodes = indexList1;
                                indexList.Add(temp);
                            }
                        }
                        categroy.ChildrenNodes = indexList;
                    }
                    else if (newArray[3].ToString().Equals("2"))
                    {
                        categroy = GenerateIndicatorNodeFromTreeListNode(cnode);
                        // At showlevel "2", the category holds its checked children directly, with
                        // no third level.
                        List<IndicatorNode> indexList = new List<IndicatorNode>();
                        IndicatorNode temp = new IndicatorNode();
                        foreach (TreeNode cCnode in cnode.Nodes)
                        {
                            if (IsHaveChildNodeChecked(cCnode))
                            {
                                temp = GenerateIndicatorNodeFromTreeListNode(cCnode);
                                indexList.Add(temp);
                            }
                        }
                        categroy.ChildrenNodes = indexList;
                    }
                    selectedIndex.Add(categroy);
                }// end if
            }
        }

        /// <summary>
        /// 判断这个节点是否选择,或为有节点是否选择
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private bool IsHaveChildNodeChecked(TreeNode node)
        {
            // True when a leaf is checked itself, or when any node below a parent is checked.
            bool isCheck = false;
            IsHaveChildNodeChecked(node, ref isCheck);
            return isCheck;
        }

        private void IsHaveChildNodeChecked(TreeNode node, ref bool isCheck)
        {
            // A parent's own Checked state is never looked at, only that of its descendants; in
            // tri-state trees the parent's check follows its children anyway.
            if (node.Nodes.Count > 0)
            {
                foreach (TreeNode item in node.Nodes)
                {
                    // The return leaves only the current level; after a deeper call sets the flag,
                    // the outer loops keep going. The result is still correct because the flag is
                    // only ever set to true, never reset.
                    if (item.Checked)
                    {
                        isCheck = true;
                        return;
                    }
                    IsHaveChildNodeChecked(item, ref isCheck);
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
        /// 得到已经格式化的树形列表集
        /// </summary>
        /// <returns></returns>
        public List<IndicatorNode> GetSelectedFormatedIndex()
        {
            // Builds the selected category hierarchy first, then replaces or extends its children
            // with the "item" elements read from the loaded XML.
            List<IndicatorNode> domainIndex = GetSelectedFormatedIndexCategory();
            this.FillCategoryWithIndex(domainIndex);
            return domainIndex;
        }

        /// <summary>
        /// 动态修改模型的范围
        /// </summary>
        /// <param name="categroy"></param>
        /// <returns></returns>
        public List<IndicatorNode> GetSelectedFormatedIndex(List<IndicatorNode> categroy)
        {
            // Fills a new list made from each input's GetDeepCopy result rather than the passed
            // nodes themselves. The XPath values in the input must still point into the loaded
            // document.
            List<IndicatorNode> indexList = new List<IndicatorNode>();
            foreach (IndicatorNode item in categroy)
            {
                indexList.Add(item.GetDeepCopy());
            }
            this.FillCategoryWithIndex(indexList);
            return indexList;
        }

        /// <summary>
        /// 给目录进行填充
        /// </summary>
        /// <param name="indexed"></param>
        private void FillCategoryWithIndex(List<IndicatorNode> indexed)
        {
            // The null check also covers the recursive calls, which pass in each node's
            // ChildrenNodes.
            if (indexed != null)
            {
                foreach (IndicatorNode item in indexed)
                {
                    if (string.IsNullOrEmpty(item.NodeRef))
                    {
                        // For "/EMFinReport/A/B", this selects the direct "item" children of every
                        // element on that path.
                        XmlNodeList cnodeList = this.xmlIndicate.SelectNodes(item.XPath + "/item");
                        // When items are found they replace ChildrenNodes, dropping any selected
                        // subcategories. When none are found, the existing children stay, and the
                        // recursion below fills them instead.
                        if (cnodeList.Count > 0)
                        {
                            List<IndicatorNode> tIndex = new List<IndicatorNode>();
                            foreach (XmlNode cnode in cnodeList)
                            {
                                tIndex.Add(GenerateIndicatorNodeFormNode(cnode, string.Empty));
                            }
                            item.ChildrenNodes = tIndex;
                        }
                    }
                    else
                    {
                        // The ref names a sibling element. XPath "/EMFinReport/A/B" with NodeRef
                        // "C" becomes "/EMFinReport/A/C/item", and a ref that contains "/" reaches
                        // deeper.
                        string refXPath = item.XPath.Substring(0, item.XPath.LastIndexOf("/") + 1) + item.NodeRef + "/item";
                        XmlNodeList cnodeList = this.xmlIndicate.SelectNodes(refXPath);
                        if (cnodeList.Count > 0)
                        {
                            List<IndicatorNode> tIndex = new List<IndicatorNode>();
                            foreach (XmlNode cnode in cnodeList)
                            {
                                // The referencing category's function name is passed down, so it
                                // overrides any funcname that the referenced items or their parent
                                // carry.
                                tIndex.Add(GenerateIndicatorNodeFormNode(cnode, item.FunctionName));
                            }
                            item.ChildrenNodes = tIndex;
                        }
                    }
                    // Recursion goes into whatever ChildrenNodes now holds. For item leaves built
                    // from XML, XPath is unset, so their query text is just "/item".
                    this.FillCategoryWithIndex(item.ChildrenNodes);
                }
            }
        }
    }
}

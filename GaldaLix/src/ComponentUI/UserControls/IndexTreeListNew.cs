/*
 * Loads the financial report item XML once at construction, shows the elements under the
 * EMFinReport root (except those named item) as rows in a checkable tree, and returns the checked
 * rows as IndicatorNode lists. BindTreeList must run before any selection call, since the getters
 * read only the tree's rows. Checking a row pushes its state down to all descendants and up
 * through its ancestors, which become Indeterminate when their children disagree.
 * GetSelectedFormatedIndex first collects checked rows by show level, then fills their children
 * with item elements found in the XML through each row's tag path or its ref sibling.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using WellaNia.XtraTreeList;
using GalraNix.Const;
using GalraNix.Helper;
using BrisaTia.Entity;

namespace GaldaLix.ComponentUI.UserControls
{
    /// <summary>
    /// Shows the configuration file's category elements as a checkable tree and returns the checked
    /// ones as IndicatorNode lists, with item elements from the file filled in.
    /// </summary>
    public class IndexTreeListNew : UserControl
    {
        private IContainer components;
        /// <summary>
        /// Rows are built from plain object arrays, so the values passed to AppendNode must follow
        /// the order in which the columns are added in InitializeComponent.
        /// </summary>
        private EMTreeList TLIndexes;
        private TreeListColumn tLNodeShowName;
        private TreeListColumn tLNodeTagName;
        private TreeListColumn tLFunctionName;
        private TreeListColumn tLIsCategory;
        private TreeListColumn tLItemID;
        private TreeListColumn tLIsBold;
        private TreeListColumn tLTreeNode;
        private TreeListColumn tLNodeShowLevel;
        private TreeListColumn tLNodeRef;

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
            this.TLIndexes = new EMTreeList();
            this.tLNodeShowName = new TreeListColumn();
            this.tLNodeShowLevel = new TreeListColumn();
            this.tLNodeTagName = new TreeListColumn();
            this.tLFunctionName = new TreeListColumn();
            this.tLIsCategory = new TreeListColumn();
            this.tLItemID = new TreeListColumn();
            this.tLIsBold = new TreeListColumn();
            this.tLNodeRef = new TreeListColumn();
            this.tLTreeNode = new TreeListColumn();
            ((ISupportInitialize)(this.TLIndexes)).BeginInit();
            this.SuspendLayout();
            // 
            // TLIndexes
            // 
            this.TLIndexes.Columns.AddRange(new TreeListColumn[]
                                                {
                                                    this.tLNodeShowName,
                                                    this.tLNodeTagName,
                                                    this.tLIsCategory,
                                                    this.tLNodeShowLevel,
                                                    this.tLFunctionName,
                                                    this.tLItemID,
                                                    this.tLIsBold,
                                                    this.tLNodeRef,
                                                    this.tLTreeNode
                                                });
            this.TLIndexes.Dock = DockStyle.Fill;
            this.TLIndexes.EMName = null;
            this.TLIndexes.KeyFieldName = "NodeId";
            this.TLIndexes.Location = new Point(0, 0);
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
            this.TLIndexes.ParentFieldName = "PNodeName";
            this.TLIndexes.PreviewFieldName = "NodeShowName";
            this.TLIndexes.RootValue = "EMFinReport";
            this.TLIndexes.Size = new Size(260, 416);
            this.TLIndexes.TabIndex = 0;
            this.TLIndexes.TreeLineStyle = (DevExpress.XtraTreeList.LineStyle)50;
            this.TLIndexes.BeforeCheckNode += new DevExpress.XtraTreeList.CheckNodeEventHandler(this.TLIndexes_BeforeCheckNode);
            this.TLIndexes.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.TLIndexes_AfterCheckNode);
            // 
            // tLNodeShowName
            // 
            this.tLNodeShowName.Caption = "节点显示名称";
            this.tLNodeShowName.FieldName = "NodeShowName";
            this.tLNodeShowName.MinWidth = 32;
            this.tLNodeShowName.Name = "tLNodeName";
            this.tLNodeShowName.Visible = true;
            this.tLNodeShowName.VisibleIndex = 0;
            this.tLNodeShowName.Width = 91;
            // 
            // tLNodeTagName
            // 
            this.tLNodeTagName.Caption = "节点名称";
            this.tLNodeTagName.FieldName = "NodeTagName";
            this.tLNodeTagName.Name = "NodeTagName";
            // 
            // tLFunctionName
            // 
            this.tLFunctionName.Caption = "节点函数名称";
            this.tLFunctionName.FieldName = "FunctionName";
            this.tLFunctionName.Name = "tLFunctionName";
            // 
            // tLIsCategory
            // 
            this.tLIsCategory.Caption = "是否是节点";
            this.tLIsCategory.FieldName = "IsCategory";
            this.tLIsCategory.Name = "IsCategory";
            this.tLIsCategory.OptionsColumn.AllowEdit = false;
            this.tLIsCategory.OptionsColumn.AllowFocus = false;
            this.tLIsCategory.OptionsColumn.AllowMove = false;
            this.tLIsCategory.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tLIsCategory.OptionsColumn.AllowSort = false;
            this.tLIsCategory.OptionsColumn.FixedWidth = true;
            this.tLIsCategory.OptionsColumn.ReadOnly = true;
            this.tLIsCategory.Width = 95;
            // 
            // tLNodeShowLevel
            // 
            this.tLNodeShowLevel.Caption = "节点函数的SubjectCode";
            this.tLNodeShowLevel.FieldName = "NodeShowLevel";
            this.tLNodeShowLevel.Name = "NodeShowLevel";
            // 
            // tLItemID
            // 
            this.tLItemID.Caption = "节点函数的SubjectCode";
            this.tLItemID.FieldName = "ItemID";
            this.tLItemID.Name = "tLItemID";
            // 
            // tLIsBold
            // 
            this.tLIsBold.Caption = "是否粗体";
            this.tLIsBold.FieldName = "IsBold";
            this.tLIsBold.Name = "tLIsBold";
            // 
            // tLNodeRef
            // 
            this.tLNodeRef.Caption = "引用";
            this.tLNodeRef.FieldName = "NodeRef";
            this.tLNodeRef.Name = "tLNodeRef";
            // 
            // tLTreeNode
            // 
            this.tLTreeNode.Caption = "指标或节点实体";
            this.tLTreeNode.FieldName = "TreeNode";
            this.tLTreeNode.Name = "TreeNode";
            // 
            // IndexTreeListNew
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.TLIndexes);
            this.Name = "IndexTreeList";
            this.Size = new Size(260, 416);
            ((ISupportInitialize)(this.TLIndexes)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Loaded once in the constructor; BindTreeList and FillCategoryWithIndex both query this
        /// same document, so the file is not read again afterwards.
        /// </summary>
        private XmlDocument xmlIndicate = new XmlDocument();
        private readonly string path = RuntimeHelper.MapRootPath(ConstPath.FinancialReportItemConfigXmlPath);

        public IndexTreeListNew()
        {
            InitializeComponent();
            // Field initializers run before this body, so path is already set; XmlDocument.Load
            // throws if the file is missing or malformed, which makes constructing the control
            // fail.
            xmlIndicate.Load(path);
        }

        /// <summary>
        /// 构造树类表
        /// </summary>
        public void BindTreeList()
        {
            try
            {
                // Clearing first lets BindTreeList be called again without duplicating rows.
                TLIndexes.Nodes.Clear();
                // Selected from the document node, this finds the root only when the document
                // element is named EMFinReport; otherwise the tree stays empty.
                XmlNode rootNode = xmlIndicate.SelectSingleNode("EMFinReport");
                if(rootNode != null)
                {
                    BindTreeList(rootNode.ChildNodes,null);
                }
            }
            catch (Exception e)
            {

                // Errors are logged and swallowed, so a failure partway leaves the rows appended
                // so far in place.
                LogHelper.Error(e);
            }

        }

        private TreeListNode SetNodeValue(TreeListNode treeListNode, XmlNode cnode,  int isCategory)
        {
            TreeListNode node = null;
            // Item elements get no row and null is returned; their data is read later straight
            // from the XML by FillCategoryWithIndex.
            if (!cnode.Name.Equals("item"))
            {


                IndicatorNode tem = GenerateIndicatorNodeFormNode(cnode, string.Empty);

               
                try
                {
                    // Values follow column order: show name, tag name, IsCategory fixed at 0, show
                    // level, function name, item id, bold, ref and the IndicatorNode itself; a
                    // null treeListNode adds the row at root level.
                    node = TLIndexes.AppendNode(new object[]
                                                    {
                                                        tem.NodeShowName, tem.NodeTagName, 0,tem.NodeShowLevel,
                                                        tem.FunctionName, tem.ItemId,
                                                        tem.IsBold, tem.NodeRef, tem
                                                    },
                                                treeListNode);
                    // This sets the font of the whole tree control, not of the single row, and is
                    // repeated on every append.
                    node.TreeList.Font = new Font("SimSun", 12, FontStyle.Bold);//设置字体和大小
                }
                catch (Exception ex)
                {
                    LogHelper.Error(ex);
                }
            }

            return node;
        }

        private static IndicatorNode GenerateIndicatorNodeFormNode(XmlNode cnode,string tfunctionName)
        {
            string functionName = string.Empty;
            XmlNode f;
            // A non-empty tfunctionName wins; otherwise the element's funcname attribute is used,
            // and an item without one inherits its parent element's funcname.
            if (string.IsNullOrEmpty(tfunctionName))
            {
                functionName = (cnode.Attributes != null && cnode.Attributes["funcname"] != null)
                                   ? cnode.Attributes["funcname"].Value
                                   : string.Empty;
                if(string.IsNullOrEmpty(functionName) && cnode.Name.Equals("item"))
                {
                    f = cnode.ParentNode;
                    if(f != null)
                    {
                        functionName = (f.Attributes != null && f.Attributes["funcname"] != null)
                                   ? f.Attributes["funcname"].Value
                                   : string.Empty;
                    }
                    else
                    {
                        functionName=string.Empty;
                    }
                }
                
            }
            else
            {
                functionName = tfunctionName;
            }
            string nodeName = cnode.Attributes != null && cnode.Attributes["name"] != null
                                  ? cnode.Attributes["name"].Value
                                  : string.Empty;
            string showName = cnode.Attributes != null && cnode.Attributes["showname"] != null
                                  ? cnode.Attributes["showname"].Value
                                  : string.Empty;
            // An element without showname shows its tag name, but an item always shows its name
            // attribute, or empty if it has none.
            if(string.IsNullOrEmpty(showName))
            {
                showName=cnode.Name;
            }
            if(cnode.Name.Equals("item"))
            {
                showName = cnode.Attributes != null && cnode.Attributes["name"] != null
                                  ? cnode.Attributes["name"].Value
                                  : string.Empty;
            }
            string showLevel = cnode.Attributes != null && cnode.Attributes["showlevel"] != null
                                   ? cnode.Attributes["showlevel"].Value
                                   : string.Empty;
            // Only the exact value "1" makes a node bold; any other value or a missing attribute
            // gives false.
            bool isBold = cnode.Attributes != null && cnode.Attributes["bold"] != null &&
                          (cnode.Attributes["bold"].Value.Equals("1"));
            string scode = cnode.Attributes != null && cnode.Attributes["scode"] != null
                               ? cnode.Attributes["scode"].Value
                               : string.Empty;
            string divUnit = cnode.Attributes != null && cnode.Attributes["divunit"] != null
                                 ? cnode.Attributes["divunit"].Value
                                 : string.Empty;
            string nodeRef = cnode.Attributes != null && cnode.Attributes["ref"] != null
                                 ? cnode.Attributes["ref"].Value
                                 : string.Empty;

            // For an item element with name Sales and scode S01 under an element with funcname F1,
            // this yields NodeShowName Sales, ItemId S01, FunctionName F1 and NodeTagName item;
            // IsCategory and XPath keep their defaults.
            return new IndicatorNode()
                       {
                           DivUnit=divUnit,
                           FunctionName = functionName,
                           IsBold = isBold,
                           ItemId = scode,
                           NodeShowLevel = showLevel,
                           NodeName = nodeName,
                           NodeShowName = showName,
                           NodeTagName = cnode.Name,
                           NodeRef = nodeRef,
                           ChildrenNodes = new List<IndicatorNode>()
                       };

        }

        /// <summary>
        /// Rebuilds an IndicatorNode from the row's display texts, so every value comes back as a
        /// string; IsCategory is true only when that column's text is "0", and bool.Parse throws if
        /// the IsBold text is not a boolean string.
        /// </summary>
        private IndicatorNode GenerateIndicatorNodeFromTreeListNode(TreeListNode node)
        {


            return new IndicatorNode()
                      {
                          NodeShowName = node.GetDisplayText("NodeShowName"), 
                          NodeTagName = node.GetDisplayText("NodeTagName") ,
                          IsCategory = node.GetDisplayText("IsCategory").Equals("0"),
                          NodeShowLevel = node.GetDisplayText("NodeShowLevel"),
                          FunctionName = node.GetDisplayText("FunctionName"),
                          ItemId = node.GetDisplayText("ItemID"),
                          IsBold = bool.Parse(node.GetDisplayText("IsBold")),
                          NodeRef = node.GetDisplayText("NodeRef"),
                          XPath = GetXPath(node),
                          ChildrenNodes = new List<IndicatorNode>()
                      };

        }

        /// <summary>
        /// 获取节点逻辑树上的节点名称
        /// </summary>
        /// <param name="cnode"></param>
        /// <param name="list"></param>
        private void GetXPath(TreeListNode cnode, List<string> list)
        {
            // Collects tag names from the row up through its ancestors, innermost first.
            list.Add(cnode.GetDisplayText("NodeTagName"));
            if (cnode.ParentNode != null)
            {
                GetXPath(cnode.ParentNode, list);
            }

        }
        /// <summary>
        /// For a row tagged Income under a root row tagged Profit the list is Income, Profit,
        /// EMFinReport and the result is /EMFinReport/Profit/Income. Steps use tag names only, so
        /// the path matches every element with the same tag sequence, not just the one this row
        /// came from.
        /// </summary>
        private string GetXPath(TreeListNode cnode)
        {
            List<string> list = new List<string>();
            GetXPath(cnode, list);
            list.Add("EMFinReport");
            StringBuilder sb = new StringBuilder();
            // Walks the list backwards so the root comes first in the path.
            for (int i = list.Count; i > 0; i--)
            {
                sb.AppendFormat("/{0}", list[i - 1]);
            }
            return sb.ToString();
        }


        #region 事件

        /// <summary>
        /// 构造树类表
        /// </summary>
        /// <param name="drFilters"></param>
        /// <param name="node"></param>
        private void BindTreeList(XmlNodeList drFilters, TreeListNode node)
        {
            TreeListNode tnode;
            foreach (XmlNode o in drFilters)
            {
                // Text, comment and other non-element children are skipped so they never become
                // rows.
                if (o.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                // Whatever SetNodeValue returns, including null for item elements or a failed
                // append, becomes the parent passed on for this element's children.
                tnode = SetNodeValue(node, o, 0);
                BindTreeList(o.ChildNodes, tnode);
            }
        }

        #region  check
        private void TLIndexes_BeforeCheckNode(object sender, DevExpress.XtraTreeList.CheckNodeEventArgs e)
        {
            // Alternates only between Checked and Unchecked, so clicking an Indeterminate row
            // checks it; Indeterminate is set only by SetCheckedParentNodes.
            e.State = e.PrevState == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked;
        }

        private void TLIndexes_AfterCheckNode(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            // Descendants take the new state first, then each ancestor is recomputed from its
            // children.
            SetCheckedChildNodes(e.Node, e.Node.CheckState);
            SetCheckedParentNodes(e.Node, e.Node.CheckState);
        }

        /// <summary>
        /// Depth-first, every descendant at every level gets the same state.
        /// </summary>
        private void SetCheckedChildNodes(TreeListNode node, CheckState check)
        {
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                node.Nodes[i].CheckState = check;
                SetCheckedChildNodes(node.Nodes[i], check);
            }

        }

        private void SetCheckedParentNodes(TreeListNode node, CheckState check)
        {
            if (node.ParentNode != null)
            {
                bool b = false;
                // If any child of the parent, this row included, differs from check, the parent
                // becomes Indeterminate; otherwise it takes check. Checking one of three unchecked
                // siblings makes the parent Indeterminate; checking the last of them makes it
                // Checked.
                for (int i = 0; i < node.ParentNode.Nodes.Count; i++)
                {
                    CheckState cs = node.ParentNode.Nodes[i].CheckState;
                    if (!check.Equals(cs))
                    {
                        b = !b;
                        break;
                    }
                }

                node.ParentNode.CheckState = b ? CheckState.Indeterminate : check;
                // The same check value is passed upward, so an Indeterminate parent differs from
                // it and makes every higher ancestor Indeterminate as well.
                SetCheckedParentNodes(node.ParentNode, check);
            }
        }
        #endregion

        #endregion


        /// <summary>
        /// Groups selected fields by data source: a node whose NodeType is "0" is recursed into,
        /// and any other has its index value split on commas into source and field. Values T1,F1
        /// then T1,F2 then T1,F1 give T1 mapped to F1 and F2. A value without a comma makes tab[1]
        /// throw IndexOutOfRangeException.
        /// </summary>
        private static void ExtractDataSourceAndFields(Dictionary<string, List<string>> selectedIndex, List<FormatedSelectedNode> formatedIndexed)
        {
            foreach (FormatedSelectedNode indexed in formatedIndexed)
            {
                if (!indexed.NodeType.Equals("0"))
                {
                    KeyValuePair<string, string> index = indexed.index;
                    string[] tab = index.Value.Split(',');

                    if (!IsKeyInDictionary(selectedIndex, tab[0]))
                    {
                        List<string> fields = new List<string>();
                        fields.Add(tab[1]);
                        selectedIndex.Add(tab[0], fields);
                    }
                    else
                    {
                        List<string> fields = new List<string>();
                        if (selectedIndex.TryGetValue(tab[0], out fields))
                        {
                            if (!fields.Contains(tab[1]))
                            {
                                // The same list instance is removed and re-added under the key
                                // after the new field is appended.
                                selectedIndex.Remove(tab[0]);
                                fields.Add(tab[1]);
                                selectedIndex.Add(tab[0], fields);
                            }
                        }
                    }
                }
                else
                {
                    ExtractDataSourceAndFields(selectedIndex, indexed.ChildrenNodes);
                }
            }

        }

        /// <summary>
        /// Linear scan of the keys using ordinal string equality.
        /// </summary>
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


        #region 获取所有选中指标

        /// <summary>
        /// 取所有选中板块分类指标
        /// </summary>
        /// <returns></returns>
        public List<IndicatorNode> GetSelectedFormatedIndexCategory()
        {
            List<IndicatorNode> selectedIndex = new List<IndicatorNode>();

            // Only root rows are scanned directly; deeper rows are reached only through the
            // show-level branches of the private overload.
            GetSelectedFormatedIndexCategory(selectedIndex, TLIndexes.Nodes);


            return selectedIndex;
        }

        private void GetSelectedFormatedIndexCategory(List<IndicatorNode> selectedIndex, TreeListNodes nodes)
        {
            foreach (TreeListNode node in nodes)
            {
                // Indeterminate rows pass as well as Checked ones, so a category with only some
                // checked children is still included.
                if (node.CheckState != CheckState.Unchecked)
                {
                    IndicatorNode fsn = new IndicatorNode();
                    // Show level "1" collects checked children and their checked children. Level
                    // "2" collects only checked children. Any other level adds a default
                    // IndicatorNode with nothing read from the node.
                    if (node.GetDisplayText("NodeShowLevel").Equals("1"))
                    {
                        fsn = GenerateIndicatorNodeFromTreeListNode(node);
                        List<IndicatorNode> lsem = new List<IndicatorNode>();
                        IndicatorNode ind=new IndicatorNode();
                        foreach (TreeListNode subnode in node.Nodes)
                        {
                            if (subnode.CheckState != CheckState.Unchecked)
                            {
                                // Grandchildren are kept only when checked, and nothing below them
                                // is read.
                                ind = GenerateIndicatorNodeFromTreeListNode(subnode);
                                List<IndicatorNode> sublsem = new List<IndicatorNode>();
                                foreach (TreeListNode indnode in subnode.Nodes)
                                {
                                    if (indnode.CheckState != CheckState.Unchecked)
                                    {
                                        IndicatorNode sub1 = GenerateIndicatorNodeFromTreeListNode(indnode);
                                        sublsem.Add(sub1);
                                    }
                                }
                                ind.ChildrenNodes = sublsem;
                                lsem.Add(ind);
                            }
                        }
                        fsn.ChildrenNodes = lsem;
                    }
                    else if (node.GetDisplayText("NodeShowLevel").Equals("2"))
                    {
                        fsn = GenerateIndicatorNodeFromTreeListNode(node);
                        List<IndicatorNode> lsem = new List<IndicatorNode>();
                        IndicatorNode ind=new IndicatorNode();
                        foreach (TreeListNode subnode in node.Nodes)
                        {
                            if (subnode.CheckState != CheckState.Unchecked)
                            {
                                ind = GenerateIndicatorNodeFromTreeListNode(subnode);
                                lsem.Add(ind);
                            }
                        }
                        fsn.ChildrenNodes = lsem;
                    }

                    selectedIndex.Add(fsn);
                }
            }
        }
        #endregion
        #region 获取所有选中指标树结构

        /// <summary>
        /// 取所有选中板块分类指标
        /// </summary>
        /// <returns></returns>
        public List<IndicatorNode> GetSelectedFormatedIndex()
        {
            // Category rows are collected first, so FillCategoryWithIndex only sees rows that were
            // checked in the tree.
            List<IndicatorNode> all = GetSelectedFormatedIndexCategory();
            FillCategoryWithIndex(all);

            return all;
        }

        private void FillCategoryWithIndex(List<IndicatorNode> indexed)
        {
            if (indexed != null)
            {
                foreach (IndicatorNode indi in indexed)
                {
                    // Without a ref, items are looked up under the row's own path; when any exist
                    // they replace the checked children collected from the tree, and when none
                    // exist those children stay.
                    if (string.IsNullOrEmpty(indi.NodeRef))
                    {
                       
                        XmlNodeList xn = xmlIndicate.SelectNodes(indi.XPath + "/item");
                        if(xn.Count>0)
                        {
                            List<IndicatorNode> ar=new List<IndicatorNode>();
                            foreach (XmlNode node in xn)
                            {
                                ar.Add(GenerateIndicatorNodeFormNode(node, string.Empty));
                            }
                            indi.ChildrenNodes = ar;
                        }
                    }
                    else
                    {
                        // With a ref, the last path step is swapped for the ref tag: XPath
                        // /EMFinReport/A/B with ref C queries /EMFinReport/A/C/item, and those
                        // items take this node's FunctionName unless it is empty.
                        string nodepath = indi.XPath.Substring(0, indi.XPath.LastIndexOf("/") + 1) + indi.NodeRef +
                                          "/item";
                        XmlNodeList xn = xmlIndicate.SelectNodes(nodepath);
                        if (xn.Count > 0)
                        {
                            List<IndicatorNode> ar = new List<IndicatorNode>();
                            foreach (XmlNode node in xn)
                            {
                                ar.Add(GenerateIndicatorNodeFormNode(node, indi.FunctionName));
                            }
                            indi.ChildrenNodes = ar;
                        }
                    }
                    // Item nodes built from XML have no XPath, so their own query becomes /item,
                    // which finds nothing while the document element is EMFinReport.
                    FillCategoryWithIndex(indi.ChildrenNodes);


                }
            }

        }

        #endregion
    }
}

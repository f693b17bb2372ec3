/*
 * A user control that shows a tree of nodes under an optional search box, loads the nodes on a
 * background thread, and finds leaf nodes whose text or first-letter spelling contains the typed
 * text. InstanceTreeView puts the tree into the lower panel, starts a thread that raises
 * AsyncGetTreeData and adds cloned nodes through Invoke, and creates the AsyncPickup whose
 * SearchContext and PickupCompleted events drive searching. Each typed change is passed to
 * PickupCalculator.Change; the SearchContext handler fills a SortedList keyed by a weight built
 * from match position and node index, and the PickupCompleted handler either lists the first 15
 * results under the box or, after Enter, selects the lowest-keyed node. Nodes are identified by an
 * integer index held as the first element of an object[] Tag, which FindNode subscribers or a
 * depth-first tree scan turn back into a TreeNode. itemIndex and itemsSorted are shared by the up
 * and down buttons, which step through the latest results.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Text.RegularExpressions;
using GalraNix.Helper;
using GaldaLix.ComponentUI.Event;

namespace GaldaLix.ComponentUI.UserControls
{
    public partial class SearchTreeView : UserControl
    {
        /// <summary>
        /// Static, so one CommonCalculation instance is shared by every SearchTreeView; only
        /// GetNodeByIndex uses it, to turn a Tag value into an int.
        /// </summary>
        protected static CommonCalculation calculation = new CommonCalculation("SearchTreeView");
        /// <summary>
        /// Selects what PickupCalculator_PickupCompleted does with a result set: txtEnter jumps
        /// straight to the best match in the tree, btnSearch fills the drop-down hint list.
        /// </summary>
        public enum PressType
        {
            txtEnter,
            btnSearch
        }
        /// <summary>
        /// Set to true on the UI thread by BindTreeViewNodes once the nodes have been added to the
        /// tree.
        /// </summary>
        private bool isLoadComplete = false;
        public bool IsLoadComplete { get { return isLoadComplete; } set { isLoadComplete = value; } }

        //属性
        private bool checkBox = false;//节点是否多选
        private bool showInputTxT = false;//计点是否显示查询文本框
        private bool upDownBtn = false;//是否显示上下定位按钮

        /// <summary>
        /// Built in the constructors but not placed in the control until InstanceTreeView adds it
        /// to Panel2.
        /// </summary>
        public ThreeStateOfficeTree tree;
        private delegate void searchHandler(PickupCompletedArgs<ListViewItem> e);
        /// <summary>
        /// Runs GetTreeDataAndBindTree; IsBackground is set so it does not keep the process alive.
        /// </summary>
        private Thread getTreeDataThread;
        //异步检索实体
        public AsyncPickup PickupCalculator;
        //所有树节点
        protected TreeNode[] nodeAll;

        /// <summary>
        /// Latest result set, replaced by reference with e.Items on each PickupCompleted; keys
        /// ascend, so Keys[0] is the best match and itemIndex walks the keys in that order.
        /// </summary>
        public SortedList<double, ListViewItem> itemsSorted = new SortedList<double, ListViewItem>(10);
        /// <summary>
        /// Set by the text box and list handlers before a search is started, and read when results
        /// arrive to choose between jumping and listing.
        /// </summary>
        public PressType btnType;
        /// <summary>
        /// IsMatch succeeds if any character lies in U+4E00 to U+9FA5, so "ab中" counts as a Chinese
        /// query and is matched against node text rather than spelling.
        /// </summary>
        protected Regex regex_Chinese = new Regex(@"[\u4e00-\u9fa5]+");
        protected Regex regex_Eng = new Regex(@"^[A-Za-z]+$");
        /// <summary>
        /// Holds the FindNodeArgs built by lvTip1_MouseDoubleClick; the other lookups build their
        /// own local args.
        /// </summary>
        private FindNodeArgs args;
        /// <summary>
        /// itemIndex is reset when a new result set arrives, so stepping starts from the best
        /// match.
        /// </summary>
        private int itemIndex = 0;
        /// <summary>
        /// Filled with at most LikeMaxItem results for the hint list; reused between searches and
        /// cleared each time.
        /// </summary>
        public List<ListViewItem> topTenItems = new List<ListViewItem>(15);

        /// <summary>
        /// Last text searched by pressing Enter; a second Enter with the same text steps to the
        /// next match instead of searching again.
        /// </summary>
        private string currentText = string.Empty;


        #region 属性
        /// <summary>
        /// Every read raises AsyncGetTreeData first, so a subscriber can refresh nodeAll through
        /// the setter; the getter then hands out clones (TreeNode.Clone copies the whole subtree),
        /// so the stored nodes are never themselves put into a TreeView, where a node can belong to
        /// only one tree.
        /// </summary>
        protected TreeNode[] NodeAll
        {
            get
            {
                GetTreeData();
                if (nodeAll != null)
                {
                    TreeNode[] tempNodeAll = new TreeNode[nodeAll.Length];
                    for (int i = 0, j = nodeAll.Length; i < j; i++)
                    {
                        tempNodeAll[i] = (nodeAll[i].Clone() as TreeNode);
                    }

                    return tempNodeAll;
                }
                return null;
            }
            set { nodeAll = value; }
        }

        /// <summary>
        /// 获取输入指向的查询条件
        /// </summary>
        public string likeName
        {
            get
            {
                // Trimmed, lower-cased and stripped of double quotes and commas; this is the
                // string matched against node text and spellings, not the raw box text.
                string text = txtlikeName.Text.Trim().ToLower();
                text = text.Replace("\"", "").Replace(",", "");
                return text;
            }
        }

        /// <summary>
        /// Placeholder shown in light grey while the box is empty; the handlers compare against it
        /// to tell the hint apart from real input.
        /// </summary>
        public string instaceTXT
        {
            get
            {
                return "输入拼音首字母/英文名称/中文名称";
            }
        }
        /// <summary>
        /// Upper bound on rows in the hint list; PickupCalculator_PickupCompleted stops copying
        /// results at this count.
        /// </summary>
        public int LikeMaxItem
        {
            get
            {
                return 15;
            }
        }

        /// <summary>
        /// 节点是否显示CHECKBOX
        /// </summary>
        public bool CheckBox
        {
            get { return checkBox; }
            set
            {
                // Kept in the field and also pushed to the tree whenever the tree exists.
                checkBox = value;
                if (tree != null)
                    this.tree.IsShowCheckBox1 = value;
            }
        }
        /// <summary>
        /// 是否显示搜索框
        /// </summary>
        public bool ShowInputTxT
        {
            get { return showInputTxT; }
            set
            {
                showInputTxT = value;
                // Collapsing Panel1 lets Panel2, which holds the tree and hint list, take the
                // whole height; showing it restores the search row.
                if (value && splitContainer1 != null)
                {
                    splitContainer1.Panel1.Show();
                    splitContainer1.Panel1Collapsed = false;
                }
                else if (!value && splitContainer1 != null)
                {
                    splitContainer1.Panel1.Hide();
                    splitContainer1.Panel1Collapsed = true;
                }
            }
        }

        public bool UpDownBtn
        {
            get { return upDownBtn; }
            set
            {
                upDownBtn = value;
                // Relies on InitializeComponent having run, since the buttons are created there.
                btnUp.Visible = btnDown.Visible = value;
            }
        }
        #endregion
        #region 接口
        /// <summary>
        /// Re-raised from the tree's own node events only when the node is not null; the control
        /// also raises treeView_MouseClick itself after it selects a search result.
        /// </summary>
        public event EventHandler<TreeNodeMouseClickEventArgs> treeView_MouseClick;
        public event EventHandler<TreeNodeMouseClickEventArgs> treeView_MouseDoubleClick;

        public event EventHandler<TreeViewEventArgs> treeView_AfterCheckNode;
        /// <summary>
        /// 异步获取全部的树节点
        /// </summary>
        public event EventHandler AsyncGetTreeData;
        /// <summary>
        /// 获取输入查询条件的匹配项
        /// </summary>
        public event EventHandler<PickupCompletedArgs<ListViewItem>> GetLikeItems;

        /// <summary>
        /// 查找节点所在集合的索引的事件
        /// </summary>
        public event EventHandler<FindNodeArgs> FindNode;


        /// <summary>
        /// Raised only after an Enter search selects its best match, and only when the result set
        /// is not empty, with the same args the search produced.
        /// </summary>
        public event EventHandler<PickupCompletedArgs<ListViewItem>> SearchComplete;
        #endregion


        /// <summary>
        /// The tree is created here but not shown or wired to its handlers until InstanceTreeView
        /// runs.
        /// </summary>
        public SearchTreeView()
        {
            InitializeComponent();
            tree = new ThreeStateOfficeTree();
            tree.HideSelection = false;
            tree.BorderStyle = BorderStyle.Fixed3D;
        }
        /// <summary>
        /// Sets the showInputTxT field directly and collapses the search row itself rather than
        /// going through the ShowInputTxT property; the CheckBox setter already pushes the
        /// check-box choice to the tree.
        /// </summary>
        public SearchTreeView(bool isShowInputTxt, bool isIndShowCheckBox)
        {
            InitializeComponent();
            tree = new ThreeStateOfficeTree(false);
            tree.HideSelection = false;
            tree.BorderStyle = BorderStyle.Fixed3D;
            this.CheckBox = isIndShowCheckBox;
            showInputTxT = isShowInputTxt;

            if (!isShowInputTxt)
            {
                splitContainer1.Panel1.Hide();
                splitContainer1.Panel1Collapsed = true;
            }
            this.tree.IsShowCheckBox1 = isIndShowCheckBox;
        }

        #region Private 方法
        private void SearchTreeView_Load(object sender, EventArgs e)
        {

            // The hint list also starts hidden from the designer, so it appears only after a
            // result set is listed.
            lvTip1.Visible = false;
        }
        /// <summary>
        /// Must be called before the user types, because every search goes through
        /// PickupCalculator, which is created here. If AsyncGetTreeData has no subscriber at this
        /// point, no loading thread starts and panel_loading, made visible below, is never hidden.
        /// </summary>
        protected void InstanceTreeView()
        {
            try
            {
                panel_loading.Visible = true;
                //绑定树事件
                this.tree.NodeMouseClick += new TreeNodeMouseClickEventHandler(tree_NodeMouseClick);//鼠标单击
                this.tree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(tree_NodeMouseDoubleClick);//鼠标双击
                this.tree.AfterCheck += new TreeViewEventHandler(tree_AfterCheck);//选择CHECKBOX之后                
                this.tree.Dock = DockStyle.Fill;
                this.splitContainer1.Panel2.Controls.Add(this.tree);

                //异步获取树数据
                if (AsyncGetTreeData != null)
                {
                    // The thread calls BindTreeViewNodes, which raises AsyncGetTreeData off the UI
                    // thread and marshals the node insert back with Invoke.
                    getTreeDataThread = new Thread(new ThreadStart(GetTreeDataAndBindTree));
                    getTreeDataThread.IsBackground = true;
                    getTreeDataThread.Start();
                }

                //实例化异步检索计算实体，及相关事件
                PickupCalculator = new AsyncPickup();
                // SearchContext is answered by filling the args' Items; PickupCompleted receives
                // the finished list.
                PickupCalculator.SearchContext += new EventHandler<PickupCompletedArgs<ListViewItem>>(PickupCalculator_SearchContext);
                PickupCalculator.PickupCompleted += new EventHandler<PickupCompletedArgs<ListViewItem>>(PickupCalculator_PickupCompleted);
                lvTip1.Width = txtlikeName.Width;
                // Setting Text here raises TextChanged, which sees the placeholder and only hides
                // the hint list instead of searching.
                txtlikeName.ForeColor = Color.LightGray;
                txtlikeName.Text = instaceTXT;
                txtlikeName.Select(0, 0);
                // Focus goes to the tree, so the box keeps its grey placeholder until it is
                // clicked.
                tree.Focus();
                tree.Select();
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }
        /// <summary>
        /// 获取树数据与绑定数据
        /// </summary>
        protected void GetTreeDataAndBindTree()
        {
            // Runs on getTreeDataThread; see BindTreeViewNodes.
            BindTreeViewNodes();
        }

        /// <summary>
        /// 获取所有树数据
        /// </summary>
        private void GetTreeData()
        {
            // A subscriber can supply the nodes by assigning NodeAll before returning; with no
            // subscriber nodeAll is left as it was.
            if (AsyncGetTreeData != null)
                AsyncGetTreeData(this, new EventArgs());
        }

        private void BindTreeViewNodes()
        {
            // Reading NodeAll raises AsyncGetTreeData and clones the nodes; this copy is only used
            // to test that there is data.
            TreeNode[] nds = NodeAll;
            if (nds != null && nds.Length > 0)
            {
                // Invoke needs a window handle, so the worker spins until the tree's handle
                // exists, which happens once the control is shown.
                while (!tree.IsHandleCreated) //判断某个窗口是否已经创建以及底层的系统窗体句柄已存在。   
                {
                }
                tree.Invoke(new MethodInvoker(() =>
                {
                    // NodeAll is read again inside the UI-thread delegate, so AsyncGetTreeData is
                    // raised a second time, on the UI thread, and a new set of clones is added.
                    tree.Nodes.AddRange(NodeAll);
                    isLoadComplete = true;
                }));
            }
            //隐藏加载提示
            panel_loading.Invoke(new MethodInvoker(() =>
            {
                // Runs whether or not any nodes were found, so the loading picture is hidden in
                // both cases.
                this.panel_loading.Visible = false;
            }));
        }
        #endregion

        #region EVENT
        //搜索文本变化已准备检索上下文语句
        void PickupCalculator_SearchContext(object sender, PickupCompletedArgs<ListViewItem> e)
        {
            // A GetLikeItems subscriber replaces the built-in tree scan entirely; either way the
            // matches must be added to e.Items.
            if (GetLikeItems != null)
                GetLikeItems(sender, e);
            else
                NormalSearchItems(sender, e);
        }
        //检索封装语句
        private void NormalSearchItems(object sender, PickupCompletedArgs<ListViewItem> e)
        {
            // Uses likeName as read at this moment, the box's current lower-cased text; results go
            // straight into e.Items.
            GetTreeNodeByValue(likeName, this.tree.Nodes, e.Items);

        }

        //递归遍历获取节点
        private void GetTreeNodeByValue(string value, TreeNodeCollection nodes, SortedList<double, ListViewItem> pickedupItems)
        {
            // Recomputed at each recursion level, but the value does not change within one search.
            bool isFindByCH = regex_Chinese.IsMatch(value);
            foreach (TreeNode nd in nodes)
            {
                // Only leaf nodes become results; parents are just descended into.
                if (nd.Nodes.Count > 0)
                {
                    GetTreeNodeByValue(value, nd.Nodes, pickedupItems);
                }
                else
                {
                    ListViewItem item = null;
                    // Reset per leaf; a creator that finds no match leaves it 0 and returns null,
                    // so nothing is added.
                    int tmpKey = 0;
                    if (isFindByCH)
                    {
                        item = CreateListViewItem(value, pickedupItems, nd, ref tmpKey);
                    }
                    else
                    {
                        item = CreateListViewItem_PY(value, pickedupItems, nd, ref tmpKey);
                    }
                    if (item != null)
                    {
                        item.Tag = nd;
                        // The int key is widened to double; the creators have already moved it
                        // past any key in use, so Add does not meet a duplicate.
                        pickedupItems.Add(tmpKey, item);
                    }
                }
            }
        }

        //创建ListViewItem
        private ListViewItem CreateListViewItem_PY(string value, SortedList<double, ListViewItem> pickedupItems, TreeNode tmpNode, ref int tmpKey)
        {
            ListViewItem tmpitem = null;
            //函数编码部分
            string py = GetChineseSpell(tmpNode.Text);
            // Position of the query in the spelling string; a match at the start gives 0, the
            // smallest weight.
            int spellNum = py.IndexOf(value);//拼音码权重
            if (spellNum > -1)
            {
                // Requires the node's Tag to be an object[] whose first element parses as an int.
                int indexNum = int.Parse(((object[])tmpNode.Tag)[0].ToString());
                // Weight and index are joined as text and then parsed: spellNum 2 and index 35
                // give "235", key 235.
                tmpKey = int.Parse(spellNum + indexNum.ToString());
                // On collision the key is bumped by one until free: if 235 and 236 are taken, the
                // item gets 237.
                if (pickedupItems.ContainsKey(tmpKey))
                {
                    ListViewItem tt;
                    while (pickedupItems.TryGetValue(tmpKey, out tt))
                    {
                        tmpKey++;
                    }
                }
                tmpitem = new ListViewItem(tmpNode.Text);
                // The Weight and Index sub-items are named so later code can read them with
                // SubItems["Index"]; the hint list shows only the first column.
                tmpitem.SubItems.Add(tmpKey.ToString()).Name = "Weight";
                tmpitem.SubItems.Add(indexNum.ToString()).Name = "Index";
            }
            return tmpitem;
        }

        /// <summary>
        /// 根据中文取出全拼
        /// </summary>
        /// <param name="strText">需要转化的内容</param>
        /// <returns></returns>
        private string GetChineseSpell(string strText)
        {
            // Builds one letter per character via GetSpell, then lower-cases the result so it
            // compares with the lower-cased likeName.
            int len = strText.Length;
            string myStr = "";
            for (int i = 0; i < len; i++)
            {
                myStr += GetSpell(strText.Substring(i, 1));
            }
            return myStr.ToLower();
        }

        /// <summary>
        /// 取得某个汉字的首字母
        /// </summary>
        /// <param name="cnChar">汉字</param>
        /// <returns></returns>
        private string GetSpell(string cnChar)
        {
            // Encoding.Default is the system ANSI code page on .NET Framework; a character that
            // encodes to a single byte, such as an ASCII letter or digit, is returned unchanged by
            // the else branch.
            byte[] arrCN = Encoding.Default.GetBytes(cnChar);
            if (arrCN.Length > 1)
            {
                int area = (short)arrCN[0];
                int pos = (short)arrCN[1];
                // The first two bytes form one number, first byte high: bytes b0 and b1 give b0 *
                // 256 + b1.
                int code = (area << 8) + pos;

                int[] areacode ={ 45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 48119,49062, 49324, 
                                49896, 50371, 50614, 50622, 50906, 51387,51446, 52218, 52698, 52698, 52698, 52980, 53689, 
                                54481};
                // Range i runs from areacode[i] up to but not including the next entry, and the
                // last from areacode[25] up to 55290; a code in range i gives the capital letter
                // 65 + i, so i = 0 gives "A". Where two neighbouring entries are equal the range
                // is empty and that letter is never returned.
                for (int i = 0; i < 26; i++)
                {
                    int max = 55290;
                    if (i != 25) max = areacode[i + 1];
                    if (areacode[i] <= code && code < max)
                    {
                        byte[] vs = { (byte)(65 + i) };
                        return Encoding.Default.GetString(vs);
                    }
                }
                // A multi-byte character whose code lies outside every range becomes "*" in the
                // spelling.
                return "*";
            }
            else return cnChar;
        }
        //创建ListViewItem
        private static ListViewItem CreateListViewItem(string value, SortedList<double, ListViewItem> pickedupItems, TreeNode tmpNode, ref int tmpKey)
        {
            ListViewItem tmpitem = null;
            //函数编码部分
            int weight = tmpNode.Text.IndexOf(value);//权重
            if (weight > -1)
            {
                int indexNum = int.Parse(((object[])tmpNode.Tag)[0].ToString());
                // Example: text "中文名" searched for "文" gives weight 1; with index 12 the key is
                // int.Parse("112") = 112.
                tmpKey = int.Parse(weight.ToString() + indexNum);
                if (pickedupItems.ContainsKey(tmpKey))
                {
                    ListViewItem tt;
                    while (pickedupItems.TryGetValue(tmpKey, out tt))
                    {
                        tmpKey++;
                    }
                }

                tmpitem = new ListViewItem(tmpNode.Text);
                tmpitem.SubItems.Add(tmpKey.ToString()).Name = "Weight";
                tmpitem.SubItems.Add(indexNum.ToString()).Name = "Index";
            }
            return tmpitem;
        }
        /// <summary>
        /// 节点被选中
        /// </summary>
        private void tree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Forwarded only when a subscriber exists and the node is not null; the two click
            // handlers below follow the same rule.
            if (e.Node != null && treeView_AfterCheckNode != null)
                treeView_AfterCheckNode(sender, e);
        }
        /// <summary>
        /// 节点被双击
        /// </summary>
        private void tree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node != null && treeView_MouseDoubleClick != null)
                treeView_MouseDoubleClick(sender, e);
        }
        /// <summary>
        /// 节点被单击
        /// </summary>
        private void tree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node != null && treeView_MouseClick != null)
                treeView_MouseClick(sender, e);
        }

        //文本内容修改时
        private void txt_InputValue_TextChanged(object sender, EventArgs e)
        {
            // Typing always switches to list mode, so the results of a change are shown in the
            // hint list rather than jumped to.
            this.btnType = PressType.btnSearch;

            // The placeholder set on load and on leave also fires this event; excluding it stops a
            // search for the hint text itself.
            if (!string.IsNullOrEmpty(txtlikeName.Text) && txtlikeName.Text != instaceTXT)
            {
                BeginSearchAsyc();
            }
            else
                lvTip1.Visible = false;//搜索字符为空，隐藏检索上下文提示框
        }

        //开始检索
        private void BeginSearchAsyc()
        {
            // Old rows are cleared so a stale list is not left showing while the new search runs.
            lvTip1.Width = txtlikeName.Width;
            lvTip1.Items.Clear();
            // Passes the trimmed raw text; the built-in scan reads likeName instead.
            PickupCalculator.Change(txtlikeName.Text.Trim());
        }

        //检索封装语句
        private void SearchNodeFromItems(PickupCompletedArgs<ListViewItem> e)
        {
            // Enabled even when the result set is empty, in which case the rest of the method is
            // skipped.
            btnUp.Enabled = btnDown.Enabled = true;
            if (itemsSorted.Count > 0)
            {
                // Keys[0] is the smallest key, the best match; its Index sub-item gives the node
                // index.
                string targetIndex = itemsSorted[itemsSorted.Keys[0]].SubItems["Index"].Text.ToString();
                FindNodeArgs args = new FindNodeArgs(int.Parse(targetIndex), new TreeNode());
                TreeNode nd;
                if (FindNode != null)
                {
                    FindNode(this, args);
                    nd = args.TargeNode;
                    if (treeView_MouseClick != null)
                        tree_NodeMouseClick(this, new TreeNodeMouseClickEventArgs(nd, MouseButtons.Left, 1, 0, 0));
                }
                else  //查找
                {
                    nd = FindNodeByIndex(int.Parse(targetIndex));
                }
                if (nd != null)
                {
                    //展开节点
                    RecursionNodeExpand(nd);
                    tree.SelectedNode = nd;
                    tree_NodeMouseClick(tree, new TreeNodeMouseClickEventArgs(nd, MouseButtons.Left, 1, 1, 1));
                }


                if (SearchComplete != null)
                    SearchComplete(this, e);
            }
        }
        /// <summary>
        /// 检索 赋值检索的结果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void PickupCalculator_PickupCompleted(object sender, PickupCompletedArgs<ListViewItem> e)
        {
            // Touches controls only through BeginInvoke or Invoke, so it can run on a thread other
            // than the UI thread; exceptions are logged, not rethrown.
            try
            {
                this.itemsSorted = e.Items;
                itemIndex = 0;
                if (btnType == PressType.txtEnter)//来自textbox的定位
                {
                    // BeginInvoke does not wait, so the jump to the node happens later on the UI
                    // thread; btnUp only supplies the thread to run it on.
                    this.btnUp.BeginInvoke(new searchHandler(SearchNodeFromItems), new object[] { e });
                }
                else
                {
                    int i = 0;
                    topTenItems.Clear();
                    // Keys come in ascending order, so the hint list receives the 15 best matches.
                    foreach (double key in this.itemsSorted.Keys)
                    {
                        double d = (double)key;
                        if (i >= LikeMaxItem)
                        {
                            break;
                        }
                        topTenItems.Add(this.itemsSorted[d]);
                        i++;
                    }
                    // Invoke blocks until the UI thread has replaced the rows and shown the list.
                    lvTip1.Invoke(new MethodInvoker(() =>
                    {
                        lvTip1.Items.Clear();
                        lvTip1.Items.AddRange(topTenItems.ToArray());//添加值到提示框中
                        lvTip1.Visible = true;//显示检索提示框
                    }));
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// 鼠标获取焦点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtlikeName_MouseDown(object sender, MouseEventArgs e)
        {
            // Clicking the box clears the placeholder and switches to black text; real text is
            // left alone.
            if (string.Equals(likeName, instaceTXT))
            {
                txtlikeName.ForeColor = Color.Black;
                txtlikeName.Text = string.Empty;
            }
        }
        /// <summary>
        /// 鼠标失去焦点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtlikeName_Leave(object sender, EventArgs e)
        {
            // When the box is left empty the grey placeholder comes back; this assignment fires
            // TextChanged, which ignores it.
            if (string.Equals(likeName, string.Empty))
            {
                txtlikeName.ForeColor = Color.LightGray;
                txtlikeName.Text = instaceTXT;
            }
            // Focus moving into the hint list, as with the Down key, keeps it open; leaving to
            // anywhere else hides it.
            if (!lvTip1.Focused)
                lvTip1.Visible = false;
        }

        /// <summary>
        /// 在搜索框按下回车
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtlikeName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)//定位节点
            {
                if (lvTip1.Visible)
                    lvTip1.Visible = false;
                // Example: Enter on "ab" searches and jumps to the best match; a second Enter on
                // "ab" takes the else branch and steps to the next match through btnDown_Click.
                if (currentText != likeName && !string.IsNullOrEmpty(likeName))
                {
                    this.lvTip1.Visible = false;
                    this.btnType = PressType.txtEnter;
                    currentText = likeName;
                    BeginSearchAsyc();
                }
                else
                {
                    // The buttons reflect whether the previous search found anything.
                    btnUp.Enabled = btnDown.Enabled = itemsSorted.Count > 0;
                    if (itemsSorted.Count > 0 && !string.IsNullOrEmpty(likeName))
                    {
                        btnDown_Click(this, new EventArgs());
                    }
                }
            }
            else if (e.KeyCode == Keys.Down)//向下遍历节点
            {
                // Moves focus into the hint list so the arrow keys pick a row; Leave then keeps
                // the list visible.
                this.lvTip1.Focus();
            }
        }

        private void lvTip1_KeyDown(object sender, KeyEventArgs e)
        {

            try
            {
                // Enter on a selected row acts like a double-click; btnType is set to txtEnter as
                // an Enter in the box would.
                if (e.KeyCode == Keys.Return && this.lvTip1.Visible && this.lvTip1.SelectedItems.Count > 0)
                {
                    btnType = PressType.txtEnter;
                    lvTip1_MouseDoubleClick(lvTip1, new MouseEventArgs(MouseButtons.Left, 2, 1, 1, 1));
                }
                else if (e.KeyCode == Keys.Up)
                {
                    // Up on the first row returns focus to the text box; SelectedItems[0] needs a
                    // selected row, and otherwise the exception is logged by the catch.
                    if (this.lvTip1.Visible && this.lvTip1.Items.Count > 0 && this.lvTip1.SelectedItems[0].Index == 0)
                    {
                        this.txtlikeName.Focus();
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }

        }

        //递归展开节点
        private void RecursionNodeExpand(TreeNode node)
        {
            // Expanding the node and each ancestor up to the root makes the node visible before it
            // is selected.
            node.Expand();
            if (node.Parent != null)
            {
                RecursionNodeExpand(node.Parent);
            }
        }

        //通过索引查询节点
        public TreeNode FindNodeByIndex(int index)
        {
            // Scans the whole tree; returns null when no node carries the index.
            return GetNodeByIndex(this.tree.Nodes, index);

        }

        /// <summary>
        /// Depth-first, parent before children, returning the first node whose Tag index equals
        /// index; every node, not only leaves, must have an object[] Tag with a first element.
        /// </summary>
        public TreeNode GetNodeByIndex(TreeNodeCollection Array_Nodes, int index)
        {
            int i = 0;
            int len = Array_Nodes.Count;
            for (; i < len; i++)
            {
                object[] o = (object[])Array_Nodes[i].Tag;
                if (calculation.ConvertStrToInt(o[0].ToString()) == index)
                {
                    return Array_Nodes[i];
                }
                if (Array_Nodes[i].Nodes.Count > 0)
                {
                    TreeNode tn = GetNodeByIndex(Array_Nodes[i].Nodes, index);
                    if (tn != null) return tn;
                }
            }
            return null;
        }

        //双击查找的项，重定位节点
        private void lvTip1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            btnDown.Enabled = btnUp.Enabled = true;
            lvTip1.Visible = false;
            // Reads the node index from the selected row's Index sub-item, so a row must be
            // selected.
            int targetIndex = int.Parse(lvTip1.SelectedItems[0].SubItems["Index"].Text);
            if (targetIndex != -1)
            {
                TreeNode nd = null;

                // FindNodeArgs carries the index and a blank TreeNode; a FindNode subscriber sets
                // TargeNode, otherwise the tree is scanned by Tag.
                args = new FindNodeArgs(targetIndex, new TreeNode());
                if (FindNode != null)
                {
                    FindNode(this, args);
                    nd = args.TargeNode;
                }
                else
                {
                    nd = FindNodeByIndex(targetIndex);
                }
                if (nd != null)
                {
                    //展开节点
                    RecursionNodeExpand(nd);

                    tree.SelectedNode = nd;
                    tree_NodeMouseClick(tree, new TreeNodeMouseClickEventArgs(nd, MouseButtons.Left, 1, 1, 1));
                }
            }
        }

        /// <summary>
        /// 点击检索按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Select_Click(object sender, EventArgs e)
        {
            this.btnType = PressType.btnSearch;
            lvTip1.Visible = false;
            PickupCalculator.Change(txtlikeName.Text);
        }
        #region 上下定位
        /// <summary>
        /// 下一节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDown_Click(object sender, EventArgs e)
        {
            // Steps forward and stops at the last result: with three results itemIndex goes 0, 1,
            // 2, 2. After an Enter search has shown Keys[0], the first press therefore shows the
            // second match. With no results itemIndex becomes -1 and the lookup throws into the
            // catch.
            try
            {
                //向下移动索引，索引<列表长度
                if (itemIndex >= itemsSorted.Count - 1)
                    itemIndex = itemsSorted.Count - 1;
                else
                    itemIndex = itemIndex + 1;
                // Result rows carry the node index as text in their Index sub-item.
                int nodeIndex = int.Parse(itemsSorted[itemsSorted.Keys[itemIndex]].SubItems["Index"].Text.ToString());
                FindAndExpandNode(nodeIndex);
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }

        }

        /// <summary>
        /// Shared by both step buttons: resolves the index to a node through FindNode or the Tag
        /// scan, then expands, selects and reports it.
        /// </summary>
        private void FindAndExpandNode(int nodeIndex)
        {
            TreeNode nd;
            if (FindNode != null)
            {
                FindNodeArgs args;

                TreeNode tnd = new TreeNode();
                args = new FindNodeArgs(nodeIndex, tnd);
                FindNode(this, args);
                nd = args.TargeNode;
            }
            else
            {
                nd = FindNodeByIndex(nodeIndex);
            }

            if (nd != null)
            {
                RecursionNodeExpand(nd);
                tree.SelectedNode = nd;
                // Reported through tree_NodeMouseClick so treeView_MouseClick subscribers see the
                // jump as a single left click.
                tree_NodeMouseClick(tree, new TreeNodeMouseClickEventArgs(nd, MouseButtons.Left, 1, 1, 1));
            }
        }

        /// <summary>
        /// 上一节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUp_Click(object sender, EventArgs e)
        {
            // Steps back and stops at the first result: itemIndex 2 goes 1, 0, 0.
            try
            {
                //向上移动索引，索引>0,小于零，等于零
                if (itemIndex <= 0)
                    itemIndex = 0;
                else
                    itemIndex = itemIndex - 1;
                int nodeIndex = int.Parse(itemsSorted[itemsSorted.Keys[itemIndex]].SubItems["Index"].Text.ToString());
                FindAndExpandNode(nodeIndex);
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }

        }
        #endregion
        #endregion

    }
}

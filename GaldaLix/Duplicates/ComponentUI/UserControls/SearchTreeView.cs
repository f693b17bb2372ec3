/*
 * Provides a user control that pairs a three-state tree with a search box. Tree nodes are loaded
 * on a background thread and added on the UI thread, and text typed into the box is matched
 * against leaf nodes, either to list suggestions or to jump straight to a node. Hosts subscribe
 * AsyncGetTreeData, and optionally GetLikeItems and FindNode, and then call InstanceTreeView. That
 * call places the tree, starts the loader thread and creates the AsyncPickup whose SearchContext
 * and PickupCompleted events drive every search. Matches are kept in itemsSorted, ordered by a
 * numeric key; typing lists up to fifteen of them in lvTip1, while Enter selects the lowest-keyed
 * one and the arrow buttons step through the rest using itemIndex.
 */
using GaldaLix.ComponentUI.Common;
using GaldaLix.ComponentUI.Event;
using GalraNix.Helper;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList;

namespace GaldaLix.ComponentUI.UserControls
{
    public partial class SearchTreeView : UserControl
    {
        #region field
        /// <summary>
        /// Static, so all instances share it; in this class only its ConvertStrToInt is used, to
        /// read node numbers in GetNodeByIndex.
        /// </summary>
        protected static CommonCalculation calculation = new CommonCalculation("SearchTreeView");
        /// <summary>
        /// 三态树控件
        /// </summary>
        public ThreeStateOfficeTree tree;
        /// <summary>
        /// 后台线程（异步获取treeview）
        /// </summary>
        System.Threading.Thread getTreeDataThread;
        /// <summary>
        /// 异步模糊搜索线程
        /// </summary>
        public AsyncPickup PickupCalculator;
        /// <summary>
        /// SearchTreeView 中 Tree中的TreeNode 数组，防止多次生成TreeNode造成不必要的系统销毁
        /// </summary>
        protected TreeNode[] nodeAll;
        /// <summary>
        /// 表示是获取自动片段还是唯一值
        /// </summary>
        public PressType btnType;
        /// <summary>
        /// 按钮类型
        /// </summary>
        public enum PressType
        {
            /// <summary>
            /// 回车按键
            /// </summary>
            txtEnter = 0,
            /// <summary>
            /// 文本搜索按键值
            /// </summary>
            btnSearch = 1
        }
        #endregion
        #region property
        /// <summary>
        /// BindTreeViewNodes sets this to true inside its UI-thread callback, right after the
        /// loaded nodes have been added to the tree.
        /// </summary>
        public bool IsLoadComplete
        {
            get { return isLoadComplete; }
            set { isLoadComplete = value; }
        }
        /// <summary>
        /// 模糊姓名
        /// </summary>
        public string likeName
        {
            get
            {
                // Normalises the query: it is trimmed and lowercased, then double quotes and
                // commas are removed, so ' "Ab,C" ' becomes 'abc'. The lowercase form is what
                // CreateListViewItem_PY compares against the lowercased spelling.
                string retValue = this.txtlikeName.Text.Trim().ToLower();
                //回车键需要清空所有"和,
                retValue = retValue.Replace("\"", "").Replace(",", "");
                return retValue;
            }
        }

        /// <summary>
        /// 输入框默认文本
        /// </summary>
        public string instaceTXT
        {
            // Grey placeholder shown while the box is empty; TextChanged and MouseDown compare
            // against it so the placeholder itself never starts a search.
            get { return "输入拼音首字母/英文名称/中文名称"; }
        }

        /// <summary>
        /// 联想的最大条目数量
        /// </summary>
        public int LikeMaxItem
        {
            get
            {
                // Caps the suggestion list: PickupCompleted copies at most this many entries from
                // itemsSorted into topTenItems.
                return 15;
            }
        }
        /// <summary>
        /// 是否显示复选框
        /// </summary>
        public bool CheckBox
        {
            get { return checkBox; }
            set
            {
                // The value is stored even when the tree does not exist yet; the tree is only
                // updated once it has been created.
                checkBox = value;
                if (tree != null)
                {
                    tree.IsShowCheckBox1 = value;
                }
            }
        }
        /// <summary>
        /// 显示输入框
        /// </summary>
        public bool ShowInputTxT
        {
            get
            {
                return showInputTxT;
            }
            set
            {
                showInputTxT = value;
                // Panel1 holds the text box and both arrow buttons, so collapsing it hides the
                // whole search row and lets Panel2 with the tree take the space.
                if (value && splitContainer1 != null)
                {
                    this.splitContainer1.Panel1.Show();
                    this.splitContainer1.Panel1Collapsed = false;
                }
                else if (!value && splitContainer1 != null)
                {
                    this.splitContainer1.Panel1.Hide();
                    this.splitContainer1.Panel1Collapsed = true;
                }
            }
        }
        /// <summary>
        /// 显示按钮
        /// </summary>
        public bool UpDownBtn
        {
            get { return upDownBtn; }
            // Only visibility is controlled here; the Enabled state of both buttons is switched
            // separately by the search code.
            set { upDownBtn = value; btnUp.Visible = btnDown.Visible = value; }
        }
        #endregion
        #region  remove multi same event

        /// <summary>
        /// Each public event below keeps its handlers in a private delegate field. The add and
        /// remove accessors are Synchronized, so they lock the instance while combining delegates,
        /// and the control raises the events through these fields.
        /// </summary>
        private EventHandler<TreeNodeMouseClickEventArgs> nodeMouseClick;

        public event EventHandler<TreeNodeMouseClickEventArgs> treeView_MouseClick
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                nodeMouseClick += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                nodeMouseClick -= value;
            }
        }

        private EventHandler<TreeNodeMouseClickEventArgs> nodeMouseDoubleClick;

        public event EventHandler<TreeNodeMouseClickEventArgs> treeView_MouseDoubleClick
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                nodeMouseDoubleClick += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                nodeMouseDoubleClick -= value;
            }
        }

        private EventHandler<TreeViewEventArgs> afterCheckNode;

        public event EventHandler<TreeViewEventArgs> treeView_AfterCheckNode
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                afterCheckNode += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                afterCheckNode -= value;
            }
        }

        /// <summary>
        /// Raised from GetTreeData every time NodeAll is read; handlers can fill the node cache
        /// through the NodeAll setter. InstanceTreeView starts the loader thread only if this event
        /// has a subscriber.
        /// </summary>
        private EventHandler asyncGetTreeData;

        public event EventHandler AsyncGetTreeData
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                asyncGetTreeData += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                asyncGetTreeData -= value;
            }
        }
        /// <summary>
        /// When subscribed, it replaces the built-in leaf search, and the handler is left to fill
        /// e.Items with the matches.
        /// </summary>
        private EventHandler<PickupCompletedArgs<ListViewItem>> getLikeItems;

        public event EventHandler<PickupCompletedArgs<ListViewItem>> GetLikeItems
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                getLikeItems += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                getLikeItems -= value;
            }
        }
        /// <summary>
        /// When subscribed, it maps a node number to a node by setting TargeNode on the arguments,
        /// in place of the recursive FindNodeByIndex.
        /// </summary>
        private EventHandler<FindNodeArgs> findNode;

        public event EventHandler<FindNodeArgs> FindNode
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                findNode += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                findNode -= value;
            }
        }

        /// <summary>
        /// Raised only after an Enter-mode search that found at least one item, once the best match
        /// has been handled.
        /// </summary>
        private EventHandler<PickupCompletedArgs<ListViewItem>> searchComplete;

        public event EventHandler<PickupCompletedArgs<ListViewItem>> SearchComplete
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                searchComplete += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                searchComplete -= value;
            }
        }
        #endregion

        /// <summary>
        /// Each read first raises AsyncGetTreeData and then returns fresh clones of the cache, or
        /// null if nothing is cached. TreeNode.Clone copies the node's whole subtree, and a
        /// TreeNode can sit in only one TreeView at a time, so the cached nodes themselves are
        /// never put into the tree.
        /// </summary>
        protected TreeNode[] NodeAll
        {
            get
            {
                GetTreeData();
                if (nodeAll != null)
                {
                    TreeNode[] newNodes = new TreeNode[nodeAll.Length];
                    for (int i = 0, j = nodeAll.Length; i < j; i++)
                    {
                        newNodes[i] = nodeAll[i].Clone() as TreeNode;
                    }
                    return newNodes;
                }
                return null;
            }
            set
            {
                // Lets AsyncGetTreeData handlers supply or replace the cached array.
                nodeAll = value;
            }
        }
        /// <summary>
        /// 存放联想结果的所有项的集合
        /// </summary>
        public SortedList<double, ListViewItem> itemsSorted = new SortedList<double, ListViewItem>(10);
        /// <summary>
        /// Reused buffer for the suggestion list; it is cleared and refilled with up to LikeMaxItem
        /// items on each completion that is not an Enter search.
        /// </summary>
        public List<ListViewItem> topTenItems = new List<ListViewItem>(15);
        /// <summary>
        /// 是否加载完成
        /// </summary>
        bool isLoadComplete = false;
        /// <summary>
        /// 是否显示复选框
        /// </summary>
        bool checkBox = false;
        /// <summary>
        /// 显示输入框
        /// </summary>
        bool showInputTxT = true;
        /// <summary>
        /// 显示前后按钮
        /// </summary>
        bool upDownBtn = true;
        /// <summary>
        /// 上一次回车搜索的文本
        /// </summary>
        private string currentText = string.Empty;

        /// <summary>
        /// Creates the tree but does not place it on the control; InstanceTreeView docks it into
        /// Panel2 and wires its events.
        /// </summary>
        public SearchTreeView()
        {
            InitializeComponent();
            tree = new ThreeStateOfficeTree();
            tree.HideSelection = false;
            tree.BorderStyle = BorderStyle.Fixed3D;
        }

        /// <param name="isShowInputTxt">是否显示输入框，true显示，false不显示</param>
        /// <param name="isIndShowCheckBox">是否显示树节点的一键改选按钮，true显示，false不显示</param>
        public SearchTreeView(bool isShowInputTxt, bool isIndShowCheckBox)
        {
            InitializeComponent();
            // Same setup as the parameterless constructor, except that the tree is built with a
            // false argument and the input-row and checkbox options are applied at once.
            tree = new ThreeStateOfficeTree(false);
            tree.HideSelection = false;
            tree.BorderStyle = BorderStyle.Fixed3D;
            //property
            this.CheckBox = isIndShowCheckBox;
            // Assigns the field directly rather than through ShowInputTxT, so the panel is
            // collapsed by hand below only when it is hidden; otherwise the designer layout stays
            // as it is.
            this.showInputTxT = isShowInputTxt;
            if (!isShowInputTxt)
            {
                this.splitContainer1.Panel1.Hide();
                this.splitContainer1.Panel1Collapsed = true;
            }

            tree.IsShowCheckBox1 = isIndShowCheckBox;
        }

        private void SearchTreeView_Load(object sender, EventArgs e)
        {
            // The suggestion list stays hidden until a search completes.
            this.lvTip1.Visible = false;
        }
        //不要取消control的事件注册，因为其他控件在使用此控件，可能会取消
        protected void InstanceTreeView()
        {
            // Call this only after AsyncGetTreeData has a subscriber, because the loader thread is
            // started only in that case. Without one, the loading panel stays visible and the tree
            // stays empty. Each call subscribes the tree handlers again.
            try
            {
                // Shown here and hidden again only at the end of BindTreeViewNodes.
                this.panel_loading.Visible = true;
                this.tree.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.tree_NodeMouseClick);
                this.tree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.tree_NodeMouseDoubleClick);
                this.tree.AfterCheck += new TreeViewEventHandler(this.tree_AfterCheck);
                this.tree.Dock = System.Windows.Forms.DockStyle.Fill;
                this.splitContainer1.Panel2.Controls.Add(this.tree);
                if (asyncGetTreeData != null)
                {
                    // Loading runs off the UI thread; IsBackground lets the process exit without
                    // waiting for this thread.
                    getTreeDataThread = new System.Threading.Thread(this.GetTreeDataAndBindTree);
                    getTreeDataThread.IsBackground = true;
                    getTreeDataThread.Start();
                }
                // Until this line runs, PickupCalculator is null, so any text typed before
                // InstanceTreeView would fail inside BeginSearchAsyc.
                PickupCalculator = new GaldaLix.ComponentUI.Event.AsyncPickup();
                PickupCalculator.SearchContext += PickupCalculator_SearchContext;
                PickupCalculator.PickupCompleted += PickupCalculator_PickupCompleted;
                lvTip1.Width = this.txtlikeName.Width;

                // Setting the placeholder raises TextChanged, which skips searching because the
                // text equals instaceTXT, and hides the list.
                txtlikeName.ForeColor = Color.LightGray;
                txtlikeName.Text = this.instaceTXT;
                txtlikeName.Select(0, 0);
                // Focus goes to the tree, so the box keeps its grey placeholder until the user
                // clicks into it; MouseDown then clears it.
                this.tree.Focus();
                this.tree.Select();
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// Entry point of the loader thread started by InstanceTreeView.
        /// </summary>
        protected void GetTreeDataAndBindTree()
        {
            BindTreeViewNodes();
        }
        /// <summary>
        /// 获取tree需要binding 的数据（作为初始化类）
        /// </summary>
        private void GetTreeData()
        {
            // Raises AsyncGetTreeData synchronously on whichever thread reads NodeAll; with no
            // subscriber nothing happens and NodeAll returns whatever is already cached.
            if (asyncGetTreeData != null)
            {
                asyncGetTreeData(this, new EventArgs());
            }
        }

        private void BindTreeViewNodes()
        {
            // This read raises AsyncGetTreeData on the loader thread and only decides whether
            // there is anything to add.
            TreeNode[] nodes = NodeAll;
            //确保线程UPDATE 使用的TREE 已经创建完成
            if (nodes != null && nodes.Length > 0)
            {
                // This runs on the loading thread, and Invoke needs the tree's window handle, so
                // it waits here until the handle exists.
                // Under mono the handle can be recreated while the dialog opens (Invoke then throws): wait again.
                for (bool added = false; !added; )
                {
                // Spins without sleeping; a disposed tree ends the load at once and leaves
                // panel_loading visible.
                do
                {
                    if (this.tree.IsDisposed) return;
                } while (!this.tree.IsHandleCreated);
                try
                {
                // Invoke runs the lambda on the UI thread. Reading NodeAll again inside it raises
                // AsyncGetTreeData a second time, now on the UI thread, and adds a new set of
                // clones.
                tree.Invoke(new MethodInvoker(() =>
                {
                    this.tree.Nodes.AddRange(this.NodeAll);
                    isLoadComplete = true;
                }));
                // Reached only when Invoke returned normally; an InvalidOperationException leaves
                // added false, and the loop waits for the handle again.
                added = true;
                }
                catch (InvalidOperationException)
                {
                }
                }
            }
            // Also runs when NodeAll was null or empty, so the loading panel is hidden even when
            // there is nothing to show.
            panel_loading.Invoke(new MethodInvoker(() =>
            {
                this.panel_loading.Visible = false;
            }));
        }
        /// <summary>
        /// Not anchored, so a single character in U+4E00 to U+9FA5 anywhere in the query switches
        /// GetTreeNodeByValue to direct text matching; 'ab中' counts as Chinese.
        /// </summary>
        protected System.Text.RegularExpressions.Regex regex_Chinese = new Regex("[\u4e00-\u9fa5]+");
        /// <summary>
        /// Matches only strings made entirely of ASCII letters.
        /// </summary>
        protected System.Text.RegularExpressions.Regex regex_Eng = new Regex("^[A-Za-z]+$");
        /// <summary>
        /// 异步模糊查询的执行函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PickupCalculator_SearchContext(object sender, PickupCompletedArgs<ListViewItem> e)
        {
            //由子类拿到搜索初始化事件
            if (getLikeItems != null)
            {
                // The built-in search is skipped entirely while a GetLikeItems handler exists.
                getLikeItems(sender, e);
            }
            else
            {
                this.NormalSearchItems(sender, e);
            }
        }

        private void NormalSearchItems(object sender, PickupCompletedArgs<ListViewItem> e)
        {
            // Walks the current tree with the normalised likeName, not the raw text that was
            // passed to Change.
            this.GetTreeNodeByValue(likeName, this.tree.Nodes, e.Items);
        }

        /// <summary>
        /// Depth-first walk in which only leaves are candidates: a node with children is never a
        /// match itself. Each matching leaf is added to pickedupItems under a unique key, and those
        /// keys set the suggestion order.
        /// </summary>
        private void GetTreeNodeByValue(string value, TreeNodeCollection nodes, SortedList<double, ListViewItem> pickedupItems)
        {
            // Decided once per call, so the whole query uses one strategy: Chinese text is
            // compared with node text, and anything else with the letter spelling from
            // GetChineseSpell.
            bool isChinese = regex_Chinese.IsMatch(value);
            ListViewItem tmpListItem;
            int tmpKey;
            foreach (TreeNode node in nodes)
            {
                if (node.Nodes.Count > 0)
                {
                    GetTreeNodeByValue(value, node.Nodes, pickedupItems);
                }
                else
                {
                    // Reset for every leaf; the value is used only when the helper returns an
                    // item.
                    tmpKey = 0;
                    if (isChinese)
                    {
                        tmpListItem = SearchTreeView.CreateListViewItem(value, pickedupItems, node, ref tmpKey);
                    }
                    else
                    {
                        //英文逻辑
                        tmpListItem = this.CreateListViewItem_PY(value, pickedupItems, node, ref tmpKey);
                    }
                    if (tmpListItem != null)
                    {
                        // The node is stored on the item's Tag, but the selection code in this
                        // class locates nodes through the Index subitem instead.
                        tmpListItem.Tag = node;
                        // Add throws on a duplicate key; the helpers avoid that by probing upward
                        // to a free key before returning.
                        pickedupItems.Add(tmpKey, tmpListItem);
                    }
                }
            }
        }

        /// <summary>
        /// Same scoring as CreateListViewItem, but it searches the lowercase letter spelling of the
        /// node text, so the query 'bc' matches the spelling 'abcd' at position 1.
        /// </summary>
        private ListViewItem CreateListViewItem_PY(string value, SortedList<double, ListViewItem> pickedupItems, TreeNode tmpNode, ref int tmpKey)
        {
            ListViewItem tmpListItem = null;
            int indexofCha;
            int weigth;
            // GetSpell returns one character per input character, so match positions in the
            // spelling line up with positions in the node text.
            String text = GetChineseSpell(tmpNode.Text);
            indexofCha = text.IndexOf(value);
            if (indexofCha > -1)
            {
                //名称匹配，ListView是按照权值排序的，所以我们把权值设为索引+Weight的组合
                weigth = Int32.Parse(((object[])tmpNode.Tag)[0].ToString());
                // Position and weight are joined as digits, not added: position 2 and weight 35
                // give "235", which is 235, while position 0 and weight 35 give 35. Smaller keys
                // sort first in the SortedList.
                tmpKey = int.Parse(indexofCha.ToString() + weigth);
                if (pickedupItems.ContainsKey(tmpKey))
                {
                    ListViewItem itemvalue;
                    // Collision probing: if 235 is taken, 236, 237 and so on are tried until a
                    // free key turns up.
                    while (pickedupItems.TryGetValue(tmpKey, out itemvalue))
                    {
                        tmpKey = tmpKey + 1;
                    }
                }
                tmpListItem = new ListViewItem(tmpNode.Text);
                // Names as they stand: Weight holds the sort key, and Index holds the Tag number
                // that FindNodeByIndex and FindNode later use to find the node.
                tmpListItem.SubItems.Add(tmpKey.ToString()).Name = "Weight";
                tmpListItem.SubItems.Add(weigth.ToString()).Name = "Index";
            }
            return tmpListItem;
        }

        /// <summary>
        /// Builds the result one GetSpell call per UTF-16 character and then lowercases it, so
        /// upper-case letters become 'a' to 'z' and '*' stays as it is.
        /// </summary>
        private String GetChineseSpell(String strText)
        {
            int len = strText.Length;
            string myStr = "";
            for (int i = 0; i < len; i++)
            {
                myStr += GetSpell(strText.Substring(i, 1));
            }
            return myStr.ToLower();
        }
        /// <summary>
        /// 取单个字符的拼音声母 
        /// </summary>
        /// <param name="cnChar">要转换的单个汉字</param>
        /// <returns>拼音声母</returns> 
        private String GetSpell(string cnChar)
        {
            // The result depends on Encoding.Default. A character that encodes to a single byte is
            // returned unchanged, and of longer encodings only the first two bytes are read.
            byte[] arrCN = Encoding.Default.GetBytes(cnChar);
            if (arrCN.Length > 1)
            {
                int area = (short)arrCN[0];
                int pos = (short)arrCN[1];
                // The two bytes form one number with the first byte high: a first byte of 200 and
                // a second of 10 give 200*256+10 = 51210.
                int code = (area << 8) + pos;
                int[] areacode = { 45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 48119, 49062, 49324, 49896, 50371, 50614, 50622, 50906, 51387, 51446, 52218, 52698, 52698, 52698, 52980, 53689, 54481 };
                // Range test: a code in [areacode[i], areacode[i+1]) yields letter i, and the last
                // slot, i = 25, uses 55290 as its upper bound.
                for (int i = 0; i < 26; i++)
                {
                    int max = 55290;
                    if (i != 25)
                    {
                        max = areacode[i + 1];
                    }
                    if (areacode[i] <= code && code < max)
                    {
                        byte[] bResult = new byte[1];
                        // ASCII 65 is 'A', so slot i becomes 'A' + i; for example i = 2 gives 'C'.
                        bResult[0] = (byte)(65 + i);
                        return System.Text.Encoding.Default.GetString(bResult);
                    }
                }
                // Codes below the first entry, or at or above 55290, fall through to '*'; where
                // two neighbouring entries are equal, that slot's range is empty.
                return "*";
            }
            else return cnChar;
        }

        /// <summary>
        /// Matches the query directly against the node text, for Chinese queries; key building and
        /// collision handling are the same as in CreateListViewItem_PY.
        /// </summary>
        private static ListViewItem CreateListViewItem(string value, SortedList<double, ListViewItem> pickedupItems, TreeNode tmpNode, ref int tmpKey)
        {
            ListViewItem tmpListItem = null;
            int indexofCha;
            int weigth;
            indexofCha = tmpNode.Text.IndexOf(value);
            if (indexofCha > -1)
            {
                //名称匹配，ListView是按照权值排序的，所以我们把权值设为索引+Weight的组合
                weigth = Int32.Parse(((object[])tmpNode.Tag)[0].ToString());
                tmpKey = int.Parse(indexofCha.ToString() + weigth);
                if (pickedupItems.ContainsKey(tmpKey))
                {
                    ListViewItem itemvalue;
                    while (pickedupItems.TryGetValue(tmpKey, out itemvalue))
                    {
                        tmpKey = tmpKey + 1;
                    }
                }
                tmpListItem = new ListViewItem(tmpNode.Text);
                tmpListItem.SubItems.Add(tmpKey.ToString()).Name = "Weight";
                tmpListItem.SubItems.Add(weigth.ToString()).Name = "Index";
            }
            return tmpListItem;
        }

        /// <summary>
        /// Forwards only when a node is present and treeView_AfterCheckNode has subscribers; the
        /// sender stays the inner tree.
        /// </summary>
        private void tree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Node != null)
            {
                if (afterCheckNode != null)
                {
                    afterCheckNode(sender, e);
                }
            }

        }
        /// <summary>
        /// Forwards double clicks to treeView_MouseDoubleClick subscribers under the same null
        /// checks.
        /// </summary>
        private void tree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node != null)
            {
                if (nodeMouseDoubleClick != null)
                {
                    nodeMouseDoubleClick(sender, e);
                }
            }

        }

        /// <summary>
        /// The search code also calls this directly with synthetic left-button arguments, so
        /// subscribers see selections made by a search as ordinary clicks.
        /// </summary>
        private void tree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node != null)
            {
                if (nodeMouseClick != null)
                {
                    nodeMouseClick(sender, e);
                }
            }
        }

        private void txt_InputValue_TextChanged(object sender, EventArgs e)
        {
            // Every edit switches back to suggestion mode, so the Enter mode lasts only until the
            // text changes.
            this.btnType = PressType.btnSearch;
            // Compares the raw text, not likeName, so the grey placeholder set in Leave or in
            // InstanceTreeView never starts a search.
            if (!string.IsNullOrEmpty(txtlikeName.Text) && txtlikeName.Text != instaceTXT)
            {
                BeginSearchAsyc();
            }
            else
            {
                this.lvTip1.Visible = false;
            }
        }
        /// <summary>
        /// Clears old suggestions before asking AsyncPickup for new ones; results come back through
        /// SearchContext and PickupCompleted.
        /// </summary>
        private void BeginSearchAsyc()
        {
            lvTip1.Width = this.txtlikeName.Width;
            this.lvTip1.Items.Clear();
            // The trimmed raw text is passed on, but the built-in search reads likeName, which is
            // also lowercased and stripped of quotes and commas.
            this.PickupCalculator.Change(this.txtlikeName.Text.Trim());
        }

        /// <summary>
        /// Queued on the UI thread by PickupCompleted after an Enter search; it jumps to the match
        /// with the lowest key, itemsSorted.Keys[0].
        /// </summary>
        private void SearchNodeFromItems(PickupCompletedArgs<ListViewItem> e)
        {
            // Enabled before the count check, so the arrows become active even when the search
            // found nothing.
            this.btnUp.Enabled = this.btnDown.Enabled = true;
            //键为0为自动搜索的项(即最匹配项)

            if (itemsSorted.Count > 0)
            {
                string indexOfnode = itemsSorted[itemsSorted.Keys[0]].SubItems["Index"].Text.ToString();
                // The TreeNode passed in is a placeholder that a FindNode handler replaces through
                // TargeNode.
                FindNodeArgs fa = new FindNodeArgs(int.Parse(indexOfnode), new TreeNode());
                TreeNode aNode;
                if (findNode != null)
                {
                    findNode(this, fa);
                    aNode = fa.TargeNode;
                    // With a FindNode handler, the click is raised here before the null check, and
                    // again below once the node has been expanded and selected.
                    this.tree_NodeMouseClick(this, new TreeNodeMouseClickEventArgs(aNode, MouseButtons.Left, 1, 0, 0));
                }
                else
                {
                    aNode = this.FindNodeByIndex(int.Parse(indexOfnode));
                }
                if (aNode != null)
                {
                    RecursionNodeExpand(aNode);
                    this.tree.SelectedNode = aNode;
                    this.tree_NodeMouseClick((object)tree, new TreeNodeMouseClickEventArgs(aNode, System.Windows.Forms.MouseButtons.Left, 1, 1, 1));
                }
                // SearchComplete fires whenever there was at least one item, even if no node was
                // found for it.
                if (searchComplete != null)
                {
                    searchComplete(this, e);
                }
            }
        }
        /// <summary>
        /// Keeps the result list by reference and resets itemIndex to 0, the item that
        /// SearchNodeFromItems shows, so the first Down press moves to item 1.
        /// </summary>
        public void PickupCalculator_PickupCompleted(object sender, PickupCompletedArgs<ListViewItem> e)
        {
            try
            {
                this.itemsSorted = e.Items;//保存数据，供下一上一次使用
                this.itemIndex = 0;
                //回车搜索时直接定位节点，否则显示联想列表
                if (btnType == PressType.txtEnter)
                {
                    // BeginInvoke queues SearchNodeFromItems on btnUp's thread and returns at
                    // once; the Enter path never shows the suggestion list.
                    this.btnUp.BeginInvoke(new searchHandler(SearchNodeFromItems), new object[] { e });
                }
                else
                {
                    int perItemIndex = 0;
                    topTenItems.Clear();
                    // Smallest keys first: with 40 results, only the 15 lowest-keyed items are
                    // listed.
                    foreach (double k in itemsSorted.Keys)
                    {
                        double v = k;
                        if (perItemIndex >= LikeMaxItem)
                        {
                            break;
                        }
                        this.topTenItems.Add(itemsSorted[v]);
                        perItemIndex++;
                    }

                    // Invoke moves the list update to the thread that owns lvTip1 and waits until
                    // it is done.
                    this.lvTip1.Invoke((MethodInvoker)delegate
                    {
                        this.lvTip1.Items.Clear();
                        this.lvTip1.Items.AddRange(topTenItems.ToArray());
                        this.lvTip1.Visible = true;
                    });
                }
            }
            catch (Exception ex)
            {
                // Exceptions from either branch are logged and not passed on.
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// Signature used to queue SearchNodeFromItems with BeginInvoke.
        /// </summary>
        private delegate void searchHandler(PickupCompletedArgs<ListViewItem> e);

        /// <summary>
        /// 输入框光标获取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtlikeName_MouseDown(object sender, MouseEventArgs e)
        {
            // likeName is trimmed and lowercased, but the placeholder contains no ASCII letters,
            // quotes or commas, so it still equals the raw placeholder.
            if (string.Equals(likeName, instaceTXT))
            {
                this.txtlikeName.ForeColor = Color.Black;
                this.txtlikeName.Text = string.Empty;
            }
        }

        private void txtlikeName_Leave(object sender, EventArgs e)
        {
            // Restores the placeholder when only whitespace, quotes or commas remain, since
            // likeName strips all of those.
            if (string.Equals(this.likeName, string.Empty))
            {
                this.txtlikeName.ForeColor = Color.LightGray;
                this.txtlikeName.Text = instaceTXT;
            }
            // Keeps the list open when focus moved into it, for example through the Down key.
            if (!this.lvTip1.Focused)
            {
                this.lvTip1.Visible = false;
            }
        }

        private void txtlikeName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)//回车做的不同工作
            {
                if (lvTip1.Visible)
                {
                    lvTip1.Visible = false;
                }
                // A non-empty query that differs from the last Enter search is searched again in
                // Enter mode, which jumps straight to the best match instead of listing
                // suggestions.
                if (this.currentText != this.likeName && !string.IsNullOrEmpty(this.likeName)) //回车搜索模糊自动匹配
                {
                    lvTip1.Visible = false;
                    this.btnType = PressType.txtEnter;
                    this.currentText = this.likeName;
                    BeginSearchAsyc();
                }
                else
                {
                    // Same query as the last Enter search: the arrows are enabled only when there
                    // are results, and Enter then steps to the next match like the Down button.
                    // For example, the first Enter on 'abc' jumps to item 0 and the second to item
                    // 1.
                    this.btnUp.Enabled = this.btnDown.Enabled = this.itemsSorted.Count > 0;
                    if (this.itemsSorted.Count > 0 && !string.IsNullOrEmpty(this.likeName))//回车自动定位
                    {
                        this.btnDown_Click(this, new EventArgs());
                    }
                }
            }
            else if (e.KeyCode == Keys.Down)
            {
                // Moves focus into the suggestion list so the arrow keys walk its items.
                this.lvTip1.Focus();
            }
        }
        /// <summary>
        /// 选择条目
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvTip1_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)//回车做的不同工作
                {
                    if (lvTip1.Visible && this.lvTip1.SelectedItems.Count > 0)
                    {
                        // Enter on a selected suggestion is handled as a double click, which
                        // selects the node itself.
                        this.btnType = PressType.txtEnter;
                        this.lvTip1_MouseDoubleClick(lvTip1, new MouseEventArgs(MouseButtons.Left, 2, 1, 1, 1));
                    }
                }
                else if (e.KeyCode == Keys.Up && lvTip1.Visible && this.lvTip1.Items.Count > 0
                    && this.lvTip1.SelectedItems[0].Index == 0)
                {
                    // Reached for Up on the first item; if items exist but none is selected,
                    // SelectedItems[0] throws and the catch logs it.
                    txtlikeName.Focus();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }


        /// <summary>
        /// Expands the node and then each ancestor up to the root, so the node becomes visible; the
        /// recursion is as deep as the node is.
        /// </summary>
        private void RecursionNodeExpand(TreeNode node)
        {
            node.Expand();
            if (node.Parent != null)
            {
                RecursionNodeExpand(node.Parent);
            }
        }


        /// <summary>
        /// 定位tree中具体一个节点
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public System.Windows.Forms.TreeNode FindNodeByIndex(int index)
        {
            // Searches the whole tree, starting from the root collection.
            System.Windows.Forms.TreeNode matchLogicNode = GetNodeByIndex(this.tree.Nodes, index);
            return matchLogicNode;
        }

        /// <summary>
        /// Pre-order depth-first search: a node is tested before its children and the first match
        /// is returned, so with duplicate Tag numbers the earlier node wins. Every visited node
        /// needs an object[] Tag, and the result is null when nothing matches.
        /// </summary>
        public System.Windows.Forms.TreeNode GetNodeByIndex(System.Windows.Forms.TreeNodeCollection Array_Nodes, int index)
        {
            for (int i = 0, j = Array_Nodes.Count; i < j; i++)
            {
                object[] logicIds = Array_Nodes[i].Tag as object[];
                if (calculation.ConvertStrToInt(logicIds[0].ToString()) == index)
                {
                    return Array_Nodes[i];
                }
                else if (Array_Nodes[i].Nodes.Count > 0)
                {
                    TreeNode tmpNode = GetNodeByIndex(Array_Nodes[i].Nodes, index);
                    if (tmpNode != null)
                        return tmpNode;
                }
            }
            return null;
        }
        /// <summary>
        /// Selects the node behind the chosen suggestion through its Index subitem;
        /// SelectedItems[0] assumes that an item is selected.
        /// </summary>
        private void lvTip1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.btnDown.Enabled = this.btnUp.Enabled = true;
            this.lvTip1.Visible = false;
            int mdex = Int32.Parse(lvTip1.SelectedItems[0].SubItems["Index"].Text);
            // A value of -1 is treated as no node.
            if (mdex != -1)
            {
                TreeNode foundTN = null;
                // Kept in the args field, unlike FindAndExpandNode, which uses a local.
                args = new FindNodeArgs(mdex, new TreeNode());
                if (findNode != null)
                {
                    findNode(this, args);
                    foundTN = args.TargeNode;
                }
                else
                {
                    foundTN = FindNodeByIndex(mdex);
                }
                if (foundTN != null)
                {
                    RecursionNodeExpand(foundTN);
                    tree.SelectedNode = foundTN;
                    tree_NodeMouseClick((object)tree, new TreeNodeMouseClickEventArgs(foundTN, System.Windows.Forms.MouseButtons.Left, 1, 1, 1));
                }
            }
        }
        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Select_Click(object sender, EventArgs e)
        {
            // Searches in suggestion mode with the untrimmed text, unlike BeginSearchAsyc, and
            // hides the list until results arrive.
            this.btnType = PressType.btnSearch;
            this.lvTip1.Visible = false;
            this.PickupCalculator.Change(this.txtlikeName.Text);
        }
        //项索引
        int itemIndex = 0;
        /// <summary>
        /// Advances itemIndex and clamps it at the last item: with 3 items, presses go 0→1→2→2.
        /// With no items, the index becomes -1 and Keys[-1] throws, which the catch logs.
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            try
            {
                if (itemIndex >= itemsSorted.Count - 1)
                {
                    itemIndex = itemsSorted.Count - 1;
                }
                else
                {
                    itemIndex++;
                }
                int nodeIndex = 0;
                nodeIndex = Int32.Parse(this.itemsSorted[itemsSorted.Keys[itemIndex]].SubItems["Index"].Text.ToString());
                FindAndExpandNode(nodeIndex);
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// Shared by both arrow buttons: a FindNode subscriber supplies the node, otherwise the
        /// tree is searched by Tag number. A node that is found is revealed, selected and reported
        /// as a left click.
        /// </summary>
        private void FindAndExpandNode(int nodeIndex)
        {
            TreeNode foundTN = null;
            if (findNode != null)
            {
                TreeNode tmpNode = new TreeNode();
                FindNodeArgs initArgs = new FindNodeArgs(nodeIndex, tmpNode);
                findNode(this, initArgs);
                foundTN = initArgs.TargeNode;
            }
            else
            {
                foundTN = FindNodeByIndex(nodeIndex);
            }
            if (foundTN != null)
            {
                RecursionNodeExpand(foundTN);
                tree.SelectedNode = foundTN;
                tree_NodeMouseClick((object)tree, new TreeNodeMouseClickEventArgs(foundTN, System.Windows.Forms.MouseButtons.Left, 1, 1, 1));
            }
        }

        /// <summary>
        /// Moves back and clamps at 0, so repeated presses stay on the lowest-keyed item; an empty
        /// list throws on the lookup and is logged.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            try
            {
                if (itemIndex <= 0)
                {
                    itemIndex = 0;
                }
                else
                {
                    itemIndex--;
                }
                int nodeIndex = 0;
                nodeIndex = Int32.Parse(this.itemsSorted[itemsSorted.Keys[itemIndex]].SubItems["Index"].Text.ToString());
                FindAndExpandNode(nodeIndex);
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// Holds the FindNodeArgs from the most recent suggestion double click.
        /// </summary>
        private FindNodeArgs args;
    }
}

/*
 * Runs a dialog for finding an indicator function in a tree and handing it to the detail view.
 * Text in the search box is normalized by likeName and passed to the tree control's
 * PickupCalculator. Its completion event returns to PickupCalculator_PickupCompleted, and the
 * isBtnSearch flag sends the results either to the suggestion list (while typing) or into the grid
 * (search button or Enter). A tree click, a chosen suggestion or a search fills the grid, and each
 * row keeps a node index in column 3 that later calls turn back into a tree node. Confirming,
 * double-clicking or a key press with a row selected passes that node's IndicatorFunc to
 * FunctionDetail and closes the form.
 */
namespace RenreLin.UI.Forms
{
    #region 

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;
    using GaldaLix.ComponentUI.Event;
    using GalraNix.Entity;
    using System.Drawing;
    using GalraNix.Helper;

    #endregion

    /// <summary>
    /// 函数搜索查询
    /// </summary>
    public partial class FunctionSearch : Form
    {
        /// <summary>
        /// Search text as sent to the calculator: trimmed, lower-cased, with double quotes and
        /// commas removed, so that "Ab,C" becomes "abc".
        /// </summary>
        public string likeName
        {
            get
            {
                // The placeholder has no Latin letters, quotes or commas, so this normalization
                // leaves it unchanged and it can still be compared with InstaceTXT.
                string values = txtlikeName.Text.Trim().ToLower();
                values = values.Replace("\"", "").Replace(",", "");
                return values;
            }
        }

        /// <summary>
        /// 默认的实例TXT
        /// </summary>
        public string InstaceTXT
        {
            // Gray placeholder shown while the box is empty. Handlers compare the box text with it
            // to tell the hint from a real query.
            get
            {
                return "指标拼音首字母/英文名称/中文名称";
            }
        }

        /// <summary>
        /// 函数列表            
        /// </summary>
        public List<ListViewItem> topTenItems = new List<ListViewItem>(15);
      
        /// <summary>
        /// Holds the last result set from the typing path. Its keys sort ascending, so the lowest
        /// keys are the ones kept as suggestions.
        /// </summary>
        public SortedList<double, ListViewItem> itemsSorted;
        /// <summary>
        /// 初始化当前窗体
        /// </summary>
        public FunctionSearch()
        {
            this.InitializeComponent();

            // Wiring has to happen after InitializeComponent, because it touches tvTreeView and
            // its PickupCalculator.
            this.BindControlData();
        }

        public void BindControlData()
        {
            //初始化隐藏信息
            this.ChangeLabelVisable(false);
            // Columns are bound by position in the Rows.Add arrays (name, expression, description,
            // node index), so automatic columns must stay off.
            this.gv_Function.AutoGenerateColumns = false;

            this.tvTreeView.treeView_MouseClick += new EventHandler<TreeNodeMouseClickEventArgs>(this.tree_NodeMouseClick);
            this.tvTreeView.treeView_MouseDoubleClick += new EventHandler<TreeNodeMouseClickEventArgs>(this.tree_NodeMouseDoubleClick);


            // TextChanged does nothing while this is false. Typed text starts a lookup only once
            // something sets it true.
            this.tvTreeView.IsLoadComplete = false;
            lvTip1.Visible = false;
            // The control's own completion handler is detached before this form's handler is
            // attached, so each pickup result is handled here and not by the control as well.
            this.tvTreeView.PickupCalculator.PickupCompleted -= new EventHandler<PickupCompletedArgs<ListViewItem>>(tvTreeView.PickupCalculator_PickupCompleted);
            this.tvTreeView.PickupCalculator.PickupCompleted +=new EventHandler<PickupCompletedArgs<ListViewItem>>(PickupCalculator_PickupCompleted);
            
            //接收查找完毕后的通知
            this.tvTreeView.SearchComplete += new EventHandler<PickupCompletedArgs<ListViewItem>>(tvTreeView_SearchComplete);
            
        }
        /// <summary>
        /// 双击右边显示的指标
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Node tags are object arrays. Index 1 holds "0" for a function leaf and "1" for a
            // group, index 3 holds the IndicatorFunc and index 4 holds the node's int index.
            object[] objects = e.Node.Tag as object[];
            // Only leaves open the detail view; double-clicking a group does nothing.
            if (string.Equals(objects[1].ToString(), "0"))
            {
                this.ShowFunctionDetail(e.Node);
            }
        }

        /// <summary>
        /// 单击树节点显示的指标
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            //先清空列表
            this.gv_Function.Rows.Clear();
            //再逐个绑定添加
            this.AddRowInView(e.Node);
            // After the rows are rebuilt, the labels show the selected row. If the node added no
            // rows, the detail labels are hidden.
            if (this.gv_Function.SelectedRows.Count > 0)
            {
                this.BindLabel(this.gv_Function.SelectedRows[0].Cells);
            }
            else
            {
                this.ChangeLabelVisable(false);
            }
        }
        /// <summary>
        /// 窗体加载时赋值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void FunctionSearch_Load(object sender, EventArgs e)
        {
            // Setting Text here fires TextChanged. Because it equals InstaceTXT, that handler only
            // hides the suggestion list.
            txtlikeName.ForeColor = Color.LightGray;
            txtlikeName.Text = InstaceTXT;
            txtlikeName.Select(0, 0);
            // Focus goes to the confirm button so that the first click in the box clears the
            // placeholder through MouseDown.
            this.button1.Select();
        }
        /// <summary>
        /// 鼠标按下事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtlikeName_MouseDown(object sender, MouseEventArgs e)
        {
            // The placeholder is cleared only when it is what the box shows. A real query survives
            // the click.
            if (string.Equals(this.likeName, this.InstaceTXT))
            {
                txtlikeName.ForeColor = Color.Black;
                txtlikeName.Text = string.Empty;
            }
        }
        /// <summary>
        /// 鼠标离开事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtlikeName_Leave(object sender, EventArgs e)
        {
            // An empty or blank box gets the gray placeholder back when focus leaves.
            if (string.Equals(this.likeName, string.Empty))
            {
                txtlikeName.ForeColor = Color.LightGray;
                txtlikeName.Text = InstaceTXT;
            }
            // Focus moving from the box into the suggestion list (for example with the Down key)
            // keeps the list open.
            if (!lvTip1.Focused)
            {
                lvTip1.Visible = false;
            }
        }        
        /// <summary>
        /// 选择中一行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gv_Function_RowSelectedEvent(object sender, DataGridViewCellEventArgs e)
        {
            // This also runs after a search finishes, with a synthetic (0,0) event. It shows the
            // selected row's details and moves the tree to that row's node.
            if (this.gv_Function.Rows.Count > 0)
            {
                this.BindLabel(this.gv_Function.SelectedRows[0].Cells);

                this.ExpandFirstLikeNode();
            }
            else
            {
                this.ChangeLabelVisable(false);
            }
        }

        /// <summary>
        /// 通过双击选中的函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gv_Function_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (this.gv_Function.SelectedRows.Count > 0)
            {
                // Column 3 holds the node index, which FindNodeByIndex turns back into the tree
                // node whose IndicatorFunc is opened.
                this.ShowFunctionDetail(this.tvTreeView.FindNodeByIndex(int.Parse(this.gv_Function.SelectedRows[0].Cells[3].Value.ToString())));
            }
        }
        /// <summary>
        /// 自动匹配指标名称
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSearchFuncName_Click(object sender, EventArgs e)
        {
            // The raw text is checked against the placeholder, but the normalized likeName is what
            // gets sent.
            if (!string.IsNullOrEmpty(txtlikeName.Text) && txtlikeName.Text != InstaceTXT)
            {
                // The flag must be set before Change, so that the completion handler fills the
                // grid and does not show suggestions.
                isBtnSearch = true;
                // The grid is cleared first because the completion path only adds rows.
                this.gv_Function.Rows.Clear();
                lvTip1.Visible = false;
                this.tvTreeView.PickupCalculator.Change(likeName);
            }
        }
        /// <summary>
        /// 查找完毕后调用通知函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void tvTreeView_SearchComplete(object sender, PickupCompletedArgs<ListViewItem> e)
        {
            // Fills the grid with at most 8 matches from the event's own items, taken in ascending
            // key order.
            int i = 0;
            double sortedKey;
            // With keys ascending, e.g. keys 0.1, 0.5 and 2.0 give rows in that order, and from
            // the ninth key on the loop stops.
            foreach (double key in e.Items.Keys)
            {
                sortedKey = (double)key;
                if (i >= 8)
                { 
                    break;
                }
                ListViewItem item = e.Items[sortedKey];
                // The tag layout comes from the AppendFuncParam call below: [0] English name, [1]
                // display name, [2] description, [3] parameter JSON, [4] indicator code.
                string[] _value = item.Tag as string[];
                // Invoke runs each row add on the thread that owns the grid, whatever thread
                // raised the completion event.
                this.gv_Function.Invoke(new MethodInvoker(() =>
                {
                    // The row layout matches AddRowInView: display name, "Name(params)"
                    // expression, description, and the node index read from the item's "Index"
                    // subitem.
                    this.gv_Function.Rows.Add(new object[] { _value[1], string.Format("{0}({1})", _value[0], AppendFuncParam(_value[0], _value[3], _value[4])), _value[2], int.Parse(item.SubItems["Index"].Text) });
                }));
                i++;
            }
            // The first row is selected by default, so this binds the labels and expands the tree
            // to it. With no rows, the labels are hidden instead.
            this.gv_Function.Invoke(new MethodInvoker(() =>
            {
                this.gv_Function_RowSelectedEvent(this, new DataGridViewCellEventArgs(0, 0));
            }));
        }
        /// <summary>
        /// 文本框中的按键事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtlikeName_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter behaves like the search button. Down moves focus into the suggestion list so
            // the arrow keys can pick an item.
            if (e.KeyCode == Keys.Return)
            {
                btnSearchFuncName_Click(sender, new EventArgs());
            }
            else if (e.KeyCode == Keys.Down)
            {
                this.lvTip1.Focus();
            }
        }
        /// <summary>
        /// 指标名称文本框变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtlikeName_TextChanged(object sender, EventArgs e)
        {
            // The query runs only after loading has finished and only for real input, so the
            // placeholder set in Load or Leave never starts a lookup.
            if (this.tvTreeView.IsLoadComplete && !string.IsNullOrEmpty(txtlikeName.Text) && txtlikeName.Text != InstaceTXT)
            {
                // Clearing the flag makes the next completion fill the suggestion list and not the
                // grid.
                isBtnSearch = false;

                this.lvTip1.Items.Clear();
                this.tvTreeView.PickupCalculator.Change(likeName);
            }
            else
            {
                lvTip1.Visible = false;
            }
        }
        /// <summary>
        /// Set by the search button and cleared by typing, it tells
        /// PickupCalculator_PickupCompleted which path to take for the next result.
        /// </summary>
        private bool isBtnSearch = false;
        /// <summary>
        /// 调用完毕通知
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PickupCalculator_PickupCompleted(object sender, PickupCompletedArgs<ListViewItem> e)
        {
            try
            {

                // The button path reuses the grid-filling handler, which keeps at most 8 rows. The
                // typing path below keeps up to 15 suggestions.
                if (isBtnSearch)
                {
                    tvTreeView_SearchComplete(sender, e);
                }
                else
                {
                    int i = 0;
                    // The full result is kept in itemsSorted. Only the first 15 entries by
                    // ascending key are copied into topTenItems for display.
                    itemsSorted = e.Items;
                    topTenItems.Clear();
                    double sortedKey;
                    foreach (double key in itemsSorted.Keys)
                    {
                        sortedKey = (double)key;
                        if (i >= 15)
                        {
                            break;
                        }
                        topTenItems.Add(itemsSorted[sortedKey]);
                        i++;
                    }

                    // The list is cleared, filled and shown inside Invoke, because the completion
                    // event may arrive on a thread that does not own lvTip1.
                    lvTip1.Invoke(new MethodInvoker(() =>
                    {
                        this.lvTip1.Items.Clear();
                        this.lvTip1.Items.AddRange(topTenItems.ToArray());
                        this.lvTip1.Visible = true;
                    }));
                }
            }
            catch (Exception ex)
            {
                // A failure while handling a result is logged and swallowed, so the dialog stays
                // open with whatever it showed before.
                LogHelper.Error(ex);
            }
        }
        /// <summary>
        /// 切换指标信息显示与隐藏
        /// </summary>
        /// <param name="visable"></param>
        private void ChangeLabelVisable(bool visable)
        {
            // These labels and the description box are shown or hidden together, so the panel
            // either shows a full function or nothing.
            this.lblFuncDESC.Visible = visable;
            this.lblDescription.Visible = visable;
            this.lblFuncDescription.Visible = visable;
            this.lblFuncMath.Visible = visable;
            this.lblFuncName.Visible = visable;
            this.lblMath.Visible = visable;
            this.lblName.Visible = visable;
        }
        /// <summary>
        /// 添加数据到View中
        /// </summary>
        /// <param name="treeViewNode"></param>
        private void AddRowInView(TreeNode treeViewNode)
        {
            object[] objects = (object[])treeViewNode.Tag;

            // A leaf adds one row. A group adds one row for each direct child that is a leaf, and
            // nested groups below it are skipped.
            if (string.Equals(objects[1].ToString(), "0"))
            {
                // Index 3 holds the function entity and index 4 the node index stored in grid
                // column 3.
                IndicatorFunc indicator = (IndicatorFunc)objects[3];
                //如果是指标
                this.gv_Function.Rows.Add(new object[] { indicator.FuncChiName, string.Format("{0}({1})", indicator.FuncEngName, this.AppendFuncParam(indicator)), indicator.FuncDESC, (int)objects[4] });
            }
            else if (string.Equals(objects[1].ToString(), "1"))
            {
                foreach (TreeNode node in treeViewNode.Nodes)
                {
                    objects = (object[])node.Tag;
                    if (string.Equals(objects[1].ToString(), "0"))
                    {
                        IndicatorFunc func = (IndicatorFunc)objects[3];
                        //如果是指标
                        this.gv_Function.Rows.Add(new object[] { func.FuncChiName, string.Format("{0}({1})", func.FuncEngName, this.AppendFuncParam(func)), func.FuncDESC, (int)objects[4] });
                    }
                }
            }
        }
        /// <summary>
        /// 拼装函数表达式
        /// </summary>
        /// <param name="func"></param>
        /// <returns></returns>
        private string AppendFuncParam(IndicatorFunc func)
        {
            // The expression starts with a fixed label, then any special parameters, then the
            // visible parameters, each followed by a comma.
            string itemString = string.Format("东财代码,{0}", SpecialParameter(func.FuncEngName, func.FuncIndicatorCode));

            // FuncParameter is a JSON list of parameters. If it deserializes to null, only the
            // leading part is used.
            List<LanraVel.ObjectParamter> esList = LanraVel.JSONHelper.DeserializeObject<List<LanraVel.ObjectParamter>>(func.FuncParameter);

            if (esList != null)
            {
                foreach (LanraVel.ObjectParamter paramter in esList)
                {
                    // Parameters of type "261" and hidden parameters are left out of the displayed
                    // expression.
                    if (paramter.Type != "261" && !paramter.IsHide)
                    {
                        itemString += paramter.Description + ",";
                    }
                }
            }

            // The last character is dropped to remove the trailing comma. With no special and no
            // listed parameters, "label," becomes "label"; with specials "A,B," and one visible
            // "Y", the result is "label,A,B,Y".
            return itemString.Substring(0, itemString.Length - 1);
        }

        /// <summary>
        /// Same assembly as the IndicatorFunc overload, from raw strings taken from a search
        /// result's tag. Note the argument order: name, parameter JSON, then indicator code.
        /// </summary>
        private string AppendFuncParam(string funcEngName, string funcParameter, string funcIndicatorCode)
        {
            string itemString = string.Format("东财代码,{0}", SpecialParameter(funcEngName, funcIndicatorCode));

            List<LanraVel.ObjectParamter> esList = LanraVel.JSONHelper.DeserializeObject<List<LanraVel.ObjectParamter>>(funcParameter);

            if (esList != null)
            {
                foreach (LanraVel.ObjectParamter paramter in esList)
                {
                    if (paramter.Type != "261" && !paramter.IsHide)
                    {
                        itemString += paramter.Description + ",";
                    }
                }
            }

            return itemString.Substring(0, itemString.Length - 1);
        }
        /// <summary>
        /// 特殊指标显示处理
        /// </summary>
        /// <param name="funcEngName"></param>
        /// <returns></returns>
        private string SpecialParameter(string funcEngName,string IndicatorCode)
        {
            // Returns the descriptions of the extension parameters for this function and code,
            // each followed by a comma. It returns an empty string when there is no configuration.
            string funcParameter = string.Empty;
            //获取特殊函数的配置表
            GalraNix.Entity.ExtensionParameters extensionParameters = BrisaTia.Utils.IndicatorFunctionUtility.GetExtensionParametersByFunName(funcEngName, IndicatorCode);
            if (extensionParameters != null)
            {
                foreach (LanraVel.ObjectParamter extension in extensionParameters.Parameters)
                {
                    funcParameter += extension.Description + ",";
                }
            }
            return funcParameter;
        }
        /// <summary>
        /// 绑定已选函数的信息
        /// </summary>
        /// <param name="selectedViewCells"></param>
        protected void BindLabel(DataGridViewCellCollection selectedViewCells)
        {
            // Cells 0, 1 and 2 are name, expression and description, the same order the rows are
            // added in.
            this.ChangeLabelVisable(true);
            this.lblName.Text = selectedViewCells[0].Value.ToString();
            this.lblMath.Text = selectedViewCells[1].Value.ToString();
            this.lblDescription.Text = selectedViewCells[2].Value.ToString();
        }

        /// <summary>
        /// 加载选择的指标到界面
        /// </summary>
        protected void ShowFunctionDetail(TreeNode treeViewNode)
        {
            //将函数绑定至当前信息完毕
            FunctionDetail detail = FunctionDetail.Instance;
            // Tag index 3 is the IndicatorFunc. The detail view is bound before the search form
            // closes.
            detail.BindParamAndFunction((IndicatorFunc)(((object[])treeViewNode.Tag))[3]);

            //关闭当前搜索界面
            this.Close();
        }

        private void ExpandFirstLikeNode()
        {
            if (this.gv_Function.Rows.Count > 0)
            {
                // Cell 3 is read with a direct cast, which relies on rows being added with an int
                // index, as every Rows.Add here does.
                TreeNode node = this.tvTreeView.FindNodeByIndex((int)this.gv_Function.SelectedRows[0].Cells[3].Value);
                if (node != null)
                {
                    this.tvTreeView.tree.SelectedNode = node;
                    // Expanding up to the root makes the selected node visible even inside
                    // collapsed groups.
                    RecursionNodeExpand(node);
                }
            }
        }
        /// <summary>
        /// 获取查询开始的索引
        /// </summary>
        /// <param name="likeName"></param>
        /// <returns></returns>
        private int GetStartIndex(string likeName)
        {
            // Returns a fixed 2 whatever the argument.
            return 2;
        }
        /// <summary>
        /// 需要按拼命查询
        /// </summary>
        /// <param name="likeName"></param>
        /// <returns></returns>
        private int[] GetFieldIndex(string likeName)
        {
            // Returns the fixed pair 2, 3 whatever the argument.
            int[] i2 = { 2, 3 };
            return i2;
        }

        private void FunctionSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key reaching this handler while a grid row is selected opens that row's function
            // and closes the form.
            if (this.gv_Function.SelectedRows.Count > 0 && this.gv_Function.SelectedRows.Count > 0)
            {
                this.ShowFunctionDetail(this.tvTreeView.FindNodeByIndex(int.Parse(this.gv_Function.SelectedRows[0].Cells[3].Value.ToString())));
            }
        }
        /// <summary>
        /// 展开节点
        /// </summary>
        /// <param name="node"></param>
        private void RecursionNodeExpand(TreeNode node)
        {
            // Each ancestor is expanded, from the node up to the root, and the recursion stops at
            // a node with no parent.
            node.Expand();
            if (node.Parent != null)
            {
                RecursionNodeExpand(node.Parent);
            }
        }
        /// <summary>
        /// 拼音前缀查询框键盘事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvTip1_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Enter loads the chosen suggestion's node into the grid, the same way a tree
                // click does. Up on the first item sends focus back to the search box.
                if (e.KeyCode == Keys.Return)
                {
                    if (lvTip1.Visible && lvTip1.SelectedItems.Count > 0)
                    {
                        //先清空列表
                        this.gv_Function.Rows.Clear();
                        lvTip1.Visible = false;

                        // Each suggestion carries its node index in an "Index" subitem. A value of
                        // -1 means it has no node to show.
                        int index = int.Parse(lvTip1.SelectedItems[0].SubItems["Index"].Text.ToString());
                        if (index != -1)
                        {
                            TreeNode node = this.tvTreeView.FindNodeByIndex(index);
                            if (node != null)
                            {
                                this.tvTreeView.tree.SelectedNode = node;
                                this.RecursionNodeExpand(node);
                                //将选中的节点指标加载至右边列表
                                tree_NodeMouseClick(this.tvTreeView, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));

                            }
                        }
                    }
                }
                else if (e.KeyCode == Keys.Up)
                {
                    // This reads SelectedItems[0] with no check that an item is selected. Any
                    // exception is caught below and logged.
                    if (lvTip1.Visible && lvTip1.Items.Count > 0 && lvTip1.SelectedItems[0].Index == 0)
                    {
                        txtlikeName.Focus();
                    }
                }
            }
            catch (Exception err)
            {
                LogHelper.Error(err);
            }
        
        }
        /// <summary>
        /// 名称列表双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvTip1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            //先清空列表
            this.gv_Function.Rows.Clear();
            lvTip1.Visible = false;

            // The double-clicked item is read through SelectedItems[0], and its "Index" subitem
            // gives the node to load.
            int index = int.Parse(lvTip1.SelectedItems[0].SubItems["Index"].Text.ToString());
            if (index != -1)
            {
                TreeNode node = this.tvTreeView.FindNodeByIndex(index);
                if (node != null)
                {
                    this.tvTreeView.tree.SelectedNode = node;
                    this.RecursionNodeExpand(node);
                    //将选中的节点指标加载至右边列表
                    tree_NodeMouseClick(this, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
                }
            }
        }
        /// <summary>
        /// 推荐列表移开焦点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvTip1_Leave(object sender, EventArgs e)
        {
            // Focus moving back to the search box keeps the list open. Any other move hides it,
            // the mirror of the search box's Leave handler.
            if (!txtlikeName.Focused)
            {
                lvTip1.Visible = false;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {

            // The confirm button opens the selected row's function, in the same way as a double
            // click.
            if (this.gv_Function.SelectedRows.Count > 0 && this.gv_Function.SelectedRows.Count > 0)
            {
                this.ShowFunctionDetail(this.tvTreeView.FindNodeByIndex(int.Parse(this.gv_Function.SelectedRows[0].Cells[3].Value.ToString())));
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            // Moves the description up by the scroll delta. For example, going from 10 to 30
            // lowers Y by 20.
            lblDescription.Location = new Point(lblDescription.Location.X, lblDescription.Location.Y - (e.NewValue - e.OldValue));
        }

        /// <summary>
        /// Escape closes the form on a key-down or system key-down message.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            const int WM_KEYDOWN = 0x100;
            const int WM_SYSKEYDOWN = 0x104;

            if ((msg.Msg == WM_KEYDOWN) | (msg.Msg == WM_SYSKEYDOWN))
            {
                switch (keyData)
                {
                    case Keys.Escape:
                        this.Close();
                        break;
                }
            }
            // Returning false lets every key, Escape included, carry on through normal processing
            // after this check.
            return false;
        }

    }
}

/*
 * Provides a searchable picker of indicator functions: a category tree on the left, a search box
 * with a suggestion drop-down, and a grid with a detail area on the right. Typing and the search
 * button both send the normalized text to the tree's PickupCalculator, and one completion handler
 * serves both. The isBtnSearch flag decides the path: a button search fills up to eight grid rows,
 * while typing fills a suggestion list of up to fifteen items. Tree clicks, suggestion picks and
 * grid selections all meet in the grid, whose hidden fourth column holds the tree index used to
 * find the node again. Confirming a row passes that node's function to the shared FunctionDetail
 * instance and closes the form.
 */
namespace RenreLin.UI.Forms
{
    #region using

    using LanraVel;
    using GaldaLix.ComponentUI.Event;
    using GaldaLix.ComponentUI.UserControls;
    using GalraNix.Entity;
    using GalraNix.Helper;
    using BrisaTia.Utils;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    #endregion using

    /// <summary>
    /// 函数搜索
    /// </summary>
    public class FunctionSearch : Form
    {
        /// <summary>
        /// Gets the like name.
        /// </summary>
        public string likeName
        {
            get
            {
                // Normalizes the query by trimming it and lowering its case, then removing double
                // quotes and commas, so " Abc,\"D\" " becomes "abcd".
                string Value = this.txtlikeName.Text.Trim().ToLower();
                Value = Value.Replace("\"", "").Replace(",", "");
                return Value;
            }
        }

        /// <summary>
        /// Gets 默认的内容
        /// </summary>
        public string InstaceTXT
        {
            get
            {
                // The placeholder has no quotes, commas or ASCII letters, so likeName returns it
                // unchanged and handlers can compare likeName against it to detect the
                // placeholder.
                return "指标拼音首字母/英文名称/中文名称";
            }
        }

        /// <summary>
        /// Holds the full result set of the last typed search, keyed by double score in the order
        /// the keys enumerate; it is assigned only on the suggestion path.
        /// </summary>
        public SortedList<double, System.Windows.Forms.ListViewItem> itemsSorted;

        //记录关联列表里最大的15条记录
        public List<ListViewItem> topTenItems = new List<ListViewItem>(15);

        /// <summary>
        /// 记录鼠标点击了查询按钮，true要自动搜索到第一栏
        /// </summary>
        private bool isBtnSearch = false;

        #region 加载函数树

        /// <summary>
        /// Initializes a new Instance of FunctionSearch
        /// </summary>
        public FunctionSearch()
        {
            // Controls must exist before BindControlData, because it reads them and attaches
            // handlers to them.
            this.InitializeComponent();
            this.BindControlData();
        }

        /// <summary>
        /// Wires the tree's click events and routes the calculator's completion to this form, so
        /// results reach the grid and the suggestion list rather than the tree's own handler.
        /// </summary>
        public void BindControlData()
        {
            this.ChangeLabelVisable(false);
            this.gv_Function.AutoGenerateColumns = false;
            //树
            this.tvTreeView.treeView_MouseClick += new EventHandler<
                TreeNodeMouseClickEventArgs>(tree_NodeMouseClick);
            this.tvTreeView.treeView_MouseDoubleClick += new EventHandler<
                TreeNodeMouseClickEventArgs>(tree_NodeMouseDoubleClick);
            // While this is false, txtlikeName_TextChanged starts no search, so setting the
            // placeholder in Load does not launch a query for it.
            tvTreeView.IsLoadComplete = false; //专题树--加载模板前设置IsLoadComplete为FALSE
            this.lvTip1.Visible = false;

            // The tree's own handler is detached first so only this form reacts to a completed
            // pickup; detaching is harmless if it was never attached.
            tvTreeView.PickupCalculator.PickupCompleted -= tvTreeView.
                PickupCalculator_PickupCompleted;
            tvTreeView.PickupCalculator.PickupCompleted += this.
                PickupCalculator_PickupCompleted;

            // SearchComplete is handled by the same method that the button path of
            // PickupCalculator_PickupCompleted calls directly.
            tvTreeView.SearchComplete +=
                new EventHandler<PickupCompletedArgs<System.Windows.Forms.
                ListViewItem>>(tvTreeView_SearchComplete);
        }
        #endregion

        /// <summary>
        /// 点击节点双击的时候显示函数详细信息
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void tree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // The node Tag is an object array: [1] "0" marks a function node and "1" a group node,
            // [3] holds the IndicatorFunc and [4] the tree index (see AddRowInView).
            Object[] values = e.Node.Tag as object[]; //选择的为函数
            if (String.Equals(values[1].ToString(), "0"))
            {
                this.ShowFunctionDetail(e.Node);
            }
        }

        /// <summary>
        ///  鼠标点击加载函数列表
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void tree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Clears the grid before each click so only the clicked node's rows are shown.
            this.gv_Function.Rows.Clear();
            this.AddRowInView(e.Node);
            // The labels are bound only when the grid reports a selected row; otherwise the detail
            // labels are hidden so they show no earlier function.
            if (this.gv_Function.SelectedRows.Count > 0)
                this.BindLabel(this.gv_Function.SelectedRows[0].Cells);
            else
                ChangeLabelVisable(false);
        }

        /// <summary>
        /// Event of FunctionSearch Load
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        protected void FunctionSearch_Load(object sender, EventArgs e)
        {
            //初始代填内容
            this.txtlikeName.ForeColor = Color.LightGray;
            this.txtlikeName.Text = InstaceTXT;
            // Selecting an empty range puts the caret at the start without highlighting the gray
            // placeholder.
            this.txtlikeName.Select(0, 0);
            //默认按钮
            this.button1.Select();
        }

        private void txtlikeName_MouseDown(object sender, MouseEventArgs e)
        {
            // The first mouse press on the placeholder clears it and switches to black text, so
            // the user types into an empty box.
            if (String.Equals(likeName, InstaceTXT))
            {
                this.txtlikeName.ForeColor = Color.Black;
                this.txtlikeName.Text = String.Empty;
            }
        }

        private void txtlikeName_Leave(object sender, EventArgs e)
        {
            // On leaving an empty box the gray placeholder comes back. The suggestion list is
            // hidden unless focus moved into it, for example by the Down arrow.
            if (String.Equals(likeName, String.Empty))
            {
                this.txtlikeName.ForeColor = Color.LightGray;
                this.txtlikeName.Text = InstaceTXT;
            }

            if (!lvTip1.Focused)
                lvTip1.Visible = false;
        }

        /// <summary>
        /// Event of gv_Function RowSelectedEvent
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">DataGridViewCellEventArgs</param>
        protected void gv_Function_RowSelectedEvent(object sender, DataGridViewCellEventArgs e)
        {
            // Handles grid cell clicks and is also called after a button search with cell (0,0).
            // It reads SelectedRows[0], so it relies on a row being selected whenever rows exist.
            if (gv_Function.Rows.Count > 0)
            {
                BindLabel(gv_Function.SelectedRows[0].Cells);
                ExpandFirstLikeNode();
            }
            else
            {
                ChangeLabelVisable(false);
            }
        }

        /// <summary>
        /// Event of CellDoubleClick
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">DataGridViewCellEventArgs</param>
        protected void gv_Function_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (gv_Function.SelectedRows.Count > 0)
            {
                // Cells[3] is the hidden Indicator column holding the tree index; FindNodeByIndex
                // turns it back into the node passed to ShowFunctionDetail.
                this.ShowFunctionDetail(tvTreeView.FindNodeByIndex(
                    int.Parse(gv_Function.SelectedRows[0].Cells[3].Value.ToString())));
            }
        }

        #region 查询相关事件

        private void btnSearchFuncName_Click(object sender, EventArgs e)
        {
            // Checks the raw text, not likeName, so a query that normalizes to empty, such as only
            // commas, still starts a search.
            if (!string.IsNullOrEmpty(txtlikeName.Text) && this.txtlikeName.Text != this.InstaceTXT)
            {
                // Setting the flag makes the next PickupCompleted fill the grid instead of the
                // suggestion list; it stays set until the text changes.
                isBtnSearch = true; //表示点击查询按钮到了搜索TVTreeView

                gv_Function.Rows.Clear();
                this.lvTip1.Visible = false;

                // Results arrive through PickupCalculator_PickupCompleted, whose grid and list
                // updates go through Invoke so they run on the UI thread.
                tvTreeView.PickupCalculator.Change(likeName);
            }
        }

        /// <summary>
        /// 专题树指标搜索完成
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">PickupCompletedArgs</param>
        private void tvTreeView_SearchComplete(object sender, PickupCompletedArgs<ListViewItem> e)
        {
            //将最佳匹配最前面的8条记录放入列表中
            int smallI = 0;
            // Keys come from the pickup result in ascending order, so the first eight are taken in
            // that order; the grid is filled from this completion's own items, not from
            // itemsSorted.
            foreach (double key in e.Items.Keys)
            {
                double tmpkey = (double)key;

                // Stops after eight rows; with 20 results the first eight keys are used, and with
                // 3 results all three are.
                if (smallI >= 8) //Top * 查询前8条
                {
                    break;
                }

                ListViewItem item = e.Items[tmpkey];

                // The Tag is a string array: [0] is passed as the English name, [3] as the
                // parameter JSON and [4] as the indicator code; [1] fills the name column and [2]
                // the hidden description column.
                string[] _value = item.Tag as string[];
                //将结果填充到DataGridView
                gv_Function.Invoke(new MethodInvoker(delegate
                {
                    // The four cells match the grid's four columns; the last is the tree index
                    // parsed to int, the same type AddRowInView stores, so later int casts of
                    // Cells[3] hold for both paths.
                    gv_Function.Rows.Add(
                    _value[1],
                    string.Format("{0}({1})", _value[0], AppendFuncParam(_value[0], _value[3], _value[4])), //过滤掉特殊参数
                     _value[2],
                     int.Parse(item.SubItems["Index"].Text)
                    );
                }));
                smallI = smallI + 1;
            }

            //指标说明会为空解决办法
            gv_Function.Invoke(new MethodInvoker(delegate
            {
                // Simulates a click on the first cell so the detail labels and tree selection
                // follow the first result; with no rows the labels are hidden instead.
                this.gv_Function_RowSelectedEvent(this, new DataGridViewCellEventArgs(0, 0));
            }));
        }
        #endregion

        private void txtlikeName_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter acts like the search button, and Down moves focus into the suggestion list so
            // arrow keys pick an entry.
            if (e.KeyCode == Keys.Return)
            {
                this.btnSearchFuncName_Click(sender, new EventArgs());
            }
            else if (e.KeyCode == Keys.Down)
            {
                lvTip1.Focus();
            }
        }

        private void txtlikeName_TextChanged(object sender, EventArgs e)
        {
            // Searches only after the tree has finished loading and only for real input, never for
            // the placeholder or an empty box; otherwise the suggestion list is hidden.
            if (tvTreeView.IsLoadComplete && !string.IsNullOrEmpty(txtlikeName.Text) && this.txtlikeName.Text != this.InstaceTXT)
            {
                // Clearing the flag makes the coming completion fill the suggestion list rather
                // than the grid.
                isBtnSearch = false; //表示点击的是相关联提示的选中事件
                this.lvTip1.Items.Clear();
                tvTreeView.PickupCalculator.Change(likeName);
            }
            else
            {
                this.lvTip1.Visible = false;
            }
        }

        /// <summary>
        /// One handler serves both search paths, chosen by isBtnSearch. On the typing path it keeps
        /// the whole result in itemsSorted and shows the first fifteen in the suggestion list.
        /// </summary>
        private void PickupCalculator_PickupCompleted(object sender, PickupCompletedArgs<ListViewItem> e)
        {
            try
            {
                //将最佳匹配最前面的15条记录放入下拉表中
                int smallI = 0;

                //点击查询按钮跳出
                if (isBtnSearch == true)
                {
                    // The button path hands the same arguments to tvTreeView_SearchComplete and
                    // skips the suggestion list entirely.
                    this.tvTreeView_SearchComplete(sender, e);
                    return;
                }

                itemsSorted = e.Items;
                topTenItems.Clear();

                foreach (double key in itemsSorted.Keys)
                {
                    double tmpkey = (double)key;

                    // Caps the list at fifteen: 40 results give 15 suggestions, and 6 results give
                    // 6.
                    if (smallI >= 15) //Top * 查询前15条
                    {
                        break;
                    }

                    topTenItems.Add(itemsSorted[tmpkey]);
                    smallI = smallI + 1;
                }

                // The list is cleared and refilled inside Invoke so the change runs on the
                // control's UI thread, then shown.
                this.lvTip1.Invoke(new MethodInvoker(delegate
                {
                    this.lvTip1.Items.Clear();
                    this.lvTip1.Items.AddRange(topTenItems.ToArray());
                    this.lvTip1.Visible = true;
                }));
            }
            catch (System.Exception ex)
            {
                // Any failure while building suggestions is logged and swallowed, leaving the list
                // as it was.
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        ///设置文本是否显示
        /// </summary>
        /// <param name="visable">bool</param>
        private void ChangeLabelVisable(bool visable)
        {
            // Toggles the captions and value fields of the detail area together, so a caption
            // never shows without its value.
            lblFuncDESC.Visible = visable;
            lblDescription.Visible = visable;
            lblFuncDescription.Visible = visable;
            lblFuncMath.Visible = visable;
            lblFuncName.Visible = visable;
            lblMath.Visible = visable;
            lblName.Visible = visable;
        }

        /// <summary>
        /// 添加到需要显示的DataGriView当中
        /// </summary>
        /// <param name="treeViewNode">treeViewNode</param>
        private void AddRowInView(System.Windows.Forms.TreeNode treeViewNode)
        {
            // A function node ("0") adds one row; a group node ("1") adds one row per direct child
            // that is a function node, so deeper groups add nothing; any other marker adds no row.
            Object[] values = (object[])treeViewNode.Tag;
            if (String.Equals(values[1].ToString(), "0"))
            {
                // values[4] is stored as an int in the hidden column and read back by
                // ExpandFirstLikeNode and the detail handlers.
                IndicatorFunc func = (IndicatorFunc)values[3];
                gv_Function.Rows.Add(
                    func.FuncChiName,
                    string.Format("{0}({1})", func.FuncEngName, AppendFuncParam(func)), //过滤掉特殊参数
                    func.FuncDESC,
                    (int)values[4]
                    );
            }
            else if (String.Equals(values[1].ToString(), "1"))
            {
                foreach (System.Windows.Forms.TreeNode node in treeViewNode.Nodes)
                {
                    Object[] valueGroup = (object[])node.Tag;
                    if (String.Equals(valueGroup[1].ToString(), "0"))
                    {
                        IndicatorFunc func = (IndicatorFunc)valueGroup[3];
                        gv_Function.Rows.Add(
                            func.FuncChiName,
                            string.Format("{0}({1})", func.FuncEngName, AppendFuncParam(func)), //过滤掉特殊参数
                            func.FuncDESC,
                            (int)valueGroup[4]
                            );
                    }
                }
            }
        }

        private string AppendFuncParam(IndicatorFunc func)
        {
            // Builds the parameter list shown in brackets: the fixed leading label, then each
            // special parameter, then each visible parameter, each followed by a comma.
            string funcParams = string.Format("东财代码,{0}", this.SpecialParameter(func.FuncEngName, func.FuncIndicatorCode));

            // A null result means no parameters were built, leaving only the label and special
            // parameters.
            List<ObjectParamter> objParams = LanraVel.JSONHelper.DeserializeObject<List<ObjectParamter>>(func.FuncParameter);
            if (objParams != null) //null为没有构造到相关参数
            {
                foreach (ObjectParamter param in objParams)
                {
                    // Parameters of type "261" and hidden ones are left out. Example: with no
                    // special parameters and visible A plus hidden B, the text is the label, a
                    // comma and "A,".
                    if (param.Type != "261" && !param.IsHide)
                        funcParams += param.Description + ",";
                    //FormulaDynamic 需要增加默认股票代码参数 261; IsHide一定不显示
                }
            }

            // Drops the trailing comma left by the loop, so the example above ends with "A"; with
            // no parameters only the leading label remains.
            return funcParams.Substring(0, funcParams.Length - 1);
        }

        /// <summary>
        /// Takes the same inputs as raw strings from a search result Tag and builds the same text
        /// as the IndicatorFunc overload.
        /// </summary>
        private string AppendFuncParam(string funcEngName, string funcParameter, string funcIndicatorCode)
        {
            string funcParams = string.Format("东财代码,{0}", this.SpecialParameter(funcEngName, funcIndicatorCode));
            List<ObjectParamter> objParams = LanraVel.JSONHelper.DeserializeObject<List<ObjectParamter>>(funcParameter);
            if (objParams != null) //null为没有构造到相关参数
            {
                foreach (ObjectParamter param in objParams)
                {
                    if (param.Type != "261" && !param.IsHide) //FormulaDynamic 需要增加默认股票代码参数 261; IsHide一定不显示
                        funcParams += param.Description + ",";
                }
            }

            return funcParams.Substring(0, funcParams.Length - 1);
        }

        /// <summary>
        /// 显示特殊参数
        /// </summary>
        /// <param name="funcEngName">函数名</param>
        /// <param name="IndicatorCode">指标编码</param>
        /// <returns>返回特殊参数</returns>
        private string SpecialParameter(string funcEngName, string IndicatorCode)
        {
            string result = string.Empty;
            // Looks up extra parameters by function name and indicator code; each description gets
            // a trailing comma so it joins the caller's list, and none gives an empty string.
            ExtensionParameters exapms = IndicatorFunctionUtility.GetExtensionParametersByFunName(funcEngName, IndicatorCode);
            if (exapms != null)
            {
                foreach (var param in exapms.Parameters)
                {
                    result = result + param.Description + ",";
                }
            }
            return result;
        }

        /// <summary>
        /// 添加完数据后刷新下面那块参数和函数名/公式/说明文字的
        /// </summary>
        /// <param name="selectedViewCells">DataGridViewCellCollection</param>
        protected void BindLabel(DataGridViewCellCollection selectedViewCells)
        {
            //显示
            ChangeLabelVisable(true);

            //绑定
            lblName.Text = selectedViewCells[0].Value.ToString();
            // Cells 0, 1 and 2 fill the name, formula and description fields; cell 2 comes from
            // the hidden description column.
            lblMath.Text = selectedViewCells[1].Value.ToString();
            lblDescription.Text = selectedViewCells[2].Value.ToString();
        }


        /// <summary>
        /// 展示函数详细信息
        /// </summary>
        /// <param name="treeViewNode">treeViewNode</param>
        protected void ShowFunctionDetail(System.Windows.Forms.TreeNode treeViewNode)
        {
            // Binds the node's IndicatorFunc to the shared detail form and closes this one; the
            // node must be a function node whose Tag[3] is an IndicatorFunc.
            FunctionDetail fd = FunctionDetail.Instance;
            fd.BindParamAndFunction((IndicatorFunc)((Object[])treeViewNode.Tag)[3]);
            this.Close();
        }

        /// <summary>
        /// 自动右边第一条和左边树的选择联动
        /// </summary>
        private void ExpandFirstLikeNode()
        {
            if (gv_Function.Rows.Count > 0)
            {
                // Maps the selected row back to its tree node, selects it, and expands its
                // ancestors so the node is visible.
                TreeNode node = tvTreeView.FindNodeByIndex((int)gv_Function.SelectedRows[0].Cells[3].Value);
                if (node != null)
                {
                    tvTreeView.tree.SelectedNode = node;

                    //展开节点
                    RecursionNodeExpand(node);
                }
            }
        }

        /// <summary>
        /// 展开最下层的节点函数
        /// </summary>
        /// <param name="node">TreeNode</param>
        private void RecursionNodeExpand(TreeNode node)
        {
            // Expands the node, then each parent up to the root; for a function three levels deep
            // this makes three Expand calls.
            node.Expand();
            if (node.Parent != null)
            {
                RecursionNodeExpand(node.Parent);
            }
        }

        /// <summary>
        /// Returns 2 whatever the argument.
        /// </summary>
        private int GetStartIndex(string likeName)
        {
            return 2;
        }

        /// <summary>
        /// Returns the indices 2 and 3 whatever the argument.
        /// </summary>
        private int[] GetFieldIndex(string likeName)
        {
            return new int[] { 2, 3 };
        }

        private void FunctionSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key reaching the form's KeyDown, not only Enter, opens the detail for the
            // selected row.
            if (gv_Function.SelectedRows.Count > 0)
            {
                if (gv_Function.SelectedRows.Count > 0)
                {
                    this.ShowFunctionDetail(tvTreeView.FindNodeByIndex(
                        int.Parse(gv_Function.SelectedRows[0].Cells[3].Value.ToString())));
                }
            }
        }

        /// <summary>
        /// Enter applies the selected suggestion to the tree and grid; Up on the first entry sends
        /// focus back to the search box. Errors are logged.
        /// </summary>
        private void lvTip1_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    if (lvTip1.Visible && lvTip1.SelectedItems.Count > 0)
                    {
                        gv_Function.Rows.Clear();
                        this.lvTip1.Visible = false;

                        int index = int.Parse(lvTip1.SelectedItems[0].SubItems["Index"].Text.ToString());
                        // An index of -1 has no tree node, so nothing is selected or shown.
                        if (index != -1)
                        {
                            TreeNode centerNode = tvTreeView.FindNodeByIndex(index);
                            if (centerNode != null)
                            {
                                tvTreeView.tree.SelectedNode = centerNode;
                                //展开节点
                                RecursionNodeExpand(centerNode);

                                // Reuses the tree click handler so the grid and labels fill
                                // exactly as if the user had clicked the node.
                                this.tree_NodeMouseClick(tvTreeView, new TreeNodeMouseClickEventArgs(
                                    centerNode, MouseButtons.Left, 1, 0, 0));
                            }
                        }
                    }
                }
                else if (e.KeyCode == Keys.Up)
                {
                    if (lvTip1.Visible && lvTip1.Items.Count > 0)
                    {
                        if (lvTip1.SelectedItems[0].Index == 0)
                        {
                            txtlikeName.Focus();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// Applies a double-clicked suggestion the same way Enter does.
        /// </summary>
        private void lvTip1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            gv_Function.Rows.Clear();
            this.lvTip1.Visible = false;

            int index = int.Parse(lvTip1.SelectedItems[0].SubItems["Index"].Text.ToString());

            if (index != -1)
            {
                TreeNode centerNode = tvTreeView.FindNodeByIndex(index);
                if (centerNode != null)
                {
                    tvTreeView.tree.SelectedNode = centerNode;
                    //展开节点
                    RecursionNodeExpand(centerNode);

                    this.tree_NodeMouseClick(this, new TreeNodeMouseClickEventArgs(
                        centerNode, MouseButtons.Left, 1, 0, 0));
                }
            }
        }

        private void lvTip1_Leave(object sender, EventArgs e)
        {
            // The list stays visible when focus moves back to the search box, so the user can keep
            // typing.
            if (!this.txtlikeName.Focused)
            {
                lvTip1.Visible = false;
            }
        }

        /// <summary>
        /// The confirm button opens the detail for the selected row, which closes this form.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (gv_Function.SelectedRows.Count > 0)
            {
                if (gv_Function.SelectedRows.Count > 0)
                {
                    this.ShowFunctionDetail(tvTreeView.FindNodeByIndex(
                        int.Parse(gv_Function.SelectedRows[0].Cells[3].Value.ToString())));
                }
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            // Shifts the description up by the scroll delta; from 10 to 25 it moves 15 pixels up.
            this.lblDescription.Location = new Point(lblDescription.Location.X, lblDescription.Location.Y - (e.NewValue - e.OldValue));
        }

        /// <summary>
        /// 重写命令键处理，按Esc关闭窗体
        /// </summary>
        /// <param name="msg">msg</param>
        /// <param name="keyData">keyData</param>
        /// <returns>System.Boolean</returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // esc 监听
            int WM_KEYDOWN = 0x0100;
            int WM_SYSKEYDOWN = 0x0104;
            // 0x0100 and 0x0104 are the Win32 key-down and system key-down messages; Escape closes
            // the form on either.
            if ((msg.Msg == WM_KEYDOWN) || (msg.Msg == WM_SYSKEYDOWN))
            {
                switch (keyData)
                {
                    case Keys.Escape:
                        this.Close();
                        break;
                    default:
                        break;
                }
            }

            // Returning false lets every key, Escape included, continue through normal handling.
            return false;
        }

        /// <summary>
        /// 重写Dispose方法，释放Disposer
        /// </summary>
        /// <param name="disposing">bool</param>
        protected override void Dispose(bool disposing)
        {
            // The tree's PickupCalculator is disposed together with the components container,
            // inside the same check.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
                tvTreeView.PickupCalculator.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the layout: the grid's last two columns are hidden and hold the description and
        /// tree index, and the suggestion list starts hidden above the grid.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.gv_Function = new System.Windows.Forms.DataGridView();
            this.clFunctionName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clFunctionExpress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IndicatorDESC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Indicator = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblFuncDescription = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblFuncDESC = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.lblFuncName = new System.Windows.Forms.Label();
            this.lblFuncMath = new System.Windows.Forms.Label();
            this.lblMath = new System.Windows.Forms.Label();
            this.lvTip1 = new System.Windows.Forms.ListView();
            this.clChinaName = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblDescription = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.btnSearchFuncName = new System.Windows.Forms.Button();
            this.txtlikeName = new System.Windows.Forms.TextBox();
            this.tvTreeView = new GaldaLix.ComponentUI.UserControls.SearchTreeView_Indicator();
            ((System.ComponentModel.ISupportInitialize)(this.gv_Function)).BeginInit();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // gv_Function
            // 
            this.gv_Function.AllowUserToAddRows = false;
            this.gv_Function.AllowUserToDeleteRows = false;
            this.gv_Function.AllowUserToResizeRows = false;
            this.gv_Function.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.gv_Function.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.gv_Function.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gv_Function.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clFunctionName,
            this.clFunctionExpress,
            this.IndicatorDESC,
            this.Indicator});
            this.gv_Function.Location = new System.Drawing.Point(6, 19);
            this.gv_Function.MultiSelect = false;
            this.gv_Function.Name = "gv_Function";
            this.gv_Function.ReadOnly = true;
            this.gv_Function.RowHeadersVisible = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(245)))), ((int)(((byte)(241)))));
            this.gv_Function.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.gv_Function.RowTemplate.Height = 23;
            this.gv_Function.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gv_Function.Size = new System.Drawing.Size(416, 221);
            this.gv_Function.TabIndex = 2;
            this.gv_Function.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gv_Function_CellDoubleClick);
            this.gv_Function.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gv_Function_RowSelectedEvent);
            // 
            // clFunctionName
            // 
            this.clFunctionName.DataPropertyName = "Name";
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.clFunctionName.DefaultCellStyle = dataGridViewCellStyle2;
            this.clFunctionName.HeaderText = "函数名称";
            this.clFunctionName.Name = "clFunctionName";
            this.clFunctionName.ReadOnly = true;
            this.clFunctionName.Width = 153;
            // 
            // clFunctionExpress
            // 
            this.clFunctionExpress.DataPropertyName = "Express";
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.clFunctionExpress.DefaultCellStyle = dataGridViewCellStyle3;
            this.clFunctionExpress.HeaderText = "函数表达式";
            this.clFunctionExpress.Name = "clFunctionExpress";
            this.clFunctionExpress.ReadOnly = true;
            this.clFunctionExpress.Width = 258;
            // 
            // IndicatorDESC
            // 
            this.IndicatorDESC.DataPropertyName = "IndicatorDESC";
            dataGridViewCellStyle4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.IndicatorDESC.DefaultCellStyle = dataGridViewCellStyle4;
            this.IndicatorDESC.HeaderText = "指标描述";
            this.IndicatorDESC.Name = "IndicatorDESC";
            this.IndicatorDESC.ReadOnly = true;
            this.IndicatorDESC.Visible = false;
            // 
            // Indicator
            // 
            this.Indicator.DataPropertyName = "Indicator";
            dataGridViewCellStyle5.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Indicator.DefaultCellStyle = dataGridViewCellStyle5;
            this.Indicator.HeaderText = "指标实体";
            this.Indicator.Name = "Indicator";
            this.Indicator.ReadOnly = true;
            this.Indicator.Visible = false;
            // 
            // lblFuncDescription
            // 
            this.lblFuncDescription.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblFuncDescription.Location = new System.Drawing.Point(7, 244);
            this.lblFuncDescription.Name = "lblFuncDescription";
            this.lblFuncDescription.Size = new System.Drawing.Size(81, 14);
            this.lblFuncDescription.TabIndex = 30;
            this.lblFuncDescription.Text = "函数说明：";
            // 
            // panel1
            // 
            this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel1.Controls.Add(this.lblFuncDESC);
            this.panel1.Controls.Add(this.lblName);
            this.panel1.Controls.Add(this.lblFuncName);
            this.panel1.Controls.Add(this.lblFuncMath);
            this.panel1.Controls.Add(this.lblMath);
            this.panel1.Location = new System.Drawing.Point(6, 263);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(415, 67);
            this.panel1.TabIndex = 37;
            // 
            // lblFuncDESC
            // 
            this.lblFuncDESC.AutoSize = true;
            this.lblFuncDESC.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblFuncDESC.Location = new System.Drawing.Point(6, 53);
            this.lblFuncDESC.Name = "lblFuncDESC";
            this.lblFuncDESC.Size = new System.Drawing.Size(35, 12);
            this.lblFuncDESC.TabIndex = 33;
            this.lblFuncDESC.Text = "描述:";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblName.Location = new System.Drawing.Point(47, 5);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(53, 12);
            this.lblName.TabIndex = 34;
            this.lblName.Text = "名称内容";
            // 
            // lblFuncName
            // 
            this.lblFuncName.AutoSize = true;
            this.lblFuncName.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblFuncName.Location = new System.Drawing.Point(6, 5);
            this.lblFuncName.Name = "lblFuncName";
            this.lblFuncName.Size = new System.Drawing.Size(35, 12);
            this.lblFuncName.TabIndex = 31;
            this.lblFuncName.Text = "名称:";
            // 
            // lblFuncMath
            // 
            this.lblFuncMath.AutoSize = true;
            this.lblFuncMath.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblFuncMath.Location = new System.Drawing.Point(6, 29);
            this.lblFuncMath.Name = "lblFuncMath";
            this.lblFuncMath.Size = new System.Drawing.Size(35, 12);
            this.lblFuncMath.TabIndex = 32;
            this.lblFuncMath.Text = "公式:";
            // 
            // lblMath
            // 
            this.lblMath.AutoSize = true;
            this.lblMath.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblMath.Location = new System.Drawing.Point(47, 29);
            this.lblMath.Name = "lblMath";
            this.lblMath.Size = new System.Drawing.Size(53, 12);
            this.lblMath.TabIndex = 35;
            this.lblMath.Text = "公式内容";
            // 
            // lvTip1
            // 
            this.lvTip1.BackColor = System.Drawing.Color.White;
            this.lvTip1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clChinaName});
            this.lvTip1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lvTip1.ForeColor = System.Drawing.Color.Gray;
            this.lvTip1.FullRowSelect = true;
            this.lvTip1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvTip1.Location = new System.Drawing.Point(269, 33);
            this.lvTip1.Margin = new System.Windows.Forms.Padding(0);
            this.lvTip1.MultiSelect = false;
            this.lvTip1.Name = "lvTip1";
            this.lvTip1.ShowGroups = false;
            this.lvTip1.Size = new System.Drawing.Size(344, 167);
            this.lvTip1.TabIndex = 38;
            this.lvTip1.UseCompatibleStateImageBehavior = false;
            this.lvTip1.View = System.Windows.Forms.View.Details;
            this.lvTip1.Visible = false;
            this.lvTip1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvTip1_MouseDoubleClick);
            this.lvTip1.Leave += new System.EventHandler(this.lvTip1_Leave);
            this.lvTip1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvTip1_KeyDown);
            // 
            // clChinaName
            // 
            this.clChinaName.Text = "中文名称";
            this.clChinaName.Width = 170;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panel2);
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Controls.Add(this.lblFuncDescription);
            this.groupBox1.Controls.Add(this.gv_Function);
            this.groupBox1.Location = new System.Drawing.Point(269, 39);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(428, 521);
            this.groupBox1.TabIndex = 38;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "已选函数";
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.lblDescription);
            this.panel2.Location = new System.Drawing.Point(6, 333);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(415, 182);
            this.panel2.TabIndex = 38;
            // 
            // lblDescription
            // 
            this.lblDescription.BackColor = System.Drawing.SystemColors.Control;
            this.lblDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblDescription.Location = new System.Drawing.Point(5, 3);
            this.lblDescription.Multiline = true;
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.ReadOnly = true;
            this.lblDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.lblDescription.Size = new System.Drawing.Size(404, 176);
            this.lblDescription.TabIndex = 1;
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button1.Location = new System.Drawing.Point(505, 567);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(78, 22);
            this.button1.TabIndex = 40;
            this.button1.Text = "确  定(&T)";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button2.Location = new System.Drawing.Point(613, 567);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(78, 22);
            this.button2.TabIndex = 41;
            this.button2.Text = "取  消(&Q)";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // btnSearchFuncName
            // 
            this.btnSearchFuncName.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSearchFuncName.Location = new System.Drawing.Point(616, 11);
            this.btnSearchFuncName.Name = "btnSearchFuncName";
            this.btnSearchFuncName.Size = new System.Drawing.Size(81, 23);
            this.btnSearchFuncName.TabIndex = 42;
            this.btnSearchFuncName.Text = "查  找(&S)";
            this.btnSearchFuncName.UseVisualStyleBackColor = true;
            this.btnSearchFuncName.Click += new System.EventHandler(this.btnSearchFuncName_Click);
            // 
            // txtlikeName
            // 
            this.txtlikeName.BackColor = System.Drawing.Color.White;
            this.txtlikeName.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtlikeName.Location = new System.Drawing.Point(269, 12);
            this.txtlikeName.Name = "txtlikeName";
            this.txtlikeName.Size = new System.Drawing.Size(344, 21);
            this.txtlikeName.TabIndex = 38;
            this.txtlikeName.TextChanged += new System.EventHandler(this.txtlikeName_TextChanged);
            this.txtlikeName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtlikeName_KeyDown);
            this.txtlikeName.Leave += new System.EventHandler(this.txtlikeName_Leave);
            this.txtlikeName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtlikeName_MouseDown);
            // 
            // tvTreeView
            // 
            this.tvTreeView.CheckBox = false;
            this.tvTreeView.LoadExpress = true;
            this.tvTreeView.Location = new System.Drawing.Point(4, 12);
            this.tvTreeView.Name = "tvTreeView";
            this.tvTreeView.ShowInputTxT = false;
            this.tvTreeView.Size = new System.Drawing.Size(263, 547);
            this.tvTreeView.TabIndex = 39;
            // 
            // FunctionSearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(702, 595);
            this.Controls.Add(this.txtlikeName);
            this.Controls.Add(this.btnSearchFuncName);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.lvTip1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.tvTreeView);
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(718, 633);
            this.MinimizeBox = false;
            this.Name = "FunctionSearch";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "函数搜索";
            this.Load += new System.EventHandler(this.FunctionSearch_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FunctionSearch_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.gv_Function)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.DataGridView gv_Function;
        private System.Windows.Forms.Label lblFuncDescription;
        private System.Windows.Forms.Label lblFuncDESC;
        private System.Windows.Forms.Label lblFuncName;
        private System.Windows.Forms.Label lblMath;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblFuncMath;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ListView lvTip1;
        private System.Windows.Forms.ColumnHeader clChinaName;
        /// <summary>
        /// The tree control owns the PickupCalculator that both search paths and Dispose use.
        /// </summary>
        private GaldaLix.ComponentUI.UserControls.SearchTreeView_Indicator tvTreeView;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button btnSearchFuncName;
        private System.Windows.Forms.TextBox txtlikeName;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.DataGridViewTextBoxColumn clFunctionName;
        private System.Windows.Forms.DataGridViewTextBoxColumn clFunctionExpress;
        private System.Windows.Forms.DataGridViewTextBoxColumn IndicatorDESC;
        private System.Windows.Forms.DataGridViewTextBoxColumn Indicator;
        /// <summary>
        /// Despite its name this is a read-only multiline TextBox; vScrollBar1_Scroll moves it.
        /// </summary>
        private System.Windows.Forms.TextBox lblDescription;
    }
}

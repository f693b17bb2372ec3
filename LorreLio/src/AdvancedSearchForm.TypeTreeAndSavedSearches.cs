/*
 * Part of the advanced-search user control: it builds pieces of the custom-drawn UI on
 * kDrawingBoard and loads saved search conditions from the query backend. Each backend call goes
 * through dataQuery.QueryIndex with a JSON command string assembled by hand from userID and
 * commandTypeKey, and most results are first cut down by OperateString. The three
 * LoadBackgroundData variants wait 200 ms, refresh favoritDataList, then restore conditions,
 * suggest a name or build the link row, enable their buttons and redraw. A tri-state type tree
 * keeps parent and child check states in step by hand and rebuilds selectedTypeShow and
 * selectedTypeDic after every click. Selected items appear as closable chips that are laid out in
 * wrapping rows inside a KDiv.
 */
namespace LorreLio
{
    using DevExpress.XtraEditors;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Nodes;
    using DevExpress.XtraTreeList.ViewInfo;
    using CyriTo;
    using RaltaZa;
    using LanraVel;
    using DraviNix;
    using DorsaTec;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Threading;
    using System.Web;
    using System.Windows.Forms;

    public partial class AdvancedSearchForm : UserControl
    {
        /// <summary>
        /// Lays out the date-range row and resets the tab strip. Each caption is measured with the
        /// shared Graphics g and defaultContentFont, and the next editor is placed 7 px to its
        /// right, so the steps must run in this order.
        /// </summary>
        private void InitializeWebObject()
        {
            KLabel control = new KLabel {
                Text = "起止日期"
            };
            // The measured size also feeds the label rectangle below; one extra pixel of width is
            // added to it.
            this.fontSize = this.g.MeasureString(control.Text, this.defaultContentFont).ToSize();
            control.Rectangle = new Rectangle(0x11d, 40, this.fontSize.Width + 1, this.fontSize.Height);
            this.kDrawingBoard.AddControl(control);
            // Only X changes: dateEdit1 keeps its designer Y and starts 7 px after the caption's
            // right edge.
            this.dateEdit1.Location = new Point(control.Rectangle.Right + 7, this.dateEdit1.Location.Y);
            KLabel item = new KLabel {
                Text = "至"
            };
            this.fontSize = this.g.MeasureString(item.Text, this.defaultContentFont).ToSize();
            // The second caption's X comes from dateEdit1.Right, so it is valid only after
            // dateEdit1 has been moved above.
            item.Rectangle = new Rectangle(this.dateEdit1.Right + 7, 40, this.fontSize.Width + 1, this.fontSize.Height);
            this.kDrawingBoard.AddControl(item);
            this.dateEdit2.Location = new Point(item.Rectangle.Right + 7, this.dateEdit2.Location.Y);
            // Clearing first means repeated calls leave only the one stock tab in tabpage rather
            // than adding more.
            this.tabpage.Clear();
            KTabPage page = new KTabPage {
                Rectangle = new Rectangle(0x12, 0x41, 0x7d, 0x2a),
                Text = "股票"
            };
            page.Click += new ObjectMouseEventHandle(this.kStockTabPage_Click);
            // Hover and click flags are set before ShowTabHint and AddControl, so the tab appears
            // already selected.
            page.IsMouseEnter = true;
            page.IsClick = true;
            this.ShowTabHint(page);
            this.kDrawingBoard.AddControl(page);
            this.tabpage.Add(page);
            this.orgFilterTextBox.SendToBack();
        }

        private void kHelperBtn_Click(object sender, ObjectMouseEventArgs e)
        {
            // Process.Start with a URL hands it to the shell, which normally opens the default
            // browser.
            Process.Start(this.orderHelperUrl);
        }

        /// <summary>
        /// Loader for editing an existing subscription. It fetches the query whose id is
        /// subscriptionID, strips it with OperateString and restores it into the form. Any
        /// exception is swallowed, and in that case the save and reset buttons are not enabled by
        /// this method.
        /// </summary>
        private void LoadBackgroundDataOfEditSubscription()
        {
            Thread.Sleep(200);
            this.LoadAllFavorit();
            try
            {
                this.command = "{\"request\":\"getQuery\",\"cid\":\"" + this.userID + "\",\"h\":\"" + this.commandTypeKey + "\",\"id\":\"" + this.subscriptionID + "\"}";
                string str = this.dataQuery.QueryIndex(this.command).ToString();
                str = this.OperateString(str);
                this.RestoreCloseData(str);
                this.orderSaveButton.Enable = true;
                this.resetButton.Enable = true;
                this.kDrawingBoard.Draw();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loader for adding a subscription: suggests the next free "nameKeyWord + number" name.
        /// For example, with names K1, K4 and Kx, num goes 0→2 at K1 and 2→5 at K4, and Kx fails to
        /// parse, so the suggestion is K5. With no matches it is K0. If favoritDataList is null,
        /// nothing is suggested and no button is enabled.
        /// </summary>
        private void LoadBackgroundDataOfAddSubscription()
        {
            Thread.Sleep(200);
            this.LoadAllFavorit();
            int num = 0;
            try
            {
                if (this.favoritDataList != null)
                {
                    foreach (AllFavorteDataClass class2 in this.favoritDataList.records)
                    {
                        // Index 0 means the name starts with nameKeyWord. Names containing it
                        // elsewhere are ignored.
                        int index = class2.name.IndexOf(this.nameKeyWord);
                        if (index == 0)
                        {
                            // Takes the part after the prefix, e.g. "K12" gives "12". A negative
                            // parse result is never >= num, because num starts at 0.
                            string s = class2.name.Substring(this.nameKeyWord.Length, class2.name.Length - this.nameKeyWord.Length);
                            int result = 0;
                            if (int.TryParse(s, out result) && (num <= result))
                            {
                                num = result + 1;
                            }
                        }
                    }
                    // The text edit is updated through Invoke so the change runs on the control's
                    // UI thread.
                    this.Invoke(new SetTextEditOrderNameDelegate(this.SetTextEditOrderName), new object[] { num });
                    this.orderAddButton.Enable = true;
                    this.resetButton.Enable = true;
                    this.kDrawingBoard.Draw();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loader for the plain search mode. AddLastSearchLinkButton must run first, because it
        /// sets linkButtonLocation, which AddSavedSearchLinkButton starts from. There is no
        /// try/catch here, so exceptions from the later steps propagate.
        /// </summary>
        private void LoadBackgroundData()
        {
            Thread.Sleep(200);
            this.AddLastSearchLinkButton();
            // The saved-search row is built through Invoke because it creates menu items and board
            // controls.
            this.Invoke(new LoadSavedSearchLinkDataDelegate(this.AddSavedSearchLinkButton));
            this.LoadAllFavorit();
            this.RestoreCloseData();
            this.searchButton.Enable = true;
            this.resetButton.Enable = true;
            this.kDrawingBoard.Draw();
        }

        private void SetTextEditOrderName(int maxNum)
        {
            this.textEditOrderName.Text = this.nameKeyWord + maxNum;
        }

        /// <summary>
        /// Refreshes favoritDataList with every saved query (empty limit, no display flag). On any
        /// exception it only logs, so the list keeps its previous value, which may be null.
        /// </summary>
        private void LoadAllFavorit()
        {
            try
            {
                this.command = "{\"request\":\"getQueryList\",\"cid\":\"" + this.userID + "\",\"h\":\"" + this.commandTypeKey + "\",\"limit\":\"\"}";
                string str = this.dataQuery.QueryIndex(this.command).ToString();
                this.favoritDataList = JSONHelper.DeserializeObject<AllFavorteDataClassList>(str);
            }
            catch (Exception exception)
            {
                LogWriter.Write("高级搜索", "执行QueryIndex查询所有收藏条件时出现异常,异常信息:" + exception.ToString(), LogScope.Error);
            }
        }

        /// <summary>
        /// Clears the hint only when both the hint text and the gray color match, so real input
        /// that happens to equal the hint (shown in black) is kept.
        /// </summary>
        private void textEdit1_GotFocus(object sender, EventArgs e)
        {
            if ((this.textEdit1.Text == "请输入关键字") && (this.textEdit1.ForeColor == Color.Gray))
            {
                this.textEdit1.Text = string.Empty;
                this.textEdit1.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Whitespace-only input counts as empty and is replaced by the gray hint again.
        /// </summary>
        private void textEdit1_LostFocus(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.textEdit1.Text.Trim()))
            {
                this.textEdit1.Text = "请输入关键字";
                this.textEdit1.ForeColor = Color.Gray;
            }
        }

        #region 类型treeview控件
        /// <summary>
        /// Replaces the tree's built-in toggle. Setting e.CanCheck to false at the end stops the
        /// control from toggling the node a second time. Any state other than Checked, including
        /// Indeterminate, becomes Checked.
        /// </summary>
        private void TreeView_BeforeCheckNode(object sender, CheckNodeEventArgs e)
        {
            e.Node.CheckState = (e.Node.CheckState == CheckState.Checked) ? CheckState.Unchecked : CheckState.Checked;

            // Ancestors are recomputed from the node's new state. Children are then forced to
            // match it.
            if (e.Node.ParentNode != null)
            {
                CheckAllParentNodes(e.Node);
            }

            if (e.Node.Nodes.Count != 0)
            {
                CheckAllChildNodes(e.Node);
            }

            // The selection is rebuilt from the root each time, not updated incrementally, so it
            // always mirrors the tree.
            selectedTypeShow.Clear();
            selectedTypeDic.Clear();
            AddSelectedNodes(ToolDropDownTree1.TreeView.Nodes);

            e.CanCheck = false;
        }

        /// <summary>
        /// A Checked node is recorded as a whole and its children are not visited. An Indeterminate
        /// node is descended into, and Unchecked nodes are skipped. Dictionary.Add throws if two
        /// recorded nodes share a Tag, or if a Tag is not a string, because "as string" then gives
        /// null.
        /// </summary>
        private void AddSelectedNodes(TreeListNodes theNodes)
        {
            foreach (TreeListNode mynode in theNodes)
            {
                if (mynode.CheckState == CheckState.Checked)
                {
                    selectedTypeShow.Add(mynode.GetDisplayText(0));
                    selectedTypeDic.Add(mynode.Tag as string, mynode.GetDisplayText(0));
                }
                else
                    if (mynode.CheckState == CheckState.Indeterminate)
                    {
                        AddSelectedNodes(mynode.Nodes);
                    }
            }
        }

        /// <summary>
        /// Derives each ancestor's state from its children: all Checked gives Checked; any Checked
        /// or Indeterminate gives Indeterminate; otherwise Unchecked. For example, children
        /// [Checked, Unchecked] or [Indeterminate, Checked] both give Indeterminate. The method
        /// then climbs one level per call.
        /// </summary>
        private void CheckAllParentNodes(TreeListNode node)
        {
            if (node.ParentNode != null)
            {
                bool mychecked = true;
                bool myindeterminated = false;
                foreach (TreeListNode mynode in node.ParentNode.Nodes)
                {
                    if (mynode.CheckState == CheckState.Unchecked)
                    {
                        mychecked = false;
                    }
                    else
                        if (mynode.CheckState == CheckState.Checked || mynode.CheckState == CheckState.Indeterminate)
                        {
                            myindeterminated = true;
                            // An Indeterminate child stops the parent from being fully Checked
                            // while still making it Indeterminate.
                            if (mynode.CheckState == CheckState.Indeterminate) mychecked = false;
                        }
                }

                if (mychecked)
                {
                    node.ParentNode.Checked = true;
                }
                else
                    if (myindeterminated)
                    {
                        node.ParentNode.CheckState = CheckState.Indeterminate;
                    }
                    else
                    {
                        node.ParentNode.CheckState = CheckState.Unchecked;
                    }

                // Recursion stops at a top-level node, whose state has already been set above.
                if (node.ParentNode.ParentNode != null)
                    CheckAllParentNodes(node.ParentNode);
            }
        }

        /// <summary>
        /// Depth-first, every descendant gets the node's boolean Checked value. After the toggle,
        /// the node is never Indeterminate, so the values are only true or false.
        /// </summary>
        private void CheckAllChildNodes(TreeListNode node)
        {
            foreach (TreeListNode childNode in node.Nodes)
            {
                childNode.Checked = node.Checked;
                if (childNode.Nodes.Count != 0)
                {
                    CheckAllChildNodes(childNode);
                }
            }
        }

        private void comboBoxEdit1_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // The menu opens under the combo box's left edge, in this control's coordinates.
            menuDropDownStrip4.Show(this, new Point(comboBoxEdit1.Location.X, comboBoxEdit1.Location.Y + comboBoxEdit1.Height));
        }
        #endregion

        #region 上次搜索、常用搜索、下拉菜单
        /// <summary>
        /// Adds the "last search" link. The query stored under id "default" is kept in lastSearch
        /// and later passed to the click handler through Tag. If the query throws, lastSearch keeps
        /// its old value; a null value survives OperateString, because that method returns its
        /// input when an exception occurs.
        /// </summary>
        private void AddLastSearchLinkButton()
        {
            KLinkButton control = new KLinkButton();
            this.command = "{\"request\":\"getQuery\",\"cid\":\"" + this.userID + "\",\"h\":\"" + this.commandTypeKey + "\",\"id\":\"default\"}";
            try
            {
                this.lastSearch = this.dataQuery.QueryIndex(this.command).ToString();
            }
            catch (Exception exception)
            {
                LogWriter.Write("高级搜素", "执行QueryIndex查询最近一次搜索数据时出现异常,异常信息:" + exception.ToString(), LogScope.Error);
            }
            this.lastSearch = this.OperateString(this.lastSearch);
            control.Text = "上次搜索条件";
            // Locking g serializes use of the shared Graphics and the fontSize field with the
            // other locked measuring code.
            lock (this.g)
            {
                this.fontSize = this.g.MeasureString(control.Text, new Font("SimSun", 9F)).ToSize();
                control.Rectangle = new Rectangle(0x7e, 10, this.fontSize.Width + 1, this.fontSize.Height);
                // AddSavedSearchLinkButton starts 10 px past this point, i.e. 20 px after the
                // link.
                this.linkButtonLocation = new Point(control.Rectangle.Right + 10, 10);
                if (!string.IsNullOrEmpty(this.lastSearch))
                {
                    control.Tag = this.lastSearch;
                    control.MouseUp += new ObjectMouseEventHandle(this.kLastSearch_MouseUp);
                }
                else
                {
                    // With no stored search, the link is grayed out, has no handler and shows no
                    // hover color change.
                    control.ForeColor = Color.Gray;
                    control.MouseEnterColor = Color.Gray;
                }
                this.kDrawingBoard.AddControl(control);
            }
        }

        /// <summary>
        /// Builds the saved-search row from the display-flagged list. Links flow right from
        /// linkButtonLocation.X + 10 with 10 px gaps. Once one would not fit, it and every later
        /// record go into menuDropDownStrip3 in their original order. The arrow image and the
        /// trailing "all" menu entry are added only when the list and its records are non-null.
        /// </summary>
        private void AddSavedSearchLinkButton()
        {
            int width = this.linkButtonLocation.X + 10;
            this.command = "{\"request\":\"getQueryList\",\"cid\":\"" + this.userID + "\",\"h\":\"" + this.commandTypeKey + "\",\"limit\":\"\",\"display\":true}";
            string jsonData = string.Empty;
            try
            {
                // If this throws, jsonData stays empty and that empty string is what gets
                // deserialized.
                jsonData = this.dataQuery.QueryIndex(this.command).ToString();
            }
            catch (Exception exception)
            {
                LogWriter.Write("高级搜索", "执行QueryIndex查询收藏条件数据时出现异常,异常信息:" + exception.ToString(), LogScope.Error);
            }
            this.favorteDisplayDataList = JSONHelper.DeserializeObject<AllFavorteDataClassList>(jsonData);
            KImage control = null;
            // Clearing the menu lets the row be rebuilt repeatedly without duplicate entries.
            // Board links are removed by the caller.
            this.menuDropDownStrip3.Items.Clear();
            if ((this.favorteDisplayDataList != null) && (this.favorteDisplayDataList.records != null))
            {
                for (int i = 0; i < this.favorteDisplayDataList.records.Count; i++)
                {
                    Rectangle rectangle;
                    lock (this.g)
                    {
                        this.fontSize = this.g.MeasureString(this.favorteDisplayDataList.records[i].name, this.defaultContentFont).ToSize();
                        rectangle = new Rectangle(width, 10, this.fontSize.Width + 1, this.fontSize.Height);

                        // Overflow test with a 35 px margin. For example, with the client right
                        // edge at 600 and a 30 px name at x 560, the right edge is 591, and 591 +
                        // 35 = 626 > 600, so it goes to the menu. The item-count check keeps all
                        // later names there too.
                        if (((rectangle.Right + 0x23) > this.ClientRectangle.Right) || (this.menuDropDownStrip3.Items.Count > 0))
                        {
                            this.toolDropDownStrip4 = new ToolDropDownStrip();
                            this.toolDropDownStrip4.Text = this.favorteDisplayDataList.records[i].name;
                            // Menu entries carry the record id in Tag, just as the inline links
                            // do.
                            this.toolDropDownStrip4.Tag = this.favorteDisplayDataList.records[i].id;
                            this.toolDropDownStrip4.Font = new Font("SimSun", 9F);
                            this.toolDropDownStrip4.Size = new Size(0x6a, 0x14);
                            toolDropDownStrip4.Margin = new Padding(0);
                            this.toolDropDownStrip4.RSSButton.BackgroundImage = ClientCallBack.GetInstance().UIService.GetImage(@"AdvancedSearch\ddlnormalbg.png", new Point(0x00, 0x00), new Size(22, 32));
                            this.toolDropDownStrip4.RSSButton.BtnMouseHoverBackgroundImage = ClientCallBack.GetInstance().UIService.GetImage(@"AdvancedSearch\ddlselectbg.png", new Point(0x00, 0x00), new Size(22, 32));
                            this.toolDropDownStrip4.RSSButton.BtnMouseLeaveBackgroundImage = ClientCallBack.GetInstance().UIService.GetImage(@"AdvancedSearch\ddlnormalbg.png", new Point(0x00, 0x00), new Size(22, 32));
                            this.toolDropDownStrip4.RSSButton.ForeColor = Color.Black;
                            this.toolDropDownStrip4.RSSButton.BtnMouseLeaveForeColor = Color.Black;
                            this.toolDropDownStrip4.RSSButton.BtnMouseHoverForeColor = Color.White;
                            this.toolDropDownStrip4.RSSButton.BtnImageRegion = new Rectangle(new Point(0, 0), new Size(110, 20));
                            this.toolDropDownStrip4.Click += new EventHandler(this.toolDropDownStrip4_Click);
                            this.menuDropDownStrip3.Items.Add(this.toolDropDownStrip4);
                        }
                        else
                        {
                            KLinkButton button = new KLinkButton();
                            button.Text = this.favorteDisplayDataList.records[i].name;
                            button.Tag = this.favorteDisplayDataList.records[i].id;
                            button.Rectangle = rectangle;
                            button.MouseUp += new ObjectMouseEventHandle(this.kSearch_MouseUp);
                            this.kDrawingBoard.AddControl(button);
                            // The next link starts 10 px after this one.
                            width = button.Rectangle.Right + 10;
                        }
                    }
                }

                // The arrow sits after the last inline link and opens the overflow menu through
                // kImage_MouseUp.
                control = new KImage();
                control.BackgroundImage = ClientCallBack.GetInstance().UIService.GetImage(@"AdvancedSearch\ArrowImages.png", new Point(0x00, 0x00), new Size(23, 0x15));
                control.Rectangle = new Rectangle(width, 5, 0x18, 0x15);
                control.MouseUp += new ObjectMouseEventHandle(this.kImage_MouseUp);
                this.kDrawingBoard.AddControl(control);
                width = control.Rectangle.Right + 10;
                // This fixed entry is always added last, after any overflow entries, and is wired
                // to ShowMoreFavorit.
                this.toolDropDownStrip4 = new ToolDropDownStrip();
                this.toolDropDownStrip4.Text = "全部订阅";
                this.toolDropDownStrip4.Font = new Font("SimSun", 9F, FontStyle.Bold);
                this.toolDropDownStrip4.Size = new Size(0x6a, 0x14);
                toolDropDownStrip4.Margin = new Padding(0);
                this.toolDropDownStrip4.RSSButton.BackgroundImage = ClientCallBack.GetInstance().UIService.GetImage(@"AdvancedSearch\ddlnormalbg.png", new Point(0x00, 0x00), new Size(22, 32));
                this.toolDropDownStrip4.RSSButton.BtnMouseHoverBackgroundImage = ClientCallBack.GetInstance().UIService.GetImage(@"AdvancedSearch\ddlselectbg.png", new Point(0x00, 0x00), new Size(22, 32));
                this.toolDropDownStrip4.RSSButton.BtnMouseLeaveBackgroundImage = ClientCallBack.GetInstance().UIService.GetImage(@"AdvancedSearch\ddlnormalbg.png", new Point(0x00, 0x00), new Size(22, 32));
                this.toolDropDownStrip4.RSSButton.ForeColor = Color.Black;
                this.toolDropDownStrip4.RSSButton.BtnMouseLeaveForeColor = Color.Black;
                this.toolDropDownStrip4.RSSButton.BtnMouseHoverForeColor = Color.White;
                this.toolDropDownStrip4.RSSButton.BtnImageRegion = new Rectangle(new Point(0, 0), new Size(110, 20));
                this.toolDropDownStrip4.Click += new EventHandler(this.ShowMoreFavorit);
                this.menuDropDownStrip3.Items.Add(this.toolDropDownStrip4);
            }
        }

        private void kImage_MouseUp(object sender, ObjectMouseEventArgs e)
        {
            // Drops the menu from the bottom-left corner of whichever control was clicked.
            this.menuDropDownStrip3.Show(this, new Point(e.Control.Rectangle.Left, e.Control.Rectangle.Bottom));
        }

        /// <summary>
        /// Returns the text from the first '{' at index 1 or later up to, but not including, the
        /// last double quote. For example, {"query":"{a:1}"} gives {a:1}, since the start index is
        /// 10 and the last quote is at 15. Any exception (null, too short, no brace, quote before
        /// brace) returns the input unchanged.
        /// </summary>
        private string OperateString(string str)
        {
            try
            {
                int startIndex = str.IndexOf("{", 1);
                return str.Substring(startIndex, str.LastIndexOf("\"") - startIndex);
            }
            catch
            {
                return str;
            }
        }

        /// <summary>
        /// Saves the current conditions under a name the user types. If a saved query with the same
        /// trimmed name exists, the user must confirm; that entry is then deleted by id, and
        /// cancelling aborts the save. The duplicate check uses favoritDataList from the last
        /// LoadAllFavorit, which is reloaded at the end so the new entry is included next time. Any
        /// exception in the block shows a single message box.
        /// </summary>
        private void kDropDownList_Click(object sender, ObjectMouseEventArgs args)
        {
            using (RenameForm form = new RenameForm(this.searchType, this.dataQuery))
            {
                form.Text = "新增订阅";
                form.DrawText = "请输入名称，重名时将覆盖同名订阅";
                form.ShowInTaskbar = false;
                if (form.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        {
                            if (this.favoritDataList != null)
                            foreach (AllFavorteDataClass class2 in this.favoritDataList.records)
                            {
                                if (class2.name == form.newFeedName.Text.Trim())
                                {
                                    using (AlertForm form2 = new AlertForm())
                                    {
                                        form2.AlertMessage = "已存在同名订阅，是否覆盖？";
                                        form2.ShowInTaskbar = false;
                                        if (form2.ShowDialog() == DialogResult.OK)
                                        {
                                            // Deletes the old entry by id, sending empty name and
                                            // query fields.
                                            this.command = "{\"request\":\"setQuery\",\"cid\":\"" + this.userID + "\",\"h\":\"" + this.commandTypeKey + "\",\"operate\":\"delete\",\"id\":\"" + class2.id + "\" ,\"name\":\"\",\"query\":\"\"}";
                                            this.dataQuery.QueryIndex(this.command);
                                        }
                                        else return;
                                    }
                                }
                            }
                            this.SaveData(form.newFeedName.Text.Trim());
                            // Iterates backwards so that removing an item does not shift the items
                            // not yet visited. This removes every KLinkButton, including the
                            // last-search link, which is why both rows are rebuilt next.
                            for (int i = this.kDrawingBoard.ObjectsNeedToBeDraw.Count - 1; i >= 0; i--)
                            {
                                object obj2 = this.kDrawingBoard.ObjectsNeedToBeDraw[i];
                                if ((obj2 is KLinkButton) || (obj2 is KImage))
                                {
                                    this.kDrawingBoard.RemoveControl(this.kDrawingBoard.ObjectsNeedToBeDraw[i]);
                                }
                            }
                            this.AddLastSearchLinkButton();
                            this.AddSavedSearchLinkButton();
                            this.kDrawingBoard.Draw();
                            if (!string.IsNullOrEmpty(this.receivedID))
                            {
                                // Calls the JavaScript function named by favCallbackFunName, with
                                // no arguments, in the web view identified by receivedID.
                                ClientCallBack.GetInstance().WebViewService.ExecuteJavsScript(this.receivedID, this.favCallbackFunName + "()");
                            }
                            this.LoadAllFavorit();
                        }
                    }
                    catch
                    {
                        MessageBox.Show("名称不合法");
                    }
                }
            }
        }
        #endregion

        #region 选中时产生的链接
        /// <summary>
        /// Adds a closable chip for id/name into containedDiv unless dic already holds the id.
        /// Existing chips are first reflowed from (18,110) with 8 px gaps, wrapping 23 px lower
        /// when a chip would pass the client right edge. For example, with a right edge of 300 and
        /// two chips 100 px wide, the next slot is x 234; a 60 px name needs 85 px, and 319 &gt;
        /// 300, so it wraps to (18,133).
        /// </summary>
        private void ClickLinekButtonLogic(Dictionary<string, string> dic, KDiv containedDiv, SelectedButtonClickDelegate selectedButtonClickDelegate,
            string id, string name, ref Point selectedLocation)
        {
            string key = id;
            if (!dic.ContainsKey(key))
            {
                selectedLocation = new Point(18, 110);
                foreach (KControlBase selectKControl in containedDiv.GetObjectsNeedToBeDraw())
                {
                    if (selectKControl is KSelectedButton)
                    {
                        if (selectedLocation.X + selectKControl.Rectangle.Width > containedDiv.ClientRectangle.Right)
                        {
                            selectedLocation = new Point(18, selectedLocation.Y + 23);
                        }
                        selectKControl.Rectangle = new Rectangle(selectedLocation.X, selectedLocation.Y, selectKControl.Rectangle.Width, selectKControl.Rectangle.Height);
                        selectedLocation = new Point(selectKControl.Rectangle.Right + 8, selectedLocation.Y);
                    }
                }

                KSelectedButton selectedButton = new KSelectedButton();
                selectedButton.Text = name;
                selectedButton.Tag = id;
                selectedButton.BackColor = Color.White;
                selectedButton.BorderColor = Color.Gray;
                // This measurement uses the board's buffer Graphics rather than g and runs outside
                // the lock.
                fontSize = kDrawingBoard.MyBuffer.Graphics.MeasureString(selectedButton.Text, defaultContentFont).ToSize();
                if (selectedLocation.X + fontSize.Width + 25 > containedDiv.ClientRectangle.Right)
                {
                    selectedLocation = new Point(18, selectedLocation.Y + 23);
                    // When the new chip wraps, the div's ActualHeight is set to the new row's Y,
                    // and its Rectangle is reassigned to itself.
                    containedDiv.ActualHeight = selectedLocation.Y;
                    containedDiv.Rectangle = containedDiv.Rectangle;
                }
                selectedButton.Rectangle = new Rectangle(selectedLocation.X, selectedLocation.Y, fontSize.Width + 25, 20);
                selectedButton.CloseClick += new SelectedButtonCloseEventHandle(selectedButtonClickDelegate);
                containedDiv.AddControl(selectedButton);
                dic.Add(key, selectedButton.Text);
                selectedLocation = new Point(selectedButton.Rectangle.Right + 8, selectedLocation.Y);
                // Scrolling is switched on once a chip starts below the visible area; this method
                // never switches it off.
                if (selectedButton.Rectangle.Y > containedDiv.ClientRectangle.Bottom && containedDiv.AutoScroll == false)
                {
                    containedDiv.AutoScroll = true;
                }
            }
        }

        /// <summary>
        /// Removes the clicked chip and its id from dic, then reflows the rest with the same rules
        /// as ClickLinekButtonLogic while counting rows. Scrolling is on only for more than two
        /// rows, so after a removal that leaves three rows it stays on, and with two rows it turns
        /// off.
        /// </summary>
        private void ClickSelectedButtonLogic(Dictionary<string, string> dic, KDiv containedDiv, ObjectMouseEventArgs args, ref Point selectedLocation)
        {
            containedDiv.RemoveControl(args.Control);
            dic.Remove(args.Control.Tag as string);
            selectedLocation = new Point(18, 110);
            int iLinesNum = 1;
            foreach (KControlBase selectKControl in containedDiv.GetObjectsNeedToBeDraw())
            {
                if (selectKControl is KSelectedButton)
                {
                    if (selectedLocation.X + selectKControl.Rectangle.Width > containedDiv.ClientRectangle.Right)
                    {
                        selectedLocation = new Point(18, selectedLocation.Y + 23);
                        ++iLinesNum;
                    }
                    selectKControl.Rectangle = new Rectangle(selectedLocation.X, selectedLocation.Y, selectKControl.Rectangle.Width, selectKControl.Rectangle.Height);
                    selectedLocation = new Point(selectKControl.Rectangle.Right + 8, selectedLocation.Y);
                }
            }
            if (iLinesNum > 2)
            {
                containedDiv.AutoScroll = true;
            }
            else containedDiv.AutoScroll = false;
        }

        #endregion

        #region 精确搜索区域
        private void resetButton_Click(object sender, ObjectMouseEventArgs e)
        {
            // All reset work is delegated to Reset.
            Reset();
        }
        #endregion
    }
}

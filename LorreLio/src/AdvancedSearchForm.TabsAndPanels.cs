/*
 * Builds and switches the tabbed filter panels of an advanced search control for news, laws and
 * announcement search. Loaders read list files from app.SdataDir, falling back to app.MdataDir,
 * and fill dictionaries or a drop-down tree. The Initialize...Object methods then draw labels, tab
 * pages and grids of link buttons onto kDrawingBoard from that data, so each loader must run
 * before the builder that reads its dictionary. Tab click handlers show one sub-form, hide the
 * rest, reorder the overlapping text boxes and stock panel, and finish with SetStatus. The fields
 * g, defaultContentFont, fontSize and yLocation serve as shared scratch state for measuring and
 * placing controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyriTo;
using System.Drawing;
using WellaNia;
using DorsaTec;
using System.IO;
using System.Web.Security;
using LanraVel;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using PriroVel;

namespace LorreLio
{
    public partial class AdvancedSearchForm : UserControl
    {
        /// <summary>
        /// 作者欄位刪除的話撿塊觸發函式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void authorSelectedButton_CloseClick(object sender, ObjectMouseEventArgs args)
        {
            //更新內容
            this.kSelectedAuthorRegion.RemoveControl(args.Control);
            // The author is removed from selectedAuthor by the chip's display text, so that text
            // is what identifies an author there.
            this.selectedAuthor.Remove(args.Control.Text);
            //更新selectedButton面板的內部座標

            this.authorSelectedLocation = new Point(18, 110);
            // Relays every remaining chip from the origin (18,110). Rows are 23 px apart and chips
            // 8 px apart, and a chip wraps to a new row when its right edge would pass the
            // region's client right edge. Example: with client right 700 and chips 300 wide, the
            // first chip goes at x=18 and the second at 326, since 626 ≤ 700. The third would end
            // at 934, so it wraps to (18,133) and rowCount becomes 2.
            int rowCount = 1;//默認一行
            foreach (KControlBase control in this.kSelectedAuthorRegion.GetObjectsNeedToBeDraw())
            {
                // Only selected-button chips take part in the layout; other controls in the region
                // keep their positions.
                if (control is KSelectedButton)
                {
                    if (this.authorSelectedLocation.X + control.Rectangle.Width > this.kSelectedAuthorRegion.ClientRectangle.Right)//如果已經超出
                    {
                        this.authorSelectedLocation = new Point(18, this.authorSelectedLocation.Y + 23);
                        rowCount++;
                    }
                    control.Rectangle = new Rectangle(this.authorSelectedLocation.X, this.authorSelectedLocation.Y, control.Rectangle.Width, control.Rectangle.Height);
                    // The next slot starts 8 px to the right of the chip just placed, on the same
                    // row.
                    this.authorSelectedLocation = new Point(control.Rectangle.Right + 8, this.authorSelectedLocation.Y);
                }
            }
            // Scrolling is turned on only from the third row on, and turned off again once a
            // removal leaves two or fewer rows.
            if (rowCount > 2)//如果大於二行 
            {
                this.kSelectedAuthorRegion.AutoScroll = true;
            }
            else
            {
                this.kSelectedAuthorRegion.AutoScroll = false;
            }
            //最后修改tab下的name和count值
            SetAuthorTabSubText();

        }

        /// <summary>
        /// 開始時間異動事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// 
        private void dateEdit1_EditValueChanged(object sender, EventArgs e)
        {
            // Stores the start as the sortable 's' pattern (yyyy-MM-ddTHH:mm:ss) followed by Z.
            // The picked time of day is kept unchanged, unlike the end date.
            startDate = this.dateEdit1.DateTime.GetDateTimeFormats('s')[0].ToString() + "Z";
        }

        /// <summary>
        /// Keeps endDate in the same sortable-plus-Z format as startDate, but widened to the last
        /// second of the picked day so the whole end day falls inside the range.
        /// </summary>
        private void dateEdit2_EditValueChanged(object sender, EventArgs e)
        {
            // A value of DateTime.MinValue is treated as no end date: the bound becomes
            // DateTime.MaxValue, giving an open-ended range, and the method returns before the
            // 23:59:59 step.
            if (this.dateEdit2.DateTime == DateTime.MinValue)
            {
                endDate = DateTime.MaxValue.GetDateTimeFormats('s')[0].ToString() + "Z";
                return;
            }
            // If the editor's time is midnight, adding 23:59:59 yields that same day at 23:59:59,
            // so items stamped late on the end day still match.
            endDate = this.dateEdit2.DateTime.Add(new TimeSpan(23, 59, 59)).GetDateTimeFormats('s')[0].ToString() + "Z";
        }

        /// <summary>
        /// 證券板塊選擇異動時，更改公告頁簽的副標題
        /// </summary>
        private void importByManualControl1_BlockElementChangedEvent()
        {
            // The selected-securities table is checked against a cap of 100. Below it, the stock
            // tab's sub-title is refreshed and the method returns.
            if (this.importByManualControl1.CurrentSectorView.ToTable().Rows.Count < 100)
            {
                
                SetStockSubText();
                return;
            }
            // At 100 rows or more, a modal alert is shown instead and the sub-title is not
            // refreshed. The alert says 100 securities are already chosen and no more can be
            // added.
            if (this.importByManualControl1.CurrentSectorView.ToTable().Rows.Count >= 100)
            {
                // The using block disposes the dialog once ShowDialog returns; ShowInTaskbar is
                // off so the alert adds no taskbar entry.
                using (AlertForm dialog = new AlertForm(false))
                {
                    dialog.ShowInTaskbar = false;
                    dialog.AlertMessage = "证券已经选择100条, 不可再添加。";
                    dialog.ShowDialog();
                }
            }
        }

        /// <summary>
        /// 設置選項卡的激活狀態
        /// </summary>
        /// <param name="sender"></param>
        public void SetStatus(object sender)
        {
            // Tabs are matched by Text, so every tab whose caption differs from the sender's loses
            // its clicked state. The sender's own IsClick is left as it is here. The handlers
            // below pass the clicked KTabPage as sender.
            foreach (KTabPage item in tabpage)
            {
                if (item.Text != (sender as KTabPage).Text)
                {
                    item.IsClick = false;
                }
            }
        }

        /// <summary>
        /// 机构头签点击触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void kOrgTabPage_MouseClick(object sender, ObjectMouseEventArgs e)
        {
            this.kDrawingBoard.Focus();
            // Exactly one of the five sub-forms is made visible and the rest hidden. The
            // organization tab is the only handler that brings orgFilterTextBox forward; the
            // others send it back.
            kDrawingBoard.KOrganizationForm.Visible = true;
            kDrawingBoard.KAuthorForm.Visible = false;
            // textBoxAuthor, orgFilterTextBox and panelStock are moved in z-order rather than
            // hidden, so each handler must push them back or pull them forward to match the shown
            // sub-form.
            textBoxAuthor.SendToBack();
            kDrawingBoard.KIndustryForm.Visible = false;
            kDrawingBoard.KConceptForm.Visible = false;
            kDrawingBoard.KRatingForm.Visible = false;
            // panelStock is created lazily by IniStockControl in kStockTabPage_Click, so it may
            // still be null when another tab is clicked first.
            if (this.panelStock != null)
            {
                this.panelStock.SendToBack();
            }
            orgFilterTextBox.BringToFront();

            SetStatus(sender);
        }

        /// <summary>
        /// Shows the industry sub-form. InitializeNewObjects builds only the stock and industry
        /// tabs, and the news branch here touches only the industry form, the stock panel and the
        /// filter box. In that branch the stock tab's hover flag is reset instead of the
        /// organization tab's.
        /// </summary>
        private void kIndustryTabPage_MouseClick(object sender, ObjectMouseEventArgs e)
        {
            if (this.searchType != "news")
            {
                kOrgTabPage.IsMouseEnter = false;
                kDrawingBoard.KOrganizationForm.Visible = false;
                kDrawingBoard.KAuthorForm.Visible = false;
                textBoxAuthor.SendToBack();
                kDrawingBoard.KIndustryForm.Visible = true;
                kDrawingBoard.KConceptForm.Visible = false;
                kDrawingBoard.KRatingForm.Visible = false;
                if (this.panelStock != null)
                {
                    this.panelStock.SendToBack();
                }
                orgFilterTextBox.SendToBack();
            }
            else
            {
                kStockTabPage.IsMouseEnter = false;
                kDrawingBoard.KIndustryForm.Visible = true;
                if (this.panelStock != null)
                {
                    this.panelStock.SendToBack();
                }
                orgFilterTextBox.SendToBack();
            }
           
            SetStatus(sender);
        }

        /// <summary>
        /// Shows the rating sub-form and hides the other four, with the same z-order steps as the
        /// author and concept handlers.
        /// </summary>
        private void k6_MouseClick(object sender, ObjectMouseEventArgs e)
        {
            kOrgTabPage.IsMouseEnter = false;
            kDrawingBoard.KOrganizationForm.Visible = false;
            kDrawingBoard.KAuthorForm.Visible = false;
            textBoxAuthor.SendToBack();
            kDrawingBoard.KIndustryForm.Visible = false;
            kDrawingBoard.KConceptForm.Visible = false;
            kDrawingBoard.KRatingForm.Visible = true;
            if (this.panelStock != null)
            {
                this.panelStock.SendToBack();
            }
            orgFilterTextBox.SendToBack();
            SetStatus(sender);
        }

        /// <summary>
        /// Shows the author sub-form. This is the one handler that brings textBoxAuthor forward;
        /// the other handlers that touch it send it back.
        /// </summary>
        private void kAuthorTabPage_MouseClick(object sender, ObjectMouseEventArgs e)
        {
            kOrgTabPage.IsMouseEnter = false;
            kDrawingBoard.KOrganizationForm.Visible = false;
            kDrawingBoard.KAuthorForm.Visible = true;
            textBoxAuthor.BringToFront();
            kDrawingBoard.KIndustryForm.Visible = false;
            kDrawingBoard.KConceptForm.Visible = false;
            kDrawingBoard.KRatingForm.Visible = false;
            if (this.panelStock != null)
            {
                this.panelStock.SendToBack();
            }
            orgFilterTextBox.SendToBack();
            SetStatus(sender);
        }

        /// <summary>
        /// Shows the concept sub-form. Apart from which form is visible, it matches the rating
        /// handler.
        /// </summary>
        private void kConceptTabPage_MouseClick(object sender, ObjectMouseEventArgs e)
        {
            kOrgTabPage.IsMouseEnter = false;
            kDrawingBoard.KOrganizationForm.Visible = false;
            kDrawingBoard.KAuthorForm.Visible = false;
            textBoxAuthor.SendToBack();
            kDrawingBoard.KIndustryForm.Visible = false;
            kDrawingBoard.KConceptForm.Visible = true;
            kDrawingBoard.KRatingForm.Visible = false;
            if (this.panelStock != null)
            {
                this.panelStock.SendToBack();
            }
            orgFilterTextBox.SendToBack();
            SetStatus(sender);
        }

        /// <summary>
        /// Creates the stock controls on first use, when either importByManualControl1 or
        /// panelStock is still null, so the steps below can rely on panelStock existing.
        /// </summary>
        private void kStockTabPage_Click(object sender, ObjectMouseEventArgs e)
        {
            if (this.importByManualControl1 == null || this.panelStock == null)
            {
                IniStockControl();
            }
            // There are three cases. Web mode only raises the stock panel and leaves the
            // sub-forms' visibility unchanged. Other non-news modes hide all five sub-forms first.
            // News mode hides only the industry form, the one sub-form InitializeNewIndustryObject
            // builds for it.
            if (this.searchType != "news")
            {
                if (this.searchType == "web")
                {
                    this.panelStock.BringToFront();
                    orgFilterTextBox.SendToBack();
                    this.panelStock.Visible = true;
                }
                else
                {
                    kOrgTabPage.IsMouseEnter = false;
                    kDrawingBoard.KOrganizationForm.Visible = false;
                    kDrawingBoard.KAuthorForm.Visible = false;
                    textBoxAuthor.SendToBack();
                    kDrawingBoard.KIndustryForm.Visible = false;
                    kDrawingBoard.KConceptForm.Visible = false;
                    kDrawingBoard.KRatingForm.Visible = false;
                    this.panelStock.BringToFront();
                    orgFilterTextBox.SendToBack();
                    this.panelStock.Visible = true;
                }
            }
            else
            {
                kDrawingBoard.KIndustryForm.Visible = false;
                this.panelStock.BringToFront();
                orgFilterTextBox.SendToBack();
                this.panelStock.Visible = true;
            }
            SetStatus(sender);
        }

        /// <summary>
        /// 初始化新聞數據
        /// </summary>
        private void InitializeNewsData()
        {
            // Fills newIndustryDic and the news type tree from two list files. Each is read from
            // SdataDir, else from MdataDir; if neither exists, json stays empty and that part is
            // skipped without a log entry.
            string json = string.Empty;
            string[] jsonArray = null;

            #region 獲取行業信息
            string industryPath = app.SdataDir + "\\AdvancedSearch\\NewsIndustryData.txt";
            string industryPath1 = app.MdataDir + "\\AdvancedSearch\\NewsIndustryData.txt";
            if (File.Exists(industryPath))
            {
                json = File.ReadAllText(industryPath);
            }
            else if (File.Exists(industryPath1))
            {
                json = File.ReadAllText(industryPath1);
            }
            try
            {
                if (!string.IsNullOrEmpty(json))
                {
                    // This list is not parsed as JSON. The text between the first '[' and the
                    // first ']' is taken, braces are stripped, and it is split on the id and name
                    // markers. Example: [{"id":"1","name":"A"},{"id":"2","name":"B"}] yields the
                    // pieces 1", A", 2" and B".
                    json = json.Substring(json.IndexOf("[") + 1, (json.IndexOf("]") - json.IndexOf("[") - 1));
                    json = json.Replace("{", "");
                    json = json.Replace("}", "");
                    // RemoveEmptyEntries drops the empty piece before the first id marker, so the
                    // array starts with an id.
                    jsonArray = json.Split(new string[] { "\"id\":\"", ",\"name\":\"" }, StringSplitOptions.RemoveEmptyEntries);
                    for (int indexNum = 0; indexNum < jsonArray.Length; indexNum++)
                    {
                        // Even indexes are ids and the following odd index is their name; a
                        // trailing id with no name is ignored. Quotes are removed from both, and
                        // commas from the name, so the piece A", becomes A. Any comma inside a
                        // name is removed as well.
                        if (indexNum % 2 == 0 && indexNum + 1 < jsonArray.Length)
                        {
                            // Any exception here, including one thrown by Add, is caught below,
                            // logged, and ends parsing, so pairs after it are not added.
                            newIndustryDic.Add(jsonArray[indexNum].Replace("\"", ""), jsonArray[indexNum + 1].Replace("\"", "").Replace(",", ""));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("高级搜索", "读取高级搜索新闻行业数据出现异常,异常信息:" + ex.ToString(), LogScope.Error); 
            }
            #endregion

            #region  獲取類型信息
            // The path variables are reused for the type list. json is reset first so that the
            // industry text is not reparsed when neither type file exists.
            industryPath = app.SdataDir + "\\AdvancedSearch\\NewsTypeData.txt";
            industryPath1 = app.MdataDir + "\\AdvancedSearch\\NewsTypeData.txt";
            json = string.Empty;
            if (File.Exists(industryPath))
            {
                json = File.ReadAllText(industryPath);
            }
            else if (File.Exists(industryPath1))
            {
                json = File.ReadAllText(industryPath1);
            }
            try
            {
                if (!string.IsNullOrEmpty(json))
                {
                  
                    // This file is deserialized as real JSON. Its records become root nodes of
                    // ToolDropDownTree1's tree, with up to two nested nodeList levels below them;
                    // deeper levels are not read.
                    AllTypeDataClassList jsondata = JSONHelper.DeserializeObject<AllTypeDataClassList>(json);
                    foreach (AllTypeNodeDataClass data in jsondata.records)
                    {

                        TreeListNode tree = ToolDropDownTree1.TreeView.AppendNode(new object[] { data.name }, null);
                        // Each node's text shows the name, while its Tag holds the id.
                        tree.Tag = data.id;
                        if (data.nodeList != null)
                        {
                            foreach (AllTypeNodeDataClass node in data.nodeList)
                            {

                                TreeListNode tree1 = ToolDropDownTree1.TreeView.AppendNode(new object[] { node.name }, tree);
                                tree1.Tag = node.id;
                                if (node.nodeList != null)
                                {
                                    foreach (AllTypeNodeDataClass node1 in node.nodeList)
                                    {
                                        TreeListNode tree2 = ToolDropDownTree1.TreeView.AppendNode(new object[] { node1.name }, tree1);
                                        tree2.Tag = node1.id;
                                    }
                                }
                            }
                        }
                    }
                }
               
            }
            catch (Exception ex)
            {
                LogWriter.Write("高级搜索", "读取高级搜索新闻类型数据出现异常,异常信息:" + ex.ToString(), LogScope.Error); 
            }
            #endregion
        }


        /// <summary>
        /// 初始化新聞控件
        /// </summary>
        private void InitializeNewObjects()
        {
            //---------加载【新聞欄目】标题-开始-----
            KLabel newsColumnLabel = new KLabel();
            // Each label's width is measured with g and defaultContentFont plus 1 px, and the
            // shared fontSize field is overwritten every time.
            newsColumnLabel.Text = "新闻栏目";
            fontSize = g.MeasureString(newsColumnLabel.Text, defaultContentFont).ToSize();
            newsColumnLabel.Rectangle = new Rectangle(285, 40, fontSize.Width + 1, fontSize.Height);
            kDrawingBoard.AddControl(newsColumnLabel);
            //---------加载【新聞欄目】标题-结束-----

            //---------加载【起止日期】标题-开始-----
            KLabel laStartLabel = new KLabel();
            laStartLabel.Text = "起止日期";
            fontSize = g.MeasureString(laStartLabel.Text, defaultContentFont).ToSize();
            // The title row sits at y=40 with fixed x positions; only the widths depend on the
            // measured text.
            laStartLabel.Rectangle = new Rectangle(498, 40, fontSize.Width + 1, fontSize.Height);
            kDrawingBoard.AddControl(laStartLabel);
            //---------加载【起止日期】标题-结束-----

            //---------加载【至】标题-开始-----
            KLabel taToLabel = new KLabel();
            taToLabel.Text = "至";
            fontSize = g.MeasureString(taToLabel.Text, defaultContentFont).ToSize();
            taToLabel.Rectangle = new Rectangle(655, 40, fontSize.Width + 1, fontSize.Height);
            kDrawingBoard.AddControl(taToLabel);
            //---------加载【至】标题-结束-----

            tabpage.Clear();

            //---------加载【股票】标签-开始-----
            kStockTabPage = new KTabPage();
            // The stock tab starts selected: its hover and click flags are set and it becomes the
            // board's currentSelectedTabPage. tabpage was cleared beforehand, so SetStatus walks
            // only this mode's tabs.
            kStockTabPage.Rectangle = new Rectangle(18, 65, 125, 42);
            kStockTabPage.Text = "股票";
            kStockTabPage.IsMouseEnter = true;
            kStockTabPage.IsClick = true;
            kDrawingBoard.currentSelectedTabPage = kStockTabPage;
            // The stock tab's Click goes to kStockTabPage_Click; the industry tab's goes to
            // kIndustryTabPage_MouseClick, whose news branch matches these two tabs.
            kStockTabPage.Click += new ObjectMouseEventHandle(kStockTabPage_Click);
            ShowTabHint(kStockTabPage);
            kDrawingBoard.AddControl(kStockTabPage);
            tabpage.Add(kStockTabPage);
            //---------加载【股票】标签-结束-----

            //---------加载【行业】标签-开始-----
            KTabPage kIndustryTabPage = new KTabPage();
            // Tabs are 125 px wide and placed side by side, so the second tab starts at 18 + 125 =
            // 143.
            kIndustryTabPage.Rectangle = new Rectangle(143, 65, 125, 42);
            kIndustryTabPage.Text = "行业";
            kIndustryTabPage.SubText = "";
            kIndustryTabPage.Click += new ObjectMouseEventHandle(kIndustryTabPage_MouseClick);
            ShowTabHint(kIndustryTabPage);
            kDrawingBoard.AddControl(kIndustryTabPage);
            tabpage.Add(kIndustryTabPage);
            //---------加载【行业】标签-结束-----

            //---------加载【行业】界面-开始-----
            InitializeNewIndustryObject();
            //---------加载【行业】界面-结束-----
            orgFilterTextBox.SendToBack();
        }

        /// <summary>
        /// 初始化新聞行业控件
        /// </summary>
        private void InitializeNewIndustryObject()
        {           

            // Builds the news industry sub-form from newIndustryDic, so InitializeNewsData must
            // fill that dictionary first or the grid stays empty. The form starts hidden and fills
            // the area below the tab row: it begins at y=107 and is 20 px narrower and 139 px
            // shorter than the control.
            KDiv industryForm = new KDiv(kDrawingBoard);
            kDrawingBoard.KIndustryForm = industryForm;
            kDrawingBoard.KIndustryForm.Visible = false;
            kDrawingBoard.KIndustryForm.Rectangle = new Rectangle(10, 102 + 5, this.ClientSize.Width - 20, this.ClientSize.Height - 139);
            kDrawingBoard.KIndustryForm.BackColor = Color.FromArgb(245, 245, 245);
            kDrawingBoard.AddControl(kDrawingBoard.KIndustryForm);

            //---------加载【白框框底】开始-----
            KRectangle rect = new KRectangle();
            // Layers are added back to front: a white base, a framed box at y=191, then the
            // caption label with a white background at y=186, which sits over the frame's top
            // edge.
            rect.Rectangle = new Rectangle(10, 166, 768, 376);
            rect.BackColor = Color.White;
            kDrawingBoard.KIndustryForm.AddControl(rect);

            //---------加载【白框框底】结束-----

            //---------加载【行业板块】开始-----
            KRectangle rectindustry = new KRectangle();
            rectindustry.Rectangle = new Rectangle(20, 191, 748, 310);
            kDrawingBoard.KIndustryForm.AddControl(rectindustry);
            //---------加载【行业板块】结束-----       

            KLabel industryLabel = new KLabel();
            industryLabel.Text = "恒远行业";
            fontSize = g.MeasureString(industryLabel.Text, defaultContentFont).ToSize();
            //底色跟行业底色一样
            industryLabel.Rectangle = new Rectangle(25, 186, fontSize.Width + 1, fontSize.Height);
            industryLabel.BackColor = Color.White;
            kDrawingBoard.KIndustryForm.AddControl(industryLabel);           

            //該控件是用來放已經選中的行業信息
            kSelectedIndustryRegion = new KDiv(kDrawingBoard);
            // kSelectedIndustryRegion holds the chips of chosen industries and overlaps the top 59
            // px of the form. Its client area starts at orgSelectedLocation.
            kSelectedIndustryRegion.Rectangle = new Rectangle(10, 102 + 5, this.ClientSize.Width - 20, 59);
            //59 = 42(標籤高度)+17
            Size clientSizeAsSelectedView = new Size(kSelectedIndustryRegion.Rectangle.Width - 30, 44);
            //44 = 17(已選擇欄位內控距上邊大小10)+7(已選擇按鈕高度17下邊大小10)+20
            kSelectedIndustryRegion.ClientRectangle = new Rectangle(orgSelectedLocation.X, orgSelectedLocation.Y, clientSizeAsSelectedView.Width, clientSizeAsSelectedView.Height);
            kDrawingBoard.KIndustryForm.AddControl(kSelectedIndustryRegion);

            //------加載【內容】-開始------

            KDiv industryPlate = new KDiv(kDrawingBoard);
            // industryPlate is the grid area. Its client rectangle is inset 50 px on the left and
            // 20 px at the top from the plate (70 − 20 and 211 − 191).
            industryPlate.Rectangle = new Rectangle(20, 191, 748, 300);
            industryPlate.ClientRectangle = new Rectangle(70, 211, 648, 260);
            kDrawingBoard.KIndustryForm.AddControl(industryPlate);

            // Link buttons are laid out four per row: indexNum % 4 picks the column x from
            // industryAndConceptXLocation, and each new row moves yLocation down 23 px from 201.
            // Example: 9 entries give rows at 224, 247 and 270, with one button on the last row.
            yLocation = 201;
            int indexNum = 0;
            foreach (KeyValuePair<string, string> kvp in newIndustryDic)
            {
                int rozone = indexNum % 4;

                KLinkButton industryLinkButton = new KLinkButton();
                // The button carries the industry id in Tag and the name in Text;
                // industrylinkButton_Click is wired to every button.
                industryLinkButton.Tag = kvp.Key;
                industryLinkButton.Text = kvp.Value;
                if (rozone == 0)
                {
                    yLocation = yLocation + 23;
                    // When a new row would end past the plate's bottom (191 + 300 = 491),
                    // ActualHeight is set to that row's y. With rows every 23 px from 224, this
                    // first happens at the row at 477, since 477 + 20 > 491, and each later row
                    // raises it again.
                    if (yLocation + 20 > industryPlate.Rectangle.Bottom)
                    {
                        industryPlate.ActualHeight = yLocation;
                    }
                }
                fontSize = g.MeasureString(industryLinkButton.Text, defaultContentFont).ToSize();
                industryLinkButton.Rectangle = new Rectangle(industryAndConceptXLocation[rozone], yLocation, fontSize.Width + 1, fontSize.Height + 10);
                industryLinkButton.Click += new ObjectMouseEventHandle(industrylinkButton_Click);
                industryPlate.AddControl(industryLinkButton);
                indexNum++;
                // AutoScroll is turned on as soon as any button's bottom passes the plate's
                // bottom, and nothing here turns it off again.
                if (industryLinkButton.Rectangle.Bottom > industryPlate.Rectangle.Bottom)
                {
                    industryPlate.AutoScroll = true;
                }
            }

            //------加載【內容】-結束------
        }      

        /// <summary>
        /// 初始化法律法規類型数据
        /// </summary>
        private void InitializeLawsData()
        {
            string json = string.Empty;
            // Reads the laws issuing-body list using the same SdataDir-then-MdataDir fallback and
            // the same hand-split id/name parsing as the news industry list.
            string path=app.SdataDir + "\\AdvancedSearch\\LawsTypeData.txt";
            string path1 = app.MdataDir + "\\AdvancedSearch\\LawsTypeData.txt";
            if (File.Exists(path))
            {
                json = File.ReadAllText(path);
            }
            else if (File.Exists(path1))
            {
                json = File.ReadAllText(path1);
            }
            string[] jsonArray = null;
            try
            {
                if (!string.IsNullOrEmpty(json))
                {
                    json = json.Substring(json.IndexOf("[") + 1, (json.IndexOf("]") - json.IndexOf("[") - 1));
                    json = json.Replace("{", "");
                    json = json.Replace("}", "");
                    jsonArray = json.Split(new string[] { "\"id\":\"", ",\"name\":\"" }, StringSplitOptions.RemoveEmptyEntries);
                    for (int indexNum = 0; indexNum < jsonArray.Length; indexNum++)
                    {
                        if (indexNum % 2 == 0 && indexNum + 1 < jsonArray.Length)
                        {
                            string key = jsonArray[indexNum].Replace("\"", "");
                            string value = jsonArray[indexNum + 1].Replace("\"", "").Replace(",", "");
                            // Unlike the industry loader, a repeated id is skipped rather than
                            // passed to Add, so the first name for each id wins.
                            if (!lawsDic.ContainsKey(key))
                            {
                                lawsDic.Add(key, value);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("高级搜索", "读取高级搜索法律法规数据出现异常,异常信息:" + ex.ToString(), LogScope.Error); 
            }       
        }

        /// <summary>
        /// 初始化法律法規控件
        /// </summary>
        private void InitializeLawsObject()
        {
            //---------加载【起止日期】标题-开始-----
            KLabel laStartLabel = new KLabel();
            laStartLabel.Text = "起止日期";
            fontSize = g.MeasureString(laStartLabel.Text, defaultContentFont).ToSize();
            // Laws mode has no column title, so the date titles start at x=285, and each date
            // editor is moved to sit 7 px right of its title.
            laStartLabel.Rectangle = new Rectangle(285, 40, fontSize.Width + 1, fontSize.Height);
            kDrawingBoard.AddControl(laStartLabel);

            dateEdit1.Location = new Point(laStartLabel.Rectangle.Right + 7, dateEdit1.Location.Y);
            //---------加载【起止日期】标题-结束-----

            //---------加载【至】标题-开始-----
            KLabel taToLabel = new KLabel();
            taToLabel.Text = "至";
            fontSize = g.MeasureString(taToLabel.Text, defaultContentFont).ToSize();
            taToLabel.Rectangle = new Rectangle(442, 40, fontSize.Width + 1, fontSize.Height);
            kDrawingBoard.AddControl(taToLabel);

            dateEdit2.Location = new Point(taToLabel.Rectangle.Right + 7, dateEdit2.Location.Y);
            //---------加载【至】标题-结束-----

            tabpage.Clear();

            //---------加载【发文机关】标签-开始-----
            KTabPage messageTabPage = new KTabPage();
            // A single issuing-body tab, selected from the start; it is given no Click handler.
            messageTabPage.Rectangle = new Rectangle(18, 65, 125, 42);
            messageTabPage.Text = "发文机关";
            messageTabPage.SubText = "";
            messageTabPage.IsMouseEnter = true;
            messageTabPage.IsClick = true;
            kDrawingBoard.currentSelectedTabPage = messageTabPage;
            ShowTabHint(messageTabPage);
            kDrawingBoard.AddControl(messageTabPage);
            tabpage.Add(messageTabPage);
            //---------加载【发文机关】标签-结束-----

            //---------加载【发文机关】界面-开始-----
            InitializeLawsMessageObject();
            //---------加载【发文机关】界面-结束-----
        }

        /// <summary>
        /// 初始化法律法規发文机关控件
        /// </summary>
        private void InitializeLawsMessageObject()
        {
            // Builds the issuing-body sub-form with the same geometry and layers as the news
            // industry form, but its Visible flag is not set here. lawsDic must be filled by
            // InitializeLawsData first.
            KDiv messageForm = new KDiv(kDrawingBoard);
            kDrawingBoard.KLawsMessageForm = messageForm;
            kDrawingBoard.KLawsMessageForm.Rectangle = new Rectangle(10, 102 + 5, this.ClientSize.Width - 20, this.ClientSize.Height - 139);
            kDrawingBoard.KLawsMessageForm.BackColor = Color.FromArgb(245, 245, 245);
            kDrawingBoard.AddControl(kDrawingBoard.KLawsMessageForm);

            //---------加载【白框框底】开始-----
            KRectangle messagerect = new KRectangle();
            messagerect.Rectangle = new Rectangle(10, 166, 768, 376);
            messagerect.BackColor = Color.White;
            kDrawingBoard.KLawsMessageForm.AddControl(messagerect);
            //---------加载【白框框底】结束-----

            //---------加载【发文机关板块】开始-----
            KRectangle messagerectindustry = new KRectangle();
            messagerectindustry.Rectangle = new Rectangle(20, 191, 748, 310);
            kDrawingBoard.KLawsMessageForm.AddControl(messagerectindustry);
            //---------加载【发文机关板块】结束-----

      

            KLabel messageLabel = new KLabel();
            messageLabel.Text = "发文机关";
            fontSize = g.MeasureString(messageLabel.Text, defaultContentFont).ToSize();
            messageLabel.Rectangle = new Rectangle(25, 186, fontSize.Width + 1, fontSize.Height);
            messageLabel.BackColor = Color.White;
            kDrawingBoard.KLawsMessageForm.AddControl(messageLabel);

            //該控件是用來放已經選中的發文機關信息
            kSelectedMessageRegion = new KDiv(kDrawingBoard);
            // Chips of chosen issuing bodies start at lawsMessageSelectedLocation, which the click
            // handlers below advance by ref.
            kSelectedMessageRegion.Rectangle = new Rectangle(10, 102 + 5, this.ClientSize.Width - 20, 59);
            //59 = 42(標籤高度)+17
            Size clientSizeAsMessageSelectedView = new Size(kSelectedMessageRegion.Rectangle.Width - 30, 44);
            //44 = 17(已選擇欄位內控距上邊大小10)+7(已選擇按鈕高度17下邊大小10)+20
            kSelectedMessageRegion.ClientRectangle = new Rectangle(lawsMessageSelectedLocation.X, lawsMessageSelectedLocation.Y, clientSizeAsMessageSelectedView.Width, clientSizeAsMessageSelectedView.Height);
            kDrawingBoard.KLawsMessageForm.AddControl(kSelectedMessageRegion);

            //------加載【內容】-開始------

            KDiv LawsMessagePlate = new KDiv(kDrawingBoard);
            LawsMessagePlate.Rectangle = new Rectangle(20, 191, 748, 300);
            LawsMessagePlate.ClientRectangle = new Rectangle(70, 211, 648, 260);
            kDrawingBoard.KLawsMessageForm.AddControl(LawsMessagePlate);

            yLocation = 201;
            int indexNum = 0;
            // Uses the same four-column, 23 px row layout as the industry grid, including the
            // bottom test against 491 for ActualHeight and AutoScroll. Column x positions also
            // come from industryAndConceptXLocation.
            foreach (KeyValuePair<string, string> kvp in lawsDic)
            {
                int rozone = indexNum % 4;

                KLinkButton LawsMessageLinkButton = new KLinkButton();
                LawsMessageLinkButton.Tag = kvp.Key;
                LawsMessageLinkButton.Text = kvp.Value;
                if (rozone == 0)
                {
                    yLocation = yLocation + 23;
                    if (yLocation + 20 > LawsMessagePlate.Rectangle.Bottom)
                    {
                        LawsMessagePlate.ActualHeight = yLocation;
                    }
                }
                fontSize = g.MeasureString(LawsMessageLinkButton.Text, defaultContentFont).ToSize();
                LawsMessageLinkButton.Rectangle = new Rectangle(industryAndConceptXLocation[rozone], yLocation, fontSize.Width + 1, fontSize.Height + 10);
                LawsMessageLinkButton.Click += new ObjectMouseEventHandle(lawsMessagelinkButton_Click);
                LawsMessagePlate.AddControl(LawsMessageLinkButton);
                indexNum++;
                if (LawsMessageLinkButton.Rectangle.Bottom > LawsMessagePlate.Rectangle.Bottom)
                {
                    LawsMessagePlate.AutoScroll = true;
                }
            }

            //------加載【內容】-結束------
        }

        /// <summary>
        /// Adds the clicked issuing body as a chip. The helper receives the selection dictionary,
        /// the chip region, the handler for clicking a chip, the id from Tag and the name from
        /// Text. It also advances lawsMessageSelectedLocation by ref so the next chip follows on.
        /// The laws tab sub-title is refreshed afterwards.
        /// </summary>
        private void lawsMessagelinkButton_Click(object sender, ObjectMouseEventArgs e)
        {
            ClickLinekButtonLogic(selectedLawsMessageDic, kSelectedMessageRegion,new SelectedButtonClickDelegate( lawsMessageSelectedButton_Click),e.Control.Tag as string, e.Control.Text, ref lawsMessageSelectedLocation);

            SetLawTabSubText();
        }

        /// <summary>
        /// A click on a chip hands it to ClickSelectedButtonLogic with the same dictionary, region
        /// and shared location, then refreshes the sub-title to match the remaining selection.
        /// </summary>
        private void lawsMessageSelectedButton_Click(object sender, ObjectMouseEventArgs args)
        {
            ClickSelectedButtonLogic(selectedLawsMessageDic, kSelectedMessageRegion,args, ref lawsMessageSelectedLocation);

            SetLawTabSubText();
        }

        /// <summary>
        /// 初始化異動公告數據
        /// </summary>
        private void InitializeAnnouncementData()
        {
            // Fills ToolDropDownTree1 with announcement types, read like the news type list: the
            // SdataDir file first, the MdataDir file as fallback, and any exception is logged.
            string json = string.Empty;
            string path = app.SdataDir + "\\AdvancedSearch\\NoticeTypeData.txt";
            string path1 = app.MdataDir + "\\AdvancedSearch\\NoticeTypeData.txt";
            if (File.Exists(path))
            {
                json = File.ReadAllText(path);
            }
            else if (File.Exists(path1))
            {
                json = File.ReadAllText(path1);
            }
            try
            {
                if (!string.IsNullOrEmpty(json))
                {
                    // The file is deserialized and appended as up to three tree levels, with each
                    // node's id in Tag. If an exception occurs, the nodes added before it stay in
                    // the tree.
                    AllTypeDataClassList jsondata = JSONHelper.DeserializeObject<AllTypeDataClassList>(json);
                    foreach (AllTypeNodeDataClass data in jsondata.records)
                    {

                        TreeListNode tree = ToolDropDownTree1.TreeView.AppendNode(new object[] { data.name }, null);
                        tree.Tag = data.id;
                        if (data.nodeList != null)
                        {
                            foreach (AllTypeNodeDataClass node in data.nodeList)
                            {

                                TreeListNode tree1 = ToolDropDownTree1.TreeView.AppendNode(new object[] { node.name }, tree);
                                tree1.Tag = node.id;
                                if (node.nodeList != null)
                                {
                                    foreach (AllTypeNodeDataClass node1 in node.nodeList)
                                    {
                                        TreeListNode tree2 = ToolDropDownTree1.TreeView.AppendNode(new object[] { node1.name }, tree1);
                                        tree2.Tag = node1.id;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("高级搜索", "读取高级搜索公告类型数据出现异常,异常信息:" + ex.ToString(), LogScope.Error); 
            }
        }

        /// <summary>
        /// 初始化異動公告控件
        /// </summary>
        private void InitializeAnnouncementObject()
        {
            //---------加载【公告類型】标题-开始-----
            KLabel categoryLabel = new KLabel();
            // Announcement mode repeats the news title row at the same x positions, with the
            // announcement type title in place of the news column title.
            categoryLabel.Text = "公告类型";
            fontSize = g.MeasureString(categoryLabel.Text, defaultContentFont).ToSize();
            categoryLabel.Rectangle = new Rectangle(285, 40, fontSize.Width + 1, fontSize.Height);
            kDrawingBoard.AddControl(categoryLabel);
            //---------加载【公告類型】标题-结束-----

            //---------加载【起止日期】标题-开始-----
            KLabel laStartLabel = new KLabel();
            laStartLabel.Text = "起止日期";
            fontSize = g.MeasureString(laStartLabel.Text, defaultContentFont).ToSize();
            laStartLabel.Rectangle = new Rectangle(498, 40, fontSize.Width + 1, fontSize.Height);
            kDrawingBoard.AddControl(laStartLabel);
            //---------加载【起止日期】标题-结束-----

            //---------加载【至】标题-开始-----
            KLabel taToLabel = new KLabel();
            taToLabel.Text = "至";
            fontSize = g.MeasureString(taToLabel.Text, defaultContentFont).ToSize();
            taToLabel.Rectangle = new Rectangle(655, 40, fontSize.Width + 1, fontSize.Height);
            kDrawingBoard.AddControl(taToLabel);
            //---------加载【至】标题-结束-----

            tabpage.Clear();
            //核心上市公司作為預設值-start
            KTabPage stockmarkTabPage = new KTabPage();
            // The single securities tab is preselected and given no Click handler. Securities are
            // chosen through importByManualControl1, whose change handler above caps them at 100.
            stockmarkTabPage.Rectangle = new Rectangle(18, 65, 125, 42);
            stockmarkTabPage.Text = "证券";
            stockmarkTabPage.SubText = "";
            stockmarkTabPage.IsMouseEnter = true;
            stockmarkTabPage.IsClick = true;
            ShowTabHint(stockmarkTabPage);
            kDrawingBoard.currentSelectedTabPage = stockmarkTabPage;
            kDrawingBoard.AddControl(stockmarkTabPage);
            tabpage.Add(stockmarkTabPage);

            // Keeps the organization filter box behind the board in this mode, as the news setup
            // does.
            orgFilterTextBox.SendToBack();
            //核心上市公司作為預設值-end
        }
        
    }
}

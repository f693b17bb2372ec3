/*
 * Clears the advanced search panel and refills it from saved filter subscriptions, and handles the
 * buttons that search, save or add a subscription. Each restore path calls Reset first. It then
 * reads the filter JSON, either straight from a control's Tag or by sending a getQuery request
 * through dataQuery.QueryIndex, and hands it to the Restore method chosen by searchType. The
 * form's fields are shared state: selected-item dictionaries, layout positions for added buttons,
 * the startDate/endDate strings and the gray placeholder colour that marks the text boxes as
 * unfilled. The save and add handlers check the dates, look for a subscription with the same name,
 * optionally delete it on the server, then call SaveData and close a hosting EMDialogForm.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CyriTo;
using RaltaZa;
using System.Drawing;
using System.Windows.Forms;
using WellaNia;
using DorsaTec;
using Newtonsoft.Json;
using LanraVel;
using DevExpress.XtraTreeList.Nodes;
using System.Reflection.Emit;
using PriroVel;

namespace LorreLio
{
    public partial class AdvancedSearchForm : UserControl
    {
        #region Tooldrop
        /// <summary>
        /// Returns the panel to its empty state so a restored filter does not merge with earlier
        /// selections. The common fields are cleared first, then only the sections that belong to
        /// the current searchType.
        /// </summary>
        private void Reset()
        {
            #region advancesearch panel
            if (this.textEditOrderName != null)
            {
                // The text is set together with the gray colour because the save and add handlers
                // treat a gray name box as holding no name.
                textEditOrderName.Text = "请输入订阅名称，重名时将覆盖同名订阅";
                textEditOrderName.ForeColor = Color.Gray;
            }
            // Same placeholder convention as the name box: gray text counts as an unset keyword.
            textEdit1.Text = "请输入关键字";
            textEdit1.ForeColor = Color.Gray;
            dateEdit1.Text = String.Empty;
            // With no start date, the lower bound becomes the earliest DateTime in sortable
            // yyyy-MM-ddTHH:mm:ss form with a trailing Z, so the range has no lower limit.
            startDate = DateTime.MinValue.GetDateTimeFormats('s')[0].ToString() + "Z";
            dateEdit2.Text = String.Empty;
            // Likewise, the upper bound becomes the latest DateTime in the same form, so an empty
            // end date leaves the range open.
            endDate = DateTime.MaxValue.GetDateTimeFormats('s')[0].ToString() + "Z";
            comboBoxEdit1.Text = String.Empty;
            selectedTypeDic.Clear();
            selectedTypeShow.Clear();
            #endregion

            #region Typetree
            // Only three levels of the type tree are unchecked; a node nested deeper than node3
            // would keep its check state.
            foreach (TreeListNode node1 in ToolDropDownTree1.TreeView.Nodes)
            {
                node1.CheckState = CheckState.Unchecked;
                if (node1.Nodes.Count != 0)
                {
                    foreach (TreeListNode node2 in node1.Nodes)
                    {
                        node2.CheckState = CheckState.Unchecked;
                        if (node2.Nodes.Count != 0)
                        {
                            foreach (TreeListNode node3 in node2.Nodes)
                                node3.CheckState = CheckState.Unchecked;
                        }
                    }
                }
            }
            #endregion

            // Unknown search types fall through to default and reset only the common fields above.
            switch (this.searchType)
            {
                case "researchReport":
                    #region 机构
                    this.kSelectedOrgRegion.ClearControls();
                    this.selectedOrgID.Clear();
                    // Resetting the position makes the next added organization button start again
                    // at the region's first slot.
                    orgSelectedLocation = new Point(18, 110);
                    SetOrgTabSubText();
                    #endregion

                    #region 作者
                    this.kSelectedAuthorRegion.ClearControls();
                    this.selectedAuthorGroup.Clear();
                    this.selectedAuthor.Clear();
                    authorSelectedLocation = new Point(18, 110);
                    SetAuthorTabSubText();
                    #endregion

                    #region 行业
                    this.kSelectedIndustryRegion.ClearControls();
                    this.selectedIndustryID.Clear();

                    industrySelectedLocation = new Point(18, 110);
                    SetIndustryTabSubText();
                    #endregion

                    #region 个股股市表现评级
                    // The loop runs backwards so removing an element does not shift later items
                    // into an index the loop has already passed. Only KSelectedButton entries are
                    // removed; other controls in the list stay.
                    List<KControlBase> deleteCenterKCB = this.kStockIndustryRating.GetObjectsNeedToBeDraw(); //删除已经添加的几个按钮
                    for (int index = deleteCenterKCB.Count - 1; index >= 0; index--)
                    {
                        if (deleteCenterKCB[index] is KSelectedButton)
                            deleteCenterKCB.Remove(deleteCenterKCB[index]);
                    }
                    this.selectedStockIndustryRating.Clear();

                    // This origin differs from the other sections because the rating buttons share
                    // a board with other controls.
                    stockIndustryRatingSelectedLocation = new Point(170, 110);
                    #endregion

                    #region 个股股市表现评级变化
                    deleteCenterKCB = this.stockIndustryRatingChange.GetObjectsNeedToBeDraw(); //删除已经添加的几个按钮
                    for (int index = deleteCenterKCB.Count - 1; index >= 0; index--)
                    {
                        if (deleteCenterKCB[index] is KSelectedButton)
                            deleteCenterKCB.Remove(deleteCenterKCB[index]);
                    }
                    this.selectedStockIndustryRatingChange.Clear();

                    stockIndustryRatingChangeSelectedLocation = new Point(170, 141);
                    #endregion

                    #region 机构评级
                    // The rating checkboxes are unchecked in place rather than removed;
                    // CheckRatingBox checks them again when a filter is restored.
                    foreach (KControlBase kcb in kDrawingBoard.KRatingForm.GetObjectsNeedToBeDraw())
                    {
                        if (kcb is KCheckBox)
                        {
                            KCheckBox rateKcb = kcb as KCheckBox;
                            rateKcb.IsChecked = false;
                        }
                    }
                    SetRatingTabSubText();
                    #endregion

                    #region 概念
                    this.kSelectedConceptRegion.ClearControls();
                    this.selectedConceptID.Clear();

                    conceptSelectedLocation = new Point(18, 110);
                    SetConceptTabSubText();
                    #endregion

                    #region 个股
                    // The stock control may not exist yet, because RestoreResearchReport and
                    // RestoreNews create it only when a filter has stocks. The null check avoids
                    // calling into a control that has not been built.
                    if (importByManualControl1 != null)
                    {
                        importByManualControl1.ClearSelectedItems();
                    }
                    SetStockSubText();
                    #endregion
                    break;
                case "news":
                    #region 个股
                    if (importByManualControl1 != null)
                    {
                        importByManualControl1.ClearSelectedItems();
                    }
                    SetStockSubText();
                    #endregion

                    #region 行业
                    this.kSelectedIndustryRegion.ClearControls();
                    this.selectedIndustryID.Clear();

                    industrySelectedLocation = new Point(18, 110);
                    SetIndustryTabSubText();
                    #endregion
                    break;
                case "laws":
                    #region 法规消息类别
                    this.kSelectedMessageRegion.ClearControls();
                    this.selectedLawsMessageDic.Clear();
                    lawsMessageSelectedLocation = new Point(18, 110);
                    SetLawMessageTabSubText();
                    #endregion
                    break;
                // Announcement and web searches share one reset: only the stock selection.
                case "announcement":
                case "web":
                    #region 个股
                    if (importByManualControl1 != null)
                    {
                        importByManualControl1.ClearSelectedItems();
                    }
                    SetStockSubText();
                    #endregion
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region Manual interactive
        /// <summary>
        /// The date check compares the editors' DateTime values. The filter is saved and the host
        /// closed only when the panel is hosted in a EMDialogForm, and otherwise the click has no
        /// effect.
        /// </summary>
        private void searchButton_Click(object sender, ObjectMouseEventArgs e)
        {
            #region 判断日期有效性
            // The range is only checked when the end editor holds a value other than
            // DateTime.MinValue. A start later than the end stops the search with an alert and
            // moves focus to the start editor.
            if (this.dateEdit2.DateTime != DateTime.MinValue && this.dateEdit1.DateTime > this.dateEdit2.DateTime)
            {
                using (AlertForm alert = new AlertForm())
                {
                    alert.AlertMessage = "您设置的起始日期大于截止日期，请修改";
                    alert.ShowInTaskbar = false;
                    alert.ShowDialog();
                    this.dateEdit1.Focus();
                }
                return;
            }
            #endregion

            // SaveData is called with no arguments here, unlike the save and add handlers, which
            // pass the subscription name.
            if (this.Parent != null && this.Parent is EMDialogForm)
            {
                SaveData();

                (this.Parent as EMDialogForm).DialogResult = DialogResult.OK;
                (this.Parent as EMDialogForm).Close();
            }
        }
        /// <summary>
        /// Saves the current filter under the entered name, replacing the subscription being
        /// edited. It uses the same date check as searchButton_Click, then the name rules below,
        /// then SaveData with the "update" operation.
        /// </summary>
        private void orderSaveButton_Click(object sender, ObjectMouseEventArgs e)
        {
            #region 判断日期有效性
            if (this.dateEdit2.DateTime != DateTime.MinValue && this.dateEdit1.DateTime > this.dateEdit2.DateTime)
            {
                using (AlertForm alert = new AlertForm())
                {
                    alert.AlertMessage = "您设置的起始日期大于截止日期，请修改";
                    alert.ShowInTaskbar = false;
                    alert.ShowDialog();
                    this.dateEdit1.Focus();
                }
                return;
            }
            #endregion

            // A name is accepted only if it is non-empty after trimming and the box is not gray,
            // so the placeholder text is never saved as a name.
            string selectName = this.textEditOrderName.Text.Trim();
            if (!string.IsNullOrEmpty(selectName) && this.textEditOrderName.ForeColor != Color.Gray)
            {
                //是否已经有该名称的输入
                if (favoritDataList != null)
                foreach (AllFavorteDataClass data in favoritDataList.records)
                {
                    // A record whose name equals this.subscriptionName is not treated as a clash,
                    // so saving under the current name raises no prompt. Any other record with the
                    // same name does. The loop does not stop at the first match, so each matching
                    // record is asked about in turn.
                    if (selectName != this.subscriptionName && data.name == selectName)
                    {
                        using (AlertForm alert = new AlertForm())
                        {
                            alert.AlertMessage = "已存在同名订阅，是否覆盖？";
                            alert.ShowInTaskbar = false;
                            if (alert.ShowDialog() == DialogResult.OK)
                            {
                                #region 删除同名文件
                                try
                                {
                                    // The delete request is built by string concatenation from
                                    // userID, commandTypeKey and the clashing record's id; name
                                    // and query are sent empty.
                                    command = "{\"request\":\"setQuery\",\"cid\":\"" + userID + "\",\"h\":\"" + this.commandTypeKey + "\",\"operate\":\"delete\",\"id\":\"" + data.id + "\" ,\"name\":\"\",\"query\":\"\"}";
                                    dataQuery.QueryIndex(command);
                                }
                                catch
                                {
                                    // A failed delete only shows a message. The loop and the later
                                    // SaveData call still run, so the new subscription is saved
                                    // even if the old one remains.
                                    MessageBox.Show("删除同名订阅失败");
                                }
                                #endregion  
                            }
                            else
                            {
                                // Declining the overwrite cancels the whole save: focus returns to
                                // the name box and SaveData is not called.
                                this.textEditOrderName.Focus();
                                return;
                            }
                        }
                    }
                }
                // After any deletions, SaveData stores the filter with "update"; the dialog is
                // closed only when the parent is an EMDialogForm.
                SaveData(selectName, "update");
                if (this.Parent != null && this.Parent is EMDialogForm)
                {
                    (this.Parent as EMDialogForm).DialogResult = DialogResult.OK;
                    (this.Parent as EMDialogForm).Close();
                }
            }
            else
            {
                // An empty or placeholder name shows the warning label instead of saving.
                this.alarmLab.Visible = true;
                this.textEditOrderName.Focus();
            }
        }

        /// <summary>
        /// Adds the current filter as a new subscription. Unlike orderSaveButton_Click, every
        /// record with the same name triggers the overwrite prompt, including the one being edited,
        /// and SaveData is called without an operation argument.
        /// </summary>
        private void orderAddButton_Click(object sender, ObjectMouseEventArgs e)
        {
            #region 判断日期有效性
            if (this.dateEdit2.DateTime != DateTime.MinValue && this.dateEdit1.DateTime > this.dateEdit2.DateTime)
            {
                using (AlertForm alert = new AlertForm())
                {
                    alert.AlertMessage = "您设置的起始日期大于截止日期，请修改";
                    alert.ShowInTaskbar = false;
                    alert.ShowDialog();
                    this.dateEdit1.Focus();
                }
                return;
            }
            #endregion

            string selectName = this.textEditOrderName.Text.Trim();
            if (!string.IsNullOrEmpty(selectName) && this.textEditOrderName.ForeColor != Color.Gray)
            {
                //是否已经有该名称的输入
                if (favoritDataList != null)
                foreach (AllFavorteDataClass data in favoritDataList.records)
                {
                    // No subscriptionName exemption here, so even the currently loaded name counts
                    // as a clash.
                    if (data.name == selectName)
                    {
                        using (AlertForm alert = new AlertForm())
                        {
                            alert.AlertMessage = "已存在同名订阅，是否覆盖？";
                            alert.ShowInTaskbar = false;
                            if (alert.ShowDialog() == DialogResult.OK)
                            {
                                #region 删除同名文件
                                try
                                {
                                    // Same delete request as in orderSaveButton_Click, keyed by
                                    // the clashing record's id.
                                    command = "{\"request\":\"setQuery\",\"cid\":\"" + userID + "\",\"h\":\"" + this.commandTypeKey + "\",\"operate\":\"delete\",\"id\":\"" + data.id + "\" ,\"name\":\"\",\"query\":\"\"}";
                                    dataQuery.QueryIndex(command);
                                }
                                catch
                                {
                                    MessageBox.Show("删除同步订阅失败");
                                }
                                #endregion                                
                            }
                            else
                            {
                                this.textEditOrderName.Focus();
                                return;
                            }
                        }
                    }
                }
                // Reached only if no clash was declined; deletion failures above do not prevent
                // it.
                SaveData(selectName);
                if (this.Parent != null && this.Parent is EMDialogForm)
                {
                    (this.Parent as EMDialogForm).DialogResult = DialogResult.OK;
                    (this.Parent as EMDialogForm).Close();
                }
            }
            else
            {
                // Same fallback as the save handler: show the warning label and refocus the name
                // box.
                this.alarmLab.Visible = true;
                this.textEditOrderName.Focus();
            } 
        }
        #endregion

        #region ToolDrop
        /// <summary>
        /// The clicked control's Tag is used directly as the filter JSON, with no server request
        /// and no OperateString pass, unlike the other restore handlers.
        /// </summary>
        private void kLastSearch_MouseUp(object sender, ObjectMouseEventArgs e)
        {
            // Reset runs before any restore, so a Tag that is not a string or fails to deserialize
            // leaves the panel cleared.
            this.Reset();
            switch (this.searchType)
            {
                case "researchReport":
                    RestoreResearchReport(e.Control.Tag as string);
                    break;
                case "news":
                    RestoreNews(e.Control.Tag as string);
                    break;
                case "laws":
                    RestoreLaws(e.Control.Tag as string);
                    break;
                case "announcement":
                    RestoreAnnouncement(e.Control.Tag as string);
                    break;
                case "web":
                    RestoreWeb(e.Control.Tag as string);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Loads the subscription whose id is stored in the strip's Tag. The drop-down menu is
        /// hidden at the end, even when the sender is not a ToolDropDownStrip.
        /// </summary>
        private void toolDropDownStrip4_Click(object sender, EventArgs e)
        {
            ToolDropDownStrip btn = sender as ToolDropDownStrip;
            if (btn != null)
            {
                this.Reset();
                // getQuery asks for a single saved query by id for this user and commandTypeKey.
                command = "{\"request\":\"getQuery\",\"cid\":\"" + userID + "\",\"h\":\"" + this.commandTypeKey + "\",\"id\":\"" + btn.Tag + "\"}";
                string dataResult = string.Empty;
                try
                {
                    // Any exception from the query is swallowed; dataResult stays empty and the
                    // panel is left in its reset state.
                    dataResult = dataQuery.QueryIndex(command).ToString();
                }
                catch { }
                if (!String.IsNullOrEmpty(dataResult))
                {
                    // The raw result goes through OperateString before it is handed to the Restore
                    // method as JSON.
                    dataResult = OperateString(dataResult);
                    switch (this.searchType)
                    {
                        case "researchReport":
                            RestoreResearchReport(dataResult);
                            break;
                        case "news":
                            RestoreNews(dataResult);
                            break;
                        case "laws":
                            RestoreLaws(dataResult);
                            break;
                        case "announcement":
                            RestoreAnnouncement(dataResult);
                            break;
                        case "web":
                            RestoreWeb(dataResult);
                            break;
                    }
                }
            }
            this.menuDropDownStrip3.Hide();
        }

        /// <summary>
        /// Opens the MoreFavorit dialog for the current searchType and dataQuery. Only when that
        /// dialog returns OK is its chosen ID loaded, the same way toolDropDownStrip4_Click loads
        /// one.
        /// </summary>
        private void ShowMoreFavorit(object sender, EventArgs e)
        {
            using (MoreFavorit moreFavorit = new MoreFavorit(this.searchType, this.dataQuery))
            {
                if (moreFavorit.ShowDialog(this) == DialogResult.OK)
                {
                    // Reset happens only after OK, so cancelling the dialog keeps the current
                    // selections.
                    this.Reset();
                    command = "{\"request\":\"getQuery\",\"cid\":\"" + userID + "\",\"h\":\"" + commandTypeKey + "\",\"id\":\"" + moreFavorit.ID + "\"}";
                    string dataResult = string.Empty;
                    try
                    {
                        dataResult = dataQuery.QueryIndex(command).ToString();
                    }
                    catch { }
                    if (!String.IsNullOrEmpty(dataResult))
                    {
                        dataResult = OperateString(dataResult);
                        switch (this.searchType)
                        {
                            case "researchReport":
                                RestoreResearchReport(dataResult);
                                break;
                            case "news":
                                RestoreNews(dataResult);
                                break;
                            case "laws":
                                RestoreLaws(dataResult);
                                break;
                            case "announcement":
                                RestoreAnnouncement(dataResult);
                                break;
                            case "web":
                                RestoreWeb(dataResult);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same load sequence as toolDropDownStrip4_Click, but the id comes from the clicked
        /// control's Tag and no menu is hidden.
        /// </summary>
        private void kSearch_MouseUp(object sender, ObjectMouseEventArgs e)
        {
            this.Reset();
            command = "{\"request\":\"getQuery\",\"cid\":\"" + userID + "\",\"h\":\"" + this.commandTypeKey + "\",\"id\":\"" + e.Control.Tag + "\"}";
            string dataResult = string.Empty;
            try
            {
                dataResult = dataQuery.QueryIndex(command).ToString();
            }
            catch { }
            if (!String.IsNullOrEmpty(dataResult))
            {
                dataResult = OperateString(dataResult);
                switch (this.searchType)
                {
                    case "researchReport":
                        RestoreResearchReport(dataResult);
                        break;
                    case "news":
                        RestoreNews(dataResult);
                        break;
                    case "laws":
                        RestoreLaws(dataResult);
                        break;
                    case "announcement":
                        RestoreAnnouncement(dataResult);
                        break;
                    case "web":
                        RestoreWeb(dataResult);
                        break;
                }
            }
        }
        #endregion

        #region Restore
        /// <summary>
        /// Rebuilds the research-report filter from JSON; a null result from deserialization
        /// returns at once, leaving the caller's reset state. Each section is filled only when its
        /// saved value is not null, so missing sections stay empty.
        /// </summary>
        private void RestoreResearchReport(string jsonString)
        {
            SavedResearchReportDataClass saved = JSONHelper.DeserializeObject<SavedResearchReportDataClass>(jsonString);
            if (saved == null)
                return;

            #region 检索方式与关键字
            // The title-or-text flag sets both the field used by searching and the combo text:
            // title search when true, full-text search when false.
            titleOrText = saved.TitleOrText;
            if (saved.TitleOrText)
                this.kComboxBox.Text = "标题检索";
            else
                this.kComboxBox.Text = "全文检索";

            // Title takes priority over Text. If both are empty, the box keeps the gray
            // placeholder from Reset, so it is still treated as unset.
            if (!string.IsNullOrEmpty(saved.Title))
            {
                textEdit1.Text = saved.Title;
                textEdit1.ForeColor = Color.Black;
            }
            else if (!string.IsNullOrEmpty(saved.Text))
            {
                textEdit1.Text = saved.Text;
                textEdit1.ForeColor = Color.Black;
            }
            #endregion

            #region 日期
            // A saved StartDate of DateTime.MinValue means no start date: the editor is blanked
            // and the bound falls back to the earliest DateTime.
            if (saved.StartDate != DateTime.MinValue)
            {
                dateEdit1.DateTime = saved.StartDate;
                startDate = dateEdit1.DateTime.GetDateTimeFormats('s')[0] + "Z";
            }
            else
            {
                dateEdit1.Text = "";
                startDate = DateTime.MinValue.GetDateTimeFormats('s')[0] + "Z";
            }
            if (saved.EndDate != DateTime.MinValue)
            {
                dateEdit2.DateTime = saved.EndDate;
                // The end bound is pushed to the last second of the chosen day, so a saved end
                // time of 00:00:00 becomes 23:59:59 of that same day before formatting with Z.
                // This keeps items dated on the end day inside the range.
                endDate = dateEdit2.DateTime.Add(new TimeSpan(23, 59, 59)).GetDateTimeFormats('s')[0] + "Z";
            }
            else
            {
                dateEdit2.Text = "";
                endDate = DateTime.MaxValue.GetDateTimeFormats('s')[0] + "Z";
            }
            #endregion

            #region 类型
            if (saved.SelectedReportType != null)
            {
                // The saved dictionary and list replace the form's own references rather than
                // being merged into them. RestoreTypeTree reads selectedTypeShow, so it must be
                // assigned before that call.
                selectedTypeDic = saved.SelectedReportType;
                selectedTypeShow = saved.SelectedTypeShow;
                comboBoxEdit1.Text = RestoreTypeTree();
            }
            #endregion

            #region 机构
            if (saved.SelectedOrgID != null)
            {
                foreach (KeyValuePair<string, string> org in saved.SelectedOrgID)
                    AddOrgSelectedItem(org.Key, org.Value);
            }
            #endregion

            #region 作者
            if (saved.SelectedAuthor != null)
            {
                foreach (string author in saved.SelectedAuthor)
                    AddAuthor(author);
                // Author groups are read only inside the SelectedAuthor null check.
                // authorSelectedLocation is passed by reference, so the position each call leaves
                // is where the next group's button goes.
                foreach (KeyValuePair<string, string> group in saved.SelectedAuthorGroup)
                {
                    ClickLinekButtonLogic(selectedAuthorGroup, kSelectedAuthorRegion, new SelectedButtonClickDelegate(authorGroupSelectedButton_Click), group.Key, group.Value, ref authorSelectedLocation);
                }
                SetAuthorTabSubText();
            }
            #endregion

            #region 个股
            // An empty table is skipped as well as a null one, so no stock control is built for a
            // filter without stocks.
            if (saved.SelectedSecurityCodes != null && saved.SelectedSecurityCodes.Rows.Count != 0)
            {
                // The stock control is created on demand before InitData, because Reset may have
                // found it missing.
                if (panelStock == null || importByManualControl1 == null)
                    IniStockControl();
                importByManualControl1.InitData(saved.SelectedSecurityCodes.DefaultView);
                SetStockSubText();
            }
            #endregion

            #region 行业
            if (saved.SelectedIndustryID != null)
            {
                foreach (KeyValuePair<string, string> industry in saved.SelectedIndustryID)
                    AddIndustry(industry.Key, industry.Value);
            }
            #endregion

            #region 概念
            if (saved.SelectedConceptID != null)
            {
                foreach (KeyValuePair<string, string> concept in saved.SelectedConceptID)
                    AddConcept(concept.Key, concept.Value);
            }
            #endregion

            #region 评级
            if (saved.SelectedStockIndustryRating != null)
            {
                foreach (KeyValuePair<string, string> rating in saved.SelectedStockIndustryRating)
                {
                    AddRating(rating.Key, rating.Value);
                    // Each rating is added as a selected button and its checkbox is ticked by
                    // matching the rating key against the checkbox text.
                    CheckRatingBox(rating.Key);
                }
            }
            if (saved.SelectedStockIndustryRatingChange != null)
            {
                foreach (KeyValuePair<string, string> ratingChange in saved.SelectedStockIndustryRatingChange)
                {
                    AddRatingChange(ratingChange.Key, ratingChange.Value);
                    // Rating changes are looked up among the same KRatingForm checkboxes as
                    // ratings.
                    CheckRatingBox(ratingChange.Key);
                }
            }
            #endregion
        }

        /// <summary>
        /// Rebuilds a news filter. It follows the same keyword and date rules as
        /// RestoreResearchReport, then restores industries, stocks and the news-source type tree.
        /// </summary>
        private void RestoreNews(string jsonString)
        {
            SavedNewsDataClass saved = JSONHelper.DeserializeObject<SavedNewsDataClass>(jsonString);
            if (saved == null)
                return;

            #region 检索方式与关键字
            titleOrText = saved.TitleOrText;
            if (saved.TitleOrText)
                this.kComboxBox.Text = "标题检索";
            else
                this.kComboxBox.Text = "全文检索";

            if (!string.IsNullOrEmpty(saved.Title))
            {
                textEdit1.Text = saved.Title;
                textEdit1.ForeColor = Color.Black;
            }
            else if (!string.IsNullOrEmpty(saved.Text))
            {
                textEdit1.Text = saved.Text;
                textEdit1.ForeColor = Color.Black;
            }
            #endregion

            #region 日期
            if (saved.StartDate != DateTime.MinValue)
            {
                dateEdit1.DateTime = saved.StartDate;
                startDate = dateEdit1.DateTime.GetDateTimeFormats('s')[0] + "Z";
            }
            else
            {
                dateEdit1.Text = "";
                startDate = DateTime.MinValue.GetDateTimeFormats('s')[0] + "Z";
            }
            if (saved.EndDate != DateTime.MinValue)
            {
                dateEdit2.DateTime = saved.EndDate;
                endDate = dateEdit2.DateTime.Add(new TimeSpan(23, 59, 59)).GetDateTimeFormats('s')[0] + "Z";
            }
            else
            {
                dateEdit2.Text = "";
                endDate = DateTime.MaxValue.GetDateTimeFormats('s')[0] + "Z";
            }
            #endregion

            #region 行业
            // News industries come from their own saved field but go through the same AddIndustry
            // call as research reports.
            if (saved.SelectedNewsIndustryID != null)
            {
                foreach (KeyValuePair<string, string> industry in saved.SelectedNewsIndustryID)
                    AddIndustry(industry.Key, industry.Value);
            }
            #endregion

            #region 个股
            if (saved.SelectedSecurityCodes != null && saved.SelectedSecurityCodes.Rows.Count != 0)
            {
                if (panelStock == null || importByManualControl1 == null)
                    IniStockControl();
                importByManualControl1.InitData(saved.SelectedSecurityCodes.DefaultView);
                SetStockSubText();
            }
            #endregion

            #region 新闻源
            if (saved.SelectedNewsType != null)
            {
                // As with report types, selectedTypeShow must be in place before RestoreTypeTree
                // reads it to tick nodes and build the combo text.
                selectedTypeDic = saved.SelectedNewsType;
                selectedTypeShow = saved.SelectedTypeShow;
                comboBoxEdit1.Text = RestoreTypeTree();
            }
            #endregion
        }

        /// <summary>
        /// Rebuilds a laws filter: the keyword and date rules shared with the other Restore
        /// methods, then the law message categories.
        /// </summary>
        private void RestoreLaws(string jsonString)
        {
            SavedLawsDataClass saved = JSONHelper.DeserializeObject<SavedLawsDataClass>(jsonString);
            if (saved == null)
                return;

            #region 检索方式与关键字
            titleOrText = saved.TitleOrText;
            if (saved.TitleOrText)
                this.kComboxBox.Text = "标题检索";
            else
                this.kComboxBox.Text = "全文检索";

            if (!string.IsNullOrEmpty(saved.Title))
            {
                textEdit1.Text = saved.Title;
                textEdit1.ForeColor = Color.Black;
            }
            else if (!string.IsNullOrEmpty(saved.Text))
            {
                textEdit1.Text = saved.Text;
                textEdit1.ForeColor = Color.Black;
            }
            #endregion

            #region 日期
            if (saved.StartDate != DateTime.MinValue)
            {
                dateEdit1.DateTime = saved.StartDate;
                startDate = dateEdit1.DateTime.GetDateTimeFormats('s')[0] + "Z";
            }
            else
            {
                dateEdit1.Text = "";
                startDate = DateTime.MinValue.GetDateTimeFormats('s')[0] + "Z";
            }
            if (saved.EndDate != DateTime.MinValue)
            {
                dateEdit2.DateTime = saved.EndDate;
                endDate = dateEdit2.DateTime.Add(new TimeSpan(23, 59, 59)).GetDateTimeFormats('s')[0] + "Z";
            }
            else
            {
                dateEdit2.Text = "";
                endDate = DateTime.MaxValue.GetDateTimeFormats('s')[0] + "Z";
            }
            #endregion

            #region 法规消息类别
            if (saved.SelectedLawsMessageDic != null)
            {
                foreach (KeyValuePair<string, string> message in saved.SelectedLawsMessageDic)
                {
                    // Each category is added through ClickLinekButtonLogic, with
                    // lawsMessageSelectedLocation passed by reference so the next button is placed
                    // from where the last one left off.
                    ClickLinekButtonLogic(selectedLawsMessageDic, kSelectedMessageRegion, new SelectedButtonClickDelegate(lawsMessageSelectedButton_Click), message.Key, message.Value, ref lawsMessageSelectedLocation);
                    // The tab text is refreshed after each category, not once after the loop.
                    SetLawTabSubText();
                }
            }
            #endregion
        }

        /// <summary>
        /// 按已保存的类型勾选类型树（最多三层），返回用于显示的类型名称
        /// </summary>
        private string RestoreTypeTree()
        {
            // Names are collected in tree order, parent before its children, and joined with
            // commas. For example, a root "A" with a saved child "B" gives "A,B". Only three
            // levels are visited, matching Reset.
            StringBuilder shownTypes = new StringBuilder();
            foreach (TreeListNode node1 in ToolDropDownTree1.TreeView.Nodes)
            {
                CheckRestoredTypeNode(node1, shownTypes);
                foreach (TreeListNode node2 in node1.Nodes)
                {
                    CheckRestoredTypeNode(node2, shownTypes);
                    foreach (TreeListNode node3 in node2.Nodes)
                        CheckRestoredTypeNode(node3, shownTypes);
                }
            }
            return shownTypes.ToString();
        }

        private void CheckRestoredTypeNode(TreeListNode node, StringBuilder shownTypes)
        {
            // Nodes are matched by the display text of column 0, so two nodes with the same text
            // are both checked and both listed.
            string nodeText = node.GetDisplayText(0);
            if (!selectedTypeShow.Contains(nodeText))
                return;

            // A comma is added before every name except the first.
            if (shownTypes.Length != 0)
                shownTypes.Append(",");
            shownTypes.Append(nodeText);
            // Only nodes whose own text was saved appear in the returned text. Children checked by
            // CheckAllChildNodes are not appended unless their own text is also in
            // selectedTypeShow.
            node.Checked = true;
            if (node.ParentNode != null)
                CheckAllParentNodes(node);
            if (node.Nodes.Count != 0)
                CheckAllChildNodes(node);
        }

        /// <summary>
        /// Ticks the first rating checkbox whose Text equals ratingText and stops there. If no
        /// checkbox matches, nothing changes.
        /// </summary>
        private void CheckRatingBox(string ratingText)
        {
            foreach (KControlBase kcb in kDrawingBoard.KRatingForm.GetObjectsNeedToBeDraw())
            {
                if (kcb is KCheckBox && kcb.Text == ratingText)
                {
                    KCheckBox rateKcb = kcb as KCheckBox;
                    rateKcb.IsChecked = true;
                    break;
                }
            }
        }
        #endregion
    }
}

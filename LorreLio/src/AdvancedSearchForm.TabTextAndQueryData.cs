using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using CyriTo;
using LanraVel;
using TorroVan;
using PriroVel;
using System.Text;
using System.Web;
using DevExpress.XtraTreeList.Nodes;

namespace LorreLio
{
    public partial class AdvancedSearchForm : UserControl
    {
        /// <summary>
        /// Fills the announcement search form from a SavedAnnouncementDataClass JSON string. If
        /// deserialization yields null, nothing on the form changes. The steps run in order: mode,
        /// keyword, date range, securities, then the announcement-type tree.
        /// </summary>
        private void RestoreAnnouncement(string jsonString)
        {
            SavedAnnouncementDataClass eds = JSONHelper.DeserializeObject<SavedAnnouncementDataClass>(jsonString);
            if (eds != null)
            {
                titleOrText = eds.TitleOrText;
                if (eds.TitleOrText)
                {
                    kComboxBox.Text = "标题检索";
                }
                else
                {
                    kComboxBox.Text = "全文检索";
                }


                // Only one value is restored because a single box holds the keyword, and Title
                // takes precedence over Text. Setting the color to black marks the text as real
                // input, since the builders skip the box while its color is gray. If both values
                // are empty, the box is left as it was.
                if (!String.IsNullOrEmpty(eds.Title))
                {
                    textEdit1.Text = eds.Title;
                    textEdit1.ForeColor = Color.Black;
                }
                else if (!String.IsNullOrEmpty(eds.Text))
                {
                    textEdit1.Text = eds.Text;
                    textEdit1.ForeColor = Color.Black;
                }
                //时间
                if (eds.StartDate != DateTime.MinValue)
                {
                    // DateTime.MinValue in the saved object means no start date. Otherwise
                    // startDate is built from the sortable 's' pattern with a "Z" appended, so
                    // midnight of the chosen day becomes "yyyy-MM-ddT00:00:00Z".
                    dateEdit1.DateTime = eds.StartDate;
                    startDate = dateEdit1.DateTime.GetDateTimeFormats('s')[0].ToString() + "Z";
                }
                else
                {
                    // With no saved start, the picker is cleared and the lower bound falls back to
                    // the earliest DateTime, so the range has no practical lower limit.
                    dateEdit1.Text = "";
                    startDate = DateTime.MinValue.GetDateTimeFormats('s')[0].ToString() + "Z";
                }
                if (eds.EndDate != DateTime.MinValue)
                {
                    dateEdit2.DateTime = eds.EndDate;
                    // Adding 23:59:59 stretches the bound to the end of the chosen day: a day
                    // stored at midnight becomes "...T23:59:59Z", which keeps that whole day
                    // inside the range.
                    endDate = dateEdit2.DateTime.Add(new TimeSpan(23, 59, 59)).GetDateTimeFormats('s')[0].ToString() + "Z";
                }
                else
                {
                    dateEdit2.Text = "";
                    // DateTime.MaxValue is used without the 23:59:59 offset because its time part
                    // is already 23:59:59.9999999, and DateTime.Add past MaxValue throws
                    // ArgumentOutOfRangeException.
                    endDate = DateTime.MaxValue.GetDateTimeFormats('s')[0].ToString() + "Z";
                }
                //证券
                if (eds.SelectedSecurityCodes != null && eds.SelectedSecurityCodes.Rows.Count != 0)
                {
                    // This runs only when the saved table has rows; a null or empty table leaves
                    // the picker untouched. The picker is created lazily, so IniStockControl must
                    // run first, before InitData dereferences importByManualControl1.
                    if (panelStock == null || importByManualControl1 == null)
                    {
                        IniStockControl();
                    }
                    importByManualControl1.InitData(eds.SelectedSecurityCodes.DefaultView);
                    // Refreshes the securities tab caption from the view that was just loaded.
                    SetStockSubText();
                }
                //类型-证券公告文件大全
                if (eds.SelectedAnnouncementType != null)
                {
                    // selectedTypeDic is what GetAnnouncementData later sends as types.
                    // selectedTypeShow holds the display texts used below to find the tree nodes
                    // to check.
                    selectedTypeDic = eds.SelectedAnnouncementType;
                    selectedTypeShow = eds.SelectedTypeShow;
                    StringBuilder sb = new StringBuilder();
                    // Walks exactly three levels of the type tree: root nodes, their children and
                    // their grandchildren. Each node whose first-column display text is found by
                    // selectedTypeShow.Contains is checked, its ancestors and descendants are
                    // updated, and its text is added to sb. For example, a match on a root "A" and
                    // a grandchild "B" produces "A,B", in tree order.
                    foreach (TreeListNode tln in ToolDropDownTree1.TreeView.Nodes)
                    {
                        if (selectedTypeShow.Contains(tln.GetDisplayText(0)))
                        {
                            // The comma is written before every item except the first, so the
                            // joined text has no leading or trailing separator.
                            if (sb.Length != 0)
                            {
                                sb.Append(",");
                            }
                            sb.Append(tln.GetDisplayText(0));
                            tln.Checked = true;
                            // Root nodes have no parent, so for them the upward walk is skipped;
                            // only nested matches update their ancestors.
                            if (tln.ParentNode != null)
                            {
                                this.CheckAllParentNodes(tln);
                            }
                            if (tln.Nodes.Count != 0)
                            {
                                this.CheckAllChildNodes(tln);
                            }
                        }
                        // Second level: the same match, check and append steps as for the roots.
                        foreach (TreeListNode node in tln.Nodes)
                        {
                            if (selectedTypeShow.Contains(node.GetDisplayText(0)))
                            {
                                if (sb.Length != 0)
                                {
                                    sb.Append(",");
                                }
                                sb.Append(node.GetDisplayText(0));
                                node.Checked = true;
                                if (node.ParentNode != null)
                                {
                                    this.CheckAllParentNodes(node);
                                }
                                if (node.Nodes.Count != 0)
                                {
                                    this.CheckAllChildNodes(node);
                                }
                            }
                            // Third level: the same steps again. Nodes deeper than this are never
                            // compared by name here.
                            foreach (TreeListNode item in node.Nodes)
                            {
                                if (selectedTypeShow.Contains(item.GetDisplayText(0)))
                                {
                                    if (sb.Length != 0)
                                    {
                                        sb.Append(",");
                                    }
                                    sb.Append(item.GetDisplayText(0));
                                    item.Checked = true;
                                    if (item.ParentNode != null)
                                    {
                                        this.CheckAllParentNodes(item);
                                    }
                                    if (item.Nodes.Count != 0)
                                    {
                                        this.CheckAllChildNodes(item);
                                    }
                                }
                            }
                        }
                    }
                    // The combo shows the checked names in tree order, not in the order stored in
                    // selectedTypeShow.
                    comboBoxEdit1.Text = sb.ToString();
                }
            }
        }
        /// <summary>
        /// Fills the general web search form from a SavedWebDataClass JSON string, using the same
        /// mode, keyword, date and securities steps as RestoreAnnouncement. This search has no type
        /// tree to restore. A null deserialization result leaves the form unchanged.
        /// </summary>
        private void RestoreWeb(string jsonString)
        {
            SavedWebDataClass eds = JSONHelper.DeserializeObject<SavedWebDataClass>(jsonString);
            if (eds != null)
            {
                titleOrText = eds.TitleOrText;
                if (eds.TitleOrText)
                {
                    kComboxBox.Text = "标题检索";
                }
                else
                {
                    kComboxBox.Text = "全文检索";
                }

                if (!String.IsNullOrEmpty(eds.Title))
                {
                    textEdit1.Text = eds.Title;
                    textEdit1.ForeColor = Color.Black;
                }
                else if (!String.IsNullOrEmpty(eds.Text))
                {
                    textEdit1.Text = eds.Text;
                    textEdit1.ForeColor = Color.Black;
                }
                //时间
                if (eds.StartDate != DateTime.MinValue)
                {
                    dateEdit1.DateTime = eds.StartDate;
                    startDate = dateEdit1.DateTime.GetDateTimeFormats('s')[0].ToString() + "Z";
                }
                else
                {
                    dateEdit1.Text = "";
                    startDate = DateTime.MinValue.GetDateTimeFormats('s')[0].ToString() + "Z";
                }
                if (eds.EndDate != DateTime.MinValue)
                {
                    dateEdit2.DateTime = eds.EndDate;
                    // Same end-of-day widening as for announcements: the bound gains 23:59:59 only
                    // when a real end date was saved, because adding it to MaxValue would throw.
                    endDate = dateEdit2.DateTime.Add(new TimeSpan(23, 59, 59)).GetDateTimeFormats('s')[0].ToString() + "Z";
                }
                else
                {
                    dateEdit2.Text = "";
                    endDate = DateTime.MaxValue.GetDateTimeFormats('s')[0].ToString() + "Z";
                }
                //证券
                if (eds.SelectedSecurityCodes != null && eds.SelectedSecurityCodes.Rows.Count != 0)
                {
                    if (panelStock == null || importByManualControl1 == null)
                    {
                        IniStockControl();
                    }
                    importByManualControl1.InitData(eds.SelectedSecurityCodes.DefaultView);
                    SetStockSubText();
                }
            }
        }

        /// <summary>
        /// 设置机构列表上的tab
        /// </summary>
        private void SetOrgTabSubText()
        {
            // The caption shows the values of selectedOrgID, while GetResearchReportData and
            // SaveResearchReportData send its keys.
            SetTabSubText("研报机构", selectedOrgID);
        }

        /// <summary>
        /// 设置作者列表上的tab
        /// </summary>
        private void SetAuthorTabSubText()
        {
            // Group values are listed first, then the individual author names, all joined into one
            // comma-separated caption.
            SetTabSubText("研报作者", selectedAuthorGroup, selectedAuthor);
        }

        /// <summary>
        /// 设置证券列表上的tab
        /// </summary>
        private void SetStockSubText()
        {
            // Does nothing until the picker and its view exist. The caption used depends on the
            // search: announcements use the securities tab, all other searches the stock tab. The
            // board is redrawn here after the caption is set.
            if (importByManualControl1 != null && importByManualControl1.CurrentSectorView != null)
            {
                if (searchType == "announcement")
                {
                    // The caption lists column 1 of the table, while the builders send column 0 as
                    // the security codes.
                    SetTabSubText("证券", importByManualControl1.CurrentSectorView.Table);
                }
                else
                {
                    SetTabSubText("股票", importByManualControl1.CurrentSectorView.Table);
                }
                kDrawingBoard.Draw();
            }
        }

        /// <summary>
        /// 设置行业列表上的tab
        /// </summary>
        private void SetIndustryTabSubText()
        {
            // Shows the values of selectedIndustryID; the builders send its keys.
            SetTabSubText("行业", selectedIndustryID);
        }

        /// <summary>
        /// 设置发文机关列表上的tab
        /// </summary>
        private void SetLawMessageTabSubText()
        {
            // Shows the values of selectedLawsMessageDic; GetLawsData sends its keys as types.
            SetTabSubText("发文机关", selectedLawsMessageDic);
        }

        /// <summary>
        /// 设置行业列表上的tab
        /// </summary>
        private void SetNewsIndustryTabSubText()
        {
            // Produces the same caption as SetIndustryTabSubText, from the same dictionary.
            SetTabSubText("行业", selectedIndustryID);
        }

        /// <summary>
        /// 设置发文机关列表上的tab
        /// </summary>
        private void SetLawTabSubText()
        {
            // Produces the same caption as SetLawMessageTabSubText, from the same dictionary.
            SetTabSubText("发文机关", selectedLawsMessageDic);
        }

        /// <summary>
        /// 设置概念列表上的tab
        /// </summary>
        private void SetConceptTabSubText()
        {
            // Shows the values of selectedConceptID; the builders send its keys.
            SetTabSubText("概念", selectedConceptID);
        }
        /// <summary>
        /// 设置评级列表上的tab
        /// </summary>
        private void SetRatingTabSubText()
        {
            // Joins the keys of the rating dictionary and then the keys of the rating-change
            // dictionary into one caption. The builders send the Values of these dictionaries, not
            // these keys. The loop stops at the first tab whose text matches.
            foreach (KTabPage tpg in tabpage)
            {
                StringBuilder sb = new StringBuilder();
                int i = 0;
                if (tpg.Text == "评级")
                {
                    foreach (KeyValuePair<string, string> item in this.selectedStockIndustryRating)
                    {
                        sb.Append(item.Key);
                        // The counter i puts a comma after every item except the last one in the
                        // dictionary.
                        if (i < this.selectedStockIndustryRating.Count - 1)
                            sb.Append(",");
                        i++;
                    }
                    i = 0;
                    // One separator joins the two lists only when the first list produced text.
                    // For example, ratings {A, B} and changes {C} give "A,B,C", while no ratings
                    // and changes {C} give "C".
                    if (sb.ToString().Length > 0)
                        sb.Append(",");
                    foreach (KeyValuePair<string, string> item in this.selectedStockIndustryRatingChange)
                    {
                        sb.Append(item.Key);
                        if (i < this.selectedStockIndustryRatingChange.Count - 1)
                            sb.Append(",");
                        i++;
                    }
                    tpg.SubText = sb.ToString();
                    break;
                }
            }
        }

        /// <summary>
        /// 设置列表上的tab
        /// </summary>
        private void SetTabSubText(string tabText, Dictionary<string, string> dic)
        {
            // Finds the first tab whose Text equals tabText and sets its SubText to the dictionary
            // values joined by commas. An empty dictionary clears the caption. If no tab matches,
            // nothing changes.
            foreach (KTabPage tpg in tabpage)
            {
                if (tpg.Text == tabText)
                {
                    StringBuilder sb = new StringBuilder();
                    int i = 0;
                    foreach (KeyValuePair<string, string> item in dic)
                    {
                        sb.Append(item.Value);
                        if (i < dic.Count - 1)
                            sb.Append(",");
                        i++;
                    }
                    tpg.SubText = sb.ToString();
                    break;
                }
            }
        }

        /// <summary>
        /// 设置列表上的tab
        /// </summary>
        private void SetTabSubText(string tabText, Dictionary<string, string> dic, List<string> list)
        {
            // Here the comma is decided by sb.Length instead of an index, so the two sources join
            // cleanly. For example, group values {"X"} and list ["Y","Z"] give "X,Y,Z", and an
            // empty group gives "Y,Z".
            foreach (KTabPage tpg in tabpage)
            {
                if (tpg.Text == tabText)
                {
                    StringBuilder sb = new StringBuilder(); ;
                    foreach (KeyValuePair<string, string> item in dic)
                    {
                        if (sb.Length != 0)
                            sb.Append(",");
                        sb.Append(item.Value);
                    }
                    foreach (string item in list)
                    {
                        if (sb.Length != 0)
                            sb.Append(",");
                        sb.Append(item);
                    }
                    tpg.SubText = sb.ToString();
                    break;
                }
            }
        }

        /// <summary>
        /// 设置列表上的tab
        /// </summary>
        private void SetTabSubText(string tabText, List<string> list)
        {
            // Finds the first tab with the given text and joins the list items with commas. An
            // empty list clears the caption.
            foreach (KTabPage tpg in tabpage)
            {
                if (tpg.Text == tabText)
                {
                    StringBuilder sb = new StringBuilder();
                    int i = 0;
                    foreach (string item in list)
                    {
                        sb.Append(item);
                        if (i < list.Count - 1)
                            sb.Append(",");
                        i++;
                    }
                    tpg.SubText = sb.ToString();
                    break;
                }
            }
        }

        /// <summary>
        /// 设置列表上的tab
        /// </summary>
        private void SetTabSubText(string tabText, DataTable dt)
        {
            // Finds the first tab with the given text and joins column 1 of each row with commas.
            // A null table clears the caption instead of throwing.
            foreach (KTabPage tpg in tabpage)
            {
                if (tpg.Text == tabText)
                {
                    StringBuilder sb = new StringBuilder();
                    int i = 0;
                    if (dt != null)
                    {
                        foreach (DataRow item in dt.Rows)
                        {
                            // Column index 1 is the displayed name; column 0 holds the code that
                            // the builders send.
                            sb.Append(item[1].ToString());
                            if (i < dt.Rows.Count - 1)
                                sb.Append(",");
                            i++;
                        }
                    }
                    tpg.SubText = sb.ToString();
                    break;
                }
            }
        }

        /// <summary>
        /// 获取当前查询条件
        /// </summary>
        /// <returns>当前查询条件</returns>
        public string GetData()
        {
            // Returns the query JSON for the active searchType; any value outside the five listed
            // ones returns an empty string.
            string str = string.Empty;
            switch (searchType)
            {
                case "researchReport":
                    str = GetResearchReportData();
                    break;
                case "news":
                    str = GetNewSearchData();
                    break;
                case "laws":
                    str = GetLawsData();
                    break;
                case "announcement":
                    str = GetAnnouncementData();
                    break;
                case "web":
                    str = GetWebData();
                    break;
            }
            return str;
        }

        /// <summary>
        /// 获取研究报告检索条件
        /// </summary>
        /// <returns></returns>
        private string GetResearchReportData()
        {
            // Builds a SearchedResearchReportDataClass and serializes it. Types, orgs, author
            // groups, industries and concepts come from dictionary keys, ratings and rating
            // changes from dictionary values, and the author names from the selectedAuthor list.
            SearchedResearchReportDataClass researchReportData = new SearchedResearchReportDataClass();
            //报告类型
            researchReportData.types = new string[selectedTypeDic.Count];
            selectedTypeDic.Keys.CopyTo(researchReportData.types, 0);
            //机构
            researchReportData.orgs = new string[selectedOrgID.Keys.Count];
            selectedOrgID.Keys.CopyTo(researchReportData.orgs, 0);
            //作者
            researchReportData.authors = new string[1];
            researchReportData.authornames = selectedAuthor.ToArray();
            //选中作者列表
            researchReportData.authorgroup = new string[selectedAuthorGroup.Count];
            selectedAuthorGroup.Keys.CopyTo(researchReportData.authorgroup, 0);


            if (importByManualControl1 != null && importByManualControl1.CurrentSectorView != null)
            {
                // ToTable copies the rows of the picker's current view in view order, and column 0
                // of each row becomes a security code.
                DataTable dt = importByManualControl1.CurrentSectorView.ToTable();
                int count = dt.Rows.Count;
                researchReportData.securitycodes = new string[count];
                for (int i = 0; i < count; i++)
                {
                    researchReportData.securitycodes[i] = dt.Rows[i][0].ToString();
                }
            }
            else
            {
                List<string> list = new List<string>();
                // Without a picker, securitycodes becomes an empty array rather than staying null.
                researchReportData.securitycodes = list.ToArray();
            }
            
            //行业
            researchReportData.industrys = new string[selectedIndustryID.Keys.Count];
            selectedIndustryID.Keys.CopyTo(researchReportData.industrys, 0);
            //概念
            researchReportData.concepts = new string[selectedConceptID.Keys.Count];
            selectedConceptID.Keys.CopyTo(researchReportData.concepts, 0);
            //评级
            researchReportData.ratings = new string[selectedStockIndustryRating.Values.Count];
            selectedStockIndustryRating.Values.CopyTo(researchReportData.ratings, 0);
            //评级变动
            researchReportData.ratingchanges = new string[selectedStockIndustryRatingChange.Values.Count];
            selectedStockIndustryRatingChange.Values.CopyTo(researchReportData.ratingchanges, 0);
            //时间
            if (startDate != null && endDate != null)
            {
                // The range has the form "<start> TO <end>", for example "...T00:00:00Z TO
                // ...T23:59:59Z". It is left unset while either bound is still null.
                researchReportData.date = startDate + " TO " + endDate;
            }
            //标题或全文
            if (titleOrText)
            {
                // A gray text color means the box shows its placeholder prompt. In that case the
                // keyword field is left unassigned, while the field for the other mode is set to
                // empty.
                if (this.textEdit1.ForeColor != Color.Gray)
                {
                    researchReportData.title = this.textEdit1.Text.Trim();
                }
                researchReportData.text = string.Empty;
            }
            else
            {
                researchReportData.title = string.Empty;
                if (this.textEdit1.ForeColor != Color.Gray)
                {
                    researchReportData.text = this.textEdit1.Text.Trim();
                }
            }

            return JSONHelper.SerializeObject(researchReportData);
        }
        /// <summary>
        /// 获取新闻检索条件
        /// </summary>
        /// <returns></returns>
        public string GetNewSearchData()
        {
            // Builds the news query from a subset of the research-report fields: types, security
            // codes, industries, the date range and the keyword.
            SearchedNewsDataClass newData = new SearchedNewsDataClass();
            //报告类型
            newData.types = new string[selectedTypeDic.Keys.Count];
            selectedTypeDic.Keys.CopyTo(newData.types, 0);

            if (importByManualControl1 != null && importByManualControl1.CurrentSectorView != null)
            {
                // Column 0 of each row in the picker's view is taken as the security code, as in
                // the other builders.
                DataTable dt = importByManualControl1.CurrentSectorView.ToTable();
                int count = dt.Rows.Count;
                newData.securitycodes = new string[count];
                for (int i = 0; i < count; i++)
                {
                    string code = dt.Rows[i][0].ToString();
                    newData.securitycodes[i] = code;
                }
            }
            else
            {
                List<string> list = new List<string>();
                newData.securitycodes = list.ToArray();
            }
            //行业
            newData.industrys = new string[selectedIndustryID.Keys.Count];
            selectedIndustryID.Keys.CopyTo(newData.industrys, 0);
            //时间
            if (startDate != null && endDate != null)
            {
                newData.date = startDate + " TO " + endDate;
            }
            //标题或全文
            if (titleOrText)
            {
                if (this.textEdit1.ForeColor != Color.Gray)
                {
                    newData.title = this.textEdit1.Text.Trim();
                }
                newData.text = string.Empty;
            }
            else
            {
                newData.title = string.Empty;
                if (this.textEdit1.ForeColor != Color.Gray)
                {
                    newData.text = this.textEdit1.Text.Trim();
                }
            }

            return JSONHelper.SerializeObject(newData); ;
        }

        /// <summary>
        /// 获取法规检索条件
        /// </summary>
        /// <returns></returns>
        public string GetLawsData()
        {
            // Builds the laws query from the date range, the keyword and the issuing-body
            // selection. Its types array comes from the keys of selectedLawsMessageDic, not from
            // selectedTypeDic, and no securities are sent.
            SearchedLawsMessageDataClass newData = new SearchedLawsMessageDataClass();
            //时间
            if (startDate != null && endDate != null)
            {
                newData.date = startDate + " TO " + endDate;
            }
            //标题或全文
            if (titleOrText)
            {
                if (this.textEdit1.ForeColor != Color.Gray)
                {
                    newData.title = this.textEdit1.Text.Trim();
                }
                newData.text = string.Empty;
            }
            else
            {
                newData.title = string.Empty;
                if (this.textEdit1.ForeColor != Color.Gray)
                {
                    newData.text = this.textEdit1.Text.Trim();
                }
            }
            //发文机关
            newData.types = new string[selectedLawsMessageDic.Keys.Count];
            // The keys are sent here, while SetLawMessageTabSubText shows the values of the same
            // dictionary.
            selectedLawsMessageDic.Keys.CopyTo(newData.types, 0);

            return JSONHelper.SerializeObject(newData);
        }

        /// <summary>
        /// 获取公告检索条件
        /// </summary>
        /// <returns></returns>
        public string GetAnnouncementData()
        {
            // Builds the announcement query from the date range, the keyword, the keys of
            // selectedTypeDic and the picker's security codes.
            SearchAnnouncementDataClass searchAnnouncementData = new SearchAnnouncementDataClass();
            //时间
            if (startDate != null && endDate != null)
            {
                searchAnnouncementData.date = startDate + " TO " + endDate;
            }
            //标题或全文
            if (titleOrText)
            {
                if (this.textEdit1.ForeColor != Color.Gray)
                {
                    searchAnnouncementData.title = this.textEdit1.Text.Trim();
                }
                searchAnnouncementData.text = string.Empty;
            }
            else
            {
                searchAnnouncementData.title = string.Empty;
                if (this.textEdit1.ForeColor != Color.Gray)
                {
                    searchAnnouncementData.text = this.textEdit1.Text.Trim();
                }
            }
            //报告类型
            searchAnnouncementData.types = new string[selectedTypeDic.Keys.Count];
            selectedTypeDic.Keys.CopyTo(searchAnnouncementData.types, 0);
            if (importByManualControl1 != null && importByManualControl1.CurrentSectorView != null)
            {
                DataTable dt = importByManualControl1.CurrentSectorView.ToTable();
                int count = dt.Rows.Count;
                searchAnnouncementData.securitycodes = new string[count];
                for (int i = 0; i < count; i++)
                {
                    searchAnnouncementData.securitycodes[i] = dt.Rows[i][0].ToString();
                }
            }
            else
            {
                List<string> list = new List<string>();
                searchAnnouncementData.securitycodes = list.ToArray();
            }
            return JSONHelper.SerializeObject(searchAnnouncementData);
        }
        /// <summary>
        /// 通用检索
        /// </summary>
        public string GetWebData()
        {
            // Builds the general web query from the date range, the keyword and the security
            // codes, without any type filter.
            SearchedWebDataClass newData = new SearchedWebDataClass();
            //时间
            if (startDate != null && endDate != null)
            {
                newData.date = startDate + " TO " + endDate;
            }
            //标题或全文
            if (titleOrText)
            {
                if (this.textEdit1.ForeColor != Color.Gray)
                {
                    newData.title = this.textEdit1.Text.Trim();
                }
                newData.text = string.Empty;
            }
            else
            {
                newData.title = string.Empty;
                if (this.textEdit1.ForeColor != Color.Gray)
                {
                    newData.text = this.textEdit1.Text.Trim();
                }
            }
            if (importByManualControl1 != null && importByManualControl1.CurrentSectorView != null)
            {
                DataTable dt = importByManualControl1.CurrentSectorView.ToTable();
                int count = dt.Rows.Count;
                newData.securitycodes = new string[count];
                for (int i = 0; i < count; i++)
                {
                    newData.securitycodes[i] = dt.Rows[i][0].ToString();
                }
            }
            else
            {
                List<string> list = new List<string>();
                newData.securitycodes = list.ToArray();
            }
            return JSONHelper.SerializeObject(newData);
        }

        /// <summary>
        /// 保存最后一次的搜索条件
        /// </summary>
        private void SaveData()
        {
            // Stores the current conditions as the last search. The command always uses operate
            // "update", id "default" and name "LastFavorit". If searchType matches no case, an
            // empty query is still sent.
            string jsonstring = string.Empty;
            switch (searchType)
            {
                case "researchReport":
                    jsonstring = SaveResearchReportData();
                    break;
                case "news":
                    jsonstring = SaveNewSearchData();
                    break;
                case "laws":
                    jsonstring = SaveLawsData();
                    break;
                case "announcement":
                    jsonstring = SaveAnnouncementData();
                    break;
                case "web":
                    jsonstring = SaveWebSearchData();
                    break;
            }
            try
            {
                // The JSON's double quotes are swapped for single quotes so that they do not end
                // the quoted "query" value in the hand-built command.
                jsonstring = jsonstring.Replace("\"", "'");
                command = "{\"request\":\"setQuery\",\"cid\":\"" + userID + "\",\"h\":\"" + commandTypeKey + "\",\"operate\":\"update\",\"id\":\"default\",\"name\":\"LastFavorit\",\"query\":\"" + jsonstring + "\"}";
                // Any exception raised while sending is written to the log and not rethrown. The
                // command field keeps the last command that was built.
                dataQuery.QueryIndex(command);
            }
            catch (Exception ex)
            {
                LogWriter.Write("高级搜索", "执行QueryIndex保存收藏条件时出现异常,异常信息:" + ex.ToString(), LogScope.Error);
            }
        }

        /// <summary>
        /// Saves a named favorite with operate "add" and an empty id. The name is escaped with
        /// JavaScriptStringEncode, while the query and the terms only have their double quotes
        /// swapped for single quotes.
        /// </summary>
        private void SaveData(string name)
        {
            string terms = string.Empty;
            string querys = string.Empty;
            switch (searchType)
            {
                case "researchReport":
                    // querys receives the restorable form state, and terms receives the serialized
                    // query object with its search-syntax string.
                    querys = SaveResearchReportData(out terms);
                    break;
                case "news":
                    querys = SaveNewSearchData(out terms);
                    break;
                case "laws":
                    querys = SaveLawsData(out terms);
                    break;
                case "announcement":
                    querys = SaveAnnouncementData(out terms);
                    break;
                case "web":
                    querys = SaveWebSearchData(out terms);
                    break;
            }
            // The swap runs outside the try block; for an unmatched searchType both strings stay
            // empty and the command is still sent.
            querys = querys.Replace("\"", "'");
            terms = terms.Replace("\"", "'");
            command = "{\"request\":\"setQuery\",\"cid\":\"" + userID + "\",\"h\":\"" + commandTypeKey + "\",\"operate\":\"add\",\"id\":\"\",\"name\":\"" + HttpUtility.JavaScriptStringEncode(name) + "\",\"query\":\"" + querys + "\",\"terms\":\"" + terms + "\"}";
            try
            {
                dataQuery.QueryIndex(command);
            }
            catch (Exception ex)
            {
                LogWriter.Write("高级搜索", "执行QueryIndex保存收藏条件时出现异常,异常信息:" + ex.ToString(), LogScope.Error);
            }
        }

        /// <summary>
        /// Works like SaveData(name) but uses the caller's operate value and sends subscriptionID
        /// as the id, so it can target an existing saved entry.
        /// </summary>
        private void SaveData(string name, string operate)
        {
            string terms = string.Empty, querys = string.Empty;
            switch (searchType)
            {
                case "researchReport":
                    querys = SaveResearchReportData(out terms);
                    break;
                case "news":
                    querys = SaveNewSearchData(out terms);
                    break;
                case "laws":
                    querys = SaveLawsData(out terms);
                    break;
                case "announcement":
                    querys = SaveAnnouncementData(out terms);
                    break;
                case "web":
                    querys = SaveWebSearchData(out terms);
                    break;
            }
            querys = querys.Replace("\"", "'");
            terms = terms.Replace("\"", "'");
            // The operate value is inserted without escaping, while the name is escaped with
            // JavaScriptStringEncode.
            command = "{\"request\":\"setQuery\",\"cid\":\"" + userID + "\",\"h\":\"" + commandTypeKey + "\",\"operate\":\"" + operate +
                "\",\"id\":\"" + subscriptionID + "\",\"name\":\"" + HttpUtility.JavaScriptStringEncode(name) + "\",\"query\":\"" + querys + "\",\"terms\":\"" + terms + "\"}";
            try
            {
                dataQuery.QueryIndex(command);
            }
            catch (Exception ex)
            {
                LogWriter.Write("高级搜索", "执行QueryIndex保存收藏条件时出现异常,异常信息:" + ex.ToString(), LogScope.Error);
            }
        }

        /// <summary>
        /// 保存研报搜索条件
        /// </summary>
        private string SaveResearchReportData(out string terms)
        {
            // Produces two JSON strings. The return value is a SavedResearchReportDataClass
            // holding restorable form state. The out parameter becomes a serialized
            // SaveReportQueryClass, which holds code arrays plus a search-syntax terms string.
            SaveReportQueryClass queryData = new SaveReportQueryClass();
            queryData.types = new string[selectedTypeDic.Count];
            selectedTypeDic.Keys.CopyTo(queryData.types, 0);
            queryData.orgs = new string[selectedOrgID.Keys.Count];
            selectedOrgID.Keys.CopyTo(queryData.orgs, 0);
            if (importByManualControl1 != null && importByManualControl1.CurrentSectorView != null)
            {
                DataTable dt = importByManualControl1.CurrentSectorView.ToTable();
                int count = dt.Rows.Count;
                queryData.securitycodes = new string[count];
                for (int i = 0; i < count; i++)
                {
                    queryData.securitycodes[i] = dt.Rows[i][0].ToString();
                }
            }
            else
            {
                List<string> list = new List<string>();
                queryData.securitycodes = list.ToArray();
            }
            queryData.industrys = new string[selectedIndustryID.Keys.Count];
            selectedIndustryID.Keys.CopyTo(queryData.industrys, 0);
            queryData.concepts = new string[selectedConceptID.Keys.Count];
            selectedConceptID.Keys.CopyTo(queryData.concepts, 0);
            queryData.ratings = new string[selectedStockIndustryRating.Values.Count];
            selectedStockIndustryRating.Values.CopyTo(queryData.ratings, 0);
            queryData.ratingchanges = new string[selectedStockIndustryRatingChange.Values.Count];
            selectedStockIndustryRatingChange.Values.CopyTo(queryData.ratingchanges, 0);
            terms = string.Empty;
            string authorterms = string.Empty;
            string authortermsGroup = string.Empty;
            string authortermsResult = string.Empty;
            // terms always starts with the date clause, for example "datetime:[...T00:00:00Z TO
            // ...T23:59:59Z]", so each later clause is appended with " AND ".
            terms = terms + "datetime:[" + startDate + " TO " + endDate + "]";
            // A keyword is used only if it is non-blank and not the gray placeholder.
            if (titleOrText)
            {
                if (!string.IsNullOrEmpty(this.textEdit1.Text.Trim()) && this.textEdit1.ForeColor != Color.Gray)
                {
                    if (!string.IsNullOrEmpty(terms))
                    {
                        // In title mode the clause is " AND (title:keyword)", with the keyword
                        // inserted unquoted.
                        terms = terms + " AND (title:" + this.textEdit1.Text.Trim() + ")";
                    }
                    else
                    {
                        terms = terms + "(title:" + this.textEdit1.Text.Trim() + ")";
                    }
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(this.textEdit1.Text.Trim()) && this.textEdit1.ForeColor != Color.Gray)
                {
                    if (!string.IsNullOrEmpty(terms))
                    {
                        // In full-text mode both fields are searched, giving " AND (text:k OR
                        // title:k)". The keyword first passes through HttpUtility.UrlDecode, which
                        // turns %xx escapes and '+' into characters.
                        terms = terms + " AND (text:" + HttpUtility.UrlDecode(this.textEdit1.Text.Trim()) + " OR title:" + HttpUtility.UrlDecode(this.textEdit1.Text.Trim()) + ")";
                    }
                    else
                    {
                        terms = terms + "(text:" + HttpUtility.UrlDecode(this.textEdit1.Text.Trim()) + " OR title:" + HttpUtility.UrlDecode(this.textEdit1.Text.Trim()) + ")";
                    }
                }
            }
            // Each selected author adds " OR author:name", and each group key adds " OR (key)".
            // The four-character leading " OR " is removed below.
            foreach (string item in selectedAuthor)
            {
                authorterms = authorterms + " OR author:" + item;
            }
            foreach (KeyValuePair<string, string> item in selectedAuthorGroup)
            {
                authortermsGroup = authortermsGroup + " OR (" + item.Key + ")";
            }
            if (!string.IsNullOrEmpty(authorterms))
            {
                authorterms = authorterms.Remove(0, 4);
            }
            // With authors [a, b] and group {g}, the result is "(author:a OR author:b) OR (g)",
            // and terms gains " AND ((author:a OR author:b) OR (g))". With groups only, the result
            // is "(g)".
            if (!string.IsNullOrEmpty(authortermsGroup))
            {
                if (!string.IsNullOrEmpty(authorterms))
                {
                    authortermsResult = "(" + authorterms + ")" + authortermsGroup;
                }
                else
                {
                    authortermsResult = authortermsGroup.Remove(0, 4);
                }
            }
            else if (!string.IsNullOrEmpty(authorterms))
            {
                authortermsResult = authorterms;
            }
            else
            {
                authortermsResult = string.Empty;
            }
            if (!string.IsNullOrEmpty(authortermsResult))
            {
                if (!string.IsNullOrEmpty(terms))
                {
                    terms = terms + " AND (" + authortermsResult + ")";
                }
                else
                {
                    terms = terms + authortermsResult;
                }
            }
            // The finished clause string is stored in queryData, and then terms is reused to hold
            // the whole serialized queryData, not just the clause.
            queryData.terms = terms;
            terms = JSONHelper.SerializeObject(queryData);
            // The restorable state stores the pickers' raw DateTime values, not the
            // startDate/endDate strings; the restore methods read a MinValue date as no date set.
            SavedResearchReportDataClass srrdc = new SavedResearchReportDataClass();
            srrdc.SelectedOrgID = selectedOrgID;
            srrdc.SelectedIndustryID = this.SelectedIndustryID;
            srrdc.SelectedConceptID = this.SelectedConceptID;
            srrdc.SelectedAuthor = selectedAuthor;
            srrdc.SelectedAuthorGroup = selectedAuthorGroup;
            srrdc.SelectedReportType = selectedTypeDic;
            srrdc.SelectedTypeShow = selectedTypeShow;
            // Without a picker, SelectedSecurityCodes stays unassigned; the restore methods shown
            // skip a null table.
            if (importByManualControl1 != null && importByManualControl1.CurrentSectorView != null)
            {
                srrdc.SelectedSecurityCodes = importByManualControl1.CurrentSectorView.ToTable();
            }
            srrdc.SelectedStockIndustryRating = this.selectedStockIndustryRating;
            srrdc.SelectedStockIndustryRatingChange = this.selectedStockIndustryRatingChange;
            srrdc.StartDate = this.dateEdit1.DateTime;
            srrdc.EndDate = this.dateEdit2.DateTime;
            // As in the query builders, placeholder text is never stored, and TitleOrText records
            // the mode that the restore methods read back.
            if (titleOrText)
            {
                if (this.textEdit1.ForeColor != Color.Gray)
                {
                    srrdc.Title = this.textEdit1.Text.Trim();
                }
                srrdc.Text = string.Empty;
                srrdc.TitleOrText = true;
            }
            else
            {
                srrdc.Title = string.Empty;
                if (this.textEdit1.ForeColor != Color.Gray)
                {
                    srrdc.Text = this.textEdit1.Text.Trim();
                }
                srrdc.TitleOrText = false;
            }
            return JSONHelper.SerializeObject(srrdc);
        }

        /// <summary>
        /// 保存最后一次的搜索条件
        /// </summary>
        private string SaveResearchReportData()
        {
            // Builds the same restorable state object as the out-parameter overload, but produces
            // no query terms. SaveData() uses it for the last search.
            SavedResearchReportDataClass srrdc = new SavedResearchReportDataClass();
            srrdc.SelectedOrgID = selectedOrgID;
            srrdc.SelectedIndustryID = this.SelectedIndustryID;
            srrdc.SelectedConceptID = this.SelectedConceptID;
            srrdc.SelectedAuthor = selectedAuthor;
            srrdc.SelectedAuthorGroup = selectedAuthorGroup;
            srrdc.SelectedReportType = selectedTypeDic;
            srrdc.SelectedTypeShow = selectedTypeShow;
            if (importByManualControl1 != null && importByManualControl1.CurrentSectorView != null)
            {
                srrdc.SelectedSecurityCodes = importByManualControl1.CurrentSectorView.ToTable();
            }
            srrdc.SelectedStockIndustryRating = this.selectedStockIndustryRating;
            srrdc.SelectedStockIndustryRatingChange = this.selectedStockIndustryRatingChange;
            srrdc.StartDate = this.dateEdit1.DateTime;
            srrdc.EndDate = this.dateEdit2.DateTime;
            if (titleOrText)
            {
                if (this.textEdit1.ForeColor != Color.Gray)
                {
                    srrdc.Title = this.textEdit1.Text.Trim();
                }
                srrdc.Text = string.Empty;
                srrdc.TitleOrText = true;
            }
            else
            {
                srrdc.Title = string.Empty;
                if (this.textEdit1.ForeColor != Color.Gray)
                {
                    srrdc.Text = this.textEdit1.Text.Trim();
                }
                srrdc.TitleOrText = false;
            }
            // The chained assignment stores the JSON in JsonString.ResearchReporjsonstring and
            // also returns it.
            return JsonString.ResearchReporjsonstring = JSONHelper.SerializeObject(srrdc);
        }
    }
}

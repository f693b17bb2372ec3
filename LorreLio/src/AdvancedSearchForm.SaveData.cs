/*
 * Serializes the advanced search form's current selections to JSON for four kinds of search: news,
 * laws, announcements and web. Each kind has two overloads. The one with an out parameter builds a
 * query object whose terms string joins a date range with the text box input, and returns that
 * query's JSON through the out parameter. Both overloads return the JSON of a snapshot of the
 * form's selections, dates and text box state, and the parameterless one also stores that snapshot
 * in a JsonString member. Dispose releases the timer and the background thread, empties the cached
 * collections, then does the usual component disposal.
 */
namespace LorreLio
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Web;
    using System.Windows.Forms;
    using LanraVel;

    public partial class AdvancedSearchForm : UserControl
    {
        /// <summary>
        /// Returns the JSON of a SavedNewsDataClass snapshot. The out parameter ends up holding the
        /// JSON of a SaveNewsQueryClass, not the raw terms text, because it is overwritten once the
        /// query is filled. The query and the snapshot take their dates from different places: the
        /// query uses the startDate and endDate fields, and the snapshot uses the DateTime values
        /// of dateEdit1 and dateEdit2.
        /// </summary>
        private string SaveNewSearchData(out string terms)
        {
            SaveNewsQueryClass saveNewsQueryClass = new SaveNewsQueryClass();
            // The array is sized from the key count before CopyTo, so it holds exactly one entry
            // per selected type key, in the dictionary's key order. With no selection it is an
            // empty array.
            saveNewsQueryClass.types = new string[this.selectedTypeDic.Keys.Count];
            this.selectedTypeDic.Keys.CopyTo(saveNewsQueryClass.types, 0);
            if (this.importByManualControl1 != null && this.importByManualControl1.CurrentSectorView != null)
            {
                // ToTable copies the rows the view currently exposes, so the view's sort and
                // filter decide which codes are included and in what order.
                DataTable table = this.importByManualControl1.CurrentSectorView.ToTable();
                int num = table.Rows.Count;
                saveNewsQueryClass.securitycodes = new string[num];
                for (int i = 0; i < num; i++)
                {
                    // Only the first column is read, and each row contributes its value as a
                    // string. A table with three rows gives a three-element securitycodes array.
                    saveNewsQueryClass.securitycodes[i] = table.Rows[i][0].ToString();
                }
            }
            else
            {
                // Without an import control or sector view, the codes become an empty array rather
                // than staying unassigned, so the serialized query carries an empty code list.
                List<string> codes = new List<string>();
                saveNewsQueryClass.securitycodes = codes.ToArray();
            }
            // Industry keys are copied the same way as the type keys. Only the news query carries
            // industries.
            saveNewsQueryClass.industrys = new string[this.selectedIndustryID.Keys.Count];
            this.selectedIndustryID.Keys.CopyTo(saveNewsQueryClass.industrys, 0);
            terms = string.Empty;
            string term = terms;
            // The range is written as datetime:[start TO end], using the string form of startDate
            // and endDate. Because this prefix is always present, terms is non-empty from here on,
            // and any text condition below is joined with AND.
            terms = term + "datetime:[" + this.startDate + " TO " + this.endDate + "]";
            if (this.titleOrText)
            {
                // Text shown in gray is not taken as a search term, and neither is blank or
                // whitespace-only input. In those cases terms stays as the bare date range.
                if (!string.IsNullOrEmpty(this.textEdit1.Text.Trim()) && this.textEdit1.ForeColor != Color.Gray)
                {
                    if (!string.IsNullOrEmpty(terms))
                        terms = terms + " AND (title:" + this.textEdit1.Text.Trim() + ")";
                    else
                        terms = terms + "(title:" + this.textEdit1.Text.Trim() + ")";
                }
            }
            else
            {
                // In text mode the input is URL-decoded and matched against both fields. For
                // example, input a%20b gives datetime:[S TO E] AND (text:a b OR title:a b). Title
                // mode uses the trimmed input as typed, without decoding.
                if (!string.IsNullOrEmpty(this.textEdit1.Text.Trim()) && this.textEdit1.ForeColor != Color.Gray)
                {
                    if (!string.IsNullOrEmpty(terms))
                        terms = terms + " AND (text:" + HttpUtility.UrlDecode(this.textEdit1.Text.Trim()) + " OR title:" + HttpUtility.UrlDecode(this.textEdit1.Text.Trim()) + ")";
                    else
                        terms = terms + "(text:" + HttpUtility.UrlDecode(this.textEdit1.Text.Trim()) + " OR title:" + HttpUtility.UrlDecode(this.textEdit1.Text.Trim()) + ")";
                }
            }
            saveNewsQueryClass.terms = terms;
            // From here terms holds the serialized query object, which is what the caller receives
            // through the out parameter.
            terms = JSONHelper.SerializeObject(saveNewsQueryClass);
            SavedNewsDataClass savedNewsDataClass = new SavedNewsDataClass();
            // The snapshot keeps references to the selection dictionaries and serializes them at
            // once, so the JSON reflects their contents at the time of this call.
            savedNewsDataClass.SelectedNewsType = this.selectedTypeDic;
            savedNewsDataClass.SelectedTypeShow = this.selectedTypeShow;
            savedNewsDataClass.SelectedNewsIndustryID = this.selectedIndustryID;
            if (this.importByManualControl1 != null && this.importByManualControl1.CurrentSectorView != null)
            {
                // When there is no sector view, SelectedSecurityCodes is not set here. The query's
                // securitycodes, by contrast, are set to an empty array in that case.
                savedNewsDataClass.SelectedSecurityCodes = this.importByManualControl1.CurrentSectorView.ToTable();
            }
            savedNewsDataClass.StartDate = this.dateEdit1.DateTime;
            savedNewsDataClass.EndDate = this.dateEdit2.DateTime;
            if (this.titleOrText)
            {
                // Gray text is left out. In title mode Title is then not assigned by this code
                // while Text is forced empty, and text mode mirrors this with the two fields
                // swapped.
                if (this.textEdit1.ForeColor != Color.Gray)
                    savedNewsDataClass.Title = this.textEdit1.Text.Trim();
                savedNewsDataClass.Text = string.Empty;
                savedNewsDataClass.TitleOrText = true;
            }
            else
            {
                savedNewsDataClass.Title = string.Empty;
                if (this.textEdit1.ForeColor != Color.Gray)
                    savedNewsDataClass.Text = this.textEdit1.Text.Trim();
                savedNewsDataClass.TitleOrText = false;
            }
            return JSONHelper.SerializeObject(savedNewsDataClass);
        }

        /// <summary>
        /// Builds the same snapshot as the overload with the out parameter, but no query. Through
        /// the chained assignment it also stores the JSON in JsonString.Newsjsonstring before
        /// returning that same string.
        /// </summary>
        private string SaveNewSearchData()
        {
            SavedNewsDataClass savedNewsDataClass = new SavedNewsDataClass();
            savedNewsDataClass.SelectedNewsType = this.selectedTypeDic;
            savedNewsDataClass.SelectedTypeShow = this.selectedTypeShow;
            savedNewsDataClass.SelectedNewsIndustryID = this.selectedIndustryID;
            if (this.importByManualControl1 != null && this.importByManualControl1.CurrentSectorView != null)
            {
                savedNewsDataClass.SelectedSecurityCodes = this.importByManualControl1.CurrentSectorView.ToTable();
            }
            savedNewsDataClass.StartDate = this.dateEdit1.DateTime;
            savedNewsDataClass.EndDate = this.dateEdit2.DateTime;
            if (this.titleOrText)
            {
                if (this.textEdit1.ForeColor != Color.Gray)
                    savedNewsDataClass.Title = this.textEdit1.Text.Trim();
                savedNewsDataClass.Text = string.Empty;
                savedNewsDataClass.TitleOrText = true;
            }
            else
            {
                savedNewsDataClass.Title = string.Empty;
                if (this.textEdit1.ForeColor != Color.Gray)
                    savedNewsDataClass.Text = this.textEdit1.Text.Trim();
                savedNewsDataClass.TitleOrText = false;
            }
            return JsonString.Newsjsonstring = JSONHelper.SerializeObject(savedNewsDataClass);
        }

        /// <summary>
        /// Laws counterpart of the news save. Its query has only types and terms, with no security
        /// codes or industries. The type keys come from the selectedLawsMessageDic field, while the
        /// snapshot stores the SelectedLawsMessageDic member.
        /// </summary>
        private string SaveLawsData(out string terms)
        {
            SaveLawsQueryClass saveLawsQueryClass = new SaveLawsQueryClass();
            saveLawsQueryClass.types = new string[this.selectedLawsMessageDic.Keys.Count];
            this.selectedLawsMessageDic.Keys.CopyTo(saveLawsQueryClass.types, 0);
            terms = string.Empty;
            string term = terms;
            // Same terms construction as the news query: the date range first, then an AND clause
            // for the title only or for text OR title, depending on titleOrText.
            terms = term + "datetime:[" + this.startDate + " TO " + this.endDate + "]";
            if (this.titleOrText)
            {
                if (!string.IsNullOrEmpty(this.textEdit1.Text.Trim()) && this.textEdit1.ForeColor != Color.Gray)
                {
                    if (!string.IsNullOrEmpty(terms))
                        terms = terms + " AND (title:" + this.textEdit1.Text.Trim() + ")";
                    else
                        terms = terms + "(title:" + this.textEdit1.Text.Trim() + ")";
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(this.textEdit1.Text.Trim()) && this.textEdit1.ForeColor != Color.Gray)
                {
                    if (!string.IsNullOrEmpty(terms))
                        terms = terms + " AND (text:" + HttpUtility.UrlDecode(this.textEdit1.Text.Trim()) + " OR title:" + HttpUtility.UrlDecode(this.textEdit1.Text.Trim()) + ")";
                    else
                        terms = terms + "(text:" + HttpUtility.UrlDecode(this.textEdit1.Text.Trim()) + " OR title:" + HttpUtility.UrlDecode(this.textEdit1.Text.Trim()) + ")";
                }
            }
            saveLawsQueryClass.terms = terms;
            // The out parameter is replaced by the serialized laws query.
            terms = JSONHelper.SerializeObject(saveLawsQueryClass);
            SavedLawsDataClass savedLawsDataClass = new SavedLawsDataClass();
            savedLawsDataClass.SelectedLawsMessageDic = this.SelectedLawsMessageDic;
            savedLawsDataClass.StartDate = this.dateEdit1.DateTime;
            savedLawsDataClass.EndDate = this.dateEdit2.DateTime;
            // Like the other snapshots, this overload records TitleOrText in the stored JSON.
            if (this.titleOrText)
            {
                if (this.textEdit1.ForeColor != Color.Gray)
                    savedLawsDataClass.Title = this.textEdit1.Text.Trim();
                savedLawsDataClass.Text = string.Empty;
                savedLawsDataClass.TitleOrText = true;
            }
            else
            {
                savedLawsDataClass.Title = string.Empty;
                if (this.textEdit1.ForeColor != Color.Gray)
                    savedLawsDataClass.Text = this.textEdit1.Text.Trim();
                savedLawsDataClass.TitleOrText = false;
            }
            return JSONHelper.SerializeObject(savedLawsDataClass);
        }

        /// <summary>
        /// Snapshot-only overload that also writes its JSON to JsonString.Lawjsonstring. It carries
        /// no security codes or type display data, only the laws message selection, the two dates
        /// and the text box state.
        /// </summary>
        private string SaveLawsData()
        {
            SavedLawsDataClass savedLawsDataClass = new SavedLawsDataClass();
            savedLawsDataClass.SelectedLawsMessageDic = this.SelectedLawsMessageDic;
            savedLawsDataClass.StartDate = this.dateEdit1.DateTime;
            savedLawsDataClass.EndDate = this.dateEdit2.DateTime;
            if (this.titleOrText)
            {
                if (this.textEdit1.ForeColor != Color.Gray)
                    savedLawsDataClass.Title = this.textEdit1.Text.Trim();
                savedLawsDataClass.Text = string.Empty;
                savedLawsDataClass.TitleOrText = true;
            }
            else
            {
                savedLawsDataClass.Title = string.Empty;
                if (this.textEdit1.ForeColor != Color.Gray)
                    savedLawsDataClass.Text = this.textEdit1.Text.Trim();
                savedLawsDataClass.TitleOrText = false;
            }
            return JsonString.Lawjsonstring = JSONHelper.SerializeObject(savedLawsDataClass);
        }

        /// <summary>
        /// Announcement variant. Its query takes types from selectedTypeDic, the same dictionary
        /// the news save uses, plus security codes from the sector view, but no industries.
        /// </summary>
        private string SaveAnnouncementData(out string terms)
        {
            SaveAnnouncementQueryClass saveAnnouncementQueryClass = new SaveAnnouncementQueryClass();
            saveAnnouncementQueryClass.types = new string[this.selectedTypeDic.Keys.Count];
            this.selectedTypeDic.Keys.CopyTo(saveAnnouncementQueryClass.types, 0);
            if (this.importByManualControl1 != null && this.importByManualControl1.CurrentSectorView != null)
            {
                // Codes are read from the first column of a fresh copy of the view, one string per
                // row, or left as an empty array when no view exists.
                DataTable table = this.importByManualControl1.CurrentSectorView.ToTable();
                int num = table.Rows.Count;
                saveAnnouncementQueryClass.securitycodes = new string[num];
                for (int i = 0; i < num; i++)
                {
                    saveAnnouncementQueryClass.securitycodes[i] = table.Rows[i][0].ToString();
                }
            }
            else
            {
                List<string> codes = new List<string>();
                saveAnnouncementQueryClass.securitycodes = codes.ToArray();
            }
            terms = string.Empty;
            string term = terms;
            // With input x in title mode, this yields datetime:[S TO E] AND (title:x). Input that
            // is blank or gray leaves only the range.
            terms = term + "datetime:[" + this.startDate + " TO " + this.endDate + "]";
            if (this.titleOrText)
            {
                if (!string.IsNullOrEmpty(this.textEdit1.Text.Trim()) && this.textEdit1.ForeColor != Color.Gray)
                {
                    if (!string.IsNullOrEmpty(terms))
                        terms = terms + " AND (title:" + this.textEdit1.Text.Trim() + ")";
                    else
                        terms = terms + "(title:" + this.textEdit1.Text.Trim() + ")";
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(this.textEdit1.Text.Trim()) && this.textEdit1.ForeColor != Color.Gray)
                {
                    if (!string.IsNullOrEmpty(terms))
                        terms = terms + " AND (text:" + HttpUtility.UrlDecode(this.textEdit1.Text.Trim()) + " OR title:" + HttpUtility.UrlDecode(this.textEdit1.Text.Trim()) + ")";
                    else
                        terms = terms + "(text:" + HttpUtility.UrlDecode(this.textEdit1.Text.Trim()) + " OR title:" + HttpUtility.UrlDecode(this.textEdit1.Text.Trim()) + ")";
                }
            }
            saveAnnouncementQueryClass.terms = terms;
            // Replaces the out value with the announcement query's JSON.
            terms = JSONHelper.SerializeObject(saveAnnouncementQueryClass);
            SavedAnnouncementDataClass savedAnnouncementDataClass = new SavedAnnouncementDataClass();
            // The snapshot stores selectedTypeDic under SelectedAnnouncementType, along with
            // selectedTypeShow. SelectedSecurityCodes is set only when a sector view exists.
            savedAnnouncementDataClass.SelectedAnnouncementType = this.selectedTypeDic;
            savedAnnouncementDataClass.SelectedTypeShow = this.selectedTypeShow;
            if (this.importByManualControl1 != null && this.importByManualControl1.CurrentSectorView != null)
            {
                savedAnnouncementDataClass.SelectedSecurityCodes = this.importByManualControl1.CurrentSectorView.ToTable();
            }
            savedAnnouncementDataClass.StartDate = this.dateEdit1.DateTime;
            savedAnnouncementDataClass.EndDate = this.dateEdit2.DateTime;
            if (this.titleOrText)
            {
                if (this.textEdit1.ForeColor != Color.Gray)
                    savedAnnouncementDataClass.Title = this.textEdit1.Text.Trim();
                savedAnnouncementDataClass.Text = string.Empty;
                savedAnnouncementDataClass.TitleOrText = true;
            }
            else
            {
                savedAnnouncementDataClass.Title = string.Empty;
                if (this.textEdit1.ForeColor != Color.Gray)
                    savedAnnouncementDataClass.Text = this.textEdit1.Text.Trim();
                savedAnnouncementDataClass.TitleOrText = false;
            }
            return JSONHelper.SerializeObject(savedAnnouncementDataClass);
        }

        /// <summary>
        /// Snapshot-only variant that also stores its result in JsonString.Announcementjsonstring.
        /// </summary>
        private string SaveAnnouncementData()
        {
            SavedAnnouncementDataClass savedAnnouncementDataClass = new SavedAnnouncementDataClass();
            savedAnnouncementDataClass.SelectedAnnouncementType = this.selectedTypeDic;
            savedAnnouncementDataClass.SelectedTypeShow = this.selectedTypeShow;
            if (this.importByManualControl1 != null && this.importByManualControl1.CurrentSectorView != null)
            {
                savedAnnouncementDataClass.SelectedSecurityCodes = this.importByManualControl1.CurrentSectorView.ToTable();
            }
            savedAnnouncementDataClass.StartDate = this.dateEdit1.DateTime;
            savedAnnouncementDataClass.EndDate = this.dateEdit2.DateTime;
            if (this.titleOrText)
            {
                if (this.textEdit1.ForeColor != Color.Gray)
                    savedAnnouncementDataClass.Title = this.textEdit1.Text.Trim();
                savedAnnouncementDataClass.Text = string.Empty;
                savedAnnouncementDataClass.TitleOrText = true;
            }
            else
            {
                savedAnnouncementDataClass.Title = string.Empty;
                if (this.textEdit1.ForeColor != Color.Gray)
                    savedAnnouncementDataClass.Text = this.textEdit1.Text.Trim();
                savedAnnouncementDataClass.TitleOrText = false;
            }
            return JsonString.Announcementjsonstring = JSONHelper.SerializeObject(savedAnnouncementDataClass);
        }

        /// <summary>
        /// Web variant. Its query holds only security codes and terms, with no type keys. Its
        /// snapshot holds the sector table, the dates and the text box state, without any type or
        /// industry selection.
        /// </summary>
        private string SaveWebSearchData(out string terms)
        {
            SaveWebQueryClass saveWebQueryClass = new SaveWebQueryClass();
            if (this.importByManualControl1 != null && this.importByManualControl1.CurrentSectorView != null)
            {
                DataTable table = this.importByManualControl1.CurrentSectorView.ToTable();
                int num = table.Rows.Count;
                saveWebQueryClass.securitycodes = new string[num];
                for (int i = 0; i < num; i++)
                {
                    saveWebQueryClass.securitycodes[i] = table.Rows[i][0].ToString();
                }
            }
            else
            {
                List<string> codes = new List<string>();
                saveWebQueryClass.securitycodes = codes.ToArray();
            }
            terms = string.Empty;
            string term = terms;
            // The date range prefix makes terms non-empty, so a text clause is always appended
            // with a leading AND.
            terms = term + "datetime:[" + this.startDate + " TO " + this.endDate + "]";
            if (this.titleOrText)
            {
                if (!string.IsNullOrEmpty(this.textEdit1.Text.Trim()) && this.textEdit1.ForeColor != Color.Gray)
                {
                    if (!string.IsNullOrEmpty(terms))
                        terms = terms + " AND (title:" + this.textEdit1.Text.Trim() + ")";
                    else
                        terms = terms + "(title:" + this.textEdit1.Text.Trim() + ")";
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(this.textEdit1.Text.Trim()) && this.textEdit1.ForeColor != Color.Gray)
                {
                    if (!string.IsNullOrEmpty(terms))
                        terms = terms + " AND (text:" + HttpUtility.UrlDecode(this.textEdit1.Text.Trim()) + " OR title:" + HttpUtility.UrlDecode(this.textEdit1.Text.Trim()) + ")";
                    else
                        terms = terms + "(text:" + HttpUtility.UrlDecode(this.textEdit1.Text.Trim()) + " OR title:" + HttpUtility.UrlDecode(this.textEdit1.Text.Trim()) + ")";
                }
            }
            saveWebQueryClass.terms = terms;
            // The out parameter now carries the web query JSON.
            terms = JSONHelper.SerializeObject(saveWebQueryClass);
            SavedWebDataClass savedWebDataClass = new SavedWebDataClass();
            if (this.importByManualControl1 != null && this.importByManualControl1.CurrentSectorView != null)
            {
                savedWebDataClass.SelectedSecurityCodes = this.importByManualControl1.CurrentSectorView.ToTable();
            }
            savedWebDataClass.StartDate = this.dateEdit1.DateTime;
            savedWebDataClass.EndDate = this.dateEdit2.DateTime;
            if (this.titleOrText)
            {
                if (this.textEdit1.ForeColor != Color.Gray)
                    savedWebDataClass.Title = this.textEdit1.Text.Trim();
                savedWebDataClass.Text = string.Empty;
                savedWebDataClass.TitleOrText = true;
            }
            else
            {
                savedWebDataClass.Title = string.Empty;
                if (this.textEdit1.ForeColor != Color.Gray)
                    savedWebDataClass.Text = this.textEdit1.Text.Trim();
                savedWebDataClass.TitleOrText = false;
            }
            return JSONHelper.SerializeObject(savedWebDataClass);
        }

        /// <summary>
        /// Snapshot-only variant that also stores its result in JsonString.Webjsonstring.
        /// </summary>
        private string SaveWebSearchData()
        {
            SavedWebDataClass savedWebDataClass = new SavedWebDataClass();
            if (this.importByManualControl1 != null && this.importByManualControl1.CurrentSectorView != null)
            {
                savedWebDataClass.SelectedSecurityCodes = this.importByManualControl1.CurrentSectorView.ToTable();
            }
            savedWebDataClass.StartDate = this.dateEdit1.DateTime;
            savedWebDataClass.EndDate = this.dateEdit2.DateTime;
            if (this.titleOrText)
            {
                if (this.textEdit1.ForeColor != Color.Gray)
                    savedWebDataClass.Title = this.textEdit1.Text.Trim();
                savedWebDataClass.Text = string.Empty;
                savedWebDataClass.TitleOrText = true;
            }
            else
            {
                savedWebDataClass.Title = string.Empty;
                if (this.textEdit1.ForeColor != Color.Gray)
                    savedWebDataClass.Text = this.textEdit1.Text.Trim();
                savedWebDataClass.TitleOrText = false;
            }
            return JsonString.Webjsonstring = JSONHelper.SerializeObject(savedWebDataClass);
        }

        /// <summary>
        /// The clean-up in the try block runs whatever the value of disposing. Only the disposal of
        /// components depends on it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Each step checks its field for null first, so fields that were never created are
            // skipped. The first exception stops the remaining steps of the block. It is logged
            // with its message and stack trace and is not rethrown, so component disposal and
            // base.Dispose still run.
            try
            {
                if (this.g != null)
                {
                    this.g.Dispose();
                }
                if (this.timer != null)
                {
                    this.timer.Dispose();
                }
                if (this.loadBackgroundDataThread != null)
                {
                    // The thread reference is cleared after Abort, so a later call finds it null
                    // and does not abort again.
                    this.loadBackgroundDataThread.Abort();
                    this.loadBackgroundDataThread = null;
                }
                if (this.tabpage != null)
                {
                    // Cached dictionaries and lists are emptied in place; the fields still refer
                    // to the same, now empty, collections.
                    this.tabpage.Clear();
                }
                if (this.stockIndustryRatingDic != null)
                {
                    this.stockIndustryRatingDic.Clear();
                }
                if (this.stockIndustryRatingChangeDic != null)
                {
                    this.stockIndustryRatingChangeDic.Clear();
                }
                if (this.industryDic != null)
                {
                    this.industryDic.Clear();
                }
                if (this.newIndustryDic != null)
                {
                    this.newIndustryDic.Clear();
                }
                if (this.conceptDic != null)
                {
                    this.conceptDic.Clear();
                }
                if (this.lawsDic != null)
                {
                    this.lawsDic.Clear();
                }
                if (this.orgDatas != null)
                {
                    this.orgDatas.Clear();
                }
                if (this.orgGroupDatas != null)
                {
                    this.orgGroupDatas.Clear();
                }
                if (this.kSelectedOrgRegion != null)
                {
                    // For each region, only the collection returned by GetObjectsNeedToBeDraw is
                    // cleared; the region objects themselves remain referenced.
                    this.kSelectedOrgRegion.GetObjectsNeedToBeDraw().Clear();
                }
                if (this.kOrgContentRegion != null)
                {
                    this.kOrgContentRegion.GetObjectsNeedToBeDraw().Clear();
                }
                if (this.kAuthorContentRegion != null)
                {
                    this.kAuthorContentRegion.GetObjectsNeedToBeDraw().Clear();
                }
                if (this.kSelectedIndustryRegion != null)
                {
                    this.kSelectedIndustryRegion.GetObjectsNeedToBeDraw().Clear();
                }
                if (this.kSelectedConceptRegion != null)
                {
                    this.kSelectedConceptRegion.GetObjectsNeedToBeDraw().Clear();
                }
                if (this.kStockIndustryRating != null)
                {
                    this.kStockIndustryRating.GetObjectsNeedToBeDraw().Clear();
                }
                if (this.stockIndustryRatingChange != null)
                {
                    this.stockIndustryRatingChange.GetObjectsNeedToBeDraw().Clear();
                }
                if (this.kSelectedAuthorRegion != null)
                {
                    this.kSelectedAuthorRegion.GetObjectsNeedToBeDraw().Clear();
                }
                if (this.kSelectedMessageRegion != null)
                {
                    this.kSelectedMessageRegion.GetObjectsNeedToBeDraw().Clear();
                }

            }
            catch (Exception ex)
            {
                LogWriter.Write("高级搜索AdvancedSearchForm", "销毁资源发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Trace);
            }
            // components is disposed only when disposing is true, and base.Dispose then runs in
            // every case.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
         
        }
    }
}

/*
 * Holds a saved set of research-report filter selections as settable properties: string-keyed
 * dictionaries and lists, a table of security codes, a date range, text and title strings, and a
 * title-or-text flag. Every collection is created empty when the object is built, so reading one
 * never returns null unless a setter was given null. Setters swap in the assigned object itself
 * rather than copying its entries, so a caller that keeps a reference to an assigned dictionary or
 * table shares it with this instance.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace CyriTo
{
    public class SavedResearchReportDataClass
    {
        #region AnalyReportController
        private Dictionary<string, string> selectedIndustryID = new Dictionary<string, string>();

        public Dictionary<string, string> SelectedIndustryID
        {
            get { return selectedIndustryID; }
            set { selectedIndustryID = value; }
        }
        private Dictionary<string, string> selectedOrgID = new Dictionary<string, string>();

        public Dictionary<string, string> SelectedOrgID
        {
            get { return selectedOrgID; }
            set { selectedOrgID = value; }
        }
        private Dictionary<string, string> selectedStockIndustryRating = new Dictionary<string, string>();

        public Dictionary<string, string> SelectedStockIndustryRating
        {
            get { return selectedStockIndustryRating; }
            set { selectedStockIndustryRating = value; }
        }

        private Dictionary<string, string> selectedStockIndustryRatingChange = new Dictionary<string, string>();

        public Dictionary<string, string> SelectedStockIndustryRatingChange
        {
            get { return selectedStockIndustryRatingChange; }
            set { selectedStockIndustryRatingChange = value; }
        }

        private Dictionary<string, string> selectedReportType = new Dictionary<string, string>();

        public Dictionary<string, string> SelectedReportType
        {
            get { return selectedReportType; }
            set { selectedReportType = value; }
        }
        /// <summary>
        /// Unlike the dictionaries, this list allows duplicate entries and keeps insertion order.
        /// </summary>
        private List<string> selectedTypeShow = new List<string>();

        public List<string> SelectedTypeShow
        {
            get { return selectedTypeShow; }
            set { selectedTypeShow = value; }
        }
        private Dictionary<string, string> selectedConceptID = new Dictionary<string, string>();

        public Dictionary<string, string> SelectedConceptID
        {
            get { return selectedConceptID; }
            set { selectedConceptID = value; }
        }
        private List<string> selectedAuthor = new List<string>();

        public List<string> SelectedAuthor
        {
            get { return selectedAuthor; }
            set { selectedAuthor = value; }
        }
        private Dictionary<string, string> selectedAuthorGroup = new Dictionary<string, string>();

        public Dictionary<string, string> SelectedAuthorGroup
        {
            get { return selectedAuthorGroup; }
            set { selectedAuthorGroup = value; }
        }
        /// <summary>
        /// Starts as a DataTable with no columns, so rows cannot be added until a schema is defined
        /// or a filled table is assigned.
        /// </summary>
        private DataTable selectedSecurityCodes = new DataTable();

        public DataTable SelectedSecurityCodes
        {
            get { return selectedSecurityCodes; }
            set { selectedSecurityCodes = value; }
        }
        /// <summary>
        /// Defaults to DateTime.MinValue until set, as does EndDate; nothing here checks that the
        /// start comes before the end.
        /// </summary>
        private DateTime startDate;

        public DateTime StartDate
        {
            get { return startDate; }
            set { startDate = value; }
        }
        private DateTime endDate;

        public DateTime EndDate
        {
            get { return endDate; }
            set { endDate = value; }
        }
        /// <summary>
        /// Text and Title start null, unlike the collections.
        /// </summary>
        private string text;

        public string Text
        {
            get { return text; }
            set { text = value; }
        }
        private string title;

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// Starts true; the class never reads this flag itself, so its meaning rests on the code
        /// that consumes this object.
        /// </summary>
        private bool titleOrText = true;

        public bool TitleOrText
        {
            get { return titleOrText; }
            set { titleOrText = value; }
        }
        #endregion

    }
}

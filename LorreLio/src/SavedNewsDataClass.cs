/*
 * Holds one saved news search: the selected news types, their display texts, the selected industry
 * IDs, a table of security codes, a date range, text and title terms, and a title-or-text flag.
 * Both dictionaries, the list and the table start empty rather than null, but every setter stores
 * whatever it is given, null included. titleOrText starts true, and startDate and endDate hold
 * DateTime.MinValue until assigned.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace LorreLio
{
    public class SavedNewsDataClass
    {
        Dictionary<string, string> selectedNewsType = new Dictionary<string, string>();
        List<string> selectedTypeShow = new List<string>();
        Dictionary<string, string> selectedNewsIndustryID = new Dictionary<string, string>();
        /// <summary>
        /// The table starts with no columns or rows, so readers cannot rely on any schema until one
        /// is set.
        /// </summary>
        DataTable selectedSecurityCodes = new DataTable();
        bool titleOrText = true;
        DateTime startDate;
        DateTime endDate;
        string text;
        string title;

        public Dictionary<string, string> SelectedNewsType
        {
            get { return selectedNewsType; }
            set { selectedNewsType = value; }
        }

        public List<string> SelectedTypeShow
        {
            get { return selectedTypeShow; }
            set { selectedTypeShow = value; }
        }

        public Dictionary<string, string> SelectedNewsIndustryID
        {
            get { return selectedNewsIndustryID; }
            set { selectedNewsIndustryID = value; }
        }

        public DataTable SelectedSecurityCodes
        {
            get { return selectedSecurityCodes; }
            set { selectedSecurityCodes = value; }
        }

        public DateTime StartDate
        {
            get { return startDate; }
            set { startDate = value; }
        }

        public DateTime EndDate
        {
            get { return endDate; }
            set { endDate = value; }
        }

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        public bool TitleOrText
        {
            get { return titleOrText; }
            set { titleOrText = value; }
        }
    }
}

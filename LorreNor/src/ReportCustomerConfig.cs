/*
 * Holds one report's visible columns with their pixel widths and its sort column and direction.
 * LoadState parses these from memento strings. GetShowColumns and GetSortColumn write them back
 * out in the same "key:value" text form. Widths are scaled by QuoteFontManager on the way in and
 * divided by its DpiPercent on the way out, so the stored text and the in-memory values use
 * different units.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LorreNor
{
    public class ReportCustomerConfig : PersistableObject
    {
        #region Members and Accessors


        private string _reportName;
        public string ReprotName
        {
            get { return _reportName; }
            set { _reportName = value; }
        }

        private string _reportType;
        public string ReportType
        {
            get { return _reportType; }
            set { _reportType = value; }
        }

        /// <summary>
        /// Maps column name to its width after scaling; the constructor creates it empty.
        /// </summary>
        private Dictionary<string, int> _showColumns;
        public Dictionary<string, int> ShowColumns
        {
            get { return _showColumns; }
            set { _showColumns = value; }
        }

        private string _sortColumn;
        public string SortColumn
        {
            get { return _sortColumn; }
            set { _sortColumn = value; }
        }

        private EStorType _sortType;
        public EStorType StorType
        {
            get { return _sortType; }
            set { _sortType = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Only the name and an empty column map are set, and ReportType and the sort settings keep
        /// their defaults until LoadState runs.
        /// </summary>
        public ReportCustomerConfig(string reportName)
        {
            ReprotName = reportName;
            ShowColumns = new Dictionary<string, int>();
        }

        #endregion

        #region PersistableObject members


        public override void SaveState(IMemento memento)
        {
        }

        public override void LoadState(IMemento memento)
        {
            // Cleared first so that loading again replaces the column list instead of merging into
            // it.
            ShowColumns.Clear();
            ReportType = memento.GetString("Report");
            string showCols = memento.GetString("ShowColumns");
            if (!string.IsNullOrEmpty(showCols))
            {
                // The expected form is "name:width,name:width". An item without ':' is skipped. A
                // repeated name keeps the last width, and a width that is not a number makes
                // Convert.ToInt32 throw.
                string[] keyvals = showCols.Split(new char[] { ',' });
                foreach (string item in keyvals)
                {
                    if (item.Contains(":"))
                    {
                        string[] keyval = item.Split(new char[] { ':' });
                        ShowColumns[keyval[0]] = QuoteFontManager.Caculate_Dpi_PX(Convert.ToInt32(keyval[1]));   
                    }
                }
            }

            // When the key is missing or has no ':', SortColumn and StorType keep whatever values
            // they already had.
            string sortStr = memento.GetString("SortColumn");
            if (!string.IsNullOrEmpty(sortStr) && sortStr.Contains(":"))
            {
                string[] info = sortStr.Split(new char[] { ':' });
                SortColumn = info[0];
                // Enum.Parse throws if the text after ':' is not an EStorType name or number.
                StorType = (EStorType)Enum.Parse(typeof(EStorType), info[1]);
            }
        }

        #endregion

        public string GetShowColumns()
        {
            StringBuilder strBuilder = new StringBuilder();
            foreach (string colName in ShowColumns.Keys)
            {
                // Reverses the load-time scaling; the cast to int drops any fraction.
                strBuilder.AppendFormat("{0}:{1},", colName, (int)(ShowColumns[colName] / QuoteFontManager.DpiPercent));
            }

            // Removes the trailing comma; with no columns the result is an empty string.
            if (strBuilder.Length > 0)
                strBuilder.Length = strBuilder.Length - 1;

            return strBuilder.ToString();
        }

        public string GetSortColumn()
        {
            // If no sort was ever loaded, this yields ':' followed by StorType's default value,
            // which LoadState would read back as an empty column name.
            return SortColumn + ":" + StorType.ToString();
        }
    }
}

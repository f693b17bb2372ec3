/*
 * Holds the grid layout of one report: the shown columns, the available but hidden columns, the
 * sort column and direction, and two flags. ReportName and ReportType set at construction combine
 * into ReportIdentity. SetGridColumn takes a new column choice, keeps frozen columns at the front,
 * and falls back to sorting ascending by StockCode when the sort column is no longer shown.
 * ContainsInfoMine checks only the shown columns for one field index.
 */
using System.Collections.Generic;

namespace LorreNor
{
    public class ReportGridConfigAdapter
    {
        /// <summary>
        /// Shown columns in display order; frozen ones are kept first across SetGridColumn calls.
        /// </summary>
        private List<GridColumn> _ColSelected;
        /// <summary>
        /// Columns offered but not shown; SetGridColumn replaces them as a whole.
        /// </summary>
        private List<GridColumn> _ColExpand;
        private string _reportName;
        private string _reportType;
        private string _reportCaption;
        private string _sortCol;
        private EStorType _sortType;
        private bool _localiezd;
        private bool _columeSequenceCanChanged;

        public string ReportName
        {
            get { return _reportName; }
            set { _reportName = value; }
        }

        public string ReportType
        {
            get { return _reportType; }
            set { _reportType = value; }
        }

        public string ReportCaption
        {
            get { return _reportCaption; }
            set { _reportCaption = value; }
        }

        /// <summary>
        /// Example: ReportName "Daily" and ReportType "A" give "Daily_A". A null part adds an empty
        /// string, because C# concatenation treats null as "".
        /// </summary>
        public string ReportIdentity
        {
            get { return this.ReportName + "_" + this.ReportType; }            
        }

        public string SortCol
        {
            get { return _sortCol; }
            set { _sortCol = value; }
        }

        public EStorType StorType
        {
            get { return _sortType; }
            set { _sortType = value; }
        }

        public bool Localized
        {
            get { return _localiezd; }
            set { _localiezd = value; }
        }

        public bool ColumnSequenceCanChange
        {
            get { return _columeSequenceCanChanged; }
            set { _columeSequenceCanChanged = value; }
        }

        public List<GridColumn> ColSelected
        {
            get { return _ColSelected; }
        }

        public List<GridColumn> ColExpand
        {
            get { return _ColExpand; }
        }

        /// <summary>
        /// Both lists start empty, and SortCol stays null until it is set.
        /// </summary>
        public ReportGridConfigAdapter(string reportName, string reportType)
        {
            this.ReportName = reportName;
            this.ReportType = reportType;
            _ColSelected = new List<GridColumn>();
            _ColExpand = new List<GridColumn>();
        }

        public void SetGridColumn(List<GridColumn> colSelected,List<GridColumn> colUnselected)
        {
            // Frozen columns from the current selection go ahead of the caller's list. colSelected
            // is then appended unchanged, without removing columns that were already kept.
            List<GridColumn> coll = new List<GridColumn>();
            foreach (GridColumn column in this._ColSelected)
            {
                if (column.Frozen)
                {
                    coll.Add(column);
                }
            }
            this._ColSelected.Clear();
            this._ColSelected.AddRange(coll);
            this._ColSelected.AddRange(colSelected);
            this._ColExpand.Clear();
            this._ColExpand.AddRange(colUnselected);
            {
                // Stays true when no shown column's Name equals SortCol, which triggers the
                // fallback below.
                bool isFindColSortIndex = true;
                foreach (GridColumn column in _ColSelected)
                {
                    if (column.Name == this.SortCol)
                    {
                        isFindColSortIndex = false;
                        break;
                    }
                }
                if (isFindColSortIndex)
                {
                    // The fallback sorts ascending on StockCode even when no shown column has that
                    // name.
                    this.SortCol = "StockCode";
                    this.StorType = EStorType.Asc;
                }
            }
        }

        /// <summary>
        /// Scans the shown columns and stops at the first match. It returns false when none are
        /// shown; ColExpand is not checked.
        /// </summary>
        public bool ContainsInfoMine()
        {
            bool has = false;
            foreach (GridColumn column in this._ColSelected)
            {
                if (column.BindIndex == FieldIndex.InfoMine)
                {
                    has = true;
                    break;
                }              
            }
            return has;
        }
    }
}

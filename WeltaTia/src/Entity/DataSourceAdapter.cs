/*
 * Serializable selection state for periods and stocks. StatementsPeriod holds one reporting date
 * as strings, plus "1"/"0" category and checked flags. PeriodAdapter owns a list of those periods,
 * and each read of CheckedDatePeriod turns the checked, non-category entries into DateTime values
 * through ToDateTime. StocksAdapter keeps current, candidate and differing stock lists alongside
 * count and single/multi mode bookkeeping. Both adapters carry a public Changed field that starts
 * true.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

namespace WeltaTia.Entity
{
    /// <summary>
    /// Every member is a string, so the date parts and flags are only checked when ToDateTime
    /// parses them or PeriodToDateTime compares a flag with "1".
    /// </summary>
    [Serializable]
    public class StatementsPeriod
    {
        private string _ID;
        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _PID;
        public string PID
        {
            get { return _PID; }
            set { _PID = value; }
        }

        private string _Caption;
        public string Caption
        {
            get { return _Caption; }
            set { _Caption = value; }
        }

        private string _PeriodName;
        public string PeriodName
        {
            get { return _PeriodName; }
            set { _PeriodName = value; }
        }

        private string _Month;
        public string Month
        {
            get { return _Month; }
            set { _Month = value; }
        }

        private string _Day;
        public string Day
        {
            get { return _Day; }
            set { _Day = value; }
        }

        private string _YearName;
        public string YearName
        {
            get { return _YearName; }
            set { _YearName = value; }
        }

        private string _IsCategory;
        public string IsCategory
        {
            get { return _IsCategory; }
            set { _IsCategory = value; }
        }

        private string _IsChecked;
        public string IsChecked
        {
            get { return _IsChecked; }
            set { _IsChecked = value; }
        }

        public StatementsPeriod()
        { }

        /// <summary>
        /// Joins the parts with dashes and parses the result, so YearName "2020", Month "12", Day
        /// "31" gives "2020-12-31" and December 31, 2020. A missing or non-numeric part leaves a
        /// string Convert.ToDateTime cannot parse, and it throws FormatException.
        /// </summary>
        public DateTime ToDateTime()
        {
            return Convert.ToDateTime(YearName + "-" + Month + "-" + Day); ;
        }
    }

    /// <summary>
    /// Stocks is the working selection that Count and the indexer read, while AllCandidateStocks
    /// and DiffStocks are separate lists. The Previous* members keep the earlier count and mode
    /// next to the current ones.
    /// </summary>
    [Serializable]
    public class StocksAdapter
    {

        private EnumMultyOrSingleStock _MultyOrSingleStock;
        public EnumMultyOrSingleStock MultyOrSingleStock
        {
            get { return _MultyOrSingleStock; }
            set { _MultyOrSingleStock = value; }
        }

        private bool _isStockCountChanged;
        public bool IsStockCountChanged
        {
            get { return _isStockCountChanged; }
            set { _isStockCountChanged = value; }
        }


        /// <summary>
        /// Reads Stocks directly, so it throws if Stocks has been set to null.
        /// </summary>
        public int Count
        {
            get { return Stocks.Count; }
        }

        private int _PreviousCount;
        public int PreviousCount
        {
            get { return _PreviousCount; }
            set { _PreviousCount = value; }
        }

        private EnumMultyOrSingleStock _PreviousMultyOrSingle;
        public EnumMultyOrSingleStock PreviousMultyOrSingle
        {
            get { return _PreviousMultyOrSingle; }
            set { _PreviousMultyOrSingle = value; }
        }

        private List<Stock> _AllCandidateStocks;
        public List<Stock> AllCandidateStocks
        {
            get { return _AllCandidateStocks; }
            set { _AllCandidateStocks = value; }
        }

        private List<Stock> _Stocks;
        public List<Stock> Stocks
        {
            get { return _Stocks; }
            set { _Stocks = value; }
        }


        EnumStockAction _action;
        public EnumStockAction Action
        {
            get { return _action; }
            set { _action = value; }
        }

        /// <summary>
        /// Starts true, so a new adapter counts as changed until some caller clears the field.
        /// </summary>
        public bool Changed = true;

        private bool _IsCheckedAll;
        public bool IsCheckedAll
        {
            get { return _IsCheckedAll; }
            set { _IsCheckedAll = value; }
        }

        private List<Stock> _DiffStocks;
        public List<Stock> DiffStocks
        {
            get { return _DiffStocks; }
            set { _DiffStocks = value; }
        }

        /// <summary>
        /// An index at or past the end returns null instead of throwing. A negative index still
        /// reaches the list and throws. The setter has no bounds check, so any out-of-range index
        /// there throws.
        /// </summary>
        public Stock this[int index]
        {
            get
            {
                if (index >= Stocks.Count)
                    return null;

                return Stocks[index];
            }
            set
            {
                Stocks[index] = value;
            }
        }

        /// <summary>
        /// 20 is only the starting capacity, not a limit. The adapter starts flagged as
        /// count-changed, with both the current and previous modes set to Single.
        /// </summary>
        public StocksAdapter()
        {
            Stocks = new List<Stock>(20);
            AllCandidateStocks = new List<Stock>(20);
            DiffStocks = new List<Stock>(20);
            this.IsStockCountChanged = true;
            MultyOrSingleStock = EnumMultyOrSingleStock.Single;
            PreviousMultyOrSingle = EnumMultyOrSingleStock.Single;
        }
    }

    /// <summary>
    /// Holds the period choice. Periods is the source list, and CheckedDatePeriod is its filtered
    /// DateTime view, ordered by IsAscending.
    /// </summary>
    [Serializable]
    public class PeriodAdapter
    {
        private bool _IsAll;
        public bool IsAll
        {
            get { return _IsAll; }
            set { _IsAll = value; }
        }

        private int _StartYear;
        public int StartYear
        {
            get { return _StartYear; }
            set { _StartYear = value; }
        }

        private int _EndYear;
        public int EndYear
        {
            get { return _EndYear; }
            set { _EndYear = value; }
        }

        private bool _FirstQuarter;
        public bool FirstQuarter
        {
            get { return _FirstQuarter; }
            set { _FirstQuarter = value; }
        }

        private bool _CenterStatements;
        public bool CenterStatements
        {
            get { return _CenterStatements; }
            set { _CenterStatements = value; }
        }

        private bool _ThirdQuartor;
        public bool ThirdQuartor
        {
            get { return _ThirdQuartor; }
            set { _ThirdQuartor = value; }
        }

        private bool _AnnualStatements;
        public bool AnnualStatements
        {
            get { return _AnnualStatements; }
            set { _AnnualStatements = value; }
        }

        /// <summary>
        /// Defaults to true, and Clone copies it.
        /// </summary>
        private bool _Expanded = true;
        public bool Expanded
        {
            get { return _Expanded; }
            set { _Expanded = value; }
        }

        private List<StatementsPeriod> _DeffWithPre;
        public List<StatementsPeriod> DeffWithPre
        {
            get { return _DeffWithPre; }
            set { _DeffWithPre = value; }
        }

        private EnumTreeSourceAction _Action;
        public EnumTreeSourceAction Action
        {
            get { return _Action; }
            set { _Action = value; }
        }

        private List<StatementsPeriod> _Periods;
        public List<StatementsPeriod> Periods
        {
            get { return _Periods; }
            set { _Periods = value; }
        }

        /// <summary>
        /// Computed again on every read, so each call returns a new list and editing that list does
        /// not touch Periods.
        /// </summary>
        public List<DateTime> CheckedDatePeriod
        {
            get { return this.PeriodToDateTime(); }
        }

        private bool _IsAscending;
        public bool IsAscending
        {
            get { return _IsAscending; }
            set { _IsAscending = value; }
        }

        /// <summary>
        /// Defaults to true, while the other boolean options default to false.
        /// </summary>
        private bool _IsConsolidatedFinancialStatements = true;
        public bool IsConsolidatedFinancialStatements
        {
            get { return _IsConsolidatedFinancialStatements; }
            set { _IsConsolidatedFinancialStatements = value; }
        }

        public bool Changed = true;

        /// <summary>
        /// Leaves Periods null; PeriodToDateTime then returns an empty list rather than failing.
        /// </summary>
        public PeriodAdapter()
        {

        }

        /// <summary>
        /// Passing true seeds five year-end periods. Passing false creates an empty but non-null
        /// Periods list.
        /// </summary>
        public PeriodAdapter(bool IfContaninsDefaultPeriods)
        {
            Periods = new List<StatementsPeriod>();
            if (IfContaninsDefaultPeriods)
            {
                // With current year Y, i runs from Y-1 down to Y-5, giving five items newest
                // first, each set to December 31, checked and not a category. ID, PID, Caption and
                // PeriodName stay null.
                for (int i = DateTime.Now.Year - 1; i > DateTime.Now.Year - 6; i--)
                {
                    StatementsPeriod item = new StatementsPeriod();
                    item.IsCategory = "0";
                    item.YearName = i.ToString();
                    item.Month = "12";
                    item.Day = "31";
                    item.IsChecked = "1";
                    Periods.Add(item);
                }
            }
        }
        /// <summary>
        /// Keeps entries whose IsCategory is anything but "1", null included, and whose IsChecked
        /// is exactly "1". Category rows and unchecked rows are skipped.
        /// </summary>
        private List<DateTime> PeriodToDateTime()
        {
            List<DateTime> vacation_list = new List<DateTime>();
            if (Periods == null)
                return vacation_list;

            // Walks the list backwards. With the default newest-first periods this yields the
            // oldest date first; otherwise list order is kept.
            if (IsAscending)
            {
                for (int index = Periods.Count - 1; index > -1; index--)
                {
                    StatementsPeriod item = Periods[index];
                    if ((item.IsCategory != "1") && (item.IsChecked == "1"))
                    {
                        vacation_list.Add(item.ToDateTime());
                    }
                }
            }
            else
            {
                foreach (StatementsPeriod item in Periods)
                {
                    if ((item.IsCategory != "1") && (item.IsChecked == "1"))
                    {
                        vacation_list.Add(item.ToDateTime());
                    }
                }
            }

            return vacation_list;
        }

        /// <summary>
        /// Copies the options one by one onto an adapter built with default periods. Changed is not
        /// copied, so the copy starts with Changed true.
        /// </summary>
        public PeriodAdapter Clone()
        {
            PeriodAdapter item = new PeriodAdapter(true);
            item.Action = this.Action;
            item.AnnualStatements = this.AnnualStatements;
            item.CenterStatements = this.CenterStatements;
            item.EndYear = this.EndYear;
            item.FirstQuarter = this.FirstQuarter;
            item.IsAll = this.IsAll;
            item.IsAscending = this.IsAscending;
            item.IsConsolidatedFinancialStatements = this.IsConsolidatedFinancialStatements;
            item.StartYear = this.StartYear;
            // Replaces the five generated defaults with the same list object, so the clone and the
            // original share Periods, and DeffWithPre likewise. Adding or checking a period
            // through either adapter shows in both.
            item.Periods = this.Periods;
            item.DeffWithPre = this.DeffWithPre;
            item.ThirdQuartor = this.ThirdQuartor;
            item.Expanded = this.Expanded;
            return item;
        }
    }
}

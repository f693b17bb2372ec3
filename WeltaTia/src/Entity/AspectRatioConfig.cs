/*
 * Holds settings for period-over-period growth calculations: six on/off switches for year, chain
 * and fixed-base growth, each with a ratio variant, plus Average and Sum switches, a base year and
 * a statement-period code. FixedStatementsPeriod combines the year and the period code into a
 * calendar date. The constructor turns every growth switch off, selects the year-end period and
 * sets the year to the one before the current year.
 */
using System;
namespace WeltaTia.Entity
{
    [Serializable]
    public class AspectRatioConfig
    {

        /// <summary>
        /// Public flag that starts true; nothing in this class reads or resets it, so its meaning
        /// depends on the code that uses it.
        /// </summary>
        public bool Changed = true;

        #region YearIncrease
        private bool _YearIncrease;

        public bool YearIncrease
        {
            get { return _YearIncrease; }
            set { _YearIncrease = value; }
        }
        #endregion
        #region YearIncreaseRatio
        private bool _YearIncreaseRatio;

        public bool YearIncreaseRatio
        {
            get { return _YearIncreaseRatio; }
            set { _YearIncreaseRatio = value; }
        }
        #endregion
        #region ChainIncrease
        private bool _ChainIncrease;

        public bool ChainIncrease
        {
            get { return _ChainIncrease; }
            set { _ChainIncrease = value; }
        }
        #endregion
        #region ChainIncreaseRatio
        private bool _ChainIncreaseRatio;

        public bool ChainIncreaseRatio
        {
            get { return _ChainIncreaseRatio; }
            set { _ChainIncreaseRatio = value; }
        }
        #endregion
        #region FixedBaseIncrease
        private bool _FixedBaseIncrease;

        public bool FixedBaseIncrease
        {
            get { return _FixedBaseIncrease; }
            set { _FixedBaseIncrease = value; }
        }
        #endregion
        #region FixedBaseIncreaseRatio
        private bool _FixedBaseIncreaseRatio;

        public bool FixedBaseIncreaseRatio
        {
            get { return _FixedBaseIncreaseRatio; }
            set { _FixedBaseIncreaseRatio = value; }
        }
        #endregion


        #region FixedYear
        private string _FixedYear;

        public string FixedYear
        {
            get { return _FixedYear; }
            set { _FixedYear = value; }
        }
        #endregion


        #region StatementsPeriod
        private string _StatementsPeriod;

        public string StatementsPeriod
        {
            get { return _StatementsPeriod; }
            set { _StatementsPeriod = value; }
        }
        #endregion

        /// <summary>
        /// Builds the date by joining FixedYear with the month and day for the StatementsPeriod
        /// code, so FixedYear "Y" with "0630" parses "Y-06-30". FixedYear must hold a year string
        /// that Convert.ToDateTime can parse, or the getter throws.
        /// </summary>
        public DateTime FixedStatementsPeriod
        {
            get
            {
                switch (StatementsPeriod)
                {
                    case "1231":
                        return Convert.ToDateTime(FixedYear + "-12-31");
                    case "0930":
                        return Convert.ToDateTime(FixedYear + "-09-30");
                    case "0630":
                        return Convert.ToDateTime(FixedYear + "-06-30");
                    case "0331":
                        return Convert.ToDateTime(FixedYear + "-03-31");
                    // Any code other than the four listed, including null, falls back to the year
                    // end, the same as "1231".
                    default:
                        return Convert.ToDateTime(FixedYear + "-12-31");
                           
                }
            }
        }


        #region Average
        private bool _Average;

        public bool Average
        {
            get { return _Average; }
            set { _Average = value; }
        }
        #endregion

        #region Sum
        private bool _Sum;

        public bool Sum
        {
            get { return _Sum; }
            set { _Sum = value; }
        }
        #endregion
      
      

        /// <summary>
        /// 构造函数
        /// </summary>
        public AspectRatioConfig()
        {
            ChainIncrease = false;
            ChainIncreaseRatio = false;
            FixedBaseIncrease = false;
            FixedBaseIncreaseRatio = false;
            // "1231" selects the year-end date in FixedStatementsPeriod; the constructor leaves
            // Average and Sum at their default false.
            StatementsPeriod = "1231";
            YearIncrease = false;
            YearIncreaseRatio = false;
            // The base year is the current year minus one, taken from the local clock each time an
            // instance is built.
            FixedYear = (DateTime.Now.Year - 1).ToString();
           
        }

    }
}

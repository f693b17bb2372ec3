namespace LordeRex.Entity
{
    /// <summary>
    /// 报告期的季度
    /// </summary>
    public enum ReportDateByQuarter
    {
        QuarterOne = 1,
        QuarterTwo = 2,
        QuarterThree = 3,
        QuarterFour = 4
    }

    /// <summary>
    /// 多报告期：起止年度及所选季度（按年度、季度展开为多个报告期）
    /// </summary>
    public class ReportDateItem
    {
        private string beginYear;
        private string endYear;
        private ReportDateByQuarter[] reportQuarterDate;

        /// <summary>
        /// 起始年度
        /// </summary>
        public string BeginYear
        {
            get { return beginYear; }
            set { beginYear = value; }
        }

        /// <summary>
        /// 截止年度
        /// </summary>
        public string EndYear
        {
            get { return endYear; }
            set { endYear = value; }
        }

        /// <summary>
        /// 所选季度
        /// </summary>
        public ReportDateByQuarter[] ReportQuarterDate
        {
            get { return reportQuarterDate; }
            set { reportQuarterDate = value; }
        }
    }
}

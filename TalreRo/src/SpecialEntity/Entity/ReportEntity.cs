using System;

namespace TalreRo.SpecialEntity.Entity
{
    /// <summary>
    /// 报告期: one report date with its year, month and quarter (report type) texts.
    /// </summary>
    public class ReportEntity
    {
        public DateTime DateTime { get; set; }
        public string StrYear { get; set; }
        public string StrMonth { get; set; }
        public string StrQuarter { get; set; }
    }
}

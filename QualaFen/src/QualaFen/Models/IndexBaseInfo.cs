/*
 * Holds the descriptive and rule settings of one index as plain auto-properties: name, code,
 * block, category, creator, base time and point, rule text, weighting rule, and three day-count
 * values, none validated or defaulted.
 */
namespace QualaFen.Models
{
    using RenviLin;
    using System;
    using System.Runtime.CompilerServices;

    public class IndexBaseInfo
    {
        // Properties
        public string IndexName { get; set; }
        public string IndexCode { get; set; }

        public string BelongBlock { get; set; }
        public IndexCategory IndexCategory { get; set; }
        public string Creator { get; set; }
        public DateTime IndexBaseTime { get; set; }
        public double IndexBasePoint { get; set; }
        public double IndexDesc { get; set; }
        public string IndexRule { get; set; }
        public WeightNumRuleType IndexWeightRule { get; set; }
        public double NewAddInInterval { get; set; }
        public double SuspensionDays { get; set; }
        public double ResumeDays { get; set; }

    }
}

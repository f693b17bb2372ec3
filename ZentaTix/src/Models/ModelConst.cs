/*
 * Holds two enums: AnalysisType, which DataRetriveHelper passes to ConstValues lookups to choose
 * source tables, fields and time-series handling, and GridType, which has the values Parent and
 * Sub.
 */
namespace ZentaTix.Models {
    /// <summary>
    /// 指指分析的七大体系枚举
    /// </summary>
    public enum AnalysisType {
        TradeTimePointAnalysis,
        FinanceTimePointAnalysis,
        ReturnTimePointAnalysis,
        RiskTimePointAnalysis,
        RiskRewardTimePointAnalysis,
        IndexComponentTimePointAnalysis,
        TradeTimeSeriesAnalysis,
        FinanceTimeSeriesAnalysis,
        RiskRewardTimeSeriesAnalysis,
    }

    public enum GridType {
        Parent,
        Sub,
    }
}

namespace LanraVel
{
    /// <summary>
    /// 风险收益指标类型
    /// </summary>
    public enum IndexType
    {
        Alpha,
        Beta,
        Sharp,
        Treynor,
        Jensen,
        AnnualReturn,
        AnnualRisk,
        AverageReturn,
        DownsideRisk,
        FunctionRisk,
        NegBenchRate,
        RankScore,
        GeometricMean,
        AverageRiskReturn,
        GeometricMeanRisk,
        TimeAbility,
        StockAbility,
        TrackingError,
        InformationRatio,
        Sortino,
        Correlation,
        MaxDrawdown,
        RSquared,
        ExcessReturn,
    }
}

using System;

namespace SolvaNo.Common {
    /// <summary>
    /// How financial leverage is removed from beta: not at all, by book or market value weights, or
    /// by user-set weights.
    /// </summary>
    internal enum FinanceLevelEliminationType {
        /// <summary>
        /// 不消除
        /// </summary>
        NoElimination,
        /// <summary>
        /// 按账面价值比率
        /// </summary>
        BookValueRatio,
        /// <summary>
        /// 按市场价值比率
        /// </summary>
        MarketValueRatio,
        /// <summary>
        /// 自定义权重
        /// </summary>
        Custom
    }


    internal enum ValuationType {
        /// <summary>
        /// Beta系数
        /// </summary>
        BETA,
        /// <summary>
        /// 加权平均资本成本
        /// </summary>
        WACC,
        /// <summary>
        /// 股利折现模型
        /// </summary>
        DDM
    }

    /// <summary>
    /// Return period for beta regression; DDM marks a return derived from the dividend-discount
    /// model instead.
    /// </summary>
    internal enum CalculateType {
        /// <summary>
        /// 按天计算的收益率
        /// </summary>
        Day,
        /// <summary>
        /// 按周计算的收益率
        /// </summary>
        Week,
        /// <summary>
        /// 按月计算的收益率
        /// </summary>
        Month,
        /// <summary>
        /// 股利折现计算的收益率
        /// </summary>
        DDM
    }

    /// <summary>
    /// Selects the return formula: simple return including dividends, or its logarithmic form.
    /// </summary>
    internal enum YieldCalculateType {
        /// <summary>
        /// 一般情况：(Pt+Dt)/Pt-1-1
        /// </summary>
        Common,
        /// <summary>
        /// Ln(收益率)
        /// </summary>
        Ln
    }

    public static class Constant {
        public const string CalIndexServiceName = "Index";
    }

    public delegate void ShowForm();
}

using ZenraBex;

namespace RenmeDor
{
    /// <summary>
    /// 定价分析（浮息债页）：现金流含基础利率与固定利差。
    /// </summary>
    public class PricingAnalysisFloated : PricingAnalysisFixed
    {
        protected override bool IsOwnKind(CouponKind kind)
        {
            return kind == CouponKind.Float;
        }

        protected override string CashFlowHeader
        {
            get { return PricingAnalysisHelper.CashFlowHeader_FuXi; }
        }

        protected override string DefaultBondCode
        {
            get { return "240911.IB"; }
        }
    }
}

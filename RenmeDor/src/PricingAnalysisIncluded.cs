using ZenraBex;

namespace RenmeDor
{
    /// <summary>
    /// 定价分析（含权债页）：固息含权与浮息含权债。
    /// </summary>
    public class PricingAnalysisIncluded : PricingAnalysisFixed
    {
        protected override bool IsOwnKind(CouponKind kind)
        {
            return kind == CouponKind.FixedExercise || kind == CouponKind.FloatExercise;
        }

        protected override string DefaultBondCode
        {
            get { return "240912.IB"; }
        }
    }
}

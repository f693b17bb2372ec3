/*
 * Computes dividend-discount valuations: a theoretical share price from a discount rate, and an
 * internal return rate, which is the discount rate implied by a market price. Each public method
 * switches on the growth type. Zero and stable growth use closed forms on YearProfitPerShare,
 * while staged growth uses lastestYearDps through a three-part price formula. The staged return
 * rate is found by repricing with trial rates through that same formula, so price and rate depend
 * on the same condition fields.
 */
using System;
using SolvaNo.Data.DDM;

namespace SolvaNo.Calculate.DDM
{
    public class DdmCalculateUtil
    {
        /// <summary>
        /// 估值模型计算理论股价
        /// </summary>
        /// <param name="type"></param>
        /// <param name="condition"></param>
        /// <param name="resultData"></param>
        /// <param name="lastestYearDps"></param>
        /// <returns></returns>
        public static double CalTheoreticalPrice(IncreaseType type, DdmSingleConditionData condition, DdmSingleResultData resultData, double lastestYearDps)
        {
            // Growth types not listed in the switch fall through to a price of 0.
            switch (type)
            {
                case IncreaseType.ZeroIncreasement:
                    // A zero capital cost returns 0 instead of dividing by zero; otherwise the
                    // price is the per-share amount over the cost, e.g. 1.2 / 0.08 = 15.
                    if (resultData.CapitalCost.Equals(0))
                    {
                        return 0;
                    }
                    return  resultData.YearProfitPerShare / resultData.CapitalCost;
                case IncreaseType.StableIncreasement:
                    // This is the Gordon growth form D(1+g)/(k-g); e.g. D=1, g=0.05, k=0.1 gives
                    // 1.05 / 0.05 = 21. A cost equal to the growth rate returns 0 instead of a
                    // zero divisor.
                    if (resultData.CapitalCost.Equals(condition.ExpBebefitIncRate))
                    {
                        return 0;
                    }
                    return resultData.YearProfitPerShare * (1 + condition.ExpBebefitIncRate) / (resultData.CapitalCost - condition.ExpBebefitIncRate);
                case IncreaseType.StageIncreasement:
                    return CalLevelTheoreticalPrice(condition, resultData, lastestYearDps, resultData.CapitalCost);
            }
            return 0;
        }
        /// <summary>
        /// Three-stage price. O discounts N1 years of dividends growing at the high rate. P
        /// discounts T transition years whose growth falls linearly from the high rate to the
        /// stable rate. Q is a stable-growth terminal value at year N1+T, discounted back to today.
        /// When T is zero, both transition loops are skipped.
        /// </summary>
        private static double CalLevelTheoreticalPrice(DdmSingleConditionData condition, DdmSingleResultData resultData, double lastestYearDps, double capitalCost)
        {
            double O = 0, P = 0, Q = 0;
            int i;
            for (i = 1; i <= condition.OutsizedIncrStageYear; i++)
            {
                O += lastestYearDps * Math.Pow(1 + condition.ExpBebefitIncRate, i) / Math.Pow(1 + capitalCost, i);
            }
            int j = condition.OutsizedIncrStageYear + 1, k = condition.OutsizedIncrStageYear + condition.TranIncrStageYear;
            double p = 1;
            for (int m = j; m <= k; m++)
            {
                p = 1;
                for (int n = j; n <= m; n++)
                {
                    // Year n of the transition grows at g - (g - gs)/T × (n - N1). With g=0.1,
                    // gs=0.04, N1=2 and T=2, the rates are 0.07 in year 3 and 0.04 in year 4, so
                    // the last transition year already grows at the stable rate.
                    p = p * (1 + condition.ExpBebefitIncRate - (condition.ExpBebefitIncRate - condition.ExpStableBebefitIncRate) / condition.TranIncrStageYear * (n - condition.OutsizedIncrStageYear));
                }
                P += lastestYearDps * Math.Pow(1 + condition.ExpBebefitIncRate, condition.OutsizedIncrStageYear) * p / Math.Pow(1 + capitalCost, m);
            }
            double q = 1;
            for (int r = 1; r <= condition.TranIncrStageYear; r++)
            {
                // q is the cumulative transition growth through year N1+T, the same product P
                // reaches in its last year; it sets the dividend that the terminal value grows
                // from.
                q = q * (1 + condition.ExpBebefitIncRate - (condition.ExpBebefitIncRate - condition.ExpStableBebefitIncRate) / condition.TranIncrStageYear * r);
            }
            // The terminal value is the next dividend at stable growth divided by (k - gs), then
            // discounted over all N1+T years.
            Q = lastestYearDps * Math.Pow(1 + condition.ExpBebefitIncRate, condition.OutsizedIncrStageYear) * q 
                * ((1 + condition.ExpStableBebefitIncRate) / (capitalCost - condition.ExpStableBebefitIncRate) * (1 / Math.Pow(1 + capitalCost, condition.OutsizedIncrStageYear + condition.TranIncrStageYear)));

            return O + P + Q;
        }

        /// <summary>
        /// 估值模型计算内部收益率
        /// </summary>
        /// <param name="type"></param>
        /// <param name="condition"></param>
        /// <param name="resultData"></param>
        /// <param name="lastestClosedPrice"></param>
        /// <param name="lastestYearDps"></param>
        /// <returns></returns>
        public static double CalInternalReturnRate(IncreaseType type, DdmSingleConditionData condition, DdmSingleResultData resultData, double lastestClosedPrice,double lastestYearDps)
        {
            double d;
            switch (type)
            {
                case IncreaseType.ZeroIncreasement:
                    // Zero growth gives yield = per-share amount / price; a zero price returns 0.
                    if (lastestClosedPrice.Equals(0))
                    {
                        return 0;
                    }
                    return resultData.YearProfitPerShare / lastestClosedPrice;
                case IncreaseType.StableIncreasement:
                    // 稳定增长：内部收益率 = 下一年红利 / 最新收盘价 + 增长率；收盘价为0时返回0
                    d = lastestClosedPrice;
                    if (d.Equals(0))
                    {
                        return 0;
                    }
                    return resultData.YearProfitPerShare * (1 + condition.ExpBebefitIncRate) / d + condition.ExpBebefitIncRate;
                case IncreaseType.StageIncreasement:
                    return CalLevelInternelProfitRate(condition, resultData, lastestClosedPrice, lastestYearDps);
            }
            return 0;
        }
        /// <summary>
        /// Scans trial rates from 0.0001 to 0.3 in 0.0001 steps, pricing each with the staged
        /// formula. Among rates whose price lies within 0.01 of the close, it keeps the closest. It
        /// returns as soon as a qualifying rate is further off than the best so far; e.g.
        /// qualifying gaps 0.008, 0.003, 0.006 return the rate that gave 0.003.
        /// </summary>
        private static double CalLevelInternelProfitRate(DdmSingleConditionData condition, DdmSingleResultData resultData, double lastestClosedPrice, double lastestYearDps)
        {
            double d = 0;
            // e starts at 1, above the 0.01 tolerance, so the first qualifying rate is always
            // accepted.
            double e = 1;
            
            // Fallback result when no rate in the scan brings the price within 0.01 of lastestClosedPrice.
            double r =resultData.CapitalCost;
            //最好精度设置0.0001，精度太低取值范围设置和误差一块调整使用                
            for (double f = 0.0001f; f <= 0.3f; f += 0.0001f)//r 折现率
            {
                d = Math.Abs(CalLevelTheoreticalPrice(condition, resultData, lastestYearDps, f) - lastestClosedPrice);
                if (d <= 0.01f)
                {
                    if (d > e)
                    {
                        //r估算失败时，取财务费用为折现率
                        return r;
                    }
                    else
                    {
                        e = d;
                        r = f;
                    }

                }

            }
            return r;
        }
    }
}

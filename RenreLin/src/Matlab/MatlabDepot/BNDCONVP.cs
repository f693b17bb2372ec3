namespace RenreLin.Matlab.MatlabDepot
{
    using System;
    using System.Collections;

    /// <summary>
    /// 由净价求债券凸性，对应 matlab 的 bndconvp 函数：先由净价解出到期收益率，再按 bndconvy 计算
    /// [YearConvexity, PerConvexity] = bndconvp(Price, CouponRate, Settle, Maturity, Period, Basis, EndMonthRule)
    /// </summary>
    public class BNDCONVP : IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            if (param.Length < 4)
            {
                throw new Exception("Finance:bndconvp:tooFewInputs, Too few inputs");
            }
            var bonds = BondCashFlow.FromParams(param, 1);
            double[] prices = BondCashFlow.Doubles(param[0]);
            double[] y = new double[bonds.Count];
            for (int i = 0; i < y.Length; i++) y[i] = bonds[i].YieldFromCleanPrice(prices[Math.Min(i, prices.Length - 1)]);
            return BondCashFlow.Convexities(bonds, y);
        }
    }
}

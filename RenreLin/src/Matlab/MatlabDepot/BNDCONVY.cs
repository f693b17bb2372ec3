namespace RenreLin.Matlab.MatlabDepot
{
    using System;
    using System.Collections;

    /// <summary>
    /// 由收益率求债券凸性，对应 matlab 的 bndconvy 函数：
    /// [YearConvexity, PerConvexity] = bndconvy(Yield, CouponRate, Settle, Maturity, Period, Basis, EndMonthRule)
    /// </summary>
    public class BNDCONVY : IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            if (param.Length < 4)
            {
                throw new Exception("Finance:bndconvy:tooFewInputs, Too few inputs");
            }
            var bonds = BondCashFlow.FromParams(param, 1);
            double[] yields = BondCashFlow.Doubles(param[0]);
            double[] y = new double[bonds.Count];
            for (int i = 0; i < y.Length; i++) y[i] = yields[Math.Min(i, yields.Length - 1)];
            return BondCashFlow.Convexities(bonds, y);
        }
    }
}

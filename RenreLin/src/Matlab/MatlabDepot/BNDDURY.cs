namespace RenreLin.Matlab.MatlabDepot
{
    using System;
    using System.Collections;

    /// <summary>
    /// 由收益率求债券久期，对应 matlab 的 bnddury 函数：
    /// [ModDuration, YearDuration, PerDuration] = bnddury(Yield, CouponRate, Settle, Maturity, Period, Basis, EndMonthRule)
    /// </summary>
    public class BNDDURY : IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            if (param.Length < 4)
            {
                throw new Exception("Finance:bnddury:tooFewInputs, Too few inputs");
            }
            var bonds = BondCashFlow.FromParams(param, 1);
            double[] yields = BondCashFlow.Doubles(param[0]);
            double[] y = new double[bonds.Count];
            for (int i = 0; i < y.Length; i++) y[i] = yields[Math.Min(i, yields.Length - 1)];
            return BondCashFlow.Durations(bonds, y);
        }
    }
}

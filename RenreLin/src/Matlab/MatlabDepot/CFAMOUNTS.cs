namespace RenreLin.Matlab.MatlabDepot
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// 债券现金流，对应 matlab 的 cfamounts 函数：[CFAmounts, CFDates, CFTimes] = cfamounts(CouponRate, Settle, Maturity, {Period, Basis, EndMonthRule, IssueDate, FirstCouponDate, LastCouponDate, StartDate, Face})
    /// 每只债券一行：第一列为结算日(金额为负的应计利息，时间 0)，其后为各票息日的现金流及其距结算日的时间(按 BNDPRICE、BNDYIELD 的贴现：半年数，Basis 8-12 为年数)；行长不足处为 null。
    /// 日期以 matlab 序列日(datenum)返回。
    /// </summary>
    public class CFAMOUNTS : IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            if (param.Length < 3)
            {
                throw new Exception("Finance:cfamounts:tooFewInputs, Too few inputs");
            }
            object[] options = param.Length > 3 ? param[3] as object[] : null;
            object[] bondParams = new object[]
            {
                null, param[0], param[1], param[2],
                options != null && options.Length > 0 ? options[0] : null,
                options != null && options.Length > 1 ? options[1] : null,
                options != null && options.Length > 2 ? options[2] : null,
                options != null && options.Length > 7 ? options[7] : null
            };
            List<BondCashFlow> bonds = BondCashFlow.FromParams(bondParams, 1);
            int width = 0;
            foreach (BondCashFlow bond in bonds) width = Math.Max(width, bond.Amounts.Count + 1);
            double?[,] amounts = new double?[bonds.Count, width];
            double?[,] dates = new double?[bonds.Count, width];
            double?[,] times = new double?[bonds.Count, width];
            MatLabFun fun = new MatLabFun();
            for (int i = 0; i < bonds.Count; i++)
            {
                BondCashFlow bond = bonds[i];
                amounts[i, 0] = -bond.AccruedInterest;
                dates[i, 0] = fun.datenum(bond.Settle);
                times[i, 0] = 0;
                for (int k = 0; k < bond.Amounts.Count; k++)
                {
                    amounts[i, k + 1] = bond.Amounts[k];
                    dates[i, k + 1] = fun.datenum(bond.Dates[k]);
                    times[i, k + 1] = bond.Times[k] * (fun.Isisma(new double[] { bond.Basis })[0] ? 1 : 2) / bond.Period;
                }
            }
            return new Hashtable() { { "CFAmounts", amounts }, { "CFDates", dates }, { "CFTimes", times } };
        }
    }
}

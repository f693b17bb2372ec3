/*
 * Converts bond prices to yields and hands those yields to BNDDURY, whose table is returned
 * unchanged. Scalars in the price, coupon, maturity, basis and end-of-month positions are first
 * wrapped into one-element arrays, so callers may pass either form. Instargbond then expands the
 * arguments into a per-bond set. BNDYIELD computes yields from the prices with that set. Its
 * result, flattened to a plain array, takes the place of the prices in the BNDDURY call.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace RenreLin.Matlab.MatlabDepot
{
    public class BNDDURP:IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            return bnddurp(param);
        }


        private Hashtable bnddurp(object[] param)
        {
            // The check needs 4 values; positions 4 and 5 are optional and read only when
            // present.
            if (param.Length < 4)
            {
                throw new Exception("Finance:bndprice:tooFewInputs, Too few inputs");
            }

            // The as cast gives null for a scalar; the checks below then wrap scalar doubles and
            // DateTimes into one-element arrays.
            double[] Price = param[0] as double[];
            double[] Coupon = param[1] as double[];
            DateTime Settle = Convert.ToDateTime(param[2]);
            DateTime[] Maturity = param[3] as DateTime[];
            double[] Basis = param.Length > 4 ? param[4] as double[] : null;
            double[] EndMonthRule = param.Length > 5 ? param[5] as double[] : null;


            if (Price == null && param[0] !=null && param[0].GetType() == typeof(double))
            {
                Price = new double[1];
                Price[0] = Convert.ToDouble(param[0]);
            }
            if (Coupon == null && param[1] != null && param[1].GetType() == typeof(double))
            {
                Coupon = new double[1];
                Coupon[0] = Convert.ToDouble(param[1]);
            }
            // GetType is called directly, so param[3] must not be null.
            if (param[3].GetType() == typeof(DateTime))
            {
                Maturity = new DateTime[1];
                Maturity[0] = Convert.ToDateTime(param[3]);
            }

            if (Basis == null && param.Length > 4 && param[4] != null && param[4].GetType() == typeof(double))
            {
                Basis = new double[1];
                Basis[0] = Convert.ToDouble(param[4]);
            }
            if (EndMonthRule == null && param.Length > 5 && param[5] != null && param[5].GetType() == typeof(double))
            {
                EndMonthRule = new double[1];
                EndMonthRule[0] = Convert.ToDouble(param[5]);
            }


            // Instargbond gets coupon, settle, maturity, basis and end-of-month rule. It returns
            // the per-bond argument set, including period, face and the optional coupon and start
            // dates, with dates held as doubles.
            Hashtable h = new MatLabFun().Instargbond(new object[] { Coupon, Settle, Maturity, Basis, EndMonthRule });
            double[] CouponRate = h["CouponRate"] as double[];
            double[] Settle1 = h["Settle"] as double[];
            double[] Maturity1 = h["Maturity"] as double[];
            List<double> Period = new List<double>();
            Period.AddRange(h["Period"] as double[]);
            double[] Basis1 = h["Basis"] as double[];
            double[] EndMonthRule1 = h["EndMonthRule"] as double[];
            double?[] IssueDate = h["IssueDate"] as double?[];
            double?[] FirstCouponDate = h["FirstCouponDate"] as double?[];
            double?[] LastCouponDate = h["LastCouponDate"] as double?[];
            double?[] StartDate = h["StartDate"] as double?[];
            double?[] Face = h["Face"] as double?[];

            // Arguments are positional, so this order must match what BNDYIELD reads.
            h = new BNDYIELD().Run(new object[] { Price, CouponRate, Settle1, Maturity1, Period.ToArray(), Basis1, EndMonthRule1, IssueDate, FirstCouponDate, LastCouponDate, StartDate });

            double[,] Yield = h["Yield"] as double[,];

            // BNDYIELD may give a matrix or a flat array; a flat array becomes one column, so the
            // loop below handles both shapes.
            if (Yield == null && h["Yield"] !=null && h["Yield"].GetType() ==typeof(double[]))
            {
                double[] YieldArray = h["Yield"] as double[];
                Yield = new double[YieldArray.Length, 1];
                for (int i = 0; i < YieldArray.Length; i++)
                {
                    Yield[i, 0] = YieldArray[i];
                }
                
            }
            // Flattens row by row; for a 2×2 result the order is [0,0], [0,1], [1,0], [1,1].
            List<double> YieldList = new List<double>();
            for (int i = 0; i < Yield.GetLength(0); i++)
            {
                for (int j = 0; j < Yield.GetLength(1); j++)
                {
                    YieldList.Add(Yield[i, j]);
                }
            }
            // The flat yields replace the prices; all other arguments are the same ones sent to
            // BNDYIELD.
            return new BNDDURY().Run(new object[] { YieldList.ToArray(), CouponRate, Settle1, Maturity1, Period.ToArray(), Basis1, EndMonthRule1, IssueDate, FirstCouponDate, LastCouponDate, StartDate });
        }
    }
}

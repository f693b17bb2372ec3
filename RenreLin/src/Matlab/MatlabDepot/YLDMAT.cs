/*
 * Computes a yield for each bond that pays its coupon and face at maturity. The dates, coupon
 * rates and bases are passed through Instargbond on a MatLabFun helper, which hands them back as
 * double arrays. Each bond's yield is then formed from Yearfrac fractions between its issue,
 * settlement and maturity dates. One yield per maturity is returned under "Y".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


namespace RenreLin.Matlab.MatlabDepot
{
    public class YLDMAT : IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            return yldmat(param);
        }

        /// <summary>
        /// Yield to maturity of a bond paying at maturity: y = (1 + k − (price/Face + c)) /
        /// (price/Face + c) / τ, where c is the coupon accrued from issue to settlement, k the
        /// coupon from issue to maturity, and τ the year fraction from settlement to maturity.
        /// </summary>
        private Hashtable yldmat(object[] param)
        {
            // Expects, in order: a settlement date, then arrays of maturity dates, issue dates,
            // face values, prices and coupon rates, and optionally an array of day-count bases.
            if (param.Length < 6)
            {
                throw new Exception(
                    "finance:yldmat:notEnoughInputs,Missing one of SD, MD, ID, RV, CPN, and PRICE.'");
            }

            DateTime Settle = Convert.ToDateTime(param[0]);
            DateTime[] Maturity = param[1] as DateTime[];
            DateTime[] IssueDate = param[2] as DateTime[];
            double[] price = param[4] as double[];
            double[] Face = param[3] as double[];
            double[] CouponRate = param[5] as double[];
            double[] Basis = null;
            // Bases are read only when exactly seven entries are given; otherwise each bond gets
            // basis 0.
            if (param.Length == 7)
            {
                Basis = param[6] as double[];
            }
            else
            {
                List<double> BasisList = new List<double>();
                foreach (DateTime time in Maturity)
                {
                    BasisList.Add(0);
                }
                Basis = BasisList.ToArray();
            }

            MatLabFun BondUtil = new MatLabFun();
            // Arguments go by position, with null in the slots this calculation does not use.
            Hashtable input = BondUtil.Instargbond(new Object[]{
                 CouponRate,
                 Settle,
                 Maturity,
                 null,
                 Basis,
                 null,
                 IssueDate,
                 null,
                 null,
                 null,
                 price
            });
            double[] cpn1 = input["CouponRate"] as double[];
            double[] settle1 = input["Settle"] as double[];
           double[] maturity1 = input["Maturity"] as double[];
           List<double> periodList=new List<double>();
           periodList.AddRange(input["Period"] as double[]);
            double[] basis1 = input["Basis"] as double[];
            Double?[] issue1 = input["IssueDate"] as Double?[];

            List<double> yList = new List<double>();
            // Prices and face values are read straight from the inputs by the same index. Those
            // arrays therefore need at least as many entries as there are maturities.
            for (int j = 0; j < maturity1.Length; j++)
            {
                double c =
                    BondUtil.Yearfrac(new Object[]{
                        BondUtil.datevec(Convert.ToDouble(issue1[j])),
                        BondUtil.datevec(settle1[j]),
                        basis1[j]
                    })
                    *cpn1[j];
                double k =
                    BondUtil.Yearfrac(new Object[]{
                        BondUtil.datevec(Convert.ToDouble(issue1[j])),
                        BondUtil.datevec(maturity1[j]),
                        basis1[j]
                    })
                     *cpn1[j];
                // For example, price/Face = 1.02, c = 0.01 and k = 0.05 give n = 0.02 and mm =
                // 1.03; with τ = 0.5 the yield is about 0.0388.
                double n = 1 + k - (price[j] / Face[j] + c);
                double mm = price[j] / Face[j] + c;
                double yeild =
                    n
                    / mm
                    *(1 / BondUtil.Yearfrac(new Object[]{
                        BondUtil.datevec(settle1[j]),
                        BondUtil.datevec(maturity1[j]),
                        basis1[j]
                    }));
                yList.Add(yeild);
            }
            return new Hashtable { { "Y", yList.ToArray() }};
        }

    }

}

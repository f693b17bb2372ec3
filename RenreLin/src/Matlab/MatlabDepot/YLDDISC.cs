/*
 * Computes the yield of discount securities from the settlement date, maturities, prices and face
 * values, with an optional fifth redemption input. It returns the yields under "Y" in a Hashtable.
 * MatLabFun.Instargbond normalizes the dates and supplies the day-count basis. Each yield is
 * (Price − Face)/Face divided by the Yearfrac between settlement and maturity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;


namespace RenreLin.Matlab.MatlabDepot
{
    public class YLDDISC:IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            return ylddisc(param);
        }

        /// <summary>
        /// 贴现证券的收益率
        /// </summary>
        /// <param name="param">结算日，到期日，报价，面值，赎回价格</param>
        private Hashtable ylddisc(params object[] param)
        {
            if (param.Length < 4)
            {
                throw (new Exception("finance:discrate:notEnoughInputs, Too few inputs."));
            }
            DateTime Settle = Convert.ToDateTime(param[0]);
            DateTime[] Maturity = param[1] as DateTime[];
            double[] Price = param[2] as double[];
            double[] Face = param[3] as double[];
            double[] redemption = null;
            // The redemption array is taken only when there are exactly five inputs. Otherwise one
            // zero is built per maturity, so Maturity must not be null.
            if (param.Length == 5)
            {
                redemption = param[4] as double[];
            }
            else
            {
                List<double> redemptionList = new List<double>();
                foreach (var item in Maturity)
                {
                    redemptionList.Add(0);
                }
                redemption = redemptionList.ToArray();
            }
            
            MatLabFun fun = new MatLabFun();
            // Of the returned entries, only Settle, Maturity and Basis feed the calculation below.
            // Period must still be present, because AddRange throws if it is missing.
            Hashtable hst = fun.Instargbond(null, Settle, Maturity, null, redemption, null, null, null, null, null, Price);
            double[] CouponRate = hst["CouponRate"] as double[];
             double[] Settle2 = hst["Settle"] as double[];
             double[] Maturity2 = hst["Maturity"] as double[];
             List<double> Period = new List<double>();
             Period.AddRange((double []) hst["Period"]);
             double[] Basis = hst["Basis"] as double[];
             double[] EndMonthRule = hst["EndMonthRule"] as double[];
             dynamic IssueDate = hst["IssueDate"] as dynamic[];
            dynamic[] Face2 = hst["FirstCouponDate"] as dynamic[];
            dynamic[] LastCouponDate = hst["LastCouponDate"] as dynamic[];
            dynamic[] StartDate = hst["StartDate"] as dynamic[];
             double[] Face3 = hst["Face"] as double[];

            List<double> y = new List<double>();
            for (int i = 0; i < Maturity2.Length; i++)
            {
                // For example, Price 98, Face 100 and a Yearfrac of 0.5 give (98 − 100)/100 × 2 =
                // −0.04. Price and Face are indexed per maturity, so both need at least
                // Maturity2.Length entries.
                double y2 = (Price[i] - Face[i]) / Face[i] * (1.0 / new MatLabFun().Yearfrac(fun.datevec(Settle2[i]), fun.datevec(Maturity2[i]), Basis[i]));
                y.Add(y2);
            }

            Hashtable hstReturn = new Hashtable();
            hstReturn.Add("Y", y.ToArray());
            return hstReturn;
        }
    }
}

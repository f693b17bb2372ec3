/*
 * Computes the present value of a cash-flow series at one rate and returns it under "PV" in a
 * Hashtable. The inputs are the cash flows, the rate and their dates. If the dates follow a
 * regular pattern, each flow is discounted by whole periods. Otherwise each flow is discounted by
 * the actual-day year fraction from the first date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace RenreLin.Matlab.MatlabDepot
{
    public class PVVAR:IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            return pvvar(param);
        }

        /// <summary>
        /// 可变现金流的现值
        /// </summary>
        private Hashtable pvvar(params object[] param)
        {
            if (param.Length < 3)
            {
                throw (new Exception("Finance:pvvar:tooFewInputs, Too few inputs."));
            }
            double[] CFlow     = param[0] as double[];//在时间t的现金流。任何非数字项如NaN假设为0
            double Rate     = Convert.ToDouble(param[1]);//周期的利率，包含在0～1之间的数 
            double PV = 0;
            bool isOtherDate = false;
            List<string> lstMonth = new List<string>();
            List<string> lstDay = new List<string>();

            // The dates are enumerated without a null check, so they are required. On the
            // irregular path, dt must be at least as long as CFlow.
            DateTime[] dt = param[2] as DateTime[];
            foreach (var item in dt)
            {
                // Month and day numbers are collected as distinct strings. For example, dates on
                // the 15th of January and July give two months and one day, so they stay regular.
                if (!lstMonth.Contains(item.Month.ToString()))
                {
                    lstMonth.Add(item.Month.ToString());
                }
                if (!lstDay.Contains(item.Day.ToString()))
                {
                    lstDay.Add(item.Day.ToString());
                }
            }
            //如果超出两个月或者两日，则认为是其他日期 
            if (lstMonth.Count > 2 || lstDay.Count > 2)
            {
                isOtherDate = true;
            }
            // Dates whose month gaps differ, such as one year and then four, are irregular too.
            for (int i = 2; i < dt.Length; i++)
            {
                if ((dt[i].Year - dt[i - 1].Year) * 12 + dt[i].Month - dt[i - 1].Month != (dt[1].Year - dt[0].Year) * 12 + dt[1].Month - dt[0].Month)
                {
                    isOtherDate = true;
                }
            }
            if (!isOtherDate)
            {
                for (int i = 0; i < CFlow.Length; i++)
                {
                    // On the regular path, flow i is discounted by i periods. For example, 100 at
                    // index 2 with Rate 0.1 gives 100/1.21 ≈ 82.64.
                    PV += CFlow[i] / Math.Pow((1 + Rate), i);
                }
            }
            else
            {
                for (int i = 0; i < CFlow.Length; i++)
                {

                    TimeSpan ts = dt[i] - dt[0];
                    // The exponent is the number of days elapsed since the first date divided by
                    // 365. So a flow 730 days out is discounted by (1+Rate)^2.
                    double xx = ts.TotalDays / 365;
                    PV += CFlow[i] / Math.Pow((1 + Rate), xx);
                }
            }

            Hashtable hstReturn = new Hashtable();
            hstReturn.Add("PV", PV);
            return hstReturn;
        }
    }
}

/*
 * Computes the present value of the cash flows in param[0] at rate param[1] and returns it under
 * "PV". With no dates, or with dates judged evenly spaced, flow i is discounted by i whole
 * periods, so the first flow is undiscounted. Otherwise each flow is discounted by the years since
 * the first date, counting 365 days to a year.
 */
using System;
using System.Collections.Generic;
using RenreLin.Matlab.Algorithm;
using System.Collections;

namespace RenreLin.Matlab.MatlabDepot
{
    public class PVVAR : IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            return pvvar(param);
        }

        private Hashtable pvvar(object[] param)
        {
            if (param.Length < 2)
            {
                throw new Exception("Finance:pvvar:tooFewInputs, Too few inputs.");
            }
            double[] cf = param[0] as double[];

            double ir = Convert.ToDouble(param[1]);
            double pv = 0;
            bool unevenly = false;//是否为非等间隔现金流
            List<string> months = new List<string>();
            List<string> days = new List<string>();
            // The optional third argument gives one date per flow, and anything that is not a
            // DateTime[] counts as absent.
            DateTime[] dates = param.Length > 2 ? param[2] as DateTime[] : null;
            //插入去重
            if (dates != null)
            {
                foreach (DateTime date in dates)
                {
                    if (!months.Contains(date.Month.ToString()))
                        months.Add(date.Month.ToString());
                    if (!days.Contains(date.Day.ToString()))
                        days.Add(date.Day.ToString());
                }
            }
            // More than two distinct month numbers or day numbers mark the dates as uneven, so
            // quarterly dates spanning four months already count as uneven.
            if (months.Count > 2 || days.Count > 2)
            {
                unevenly = true;
            }
            // Dates whose month gaps differ are also uneven.
            if (dates != null)
            {
                // Example: Jan 1 of 2020, 2021 and 2023 share one month and one day but have gaps
                // of 12 and 24 months, so they are uneven.
                for (int i = 2; i < dates.Length; i++)
                {
                    int firstGap = (dates[1].Year - dates[0].Year) * 12 + dates[1].Month - dates[0].Month;
                    int gap = (dates[i].Year - dates[i - 1].Year) * 12 + dates[i].Month - dates[i - 1].Month;
                    if (gap != firstGap)
                        unevenly = true;
                }
            }
            if (!unevenly)
            {
                for (int i = 0; i < cf.Length; i++)
                {
                    // Example: cf = [-100, 60, 60] and ir = 0.1 give -100 + 54.545 + 49.587 ≈
                    // 4.132.
                    pv = pv + cf[i] / Math.Pow(1 + ir, i);
                }
            }
            else
            {
                for (int i = 0; i < cf.Length; i++)
                {
                    // This branch reads dates[i] for every flow, so it needs at least as many
                    // dates as flows.
                    TimeSpan itp = dates[i] - dates[0];
                    double id = itp.TotalDays / 365;
                    pv = pv + cf[i] / Math.Pow(1 + ir, id);
                }
            }
            return new Hashtable() {{ "PV", pv } };
        }
    }
}

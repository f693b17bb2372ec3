/*
 * Computes one yield per discount rate for each maturity: param[0] is the start date, param[1] a
 * DateTime[] of maturities and param[2] a double[] of rates. The result maps "Y_n(i)" to the
 * yields for maturity i, and "n" to the day counts, each being daysact minus one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace RenreLin.Matlab.MatlabDepot
{
  public  class BEYTBILL:IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            return beytbill(param);
        }
        //https://www.mathworks.com/help/finance/beytbill.html?requestedDomain=www.mathworks.com
        private Hashtable beytbill(object[] param)
        {
            if (param.Length < 3)
            {
                throw new Exception("finance:prdisc:notEnoughInputs,Missing one of SD, MD, RV, and DISC.");
            }
            DateTime d1 = Convert.ToDateTime(param[0]);
            DateTime[] d2s = param[1] as DateTime[];
            double[] rates = param[2] as double[];
            List<double> listdays = new List<double>();
            foreach (var item in d2s)
            {
                listdays.Add(new MatLabFun().daysact(new object[] { d1, item })-1);
            }
            Hashtable ht = new Hashtable();
            for (int i = 0; i < listdays.Count; i++)
            {
                // Terms up to 182 days use 365·r/(360 − r·n), e.g. r = 0.05 and n = 90 give
                // 18.25/355.5 ≈ 0.05134; longer terms take the root of a quadratic built from the
                // price 1 − r·n/360 and the period n/365.
                bool shorts = listdays[i] <= 182.0;
                List<double> y_npvs= new List<double>();
                for (int j = 0; j < rates.Length; j++)
                {
                    if (shorts)
                    {
                        y_npvs.Add((365d * rates[j]) / (360d - rates[j] * listdays[i]));
                    }
                    else
                    {
                        double pipprime = 1 - rates[j] * listdays[i] / 360;
                        double period = listdays[i] / 365;
                        y_npvs.Add((-2.0 * period + 2.0 * Math.Sqrt(Math.Pow(period, 2) - (2.0 * period - 1) * (1 - 1 / pipprime))) / (2.0 * period - 1));
                    }
                }
                ht.Add("Y_n(" + i + ")", y_npvs.ToArray());
            }
            ht.Add("n", listdays);
            return ht;
        }

    }
}

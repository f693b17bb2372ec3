/*
 * Computes duration D and modified duration MD of a cash-flow series: param[0] is a double[] of
 * flows at periods 1, 2, …, and param[1], parsed into CashFlowDates, is used as the per-period
 * rate. V comes from PVVAR, D is the sum of period times discounted flow divided by V, and MD is
 * D/(1 + rate).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace RenreLin.Matlab.MatlabDepot
{
   public class CFDUR:IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            return cfdur(param);
        }
        //收益率久期
        //https://www.mathworks.com/help/finance/cfdur.html?requestedDomain=www.mathworks.com
        //https://www.mathworks.com/help/finance/pvvar.html?requestedDomain=www.mathworks.com
        //https://www.mathworks.com/help/finance/pvtf.html?requestedDomain=www.mathworks.com
        private Hashtable cfdur(object[] param)
        {
            double CashFlowDates = 0;
                if(param.Length<2|| param[0].GetType()!=typeof(double[])||!double.TryParse(param[1].ToString(),out CashFlowDates))
            {
                throw new Exception("a Parameter is incorrect");
            }
            double V = 0;
            double D = 0;
            double MD = 0;
            List<double> cashflow=new List<double>();
            cashflow.AddRange(param[0] as double[]);
            List<double> cpows=new List<double>();
            for (int i = 1; i <= cashflow.Count; i++)
            {
                cpows.Add(Math.Pow((1+CashFlowDates), i));
            }
            // A zero is put before the flows only for the PVVAR call and removed right after, so
            // the loop below still pairs flow i with period i.
            cashflow.Insert(0, 0);
            Hashtable ht2 = new PVVAR().Run(new object[] { cashflow.ToArray(), CashFlowDates });
            V =Convert.ToDouble(ht2["PV"]);
            cashflow.RemoveAt(0);
            for (int i = 1; i <= cashflow.Count; i++)
            {
                // Example: flows [100] at rate 0.1 with V = 90.909 give D = (100/1.1 · 1)/90.909 =
                // 1 and MD ≈ 0.909.
                D += (cashflow[i - 1] / cpows[i - 1]) * i;
            }
            D = D / V;
            MD = D / (1 + CashFlowDates);
            return new Hashtable() { 
                { "D", D},
                { "MD", MD},
            };
          
        }
    }
}

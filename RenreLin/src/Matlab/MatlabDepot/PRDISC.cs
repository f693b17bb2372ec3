/*
 * Computes the price of a discounted security from a settlement date, maturity dates, redemption
 * values and discount rates, and returns the prices under key "P" in a Hashtable;
 * MatLabFun.Instargbond normalises the inputs first.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Microsoft.Office.Interop.Excel;


namespace RenreLin.Matlab.MatlabDepot
{
    public class PRDISC:IAlgorithm
    {
         #region IAlgorithm 成员

         /// <summary>
         /// IAlgorithm entry point; param holds settlement, maturities, redemption values,
         /// discounts and an optional basis array, in that order.
         /// </summary>
         public Hashtable  Run(object[] param)
        {
            return prdisc(param);
        }

        #endregion
        /// <summary>
        /// 函数编码
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        /// <remarks> 
        /// PRDISC Price of discounted security from discount.
        /// P = PRDISC(Settle,Maturity,Rate,Discount)  
        /// </remarks>
        private Hashtable prdisc (object[] param)
        {
            if (param.Length<4)
            {
                throw new Exception("finance:prdisc:notEnoughInputs,Missing one of SD, MD, RV, and DISC.");
            }

            DateTime SD = Convert.ToDateTime(param[0]);

            // The array arguments are cast with as, so an argument of another type becomes null
            // rather than being converted.
            DateTime[] MD = param[1] as DateTime[];
            double[] RV = param[2] as double[];
            double[] DISC = param[3] as double[];
            double[] Basis = null;
            // Basis is read only when exactly five arguments are passed; otherwise one zero basis
            // per maturity is created.
            if (param.Length == 5)
            {
                Basis = param[4] as double[]; 
            }
            else
            {
                List<double> 
                clist=new List<double>();
                foreach (DateTime  datetime in MD )
                {
                    clist.Add(0);
                }
                Basis = clist.ToArray();  
            }

            MatLabFun  fun= new MatLabFun();
            // Instargbond hands back the inputs as double arrays under Settle, Maturity, Period
            // and Basis; datevec turns the dates back for Yearfrac.
            Hashtable hash = fun.Instargbond(null, SD, MD, null, Basis, null, null, null, null, null, RV);

            double[] Settle =hash["Settle"] as double[];
            double[] Maturity = hash["Maturity"] as double[];
            List<double> list0 = new List<double>();
            list0.AddRange(hash["Period"]   as double[]);
            double[] Basis2= hash["Basis"] as double[];

            List<double> Price = new List<double>();
            // A single RV, DISC or Basis applies to every maturity.
            for (int i = 0;i< Maturity.Length;i++)
                {
                   double rv = RV.Length == 1 ? RV[0] : RV[i];
                   double disc = DISC.Length == 1 ? DISC[0] : DISC[i];
                   // Price = RV - DISC * RV * year fraction; RV 100, DISC 0.05 and a year fraction
                   // of 0.5 give 100 - 2.5 = 97.5.
                   double P = rv-disc*rv*fun.Yearfrac(fun.datevec(Settle[i]),fun.datevec(Maturity[i]),Basis2.Length == 1 ? Basis2[0] : Basis2[i]);
                   Price.Add(P);
                 }

            Hashtable tbParam = new Hashtable();
            tbParam.Add("P", Price.ToArray()); 

            return tbParam;  
           
         }

      }

}

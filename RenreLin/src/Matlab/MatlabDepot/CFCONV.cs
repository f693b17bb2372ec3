/*
 * Computes cash-flow convexity: validates an array of cash flows and a yield, gets the present
 * value from PVVAR, then sums discounted flows weighted by period factors and scales the sum by
 * that value. The result is returned in a Hashtable under the key "CX".
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

namespace RenreLin.Matlab.MatlabDepot
{
    /// <summary>
    /// 现金流凸性
    /// </summary>
    public class CFCONV : IAlgorithm
    {
        #region IAlgorithm 成员

        public Hashtable Run(object[] param)
        {
            return cfconv(param);
        }

        #endregion

        Hashtable cfconv(object[] param)
        {
            #region 计算步骤

            //PV由PVVAR按现金流的现值计算

            double yield = 0;
            // The first parameter must be exactly a double[] and the second must parse as a double
            // through ToString(), otherwise an exception is thrown.
            if (param.Length < 2 || param[0].GetType() != typeof(double[]) || !double.TryParse(param[1].ToString(), out yield)) throw new Exception("a Parameter is incorrect");
            double pv = 0;
            double cx = 0;
            
            List<double> list = new List<double>();
            list.AddRange((param[0] as double[]));
            
            List<double> vlist = new List<double>();
            // Discount factors (1+yield)^i for periods 1..n; with yield 0.1, period 2 gives 1.21.
            for (int i = 1; i <= list.Count; i++)
            {
                vlist.Add(Math.Pow(1 + yield, i));
            }
            // A zero is prepended only for the PVVAR call and removed afterwards, so the later
            // loop indexes the original flows.
            list.Insert(0, 0);
            Hashtable ht = new PVVAR().Run(new object[] { list.ToArray(), yield });
            pv = Convert.ToDouble(ht["PV"]); //现金流现值
            list.RemoveAt(0);
            for (int i = 1; i <= list.Count; i++)
            {
                // Each discounted flow is weighted by i(i+1), so period 2 weighs 6.
                cx += list[i - 1] / vlist[i - 1] * i * (i + 1);
            }
            // A zero pv yields Infinity or NaN rather than an exception.
            cx = cx / Math.Pow(1 + yield, 2) / pv;
            return new Hashtable() { {"CX",cx} };


            /*
             1、PV现金流的现值，使用PVVAR函数计算
            2、进行预计算，S = ∑[CFj(1+i)^-j　*　j(j+1)]
            3、C = S/((1+i)^2  * pv)
             */
            #endregion
        }
    }
}

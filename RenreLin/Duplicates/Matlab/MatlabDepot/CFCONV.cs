/*
 * Computes the convexity of per-period cash flows at rate a and returns it under "CX". PVVAR is
 * called with a zero prepended, so the first flow is discounted by one full period. The sum of
 * cf_i·i(i+1)/(1+a)^i is then divided by (1+a)² times that present value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RenreLin.Matlab.Algorithm.Regression;
using RenreLin.Matlab.Algorithm;

namespace RenreLin.Matlab.MatlabDepot
{
    public class CFCONV : IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
             return cfconv(param);
        }

        private Hashtable cfconv(object[] param)
        {
            double a = 0;
            // param[0] must be exactly a double[], and param[1] is parsed from its string form.
            if ((param.Length < 2) || param[0].GetType() != typeof(double[]) || !double.TryParse(param[1].ToString(), out a))
            {
                throw new Exception("a Parameter is incorrect");
            }
            double b = 0;
            double c = 0;
            List<double> cf = new List<double>();
            cf.AddRange((param[0] as double[]));
            List<double> li = new List<double>();
            for (int i = 1; !(i > cf.Count); i++)
            {
                li.Add(Math.Pow(1 + a, i));
            }
            cf.Insert(0, 0);
            Hashtable outt = new PVVAR().Run(new object[] { cf.ToArray(), a});
            b = Convert.ToDouble(outt["PV"]);
            cf.RemoveAt(0);
            //Matlab 运算中，第一期现金流是在第1时期末的，而Excel中是第1时期初的。
            //如果开始不添加0数据的话，运算出来的数据相对于实际数据小1/(1+r)。
            for (int i = 1; !(i > cf.Count); i++)
            {
                c = c + cf[i - 1] / li[i - 1] * i * (i + 1);
            }
            // Example: cf = [100] and a = 0.1 give PV 90.909, and c = 90.909·2 / (1.21·90.909) ≈
            // 1.653.
            c = c / (Math.Pow(1 + a, 2) * b);
            return new Hashtable() { { "CX",c } };
        }
    }
}

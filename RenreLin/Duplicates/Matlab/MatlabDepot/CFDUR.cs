/*
 * Computes the Macaulay duration "D" and the modified duration "MD" of per-period cash flows at
 * rate a. It discounts through PVVAR with a prepended zero, so the first flow falls at the end of
 * period 1. It then divides the time-weighted discounted sum by that present value.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using RenreLin.Matlab.Algorithm.Regression;
using RenreLin.Matlab.Algorithm;

namespace RenreLin.Matlab.MatlabDepot
{
    public class CFDUR : IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            return cfdur(param);
        }

        private Hashtable cfdur(object[] param)
        {
            double a = 0;
            if ((param.Length < 2) || param[0].GetType()!=typeof(double[]) || !double.TryParse(param[1].ToString(), out a))
            {
                throw new Exception("a Parameter is incorrect");
            }

            double d = 0;
            double e = 0;
            double mod = 0;
            List<double> cf = new List<double>();
            cf.AddRange((param[0] as double[]));
            List<double> li = new List<double>();
            for (int i = 1; !(i > cf.Count); i++)
            {
                li.Add(Math.Pow(1 + a, i));
            }
            cf.Insert(0, 0);
            Hashtable outt =new PVVAR().Run(new object[] { cf.ToArray(), a});
            d = Convert.ToDouble(outt["PV"]);
            cf.RemoveAt(0);
            //Matlab 运算中，第一期现金流是在第1时期末的，而Excel中是第1时期初的。

            //如果开始不添加0数据的话，运算出来的数据相对于实际数据小1/(1+r)。
            for (int i = 1; !(i > cf.Count); i++)
            {
                e = e + cf[i - 1] / li[i - 1] * i;
            }
            // Example: cf = [100] and a = 0.1 give PV 90.909, e = 90.909·1 / 90.909 = 1, and mod =
            // 1/1.1 ≈ 0.909.
            e = e / d;
            mod = e / (1 + a);
            return new Hashtable() {{"D",e},{"MD",mod}};
        }

    }
}

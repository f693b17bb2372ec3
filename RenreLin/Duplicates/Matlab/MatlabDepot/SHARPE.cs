/*
 * Computes a Sharpe ratio for one return array: the mean minus a risk-free rate, divided by the
 * population standard deviation of the returns. param[1] may be a single double or a double[], and
 * either way only its first value enters the ratio.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace RenreLin.Matlab.MatlabDepot
{
    public class SHARPE : IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            return sharpe(param);
        }

        private Hashtable sharpe(object[] param)
        {
            if (param.Length < 2) throw new Exception("a Parameter is lost");
            double[] ret_of_port = param[0] as double[];
            // A scalar rate is wrapped into a one-element array, so rf[0] exists in both cases.
            double[] rf = param[1] is double[] ? param[1] as double[] : new double[] { Convert.ToDouble(param[1]) };
            List<double> s_rf = new List<double>();
            // The type is compared exactly here, so an int rate converts above but still reaches
            // the throwing branch.
            if (param[1].GetType() == typeof(double[]))
            {
                s_rf.AddRange(param[1] as double[]);
            }
            else if (param[1].GetType() == typeof(double))
            {
                foreach (double item in rf)
                {
                    s_rf.Add(Convert.ToDouble(param[1]));
                }
            }
            else
            {
                throw new Exception("the Risk-free rate of return is lost");
            }

            double meanData = 0;//组合平均
            int len = ret_of_port.Length;
            for (int i = 0; i < len; i++)
                meanData = meanData + ret_of_port[i] / len;//计算均值
            //求方差
            double variance = 0;
            for (int i = 0; i < len; i++)
                variance = variance + Math.Pow(ret_of_port[i] - meanData, 2);

            double var = variance / len;//方差
            double stdData = Math.Sqrt(var);
            // Returns 0.02 and 0.04 with rate 0.01 give mean 0.03, variance 0.0001, deviation 0.01
            // and ratio 2; equal returns leave a zero divisor.
            double sh = (meanData - rf[0]) / stdData;
            return new Hashtable() { { "Sharpe", sh } };
        }
    }
}

/*
 * Takes two equal-length return arrays and computes the mean and population standard deviation of
 * their pointwise difference, returning the standard deviation as TE and the mean over it as
 * Ratio.
 */
using System;
using System.Collections;

namespace RenreLin.Matlab.MatlabDepot
{
    class INFORMATION
    {
        public Hashtable information(object[] param)
        {
            if (param.Length < 2) throw new Exception("a Parameter is lost");
            double[] ret_of_benchmark = param[0] as double[];
            double[] ret_of_port = param[1] as double[];
            if (ret_of_benchmark.Length != ret_of_port.Length)  throw new Exception("the Market of return and the Security of return is not mark");

            int len = ret_of_benchmark.Length;
            double[] diff = new double[len];
            for (int i = 0; i < len; i++)
                diff[i] = ret_of_benchmark[i] - ret_of_port[i];

            double meandif = 0;
            for (int i = 0; i < len; i++)
                meandif = meandif + diff[i] / len;

            double variance = 0;
            for (int i = 0; i < len; i++)
                variance = variance + Math.Pow(diff[i] - meandif, 2);

            // The difference is param[0] minus param[1], and dividing by len gives the population
            // variance: diffs 0.01 and 0.03 give mean 0.02, variance 0.0001, TE 0.01 and Ratio 2.
            double var = variance / len;
            double stddif = Math.Sqrt(var);

            //信息比率
            double Ratio = meandif / stddif;
            return new Hashtable() { { "Ratio", Ratio }, { "TE", stddif } };
        }
    }
}

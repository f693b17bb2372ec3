/*
 * Runs a single-regressor linear fit on excess returns. The rate in param[2] is subtracted from
 * both return arrays, and the two excess series go to LinearRegression.GetAll, whose hashtable is
 * returned unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RenreLin.Matlab.Algorithm.Regression;

namespace RenreLin.Matlab.MatlabDepot
{
    public class SINGLEINDEX : IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            return singleIndex(param);
        }

        private Hashtable singleIndex(object[] param)
        {
            // param holds the first array, the second array and the rate, in that order, and the
            // arrays must match in length.
            if (param.Length < 3) throw new Exception("a Parameter is lost");
            double[] relative_return_of_portfolio_p = param[0] as double[];
            double[] return_of_market_or_benchmark = param[1] as double[];
            if (relative_return_of_portfolio_p.Length != return_of_market_or_benchmark.Length) throw new Exception("the Market of return and the Security of return is not mark");

            List<double> s_rf = new List<double>();
            // A double[] rate supplies one value per observation and needs at least as many
            // entries as the arrays; a single double is repeated per observation; any other exact
            // type throws.
            if (param[2].GetType() == typeof(double[]))
            {
                s_rf.AddRange(param[2] as double[]);
            }
            else if (param[2].GetType() == typeof(double))
            {
                foreach (double item in return_of_market_or_benchmark)
                {
                    s_rf.Add(Convert.ToDouble(param[2]));
                }
            }
            else
            {
                throw new Exception("the Risk-free rate of return is lost");
            }

            List<double> Rp_Rf = new List<double>();
            List<double> Rm_Rf_yRm_Rf = new List<double>();
            for (int i = 0; i < relative_return_of_portfolio_p.Length; i++)
            {
                Rm_Rf_yRm_Rf.Add(relative_return_of_portfolio_p[i] - s_rf[i]);
                Rp_Rf.Add(return_of_market_or_benchmark[i] - s_rf[i]);
            }

            LinearRegression mlr = new LinearRegression();
            // The second array's excess is passed first and the first array's excess second.
            return mlr.GetAll(Rp_Rf, Rm_Rf_yRm_Rf);
        }
    }
}

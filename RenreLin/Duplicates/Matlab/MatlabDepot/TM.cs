/*
 * Fits a two-column linear model on excess returns. After the rate in param[2] is subtracted, the
 * first array's excess and its square are the two columns, and the second array's excess is the
 * other series. MultipleLinearRegression.GetAll does the fit, and its α and β list come back as
 * keys α, β1, β2 and so on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RenreLin.Matlab.Algorithm.Regression;

namespace RenreLin.Matlab.MatlabDepot
{
    public class TM : IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            return tm(param);
        }

        private Hashtable tm(object[] param)
        {
            // param holds the first array, the second array and the rate, in that order, and the
            // arrays must match in length.
            if (param.Length < 3) throw new Exception("a Parameter is lost");
            double[] relative_return_of_portfolio_p = param[0] as double[];
            double[] return_of_market_or_benchmark = param[1] as double[];
            if (relative_return_of_portfolio_p.Length != return_of_market_or_benchmark.Length) throw new Exception("the Market of return and the Security of return is not mark");
            
            List<double> s_rf = new List<double>();
            // A double[] rate is used per observation and needs at least as many entries as the
            // arrays; a single double is repeated once per observation; any other exact type
            // throws.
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
            List<List<double>> Rm_Rf_yRm_RfSqrt = new List<List<double>>();
            Rm_Rf_yRm_RfSqrt.Add(new List<double>());
            Rm_Rf_yRm_RfSqrt.Add(new List<double>());
            for (int i = 0; i < relative_return_of_portfolio_p.Length; i++)
            {
                // Each observation uses its own entry s_rf[i], so an array rate may vary per
                // entry.
                Rm_Rf_yRm_RfSqrt[0].Add(relative_return_of_portfolio_p[i] - s_rf[i]);
                // The excess is added to column 1 and then squared in place at index i, which is
                // valid because each column gains exactly one entry per iteration. An excess of
                // -0.02 gives -0.02 in column 0 and 0.0004 in column 1.
                Rm_Rf_yRm_RfSqrt[1].Add(relative_return_of_portfolio_p[i] - s_rf[i]);
                Rm_Rf_yRm_RfSqrt[1][i] = Math.Pow(Rm_Rf_yRm_RfSqrt[1][i], 2);
                Rp_Rf.Add(return_of_market_or_benchmark[i] - s_rf[i]);
            }

            MultipleLinearRegression mlr = new MultipleLinearRegression();
            Hashtable hashRistret = mlr.GetAll(Rm_Rf_yRm_RfSqrt, Rp_Rf);
            Hashtable hash = new Hashtable();
            hash.Add("α", hashRistret["α"]);
            List<double> com = hashRistret["β"] as List<double>;
            double[] rets = com.ToArray();
            // β entries are numbered from 1 in list order, next to the copied α.
            for (int i = 0; i < rets.Length; i++)
                hash.Add("β" + (i + 1).ToString(), rets[i]);
            return hash;
        }
    }
}

/*
 * Fits a two-column linear model on excess returns. The rate in param[2] is subtracted from both
 * return arrays. The first array's excess and its positive part become two columns, and the second
 * array's excess becomes the other series. MultipleLinearRegression.GetAll does the fit, and its α
 * and β list are repackaged into flat keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RenreLin.Matlab.Algorithm.Regression;

namespace RenreLin.Matlab.MatlabDepot
{
    public class HM : IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            return hm(param);
        }

        private Hashtable hm(object[] param)
        {            
            // param must hold the first return array, the second return array and the rate, in
            // that order, and the two arrays must have equal length.
            if (param.Length < 3) throw new Exception("a Parameter is lost");
            double[] relative_return_of_portfolio_p = param[0] as double[];
            double[] return_of_market_or_benchmark = param[1] as double[];
            if (relative_return_of_portfolio_p.Length != return_of_market_or_benchmark.Length)  throw new Exception("the Market of return and the Security of return is not mark");

            List<double> s_rf = new List<double>();
            // The rate may be a double[] with one entry per observation, or a single double that
            // is repeated once per observation so s_rf is indexed the same way in both cases.
            // GetType is compared exactly, so an int or float rate reaches the throwing branch. An
            // array rate needs at least as many entries as the return arrays, since the loop reads
            // s_rf[i] for each i.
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
            // Column 0 holds the first array's excess returns and column 1 their positive parts;
            // both gain one entry per observation, which keeps them aligned with Rp_Rf.
            List<List<double>> Rm_Rf_yRm_Rf = new List<List<double>>();
            Rm_Rf_yRm_Rf.Add(new List<double>());
            Rm_Rf_yRm_Rf.Add(new List<double>());
            for (int i = 0; i < relative_return_of_portfolio_p.Length; i++)
            {
                // The rate for each observation, s_rf[i], is subtracted, so an array rate is
                // applied entry by entry.
                double value = relative_return_of_portfolio_p[i] - s_rf[i];
                Rm_Rf_yRm_Rf[0].Add(value);
                // This is the positive part of the excess, and an excess of exactly zero counts as 0.
                // For example, excesses 0.02, 0, -0.01 give 0.02, 0, 0.
                if (value <= 0)
                {
                    Rm_Rf_yRm_Rf[1].Add(0);
                }
                if (value > 0)
                {
                    Rm_Rf_yRm_Rf[1].Add(value);
                }
                Rp_Rf.Add(return_of_market_or_benchmark[i] - s_rf[i]);
            }

            MultipleLinearRegression mlr = new MultipleLinearRegression();
            Hashtable result = mlr.GetAll(Rm_Rf_yRm_Rf, Rp_Rf);
            Hashtable ret = new Hashtable();
            ret.Add("α", result["α"]);
            // α is copied unchanged, and each β entry becomes a key numbered from 1 in list order,
            // so a list [0.8, 0.3] yields β1 = 0.8 and β2 = 0.3.
            List<double> com = result["β"] as List<double>;
            double[] rets = com.ToArray();
            for (int i = 0; i < rets.Length; i++)
                ret.Add("β" + (i + 1).ToString(), rets[i]);

            return ret;
        }
    }
}

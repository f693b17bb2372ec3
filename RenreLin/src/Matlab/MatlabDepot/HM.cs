using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using RenreLin.Matlab.Algorithm.Regression;
namespace RenreLin.Matlab.MatlabDepot
{
    /// <summary>
    /// Market-timing regression: the security's excess return is regressed on the market's excess
    /// return and on that excess in the periods when the market beats the risk-free rate.
    /// </summary>
    public class HM : IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            return hm(param);
        }
        private Hashtable hm(object[] param)
        {
            if (param.Length < 3)
            {
                throw new Exception("a Parameter is lost");
            }

            double[] market_return = param[0] as double[];//大盘市值
            double[] security_return = param[1] as double[];//股票市值
            // Both series must pair period by period, so their lengths have to match.
            if (market_return.Length != security_return.Length)
            {
                throw new Exception("the Market of return and the Security of return is not mark");
            }

            List<double> risk_free_rate = new List<double>();
            // The risk-free rate may be a double[] or a single double. A single value is repeated
            // once per observation; a missing one (null) counts as 0.
            if (param[2] is double[])
            {
                risk_free_rate.AddRange(param[2] as double[]);
            }
            else if (param[2] == null || param[2].GetType() == typeof(double))
            {
                foreach (double p in security_return)
                {
                    risk_free_rate.Add(Convert.ToDouble(param[2]));
                }

            }
            else
            {
                throw new Exception("the Risk-free rate of return is lost");
            }

            List<double> Y = new List<double>();
            List<List<double>> X = new List<List<double>>();
            X.Add(new List<double>());
            X.Add(new List<double>());
            for (int i = 0; i < market_return.Length; i++)
            {
                // A one-cell rate applies to every period, as in CL.
                double rf = risk_free_rate.Count == market_return.Length ? risk_free_rate[i] : risk_free_rate[0];
                double temp = market_return[i] - rf;//(市场收益率-无风险收益率)

                X[0].Add(temp);

                // The second regressor is the market's excess return when it is strictly positive
                // and 0 otherwise. With a market return of 0.03 and a risk-free rate of 0.01, X[0]
                // gets 0.02 and X[1] gets 0.02.
                if (temp <= 0)
                {
                    X[1].Add(0);
                }
                if (temp > 0)
                {
                    X[1].Add(temp);
                }
                Y.Add(security_return[i] - rf);//(股票收益率-无风险收益率)
            }
            MultipleLinearRegression mlr = new MultipleLinearRegression();
            Hashtable ssssss = mlr.GetAll(X, Y);

            Hashtable hashTable = new Hashtable();
            hashTable.Add("α", ssssss["α"]);

            // The coefficients are stored as β1, β2 and so on, numbered from 1 in the order the
            // regression returns them.
            double[] hashB = (ssssss["β"] as List<double>).ToArray();
            for (int i = 0; i < hashB.Length; i++)
            {
                hashTable.Add("β" + (i + 1).ToString(), hashB[i]);

            }
            return hashTable;
        }
    }
}

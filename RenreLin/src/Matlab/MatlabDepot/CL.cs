using System;
using System.Collections.Generic;
using System.Collections;
using RenreLin.Matlab.Algorithm.Regression;

namespace RenreLin.Matlab.MatlabDepot
{
    /// <summary>
    /// Chang-Lewellen 择时能力模型：Rp - Rf = α + β1·min(0, Rm - Rf) + β2·max(0, Rm - Rf)
    /// 参数：param[0] 市场收益率, param[1] 组合收益率, param[2] 无风险收益率(double 或 double[]，缺省为 0)
    /// </summary>
    public class CL : IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            if (param.Length < 2)
            {
                throw new Exception("a Parameter is lost");
            }
            double[] market = param[0] as double[];
            double[] portfolio = param[1] as double[];
            if (market == null || portfolio == null || market.Length != portfolio.Length)
            {
                throw new Exception("the Market of return and the Security of return is not mark");
            }
            double[] riskFree = new double[market.Length];
            object rf = param.Length > 2 ? param[2] : null;
            for (int i = 0; i < market.Length; i++)
            {
                if (rf is double[])
                {
                    double[] rfs = (double[])rf;
                    riskFree[i] = rfs.Length == market.Length ? rfs[i] : rfs[0];
                }
                else if (rf != null)
                {
                    riskFree[i] = Convert.ToDouble(rf);
                }
            }
            List<List<double>> XMatrix = new List<List<double>>() { new List<double>(), new List<double>() };
            List<double> ExcessYield = new List<double>();
            for (int i = 0; i < market.Length; i++)
            {
                double excess = market[i] - riskFree[i];
                XMatrix[0].Add(Math.Min(0, excess));
                XMatrix[1].Add(Math.Max(0, excess));
                ExcessYield.Add(portfolio[i] - riskFree[i]);
            }
            Hashtable tRet = new MultipleLinearRegression().GetAll(XMatrix, ExcessYield);
            Hashtable result = new Hashtable();
            result.Add("α", tRet["α"]);
            List<double> betas = tRet["β"] as List<double>;
            for (int i = 0; i < betas.Count; i++)
            {
                result.Add("β" + (i + 1).ToString(), betas[i]);
            }
            return result;
        }
    }
}

/*
 * Computes a parametric value at risk for each portfolio. InnerFunc.normInv gives the lower normal
 * quantile of the portfolio's return, which becomes a positive loss, optionally scaled by
 * portfolio value. Results are keyed ValueAtRisk1, ValueAtRisk2 and onward.
 */
using System;
using System.Collections;


namespace RenreLin.Matlab.MatlabDepot
{
    /// <summary>
    /// 计算投资组合的风险
    /// </summary>
    public class PORTVRISK : IAlgorithm
    {
        #region IAlgorithm 成员

        public Hashtable Run(object[] param)
        {
            return portvrisk(param);
        }

        #endregion
        /// <param name="param">PortReturn, PortRisk, Probability, PortValue
        /// portrisk euqals:ValueAtRisk</param>
        private Hashtable portvrisk(object[] param)
        {
            if (param.Length < 2)
            {
                throw new Exception("Arguments is error");
            }
            double[] portreturn = param[0] as double[];
            double[] portrisk = param[1] as double[];

            double[] probability=new double[1]{0.05};
            if (param.Length > 2)
            {
                probability = param[2] as double[];
            }

            double[] portvalue= new double[1] { 1 };
            if (param.Length > 3)
            {
                portvalue= param[3] as double[];
            }

            Hashtable result=new Hashtable();
            for (int i = 0; i < portreturn.Length; i++)
            {
                double y = new InnerFunc().normInv(probability[0], portreturn[i], portrisk[i]);
                // The same probability[0] applies to every portfolio, and a non-negative quantile
                // means no loss and gives 0. For example, return 0, risk 0.1 and probability 0.05
                // give a quantile near -0.1645 and a loss of 0.1645.
                double value = -((y < 0) ? y : 0) * ((param.Length > 3) ? portvalue[i] : 1);
                result.Add("ValueAtRisk" + (i + 1), value);
            }
            return result;
        }
    }
}

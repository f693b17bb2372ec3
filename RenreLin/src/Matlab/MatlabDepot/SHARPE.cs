/*
 * Computes a Sharpe ratio from a sample of returns. It takes the mean of the first argument and
 * its standard deviation, divides by the length, subtracts the first rate of the second argument
 * from the mean, and divides by that deviation. The result is returned under the key "Sharpe".
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace RenreLin.Matlab.MatlabDepot
{
    /// <summary>
    /// SHARPE function comme du Matlab. Calcul shape
    /// </summary>
    public class SHARPE:IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            return sharpe(param);
        }

        private Hashtable sharpe(object[] param)
        {
            #region 参数验证
            if (param.Length < 2)
            {
                throw new Exception("a Parameter is lost");
            }
            double[] ExcessReturn = param[0] as double[];//超额收益 

            // A scalar rate is wrapped in a one-element array, so the loop below adds it exactly
            // once.
            double[]  rf = param[1] is double[] ? param[1] as double[] : new double[1] { Convert.ToDouble(param[1])};
            List<double> RateOfReturn = new List<double>();
            //无风险利率 or 实际投资利率
            if (param[1].GetType() == typeof(double[]))
            {
                RateOfReturn.AddRange(param[1] as double[]);
            }
            else if (param[1].GetType() == typeof(double))
            {
                foreach (double one in rf)
                {
                    RateOfReturn.Add(Convert.ToDouble(param[1]));
                }
            }
            else
            {
                // Reached by non-double scalars such as int, even though the conversion above
                // accepted them.
                throw new Exception("the Risk-free rate of return is lost");
            }
            #endregion

            //计算均值
            double m_er = 0;
            int _len = ExcessReturn.Length;//序列的长度 
            for (int i = 0; i < _len; i++)
            {
                // Divides each term by the length as it adds, so {0.1, 0.3} gives 0.05 + 0.15 =
                // 0.2.
                m_er += ExcessReturn[i] / _len;
            }
            //计算方差
            double _qiuhe = 0;
            for (int i = 0; i < _len; i++)
            {
                _qiuhe += Math.Pow(ExcessReturn[i] - m_er, 2);
            }
            // Population variance divides by n rather than n-1, and an empty series gives 0/0,
            // which is NaN.
            double _fangcha = _qiuhe / _len;
            //计算标准差 
            double _biaozhuncha = Math.Sqrt(_fangcha);
            //计算夏普(Sharpe)指数 
            double _Sharpe = (m_er - RateOfReturn[0]) / _biaozhuncha;

            return new Hashtable { { "Sharpe", _Sharpe} };
        }
    }
}

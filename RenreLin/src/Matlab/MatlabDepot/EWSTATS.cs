namespace RenreLin.Matlab.MatlabDepot
{
    using System;
    using System.Collections;

    /// <summary>
    /// 指数加权的期望收益与协方差，对应 matlab 的 ewstats 函数：[ERet, ECov] = ewstats(RetSeries, DecayFactor)
    /// RetSeries 为 样本数 × 资产数 的矩阵(最后一行为最新)，DecayFactor 缺省为 1(等权)。
    /// 权重 w_i = λ^(n-1-i) / Σλ^k；ERet = Σ w_i·r_i；ECov = Σ w_i·(r_i - ERet)(r_i - ERet)'。
    /// </summary>
    public class EWSTATS : IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            if (param.Length < 1 || !(param[0] is double[,]))
            {
                throw new Exception("finance:ewstats:missingInputs,Enter RetSeries as a matrix.");
            }
            double[,] ret = (double[,])param[0];
            double decay = (param.Length < 2 || param[1] == null) ? 1 : Convert.ToDouble(param[1]);
            if (decay <= 0 || decay > 1)
            {
                throw new Exception("finance:ewstats:invalidDecayFactor,DecayFactor must be in (0, 1].");
            }
            int n = ret.GetLength(0), m = ret.GetLength(1);
            double[] w = new double[n];
            double sum = 0;
            for (int i = 0; i < n; i++)
            {
                w[i] = Math.Pow(decay, n - 1 - i);
                sum += w[i];
            }
            double[,] eRet = new double[1, m];
            for (int j = 0; j < m; j++)
            {
                for (int i = 0; i < n; i++)
                {
                    eRet[0, j] += w[i] / sum * ret[i, j];
                }
            }
            double[,] eCov = new double[m, m];
            for (int a = 0; a < m; a++)
            {
                for (int b = 0; b < m; b++)
                {
                    for (int i = 0; i < n; i++)
                    {
                        eCov[a, b] += w[i] / sum * (ret[i, a] - eRet[0, a]) * (ret[i, b] - eRet[0, b]);
                    }
                }
            }
            return new Hashtable() { { "ERet", eRet }, { "ECov", eCov } };
        }
    }
}

using System;
using System.Collections;

namespace RenreLin.Matlab.MatlabDepot
{
     /// <summary>
     /// 计算投资组合的风险和收益率
     /// </summary>
     public class PORTSTATS : IAlgorithm
    {
        #region IAlgorithm 成员

        /// <summary>
        /// Entry point. The result holds "PortRisk" and "PortReturn" as scalars.
        /// </summary>
        public Hashtable Run(object[] param)
        {
             return portstats(param);
        }

        #endregion
        /// <param name="param"> expretruns NOBS-by-1 or 1-by-NOBS column vector of expected returns.
        /// covriance NOBS-by-NOBS positive semi-definite symmetric matrix of covariances.
        /// weights  NOBS-by-1 or 1-by-NOBS vector of weights.</param>
        private Hashtable portstats(object[] param)
        {
            if (param.Length < 1)
            {
                throw new Exception("Arguments is error");
            }
            double[] expruns = param[0] as double[];
            if (param.Length < 2)
            {
                throw new Exception("Arguments is error");
            }
            // This value is never read. The checks and sums below use covriance1.
            double[] covriance = MatrixOperations.TransMatrix(param[1] as double[,]);
            double[,] covriance1 = param[1] as double[,];

            int length = expruns.Length;

            double[] weights;
            // Weights are taken from param[2] only when exactly three arguments are given.
            // Otherwise every asset gets 1/N, for example 0.25 each for four assets.
            if (param.Length == 3 && param[2] != null)
            {
                weights = param[2] as double[];
            }
            else
            {
                // use equal weighting
                weights = VectorOperations.ones(length);
                for (int i = 0; i < weights.Length; i++)
                {
                    weights[i] = weights[i] / length;
                }
            }

            int rtemp = covriance1.GetLength(0);
            int ctemp = covriance1.GetLength(1);
            // The covariance matrix must be square and match the number of expected returns.
            if (rtemp != ctemp)
            {
                throw new Exception("finance:portstats:invalidCovMatrix,The covariance matrix must be NxN, where N = number of assets");
            }
            if (rtemp != length)
            {
                throw new Exception("finance:portstats:invalidExpReturns,The number of expected returns does not equal the number of assets");
            }

            // separable: optimize size
            double sumX=0;
            for (int i = 0; i < expruns.Length; i++)
            {
                // Each return is multiplied by its own weight.
                sumX = sumX + weights[i] * expruns[i];
            }
            double coef1 = weights[0] * weights[0];
            double sumY=0;
            for (int i = 0; i < rtemp; i++)
            {
                for (int j = 0; j < ctemp; j++)
                {
                    sumY = sumY + weights[i] * weights[j] * covriance1[i, j];
                }
            }
            // Risk is the square root of the weighted quadratic form w' * C * w.
            double risk = Math.Sqrt(sumY);
            Hashtable result = new Hashtable();
            result.Add("PortRisk", risk);
            result.Add("PortReturn", sumX);
            return result;
        }
    }
}

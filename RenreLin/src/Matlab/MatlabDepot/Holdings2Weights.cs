/*
 * Converts holdings and prices into portfolio weights. For each column of the holdings matrix it
 * sums price times holding over the rows, then divides each row's product by that total and scales
 * it by a per-column cost factor, so the column's weights add up to that factor. The weights
 * matrix is returned under the Weights key.
 */
using System;
using System.Collections;

namespace RenreLin.Matlab.MatlabDepot
{
    /// <summary>
    /// 计算权重
    /// </summary>
    public class HOLDINGS2WEIGHTS : IAlgorithm
    {
        #region IAlgorithm 成员
        
        public Hashtable Run(object[] param)
        {
            return holdings2weights(param);
        }
        #endregion
        /// <param name="param">holdings，pricelist，cost</param>
        private Hashtable holdings2weights(object[] param)
        {
            Hashtable result = new Hashtable();
            if (param.Length < 1)
            {
                throw new Exception("Arguments is error");
            }
            double[,] ch = MatrixOperations.VectorToMatrix(param[0] as double[], false);
            if (param.Length < 2)
            {
                throw new Exception("Arguments is error");
            }
            double[] p = param[1] as double[];
            int lengthOfH = ch.GetLength(0);
            int numAssetsOfH = ch.GetLength(1);

            double[] cost;
            // cost defaults to ones. A scalar is repeated for every column, and a double[] is used
            // as given.
            if (param.Length == 3)
            {
                if (param[2].GetType() == typeof(double))
                {
                    cost = new double[numAssetsOfH];
                    for (int i = 0; i < cost.Length; i++)
                    {
                        cost[i] = Convert.ToDouble(param[2]);
                    }
                }
                else if (param[2].GetType() == typeof(double[]))
                {
                    cost = param[2] as double[];
                }
                else
                { cost = VectorOperations.ones(numAssetsOfH); }
            }
            else
            {
                cost = VectorOperations.ones(numAssetsOfH);
            }

            double[,] w = MatrixOperations.Zeros(numAssetsOfH, lengthOfH);
            // loop over the universe
            for (int i = 0; i < numAssetsOfH; i++)
            {
                // The total value of column i. For example, prices 2 and 3 with holdings 1 and 2
                // give a total of 8 and weights 0.25 and 0.75. A zero total yields infinite or NaN
                // weights, since double division does not throw.
                double ptr = 0;
                for (int ii = 0; ii < lengthOfH; ii++)
                {
                    ptr = ptr + p[ii] * ch[ii, i];
                }

                for (int j = 0; j < lengthOfH; j++)
                {
                    // The output is transposed: row i holds the weights of holdings column i.
                    w[i, j] = cost[i] * (p[j] * ch[j, i]) / ptr;
                }
            }
            result.Add("Weights", w);
            return result;
        }
    }
}

/*
 * Turns portfolio weights into holdings: for portfolio j and asset i, the value from param[0] is
 * spread by weight and divided by the per-asset value in param[2]. Each portfolio's weights are
 * first divided by their sum, so only their proportions matter, and a zero sum throws. The
 * "Holdings" entry is a portfolios × assets matrix.
 */
using System;
using System.Collections;

namespace RenreLin.Matlab.MatlabDepot
{
  public  class WEIGHTSHOLDINGS:IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            return weights2holdings(param);
        }
        //https://www.mathworks.com/help/finance/weights2holdings.html?requestedDomain=www.mathworks.com
        //https://www.mathworks.com/help/finance/bbwconstraints.html?requestedDomain=www.mathworks.com
        private Hashtable weights2holdings(object[] param) 
        {
            if (param.Length < 1) 
            {
                throw new Exception("Arguments is error");
            }
            double[] init_price = param[0] as double[];
            if (param.Length < 2)
            {
                throw new Exception("Arguments is error");
            }
            double[,] weights = MatrixOperations.VectorToMatrix(param[1] as double[], false);//效力目标的权重设置
            if (param.Length < 3)
            {
                throw new Exception("Arguments is error");
            }
            double[] init_cap_arr = param[2] as double[];//资产的价值
            // Rows of the weights matrix are assets and columns are portfolios, so holdings is
            // laid out the other way round.
            int NAssets = weights.GetLength(0);//资产的数量
            int NPorts = weights.GetLength(1);//投资的组合数量
            double[,] init_price_mat = null;
            // A single price is repeated for every portfolio; otherwise each portfolio uses its
            // own price.
            if (init_price.Length == 1)
            {
                init_price_mat = MatrixOperations.repmat(MatrixOperations.VectorToMatrix(init_price, false), NPorts, 1);
            }
            else 
            {
                init_price_mat = MatrixOperations.VectorToMatrix(init_price, true);
            }

            double[,] holdings = MatrixOperations.Zeros(NPorts, NAssets);//输出

            for (int j = 0; j < NPorts; j++)
            {
                double pwsum = 0;
                for (int i = 0; i < weights.GetLength(0); i++) 
                {
                    pwsum += weights[i, j];
                }
                if (pwsum == 0)
                {
                    throw new Exception("Finance:weights2holdings:InvalidBudget,Weights sum to zero - cannot form holdings");
                }
                for (int i = 0; i < weights.GetLength(0); i++)
                {
                    // Example: value 1000, weights 0.2 and 0.3 (sum 0.5) and per-asset values 10
                    // and 20 give 1000·0.2/0.5/10 = 40 and 1000·0.3/0.5/20 = 30; a single param[0]
                    // value serves every portfolio.
                    holdings[j, i] = 1 / pwsum * init_price[init_price.Length == 1 ? 0 : j] * weights[i, j] / init_cap_arr[i];
                }
            }
            return new Hashtable() { 
                {"Holdings",holdings }
            };
        }

    }
}

using System;
using System.Collections;

namespace RenreLin.Matlab.MatlabDepot
{
    /// <summary>
    /// 权重和价格求数量
    /// </summary>
    public class WEIGHTSHOLDINGS :IAlgorithm
    {
        #region IAlgorithm 成员

        /// <summary>
        /// Entry point. The result holds a "Holdings" matrix with one row per weight column.
        /// </summary>
        public Hashtable Run(object[] param)
        {
            return weights2holdings(param);
        }

        #endregion
        /// <param name="param">wealth，weights，pricelist，cost</param>
        private Hashtable weights2holdings(object[] param)
        {
            Hashtable result = new Hashtable();
            if (param.Length < 1)
            {
                throw new Exception("Arguments is error");
            }
            double[] wealth = param[0] as double[];

            if (param.Length < 2)
            {
                throw new Exception("Arguments is error");
            }
            // Weights arrive as a flat vector reshaped to assets by portfolios, so the number of
            // rows must match the pricelist length.
            double[,] weights = MatrixOperations.VectorToMatrix(param[1] as double[], false);
            if (param.Length < 3)
            {
                throw new Exception("Arguments is error");
            }
            double[] pricelist = param[2] as double[];

            int lengthOfWeights = weights.GetLength(0);
            int numberOfWords = weights.GetLength(1);
            
            // expand wealth into a matrix if it is not scalar
            double[,] mm;
            // A scalar wealth is repeated once per portfolio, while a vector is reshaped the other
            // way. Below, each portfolio takes its own wealth entry, or the single scalar.
            if (wealth.Length == 1) // wealth is scalar
                mm = MatrixOperations.repmat(MatrixOperations.VectorToMatrix(wealth, false), numberOfWords, 1);
            else
                mm = MatrixOperations.VectorToMatrix(wealth, true);

            double[,] holdings = MatrixOperations.Zeros(numberOfWords, lengthOfWeights);
            // loop over the universe
            for (int i = 0; i < numberOfWords; i++)
            {
                double budget = 0;
                for (int j = 0; j < weights.GetLength(0); j++)
                {
                    budget = budget + weights[j, i];
                }
                // Weights are divided by their sum, so a zero budget would divide by zero and is
                // rejected instead.
                if (budget == 0)
                {
                    throw new Exception("Finance:weights2holdings:InvalidBudget,Weights sum to zero - cannot form holdings");
                }
                for (int j = 0; j < weights.GetLength(0); j++)
                {
                    // Each holding is the wealth share for that weight divided by the price. For
                    // example, wealth 1000, normalised weight 0.4 and price 20 give 20 units.
                    holdings[i, j] = 1 / budget*(wealth.Length == 1 ? wealth[0] : wealth[i]) * weights[j, i] / pricelist[j];
                    // the portfolio wealth is shared according to the asset weights w
                }
            }
            result.Add("Holdings", holdings);
            return result;
        }
    }
}

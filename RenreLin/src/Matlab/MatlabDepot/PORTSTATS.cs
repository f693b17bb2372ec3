/*
 * Computes a portfolio's expected return and risk from expected returns (param[0]), a covariance
 * matrix (param[1]) and optional weights (param[2]), and returns them under "PortReturn" and
 * "PortRisk".
 */
using System;
using LordeRex;
using System.Collections;
using RenreLin.Matlab.Algorithm.Regression;
namespace RenreLin.Matlab.MatlabDepot
{
    public class PORTSTATS : IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            return portstats(param);
        }

        /************************************************** portstats **************解盘数据方法************/
        private Hashtable portstats(object[] param)
        {
            // At least two arguments are needed; the check for the second one runs only after E
            // has been read.
            if (param.Length < 1)
            {
                throw new Exception("Arguments is error");
            }

            double[] E = param[0] as double[];

            if (param.Length < 2)
            {
                throw new Exception("Arguments is error");
            }
            MatrixOperations.TransMatrix(param[1] as double[,]);
            double[,] C = param[1] as double[,];

            int N = E.Length;

            double[] W = null;
            // Weights are read only when there are exactly three arguments and the third is not
            // null; otherwise each of the N assets gets 1/N, so four assets get 0.25 each.
            if (param.Length == 3 && param[2] != null)
            {
                W = param[2] as double[];
            }
            else
            {
                W = VectorOperations.ones(N);
                for (int y = 0; y < W.Length; y++)
                {
                    W[y] = W[y] / N;
                }
            }

            int nCols = C.GetLength(0);
            int nRows = C.GetLength(1);

            // Both dimensions of C must equal the number of expected returns; the length of W is
            // not checked.
            if (nCols != nRows)
            {
                throw new Exception("finance:portstats:invalidCovMatrix,The covariance matrix must be NxN, where N = number of assets");
            }

            if (nCols != N)
            {
                throw new Exception("finance:portstats:invalidExpReturns,The number of expected returns does not equal the number of assets");
            }

            // The expected return is the weighted sum of E: weights 0.6 and 0.4 with returns 0.10
            // and 0.05 give 0.06 + 0.02 = 0.08.
            double PortReturn = 0;
            for (int j = 0; j < E.Length; j++)
            {
                PortReturn += W[j] * E[j];
            }
            // The variance is the quadratic form W·C·W over every pair of cells. With weights 0.5
            // and 0.5 and a diagonal C of 0.04 and 0.09, sum is 0.01 + 0.0225 = 0.0325 and
            // PortRisk is about 0.180.
            double sum = 0;
            for (int i1 = 0; i1 < nCols; i1++)
            {
                for (int i2 = 0; i2 < nRows; i2++)
                {
                    sum += W[i1] * C[i1, i2] * W[i2];
                }
            }
            double PortRisk = Math.Sqrt(sum);


            return new Hashtable()
            {
                {"PortRisk",PortRisk},
                {"PortReturn",PortReturn}
            };


        }
    }

}

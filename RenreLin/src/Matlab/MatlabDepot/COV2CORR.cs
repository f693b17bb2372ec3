/*
 * Recovers standard deviations and correlations from a covariance matrix. The deviations are
 * square roots of the diagonal, and each covariance is divided by the matching sigma_i·sigma_j
 * product. For example, [0.04 0.006; 0.006 0.09] gives deviations 0.2 and 0.3 and an off-diagonal
 * correlation of 0.006 / 0.06 = 0.1.
 */
using System.Collections;
using System.Collections.Generic;
using System;

namespace RenreLin.Matlab.MatlabDepot
{
    /// <summary>
    /// 从协方差矩阵计算标准差的对角矩阵和相关系数矩阵
    /// </summary>
    public class COV2CORR : IAlgorithm
    {
        public Hashtable Run(object[] parm)
        {
            return cov2corr(parm);
        }

        private Hashtable cov2corr(object[] param)
        {
            if (param.Length < 1)
            {
                throw new Exception("finance:cov2corr:missingInput,Enter a covariance matrix");
            }
            double[,] CovMatrix = param[0] as double[,];
            // A non-square matrix is rejected before its diagonal is read.
            if (CovMatrix.GetLength(0) != CovMatrix.GetLength(1))
            {
                throw new Exception(
                    "finance:cov2corr:invalidCovMatrixSymmetry,Covariance matrix must be symmetric with non-negative diagonal");
            }

            List<double> nonZeroVolatility = new List<double>();
            double[] expSigma = MatrixOperations.diag(CovMatrix);
            for (int i = 0; i < expSigma.Length; i++)
            {
                expSigma[i] = Math.Sqrt(expSigma[i]);
                nonZeroVolatility.Add(expSigma[i] > 0 ? 1 : 0);
            }
            double[,] expCorrC = MatrixOperations.PointOperate(CovMatrix, MatrixOperations.VectorToMatrix(expSigma, expSigma), MatrixOperator.Div);
            
            return new Hashtable { { "ExpSigma", expSigma }, { "ExpCorrC", expCorrC } };
        }

    }
}

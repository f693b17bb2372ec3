/*
 * Builds a covariance matrix by multiplying a correlation matrix element by element with the
 * sigma_i·sigma_j grid made from the standard deviations. Without a correlation matrix, an
 * identity matrix is used, so only the variances remain. For example, deviations 0.1 and 0.2 with
 * correlation 0.5 give 0.01 off the diagonal.
 */
using System.Collections;
using System;

namespace RenreLin.Matlab.MatlabDepot
{
    public class CORR2COV : IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            return corr2cov(param);
        }

        private Hashtable corr2cov(object[] param)
        {
            if (param.Length < 1)
            {
                throw new Exception("finance:corr2cov:missingInputs,Enter at least a vector of standard deviations");
            }
            double[] expSigma = param[0] as double[];
            double[,] expCorrC = null;
            if (param.Length < 2)
            {
                expCorrC = MatrixOperations.Eye(expSigma.Length);
            }
            else
            {
                expCorrC = param[1] as double[,];
            }
            double[,] expCovariance = MatrixOperations.VectorToMatrix(expSigma, expSigma);
            expCovariance = MatrixOperations.PointOperate(expCorrC, expCovariance, MatrixOperator.Mul);
            return new Hashtable { { "ExpCovariance", expCovariance } };
        }
    }
}

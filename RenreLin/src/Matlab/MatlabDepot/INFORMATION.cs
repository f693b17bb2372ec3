/*
 * Takes two equal-length return series, subtracts security from market element by element, and
 * returns under "Ratio" the mean of those differences divided by their population standard
 * deviation.
 */
using System;
using System.Collections;
using EmSocketClient;

namespace RenreLin.Matlab.MatlabDepot
{
    class INFORMATION
    {
        public Hashtable information(object[] param)
        {
            if (param.Length < 2)
            {
                throw new Exception("a Parameter is lost");
            }
            double[] marketReturn = param[0] as double[];
            double[] securityReturn = param[1] as double[];
            if (marketReturn.Length != securityReturn.Length)
            {
                throw new Exception("the Market of return and the Security of return is not mark");
            }
            int N = marketReturn.Length;          
            double[] R = new double[N];
            for (int i = 0; i < N; i++)
            {
                R[i] = marketReturn[i] - securityReturn[i];
            }
            double aveR = 0;
            for (int i = 0; i < N; i++)
            {
                aveR += R[i] / N;
            }
            double beta = 0;
            for (int i = 0; i < N; i++)
            {
                beta += Math.Pow((R[i] - aveR), 2);
            }
            // Divides by N, not N - 1. Example: market 0.02, 0.04 and security 0.01, 0.01 give
            // differences 0.01, 0.03, mean 0.02, variance 0.0001, deviation 0.01 and ratio 2;
            // equal differences give a zero deviation and a non-finite ratio.
            double sigma = beta / N;
            double sigmate = Math.Sqrt(sigma);
            double ratio = aveR / sigmate;
            return new Hashtable() { { "Ratio", ratio } };
        }
    }
}

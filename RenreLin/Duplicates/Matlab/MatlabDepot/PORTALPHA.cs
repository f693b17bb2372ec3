/*
 * Computes a per-asset alpha and risk-adjusted return from asset, benchmark and optional cash
 * return series. Run hands the argument array to portalpha, which checks that every series has the
 * same sample count. It then derives means, population standard deviations, and each asset's
 * correlations with the cash and benchmark series. Finally it applies the excess, CAPM or
 * Modigliani formula chosen by the first method string and returns a Hashtable holding Alpha and
 * RAReturn arrays with one entry per asset column.
 */
using System;
using System.Collections;

namespace RenreLin.Matlab.MatlabDepot
{
    /// <summary>
    /// Calculate the risk-adjusted alpha and return of the assets.
    /// </summary>
    public class PORTALPHA : IAlgorithm
    {
        #region IAlgorithm 成员

        /// <summary>
        /// Entry point for the IAlgorithm contract; it forwards param unchanged.
        /// </summary>
        public Hashtable Run(object[] param)
        {
            return portalpha(param);
        }

        #endregion
        /// <param name="param">AssetReturns, BenchmarkReturns, CashReturns, Method</param>
        private Hashtable portalpha(object[] param)
        {
            if (param.Length < 2)
            {
                throw new Exception("Arguments is error");
            }
            // Rows are samples and columns are assets: the row count must equal the benchmark
            // length below, and each column yields one alpha.
            double[,] assetR = MatrixOperations.VectorToMatrix(param[0] as double[], false);
            double[] BenchmarkR = param[1] as double[];

            int na = assetR.GetLength(0);
            int nAsset = assetR.GetLength(1);
            int nb = BenchmarkR.Length;

            if (nb != na)
                throw new Exception("Number of samples for Asset and Benchmark differ");

            // Cash returns default to zeros. A double argument fills every sample with that rate,
            // while a double[] replaces the array and must match the sample count.
            double[] cashR = new double[na];

            if (param.Length >= 3)
            {
                if (param[2].GetType() == typeof(double))
                {
                    for (int i = 0; i < cashR.Length; i++)
                    {
                        cashR[i] = Convert.ToDouble(param[2]);
                    }
                }
                if (param[2].GetType() == typeof(double[]))
                {
                    cashR = param[2] as double[];
                }
            }

            int nCash = cashR.Length;
            if (nCash != na)
                throw new Exception("Number of samples for Asset and Cash differ");

            // The method defaults to the excess method. Names are compared in lower case, so
            // letter case does not matter.
            string[] methodflag = { "xs" };
            if (param.Length >= 4)
            {
                methodflag = param[3] as string[];
            }

            int n = methodflag.Length;

            double[] alpha = new double[nAsset];
            double[] RAReturn = new double[nAsset];

            double[] xmeanp = new double[nAsset];
            double[] diffxmp = new double[nAsset];
            double[] corrxmp = new double[nAsset];
            double[] diffxmb = new double[nAsset];
            double[] corrxmb = new double[nAsset];

            // compute statistics first (not necessary for XS method)
            double meanb = 0;
            foreach (double d in BenchmarkR)
                meanb += d;
            meanb = meanb / BenchmarkR.Length;
            double[,] BRm = MatrixOperations.VectorToMatrix(BenchmarkR,false);
            double[,] temp = new double[1, 1];
            temp[0, 0] = meanb;
            var diffb = MatrixOperations.PointOperate(BRm, MatrixOperations.repmat(temp,BenchmarkR.Length,1), MatrixOperator.Sub);
            double rmsb = 0;
            for (int i = 0; i < diffb.GetLength(0); i++)
                for (int j = 0; j < diffb.GetLength(1); j++)
                    rmsb += Math.Pow(Math.Abs(diffb[i, j]), 2);
            // Dividing by N makes rmsb the population standard deviation of the benchmark.
            rmsb = Math.Sqrt(rmsb / BenchmarkR.Length);
            double meanp = 0;
            foreach (double d in cashR)
                meanp += d;
            meanp = meanp / (cashR.Length);

            double[,] cashRm = MatrixOperations.VectorToMatrix(cashR,false);
            temp = new double[1,1];
            temp[0, 0] = meanp;
            var diffc = MatrixOperations.PointOperate(cashRm, MatrixOperations.repmat(temp, cashR.Length, 1), MatrixOperator.Sub);
            // Like rmsb, this accumulator is seeded with 0, so rmsp is the population standard
            // deviation of the cash returns.
            double rmsp =0;
            for (int i = 0; i < diffc.GetLength(0); i++)
                for (int j = 0; j < diffc.GetLength(1); j++)
                    rmsp += Math.Pow(Math.Abs(diffc[i, j]), 2);
            rmsp = Math.Sqrt(rmsp / cashR.Length);

            double crmyfree = 0;
            if(rmsb!=0&&rmsp!=0)
           {
               double[,] cv = new MatLabFun().cov(BenchmarkR, cashR, true);
               crmyfree = cv[0, 1] / Math.Sqrt(cv[0, 0] * cv[1, 1]);
           }
            for (int i = 0; i < nAsset; i++)
            {
                for (int p = 0; p < assetR.GetLength(0); p++)
                {
                    // Sums asset i's column to form its mean.
                    xmeanp[i] = xmeanp[i] + assetR[p, i];
                }
                xmeanp[i] = xmeanp[i] / (assetR.GetLength(0));
                // tn holds column i of the asset matrix, so the deviation sum below covers this
                // asset only, measured against this asset's mean.
                double[,] tn = new double[assetR.GetLength(0), 1];
                for (int k = 0; k < assetR.GetLength(0); k++)
                    tn[k, 0] = assetR[k, i];
                temp[0, 0] = xmeanp[i];
                var f = MatrixOperations.PointOperate(tn, MatrixOperations.repmat(temp, (assetR.GetLength(0)), 1), MatrixOperator.Sub);
                for (int p = 0; p < f.GetLength(0); p++)
                    for (int j = 0; j < f.GetLength(1); j++)
                        diffxmp[i] = diffxmp[i] + Math.Pow(Math.Abs(f[p, j]), 2); ;
                // Divides by the cash length, which equals the sample count after the check above,
                // so this is asset i's population standard deviation.
                diffxmp[i] = Math.Sqrt(diffxmp[i] / cashR.Length);
                // A constant cash series would make the correlation divide by zero, so the
                // correlation is set to 0 instead.
                if (rmsp == 0)
                    corrxmp[i] = 0;
                else
                {
                    double[] xasset = new double[assetR.GetLength(0)];
                    for (int k = 0; k < assetR.GetLength(0); k++)
                        xasset[k] = assetR[k, i];
                    double[,] corr =  new MatLabFun().cov(xasset, cashR, true);
                    // The off-diagonal entry of cov over the square root of the diagonal product
                    // is the correlation coefficient of the two series.
                    corrxmp[i] = corr[0, 1] / Math.Sqrt(corr[0, 0] * corr[1, 1]); ;
                }

                // As with cash, a constant benchmark gives a correlation of 0 rather than a
                // division by zero.
                if (rmsb == 0)
                    corrxmb[i] = 0;
                else
                {
                    double[] xasset = new double[assetR.GetLength(0)];
                    for (int k = 0; k < assetR.GetLength(0); k++)
                        xasset[k] = assetR[k, i];
                    double[,] corr = new MatLabFun().cov(xasset, BenchmarkR, true);
                    corrxmb[i] = corr[0, 1] / Math.Sqrt(corr[0, 0] * corr[1, 1]); 
                }
            }
            // Continue computing alpha with method argument
            while (n > 0)
            {
                // Only methodflag[0] is examined and every matching branch returns, so an
                // unrecognized name leaves the loop and the method returns null.
                n--;
                // The excess method fills every asset and returns at once.
                if(methodflag[0].ToLower()=="xs"||methodflag[0].ToLower()=="excess")
                {
                    for (int j = 0; j < nAsset; j++)
                    {
                        // For example, an asset mean of 0.01 and a benchmark mean of 0.006 give
                        // alpha 0.004 and RAReturn 0.01.
                        alpha[j] = xmeanp[j] - meanb;
                        RAReturn[j] = xmeanp[j];
                    }
                    Hashtable result = new Hashtable();
                    result.Add("Alpha",alpha);
                    result.Add("RAReturn", RAReturn);
                    return result;
                }

                // CAPM
                if (methodflag[0].ToLower() == "capm" || methodflag[0].ToLower() == "jensen")
                {
                    double max = double.MinValue;
                    double min = double.MaxValue;
                    foreach (double d in BenchmarkR)
                    {
                        if (d > max)
                            max = d;
                        if (d < min)
                            min = d;
                    }
                    // A benchmark whose samples are all equal has zero spread, which the beta term
                    // would divide by.
                    if (max == min)
                    {
                        throw new Exception("Finance:portalpha:CAPMNonExistence,CAPM measure does not exist for all assets since Benchmark risk is 0.");
                    }
                    else
                    {
                        for (int j = 0; j < nAsset; j++)
                        {
                            // corr times the asset's deviation over the benchmark's deviation is
                            // the asset's beta. Alpha is the asset's mean excess over cash minus
                            // beta times the benchmark's excess.
                            alpha[j] = xmeanp[j] - meanp - (corrxmb[j] * diffxmp[j] / rmsb) * (meanb - meanp);
                            // RAReturn works out to the cash mean plus beta times the benchmark
                            // excess.
                            RAReturn[j] = xmeanp[j] - alpha[j];
                        }
                        Hashtable result = new Hashtable();
                        result.Add("Alpha", alpha);
                        result.Add("RAReturn", RAReturn);
                        return result;
                    }
                }

                // Modigliani and Modigliani
                if (methodflag[0].ToLower() == "mm" || methodflag[0].ToLower() == "m2" || methodflag[0].ToLower() == "modigliani")
                {
                    double max = double.MinValue;
                    double min = double.MaxValue;
                    foreach (double d in BenchmarkR)
                    {
                        if (d > max)
                            max = d;
                        if (d < min)
                            min = d;
                    }
                    if (max == min)
                    {
                        throw new Exception("Finance:portalpha:MMNonExistence,MM measure does not exist for asset. Fund risk too low.'");
                    }
                    else
                    {
                        for (int j = 0; j < nAsset; j++)
                        {
                            // Rescales the asset's excess return to benchmark risk, then subtracts
                            // the benchmark excess. For example, benchmark deviation 0.02, asset
                            // deviation 0.04, asset mean 0.01, cash mean 0.002 and benchmark mean
                            // 0.006 give 0.5×0.008−0.004 = 0 and RAReturn 0.006.
                            alpha[j] = rmsb / diffxmp[j] * (xmeanp[j] - meanp) - (meanb - meanp);
                            RAReturn[j] = alpha[j] + meanb;
                        }
                        Hashtable result = new Hashtable();
                        result.Add("Alpha", alpha);
                        result.Add("RAReturn", RAReturn);
                        return result;
                    }
                }
            }
            return null;
        }
    }
}

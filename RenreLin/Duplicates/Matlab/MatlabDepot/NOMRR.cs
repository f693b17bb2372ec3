/*
 * Inverts the effective-rate conversion, returning under "APR" the rate that, compounded npy
 * times, yields nps.
 */
using System;
using RenreLin.Matlab.Algorithm;
using System.Collections;

namespace RenreLin.Matlab.MatlabDepot
{
    public class NOMRR : IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            return nomrr(param);
        }

        private Hashtable nomrr(object[] param)
        {
            double nps = 0;
            double npy = 0;

            if ((param.Length < 2) || !double.TryParse(param[0].ToString(), out nps) || !double.TryParse(param[1].ToString(), out npy))
            {
                throw new Exception("a Parameter is incorrect");
            }

            // npy is a double, so 1/npy is not integer division. Example: nps = 0.1268 and npy =
            // 12 give about 0.12.
            double anr = npy * (Math.Pow(nps + 1, 1 / npy) - 1);
            return new Hashtable() { { "APR", anr } };
        }

    }
}

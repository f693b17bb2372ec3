/*
 * Returns under "R" the effective rate (1 + nps/npy)^npy - 1 of nps compounded npy times.
 */
using System;
using System.Collections;
using RenreLin.Matlab.Algorithm;

namespace RenreLin.Matlab.MatlabDepot
{
    public class EFFRR : IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            return effrr(param);
        }

        private Hashtable effrr(object[] param)
        {
            double nps = 0;
            double npy = 0;

            // Both inputs are read through ToString and double.TryParse, so numeric strings are
            // accepted as well as numbers.
            if ((param.Length < 2) || !double.TryParse(param[0].ToString(), out nps) || !double.TryParse(param[1].ToString(), out npy))
            {
                throw new Exception("a Parameter is incorrect");
            }

            // Example: nps = 0.12 and npy = 12 give 1.01^12 - 1 ≈ 0.1268.
            double eyr = Math.Pow(1 + nps / npy, npy) - 1;
            return new Hashtable() {{"R",eyr}};
        }

    }
}

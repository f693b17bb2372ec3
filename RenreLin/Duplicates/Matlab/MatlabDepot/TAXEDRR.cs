/*
 * Returns under "R" the after-tax rate rate·(1 - tax), with both inputs parsed from their string
 * forms.
 */
using System;
using RenreLin.Matlab.Algorithm;
using System.Collections;

namespace RenreLin.Matlab.MatlabDepot
{
    public class TAXEDRR : IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            return taxedrr(param);
        }

        private Hashtable taxedrr(object[] param)
        {
            double rate = 0;
            double tax = 0;

            if ((param.Length < 2) || !double.TryParse(param[0].ToString(), out rate) || !double.TryParse(param[1].ToString(), out tax))
            {
                throw new Exception("a Parameter is incorrect");
            }

            // Example: rate = 0.08 and tax = 0.25 give 0.06, and a tax of 1 gives 0.
            double troy = rate * (1 - tax);
            return new Hashtable() { { "R", troy } };
        }

    }
}

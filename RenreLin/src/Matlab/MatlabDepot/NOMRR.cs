/*
 * Converts an effective annual rate into a nominal rate for p compounding periods a year, returned
 * under "APR".
 */
using System;
using System.Collections;


namespace RenreLin.Matlab.MatlabDepot
{
    public class NOMRR : IAlgorithm
    {

        public Hashtable Run(params Object[] param)
        {
            return nomrr(param);
        }

        Hashtable nomrr(object[] param)
        {
            double EffRate = 0;double p = 0;
            if (param.Length < 2
                || (!double.TryParse(param[0].ToString(), out EffRate))
                || (!double.TryParse(param[1].ToString(), out p)))
            {
                throw new Exception("a Parameter is incorrect");
            }

            // With EffRate 0.1025 and p 2: 2*(1.1025^0.5 - 1) = 2*0.05 = 0.10.
            double NomRate = p * (Math.Pow(EffRate + 1, 1 / p) - 1);

            return new Hashtable { { "APR", NomRate } };
        }
    }
}

/*
 * Turns a nominal rate r compounded n times per period into the effective rate (1 + r/n)^n − 1,
 * returned under "R"; for r = 0.12 and n = 12 the result is about 0.1268. Both inputs are parsed
 * from their string form.
 */
using System;
using System.Collections;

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
            double nominalrate = 0, compoundnum = 0;
            if (param.Length < 2 || !double.TryParse(param[0].ToString(), out nominalrate) || !double.TryParse(param[1].ToString(), out compoundnum))
            {
                throw new Exception("a Parameter is incorrect");
            }


            double effectiverate = Math.Pow((1 + nominalrate / compoundnum), compoundnum) - 1;

            return new Hashtable() { { "R", effectiverate } };
        }
    }
}

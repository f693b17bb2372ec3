/*
 * Computes Black–Scholes theta for a call and a put from spot SO, strike X, rate R, time T,
 * volatility SIG and an optional continuous yield y. The results are returned under "CT" and "PT".
 */
using System;
using System.Collections;

namespace RenreLin.Matlab.MatlabDepot
{
    public class BLSTHETA : IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            return blstheta(param);
        }

        private Hashtable blstheta(object[] param)
        {
            if (param.Length < 5)
            {
                throw new Exception("finance:blsvega:missingInputs,Missing one of SO, X, R, T, and SIG.");
            }

            double SO = Convert.ToDouble(param[0]);
            double X = Convert.ToDouble(param[1]);
            double R = Convert.ToDouble(param[2]);
            double T = Convert.ToDouble(param[3]);
            double SIG = Convert.ToDouble(param[4]);

            if (SO <= 0 || X <= 0 || R < 0 || T <= 0 || SIG < 0)
            {
                throw new Exception("finance:blsvega:invalidInputs,Enter SO, X, and T > 0. Enter R and S >= 0.");
            }

            double y;

            // A sixth value, if present, is the yield y; without it y is 0.
            if (param.Length < 6)
            {
                y = 0;
            }
            else
            {
                y = Convert.ToDouble(param[5]);
            }

            // d1 and d2 are the Black–Scholes terms, with the yield subtracted from the rate in
            // the drift.
            double d1 = (Math.Log(SO / X) + (R - y + Math.Pow(SIG, 2) / 2) * T) / (SIG * Math.Sqrt(T));
            double d2 = d1 - SIG * Math.Sqrt(T);
            // Call and put share the first decay term; they differ in the signs of the yield and
            // rate terms and in using N(d) or N(−d).
            double C = -SO * new InnerFunc().normpdf(new object[] { d1 }) * SIG * Math.Exp(-y * T) / (2 * Math.Sqrt(T))
                + y * SO * new InnerFunc().normcdf(d1) * Math.Exp(-y * T) - R * X * Math.Exp(-R * T) * new InnerFunc().normcdf(d2);

            double P = -SO * new InnerFunc().normpdf(new object[] { d1 }) * SIG * Math.Exp(-y * T) / (2 * Math.Sqrt(T))
                - y * SO * new InnerFunc().normcdf(-d1) * Math.Exp(-y * T) + R * X * Math.Exp(-R * T) * new InnerFunc().normcdf(-d2);

            return new Hashtable() { { "CT", C }, { "PT", P } };
        }
    }
}

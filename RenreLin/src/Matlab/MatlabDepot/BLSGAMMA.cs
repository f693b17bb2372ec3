/*
 * Computes the Black-Scholes gamma of an option from price, strike, rate, time and volatility,
 * with an optional dividend yield as the sixth value, and returns it under "G".
 */
using System;
using System.Collections;


namespace RenreLin.Matlab.MatlabDepot
{
    public class BLSGAMMA : IAlgorithm
    {
        public Hashtable Run(params Object[] param)
        {
            return blsgamma(param);
        }

        private Hashtable blsgamma(object[] param)
        {
            if (param.Length < 5)
            {
                throw new Exception("finance:blsdelta:missingInputs,Missing one of SO, X, R, T, and SIG.");
            }
            double SO = Convert.ToDouble(param[0]);
            double X = Convert.ToDouble(param[1]);
            double R = Convert.ToDouble(param[2]);
            double T = Convert.ToDouble(param[3]);
            double SIG = Convert.ToDouble(param[4]);

            double q = 0.0;
            // Price, strike and time must be positive, and rate and volatility non-negative.
            // Otherwise an exception is thrown before any arithmetic.
            if (SO <= 0 || X <= 0 || R < 0 || T <= 0 || SIG < 0)
            {
                throw new Exception("finance:blsdelta:invalidInputs,Enter SO, X, and T > 0. Enter R and S >= 0.");
            }
            else
            {
                if (param.Length < 6)
                {
                    q = 0.0;
                }
                else
                {
                    q = Convert.ToDouble(param[5]);
                }
                // With SO = X = 100, R 0.05, q 0, SIG 0.2 and T 1, d1 = (0 + 0.07)/0.2 = 0.35.
                // Gamma is the normal density at d1, discounted by the yield, over SO*SIG*sqrt(T).
                double d1 = (Math.Log(SO / X) + (R - q + Math.Pow(SIG, 2.0) / 2.0) * T) / (SIG * Math.Sqrt(T));
                double G = new InnerFunc().normpdf(new object[] { d1 }) * Math.Exp(-q * T) / (SO * SIG * Math.Sqrt(T));
                return new Hashtable() { { "G", G } };

            }


        }

    }
}

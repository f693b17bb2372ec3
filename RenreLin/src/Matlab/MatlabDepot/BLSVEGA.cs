using System;
using System.Collections;

namespace RenreLin.Matlab.MatlabDepot
{
    /// <summary>
    /// BLSVEGA 对应函数 Matlab
    /// </summary>
    public class BLSVEGA:IAlgorithm
    {
        /// <summary>
        /// Returns a Hashtable whose single key "V" holds the vega.
        /// </summary>
        public Hashtable Run(object[] param)
        {
            return blsvage(param);
        }
        /// <summary>
        ///  BLSVEGA   Vega of European Call or Put Option using Black-Scholes model.
        ///  
        ///  V = bls_vega(SO,X,R,T,SIGMA,Q)
        ///  V = bls_vega(SO,X,R,T,SIGMA) with Q set to 0
        ///  V = vega of European Call or Put Option
        ///
        /// Enter
        ///         SO - Stock Price
        ///          X - Strike Price of Option
        ///          R - Risk-Free Interest Rate
        ///          T - Time to Maturity In years
        ///      SIGMA - Volatility
        ///          Q - Annualized Dividend  [default = 0]
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        private Hashtable blsvage(object[] param)
        {
            #region 验证参数及赋值操作
            if (param.Length < 5)
            {
                throw new Exception("finance:blsvega:missingInputs,Missing one of SO, X, R, T, and SIG.");
            }
            double SO = Convert.ToDouble(param[0]);
            double X = Convert.ToDouble(param[1]);
            double R = Convert.ToDouble(param[2]);
            double T = Convert.ToDouble(param[3]);
            double SIG = Convert.ToDouble(param[4]);
            // SIG == 0 passes this check but makes the d1 denominator zero, so T1 becomes infinite
            // or NaN.
            if (SO <= 0 || X <= 0 || R < 0 || T <= 0 || SIG < 0)
            {
                throw new Exception("finance:blsvega:invalidInputs,Enter SO, X, and T > 0. Enter R and S >= 0.");
            }
            double Q;
            // Q (dividend yield) is optional and defaults to 0 when only five inputs are given.
            if (param.Length < 6)
            {
                Q = 0;
            }
            else
            {
                Q = Convert.ToDouble(param[5]);
            }
            #endregion
            // T1 is the Black-Scholes d1. With SO = X, R = Q = 0, SIG = 0.2 and T = 1, T1 = 0.02 /
            // 0.2 = 0.1.
            double T1 = (Math.Log(SO / X) + (R - Q + Math.Pow(SIG, 2) / 2) * T) / (SIG * Math.Sqrt(T));
            // Vega is the same for calls and puts: SO·√T·φ(d1)·e^(−QT).
            double V = SO * Math.Sqrt(T) * new InnerFunc().normpdf(new object[] { T1 }) * Math.Exp(-Q * T);
            return new Hashtable { { "V", V } };
        }
    }
}

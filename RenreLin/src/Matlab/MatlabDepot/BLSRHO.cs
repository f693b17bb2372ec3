namespace RenreLin.Matlab.MatlabDepot
{
    using System;
    using System.Collections;

    /// <summary>
    /// 期权对利率的敏感度，对应 matlab 的 blsrho 函数：[CallRho, PutRho] = blsrho(Price, Strike, Rate, Time, Volatility, Yield)
    /// </summary>
    public class BLSRHO : IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            if (param.Length < 5)
            {
                throw new Exception("finance:blsrho:missingInputs,Missing one of Price, Strike, Rate, Time, and Volatility.");
            }
            double S = Convert.ToDouble(param[0]);
            double X = Convert.ToDouble(param[1]);
            double R = Convert.ToDouble(param[2]);
            double T = Convert.ToDouble(param[3]);
            double SIG = Convert.ToDouble(param[4]);
            double Q = (param.Length < 6 || param[5] == null) ? 0 : Convert.ToDouble(param[5]);
            if (S <= 0 || X <= 0 || T <= 0 || SIG <= 0)
            {
                throw new Exception("finance:blsrho:invalidInputs,Enter Price, Strike, Time and Volatility > 0.");
            }
            double d1 = (Math.Log(S / X) + (R - Q + SIG * SIG / 2) * T) / (SIG * Math.Sqrt(T));
            double d2 = d1 - SIG * Math.Sqrt(T);
            double cr = X * T * Math.Exp(-R * T) * NormalCdf.Of(d2);
            double pr = -X * T * Math.Exp(-R * T) * NormalCdf.Of(-d2);
            return new Hashtable() { { "CR", cr }, { "PR", pr } };
        }
    }
}

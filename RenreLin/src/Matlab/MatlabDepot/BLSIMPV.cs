namespace RenreLin.Matlab.MatlabDepot
{
    using System;
    using System.Collections;

    /// <summary>
    /// Black-Scholes 隐含波动率，对应 matlab 的 blsimpv 函数：
    /// Volatility = blsimpv(Price, Strike, Rate, Time, Value, {Limit, Yield, Tolerance, Class})，Class 为 true 时是看涨期权。
    /// 在 [0, Limit] 上二分求解使期权价格等于 Value 的波动率，无解时返回 NaN。
    /// </summary>
    public class BLSIMPV : IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            if (param.Length < 5)
            {
                throw new Exception("Finance:blsimpv:TooFewInputs,Specify Price, Strike, Rate, Time, and Value.");
            }
            double S = Convert.ToDouble(param[0]);
            double X = Convert.ToDouble(param[1]);
            double R = Convert.ToDouble(param[2]);
            double T = Convert.ToDouble(param[3]);
            double value = Convert.ToDouble(param[4]);
            double limit = 10, yield = 0, tolerance = 1e-6;
            bool isCall = true;
            object[] options = param.Length > 5 ? param[5] as object[] : null;
            if (options != null)
            {
                if (options.Length > 0 && options[0] != null) limit = Convert.ToDouble(options[0]);
                if (options.Length > 1 && options[1] != null) yield = Convert.ToDouble(options[1]);
                if (options.Length > 2 && options[2] != null) tolerance = Convert.ToDouble(options[2]);
                if (options.Length > 3 && options[3] != null) isCall = Convert.ToBoolean(options[3]);
            }
            string key = isCall ? "Call" : "Put";
            Func<double, double> price = sig => Convert.ToDouble(new BLSPRICE().Run(new object[] { S, X, R, T, sig, yield })[key]) - value;
            double lo = 1e-8, hi = limit;
            double flo = price(lo), fhi = price(hi);
            double vol = double.NaN;
            if (flo * fhi <= 0)
            {
                for (int i = 0; i < 200; i++)
                {
                    double mid = (lo + hi) / 2;
                    double fmid = price(mid);
                    if (Math.Abs(fmid) < tolerance || (hi - lo) / 2 < tolerance)
                    {
                        vol = mid;
                        break;
                    }
                    if (flo * fmid <= 0) { hi = mid; } else { lo = mid; flo = fmid; }
                    vol = (lo + hi) / 2;
                }
            }
            return new Hashtable() { { "Volatility", vol } };
        }
    }
}

// Stand-in for the product's quote server (see Service.cs): the value and risk fields of the 期权 page's T quote,
// computed at the clock from an option's row of quote/options.csv (strike, expiry month, openInterest), its price and
// its underlying's price. Intrinsic value: call max(S-K,0), put max(K-S,0); time value: price minus intrinsic value;
// premium rate (a fraction): call (K+P-S)/S, put (S+P-K)/S; leverage S/P, real leverage Delta*S/P. Black-Scholes with
// the risk-free rate RiskFree; the expiry is the 4th Wednesday of the month, T in years of 365 days from today; the
// implied volatility is found by bisection on the option's price; Theta per year, Vega and Rho per 1.00 of volatility
// and rate. 0 (shown as "–") where there is no option row, no price or no volatility that gives the price.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace QuoteServer
{
    public partial class MarketData
    {
        /// <summary>Option emCode -> its options.csv row.</summary>
        public readonly Dictionary<string, Dictionary<string, string>> Options = new Dictionary<string, Dictionary<string, string>>();
    }

    public partial class Service
    {
        /// <summary>The risk-free rate of the option fields (a yearly rate, continuous compounding).</summary>
        public const double RiskFree = 0.02;

        private object OptionValue(Security s, Quote q, string name)
        {
            Dictionary<string, string> o;
            Security u;
            if (!market.Data.Options.TryGetValue(s.EmCode, out o) || (u = market.Data.Find(o["underlying"])) == null)
                return 0;
            if (name == "OpenInterest")
                return long.Parse(o["openInterest"]);
            bool call = s.Type == "认购";
            double S = market.Quote(u).Now, K = double.Parse(o["strike"], CultureInfo.InvariantCulture), P = q.Now;
            DateTime today = DateTime.ParseExact(market.Today.ToString(), "yyyyMMdd", CultureInfo.InvariantCulture);
            double T = (Expiry(int.Parse(o["month"])) - today).TotalDays / 365;
            if (S <= 0 || P <= 0 || T <= 0)
                return 0;
            double inner = Math.Max(call ? S - K : K - S, 0);
            switch (name)
            {
                case "InnerValue": return inner;
                case "TimedValue": return P - inner;
                case "OptionYJL": return call ? (K + P - S) / S : (S + P - K) / S;
                case "Factor": return S / P;
            }
            double v = ImpliedVolatility(call, S, K, T, P);
            if (v == 0)
                return 0;
            double sq = Math.Sqrt(T), d1 = (Math.Log(S / K) + (RiskFree + v * v / 2) * T) / (v * sq), d2 = d1 - v * sq;
            double n = Math.Exp(-d1 * d1 / 2) / Math.Sqrt(2 * Math.PI), disc = K * Math.Exp(-RiskFree * T);
            double delta = call ? Cdf(d1) : Cdf(d1) - 1;
            switch (name)
            {
                case "ImpliedVolatility": return v;
                case "OptionDelta": return delta;
                case "ActualFactor": return delta * S / P;
                case "Gamma": return n / (S * v * sq);
                case "Vega": return S * n * sq;
                case "Theta": return -S * n * v / (2 * sq) + (call ? -RiskFree * disc * Cdf(d2) : RiskFree * disc * Cdf(-d2));
                case "Rho": return call ? T * disc * Cdf(d2) : -T * disc * Cdf(-d2);
            }
            return 0;
        }

        /// <summary>The 4th Wednesday of month yyyyMM.</summary>
        private static DateTime Expiry(int month)
        {
            DateTime first = new DateTime(month / 100, month % 100, 1);
            return first.AddDays(((int)DayOfWeek.Wednesday - (int)first.DayOfWeek + 7) % 7 + 21);
        }

        /// <summary>The Black-Scholes price of a call or put at volatility v.</summary>
        private static double BlackScholes(bool call, double S, double K, double T, double v)
        {
            double d1 = (Math.Log(S / K) + (RiskFree + v * v / 2) * T) / (v * Math.Sqrt(T)), d2 = d1 - v * Math.Sqrt(T);
            double disc = K * Math.Exp(-RiskFree * T);
            return call ? S * Cdf(d1) - disc * Cdf(d2) : disc * Cdf(-d2) - S * Cdf(-d1);
        }

        /// <summary>The volatility in (0.0001, 5) whose price is P, by bisection (the price rises with it); 0 if none.</summary>
        private static double ImpliedVolatility(bool call, double S, double K, double T, double P)
        {
            double lo = 0.0001, hi = 5;
            if (P < BlackScholes(call, S, K, T, lo) || P > BlackScholes(call, S, K, T, hi))
                return 0;
            for (int i = 0; i < 100; i++)
            {
                double mid = (lo + hi) / 2;
                if (BlackScholes(call, S, K, T, mid) < P)
                    lo = mid;
                else
                    hi = mid;
            }
            return (lo + hi) / 2;
        }

        /// <summary>The standard normal distribution function (Zelen and Severo, error below 7.5e-8).</summary>
        private static double Cdf(double x)
        {
            double t = 1 / (1 + 0.2316419 * Math.Abs(x));
            double tail = Math.Exp(-x * x / 2) / Math.Sqrt(2 * Math.PI) * t * (0.319381530 + t * (-0.356563782 + t * (1.781477937 + t * (-1.821255978 + t * 1.330274429))));
            return x >= 0 ? 1 - tail : tail;
        }
    }
}

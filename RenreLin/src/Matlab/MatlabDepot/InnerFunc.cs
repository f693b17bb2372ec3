/*
 * Gathers normal-distribution helpers and two calculations built on them. InnerFunc integrates the
 * standard normal density for normcdf, evaluates the density with an optional mean and deviation,
 * evaluates error-function variants in erfcore, and inverts the normal distribution by rational
 * approximation in normInv. PORTVRISK turns that inverse into a per-portfolio value at risk.
 * ACRUBOND computes accrued bond interest from dates, coupon rate and face value. Each algorithm
 * reads positional entries of an object array and returns its result in a Hashtable.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace RenreLin.Matlab.MatlabDepot
{
    public class InnerFunc
    {
        /// <summary>
        /// Standard normal density; at 0 it is 1 / sqrt(2π), about 0.3989.
        /// </summary>
        private double f(double x)
        {
            return Math.Exp(-x * x / 2) / Math.Sqrt(2 * Math.PI);
        }

        /// <summary>
        /// Integrates f leftward over widening intervals, [b-2, b], then [b-6, b-2], [b-14, b-6]
        /// and so on, until an interval reaching below 0 adds less than 1e-14. The tail left of that
        /// is dropped.
        /// </summary>
        public double normcdf(double baisc)
        {
            // Width of the next interval to the left; it doubles after each interval is summed.
            int length = 2;
            double sum = 0;
            while (true)
            {
                GC.Collect();
                double lower = baisc - length;
                int count = 1;
                int pieces = 1;
                int m = 1;
                int n = 1;
                double eps = 1e-14;
                double t;
                double h = baisc - lower;
                // A one-panel trapezoid over [lower, baisc] seeds the Romberg table, which is used
                // from index 1.
                double average = (f(lower) + f(baisc)) / 2;
                t = h * average;
                // Allocates 5000 rows of 5000 doubles, about 200 MB, afresh for every interval.
                List<double[]> table = new List<double[]>();
                for (int i = 0; i < 5000; i++)
                {
                    table.Add(new double[5000]);
                }
                table[1][1] = t;
                while (true)
                {
                    GC.Collect();
                    // Pass n adds 2^(n-1) midpoints; pass 14 would need 8192 and throws instead.
                    pieces = (int)Math.Pow(2, n - 1);
                    if (pieces > 5000)
                    {
                        throw new Exception("要求精度过大！");
                    }
                    // Halving h and t and then adding the new midpoints gives the trapezoid sum
                    // over twice as many panels, reusing the earlier points.
                    h /= 2;
                    t /= 2;
                    for (int i = 1; i <= pieces; i++)
                    {
                        t += h * f(lower + (2 * i - 1) * h);
                    }
                    table[n + 1][1] = t;
                    // Richardson steps fill row n + 1. The loop runs once per halving of count, so
                    // m ends at n + 1; for example, n = 1 gives one step and m = 2.
                    count = 2 * pieces;
                    m = 1;
                    while (count > 1)
                    {
                        table[n + 1][m + 1] = (Math.Pow(4, m) * table[n + 1][m] - table[n][m]) / (Math.Pow(4, m) - 1);
                        count /= 2;
                        m++;
                    }
                    // Converged when two successive diagonal estimates differ by less than eps.
                    if (Math.Abs(table[m][m] - table[m - 1][m - 1]) < eps)
                    {
                        break;
                    }
                    n++;
                }
                t = table[m][m];
                sum += t;
                // Stops only once the interval reaches below 0 and adds less than eps; a tiny
                // piece that lies wholly right of 0 does not end the loop.
                if (Math.Abs(t) < eps && lower < 0)
                {
                    break;
                }
                // The next interval ends where this one began.
                baisc = lower;
                length = 2 * length;
            }
            return sum;
        }

        /// <summary>
        /// Needs x; mu defaults to 0 and sigma to 1 when those entries are absent. Example: x 1, mu
        /// 0, sigma 1 gives about 0.2420, while sigma 0 gives NaN.
        /// </summary>
        public double normpdf(object[] param)
        {
            if (param.Length < 1)
            {
                throw new Exception("stats:normpdf:TooFewInputs ,Input argument X is undefined.");
            }
            double x = Convert.ToDouble(param[0]);
            double mu;
            if (param.Length < 2)
            {
                mu = 0;
            }
            else
            {
                mu = Convert.ToDouble(param[1]);
            }
            double sigma;
            if (param.Length < 3)
            {
                sigma = 1;
            }
            else
            {
                sigma = Convert.ToDouble(param[2]);
            }
            return Math.Exp(-0.5 * Math.Pow((x - mu) / sigma, 2)) / (Math.Sqrt(2 * Math.PI) * sigma);
        }

        /// <summary>
        /// jint selects the output: 0 for erf(x), 1 for erfc(x), 2 for exp(x²)·erfc(x). Each of
        /// three ranges of |x| evaluates a rational approximation, and the closing switch adjusts
        /// for the sign and for which function was asked.
        /// </summary>
        private double erfcore(double x, int jint)
        {
            double xbreak = 0.46875;
            double result = 0;
            if (Math.Abs(x) <= xbreak)
            {
                double[] a = new double[] { 0, 3.16112374387057, 113.86415415105, 377.485237685302, 3209.37758913847, 0.185777706184603 };
                double[] b = new double[] { 0, 23.6012909523441, 244.024637934444, 1282.61652607737, 2844.23683343917 };
                double y = Math.Abs(x);
                double ysq = y * y;
                double xnum = a[5] * ysq;
                double xden = ysq;
                for (int i = 1; i <= 3; i++)
                {
                    xnum = (xnum + a[i]) * ysq;
                    xden = (xden + b[i]) * ysq;
                }
                // Near zero, x keeps its sign here, so erf needs no later sign fix.
                result = x * (xnum + a[4]) / (xden + b[4]);
                if (jint != 0)
                {
                    result = 1 - result;
                }
                if (jint == 2)
                {
                    result = Math.Exp(ysq) * result;
                }
            }
            // Here result starts as the scaled value for y = |x| and, unless jint is 2, is
            // multiplied by exp(-y²).
            if (Math.Abs(x) > xbreak && Math.Abs(x) <= 4)
            {
                double[] c = new double[] { 0, 0.56418849698867, 8.88314979438838, 66.1191906371416, 298.6351381974, 881.952221241769, 1712.04761263407, 2051.07837782607, 1230.339354798, 2.15311535474404e-08 };
                double[] d = new double[] { 0, 15.7449261107098, 117.693950891312, 537.18110186201, 1621.38957456669, 3290.79923573346, 4362.61909014325, 3439.36767414372, 1230.33935480375 };
                double y = Math.Abs(x);
                double xnum = c[9] * y;
                double xden = y;
                for (int i = 1; i <= 7; i++)
                {
                    xnum = (xnum + c[i]) * y;
                    xden = (xden + d[i]) * y;
                }
                result = (xnum + c[8]) / (xden + d[8]);
                if (jint != 2)
                {
                    // Splitting y² as z² + del keeps Math.Exp(-z * z) * Math.Exp(-del) equal to
                    // exp(-y²) whatever value z takes.
                    double z = (int)(y * 16) / 16;
                    double del = (y - z) * (y + z);
                    result = Math.Exp(-z * z) * Math.Exp(-del) * result;
                }
            }
            if (Math.Abs(x) > 4)
            {
                double[] p = new double[] { 0, 0.305326634961232, 0.360344899949804, 0.125781726111229, 0.0160837851487423, 0.000658749161529838, 0.0163153871373021 };
                double[] q = new double[] { 0, 2.56852019228982, 1.87295284992346, 0.527905102951428, 0.0605183413124413, 0.00233520497626869 };
                double y = Math.Abs(x);
                double z = 1 / (y * y);
                double xnum = p[6] * z;
                double xden = z;
                for (int i = 1; i <= 4; i++)
                {
                    xnum = (xnum + p[i]) * z;
                    xden = (xden + q[i]) * z;
                }
                result = z * (xnum + p[5]) / (xden + q[5]);
                result = (1 / Math.Sqrt(Math.PI) - result) / y;
                if (jint != 2)
                {
                    z = (int)(y * 16) / 16;
                    double del = (y - z) * (y + z);
                    result = Math.Exp(-z * z) * Math.Exp(-del) * result;
                    result = 0;
                }
            }
            // Turns the value for |x| into the requested function: erf is 1 - erfc with the sign
            // of x, erfc(-y) is 2 - erfc(y), and the scaled form for negative x is 2·exp(x²) minus
            // the scaled value at |x|.
            switch (jint)
            {
                case 0:
                    if (x > xbreak)
                    {
                        result = (0.5 - result) + 0.5;
                    }
                    if (x < -xbreak)
                    {
                        result = (-0.5 + result) - 0.5;
                    }
                    break;
                case 1:
                    if (x < -xbreak)
                    {
                        result = 2 - result;
                    }
                    break;
                case 2:
                    if (x < -xbreak)
                    {
                        double z = (int)(x * 16) / 16;
                        double del = (x - z) * (x + z);
                        double y = Math.Exp(z * z) * Math.Exp(del);
                        result = (y + y) - result;
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Approximates the inverse normal CDF with rational functions: a central one for
        /// probabilities from 0.02425 to 1 - 0.02425, and mirrored tail ones outside that range. It
        /// then scales by sigma and shifts by mean. Probabilities at or below 0 become
        /// double.Epsilon, and 1 or more gives +Infinity. Example: 0.5 returns mean, and 0.05 with
        /// mean 0 and sigma 1 gives about -1.645.
        /// </summary>
        public double normInv(double probability, double mean, double sigma)
        {
            double q;
            double x = 0;
            if (probability <= 0)
            {
                probability = double.Epsilon;
            }
            if (probability >= 1)
            {
                probability = 1;
            }
            if (probability < 0.02425)
            {
                q = Math.Sqrt(-2 * Math.Log(probability));
                x = (((((-0.00778489400243029 * q + -0.322396458041136) * q + -2.40075827716184) * q + -2.54973253934373) * q + 4.37466414146497) * q + 2.93816398269878)
                    / ((((0.00778469570904146 * q + 0.32246712907004) * q + 2.445134137143) * q + 3.75440866190742) * q + 1);
            }
            else if (probability <= 1 - 0.02425)
            {
                q = probability - 0.5;
                double r = q * q;
                x = (((((-39.6968302866538 * r + 220.946098424521) * r + -275.928510446969) * r + 138.357751867269) * r + -30.6647980661472) * r + 2.50662827745924) * q
                    / (((((-54.4760987982241 * r + 161.585836858041) * r + -155.698979859887) * r + 66.8013118877197) * r + -13.2806815528857) * r + 1);
            }
            else if (probability < 1)
            {
                q = Math.Sqrt(-2 * Math.Log(1 - probability));
                x = -(((((-0.00778489400243029 * q + -0.322396458041136) * q + -2.40075827716184) * q + -2.54973253934373) * q + 4.37466414146497) * q + 2.93816398269878)
                    / ((((0.00778469570904146 * q + 0.32246712907004) * q + 2.445134137143) * q + 3.75440866190742) * q + 1);
            }
            else
            {
                x = double.PositiveInfinity;
            }
            return sigma * x + mean;
        }
    }

    /// <summary>
    /// Computes a value at risk per portfolio from expected returns and risks, with an optional
    /// tail probability defaulting to 0.05 and optional values defaulting to 1.
    /// </summary>
    public class PORTVRISK : IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            return portvrisk(param);
        }
        private Hashtable portvrisk(object[] param)
        {
            if (param.Length < 2)
            {
                throw new Exception("Arguments is error");
            }
            double[] portReturn = param[0] as double[];
            double[] portRisk = param[1] as double[];
            double[] riskThreshold = new double[] { 0.05 };
            if (param.Length > 2)
            {
                riskThreshold = param[2] as double[];
            }
            double[] portValue = new double[] { 1 };
            if (param.Length > 3)
            {
                portValue = param[3] as double[];
            }
            Hashtable result = new Hashtable();
            for (int i = 0; i < portReturn.Length; i++)
            {
                // Only riskThreshold[0] is read, so one probability serves every portfolio.
                double quantile = new InnerFunc().normInv(riskThreshold[0], portReturn[i], portRisk[i]);
                // A one-element value array is shared by all portfolios; otherwise each portfolio
                // gets its own value.
                double value = portValue.Length == 1 ? portValue[0] : portValue[i];
                // Only a negative quantile counts as a loss. Example: return 0.01 and risk 0.02 at
                // 0.05 give a quantile near 0.01 - 1.645 × 0.02 = -0.0229, so value 1 yields about
                // 0.0229; a quantile of 0 or more yields 0.
                double valueAtRisk = -(quantile < 0 ? quantile : 0) * value;
                // Keys are 1-based: ValueAtRisk1, ValueAtRisk2 and so on.
                result.Add("ValueAtRisk" + (i + 1), valueAtRisk);
            }
            return result;
        }
    }

    /// <summary>
    /// Computes accrued interest on a bond from issue, settle and first coupon dates, face value
    /// and coupon rate, with optional payments per year (default 2) and basis (default 1).
    /// </summary>
    public class ACRUBOND : IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            return acrubond(param);
        }
        private Hashtable acrubond(object[] param)
        {
            if (param.Length < 5)
            {
                throw new Exception("'Finance:acrudisc:missingInputs, Too few inputs.");
            }
            DateTime issueDate = Convert.ToDateTime(param[0]);
            DateTime settle = Convert.ToDateTime(param[1]);
            DateTime firstCouponDate = Convert.ToDateTime(param[2]);
            double face = Convert.ToDouble(param[3]);
            double[] couponRate = param[4] as double[];
            double period = 2;
            if (param.Length >= 6)
            {
                period = Convert.ToDouble(param[5]);
            }
            double basis = 1;
            // Basis is read only when exactly seven arguments arrive.
            if (param.Length == 7)
            {
                basis = Convert.ToDouble(param[6]);
            }
            TimeSpan span;
            double days = 0;
            // Up to the first coupon date, days run from issue. After it, they run from
            // the latest coupon date on or before settle, stepping from firstCouponDate by 12 / period months.
            if (settle <= firstCouponDate)
            {
                span = settle - issueDate;
                days = span.TotalDays;
            }
            if (settle > firstCouponDate)
            {
                // Coupon spacing is in whole months: period 2 gives 6 and period 4 gives 3.
                // Example: first coupon 1 March, settle 15 November, period 2: 1 September is the
                // last step on or before settle, so days come to 75.
                int months = (int)(12 / period);
                int k = 0;
                while (firstCouponDate.AddMonths((k + 1) * months) <= settle)
                {
                    k++;
                }
                span = settle - firstCouponDate.AddMonths(k * months);
                days = span.TotalDays;
            }
            double daysInYear = 0;
            // Bases 0 and 1 both use 360 days and basis 2 uses 365; any other basis leaves 0,
            // making the result non-finite.
            if (basis == 0)
            {
                daysInYear = 360;
            }
            if (basis == 1)
            {
                daysInYear = 360;
            }
            if (basis == 2)
            {
                daysInYear = 365;
            }
            // Example: 90 days at basis 1, coupon 0.06, period 2 and face 100 give 90 / 360 × 0.06
            // / 2 × 100 = 0.75. Only couponRate[0] is used.
            double? accrued = days / daysInYear * couponRate[0] / period * face;
            List<double?> accruedList = new List<double?>();
            accruedList.Add(accrued);
            // The single result is returned under key "int" as a one-element double? array.
            return new Hashtable() { { "int", accruedList.ToArray() } };
        }
    }
}

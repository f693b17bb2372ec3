using System;
using System.Collections;
using System.Linq;
using RenreLin.Matlab.MatlabDepot;
using Xunit;

namespace Client.Tests.RenreLin
{
    /// <summary>
    /// The finance library as IxtaLio's worksheet functions reach it: Factory.Create(name).Run(args) -> Hashtable.
    /// </summary>
    public class FinanceMathTests
    {
        static Hashtable Run(string name, params object[] args)
        {
            return Factory.Create(name).Run(args);
        }

        [Fact]
        public void OptionPriceRhoAndImpliedVolatilityFollowBlackScholes()
        {
            // price 100, strike 95, rate 10%, 3 months, volatility 50%
            Hashtable price = Run("BLSPRICE", 100.0, 95.0, 0.1, 0.25, 0.5, 0.0);
            Assert.Equal(13.6953, (double)price["Call"], 4);
            Assert.Equal(6.3497, (double)price["Put"], 4);
            Hashtable rho = Run("BLSRHO", 50.0, 50.0, 0.12, 0.25, 0.3, 0.0);
            Assert.Equal(6.6686, (double)rho["CR"], 4);
            Assert.Equal(-5.4619, (double)rho["PR"], 4);
            // the volatility that reproduces the call price, and the put price when Class says put
            Hashtable call = Run("BLSIMPV", 100.0, 95.0, 0.1, 0.25, 13.6953, new object[] { 10.0, 0.0, 1e-6, true });
            Assert.Equal(0.5, (double)call["Volatility"], 4);
            Hashtable put = Run("BLSIMPV", 100.0, 95.0, 0.1, 0.25, 6.3497, new object[] { 10.0, 0.0, 1e-6, false });
            Assert.Equal(0.5, (double)put["Volatility"], 4);
        }

        [Fact]
        public void OptionFunctionsRejectMissingOrBadInputs()
        {
            Assert.Throws<Exception>(() => Run("BLSPRICE", 100.0, 95.0, 0.1, 0.25));
            Assert.Throws<Exception>(() => Run("BLSRHO", 100.0, 95.0, 0.1, 0.0, 0.5));
            // a value no volatility in [0, Limit] reaches gives NaN
            Assert.True(double.IsNaN((double)Run("BLSIMPV", 100.0, 95.0, 0.1, 0.25, 500.0)["Volatility"]));
            Assert.Null(Factory.Create("NOSUCHALGORITHM"));
        }

        [Fact]
        public void BondDurationAndConvexityFromYieldAndFromPrice()
        {
            // 5% semi-annual coupon, settled 1997-01-20 (146 of 182 days before the next coupon), maturing 2002-06-15,
            // yield 4%: Macaulay duration = sum(t * PV) / dirty price over the 11 flows at t = 0.8022 + k periods
            DateTime settle = new DateTime(1997, 1, 20), maturity = new DateTime(2002, 6, 15);
            Hashtable dur = Run("BNDDURY", 0.04, 0.05, settle, maturity, 2.0, 0.0, 1.0);
            Assert.Equal(4.7009, ((double[,])dur["ModDuration"])[0, 0], 4);
            Assert.Equal(4.7949, ((double[,])dur["YearDuration"])[0, 0], 4);
            Assert.Equal(9.5898, ((double[,])dur["PerDuration"])[0, 0], 4);
            Hashtable conv = Run("BNDCONVY", 0.04, 0.05, settle, maturity, 2.0, 0.0, 1.0);
            double yearConvexity = ((double[,])conv["YearConvexity"])[0, 0];
            Assert.Equal(4 * yearConvexity, ((double[,])conv["PerConvexity"])[0, 0], 6);
            // the clean price at 4% gives back the same convexity through the price form
            Hashtable flows = Run("CFAMOUNTS", new double[] { 0.05 }, new double[] { settle.ToOADate() }, new double[] { maturity.ToOADate() },
                new object[] { new double[] { 2 }, new double[] { 0 }, new double[] { 1 }, null, null, null, null, new double[] { 100 } });
            double?[,] amounts = (double?[,])flows["CFAmounts"], times = (double?[,])flows["CFTimes"];
            Assert.Equal(12, amounts.GetLength(1)); // accrued interest + 11 coupons
            Assert.Equal(0.0, times[0, 0]);
            Assert.Equal(102.5, amounts[0, 11]);
            double clean = 0;
            for (int k = 0; k < amounts.GetLength(1); k++) clean += amounts[0, k].Value / Math.Pow(1.02, times[0, k].Value);
            Hashtable fromPrice = Run("BNDCONVP", clean, 0.05, settle, maturity, 2.0, 0.0, 1.0);
            Assert.Equal(yearConvexity, ((double[,])fromPrice["YearConvexity"])[0, 0], 4);
            // settlement on or after maturity, or a period that is not 0/1/2/3/4/6/12, is refused
            Assert.Throws<Exception>(() => Run("BNDDURY", 0.04, 0.05, maturity, settle, 2.0, 0.0, 1.0));
            Assert.Throws<Exception>(() => Run("BNDCONVY", 0.04, 0.05, settle, maturity, 5.0, 0.0, 1.0));
        }

        [Fact]
        public void MarketTimingRegressionSplitsDownAndUpMarkets()
        {
            double[] market = { -0.03, 0.02, 0.05, -0.01, 0.04, -0.02, 0.01 };
            double[] portfolio = new double[market.Length];
            for (int i = 0; i < market.Length; i++)
                portfolio[i] = 0.001 + 0.01 + 0.6 * Math.Min(0, market[i] - 0.01) + 1.3 * Math.Max(0, market[i] - 0.01);
            Hashtable cl = Run("CL", market, portfolio, 0.01);
            Assert.Equal(0.001, Convert.ToDouble(cl["α"]), 6);
            Assert.Equal(0.6, Convert.ToDouble(cl["β1"]), 6);
            Assert.Equal(1.3, Convert.ToDouble(cl["β2"]), 6);
        }

        [Fact]
        public void ExponentialWeightsFavourRecentReturns()
        {
            double[,] returns = { { 0.01, 0.02 }, { 0.03, -0.01 }, { 0.05, 0.00 } };
            Hashtable equal = Run("EWSTATS", returns, null);
            double[,] eRet = (double[,])equal["ERet"], eCov = (double[,])equal["ECov"];
            Assert.Equal(0.03, eRet[0, 0], 10);
            Assert.Equal(0.0008 / 3, eCov[0, 0], 10);
            Assert.Equal(eCov[0, 1], eCov[1, 0], 12);
            // with decay 0.5 the latest row weighs 4/7, the one before 2/7
            double[,] decayed = (double[,])Run("EWSTATS", returns, 0.5)["ERet"];
            Assert.Equal((0.01 + 2 * 0.03 + 4 * 0.05) / 7, decayed[0, 0], 10);
            Assert.Throws<Exception>(() => Run("EWSTATS", returns, 1.5));
        }

        [Fact]
        public void DayCountsFromTheEndOfFebruaryAndWithoutLeapDays()
        {
            // 30/360 (and its PSA form, basis 4) from the last day of February: 28 Feb counts as the 30th
            MatLabFun fun = new MatLabFun();
            Assert.Equal(30.0, fun.days360(new object[] { new DateTime(2021, 2, 28), new DateTime(2021, 3, 31) }));
            Assert.Equal(30.0, fun.daysdif(new DateTime(2021, 2, 28), new DateTime(2021, 3, 31), 4.0));
            // a discount bill settled on 28 Feb and due 31 Aug runs half a 30/360 year: 100 at 5% costs 97.5
            Hashtable price = Run("PRDISC", new DateTime(2021, 2, 28), new[] { new DateTime(2021, 8, 31) }, new[] { 100.0 }, new[] { 0.05 }, new[] { 1.0 });
            Assert.Equal(97.5, ((double[])price["P"])[0], 10);
            // actual/365 without leap days (basis 7): 15 Jan to 1 Mar is 45 days
            Assert.Equal(45.0, fun.daysdif(new DateTime(2021, 1, 15), new DateTime(2021, 3, 1), 7.0));
        }

        [Fact]
        public void DiscountRateUsesTheGivenBasis()
        {
            // 98 for 100 over 182 days: actual/360 (basis 2) against actual/actual (basis 0, 2024 has 366 days)
            DateTime settle = new DateTime(2024, 1, 1), maturity = new DateTime(2024, 7, 1);
            Assert.Equal(0.02 * 360 / 182, ((double[])Run("DISCRATE", settle, maturity, 98.0, 100.0, 2.0)["D"])[0], 10);
            Assert.Equal(0.02 * 366 / 182, ((double[])Run("DISCRATE", settle, maturity, 98.0, 100.0, 0.0)["D"])[0], 10);
        }

        [Fact]
        public void OneParAndDiscountPriceEveryMaturity()
        {
            // 30/360: half a year and a full year at 5% on 100
            Hashtable price = Run("PRDISC", new DateTime(2021, 2, 28), new[] { new DateTime(2021, 8, 31), new DateTime(2022, 2, 28) }, new[] { 100.0 }, new[] { 0.05 }, new[] { 1.0 });
            Assert.Equal(new[] { 97.5, 95.0 }, ((double[])price["P"]).Select(p => Math.Round(p, 10)));
        }

        [Fact]
        public void DeepInTheMoneyCallHasDeltaOne()
        {
            // d1 is about 16.5: the normal integral still sums to 1, though its first strip adds almost nothing
            Assert.Equal(1.0, (double)Run("BLSDELTA", 100.0, 10.0, 0.05, 0.5, 0.2)["CD"], 6);
        }

        [Fact]
        public void EachPriceGetsItsYieldAndAccruedInterestRunsFromTheLastCoupon()
        {
            DateTime settle = new DateTime(2024, 3, 1), maturity = new DateTime(2029, 1, 15);
            double[] both = (double[])Run("BNDYIELD", new double[] { 95.82093524, 100.0 }, 0.05, settle, maturity, 2.0, 0.0, null)["Yield"];
            Assert.Equal(0.06, both[0], 6);
            Assert.Equal(((double[])Run("BNDYIELD", 100.0, 0.05, settle, maturity, 2.0, 0.0, null)["Yield"])[0], both[1], 9);
            // 6% semi-annual, first coupon 2020-07-01, settled 2021-02-01: 31 days since the 2021-01-01 coupon, basis 1 (360)
            double?[] accrued = (double?[])Run("ACRUBOND", new DateTime(2020, 1, 1), new DateTime(2021, 2, 1), new DateTime(2020, 7, 1),
                100.0, new double[] { 0.06 }, 2.0, 1.0)["int"];
            Assert.Equal(31.0 / 360 * 0.03 * 100, accrued[0].Value, 9);
        }

        [Fact]
        public void ReturnStatisticsAndTimingRegressionsUseEveryPeriod()
        {
            // the first return is the largest
            Hashtable stats = Run("COMMONSTATISTICAL", new double[] { 0.01, 0.02, 0.03 }, new double[] { 0.05, 0.01, -0.02 }, 0.0);
            Assert.Equal(0.05, (double)stats["RMax"], 12);
            Assert.Equal(0.01, (double)stats["RMed"], 12);
            // a risk-free rate per period is taken off that period's returns; HM's timing term is the market's excess when positive
            double[] market = { 0.02, -0.01, 0.03, 0.015, -0.02, 0.04 }, rf = { 0.01, 0.005, 0.012, 0.02, 0.01, 0.015 };
            double[] hm = new double[market.Length], tm = new double[market.Length];
            for (int i = 0; i < market.Length; i++)
            {
                double x = market[i] - rf[i];
                hm[i] = rf[i] + 0.002 + 0.8 * x + 0.3 * Math.Max(0, x);
                tm[i] = rf[i] + 0.002 + 0.8 * x + 0.5 * x * x;
            }
            Hashtable fitHM = Run("HM", market, hm, rf), fitTM = Run("TM", market, tm, rf);
            Assert.Equal(new[] { 0.002, 0.8, 0.3 }, new[] { fitHM["α"], fitHM["β1"], fitHM["β2"] }.Select(v => Math.Round(Convert.ToDouble(v), 6)));
            Assert.Equal(new[] { 0.002, 0.8, 0.5 }, new[] { fitTM["α"], fitTM["β1"], fitTM["β2"] }.Select(v => Math.Round(Convert.ToDouble(v), 6)));
        }

        [Fact]
        public void LinearRegressionGivesTheNamedStatistic()
        {
            // y = 2x + 1 with residuals -0.5, 1, -0.5: the residual standard deviation is sqrt(1.5 / 3)
            var regression = new global::RenreLin.Matlab.Algorithm.Regression.LinearRegression();
            var x = new System.Collections.Generic.List<double> { 1, 2, 3 };
            var y = new System.Collections.Generic.List<double> { 2.5, 6, 6.5 };
            Assert.Equal(Math.Sqrt(0.5), regression.GetSpecificData(y, x, global::RenreLin.Matlab.Algorithm.Entity.ReturnValue.S).Value, 12);
        }

        [Fact]
        public void YearlyFlowsWithAGapAreDiscountedByTheirDays()
        {
            DateTime[] dates = { new DateTime(2020, 1, 1), new DateTime(2021, 1, 1), new DateTime(2025, 1, 1) };
            double pv = (double)Run("PVVAR", new double[] { -100, 50, 80 }, 0.1, dates)["PV"];
            Assert.Equal(-100 + 50 / Math.Pow(1.1, 366 / 365.0) + 80 / Math.Pow(1.1, 1827 / 365.0), pv, 9);
        }
    }
}

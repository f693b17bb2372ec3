// Stand-in for the product's data-server transport (EmSocketClient), which cannot be had here.
// The yield-curve reports of the bond screens, computed from <data>/tables/CurvePoints.csv
// (code, date, term in years, yield %); rpt name=CurveBasic is the plain table CurveBasic.csv.
//   rpt name=CurveData date=d code=c [rootCode=r]   the curve's points on the last date on or before d:
//                                                   Column0 date (OLE automation day), Column1 term, Column2 yield
//   rpt name=CurveDataStats code=c from=d1 to=d2 min=a max=b step=s cycle=1|2|3 type=1|2
//                                                   yields at the terms a, a+s, ... b (linear between the curve's
//                                                   points) per day (1), week (2) or month (3) of [d1, d2]: the last
//                                                   day of the period (type 1) or the period's average (type 2)
//   rpt name=DeepAnalysis date=d mode=1|2 spread=1|2   per bond of DeepAnalysisBonds.csv: the average buy and sell
//                                                   quotes of BondQuotes.csv on its last day on or before d (mode 1
//                                                   plain, 2 weighted by amount), their spreads over the valuation
//                                                   (spread 1) or the last deal (spread 2), the buy-sell difference,
//                                                   valuation and last deal, as Float (no quote: null); the trailer row carries d
//   rpt name=DeepAnalysisDetail emCode=c1,c2 date=d the best buy (highest price) and best sell (lowest price) quote;
//                                                   their net prices and yields go as Float (no quote: null)
// The other form of CurveData (curveName=..., the Matlab service) stays the plain table.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using LanraVel;

namespace EmSocketClient.StandIn
{
    internal static class CurveServer
    {
        public static bool Serves(Dictionary<string, string> args)
        {
            string name = args["name"];
            return (name.Equals("CurveData", StringComparison.OrdinalIgnoreCase) && args.ContainsKey("code"))
                || name.Equals("CurveDataStats", StringComparison.OrdinalIgnoreCase)
                || name.Equals("DeepAnalysis", StringComparison.OrdinalIgnoreCase) || name.Equals("DeepAnalysisDetail", StringComparison.OrdinalIgnoreCase);
        }

        public static DataTable Report(Dictionary<string, string> args)
        {
            if (args["name"].StartsWith("DeepAnalysis", StringComparison.OrdinalIgnoreCase))
                return DeepAnalysis(args);
            string code = Required(args, "code");
            List<DataRow> points = StubData.LoadTable("CurvePoints").Rows.Cast<DataRow>()
                .Where(r => string.Equals((string)r["code"], code, StringComparison.OrdinalIgnoreCase)).ToList();
            DataTable result = new DataTable(args["name"]);
            result.Columns.Add("Column0", typeof(double));
            result.Columns.Add("Column1", typeof(double));
            result.Columns.Add("Column2", typeof(double));
            if (args["name"].Equals("CurveData", StringComparison.OrdinalIgnoreCase))
            {
                DateTime asked = StubData.ParseDate(Required(args, "date"));
                DateTime[] dates = points.Select(r => (DateTime)r["date"]).Where(d => d <= asked).ToArray();
                args.Remove("date");
                if (dates.Length == 0)
                    return result;
                DateTime day = dates.Max();
                foreach (DataRow r in points.Where(r => (DateTime)r["date"] == day).OrderBy(r => (double)r["term"]))
                    result.Rows.Add(day.ToOADate(), r["term"], r["yield"]);
                return result;
            }
            DateTime from = StubData.ParseDate(Required(args, "from")), to = StubData.ParseDate(Required(args, "to"));
            double min = Number(Required(args, "min")), max = Number(Required(args, "max")), step = Number(Required(args, "step"));
            if (step <= 0 || max < min)
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "期限范围或步长无效");
            string cycle = Arg(args, "cycle") ?? "1";
            bool average = Arg(args, "type") == "2";
            var periods = points.Where(r => (DateTime)r["date"] >= from && (DateTime)r["date"] <= to)
                .GroupBy(r => (DateTime)r["date"]).OrderBy(g => g.Key)
                .GroupBy(g => Period(g.Key, cycle));
            foreach (var period in periods)
            {
                DateTime last = period.Last().Key;
                for (int i = 0; min + i * step <= max + 1e-9; i++)
                {
                    double term = Math.Round(min + i * step, 4);
                    double[] values = period.Select(day => Interpolate(day.ToList(), term)).Where(v => !double.IsNaN(v)).ToArray();
                    if (values.Length == 0)
                        continue;
                    double value = average ? values.Average() : Interpolate(period.Last().ToList(), term);
                    if (!double.IsNaN(value))
                        result.Rows.Add(last.ToOADate(), term, Math.Round(value, 4));
                }
            }
            return result;
        }

        /// <summary>The quotes of the last quote day on or before the asked date compared per bond.</summary>
        private static DataTable DeepAnalysis(Dictionary<string, string> args)
        {
            DateTime asked = StubData.ParseDate(Required(args, "date"));
            args.Remove("date");
            bool weighted = Arg(args, "mode") == "2", dealBasis = Arg(args, "spread") == "2";
            List<DataRow> quotes = StubData.LoadTable("BondQuotes").Rows.Cast<DataRow>().Where(q => (DateTime)q["date"] <= asked).ToList();
            quotes = quotes.Where(q => (DateTime)q["date"] == quotes.Max(d => (DateTime)d["date"])).ToList();
            DataTable result = new DataTable(args["name"]);
            bool detail = args["name"].Equals("DeepAnalysisDetail", StringComparison.OrdinalIgnoreCase);
            string[] columns = detail
                ? new[] { "emCode", "bondName", "remainYears:d", "cnbYtm:d", "buyInitiator", "buyAmount:d", "buyNetPrice:f", "buyYtm:f", "sellYtm:f", "sellNetPrice:f", "sellAmount:d", "sellInitiator" }
                : new[] { "emCode", "Name", "remainYears:f", "buyPrice:f", "buyPriceSpread:f", "sellPrice:f", "sellPriceSpread:f", "deltaPrice:f", "cnbPrice:f", "buyYtm:f", "buyYtmSpread:f",
                    "sellYtm:f", "sellYtmSpread:f", "deltaYtm:f", "cnbYtm:f", "Price:f", "Ytm:f", "Amount:f", "Date:t", "bondTypeCode:i", "couponKind" };
            foreach (string c in columns)
                result.Columns.Add(c.Split(':')[0], c.EndsWith(":d") ? typeof(double) : c.EndsWith(":f") ? typeof(float) : c.EndsWith(":t") ? typeof(DateTime) : c.EndsWith(":i") ? typeof(int) : typeof(string));
            foreach (DataRow bond in StubData.LoadTable("DeepAnalysisBonds").Rows)
            {
                string code = (string)bond["emCode"];
                List<DataRow> buys = quotes.Where(q => (string)q["emCode"] == code && (string)q["side"] == "buy").ToList();
                List<DataRow> sells = quotes.Where(q => (string)q["emCode"] == code && (string)q["side"] == "sell").ToList();
                if (detail)
                {
                    DataRow buy = buys.OrderByDescending(q => (double)q["netPrice"]).FirstOrDefault(), sell = sells.OrderBy(q => (double)q["netPrice"]).FirstOrDefault();
                    result.Rows.Add(code, bond["Name"], bond["remainYears"], bond["cnbYtm"],
                        Of(buy, "initiator"), Of(buy, "amount"), Of(buy, "netPrice"), Of(buy, "ytm"), Of(sell, "ytm"), Of(sell, "netPrice"), Of(sell, "amount"), Of(sell, "initiator"));
                    continue;
                }
                double? buyPrice = Average(buys, "netPrice", weighted), sellPrice = Average(sells, "netPrice", weighted);
                double? buyYtm = Average(buys, "ytm", weighted), sellYtm = Average(sells, "ytm", weighted);
                double? basisPrice = Value(bond[dealBasis ? "dealPrice" : "cnbPrice"]), basisYtm = Value(bond[dealBasis ? "dealYtm" : "cnbYtm"]);
                result.Rows.Add(code, bond["Name"], bond["remainYears"], Db(buyPrice), Db(buyPrice - basisPrice), Db(sellPrice), Db(sellPrice - basisPrice), Db(sellPrice - buyPrice),
                    bond["cnbPrice"], Db(buyYtm), Db((buyYtm - basisYtm) * 100), Db(sellYtm), Db((sellYtm - basisYtm) * 100), Db((buyYtm - sellYtm) * 100), bond["cnbYtm"],
                    bond["dealPrice"], bond["dealYtm"], bond["dealAmount"], bond["dealDate"], bond["bondTypeCode"], bond["couponKind"]);
            }
            return result;
        }

        private static double? Average(List<DataRow> quotes, string column, bool weighted)
        {
            if (quotes.Count == 0)
                return null;
            double amount = quotes.Sum(q => (double)q["amount"]);
            return weighted && amount > 0 ? quotes.Sum(q => (double)q[column] * (double)q["amount"]) / amount : quotes.Average(q => (double)q[column]);
        }

        private static double? Value(object v)
        {
            return v == null || v == DBNull.Value ? null : Convert.ToDouble(v);
        }

        private static object Db(double? v)
        {
            return v.HasValue ? Math.Round(v.Value, 4) : DBNull.Value;
        }

        private static object Of(DataRow quote, string column)
        {
            return quote == null ? DBNull.Value : quote[column];
        }

        /// <summary>Key of the day's period: the day, the Monday of its week, or its month.</summary>
        private static DateTime Period(DateTime day, string cycle)
        {
            if (cycle == "2")
                return day.AddDays(-(((int)day.DayOfWeek + 6) % 7));
            if (cycle == "3")
                return new DateTime(day.Year, day.Month, 1);
            return day;
        }

        /// <summary>Yield at the term, linear between the two nearest points; NaN outside the curve.</summary>
        private static double Interpolate(List<DataRow> day, double term)
        {
            List<DataRow> sorted = day.OrderBy(r => (double)r["term"]).ToList();
            for (int i = 0; i < sorted.Count; i++)
            {
                double t1 = (double)sorted[i]["term"], y1 = (double)sorted[i]["yield"];
                if (Math.Abs(t1 - term) < 1e-9)
                    return y1;
                if (t1 > term)
                {
                    if (i == 0)
                        return double.NaN;
                    double t0 = (double)sorted[i - 1]["term"], y0 = (double)sorted[i - 1]["yield"];
                    return y0 + (y1 - y0) * (term - t0) / (t1 - t0);
                }
            }
            return double.NaN;
        }

        private static double Number(string text)
        {
            double value;
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "数值无效: " + text);
            return value;
        }

        private static string Arg(Dictionary<string, string> args, string key)
        {
            string value;
            return args.TryGetValue(key, out value) ? value : null;
        }

        private static string Required(Dictionary<string, string> args, string key)
        {
            string value = Arg(args, key);
            if (string.IsNullOrEmpty(value))
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "命令缺少" + key);
            return value;
        }
    }
}

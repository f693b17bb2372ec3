// Stand-in for the product's data-server transport (EmSocketClient), which cannot be had here.
// The bond analyses the server computed, from a bond's terms (BasicInfo.csv, see BondServer), its prices
// (BondPrices.csv: 中债估值 net price, close and latest net price per date; a date takes the last row on or
// before it), its option date (BondExercise.csv), repo rates (RepoMarket.csv, last rate) and pledge ratios
// (PledgeRatio.csv). Settlement = trade date + tradeManner days; times in years are days/365; yields (%) are
// compounded frequency times a year over the remaining cash flows.
//   rpt name=InitAnalysis emCode type=0|1|2      four rows (中债估值 and close of yesterday, latest and
//                                                simulation of today; type 2: 中债估值 to maturity and to the option) in the layout of FixedSlim/FloatSlim/ExerciseSlim
//   rpt name=FixedSlimAnalysis|FloatSlimAnalysis|ExerciseSlimAnalysis emCode mode=0|1|2 tradeManner [date] [price]
//                                                mode 0 valuation price, 1 the given net price (0: close),
//                                                2 the given full price (0: latest net + accrued)
//   rpt name=FixedMock|FloatMock|ExerciseMock emCode date|balanceDate tradeManner calcType=0|1|2 value
//       [assumed= rate startDate dueDate freq] [startDate cashes=yyyyMMdd,cash,rate;...]   value is the net
//                                                price, the full price or the yield
//     fixed row:  trade date, settlement, remaining years, net, full, accrued, yield, modified duration,
//                 Macaulay duration, convexity, basis-point value
//     float row:  trade date, settlement, remaining years, net, full, accrued, yield, market spread (yield -
//                 base rate), effective spread (annual effective yield - base rate), base duration (to the next
//                 reset), spread duration, one-year duration, convexity, basis-point value
//     option row: trade date, settlement, years to maturity, net, full, accrued, yield to maturity, years to
//                 the option date, yield to the option date, duration, convexity, basis-point value
//   rpt name=AssumedCashFlow emCode [rate startDate dueDate freq]   cash flows of the changed terms
//   rpt name=TradeSet emCode init=1 | value calcType tradeManner date|balanceDate
//                                                rows: trade date, settlement, remaining years, net, full, accrued,
//                                                yield; init=1 gives buy today at the latest price and sell a
//                                                year later at the same yield
//   rpt name=MdsAnalysis code emCode tradeManner [date]   outright repo: both legs at the code's last repo rate
//   rpt name=ZysAnalysis code emCode tradeManner [date] [volume]   pledged repo: ratio, days, settlements,
//                                                accrued, funding days, rate, amounts
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using LanraVel;
using ZenraBex;

namespace EmSocketClient.StandIn
{
    internal static class BondAnalysis
    {
        private static readonly string[] Reports = { "InitAnalysis", "FixedSlimAnalysis", "FloatSlimAnalysis", "ExerciseSlimAnalysis",
            "FixedMock", "FloatMock", "ExerciseMock", "AssumedCashFlow", "TradeSet", "MdsAnalysis", "ZysAnalysis" };

        public static bool Serves(Dictionary<string, string> args)
        {
            return Reports.Contains(args["name"], StringComparer.OrdinalIgnoreCase);
        }

        public static DataTable Report(Dictionary<string, string> args)
        {
            string name = args["name"];
            DataRow bond = BondServer.Terms(args);
            Dictionary<string, string> a = new Dictionary<string, string>(args, StringComparer.OrdinalIgnoreCase);
            int manner = Int(a, "tradeManner", 1);
            switch (name.ToLowerInvariant())
            {
                case "initanalysis":
                    {
                        int type = Int(a, "type", 0);
                        DateTime yesterday = DateTime.Today.AddDays(-1), today = DateTime.Today;
                        DataTable rows = Table(type == 1 ? 14 : type == 2 ? 12 : 11);
                        Add(rows, type, bond, null, yesterday, yesterday, Price(bond, yesterday, "valuation"));
                        if (type == 2)
                            Add(rows, type, bond, null, yesterday, yesterday, Price(bond, yesterday, "valuation"));
                        Add(rows, type, bond, null, yesterday, yesterday.AddDays(1), Price(bond, yesterday, "close"));
                        Add(rows, type, bond, null, today, today.AddDays(1), Price(bond, today, "latest"));
                        Add(rows, type, bond, null, today, today.AddDays(1), Price(bond, today, "latest"));
                        return rows;
                    }
                case "fixedslimanalysis":
                case "floatslimanalysis":
                case "exerciseslimanalysis":
                    {
                        int type = TypeOf(name);
                        int mode = Int(a, "mode", 0);
                        DateTime trade = Date(a, "date", mode == 2 ? DateTime.Today : DateTime.Today.AddDays(-1));
                        DateTime settle = trade.AddDays(manner);
                        double price = Dbl(a, "price", 0);
                        double net = mode == 0 ? Price(bond, trade, "valuation")
                            : mode == 1 ? (price > 0 ? price : Price(bond, trade, "close"))
                            : (price > 0 ? price - BondServer.Accrued(bond, settle) : Price(bond, trade, "latest"));
                        DataTable rows = Table(type == 1 ? 14 : type == 2 ? 12 : 11);
                        Add(rows, type, bond, null, trade, settle, net);
                        return rows;
                    }
                case "fixedmock":
                case "floatmock":
                case "exercisemock":
                    {
                        int type = TypeOf(name);
                        DateTime trade, settle;
                        if (a.ContainsKey("balanceDate"))
                        {
                            settle = Date(a, "balanceDate", DateTime.Today);
                            trade = settle.AddDays(-manner);
                        }
                        else
                        {
                            trade = Date(a, "date", DateTime.Today);
                            settle = trade.AddDays(manner);
                        }
                        DataRow terms = Assumed(bond, a);
                        List<KeyValuePair<DateTime, double>> flows = Cashes(a) ?? BondServer.Payments(terms);
                        double net = NetFrom(terms, flows, settle, Int(a, "calcType", 0), Required(a, "value"));
                        DataTable rows = Table(type == 1 ? 14 : type == 2 ? 12 : 11);
                        Add(rows, type, terms, flows, trade, settle, net);
                        return rows;
                    }
                case "assumedcashflow":
                    {
                        DataRow terms = Assumed(bond, a);
                        bool isFloat = bond["baseRate"] != DBNull.Value;
                        DataTable flows = new DataTable("AssumedCashFlow");
                        flows.Columns.Add("Column0", typeof(string));
                        flows.Columns.Add("Column1", typeof(double));
                        flows.Columns.Add("Column2", typeof(double));
                        if (isFloat)
                        {
                            flows.Columns.Add("Column3", typeof(double));
                            flows.Columns.Add("Column4", typeof(double));
                        }
                        foreach (KeyValuePair<DateTime, double> f in BondServer.Payments(terms))
                        {
                            DataRow row = flows.Rows.Add(f.Key.ToString("yyyy-MM-dd"), f.Value, terms["couponRate"]);
                            if (isFloat)
                            {
                                row[3] = terms["baseRate"];
                                row[4] = Math.Round((double)terms["couponRate"] - (double)terms["baseRate"], 6);
                            }
                        }
                        return flows;
                    }
                case "tradeset":
                    {
                        DataTable rows = Table(7);
                        List<KeyValuePair<DateTime, double>> flows = BondServer.Payments(bond);
                        if (Int(a, "init", 0) == 1)
                        {
                            DateTime buy = DateTime.Today, sell = DateTime.Today.AddYears(1);
                            double net = Price(bond, buy, "latest");
                            double y = Yield(bond, flows, buy.AddDays(manner), net + BondServer.Accrued(bond, buy.AddDays(manner)));
                            rows.Rows.Add(Leg(bond, flows, buy, buy.AddDays(manner), net).Take(7).ToArray());
                            double sellNet = Dirty(bond, flows, sell.AddDays(manner), y) - BondServer.Accrued(bond, sell.AddDays(manner));
                            rows.Rows.Add(Leg(bond, flows, sell, sell.AddDays(manner), sellNet).Take(7).ToArray());
                            return rows;
                        }
                        DateTime trade, settle;
                        if (a.ContainsKey("balanceDate"))
                        {
                            settle = Date(a, "balanceDate", DateTime.Today);
                            trade = settle.AddDays(-manner);
                        }
                        else
                        {
                            trade = Date(a, "date", DateTime.Today);
                            settle = trade.AddDays(manner);
                        }
                        rows.Rows.Add(Leg(bond, flows, trade, settle, NetFrom(bond, flows, settle, Int(a, "calcType", 0), Required(a, "value"))).Take(7).ToArray());
                        return rows;
                    }
                case "mdsanalysis":
                    {
                        string code = Required(a, "code");
                        int days = RepoDays(code);
                        double rate = RepoRate(code);
                        List<KeyValuePair<DateTime, double>> flows = BondServer.Payments(bond);
                        DateTime trade = Date(a, "date", DateTime.Today), settle = trade.AddDays(manner);
                        DateTime endTrade = trade.AddDays(days), endSettle = settle.AddDays(days);
                        double net = Price(bond, trade, "latest");
                        double dirty = net + BondServer.Accrued(bond, settle);
                        double coupons = flows.Where(f => f.Key > settle && f.Key <= endSettle).Sum(f => f.Value);
                        double endDirty = dirty * (1 + rate / 100 * days / 365) - coupons;
                        double endNet = endDirty - BondServer.Accrued(bond, endSettle);
                        object[] first = Leg(bond, flows, trade, settle, net), second = Leg(bond, flows, endTrade, endSettle, endNet);
                        DataTable rows = Table(14);
                        rows.Rows.Add(code, days.ToString(), first[0], first[1], first[3], first[4], first[5], first[6],
                            second[0], second[1], second[3], second[4], second[5], second[6]);
                        return rows;
                    }
                default:
                    {
                        string code = Required(a, "code");
                        int days = RepoDays(code);
                        double rate = RepoRate(code);
                        DateTime trade = Date(a, "date", DateTime.Today), settle = trade.AddDays(manner), end = settle.AddDays(days);
                        double volume = Dbl(a, "volume", 1000);
                        DataTable ratios = StubData.LoadTable("PledgeRatio");
                        DataRow ratioRow = ratios.Rows.Cast<DataRow>().FirstOrDefault(r => Same(r["emCode"], bond["emCode"]))
                            ?? ratios.Rows.Cast<DataRow>().FirstOrDefault(r => Same(r["emCode"], bond["bondType"]));
                        double ratio = ratioRow == null ? 90 : (double)ratioRow["ratio"];
                        double firstAmount = volume * 10000 * ratio / 100;
                        DataTable rows = Table(11);
                        rows.Rows.Add(Num(ratio), days.ToString(), Day(settle), Day(end), Num(BondServer.Accrued(bond, settle)), Num(BondServer.Accrued(bond, end)),
                            (end - settle).Days.ToString(), Num(rate), Num(firstAmount), Num(rate), Num(firstAmount * (1 + rate / 100 * (end - settle).Days / 365)));
                        return rows;
                    }
            }
        }

        private static int TypeOf(string name)
        {
            string n = name.ToLowerInvariant();
            return n.StartsWith("float") ? 1 : n.StartsWith("exercise") ? 2 : 0;
        }

        /// <summary>One analysis row of the bond kind's layout.</summary>
        private static void Add(DataTable rows, int type, DataRow bond, List<KeyValuePair<DateTime, double>> flows, DateTime trade, DateTime settle, double net)
        {
            flows = flows ?? BondServer.Payments(bond);
            object[] leg = Leg(bond, flows, trade, settle, net);
            double dirty = (double)Convert.ToDouble(leg[4], CultureInfo.InvariantCulture), y = Yield(bond, flows, settle, dirty);
            int f = Frequency(bond);
            if (type == 0)
            {
                double mac = Duration(bond, flows, settle, y, dirty);
                double mod = mac / (1 + y / 100 / f);
                rows.Rows.Add(leg.Concat(new object[] { Num(mod), Num(mac), Num(Convexity(bond, flows, settle, y, dirty)), Num(mod * dirty / 10000) }).ToArray());
            }
            else if (type == 1)
            {
                double baseRate = bond["baseRate"] == DBNull.Value ? 0 : (double)bond["baseRate"];
                double effective = (Math.Pow(1 + y / 100 / f, f) - 1) * 100;
                DateTime next = flows.Select(p => p.Key).Where(d => d > settle).DefaultIfEmpty(settle).First();
                double baseDuration = (next - settle).Days / 365.0 / (1 + y / 100 / f);
                double spreadDuration = Duration(bond, flows, settle, y, dirty) / (1 + y / 100 / f);
                double yearDuration = Duration(bond, flows.Where(p => p.Key <= settle.AddYears(1)).ToList(), settle, y, dirty) / (1 + y / 100 / f);
                rows.Rows.Add(leg.Concat(new object[] { Num(y - baseRate), Num(effective - baseRate), Num(baseDuration), Num(spreadDuration), Num(yearDuration),
                    Num(Convexity(bond, flows, settle, y, dirty)), Num(spreadDuration * dirty / 10000) }).ToArray());
            }
            else
            {
                DataRow option = StubData.LoadTable("BondExercise").Rows.Cast<DataRow>().FirstOrDefault(r => Same(r["emCode"], bond["emCode"]) && (DateTime)r["exerciseDate"] > settle);
                List<KeyValuePair<DateTime, double>> toOption = flows;
                double optionYears = (double)Convert.ToDouble(leg[2], CultureInfo.InvariantCulture);
                if (option != null)
                {
                    DateTime exercise = (DateTime)option["exerciseDate"];
                    toOption = flows.Where(p => p.Key < exercise).ToList();
                    double coupon = (double)bond["couponRate"] / f;
                    toOption.Add(new KeyValuePair<DateTime, double>(exercise, coupon + (double)option["exercisePrice"]));
                    optionYears = (exercise - settle).Days / 365.0;
                }
                double optionYield = Yield(bond, toOption, settle, dirty);
                double mac = Duration(bond, toOption, settle, optionYield, dirty);
                double mod = mac / (1 + optionYield / 100 / f);
                rows.Rows.Add(leg[0], leg[1], leg[2], leg[3], leg[4], leg[5], leg[6], Num(optionYears), Num(optionYield), Num(mod),
                    Num(Convexity(bond, toOption, settle, optionYield, dirty)), Num(mod * dirty / 10000));
            }
        }

        /// <summary>trade date, settlement, remaining years, net, full, accrued, yield.</summary>
        private static object[] Leg(DataRow bond, List<KeyValuePair<DateTime, double>> flows, DateTime trade, DateTime settle, double net)
        {
            double accrued = BondServer.Accrued(bond, settle), dirty = net + accrued;
            double years = ((DateTime)bond["dueDate"] - settle).Days / 365.0;
            return new object[] { Day(trade), Day(settle), Num(years), Num(net), Num(dirty), Num(accrued), Num(Yield(bond, flows, settle, dirty)) };
        }

        /// <summary>The net price from a net price (0), a full price (1) or a yield (2).</summary>
        private static double NetFrom(DataRow bond, List<KeyValuePair<DateTime, double>> flows, DateTime settle, int calcType, string value)
        {
            double v;
            if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out v))
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "计算参数不是数值: " + value);
            double accrued = BondServer.Accrued(bond, settle);
            return calcType == 1 ? v - accrued : calcType == 2 ? Dirty(bond, flows, settle, v) - accrued : v;
        }

        private static double Dirty(DataRow bond, List<KeyValuePair<DateTime, double>> flows, DateTime settle, double y)
        {
            int f = Frequency(bond);
            return flows.Where(p => p.Key > settle).Sum(p => p.Value / Math.Pow(1 + y / 100 / f, f * (p.Key - settle).Days / 365.0));
        }

        /// <summary>The yield (%) whose discounted remaining flows equal the full price (bisection).</summary>
        private static double Yield(DataRow bond, List<KeyValuePair<DateTime, double>> flows, DateTime settle, double dirty)
        {
            if (!flows.Any(p => p.Key > settle) || dirty <= 0)
                return 0;
            double lo = -50, hi = 200;
            for (int i = 0; i < 200; i++)
            {
                double mid = (lo + hi) / 2;
                if (Dirty(bond, flows, settle, mid) > dirty)
                    lo = mid;
                else
                    hi = mid;
            }
            return (lo + hi) / 2;
        }

        private static double Duration(DataRow bond, List<KeyValuePair<DateTime, double>> flows, DateTime settle, double y, double dirty)
        {
            int f = Frequency(bond);
            return dirty <= 0 ? 0 : flows.Where(p => p.Key > settle).Sum(p =>
            {
                double t = (p.Key - settle).Days / 365.0;
                return t * p.Value / Math.Pow(1 + y / 100 / f, f * t);
            }) / dirty;
        }

        private static double Convexity(DataRow bond, List<KeyValuePair<DateTime, double>> flows, DateTime settle, double y, double dirty)
        {
            int f = Frequency(bond);
            return dirty <= 0 ? 0 : flows.Where(p => p.Key > settle).Sum(p =>
            {
                double t = (p.Key - settle).Days / 365.0;
                return t * (t + 1.0 / f) * p.Value / Math.Pow(1 + y / 100 / f, f * t + 2);
            }) / dirty;
        }

        private static int Frequency(DataRow bond)
        {
            return Math.Max(1, (int)bond["frequency"]);
        }

        /// <summary>The bond's terms with the assumed rate, startDate, dueDate and freq of the request.</summary>
        private static DataRow Assumed(DataRow bond, Dictionary<string, string> a)
        {
            DataTable copy = bond.Table.Clone();
            copy.ImportRow(bond);
            DataRow terms = copy.Rows[0];
            double rate;
            if (a.ContainsKey("rate") && double.TryParse(a["rate"], NumberStyles.Float, CultureInfo.InvariantCulture, out rate))
                terms["couponRate"] = rate;
            if (a.ContainsKey("startDate") && !a.ContainsKey("cashes"))
                terms["startDate"] = StubData.ParseDate(a["startDate"]);
            if (a.ContainsKey("dueDate"))
                terms["dueDate"] = StubData.ParseDate(a["dueDate"]);
            if (a.ContainsKey("freq"))
                terms["frequency"] = (int)Math.Round(double.Parse(a["freq"], CultureInfo.InvariantCulture));
            return terms;
        }

        /// <summary>cashes=yyyyMMdd,cash,rate;... (the edited cash-flow rows), or null.</summary>
        private static List<KeyValuePair<DateTime, double>> Cashes(Dictionary<string, string> a)
        {
            string text;
            if (!a.TryGetValue("cashes", out text) || string.IsNullOrEmpty(text))
                return null;
            return text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(t => t.Split(','))
                .Select(p => new KeyValuePair<DateTime, double>(StubData.ParseDate(p[0]), double.Parse(p[1], CultureInfo.InvariantCulture))).ToList();
        }

        /// <summary>The bond's price of a kind (valuation, close, latest) on the last priced date on or before date.</summary>
        private static double Price(DataRow bond, DateTime date, string kind)
        {
            DataRow[] rows = StubData.LoadTable("BondPrices").Rows.Cast<DataRow>().Where(r => Same(r["emCode"], bond["emCode"])).OrderBy(r => (DateTime)r["date"]).ToArray();
            if (rows.Length == 0)
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "债券无价格: " + bond["emCode"]);
            DataRow row = rows.LastOrDefault(r => (DateTime)r["date"] <= date) ?? rows[0];
            return (double)row[kind];
        }

        private static int RepoDays(string code)
        {
            int days;
            string digits = new string(code.Where(char.IsDigit).ToArray());
            if (code.StartsWith("R", StringComparison.OrdinalIgnoreCase) || code.StartsWith("OR", StringComparison.OrdinalIgnoreCase))
                if (int.TryParse(digits, out days))
                    return days;
            // 上交所国债回购 204xxx: the last three digits are the days (204007 = 7 days)
            if (digits.Length == 6 && digits.StartsWith("204"))
                return int.Parse(digits.Substring(3));
            throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "回购代码无期限: " + code);
        }

        /// <summary>The last rate of the repo code (its latest date), else of the pledged/outright repo of the same days.</summary>
        private static double RepoRate(string code)
        {
            DataRow[] rows = StubData.LoadTable("RepoMarket").Rows.Cast<DataRow>().OrderBy(r => (DateTime)r["date"]).ToArray();
            DataRow row = rows.LastOrDefault(r => Same(r["emCode"], code)) ?? rows.LastOrDefault(r => ((string)r["emCode"]).TrimStart('O', 'o').Equals(code.TrimStart('O', 'o'), StringComparison.OrdinalIgnoreCase));
            if (row == null)
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "回购代码无利率: " + code);
            return (double)row["last"];
        }

        private static DataTable Table(int columns)
        {
            DataTable t = new DataTable("Analysis");
            for (int i = 0; i < columns; i++)
                t.Columns.Add("Column" + i, typeof(string));
            return t;
        }

        private static bool Same(object a, object b)
        {
            return string.Equals(Convert.ToString(a), Convert.ToString(b), StringComparison.OrdinalIgnoreCase);
        }

        private static int Int(Dictionary<string, string> a, string key, int fallback)
        {
            string v;
            int i;
            return a.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : fallback;
        }

        private static double Dbl(Dictionary<string, string> a, string key, double fallback)
        {
            string v;
            double d;
            return a.TryGetValue(key, out v) && double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : fallback;
        }

        private static DateTime Date(Dictionary<string, string> a, string key, DateTime fallback)
        {
            string v;
            return a.TryGetValue(key, out v) && !string.IsNullOrEmpty(v) ? StubData.ParseDate(v) : fallback;
        }

        private static string Required(Dictionary<string, string> a, string key)
        {
            string v;
            if (!a.TryGetValue(key, out v) || string.IsNullOrEmpty(v))
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "命令缺少" + key);
            return v;
        }

        private static string Day(DateTime d)
        {
            return d.ToString("yyyy-MM-dd");
        }

        private static string Num(double v)
        {
            return Math.Round(v, 6).ToString(CultureInfo.InvariantCulture);
        }
    }
}

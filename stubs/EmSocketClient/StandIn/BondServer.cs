// Stand-in for the product's data-server transport (EmSocketClient), which cannot be had here.
// The bond calculations the server did, computed from a bond's terms in <data>/tables/BasicInfo.csv
// (couponRate % a year, frequency payments a year, startDate, dueDate, face value 100):
//   rpt name=BasicInfo                       the terms, with remainDays/remainYears counted from today
//   rpt name=CashFlow emCode=c [isFloat=1]   Column0 date, Column1 payment per 100 face (last with the
//                                            face), Column2 coupon rate [, Column3 base rate, Column4 spread]
//   rpt name=InvestCashFlow emCode startDate endDate volume   payments falling in (start, end]: date,
//                                            amount in yuan = volume (10,000 yuan face) * 10000 * payment / 100
//   fun name=Calc.AccruedInterest emCode balanceDate          coupon of the running period * elapsed/period days
//   fun name=Calc.NetDirtyPrice emCode tradeDate price isNetPrice   [net, dirty, accrued] (dirty = net + accrued)
//   rpt name=BondInfoEx emCode=c            one row Column0..Column21: name, type, coupon, ratings, market, period,
//                                            remaining years/days, dates, size, next coupon date and days to it,
//                                            frequency, clause, dirty prices (BondMarket's net price + accrued), ytm
//   rpt name=CbScatter date=d               the convertible-bond premiums of the last trading date on or before d
//   rpt name=HasMarket                      market, "1" when the time of day lies in MarketSession.csv's hours
//   rpt name=BondMarketHistory type=1        the intraday deals of past days: BondMarketDetail with its date before the time
//   rpt name=IboRepoHistory detail=1 type=t   the same of lending (t=1, IboMarketDetail) or repo (RepoMarketDetail): code, date, time, ...
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using LanraVel;
using ZenraBex;

namespace EmSocketClient.StandIn
{
    internal static class BondServer
    {
        private static readonly string[] Reports = { "BasicInfo", "BondInfoEx", "CashFlow", "InvestCashFlow", "CbScatter", "HasMarket", "BondMarketHistory", "IboRepoHistory" };

        public static bool Serves(Dictionary<string, string> args)
        {
            return Reports.Contains(args["name"], StringComparer.OrdinalIgnoreCase);
        }

        public static DataTable Report(Dictionary<string, string> args)
        {
            switch (args["name"].ToLowerInvariant())
            {
                case "bondmarkethistory":
                    {
                        string type;
                        if (!args.TryGetValue("type", out type) || type != "1")
                            return StubData.LoadTable("BondMarketHistory");
                        DataTable deals = StubData.LoadTable("BondMarketDetail");
                        deals.Columns["date"].SetOrdinal(3);
                        return deals;
                    }
                case "iborepohistory":
                    {
                        string detail, type;
                        if (!args.TryGetValue("detail", out detail) || detail != "1")
                            return StubData.LoadTable("IboRepoHistory");
                        DataTable deals = StubData.LoadTable(args.TryGetValue("type", out type) && type == "1" ? "IboMarketDetail" : "RepoMarketDetail");
                        deals.Columns["date"].SetOrdinal(1);
                        return deals;
                    }
                case "basicinfo":
                    {
                        DataTable terms = StubData.LoadTable("BasicInfo");
                        foreach (DataRow r in terms.Rows)
                        {
                            int days = Math.Max(0, ((DateTime)r["dueDate"] - DateTime.Today).Days);
                            r["remainDays"] = days;
                            r["remainYears"] = Math.Round(days / 365.0, 4);
                        }
                        return terms;
                    }
                case "bondinfoex":
                    {
                        DataRow bond = Terms(args);
                        DataTable info = new DataTable("BondInfoEx");
                        for (int i = 0; i < 22; i++)
                            info.Columns.Add("Column" + i, typeof(string));
                        DateTime due = (DateTime)bond["dueDate"];
                        int days = Math.Max(0, (due - DateTime.Today).Days);
                        DateTime next = Payments(bond).Select(p => p.Key).Where(d => d > DateTime.Today).DefaultIfEmpty(due).First();
                        DataRow market = StubData.LoadTable("BondMarket").Rows.Cast<DataRow>().FirstOrDefault(r => string.Equals((string)r["emCode"], (string)bond["emCode"], StringComparison.OrdinalIgnoreCase));
                        double accrued = Accrued(bond, DateTime.Today);
                        Func<DateTime, string> day = d => d.ToString("yyyy-MM-dd");
                        info.Rows.Add(bond["bondName"], bond["bondType"], Num(bond["couponRate"]), bond["bondRating"], bond["bondRating"], bond["tradeMarket"],
                            bond["issurePeriod"], Num(Math.Round(days / 365.0, 4)), days.ToString(), day((DateTime)bond["issureDate"]), day((DateTime)bond["marketDate"]),
                            day((DateTime)bond["startDate"]), day(due), Num(bond["issureVolume"]), day(next), (next - DateTime.Today).Days.ToString(),
                            bond["frequency"].ToString(), "无", market == null ? null : Num((double)market["netPrice"] - (double)market["netChg"] / 100 * (double)market["netPrice"] + accrued),
                            market == null ? null : Num((double)market["netPrice"] + accrued), market == null ? null : Num(market["ytm"]), null);
                        return info;
                    }
                case "cbscatter":
                    {
                        DataTable premiums = StubData.LoadTable("CbScatter");
                        DateTime asked = StubData.ParseDate(Required(args, "date"));
                        DateTime[] dates = premiums.Rows.Cast<DataRow>().Select(r => (DateTime)r["date"]).Where(d => d <= asked).ToArray();
                        DataTable latest = premiums.Clone();
                        foreach (DataRow r in premiums.Rows)
                            if (dates.Length > 0 && (DateTime)r["date"] == dates.Max())
                                latest.ImportRow(r);
                        args.Remove("date");
                        return latest;
                    }
                case "cashflow":
                    {
                        DataRow bond = Terms(args);
                        bool isFloat = Arg(args, "isFloat") == "1";
                        DataTable flows = new DataTable("CashFlow");
                        flows.Columns.Add("Column0", typeof(string));
                        flows.Columns.Add("Column1", typeof(double));
                        flows.Columns.Add("Column2", typeof(double));
                        if (isFloat)
                        {
                            flows.Columns.Add("Column3", typeof(double));
                            flows.Columns.Add("Column4", typeof(double));
                        }
                        foreach (KeyValuePair<DateTime, double> f in Payments(bond))
                        {
                            DataRow row = flows.Rows.Add(f.Key.ToString("yyyy-MM-dd"), f.Value, bond["couponRate"]);
                            if (isFloat)
                            {
                                row[3] = bond["baseRate"];
                                row[4] = bond["benchSpread"];
                            }
                        }
                        return flows;
                    }
                case "investcashflow":
                    {
                        DataRow bond = Terms(args);
                        DateTime start = StubData.ParseDate(Required(args, "startDate")), end = StubData.ParseDate(Required(args, "endDate"));
                        double volume = double.Parse(Required(args, "volume"), CultureInfo.InvariantCulture);
                        DataTable flows = new DataTable("InvestCashFlow");
                        flows.Columns.Add("date", typeof(string));
                        flows.Columns.Add("amount", typeof(double));
                        foreach (KeyValuePair<DateTime, double> f in Payments(bond).Where(p => p.Key > start && p.Key <= end))
                            flows.Rows.Add(f.Key.ToString("yyyy-MM-dd"), Math.Round(volume * 10000 * f.Value / 100, 6));
                        return flows;
                    }
                default:
                    {
                        DataTable sessions = StubData.LoadTable("MarketSession");
                        DataTable open = new DataTable("HasMarket");
                        open.Columns.Add("market", typeof(string));
                        open.Columns.Add("isOpen", typeof(string));
                        TimeSpan now = DateTime.Now.TimeOfDay;
                        foreach (DataRow s in sessions.Rows)
                            open.Rows.Add(s["market"], now >= Time((string)s["openTime"]) && now < Time((string)s["closeTime"]) ? "1" : "0");
                        return open;
                    }
            }
        }

        /// <summary>Calc.AccruedInterest and Calc.NetDirtyPrice; false for any other function.</summary>
        public static bool TryFunction(Dictionary<string, string> args, out DataType type, out List<object> values)
        {
            type = DataType.Double;
            values = null;
            string name = args["name"];
            if (name.Equals("Calc.AccruedInterest", StringComparison.OrdinalIgnoreCase))
            {
                values = new List<object> { Accrued(Terms(args), StubData.ParseDate(Required(args, "balanceDate"))) };
                return true;
            }
            if (name.Equals("Calc.NetDirtyPrice", StringComparison.OrdinalIgnoreCase))
            {
                double accrued = Accrued(Terms(args), StubData.ParseDate(Required(args, "tradeDate")));
                double price = double.Parse(Required(args, "price"), CultureInfo.InvariantCulture);
                bool isNet = Arg(args, "isNetPrice") != "0";
                values = new List<object> { isNet ? price : Math.Round(price - accrued, 8), isNet ? Math.Round(price + accrued, 8) : price, accrued };
                return true;
            }
            return false;
        }

        /// <summary>Coupon dates from startDate every 12/frequency months to dueDate; the payment per 100 face.</summary>
        internal static List<KeyValuePair<DateTime, double>> Payments(DataRow bond)
        {
            DateTime start = (DateTime)bond["startDate"], due = (DateTime)bond["dueDate"];
            int frequency = Math.Max(1, (int)bond["frequency"]);
            double coupon = (double)bond["couponRate"] / frequency;
            List<KeyValuePair<DateTime, double>> payments = new List<KeyValuePair<DateTime, double>>();
            for (int k = 1; start.AddMonths(12 / frequency * k) <= due; k++)
            {
                DateTime date = start.AddMonths(12 / frequency * k);
                payments.Add(new KeyValuePair<DateTime, double>(date, Math.Round(coupon + (date == due ? 100 : 0), 6)));
            }
            return payments;
        }

        /// <summary>Interest accrued per 100 face on date: zero before the start and from the due date on.</summary>
        internal static double Accrued(DataRow bond, DateTime date)
        {
            DateTime start = (DateTime)bond["startDate"], due = (DateTime)bond["dueDate"];
            if (date <= start || date >= due)
                return 0;
            int frequency = Math.Max(1, (int)bond["frequency"]);
            DateTime last = start;
            while (last.AddMonths(12 / frequency) <= date)
                last = last.AddMonths(12 / frequency);
            DateTime next = last.AddMonths(12 / frequency);
            return Math.Round((double)bond["couponRate"] / frequency * (date - last).Days / (next - last).Days, 6);
        }

        internal static DataRow Terms(Dictionary<string, string> args)
        {
            string code = Required(args, "emCode");
            DataRow bond = StubData.LoadTable("BasicInfo").Rows.Cast<DataRow>().FirstOrDefault(r => string.Equals((string)r["emCode"], code, StringComparison.OrdinalIgnoreCase));
            if (bond == null)
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "债券不存在: " + code);
            return bond;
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

        private static string Num(object v)
        {
            return Convert.ToString(Math.Round(Convert.ToDouble(v), 4), CultureInfo.InvariantCulture);
        }

        private static TimeSpan Time(string hhmm)
        {
            string[] p = hhmm.Split(':');
            return new TimeSpan(int.Parse(p[0]), int.Parse(p[1]), 0);
        }
    }
}

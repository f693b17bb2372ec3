// Stand-in for the product's data-server transport (EmSocketClient), which cannot be had here.
// The yield-curve reports of the bond screens, computed from <data>/tables/CurvePoints.csv
// (code, date, term in years, yield %); rpt name=CurveBasic is the plain table CurveBasic.csv.
//   rpt name=CurveData date=d code=c [rootCode=r]   the curve's points on the last date on or before d:
//                                                   Column0 date (OLE automation day), Column1 term, Column2 yield
//   rpt name=CurveDataStats code=c from=d1 to=d2 min=a max=b step=s cycle=1|2|3 type=1|2
//                                                   yields at the terms a, a+s, ... b (linear between the curve's
//                                                   points) per day (1), week (2) or month (3) of [d1, d2]: the last
//                                                   day of the period (type 1) or the period's average (type 2)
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
                || name.Equals("CurveDataStats", StringComparison.OrdinalIgnoreCase);
        }

        public static DataTable Report(Dictionary<string, string> args)
        {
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

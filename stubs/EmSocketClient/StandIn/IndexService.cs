// Stand-in for the product's data-server transport (EmSocketClient), which cannot be had here.
// The "Index" calculation service: risk/return indicators of securities and indices computed from the daily
// closes in <data>/tables/INDEX_BARS.csv (CODE, TDATE, CLOSE).
//   fun name=CalIndexFun.CalIndex indexType=T codes=c1,c2 start=yyyyMMdd end=yyyyMMdd circle=n method=n block=n
//       index=benchmark rate=r [sample=n]      one value of indicator T (LanraVel.IndexType name) per code
//   rpt name=TPAnalysis codes=.. start end circle method block index rate sample
//       one row per code: Code, Alpha, AnnualRisk, AnnualReturn, AverageReturn, Beta, DownsideRisk,
//       FunctionRisk, Sharp, Jensen, NegBenchRate, RankScore, Treynor
//   rpt name=TSAnalysis (same arguments)  the same columns and TNDATE, one row per code and period in the
//       range, each over the `sample` periods up to it
// Periods: circle 1 day, 2 week, 3 month, 4 year (other values: day); the period close is its last close and
// its return the change from the previous period's close (method 1: logarithmic). The window is the periods
// ending in [start, end], or without a start (year 1) the last `sample` (default 52) periods up to end.
// Values in percent: returns, risks, Alpha, Jensen, Sharpe, Treynor, tracking error; rate is the yearly
// risk-free rate as a fraction (default 0.035), spread evenly over the periods of a year.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using LanraVel;
using ZenraBex;

namespace EmSocketClient.StandIn
{
    internal static class IndexService
    {
        public const string BarsTable = "INDEX_BARS";
        public const string CalIndexFunction = "CalIndexFun.CalIndex";
        public const string PointReport = "TPAnalysis";
        public const string SeriesReport = "TSAnalysis";

        /// <summary>Report columns after Code, in the order the client names them.</summary>
        private static readonly IndexType[] ReportColumns =
        {
            IndexType.Alpha, IndexType.AnnualRisk, IndexType.AnnualReturn, IndexType.AverageReturn, IndexType.Beta,
            IndexType.DownsideRisk, IndexType.FunctionRisk, IndexType.Sharp, IndexType.Jensen, IndexType.NegBenchRate,
            IndexType.RankScore, IndexType.Treynor,
        };

        /// <summary>True for the requests this service computes (the others go to the tables).</summary>
        public static bool Serves(Dictionary<string, string> args)
        {
            string name = args["name"];
            return args["verb"] == "fun"
                ? string.Equals(name, CalIndexFunction, StringComparison.OrdinalIgnoreCase)
                : string.Equals(name, PointReport, StringComparison.OrdinalIgnoreCase) || string.Equals(name, SeriesReport, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>TPAnalysis / TSAnalysis as a table (the caller encodes it as a report).</summary>
        public static DataTable Report(Dictionary<string, string> args)
        {
            Request request = new Request(args);
            bool series = string.Equals(args["name"], SeriesReport, StringComparison.OrdinalIgnoreCase);
            DataTable table = new DataTable(series ? SeriesReport : PointReport);
            table.Columns.Add("Code", typeof(string));
            foreach (IndexType t in ReportColumns)
                table.Columns.Add(t.ToString(), typeof(double));
            if (series)
                table.Columns.Add("TNDATE", typeof(DateTime));
            Dictionary<string, List<Period>> bars = Bars(request);
            List<Period> bench = bars[request.Benchmark];
            foreach (string code in request.Codes)
            {
                List<Period> periods = bars[code].Where(p => p.End <= request.End).ToList();
                if (!series)
                {
                    AddRow(table, code, Stats.Of(Window(periods, request), bench, request), null);
                    continue;
                }
                for (int i = 0; i < periods.Count; i++)
                {
                    DateTime last = periods[i].End;
                    if (request.Start.HasValue ? last < request.Start.Value : i < periods.Count - request.Sample)
                        continue;
                    List<Period> window = periods.Take(i + 1).Skip(Math.Max(0, i + 1 - request.Sample - 1)).ToList();
                    AddRow(table, code, Stats.Of(window, bench, request), last);
                }
            }
            return table;
        }

        /// <summary>CalIndex: indicator body (version 1, value count, type Double, spare byte, one value per code).</summary>
        public static byte[] Function(Dictionary<string, string> args)
        {
            Request request = new Request(args);
            string typeName;
            IndexType type;
            if (!args.TryGetValue("indexType", out typeName) || !Enum.TryParse(typeName, true, out type))
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "未知的指标类型: " + typeName);
            Dictionary<string, List<Period>> bars = Bars(request);
            List<Period> bench = bars[request.Benchmark];
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter bw = new BinaryWriter(ms))
            {
                bw.Write((byte)1);
                bw.Write(request.Codes.Length);
                if (request.Codes.Length > 0)
                {
                    bw.Write((byte)DataType.Double);
                    bw.Write((byte)0);
                    foreach (string code in request.Codes)
                    {
                        double? v = Stats.Of(Window(bars[code], request), bench, request).Get(type);
                        bw.Write(v ?? double.NaN);
                    }
                }
                bw.Flush();
                return ms.ToArray();
            }
        }

        private static void AddRow(DataTable table, string code, Stats stats, DateTime? date)
        {
            DataRow row = table.NewRow();
            row["Code"] = code;
            foreach (IndexType t in ReportColumns)
            {
                double? v = stats.Get(t);
                if (v.HasValue)
                    row[t.ToString()] = v.Value;
            }
            if (date.HasValue)
                row["TNDATE"] = date.Value;
            table.Rows.Add(row);
        }

        /// <summary>The periods whose returns are used: ending in [start, end], or the last `sample` up to end; plus the one before (the base).</summary>
        private static List<Period> Window(List<Period> periods, Request request)
        {
            List<Period> upToEnd = periods.Where(p => p.End <= request.End).ToList();
            if (request.Start.HasValue)
            {
                int first = upToEnd.FindIndex(p => p.End >= request.Start.Value);
                return first < 0 ? new List<Period>() : upToEnd.Skip(Math.Max(0, first - 1)).ToList();
            }
            return upToEnd.Skip(Math.Max(0, upToEnd.Count - request.Sample - 1)).ToList();
        }

        /// <summary>Periods (by circle) of every requested code and of the benchmark; unknown codes have none.</summary>
        private static Dictionary<string, List<Period>> Bars(Request request)
        {
            DataTable table = StubData.LoadTable(BarsTable);
            HashSet<string> wanted = new HashSet<string>(request.Codes.Concat(new[] { request.Benchmark }));
            Dictionary<string, List<Period>> result = wanted.ToDictionary(c => c, c => new List<Period>());
            foreach (IGrouping<string, DataRow> code in table.Rows.Cast<DataRow>().Where(r => wanted.Contains((string)r["CODE"])).GroupBy(r => (string)r["CODE"]))
            {
                foreach (IGrouping<DateTime, DataRow> period in code.OrderBy(r => (DateTime)r["TDATE"]).GroupBy(r => PeriodKey((DateTime)r["TDATE"], request.Circle)))
                {
                    DataRow last = period.Last();
                    result[code.Key].Add(new Period { Key = period.Key, End = (DateTime)last["TDATE"], Close = Convert.ToDouble(last["CLOSE"]) });
                }
            }
            return result;
        }

        private static DateTime PeriodKey(DateTime date, CircleType circle)
        {
            switch (circle)
            {
                case CircleType.Week: return date.Date.AddDays(-(((int)date.DayOfWeek + 6) % 7));
                case CircleType.Month: return new DateTime(date.Year, date.Month, 1);
                case CircleType.Year: return new DateTime(date.Year, 1, 1);
                default: return date.Date;
            }
        }

        private class Period
        {
            public DateTime Key;
            public DateTime End;
            public double Close;
        }

        private class Request
        {
            public readonly string[] Codes;
            public readonly DateTime? Start;
            public readonly DateTime End;
            public readonly CircleType Circle;
            public readonly bool Log;
            public readonly string Benchmark;
            public readonly double Rate;
            public readonly int Sample;

            public Request(Dictionary<string, string> args)
            {
                string value;
                if (!args.TryGetValue("codes", out value) || value.Length == 0)
                    throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "命令缺少codes: " + args["name"]);
                Codes = value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(c => c.Trim()).ToArray();
                End = args.TryGetValue("end", out value) ? StubData.ParseDate(value) : DateTime.MaxValue;
                DateTime start = args.TryGetValue("start", out value) ? StubData.ParseDate(value) : DateTime.MinValue;
                Start = start.Year > 1 ? start : null;
                int n;
                Circle = args.TryGetValue("circle", out value) && int.TryParse(value, out n) && n >= (int)CircleType.Day && n <= (int)CircleType.Year
                    ? (CircleType)n : CircleType.Day;
                Log = args.TryGetValue("method", out value) && value == ((int)CalType.LOG).ToString(CultureInfo.InvariantCulture);
                Benchmark = args.TryGetValue("index", out value) && value.Length > 0 ? value : "000001";
                double rate;
                Rate = args.TryGetValue("rate", out value) && double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out rate) ? rate : 0.035;
                Sample = args.TryGetValue("sample", out value) && int.TryParse(value, out n) && n > 1 ? n : 52;
                if (Start.HasValue && Start.Value > End)
                    throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "起始日期晚于截止日期");
            }

            public int PeriodsPerYear
            {
                get
                {
                    switch (Circle)
                    {
                        case CircleType.Week: return 52;
                        case CircleType.Month: return 12;
                        case CircleType.Year: return 1;
                        default: return 250;
                    }
                }
            }
        }

        /// <summary>Indicators of one window of periods against the benchmark's periods.</summary>
        private class Stats
        {
            private readonly double[] r;      // own period returns
            private readonly double[] x, y;   // benchmark / own returns of the periods both have
            private readonly double[] closes; // own period closes of the window (base included)
            private readonly double rf;       // risk-free rate per period
            private readonly double rate;
            private readonly int perYear;

            private Stats(double[] r, double[] x, double[] y, double[] closes, Request request)
            {
                this.r = r;
                this.x = x;
                this.y = y;
                this.closes = closes;
                rate = request.Rate;
                perYear = request.PeriodsPerYear;
                rf = rate / perYear;
            }

            public static Stats Of(List<Period> window, List<Period> bench, Request request)
            {
                Dictionary<DateTime, double> benchReturns = Returns(bench, request.Log).ToDictionary(p => p.Key, p => p.Value);
                List<KeyValuePair<DateTime, double>> own = Returns(window, request.Log);
                List<KeyValuePair<DateTime, double>> both = own.Where(p => benchReturns.ContainsKey(p.Key)).ToList();
                return new Stats(own.Select(p => p.Value).ToArray(), both.Select(p => benchReturns[p.Key]).ToArray(),
                    both.Select(p => p.Value).ToArray(), window.Select(p => p.Close).ToArray(), request);
            }

            private static List<KeyValuePair<DateTime, double>> Returns(List<Period> periods, bool log)
            {
                List<KeyValuePair<DateTime, double>> result = new List<KeyValuePair<DateTime, double>>();
                for (int i = 1; i < periods.Count; i++)
                {
                    double ratio = periods[i].Close / periods[i - 1].Close;
                    result.Add(new KeyValuePair<DateTime, double>(periods[i].Key, log ? Math.Log(ratio) : ratio - 1));
                }
                return result;
            }

            public double? Get(IndexType type)
            {
                if (r.Length < 2)
                    return null;
                double mean = r.Average(), sd = Sd(r);
                switch (type)
                {
                    case IndexType.AverageReturn: return mean * 100;
                    case IndexType.FunctionRisk: return sd * 100;
                    case IndexType.AnnualReturn: return mean * perYear * 100;
                    case IndexType.AnnualRisk: return sd * Math.Sqrt(perYear) * 100;
                    case IndexType.DownsideRisk: return Math.Sqrt(r.Sum(v => v < 0 ? v * v : 0) / r.Length) * 100;
                    case IndexType.Sharp: return Ratio(mean - rf, sd, 100);
                    case IndexType.AverageRiskReturn: return (mean - rf) * 100;
                    case IndexType.GeometricMean: return Geometric() * 100;
                    case IndexType.GeometricMeanRisk: return (Geometric() - rate) * 100;
                    case IndexType.Sortino: return Ratio(mean - rf, Math.Sqrt(r.Sum(v => v < 0 ? v * v : 0) / r.Length), 100);
                    case IndexType.MaxDrawdown: return MaxDrawdown() * 100;
                }
                if (x.Length < 2 || Var(x) == 0)
                    return null;
                double beta = Cov(x, y) / Var(x), mx = x.Average(), my = y.Average();
                double r2 = Var(y) == 0 ? 0 : Cov(x, y) * Cov(x, y) / (Var(x) * Var(y));
                double[] diff = y.Select((v, i) => v - x[i]).ToArray();
                switch (type)
                {
                    case IndexType.Beta: return beta;
                    case IndexType.Alpha: return (my - beta * mx) * 100;
                    case IndexType.Jensen: return ((my - rf) - beta * (mx - rf)) * 100;
                    case IndexType.Treynor: return Ratio(my - rf, beta, 100);
                    case IndexType.RankScore:
                    case IndexType.RSquared: return r2;
                    case IndexType.NegBenchRate: return 1 - r2;
                    case IndexType.Correlation: return Var(y) == 0 ? null : Cov(x, y) / Math.Sqrt(Var(x) * Var(y));
                    case IndexType.ExcessReturn: return diff.Average() * perYear * 100;
                    case IndexType.TrackingError: return Sd(diff) * Math.Sqrt(perYear) * 100;
                    case IndexType.InformationRatio: return Ratio(diff.Average() * perYear, Sd(diff) * Math.Sqrt(perYear), 1);
                    case IndexType.StockAbility:
                    case IndexType.TimeAbility:
                        double[] abc = MarketTiming();
                        return abc == null ? null : type == IndexType.StockAbility ? abc[0] * 100 : abc[2];
                }
                return null;
            }

            private double Geometric()
            {
                double growth = r.Aggregate(1.0, (g, v) => g * (1 + v));
                return Math.Pow(growth, (double)perYear / r.Length) - 1;
            }

            private double MaxDrawdown()
            {
                double peak = closes[0], worst = 0;
                foreach (double c in closes)
                {
                    peak = Math.Max(peak, c);
                    worst = Math.Max(worst, 1 - c / peak);
                }
                return worst;
            }

            /// <summary>Least squares y - rf = a + b(x - rf) + c(x - rf)^2 (market timing); null when singular.</summary>
            private double[] MarketTiming()
            {
                double[,] m = new double[3, 4];
                for (int i = 0; i < x.Length; i++)
                {
                    double e = x[i] - rf;
                    double[] f = { 1, e, e * e };
                    for (int a = 0; a < 3; a++)
                    {
                        for (int b = 0; b < 3; b++)
                            m[a, b] += f[a] * f[b];
                        m[a, 3] += f[a] * (y[i] - rf);
                    }
                }
                for (int c = 0; c < 3; c++)
                {
                    int pivot = c;
                    for (int k = c + 1; k < 3; k++)
                        if (Math.Abs(m[k, c]) > Math.Abs(m[pivot, c])) pivot = k;
                    if (Math.Abs(m[pivot, c]) < 1e-15)
                        return null;
                    for (int k = 0; k < 4; k++) { double t = m[c, k]; m[c, k] = m[pivot, k]; m[pivot, k] = t; }
                    for (int k = 0; k < 3; k++)
                    {
                        if (k == c) continue;
                        double factor = m[k, c] / m[c, c];
                        for (int j = c; j < 4; j++) m[k, j] -= factor * m[c, j];
                    }
                }
                return new[] { m[0, 3] / m[0, 0], m[1, 3] / m[1, 1], m[2, 3] / m[2, 2] };
            }

            private static double? Ratio(double a, double b, double scale)
            {
                return b == 0 ? null : a / b * scale;
            }

            private static double Var(double[] v)
            {
                return Cov(v, v);
            }

            private static double Sd(double[] v)
            {
                return Math.Sqrt(Var(v));
            }

            /// <summary>Sample covariance (n - 1).</summary>
            private static double Cov(double[] a, double[] b)
            {
                double ma = a.Average(), mb = b.Average();
                return a.Select((v, i) => (v - ma) * (b[i] - mb)).Sum() / (a.Length - 1);
            }
        }
    }
}

// Stand-in for the product's quote server, which cannot be had here.
// The made-up market it serves, read from <data>/quote (see stubs/data/README.md):
//   securities.csv  code (the client's integer code), emCode, name, market (SH/SZ), type, preClose, floatShares, totalShares
//   daybars.csv     one row per security and past trade date (yyyyMMdd): open, high, low, close, volume (shares), amount
//   minutebars.csv  241 rows per security and day (time HHmm 0930, 0931..1130, 1301..1500); the last trade date is today
//   blocks.csv      blockId, name, emCode: one row per member
//   tradedates.csv  market, date
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace QuoteServer
{
    public class Security
    {
        public int Code;
        public string EmCode;
        public string Name;
        public string Market;
        public string Type;
        public double PreClose;
        public long FloatShares;
        public long TotalShares;

        /// <summary>"600901" of "600901.SH".</summary>
        public string ShortCode
        {
            get { return EmCode.Substring(0, EmCode.IndexOf('.')); }
        }

        public bool IsIndex
        {
            get { return Type == "指数"; }
        }
    }

    /// <summary>One bar: Date yyyyMMdd, Time HHmm (0 for a day or longer bar).</summary>
    public struct Bar
    {
        public int Date;
        public int Time;
        public double Open;
        public double High;
        public double Low;
        public double Close;
        public long Volume;
        public double Amount;
    }

    public class Block
    {
        public string Id;
        public string Name;
        public List<string> EmCodes = new List<string>();
    }

    public partial class MarketData
    {
        /// <summary>Environment variable naming the data folder (the one holding quote/), as for the data-server stand-in.</summary>
        public const string DataDirVariable = "EM_STUB_DATA";

        /// <summary>Times of the 241 minute points of an A-share day (HHmm).</summary>
        public static readonly int[] MinuteTimes = BuildMinuteTimes();

        public readonly List<Security> Securities = new List<Security>();
        public readonly Dictionary<string, Security> ByEmCode = new Dictionary<string, Security>();
        public readonly Dictionary<int, Security> ByCode = new Dictionary<int, Security>();
        /// <summary>emCode -> past day bars in date order.</summary>
        public readonly Dictionary<string, List<Bar>> DayBars = new Dictionary<string, List<Bar>>();
        /// <summary>emCode -> date -> the 241 minute bars of that day.</summary>
        public readonly Dictionary<string, SortedDictionary<int, Bar[]>> MinuteBars = new Dictionary<string, SortedDictionary<int, Bar[]>>();
        public readonly List<Block> Blocks = new List<Block>();
        /// <summary>market (SH/SZ) -> trade dates in order.</summary>
        public readonly Dictionary<string, List<int>> TradeDates = new Dictionary<string, List<int>>();

        /// <summary>The day the minute bars are replayed for: the last trade date.</summary>
        public int Today { get; private set; }

        /// <summary>The quote folder under EM_STUB_DATA, else stubdata/quote beside this assembly.</summary>
        public static string DefaultDir
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable(DataDirVariable);
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Path.GetDirectoryName(new Uri(typeof(MarketData).Assembly.CodeBase).LocalPath), "stubdata");
                return Path.Combine(dir, "quote");
            }
        }

        public static MarketData Load(string dir)
        {
            MarketData data = new MarketData();
            foreach (Dictionary<string, string> row in ReadCsv(Path.Combine(dir, "securities.csv")))
            {
                Security s = new Security
                {
                    Code = Int(row["code"]),
                    EmCode = row["emCode"],
                    Name = row["name"],
                    Market = row["market"],
                    Type = row["type"],
                    PreClose = Dbl(row["preClose"]),
                    FloatShares = Lng(row["floatShares"]),
                    TotalShares = Lng(row["totalShares"]),
                };
                data.Securities.Add(s);
                data.ByEmCode[s.EmCode] = s;
                data.ByCode[s.Code] = s;
                data.DayBars[s.EmCode] = new List<Bar>();
                data.MinuteBars[s.EmCode] = new SortedDictionary<int, Bar[]>();
            }
            foreach (Dictionary<string, string> row in ReadCsv(Path.Combine(dir, "daybars.csv")))
                data.DayBars[row["emCode"]].Add(ReadBar(row, 0));
            foreach (List<Bar> bars in data.DayBars.Values)
                bars.Sort((a, b) => a.Date.CompareTo(b.Date));
            foreach (Dictionary<string, string> row in ReadCsv(Path.Combine(dir, "minutebars.csv")))
            {
                Bar bar = ReadBar(row, Int(row["time"]));
                SortedDictionary<int, Bar[]> days = data.MinuteBars[row["emCode"]];
                Bar[] day;
                if (!days.TryGetValue(bar.Date, out day))
                    days[bar.Date] = day = new Bar[MinuteTimes.Length];
                int point = Array.IndexOf(MinuteTimes, bar.Time);
                if (point < 0)
                    throw new InvalidDataException("minutebars.csv: no trading minute " + bar.Time);
                day[point] = bar;
            }
            foreach (Dictionary<string, string> row in ReadCsv(Path.Combine(dir, "blocks.csv")))
            {
                Block block = data.Blocks.FirstOrDefault(b => b.Id == row["blockId"]);
                if (block == null)
                    data.Blocks.Add(block = new Block { Id = row["blockId"], Name = row["name"] });
                block.EmCodes.Add(row["emCode"]);
            }
            foreach (Dictionary<string, string> row in ReadCsv(Path.Combine(dir, "tradedates.csv")))
            {
                List<int> dates;
                if (!data.TradeDates.TryGetValue(row["market"], out dates))
                    data.TradeDates[row["market"]] = dates = new List<int>();
                dates.Add(Date(row["date"]));
            }
            foreach (List<int> dates in data.TradeDates.Values)
                dates.Sort();
            data.Today = data.TradeDates.Values.Max(d => d[d.Count - 1]);
            data.LoadNews(dir);
            data.LoadFunds(dir);
            data.LoadPairs(dir);
            return data;
        }

        public Security Find(int code)
        {
            Security s;
            return ByCode.TryGetValue(code, out s) ? s : null;
        }

        public Security Find(string emCode)
        {
            Security s;
            return emCode != null && ByEmCode.TryGetValue(emCode, out s) ? s : null;
        }

        public Block FindBlock(string id)
        {
            return Blocks.FirstOrDefault(b => b.Id == id);
        }

        /// <summary>The minute bars of a day, or null when the data has none for it.</summary>
        public Bar[] MinutesOf(Security s, int date)
        {
            Bar[] day;
            return MinuteBars[s.EmCode].TryGetValue(date, out day) ? day : null;
        }

        private static int[] BuildMinuteTimes()
        {
            List<int> times = new List<int> { 930 };
            for (int m = 9 * 60 + 31; m <= 11 * 60 + 30; m++)
                times.Add(m / 60 * 100 + m % 60);
            for (int m = 13 * 60 + 1; m <= 15 * 60; m++)
                times.Add(m / 60 * 100 + m % 60);
            return times.ToArray();
        }

        private static Bar ReadBar(Dictionary<string, string> row, int time)
        {
            return new Bar
            {
                Date = Date(row["date"]),
                Time = time,
                Open = Dbl(row["open"]),
                High = Dbl(row["high"]),
                Low = Dbl(row["low"]),
                Close = Dbl(row["close"]),
                Volume = Lng(row["volume"]),
                Amount = Dbl(row["amount"]),
            };
        }

        private static int Date(string text)
        {
            return Int(text.Replace("-", ""));
        }

        private static int Int(string text)
        {
            return int.Parse(text, CultureInfo.InvariantCulture);
        }

        private static long Lng(string text)
        {
            return text.Length == 0 ? 0 : long.Parse(text, CultureInfo.InvariantCulture);
        }

        private static double Dbl(string text)
        {
            return text.Length == 0 ? 0 : double.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>Rows of a plain CSV (no quoted cells) keyed by header name; a header "name:type" keys by name.</summary>
        private static IEnumerable<Dictionary<string, string>> ReadCsv(string file)
        {
            using (StreamReader reader = new StreamReader(file, Encoding.UTF8))
            {
                string[] header = reader.ReadLine().Split(',').Select(h => h.Split(':')[0].Trim()).ToArray();
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Trim().Length == 0)
                        continue;
                    string[] cells = line.Split(',');
                    Dictionary<string, string> row = new Dictionary<string, string>();
                    for (int i = 0; i < header.Length; i++)
                        row[header[i]] = i < cells.Length ? cells[i].Trim() : "";
                    yield return row;
                }
            }
        }
    }
}

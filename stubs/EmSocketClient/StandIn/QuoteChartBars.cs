// Stand-in for the data server's quote-chart indicator (100000000006690, asked by RenreLin's QuotesChart through "$-fun",
// one TableName line per security). Computed from the made-up bars (Period 1/2/3 = day/week/month): stocks
// SPE_HQXLGP{RI,ZHOU,YUE}, indices ISPE_ZSHQXL{RI,ZHOU,YUE}, funds FSPE_HQXLJJ{RI,ZHOU,YUE} (columns: code, date, open,
// close, high, low; turnover TVAL*/AMOUNTCNY). Laid out as QuotesChart writes and charts the table from A1: two header
// rows (text), then one row per trading day, ascending, the date first.
//   PriceData=1 (trend, converted column by column): 交易日|code|per index code twice|code over ""|name|per index name
//     twice|成交额(百万); per day the close, per overlay index of CprSecuCodeS two columns (the chart colours them alike and
//     drops the second, "YS", in price mode): the index rebased to the security's first close, then its own close
//     (DataType=2: the security's and the index's change in % since the first day, then the security's lead over the
//     index in %); turnover in millions last only when DisPlay=2 (the chart takes the last column as turnover then).
//   PriceData=2 (candle/bar, read by column name): TradeDate, PayPrice (turnover in ten millions), BaseOpen, BaseMax,
//     BaseMin, BaseClosed; row 1 code and name, row 2 the captions.
// An index without bars in the range gets no columns; a security without bars, the header rows only.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace EmSocketClient.StandIn
{
    internal static class QuoteChartBars
    {
        public const string Indicator = "100000000006690";

        private sealed class Bar { public DateTime Day; public double Open, Close, High, Low, Turnover; }

        public static DataTable Answer(Dictionary<string, string> args)
        {
            string code = Arg(args, "SecuCode");
            DateTime start = DateTime.Parse(Arg(args, "StartDate"), CultureInfo.InvariantCulture);
            DateTime end = DateTime.Parse(Arg(args, "EndDate"), CultureInfo.InvariantCulture);
            string period = Arg(args, "Period");
            bool rate = Arg(args, "DataType") == "2", trend = Arg(args, "PriceData") != "2", turnover = Arg(args, "DisPlay") == "2";
            if (end < start || period != "1" && period != "2" && period != "3")
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "行情图命令的周期或日期无效");
            List<Bar> bars = Bars(code, period, start, end);
            DataTable table = new DataTable(args.ContainsKey("TableName") ? args["TableName"] : code);
            if (!trend)
            {
                foreach (string c in new[] { "TradeDate", "PayPrice", "BaseOpen", "BaseMax", "BaseMin", "BaseClosed" })
                    table.Columns.Add(c);
                table.Rows.Add(code, null, null, null, null, Name(code));
                table.Rows.Add("日期", "成交金额(千万)", "开盘价", "最高价", "最低价", "收盘价");
                foreach (Bar b in bars)
                    table.Rows.Add(Day(b.Day), Text(b.Turnover / 1e7), Text(b.Open), Text(b.High), Text(b.Low), Text(b.Close));
                return table;
            }
            string[] indices = (args.ContainsKey("CprSecuCodeS") ? args["CprSecuCodeS"] : "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            var overlays = indices.Select(i => new { Code = i.Trim(), Bars = Bars(i.Trim(), period, start, end) }).Where(o => o.Bars.Count > 0).ToList();
            int columns = 2 + 2 * overlays.Count + (turnover ? 1 : 0);
            for (int c = 0; c < columns; c++) table.Columns.Add("C" + c);
            object[] codes = new object[columns], names = new object[columns];
            codes[0] = "交易日"; codes[1] = code; names[0] = ""; names[1] = Name(code);
            for (int o = 0; o < overlays.Count; o++)
            {
                codes[2 + 2 * o] = codes[3 + 2 * o] = overlays[o].Code;
                names[2 + 2 * o] = names[3 + 2 * o] = Name(overlays[o].Code);
            }
            if (turnover) { codes[columns - 1] = code; names[columns - 1] = "成交额(百万)"; }
            table.Rows.Add(codes);
            table.Rows.Add(names);
            foreach (Bar b in bars)
            {
                object[] row = new object[columns];
                double own = rate ? Change(b.Close, bars[0].Close) : b.Close;
                row[0] = Day(b.Day);
                row[1] = Text(own);
                for (int o = 0; o < overlays.Count; o++)
                {
                    Bar first = overlays[o].Bars[0], same = overlays[o].Bars.FirstOrDefault(x => x.Day == b.Day);
                    if (same == null) continue;
                    double change = Change(same.Close, first.Close);
                    row[2 + 2 * o] = Text(rate ? change : bars[0].Close * same.Close / first.Close);
                    row[3 + 2 * o] = Text(rate ? own - change : same.Close);
                }
                if (turnover) row[columns - 1] = Text(b.Turnover / 1e6);
                table.Rows.Add(row);
            }
            return table;
        }

        /// <summary>The bars of a stock, index or fund (found in that order) of the period within start..end, ascending.</summary>
        private static List<Bar> Bars(string code, string period, DateTime start, DateTime end)
        {
            string suffix = period == "1" ? "RI" : period == "2" ? "ZHOU" : "YUE";
            foreach (string name in new[] { "SPE_HQXLGP" + suffix, "ISPE_ZSHQXL" + suffix, "FSPE_HQXLJJ" + suffix })
            {
                DataTable t = StubData.LoadTable(name);
                DataColumn amount = t.Columns.Cast<DataColumn>().First(c => c.ColumnName.Contains("TVAL") || c.ColumnName == "AMOUNTCNY");
                List<Bar> bars = t.Rows.Cast<DataRow>()
                    .Where(r => string.Equals(Convert.ToString(r[0]), code, StringComparison.OrdinalIgnoreCase))
                    .Select(r => new Bar { Day = (DateTime)r[1], Open = Number(r[2]), Close = Number(r[3]), High = Number(r[4]), Low = Number(r[5]), Turnover = Number(r[amount]) })
                    .Where(b => b.Day >= start && b.Day <= end).OrderBy(b => b.Day).ToList();
                if (bars.Count > 0) return bars;
            }
            return new List<Bar>();
        }

        /// <summary>The short name of a stock, fund or index in the made-up lists; the code when none has it.</summary>
        private static string Name(string code)
        {
            foreach (string[] list in new[] { new[] { "IND_SECUINFO", "SECURITYCODE", "SECURITYSHORTNAME" }, new[] { "FUND_INFO", "SECURITYCODE", "SECURITYSHORTNAME" }, new[] { "ISPE_ZHISHUSHUXING", "INDEXCODE", "INDEXNAME" } })
            {
                DataRow row = StubData.LoadTable(list[0]).Rows.Cast<DataRow>().FirstOrDefault(r => string.Equals(Convert.ToString(r[list[1]]), code, StringComparison.OrdinalIgnoreCase));
                if (row != null) return Convert.ToString(row[list[2]]);
            }
            return code;
        }

        private static double Change(double value, double first) { return first == 0 ? 0 : (value / first - 1) * 100; }

        private static double Number(object v) { return v == DBNull.Value ? 0 : Convert.ToDouble(v, CultureInfo.InvariantCulture); }

        private static string Text(double v) { return Math.Round(v, 4).ToString(CultureInfo.InvariantCulture); }

        private static string Day(DateTime d) { return d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture); }

        private static string Arg(Dictionary<string, string> args, string key)
        {
            string value;
            if (!args.TryGetValue(key, out value))
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "行情图命令缺少" + key);
            return value;
        }
    }
}

// Stand-in for the product's data-server transport (EmSocketClient), which cannot be had here.
// The economic database's text commands (MacroIndicDataService, DataQuery.QueryMacroIndicate), answered from
// the tables in <data>/tables:
//   $-<module> / [$]indicatetree(name=CODE|columns=a,b[|treetype=n])   the catalogue rows whose STR_PARENTCODE is CODE,
//       from the module's tree tables (edb: EDB_MACRO/INDUSTRY/GLOBAL_INDICATOR_TEST, futurenew:
//       EDB_FUTURE_INDICATOR_TEST_NEW, wordblank: EDB_WBGEN_INDICATOR_TEST, steel: EDB_STEEL_TEST), only the named columns.
//   $-<module> / $indicate(name=ID1,ID2) or $indicateupdate(name=...)  one table per indicator id (named by the id)
//       with its observations (Date, Result) in date order, from the value tables
//       EDB_MACRO/INDUSTRY/GLOBAL_INDICATOR_VALUE (indicator ids are unique across modules).
//   $-edb / $indicatedetaile(name=ID1,ID2|columns=...)   the catalogue rows of those indicator ids.
//   $-edbrpt / $stockrise(name=KEY|reporttype=1|2[|MACROIDS=ID1,ID2])   the stock page's macro monitor: the indicators
//       EDB_STOCK_MACRO links to the stock key KEY for that report type (or the MACROIDS given; an id the key does not
//       link is marked custom), each computed from its observations: type 1 (id, name, date, current, % change over
//       5/20/60 days and since the year began, frequency, custom), type 2 (id, name, date, current, previous, median,
//       current - previous, frequency, custom); the frequency (DateFrequency) follows the spacing of the observations.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace EmSocketClient.StandIn
{
    internal static class EdbCommands
    {
        private static readonly Regex Call = new Regex(@"^\$?(?<verb>\w+)\((?<args>.*)\)$");

        public static List<DataTable> Answer(string command)
        {
            string[] lines = command.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            if (lines.Length < 2 || !lines[0].Trim().StartsWith("$-"))
                throw new StandInException(EmErrorType.TcpRequestIllegal, "不支持的经济数据库命令: " + command);
            string module = lines[0].Trim().Substring(2).ToLowerInvariant();
            Match m = Call.Match(lines[1].Trim());
            if (!m.Success)
                throw new StandInException(EmErrorType.TcpRequestIllegal, "不支持的经济数据库命令: " + lines[1]);
            Dictionary<string, string> args = m.Groups["args"].Value.Split('|').Select(p => p.Split(new[] { '=' }, 2))
                .Where(p => p.Length == 2).ToDictionary(p => p[0].Trim(), p => p[1].Trim(), StringComparer.OrdinalIgnoreCase);
            string name;
            if (!args.TryGetValue("name", out name) || name.Length == 0)
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "经济数据库命令缺少name");
            string[] names = name.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToArray();
            string columns;
            args.TryGetValue("columns", out columns);
            switch (m.Groups["verb"].Value.ToLowerInvariant())
            {
                case "indicatetree":
                    return new List<DataTable> { Catalogue(module, "STR_PARENTCODE", names, columns) };
                case "indicatedetaile":
                    return new List<DataTable> { Catalogue(module, "STR_MACROID", names, columns) };
                case "indicate":
                case "indicateupdate":
                    return Values(module, names);
                case "stockrise":
                    string reportType, ids;
                    args.TryGetValue("reporttype", out reportType);
                    args.TryGetValue("MACROIDS", out ids);
                    return new List<DataTable> { StockRise(name, reportType, ids) };
                default:
                    throw new StandInException(EmErrorType.TcpRequestIllegal, "不支持的经济数据库命令: " + m.Groups["verb"].Value);
            }
        }

        private static readonly Dictionary<string, string[]> ModuleTrees = new Dictionary<string, string[]>
        {
            { "edb", new[] { "EDB_MACRO_INDICATOR_TEST", "EDB_INDUSTRY_INDICATOR_TEST", "EDB_GLOBAL_INDICATOR_TEST" } },
            { "futurenew", new[] { "EDB_FUTURE_INDICATOR_TEST_NEW" } },
            { "wordblank", new[] { "EDB_WBGEN_INDICATOR_TEST" } },
            { "steel", new[] { "EDB_STEEL_TEST" } }
        };

        private static readonly string[] ValueTables = { "EDB_MACRO_INDICATOR_VALUE", "EDB_INDUSTRY_INDICATOR_VALUE", "EDB_GLOBAL_INDICATOR_VALUE", "EDB_DAILY_INDICATOR_VALUE" };

        private static IEnumerable<string> TreeTables(string module)
        {
            string[] names;
            if (!ModuleTrees.TryGetValue(module, out names))
                names = new string[0];
            return names.Where(StubData.TableExists);
        }

        private static DataTable Catalogue(string module, string keyColumn, string[] keys, string columns)
        {
            DataTable result = null;
            foreach (string tableName in TreeTables(module))
            {
                DataTable table = StubData.LoadTable(tableName);
                if (result == null) result = table.Clone();
                foreach (DataRow row in table.Rows)
                    if (keys.Contains(Convert.ToString(row[keyColumn])))
                        result.ImportRow(row);
            }
            if (result == null)
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "没有此模块的指标目录: " + module);
            if (!string.IsNullOrEmpty(columns))
            {
                string[] wanted = columns.Split(',').Select(c => c.Trim()).ToArray();
                foreach (DataColumn col in result.Columns.Cast<DataColumn>().ToList())
                    if (!wanted.Contains(col.ColumnName, StringComparer.OrdinalIgnoreCase))
                        result.Columns.Remove(col);
            }
            result.TableName = "INDICATETREE";
            return result;
        }

        private static List<DataTable> Values(string module, string[] ids)
        {
            if (!ModuleTrees.ContainsKey(module))
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "没有此模块的指标数据: " + module);
            List<DataRow> rows = ValueTables.Where(StubData.TableExists).SelectMany(t => StubData.LoadTable(t).Rows.Cast<DataRow>()).ToList();
            List<DataTable> result = new List<DataTable>();
            foreach (string id in ids.Distinct())
            {
                DataTable one = new DataTable(id);
                one.Columns.Add("Date", typeof(DateTime));
                one.Columns.Add("Result", typeof(double));
                foreach (DataRow row in rows.Where(r => Convert.ToString(r["STR_MACROID"]) == id)
                    .OrderBy(r => (DateTime)r["DAT_OBSERVEDATE"]))
                    one.Rows.Add(row["DAT_OBSERVEDATE"], row["DEC_NUMERICALVALUE"]);
                result.Add(one);
            }
            return result;
        }

        private static DataTable StockRise(string key, string reportType, string macroIds)
        {
            bool left = reportType == "1";
            if (!left && reportType != "2")
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "stockrise的reporttype应为1或2: " + reportType);
            List<DataRow> links = StubData.LoadTable("EDB_STOCK_MACRO").Rows.Cast<DataRow>().ToList();
            string[] linked = links.Where(r => (string)r["STR_KEY"] == key && Convert.ToString(r["INT_REPORTTYPE"]) == reportType)
                .Select(r => (string)r["STR_MACROID"]).ToArray();
            string[] ids = string.IsNullOrEmpty(macroIds) ? linked : macroIds.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).Distinct().ToArray();
            Dictionary<string, string> names = TreeTables("edb").SelectMany(t => StubData.LoadTable(t).Rows.Cast<DataRow>())
                .Concat(links).Where(r => r["STR_MACROID"] != DBNull.Value)
                .GroupBy(r => (string)r["STR_MACROID"]).ToDictionary(g => g.Key, g => (string)g.Last()["STR_MACRONAME"]);
            Dictionary<string, DataTable> values = Values("edb", ids).ToDictionary(t => t.TableName);
            DataTable result = new DataTable("STOCKRISE");
            foreach (string col in left ? new[] { "MACROID", "NAME", "DATE", "CURRENT", "DAY5", "DAY20", "DAY60", "YTD", "FREQUENCY", "CUSTOM" }
                : new[] { "MACROID", "NAME", "DATE", "CURRENT", "PREVIOUS", "CENTRAL", "COMPARE", "FREQUENCY", "CUSTOM" })
                result.Columns.Add(col, typeof(string));
            foreach (string id in ids)
            {
                List<KeyValuePair<DateTime, double>> obs = values[id].Rows.Cast<DataRow>().Where(r => r["Result"] != DBNull.Value)
                    .Select(r => new KeyValuePair<DateTime, double>((DateTime)r["Date"], Convert.ToDouble(r["Result"]))).ToList();
                if (obs.Count == 0)
                    continue;
                KeyValuePair<DateTime, double> last = obs[obs.Count - 1];
                List<object> row = new List<object> { id, names.ContainsKey(id) ? names[id] : id, last.Key.ToString("yyyy-MM-dd"), Num(last.Value) };
                if (left)
                {
                    // 区间涨跌幅(%)：最新值较该日期之前（含）最后一个观测值
                    Func<DateTime, object> change = since =>
                    {
                        List<KeyValuePair<DateTime, double>> before = obs.Where(o => o.Key <= since).ToList();
                        return before.Count == 0 || before[before.Count - 1].Value == 0 ? "" : Num((last.Value / before[before.Count - 1].Value - 1) * 100);
                    };
                    row.AddRange(new[] { change(last.Key.AddDays(-5)), change(last.Key.AddDays(-20)), change(last.Key.AddDays(-60)), change(new DateTime(last.Key.Year, 1, 1).AddDays(-1)) });
                }
                else
                {
                    double previous = obs.Count > 1 ? obs[obs.Count - 2].Value : last.Value;
                    List<double> sorted = obs.Select(o => o.Value).OrderBy(v => v).ToList();
                    double median = (sorted[(sorted.Count - 1) / 2] + sorted[sorted.Count / 2]) / 2;
                    row.AddRange(new object[] { Num(previous), Num(median), Num(last.Value - previous) });
                }
                row.Add(Frequency(obs.Select(o => o.Key).ToList()).ToString());
                row.Add((!linked.Contains(id)).ToString());
                result.Rows.Add(row.ToArray());
            }
            return result;
        }

        private static string Num(double value)
        {
            return Math.Round(value, 4).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>DateFrequency of the client (1 day .. 7 year) by the median gap between observations.</summary>
        private static int Frequency(List<DateTime> dates)
        {
            if (dates.Count < 2)
                return 0;
            List<double> gaps = dates.Skip(1).Select((d, i) => (d - dates[i]).TotalDays).OrderBy(g => g).ToList();
            double gap = gaps[gaps.Count / 2];
            return gap <= 4 ? 1 : gap <= 8 ? 2 : gap <= 16 ? 3 : gap <= 40 ? 4 : gap <= 100 ? 5 : gap <= 200 ? 6 : 7;
        }
    }
}

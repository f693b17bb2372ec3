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

        private static readonly string[] ValueTables = { "EDB_MACRO_INDICATOR_VALUE", "EDB_INDUSTRY_INDICATOR_VALUE", "EDB_GLOBAL_INDICATOR_VALUE" };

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
    }
}

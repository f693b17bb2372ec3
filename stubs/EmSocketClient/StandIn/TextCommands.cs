// Stand-in for the product's data-server transport (EmSocketClient), which cannot be had here.
// Text commands of the bond/indicator/"Matlab" services (ZenraBex.Requestor) and of the indicator
// service ("$-fun", DataQuery.QueryIndicate), answered from the tables in <data>/tables:
//   rpt name=T k=v ... [columns=a,b]  rows of T; k=v filters column k (v1,v2 = any of), startK/endK
//                                     bound column K; keys naming no column are ignored.
//   fun name=F k=v ...                function F of functions.csv: its TABLE filtered the same way,
//                                     COLUMN reduced by AGG (first, last, sum, avg, max, min, count, list).
//   cmd#cmd...                        several reports in one reply.
//   fun name=<block function> ...     the per-user block members of the index service (see BlockFunctions).
//   rpt name=TPAnalysis|TSAnalysis, fun name=CalIndexFun.CalIndex: computed by IndexService.
//   bond terms, cash flows, accrued interest, net/dirty prices, market hours: computed by BondServer;
//   bond calculator, holding-period and repo analyses: computed by BondAnalysis.
//   $-fun / $name=T1,T2 / $secucode=c1,c2 / k=v,...   one table per name, rows of those security codes (a code
//     without market suffix, 600901, stands for the security's code with it, 600901.SH); the columns k=v names are
//     left out of the reply (code first, then the values).
//     k=LordeRex.TimeParameter.GetLatestPhase (最新一期, MRQ): each security's row of the latest k up to today.
//     $secucode=ALLS|ALLF|ALLB means all securities; lines carrying TableName= belong one to each name, in
//     order: the table of that name is filtered by the line's k=v and answered under that TableName.
//     100000000006711 (PE/PB bands of ClsPEPBBands): computed per line by ValuationBands.
//     100000000006690 (QuotesChart's bars with overlay indices): computed per line by QuoteChartBars.
//   $-quote / $name=I1,I2 / $secucode=c1,c2 / TableName=I1,TradeDate=a~b,...   history quotes: per name the
//     catalogue's indicator (globaldata/NecessaryData/MOD_INDICATOR_N, INDICATORCODE): rows (code, date, value) of
//     its DATASOURCEENGNAME table (first column the code, first date column the date) and FIELDNAME, dates a..b;
//     AdjustFlag changes nothing (the made-up quotes have no adjusted prices).
//   $-rpt / $name=FinancialBatchReport / ...          statement items by security and report date: see FinancialReports.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using LanraVel;
using Newtonsoft.Json.Linq;
using ZenraBex;

namespace EmSocketClient.StandIn
{
    internal static class TextCommands
    {
        // ZenraBex wire values (DataFormat, StatusCode, CompressType of ZenraBex.DataHeader).
        private const byte FormatFunction = 1, FormatReport = 2, FormatReports = 3, FormatText = 7;
        private const byte StatusCommandError = 119, StatusCommandParamError = 120;
        private const byte CompressNone = 0, CompressGzip = 2;

        /// <summary>Request = 8-byte header (size, format, status, compression, 0) + command text; reply in the same framing.</summary>
        public static byte[] AnswerBinary(byte[] request)
        {
            string command;
            using (BinaryReader br = new BinaryReader(new MemoryStream(request)))
            {
                int size = br.ReadInt32();
                br.ReadByte();
                br.ReadByte();
                byte compress = br.ReadByte();
                br.ReadByte();
                byte[] body = br.ReadBytes(size);
                if (compress == CompressGzip)
                    body = Gunzip(body);
                else if (compress != CompressNone)
                    return Framed(FormatText, StatusCommandError, ErrorText("不支持的压缩方式: " + compress));
                command = Encoding.UTF8.GetString(body);
            }
            try
            {
                string[] parts = command.Split(new[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length > 1)
                {
                    using (MemoryStream ms = new MemoryStream())
                    using (BinaryWriter bw = new BinaryWriter(ms))
                    {
                        bw.Write(parts.Length);
                        foreach (string part in parts)
                        {
                            byte[] one = Framed(FormatReport, 0, Report(Parse(part, "rpt")));
                            bw.Write(one.Length);
                            bw.Write(one);
                        }
                        bw.Flush();
                        return Framed(FormatReports, 0, ms.ToArray());
                    }
                }
                Dictionary<string, string> args = Parse(command, null);
                return args["verb"] == "fun" ? Framed(FormatFunction, 0, Function(args)) : Framed(FormatReport, 0, Report(args));
            }
            catch (StandInException ex)
            {
                byte status = ex.Code == EmErrorType.TcpRequestIllegal ? StatusCommandError : StatusCommandParamError;
                return Framed(FormatText, status, ErrorText(ex.Message));
            }
        }

        /// <summary>$secucode values that stand for every stock, fund or bond.</summary>
        private static readonly string[] AllSecurities = { "ALLS", "ALLF", "ALLB" };

        /// <summary>"$-fun" request: one table per name in $name, restricted to $secucode and to k=v of the other lines.</summary>
        public static List<DataTable> AnswerIndicators(string command)
        {
            string[] lines = command.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            if (lines.Length > 0 && lines[0].Trim().Equals("$-rpt", StringComparison.OrdinalIgnoreCase))
                return FinancialReports.Answer(lines);
            bool quote = lines.Length > 0 && lines[0].Trim().Equals("$-quote", StringComparison.OrdinalIgnoreCase);
            if (lines.Length == 0 || !quote && !lines[0].Trim().Equals("$-fun", StringComparison.OrdinalIgnoreCase))
                throw new StandInException(EmErrorType.TcpRequestIllegal, "不支持的指标命令: " + (lines.Length == 0 ? "" : lines[0]));
            string[] names = new string[0], codes = null;
            Dictionary<string, string> pairs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            List<Dictionary<string, string>> perTable = new List<Dictionary<string, string>>();
            foreach (string raw in lines.Skip(1))
            {
                string line = raw.Trim().TrimStart('$');
                string rest = line.Substring(line.IndexOf('=') + 1);
                if (line.StartsWith("name=", StringComparison.OrdinalIgnoreCase))
                    names = rest.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToArray();
                else if (line.StartsWith("secucode=", StringComparison.OrdinalIgnoreCase) && line.IndexOf("TableName=", StringComparison.OrdinalIgnoreCase) < 0)
                    codes = rest.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToArray();
                else
                {
                    Dictionary<string, string> lineArgs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    string last = null;
                    foreach (string pair in line.Split(','))
                    {
                        int eq = pair.IndexOf('=');
                        if (eq > 0)
                            lineArgs[last = pair.Substring(0, eq).Trim().TrimStart('$')] = pair.Substring(eq + 1).Trim();
                        else if (last != null && pair.Trim().Length > 0)
                            lineArgs[last] += "," + pair.Trim(); // a list value: k=v1,v2
                    }
                    if (lineArgs.ContainsKey("TableName"))
                        perTable.Add(lineArgs);
                    else
                        foreach (KeyValuePair<string, string> a in lineArgs)
                            pairs[a.Key] = a.Value;
                }
            }
            if (codes != null && codes.Length == 1 && AllSecurities.Contains(codes[0].ToUpperInvariant()))
                codes = null;
            if (perTable.Count > 0 && perTable.Count != names.Length)
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "指标命令的TableName行数与$name的指标数不符");
            List<DataTable> result = new List<DataTable>();
            for (int i = 0; i < names.Length; i++)
            {
                Dictionary<string, string> args = new Dictionary<string, string>(pairs, StringComparer.OrdinalIgnoreCase);
                if (perTable.Count > 0)
                    foreach (KeyValuePair<string, string> a in perTable[i])
                        args[a.Key] = a.Value;
                if (quote)
                {
                    result.Add(QuoteRows(names[i], codes, args));
                    continue;
                }
                if (names[i] == ValuationBands.Indicator)
                {
                    result.Add(ValuationBands.Answer(args));
                    continue;
                }
                if (names[i] == QuoteChartBars.Indicator)
                {
                    result.Add(QuoteChartBars.Answer(args));
                    continue;
                }
                DataTable table = StubData.LoadTable(names[i]);
                // 最新一期 (MRQ) names no date: each security's latest row up to today
                string mrq = args.Where(a => a.Value == LatestPhase && table.Columns.Contains(a.Key)).Select(a => a.Key).FirstOrDefault();
                if (mrq != null)
                    table = LatestRows(table, mrq);
                List<Expression> filters = Filters(table, mrq == null ? args : args.Where(a => a.Key != mrq).ToDictionary(a => a.Key, a => a.Value, StringComparer.OrdinalIgnoreCase));
                if (codes != null && table.Columns.Contains("SECUCODE"))
                    filters.Add(Expression.In("SECUCODE", WithMarket(table, codes)));
                // the reply holds the code and the values: a column the request fixes by k=v is a parameter, not answered
                string[] answered = table.Columns.Cast<DataColumn>().Where(c => c.Ordinal == 0 || !args.ContainsKey(c.ColumnName)).Select(c => c.ColumnName).ToArray();
                int total;
                DataTable rows = TableQuery.Run(table, answered, filters, null, 0, 0, out total);
                if (perTable.Count > 0)
                    rows.TableName = perTable[i]["TableName"];
                result.Add(rows);
            }
            return result;
        }

        private const string LatestPhase = "LordeRex.TimeParameter.GetLatestPhase";

        /// <summary>Per security (the first column) its row of the latest date in dateColumn up to today.</summary>
        private static DataTable LatestRows(DataTable table, string dateColumn)
        {
            DataTable latest = table.Clone();
            Func<DataRow, DateTime> date = r => r[dateColumn] is DateTime ? (DateTime)r[dateColumn] : StubData.ParseDate(Convert.ToString(r[dateColumn], CultureInfo.InvariantCulture));
            foreach (IGrouping<object, DataRow> rows in table.Rows.Cast<DataRow>().Where(r => r[dateColumn] != DBNull.Value && date(r) <= DateTime.Today).GroupBy(r => r[0]))
                latest.ImportRow(rows.OrderBy(date).Last());
            return latest;
        }

        /// <summary>The codes, and for a code without market suffix (600901) the table's codes of that security (600901.SH).</summary>
        private static string[] WithMarket(DataTable table, string[] codes)
        {
            HashSet<string> bare = new HashSet<string>(codes.Where(c => c.IndexOf('.') < 0), StringComparer.OrdinalIgnoreCase);
            return codes.Concat(table.Rows.Cast<DataRow>().Select(r => Convert.ToString(r["SECUCODE"]))
                .Where(c => c.IndexOf('.') > 0 && bare.Contains(c.Substring(0, c.IndexOf('.'))))).Distinct().ToArray();
        }

        /// <summary>"$-quote" table of one catalogue indicator: (code, date, value) rows of its source table, answered under TableName.</summary>
        private static DataTable QuoteRows(string indicator, string[] codes, Dictionary<string, string> args)
        {
            JToken ind = JObject.Parse(File.ReadAllText(StubData.PathOf("globaldata", "NecessaryData", "MOD_INDICATOR_N")))["MOD_INDICATOR_N"]
                .FirstOrDefault(r => string.Equals((string)r["INDICATORCODE"], indicator, StringComparison.OrdinalIgnoreCase));
            if (ind == null)
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "指标不存在: " + indicator);
            DataTable table = StubData.LoadTable((string)ind["DATASOURCEENGNAME"]);
            string code = table.Columns[0].ColumnName, date = table.Columns.Cast<DataColumn>().First(c => c.DataType == typeof(DateTime)).ColumnName;
            List<Expression> filters = new List<Expression>();
            if (codes != null)
                filters.Add(Expression.In(code, codes));
            string range;
            if (args.TryGetValue("TradeDate", out range))
            {
                filters.Add(Expression.Ge(date, range.Split('~')[0]));
                filters.Add(Expression.Le(date, range.Split('~').Last()));
            }
            int total;
            DataTable rows = TableQuery.Run(table, new[] { code, date, TableQuery.Column(table, (string)ind["FIELDNAME"]).ColumnName }, filters, null, 0, 0, out total);
            rows.TableName = args.ContainsKey("TableName") ? args["TableName"] : indicator;
            return rows;
        }

        /// <summary>verb, name, columns and the k=v arguments of one command.</summary>
        private static Dictionary<string, string> Parse(string command, string requiredVerb)
        {
            string[] tokens = command.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            Dictionary<string, string> args = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string verb = tokens.Length == 0 ? "" : tokens[0].ToLowerInvariant();
            if ((verb != "rpt" && verb != "fun") || (requiredVerb != null && verb != requiredVerb))
                throw new StandInException(EmErrorType.TcpRequestIllegal, "不支持的命令: " + command.Trim());
            args["verb"] = verb;
            foreach (string token in tokens.Skip(1))
            {
                int eq = token.IndexOf('=');
                if (eq > 0)
                    args[token.Substring(0, eq)] = token.Substring(eq + 1);
            }
            if (!args.ContainsKey("name"))
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "命令缺少name: " + command.Trim());
            return args;
        }

        private static List<Expression> Filters(DataTable table, Dictionary<string, string> args)
        {
            List<Expression> filters = new List<Expression>();
            foreach (KeyValuePair<string, string> a in args)
            {
                if (a.Key == "verb" || a.Key.Equals("name", StringComparison.OrdinalIgnoreCase) || a.Key.Equals("columns", StringComparison.OrdinalIgnoreCase))
                    continue;
                if (table.Columns.Contains(a.Key))
                {
                    string[] values = a.Value.Split(',');
                    filters.Add(values.Length > 1 ? Expression.In(table.Columns[a.Key].ColumnName, values) : Expression.Eq(table.Columns[a.Key].ColumnName, a.Value));
                }
                else if (a.Key.StartsWith("start", StringComparison.OrdinalIgnoreCase) && table.Columns.Contains(a.Key.Substring(5)))
                    filters.Add(Expression.Ge(table.Columns[a.Key.Substring(5)].ColumnName, a.Value));
                else if (a.Key.StartsWith("end", StringComparison.OrdinalIgnoreCase) && table.Columns.Contains(a.Key.Substring(3)))
                    filters.Add(Expression.Le(table.Columns[a.Key.Substring(3)].ColumnName, a.Value));
            }
            return filters;
        }

        /// <summary>Report body (version 1): version, Int32 row count, column type codes ended by Stop, rows.</summary>
        private static byte[] Report(Dictionary<string, string> args)
        {
            string date;
            args.TryGetValue("date", out date);
            DataTable table = IndexService.Serves(args) ? IndexService.Report(args) : BondServer.Serves(args) ? BondServer.Report(args) : BondAnalysis.Serves(args) ? BondAnalysis.Report(args) : CurveServer.Serves(args) ? CurveServer.Report(args) : StubData.LoadTable(args["name"]);
            string columns;
            string[] fields = args.TryGetValue("columns", out columns) ? columns.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries) : null;
            int total;
            DataTable rows = ReportTrailers.Append(args["name"], TableQuery.Run(table, fields, Filters(table, args), null, 0, 0, out total), date);
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter bw = new BinaryWriter(ms))
            {
                bw.Write((byte)1);
                bw.Write(rows.Rows.Count);
                if (rows.Rows.Count > 0)
                {
                    DataType[] types = rows.Columns.Cast<DataColumn>().Select(c => CodeOf(c.DataType)).ToArray();
                    foreach (DataType t in types)
                        bw.Write((byte)t);
                    bw.Write((byte)DataType.Stop);
                    foreach (DataRow row in rows.Rows)
                        for (int i = 0; i < types.Length; i++)
                            WriteValue(bw, types[i], row[i]);
                }
                bw.Flush();
                return ms.ToArray();
            }
        }

        /// <summary>Indicator body (version 1): version, Int32 value count, type code, a spare byte, values.</summary>
        private static byte[] Function(Dictionary<string, string> args)
        {
            if (IndexService.Serves(args))
                return IndexService.Function(args);
            DataType blockType;
            List<object> blockValues;
            if (BlockFunctions.TryAnswer(args, out blockType, out blockValues) || BondServer.TryFunction(args, out blockType, out blockValues))
                return Values(blockType, blockValues);
            DataTable functions = StubData.ReadCsv(StubData.PathOf("functions.csv"), "functions");
            DataRow f = functions.Rows.Cast<DataRow>().FirstOrDefault(r => string.Equals((string)r["NAME"], args["name"], StringComparison.OrdinalIgnoreCase));
            if (f == null)
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "函数不存在: " + args["name"]);
            DataTable table = StubData.LoadTable((string)f["TABLE"]);
            DataColumn column = TableQuery.Column(table, (string)f["COLUMN"]);
            int total;
            List<object> values = TableQuery.Run(table, new[] { column.ColumnName }, Filters(table, args), null, 0, 0, out total)
                .Rows.Cast<DataRow>().Select(r => r[0]).Where(v => v != DBNull.Value).ToList();
            DataType type = CodeOf(column.DataType);
            string agg = ((string)f["AGG"]).ToLowerInvariant();
            switch (agg)
            {
                case "list": break;
                case "first": values = values.Take(1).ToList(); break;
                case "last": values = values.Skip(Math.Max(0, values.Count - 1)).ToList(); break;
                case "max": values = values.Count == 0 ? values : new List<object> { values.Max() }; break;
                case "min": values = values.Count == 0 ? values : new List<object> { values.Min() }; break;
                case "count": values = new List<object> { values.Count }; type = DataType.Int; break;
                case "sum": values = new List<object> { values.Sum(v => Convert.ToDouble(v)) }; type = DataType.Double; break;
                case "avg": values = values.Count == 0 ? values : new List<object> { values.Average(v => Convert.ToDouble(v)) }; type = DataType.Double; break;
                default: throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "未知的函数计算: " + agg);
            }
            return Values(type, values);
        }

        private static byte[] Values(DataType type, List<object> values)
        {
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter bw = new BinaryWriter(ms))
            {
                bw.Write((byte)1);
                bw.Write(values.Count);
                if (values.Count > 0)
                {
                    bw.Write((byte)type);
                    bw.Write((byte)0);
                    foreach (object v in values)
                        WriteValue(bw, type, v);
                }
                bw.Flush();
                return ms.ToArray();
            }
        }

        private static DataType CodeOf(Type type)
        {
            if (type == typeof(int)) return DataType.Int;
            if (type == typeof(long)) return DataType.Long;
            if (type == typeof(double)) return DataType.Double;
            if (type == typeof(float)) return DataType.Float;
            if (type == typeof(bool)) return DataType.Bool;
            if (type == typeof(DateTime)) return DataType.UshortDate;
            return DataType.String;
        }

        /// <summary>ZenraBex value encoding; null is the type's MaxValue (strings: empty).</summary>
        private static void WriteValue(BinaryWriter bw, DataType type, object v)
        {
            bool isNull = v == null || v == DBNull.Value;
            switch (type)
            {
                case DataType.Int: bw.Write(isNull ? int.MaxValue : Convert.ToInt32(v)); break;
                case DataType.Long: bw.Write(isNull ? long.MaxValue : Convert.ToInt64(v)); break;
                case DataType.Double: bw.Write(isNull ? double.MaxValue : Convert.ToDouble(v)); break;
                case DataType.Float: bw.Write(isNull ? float.MaxValue : Convert.ToSingle(v)); break;
                case DataType.Bool: bw.Write(!isNull && (bool)v); break;
                case DataType.UshortDate: bw.Write(isNull ? ushort.MaxValue : (ushort)((DateTime)v).ToOADate()); break;
                default:
                    byte[] text = Encoding.UTF8.GetBytes(isNull ? "" : Convert.ToString(v, CultureInfo.InvariantCulture));
                    bw.Write(text.Length);
                    bw.Write(text);
                    break;
            }
        }

        private static byte[] Framed(byte format, byte status, byte[] body)
        {
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter bw = new BinaryWriter(ms))
            {
                bw.Write(body.Length);
                bw.Write(format);
                bw.Write(status);
                bw.Write(CompressNone);
                bw.Write((byte)0);
                bw.Write(body);
                bw.Flush();
                return ms.ToArray();
            }
        }

        private static byte[] ErrorText(string message)
        {
            byte[] text = Encoding.UTF8.GetBytes(message);
            byte[] body = new byte[text.Length + 4];
            BitConverter.GetBytes(text.Length).CopyTo(body, 0);
            text.CopyTo(body, 4);
            return body;
        }

        private static byte[] Gunzip(byte[] data)
        {
            using (GZipStream zip = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
            using (MemoryStream ms = new MemoryStream())
            {
                zip.CopyTo(ms);
                return ms.ToArray();
            }
        }
    }
}

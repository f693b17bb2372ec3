// Stand-in for the product's data-server transport (EmSocketClient), which cannot be had here.
// The made-up server data: one CSV file per table under <data>/tables, typed header "NAME:type".
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;

namespace EmSocketClient.StandIn
{
    internal static class StubData
    {
        /// <summary>Environment variable that points the stand-in at another data folder.</summary>
        public const string DataDirVariable = "EM_STUB_DATA";

        /// <summary>EM_STUB_DATA when set, else the stubdata folder beside this assembly (its original place, not a shadow copy).</summary>
        public static string DataDir
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable(DataDirVariable);
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Path.GetDirectoryName(new Uri(typeof(StubData).Assembly.CodeBase).LocalPath), "stubdata");
                return dir;
            }
        }

        public static string PathOf(params string[] parts)
        {
            string path = DataDir;
            foreach (string part in parts)
                path = Path.Combine(path, part);
            return path;
        }

        /// <summary>Reads table name from tables/name.csv; an unknown or ill-formed name is a request error.</summary>
        public static DataTable LoadTable(string name)
        {
            if (string.IsNullOrEmpty(name) || name.IndexOfAny(new[] { '/', '\\', ':' }) >= 0 || name.Contains(".."))
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "数据源名称无效: " + name);
            string file = PathOf("tables", name + ".csv");
            if (!File.Exists(file))
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "数据源不存在: " + name);
            return ReadCsv(file, name);
        }

        public static bool TableExists(string name)
        {
            return !string.IsNullOrEmpty(name) && name.IndexOfAny(new[] { '/', '\\', ':' }) < 0 && !name.Contains("..")
                && File.Exists(PathOf("tables", name + ".csv"));
        }

        /// <summary>CSV with a header of NAME[:type] (string, int, long, double, date, bool); empty cells are null.</summary>
        public static DataTable ReadCsv(string file, string tableName)
        {
            DataTable table = new DataTable(tableName);
            using (StreamReader reader = new StreamReader(file, Encoding.UTF8))
            {
                List<string> header = ReadRecord(reader);
                if (header == null)
                    return table;
                foreach (string cell in header)
                {
                    string[] nameType = cell.Split(':');
                    table.Columns.Add(nameType[0].Trim(), TypeOf(nameType.Length > 1 ? nameType[1].Trim() : "string"));
                }
                List<string> record;
                while ((record = ReadRecord(reader)) != null)
                {
                    if (record.Count == 1 && record[0].Length == 0)
                        continue;
                    DataRow row = table.NewRow();
                    for (int i = 0; i < table.Columns.Count && i < record.Count; i++)
                    {
                        if (record[i].Length > 0)
                            row[i] = Parse(record[i], table.Columns[i].DataType);
                    }
                    table.Rows.Add(row);
                }
            }
            return table;
        }

        private static Type TypeOf(string name)
        {
            switch (name.ToLowerInvariant())
            {
                case "int": return typeof(int);
                case "long": return typeof(long);
                case "double": return typeof(double);
                case "date": return typeof(DateTime);
                case "bool": return typeof(bool);
                default: return typeof(string);
            }
        }

        public static object Parse(string text, Type type)
        {
            if (type == typeof(DateTime))
                return ParseDate(text);
            if (type == typeof(bool))
                return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        /// <summary>Dates as yyyy-MM-dd[ HH:mm:ss] or yyyyMMdd.</summary>
        public static DateTime ParseDate(string text)
        {
            DateTime value;
            if (DateTime.TryParseExact(text, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
                return value;
            return DateTime.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>One CSV record (quoted fields may hold commas, quotes and line breaks); null at the end.</summary>
        private static List<string> ReadRecord(TextReader reader)
        {
            int c = reader.Read();
            if (c < 0)
                return null;
            List<string> cells = new List<string>();
            StringBuilder cell = new StringBuilder();
            bool quoted = false;
            for (; c >= 0; c = reader.Read())
            {
                char ch = (char)c;
                if (quoted)
                {
                    if (ch == '"')
                    {
                        if (reader.Peek() == '"') { reader.Read(); cell.Append('"'); }
                        else quoted = false;
                    }
                    else cell.Append(ch);
                }
                else if (ch == '"') quoted = true;
                else if (ch == ',') { cells.Add(cell.ToString()); cell.Clear(); }
                else if (ch == '\n') break;
                else if (ch != '\r') cell.Append(ch);
            }
            cells.Add(cell.ToString());
            return cells;
        }
    }
}

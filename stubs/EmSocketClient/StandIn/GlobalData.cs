// Stand-in for the product's data-server transport (EmSocketClient), which cannot be had here.
// The global data service (ClientGlobal): the package of global data files that the data host
// downloads into data\sdata, computed from the stand-in's tables and globaldata/*.csv:
//   newest.txt                                version (a checksum of the source files)
//   NecessaryData/BLK_BLOCKTREE               block tree, one "id$name$parent$order$$category$0$source}" per block
//   StockBlockDataCombine/BlockDetailTotal    members "id}code$name$quote code$type code}...~" of the blocks with source 1
//                                             (quote code as below, 0 if none; type code: the first KeySprite type holding it, 0 if none),
//   StockBlockDataCombine/BlockDetailTotalIndex  "id$start$length}" per block (character positions)
//   StockBlockData/<id>                       members of the blocks with source 0
//   KeySprite/type                            "category$typecode|count,...}"
//   KeySprite/<typecode>                      securities "code$name$spell$shortcode$user define}": the user
//                                             define is the quote code (quote/securities.csv) the quote page
//                                             loads by (an integer for every kind of security), 0 if none
//   KeySprite/Url                             "code$EM://quoteloader?view=quotestockview&type=trend&code=<quote code>}"
//   NecessaryData/<file>                      the files of globaldata/NecessaryData as they are
// A block's or type's members are the first two columns (code, name) of the rows of TABLE that
// match FILTER ("COL=v;COL=v1|v2": every column given, any of the values). The subscription
// ("user,1,version,2|3") and the heartbeats are answered by a push (data type 2, first byte 1)
// while the subscriber's version is not the current one.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace EmSocketClient.StandIn
{
    internal static class GlobalData
    {
        /// <summary>Push data type of the global data state (the host reads data type 2).</summary>
        public const EmDataType StateDataType = (EmDataType)2;
        /// <summary>State byte: a new package is ready.</summary>
        public const byte NewPackage = 1;

        private static readonly object Lock = new object();
        private static string notifiedVersion;

        /// <summary>Checksum of the files the package is computed from.</summary>
        public static string Version
        {
            get
            {
                using (MD5 md5 = MD5.Create())
                {
                    List<string> files = Directory.GetFiles(StubData.PathOf("globaldata"), "*.csv").OrderBy(f => f, StringComparer.Ordinal).ToList();
                    files.AddRange(SourceTables().Select(t => StubData.PathOf("tables", t + ".csv")));
                    files.AddRange(NecessaryFiles());
                    files.Add(StubData.PathOf("quote", "securities.csv"));
                    byte[] all = files.SelectMany(f => Encoding.UTF8.GetBytes(Path.GetFileName(f)).Concat(File.ReadAllBytes(f))).ToArray();
                    int version = BitConverter.ToInt32(md5.ComputeHash(all), 0) & 0x7FFFFFFF;
                    return Math.Max(version, 1).ToString();
                }
            }
        }

        /// <summary>
        /// One-way message to ClientGlobal: a subscription "user,1,version,2|3" (text or UTF-8 bytes)
        /// or a heartbeat. Answered by a new-package push when the subscriber's version (or the last
        /// one pushed) is not the current one; otherwise nothing.
        /// </summary>
        public static Reply Subscribe(object request)
        {
            string text = request as string ?? (request is byte[] ? Encoding.UTF8.GetString((byte[])request) : null);
            if (text == null)
                return null;
            string current = Version;
            lock (Lock)
            {
                string[] fields = text.Split(',');
                // The host sends its version file's text as it is (with the line end).
                string known = fields.Length >= 4 ? fields[2].Trim() : notifiedVersion;
                if (known == null || known == current)
                {
                    notifiedVersion = known;
                    return null;
                }
                notifiedVersion = current;
            }
            return Reply.Of(StateDataType, new[] { NewPackage });
        }

        /// <summary>The package for version; null when that is not the current version.</summary>
        public static byte[] Package(string version)
        {
            string current = Version;
            if (version != current)
                return null;
            using (MemoryStream ms = new MemoryStream())
            {
                using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                {
                    Add(zip, "newest.txt", current);
                    AddBlocks(zip);
                    AddKeySprite(zip);
                    foreach (string file in NecessaryFiles())
                        Add(zip, "NecessaryData/" + Path.GetFileName(file), File.ReadAllText(file));
                }
                return ms.ToArray();
            }
        }

        private static void AddBlocks(ZipArchive zip)
        {
            DataTable blocks = StubData.ReadCsv(StubData.PathOf("globaldata", "blocks.csv"), "blocks");
            StringBuilder tree = new StringBuilder(), total = new StringBuilder(), index = new StringBuilder();
            int order = 0;
            // 成分记录 "代码$名称$发行代码$类型}" (TorroVan Utility.SplitBlockElement): 发行代码 = 行情代码, 类型 = 证券助手收录它的类型
            Dictionary<string, string> quoteCodes = QuoteCodes(), types = new Dictionary<string, string>();
            foreach (DataRow type in StubData.ReadCsv(StubData.PathOf("globaldata", "keysprite.csv"), "keysprite").Rows)
                foreach (string[] s in Members(Field(type, "TABLE"), Field(type, "FILTER")).Where(s => !types.ContainsKey(s[0])))
                    types[s[0]] = Field(type, "TYPECODE");
            foreach (DataRow block in blocks.Rows)
            {
                string id = Field(block, "BLOCKID"), source = Field(block, "SOURCE");
                tree.AppendFormat("{0}${1}${2}${3}$${4}$0${5}}}", id, Field(block, "NAME"), Field(block, "PARENTID"), ++order, Field(block, "CATEGORY"), source);
                if (Field(block, "TABLE").Length == 0)
                    continue;
                string members = string.Concat(Members(Field(block, "TABLE"), Field(block, "FILTER")).Select(m => m[0] + "$" + m[1] + "$" + (quoteCodes.ContainsKey(m[0]) ? quoteCodes[m[0]] : "0") + "$" + (types.ContainsKey(m[0]) ? types[m[0]] : "0") + "}"));
                if (source == "0")
                {
                    Add(zip, "StockBlockData/" + id, members);
                    continue;
                }
                int start = total.Length;
                total.Append(id).Append('}').Append(members).Append('~');
                index.AppendFormat("{0}${1}${2}}}", id, start, total.Length - start);
            }
            Add(zip, "NecessaryData/BLK_BLOCKTREE", tree.ToString());
            Add(zip, "StockBlockDataCombine/BlockDetailTotal", total.ToString());
            Add(zip, "StockBlockDataCombine/BlockDetailTotalIndex", index.ToString());
        }

        private static void AddKeySprite(ZipArchive zip)
        {
            DataTable types = StubData.ReadCsv(StubData.PathOf("globaldata", "keysprite.csv"), "keysprite");
            Dictionary<string, string> spells = StubData.ReadCsv(StubData.PathOf("globaldata", "spell.csv"), "spell").Rows.Cast<DataRow>()
                .ToDictionary(r => Field(r, "CODE"), r => Field(r, "SPELL"));
            List<KeyValuePair<string, List<string>>> categories = new List<KeyValuePair<string, List<string>>>();
            StringBuilder urls = new StringBuilder();
            Dictionary<string, string> quoteCodes = QuoteCodes();
            foreach (DataRow type in types.Rows)
            {
                string category = Field(type, "CATEGORY"), code = Field(type, "TYPECODE");
                List<string[]> securities = Members(Field(type, "TABLE"), Field(type, "FILTER"));
                StringBuilder records = new StringBuilder();
                foreach (string[] s in securities)
                {
                    string spell;
                    spells.TryGetValue(s[0], out spell);
                    string quoteCode;
                    quoteCodes.TryGetValue(s[0], out quoteCode);
                    records.AppendFormat("{0}${1}${2}${3}${4}}}", s[0], s[1], spell ?? "", s[0].Split('.')[0], quoteCode ?? "0");
                    urls.AppendFormat("{0}$EM://quoteloader?view=quotestockview&type=trend&code={1}}}", s[0], quoteCode ?? s[0]);
                }
                Add(zip, "KeySprite/" + code, records.ToString());
                int at = categories.FindIndex(c => c.Key == category);
                if (at < 0)
                    categories.Add(new KeyValuePair<string, List<string>>(category, new List<string>()));
                categories.First(c => c.Key == category).Value.Add(code + "|" + securities.Count);
            }
            Add(zip, "KeySprite/type", string.Concat(categories.Select(c => c.Key + "$" + string.Join(",", c.Value) + "}")));
            Add(zip, "KeySprite/Url", urls.ToString());
        }

        /// <summary>emCode -> the quote server's integer code (quote/securities.csv).</summary>
        private static Dictionary<string, string> QuoteCodes()
        {
            return StubData.ReadCsv(StubData.PathOf("quote", "securities.csv"), "securities").Rows.Cast<DataRow>()
                .ToDictionary(r => Field(r, "emCode"), r => Field(r, "code"));
        }

        /// <summary>Code and name of the rows of table matching filter.</summary>
        private static List<string[]> Members(string table, string filter)
        {
            DataTable rows = StubData.LoadTable(table);
            List<KeyValuePair<string, string[]>> conditions = new List<KeyValuePair<string, string[]>>();
            foreach (string condition in filter.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = condition.IndexOf('=');
                if (eq <= 0 || !rows.Columns.Contains(condition.Substring(0, eq)))
                    throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "全局数据的筛选条件无效: " + condition);
                conditions.Add(new KeyValuePair<string, string[]>(condition.Substring(0, eq), condition.Substring(eq + 1).Split('|')));
            }
            return rows.Rows.Cast<DataRow>()
                .Where(r => conditions.All(c => c.Value.Contains(Convert.ToString(r[c.Key]))))
                .Select(r => new[] { Convert.ToString(r[0]), Convert.ToString(r[1]) })
                .ToList();
        }

        private static IEnumerable<string> SourceTables()
        {
            return new[] { "blocks.csv", "keysprite.csv" }
                .SelectMany(f => StubData.ReadCsv(StubData.PathOf("globaldata", f), f).Rows.Cast<DataRow>().Select(r => Field(r, "TABLE")))
                .Where(t => t.Length > 0).Distinct().OrderBy(t => t, StringComparer.Ordinal);
        }

        private static string Field(DataRow row, string column)
        {
            return Convert.ToString(row[column]);
        }

        /// <summary>Files shipped as they are in NecessaryData (globaldata/NecessaryData: catalogues, the index tree).</summary>
        private static IEnumerable<string> NecessaryFiles()
        {
            string dir = StubData.PathOf("globaldata", "NecessaryData");
            return Directory.Exists(dir) ? Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal) : Enumerable.Empty<string>();
        }

        private static void Add(ZipArchive zip, string name, string text)
        {
            using (StreamWriter writer = new StreamWriter(zip.CreateEntry(name).Open(), new UTF8Encoding(false)))
                writer.Write(text);
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DraviNix
{
    /// <summary>
    /// 键盘精灵的证券索引(data\sdata\KeySprite\)。
    /// 类别文件type：每个分类一条 "分类名$类别代码|个数,类别代码|个数}"；检索时EMGSetSecuOrder设的类别在先，其次按类别文件的先后；
    /// 以类别代码为名的数据文件(如"1"，菜单为"999")：每只证券一条 "代码$名称$拼音简称$短代码$自定义}"。
    /// 查询结果每条 "代码$名称$拼音简称$短代码$自定义$类别代码}"。
    /// </summary>
    public static partial class EMGData
    {
        /// <summary>一次检索最多返回的条数</summary>
        public const int MAX_FIND_SECU = 20;
        /// <summary>检索结果的最大长度(调用方的缓冲区为4096)</summary>
        private const int MAX_FIND_LENGTH = 4000;

        /// <summary>类别代码 → 该类证券(文件中的顺序)</summary>
        private static Dictionary<string, List<string[]>> secuByType = new Dictionary<string, List<string[]>>();
        /// <summary>已加载的类别代码(加载顺序)</summary>
        private static List<string> secuTypes = new List<string>();
        /// <summary>检索时优先的类别及先后</summary>
        private static List<string> secuOrder = new List<string>();
        /// <summary>类别文件中类别代码的先后</summary>
        private static List<string> secuCategoryOrder = new List<string>();

        /// <summary>加载目录里各类别的数据文件(文件名为类别代码)；目录不存在返回1</summary>
        public static int EMGInitSecu(string filePath)
        {
            if (string.IsNullOrEmpty(filePath) || !Directory.Exists(filePath))
            {
                return 1;
            }
            lock (dataLock)
            {
                secuByType = new Dictionary<string, List<string[]>>();
                secuTypes = new List<string>();
                List<KeyValuePair<long, string>> files = new List<KeyValuePair<long, string>>();
                foreach (string file in Directory.GetFiles(filePath))
                {
                    long type;
                    if (long.TryParse(Path.GetFileName(file), out type))
                    {
                        files.Add(new KeyValuePair<long, string>(type, file));
                    }
                }
                files.Sort(delegate(KeyValuePair<long, string> x, KeyValuePair<long, string> y) { return x.Key.CompareTo(y.Key); });
                foreach (KeyValuePair<long, string> file in files)
                {
                    LoadSecuFile(Path.GetFileName(file.Value), file.Value);
                }
                Log(string.Format("键盘精灵数据加载：{0}个类别", secuTypes.Count));
                return 0;
            }
        }

        public static int EMGUninitSecu()
        {
            lock (dataLock)
            {
                secuByType = new Dictionary<string, List<string[]>>();
                secuTypes = new List<string>();
                secuOrder = new List<string>();
                return 0;
            }
        }

        /// <summary>
        /// 按关键字检索(代码、名称、拼音简称、短代码，不分大小写)：整字段相同在前，其次开头相同，再次包含；
        /// 同等时按类别的先后(SearchTypes)和数据中的顺序。最多MAX_FIND_SECU条
        /// </summary>
        public static int EMGFindSecu(string key, StringBuilder result)
        {
            lock (dataLock)
            {
                key = (key ?? string.Empty).Trim();
                List<KeyValuePair<long, string>> found = new List<KeyValuePair<long, string>>();
                if (key.Length > 0)
                {
                    List<string> types = SearchTypes();
                    for (int t = 0; t < types.Count; t++)
                    {
                        List<string[]> records = secuByType[types[t]];
                        for (int i = 0; i < records.Count; i++)
                        {
                            int quality = MatchQuality(records[i], key);
                            if (quality >= 0)
                            {
                                // 排序键：匹配程度、类别先后、数据中的顺序
                                found.Add(new KeyValuePair<long, string>(((long)quality << 40) | ((long)t << 24) | (long)i, SecuText(records[i], types[t])));
                            }
                        }
                    }
                }
                found.Sort(delegate(KeyValuePair<long, string> x, KeyValuePair<long, string> y) { return x.Key.CompareTo(y.Key); });
                StringBuilder text = new StringBuilder();
                for (int i = 0; i < found.Count && i < MAX_FIND_SECU && text.Length + found[i].Value.Length <= MAX_FIND_LENGTH; i++)
                {
                    text.Append(found[i].Value);
                }
                Output(result, text.ToString());
                return 0;
            }
        }

        /// <summary>按代码查一只证券(完整代码相同优先，其次短代码相同)；查不到结果为空</summary>
        public static int EMGFindOneSecu(string key, StringBuilder result)
        {
            lock (dataLock)
            {
                string text = string.Empty;
                foreach (int field in new int[] { 0, 3 })
                {
                    foreach (string type in SearchTypes())
                    {
                        foreach (string[] record in secuByType[type])
                        {
                            if (string.Equals(record[field], key, StringComparison.OrdinalIgnoreCase))
                            {
                                text = SecuText(record, type);
                                break;
                            }
                        }
                        if (text.Length > 0)
                        {
                            break;
                        }
                    }
                    if (text.Length > 0)
                    {
                        break;
                    }
                }
                Output(result, text);
                return 0;
            }
        }

        /// <summary>检索时优先的类别代码及先后，逗号分隔(未列出的类别排在其后)</summary>
        public static int EMGSetSecuOrder(string order)
        {
            lock (dataLock)
            {
                secuOrder = new List<string>();
                foreach (string type in (order ?? string.Empty).Split(','))
                {
                    if (type.Trim().Length > 0 && !secuOrder.Contains(type.Trim()))
                    {
                        secuOrder.Add(type.Trim());
                    }
                }
                return 0;
            }
        }

        /// <summary>读类别文件；文件不存在返回1，格式不对返回2</summary>
        public static int EMGSetSecuType(string filePath)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                return 1;
            }
            lock (dataLock)
            {
                List<string> order = new List<string>();
                foreach (string record in Records(File.ReadAllText(filePath, Encoding.UTF8)))
                {
                    int index = record.IndexOf(FIELD);
                    if (index <= 0)
                    {
                        return 2;
                    }
                    foreach (string item in record.Substring(index + 1).Split(','))
                    {
                        int bar = item.IndexOf('|');
                        if (bar <= 0)
                        {
                            return 2;
                        }
                        if (!order.Contains(item.Substring(0, bar)))
                        {
                            order.Add(item.Substring(0, bar));
                        }
                    }
                }
                secuCategoryOrder = order;
                return 0;
            }
        }

        /// <summary>加载(替换)一个类别的数据文件；文件不存在返回1</summary>
        public static int EMGLoadSpecifyTypeSecu(int type, string fileContent)
        {
            if (string.IsNullOrEmpty(fileContent) || !File.Exists(fileContent))
            {
                return 1;
            }
            lock (dataLock)
            {
                LoadSecuFile(type.ToString(), fileContent);
                return 0;
            }
        }

        /// <summary>登记一个类别(没有数据时为空类别)，使其可被检索</summary>
        public static int EMGInsertSecuSpecifyType(string type, string sameFunctionType)
        {
            if (string.IsNullOrEmpty(type))
            {
                return 1;
            }
            lock (dataLock)
            {
                if (!secuByType.ContainsKey(type))
                {
                    secuByType.Add(type, new List<string[]>());
                    secuTypes.Add(type);
                }
                return 0;
            }
        }

        /// <summary>证券更名 "代码~名称$拼音简称}..."：改名称(和拼音简称)</summary>
        public static int EMGUpdateSecuAsstInfo(string content)
        {
            lock (dataLock)
            {
                foreach (string rename in Records(content))
                {
                    int index = rename.IndexOf('~');
                    if (index <= 0)
                    {
                        return 1;
                    }
                    string code = rename.Substring(0, index);
                    string[] names = rename.Substring(index + 1).Split(FIELD);
                    foreach (List<string[]> records in secuByType.Values)
                    {
                        foreach (string[] record in records)
                        {
                            if (string.Equals(record[0], code, StringComparison.OrdinalIgnoreCase) || string.Equals(record[3], code, StringComparison.OrdinalIgnoreCase))
                            {
                                record[1] = names[0];
                                if (names.Length > 1 && names[1].Length > 0)
                                {
                                    record[2] = names[1];
                                }
                            }
                        }
                    }
                }
                return 0;
            }
        }

        /// <summary>证券：完整代码、短代码或去掉市场后缀的代码相同；查不到为null</summary>
        private static string[] FindSecuRecord(string code)
        {
            lock (dataLock)
            {
                foreach (string type in secuTypes)
                {
                    foreach (string[] record in secuByType[type])
                    {
                        if (string.Equals(record[0], code, StringComparison.OrdinalIgnoreCase) || string.Equals(record[3], code, StringComparison.OrdinalIgnoreCase)
                            || string.Equals(ShortCode(record[0]), code, StringComparison.OrdinalIgnoreCase))
                        {
                            return record;
                        }
                    }
                }
                return null;
            }
        }

        private static void LoadSecuFile(string type, string file)
        {
            List<string[]> records = new List<string[]>();
            foreach (string record in Records(File.ReadAllText(file, Encoding.UTF8)))
            {
                string line = record.Trim('\r', '\n');
                string[] fields = line.Split(FIELD);
                if (fields[0].Length == 0)
                {
                    continue;
                }
                string[] secu = new string[5];
                for (int i = 0; i < secu.Length; i++)
                {
                    secu[i] = i < fields.Length ? fields[i] : string.Empty;
                }
                records.Add(secu);
            }
            secuByType[type] = records;
            if (!secuTypes.Contains(type))
            {
                secuTypes.Add(type);
            }
        }

        /// <summary>检索的类别及先后：设置的顺序中的在先，其次类别文件中的，再次其余已加载的</summary>
        private static List<string> SearchTypes()
        {
            List<string> types = new List<string>();
            foreach (List<string> order in new List<string>[] { secuOrder, secuCategoryOrder, secuTypes })
            {
                foreach (string type in order)
                {
                    if (secuByType.ContainsKey(type) && !types.Contains(type))
                    {
                        types.Add(type);
                    }
                }
            }
            return types;
        }

        /// <summary>0 某字段与关键字相同，1 某字段以关键字开头，2 某字段包含关键字，-1 不匹配</summary>
        private static int MatchQuality(string[] record, string key)
        {
            int quality = -1;
            for (int field = 0; field < 4; field++)
            {
                string value = record[field];
                int index = value.IndexOf(key, StringComparison.OrdinalIgnoreCase);
                if (index < 0)
                {
                    continue;
                }
                int q = value.Length == key.Length ? 0 : (index == 0 ? 1 : 2);
                if (quality < 0 || q < quality)
                {
                    quality = q;
                }
            }
            return quality;
        }

        private static string SecuText(string[] record, string type)
        {
            return string.Join(FIELD.ToString(), record) + FIELD + type + RECORD;
        }
    }
}

// Stand-in for the product's data-server transport (EmSocketClient), which cannot be had here.
// JSON requests of the user-index service (DataQuery.QueryIndex, {"request":...}), answered as JSON text:
//   getQueryList / getQuery / setQuery / setQueryDisplay / setQueryName / setQueryIndex
//       the saved searches (subscriptions) of a user per kind h (H0 web, H1 news, H2 announcements,
//       H3 research reports, H4 laws); id "default" is the last search, not listed.
//   getFavMenu / setFavMenu / setFavRpt / getFavRpt
//       the user's favourites folders and the items collected in them; the first getFavMenu of a
//       user creates the default folder 我的资讯收藏.
//   search   the rows of the kind's table (tables/INFO_*.csv) that match the conditions in "query".
// Saved searches and favourites are kept under <data>/userdata/<cid>/.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using LanraVel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EmSocketClient.StandIn
{
    internal static class IndexRequests
    {
        private static readonly object Lock = new object();
        private const string DefaultFolder = "我的资讯收藏";

        /// <summary>Table searched for each kind.</summary>
        private static readonly Dictionary<string, string> KindTables = new Dictionary<string, string>
        {
            { "H0", "INFO_WEB" }, { "H1", "INFO_NEWS" }, { "H2", "INFO_ANNOUNCEMENT" }, { "H3", "INFO_RESEARCHREPORT" }, { "H4", "INFO_LAWS" }
        };

        public static string Answer(string requestText)
        {
            JObject request;
            try
            {
                request = JObject.Parse(requestText);
            }
            catch (JsonException ex)
            {
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "请求不是JSON: " + ex.Message);
            }
            string name = (string)request["request"];
            string cid = (string)request["cid"];
            if (string.IsNullOrEmpty(cid))
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "缺少用户ID");
            lock (Lock)
            {
                switch (name)
                {
                    case "getQueryList": return GetQueryList(cid, Kind(request), request["display"]);
                    case "getQuery": return GetQuery(cid, Kind(request), (string)request["id"]);
                    case "setQuery": return SetQuery(cid, Kind(request), request);
                    case "setQueryDisplay": return Update(cid, Kind(request), (string)request["id"], q => q["display"] = (bool)request["display"] ? "true" : "false");
                    case "setQueryName": return Update(cid, Kind(request), (string)request["id"], q => q["name"] = (string)request["name"]);
                    case "setQueryIndex": return SetQueryIndex(cid, Kind(request), request["ids"]);
                    case "getFavMenu": return new JObject(new JProperty("records", Favourites(cid)["menus"])).ToString(Formatting.None);
                    case "setFavMenu": return SetFavMenu(cid, request);
                    case "setFavRpt": return SetFavRpt(cid, request);
                    case "getFavRpt": return GetFavRpt(cid, (string)request["menuId"]);
                    case "search": return Search(Kind(request), request["query"]);
                    default:
                        throw new StandInException(EmErrorType.TcpRequestIllegal, "数据服务替身不处理此指标请求: " + name);
                }
            }
        }

        private static string Kind(JObject request)
        {
            string h = (string)request["h"];
            if (h == null || !KindTables.ContainsKey(h))
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "未知的资讯类别: " + h);
            return h;
        }

        #region saved searches
        private static JArray Queries(JObject all, string h)
        {
            JArray list = all[h] as JArray;
            if (list == null)
                all[h] = list = new JArray();
            return list;
        }

        /// <summary>{"records":[{display,id,name}]} in the user's order; display=true lists only the shown ones.</summary>
        private static string GetQueryList(string cid, string h, JToken display)
        {
            bool onlyShown = display != null && display.Type == JTokenType.Boolean && (bool)display;
            JArray records = new JArray();
            foreach (JObject q in Queries(Load(cid, "IndexQueries.json"), h))
            {
                if ((string)q["id"] == "default" || (onlyShown && (string)q["display"] != "true"))
                    continue;
                records.Add(new JObject(new JProperty("display", q["display"]), new JProperty("id", q["id"]), new JProperty("name", q["name"])));
            }
            return new JObject(new JProperty("records", records)).ToString(Formatting.None);
        }

        /// <summary>{"id","name","query"} with the stored query text last; empty when there is no such search.</summary>
        private static string GetQuery(string cid, string h, string id)
        {
            JObject q = Queries(Load(cid, "IndexQueries.json"), h).OfType<JObject>().FirstOrDefault(x => (string)x["id"] == id);
            if (q == null)
                return string.Empty;
            return new JObject(new JProperty("id", q["id"]), new JProperty("name", q["name"]), new JProperty("query", q["query"])).ToString(Formatting.None);
        }

        /// <summary>operate add (new id), update (by id; "default" is created when missing), delete (by id).</summary>
        private static string SetQuery(string cid, string h, JObject request)
        {
            JObject all = Load(cid, "IndexQueries.json");
            JArray list = Queries(all, h);
            string operate = (string)request["operate"];
            string id = (string)request["id"];
            JObject q = list.OfType<JObject>().FirstOrDefault(x => (string)x["id"] == id);
            switch (operate)
            {
                case "add":
                    if (string.IsNullOrEmpty((string)request["name"]))
                        throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "订阅名称不能为空");
                    id = NextId(list.OfType<JObject>().Select(x => (string)x["id"]));
                    q = new JObject(new JProperty("id", id), new JProperty("display", "true"));
                    list.Add(q);
                    break;
                case "update":
                    if (q == null)
                    {
                        if (id != "default")
                            throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "订阅不存在: " + id);
                        q = new JObject(new JProperty("id", id), new JProperty("display", "false"));
                        list.Add(q);
                    }
                    break;
                case "delete":
                    if (q != null)
                        q.Remove();
                    Save(cid, "IndexQueries.json", all);
                    return Result(q == null ? 0 : 1, id);
                default:
                    throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "未知的操作: " + operate);
            }
            q["name"] = (string)request["name"];
            q["query"] = (string)request["query"] ?? string.Empty;
            q["terms"] = (string)request["terms"] ?? string.Empty;
            Save(cid, "IndexQueries.json", all);
            return Result(1, id);
        }

        private static string Update(string cid, string h, string id, Action<JObject> change)
        {
            JObject all = Load(cid, "IndexQueries.json");
            JObject q = Queries(all, h).OfType<JObject>().FirstOrDefault(x => (string)x["id"] == id);
            if (q == null)
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "订阅不存在: " + id);
            change(q);
            Save(cid, "IndexQueries.json", all);
            return Result(1, id);
        }

        /// <summary>The searches named in ids come first in that order; the others keep their order after them.</summary>
        private static string SetQueryIndex(string cid, string h, JToken ids)
        {
            JObject all = Load(cid, "IndexQueries.json");
            List<JObject> list = Queries(all, h).OfType<JObject>().ToList();
            List<string> order = ids == null ? new List<string>() : ids.Select(i => (string)i).ToList();
            List<JObject> sorted = list.Where(q => order.Contains((string)q["id"])).OrderBy(q => order.IndexOf((string)q["id"]))
                .Concat(list.Where(q => !order.Contains((string)q["id"]))).ToList();
            all[h] = new JArray(sorted);
            Save(cid, "IndexQueries.json", all);
            return Result(sorted.Count, null);
        }
        #endregion

        #region favourites
        /// <summary>{"menus":[{id,name}],"items":[{menuId,id,infotype}]}; a user without folders gets the default one.</summary>
        private static JObject Favourites(string cid)
        {
            JObject fav = Load(cid, "Favourites.json");
            if (!(fav["menus"] is JArray) || ((JArray)fav["menus"]).Count == 0)
            {
                fav["menus"] = new JArray(Menu("1", DefaultFolder));
                fav["items"] = new JArray();
                Save(cid, "Favourites.json", fav);
            }
            return fav;
        }

        private static JObject Menu(string id, string name)
        {
            return new JObject(new JProperty("id", id), new JProperty("name", name));
        }

        /// <summary>operate add (a new name), update (rename), delete (the folder and its items); answers the folder.</summary>
        private static string SetFavMenu(string cid, JObject request)
        {
            JObject fav = Favourites(cid);
            JArray menus = (JArray)fav["menus"];
            string operate = (string)request["operate"];
            string id = (string)request["id"];
            string name = ((string)request["name"] ?? string.Empty).Trim();
            JObject menu = menus.OfType<JObject>().FirstOrDefault(m => (string)m["id"] == id);
            switch (operate)
            {
                case "add":
                case "update":
                    if (name.Length == 0)
                        throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "文件夹名称不能为空");
                    if (menus.OfType<JObject>().Any(m => (string)m["name"] == name && (string)m["id"] != id))
                        throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "已存在同名文件夹: " + name);
                    if (operate == "add")
                    {
                        menu = Menu(NextId(menus.OfType<JObject>().Select(m => (string)m["id"])), name);
                        menus.Add(menu);
                    }
                    else
                    {
                        if (menu == null)
                            throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "文件夹不存在: " + id);
                        menu["name"] = name;
                    }
                    break;
                case "delete":
                    if (menu == null)
                        throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "文件夹不存在: " + id);
                    menu.Remove();
                    foreach (JObject item in ((JArray)fav["items"]).OfType<JObject>().Where(i => (string)i["menuId"] == id).ToList())
                        item.Remove();
                    break;
                default:
                    throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "未知的操作: " + operate);
            }
            Save(cid, "Favourites.json", fav);
            return menu.ToString(Formatting.None);
        }

        /// <summary>operate add: the infos into tarMenuId (one already there is skipped); update: from oriMenuId to tarMenuId.
        /// {"result":"n"} counts the items added or moved.</summary>
        private static string SetFavRpt(string cid, JObject request)
        {
            JObject fav = Favourites(cid);
            JArray items = (JArray)fav["items"];
            string operate = (string)request["operate"];
            string target = (string)request["tarMenuId"];
            if (!((JArray)fav["menus"]).OfType<JObject>().Any(m => (string)m["id"] == target))
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "文件夹不存在: " + target);
            int count = 0;
            foreach (JObject info in (request["infos"] as JArray ?? new JArray()).OfType<JObject>())
            {
                string id = (string)info["id"];
                if (items.OfType<JObject>().Any(i => (string)i["menuId"] == target && (string)i["id"] == id))
                    continue;
                if (operate == "add")
                {
                    items.Add(new JObject(new JProperty("menuId", target), new JProperty("id", id), new JProperty("infotype", info["infotype"])));
                    count++;
                }
                else if (operate == "update")
                {
                    JObject item = items.OfType<JObject>().FirstOrDefault(i => (string)i["menuId"] == (string)request["oriMenuId"] && (string)i["id"] == id);
                    if (item != null)
                    {
                        item["menuId"] = target;
                        count++;
                    }
                }
                else
                {
                    throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "未知的操作: " + operate);
                }
            }
            Save(cid, "Favourites.json", fav);
            return Result(count, null);
        }

        /// <summary>{"records":[{id,infotype,title,date}]}: the items of a folder, with the title and date of the collected row.</summary>
        private static string GetFavRpt(string cid, string menuId)
        {
            JArray records = new JArray();
            foreach (JObject item in ((JArray)Favourites(cid)["items"]).OfType<JObject>().Where(i => (string)i["menuId"] == menuId))
            {
                string infotype = (string)item["infotype"];
                DataRow row = null;
                string table;
                if (infotype != null && KindTables.TryGetValue(infotype, out table) && StubData.TableExists(table))
                    row = StubData.LoadTable(table).Rows.Cast<DataRow>().FirstOrDefault(r => Convert.ToString(r["ID"]) == (string)item["id"]);
                records.Add(new JObject(new JProperty("id", item["id"]), new JProperty("infotype", infotype),
                    new JProperty("title", row == null ? string.Empty : Convert.ToString(row["TITLE"])),
                    new JProperty("date", row == null ? string.Empty : Cell(row["PUBLISHDATE"]))));
            }
            return new JObject(new JProperty("records", records)).ToString(Formatting.None);
        }
        #endregion

        #region search
        /// <summary>
        /// The rows of the kind's table matching every condition given (a condition left empty matches all), newest first:
        /// types (TYPE starts with one of them: a type code covers its sub-types), orgs (ORGCODE), authornames (AUTHOR
        /// holds one), securitycodes (SECURITYCODE holds one), industrys (INDUSTRY), concepts (CONCEPT holds one),
        /// ratings / ratingchanges (RATING / RATINGCHANGE), date "start TO end" (PUBLISHDATE), title (in TITLE),
        /// text (in TEXT or TITLE). {"total":n,"records":[{column:value}]} without the TEXT column.
        /// </summary>
        private static string Search(string h, JToken queryToken)
        {
            JObject query = queryToken is JObject ? (JObject)queryToken : JObject.Parse((string)queryToken ?? "{}");
            DataTable table = StubData.LoadTable(KindTables[h]);
            DateTime start = DateTime.MinValue, end = DateTime.MaxValue;
            string date = (string)query["date"];
            if (!string.IsNullOrEmpty(date))
            {
                string[] range = date.Split(new[] { " TO " }, StringSplitOptions.None);
                if (range.Length != 2)
                    throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "日期范围格式错误: " + date);
                start = ParseBound(range[0]);
                end = ParseBound(range[1]);
            }
            IEnumerable<DataRow> rows = table.Rows.Cast<DataRow>().Where(r =>
                Any(query["types"], v => Has(table, r, "TYPE") && Cell(r["TYPE"]).StartsWith(v, StringComparison.Ordinal))
                && Any(query["orgs"], v => Has(table, r, "ORGCODE") && Cell(r["ORGCODE"]) == v)
                && Any(query["authornames"], v => Has(table, r, "AUTHOR") && Items(r["AUTHOR"]).Contains(v))
                && Any(query["securitycodes"], v => Has(table, r, "SECURITYCODE") && Items(r["SECURITYCODE"]).Contains(v))
                && Any(query["industrys"], v => Has(table, r, "INDUSTRY") && Cell(r["INDUSTRY"]) == v)
                && Any(query["concepts"], v => Has(table, r, "CONCEPT") && Items(r["CONCEPT"]).Contains(v))
                && Any(query["ratings"], v => Has(table, r, "RATING") && Cell(r["RATING"]) == v)
                && Any(query["ratingchanges"], v => Has(table, r, "RATINGCHANGE") && Cell(r["RATINGCHANGE"]) == v)
                && (r["PUBLISHDATE"] == DBNull.Value || ((DateTime)r["PUBLISHDATE"] >= start && (DateTime)r["PUBLISHDATE"] <= end))
                && Contains(r["TITLE"], (string)query["title"])
                && (Contains(r["TEXT"], (string)query["text"]) || Contains(r["TITLE"], (string)query["text"])));
            JArray records = new JArray();
            foreach (DataRow row in rows.OrderByDescending(r => r["PUBLISHDATE"] == DBNull.Value ? DateTime.MinValue : (DateTime)r["PUBLISHDATE"]))
            {
                JObject record = new JObject();
                foreach (DataColumn column in table.Columns)
                {
                    if (column.ColumnName != "TEXT")
                        record[column.ColumnName.ToLowerInvariant()] = Cell(row[column]);
                }
                records.Add(record);
            }
            return new JObject(new JProperty("total", records.Count), new JProperty("records", records)).ToString(Formatting.None);
        }

        /// <summary>True when the list is missing or empty, else when one of its values matches.</summary>
        private static bool Any(JToken list, Func<string, bool> match)
        {
            JArray values = list as JArray;
            return values == null || values.Count == 0 || values.Any(v => match((string)v));
        }

        private static bool Has(DataTable table, DataRow row, string column)
        {
            return table.Columns.Contains(column) && row[column] != DBNull.Value;
        }

        private static bool Contains(object cell, string word)
        {
            return string.IsNullOrEmpty(word) || (cell != DBNull.Value && Convert.ToString(cell).IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        /// <summary>A cell holding several values separated by commas.</summary>
        private static string[] Items(object cell)
        {
            return Cell(cell).Split(',').Select(s => s.Trim()).ToArray();
        }

        private static string Cell(object cell)
        {
            if (cell == DBNull.Value)
                return string.Empty;
            return cell is DateTime ? ((DateTime)cell).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : Convert.ToString(cell, CultureInfo.InvariantCulture);
        }

        /// <summary>"2020-01-05T00:00:00Z" (the client's sortable form); year 1 and 9999 are the open bounds.</summary>
        private static DateTime ParseBound(string text)
        {
            DateTime value;
            if (!DateTime.TryParse(text.Trim().TrimEnd('Z'), CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "日期格式错误: " + text);
            return value;
        }
        #endregion

        private static string Result(int count, string id)
        {
            JObject result = new JObject(new JProperty("result", count.ToString(CultureInfo.InvariantCulture)));
            if (id != null)
                result["id"] = id;
            return result.ToString(Formatting.None);
        }

        private static string NextId(IEnumerable<string> ids)
        {
            int max = 0, n;
            foreach (string id in ids)
            {
                if (int.TryParse(id, out n) && n > max)
                    max = n;
            }
            return (max + 1).ToString(CultureInfo.InvariantCulture);
        }

        private static JObject Load(string cid, string file)
        {
            string path = Path.Combine(UserDir(cid), file);
            return File.Exists(path) ? JObject.Parse(File.ReadAllText(path, Encoding.UTF8)) : new JObject();
        }

        private static void Save(string cid, string file, JObject data)
        {
            File.WriteAllText(Path.Combine(UserDir(cid), file), data.ToString(Formatting.Indented), Encoding.UTF8);
        }

        private static string UserDir(string cid)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
                cid = cid.Replace(c, '_');
            string dir = StubData.PathOf("userdata", cid.Replace("..", "_"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}

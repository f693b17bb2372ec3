// Stand-in for the forum (股吧) server (the real one cannot be had here): answers the list requests of SolveZa's
// BBSManager, get_code_by_json.aspx?code=<code> and get_type_by_json.aspx?id=<list>, with the rows of posts.csv in the
// served folder (code,id,title,author,clicks,replies,posted,last reply,top,type,holder,image) whose code matches,
// as {"re":[{"cd","id","tt","nc","nm","pm","ti","ht","zd","ty","st","ig"}]}; a post's page news_soft.aspx?code=&id= is
// a plain HTML page of its title, author, time and text (the csv's last column). Run over stubs/data/forum.
using System;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;

namespace UpdateServer
{
    public static class Forum
    {
        /// <summary>The body for a forum list or post request, or null when the path is neither (or the post is unknown).</summary>
        public static byte[] Answer(string root, string path, string query)
        {
            if (path != "get_code_by_json.aspx" && path != "get_type_by_json.aspx" && path != "news_soft.aspx")
                return null;
            string key = path == "get_type_by_json.aspx" ? "id" : "code";
            string code = Arg(query, key), id = Arg(query, "id");
            string file = Path.Combine(root, "posts.csv");
            var rows = (File.Exists(file) ? File.ReadAllLines(file, Encoding.UTF8).Skip(1) : new string[0])
                .Select(l => l.Split(',')).Where(c => c.Length >= 13 && c[0] == code);
            if (path == "news_soft.aspx")
                return rows.Where(c => c[1] == id).Select(c => Encoding.UTF8.GetBytes("<html><body><h3>" + c[2] + "</h3><p>" + c[3] + " " + c[6]
                    + "</p><p>" + c[12] + "</p></body></html>")).FirstOrDefault();
            var re = rows
                .Select(c => new { cd = c[0], id = c[1], tt = c[2], nc = c[3], nm = int.Parse(c[4]), pm = int.Parse(c[5]), ti = c[6], ht = c[7],
                    zd = int.Parse(c[8]), ty = int.Parse(c[9]), st = int.Parse(c[10]), ig = c[11] == "1" }).ToArray();
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new { re }));
        }

        private static string Arg(string query, string key)
        {
            return query.Split('&').Where(p => p.StartsWith(key + "=")).Select(p => Uri.UnescapeDataString(p.Substring(key.Length + 1))).FirstOrDefault() ?? "";
        }
    }
}

// Stand-in for the forum (股吧) server (the real one cannot be had here): answers the list requests of SolveZa's
// BBSManager, get_code_by_json.aspx?code=<code> and get_type_by_json.aspx?id=<list>, with the rows of posts.csv in the
// served folder (code,id,title,author,clicks,replies,posted,last reply,top,type,holder,image) whose code matches,
// as {"re":[{"cd","id","tt","nc","nm","pm","ti","ht","zd","ty","st","ig"}]}. Run over stubs/data/forum.
using System;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;

namespace UpdateServer
{
    public static class Forum
    {
        /// <summary>The JSON body for a forum list request, or null when the path is no list request.</summary>
        public static byte[] Answer(string root, string path, string query)
        {
            if (path != "get_code_by_json.aspx" && path != "get_type_by_json.aspx")
                return null;
            string key = path == "get_code_by_json.aspx" ? "code" : "id";
            string code = query.Split('&').Where(p => p.StartsWith(key + "=")).Select(p => Uri.UnescapeDataString(p.Substring(key.Length + 1))).FirstOrDefault() ?? "";
            string file = Path.Combine(root, "posts.csv");
            var re = (File.Exists(file) ? File.ReadAllLines(file, Encoding.UTF8).Skip(1) : new string[0])
                .Select(l => l.Split(',')).Where(c => c.Length >= 12 && c[0] == code)
                .Select(c => new { cd = c[0], id = c[1], tt = c[2], nc = c[3], nm = int.Parse(c[4]), pm = int.Parse(c[5]), ti = c[6], ht = c[7],
                    zd = int.Parse(c[8]), ty = int.Parse(c[9]), st = int.Parse(c[10]), ig = c[11] == "1" }).ToArray();
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new { re }));
        }
    }
}

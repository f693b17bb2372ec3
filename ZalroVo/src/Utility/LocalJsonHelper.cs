using System.IO;
using System.Text;

namespace ZalroVo.Utility
{
    /// <summary>
    /// 本地 json 文件（自定义目录、设置）的读写
    /// </summary>
    public class LocalJsonHelper
    {
        public static readonly LocalJsonHelper Instance = new LocalJsonHelper();

        /// <summary>
        /// 文件不存在时返回空串
        /// </summary>
        public string LoadLocalFileToJson(string path)
        {
            return File.Exists(path) ? File.ReadAllText(path, Encoding.UTF8) : string.Empty;
        }

        public void SaveJsonToLocal(string json, string path)
        {
            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(path, json ?? string.Empty, Encoding.UTF8);
        }
    }
}

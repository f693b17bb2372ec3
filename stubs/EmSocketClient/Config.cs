// Stand-in for the product's data-server transport (EmSocketClient), which cannot be had here.
// Paths of the program's config/temp folders and a one-node XML reader.
using System;
using System.IO;
using System.Xml;

namespace EmSocketClient
{
    public static class EmConfigManager
    {
        /// <summary>
        /// Program root: AppDomain data "appdir" when the host set it (as PathHelper reads it), else the
        /// program's folder when it holds config\, else its parent (installed layout bin\ beside config\).
        /// </summary>
        private static string AppDir
        {
            get
            {
                object appDir = AppDomain.CurrentDomain.GetData("appdir");
                if (appDir != null)
                    return Convert.ToString(appDir);
                string baseDir = AppDomain.CurrentDomain.BaseDirectory;
                if (Directory.Exists(Path.Combine(baseDir, "config")))
                    return baseDir;
                return Directory.GetParent(baseDir.TrimEnd(Path.DirectorySeparatorChar, '/')).FullName;
            }
        }

        /// <summary>Full path of file in folder dir (config, temp ...) under the program root; the folder is created.</summary>
        public static string GetPath(string dir, string file)
        {
            string folder = Path.Combine(AppDir, dir);
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, file);
        }
    }

    public static class XmlHelper
    {
        /// <summary>Text of the first element named nodeName in the file (a bare name is looked up in config\); null when absent.</summary>
        public static string GetSingleNodeValue(string fileName, string nodeName)
        {
            string path = Path.IsPathRooted(fileName) ? fileName : EmConfigManager.GetPath("config", fileName);
            if (!File.Exists(path))
                return null;
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            XmlNodeList nodes = doc.GetElementsByTagName(nodeName);
            return nodes.Count == 0 ? null : nodes[0].InnerText.Trim();
        }
    }
}

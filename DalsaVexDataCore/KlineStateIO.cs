using System.Collections.Generic;
using System.IO;
using System.Xml;
using LorreNor;

namespace DalsaVexDataCore
{
    /// <summary>
    /// K 线页状态的存取：用户目录 Kline\KlineState.xml，一项一个 State（Key、Value）
    /// </summary>
    public static class KlineStateIO
    {
        private static string FilePath
        {
            get { return Path.Combine(Path.Combine(PathUtilities.UserPath, "Kline"), "KlineState.xml"); }
        }

        /// <summary>读出已存的状态；没有文件或文件有误时为空表</summary>
        public static Dictionary<string, string> ReadDataXML()
        {
            Dictionary<string, string> states = new Dictionary<string, string>();
            if (!File.Exists(FilePath))
            {
                return states;
            }
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(FilePath);
                foreach (XmlElement e in doc.DocumentElement.SelectNodes("State"))
                {
                    states[e.GetAttribute("Key")] = e.GetAttribute("Value");
                }
            }
            catch (XmlException ex)
            {
                LogUtilities.LogMessage("K线状态文件有误: " + ex.Message);
                states.Clear();
            }
            return states;
        }

        public static void WriteDataXML(Dictionary<string, string> states)
        {
            if (states == null)
            {
                return;
            }
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("KlineStates");
            doc.AppendChild(root);
            lock (states)
            {
                foreach (KeyValuePair<string, string> state in states)
                {
                    XmlElement e = doc.CreateElement("State");
                    e.SetAttribute("Key", state.Key);
                    e.SetAttribute("Value", state.Value);
                    root.AppendChild(e);
                }
            }
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            doc.Save(FilePath);
        }
    }
}

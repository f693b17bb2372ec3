using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace EmStart
{
    /// <summary>
    /// 模块表 config\ModuleTable.xml(&lt;Module key type/&gt;，ControlBaseForm按它建模块)：哪些模块在本程序中可用
    /// </summary>
    public class ModuleTable
    {
        private readonly Dictionary<string, string> types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public ModuleTable(string file)
        {
            if (!File.Exists(file))
            {
                return;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            foreach (XmlElement module in doc.SelectNodes("//Module"))
            {
                types[module.GetAttribute("key")] = module.GetAttribute("type");
            }
        }

        /// <summary>表中有这个模块，且它的类能加载</summary>
        public bool Has(string key)
        {
            string type;
            return key != null && types.TryGetValue(key, out type) && Type.GetType(type, false) != null;
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using LorreNor;

namespace SolveZa.Base
{
    /// <summary>
    /// 按名字建界面部件：名字先查 config/quote/ReflectService.xml（Service 的 Name 到 Type），
    /// 查不到就当作本程序集里的类名（不分大小写）；都找不到返回 null
    /// </summary>
    public static class ReflectService
    {
        private static Dictionary<string, string> _serviceTypes;
        private static readonly object _sync = new object();

        private static Dictionary<string, string> ServiceTypes
        {
            get
            {
                lock (_sync)
                {
                    if (_serviceTypes == null)
                    {
                        _serviceTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        string path = Path.Combine(PathUtilities.CfgPath, "ReflectService.xml");
                        if (File.Exists(path))
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.Load(path);
                            foreach (XmlElement e in doc.DocumentElement.SelectNodes("Service"))
                            {
                                _serviceTypes[e.GetAttribute("Name")] = e.GetAttribute("Type");
                            }
                        }
                    }
                    return _serviceTypes;
                }
            }
        }

        public static object GetService(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            string typeName;
            Type type = null;
            if (ServiceTypes.TryGetValue(name, out typeName))
            {
                type = typeof(ReflectService).Assembly.GetType(typeName, false, true) ?? Type.GetType(typeName, false, true);
            }
            if (type == null)
            {
                foreach (Type t in typeof(ReflectService).Assembly.GetTypes())
                {
                    if (string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase) && !t.IsAbstract && t.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                    {
                        type = t;
                        break;
                    }
                }
            }
            if (type == null)
            {
                LogUtilities.LogMessage("ReflectService: 没有部件 " + name);
                return null;
            }
            return Activator.CreateInstance(type, true);
        }
    }
}

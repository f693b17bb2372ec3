using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace LanraVel
{
    /// <summary>
    /// XML 文件与实体列表的转换
    /// </summary>
    public static class XmlHelper<T>
    {
        /// <summary>
        /// 读取XML文件中的实体列表：根元素下每个子元素为一个 T（元素名任意，按 T 的属性名读取）
        /// </summary>
        public static List<T> XmlToEntityListByPath(string path)
        {
            List<T> list = new List<T>();
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.Load(path);
            if (doc.DocumentElement == null)
            {
                return list;
            }
            foreach (System.Xml.XmlNode node in doc.DocumentElement.ChildNodes)
            {
                if (node.NodeType != System.Xml.XmlNodeType.Element)
                {
                    continue;
                }
                XmlSerializer serializer = new XmlSerializer(typeof(T), new XmlRootAttribute(node.Name));
                using (StringReader reader = new StringReader(node.OuterXml))
                {
                    list.Add((T)serializer.Deserialize(reader));
                }
            }
            return list;
        }
    }
}

using System;
using System.IO;
using System.Xml.Serialization;

namespace LanraVel
{
    /// <summary>
    /// XML序列化 (XmlSerializer).
    /// </summary>
    public static class XmlConvertor
    {
        /// <summary>
        /// Reads an object of the given type from an XML file.
        /// </summary>
        public static object Deserialize(Type type, string fileName)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                return new XmlSerializer(type).Deserialize(fs);
            }
        }

        /// <summary>
        /// Writes the object as XML text.
        /// </summary>
        public static string Serializable(object o)
        {
            using (StringWriter sw = new StringWriter())
            {
                new XmlSerializer(o.GetType()).Serialize(sw, o);
                return sw.ToString();
            }
        }
    }
}

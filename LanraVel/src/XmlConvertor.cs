using System;
using System.IO;
using System.Xml;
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
        /// Writes the object as an XML element without declaration (callers put several into one document).
        /// </summary>
        public static string Serializable(object o)
        {
            using (StringWriter sw = new StringWriter())
            {
                using (XmlWriter w = XmlWriter.Create(sw, new XmlWriterSettings { OmitXmlDeclaration = true }))
                {
                    new XmlSerializer(o.GetType()).Serialize(w, o);
                }
                return sw.ToString();
            }
        }
    }
}

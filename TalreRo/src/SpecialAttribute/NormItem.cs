/*
 * A name and caption pair whose ToString returns the caption, so list controls display the caption
 * while Name carries the value. Deserialize fills both from an XML node, reading child elements
 * first and then attributes, so an attribute overrides an element of the same name.
 */
using System.Xml;

namespace TalreRo.SpecialAttribute
{
    /// <summary>
    /// 通用集合定义
    /// </summary>
    public class NormItem
    {
        private string _caption;
        private string _name;

        #region Code

        /// <summary>
        /// 文档构造
        /// </summary>
        public NormItem()
        {
        }

        /// <summary>
        /// 构造通用集合
        /// </summary>
        /// <param name="name">项值</param>
        /// <param name="caption">标注</param>
        public NormItem(string name, string caption)
        {
            Name = name;
            Caption = caption;
        }

        /// <summary>
        /// 项值
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// 标注
        /// </summary>
        public string Caption
        {
            get { return _caption; }
            set { _caption = value; }
        }

        /// <summary>
        /// 反射获取引用类型方法：ToString(),用来获取标注
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Returns null when Caption was never set.
            return Caption;
        }

        #endregion
        #region 反序列化

        /// <summary>
        /// 反序列化
        /// </summary>
        public void Deserialize(XmlNode xml)
        {
            // A null node leaves the current values unchanged.
            if (xml == null)
                return;
            XmlDocument xd = new XmlDocument();
            // With no resolver, external entities and DTDs are not fetched while the node is
            // parsed again.
            xd.XmlResolver = null;
            // The node is loaded into its own document so the tag searches cover only this node's
            // subtree.
            xd.LoadXml(xml.OuterXml);
            // GetElementsByTagName matches descendants at any depth, and [0] on an empty list
            // returns null instead of throwing, so a missing element leaves Name as it was.
            if (xd.DocumentElement.GetElementsByTagName("Name")[0] != null)
            {
                Name = xd.DocumentElement.GetElementsByTagName("Name")[0].InnerText;
            }
            if (xd.DocumentElement.GetElementsByTagName("Caption")[0] != null)
            {
                Caption = xd.DocumentElement.GetElementsByTagName("Caption")[0].InnerText;
            }
            // Attributes are read last, so for the node Item with Name attribute "a" and a Name
            // child holding "b", Name ends as "a".
            if (xml.Attributes != null)
            {
                if (xml.Attributes["Name"] != null)
                {
                    Name = xml.Attributes["Name"].Value;
                }
                if (xml.Attributes["Caption"] != null)
                {
                    Caption = xml.Attributes["Caption"].Value;
                }
            }
        }
        #endregion
    }
}

/*
 * Holds a control's size and enabled flag in a serializable form and reads them back from XML. A
 * new instance starts with a 0 by 0 size and Enabled false, and Deserialize overwrites each value
 * only when its element is found.
 */
using System;
using System.Drawing;
using System.Xml;
using TalreRo.SpecialRemoteEntity;

namespace TalreRo.SpecialAttribute
{
    /// <summary>
    /// 控件外观设置
    /// </summary>
    [Serializable]
    public class ControlAppearance
    {
        private Size _size;

        private bool _enabled;

        /// <summary>
        /// 控件尺寸
        /// </summary>
        [System.Xml.Serialization.XmlElement]
        public Size size
        {
            get
            {
                return _size;
            }
            set
            {
                _size = value;
            }
        }

        /// <summary>
        /// 字段启用标识
        /// </summary>
        [System.Xml.Serialization.XmlElement]
        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                _enabled = value;
            }
        }

        public ControlAppearance()
        {
            size = new Size();
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="xml"></param>
        public void Deserialize(XmlNode xml)
        {
            if (xml == null)
            {
                return;
            }

            // The node's outer XML is reloaded into its own document with no resolver, so external
            // references are not fetched while it is searched.
            XmlDocument xd = new XmlDocument();
            xd.XmlResolver = null;
            xd.LoadXml(xml.OuterXml);
            // GetElementsByTagName matches at any depth, and only the first match is read. Only
            // the exact text "true" gives true; "True" or "1" give false.
            if (xd.DocumentElement.GetElementsByTagName("Enabled")[0] != null)
            {
                Enabled = (xd.DocumentElement.GetElementsByTagName("Enabled")[0].InnerText == "true");
            }
            // The size is saved as its Width and Height elements; if there is none, size keeps its
            // current value.
            XmlNode s = xd.DocumentElement.GetElementsByTagName("size")[0];
            if (s != null)
            {
                // Width and Height must both be present and hold integer text. For example,
                // <Width>120</Width><Height>20</Height> gives a size of 120 by 20, while a missing
                // child or non-numeric text throws.
                size = new Size(int.Parse(s["Width"].InnerText), int.Parse(s["Height"].InnerText));
            }
        }
    }
}

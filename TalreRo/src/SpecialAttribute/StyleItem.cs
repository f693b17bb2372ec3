/*
 * Holds a style entry's name and display caption, which XmlSerializer maps as child elements, or
 * which Deserialize fills by hand from an XML node; ToString returns the caption.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace TalreRo.SpecialAttribute
{
    [Serializable]
    public  class StyleItem
    {
        private string _name;
        
        private string _caption;

        [XmlElement]
        public string Caption
        {
            get { return _caption; }
            set { _caption = value; }
        }


        [XmlElement]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public override string ToString()
        {
            return this.Caption;
        }
        /// <summary>
        /// Reloads the node's outer XML into a new document, then copies the InnerText of the first
        /// Caption and Name descendants found at any depth; a missing element leaves that property
        /// unchanged, and a null node changes nothing.
        /// </summary>
        public void Deserialize(XmlNode xml)
        {
            if (xml == null)
            {
                return;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml.OuterXml);
            if (doc.DocumentElement != null)
            {
                if (doc.DocumentElement.GetElementsByTagName("Caption")[0] != null)
                {
                    this.Caption = doc.DocumentElement.GetElementsByTagName("Caption")[0].InnerText;
                }

                if (doc.DocumentElement.GetElementsByTagName("Name")[0] != null)
                {
                    this.Name = doc.DocumentElement.GetElementsByTagName("Name")[0].InnerText;
                }
            }
        }
    }
}

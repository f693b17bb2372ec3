using System;
using System.Xml;
using System.Xml.Serialization;
using TalreRo.SpecialEntity.Entity;

namespace TalreRo.SpecialAttribute
{
    /// <summary>
    /// 图表指标: one value column a chart shows (field name, caption, band, unit, format, axis).
    /// </summary>
    [Serializable]
    public class PropertiyName : ICloneable
    {
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public string Caption { get; set; }
        [XmlAttribute] public string BandName { get; set; }
        [XmlAttribute] public string NameOfCaption { get; set; }
        [XmlAttribute] public string Style { get; set; }
        [XmlAttribute] public string Unit { get; set; }
        [XmlAttribute] public string FormatString { get; set; }
        [XmlAttribute] public bool IsDefaultChecked { get; set; } = true;
        [XmlAttribute] public bool BlnRowGroup { get; set; }
        /// <summary>
        /// 0: left (main) axis, 1: right (secondary) axis.
        /// </summary>
        [XmlAttribute] public int xYShaft { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }

        public void Deserialize(XmlNode node)
        {
            EntityXml.Fill(this, node);
        }
    }
}

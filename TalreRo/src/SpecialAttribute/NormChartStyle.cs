using System;
using System.Xml;
using System.Xml.Serialization;
using TalreRo.SpecialEntity.Entity;

namespace TalreRo.SpecialAttribute
{
    /// <summary>
    /// 指标图表样式: the chart style (e.g. 柱状图, 折线图) one indicator is drawn with.
    /// </summary>
    [Serializable]
    public class NormChartStyle
    {
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public string Style { get; set; }

        public void Deserialize(XmlNode node)
        {
            EntityXml.Fill(this, node);
        }
    }
}

using System;
using System.Xml;

namespace TalreRo.SpecialAttribute
{
    /// <summary>
    /// 多指标勾选列表的显示设置: like CombNorm, the indicators' chart styles and the list's appearance.
    /// </summary>
    [Serializable]
    public class CheckedListBox_MultyNorm
    {
        [System.Xml.Serialization.XmlElement]
        public NormChartStyleCollection NormChartStyles { get; set; } = new NormChartStyleCollection();

        [System.Xml.Serialization.XmlElement]
        public ControlAppearance Appearance { get; set; } = new ControlAppearance();

        public void Deserialize(XmlNode xml)
        {
            if (xml == null) { return; }
            var doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml.OuterXml);
            XmlNode styles = doc.DocumentElement.GetElementsByTagName("NormChartStyles")[0];
            if (styles != null)
            {
                var p = new NormChartStyleCollection();
                p.Deserialize(styles);
                NormChartStyles = p;
            }
            XmlNode appearance = doc.DocumentElement.GetElementsByTagName("Appearance")[0];
            if (appearance != null)
            {
                var a = new ControlAppearance();
                a.Deserialize(appearance);
                Appearance = a;
            }
        }
    }
}

/*
 * Holds a list of NormChartStyle items and can rebuild it from an XML node. Each matching element
 * under that node becomes one deserialized style.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace TalreRo.SpecialAttribute
{
    [Serializable]
    public class NormChartStyleCollection
    {
        private List<NormChartStyle> _normChartStyles;

        [XmlElement]
        private List<NormChartStyle> NormChartStyles
        {
            get { return _normChartStyles; }
            set { _normChartStyles = value; }
        }

        public NormChartStyleCollection()
        {
            // Starts with an empty list that has room for 10 items.
            NormChartStyles = new List<NormChartStyle>(10);
        }

        /// <summary>
        ///反系列化
        /// </summary>
        /// <param name="xml"></param>
        public void Deserialize(XmlNode xml)
        {
            // A null node leaves the current list unchanged.
            if (xml == null)
                return;
            var xd = new XmlDocument();
            // The node's OuterXml is loaded into a fresh document so that the node's own element
            // becomes the root.
            xd.LoadXml(xml.OuterXml);
            if (xd.DocumentElement != null)
            {
                // The search covers descendants at any depth, so nested elements with this name
                // are also picked up.
                XmlNodeList list = xd.DocumentElement.GetElementsByTagName("NormChartStyles");
                var chartStyles = new List<NormChartStyle>();

                foreach (XmlNode node1 in list)
                {
                    var chart = new NormChartStyle();
                    if (node1 != null)
                    {
                        chart.Deserialize(node1);
                        chartStyles.Add(chart);
                    }
                }
                // The old list is replaced outright, even by an empty one when no element matches.
                NormChartStyles = chartStyles;
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using TalreRo.SpecialEntity.Entity;

namespace TalreRo.SpecialAttribute
{
    /// <summary>
    /// 图形数据源: which data source a chart reads, its X axis, the value columns to show and display options.
    /// </summary>
    [Serializable]
    public class DataSourceAdaptor : ICloneable
    {
        public DataSourceAdaptor()
        {
            XAxis = new AxisField();
            Limits = new ColumnLimits();
            PropertiesToShow = new List<PropertiyName>();
            FilterLists = new List<string>();
            ShowLegend = true;
        }

        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public string DataSourceName { get; set; }
        [XmlAttribute] public string StatisticsEngName { get; set; }
        [XmlAttribute] public string Style { get; set; }
        [XmlAttribute] public bool IsBand { get; set; }
        [XmlAttribute] public bool ShowLegend { get; set; }
        [XmlAttribute] public bool ShowLable { get; set; }
        /// <summary>
        /// 0: keep order, 1: ascending X, 2: descending X.
        /// </summary>
        [XmlAttribute] public int SortX { get; set; }
        [XmlAttribute] public int DefaultSelectCount { get; set; }
        public AxisField XAxis { get; set; }
        public ColumnLimits Limits { get; set; }
        public List<PropertiyName> PropertiesToShow { get; set; }
        /// <summary>
        /// Fields whose values the chart passes on to linked components.
        /// </summary>
        public List<string> FilterLists { get; set; }

        public object Clone()
        {
            DataSourceAdaptor c = (DataSourceAdaptor)MemberwiseClone();
            c.PropertiesToShow = new List<PropertiyName>();
            foreach (PropertiyName p in PropertiesToShow) c.PropertiesToShow.Add((PropertiyName)p.Clone());
            c.FilterLists = new List<string>(FilterLists);
            return c;
        }

        /// <summary>
        /// Reads a dataSourceAdaptor node: attributes, XAxis name, Limits, PropertiesToShow and FilterLists children.
        /// </summary>
        public void Deserialize(XmlNode node)
        {
            EntityXml.Fill(this, node);
            foreach (XmlNode child in node.ChildNodes)
            {
                switch (child.Name)
                {
                    case "XAxis": EntityXml.Fill(XAxis, child); break;
                    case "Limits": EntityXml.Fill(Limits, child); break;
                    case "PropertiesToShow":
                    case "PropertiyName":
                        if (child.Attributes != null && child.Attributes["Name"] != null)
                        {
                            var p = new PropertiyName();
                            p.Deserialize(child);
                            PropertiesToShow.Add(p);
                        }
                        else
                        {
                            foreach (XmlNode pn in child.ChildNodes)
                            {
                                if (pn.NodeType != XmlNodeType.Element) continue;
                                var p = new PropertiyName();
                                p.Deserialize(pn);
                                PropertiesToShow.Add(p);
                            }
                        }
                        break;
                    case "FilterLists":
                        foreach (XmlNode f in child.ChildNodes)
                            if (f.NodeType == XmlNodeType.Element) FilterLists.Add(f.InnerText);
                        break;
                }
            }
        }

        /// <summary>
        /// X轴字段
        /// </summary>
        [Serializable]
        public class AxisField
        {
            [XmlAttribute] public string name { get; set; }
        }

        /// <summary>
        /// 显示列数限制
        /// </summary>
        [Serializable]
        public class ColumnLimits
        {
            [XmlAttribute] public bool Enable { get; set; }
            [XmlAttribute] public int ColumnLimit { get; set; }
        }
    }
}

/*
 * Holds a panel's filter-bar settings: the filter conditions, whether the bar is shown, and how
 * many rows it has. GeneraterXml serializes the whole object through CommonService.Serialize.
 * ParseXml copies this instance's three current values onto a component, while Deserialize reads
 * the same three settings from an XML string and sets them on the component. Without other input,
 * the bar is shown with one row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using TalreRo.SpecialEntity.Attribute;
using LanraVel;
using TalreRo.SpecialCommon;
using System.Xml;
using TalreRo.SpecialEntity.Interface;
using TalreRo.SpecialEntity.Entity;

namespace TalreRo.SpecialAttribute
{
    /// <summary>
    /// 面板属性
    /// </summary>
    [Serializable]
    public class PannelAttribute : SCAttribute, IXmlDeserialize
    {
        private FilterMode[] _bindControls;

        [CustomSetValue("PelriVex.FM.SpecialConfigControls.FilterSettingForm,  PelriVex.FM.SpecialConfigControls")]
        [VaildProperty]
        [CustomProperty("BindControls")]
        [XmlElement]
        [Remark("设置过滤条件")]
        public FilterMode[] BindControls
        {
            get { return _bindControls; }
            set { _bindControls = value; }
        }
        [CustomProperty("IsShow")]
        [Remark("是否显示过滤栏")]
        [VaildProperty]
        [XmlElement]
        public bool IsShow
        {
            get
            {
                return _isShow;
            }
            set
            {
                _isShow = value;
            }
        }
        [CustomProperty("RowCount")]
        [XmlElement]
        [VaildProperty]
        [Remark("过滤栏行数")]
        public int RowCount
        {
            get { return _rowCount; }
            set { _rowCount = value; }
        }
        [XmlAttribute]
        public string Type
        {
            // Reports the runtime type's assembly-qualified name, and the setter discards assigned
            // values, so the name is written as an XML attribute but never restored from one.
            get { return this.GetType().AssemblyQualifiedName; }
            set { }
        }



        public override string GeneraterXml()
        {
            return CommonService.Serialize(this);
        }
        public override void ParseXml(IEMComponenet i, string xml)
        {
            // The xml argument is not read; the values come from this instance's current
            // properties.
            PannelAttribute sCAttribute = this;
            CommonService.SetProperty(i, "BindControls", sCAttribute.BindControls);
            CommonService.SetProperty(i, "IsShow", sCAttribute.IsShow);
            CommonService.SetProperty(i, "RowCount", sCAttribute.RowCount);
        }
        public void Deserialize(IEMComponenet i, string xml)
        {
            try
            {
                XmlDocument xd = new XmlDocument();
                xd.LoadXml(xml);
                // GetElementsByTagName matches at any depth below the root, so every BindControls
                // element becomes its own FilterMode; three such elements give a three-entry
                // array.
                XmlNodeList list = xd.DocumentElement.GetElementsByTagName("BindControls");
                List<FilterMode> filterList = new List<FilterMode>();
                foreach (XmlNode item in list)
                {

                    FilterMode fm = new FilterMode();
                    if (item.Attributes != null)
                    {

                        fm.Deserialize(item);
                        filterList.Add(fm);
                    }

                }
                // Set even when nothing matched, so the component then gets an empty array rather
                // than keeping its old filters.
                CommonService.SetProperty(i, "BindControls", filterList.ToArray());
                {
                    XmlNodeList l = xd.DocumentElement.GetElementsByTagName("IsShow");
                    // The XmlNodeList indexer returns null past the end, so a missing element
                    // leaves the component's value unchanged; only the first match is used.
                    if (l[0] != null)
                    {
                        // Exact, case-sensitive comparison, so "True" or "1" yields false.
                        CommonService.SetProperty(i, "IsShow", l[0].InnerText == "true");
                    }
                    XmlNodeList lm = xd.DocumentElement.GetElementsByTagName("RowCount");
                    if (lm[0] != null)
                    {
                        // Non-numeric text makes int.Parse throw; the catch swallows it, and
                        // BindControls and IsShow, already applied, stay set.
                        CommonService.SetProperty(i, "RowCount", int.Parse(lm[0].InnerText));
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Defaults used when no value is assigned.
        /// </summary>
        private bool _isShow = true;

        private int _rowCount = 1;
    }
}

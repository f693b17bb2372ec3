/*
 * Holds a tip's title, body text and rich-text flag. It can move them onto a component in two
 * ways. One is from its own values, through ParseXml. The other is from an XML string, through
 * Deserialize. It turns itself into XML through CommonService, and that XML also records the
 * attribute's assembly-qualified type name.
 */
using System;
using TalreRo.SpecialCommon;
using TalreRo.SpecialEntity.Attribute;
using SydeVel;
using System.Xml.Serialization;
using LanraVel;
using TalreRo.SpecialEntity.Interface;

namespace TalreRo.SpecialAttribute
{
    /// <summary>
    ///提示 Class 
    /// </summary>
    [Serializable]
    public class ExpainAttribute : EMAttribute, IXmlDeserialize
    {

        #region Fields
        private string _title;
        private string _showInfo;
        private bool _blnRtf;
        #endregion
        /// <summary>
        /// 卡片标题Title
        /// </summary>
        [Remark("提示说明")]
        [XmlElement]
        [CustomProperty("Title")]
        [CustomSetValue("PelriVex.FM.SpecialStatistics.SpecialControlSet.Other.frmSetText, PelriVex.FM.SpecialControlSet")]
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        ///ape层中提示语ShowInfo
        /// </summary>
        [CustomProperty("ShowInfo")]
        [Remark("提示内容")]
        [CustomSetValue("PelriVex.FM.SpecialStatistics.SpecialControlSet.Other.frmSetBigText,PelriVex.FM.SpecialControlSet")]
        [XmlElement]
        public string ShowInfo
        {
            get { return _showInfo; }
            set { _showInfo = value; }
        }

        /// <summary>
        ///是否复杂文本
        /// </summary>
        [XmlElement]
        [CustomProperty("BlnRTF")]
        [Remark("是否复杂文本")]
        public bool BlnRTF
        {
            get { return _blnRtf; }
            set { _blnRtf = value; }
        }

        /// <summary>
        /// 自动写入的类型 不需要Set
        /// </summary>
        [XmlAttribute]
        public string Type
        {
            // Always returns the runtime type's assembly-qualified name, so a subclass reports its
            // own type.
            get
            {
                return GetType().AssemblyQualifiedName;
            }
            // The setter ignores assignments, so deserializing the XML attribute cannot change the
            // reported type.
            set
            {
            }
        }

        #region IEMAttribute 成员


        /// <summary>
        /// 用反序列把Atrr  序列化，不再使用xml2类
        /// </summary>
        /// <returns></returns>
        public override string GeneraterXml()
        {
            return CommonService.Serialize(this);
        }

        /// <summary>
        /// 把属性值设置到组件
        /// </summary>
        public override void ParseXml(IEMComponenet i, string xml)
        {
            // The xml argument is not read; the component simply receives this instance's current
            // three values.
            ExpainAttribute attribute = this;
            CommonService.SetProperty(i, "BlnRTF", attribute.BlnRTF);
            CommonService.SetProperty(i, "ShowInfo", attribute.ShowInfo);
            CommonService.SetProperty(i, "Title", attribute.Title);
        }

        /// <summary>
        /// 用反序列把Atrr  反序列化
        /// </summary>
        /// <returns></returns>
        public void Deserialize(IEMComponenet i, string xml)
        {
            // Any exception is swallowed, including one from malformed or empty XML. Properties
            // set before the failure stay set.
            try
            {
                var xd = new System.Xml.XmlDocument();
                xd.LoadXml(xml);
                // Each tag is looked up anywhere under the root element. When a tag is missing,
                // indexing the empty node list yields null, so that property on the component is
                // left untouched.
                if (xd.DocumentElement.GetElementsByTagName("BlnRTF")[0] != null)
                    CommonService.SetProperty(i, "BlnRTF",
                  xd.DocumentElement.GetElementsByTagName("BlnRTF")[0].InnerText == "true");
                if (xd.DocumentElement.GetElementsByTagName("ShowInfo")[0] != null)
                    CommonService.SetProperty(i, "ShowInfo",
                                              xd.DocumentElement.GetElementsByTagName("ShowInfo")[0].InnerText);
                if (xd.DocumentElement.GetElementsByTagName("Title")[0] != null)
                    CommonService.SetProperty(i, "Title",
                                              xd.DocumentElement.GetElementsByTagName("Title")[0].InnerText);
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}

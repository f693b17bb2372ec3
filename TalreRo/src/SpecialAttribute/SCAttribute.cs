/*
 * Base attribute carrying a custom control name, SerialName, for a component. GeneraterXml
 * serializes the whole object, and ParseXml pushes this instance's current SerialName onto a
 * component. Deserialize instead takes SerialName from an XML string. Type gives the runtime
 * type's assembly-qualified name, so a subclass such as PannelAttribute writes its own type.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using LanraVel;
using TalreRo.SpecialCommon;
using TalreRo.SpecialEntity.Attribute;
using TalreRo.SpecialEntity.Interface;
using SydeVel;
using TalreRo.SpecialEntity.Entity;

namespace TalreRo.SpecialAttribute
{
    /// <summary>
    /// 特殊属性抽象
    /// </summary>
    public class SCAttribute : EMAttribute, IXmlDeserialize
    {
        private string _serialName;

        [XmlElement]
        [Remark(" 自定义控件名")]
        public virtual string SerialName
        {
            get { return _serialName; }
            set { _serialName = value; }
        }
        [XmlAttribute]
        public string Type
        {
            get { return this.GetType().AssemblyQualifiedName; }
            set { }
        }

        public override string GeneraterXml()
        {
            return CommonService.Serialize(this);
        }
        public override void ParseXml(IEMComponenet i, string xml)
        {
            // The xml argument is not read here.
            SCAttribute sCAttribute = this;
            CommonService.SetProperty(i, "SerialName", sCAttribute.SerialName);
        }

        public void Deserialize(IEMComponenet i, string xml)
        {
            try
            {
                XmlDocument xd = new XmlDocument();
                xd.LoadXml(xml);
                // Only the first SerialName element at any depth is used; if none exists the
                // component is left unchanged, and malformed XML is swallowed by the catch.
                if (xd.DocumentElement.GetElementsByTagName("SerialName")[0] != null)
                {

                    CommonService.SetProperty(i, "SerialName", xd.DocumentElement.GetElementsByTagName("SerialName")[0].InnerText);
                }


            }
            catch (Exception)
            {


            }
        }
    }
}

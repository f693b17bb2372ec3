using System;
using System.Xml;
using System.Xml.Serialization;
using LanraVel;
using TalreRo.SpecialCommon;
using TalreRo.SpecialEntity.Interface;

namespace TalreRo.SpecialAttribute
{
    /// <summary>
    /// 图片组件属性: the picture file (under the program's data folder) an SCImage shows.
    /// </summary>
    [Serializable]
    public class EMImageAttribute : SydeVel.EMAttribute, IXmlDeserialize
    {
        [XmlElement]
        public string ImageName { get; set; }

        public override string GeneraterXml()
        {
            return CommonService.Serialize(this);
        }

        public void Deserialize(IEMComponenet i, string xml)
        {
            XmlDocument xd = new XmlDocument();
            xd.XmlResolver = null;
            xd.LoadXml(xml);
            XmlNode n = xd.DocumentElement.GetElementsByTagName("ImageName")[0];
            if (n != null)
            {
                CommonService.SetProperty(i, "ImageName", n.InnerText);
            }
        }
    }
}

/*
 * Holds a list of TabGrid entries as a component setting. GeneraterXml writes it as XML, and
 * ParseXml copies this instance's TabGrids onto an IEMComponenet. Deserialize instead rebuilds the
 * list from every TabGrids element in an XML string and sets the result on the component. Any
 * exception is caught and dropped, so a failure before the final set leaves the component's
 * previous TabGrids in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using LanraVel;
using TalreRo.SpecialAttribute.Interface;
using TalreRo.SpecialCommon;
using TalreRo.SpecialCommon.EnumDictionary;
using TalreRo.SpecialEntity.Entity;
using TalreRo.SpecialEntity.Interface;

namespace TalreRo.SpecialAttribute
{
    public class TabGridAttribute : SydeVel.EMAttribute, IXmlDeserialize
    {
        private TabGrid[] _tabGrids;
        private bool _isUpdate;
        private System.Data.DataTable _dt;

        [SpecialEntity.Attribute.Remark("为表格添加/修改列")]
        [VaildProperty]
        [CustomProperty("TabGrids")]
        [XmlElement()]
        public TabGrid[] TabGrids
        {
            get { return _tabGrids; }
            set { _tabGrids = value; }
        }

        public bool IsUpdate
        {
            get { return _isUpdate; }
            set { _isUpdate = value; }
        }

        public System.Data.DataTable Dt
        {
            get { return _dt; }
            set { _dt = value; }
        }

        /// <summary>
        /// Always reports the runtime type's assembly-qualified name, and the empty setter lets
        /// XmlSerializer write it while ignoring it on read.
        /// </summary>
        [XmlAttribute()]
        public string Type
        {
            get { return this.GetType().AssemblyQualifiedName; }
            set { }
        }
        public override string  GeneraterXml()
        {
            return CommonService.Serialize<TabGridAttribute>(this);
        }

        public override void ParseXml(LanraVel.IEMComponenet i, string xml)
        {
            CommonService.SetProperty(i, "TabGrids", this.TabGrids);
        }

        /// <summary>
        /// Searches at any depth for TabGrids elements, so nested ones are included in document
        /// order.
        /// </summary>
        public void Deserialize(IEMComponenet i, string xml)
        {
            try
            {
                var xmlDocTemp = new XmlDocument();
                xmlDocTemp.XmlResolver = null;
                xmlDocTemp.LoadXml(xml);
                //解析GridColumns
                XmlNodeList newXmlNodeList = xmlDocTemp.DocumentElement.GetElementsByTagName("TabGrids");
                var newArray = new List<TabGrid>();
                foreach (XmlNode newChildNode in newXmlNodeList)
                {
                    if (newChildNode == null)
                    {
                        continue;
                    }
                    var newChild = new TabGrid();
                    // Each TabGrid parses its own node. If one throws, none of the entries reach
                    // the component, because the set comes after the loop.
                    newChild.Deserialize(newChildNode);
                    newArray.Add(newChild);
                }
                // An XML string with no TabGrids elements still sets a zero-length array,
                // replacing whatever the component held.
                CommonService.SetProperty(i, "TabGrids", newArray.ToArray());
            }
            catch (Exception ee)
            {
            }
        }
    }
}

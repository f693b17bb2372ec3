/*
 * Holds a component's block-filter settings and moves them between XML and an IEMComponenet. The
 * four settings are marked as XML elements, so GeneraterXml writes them as child elements, and
 * Deserialize later finds them by tag name and pushes them onto a component through
 * CommonService.SetProperty. ParseXml instead copies the values this instance already holds onto
 * the component. The Type attribute stores the concrete class's assembly-qualified name alongside
 * the data.
 */
using System;
using LanraVel;
using SydeVel;
using TalreRo.SpecialEntity;
using TalreRo.SpecialCommon;
using System.Xml;
using TalreRo.SpecialEntity.Interface;
using TalreRo.SpecialEntity.Attribute;
using System.Xml.Serialization;


namespace TalreRo.SpecialAttribute
{
    [Serializable]
    public class BlockAttribute : EMAttribute, IXmlDeserialize
    {
        private bool _blnRemoteFilterForComp;
        private bool _blnRemoteFilterBlock;
        private string _blockColumnName;
        private bool _block;
        [ClientType(true)]
        [Remark("板块筛选")]
        [XmlElement]
        [CustomProperty("Block")]
        public bool Block
        {
            get
            {
                return _block;
            }
            set
            {
                _block = value;
            }
        }

        [ClientType(true)]
        [XmlElement]
        [CustomProperty("BlockColumnName")]
        [Remark("证券代码列名")]
        public string BlockColumnName
        {
            get
            {
                return _blockColumnName;
            }
            set
            {
                _blockColumnName = value;
            }
        }

        /// <summary>
        /// 是否远程过滤板块
        /// </summary>
        [Remark("是否远程过滤板块")]
        [CustomProperty("BlnRemoteFilterBlock")]
        [XmlElement]
        [ClientType(true)]
        public bool BlnRemoteFilterBlock
        {
            get
            {
                return _blnRemoteFilterBlock;
            }
            set
            {
                _blnRemoteFilterBlock = value;
            }
        }
        [CustomProperty("BlnRemoteFilterForComp")]
        [XmlElement]
        [Remark("远程取数据用公司Code")]
        [ClientType(true)]
        public bool BlnRemoteFilterForComp
        {
            get
            {
                return _blnRemoteFilterForComp;
            }
            set
            {
                _blnRemoteFilterForComp = value;
            }
        }
        /// <summary>
        /// The getter always reports this object's runtime type, and any value assigned, for
        /// example during XML deserialization, is discarded.
        /// </summary>
        [XmlAttribute]
        public string Type
        {
            get
            {
                return this.GetType().AssemblyQualifiedName;
            }
            set
            {

            }
        }
        /// <summary>
        /// Relies on the XmlElement and XmlAttribute markings above to shape the output that
        /// Deserialize reads back.
        /// </summary>
        public override string GeneraterXml()
        {
            return CommonService.Serialize<BlockAttribute>(this);
        }

        /// <summary>
        /// The xml argument is not read: the component receives the four values this instance holds
        /// now, so they must be set before the call.
        /// </summary>
        public override void ParseXml(IEMComponenet i, string xml)
        {
            BlockAttribute now = this;
            CommonService.SetProperty(i,"Block",now.Block);
            CommonService.SetProperty(i, "BlockColumnName", now.BlockColumnName);
            CommonService.SetProperty(i, "BlnRemoteFilterBlock", now.BlnRemoteFilterBlock);
            CommonService.SetProperty(i, "BlnRemoteFilterForComp", now.BlnRemoteFilterForComp);

        }

        #region IXmlDeserialize 成员

        /// <summary>
        /// Reads each setting on its own. A missing element leaves that component property
        /// unchanged, and any exception ends the work silently while keeping the properties already
        /// set.
        /// </summary>
        public void Deserialize(IEMComponenet i, string xml)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // Keeps LoadXml from resolving external DTDs or entity references.
                doc.XmlResolver = null;
                doc.LoadXml(xml);
                if (doc.DocumentElement != null)
                {
                    // GetElementsByTagName matches the exact name anywhere below the root, so
                    // "Block" does not match "BlockColumnName". Indexing an empty list yields null
                    // instead of throwing.
                    XmlNode n = doc.DocumentElement.GetElementsByTagName("BlockColumnName")[0];
                    if (n != null)
                    {
                        CommonService.SetProperty(i, "BlockColumnName", n.InnerText);
                    }
                    n = doc.DocumentElement.GetElementsByTagName("BlnRemoteFilterForComp")[0];
                    if (n != null)
                    {
                        // Only the exact lowercase text "true" counts as true, so "True" or "1"
                        // sets false.
                        CommonService.SetProperty(i, "BlnRemoteFilterForComp", n.InnerText == "true");
                    }
                    n = doc.DocumentElement.GetElementsByTagName("BlnRemoteFilterBlock")[0];
                    if (n != null)
                    {
                        CommonService.SetProperty(i, "BlnRemoteFilterBlock", n.InnerText == "true");
                    }
                    n = doc.DocumentElement.GetElementsByTagName("Block")[0];
                    if (n != null)
                    {
                        CommonService.SetProperty(i, "Block", n.InnerText == "true");
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        #endregion
    }
}

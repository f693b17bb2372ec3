/*
 * Defines a custom configuration section that holds server-level connection settings and a nested
 * tree of named groups, each with nodes keyed by id. The section's properties hold buffer size,
 * command timeout, protocol version and the connect, socket, protocol and proxy types. Groups sit
 * directly inside the section element and nodes directly inside each group, because both
 * collections are registered as default collections. Numeric and enum getters pass the raw stored
 * value through a helper together with a fallback default. Groups can be looked up by index or by
 * name, and nodes by index or by id.
 */
using System.Configuration;
using System.IO;
using System.Xml.XPath;
using System.Net.Sockets;

namespace ZenraBex
{
    public class ServerSection : ConfigurationSection
    {
        /// <summary>
        /// The raw value is turned into text and handed to the conversion helper with 8192 as the
        /// fallback, so the getter does not rely only on the attribute's DefaultValue.
        /// </summary>
        [ConfigurationProperty("bufferSize", DefaultValue = 8192, IsRequired = true)]
        public int bufferSize { get { return DataTypeHelper.ConvertStringToObject<int>(base["bufferSize"].ToString(), 8192); } }

        [ConfigurationProperty("cmdTimeOut", DefaultValue = 50000)]
        public int cmdTimeOut { get { return DataTypeHelper.ConvertStringToObject<int>(base["cmdTimeOut"].ToString(), 50000); } }

        /// <summary>
        /// The protocol version is converted through the enum helper, with Common as the fallback.
        /// </summary>
        [ConfigurationProperty("ver", DefaultValue = ProtocolVersion.Common)]
        public ProtocolVersion Ver { get { return EnumHelper.Object2Enum<ProtocolVersion>(base["ver"], ProtocolVersion.Common); } }

        /// <summary>
        /// This property and the next three declare no DefaultValue on the attribute. Their getters
        /// supply the fallbacks instead: Socket here, then Stream, Tcp and Standard.
        /// </summary>
        [ConfigurationProperty("connectType")]
        public ConnectType connectType { get { return EnumHelper.Object2Enum<ConnectType>(base["connectType"], ConnectType.Socket); } }

        [ConfigurationProperty("socketType")]
        public SocketType socketType { get { return EnumHelper.Object2Enum<SocketType>(base["socketType"], SocketType.Stream); } }

        [ConfigurationProperty("protocolType")]
        public ProtocolType protocolType { get { return EnumHelper.Object2Enum<ProtocolType>(base["protocolType"], ProtocolType.Tcp); } }

        [ConfigurationProperty("proxyType")]
        public ProxyType proxyType { get { return EnumHelper.Object2Enum<ProxyType>(base["proxyType"], ProxyType.Standard); } }

        /// <summary>
        /// The empty property name together with IsDefaultCollection lets group entries appear
        /// directly inside the section element, with no wrapper element.
        /// </summary>
        [ConfigurationProperty("", IsDefaultCollection = true)]
        public GroupCollection Groups { get { return base[""] as GroupCollection; } }
    }

    /// <summary>
    /// Entries are written as "group" elements. Because the collection type is AddRemoveClearMap,
    /// remove and clear entries are honoured as well as add entries.
    /// </summary>
    [ConfigurationCollection(typeof(GroupCollection), AddItemName = "group", CollectionType = ConfigurationElementCollectionType.AddRemoveClearMap)]
    public class GroupCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new GroupElement();
        }
        protected override object GetElementKey(ConfigurationElement element)
        {
            // The group's name attribute is the map key, so the string indexer below finds a group
            // by that name.
            return (element as GroupElement).Name;
        }
        public GroupElement this[int index]
        {
            get
            {
                return BaseGet(index) as GroupElement;
            }
        }
        /// <summary>
        /// BaseGet with a key returns null when no group has that name.
        /// </summary>
        public GroupElement this[string name]
        {
            get
            {
                return BaseGet(name) as GroupElement;
            }
        }
    }


    public class GroupElement : ConfigurationElement
    {
        [ConfigurationProperty("name", IsRequired = true)]
        public string Name { get { return (string)base["name"]; } }

        /// <summary>
        /// Node entries sit directly inside the group element, with no wrapper element.
        /// </summary>
        [ConfigurationProperty("", IsDefaultCollection = true)]
        public NodeCollection Nodes { get { return base[""] as NodeCollection; } }
    }

    [ConfigurationCollection(typeof(NodeCollection))]
    public class NodeCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// BasicMap accepts only plain elements whose tag matches ElementName, so no add, remove or
        /// clear entries apply here.
        /// </summary>
        public override ConfigurationElementCollectionType CollectionType
        {
            get { return ConfigurationElementCollectionType.BasicMap; }
        }

        protected override string ElementName
        {
            get { return DataConst.Node; }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new NodeElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            // The id attribute is the map key, so the string indexer looks nodes up by id.
            return ((NodeElement)element).Id;
        }

        public NodeElement this[int index]
        {
            get
            {
                return (BaseGet(index) as NodeElement);
            }
        }

        public NodeElement this[string name]
        {
            get
            {
                return (BaseGet(name) as NodeElement);
            }
        }
    }

    public class NodeElement : ConfigurationElement
    {
        [ConfigurationProperty("id", IsRequired = true)]
        public string Id { get { return (string)base["id"]; } }

        /// <summary>
        /// Host is marked required and also has a default; the getter passes the same text as the
        /// helper's fallback.
        /// </summary>
        [ConfigurationProperty("host", DefaultValue = "203.0.113.10", IsRequired = true)]
        public string Host { get { return DataTypeHelper.ConvertStringToObject<string>(base["host"].ToString(), "203.0.113.10"); } }

        /// <summary>
        /// Port follows the same pattern, with 8999 as both the attribute default and the helper
        /// fallback.
        /// </summary>
        [ConfigurationProperty("port", DefaultValue = 8999, IsRequired = true)]
        public int Port { get { return DataTypeHelper.ConvertStringToObject<int>(base["port"].ToString(), 8999); } }

        /// <summary>
        /// Url has no default and is read through ToString with no conversion helper.
        /// </summary>
        [ConfigurationProperty("url")]
        public string Url { get { return base["url"].ToString(); } }
    }
}

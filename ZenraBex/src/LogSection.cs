/*
 * Reads logging settings from an application configuration section: buffer size, flush interval,
 * level, source, and a collection of named appenders. Each appender has a required name, which
 * keys the collection, plus a type, level, enable flag and nested name/value properties. Getters
 * read raw attribute values and convert them through DataTypeHelper or EnumHelper.
 */
using System.Configuration;

namespace ZenraBex
{
    /// <summary>
    /// 日志配置节点
    /// </summary>
    public class LogSection : ConfigurationSection
    {
        [ConfigurationProperty("bufferSize", IsRequired = false, DefaultValue = 1)]
        public int BufferSize
        {
            get
            {
                return DataTypeHelper.ConvertStringToObject<int>(this["bufferSize"].ToString(), 1);
            }
        }

        [ConfigurationProperty("interval", IsRequired = false)]
        public int Interval
        {
            get
            {
                // The configured value is multiplied by 1000, so interval="5" yields 5000.
                return DataTypeHelper.ConvertStringToObject<int>(this["interval"].ToString(), 0) * 1000;
            }
        }

        /// <summary>
        /// The attribute default Off is what this["level"] returns when the attribute is absent,
        /// and it is then passed to the enum conversion.
        /// </summary>
        [ConfigurationProperty("level", IsRequired = false, DefaultValue = Level.Off)]
        public Level Level
        {
            get
            {
                return EnumHelper.Object2Enum<Level>(this["level"], Level.Debug);
            }
        }

        [ConfigurationProperty("source",IsRequired = false)]
        public string Source
        {
            get 
            {
                return this["source"] as string;
            }
        }

        /// <summary>
        /// The empty name with IsDefaultCollection lets appender elements sit directly inside the
        /// section element, with no wrapper element.
        /// </summary>
        [ConfigurationProperty("", IsDefaultCollection = true)]
        public AppenderElementCollection Appenders
        {
            get 
            {
                return this[""] as AppenderElementCollection;   
            }
        }
    }

    /// <summary>
    /// AddItemName means each entry is written as an appender element, and the AddRemoveClearMap
    /// type also allows remove and clear entries.
    /// </summary>
    [ConfigurationCollection(typeof(AppenderElementCollection),
            AddItemName = "appender",
            CollectionType = ConfigurationElementCollectionType.AddRemoveClearMap)]
    public class AppenderElementCollection : ConfigurationElementCollection
    {

        protected override ConfigurationElement CreateNewElement()
        {
            return new AppenderElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            // Appenders are keyed by their name attribute, so lookups through the string indexer
            // match on that name.
            return (element as AppenderElement).Name;
        }

        public new AppenderElement this[int index]
        {
            get 
            {
                return BaseGet(index) as AppenderElement;
            }
        }

        public new AppenderElement this[string name]
        {
            get 
            {
                return BaseGet(name) as AppenderElement;
            }
        }
    }

    public class AppenderElement : ConfigurationElement
    {
        [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public string Name
        {
            get
            {
                return this["name"] as string;
            }
        }

        [ConfigurationProperty("type", IsRequired = true)]
        public string Type
        {
            get 
            {
                return this["type"] as string;
            }
        }

        [ConfigurationProperty("level", IsRequired = false, DefaultValue = Level.Debug)]
        public Level Level
        {
            get
            {
                return EnumHelper.Object2Enum<Level>(this["level"], Level.Debug);
            }
        }

        [ConfigurationProperty("enable", IsRequired = false, DefaultValue = true)]
        public bool Enable
        {
            get
            {
                // The direct cast depends on the configuration system supplying a bool; a missing
                // attribute yields the declared default true.
                return (bool)this["enable"];
            }
        }

        /// <summary>
        /// Holds the name/value pairs written as nested entries inside an appender element.
        /// </summary>
        [ConfigurationProperty("",IsDefaultCollection = true)]
        public NameValueConfigurationCollection Props
        {
            get 
            {
                return this[""] as NameValueConfigurationCollection;
            }
        }
    }
}

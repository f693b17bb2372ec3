/*
 * Reads and edits an XML settings file of Add elements, each with Key and Value attributes, under
 * a Configuration root. Reads deserialize the file into Configuration objects through
 * OperatorBase's Read. Edits change the XmlDocument loaded in the constructor; Save then writes it
 * back, and ClearCache drops cached data so later reads see the change. Empty values can be
 * replaced according to the empty-value option in the stored system setting or in the Excel
 * settings. DefaultInstance is built on first use for the mapped settings path and is dropped by
 * Save.
 */
namespace GalraNix.XmlConfigData
{
    using System;
    using System.Collections.Generic;
    using GalraNix.Const;
    using GalraNix.Entity;
    using GalraNix.Helper;
    using System.Xml;
    using LanraVel;
    using GalraNix.Globals;
    using System.Xml.Serialization;

    public class OfficeSettingsOperator : OperatorBase
    {
        protected XmlDocument xmlDocument;
        protected string xmlFilePath;

        public OfficeSettingsOperator(string filePath)
        {
            this.xmlDocument = new XmlDocument();
            // XmlDocument.Load throws if the file is missing or not well-formed XML, so
            // construction fails too.
            this.xmlDocument.Load(filePath);
            this.xmlFilePath = filePath;
        }

        /// <summary>
        /// Type names match case-insensitively. Non-empty strings and datetimes come back as text,
        /// and non-empty numbers and values of an unlisted type come back unchanged. Empty input goes
        /// through FixEmptyValue. For example, ("int", null) becomes "--" when the empty option is
        /// LineValue, and int 0 when no setting exists.
        /// </summary>
        public object FixValue(string typeName, object val)
        {
            var isEmpty = IsEmptyObject(val);
            if (string.Compare(typeName, "string", true) == 0)
            {
                if (!isEmpty)
                {
                    return val.ToString();
                }
                else
                {
                    return FixEmptyValue<string>(val);
                }
            }
            else if (string.Compare(typeName, "datetime", true) == 0)
            {
                if (!isEmpty)
                {
                    return val.ToString();
                }
                else
                {
                    return FixEmptyValue<string>(val);
                }
            }
            else if (string.Compare(typeName, "int", true) == 0 || string.Compare(typeName, "decimal", true) == 0 || string.Compare(typeName, "double", true) == 0 || string.Compare(typeName, "long", true) == 0 || string.Compare(typeName, "short", true) == 0)
            {
                if (!isEmpty)
                {
                    return val;
                }
                else
                {
                    return FixEmptyValue<double>(val);
                }
            }
            if (!isEmpty)
                return val;
            return FixEmptyValue<string>(val);
        }

        static bool IsEmptyObject(object val)
        {
            // Whitespace counts as not empty. DBNull.Value counts as empty because its ToString
            // gives an empty string.
            if (val == null || string.IsNullOrEmpty(val.ToString()))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Types are matched by Name alone, case-insensitively. Every listed numeric type gets a
        /// boxed int 0, not a value of T. Any other T gets default(T), which is null for reference
        /// types.
        /// </summary>
        public static object Default<T>()
        {
            Type matchT = typeof(T);
            if (string.Compare(matchT.Name, typeof(string).Name, true) == 0)
            {
                return string.Empty;
            }
            else if(string.Compare(matchT.Name, typeof(DateTime).Name, true) == 0)
            {
                return new DateTime(1900,1,1);
            }
            else if(string.Compare(matchT.Name, typeof(int).Name, true) == 0 || string.Compare(matchT.Name, typeof(decimal).Name, true) == 0 || string.Compare(matchT.Name, typeof(double).Name, true) == 0 || string.Compare(matchT.Name, typeof(long).Name, true) == 0 || string.Compare(matchT.Name, typeof(short).Name, true) == 0)
            {
                return 0;
            }
            return default(T);
        }

        private static OfficeSettingsOperator _DefaultInstance;
        public static OfficeSettingsOperator DefaultInstance
        {
            get
            {
                // Save on any instance clears _DefaultInstance, so the next read reloads the file.
                _DefaultInstance = _DefaultInstance ?? Instance(RuntimeHelper.MapRootPath(ConstPath.OfficeSettingsXmlPath));
                return _DefaultInstance;
            }
        }

        protected static OfficeSettingsOperator Instance(string filePath)
        {
            return new OfficeSettingsOperator(filePath);
        }

        public IEnumerable<ConfigurationAdd> GetConfigurations()
        {
            return GetConfigurations("");
        }

        public IEnumerable<ConfigurationAdd> GetConfigurations(string key)
        {
            // Only ExcelSystemKey clears the cache first, so that key is always read fresh from
            // the file while others may come from the cache. When the file has no Add elements,
            // Items is null and an empty array is returned.
            if (key.Equals(ConstOfficeSettings.ExcelSystemKey))
            {
                ClearCache(xmlFilePath);
            }
            return Read<Configuration>(xmlFilePath).Items ?? new ConfigurationAdd[] { };
        }

        public ConfigurationAdd GetConfiguration(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return null;
            }
            // Keys match case-insensitively, and the first match wins.
            foreach (ConfigurationAdd config in this.GetConfigurations(key))
            {
                if (string.Compare(config.Key, key, true) == 0)
                {
                    return config;
                }
            }
            return null;
        }

        public T GetConfiguration<T>(string key)
        {
            // This reads through DefaultInstance rather than this instance. A missing key or an
            // empty Value gives default(T).
            var config = DefaultInstance.GetConfiguration(key);
            if (config != null && !string.IsNullOrEmpty(config.Value))
            {
                return JSONHelper.DeserializeObject<T>(config.Value);
            }
            return default(T);
        }

        public void Add(IEnumerable<ConfigurationAdd> configurations)
        {
            var sender = this;
            // Removing before inserting keeps one entry per key, and each insert goes to the
            // front. So if the input repeats a key, the later item wins, and the new items end up
            // in reverse input order ahead of older entries.
            foreach (ConfigurationAdd add in configurations)
            {
                sender.RemoveConfig(add.Key);
                sender.InsertConfig(add);
            }
            sender.Save();
            ClearCache(xmlFilePath);
        }

        protected void ClearCache(string filepath)
        {
            base.ClearCache(filepath);
            // Resetting _Config makes FixEmptyValue load the system setting again on its next
            // call.
            _Config = null;
        }

        public void Remove(List<string> configurationKeys)
        {
            var sender = this;
            foreach (string add in configurationKeys)
            {
                sender.RemoveConfig(add);
            }
            sender.Save();
            ClearCache(xmlFilePath);
        }

        private GalraNix.Entity.SystemSetting _Config;
        private object FixEmptyValue<T>(object val)
        {
            GalraNix.Entity.SystemSetting item = _Config ?? (_Config = OfficeSettingsOperator.DefaultInstance.GetConfiguration<GalraNix.Entity.SystemSetting>(ConstOfficeSettings.SystemSettingKey));
            if (item != null)
            {
                switch (item.EmptyOption)
                {
                    case EmptyType.EmptyString:
                        return string.Empty;

                    case EmptyType.NullValue:
                        // This branch returns the text "NULL", whereas FixExcelEmptyValue returns
                        // a real null for the same option.
                        return "NULL";

                    case EmptyType.LineValue:
                        return "--";

                    case EmptyType.ZeroValue:
                        return "0";
                }
            }
            // Reached when no system setting is stored or when its option matches none of the four
            // cases.
            return Default<T>();
        }

        public static object FixExcelEmptyValue<T>()
        {
            // The option comes from ExcelGlobal.ExcelSettings, not from this file, and T matters
            // only for the fallback.
            ExcelSetting item = ExcelGlobal.ExcelSettings;
            if (item != null)
            {
                switch (item.EmptyOption)
                {
                    case EmptyType.EmptyString:
                        return string.Empty;

                    case EmptyType.NullValue:
                        return null;

                    case EmptyType.LineValue:
                        return "--";

                    case EmptyType.ZeroValue:
                        return "0";
                }
            }
            return Default<T>();
        }

        protected void RemoveConfig(string key)
        {
            XmlNode node = this.xmlDocument.SelectSingleNode("Configuration");
            foreach (XmlNode node2 in node.ChildNodes)
            {
                // Only the first match is removed, and returning at once also avoids changing
                // ChildNodes while iterating over it. A child with no Key attribute, such as a
                // comment node, makes this line throw NullReferenceException.
                if (string.Compare(node2.Attributes["Key"].Value, key, true) == 0)
                {
                    node.RemoveChild(node2);
                    return;
                }
            }
        }

        public void InsertConfig(ConfigurationAdd config)
        {
            XmlNode node = this.xmlDocument.SelectSingleNode("Configuration");
            XmlElement newChild = this.xmlDocument.CreateElement("Add");
            newChild.SetAttribute("Key", config.Key);
            newChild.SetAttribute("Value", config.Value);
            // New entries go first among the root's children.
            if (node.ChildNodes.Count > 0)
            {
                node.InsertBefore(newChild, node.FirstChild);
            }
            else
            {
                node.AppendChild(newChild);
            }
        }

        public void Save()
        {
            this.xmlDocument.Save(this.xmlFilePath);
            // Dropping the default instance makes DefaultInstance reload the saved file on its
            // next access.
            _DefaultInstance = null;
        }
    }
}

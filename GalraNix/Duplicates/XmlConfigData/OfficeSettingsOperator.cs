/*
 * Reads and edits a key/value XML settings file whose root Configuration element holds Add
 * elements with Key and Value attributes. Edits change an XmlDocument loaded in the constructor
 * and reach disk only on Save, while lookups go through the inherited Read<Configuration> on the
 * same path. A lazily built static DefaultInstance serves most callers and is discarded on every
 * Save. Empty cell values are mapped through the EmptyOption of a SystemSetting entry, or of
 * ExcelGlobal.ExcelSettings in the static variant.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using GalraNix.Const;
using LanraVel;
using GalraNix.Entity;
using GalraNix.Globals;
using GalraNix.Helper;
using System.Configuration;

namespace GalraNix.XmlConfigData
{
    public class OfficeSettingsOperator : OperatorBase
    {
        protected string xmlFilePath;
        /// <summary>
        /// Shared instance behind DefaultInstance; Save sets it to null so the next access loads
        /// the file again.
        /// </summary>
        private static OfficeSettingsOperator _DefaultInstance;
        /// <summary>
        /// Holds the loaded file plus any RemoveConfig and InsertConfig edits until Save writes it
        /// back.
        /// </summary>
        protected XmlDocument xmlDocument = new XmlDocument();
        public OfficeSettingsOperator(string filePath)
        {
            xmlDocument.Load(filePath);
            xmlFilePath = filePath;
        }

        /// <summary>
        /// Maps a raw value to what a cell shows. Type names compare case-insensitively, and a
        /// non-empty value of an unknown type name is returned unchanged.
        /// </summary>
        public object FixValue(string typeName, object val)
        {
            // Null, or a value whose ToString is null or empty, counts as empty; whitespace does
            // not.
            var isEmpty = IsEmptyObject(val);
            if (string.Compare(typeName, "string", true) == 0)
            {
                return isEmpty ? FixEmptyValue<string>(val) :val.ToString();
            }
            else if (string.Compare(typeName, "datetime", true) == 0)
            {
                return isEmpty ? FixEmptyValue<string>(val) :val.ToString();
            }
            else if (string.Compare(typeName, "int", true) == 0
                || string.Compare(typeName, "decimal", true) == 0
                || string.Compare(typeName, "double", true) == 0
                || string.Compare(typeName, "long", true) == 0
                || string.Compare(typeName, "short", true) == 0)
            {
                // Non-empty numbers come back unconverted. Example: typeName "INT", val "" and
                // EmptyOption LineValue gives "--"; with no SystemSetting it gives
                // Default<double>(), a boxed int 0.
                return isEmpty ? FixEmptyValue<double>(val) : val;
            }

            // Unknown or null type names end here: non-empty values pass through, empty ones map
            // as strings do.
            if (!isEmpty)
                return val;
            return FixEmptyValue<string>(val);
        }
        private static bool IsEmptyObject(object val)
        {
            if (val!=null)
            {
                if (!string.IsNullOrEmpty(val.ToString()))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Matches on the simple type name, case-insensitively; all five numeric types yield a
        /// boxed int 0 rather than a value of T, and any other type gets default(T).
        /// </summary>
        public static object Default<T>()
        {
            var type = typeof(T);
            if (string.Compare(type.Name, typeof(string).Name, true) == 0)
            {
                return string.Empty;
            }
            else if (string.Compare(type.Name, typeof(DateTime).Name, true) == 0)
            {
                return new DateTime(1900, 1, 1);
            }
            else if (string.Compare(type.Name, typeof(int).Name, true) == 0
                 || string.Compare(type.Name, typeof(decimal).Name, true) == 0
                 || string.Compare(type.Name, typeof(double).Name, true) == 0
                 || string.Compare(type.Name, typeof(long).Name, true) == 0
                 || string.Compare(type.Name, typeof(short).Name, true) == 0)
            {
                return 0;
            }
            return default(T);

        }



        public static OfficeSettingsOperator DefaultInstance
        {
            get
            {
                // Built on first access from the mapped settings path and kept until Save clears
                // it.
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
            // Only the exact, case-sensitive ExcelSystemKey forces ClearCache before reading; a
            // null key throws here.
            if (key.Equals(ConstOfficeSettings.ExcelSystemKey))
                ClearCache(xmlFilePath);
            // Reads through the inherited Read, not xmlDocument, so unsaved edits are not seen;
            // null Items yields an empty array.
            var configs = (Read<Configuration>(xmlFilePath) as Configuration).Items ?? new ConfigurationAdd[0];
            return configs;
        }

        public ConfigurationAdd GetConfiguration(string key)
        {
            if (string.IsNullOrEmpty(key))
                return null;
            var configs = GetConfigurations(key);
            foreach (var item in configs)
            {
                // The first case-insensitive key match wins; a null or empty key has already
                // returned null.
                if (string.Compare(item.Key, key, true) == 0)
                {
                    return item;
                }
            }
            return null;
        }
        
        public T GetConfiguration<T>(string key)
        {
            // Looks up on DefaultInstance, not this instance; a missing entry or empty Value
            // returns default(T), otherwise Value is parsed as JSON.
            var configAdd = DefaultInstance.GetConfiguration(key);
            if (configAdd!=null)
            {
                if (!string.IsNullOrEmpty(configAdd.Value))
                {
                    return JSONHelper.DeserializeObject<T>(configAdd.Value);
                }
            }

            return default(T);
        }

        /// <summary>
        /// Each item replaces the first entry with the same key and is placed at the top; one Save
        /// then writes every change.
        /// </summary>
        public void Add(IEnumerable<ConfigurationAdd> configurations)
        {
            var opHelper = this;
            foreach (var item in configurations)
            {
                opHelper.RemoveConfig(item.Key);
                opHelper.InsertConfig(item);
            }
            opHelper.Save();
            // Runs after Save and resets _Config, so FixEmptyValue reloads SystemSetting.
            ClearCache(xmlFilePath);
        }

        /// <summary>
        /// Calls the base ClearCache for the path and also drops the cached SystemSetting.
        /// </summary>
        protected void ClearCache(string filepath)
        {
            base.ClearCache(filepath);
            this._Config = null;
        }
        /// <summary>
        /// Keys with no matching entry are skipped; the file is saved even if nothing was removed.
        /// </summary>
        public void Remove(List<string> configurationKeys)
        {
            var opHelper = this;
            foreach (var item in configurationKeys)
            {
                opHelper.RemoveConfig(item);
            }
            opHelper.Save();
            ClearCache(xmlFilePath);
        }

        /// <summary>
        /// Filled by FixEmptyValue; while the entry is missing it stays null and is looked up again
        /// on each call.
        /// </summary>
        private SystemSetting _Config;
        private object FixEmptyValue<T>(object val)
        {

            _Config =_Config ?? DefaultInstance.GetConfiguration<SystemSetting>(ConstOfficeSettings.SystemSettingKey);
            if (_Config!=null)
            {
                // EmptyString gives "", NullValue the text "NULL", LineValue "--", ZeroValue "0";
                // any other option falls through to Default<T>().
                switch (_Config.EmptyOption)
                {
                    case EmptyType.EmptyString:
                        return string.Empty;
                    case EmptyType.NullValue:
                        return "NULL";
                    case EmptyType.LineValue:
                        return "--";
                    case EmptyType.ZeroValue:
                        return "0";
                }
            }
            return Default<T>();
        }

        /// <summary>
        /// Same mapping, read from ExcelGlobal.ExcelSettings on every call, except that NullValue
        /// returns a real null instead of the text "NULL".
        /// </summary>
        public static object FixExcelEmptyValue<T>()
        {
            var _excelConifg = ExcelGlobal.ExcelSettings;
            if (_excelConifg != null)
            {
                switch (_excelConifg.EmptyOption)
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


        protected  void RemoveConfig(string key)
        {
            // Every child of the root must be an element with a Key attribute, or the comparison
            // below throws.
            var root = xmlDocument.SelectSingleNode("Configuration");
            foreach (XmlNode node in root.ChildNodes)
            {
                if (string.Compare(node.Attributes["Key"].Value, key, true) == 0)
                {
                    root.RemoveChild(node);
                    // Only the first match is removed; returning at once also stops the loop from
                    // going on over the changed collection.
                    return;
                }
            }
        }

        public  void InsertConfig(ConfigurationAdd config)
        {
            XmlNode root =xmlDocument.SelectSingleNode("Configuration");
            XmlElement tempNode = xmlDocument.CreateElement("Add");
            tempNode.SetAttribute("Key", config.Key);
            tempNode.SetAttribute("Value", config.Value);
            // New entries go before the first child, so the newest sits on top; an empty root just
            // gets it appended.
            if (root.ChildNodes.Count > 0)
            {
                root.InsertBefore(tempNode, root.FirstChild);
            }
            else
            {
                root.AppendChild(tempNode);
            }
        }

        public void Save()
        {
            xmlDocument.Save(xmlFilePath);
            // The next DefaultInstance access reloads the saved file; references already held keep
            // their old document.
            _DefaultInstance = null;
        }

    }
}

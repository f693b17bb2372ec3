using LanraVel;
using GalraNix.Const;
using GalraNix.Entity;
using GalraNix.Globals;
using GalraNix.XmlConfigData;
using System;
using System.Linq;

namespace GalraNix.XmlConfigData
{
    public class ExcelSettingsOperator
    {
        /// <summary>
        /// SettingCache
        /// </summary>
        public static readonly string ExcelSettingCacheKey = "D666AB08-2D03-4FA4-AA8E-38122E6C44DA";

        public static void SaveSettings(ExcelSetting ess)
        {
            var serilizeobject = JSONHelper.SerializeObject(ess);
            var configinfo = new ConfigurationAdd();
            configinfo.Key = ConstOfficeSettings.ExcelSystemKey;
            configinfo.Value = serilizeobject;
            OfficeSettingsOperator.DefaultInstance.Add(new ConfigurationAdd[] { configinfo});
        }

        public static ExcelSetting GetSettings()
        {
            if (DomainCache.Contains(ExcelSettingCacheKey))
                return (ExcelSetting)DomainCache.GetData(ExcelSettingCacheKey);

            var configinfo = OfficeSettingsOperator.DefaultInstance.GetConfiguration(ConstOfficeSettings.ExcelSystemKey);
            if (configinfo == null || configinfo.Value.Trim().Length < 1)
            { return null; }
            var deserializeObject = JSONHelper.DeserializeObject<ExcelSetting>(configinfo.Value);
            DomainCache.SetData(ExcelSettingCacheKey, deserializeObject, 3000);
            return deserializeObject;
        }

        static ExcelSetting config = OfficeSettingsOperator.DefaultInstance.GetConfiguration<ExcelSetting>( ConstOfficeSettings.ExcelSystemKey);

        public static ExcelSetting GetExcelSettings()
        {
            var configinfo = OfficeSettingsOperator.DefaultInstance.GetConfiguration(ConstOfficeSettings.ExcelSystemKey);
            if (configinfo == null || configinfo.Value.Trim().Length < 1)
            { return null; }
            var deserializeObject = JSONHelper.DeserializeObject<ExcelSetting>(configinfo.Value);
            DomainCache.SetData(ExcelSettingCacheKey, deserializeObject, 3000);
            return deserializeObject;
        }

        /// <summary>
        /// 根据空格选项处理空值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="val"></param>
        /// <returns></returns>
        static object FixEmptyValue<T>(object val)
        {
            var fmOption = ExcelGlobal.ExcelSettings;
            if (fmOption != null)
            {
                switch (fmOption.EmptyOption)
                {
                    case GalraNix.Globals.EmptyType.EmptyString:
                        return string.Empty;
                    case GalraNix.Globals.EmptyType.NullValue:
                        return "NULL";
                    case GalraNix.Globals.EmptyType.LineValue:
                        return "--";
                    case GalraNix.Globals.EmptyType.ZeroValue:
                        return "0";
                }
            }
            return OfficeSettingsOperator.Default<T>();
        }

        public static object FixValue(string typeName, object val)
        {
            var isEmpty = IsEmptyObject(val);
            if (string.Compare(typeName, "string", true) == 0)
            {
                return isEmpty ? FixEmptyValue<string>(val) : val.ToString();
            }
            if (string.Compare(typeName, "datetime", true) == 0)
            {
                return isEmpty ? FixEmptyValue<string>(val) : val.ToString();
            }
            if (string.Compare(typeName, "int", true) == 0 || string.Compare(typeName, "decimal", true) == 0 ||
                string.Compare(typeName, "double", true) == 0 || string.Compare(typeName, "long", true) == 0 || string.Compare(typeName, "short", true) == 0)
            {
                return isEmpty ? FixEmptyValue<double>(val) : val;
            }
            return isEmpty ? FixEmptyValue<string>(val) : val;
        }
        static bool IsEmptyObject(object val)
        {
            if (val != null)
            {
                if (!string.IsNullOrEmpty(val.ToString()))
                {
                    return false;
                }
            }
            return true;
        }

    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class Configuration
    {

        private ConfigurationAdd[] itemsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Add", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ConfigurationAdd[] Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class ConfigurationAdd
    {

        private string keyField;

        private string valueField;

        public ConfigurationAdd()
        {
            
        }

        public ConfigurationAdd(string key, string value)
        {
            this.keyField = key;
            this.valueField = value;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Key
        {
            get
            {
                return this.keyField;
            }
            set
            {
                this.keyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }
}

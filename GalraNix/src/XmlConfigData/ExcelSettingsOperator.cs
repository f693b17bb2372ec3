/*
 * Stores and reads the Excel function settings as JSON under ConstOfficeSettings.ExcelSystemKey
 * through OfficeSettingsOperator.DefaultInstance, keeping a deserialized copy in DomainCache under
 * ExcelSettingCacheKey. GetSettings serves from that cache when the entry is present; otherwise it
 * reads, deserializes and caches. GetExcelSettings always reads the store and refreshes the cache.
 * FixValue turns a cell value into output by type name, replacing empty values according to the
 * EmptyOption of ExcelGlobal.ExcelSettings.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using LanraVel;
using GalraNix.Const;
using GalraNix.Entity;
using GalraNix.Globals;

namespace GalraNix.XmlConfigData
{
    public class ExcelSettingsOperator
    {
        #region 操作Excel函数系统配置

        public static readonly string ExcelSettingCacheKey = "D666AB08-2D03-4FA4-AA8E-38122E6C44DA"; 

        /// <summary>
        /// 保存Excel函数系统配置
        /// </summary>
        /// <param name="ess"></param>
        public static void SaveSettings(ExcelSetting ess)
        {
            // SaveSettings writes only to the settings store and leaves the cached object under
            // ExcelSettingCacheKey as it is, so GetSettings can keep returning the earlier
            // settings while that entry remains.
            string configValue = JSONHelper.SerializeObject(ess);
            ConfigurationAdd add = new ConfigurationAdd();
            add.Key = ConstOfficeSettings.ExcelSystemKey;
            add.Value = configValue; 
            OfficeSettingsOperator.DefaultInstance.Add(new[] { add });
        }

        private static ExcelSetting config = OfficeSettingsOperator.DefaultInstance.GetConfiguration<ExcelSetting>(ConstOfficeSettings.ExcelSystemKey);

        public static ExcelSetting GetSettings()
        {
            if (GalraNix.Globals.DomainCache.Contains(ExcelSettingCacheKey))
            {
                return (ExcelSetting)GalraNix.Globals.DomainCache.GetData(ExcelSettingCacheKey);
            }
            ConfigurationAdd config = OfficeSettingsOperator.DefaultInstance.GetConfiguration(ConstOfficeSettings.ExcelSystemKey);
            // A missing or whitespace-only entry returns null without caching anything, so the
            // next call looks it up in the store again.
            if (config == null || config.Value.Trim().Length < 1)
            {
                return null;
            }
            ExcelSetting es = JSONHelper.DeserializeObject<ExcelSetting>(config.Value);
            GalraNix.Globals.DomainCache.SetData(ExcelSettingCacheKey, es, 3000L);
            return es;
        }

        public static ExcelSetting GetExcelSettings()
        {
            // Unlike GetSettings, this never checks the cache first: each call reads the store and
            // overwrites the cached entry.
            ConfigurationAdd config = OfficeSettingsOperator.DefaultInstance.GetConfiguration(ConstOfficeSettings.ExcelSystemKey);
            if (config == null || config.Value.Trim().Length < 1)
            {
                return null;
            }
            ExcelSetting es = JSONHelper.DeserializeObject<ExcelSetting>(config.Value);
            GalraNix.Globals.DomainCache.SetData(ExcelSettingCacheKey, es, 3000L);
            return es;
        }
        #endregion
        #region 修正Excel输出值

        /// <summary>
        /// 修正空值输出
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="val"></param>
        /// <returns></returns>
        private static object FixEmptyValue<T>(object val)
        {
            ExcelSetting es = ExcelGlobal.ExcelSettings;
            if (es != null)
            {
                // ZeroValue yields the string "0" and NullValue the text "NULL", not a numeric
                // zero or a null reference; any other enum value falls back to Default<T>.
                switch (es.EmptyOption)
                {
                    case EmptyType.EmptyString:
                        return string.Empty;
                    case EmptyType.NullValue:
                        return "NULL";
                    case EmptyType.LineValue:
                        return "--";
                    case EmptyType.ZeroValue:
                        return "0";
                    default:
                        return OfficeSettingsOperator.Default<T>();
                }
            }
            // With no settings loaded, the result is OfficeSettingsOperator.Default<T>() for the
            // type FixValue chose.
            return OfficeSettingsOperator.Default<T>();
        }

        /// <summary>
        /// 根据值对象类型输出合适的值
        /// </summary>
        /// <param name="typeName"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        public static object FixValue(string typeName, object val)
        {
            // Example: with EmptyOption LineValue, FixValue("INT", null) is empty, matches the
            // numeric branch ignoring case and returns "--", while FixValue("int", 5) returns the
            // boxed 5 unchanged.
            bool isEmpty = IsEmptyObject(val);
            if (string.Compare(typeName, "string", true) == 0)
            {
                if (!isEmpty)
                    return val.ToString(); 
                return FixEmptyValue<string>(val);
            }
            if (string.Compare(typeName, "datetime", true) == 0)
            {
                // A non-empty datetime is rendered with ToString, so its text follows the current
                // culture's format.
                if (!isEmpty)
                    return val.ToString();
                return FixEmptyValue<string >(val);               
            }
            if (string.Compare(typeName, "int", true) == 0
                  || string.Compare(typeName, "decimal", true) == 0
                  || string.Compare(typeName, "double", true) == 0
                  || string.Compare(typeName, "long", true) == 0
                  || string.Compare(typeName, "short", true) == 0)
            {
                if (!isEmpty)
                    return val;
                return FixEmptyValue<Double>(val);                 
            }
            // Unrecognized type names keep non-empty values as they are and treat empty ones like
            // strings.
            if (!isEmpty)
                return val;
            return FixEmptyValue<string>(val);      
           
        }

        /// <summary>
        /// 判断是否空值或者长度小于1
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        private static bool IsEmptyObject(object val)
        {
            // DBNull.Value turns into an empty string, so database nulls count as empty; a string
            // of spaces does not.
            if (val == null || string.IsNullOrEmpty(val.ToString()))
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}

/*
 * Looks up indicator-function mappings and per-function parameter settings from two XML files
 * whose paths come from the PathHelper singleton. The files are loaded once into static
 * XmlDocuments when the class is first used, and the mapping file is also turned into a list of
 * IndicatorFunctionMap used to fill parameter defaults. Lookups build XPath queries with
 * string.Format, read child elements by name, and return null when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using LanraVel;
using GalraNix.Entity;
using GalraNix.Helper;
using PathHelper = GalraNix.Helper.PathHelper;

namespace BrisaTia.Utils
{
    public class IndicatorFunctionUtility
    {
        /// <summary>
        /// Static initializers run in textual order on first use; if a file cannot be loaded or
        /// parsed, the class fails with a TypeInitializationException and stays unusable for the
        /// life of the application domain.
        /// </summary>
        static XmlDocument xmlDocument = LoadExtensionParameter(Singleton<PathHelper>.Instance.IndicatorFunctionMappingPath);

        static XmlDocument xml_ExtensionParameter = LoadExtensionParameter(Singleton<PathHelper>.Instance.ExtensionParametersPath);

        /// <summary>
        /// Filled once at type initialization from the same mapping file as xmlDocument; later
        /// expiry of the cache entry does not refresh this list.
        /// </summary>
        static IList<LanraVel.IndicatorFunctionMap> IndicatorCacheList = GetIndicatoDefultValue(Singleton<PathHelper>.Instance.IndicatorFunctionMappingPath);

        static IList<LanraVel.IndicatorFunctionMap> GetIndicatoDefultValue(string path)
        {
            DictionaryCache cacheMag = new DictionaryCache();

            // A cache miss, or an entry that is not a List<IndicatorFunctionMap>, makes the
            // as-cast yield null and triggers a fresh read of the XML.
            IList<LanraVel.IndicatorFunctionMap> indicatorCache = cacheMag.Get("IndicatorFunctionMapping") as List<LanraVel.IndicatorFunctionMap>;
            if (indicatorCache == null)
            {
                var indicatorList = XmlHelper<LanraVel.IndicatorFunctionMap>.XmlToEntityListByPath(path);
                // The freshly read list is cached under the same key with a five-minute sliding
                // expiration and returned directly.
                cacheMag.Set("IndicatorFunctionMapping", indicatorList, CacheOptions.SlidingExpiration(new TimeSpan(0, 5, 0)));
                return indicatorList;
            }
            return indicatorCache;
        }
        private static XmlDocument LoadExtensionParameter(string path)
        {
            XmlDocument xml = new XmlDocument();
            // Load throws if the file is missing or not well-formed XML; nothing here catches it.
            xml.Load(path);
            return xml;
        }
        
        /// <summary>
        /// 根据windnumber获取指标函数
        /// </summary>
        /// <param name="windCode"></param>
        /// <param name="parameterName"></param>
        /// <returns></returns>
        public static LanraVel.IndicatorFunctionMap GetIndicatorFunctionByWindCode(string windCode, string parameterName)
        {
            // Both values are placed inside single-quoted XPath literals, so a value containing a
            // single quote makes the expression invalid. Only the first IndicatorFunctionMap
            // matching both WindNumber and ParameterName is used.
            XmlNode indicatorFunctionNode = xmlDocument.SelectSingleNode(string.Format("IndicatorFunctionMaps/IndicatorFunctionMap[WindNumber='{0}'][ParameterName='{1}']", windCode,parameterName));
            if (indicatorFunctionNode != null)
            {
                // Each of the six child elements must exist, or reading InnerText throws
                // NullReferenceException; State must be an integer string such as "1", or
                // int.Parse throws FormatException.
                return new LanraVel.IndicatorFunctionMap
                {
                    FunctionCode = indicatorFunctionNode.SelectSingleNode("FunctionCode").InnerText,
                    IndCode = indicatorFunctionNode.SelectSingleNode("IndCode").InnerText,
                    ItemName = indicatorFunctionNode.SelectSingleNode("ItemName").InnerText,
                    ParameterName = indicatorFunctionNode.SelectSingleNode("ParameterName").InnerText,
                    State = int.Parse(indicatorFunctionNode.SelectSingleNode("State").InnerText),
                    WindNumber = indicatorFunctionNode.SelectSingleNode("WindNumber").InnerText
                };
            }

            return null;
        }
        
        /// <summary>
        /// 根据函数名称获取函数的参数配置信息
        /// </summary>
        /// <param name="functionName"></param>
        public static ExtensionParameters GetExtensionParametersByFunName(string functionName)
        {
            ExtensionParameters entity = null;
            // The function name is matched exactly as given, case included; the overloads below
            // upper-case it first.
            XmlNode extensionParametersNode = xml_ExtensionParameter.SelectSingleNode(string.Format("Root/ExtensionParameters[FunctionName='{0}']", functionName));
            if (extensionParametersNode != null)
            {
                entity = new ExtensionParameters();
                entity.FunctionName = extensionParametersNode.SelectSingleNode("FunctionName").InnerText;
                List<ObjectParamter> parameters = new List<ObjectParamter>();
                XmlNode parametersNode = extensionParametersNode.SelectSingleNode("Parameters");
                // A matching ExtensionParameters node with no Parameters child makes
                // parametersNode null and throws here; an empty Parameters element gives an empty
                // list.
                foreach (XmlNode node in parametersNode.SelectNodes("Parameter"))
                {
                    ObjectParamter objectParamter = new ObjectParamter()
                    {
                        DefaultValue = node.SelectSingleNode("DefaultValue").InnerText,
                        Description = node.SelectSingleNode("Description").InnerText,
                        Name = node.SelectSingleNode("Name").InnerText,
                        ParaType = node.SelectSingleNode("ParaType").InnerText,
                        Type = node.SelectSingleNode("Type").InnerText
                    };
                    parameters.Add(objectParamter);
                }
                entity.Parameters = parameters;
            }
            return entity;
        }

        public static ExtensionParameters GetExtensionParametersByFunName(string functionName,string indicatorCode)
        {
            ExtensionParameters entity = null;
            // ToUpper uses the current culture and throws NullReferenceException on a null
            // functionName.
            XmlNode extensionParametersNode = xml_ExtensionParameter.SelectSingleNode(string.Format("Root/ExtensionParameters[FunctionName='{0}']", functionName.ToUpper()));
            if (extensionParametersNode != null)
            {
                entity = new ExtensionParameters();
                entity.FunctionName = extensionParametersNode.SelectSingleNode("FunctionName").InnerText;
                List<ObjectParamter> parameters = new List<ObjectParamter>();
                XmlNode parametersNode = extensionParametersNode.SelectSingleNode("Parameters");
                XmlNodeList listNode = parametersNode.SelectNodes("Parameter");
                for (int i = 0, n = listNode.Count; i < n; i++)
                {
                    XmlNode node = listNode[i];
                    // When indicatorCode is found in IndicatorCacheList, every parameter gets the
                    // same substitute default: if an entry with IndCode "A1" has WindNumber "W9",
                    // all DefaultValue fields become "W9"; otherwise each keeps its XML text.
                    ObjectParamter objectParamter = new ObjectParamter()
                    {
                        DefaultValue = GetDefaultValue(node.SelectSingleNode("DefaultValue").InnerText,indicatorCode),
                        Description = node.SelectSingleNode("Description").InnerText,
                        Name = node.SelectSingleNode("Name").InnerText,
                        ParaType = node.SelectSingleNode("ParaType").InnerText,
                        Type = node.SelectSingleNode("Type").InnerText
                    };
                    parameters.Add(objectParamter);
                }
                entity.Parameters = parameters;
            }
            return entity;
        }
        
        ///增补参数管理增补方法
        public static ExtensionParameters GetExtensionParametersByFunName2(string functionName, string subjectWindNumber)
        {
            ExtensionParameters entity = null;
            XmlNode extensionParametersNode = xml_ExtensionParameter.SelectSingleNode(string.Format("Root/ExtensionParameters[FunctionName='{0}']", functionName.ToUpper()));
            if (extensionParametersNode != null)
            {
                entity = new ExtensionParameters();
                entity.FunctionName = extensionParametersNode.SelectSingleNode("FunctionName").InnerText;
                List<ObjectParamter> parameters = new List<ObjectParamter>();
                XmlNode parametersNode = extensionParametersNode.SelectSingleNode("Parameters");
                XmlNodeList listNode = parametersNode.SelectNodes("Parameter");
                for (int i = 0, n = listNode.Count; i < n; i++)
                {
                    XmlNode node = listNode[i];
                    // A non-empty subjectWindNumber overrides every parameter's configured
                    // default; null or empty keeps the XML DefaultValue text.
                    ObjectParamter objectParamter = new ObjectParamter()
                    {
                        DefaultValue = string.IsNullOrEmpty(subjectWindNumber) ? node.SelectSingleNode("DefaultValue").InnerText : subjectWindNumber,
                        Description = node.SelectSingleNode("Description").InnerText,
                        Name = node.SelectSingleNode("Name").InnerText,
                        ParaType = node.SelectSingleNode("ParaType").InnerText,
                        Type = node.SelectSingleNode("Type").InnerText
                    };
                    parameters.Add(objectParamter);
                }
                entity.Parameters = parameters;
            }
            return entity;
        }

        /// <summary>
        /// Scans IndicatorCacheList in order and takes the WindNumber of the first entry whose
        /// IndCode equals indicatorCode by ordinal string comparison.
        /// </summary>
        private static string GetDefaultValue(string defaultValue,string indicatorCode)
        {
            string windCode=string.Empty;
            foreach (var indData in IndicatorCacheList)
            {
                if (indData.IndCode == indicatorCode)
                {
                    windCode = indData.WindNumber;
                    break;
                }
            }
            // Falls back to the configured default both when no entry matches and when the matched
            // entry's WindNumber is empty.
            if (string.IsNullOrEmpty(windCode))
            {
                windCode = defaultValue;
            }

            return windCode;
        }
    }
}

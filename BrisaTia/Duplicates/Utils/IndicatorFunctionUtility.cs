/*
 * Looks up indicator-to-function mappings and extra function-parameter definitions in two XML
 * files whose paths come from the PathHelper singleton. The three static fields are filled in
 * textual order when the class is first used. The mapping file is loaded twice: once as an
 * XmlDocument for XPath lookups, and once as an entity list kept in a DictionaryCache. The
 * parameter file is loaded once as an XmlDocument. Each public method selects one node by XPath
 * and copies its child element texts into a new entity, returning null when nothing matches. If
 * either file fails to load, the type initializer fails and every member of the class throws.
 */
using System;
using System.Collections.Generic;
using LanraVel;
using System.Xml;
using GalraNix.Helper;
using GalraNix.Entity;

namespace BrisaTia.Utils
{
    public class IndicatorFunctionUtility
    {
        /// <summary>
        /// The mapping document is parsed once, at type initialisation, and reused by every
        /// GetIndicatorFunctionByWindCode call, so later edits to the file on disk are not seen.
        /// </summary>
        private static XmlDocument xmlDocument=LoadExtensionParameter(Singleton<PathHelper>.Instance.IndicatorFunctionMappingPath);

        // 额外函数参数配置文件
        private static XmlDocument xml_ExtensionParameter = LoadExtensionParameter(Singleton<PathHelper>.Instance.ExtensionParametersPath);

        /// <summary>
        /// This list is captured once into the field. GetDefaultValue always scans this captured
        /// instance and never asks the DictionaryCache again, even after the cache entry's sliding
        /// time has passed.
        /// </summary>
        private static IList<IndicatorFunctionMap> IndicatorCacheList = GetIndicatoDefultValue(Singleton<PathHelper>.Instance.IndicatorFunctionMappingPath);

        /// <summary>
        /// IndicatoDefultValue.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>IList.&lt;IndicatorFunctionMap&gt;.</returns>
        private static IList<IndicatorFunctionMap> GetIndicatoDefultValue(string path)
        {
            DictionaryCache cache = new DictionaryCache();
            // The 'as' cast yields null both when the key is absent and when the cached object is
            // not a List, and either case reloads the file.
            IList<IndicatorFunctionMap> list = cache.Get("IndicatorFunctionMapping") as List<IndicatorFunctionMap>;
            if (list == null)
            {
                list = XmlHelper<IndicatorFunctionMap>.XmlToEntityListByPath(path);
                // The entry is stored with a five-minute sliding expiration option, under the same
                // key that is read above.
                cache.Set("IndicatorFunctionMapping", list, CacheOptions.SlidingExpiration(new TimeSpan(0, 5, 0)));
            }

            return list;
        }


        /// <summary>
        /// 加载扩展函数参数配置文件
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private static XmlDocument LoadExtensionParameter(string path)
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.Load(path);
            return xmldoc;
        }


        /// <summary>
        /// 通过万得指标代码取得配置项
        /// </summary>
        /// <param name="windCode">万得指标代码.</param>
        /// <param name="parameterName">指标编码.</param>
        /// <returns>IndicatorFunctionMap.</returns>
        public static IndicatorFunctionMap GetIndicatorFunctionByWindCode(string windCode, string parameterName)
        {
            // A node matches only when both its WindNumber and its ParameterName children equal
            // the arguments. If several nodes match, the first in document order is used.
            XmlNode node = xmlDocument.SelectSingleNode(string.Format("IndicatorFunctionMaps/IndicatorFunctionMap[WindNumber='{0}'][ParameterName='{1}']", windCode, parameterName));
            if (node != null)
            {
                // Each of the six child elements must be present, because a missing one makes
                // SelectSingleNode return null and the InnerText read throw. State must hold
                // integer text, or int.Parse throws FormatException.
                IndicatorFunctionMap func = new IndicatorFunctionMap
                {
                    FunctionCode = node.SelectSingleNode("FunctionCode").InnerText,
                    IndCode = node.SelectSingleNode("IndCode").InnerText,
                    ItemName = node.SelectSingleNode("ItemName").InnerText,
                    ParameterName = node.SelectSingleNode("ParameterName").InnerText,
                    State = int.Parse(node.SelectSingleNode("State").InnerText),
                    WindNumber = node.SelectSingleNode("WindNumber").InnerText
                };
                return func;
            }
            return null;
        }


        /// <summary>
        /// 通过函数名称获取配置
        /// </summary>
        /// <param name="functionName"></param>       
        public static ExtensionParameters GetExtensionParametersByFunName(string functionName)
        {
            ExtensionParameters para = null;
            // The name is used exactly as given, so matching is case-sensitive here, while the
            // two-argument overloads upper-case it first; "abc" finds a FunctionName "ABC" only
            // through those overloads.
            XmlNode eleExPara = xml_ExtensionParameter.SelectSingleNode(string.Format("Root/ExtensionParameters[FunctionName='{0}']", functionName));
            if (eleExPara != null)
            {
                para = new ExtensionParameters();
                para.FunctionName = eleExPara.SelectSingleNode("FunctionName").InnerText;

                List<ObjectParamter> paraList = new List<ObjectParamter>();
                // A Parameters element is required, since SelectNodes is called on its result. If
                // it has no Parameter children, the result holds an empty list rather than null.
                foreach (XmlNode eleNode in eleExPara.SelectSingleNode("Parameters").SelectNodes("Parameter"))
                {
                    ObjectParamter p = new ObjectParamter();
                    // Here the default is copied verbatim from the file, with no substitution.
                    p.DefaultValue = eleNode.SelectSingleNode("DefaultValue").InnerText;
                    p.Description = eleNode.SelectSingleNode("Description").InnerText;
                    p.Name = eleNode.SelectSingleNode("Name").InnerText;
                    p.ParaType = eleNode.SelectSingleNode("ParaType").InnerText;
                    p.Type = eleNode.SelectSingleNode("Type").InnerText;

                    paraList.Add(p);
                }
                para.Parameters = paraList;
            }
            return para;
        }



        /// <summary>
        /// 取得额外函数参数配置
        /// </summary>
        /// <param name="functionName">函数名称</param>
        /// <param name="indicatorCode">默认指标代码</param>
        /// <returns>扩展参数集.</returns>
        public static ExtensionParameters GetExtensionParametersByFunName(string functionName, string indicatorCode)
        {
            ExtensionParameters para = null;
            // The name is upper-cased before the lookup, so only entries stored in upper case can
            // match.
            XmlNode eleExPara = xml_ExtensionParameter.SelectSingleNode(string.Format("Root/ExtensionParameters[FunctionName='{0}']", functionName.ToUpper()));
            if (eleExPara != null)
            {
                para = new ExtensionParameters();
                para.FunctionName = eleExPara.SelectSingleNode("FunctionName").InnerText;

                List<ObjectParamter> paraList = new List<ObjectParamter>();

                XmlNodeList nodes = eleExPara.SelectSingleNode("Parameters").SelectNodes("Parameter");
                for (int i = 0, size=nodes.Count; i < size; i++)
			        {
                        XmlNode eleNode = nodes[i];

                        ObjectParamter p = new ObjectParamter();
                        // Every parameter in the set gets the same resolved default. For example,
                        // if a cached mapping has IndCode "A1" and WindNumber "W9", then
                        // indicatorCode "A1" sets each DefaultValue to "W9". An unmatched code
                        // keeps each parameter's own DefaultValue text.
                        p.DefaultValue = GetDefaultValue(eleNode.SelectSingleNode("DefaultValue").InnerText,indicatorCode);
                        p.Description = eleNode.SelectSingleNode("Description").InnerText;
                        p.Name = eleNode.SelectSingleNode("Name").InnerText;
                        p.ParaType = eleNode.SelectSingleNode("ParaType").InnerText;
                        p.Type = eleNode.SelectSingleNode("Type").InnerText;

                        paraList.Add(p); 
			}
                 
                para.Parameters = paraList;
            }
            return para;
        }

        /// <summary>
        /// 取得额外函数参数配置
        /// </summary>
        /// <param name="functionName"></param>
        /// <param name="subjectWindNumber">默认科目万得编码</param>
        public static ExtensionParameters GetExtensionParametersByFunName2(string functionName, string subjectWindNumber)
        {
            ExtensionParameters para = null;
            XmlNode eleExPara = xml_ExtensionParameter.SelectSingleNode(string.Format("Root/ExtensionParameters[FunctionName='{0}']", functionName.ToUpper()));
            if (eleExPara != null)
            {
                para = new ExtensionParameters();
                para.FunctionName = eleExPara.SelectSingleNode("FunctionName").InnerText;

                List<ObjectParamter> paraList = new List<ObjectParamter>();

                XmlNodeList nodes = eleExPara.SelectSingleNode("Parameters").SelectNodes("Parameter");
                for (int i = 0, size = nodes.Count; i < size; i++)
                {
                    XmlNode eleNode = nodes[i];

                    ObjectParamter p = new ObjectParamter();
                    // When subjectWindNumber is non-empty, it replaces every parameter's file
                    // default. When it is null or empty, the file defaults are kept.
                    p.DefaultValue = string.IsNullOrEmpty(subjectWindNumber) ? eleNode.SelectSingleNode("DefaultValue").InnerText : subjectWindNumber;
                    p.Description = eleNode.SelectSingleNode("Description").InnerText;
                    p.Name = eleNode.SelectSingleNode("Name").InnerText;
                    p.ParaType = eleNode.SelectSingleNode("ParaType").InnerText;
                    p.Type = eleNode.SelectSingleNode("Type").InnerText;

                    paraList.Add(p);
                }

                para.Parameters = paraList;
            }
            return para;
        }


        /// <summary>
        /// Scans the cached mapping list and takes the WindNumber of the first entry whose IndCode
        /// equals indicatorCode (ordinal, case-sensitive). If no entry matches, or the match has an
        /// empty WindNumber, defaultValue is returned. A null indicatorCode matches only an entry
        /// whose IndCode is null.
        /// </summary>
        private static string GetDefaultValue(string defaultValue,string indicatorCode)
        {
            string windCode = string.Empty;
            foreach (IndicatorFunctionMap item in IndicatorCacheList)
            {
                if (item.IndCode == indicatorCode)
                {
                    windCode = item.WindNumber;
                    break;
                }
            }

            if (string.IsNullOrEmpty(windCode))
                windCode = defaultValue;

            return windCode;
        }
    }
}

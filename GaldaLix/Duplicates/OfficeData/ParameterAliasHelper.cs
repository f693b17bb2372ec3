/*
 * Loads a list of parameter aliases from an XML file once, in the static constructor, and answers
 * lookups against it. FindKeyValue picks an alias entry by type code and function name. The two
 * Convert methods then translate between a stored field value and its display text using that
 * entry's Conversion pairs. The path comes from the PathHelper singleton, and the file is read
 * only on first use of the class, so later edits to it are not seen.
 */
using System.Collections.Generic;
using System.Linq;
using LanraVel;
using GalraNix.Entity;
using GalraNix.Helper;
using BrisaTia.Entity;

namespace GaldaLix.OfficeData
{
    /// <summary>
    /// 参数别名
    /// </summary>
    public class ParameterAliasHelper
    {
        static ParameterAliasHelper()
        {
            paramsAlias = GetParameterAliasXml();
        }

        private const string xmlParamAlias = "ParameterAliasDisplay.xml";
        private static List<ParameterAlias> paramsAlias;
        
        /// <summary> 根据类型编码和功能名查找满足对应条件的参数别名，没找到时，返回null </summary>
        public static ParameterAlias FindKeyValue(string typeCode, string funcName)
        {
            ParameterAlias result = null;
            foreach (ParameterAlias pa in paramsAlias)
            {
                // TypeCode must match exactly, but funcName only has to appear somewhere in
                // FuncName, ignoring case: "add" matches a FuncName of "AddRow". The first such
                // entry in list order wins.
                if (pa.TypeCode.Equals(typeCode) && pa.FuncName.ToUpper().Contains(funcName.ToUpper()))
                {
                    result = pa;
                    break;
                }
            }
            return result;

        }

        /// <summary> 根据字段值获取参数别名 </summary>
        /// <param name="targetObject">参数别名</param>
        /// <param name="value">字段值</param>
        public static string ConvertNameToAlias(ParameterAlias targetObject, string value)
        {
            string result = string.Empty;


            List<ExcelKeyValueType<string, string>> ls = targetObject.Conversion;
            // There is no break, so if several pairs share the value, the last one's Text is
            // returned; no match gives an empty string.
            foreach (ExcelKeyValueType<string, string> kvt in ls)
            {
                if (kvt.Value.Equals(value))
                {
                    result = kvt.Text;
                }
            }
            return result;
        }

        /// <summary> 根据参数别名获取字段值 </summary>
        /// <param name="targetObject">参数别名</param>
        /// <param name="text">别名文本</param>
        public static string ConvertAliasToName(ParameterAlias targetObject, string text)
        {
            string result = string.Empty;


            List<ExcelKeyValueType<string, string>> ls = targetObject.Conversion;
            // Same scan keyed on Text: the last matching pair's Value wins, and an unknown text
            // gives an empty string.
            foreach (ExcelKeyValueType<string, string> kvt in ls)
            {
                if (kvt.Text.Equals(text))
                {
                    result = kvt.Value;
                }
            }
            return result;
        }

        /// <summary> 获取参数别名的Xml </summary>
        private static List<ParameterAlias> GetParameterAliasXml()
        {
            string fileName = GalraNix.Entity.Singleton<PathHelper>.Instance.ParameterAliasXmlPath;
            var result = (List<ParameterAlias>)XmlConvertor.Deserialize(typeof(List<ParameterAlias>),
                fileName);

            return result;
        }

    }
}

/*
 * Loads the parameter-alias list from an XML file once, when the type is first used. The list is
 * then used to find an alias entry by type code and function name, and to translate between stored
 * parameter values and their display text in both directions.
 */
using System;
using System.Collections.Generic;
using BrisaTia.Entity;
using LanraVel;
using System.Xml.Serialization;
using GalraNix.Helper;
using GalraNix.Entity;
using PathHelper = GalraNix.Helper.PathHelper;

namespace GaldaLix.OfficeData
{
    /// <summary>
    /// 参数字典别名辅助类
    /// </summary>
    public class ParameterAliasHelper
    {
        #region CONTS

        /// <summary>
        /// 参数字典别名的 xml配置文件名称
        /// </summary>
        private const string xmlParamAlias = "ParameterAliasDisplay.xml";

        #endregion

        #region Fileds

        /// <summary>
        /// 系统窗口ParameterAlias配置集合
        /// </summary>
        private static List<ParameterAlias> paramsAlias;

        #endregion

        #region Constructors

        /// <summary>
        /// Runs once per application domain, before the first static member is used; the file is
        /// read only then, so later edits to it are not picked up.
        /// </summary>
        static ParameterAliasHelper()
        {
            paramsAlias = null;
            paramsAlias = GetParameterAliasXml();
        }

        #endregion

        #region Methods

        /// <summary>
        /// 查找参数值所在集合中的项
        /// </summary>
        /// <param name="typeCode">类型代码</param>
        /// <param name="funcName">函数名称</param>
        /// <returns>匹配的项</returns>
        public static ParameterAlias FindKeyValue(string typeCode, string funcName)
        {
            // Returns the first entry, in file order, whose TypeCode equals typeCode exactly and
            // whose FuncName contains funcName ignoring case, or null if none does. Example:
            // "price" matches an entry named "GetClosePrice" because "GETCLOSEPRICE" contains
            // "PRICE".
            ParameterAlias result = null;

            foreach (ParameterAlias paa in paramsAlias)
            {
                if (paa.TypeCode.Equals(typeCode)
                    && paa.FuncName.ToUpper().Contains(funcName.ToUpper()))
                {
                    result = paa;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// 根据参数值转换名称
        /// </summary>
        /// <param name="targetObject"></param>
        /// <param name="value">值</param>
        /// <returns>显示名称</returns>
        public static string ConvertNameToAlias(ParameterAlias targetObject, string value)
        {
            // The loop has no break, so when two entries share a Value, the Text of the later one
            // wins; an unknown value returns an empty string.
            string result = string.Empty;
            List<ExcelKeyValueType<string, string>> avs = targetObject.Conversion;
            foreach (ExcelKeyValueType<string, string> av in avs)
            {
                if (av.Value.Equals(value))
                {
                    result = av.Text;
                }
            }
            return result;
        }

        /// <summary>
        /// 根据显示名称转换参数值
        /// </summary>
        /// <param name="targetObject"></param>
        /// <param name="text">显示名称</param>
        /// <returns>参数值</returns>
        public static string ConvertAliasToName(ParameterAlias targetObject, string text)
        {
            // Mirror of ConvertNameToAlias: it matches on Text and returns Value, again keeping
            // the last match and returning an empty string when nothing matches.
            string result = string.Empty;
            List<ExcelKeyValueType<string, string>> avs = targetObject.Conversion;
            foreach (ExcelKeyValueType<string, string> av in avs)
            {
                if (av.Text.Equals(text))
                {
                    result = av.Value;
                }
            }
            return result;
        }

        /// <summary>
        /// 获取参数字典别名的xml信息
        /// </summary>
        /// <returns></returns>
        private static List<ParameterAlias> GetParameterAliasXml()
        {
            // The path comes from the shared PathHelper instance; the as cast yields null if the
            // deserialized object is not a List<ParameterAlias>.
            string xmlFile = Singleton<PathHelper>.Instance.ParameterAliasXmlPath;
            return LanraVel.XmlConvertor.Deserialize(typeof(List<ParameterAlias>), xmlFile) as List<ParameterAlias>;
        }

        #endregion
    }
}

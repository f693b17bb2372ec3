/*
 * Maps indicator codes to FFMapping functions, keeping the mapping in an IFMapping XML file. A
 * lookup first checks the stored mapping through GetIndicator, which caches hits in
 * Globals.DomainCache. On a miss it builds a list of parameter type codes and asks the Pelrivex
 * FFMappingOperator for a function with the same types, then writes the new mapping back through
 * Add. Add and Remove edit the XmlDocument, Save writes it and drops the cached DefaultInstance so
 * the next access reloads the file, and per-code cache entries are cleared on removal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using RenreLin.Functions.Convertor;
using RenreLin.Utils;
using GaldaLix.OfficeData;
using Globals = GalraNix.Globals;
using GalraNix.Const;
using GalraNix.Enumerate;
using System.IO;
using BrisaTia.Utils;
using BrisaTia.Entity.IndexManager;
using GalraNix.Helper;
using GalraNix.Entity;
using System.Xml;
using CyriTo;
using LanraVel;

namespace RenreLin.OfficeData
{
    /// <summary>
    /// 指标函数映射类
    /// </summary>
    internal class IFMappingOperator : OperatorBase
    {
        protected string xmlFilePath;
        /// <summary>
        /// Format for per-indicator cache keys, with {0} the indicator code. GetIndicator and
        /// ClearItemCache both format it and must agree.
        /// </summary>
        private const string IndicatorCacheKey = "5C5229CE-D67B-480A-8A48-B0288257FC57-{0}";
        public List<IFMappingIndicator> indicators;

        protected XmlDocument xmlDocument = new XmlDocument();
        internal IFMappingOperator(string filePath)
        {
            xmlDocument.Load(filePath);
            xmlFilePath = filePath;
        }

        /// <summary>
        /// Read from the file on first access. If the conversion of the deserialized Items gives
        /// null, an empty list is used, so the getter never returns null. Add writes only to the
        /// XML, not to this list.
        /// </summary>
        public List<IFMappingIndicator> Indicators
        {
            get
            {
                if (indicators == null)
                {
                    indicators = Read<IFMapping>(xmlFilePath).Items.ConvertArray2List<IFMappingIndicator>();
                    if (indicators == null)
                    {
                        indicators = new List<IFMappingIndicator>();
                    }
                }
                return indicators;
            }
            set
            {
                indicators = value;
            }
        }

        private static IFMappingOperator _DefaultInstance;
        /// <summary>
        /// 根据指定路径取默认实例
        /// </summary>
        public static IFMappingOperator DefaultInstance
        {
            get
            {
                // Created once and kept until Save clears the field after a successful write, so
                // the next access loads a new instance from disk.
                _DefaultInstance = _DefaultInstance ?? Instance(RuntimeHelper.MapRootPath(ConstPath.IFmappingXmlPath));
                return _DefaultInstance;
            }
        }

        /// <summary>
        /// 单实例入口
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        protected static IFMappingOperator Instance(string filePath)
        {
            return new IFMappingOperator(filePath);
        }
        public string GetFunctionNameByIndicatorParameters(string parameters)
        {
            // A null deserialization result becomes an empty list, so the two built-in parameters
            // below are still added.
            List<ObjectParamter> paramList = JSONHelper.DeserializeObject<List<ObjectParamter>>(parameters);
            if (paramList == null)
            {
                paramList = new List<ObjectParamter>();
            }
            ObjectParamter codeParam = new ObjectParamter();
            // Type holds the enum member's integer value as a string, which is the form compared
            // with FFMapping SqlType values. The order of the added entries does not matter
            // because the match sorts both sides.
            codeParam.Type = Convert.ToInt32(ParameterEnumerate.DataSourceParamCategoryExtension.WindCodes).ToString();
            codeParam.Description = "东财代码";
            codeParam.Name = (ParameterEnumerate.DataSourceParamCategoryExtension.WindCodes).ToString();
            codeParam.DefaultValue = "";
            paramList.Add(codeParam);
            ObjectParamter indicatorParam = new ObjectParamter();
            indicatorParam.Type = Convert.ToInt32(ParameterEnumerate.DataSourceParamCategoryExtension.ITSIndicators).ToString();
            indicatorParam.Description = "指标";
            indicatorParam.Name = (ParameterEnumerate.DataSourceParamCategoryExtension.ITSIndicators).ToString();
            indicatorParam.DefaultValue = "";
            paramList.Add(indicatorParam);
            // Returns an empty string, not null, when no function has exactly this set of
            // parameter types.
            FFMappingFunction function = FFMappingOperator.PelrivexInstance.GetFunctionByParameterSqlTypes(paramList.ConvertAll(param => param.Type));
            return function == null ? "" :
               function.Name;
        }

        /// <summary>
        /// 根据指标取函数
        /// </summary>
        /// <param name="indicator"></param>
        /// <returns></returns>
        public FFMappingFunction GetFunctionByIndicator(Indicator indicator)
        {
            // The lookup goes through DefaultInstance, while a new mapping found below is saved
            // through this instance's Add.
            IFMappingIndicator ifIndicator = DefaultInstance.GetIndicator(indicator.IndicatorCode);
            FFMappingFunction function;
            if (ifIndicator == null)
            {
                if (indicator.SqlParameter == null)
                {
                    indicator.SqlParameter = new List<ObjectParamter>();
                }
                else
                {
                    // The caller's indicator is changed: its SqlParameter list is rebuilt here and
                    // left filled in after the call.
                    indicator.SqlParameter.Clear();
                }
                ObjectParamter codeParam = new ObjectParamter();
                codeParam.Type = Convert.ToInt32(ParameterEnumerate.DataSourceParamCategoryExtension.WindCodes).ToString();
                codeParam.Description = "东财代码";
                codeParam.Name = (ParameterEnumerate.DataSourceParamCategoryExtension.WindCodes).ToString();
                codeParam.DefaultValue = "";
                indicator.SqlParameter.Add(codeParam);
                ObjectParamter indicatorParam = new ObjectParamter();
                indicatorParam.Type = Convert.ToInt32(ParameterEnumerate.DataSourceParamCategoryExtension.ITSIndicators).ToString();
                indicatorParam.Description = "指标";
                indicatorParam.Name = (ParameterEnumerate.DataSourceParamCategoryExtension.ITSIndicators).ToString();
                // Unlike GetFunctionNameByIndicatorParameters, the indicator entry carries the
                // indicator's own code as its default value.
                indicatorParam.DefaultValue = indicator.IndicatorCode;
                indicator.SqlParameter.Add(indicatorParam);
                if (!string.IsNullOrEmpty(indicator.Parameters))
                {
                    // Extra parameters come from the indicator's JSON Parameters string and add
                    // their types to the set being matched.
                    indicator.SqlParameter.AddRange(JSONHelper.DeserializeObject<List<ObjectParamter>>(indicator.Parameters) as IEnumerable<ObjectParamter>);
                }
                function = FFMappingOperator.PelrivexInstance.GetFunctionByParameterSqlTypes(indicator.SqlParameter.ConvertAll(param => param.Type));

                if (function != null)
                {
                    List<IFMappingIndicator> indicatorList = new List<IFMappingIndicator>();
                    IFMappingIndicator indic = new IFMappingIndicator();
                    indic.Code = indicator.IndicatorCode;
                    indic.FunctionCategory = function.Category;
                    indic.FunctionName = function.Name;
                    indicatorList.Add(indic);
                    // The new mapping is saved right away, so the next lookup for this code takes
                    // the stored-mapping branch.
                    Add(indicatorList);
                }
            }
            else
            {
                // The stored function name and category go through GetFunction, so the result is a
                // copy taken from the cache or the function list.
                function = FFMappingOperator.PelrivexInstance.GetFunction(ifIndicator.FunctionName, ifIndicator.FunctionCategory);
            }
            return function;
        }
        /// <summary>
        /// 填充函数参数值
        /// </summary>
        /// <param name="ht">参数值key 为数据类型，value　为值</param>
        /// <param name="function">需要填充值得函数信息实例</param>
        public void SetValueToFunctionParas(Hashtable ht, FFMappingFunction function)
        {
            // Every parameter whose SqlType equals a key, ignoring case, gets that key's value, so
            // two parameters with the same SqlType both receive it.
            foreach (string paraType in ht.Keys)
            {
                foreach (FFMappingFunctionParameter param in function.Parameters)
                {
                    if (string.Equals(paraType, param.SqlType, StringComparison.OrdinalIgnoreCase))
                    {
                        // The pattern is unanchored. "AB12" or "x1y" selects the type name
                        // "Int32", while "12" or "abc" selects "String" for
                        // FixFunctionParameterValue.
                        Regex reg = new Regex(@"([a-zA-Z]+[0-9]+)");
                        if (!reg.Match(ht[paraType].ToString()).Success)
                            param.Value = ExcelHelper.FixFunctionParameterValue(ht[paraType].ToString(), typeof(string).Name);
                        else
                            param.Value = ExcelHelper.FixFunctionParameterValue(ht[paraType].ToString(), typeof(int).Name);
                    }
                }
            }
        }
        /// <summary>
        /// 按指定方式拼成完整的函数语法
        /// <para>并按以下方式处理返回字符串，如对于参数：options,,,,是可选填写的参数，用户如果不填默认从第二个参数开始填值，但填值输入中，需参数必须填写逗号，'1,,,2,2'这种情况需要拼成options('1','','','2','2')</para>
        /// </summary>
        /// <param name="function">函数</param>
        /// <returns>完整的函数语法</returns>
        public FFMappingFunction BuildFullFunction(FFMappingFunction function)
        {
            if (function != null)
            {
                if (function.TargetFunction.TargetParameters != null)
                {
                    foreach (FFMappingFunctionTargetFunctionTargetParameter param in function.TargetFunction.TargetParameters)
                    {
                        if (!string.IsNullOrEmpty(param.SubRelatedParameters))
                        {
                            // SubRelatedParameters reads "pos[,num]": the index of the first
                            // source parameter, and how many to take, 1 by default.
                            string[] strs = param.SubRelatedParameters.Split(',');
                            int pos = Convert.ToInt32(strs[0]);
                            int num = (strs.Length >= 2) ? Convert.ToInt32(strs[1]) : 1;
                            if (num == -1)
                            {
                                // -1 means every parameter from pos to the end. With 4 parameters
                                // and "1,-1", num is 3 and the loop covers indexes 1 to 3.
                                num = function.Parameters.Length - pos;
                            }
                            for (int i = pos; i < pos + num; i++)
                            {
                                param.Name = function.Parameters[pos].Name;
                                // The first value is taken as it is, and later ones are joined
                                // with commas. "1,-1" over values v0..v3 gives "v1,v2,v3", and the
                                // target takes the name of Parameters[1].
                                param.Value = i == pos ? function.Parameters[i].Value : param.Value + "," + function.Parameters[i].Value;
                            }
                        }
                    }
                }
            }
            return function;
        }

        /// <summary>
        /// 根据指标实例取函数
        /// </summary>
        /// <param name="ind">指标实例</param>
        /// <returns>函数信息实例</returns>
        public FFMappingFunction GetFunctionByIndicator(SysIndexObj ind)
        {
            IFMappingIndicator ifIndicator = this.GetIndicator(ind.IndicatorCode);
            FFMappingFunction function;
            if (ifIndicator != null)
            {
                function = FFMappingOperator.PelrivexInstance.GetFunction(ifIndicator.FunctionName, ifIndicator.FunctionCategory);
            }
            else
            {
                // Each MergeParamterList item is cast to ParameterObj, so every item must be one,
                // or GetParamTypes throws.
                List<string> paramList = ind.MergeParamterList == null ? new List<string>() :
 this.GetParamTypes(ind.MergeParamterList);
                // Only the indicator type is added here, with no code-list entry, so this overload
                // matches functions with one parameter fewer than
                // GetFunctionByIndicator(Indicator) does.
                paramList.Add(Convert.ToInt32(ParameterEnumerate.DataSourceParamCategoryExtension.ITSIndicators).ToString());
                function = FFMappingOperator.PelrivexInstance.GetFunctionByParameterSqlTypes(paramList);
                if (function != null)
                {
                    IFMappingIndicator indIfm = new IFMappingIndicator();
                    indIfm.Code = ind.IndicatorCode;
                    indIfm.FunctionCategory = function.Category;
                    indIfm.FunctionName = function.Name;
                    // The mapping is added to the in-memory list and also written to the file by
                    // Add, so later GetIndicator calls on this instance find it without reloading.
                    this.Indicators.Add(indIfm);
                    List<IFMappingIndicator> indicatorList = new List<IFMappingIndicator>();
                    indicatorList.Add(indIfm);
                    this.Add(indicatorList);
                }
            }
            return function;
        }
        /// <summary>
        /// 从IndexParamMap 列表中返回ParameterObj类型参数值列表
        /// </summary>
        /// <param name="list">IndexParamMap列表</param>
        /// <returns>ParameterObj类型集合</returns>
        private List<string> GetParamTypes(List<IndexParamMap> list)
        {
            List<string> result = new List<string>();
            foreach (IndexParamMap item in list)
            {
                result.Add(((ParameterObj)item).Type);
            }
            return result;
        }

        /// <summary>
        /// 根据指标实例及参数值列表取对应的函数
        /// </summary>
        /// <param name="ind">指标实例</param>
        /// <param name="paramsValue">函数参数的集合</param>
        /// <returns>函数信息</returns>
        public FFMappingFunction GetFunctionByIndicator(SysIndexObj ind, Hashtable paramsValue)
        {
            FFMappingFunction function = this.GetFunctionByIndicator(ind);
            if (function == null) return null;
            // The value table must hold exactly one entry per target parameter, or the result is
            // null.
            if (function.TargetFunction.TargetParameters.Length != paramsValue.Count)
            {
                return null;
            }
            for (int i = 0; i < function.Parameters.Length; i++)
            {
                foreach (DictionaryEntry entry in paramsValue)
                {
                    // Values are matched to source parameters by SqlType, ignoring case; the first
                    // matching entry wins, and parameters with no entry keep their value.
                    if (string.Compare(entry.Key.ToString(), function.Parameters[i].SqlType, true) == 0)
                    {
                        function.Parameters[i].Value = entry.Value.ToString();
                        break;
                    }
                }
            }
            // Building the final call is done by the Excel convertor from ConvertorFactory, not by
            // this class's BuildFullFunction.
            return Singleton<ConvertorFactory>.Instance.Create(Globals.Language.Excel.ToString()).BuildFullFunction(function);
        }

        /// <summary>
        /// 根据指标代码取指标
        /// </summary>
        /// <param name="code">指标代码</param>
        /// <returns></returns>
        public IFMappingIndicator GetIndicator(string code)
        {
            var cacheKey = String.Format(IndicatorCacheKey, code);

            if (!Globals.DomainCache.Contains(cacheKey))
            {
                // Checked only after the cache misses. A null or empty code returns null.
                if (string.IsNullOrEmpty(code)) return null;
                // Codes are compared ignoring case, and only the first matching indicator is used.
                List<IFMappingIndicator> indicatorList = Indicators.FindAll(indicator => string.Compare(indicator.Code, code, true) == 0);
                IFMappingIndicator indicator = indicatorList.Count > 0 ? indicatorList[0] : null;
                if (indicator != null)
                {
                    // Only hits are cached, so unknown codes are searched again on every call
                    // until a mapping is added.
                    Globals.DomainCache.SetData(cacheKey, indicator);
                }
                return indicator;
            }
            else
            {
                var retObject = Globals.DomainCache.GetData(cacheKey);
                // A cached object of any other type comes back as null because of the as cast.
                return retObject as IFMappingIndicator;
            }
        }
        /// <summary>
        /// 新增指标
        /// </summary>
        /// <param name="indicators"></param>
        public void Add(IEnumerable<IFMappingIndicator> indicators)
        {
            foreach (var indicator in indicators)
            {
                //先移除旧的记录再新增
                RemoveIndicator(indicator.Code);
                // Removing the old entry first keeps at most one Indicator element per code, and
                // its cache entry is cleared in RemoveIndicator.
                InsertIndicator(indicator);
            }
            // The file is written once per batch. Save logs failures without rethrowing, so a
            // failed write still reaches ClearCache.
            Save();
            ClearCache(xmlFilePath);
        }
        /// <summary>
        /// 批量删除
        /// </summary>
        /// <param name="indicatorCodes"></param>
        public void Remove(List<string> indicatorCodes)
        {
            foreach (var code in indicatorCodes)
            {
                RemoveIndicator(code);
            }
            Save();
            ClearCache(xmlFilePath);
        }

        /// <summary>
        /// 根据指标代码删除
        /// </summary>
        /// <param name="code">指标代码</param>
        protected void RemoveIndicator(string code)
        {
            System.Xml.XmlNode xmlnode = xmlDocument.SelectSingleNode("IFMapping");
            foreach (System.Xml.XmlNode node in xmlnode.ChildNodes)
            {
                // Codes are compared ignoring case, against the Code attribute that
                // InsertIndicator writes.
                if (string.Compare(node.Attributes["Code"].Value, code, true) == 0)
                {
                    // The cached entry is cleared before the node goes, so GetIndicator cannot
                    // keep returning the removed mapping.
                    ClearItemCache(code);
                    xmlnode.RemoveChild(node);
                    // Returning after RemoveChild stops the loop over the changed ChildNodes. Only
                    // the first match is removed.
                    return;
                }
            }
        }
        /// <summary>
        /// 新增指标
        /// </summary>
        /// <param name="indicator">指标</param>
        protected void InsertIndicator(IFMappingIndicator indicator)
        {
            System.Xml.XmlElement element = xmlDocument.CreateElement("Indicator");
            // The attribute names match the XmlAttribute names on IFMappingIndicator, so
            // Read<IFMapping> reads these entries back when the file is next loaded.
            element.SetAttribute("Code", indicator.Code);
            element.SetAttribute("FunctionName", indicator.FunctionName);
            element.SetAttribute("FunctionCategory", indicator.FunctionCategory);
            System.Xml.XmlNode xmlnode = xmlDocument.SelectSingleNode("IFMapping");
            if (xmlnode.ChildNodes.Count > 0)
            {
                // New entries go first, so they come first in Indicators after a reload.
                xmlnode.InsertBefore(element, xmlnode.FirstChild);
            }
            else
            {
                xmlnode.AppendChild(element);
            }
        }
        /// <summary>
        /// 保存
        /// </summary>
        protected void Save()
        {
            try
            {
                // Exceptions are only logged, so callers of Add and Remove are not told that the
                // file was not written.
                xmlDocument.Save(xmlFilePath);
                // Reached only after a successful save, so a failed write keeps the old
                // DefaultInstance.
                _DefaultInstance = null;
            }
            catch (Exception e)
            {
                Log.Debug(Module.EXCEL, string.Format("保存xml文件时出现异常！  \r\n 详细信息： {0} \r\n {1}", e.Message, e.StackTrace));
            }

        }

        /// <summary>
        /// 清除指定指标缓存
        /// </summary>
        /// <param name="code">指标代码</param>
        protected void ClearItemCache(string code)
        {
            // Uses the same format as GetIndicator, so this removes exactly the entry it cached.
            string indicatorKey = string.Format(IndicatorCacheKey, code);
            Globals.DomainCache.Clear(indicatorKey);
        }
    }
}

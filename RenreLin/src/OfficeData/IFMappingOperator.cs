/*
 * Keeps an XML mapping from indicator codes to a function name and category, and resolves an
 * indicator to an FFMappingFunction through FFMappingOperator.PelrivexInstance. A lookup first
 * tries the stored mapping through GetIndicator, which is backed by a per-code DomainCache entry
 * and the lazily read Indicators list. On a miss, the code builds a list of parameter SQL types
 * and asks PelrivexInstance for a function with those types. If one is found, the new mapping is
 * written through Add. Add and Remove edit the loaded XmlDocument, clear per-code cache entries,
 * save the file and reset DefaultInstance, so the next DefaultInstance access reloads the file.
 */
using System;
using System.Collections.Generic;
using LanraVel;
using System.Collections;
using GalraNix;
using GalraNix.Enumerate;
using System.Xml;
using System.IO;
using GalraNix.Entity;
using GaldaLix.OfficeData;
using BrisaTia.Utils;
using RenreLin.Utils;

namespace RenreLin.OfficeData
{
    internal class IFMappingOperator : OperatorBase
    {
        /// <summary>
        /// The indicator code fills {0}, so each code gets its own DomainCache entry.
        /// </summary>
        private const string IndicatorCacheKey = "5C5229CE-D67B-480A-8A48-B0288257FC57-{0}";
        /// <summary>
        /// Loaded once in the constructor; RemoveIndicator and InsertIndicator edit this DOM and
        /// Save writes it back.
        /// </summary>
        protected XmlDocument xmlDocument = new XmlDocument();
        protected string xmlFilePath;
        /// <summary>
        /// Filled through Read from the file path rather than from xmlDocument, so Add and Remove
        /// leave it unchanged.
        /// </summary>
        public List<IFMappingIndicator> indicators;
 
        internal IFMappingOperator(string filePath)
        {
            // Loads at once, so building an operator for a missing or malformed file throws from
            // XmlDocument.Load.
            xmlDocument.Load(filePath);
            this.xmlFilePath = filePath;
        }

        public List<IFMappingIndicator> Indicators 
        { 
            get 
            {
                // Filled on first access; a null conversion result falls back to an empty list,
                // which is then reused until the setter replaces it.
                if (indicators == null)
                {
                    indicators = BrisaTia.Utils.DataHelper.ConvertArray2List(
                        this.Read<IFMapping>(xmlFilePath).Items) ?? new List<IFMappingIndicator>();
                    
                }
                return indicators;
            } 
            set
            {
                indicators = value;
            }
      }

        private static IFMappingOperator _DefaultInstance;

        public static IFMappingOperator DefaultInstance
        {
            get 
            {
                // Created on first access from the configured mapping path; Save resets the field
                // to null, so the next access builds a fresh instance from the saved file.
                _DefaultInstance = _DefaultInstance ?? Instance(GalraNix.Helper.RuntimeHelper.MapRootPath(GalraNix.Const.ConstPath.IFmappingXmlPath));
                return _DefaultInstance;
            }
        }

        protected static IFMappingOperator Instance(string filePath)
        {
            return new IFMappingOperator(filePath);
        }
        /// <summary>
        /// 根据指标净参数查询指标的函数名称
        /// </summary>
        /// <returns></returns>
        public string GetFunctionNameByIndicatorParameters(string parameters)
        {
            List<ObjectParamter> sqlParamters = JSONHelper.DeserializeObject<List<ObjectParamter>>(parameters);
            // 为空时初始化
            if (sqlParamters == null)
            {
                sqlParamters = new List<ObjectParamter>();
            }
            //添加证券代码
            ObjectParamter par = new ObjectParamter();
            // Type holds the enum's integer value as a string, and the list of these Type strings
            // is what GetFunctionByParameterSqlTypes receives.
            par.Type = Convert.ToInt32(ParameterEnumerate.DataSourceParamCategoryExtension.Int).ToString();
            par.Description = "东财代码";
            par.Name = ParameterEnumerate.DataSourceParamCategoryExtension.Int.ToString();
            par.DefaultValue = "";
            sqlParamters.Add(par);
            //添加指标名称
            ObjectParamter par2 = new ObjectParamter();
            par2.Type = Convert.ToInt32(ParameterEnumerate.DataSourceParamCategoryExtension.StringCode).ToString();
            par2.Description = "指标";
            par2.Name = ParameterEnumerate.DataSourceParamCategoryExtension.StringCode.ToString();
            par2.DefaultValue = "";
            sqlParamters.Add(par2);
            //根据匹配出的函数编码
            FFMappingFunction funct = FFMappingOperator.PelrivexInstance.GetFunctionByParameterSqlTypes(sqlParamters.ConvertAll(param => param.Type));
            
            // An empty string, not null, signals no match for the types: parsed parameters first,
            // then the Int type, then the StringCode type.
            if (funct != null)
            {
                return funct.Name;
            }
            return "";
        }


        /// <summary>
        /// 通过指标获取函数
        /// </summary>
        /// <param name="indicator"></param>
        /// <returns></returns>
        public FFMappingFunction GetFunctionByIndicator(Indicator indicator)
        {
            // The code is looked up through DefaultInstance rather than this instance, which
            // matters when this operator was built for another file.
            IFMappingIndicator matchIndicator = DefaultInstance.GetIndicator(indicator.IndicatorCode);
            
            // 如果映射文件中没有，成立新的映射关系
            if (matchIndicator == null)
            {
                //组合参数，以便匹配函数函数参数
                if (indicator.SqlParameter == null)
                {
                    // The caller's indicator is changed: existing SqlParameter entries are cleared
                    // and rebuilt, with the StringCode entry carrying the indicator code as its
                    // default value.
                    indicator.SqlParameter = new List<ObjectParamter>();
                }
                else
                {
                    indicator.SqlParameter.Clear();
                }
                //添加证券代码
                ObjectParamter par = new ObjectParamter();
                par.Type = Convert.ToInt32(ParameterEnumerate.DataSourceParamCategoryExtension.Int).ToString();
                par.Description = "东财代码";
                par.Name = ParameterEnumerate.DataSourceParamCategoryExtension.Int.ToString();
                par.DefaultValue = "";
                indicator.SqlParameter.Add(par);
                //添加指标名称
                ObjectParamter par2 = new ObjectParamter();
                par2.Type = Convert.ToInt32(ParameterEnumerate.DataSourceParamCategoryExtension.StringCode).ToString();
                par2.Description = "指标";
                par2.Name = ParameterEnumerate.DataSourceParamCategoryExtension.StringCode.ToString();
                par2.DefaultValue = indicator.IndicatorCode;
                indicator.SqlParameter.Add(par2);
                //添加指标扩展参数
                if (!string.IsNullOrEmpty(indicator.Parameters))
                {
                    // Extension parameters follow the two fixed ones here, the reverse of the
                    // order GetFunctionNameByIndicatorParameters uses.
                    indicator.SqlParameter.AddRange(JSONHelper.DeserializeObject<List<ObjectParamter>>(indicator.Parameters));
                }

                //根据匹配出的函数编码
                FFMappingFunction funct = FFMappingOperator.PelrivexInstance.GetFunctionByParameterSqlTypes(indicator.SqlParameter.ConvertAll(param => param.Type));
                // 成立新的关系
                if (funct != null)
                {
                    // Add saves the new mapping to the file, but this overload does not add it to
                    // the in-memory Indicators list.
                    List<IFMappingIndicator> newIndicators = new List<IFMappingIndicator>();
                    IFMappingIndicator newIndicator = new IFMappingIndicator();
                    newIndicator.Code = indicator.IndicatorCode;
                    newIndicator.FunctionCategory = funct.Category;
                    newIndicator.FunctionName = funct.Name;
                    newIndicators.Add(newIndicator);
                    this.Add(newIndicators);
                }
                // Null when no function matches the types; nothing is written in that case.
                return funct;
            }
            else
            {
                // An existing mapping resolves by its stored function name and category, without
                // type matching.
                return FFMappingOperator.PelrivexInstance.GetFunction(matchIndicator.FunctionName, matchIndicator.FunctionCategory);
            }
        }

        /// <summary>
        /// 设值FFMappingFunction的参数值
        /// </summary>
        /// <param name="ht"></param>
        /// <param name="function"></param>
        public void SetValueToFunctionParas(Hashtable ht,FFMappingFunction function)
        {
            // Every key is compared with every parameter's SqlType ignoring case, so one key can
            // set several parameters.
            foreach (string key in ht.Keys)
            {
                foreach (FFMappingFunctionParameter fffp in function.Parameters)
                {
                    if (string.Equals(key, fffp.SqlType, StringComparison.OrdinalIgnoreCase))
                    {

                        // A value with letters directly followed by digits, such as "A1", is fixed
                        // by the type name Int32; anything else, such as "12345", by String. A
                        // null value in ht throws on ToString.
                        if (!new System.Text.RegularExpressions.Regex(@"([a-zA-Z]+[0-9]+)").Match(ht[key].ToString()).Success)
                        {
                            fffp.Value = ExcelHelper.FixFunctionParameterValue(ht[key].ToString(), typeof(string).Name);
                        }
                        else
                        {
                            fffp.Value = ExcelHelper.FixFunctionParameterValue(ht[key].ToString(), typeof(int).Name);
                        }
                        
                    }
                }
            }
        }

        /// <summary>
        /// 构建在目标结果函数中资源函数的具体业务参数
        /// </summary>
        /// <param name="function">加参后的业务函数</param>
        /// <returns>构建了相关联参数的业务函数</returns>
        public FFMappingFunction BuildFullFunction(FFMappingFunction function)
        {
            // A null function is returned as is; only target parameters with a
            // SubRelatedParameters value are rebuilt.
            if (function != null && function.TargetFunction.TargetParameters != null)
            {
                foreach (FFMappingFunctionTargetFunctionTargetParameter targetParameter in function.TargetFunction.TargetParameters)
                {
                    if (!string.IsNullOrEmpty(targetParameter.SubRelatedParameters))
                    {
                        // SubRelatedParameters reads as "start[,count]"; count defaults to 1, and
                        // -1 means every parameter from start to the end.
                        string[] subRelatedParameters = targetParameter.SubRelatedParameters.Split(',');

                        // 起始的位置
                        int startIndex = Convert.ToInt32(subRelatedParameters[0]);

                        // 需要处理的个数
                        int count = (subRelatedParameters.Length >= 2)?Convert.ToInt32(subRelatedParameters[1]):1;


                        if (count == -1)
                        {
                            // 取到所有的元素
                            count = function.Parameters.Length - startIndex;
                        }

                        // Name always comes from the parameter at startIndex, and the values are
                        // joined with commas; "1,-1" with four parameters gives count 3 and joins
                        // the values of parameters 1, 2 and 3.
                        for (int i = startIndex; i < startIndex + count; i++)
                        {
                            targetParameter.Name = function.Parameters[startIndex].Name;
                            targetParameter.Value = i == startIndex ? function.Parameters[i].Value : targetParameter.Value + "," + function.Parameters[i].Value;
                        }
                    }
                }
            }
            return function;
        }

        /// <summary>
        /// 通过指标获取函数
        /// </summary>
        /// <param name="ind"></param>
        /// <returns></returns>
        public FFMappingFunction GetFunctionByIndicator(BrisaTia.Entity.IndexManager.SysIndexObj ind)
        {
            // This overload uses this instance's mapping, unlike the Indicator overload, which
            // asks DefaultInstance.
            IFMappingIndicator matchIndicator = GetIndicator(ind.IndicatorCode);
            FFMappingFunction foundFunction;
            // 映射文件已存在的情况
            if (matchIndicator != null)
            {
                foundFunction = FFMappingOperator.PelrivexInstance.GetFunction(matchIndicator.FunctionName, matchIndicator.FunctionCategory);
            }
            else 
            {
                //取参数类型列表
                List<string> tempPar = (ind.MergeParamterList == null) ? new List<string>() : GetParamTypes(ind.MergeParamterList);
                    
                //添加指标名称
                    tempPar.Add(Convert.ToInt32(ParameterEnumerate.DataSourceParamCategoryExtension.StringCode).ToString());
                    // The type list holds the merged parameter types in order, followed by the
                    // StringCode type; with no merged parameters it holds only StringCode.
                    foundFunction = FFMappingOperator.PelrivexInstance.GetFunctionByParameterSqlTypes(tempPar);

                    // 找到的情况
                    if (foundFunction != null)
                    {
                        // 映射文件没有的情况
                        IFMappingIndicator newIndicator = new IFMappingIndicator();
                        newIndicator.Code = ind.IndicatorCode;
                        newIndicator.FunctionCategory = foundFunction.Category;
                        newIndicator.FunctionName = foundFunction.Name;

                        // 添加到列表
                        Indicators.Add(newIndicator);
                        // Here the new mapping goes both into the in-memory Indicators list and,
                        // through Add, into the file.
                        List<IFMappingIndicator> newIndicators = new List<IFMappingIndicator>();
                        newIndicators.Add(newIndicator);
                        this.Add(newIndicators);
                    }
            }
            // Null when there is no mapping and no function matches.
            return foundFunction;
        }

        private List<string> GetParamTypes(List<BrisaTia.Entity.IndexManager.IndexParamMap> list)
        {
            List<string> tempPar = new List<string>();
            foreach (BrisaTia.Entity.IndexManager.IndexParamMap par in list)
            { 
             tempPar.Add(par.Type);
            }
            return tempPar;
        }

        /// <summary>
        /// 通过指标获取函数，且赋值
        /// </summary>
        /// <param name="ind"></param>
        /// <param name="paramsValue"></param>
        /// <returns></returns>
        public FFMappingFunction GetFunctionByIndicator(BrisaTia.Entity.IndexManager.SysIndexObj ind, Hashtable paramsValue)
        {
            FFMappingFunction foundFunction = GetFunctionByIndicator(ind);
            if (foundFunction == null)
            {
                return null;
            }
            // The number of supplied values must equal the number of target parameters, not
            // function parameters, or null is returned.
            if (foundFunction.TargetFunction.TargetParameters.Length != paramsValue.Count)
            {
                return null;
            }

            // Each function parameter takes the first entry whose key equals its SqlType ignoring
            // case; parameters with no matching key keep their Value.
            for (int i = 0; i < foundFunction.Parameters.Length; i++)
            {
                foreach (DictionaryEntry entry in paramsValue)
                {
                    if (string.Compare(entry.Key.ToString(), foundFunction.Parameters[i].SqlType, true) == 0)
                    {
                        foundFunction.Parameters[i].Value = entry.Value.ToString();
                        break;
                    }
                }
            }
            // The filled function goes to the converter that ConvertorFactory creates for the
            // EMFunction language, and that converter's BuildFullFunction result is returned.
            return GalraNix.Entity.Singleton<RenreLin.Functions.Convertor.ConvertorFactory>.Instance.Create(GalraNix.Globals.Language.EMFunction.ToString()).BuildFullFunction(foundFunction);

        }


        #region NCell
        /// <summary>
        /// 获得指标
        /// </summary>
        /// <param name="code"></param>
        public IFMappingIndicator GetIndicator(string code)
        {
            // Only found indicators are cached, so a code with no mapping is searched in
            // Indicators again on every call.
            string key = string.Format(IndicatorCacheKey, code);
            object value;
            // 插入到缓冲中
            if (!GalraNix.Globals.DomainCache.Contains(key))
            {
                if (string.IsNullOrEmpty(code))
                {
                  return  null;
                }
                List<IFMappingIndicator> findIndicators = Indicators.FindAll(
                    indicator =>
                    {
                        return string.Compare(indicator.Code, code, true) == 0;
                    });
                // Codes compare ignoring case, and the first match in list order wins.
                IFMappingIndicator found = findIndicators.Count>0?findIndicators[0]:null;
                if (found != null)
                {
                    GalraNix.Globals.DomainCache.SetData(key, found);
                }
                return found;
            }

            // 从缓冲中取得
            value = GalraNix.Globals.DomainCache.GetData(key);
            return value as IFMappingIndicator;  
        }
        /// <summary>
        /// 添加指标
        /// </summary>
        /// <param name="indicators"></param>
        public void Add(IEnumerable<IFMappingIndicator> indicators)
        {
            foreach (IFMappingIndicator indicator in indicators)
            {
                // Removing before inserting keeps one node per code, ignoring case, and moves a
                // replaced mapping to the front; the file is saved once, after all indicators are
                // processed.
                this.RemoveIndicator(indicator.Code);
                this.InsertIndicator(indicator);
            }
            this.Save();
            ClearCache(xmlFilePath);
        }

        /// <summary>
        /// 移除指标
        /// </summary>
        /// <param name="indicatorCodes"></param>
        public void Remove(List<string> indicatorCodes)
        {
            foreach (string indicatorCode in indicatorCodes)
            {
                this.RemoveIndicator(indicatorCode);
            }
            // As in Add, the file is written once, after every code has been removed.
            this.Save();
            ClearCache(xmlFilePath);
        }

        /// <summary>
        /// 移除指标
        /// </summary>
        /// <param name="code"></param>
        protected void RemoveIndicator(string code)
        {
            XmlNode root = xmlDocument.SelectSingleNode("IFMapping");
            // Only the first child whose Code matches, ignoring case, is removed; the break also
            // stops enumeration of a child list that was just modified. A child without a Code
            // attribute makes the Value access throw.
            foreach (XmlNode node in root.ChildNodes)
            {
                if (string.Compare(node.Attributes["Code"].Value, code, true) == 0)
                {
                    ClearItemCache(code);
                    root.RemoveChild(node);
                    break;
                }
            }
        }

        /// <summary>
        /// 插入指标
        /// </summary>
        /// <param name="indicator"></param>
        protected void InsertIndicator(IFMappingIndicator indicator)
        {
            XmlNode root = xmlDocument.SelectSingleNode("IFMapping");
            XmlElement ele = xmlDocument.CreateElement("Indicator");
            ele.SetAttribute("Code", indicator.Code);
            ele.SetAttribute("FunctionName", indicator.FunctionName);
            ele.SetAttribute("FunctionCategory", indicator.FunctionCategory);

            // With RemoveIndicator, this keeps the most recently added mapping at the top of the
            // root element.
            if (root.ChildNodes.Count > 0)
            {
                // 插入为第一个结点
                root.InsertBefore(ele, root.FirstChild);
            }
            else
            {
                root.AppendChild(ele);
            }
        }

        /// <summary>
        /// 保存更改到文件
        /// </summary>
        protected void Save()
        {
            try
            {
                // On success, DefaultInstance is dropped so it reloads the saved file; on failure
                // the exception is only logged and swallowed, and DefaultInstance keeps its old
                // value.
                xmlDocument.Save(xmlFilePath);
                _DefaultInstance = null;
            }
            catch (Exception ex)
            {
                CyriTo.Log.Debug(CyriTo.Module.EmData, string.Format("保存xml文件时出现异常！  \r\n 详细信息： {0} \r\n {1}", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// 清楚状态为内存中的索引
        /// </summary>
        /// <param name="code"></param>
        protected void ClearItemCache(string code)
        {
            // Uses the same key format as GetIndicator, so the next lookup for this code searches
            // the indicator list again.
            string key = string.Format(IndicatorCacheKey, code);           
            GalraNix.Globals.DomainCache.Clear(key);
        }
        #endregion

    }
}

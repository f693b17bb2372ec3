/*
 * Builds parameter lists for batches of function requests and hands them to IndicatorBLL to fill
 * in values. For normal requests, the arguments after the security code are matched in order to
 * the indicator's visible parameters, aliases are converted, and the security code without its
 * suffix is appended last. For financial requests, a suffixed security code is required and placed
 * first, parameters are filled by type from fixed argument positions, and the batch is split by
 * function-name prefix. Both paths skip the types in typeNotDisplay and let a type-261 parameter
 * set the request's unit. The private helpers look up a single value: they resolve a mapped
 * function, read the indicator row, and match arguments to parameters by SQL type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLix.OfficeData.DatabaseBLL;
using GaldaLix.OfficeData;
using GalraNix.XmlConfigData;
using System.Collections;
using LanraVel;
using GalraNix.Globals;
using BrisaTia.Entity;
using GalraNix.Enumerate;
using GalraNix.Helper;
using LordeRex.Unit;
using BrisaTia.Utils;
using RenreLin.Cache;
using RenreLin.OfficeData;

namespace RenreLin.Functions
{
    public sealed class EMCBase
    {
        /// <summary>
        /// Guards the check-then-add on IndicatorCache.Dic_Indicator in GetIndicator.
        /// </summary>
        private static volatile object tempLock = new object();

        /// <summary>
        /// Parameter type codes that both matching loops skip. Skipped parameters take no argument,
        /// and in the financial path they are also left out of the list sent on.
        /// </summary>
        private static List<string> typeNotDisplay = new List<string>();

        /// <summary>
        /// Runs once before first use of the class, so the indicator cache table is set up and
        /// typeNotDisplay is filled before any request is handled.
        /// </summary>
        static EMCBase()
        {
            /// 指标表缓存设定
            IndicatorCache.InitTable();
            typeNotDisplay.Add("243");
            typeNotDisplay.Add("241");
            typeNotDisplay.Add("245");
            typeNotDisplay.Add("242");
            typeNotDisplay.Add("237");
            typeNotDisplay.Add("309");
            typeNotDisplay.Add("238");
            typeNotDisplay.Add("294");
            typeNotDisplay.Add("239");
            typeNotDisplay.Add("295");
            typeNotDisplay.Add("240");
            typeNotDisplay.Add("293");
        }

        #region 内部方法
        /// <summary>
        /// 获取所有的普通函数的值
        /// </summary>
        /// <param name="allNormalFunctsWithMoreThenOneParam"></param>
        public static void GetNormalFunctionValue(List<FunctionRequest> allNormalFunctsWithMoreThenOneParam)
        {
            // Each request is prepared on its own. Requests with no security code are given a null
            // value, but they stay in the list that is passed to IndicatorBLL at the end.
            foreach (FunctionRequest fr in allNormalFunctsWithMoreThenOneParam)
            {

                // Parameters[0] is the security code, and the rest are the user arguments consumed
                // in order by Searchedparameterj.
                object[] parameters = DataHelper.SkipFirstNElementInArray(fr.Parameters, 1).ToArray<object>();
                string indiCode = fr.IndicatorCode;
                string securityString =  fr.Parameters[0];
                if (string.IsNullOrEmpty(securityString))
                {
                    fr.RequestValue = null;
                    continue;
                }
                // Only the text before the last dot is kept, e.g. "600000.SH" becomes "600000". A
                // code without a dot is used as is.
                if (securityString.Contains("."))
                {
                    securityString = securityString.Substring(0, securityString.LastIndexOf('.'));
                }

                // Deserializing gives a fresh list for each request, so writing DefaultValue below
                // does not touch other requests.
                List<ObjectParamter> objPara = JSONHelper.DeserializeObject<List<ObjectParamter>>(fr.Indicator.ParaMeters);
                if (objPara == null)
                {
                    objPara = new List<ObjectParamter>();
                }
              
                // Index of the next unused argument. It moves forward only when a parameter
                // actually takes an argument.
                int Searchedparameterj = 0;

                // Any exception during matching, such as an index past the end of parameters when
                // too few arguments were given, is logged. The request is then skipped without
                // ParameterObjs being set.
                try
                {
                    foreach (ObjectParamter objPara1 in objPara)
                    {
                        // Example: with arguments ["600000.SH","a","b"] and parameters [one in
                        // typeNotDisplay, P2, P3], the first is skipped, P2 gets "a" and P3 gets
                        // "b".
                        if (typeNotDisplay.Contains(objPara1.Type))
                        {
                            continue;
                        }
                        else if (objPara1.Type.Equals("261"))
                        {
                            // A type-261 parameter consumes no argument. Its own default value
                            // decides the unit proportion.
                            fr.Unit = UnitDataHandle.GetUnitProportion(objPara1.DefaultValue.ToString());
                        }
                        else if (objPara1.IsHide && !(objPara1.Type.Equals("419")))
                        {
                            continue;
                        }
                        else
                        {
                            objPara1.DefaultValue = parameters[Searchedparameterj];
                            // For the types not excluded here, an argument that matches a known
                            // alias for this function is replaced by the name from
                            // ConvertAliasToName. If there is no alias entry, or the converted
                            // name is empty, the raw argument is kept.
                            if (!objPara1.Type.Equals("106") && !objPara1.Type.Equals("274") && !objPara1.Type.Equals("275") && !objPara1.Type.Equals("219"))
                            {
                                ParameterAlias key = GaldaLix.OfficeData.ParameterAliasHelper.FindKeyValue(objPara1.Type, fr.FunctionName);
                                if (key != null)
                                {
                                    string Alias = GaldaLix.OfficeData.ParameterAliasHelper.ConvertAliasToName(key, parameters[Searchedparameterj].ToString());
                                    if (!string.IsNullOrEmpty(Alias))
                                    {
                                        objPara1.DefaultValue = Alias;
                                    }
                                }
                            }
                            Searchedparameterj++;
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Error("GetNormalFunctionValue 方法中，指标参数值和参数匹配出现异常，详细信息： ", ex);
                    continue;
                }
                ObjectParamter newOp = new ObjectParamter();
                newOp.Description = "证券代码";
                newOp.Name = ParameterEnumerate.DataSourceParamCategoryExtension.Category.ToString();
                newOp.Type = ((int)(ParameterEnumerate.DataSourceParamCategoryExtension.Category)).ToString();
                newOp.ParaType = "20";//字符串
                newOp.Sign = SignType.InternalDataParameter;
                newOp.DefaultValue = securityString;
                // The security parameter always goes after the indicator's own parameters in this
                // path.
                objPara.Add(newOp);         //将证券代码放加入参数集合  
                fr.ParameterObjs = objPara;
            }
            // One batch call covers every request in the list, including those marked null or left
            // without ParameterObjs above.
            IndicatorBLL.GetIndicatorValue(allNormalFunctsWithMoreThenOneParam);
        }
        /// <summary>
        /// 获取所有的财务函数的值
        /// </summary>
        /// <param name="allFinalcials"></param>
        public static void GetFinancialFunctionValue(List<FunctionRequest> allFinalcials)
        {
            //所有需要处理
            foreach (FunctionRequest fr in allFinalcials)
            {
                // A request is skipped with a null value when its first argument is missing,
                // empty, or has no dot suffix.
                if (fr.Parameters[0] == null || string.IsNullOrEmpty(fr.Parameters[0].ToString()))
                {
                    fr.RequestValue = null;
                    continue;
                }
                if (!fr.Parameters[0].ToString().Contains("."))// 未指定为后缀名
                {
                    fr.RequestValue = null;
                    continue;
                }

                List<ObjectParamter> objPara = JSONHelper.DeserializeObject<List<ObjectParamter>>(fr.Indicator.ParaMeters);
                if (objPara == null)
                {
                    objPara = new List<ObjectParamter>();
                }
                object[] parameters = DataHelper.SkipFirstNElementInArray(fr.Parameters, 1).ToArray<object>();
                List<ObjectParamter> ops = new List<ObjectParamter>();
                // Here the security code keeps its suffix and goes first, ahead of the indicator's
                // parameters.
                ObjectParamter newOp = new ObjectParamter();
                newOp.Description = "证券代码";
                newOp.Name = ParameterEnumerate.DataSourceParamCategoryExtension.Category.ToString();
                newOp.Type = ((int)(ParameterEnumerate.DataSourceParamCategoryExtension.Category)).ToString();
                newOp.ParaType = "20";//字符串
                newOp.Sign = SignType.InternalDataParameter;
                newOp.DefaultValue = fr.Parameters[0];
                ops.Add(newOp);
                // Every parameter not in typeNotDisplay is added to ops, including the type-261
                // one and those of types not listed below, which keep their stored defaults.
                foreach (var objPara1 in objPara)
                {
                    if (typeNotDisplay.Contains(objPara1.Type))
                    {
                        continue;
                    }
                    else if (objPara1.Type.Equals("261"))
                    {
                        fr.Unit = UnitDataHandle.GetUnitProportion(objPara1.DefaultValue.ToString());
                    }
                    else if (objPara1.Type.Equals("419"))
                    {
                        // Financial parameters are filled by type from fixed positions, not in
                        // order: 419 takes the first argument after the security, 100 or 451 the
                        // second, 115 the third and 453 the fourth. A missing argument keeps the
                        // parameter's default value.
                        objPara1.DefaultValue = parameters.Length > 0 ? parameters[0] : objPara1.DefaultValue;
                    }
                    else if (objPara1.Type.Equals("100") || objPara1.Type.Equals("451"))
                    {
                        objPara1.DefaultValue = parameters.Length > 1 ? parameters[1] : objPara1.DefaultValue;
                    }
                    else if (objPara1.Type.Equals("115"))
                    {
                        objPara1.DefaultValue = parameters.Length > 2 ? parameters[2] : objPara1.DefaultValue;
                    }
                    else if (objPara1.Type.Equals("453"))
                    {
                        objPara1.DefaultValue = parameters.Length > 3 ? parameters[3] : objPara1.DefaultValue;
                    }
                    ops.Add(objPara1);
                }
                fr.ParameterObjs = ops;
                // SecuCode keeps the full suffixed code.
                fr.SecuCode = fr.Parameters[0];
            }
            // Names starting with "EM_S_" go to the financial lookup and "EM_HKS_" to the general
            // one. Requests whose names start with neither prefix are passed to neither call.
            IndicatorBLL.GetFinancialIndicatorValue(allFinalcials.FindAll(fr => fr.FunctionName.StartsWith("EM_S_")));
            IndicatorBLL.GetIndicatorValue(allFinalcials.FindAll(fr => fr.FunctionName.StartsWith("EM_HKS_")));
        }
        /// <summary>
        /// 获取指标
        /// </summary>
        /// <param name="indicatorCode"></param>
        /// <returns></returns>
        private static QuateMex.Entity.Indicator GetIndicator(string indicatorCode)
        {
            // Holding the lock across the check and the add keeps two callers of this method from
            // both missing the same code and both adding it.
            lock (tempLock)
            {
                if (!IndicatorCache.Dic_Indicator.ContainsKey(indicatorCode))
                {
                    var temp = IndicatorBLL.GetGetIndicator(indicatorCode, 1);
                    IndicatorCache.Dic_Indicator.Add(indicatorCode, temp);
                    return temp;
                }
                return IndicatorCache.Dic_Indicator[indicatorCode];
            }
        }
        /// <summary>
        /// 读取属性拼装为属性名
        /// </summary>
        /// <param name="functionName"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        private static string AppendKey(string functionName, object[] parameters)
        {
            // Example: "F" with [1,"a"] builds "1-a-" and returns "F-1-a". A null element adds
            // nothing between dashes. With an empty array, LastIndexOf gives -1 and Substring
            // throws.
            string str = string.Empty;
            foreach (object obj in parameters)
            {
                str = str + obj + "-";
            }
            return string.Format("{0}-{1}", functionName, str.Substring(0, str.LastIndexOf('-')));
        }
        /// <summary>
        /// 获取简单函数的值
        /// </summary>
        /// <param name="functionName"></param>
        /// <param name="dataSourceType"></param>
        /// <param name="securityString"></param>
        /// <param name="date"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        private static object GetFinalValue(string functionName, DataSourceType dataSourceType, string securityString, string date, object[] parameters)
        {

            // A null mapping gives null, while a missing indicator row gives string.Empty without
            // going through FixValue.
            FFMappingFunction function = FFMappingOperator.PelrivexInstance.GetFunction(functionName, Category.None.ToString());
            if (function == null)
            {
                return null;
            }
            // The argument count must equal the mapped function's parameter count and be at least
            // two, because index 0 is the security and index 1 is the indicator code.
            if ((function.Parameters.Length != parameters.Length) || (parameters.Length < 2))
            {
                return null;
            }
            string indCode = parameters[1].ToString();
            object value = string.Empty;

                System.Data.DataSet ds = GaldaLix.OfficeData.DatabaseBLL.IndicatorBLL.GetGetIndicator(indCode);
                if (ds == null || ds.Tables.Count==0|| ds.Tables[0].Rows.Count == 0)
                { 
                    return string.Empty;
                }
                System.Data.DataRow indicatorRow = ds.Tables[0].Rows[0];
                if (indicatorRow != null)
                {

                    string sourceType = null;
                    string dataRow = null;
                    // With an empty security string, value stays string.Empty and is only passed
                    // through FixValue.
                    if (!string.IsNullOrEmpty(securityString))
                    {
                        sourceType = indicatorRow["DATASOURCEENGNAME"].ToString();
                        dataRow = indicatorRow["PARAMETERS"].ToString();
                        string fieldName = indicatorRow["FIELDNAME"].ToString();
                        var indParam = JSONHelper.DeserializeObject<List<ObjectParamter>>(dataRow);
                        // Runs before the null check below. SetObjectParamterValue returns at once
                        // on null, so this is harmless.
                        SetObjectParamterValue(function, parameters, indParam);

                        if (indParam == null) { indParam = new List<ObjectParamter>(); };
                        ObjectParamter newOp = new ObjectParamter();
                        newOp.Description = "证券代码";
                        newOp.Name = ParameterEnumerate.DataSourceParamCategoryExtension.Category.ToString();
                        newOp.Type = ((int)(ParameterEnumerate.DataSourceParamCategoryExtension.Category)).ToString();
                        newOp.ParaType = "20";//字符串
                        newOp.Sign = SignType.InternalDataParameter;
                        // The security argument goes in unchanged and last, as in
                        // GetNormalFunctionValue.
                        newOp.DefaultValue = parameters[0];
                        indParam.Add(newOp);

                        //获取数据
                        value = IndicatorBLL.GetIndicatorValue(indParam, sourceType, fieldName);
                    }
                }
            // A null result from the lookup is turned into string.Empty before being converted to
            // the function's return type.
            return GalraNix.XmlConfigData.OfficeSettingsOperator.DefaultInstance.FixValue(function.ReturnType, value ?? string.Empty);
        }
        /// <summary>
        /// 设置对象参数属性的默认值
        /// </summary>
        /// <param name="function"></param>
        /// <param name="parameters"></param>
        /// <param name="parameterObjs"></param>
        private static void SetObjectParamterValue(FFMappingFunction function, IList<object> parameters, IEnumerable<ObjectParamter> parameterObjs)
        {
            if (parameterObjs == null)
            {
                return;
            }
            // Starts at index 2 because indexes 0 and 1 hold the security and indicator code. It
            // relies on parameters being as long as function.Parameters, which GetFinalValue
            // checks first.
            for (int i = 2; i < function.Parameters.Length; i++)
            {
                foreach (ObjectParamter op in parameterObjs)
                {
                    // Only the first parameter whose Type matches the SqlType, ignoring case, is
                    // written. If two function parameters share a SqlType, both write to that same
                    // object and the later argument wins.
                    if (string.Compare(function.Parameters[i].SqlType, op.Type, true) == 0)
                    {
                        op.DefaultValue = parameters[i];
                        break;
                    }
                }
            }
        }
        private static IList<DQParameter> BuildDicSqlParameters(FFMappingFunction function, IList<object> parameters, IEnumerable<ObjectParamter> parameterObjs)
        {
            if (parameterObjs == null)
            {
                return null;
            }
            IList<DQParameter> list = new List<DQParameter>();
            // Matches in the same way as SetObjectParamterValue, but stores the argument's string
            // form. A null argument at a matched index makes ToString throw.
            for (int i = 2; i < function.Parameters.Length; i++)
            {
                foreach (ObjectParamter op in parameterObjs)
                {
                    if (string.Compare(function.Parameters[i].SqlType, op.Type, true) == 0)
                    {
                        op.DefaultValue = parameters[i].ToString();
                        break;
                    }
                }
            }
            return list;
        }
        /// <summary>
        /// Returns the Name of the first parameter whose Type equals type, ignoring case. Returns
        /// null when nothing matches or the list is null.
        /// </summary>
        private static string GetParameterNameByType(IEnumerable<ObjectParamter> parameterObjs, string type)
        {
            if (parameterObjs == null)
            {
                return null;
            }
            foreach (ObjectParamter op in parameterObjs)
            {
                if (string.Compare(type, op.Type, true) == 0)
                {
                    return op.Name;
                }
            }
            return null;
        }
        /// <summary>
        /// 合并参数
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="ht"></param>
        /// <returns></returns>
        private static List<DQParameter> MergeParameters(string parameters, Hashtable ht)
        {
            List<DQParameter> list = new List<DQParameter>();
            // An empty string gives an empty list without deserializing.
            if (parameters != "")
            {
                List<ObjectParamter> ops = JSONHelper.DeserializeObject<List<ObjectParamter>>(parameters);
                if (ops == null) { ops = new List<ObjectParamter>(); };
                ObjectParamter newOp = new ObjectParamter();
                newOp.Type = ((int)(ParameterEnumerate.DataSourceParamCategoryExtension.Category)).ToString();
                newOp.Description = "东财代码";
                newOp.Name = ParameterEnumerate.DataSourceParamCategoryExtension.Category.ToString();
                newOp.DefaultValue = "";
                // The appended code parameter has the Category name, so a hashtable key with that
                // name also yields an entry, placed last.
                ops.Add(newOp);//为了获取公司代码时增加的参数列

                // Entries follow the order of ops, not of ht. Names are compared in lower case, so
                // two keys in ht that differ only by case each give an entry for the same
                // parameter.
                foreach (ObjectParamter op in ops)
                {
                    foreach (string key in ht.Keys)
                    {
                        if (op.Name.ToLower() == key.ToLower())
                        {
                            DQParameter dp = new DQParameter();
                            dp.FieldName = op.Name;
                            dp.Value = ht[key];
                            list.Add(dp);
                        }
                    }
                }
            }
            return list;
        }
        #endregion
    }
}

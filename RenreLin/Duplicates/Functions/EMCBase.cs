/*
 * Fills the parameter lists of batches of function requests and then passes each batch to the
 * indicator business layer to look up values. GetNormalFunctionValue strips the suffix from the
 * security code and assigns the remaining arguments, in order, to the indicator's visible
 * parameters. It then appends the code parameter last. GetFinancialFunctionValue keeps the full
 * code and puts it first, places arguments by parameter type, and routes requests by function-name
 * prefix. Both methods use the typeNotDisplay skip list, which the static constructor fills after
 * initialising IndicatorCache. Private helpers cache indicator definitions, build keys, resolve a
 * single value from a data-source row, and match parameters by type or name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using QuateMex.Entity;
using TorroVan.BLL;
using RenreLin.Cache;
using RenreLin.Utils;
using QuateMex.BLL;
using RenreLin.OfficeData;
using GalraNix;
using GalraNix.Globals;
using GalraNix.Utils;
using GalraNix.Helper;
using GalraNix.XmlConfigData;
using GalraNix.Enumerate;
using LanraVel;
using BrisaTia;
using BrisaTia.Entity;
using BrisaTia.Utils;
using GaldaLix.OfficeData;

namespace RenreLin.Functions
{
    /// <summary>
    /// EMC函数基础类
    /// </summary>
    public sealed class EMCBase
    {
        /// <summary>
        /// Prepares each request and then sends the whole list in one GetIndicatorValue call. The
        /// list still holds requests that were rejected or failed along the way. Parameters[0] is
        /// the security code and the rest are positional argument values.
        /// </summary>
        public static void GetNormalFunctionValue(List<FunctionRequest> allNormalFunctsWithMoreThenOneParam)
        {
            foreach (var item in allNormalFunctsWithMoreThenOneParam)
            {
                // firstRemoveList[0] is the second function argument, the first one after the
                // code.
                object[] firstRemoveList = item.Parameters.SkipFirstNElementInArray(1).ToArray();//从第一个元素开始取，默认是证券代码
                string fName = item.IndicatorCode;

                // 设置证券代码
                string strGaCode = item.Parameters[0];
                // When the code is empty, RequestValue is cleared and ParameterObjs is left unset,
                // but the item stays in the batch.
                if (strGaCode == null || string.IsNullOrEmpty(strGaCode))
                {
                    item.RequestValue = null;
                    continue;
                }
                // Everything from the last dot onward is removed, so "600000.SH" becomes "600000"
                // and "A.B.HK" becomes "A.B". The financial path keeps the suffix instead.
                if (strGaCode.Contains(".")) // 如港股公司时，去掉HK后缀//非港股代码时，去掉后缀。				
                    strGaCode = strGaCode.Substring(0, strGaCode.LastIndexOf('.'));
                // A null deserialisation result becomes an empty list, so only the code parameter
                // is sent.
                List<ObjectParamter> paramterObjs = JSONHelper.DeserializeObject<List<ObjectParamter>>(item.Indicator.ParaMeters);
                if (paramterObjs == null)
                    paramterObjs = new List<ObjectParamter>();

                // i advances only when a parameter actually takes an argument, so skipped
                // definitions consume none. For example, definitions [261, visible A, hidden X,
                // visible B] with arguments ["x","y"] give A="x" and B="y".
                int i = 0;
                try
                {
                    // 按顺序设置函数中对应参数值，因为参数值是按顺序从第一个元素开始放的，而且这些参数都不是单位参数。	
                    foreach (var paraItem in paramterObjs)
                    {
                        // Skipped types stay in paramterObjs with their JSON defaults and are sent
                        // that way; they just take no argument.
                        if (typeNotDisplay.Contains(paraItem.Type))
                            continue;

                        if (paraItem.Type.Equals("261"))
                        {
                            // Type 261 takes no argument; its own default is converted into the
                            // request's Unit.
                            item.Unit = LordeRex.Unit.UnitDataHandle.GetUnitProportion((paraItem.DefaultValue).ToString());
                            continue;
                        }
                        // 证券代码隐藏参数
                        if (paraItem.IsHide && !paraItem.Type.Equals("419"))
                        {
                            // Hidden parameters keep their defaults. Type 419 is the exception and
                            // takes the next argument even when hidden.
                            continue;
                        }
                        // Type不为419，且IsHide为False时,显示该参数，并将函数参数值赋予该参数。
                        paraItem.DefaultValue = firstRemoveList[i];

                        // 处理下拉列表
                        if (!paraItem.Type.Equals("106")
                            && !paraItem.Type.Equals("274")
                            && !paraItem.Type.Equals("275")
                            && !paraItem.Type.Equals("219"))
                        {
                            // When an alias entry exists for this type and function name, the
                            // argument text is translated. An empty translation keeps the raw
                            // argument.
                            var parameterAlias = ParameterAliasHelper.FindKeyValue(paraItem.Type, item.FunctionName);
                            if (parameterAlias != null)
                            {
                                string value = ParameterAliasHelper.ConvertAliasToName(parameterAlias, firstRemoveList[i].ToString());
                                if (!string.IsNullOrEmpty(value))
                                    paraItem.DefaultValue = value;
                            }
                        }

                        i++;
                    }
                }
                catch (Exception ex)
                {

                    // Any exception, such as more visible parameters than arguments, is logged and
                    // processing moves to the next request. In that case the code parameter is not
                    // appended and ParameterObjs stays as it was, yet the item still reaches
                    // GetIndicatorValue.
                    GalraNix.Helper.LogHelper.Error("GetNormalFunctionValue 方法中，指标参数值和参数匹配出现异常，详细信息： ", ex);
                    continue;
                }

                // The code parameter's Name is the enum member's name and its Type is the member's
                // numeric value as text. Its value is the stripped code.
                ObjectParamter gacodeParamter = new LanraVel.ObjectParamter();
                gacodeParamter.Description = "证券代码";

                gacodeParamter.Name = ParameterEnumerate.DataSourceParamCategoryExtension.证券代码.ToString();
                gacodeParamter.Type = Convert.ToInt32(ParameterEnumerate.DataSourceParamCategoryExtension.证券代码).ToString();
                gacodeParamter.ParaType = "20";
                gacodeParamter.Sign = SignType.In;
                gacodeParamter.DefaultValue = strGaCode;

                paramterObjs.Add(gacodeParamter);
                item.ParameterObjs = paramterObjs;
            }

            // One call covers the whole list, after every item has been prepared.
            DatabaseBLL.IndicatorBLL.GetIndicatorValue(allNormalFunctsWithMoreThenOneParam);
        }

        /// <summary>
        /// The code must carry a suffix and is kept whole. Arguments are placed by parameter type
        /// rather than by order, so the security code comes first in the built list.
        /// </summary>
        public static void GetFinancialFunctionValue(List<FunctionRequest> allFinalcials)
        {
            foreach (var item in allFinalcials)
            {
                // 设置证券代码
                if (item.Parameters[0] == null
                    || string.IsNullOrEmpty(item.Parameters[0].ToString()))
                {
                    item.RequestValue = null;
                    continue;
                }
                // 证券代码不含"."(后缀)的，返回null
                if (!item.Parameters[0].ToString().Contains("."))
                {
                    // "600000" is rejected here, while "600000.SH" passes.
                    item.RequestValue = null;
                    continue;
                }

                List<ObjectParamter> paramterObjs = JSONHelper.DeserializeObject<List<ObjectParamter>>(item.Indicator.ParaMeters);
                if (paramterObjs == null)
                    paramterObjs = new List<ObjectParamter>();

                object[] firstRemoveList = item.Parameters.SkipFirstNElementInArray(1).ToArray();//函数名后的参数

                // The list is rebuilt with the code parameter first, followed by the definitions
                // in JSON order. Skipped types are left out, unlike in the normal path.
                List<ObjectParamter> toParamterObjList = new List<ObjectParamter>();

                // 按财务指标函数格式添加证券代码
                ObjectParamter gacodeParamter = new LanraVel.ObjectParamter();
                gacodeParamter.Description = "证券代码";
                gacodeParamter.Name = ParameterEnumerate.DataSourceParamCategoryExtension.证券代码.ToString();
                gacodeParamter.Type = Convert.ToInt32(ParameterEnumerate.DataSourceParamCategoryExtension.证券代码).ToString();
                gacodeParamter.ParaType = "20";
                gacodeParamter.Sign = SignType.In;
                gacodeParamter.DefaultValue = item.Parameters[0];
                toParamterObjList.Add(gacodeParamter);

                // Every definition not in typeNotDisplay is added, including 261 and unmapped
                // types, and IsHide is not consulted.
                foreach (var paraItem in paramterObjs)
                {
                    if (typeNotDisplay.Contains(paraItem.Type))
                        continue;
                    if (paraItem.Type.Equals("261"))
                    {
                        item.Unit = LordeRex.Unit.UnitDataHandle.GetUnitProportion((paraItem.DefaultValue).ToString());
                    }
                    else if (paraItem.Type.Equals("419"))
                    {
                        // With arguments [code, p1, p2, p3, p4], type 419 takes p1, types 100/451
                        // take p2, type 115 takes p3 and type 453 takes p4. There is no try/catch,
                        // so a missing argument for a present type throws out of the method before
                        // any lookup.
                        paraItem.DefaultValue = firstRemoveList[0];
                    }
                    else if (paraItem.Type.Equals("100") // 财务日期
                        || paraItem.Type.Equals("451") // 港股财务日期
                        )
                    {
                        paraItem.DefaultValue = firstRemoveList[1];
                    }
                    else if (paraItem.Type.Equals("115"))
                    {
                        paraItem.DefaultValue = firstRemoveList[2];
                    }
                    else if (paraItem.Type.Equals("453"))
                    {
                        paraItem.DefaultValue = firstRemoveList[3];
                    }
                    toParamterObjList.Add(paraItem);
                }

                item.ParameterObjs = toParamterObjList;
                // SecuCode is set only for items that passed both code checks.
                item.SecuCode = item.Parameters[0];
            }

            // Names starting with "EM_S_" go to GetFinancialIndicatorValue and names starting with
            // "EM_HKS_" go to GetIndicatorValue. Other names get no lookup here, and rejected
            // items with either prefix are still included.
            DatabaseBLL.IndicatorBLL.GetFinancialIndicatorValue(allFinalcials.FindAll(fr => fr.FunctionName.StartsWith("EM_S_")));
            DatabaseBLL.IndicatorBLL.GetIndicatorValue(allFinalcials.FindAll(fr => fr.FunctionName.StartsWith("EM_HKS_")));
        }



        /// <summary>
        /// Guards GetIndicator's check-then-add on the shared cache.
        /// </summary>
        private static volatile object tempLock = new object();

        /// <summary>
        /// Holds type codes whose parameters take no function argument in either method.
        /// </summary>
        private static List<string> typeNotDisplay = new List<string>();

        /// <summary>
        /// Runs once, before the first use of EMCBase, so the cache table exists before any read.
        /// It then registers 12 skipped type codes.
        /// </summary>
        static EMCBase()
        {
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

        /// <summary>
        /// The first request for a code queries the database and stores the result, and later
        /// requests read the cache. The lock keeps the ContainsKey check and the Add together, so
        /// concurrent callers do not insert the same code twice.
        /// </summary>
        private static Indicator GetIndicator(string indicatorCode)
        {
            lock (tempLock)
            {
                if (!IndicatorCache.Dic_Indicator.ContainsKey(indicatorCode))
                {
                    Indicator indi = DatabaseBLL.IndicatorBLL.GetGetIndicator(indicatorCode, 1);
                    IndicatorCache.Dic_Indicator.Add(indicatorCode, indi);

                    return indi;
                }
                return IndicatorCache.Dic_Indicator[indicatorCode];
            }
        }

        /// <summary>
        /// For "F" with {a, b}, keyStr becomes "a-b-", the trailing dash is cut, and the result is
        /// "F-a-b". An empty array makes LastIndexOf return -1, so Substring throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static string AppendKey(string functionName, object[] parameters)
        {
            string keyStr = string.Empty;
            foreach (var p in parameters)
            {
                keyStr += p + "-";
            }
            return string.Format("{0}-{1}", functionName, keyStr.Substring(0, keyStr.LastIndexOf('-')));
        }

        /// <summary>
        /// Returns null for an unknown function or a bad argument count, and string.Empty when no
        /// indicator row exists. Otherwise it returns the data-source result, with null replaced by
        /// string.Empty, passed through FixValue for the function's return type.
        /// </summary>
        private static object GetFinalValue(string functionName, DataSourceType dataSourceType,
            string securityString, string date, object[] parameters)
        {
            var function = FFMappingOperator.PelrivexInstance.GetFunction(functionName, Category.A股.ToString());
            if (function == null)
                return null;
            // Requires an exact argument count and at least two arguments, because indices 0 and 1
            // are read below.
            if (function.Parameters.Length != parameters.Length || parameters.Length < 2)
                return null;

            // parameters[1] is the lookup key for the indicator row; only the first row of the
            // first table is used.
            string regionStr = parameters[1].ToString();
            object result = string.Empty;

            var dr = DatabaseBLL.IndicatorBLL.GetGetIndicator(regionStr);
            if (dr == null || dr.Tables.Count == 0 || dr.Tables[0].Rows.Count == 0)
            {
                return string.Empty;
            }
            else
            {
                DataRow row = dr.Tables[0].Rows[0];
                if (row != null)
                {
                    string strDataSource = null;
                    string strParameters = null;
                    string _securityString = securityString;
                    // If securityString is empty, result stays string.Empty and still goes through
                    // FixValue. The code value itself comes from parameters[0].
                    if (!string.IsNullOrEmpty(_securityString))
                    {
                        strDataSource = row["DATASOURCEENGNAME"].ToString();
                        strParameters = row["PARAMETERS"].ToString();
                        var fieldName = row["FIELDNAME"].ToString();

                        var paramterObjs = JSONHelper.DeserializeObject<List<ObjectParamter>>(strParameters);
                        // 多参数
                        SetObjectParamterValue(function, parameters, paramterObjs);
                        if (paramterObjs == null)
                            paramterObjs = new List<ObjectParamter>();
                        ObjectParamter gacodeParamter = new LanraVel.ObjectParamter();
                        gacodeParamter.Description = "证券代码";
                        gacodeParamter.Name = ParameterEnumerate.DataSourceParamCategoryExtension.证券代码.ToString();
                        gacodeParamter.Type = Convert.ToInt32(ParameterEnumerate.DataSourceParamCategoryExtension.证券代码).ToString();
                        gacodeParamter.ParaType = "20";
                        gacodeParamter.Sign = SignType.In;
                        gacodeParamter.DefaultValue = parameters[0];
                        paramterObjs.Add(gacodeParamter);

                        result = DatabaseBLL.IndicatorBLL.GetIndicatorValue(paramterObjs, strDataSource, fieldName);
                    }
                }
                // 根据返回类型,经固定算法,返回结果
                return OfficeSettingsOperator.DefaultInstance.FixValue(function.ReturnType, result == null ? string.Empty : result);
            }


        }

        /// <summary>
        /// Arguments from index 2 onward are written, since 0 and 1 are the code and the lookup
        /// key. Each function parameter writes its argument into the first definition whose Type
        /// matches its SqlType, ignoring case.
        /// </summary>
        private static void SetObjectParamterValue(FFMappingFunction function, IList<object> parameters, IEnumerable<ObjectParamter> parameterObjs)
        {
            if (parameterObjs != null)
            {

                IList<DQParameter> dqParams = new List<DQParameter>();
                for (int i = 2; i < function.Parameters.Length; i++)
                {
                    foreach (var item in parameterObjs)
                    {
                        if (string.Compare(function.Parameters[i].SqlType, item.Type, true) == 0)
                        {
                            item.DefaultValue = parameters[i];
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Matches definitions like SetObjectParamterValue but stores each argument as text. It
        /// returns null when there are no definitions.
        /// </summary>
        private static IList<DQParameter> BuildDicSqlParameters(FFMappingFunction function, IList<object> parameters, IEnumerable<ObjectParamter> parameterObjs)
        {
            if (parameterObjs != null)
            {
                IList<DQParameter> dqParams = new List<DQParameter>();
                for (int i = 2; i < function.Parameters.Length; i++)
                {
                    foreach (var item in parameterObjs)
                    {
                        if (string.Compare(function.Parameters[i].SqlType, item.Type, true) == 0)
                        {
                            item.DefaultValue = parameters[i].ToString();
                            break;
                        }
                    }
                }
                return dqParams;
            }
            return null;
        }

        /// <summary>
        /// Returns the Name of the first definition whose Type matches, ignoring case. It returns
        /// null when nothing matches or the list is null.
        /// </summary>
        private static string GetParameterNameByType(IEnumerable<ObjectParamter> parameterObjs, string type)
        {
            if (parameterObjs != null)
            {
                foreach (var item in parameterObjs)
                {
                    if (string.Compare(type, item.Type, true) == 0)
                    {
                        return item.Name;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Builds one DQParameter for each definition name that matches a hashtable key. Results
        /// follow definition order.
        /// </summary>
        private static List<DQParameter> MergeParameters(string parameters, Hashtable ht)
        {
            List<DQParameter> dqparamers = new List<DQParameter>();
            // An empty string returns an empty list.
            if (parameters != "")
            {
                List<ObjectParamter> paramterObjs = JSONHelper.DeserializeObject<List<ObjectParamter>>(parameters);
                if (paramterObjs == null)
                {
                    paramterObjs = new List<ObjectParamter>();
                }

                // Appended with an empty default so that a hashtable entry keyed by the code
                // parameter's name can supply the code.
                ObjectParamter gsdmParamter = new LanraVel.ObjectParamter();
                gsdmParamter.Type = Convert.ToInt32(ParameterEnumerate.DataSourceParamCategoryExtension.证券代码).ToString();
                gsdmParamter.Description = "证券代码";
                gsdmParamter.Name = ParameterEnumerate.DataSourceParamCategoryExtension.证券代码.ToString();
                gsdmParamter.DefaultValue = "";
                paramterObjs.Add(gsdmParamter);

                foreach (ObjectParamter objparam in paramterObjs)
                {
                    // Keys are cast to string and compared in lower case. For example, key
                    // "enddate" matches Name "EndDate" and yields FieldName "EndDate". Keys
                    // differing only in case each produce their own entry.
                    foreach (string key in ht.Keys)
                    {
                        if (objparam.Name.ToLower() == key.ToLower())
                        {
                            DQParameter dqparam = new DQParameter();
                            dqparam.FieldName = objparam.Name;
                            dqparam.Value = ht[key];
                            dqparamers.Add(dqparam);
                        }
                    }
                }
            }
            return dqparamers;
        }
    }

}

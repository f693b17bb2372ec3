/*
 * Builds Excel formula text for an indicator function from its parameter list.
 * GetFunctionParameter assembles the parameters: a DCDM entry first, then those deserialized from
 * the indicator's FuncParameter JSON, reordered around a subject parameter when the indicator has
 * an item code. GetFunctionExcpress then rewrites each parameter's DefaultValue in place into the
 * short code or date form the formula expects, and drops hidden types. For each remaining
 * parameter it asks RegularParamValue for the argument text, which is the value, quoted or bare,
 * followed by a comma.
 */
using LanraVel;
using LordeRex;
using LordeRex.Entity;
using GaldaLix.OfficeData;
using GalraNix.Entity;
using GalraNix.Enumerate;
using GalraNix.Helper;
using BrisaTia.Entity;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace RenreLin.Utils
{
    /// <summary>
    /// 指标函数表达式与缓存指标
    /// </summary>
    public class FunExpressAndDpuc
    {
       
        /// <summary>不需要显示的指标</summary>
        private static readonly string[] notShownIndex = new string[] { "243", "241", "245", "242", "237", "309", "238", "294", "239", "295", "240", "293" };
        /// <summary>
        /// Matches text that begins with an ASCII letter and ends with a digit, such as A1 or
        /// Sheet1!B2. RegularParamValue writes such values without quotes.
        /// </summary>
        private static Regex regex = new Regex(@"^([a-z]|[A-Z]).*\d$");
        /// <summary>指标解析</summary>
        private static CommonCalculation calculation = new CommonCalculation("FunctionDetail");

        /// <summary>
        /// 根据指标和列表生成函数表达式Excel函数固定写法：函数名+（+参数1+","+参数2....+）
        /// </summary>
        /// <param name="funEngName">函数名</param>
        /// <param name="parameters">函数参数列表</param>
        /// <returns></returns>
        public static string GetFunctionExcpress(string funEngName, IEnumerable<ObjectParamter> parameters)
        {
            StringBuilder funcLine = new StringBuilder();
            // Each argument brings its own trailing comma, which is why the last character is
            // removed before the closing bracket is added.
            funcLine.AppendFormat("={0}(", funEngName);
            foreach (var parameter in parameters)
            {
                // Type codes are compared as strings. A parameter with a null Type skips every
                // rewrite below but still reaches the filter at the end, where it is kept unless
                // IsHide is set.
                if (parameter.Type != null)
                {
                    // For these type codes, a default that names a known date function is replaced
                    // by a short code; for example, a value containing GetLastTradingDate becomes
                    // "P". Any other default is turned into a yyyy-MM-dd date below.
                    if (parameter.Type.Equals("310")
                        || parameter.Type.Equals("121")
                        || parameter.Type.Equals("101")
                        || parameter.Type.Equals("100")
                        || parameter.Type.Equals("119")
                        || parameter.Type.Equals("267")
                        || parameter.Type.Equals("102"))
                    {

                        //对于带有函数的表达式的默认值
                        var strFuncDefaultValue = parameter.DefaultValue == null ? string.Empty : parameter.DefaultValue.ToString();
                        // The checks use Contains and run in order, so the first matching name
                        // wins; a null DefaultValue is treated as empty.
                        if (strFuncDefaultValue.Contains("GetLatestDay") || strFuncDefaultValue.Contains("GetLastestClosingDate")
                            || strFuncDefaultValue.Contains("GetLatestPhase"))
                        {

                            parameter.DefaultValue = "N";
                        }
                        else if (strFuncDefaultValue.Contains("GetLastTradingDate"))
                        {

                            parameter.DefaultValue = "P";
                        }
                        else if (strFuncDefaultValue.Contains("GetListingFirstDate"))
                        {

                            parameter.DefaultValue = "S";
                        }
                        else if (strFuncDefaultValue.Contains("GetThisYearFirstDay"))
                        {

                            parameter.DefaultValue = "YS";
                        }
                        else if (strFuncDefaultValue.Contains("GetThisMonthFirstDay"))
                        {

                            parameter.DefaultValue = "MS";
                        }
                        else if (strFuncDefaultValue.Contains("GetTradingDateBeforeClosingDate"))
                        {

                            parameter.DefaultValue = "EP";
                        }
                        else if (strFuncDefaultValue.Contains("GetOneWeekDateBeforeClosingDate"))
                        {

                            parameter.DefaultValue = "E1W";
                        }
                        else if (strFuncDefaultValue.Contains("GetTwoWeekDateBeforeClosingDate"))
                        {

                            parameter.DefaultValue = "E2W";
                        }
                        else if (strFuncDefaultValue.Contains("Get52WeekDateBeforeClosingDate"))
                        {

                            parameter.DefaultValue = "E52W";
                        }
                        else if (strFuncDefaultValue.Contains("GetOneMonthDateBeforeClosingDate"))
                        {

                            parameter.DefaultValue = "E1M";
                        }
                        else if (strFuncDefaultValue.Contains("GetThreeMonthDateBeforeClosingDate"))
                        {

                            parameter.DefaultValue = "E3M";
                        }
                        else if (strFuncDefaultValue.Contains("GetSixMonthDateBeforeClosingDate"))
                        {

                            parameter.DefaultValue = "E6M";
                        }
                        else if (strFuncDefaultValue.Contains("GetOneYearDateBeforeClosingDate"))
                        {

                            parameter.DefaultValue = "E1Y";
                        }
                        else if (strFuncDefaultValue.Contains("GetThreeYearDateBeforeClosingDate"))
                        {

                            parameter.DefaultValue = "E3Y";
                        }

                        else// 针对  其他类型的公式  
                        {
                            // A null or empty default becomes the current date from the local
                            // clock at the moment the formula is built.
                            if (parameter.DefaultValue == null || parameter.DefaultValue.ToString() == "")
                            {
                                parameter.DefaultValue = DateTime.Now.ToString("yyyy-MM-dd");   //默认值为当天
                            }
                            else
                            {
                                DateTime date;
                                // Text that parses as a date under the current culture is
                                // rewritten in yyyy-MM-dd form.
                                if (DateTime.TryParse(parameter.DefaultValue.ToString(), out date))
                                {
                                    parameter.DefaultValue = date.ToString("yyyy-MM-dd");
                                }
                                else //针对公式设定的 日期解析 比如GetTodayFirstDay()
                                {
                                    // Otherwise the text after the last dot is used as a
                                    // TimeParameter method name; with no dot, the whole text is
                                    // used. GetToolsMethodValue supplies the result. If that
                                    // result does not parse as a date, the default is left
                                    // unchanged.
                                    string strFunName = parameter.DefaultValue.ToString();
                                    strFunName = strFunName.Substring(strFunName.LastIndexOf(".") + 1);
                                    string methodName = string.Format("{0}.{1}", typeof(TimeParameter).FullName, strFunName);
                                    strFunName = GetMethodInfo.GetToolsMethodValue(methodName);
                                    if (DateTime.TryParse(strFunName, out date))
                                    {
                                        parameter.DefaultValue = date.ToString("yyyy-MM-dd");
                                    }
                                }
                            }
                        }
                    }

                    // Type 115 maps its four labels to the codes 1 to 4, and any other text is
                    // kept as it is.
                    if (parameter.Type.Equals("115"))
                    {
                        if (parameter.DefaultValue.ToString().Equals("合并"))
                        {
                            parameter.DefaultValue = "1";
                        }

                        else if (parameter.DefaultValue.ToString().Equals("母公司"))
                        {
                            parameter.DefaultValue = "2";
                        }
                        else if (parameter.DefaultValue.ToString().Equals("合并调整"))
                        {
                            parameter.DefaultValue = "3";
                        }
                        else if (parameter.DefaultValue.ToString().Equals("母公司调整"))
                        {
                            parameter.DefaultValue = "4";
                        }
                    }

                    // These types map labels to codes. 不复权 and 净价 both give "1", and 后复权 and 全价
                    // both give "2". An unknown label passes through unchanged.
                    if (parameter.Type.Equals("106")
                        || parameter.Type.Equals("274")
                        || parameter.Type.Equals("275")
                        || parameter.Type.Equals("219"))
                    {
                        var value = parameter.DefaultValue.ToString();
                        var lastvalue = string.Empty;
                        switch (value)
                        {
                            case "不复权":
                                lastvalue = "1";
                                break;
                            case "前复权":
                                lastvalue = "3";
                                break;
                            case "后复权":
                                lastvalue = "2";
                                break;
                            case "净价":
                                lastvalue = "1";
                                break;
                            case "全价":
                                lastvalue = "2";
                                break;
                            default:
                                lastvalue = value;
                                break;
                        }
                        parameter.DefaultValue = lastvalue;
                    }

                    // DefaultValue is compared here as an object, so only a string label matches.
                    // The replacement is an int, not a string; RegularParamValue later turns it
                    // back into text with ToString.
                    if (parameter.Type.Equals("314"))
                    {
                        if (parameter.DefaultValue.Equals("调整前"))
                        {
                            parameter.DefaultValue = 1;
                        }
                        else if (parameter.DefaultValue.Equals("调整后"))
                        {
                            parameter.DefaultValue = 2;
                        }
                    }
                }

                // Types 419 and 467 are always emitted, even when hidden, so the hidden BBFZ
                // parameter made in GetFunctionParameter still reaches the formula. Other types
                // are dropped if they are listed in notShownIndex or marked IsHide.
                if (parameter.Type == "419" || parameter.Type == "467" || (!IsInNotShowIndex(parameter.Type) && !parameter.IsHide))
                {
                    funcLine.AppendFormat(RegularParamValue(parameter, funEngName));
                }
            }

            // Removes the comma left by the last argument. For example, function F with values A1
            // and abc builds =F(A1,"abc", and this step turns it into =F(A1,"abc").
            funcLine.Remove(funcLine.Length - 1, 1);
            funcLine.Append(")");

            return funcLine.ToString();
        }

        /// <summary>
        /// 根据指标代码获取指标函数的参数
        /// </summary>
        /// <param name="currentIndicator"></param>
        /// <returns></returns>
        public static List<ObjectParamter> GetFunctionParameter(IndicatorFunc currentIndicator, string funcParams)
        {
            // The DCDM parameter goes in first, and the data-source parameters follow in JSON
            // order. A null deserialization result adds nothing.
            List<ObjectParamter> parameterList = new List<ObjectParamter>();

            //增加东财代码参数
            ParameterDCDM(ref parameterList);

            //增加数据源的参数
            AppendSqlParameter(JSONHelper.DeserializeObject<List<ObjectParamter>>(currentIndicator.FuncParameter), ref parameterList);
            //增加科目参数
            if (currentIndicator.FuncItemCode != null)
            {
                // When the indicator has an item code, the list is rebuilt in this order: the
                // type-193 parameter, then the type-419 subject parameter, then all others in
                // their original order. If several parameters share type 193 or 419, only the last
                // of each is kept.
                ObjectParamter DCDMParameter = null;
                ObjectParamter BBFZParameter = null;
                List<ObjectParamter> otherParameterList = new List<ObjectParamter>(5);
                for (int i = 0; i < parameterList.Count; i++)
                {
                    var type = parameterList[i].Type;
                    switch (type)
                    {
                        case "193":
                            DCDMParameter = parameterList[i];
                            break;
                        case "419":
                            BBFZParameter = parameterList[i];
                            break;

                        default:
                            otherParameterList.Add(parameterList[i]);
                            break;
                    }
                }
                // When the data source supplies no type-419 parameter, one named BBFZ is made from
                // FuncItemCode. It is hidden, but GetFunctionExcpress still emits type 419.
                if (BBFZParameter == null)
                {
                    BBFZParameter = new ObjectParamter()
                    {
                        Name = "BBFZ",
                        Type = "419",
                        Sign = SignType.Isinput,
                        DefaultValue = currentIndicator.FuncItemCode,
                        Description = "科目",
                        DataType = "long",
                        IsHide = true
                    };
                }
                // The list is cleared only after every parameter has been copied into the locals,
                // so none is lost in the rebuild.
                parameterList.Clear();
                if (DCDMParameter != null) parameterList.Add(DCDMParameter);
                if (BBFZParameter != null) parameterList.Add(BBFZParameter);
                if (otherParameterList != null)
                {
                    parameterList.AddRange(otherParameterList);
                }
            }
            return parameterList;
        }

        /// <summary>
        /// 在参数列表中增加东财代码参数
        /// </summary>
        /// <param name="parameterList"></param>
        private static void ParameterDCDM(ref List<ObjectParamter> parameterList)
        {
            // Type is the numeric value of the DCDM enum member as text, Name is the member's
            // name, and the default value is empty.
            ObjectParamter objParameter = new ObjectParamter();
            objParameter.Type = Convert.ToInt32(ParameterEnumerate.DataSourceParamCategoryExtension.DCDM).ToString();
            objParameter.Description = "东财代码";
            objParameter.ParaType = "10";
            objParameter.Name = ParameterEnumerate.DataSourceParamCategoryExtension.DCDM.ToString();
            objParameter.DefaultValue = "";
            parameterList.Add(objParameter);
        }

        /// <summary>
        ///增加数据源xml的参数 ,解析数据源的数据
        /// </summary>
        /// <param name="list"></param>
        /// <param name="parameterList"></param>
        private static void AppendSqlParameter(IEnumerable<ObjectParamter> list, ref List<ObjectParamter> parameterList)
        {
            // A null list adds nothing. Items of type 261 are left out, and all others keep their
            // order.
            if (list != null)
            {
                foreach (ObjectParamter item in list)
                {
                    if (item.Type != "261")
                    {
                        parameterList.Add(item);
                    }
                }
            }
        }
        /// <summary>判断指标或函数是否在展示时需隐藏</summary>
        /// <param name="indexType">指标类型编码</param>
        /// <returns>true为必须隐藏</returns>
        private static bool IsInNotShowIndex(string indexType)
        {
            // Linear search over the twelve codes. A null type never matches, so it is not treated
            // as hidden here.
            bool result = false;

            foreach (var item in notShownIndex)
            {
                if (item.Equals(indexType))
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// 对参数格式的验证替换。EG.~,1 TO 2::~,profit,1,0,0;1 TO 2::~,intelligence,2,0,0;1 TO 2::~
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="functionName"></param>
        /// <returns></returns>
        private static string RegularParamValue(ObjectParamter parameter, string functionName)
        {
            // A null Type or DefaultValue becomes an empty string, so the string tests below need
            // no null checks.
            string parameterType = string.Empty;            //参数内容类型
            string parameterTypeName = string.Empty;    //类型名称
            string parameterValue = string.Empty;       //参数值(函数或页面输入参数值)
            if (parameter.Type != null)
            {
                parameterType = parameter.Type;
            }
            if (parameter.DataType != null)
            {
                parameterTypeName = parameter.DataType;
            }
            if (parameter.DefaultValue != null)
            {
                parameterValue = parameter.DefaultValue.ToString();
            }
            // The alias is looked up by parameter type and function name before the value changes,
            // and it is applied after the statistic-type step.
            ParameterAlias CurrentparameterAlias = ParameterAliasHelper.FindKeyValue(parameter.Type, functionName);

            #region 百搭(可选)无参数也应该调用函数，由函数返回默认值，可以修改的时候提供默认值
            // A value shaped like a JSON array is read as NameValue pairs, and only the first
            // Value is kept. For example, [{"Name":"a","Value":"b"}] gives b. An empty or null
            // list gives an empty string.
            if (parameterValue.StartsWith("[") && parameterValue.EndsWith("]"))
            {
                var list = JSONHelper.DeserializeObject<List<NameValue>>(parameterValue);
                if (list != null && list.Count > 0)
                {
                    parameterValue = (list[0]).Value;
                }
                else
                {
                    parameterValue = string.Empty;
                }
            }
            #endregion

            #region 统计类型 在parameter.DefaultValue中保存统计类型
            if (parameter.Type != "261")
            {
                // In this branch Name is null or blank, so the check below never equals "type".
                if (string.IsNullOrEmpty(parameter.Name) || (parameter != null && parameter.Name.Trim().Length == 0))
                {
                    if (parameter.Type == "279")
                    {
                        if (parameter.Name != null && parameter.Name.Trim().Equals("type"))
                        {
                            parameterValue = parameterValue.Substring(parameterValue.Length - 1, 1);
                        }
                    }
                }
                else
                {
                    // A non-numeric "type" value is cut to its last character, for example "Sum1"
                    // becomes "1"; an empty value is left as it is.
                    if (parameter.Name.Trim().Equals("type") && parameter.Type != "115" && parameter.Type != "219")       //统计类型 
                    {
                        int type = 0;
                        if (!int.TryParse(parameterValue, out type) && parameterValue.Length > 0)
                        {
                            parameterValue = parameterValue.Substring(parameterValue.Length - 1, 1);
                        }
                    }
                }
            }
            #endregion

            string convertStr;

            //NameSpace Alias转换
            if (CurrentparameterAlias != null)
            {
                // A non-empty alias result replaces the value; an empty or null result leaves the
                // value as it was.
                convertStr = ParameterAliasHelper.ConvertNameToAlias(CurrentparameterAlias, parameterValue);

                if (!string.IsNullOrEmpty(convertStr))
                {
                    parameterValue = convertStr;
                }
            }

            //处理证券代码
            if (regex.Match(parameterValue).Success && !parameterValue.Contains("Buy") && !parameterValue.Contains("Sell"))
            {
                if (parameterValue.IndexOf('.', 0) < 0)
                {
                    return string.Format("{0},", parameterValue);
                }
            }
            else if (parameterValue.IndexOf('!') > 0)
            {
                var splitpart = parameterValue.Substring(parameterValue.LastIndexOf('!') + 1);
                if (splitpart.IndexOf('.', 0) < 0)
                {
                    return string.Format("{0}{1}{2}", "", parameterValue, ",");
                }
            }

            // Everything else is wrapped in double quotes, so abc becomes "abc",.
            return string.Format("{0}{1}{2}", "\"", parameterValue, "\",");
        }

    }
}

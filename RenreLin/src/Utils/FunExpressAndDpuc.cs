/*
 * Builds the parameter list for an indicator function and renders it as formula text of the form
 * =NAME(arg,arg). GetFunctionParameter puts a code-address parameter first and then appends the
 * indicator's deserialized parameters. When the indicator has an item code, it reorders the list
 * so the "193" and "419" parameters lead. GetFunctionExcpress then rewrites each parameter's
 * DefaultValue in place according to its type and drops hidden or listed types. It formats each
 * remaining parameter through RegularParamValue, which returns the text with a trailing comma that
 * the builder trims at the end.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using LanraVel;
using LordeRex;
using LordeRex.Entity;
using GaldaLix.OfficeData;
using GalraNix.Entity;
using GalraNix.Enumerate;
using GalraNix.Helper;
using BrisaTia.Entity;

namespace RenreLin.Utils
{
    /// <summary>
    /// Stateless static helpers; the only shared state is the read-only type list and regex below,
    /// so calls need no particular order.
    /// </summary>
    public class FunExpressAndDpuc
    {
        /// <summary>
        /// 不在表达式中显示的参数类型编码
        /// </summary>
        private static readonly string[] notShownIndex = new string[] { "243", "241", "245", "242", "237", "309", "238", "294", "239", "295", "240", "293" };

        /// <summary>
        /// 处理参数的正则
        /// </summary>
        static Regex regex = new Regex(@"^([a-z]|[A-Z]).*\d$");

        /// <summary>
        /// 常规计算 
        /// </summary>
        static CommonCalculation calculation = new CommonCalculation("FunctionDetail");

        /// <summary>
        /// 根据指标信息获取参数
        /// </summary>
        /// <param name="currentIndicator"></param>
        /// <param name="funcParams"></param>
        /// <returns></returns>
        public static List<ObjectParamter> GetFunctionParameter(IndicatorFunc currentIndicator, string funcParams)
        {
            //用于存储指标的完整参数列表
            List<ObjectParamter> parameterList = new List<ObjectParamter>();

            //首先加载指标的东财代码地址参数
            ParameterDCDM(ref parameterList);

            //后面方法太长，所以单指标的SQLParameter加进来
            AppendSqlParameter(
                JSONHelper.DeserializeObject<List<ObjectParamter>>(currentIndicator.FuncParameter),
                ref parameterList);

            // Without an item code the list is returned as built: the code-address parameter
            // first, then the indicator's own parameters.
            if (currentIndicator.FuncItemCode != null) //指标涉及到科目
            {
                // If several parameters share type "193" or "419", only the last one of each is
                // kept, because earlier ones are overwritten here and never copied to
                // tempParamters.
                ObjectParamter bizTypeParamter = null, convertTypeParamter = null;
                // The capacity of 5 is only an initial size; the list grows as needed.
                List<ObjectParamter> tempParamters = new List<ObjectParamter>(5);
                for (int i = 0; i < parameterList.Count; i++)
                {
                    //制类型参数（如91-主营构成,支持本期，本期累计，上期，上期累计四种模式）和币种
                    switch (parameterList[i].Type)
                    {
                        case "193":
                            bizTypeParamter = parameterList[i];
                            break;
                        case "419":
                            convertTypeParamter = parameterList[i];
                            break;
                        default:
                            tempParamters.Add(parameterList[i]);
                            break;
                    }
                }

                // When no "419" parameter exists, a hidden one is synthesized with the item code
                // as its value; GetFunctionExcpress still emits it because type "419" bypasses the
                // hide check.
                if (convertTypeParamter == null)
                {
                    convertTypeParamter = new ObjectParamter()
                    {
                        Name = "BBFZ", Type = "419", Sign = SignType.equal,
                        DefaultValue = currentIndicator.FuncItemCode,
                        Description = "科目", DataType = "long", IsHide = true
                    }; 
                }
                // Clearing is possible only because every parameter was first copied into the
                // locals or tempParamters. The result is "193" (if present), then "419", then the
                // rest in their original order. For example, [DCDM, X, 419] becomes [419, DCDM,
                // X].
                parameterList.Clear();
                if (bizTypeParamter != null) parameterList.Add(bizTypeParamter);
                //将科目代码添加到参数列表,科目
                if (convertTypeParamter != null)
                {
                    parameterList.Add(convertTypeParamter);
                }
                if (tempParamters != null)
                {
                    parameterList.AddRange(tempParamters);
                }
            }

            return parameterList;
        }

        /// <summary>
        /// 得到函数的表达式
        /// </summary>
        /// <param name="funEngName"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static string GetFunctionExcpress(string funEngName, IEnumerable<ObjectParamter> parameters)
        {
            StringBuilder string_builder = new StringBuilder();
            // The leading "=" and opening parenthesis come first; each argument appended later
            // brings its own trailing comma.
            string_builder.AppendFormat("={0}(", funEngName);
            // DefaultValue is overwritten on the caller's objects, so after this call the list
            // passed in holds the converted codes rather than the original values.
            foreach (ObjectParamter mpd in parameters)
            {
                if (mpd.Type != null)
                {
                    // Date-type parameters become relative date codes when the value names a known
                    // rule, such as N for latest or P for last trading date. Blank values become
                    // today. Parseable dates are rewritten as yyyy-MM-dd. Any other value is
                    // resolved through a TimeParameter member named by the text after its last
                    // dot. If that result does not parse, the value is left unchanged. A null
                    // DefaultValue is treated as blank.
                    if (mpd.Type.Equals("310") || mpd.Type.Equals("121") || mpd.Type.Equals("101") || mpd.Type.Equals("100") || mpd.Type.Equals("119") || mpd.Type.Equals("267") || mpd.Type.Equals("102"))
                    {
                        string value = mpd.DefaultValue == null ? string.Empty : mpd.DefaultValue.ToString();
                        if (value.Contains("GetLatestDay") || value.Contains("GetLastestClosingDate") || value.Contains("GetLatestPhase")) { mpd.DefaultValue = "N"; }
                        else if (value.Contains("GetLastTradingDate")) { mpd.DefaultValue = "P"; }
                        else if (value.Contains("GetListingFirstDate")) { mpd.DefaultValue = "S"; }
                        else if (value.Contains("GetThisYearFirstDay")) { mpd.DefaultValue = "YS"; }
                        else if (value.Contains("GetThisMonthFirstDay")) { mpd.DefaultValue = "MS"; }
                        else if (value.Contains("GetTradingDateBeforeClosingDate")) { mpd.DefaultValue = "EP"; }
                        else if (value.Contains("GetOneWeekDateBeforeClosingDate")) { mpd.DefaultValue = "E1W"; }
                        else if (value.Contains("GetTwoWeekDateBeforeClosingDate")) { mpd.DefaultValue = "E2W"; }
                        else if (value.Contains("Get52WeekDateBeforeClosingDate")) { mpd.DefaultValue = "E52W"; }
                        else if (value.Contains("GetOneMonthDateBeforeClosingDate")) { mpd.DefaultValue = "E1M"; }
                        else if (value.Contains("GetThreeMonthDateBeforeClosingDate")) { mpd.DefaultValue = "E3M"; }
                        else if (value.Contains("GetSixMonthDateBeforeClosingDate")) { mpd.DefaultValue = "E6M"; }
                        else if (value.Contains("GetOneYearDateBeforeClosingDate")) { mpd.DefaultValue = "E1Y"; }
                        else if (value.Contains("GetThreeYearDateBeforeClosingDate")) { mpd.DefaultValue = "E3Y"; }
                        else if (mpd.DefaultValue == null || mpd.DefaultValue.ToString() == "")
                        {
                            mpd.DefaultValue = DateTime.Now.ToString("yyyy-MM-dd");
                        }
                        else
                        {
                            DateTime date;
                            if (DateTime.TryParse(mpd.DefaultValue.ToString(), out date))
                            {
                                mpd.DefaultValue = date.ToString("yyyy-MM-dd");
                            }
                            else
                            {
                                string member = mpd.DefaultValue.ToString();
                                // LastIndexOf returns -1 when there is no dot, so Substring(0)
                                // keeps the whole text; "A.B.C" becomes "C".
                                member = member.Substring(member.LastIndexOf(".") + 1);
                                string typeName = string.Format("{0}.{1}", typeof(TimeParameter).FullName, member);
                                member = LordeRex.GetMethodInfo.GetToolsMethodValue(typeName);

                                if (DateTime.TryParse(member, out date))
                                {
                                    mpd.DefaultValue = date.ToString("yyyy-MM-dd");
                                }
                            }
                        }
                    }
                    // For these types DefaultValue must be non-null here, because ToString is
                    // called on it directly. The four labels map to "1" through "4", and any other
                    // text is left as it is.
                    if (mpd.Type.Equals("115"))
                    {
                        if (mpd.DefaultValue.ToString().Equals("合并"))
                        {
                            mpd.DefaultValue = "1";
                        }
                        else if (mpd.DefaultValue.ToString().Equals("母公司"))
                        {
                            mpd.DefaultValue = "2";
                        }
                        else if (mpd.DefaultValue.ToString().Equals("合并调整"))
                        {
                            mpd.DefaultValue = "3";
                        }
                        else if (mpd.DefaultValue.ToString().Equals("母公司调整"))
                        {
                            mpd.DefaultValue = "4";
                        }
                    }
                    // Two label families share the same codes: "不复权" and "净价" both become "1".
                    // Text that matches no case passes through unchanged.
                    if (mpd.Type.Equals("106") || mpd.Type.Equals("274") || mpd.Type.Equals("275") || mpd.Type.Equals("219"))
                    {
                        string defaultString = mpd.DefaultValue.ToString();
                        string value = string.Empty;
                        switch (defaultString)
                        {
                            case "不复权":
                                value = "1";
                                break;
                            case "前复权":
                                value = "3";
                                break;
                            case "后复权":
                                value = "2";
                                break;
                            case "净价":
                                value = "1";
                                break;
                            case "全价":
                                value = "2";
                                break;
                            default:
                                value = defaultString;
                                break;
                        }
                        mpd.DefaultValue = value;
                    }
                    // object.Equals matches only when DefaultValue is a string with exactly this
                    // text. The replacement is an int, which RegularParamValue later turns back
                    // into text with ToString.
                    if (mpd.Type.Equals("314"))
                    {
                        if (mpd.DefaultValue.Equals("调整前"))
                        {
                            mpd.DefaultValue = 1;
                        }
                        else if (mpd.DefaultValue.Equals("调整后"))
                        {
                            mpd.DefaultValue = 2;
                        }
                    }
                }
                // Types "419" and "467" are always emitted, even when hidden. Any other type is
                // emitted only if it is neither listed in notShownIndex nor hidden. A null Type is
                // not listed, so it appears unless hidden.
                if (mpd.Type == "419" || mpd.Type == "467" || (!IsInNotShowIndex(mpd.Type) && !mpd.IsHide))//有科目编码/备注属性的指标要显示出来
                {
                    string_builder.AppendFormat(RegularParamValue(mpd, funEngName));
                }
            }
            // Removes the trailing comma left by the last emitted argument before the closing
            // parenthesis is added.
            string_builder.Remove(string_builder.Length - 1, 1);
            string_builder.Append(")");
            return string_builder.ToString();
        }

        /// <summary>
        /// The type code is the numeric value of the DCDM enum member and the name is its member
        /// name. The empty default starts the parameter with no value.
        /// </summary>
        private static void ParameterDCDM(ref List<ObjectParamter> parameterList)
        {
            ObjectParamter parameter = new ObjectParamter();
            parameter.Type = Convert.ToInt32(ParameterEnumerate.DataSourceParamCategoryExtension.DCDM).ToString();
            parameter.Description = "东财代码";
            parameter.ParaType = "10";
            parameter.Name = ParameterEnumerate.DataSourceParamCategoryExtension.DCDM.ToString();
            parameter.DefaultValue = "";
            parameterList.Add(parameter);
        }

        /// <summary>
        /// A null list adds nothing. Parameters of type "261" are skipped, and all others are
        /// appended in their original order.
        /// </summary>
        private static void AppendSqlParameter(IEnumerable<ObjectParamter> list, ref List<ObjectParamter> parameterList)
        {
            if (list != null)
            {
                foreach (ObjectParamter beanMultiViewIndicatorParameter in list)
                {
                    if (beanMultiViewIndicatorParameter.Type != "261")
                    {
                        parameterList.Add(beanMultiViewIndicatorParameter);
                    }
                }
            }
        }

        /// <summary>
        /// 判断参数类型是否属于不显示的类型
        /// </summary>
        /// <returns></returns>
        private static bool IsInNotShowIndex(string indexType)
        {
            // Linear scan over the short type list; a null indexType yields false because no entry
            // equals null.
            bool flag = false;
            foreach (string s in notShownIndex)
            {
                if (s.Equals(indexType))
                {
                    flag = true;
                    break;
                }
            }
            return flag;
        }

        /// <summary>
        /// 格式化参数
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="functionName"></param>
        /// <returns></returns>
        private static string RegularParamValue(ObjectParamter parameter, string functionName)
        {
            string method;
            string dataType;
            string defaultValue = string.Empty;

            method = parameter.Type;
            dataType = parameter.DataType;
            if (parameter.DefaultValue != null)
                defaultValue = parameter.DefaultValue.ToString();
            //判断参数属性，如果带有自动取参数的特征则取自动参数，如果没有则取参数用户设定的默认值
            ParameterAlias alias = ParameterAliasHelper.FindKeyValue(parameter.Type, functionName);
                // A JSON array value is reduced to the Value of its first element, and an empty or
                // null result becomes an empty string. This runs before the type trimming and
                // alias lookup below, so those steps work on the extracted value.
                if (defaultValue.StartsWith("[") && defaultValue.EndsWith("]"))
                {
                    List<NameValue> nameValue = JSONHelper.DeserializeObject<List<NameValue>>(defaultValue);
                    if (nameValue != null && nameValue.Count > 0)
                    {
                        defaultValue = nameValue[0].Value;
                    }
                    else
                    {
                        defaultValue = string.Empty;
                    }
                }
            // Type "261" skips the name-based trimming; it still goes through alias conversion and
            // quoting.
            if (parameter.Type != "261")
            {
                //此当为参数的名称为type， 不包括发行方式(新股发行基本资料指标)
                if (string.IsNullOrEmpty(parameter.Name) || (parameter != null && (parameter.Name.Trim().Length == 0)))
                {
                    if (parameter.Type == "279" && parameter.Name != null && (parameter.Name.Trim().Equals("type")))
                    {
                        defaultValue = defaultValue.Substring(defaultValue.Length - 1, 1);
                    }
                }
                else
                {
                    // For a parameter named "type" (ignoring surrounding spaces), except types
                    // "115" and "219", a non-empty value that is not an integer is cut to its last
                    // character. "A3" becomes "3", while "12" stays "12".
                    if (((parameter.Name.Trim().Equals("type"))) && (parameter.Type != "115" && parameter.Type != "219")) //此当为参数的名称为type， 不包括发行方式(新股发行基本资料指标)
                    {
                        int value = 0;
                        if (!int.TryParse(defaultValue, out value) && defaultValue.Length > 0)
                        {
                            defaultValue = defaultValue.Substring(defaultValue.Length - 1, 1);
                        }
                    }
                }
            }
            
            // Alias conversion runs on the already trimmed value. An empty alias result keeps the
            // current value instead of blanking it.
            if (alias != null)
            {
                string aliasValue = ParameterAliasHelper.ConvertNameToAlias(alias, defaultValue);
                if (!string.IsNullOrEmpty(aliasValue))
                    defaultValue = aliasValue;
            }

            // An identifier-like value without a dot is emitted bare: "A1" gives "A1,". A dotted
            // match such as "A1.B2" skips the '!' branch and is quoted, as is any value containing
            // "Buy" or "Sell".
            if (regex.Match(defaultValue).Success && !defaultValue.Contains("Buy") && !defaultValue.Contains("Sell"))
            {
                if (defaultValue.IndexOf('.', 0) < 0)
                {
                    return string.Format("{0},", defaultValue);
                }
            }
            else if (defaultValue.IndexOf('!') > 0)
            {
                // A value with '!' after its first character is emitted bare when the part after
                // the last '!' has no dot. "x!y1" gives "x!y1,", while "x!y.1" is quoted.
                string test = defaultValue.Substring(defaultValue.LastIndexOf('!') + 1);
                if (test.IndexOf('.', 0) < 0)
                {
                    return string.Format("{0},", defaultValue);
                }
            }
            // Every other value, including an empty one, is wrapped in double quotes with a
            // trailing comma. "abc" gives "abc", in quotes followed by a comma.
            return string.Format("{0}{1}{2}", '"', defaultValue, '"' + ",");
        }
    }
}

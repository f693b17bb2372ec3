/*
 * Builds display captions for indicators from their JSON parameter lists, and answers related
 * questions about those parameters. GetParaCaption deserializes an indicator's parameters and
 * normalizes each default value by its numeric type code. It then appends one "[description]
 * value" segment per visible parameter and writes the normalized list back into
 * indicator.ParaMeters. GetParameterText turns relative-date tokens into display text and is
 * called from most caption branches. CanPopup decides whether an indicator has a parameter that
 * warrants a parameter form, and GetUnitParam and GetUnitParamValue look up the first type-261
 * parameter in a parameter string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanraVel;
using LordeRex.Entity;
using LordeRex;
using LordeRex.ParameterForm;
using QuateMex.Entity;
using LordeRex.Entity2;

namespace QuateMex.DataService
{
    /// <summary>
    /// Has no fields, so every method depends only on its arguments and on the lookups it calls in
    /// CreateParameter, UnitDataHandle and LordeRex.CommData.
    /// </summary>
    public class IndexParaService
    {
        /// <summary>
        /// Returns the indicator name followed by splitStr, then one "[Description] text" segment
        /// plus splitStr for each displayed parameter, always ending in "\r\n". For example, name
        /// "X", splitStr "\r\n" and one trading-date parameter holding "GetLatestDay" give
        /// "X\r\n[交易日期] 最新交易日\r\n". As a side effect, it may rewrite indicator.ParaMeters with the
        /// normalized defaults, so calling it twice can see different input the second time.
        /// </summary>
        public string GetParaCaption(Indicator indicator, string splitStr)
        {
            string indicatorCaption = string.Format("{0}{1}", indicator.IndicatorName, splitStr);
            // Only the empty string skips parsing. In that case the caption is just the name,
            // splitStr and the trailing line handling below.
            if (indicator.ParaMeters != "")
            {
                List<ObjectParamter> paraList = JSONHelper.DeserializeObject<List<ObjectParamter>>(indicator.ParaMeters);

                bool isModified = false;
                string _type;
                // Each parameter is handled in two phases. The switch normalizes DefaultValue, and
                // the if/else chain after it renders the caption text. Both phases read the value
                // after the prefix rewrite below.
                foreach (ObjectParamter one in paraList)
                {
                    // Hidden parameters are neither normalized nor shown, except type 261, which
                    // is always processed and later rendered under the fixed label 单位.
                    if (!one.IsHide || one.Type == "261") //单位参数也要显示
                    {
                        _type = one.Type;
                        isModified = true;
                        // Rewrites the old namespace prefix to "LordeRex." so that older stored
                        // defaults match the tokens GetParameterText and the checks below look
                        // for. A null default becomes an empty string.
                        one.DefaultValue = one.DefaultValue == null ? "" :
                    one.DefaultValue.ToString().Replace("PelriVex.FM.DataParameter.", "LordeRex.");
                        // The parameter-type table is fetched again for every visible parameter.
                        // It supplies the description override here and the CUSTOMVALUE lists used
                        // by the 134, 202 and generic branches.
                        Dictionary<long, ParameterType> dictParamType = CreateParameter.GetParamType();
                        // A non-numeric Type string makes Convert.ToInt64 throw, and nothing in
                        // this method catches that.
                        long longType = Convert.ToInt64(_type);
                        if (dictParamType.ContainsKey(longType))
                        {
                            // The type table's description replaces the parameter's own only when
                            // it is non-empty. Branches below may still override it, as the
                            // trading-date branch does with 交易日期.
                            if (dictParamType[longType].TYPEDESCRIPTION != null && dictParamType[longType].TYPEDESCRIPTION.Length > 0)
                            {
                                one.Description = dictParamType[longType].TYPEDESCRIPTION;
                                isModified = true; 
                            }
                        }
                        // Normalizes stored defaults before rendering. Type 419 leaves the loop
                        // iteration here, so it gets no caption segment, though its prefix rewrite
                        // and description change still reach the serialized list.
                        switch(_type)
                        {
                            //日期区间  暂不控制
                            case "419":
                                continue;
                            //报告期类型
                            case "212":
                                // Defaults longer than 20 characters are reset to the fixed text
                                // 过去1个月. Shorter ones are kept as stored.
                                if (one.DefaultValue != null && one.DefaultValue.ToString().Length > 20)
                                {
                                    one.DefaultValue = "过去1个月";
                                    isModified = true;
                                }
                                break;
                            case "118":
                                isModified = true;
                                // A null default or one exactly ten characters long is replaced by
                                // today's date formatted yyyy-MM-dd. Defaults of any other length
                                // are left unchanged.
                                if (one.DefaultValue == null || one.DefaultValue.ToString().Length == 10)
                                {
                                    one.DefaultValue = DateTime.Now.ToString("yyyy-MM-dd");
                                }
                                break;
                            case "119":
                            case "267":
                            case "310":
                                // Null becomes the latest-closing-date token. Any other value that
                                // parses as a date is cut down to yyyy-MM-dd, and unparseable
                                // values are kept as they are.
                                if (one.DefaultValue == null)
                                {
                                    isModified = true;
                                    one.DefaultValue = "LordeRex.TimeParameter.GetLastestClosingDate";
                                }
                                else if (one.DefaultValue.ToString() != "LordeRex.TimeParameter.GetLastestClosingDate")
                                {
                                    DateTime dt = DateTime.Now;
                                    if (DateTime.TryParse(one.DefaultValue.ToString(), out dt))
                                    {
                                        one.DefaultValue = dt.ToString("yyyy-MM-dd");
                                    }
                                }
                                
                                break;
                            default:
                                break;
                        }
                        // Index-form types get no caption segment at all, but their normalized
                        // defaults are still serialized at the end.
                        if (!CreateParameter.IsIndexFormType(_type))
                        {
                            // The default of a drop-down set is itself a JSON list of NameValue
                            // items. The caption shows the Name of the first Selected item.
                            if (CreateParameter.IsDropDownSet(_type))
                            {
                                // The default is assumed to be valid JSON here. The parse is not
                                // inside a try block, unlike the type-106 branch.
                                List<NameValue> dropdownList = JSONHelper.DeserializeObject<List<NameValue>>(one.DefaultValue.ToString());
                                string value = "";
                                if (dropdownList != null && dropdownList.Count > 0)
                                {
                                    bool isChecked = true;
                                    for (int i = 0; i < dropdownList.Count; i++)
                                    {
                                        if (dropdownList[i].Selected)
                                        {
                                            isChecked = false;
                                            value = dropdownList[i].Name;
                                            break;
                                        }
                                    }
                                    // When nothing is selected, a default choice is marked and
                                    // written back. Type 219 picks the second item and every other
                                    // type the first. For example, items A, B, C with none
                                    // selected under type 219 give value "B", and B.Selected
                                    // becomes true.
                                    if (isChecked)
                                    {
                                        if (_type == "219")
                                        {
                                            value = dropdownList[1].Name;
                                            dropdownList[1].Selected = true;
                                        }
                                        else
                                        {
                                            value = dropdownList[0].Name;
                                            dropdownList[0].Selected = true;
                                        }
                                        isModified = true;
                                        one.DefaultValue = JSONHelper.SerializeObject(dropdownList);
                                    }
                                }
                                // An empty or null list leaves value as "", so the segment is
                                // "[description] " with no text. GetParameterText returns the
                                // empty string unchanged.
                                indicatorCaption += string.Format("[{0}] {1}{2}", one.Description, GetParameterText(value), splitStr);
                            }
                            else
                            {
                                // Only the fully prefixed GetLatestPhase token is translated here.
                                // A bare "GetLatestPhase" fails the date parse and is shown raw by
                                // the else path.
                                if (_type == "100" || _type == "285")  //100 是 区间日期
                                {
                                    string date100 = one.DefaultValue.ToString();
                                    try
                                    {
                                        if (date100 == "LordeRex.TimeParameter.GetLatestPhase")  //增发配售方案的
                                        {
                                            string aa = GetParameterText(one.DefaultValue.ToString());
                                            indicatorCaption += string.Format("[{0}] {1}{2}", one.Description, GetParameterText(one.DefaultValue.ToString()), splitStr);
                                        }
                                        else
                                        {
                                            // On a failed parse, TryParse sets dt to
                                            // DateTime.MinValue, so that sentinel marks "not a
                                            // date". The raw string is then shown as is.
                                            DateTime dt = DateTime.MinValue;
                                            DateTime.TryParse(date100, out dt);
                                            if (dt != DateTime.MinValue)
                                            {
                                                indicatorCaption += string.Format("[{0}] {1}{2}", one.Description, dt.ToString("yyyy-MM-dd"), splitStr);
                                            }
                                            else
                                            {
                                                indicatorCaption += string.Format("[{0}] {1}{2}", one.Description, date100, splitStr);
                                            }
                                        }

                                    }
                                    catch
                                    {
                                        indicatorCaption += string.Format("[{0}] {1}{2}", one.Description, GetParameterText(one.DefaultValue.ToString()), splitStr);
                                    }
                                }
                                else if (_type == "134")
                                {   //公告种类
                                    // Matches the stored default against either Name or Value of
                                    // the type-134 custom list. A Name match converts the default
                                    // to its Value for storage. The caption always shows the Name,
                                    // and no match adds no segment.
                                    if (dictParamType.ContainsKey(134))
                                    {
                                        ParameterType pt = dictParamType[134];
                                        List<NameValue> patternList = JSONHelper.DeserializeObject<List<NameValue>>(pt.CUSTOMVALUE);
                                        for (int i = 0; i < patternList.Count; i++)
                                        {
                                            if (patternList[i].Name == one.DefaultValue.ToString() || patternList[i].Value == one.DefaultValue.ToString())
                                            {
                                                if (patternList[i].Name == one.DefaultValue.ToString())
                                                {
                                                    one.DefaultValue = patternList[i].Value;
                                                    isModified = true;
                                                }
                                                indicatorCaption += string.Format("[{0}] {1}{2}", one.Description, patternList[i].Name, splitStr);
                                                break;
                                            }
                                        }
                                    }
                                }   //截止日期，交易日期
                                else if (_type == "260" || _type == "121" || _type == "264" || _type == "265" || _type == "266" || _type == "284")
                                {
                                    // The default may carry a comma-separated suffix that is kept
                                    // apart and reattached. For example, "GetLatestDay,3" splits
                                    // into "GetLatestDay" and ",3". The caption shows 最新交易日, and
                                    // the stored value is rebuilt as "GetLatestDay,3".
                                    string date121 = one.DefaultValue.ToString();
                                    string dateEx = string.Empty;
                                    int index121 = one.DefaultValue.ToString().IndexOf(',');
                                    if (index121 != -1)
                                    {
                                        date121 = one.DefaultValue.ToString().Substring(0, index121);
                                        dateEx = one.DefaultValue.ToString().Substring(index121);
                                    }
                                    isModified = true;
                                    // Every parameter of these six types is relabelled 交易日期,
                                    // whatever description the type table supplied.
                                    one.Description = "交易日期";
                                    DateTime dt1 = DateTime.Now;
                                    bool bl = DateTime.TryParse(date121, out dt1);
                                    if (bl)
                                    {
                                        // A parsed date of exactly ten characters, such as
                                        // yyyy-MM-dd, is turned into the GetLatestDay token. A
                                        // longer parseable string, such as one with a time part,
                                        // is shown as a date and kept as stored. Its continue also
                                        // skips the write-back on the following lines.
                                        if (date121.Length == 10)
                                        {
                                            date121 = "GetLatestDay";
                                        }
                                        else
                                        {
                                            indicatorCaption += string.Format("[{0}] {1}{2}", one.Description, dt1.ToString("yyyy-MM-dd"), splitStr);
                                            continue;
                                        }
                                    }
                                    indicatorCaption += string.Format("[{0}] {1}{2}", one.Description, GetParameterText(date121), splitStr);
                                    // Reattaches any comma suffix to the possibly replaced date
                                    // part, so only the date portion is ever normalized.
                                    one.DefaultValue = date121 + dateEx;
                                }
                                else if (_type == "101" || _type == "102" || _type == "283")
                                {//截止日期
                                    isModified = true;
                                    DateTime dt = DateTime.Now;

                                    // Same ten-character rule as the trading-date branch, but with
                                    // no suffix split. A ten-character date becomes the unprefixed
                                    // GetLastestClosingDate token (shown as 最新), and longer
                                    // parseable dates are shown and left unchanged.
                                    bool bl = DateTime.TryParse(one.DefaultValue.ToString(), out dt);
                                    if (bl)
                                    {
                                        if (one.DefaultValue.ToString().Length == 10)
                                        {
                                            one.DefaultValue = "GetLastestClosingDate";
                                        }
                                        else
                                        {
                                            indicatorCaption += string.Format("[{0}] {1}{2}", one.Description, dt.ToString("yyyy-MM-dd"), splitStr);
                                            continue;
                                        }
                                    }
                                    // GetLastYear is also converted, so these parameters show 最新
                                    // instead of 去年年报.
                                    if (one.DefaultValue.ToString() == "GetLastYear")
                                    {
                                        one.DefaultValue = "GetLastestClosingDate";
                                    }
                                    indicatorCaption += string.Format("[{0}] {1}{2}", one.Description, GetParameterText(one.DefaultValue.ToString()), splitStr);
                                }//单位
                                else if (_type == "261")
                                {
                                    // An unknown unit code adds no segment. The label is always 单位
                                    // rather than the parameter description.
                                    UnitNameValue unit = UnitDataHandle.GetUnit(one.DefaultValue.ToString());
                                    if (unit != null)
                                    {
                                        string _unit = UnitDataHandle.GetUnit(one.DefaultValue.ToString()).Name;
                                        indicatorCaption += string.Format("[{0}] {1}{2}", "单位", _unit, splitStr);
                                    }
                                }
                                else if (_type == "272" || _type == "273")
                                {
                                    //截至日期
                                    DateTime dt = DateTime.Now;

                                    string value = one.DefaultValue.ToString();
                                    bool bl = DateTime.TryParse(value, out dt);
                                    // Unlike the branches above, this one only displays and never
                                    // rewrites the default. Ten-character dates go through
                                    // GetParameterText, which returns them unchanged.
                                    if (bl && value.Length != 10)
                                    {
                                        indicatorCaption += string.Format("[{0}] {1}{2}", one.Description, dt.ToString("yyyy-MM-dd"), splitStr);
                                    }
                                    else
                                    {
                                        indicatorCaption += string.Format("[{0}] {1}{2}", one.Description, GetParameterText(value), splitStr);
                                    }

                                }
                                else if (_type == "202")
                                {
                                    //机构分布表 机构分布表方式
                                    List<NameValue> intitutionDistributedTypeList = JSONHelper.DeserializeObject<List<NameValue>>(dictParamType[longType].CUSTOMVALUE);
                                    // Searches every group's inner NameValues for an entry whose
                                    // Value equals the default, and shows "group name,entry name".
                                    // The break ends only the inner loop, so each group holding a
                                    // match adds its own segment.
                                    if (intitutionDistributedTypeList != null && intitutionDistributedTypeList.Count > 0)
                                    {
                                        for (int i = 0; i < intitutionDistributedTypeList.Count; i++)
                                        {
                                            if (intitutionDistributedTypeList[i].NameValues != null && intitutionDistributedTypeList[i].NameValues.Count > 0)
                                            {
                                                for (int j = 0; j < intitutionDistributedTypeList[i].NameValues.Count; j++)
                                                {
                                                    if (intitutionDistributedTypeList[i].NameValues[j].Value == one.DefaultValue.ToString())
                                                    {
                                                        indicatorCaption += string.Format("[{0}] {1}{2}", one.Description, intitutionDistributedTypeList[i].Name + "," + intitutionDistributedTypeList[i].NameValues[j].Name, splitStr);
                                                        break;
                                                    }
                                                }
                                            }

                                        }
                                    }
                                }
                                else if (((indicator.CategoryCode.StartsWith("101")) | (indicator.CategoryCode.StartsWith("102"))) && _type == "287")
                                {
                                    isModified = true;
                                    indicatorCaption += string.Format("[{0}] {1}{2}", one.Description, LordeRex.CommData.ParameterMethod.GetCompanyNameByCode(one.DefaultValue.ToString()), splitStr);
                                }
                                else if (_type.Equals("217"))
                                {
                                    if (!string.IsNullOrEmpty(one.DefaultValue.ToString().Trim()))
                                    {
                                        // Expects "prefix:code". Prefix 1 selects the 2012
                                        // classification (isNew true), prefix 2 the 2001 one. Any
                                        // other prefix still appends a segment, with an empty
                                        // classification name and isNew false. Values that do not
                                        // split into exactly two parts add nothing.
                                        string[] values = one.DefaultValue.ToString().Split(':');
                                        bool isNew = false;
                                        string indusCate = string.Empty;
                                        if (values.Length == 2)
                                        {
                                            if (values[0].Equals("1"))
                                            {
                                                isNew = true;
                                                indusCate = "证监会2012";
                                            }
                                            else if (values[0].Equals("2"))
                                            {
                                                isNew = false;
                                                indusCate = "证监会2001";
                                            }
                                            string indsType = LordeRex.CommData.ParameterMethod.GetIndustryCategoryNameFromCode(isNew, values[1]);
                                            indicatorCaption += string.Format("[{0}] {1}{2}", one.Description, indusCate+","+indsType, splitStr);
                                        }
                                    }
                                }
                                else if (_type.Equals("451"))
                                {
                                    string year = string.Empty;
                                    string quater = string.Empty;
                                    DateTime dt ;
                                    // Maps a quarter-end month to its quarter name: 3, 6, 9 and 12
                                    // give 第一 to 第四季度. Other months leave the quarter blank. An
                                    // unparseable value leaves both year and quarter blank, and
                                    // both segments are still appended with empty text.
                                    if (DateTime.TryParse(one.DefaultValue.ToString(), out dt))
                                    {
                                        year = dt.Year.ToString() + "年";
                                        if (dt.Month == 3)
                                        {
                                            quater = "第一季度";
                                        }
                                        else if (dt.Month == 6)
                                        {
                                            quater = "第二季度";
                                        }
                                        else if (dt.Month == 9)
                                        {
                                            quater = "第三季度";
                                        }
                                        else if (dt.Month == 12)
                                        {
                                            quater = "第四季度";
                                        }
                                    }
                                    indicatorCaption += string.Format("[{0}] {1}{2}", "年度", year, splitStr);
                                    indicatorCaption += string.Format("[{0}] {1}{2}", "季度", quater, splitStr);
                                }
                                else if (_type.Equals("106"))
                                {
                                    string dateStr = string.Empty;
                                    try
                                    {
                                        // The default is read as a JSON list. The first Selected
                                        // Name wins, and otherwise the first item's Name is used.
                                        // If parsing throws, the raw default string is shown
                                        // instead, and an empty list shows nothing after the
                                        // label.
                                        List<NameValue> patternList = JSONHelper.DeserializeObject<List<NameValue>>(one.DefaultValue.ToString());
                                        if (patternList != null && patternList.Count > 0)
                                        {
                                            for (int i = 0; i < patternList.Count; i++)
                                            {
                                                if (patternList[i].Selected)
                                                {
                                                    dateStr = patternList[i].Name;
                                                    break;
                                                }
                                            }
                                            if (string.IsNullOrEmpty(dateStr))
                                            {
                                                dateStr = patternList[0].Name;
                                            }
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        dateStr = one.DefaultValue.ToString();
                                    }
                                    indicatorCaption += string.Format("[{0}] {1}{2}", one.Description, dateStr, splitStr);
                                }
                                else
                                {
                                    //公共格式查询
                                    bool isTableConfig = true;
                                    // Looks the value up in the type's CUSTOMVALUE list unless the
                                    // type's SOURCETYPE is "MOTHOD". If no list applies or no
                                    // Value matches, isTableConfig stays true and the value is
                                    // shown through GetParameterText.
                                    if (dictParamType.ContainsKey(longType))
                                    {

                                        if (dictParamType[longType].SOURCETYPE != "MOTHOD" && dictParamType[longType].CUSTOMVALUE != null && dictParamType[longType].CUSTOMVALUE.Length > 0)
                                        {
                                            List<NameValue> patternList = JSONHelper.DeserializeObject<List<NameValue>>(dictParamType[longType].CUSTOMVALUE);
                                            for (int i = 0; i < patternList.Count; i++)
                                            {
                                                if (patternList[i].Value == one.DefaultValue.ToString())
                                                {
                                                    isTableConfig = false;
                                                    indicatorCaption += string.Format("[{0}] {1}{2}", one.Description, patternList[i].Name, splitStr);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    if (isTableConfig)
                                    {
                                        indicatorCaption += string.Format("[{0}] {1}{2}", one.Description, GetParameterText(one.DefaultValue.ToString()), splitStr);
                                    }
                                }
                            }
                        }
                    }
                }
                // Writes the normalized parameters back onto the indicator. Because every visible
                // parameter sets the flag, this runs whenever at least one parameter was
                // processed.
                if (isModified)
                {
                    indicator.ParaMeters = JSONHelper.SerializeObject(paraList);
                }
            }
            // Guarantees the caption ends with CRLF even when splitStr is something else, so the
            // percent unit line below always starts on a line of its own.
            if (!indicatorCaption.EndsWith("\r\n"))
            {
                indicatorCaption += "\r\n";
            }
            // Captions that mention price change or turnover get a percent unit line, unless a
            // unit segment is already present. The price-limit function and indicators with no
            // NorveLix are excluded.
            if (indicator.NorveLix != null && !indicator.NorveLix.Equals("EM_FT_FUTUBINFO_PRICELIMIT"))
            {
                if (indicatorCaption.Contains("涨跌幅") || indicatorCaption.Contains("换手率"))
                {
                    if (!indicatorCaption.Contains("[单位]"))
                    {
                        indicatorCaption += "[单位]%\r\n";
                    }
                }
            }
            return indicatorCaption;
        }

        /// <summary>
        /// Returns false when there are no parameters. A list holding exactly one type-261
        /// parameter counts only when it is visible and its unit item offers more than one unit.
        /// Any other list counts when at least one visible parameter has a form control from
        /// ParameterFormSize.GetFrmWithSize. An empty list reaches the loop and returns false.
        /// </summary>
        public bool CanPopup(Indicator indicator)
        {
            if (indicator.ParaMeters != null && indicator.ParaMeters.Length > 0)
            {
                List<ObjectParamter> paraList = JSONHelper.DeserializeObject<List<ObjectParamter>>(indicator.ParaMeters);
                // Only a list that is exactly one type-261 parameter takes this path. A 261
                // parameter alongside others goes through the general form-control check.
                if (paraList.Count == 1 && paraList[0].Type == "261" ) //单位参数也要显示
                {
                    if (!paraList[0].IsHide)
                    {
                        UnitItem item =UnitDataHandle.GetUnitItem(paraList[0].DefaultValue.ToString());
                        if (item.Units.Count <= 1)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    foreach (ObjectParamter opm in paraList)
                    {
                        if (!opm.IsHide)
                        {
                            // A null control means that parameter has no form to show, so the
                            // search moves on to the next visible one.
                            BaseUserControl baseControl = LordeRex.CommData.ParameterFormSize.GetFrmWithSize(opm);
                            if (baseControl != null)
                            {
                                 return true;
                            }
                        }
                    }
                    return false;
                }
                // Reached only when the single unit parameter is visible and offers two or more
                // units.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps relative-date tokens, with or without the "LordeRex.TimeParameter." prefix, to
        /// display text. Unknown values, including literal dates, are returned as given.
        /// </summary>
        public string GetParameterText(string defaultValue)
        {
            // Stripping the prefix lets prefixed and bare tokens share one case. For example,
            // "LordeRex.TimeParameter.GetLatestPhase" becomes "GetLatestPhase" and returns 最新一期.
            // Other namespaces, such as a "LordeRex." prefix on its own, are not stripped and fall
            // to the default.
            defaultValue = defaultValue.Replace("LordeRex.TimeParameter.", "");
            switch (defaultValue)
            {

                case "GetLastestClosingDate":
                    return "最新";
                case "GetLastYear":
                    return "去年年报";
                case "GetLatestPhase":
                    return "最新一期";
                case "GetThisYearFirstQuarter":
                    return "今年一季";
                case "GetLastYearFirstQuarter":
                    return "去年一季";
                case "GetThisYearSecondQuarter":
                    return "今年二季/中报";
                case "GetLastYearSecondQuarter":
                    return "去年二季/中报";
                case "GetThisYearThirdQuarter":
                    return "今年三季";
                case "GetLastYearThirdQuarter":
                    return "去年三季";
                //最新交易日
                case "GetLatestDay":
                    return "最新交易日";
                case "GetLastYearDay":
                    return "1 年前";
                case "GetLastWeekDay":
                    return "1 周前";
                case "GetBeforeTwoYearDay":
                    return "2 年前";
                case "GetLastMonthDay":
                    return "1 月前";
                // GetThisYearFirstDay and GetThisYearStartDate both return 本年初, and the two
                // month-start tokens both return 本月初, so the text alone does not identify the
                // token.
                case "GetThisYearFirstDay":
                    return "本年初";
                case "GetBeforeThreeMonthDay":
                    return "3 月前";
                case "GetThisMonthFirstDay":
                    return "本月初";
                case "GetBeforeSixMonthDay":
                    return "6 月前";
                case "GetThisWeekFirstDay":
                    return "本周初";
                case "GetCurrentYear"://当年
                    return "今年";
                case "GetTradingDateBeforeClosingDate":
                    return "截止日前一交易日";
                case "GetOneYearDateBeforeClosingDate":
                    return "截止日1年前";
                case "GetOneWeekDateBeforeClosingDate":
                    return "截止日1周前";
                case "GetThreeYearDateBeforeClosingDate":
                    return "截止日3年前";
                case "GetTwoWeekDateBeforeClosingDate":
                    return "截止日2周前";
                case "GetThisYearStartDate":
                    return "本年初";
                case "Get52WeekDateBeforeClosingDate":
                    return "截止日52周前";
                case "GetThisMonthStartDate":
                    return "本月初";
                case "GetOneMonthDateBeforeClosingDate":
                    return "截止日1月前";
                case "GetThisWeekMondayDate":
                    return "本周一";
                case "GetThreeMonthDateBeforeClosingDate":
                    return "截止日3月前";
                case "GetSixMonthDateBeforeClosingDate":
                    return "截止日6月前";
                case "GetSecondHalfThisYearStartDate":
                    return "下半年初";
                case "GetListingFirstDate":
                    return "上市首日";
                case "GetLastMonthEndDate":
                    return "上月末";
                case "GetLastTradingDate":
                    return "前一交易日";
                case "GetLastYearEndDate":
                    return "上年末";
                case "GetLastWeekEndDate":
                    return "上周末";
                case "GetLastFirstHalfYearStartDate":
                    return "上半年末";
                default:
                    // The fallback returns the value with the TimeParameter prefix already
                    // removed, so an unknown prefixed token comes back shorter than it was passed
                    // in. Literal dates pass through untouched.
                    return defaultValue.ToString();
            }
        }
        /// <summary>
        /// 获取参数中的单位对象，主要是为了绑定指标能不能弹出窗体的。
        /// </summary>
        /// <param name="paramStr"></param>
        /// <returns></returns>
        public ObjectParamter GetUnitParam(string paramStr)
        {
            // Returns the first parameter of type 261 in list order, or null when none exists. The
            // unit's proportion is looked up, but only the parameter object is returned.
            List<ObjectParamter> paraList = JSONHelper.DeserializeObject<List<ObjectParamter>>(paramStr);
            foreach (ObjectParamter opm in paraList)
            {
                if (opm.Type == "261")
                {
                    string unit = opm.DefaultValue.ToString();
                    UnitDataHandle.GetUnitProportion(unit);
                    return opm;
                }
            }
            return null;
        }
        /// <summary>
        /// 取代指标和指标序列中的单位参数的单位值
        /// </summary>
        /// <param name="paramStr"></param>
        /// <returns></returns>
        public decimal GetUnitParamValue(string paramStr)
        {
            // Returns the proportion of the first type-261 parameter, or 1 when the list has none.
            // A later 261 parameter is never consulted.
            List<ObjectParamter> paraList = JSONHelper.DeserializeObject<List<ObjectParamter>>(paramStr);
            foreach (ObjectParamter opm in paraList)
            {
                if (opm.Type == "261")
                {
                    string unit = opm.DefaultValue.ToString();
                    return UnitDataHandle.GetUnitProportion(unit);
                }
            }
            return 1;
        }
    }
}

/*
 * Provides static helpers for a market-data sequence query. They format numbers and dates for
 * display, step dates across weekdays and Day, Week, Month and Year periods, and turn a
 * SequenceSearchConditionData into request text and output rows. The inputs and outputs chain:
 * true bool properties of the condition object are mapped to DataConst names by reflection, those
 * names feed GetSearchCmd or GetFunctionSearchCmd, and DataSet results are filtered by period,
 * merged into arrays keyed by code and date, then laid out through the sorted date list. The class
 * keeps no fields. The only thing carried between calls is the code-to-name dictionary that
 * GetDictionaryFromDataSet fills and the item-time layout reads. Saturday and Sunday are the only
 * days any method here treats as closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;
using System.Data;
using System.IO;
using BraraTo.Data;
using LanraVel;


namespace BraraTo.Common
{
    public static class Utility
    {
        #region 平台函数

        /// <summary>
        /// Win32 GetWindowThreadProcessId returns the id of the thread that created the window and
        /// writes the owning process id to ID.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern int GetWindowThreadProcessId(IntPtr hwnd, out int ID);

        #endregion

        #region 格式化数据

        /// <summary>
        /// 格式化收益率数据
        /// </summary>
        /// <param name="value">原始值</param>
        /// <returns>格式化之后的值</returns>
        public static string FormatPercentDoubleValue(double value)
        {
            // The ratio is scaled to a percentage before rounding, e.g. 0.123456 becomes 12.3456,
            // then 12.35, shown as "12.35"; Math.Round uses round-half-to-even by default, and the
            // grouping and decimal separators follow the current culture.
            return (Math.Round(value * 100, 2)).ToString("#,##0.00");
        }

        /// <summary>
        /// 格式化日数据，2位小数
        /// </summary>
        /// <param name="value">原始值</param>
        /// <returns>格式化之后的值</returns>
        public static string FormatDoubleValue2Fraction(double value)
        {
            // Rounds to two places and groups thousands, e.g. 1234.567 gives "1,234.57" in a
            // culture that groups with commas.
            return Math.Round(value, 2).ToString("#,##0.00");
        }

        /// <summary>
        /// 格式化日数据，4位小数
        /// </summary>
        /// <param name="value">原始值</param>
        /// <returns>格式化之后的值</returns>
        public static string FormatDoubleValue4Fraction(double value)
        {
            // Four-place variant; FormatDoubleValue routes every field value through this one.
            return Math.Round(value, 4).ToString("#,##0.0000");
        }

        /// <summary>
        /// 格式化资金类数据
        /// </summary>
        /// <param name="value">原始值</param>
        /// <returns>格式化之后的值</returns>
        public static string FormatMoneyValue(double value)
        {
            // Divides by 10000 before rounding, e.g. 123456789 becomes 12345.6789, then
            // "12,345.68".
            return (Math.Round(value / 10000, 2)).ToString("#,##0.00");
        }

        /// <summary>
        /// 类型转换,由字符串转成double
        /// </summary>
        /// <param name="value">输入字符串</param>
        /// <returns>返回double值</returns>
        public static double ConvertToDouble(string value)
        {
            // TryParse leaves 0 on failure, so null, empty or non-numeric text all give 0 and
            // cannot be told apart from a real zero; parsing follows the current culture.
            double dRes = 0.0;
            double.TryParse(value, out dRes);
            return dRes;
        }

        /// <summary>
        /// 类型转换,由字符串转成int
        /// </summary>
        /// <param name="value">输入字符串</param>
        /// <returns>返回int值</returns>
        public static int ConvertToInt(string value)
        {
            // Same pattern for int: text such as "1.5", out-of-range numbers and null all give 0.
            int dRes = 0;
            int.TryParse(value, out dRes);
            return dRes;
        }

        /// <summary>
        /// 类型转换,由字符串转成object
        /// </summary>
        /// <param name="input">输入string</param>
        /// <returns>返回object</returns>
        public static object Converter(string input)
        {
            return input;
        }

        /// <summary>
        /// 将日期格式化为yyyy年MM月dd日
        /// </summary>
        /// <param name="dt">输入变量</param>
        /// <returns>格式化之后的日期</returns>
        public static string FormatDateTime(DateTime dt)
        {
            // Zero-pads month and day and joins the parts with the Chinese year, month and day
            // characters regardless of culture, e.g. month 3 day 5 ends in "03月05日".
            return dt.Year.ToString("0000")+"年"+dt.Month.ToString("00")+"月"+dt.Day.ToString("00") + "日";
        }

        /// <summary>
        /// 格式化数值类型数据，包括空值处理
        /// </summary>
        /// <param name="obj">输入的数据</param>
        /// <param name="format">格式类型</param>
        /// <returns>返回格式化之后的值</returns>
        public static string FormatDoubleValue(object obj, NullFormat format)
        {
            try
            {
                return FormatDoubleValue4Fraction(Convert.ToDouble(obj));
            }
            catch (Exception ex)
            {
                return AddNullValue(format);
            }
        }

        public static string AddNullValue(NullFormat format)
        {
            // Zero gives "0", NA gives "N/A", and any other NullFormat value gives an empty
            // string; all the formatters and output layouts here use this for missing values.
            return format == NullFormat.Zero ? "0" : format == NullFormat.NA ? "N/A" : string.Empty;
        }

        /// <summary>
        /// 日期转换
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static DateTime AddDate(DateTime date, CalculatePeriod calcPeriod)
        {
            // Day adds one day and Week seven. Month goes to the first of the month, adds two
            // months and subtracts a day, so any date in March yields the last day of April. Year
            // yields the last day of the following year. Any other period returns the date
            // unchanged.
            switch (calcPeriod)
            {
                case CalculatePeriod.Day:
                    date = date.AddDays(1);
                    break;
                case CalculatePeriod.Week:
                    date = date.AddDays(7);
                    break;
                case CalculatePeriod.Month:
                    date = new DateTime(date.Year, date.Month, 1).AddMonths(2).AddDays(-1);
                    break;
                case CalculatePeriod.Year:
                    date = new DateTime(date.Year + 2, 1, 1).AddDays(-1);
                    break;
                default:
                    break;
            }
            return date;
        }

        /// <summary>
        /// 格式化百分数类型数据，包括空值处理
        /// </summary>
        /// <param name="obj">输入的数据</param>
        /// <param name="format">格式类型</param>
        /// <returns>返回格式化之后的值</returns>
        public static string FormatPercentNullValue(object obj, NullFormat format)
        {
            try
            {
                // The unboxing cast works only when the object is a boxed double; any other type,
                // DBNull included, gives the text of the empty-value format.
                return FormatPercentDoubleValue((double)obj);
            }
            catch (Exception ex)
            {
                return AddNullValue(format);
            }
        }

        /// <summary>
        /// 格式化日期数据
        /// </summary>
        /// <param name="obj">输入的数据</param>
        /// <param name="format">格式类型</param>
        /// <returns>返回格式化之后的值</returns>
        public static string FormatDateValue(object obj, DateFormat format)
        {
            DateTime tempDateTime;
            // obj.ToString() is called directly, so obj must not be null. DBNull prints as empty
            // text, fails to parse and gives "". Parsing follows the current culture. YYYY_MM_DD
            // writes dashes and YYYYMMDD writes slashes; any other DateFormat gives "".
            if (DateTime.TryParse(obj.ToString(), out tempDateTime))
            {
                switch (format)
                {
                    case DateFormat.YYYY_MM_DD:
                        return tempDateTime.ToString("yyyy-MM-dd");
                    case DateFormat.YYYYMMDD:
                        return tempDateTime.ToString("yyyy/MM/dd");
                    default:
                        return "";
                }
            }

            return "";
        }

        /// <summary>
        /// 格式化日期数据
        /// </summary>
        /// <param name="obj">输入的数据</param>
        /// <param name="format">格式类型</param>
        /// <returns>返回格式化之后的值</returns>
        public static string FormatDateValue(DateTime dt, DateFormat format)
        {
            // Same mapping as the object overload, with no parsing step.
            switch (format)
            {
                case DateFormat.YYYY_MM_DD:
                    return dt.ToString("yyyy-MM-dd");
                case DateFormat.YYYYMMDD:
                    return dt.ToString("yyyy/MM/dd");
                default:
                    return "";
            }
        }

        /// <summary>
        /// 获取指定类中属性的具体值
        /// </summary>
        /// <param name="specifyProperty">指定属性名</param>
        /// <param name="sequenceSearchConditionData">检索条件类</param>
        /// <returns>返回属性</returns>
        public static bool GetSpecifyPropertyValue(PropertyInfo specifyProperty, SequenceSearchConditionData sequenceSearchConditionData)
        {
            try
            {
                // Matches specifyProperty by name against the runtime type's public properties,
                // then unboxes the value as bool. A match that is not bool, or whose value is
                // null, throws and ends in the handler below; no match returns false.
                foreach (PropertyInfo property in sequenceSearchConditionData.GetType().GetProperties())
                {
                    if (specifyProperty.Name.Equals(property.Name))
                        return (bool)property.GetValue(sequenceSearchConditionData, null);
                }
                return false;
            }
            catch (Exception ex)
            {
                // Each failure is logged as three error entries (a summary, the message and the
                // stack trace) and reported as false, the same result as a missing property.
                LanraVel.LogWriter.Write("行情序列", "获取指定类中指定属性的值失败。", LogScope.Error);
                LanraVel.LogWriter.Write("行情序列", ex.Message, LogScope.Error);
                LanraVel.LogWriter.Write("行情序列", ex.StackTrace, LogScope.Error);
                return false;
            }
        }

        /// <summary>
        /// 获取检索条件指定的检索字段（均为布尔类型）
        /// </summary>
        /// <param name="sequenceSearchConditionData">检索条件类</param>
        /// <returns>返回检索指定名称下的函数名称</returns>
        public static SortedDictionary<string, string> GetSpecifySearchFunctionNames(SequenceSearchConditionData sequenceSearchConditionData)
        {
            SortedDictionary<string, string> dicRes = new SortedDictionary<string, string>();
            string fieldName = "";
            try
            {
                FundInfoData fundInfoData = new FundInfoData();

                // Visits every property of the condition object and keeps only bool properties set
                // to true. Each kept property becomes a key, by its name, in a map ordered by the
                // default string comparer. Non-bool settings such as the market, period and
                // adjustment type are not keys; they only shape the name lookup.
                for (int i = 0; i < sequenceSearchConditionData.GetType().GetProperties().Length; i++)
                {
                    PropertyInfo property = sequenceSearchConditionData.GetType().GetProperties()[i];
                    if (property.PropertyType.Equals(typeof(bool)))
                    {
                        if ((bool)property.GetValue(sequenceSearchConditionData, null))
                        {
                            // A function constant is tried first. GetFunctionNameInDataSource
                            // returns "" instead of throwing when DataConst has no field of the
                            // built name, and that "" is what sends control to the else branch.
                            fieldName = GetFunctionNameInDataSource(property.Name.ToString(), sequenceSearchConditionData.ComplexRightType, sequenceSearchConditionData.MarketType, sequenceSearchConditionData.CalcPeriod);
                            if (!"".Equals(fieldName))
                            {
                                if (!dicRes.ContainsKey(property.Name.ToString()))
                                {
                                    dicRes.Add(property.Name.ToString(), fieldName);
                                }
                            }
                            else
                            {//根据函数名称没有找到，则根据域字段的定义查找
                                // The fallback looks for a field constant, whose name puts
                                // DataConst.FIELD right after the condition name. A name found
                                // here is stored under the same property-name key.
                                fieldName = GetFiledNameInDataSource(property.Name.ToString(), ComplexRightType.None, sequenceSearchConditionData.MarketType, sequenceSearchConditionData.CalcPeriod);
                                if (!"".Equals(fieldName))
                                {
                                    if (!dicRes.ContainsKey(property.Name.ToString()))
                                    {
                                        dicRes.Add(property.Name.ToString(), fieldName);
                                    }
                                }
                            }
                        }
                    }
                }

                return dicRes;
            }
            catch (Exception ex)
            {
                LanraVel.LogWriter.Write("行情序列", "获取检索条件指定的检索字段失败。", LogScope.Error);
                LanraVel.LogWriter.Write("行情序列", ex.Message, LogScope.Error);
                LanraVel.LogWriter.Write("行情序列", ex.StackTrace, LogScope.Error);
                // Unlike GetSpecifySearchFieldNames, a failure here discards everything gathered,
                // so the caller receives null rather than a partial map.
                return null;
            }
        }

        /// <summary>
        /// 获取检索条件指定的检索字段（均为布尔类型）
        /// </summary>
        /// <param name="sequenceSearchConditionData">检索条件类</param>
        /// <returns>返回检索指定名称下的名称</returns>
        public static SortedDictionary<string, string> GetSpecifySearchFieldNames(SequenceSearchConditionData sequenceSearchConditionData)
        {
            SortedDictionary<string, string> dicRes = new SortedDictionary<string, string>();
            string fieldName = "";
            try
            {
                // Same walk over true bool properties, but a field constant is the first choice
                // and function constants are never tried, so every value in this map is a field
                // name.
                foreach (PropertyInfo property in sequenceSearchConditionData.GetType().GetProperties())
                {
                    if (property.PropertyType == typeof(bool))
                    {
                        if ((bool)property.GetValue(sequenceSearchConditionData, null))
                        {
                            fieldName = GetFiledNameInDataSource(property.Name.ToString(), sequenceSearchConditionData.ComplexRightType, sequenceSearchConditionData.MarketType, sequenceSearchConditionData.CalcPeriod);
                            if (!"".Equals(fieldName))
                            {//根据函数名称找到对应的域字段
                                if (!dicRes.ContainsKey(property.Name.ToString()))
                                    dicRes.Add(property.Name.ToString(), fieldName);
                            }
                            else
                            {//根据域字段的定义查找，所有的复权形式指向是一个字段

                                fieldName = GetFiledNameInDataSource(property.Name.ToString(), ComplexRightType.None, sequenceSearchConditionData.MarketType, sequenceSearchConditionData.CalcPeriod);
                                if (!"".Equals(fieldName))
                                {
                                    if (!dicRes.ContainsKey(property.Name.ToString()))
                                        dicRes.Add(property.Name.ToString(), fieldName);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LanraVel.LogWriter.Write("行情序列", "获取检索条件指定的检索字段失败。", LogScope.Error);
                LanraVel.LogWriter.Write("行情序列", ex.Message, LogScope.Error);
                LanraVel.LogWriter.Write("行情序列", ex.StackTrace, LogScope.Error);
            }
            finally
            {
            }
            // Also reached after a logged failure, so the map may hold only the properties handled
            // before the exception.
            return dicRes;
        }
        /// <summary>
        /// 检查日期是否为交易日地方是交易日
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static bool CheckOpenDay(DateTime dt)
        {
            // Only Saturday and Sunday are closed. No holiday list is consulted, so every Monday
            // to Friday returns true.
            if (dt.DayOfWeek == DayOfWeek.Saturday || dt.DayOfWeek == DayOfWeek.Sunday)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 移动到下一个交易日
        /// </summary>
        /// <param name="dtStartDate"></param>
        /// <param name="calcPeriod"></param>
        /// <returns></returns>
        public static DateTime GetStartDate(DateTime dtStartDate, CalculatePeriod calcPeriod)
        {
            switch (calcPeriod)
            {
                case CalculatePeriod.Week:
                    break;
                case CalculatePeriod.Month:
                    break;
                case CalculatePeriod.Year:
                    break;
            }

            // Rolls forward to the next weekday, e.g. a Saturday becomes the following Monday; a
            // weekday comes back unchanged.
            while (!CheckOpenDay(dtStartDate))
                dtStartDate = dtStartDate.AddDays(1);

            return dtStartDate;
        }
        /// <summary>
        /// 移动到下一个交易日
        /// </summary>
        /// <param name="dtStartDate"></param>
        /// <param name="calcPeriod"></param>
        /// <returns></returns>
        public static DateTime GetValidStartDate(DateTime dtDate, CalculatePeriod calcPeriod)
        {
            // A weekend date first rolls forward to Monday, so from here on dtDate is always
            // Monday to Friday.
            while (!CheckOpenDay(dtDate))
            {
                dtDate = dtDate.AddDays(1);
            }

            DateTime dtMiddle = dtDate;


            DayOfWeek day;
            switch (calcPeriod)
            {
                case CalculatePeriod.Week:
                    day = dtDate.DayOfWeek;
                    // DayOfWeek numbers Monday 1 through Friday 5, so adding 5 - day lands on that
                    // week's Friday: a Wednesday (3) moves two days ahead and a Friday stays put.
                    dtMiddle = dtDate.AddDays(5 - (int)day);
                    break;
                case CalculatePeriod.Month:
                    // Month uses the last calendar day of dtDate's month, found as the first of
                    // the next month minus one day.
                    DateTime tempMonth = new DateTime(dtDate.Year, dtDate.Month, 1);
                    tempMonth = tempMonth.AddMonths(1);
                    dtMiddle = tempMonth.AddDays(-1);
                    break;
                case CalculatePeriod.Year:
                    // Year uses the last day of dtDate's year.
                    DateTime tempYear = new DateTime(dtDate.Year, 1, 1);
                    tempYear = tempYear.AddYears(1);
                    dtMiddle = tempYear.AddDays(-1);
                    break;
            }
            switch (calcPeriod)
            {
                case CalculatePeriod.Week:
                case CalculatePeriod.Month:
                case CalculatePeriod.Year:
                    // If that period end falls on a weekend, it steps one day at a time back
                    // toward dtDate, e.g. a month ending on a Sunday gives the Friday before. It
                    // steps forward only when the end is not after dtDate. Day returns the rolled
                    // start date.
                    while (!CheckOpenDay(dtMiddle))
                    {
                        if (dtMiddle.CompareTo(dtDate) > 0)
                            dtMiddle = dtMiddle.AddDays(-1);
                        else
                            dtMiddle = dtMiddle.AddDays(1);
                    }
                    break;
                default:
                    break;
            }
            return dtMiddle;
        }
        /// <summary>
        /// 移动到下一个交易日
        /// </summary>
        /// <param name="dtStartDate"></param>
        /// <param name="calcPeriod"></param>
        /// <returns></returns>
        public static DateTime GetNextCalcDate(DateTime dtDate, CalculatePeriod calcPeriod)
        {
            DateTime dateTimeInput = dtDate;

            switch (calcPeriod)
            {
                case CalculatePeriod.Day:
                    // Day always advances at least one day and skips the weekend at once, so a
                    // Friday moves to the following Monday.
                    dtDate = dtDate.AddDays(1);
                    while (!CheckOpenDay(dtDate))
                    {
                        dtDate = dtDate.AddDays(1);
                    }
                    break;
                case CalculatePeriod.Week:
                    dtDate = dtDate.AddDays(7);
                    break;
                case CalculatePeriod.Month:
                    // AddMonths keeps the day number where the next month has it and otherwise
                    // clamps to that month's last day, e.g. the 31st becomes the 30th; AddYears
                    // clamps a leap-day date the same way.
                    dtDate = dtDate.AddMonths(1);
                    break;
                case CalculatePeriod.Year:
                    dtDate = dtDate.AddYears(1);
                    break;
            }
            switch (calcPeriod)
            {
                case CalculatePeriod.Week:
                case CalculatePeriod.Month:
                case CalculatePeriod.Year:
                    // A Week, Month or Year result on a weekend steps back toward the input, so a
                    // month-later Sunday becomes the Friday before. The forward branch runs only
                    // when the date is not after the input.
                    while (!CheckOpenDay(dtDate))
                    {
                        if (dtDate.CompareTo(dateTimeInput) > 0)
                            dtDate = dtDate.AddDays(-1);
                        else
                            dtDate = dtDate.AddDays(1);
                    }
                    break;
                default:
                    break;
            }
            return dtDate;
        }

        /// <summary>
        /// 移动到上一个交易日
        /// </summary>
        /// <param name="dtEndDate"></param>
        /// <param name="calcPeriod"></param>
        /// <returns></returns>
        public static DateTime GetEndDate(DateTime dtEndDate, CalculatePeriod calcPeriod)
        {
            switch (calcPeriod)
            {
                case CalculatePeriod.Week:
                    break;
                case CalculatePeriod.Month:
                    break;
                case CalculatePeriod.Year:
                    break;
            }
            // Rolls back to the previous weekday, e.g. a Sunday becomes the Friday before; a
            // weekday is returned as is.
            while (!CheckOpenDay(dtEndDate))
                dtEndDate = dtEndDate.AddDays(-1);

            return dtEndDate;
        }

        /// <summary>
        /// 指定时间的下一个时间点，
        /// 如果指定时间是时间序列的最后以一个时间点，则下一个时间为指定时间的第二天
        /// </summary>
        /// <param name="lstDateTime"></param>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static DateTime MoveToNextDateTime(List<DateTime> lstDateTime, DateTime dt)
        {
            // IndexOf needs an exact DateTime match, time of day included. "Next" means the
            // following list position, so the list must be in ascending order, as GetListDateTime
            // returns it.
            int nIndex = lstDateTime.IndexOf(dt);

            // For an empty list Count - 1 is -1, the same value IndexOf returns for a miss. The
            // branch below therefore returns dt plus one day; passing DateTime.MinValue yields one
            // day after MinValue.
            if (nIndex >= 0 && nIndex < lstDateTime.Count - 1)
            {
                return lstDateTime[nIndex + 1];
            }
            else if (nIndex == lstDateTime.Count - 1)// 如果指定时间是时间序列的最后以一个时间点
            {
                return dt.AddDays(1);
            }
            else
            {
                // For a date missing from a non-empty list the first element is returned. This is
                // how callers passing DateTime.MinValue get the start of the series.
                if (lstDateTime.Count > 0)
                    return lstDateTime[0];
            }
            return dt;
        }

        public static DateTime MoveToNextDateTime(List<DateTime> lstDateTime, DateTime dt, CalculatePeriod calcPeriod)
        {
            // Lookup matches the two-argument version; only the last-element and not-found cases
            // differ.
            int nIndex = lstDateTime.IndexOf(dt);

            if (nIndex >= 0 && nIndex < lstDateTime.Count - 1)
            {
                return lstDateTime[nIndex + 1];
            }
            else if (nIndex == lstDateTime.Count - 1)// 如果指定时间是时间序列的最后以一个时间点
            {
                // From the last listed date it steps a whole period, e.g. Month adds one calendar
                // month; Day and any other value add one day.
                switch (calcPeriod)
                {
                    case CalculatePeriod.Week:
                        return dt.AddDays(7);
                    case CalculatePeriod.Month:
                        return dt.AddMonths(1);
                    case CalculatePeriod.Year:
                        return dt.AddYears(1);
                    default:
                        return dt.AddDays(1);
                }

            }
            else
            {
                if (lstDateTime.Count > 0)
                {
                    // A date later than the last listed one returns DateTime.MaxValue, which ends
                    // loops bounded by an end date. An earlier date, or one lying between listed
                    // dates, returns the first element.
                    if (DateTime.Compare(lstDateTime[lstDateTime.Count - 1], dt) < 0)
                        return DateTime.MaxValue;
                    else
                        return lstDateTime[0];
                }
            }
            return dt;
        }

        public static string GetFileName(string filePath, string fileName)
        {
            // Returns a path in filePath that no existing file occupies, adding numbered suffixes
            // until File.Exists is false; the file itself is not created.
            string strFilePathAndName = Path.Combine(filePath, fileName);

            //文件存在
            for (int i = 0; File.Exists(strFilePathAndName); )
            {
                int nIndex = fileName.IndexOf(".");
                if (nIndex > 0)
                {
                    // The suffix goes before the first dot, and fileName keeps each suffix it
                    // receives, so suffixes stack: with report.xls and report_1.xls present, the
                    // next try is report_1_2.xls. A name with no dot, or one starting with a dot,
                    // gets the suffix at the end.
                    fileName = fileName.Substring(0, nIndex) + "_" + ++i + fileName.Substring(nIndex);
                }
                else
                {
                    fileName = fileName + "_" + ++i;
                }

                strFilePathAndName = Path.Combine(filePath, fileName);
            }

            return strFilePathAndName;
        }

        public static string GetSearchCmd(SequenceSearchConditionData conditionData, List<string> lstFields)
        {
            // Null or empty lstFields returns an empty string before any condition data is read.
            if (lstFields == null || lstFields.Count == 0)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder();
            // The {0} tokens are appended as literal text between the $-sections. Example: field
            // A, securities X and Y, and a stock query that reaches the last branch with
            // ComplexRightType.None give
            // $-quote{0}$name=A{0}$secucode=X,Y{0}$TableName=A,TradeDate=start~end,AdjustFlag=1.
            sb.Append("$-quote");
            sb.Append("{0}");
            sb.Append("$name=");
            sb.Append(FormatString(lstFields));
            sb.Append("{0}");
            sb.Append("$secucode=");
            sb.Append(FormatString(conditionData.LstSearchSecurityCds));
            // Each field adds its own $TableName section, and the branches below choose its
            // parameters. The first test a field passes wins, so this order matters for a field
            // that sits in more than one DataConst list.
            foreach (string strField in lstFields)
            {
                sb.Append("{0}");
                sb.Append("$TableName=");
                sb.Append(strField);

                // These three identifiers get separate StartDate and EndDate values plus
                // ComputingCycle, the integer value of CalcPeriod, instead of a single range.
                if (strField == "100000000006262"
                    || strField == "100000000006263"
                    || strField == "100000000006264")
                {
                    sb.Append(",");
                    sb.Append("StartDate=");
                    sb.Append(conditionData.DtStart.ToString("yyyy-MM-dd"));
                    sb.Append(",");
                    sb.Append("EndDate=");
                    sb.Append(conditionData.DtEnd.ToString("yyyy-MM-dd"));
                    sb.Append(",");
                    sb.Append("ComputingCycle=");
                    sb.Append((int)conditionData.CalcPeriod);
                }
                else if (DataConst.LstSearchType.Contains(strField))
                {//固定值为7，对于区间数据查询有效
                    sb.Append(",");
                    sb.Append("TradeDate=");
                    // Dates are always written as yyyy-MM-dd, whatever the condition's DateFormat,
                    // and a range is written as start~end.
                    sb.Append(conditionData.DtStart.ToString("yyyy-MM-dd"));
                    sb.Append("~");
                    sb.Append(conditionData.DtEnd.ToString("yyyy-MM-dd"));
                    sb.Append(",");
                    sb.Append("type=7");
                    sb.Append(",");
                    sb.Append("AdjustFlag=");
                    sb.Append(GetAdjustFlag(conditionData));
                }
                else if (DataConst.LstSearchEndDate.Contains(strField))
                {
                    sb.Append(",");
                    sb.Append("EndDate=");
                    sb.Append(conditionData.DtStart.ToString("yyyy-MM-dd"));
                    sb.Append("~");
                    sb.Append(conditionData.DtEnd.ToString("yyyy-MM-dd"));
                }
                else if (DataConst.LstSearchDataDatDate.Contains(strField))//datadat.date
                {
                    sb.Append(",");
                    sb.Append("KeyField=");
                    // KeyField names the market's code column through GetMarketType, e.g. FUNDCODE
                    // for funds, and this branch sends the range as DAT_TDATE.
                    sb.Append(GetMarketType(conditionData));
                    sb.Append(",");
                    sb.Append("DAT_TDATE=");
                    sb.Append(conditionData.DtStart.ToString("yyyy-MM-dd"));
                    sb.Append("~");
                    sb.Append(conditionData.DtEnd.ToString("yyyy-MM-dd"));
                    sb.Append(",");
                    sb.Append("AdjustFlag=");
                    sb.Append(GetAdjustFlag(conditionData));
                }
                else if (conditionData.MarketType == MarketType.Index)
                {
                    // Index fields outside the lists above get a trade-date range with no
                    // AdjustFlag. Every other market falls to the last branch, which adds one.
                    sb.Append(",");
                    sb.Append("TradeDate=");
                    sb.Append(conditionData.DtStart.ToString("yyyy-MM-dd"));
                    sb.Append("~");
                    sb.Append(conditionData.DtEnd.ToString("yyyy-MM-dd"));
                }
                else
                {
                    sb.Append(",");
                    sb.Append("TradeDate=");
                    sb.Append(conditionData.DtStart.ToString("yyyy-MM-dd"));
                    sb.Append("~");
                    sb.Append(conditionData.DtEnd.ToString("yyyy-MM-dd"));
                    sb.Append(",");
                    sb.Append("AdjustFlag=");
                    sb.Append(GetAdjustFlag(conditionData));
                }
            }
            return sb.ToString();
        }

        public static string GetFunctionSearchCmd(SequenceSearchConditionData conditionData, List<string> lstFields)
        {
            if (lstFields == null || lstFields.Count == 0)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder();
            // Same layout as GetSearchCmd, but headed $-fun and using $Secucode. Fields not in
            // DataConst.LstNeedFunctionFields get a bare $TableName section with no parameters.
            sb.Append("$-fun");
            sb.Append("{0}");
            sb.Append("$name=");
            sb.Append(FormatString(lstFields));
            sb.Append("{0}");
            sb.Append("$Secucode=");
            sb.Append(FormatString(conditionData.LstSearchSecurityCds));
            foreach (string strField in lstFields)
            {
                sb.Append("{0}");
                sb.Append("$TableName=");
                sb.Append(strField);

                if (DataConst.LstNeedFunctionFields.Contains(strField))
                {
                    sb.Append(",");
                    sb.Append("StartDate=");
                    sb.Append(conditionData.DtStart.ToString("yyyy-MM-dd"));
                    sb.Append(",");
                    sb.Append("EndDate=");
                    sb.Append(conditionData.DtEnd.ToString("yyyy-MM-dd"));
                    sb.Append(",");
                    sb.Append("ComputingCycle=");
                    sb.Append((int)conditionData.CalcPeriod);

                }
            }
            return sb.ToString();
        }

        public static string FormatString(List<string> lstFields)
        {
            StringBuilder sb = new StringBuilder();
            // Writes a comma before each item and then drops the first character, so [A, B] gives
            // "A,B" and an empty list gives "". A null list throws when foreach starts.
            foreach (string strField in lstFields)
            {
                sb.Append(",");
                sb.Append(strField);
            }
            if (sb.Length > 1)
                sb.Remove(0, 1);
            return sb.ToString();
        }

        public static string GetType(SequenceSearchConditionData conditionData)
        {
            // Unrecognised market types fall back to "Stock", as they do in GetMarketType.
            switch (conditionData.MarketType)
            {
                case MarketType.Stock:
                    return "Stock";
                case MarketType.Fund:
                    return "Fund";
                case MarketType.Index:
                    return "Index";
                default:
                    return "Stock";
            }
        }

        public static string GetMarketType(SequenceSearchConditionData conditionData)
        {
            // Returns the code column name written as KeyField in GetSearchCmd; unknown markets
            // use SECURITYCODE.
            switch (conditionData.MarketType)
            {
                case MarketType.Stock:
                    return "SECURITYCODE";
                case MarketType.Fund:
                    return "FUNDCODE";
                case MarketType.Index:
                    return "INDEXCODE";
                default:
                    return "SECURITYCODE";
            }
        }

        public static string GetPeriod(SequenceSearchConditionData conditionData)
        {
            switch (conditionData.CalcPeriod)
            {
                case CalculatePeriod.Day:
                    return "Day";
                case CalculatePeriod.Week:
                    return "Week";
                case CalculatePeriod.Month:
                    return "Month";
                case CalculatePeriod.Year:
                    return "Year";
                default:
                    return "Day";
            }
        }

        public static string GetAdjustFlag(SequenceSearchConditionData conditionData)
        {
            // Gives the AdjustFlag value written into requests: None or an unknown value gives 1,
            // After gives 2, Before gives 3.
            switch (conditionData.ComplexRightType)
            {
                case ComplexRightType.None:
                    return "1";
                case ComplexRightType.Before:
                    return "3";
                case ComplexRightType.After:
                    return "2";
                default:
                    return "1";
            }
        }

        /// <summary>
        /// 得到函数名称
        /// </summary>
        /// <returns></returns>
        private static string GetFunctionNameInDataSource(string strConditionName, ComplexRightType complexRightType, MarketType marketType, CalculatePeriod period)
        {
            Type dataConstType = typeof(DataConst);
            StringBuilder fieldNameBuilder = new StringBuilder();
            // The DataConst field name is the condition property name, then the market suffix
            // constant, then the period suffix constant. An unrecognised market or period adds
            // nothing to the name.
            fieldNameBuilder.Append(strConditionName);
            switch (marketType)
            {
                case MarketType.Stock:
                    fieldNameBuilder.Append(DataConst.STOCK);
                    break;
                case MarketType.Fund:
                    fieldNameBuilder.Append(DataConst.FUND);
                    break;
                case MarketType.Index:
                    fieldNameBuilder.Append(DataConst.INDEX);
                    break;
                default:
                    break;
            }
            switch (period)
            {
                case CalculatePeriod.Day:
                    fieldNameBuilder.Append(DataConst.DAY);
                    break;
                case CalculatePeriod.Week:
                    fieldNameBuilder.Append(DataConst.WEEK);
                    break;
                case CalculatePeriod.Month:
                    fieldNameBuilder.Append(DataConst.MONTH);
                    break;
                case CalculatePeriod.Year:
                    fieldNameBuilder.Append(DataConst.YEAR);
                    break;
                default:
                    break;
            }
            try
            {
                // Looks for a DataConst field of exactly that name at any visibility. GetValue is
                // given the Type object as target, which reflection ignores for a static field. If
                // no field is found, funcNameFieldInfo is null and the resulting exception is
                // logged below and turned into "", which callers read as not found.
                FieldInfo funcNameFieldInfo = dataConstType.GetField(fieldNameBuilder.ToString(),
                    BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.Static);
                return funcNameFieldInfo.GetValue(dataConstType).ToString();
            }
            catch (Exception ex)
            {
                LanraVel.LogWriter.Write("行情序列", "根据检索条件获取函数名称失败。", LogScope.Error);
                LanraVel.LogWriter.Write("行情序列", ex.Message, LogScope.Error);
                LanraVel.LogWriter.Write("行情序列", ex.StackTrace, LogScope.Error);
                return "";
            }
            finally
            {
                fieldNameBuilder = null;
                dataConstType = null;
            }
        }

        private static string GetFiledNameInDataSource(string strConditionName, ComplexRightType complexRightType, MarketType marketType, CalculatePeriod period)
        {
            Type dataConstType = typeof(DataConst);
            StringBuilder fieldNameBuilder = new StringBuilder();
            // Differs from GetFunctionNameInDataSource only by inserting DataConst.FIELD straight
            // after the condition name, so function and field constants for one condition sit in
            // DataConst under different names. Errors are handled the same way and give "".
            fieldNameBuilder.Append(strConditionName);
            fieldNameBuilder.Append(DataConst.FIELD);
            switch (marketType)
            {
                case MarketType.Stock:
                    fieldNameBuilder.Append(DataConst.STOCK);
                    break;
                case MarketType.Fund:
                    fieldNameBuilder.Append(DataConst.FUND);
                    break;
                case MarketType.Index:
                    fieldNameBuilder.Append(DataConst.INDEX);
                    break;
                default:
                    break;
            }
            switch (period)
            {
                case CalculatePeriod.Day:
                    fieldNameBuilder.Append(DataConst.DAY);
                    break;
                case CalculatePeriod.Week:
                    fieldNameBuilder.Append(DataConst.WEEK);
                    break;
                case CalculatePeriod.Month:
                    fieldNameBuilder.Append(DataConst.MONTH);
                    break;
                case CalculatePeriod.Year:
                    fieldNameBuilder.Append(DataConst.YEAR);
                    break;
                default:
                    break;
            }
            try
            {
                FieldInfo funcNameFieldInfo = dataConstType.GetField(fieldNameBuilder.ToString(),
                    BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.Static);
                return funcNameFieldInfo.GetValue(dataConstType).ToString();
            }
            catch (Exception ex)
            {
                LanraVel.LogWriter.Write("行情序列", "根据检索条件获取函数名称失败。", LogScope.Error);
                LanraVel.LogWriter.Write("行情序列", ex.Message, LogScope.Error);
                LanraVel.LogWriter.Write("行情序列", ex.StackTrace, LogScope.Error);
                return "";
            }
            finally
            {
            }
        }

        /// <summary>
        /// 过滤出结算时间的数据
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="sequenceSearchConditionData"></param>
        /// <returns></returns>
        public static DataTable FilterDataTableByCalcType(DataTable dt, SequenceSearchConditionData sequenceSearchConditionData)
        {
            DataTable dtRes = null;
            // Daily requests, tables not named in DataConst.LstFilterFields, tables with fewer
            // than three columns and tables with no rows are all returned as the same DataTable
            // instance, unfiltered.
            if (sequenceSearchConditionData.CalcPeriod == CalculatePeriod.Day)
            {
                return dt;
            }

            if (!DataConst.LstFilterFields.Contains(dt.TableName))
            {
                return dt;
            }

            if (dt.Columns.Count < 3)
            {
                return dt;
            }

            DataRow[] drSortByCode = null;

            // Column 0 is taken as the security code and column 1 as the date, by position rather
            // than by name. Sorting codes ascending and dates descending puts each code's newest
            // row first.
            DataColumn dcSecucode = dt.Columns[0];
            DataColumn dcTradedate = dt.Columns[1];
            string strExpress = dcSecucode.ColumnName + " ASC, " + dcTradedate.ColumnName + " DESC";

            drSortByCode = dt.Select("", strExpress);
            if (drSortByCode == null || drSortByCode.Length == 0)
            {
                return dt;
            }
            // Clone copies the schema only, so dtRes starts empty and gains rows through
            // ImportRow.
            dtRes = dt.Clone();

            DateTime dtCheck = DateTime.MinValue;
            //过滤的开始时间
            DayOfWeek dayOfWeek = DayOfWeek.Monday;
            switch (sequenceSearchConditionData.CalcPeriod)
            {
                case CalculatePeriod.Week:
                    // For Week, a Friday, Saturday or Sunday end date is used as it is. Monday to
                    // Thursday move back to the previous Friday through 5 - day - 7, e.g.
                    // Wednesday (3) moves five days back.
                    dayOfWeek = sequenceSearchConditionData.DtEnd.DayOfWeek;
                    if ((int)dayOfWeek >= (int)DayOfWeek.Friday || dayOfWeek == DayOfWeek.Sunday)
                        dtCheck = sequenceSearchConditionData.DtEnd;
                    else
                        dtCheck = sequenceSearchConditionData.DtEnd.AddDays(5 - (int)dayOfWeek - 7);
                    break;
                case CalculatePeriod.Month:
                    // Month and Year start from the last day of the month or year before the end
                    // date's, so a partial final period gets no checkpoint.
                    dtCheck = new DateTime(sequenceSearchConditionData.DtEnd.Year, sequenceSearchConditionData.DtEnd.Month, 1);
                    dtCheck = dtCheck.AddDays(-1);
                    break;
                case CalculatePeriod.Year:
                    dtCheck = new DateTime(sequenceSearchConditionData.DtEnd.Year, 1, 1);
                    dtCheck = dtCheck.AddDays(-1);
                    break;
            }

            DateTime dtField = DateTime.MaxValue;
            string strPreCode = "";

            // Checkpoints are walked backward until one falls before DtStart. If the first
            // checkpoint is already earlier than DtStart, the empty clone is returned.
            while (dtCheck >= sequenceSearchConditionData.DtStart)
            {
                strPreCode = "";

                // For each checkpoint the scan keeps, per code, the first row dated on or before
                // it, which the descending date sort makes that code's latest such row. Rows of
                // one code are adjacent, so strPreCode skips the rest of them. The same row is
                // imported again for an earlier checkpoint when no newer row falls between the
                // two.
                foreach (DataRow drTemp in drSortByCode)
                {
                    dtField = DBDataConverter.ConvertToDateTime(drTemp[1]);
                    if (dtField.CompareTo(dtCheck) <= 0 && strPreCode != drTemp[0].ToString())
                    {
                        dtRes.ImportRow(drTemp);
                        strPreCode = drTemp[0].ToString();
                    }
                }

                switch (sequenceSearchConditionData.CalcPeriod)
                {
                    case CalculatePeriod.Week:
                        dtCheck = dtCheck.AddDays(-7);
                        break;
                    case CalculatePeriod.Month:
                        // Each step moves to the last day of the previous month, for example
                        // Mar 31 to Feb 28, then Jan 31.
                        dtCheck = new DateTime(dtCheck.Year, dtCheck.Month, 1).AddDays(-1);
                        break;
                    case CalculatePeriod.Year:
                        // Year steps from one last day of December to the one a year earlier.
                        dtCheck = dtCheck.AddYears(-1);
                        break;
                }
            }

            // Rows come out grouped by checkpoint, newest first, with codes ascending inside each
            // group.
            return dtRes;
        }

        public static IDictionary<string, object[]> GetDictionaryFromDataSet(SequenceSearchConditionData sequenceSearchConditionData,
            DataSet dsStockInfo, SortedDictionary<string, string> dicFieldIds
            , SortedDictionary<string, string> dicFieldNms, ref IDictionary<object, string> dicIdNameMapping)
        {
            // dicIdNameMapping is cleared first and then filled with every code seen, each mapped
            // to its display name. The item-time layout later uses its keys as its list of rows.
            dicIdNameMapping.Clear();
            IDictionary<string, object[]> items = new Dictionary<string, object[]>();
            // Each merged array holds the code at 0, the security name at 1, the formatted date at
            // 2 and one value per requested field from 3 on, so two fields make five slots. A slot
            // whose field has no row for that code and date stays null.
            int nColumnCount = dicFieldIds.Count + 3;
            int nIndex = 3;
            string strTableName = "";
            string strFieldName = "";
            string strKey = "";
            string securityNm = "";
            object[] res = null;
            string codeAndTime = "";
            DataTable dt = null;
            string strSortExpress = " SecuCode ASC ,TradeDate ASC";
            try
            {
                Stopwatch sw = new Stopwatch();
                sw.Reset();
                sw.Start();
                // dicFieldIds gives the table name and dicFieldNms the column name for the same
                // key. Both are sorted by key, so nIndex hands out slots in key order, with the
                // first key at slot 3.
                foreach (string strTemp in dicFieldIds.Keys)
                {
                    #region 匹配代码和时间
                    strTableName = dicFieldIds[strTemp];
                    // A key in dicFieldIds but missing from dicFieldNms throws here; the outer
                    // handler logs it and returns null.
                    strFieldName = dicFieldNms[strTemp];
                    res = null;

                    //对应的数据必须存在
                    if (!dsStockInfo.Tables.Contains(strTableName))
                    {
                        // A missing table still advances nIndex so later fields stay in their own
                        // column; the missing-column branch below does the same.
                        nIndex++;
                        continue;
                    }
                    dt = dsStockInfo.Tables[strTableName];

                    if (!dt.Columns.Contains(strFieldName))
                    {
                        nIndex++;
                        continue;
                    }

                    try
                    {
                        // Rows are ordered by SecuCode, and also by Basecode when the table has
                        // that column. Select throws if SecuCode is absent; the inner handler then
                        // drops that whole field, leaving its slot empty, while nIndex still
                        // advances.
                        if (dt.Columns.Contains("Basecode"))
                            strSortExpress = " SecuCode ASC,Basecode ASC";
                        else
                        {
                            if (dt.Columns.Contains("Basecode"))
                                strSortExpress = " SecuCode ASC,TradeDate ASC";
                            else
                                strSortExpress = " SecuCode ASC";
                        }

                        DataRow[] drSortByCodeAndTime = dt.Select("", strSortExpress);
                        foreach (DataRow drTemp in drSortByCodeAndTime)
                        {
                            // A row needs at least three columns: code, date and at least one
                            // more.
                            if (drTemp.ItemArray.Length < 3)
                                continue;

                            // The key joins the raw code and date values with "~", so values from
                            // different tables merge into one array when their code and date print
                            // identically.
                            codeAndTime = string.Format("{0}~{1}", drTemp[0], drTemp[1]);
                            if (!items.ContainsKey(codeAndTime))
                                items[codeAndTime] = new object[nColumnCount];

                            res = items[codeAndTime];
                            res[0] = drTemp[0];
                            // The name is resolved once per code by its position in
                            // LstTotalSecurityCds, taking the entry at the same index of
                            // LstTotalSecurityNms, so the two lists are read as parallel.
                            if (!dicIdNameMapping.ContainsKey(drTemp[0]))
                            {
                                strKey = Convert.ToString(drTemp[0]);
                                int index = sequenceSearchConditionData.LstTotalSecurityCds.IndexOf(strKey);
                                if (index > -1)
                                    securityNm = sequenceSearchConditionData.LstTotalSecurityNms[index];
                                dicIdNameMapping.Add(drTemp[0], securityNm);
                            }
                            else
                            {
                                securityNm = dicIdNameMapping[drTemp[0]];
                            }
                            res[1] = securityNm;
                            // This slot holds display text in the condition's DateFormat, while
                            // the key above keeps the raw value; GetListDateTime parses this slot
                            // back into dates.
                            res[2] = FormatDateValue(drTemp[1], sequenceSearchConditionData.DateFormat);
                            // Field values are stored as four-decimal strings, or as the
                            // NullFormat text when the cell cannot be converted, as with DBNull.
                            res[nIndex] = FormatDoubleValue(drTemp[strFieldName], sequenceSearchConditionData.NullFormat);

                            items[codeAndTime] = res;
                        }
                    }
                    catch (Exception ex)
                    {

                    }

                    #endregion

                    nIndex++;
                }
                sw.Stop();
                return items;
            }
            catch (Exception ex)
            {
                // Any failure outside the per-field handler, such as a missing dicFieldNms key, is
                // logged and returns null rather than the partial dictionary.
                LanraVel.LogWriter.Write("行情序列", "将DataSet的值转换成时间和代码的字典失败。", LogScope.Error);
                LanraVel.LogWriter.Write("行情序列", ex.Message, LogScope.Error);
                LanraVel.LogWriter.Write("行情序列", ex.StackTrace, LogScope.Error);
                return null;
            }
            finally
            {
                res = null;
            }
        }


        public static List<DateTime> GetListDateTime(IDictionary<string, object[]> dicInfo)
        {
            List<object> lstTemp = new List<object>();
            List<DateTime> lstRes = new List<DateTime>();
            object[] items = null;
            DateTime dt;
            // Collects the distinct formatted dates from slot 2 of every array, parses them back
            // and returns them in ascending order. The result drives both output layouts and the
            // MoveToNextDateTime stepping.
            foreach (string strTemp in dicInfo.Keys)
            {
                items = dicInfo[strTemp];
                if (items.Length < 3)
                    continue;
                // lstTemp skips repeated strings before parsing, and lstRes skips dates that parse
                // equal from different strings.
                if (lstTemp.Contains(items[2]))
                    continue;

                lstTemp.Add(items[2]);
                // An empty or unparseable slot, such as the "" FormatDateValue gives for a bad
                // date, adds no date.
                if (DateTime.TryParse(items[2].ToString(), out dt))
                {
                    if (!lstRes.Contains(dt))
                    {
                        lstRes.Add(dt);
                    }
                }
            }
            lstRes.Sort();
            return lstRes;
        }


        public static List<object[]> ConvertStockDataToOutputStringItemTime(SequenceSearchConditionData sequenceSearchConditionData, IDictionary<string, object[]> dicInfo,
           SortedDictionary<string, string> dicFieldNms, IDictionary<object, string> dicIdNameMapping, List<DateTime> lstDateTime)
        {
            List<object[]> lstStockInfo = new List<object[]>();
            List<object> lstTemp = null;
            string strKey = "";
            DateTime dtTemp;
            object[] items = null;
            DateTime dtMax = DateTime.MinValue;
            if (lstDateTime.Count > 0)
                dtMax = lstDateTime[lstDateTime.Count - 1];
            // Builds one row per code: the code, its name, then for each field in turn one cell
            // per date. With two fields and three listed dates within DtEnd, a row holds 2 + 6
            // cells.
            foreach (object tempKey in dicIdNameMapping.Keys)
            {
                lstTemp = new List<object>();
                lstTemp.Add(tempKey);
                lstTemp.Add(dicIdNameMapping[tempKey]);
                for (int i = 3; i < dicFieldNms.Count + 3; i++)
                {
                    // Passing DateTime.MinValue returns the first listed date, or one day after
                    // MinValue when the list is empty. In the empty case no key matches, and each
                    // row keeps only code and name.
                    dtTemp = MoveToNextDateTime(lstDateTime, DateTime.MinValue);
                    while (dtTemp <= sequenceSearchConditionData.DtEnd)
                    {
                        // The key uses dtTemp's default DateTime text, so it matches only dicInfo
                        // keys whose raw date value printed the same way when
                        // GetDictionaryFromDataSet built them.
                        strKey = string.Format("{0}~{1}", tempKey, dtTemp);
                        if (!dicInfo.ContainsKey(strKey))
                        {
                            // A listed date with no data gets the NullFormat text so columns stay
                            // aligned across codes; an unlisted date adds nothing. The
                            // period-aware step from the last listed date goes past the list, and
                            // the next miss then returns DateTime.MaxValue, ending the loop.
                            if (lstDateTime.Contains(dtTemp))
                                lstTemp.Add(AddNullValue(sequenceSearchConditionData.NullFormat));
                            dtTemp = MoveToNextDateTime(lstDateTime, dtTemp, sequenceSearchConditionData.CalcPeriod);
                            continue;
                        }

                        items = dicInfo[strKey];
                        if (items.Length < i)
                            lstTemp.Add(AddNullValue(sequenceSearchConditionData.NullFormat));
                        else
                            lstTemp.Add(items[i]);
                        // After a hit the plain overload is used. From the last listed date it
                        // moves one day on, and if that is still within DtEnd the next pass misses
                        // and the period-aware step ends the loop.
                        dtTemp = MoveToNextDateTime(lstDateTime, dtTemp);
                    }
                }
                lstStockInfo.Add(lstTemp.ToArray());
            }
            return lstStockInfo;
        }

        public static List<object[]> ConvertStockDataToOutputStringTimeItem(SequenceSearchConditionData sequenceSearchConditionData, IDictionary<string, object[]> dicInfo,
            SortedDictionary<string, string> dicFieldNms, List<string> dicIdNameMapping, List<DateTime> lstDateTime)
        {
            List<object[]> lstStockInfo = new List<object[]>();
            List<object> lstTemp = null;
            string sKey = "";
            object[] items = null;
            // Builds one row per listed date, first to last: the formatted date, then one cell per
            // field for each code in list order. An empty date list makes dtTemp one day after
            // MinValue and dtMax MinValue, so no rows are produced.
            DateTime dtTemp = MoveToNextDateTime(lstDateTime, DateTime.MinValue);
            DateTime dtMax = DateTime.MinValue;
            if (lstDateTime.Count > 0)
                dtMax = lstDateTime[lstDateTime.Count - 1];
            while (dtTemp <= dtMax)
            {
                lstTemp = new List<object>();
                lstTemp.Add(FormatDateValue(dtTemp, sequenceSearchConditionData.DateFormat));
                // Here dicIdNameMapping is a plain list of codes. Each code contributes
                // dicFieldNms.Count cells, filled with the NullFormat text when no array exists
                // for that code and date.
                foreach (string strTempKey in dicIdNameMapping)
                {
                    for (int i = 3; i < dicFieldNms.Count + 3; i++)
                    {
                        sKey = string.Format("{0}~{1}", strTempKey, dtTemp);
                        if (!dicInfo.ContainsKey(sKey))
                        {
                            lstTemp.Add(AddNullValue(sequenceSearchConditionData.NullFormat));
                            continue;
                        }

                        items = dicInfo[sKey];
                        if (items.Length < i)
                            lstTemp.Add(AddNullValue(sequenceSearchConditionData.NullFormat));
                        else
                            lstTemp.Add(items[i]);
                    }
                }
                lstStockInfo.Add(lstTemp.ToArray());
                // From the last listed date this returns one day later, which exceeds dtMax and
                // ends the loop; DtEnd is not consulted in this layout.
                dtTemp = MoveToNextDateTime(lstDateTime, dtTemp);
            }
            return lstStockInfo;
        }

        #endregion
    }
}

/*
 * Converts between display text and numbers for rates, money and dates, maps Chinese option labels
 * to enum values, and builds text query commands that list table codes with their parameters. All
 * the list-based command builders share one layout: a "$-fun" header, the comma-joined codes from
 * FormatString, a security code, then one "$TableName=" segment per code with code-specific
 * parameters. ConvertToDataTable and ConvertToDataTableNoneDate merge several DataTables of a
 * DataSet into one table keyed by SecuCode and, where present, a date column. GetNoRiskRate(ref)
 * loads named risk-free rates from the common data service into two parallel name and value lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LanraVel;
using DraviNix;
using SolvaNo.Data.Common;
using System.Text;
using System.Windows.Forms;

namespace SolvaNo.Common
{
    /// <summary>
    /// 工具类
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// 展示模块页面
        /// </summary>
        /// <param name="moduleType"></param>
        public static void ShowForm(string moduleType)
        {
        }

        /// <summary>
        /// 获取无风险收益率
        /// </summary>
        /// <param name="noRiskRateNm"></param>
        /// <param name="isConvert"></param>
        /// <returns></returns>
        public static double GetNoRiskRate(RateResultData resultData, string noRiskRateNm, bool isConvert)
        {
            // An empty name skips the lookup and yields 0.0. Otherwise the name must match an
            // entry of LstNoRiskRateNm exactly, and the value is read at the same index of
            // LstNoRiskRateValue, so the two lists must stay aligned.
            if (resultData != null && !"".Equals(noRiskRateNm))
            {
                int idx = resultData.LstNoRiskRateNm.IndexOf(noRiskRateNm);
                if (idx > -1)
                {
                    // With isConvert the stored number is treated as a percent: it is turned into
                    // text and parsed back divided by 100, so a stored 3.5 comes out as 0.035.
                    if (isConvert)
                    {
                        return ConvertPercentString(resultData.LstNoRiskRateValue[idx].ToString(),false);
                    }
                    return resultData.LstNoRiskRateValue[idx];
                }
            }
            // Null result data, an empty name and a name not in the list all come back as 0.0, the
            // same value as a real zero rate.
            return 0.0;
        }

        /// <summary>
        /// 获取市场收益率
        /// </summary>
        /// <param name="marketIncomeRateNm"></param>
        /// <param name="isConvert"></param>
        /// <returns></returns>
        public static double GetMarketIncomeRate(RateResultData resultData, string marketIncomeRateNm, bool isConvert)
        {
            // Same lookup as GetNoRiskRate, but over the market-rate name list and the value list
            // at the matching index.
            if (resultData != null && !"".Equals(marketIncomeRateNm))
            {
                int idx = resultData.LstMarketRateNm.IndexOf(marketIncomeRateNm);
                if (idx > -1)
                {
                    if (isConvert)
                    {
                        // Example: a stored 8 with isConvert gives 0.08.
                        return ConvertPercentString(resultData.LstMarketRateValue[idx].ToString(), false);
                    }
                    return resultData.LstMarketRateValue[idx];
                }
            }
            return 0.0;
        }
        /// <summary>
        /// 格式化百分比例数据，乘以100，且保留2位小数
        /// </summary>
        /// <param name="value"></param>
        /// <param name="isHavePercent"></param>
        /// <returns></returns>
        public static string FormatPercentValue(double value, bool isHavePercent)
        {
            // The fraction is scaled to a percent before rounding: 0.1234 gives "12.34", or
            // "12.34%" with isHavePercent. The format adds group separators, so 12.5 gives
            // "1,250.00". Math.Round rounds midpoints to even, and the text follows the current
            // culture.
            string formatValue = Math.Round(value * 100, 2).ToString("#,##0.00");
            if (isHavePercent)
            {
                formatValue = formatValue + "%";
            }

            return formatValue;
        }

        /// <summary>
        /// 格式化数据为小数点后2位
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double FormatPercentDoubleValue(double value)
        {
            // No scaling is applied here; the value is only rounded, so 0.12345 comes back as
            // 0.12.
            return Math.Round(value, 2);
        }

        /// <summary>
        /// 格式化双精度浮点数（小数点后2位）
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string FormatDoubleValue2Fraction(double value)
        {
            // Example: 1234.567 gives "1,234.57"; separators follow the current culture.
            return Math.Round(value, 2).ToString("#,##0.00");
        }

        /// <summary>
        /// 格式化双精度浮点数（小数点后4位）
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string FormatDoubleValue4Fraction(double value)
        {
            // Example: 0.123456 gives "0.1235".
            return Math.Round(value, 4).ToString("#,##0.0000");
        }

        /// <summary>
        /// 格式化金额数据，除以10000，且保留2位小数
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string FormatMoneyValue(double value)
        {
            // Divides by 10000 before rounding, so the text is in units of ten thousand: 123456789
            // gives "12,345.68".
            return Math.Round(value / 10000, 2).ToString("#,##0.00");
        }

        /// <summary>
        /// 将百分比格式数据转换为小数数值，若原字符串无百分号，则isHavePercent传值false
        /// </summary>
        /// <param name="percentString"></param>
        /// <returns></returns>
        public static double ConvertPercentString(string percentString, bool isHavePercent)
        {
            // The last character is dropped without checking that it is '%', so with isHavePercent
            // the string must be non-empty and not null or Substring throws.
            if (isHavePercent)
            {
                percentString = percentString.Substring(0, percentString.Length - 1);
            }
            double resultValue = 0;
            // Example: "12.5%" with isHavePercent becomes "12.5" and then 0.125. Text that does
            // not parse leaves resultValue at 0, because TryParse sets it so on failure, and 0 is
            // returned.
            if (Double.TryParse(percentString, out resultValue))
            {
                return resultValue / 100;
            }
            return resultValue;
        }

        /// <summary>
        /// 将字符串格式数据转换为浮点数。
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertToDouble(string value)
        {
            // Unparsable or null text gives 0, since TryParse sets the out value to 0 on failure.
            // Parsing follows the current culture.
            double resultValue = 0;
            Double.TryParse(value, out resultValue);
            return resultValue;
        }

        /// <summary>
        /// 将字符串格式数据转换为单精度浮点数。
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static float ConvertToFloat(string value)
        {
            // Same fallback as ConvertToDouble: text that fails to parse returns 0.
            float resultValue = 0;
            float.TryParse(value, out resultValue);
            return resultValue;
        }

        public static int ConvertToInt(string value)
        {
            // Text with a fractional part or outside the Int32 range also fails TryParse and gives
            // 0.
            int resultValue = 0;
            Int32.TryParse(value, out resultValue);
            return resultValue;
        }

        /// <summary>
        /// 格式化日期
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static string FormatDateTime(DateTime dt)
        {
            // The year is padded to four digits and the month and day to two, so month 3 and day 5
            // give "03月05日" after the year and 年.
            return dt.Year.ToString("0000") + "年" + dt.Month.ToString("00") + "月" + dt.Day.ToString("00") + "日";
        }

        /// <summary>
        /// 将数据填充到DataRow中
        /// </summary>
        /// <param name="dtRow"></param>
        /// <param name="startIndex"></param>
        /// <param name="contents"></param>
        public static void FillDataRow(DataRow dtRow, int startIndex, params string[] contents)
        {
            // Strings go into consecutive columns by position, starting at startIndex: startIndex
            // 2 with three strings fills columns 2, 3 and 4. An index past the last column throws
            // from the DataRow indexer. Null or empty contents leave the row unchanged.
            if (contents != null && contents.Length > 0)
            {
                foreach (string content in contents)
                {
                    dtRow[startIndex++] = content;
                }
            }
        }

        /// <summary>
        /// 通过名称获取周期
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static CircleType GetCircleType(string name)
        {
            // Only the exact Chinese labels match. Any other text, including null, falls back to
            // CircleType.Day.
            switch (name)
            {
                case "日":
                    return CircleType.Day;
                case "周":
                    return CircleType.Week;
                case "月":
                    return CircleType.Month;
                case "年":
                    return CircleType.Year;
            }
            return CircleType.Day;
        }

        /// <summary>
        /// 通过名称获取收益率计算方法
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static CalType GetCalType(string name)
        {
            // Any label other than the two listed, including null, selects CalType.Normal.
            switch (name)
            {
                case "普通收益率":
                    return CalType.Normal;
                case "对数收益率":
                    return CalType.Lnarith;
            }
            return CalType.Normal;
        }
        /// <summary>
        /// 通过转成财务杠杆调整方法
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static EliminateLeverType GetEliminateLeverType(string name)
        {
            // Each label maps to one EliminateLeverType member. Unmatched text gives NotAdjust.
            switch (name)
            {
                case "不作剔除":
                    return EliminateLeverType.NotAdjust;
                case "按账面价值比":
                    return EliminateLeverType.ByBookVal;
                case "按市场价值比":
                    return EliminateLeverType.ByMarVal;
                case "用户自定义":
                    return EliminateLeverType.Cust;
            }
            return EliminateLeverType.NotAdjust;
        }

        /// <summary>
        /// 生成管理后台右侧工具类 搜索命令
        /// </summary>
        /// <param name="conditionData"></param>
        /// <param name="lstFields">
        ///     接口字段
        /// </param>
        /// <param name="isStock">
        ///     true： 股票 false 指数
        /// </param>
        /// <returns></returns>
        public static string GetSearchCmd(BaseCondition conditionData, List<string> lstFields, bool isStock, CircleType type)
        {
            // A null or empty field list yields an empty command rather than a header with no
            // tables.
            if (lstFields == null || lstFields.Count == 0)
            {
                return "";
            }

            StringBuilder sbSearchCmd = new StringBuilder();
            // The "{0}" markers are appended as literal text, not formatted here, so the returned
            // command still contains them.
            sbSearchCmd.Append("$-fun{0}$name=");
            sbSearchCmd.Append(FormatString(lstFields));
            sbSearchCmd.Append("{0}$SecuCode=");
            // isStock picks whether the condition's stock code or its index code is sent as
            // SecuCode.
            if (isStock)
            {
                sbSearchCmd.Append(conditionData.StockCode);
            }
            else
            {
                sbSearchCmd.Append(conditionData.IndexCode);
            }

            // Each requested code gets its own TableName segment, in list order. Codes not named
            // in the switch carry no parameters. Example with isStock and the single code
            // 100000000000871: "$-fun{0}$name=100000000000871{0}$SecuCode=<stock
            // code>{0}$TableName=100000000000871,KeyField=SECURITYCODE".
            for (int i = 0; i < lstFields.Count; i++)
            {
                sbSearchCmd.Append("{0}$TableName=");
                sbSearchCmd.Append(lstFields[i]);

                switch (lstFields[i])
                {
                    case "100000000000871":
                    case "100000000003086":
                        // For index queries these two codes get no KeyField; this break leaves the
                        // switch.
                        if (!isStock)
                        {
                            break;
                        }
                        // 股票日线交易数据 KeyField=SECURITYCODE
                        sbSearchCmd.Append(",KeyField=SECURITYCODE");
                        break;

                    case "100000000006258":
                    case "100000000006259":
                    case "100000000006260":
                    case "100000000006261":
                        // These four codes take the condition's date range in yyyy-MM-dd form and
                        // the cycle passed in as type, written as the enum's integer value.
                        sbSearchCmd.Append(",StartDate=");
                        sbSearchCmd.Append(conditionData.DtBegin.ToString("yyyy-MM-dd"));
                        sbSearchCmd.Append(",EndDate=");
                        sbSearchCmd.Append(conditionData.DtEnd.ToString("yyyy-MM-dd"));
                        sbSearchCmd.Append(",ComputingCycle=");
                        sbSearchCmd.Append((int)type);
                        break;
                    default:
                        break;
                }

            }
            return sbSearchCmd.ToString();
        }

        /// <summary>
        /// 生成公司财务参数 数据字段
        /// </summary>
        /// <param name="conditionData"></param>
        /// <param name="lstFields"></param>
        /// <returns></returns>
        public static string GetStockFinancialSearchCmd(BaseCondition conditionData, List<string> lstFields)
        {
            if (lstFields == null || lstFields.Count == 0)
            {
                return "";
            }

            StringBuilder sbSearchCmd = new StringBuilder();
            sbSearchCmd.Append("$-fun{0}$name=");
            sbSearchCmd.Append(FormatString(lstFields));
            // The key is written in lower case as secucode here, while GetSearchCmd writes
            // SecuCode.
            sbSearchCmd.Append("{0}$secucode=");
            sbSearchCmd.Append(conditionData.StockCode);

            for (int i = 0; i < lstFields.Count; i++)
            {
                sbSearchCmd.Append("{0}$TableName=");
                sbSearchCmd.Append(lstFields[i]);

                // The order of checks matters. Code 100000000006415 always gets KeyField. Codes in
                // DataConst.LstConditionNone then get no parameters. The report-date list is
                // tested before the single-code branches, so a code in that list never reaches
                // them.
                if ("100000000006415" == lstFields[i])
                {
                    // 添加证券代码（主键）
                    sbSearchCmd.Append(",KeyField=SECURITYCODE");
                }
                else if (!DataConst.LstConditionNone.Contains(lstFields[i]))
                {
                    if (DataConst.LstConditionReportDate.Contains(lstFields[i]))
                    {
                        // 报告日期
                        sbSearchCmd.Append(",ReportDate=N");
                        sbSearchCmd.Append(",type=1");
                        sbSearchCmd.Append(",ItemsCode=");
                        // ReturnItemcode gives "" for codes outside its table, which leaves
                        // ",ItemsCode=" with no value.
                        sbSearchCmd.Append(ReturnItemcode(lstFields[i].Trim()));
                    }
                    else if ("100000000001098" == lstFields[i])
                    {
                        // 新增股价指标（前复权)
                        sbSearchCmd.Append(",KeyField=SECURITYCODE");
                        sbSearchCmd.Append(",TradeDate=");
                        sbSearchCmd.Append("N");
                        sbSearchCmd.Append(",AdjustFlag=");
                        // GetAdjustFlag ignores the condition and returns "1".
                        sbSearchCmd.Append(GetAdjustFlag(conditionData));
                    }
                    else if ("100000000000045" == lstFields[i])
                    {
                        // 每交易单位的股数
                        sbSearchCmd.Append(",EndDate=");
                        sbSearchCmd.Append(conditionData.DtEnd.ToString("yyyy-MM-dd"));
                    }
                    else if ("100000000006233" == lstFields[i])
                    {
                        // 长期国债收益率
                        sbSearchCmd.Append(",EndDate=");
                        sbSearchCmd.Append(conditionData.DtEnd.ToString("yyyy-MM-dd"));
                    }
                    else if ("100000000004759" == lstFields[i])
                    {
                        // 个股价格
                        sbSearchCmd.Append(",TradeDate=N");
                    }
                    else if ("100000000004751" == lstFields[i])
                    {
                        // 总股本
                        sbSearchCmd.Append(",TradeDate=N");
                    }
                }
            }
            return sbSearchCmd.ToString();
        }

        /// <summary>
        /// 查询条件中的静态数据（无风险收益率 市场收益率）
        /// </summary>
        /// <param name="conditionData"></param>
        /// <param name="lstFields"></param>
        /// <returns></returns>
        public static string GetRateIndexSearchCmd(RateConditionData conditionData, List<string> lstFields)
        {
            if (lstFields == null || lstFields.Count == 0)
            {
                return "";
            }

            StringBuilder sbSearchCmd = new StringBuilder();
            sbSearchCmd.Append("$-fun{0}$name=");
            sbSearchCmd.Append(FormatString(lstFields));
            sbSearchCmd.Append("{0}$Secucode=");
            // All index codes of the condition go into one comma-joined Secucode value. A null
            // LstIndexCd throws inside FormatString.
            sbSearchCmd.Append(FormatString(conditionData.LstIndexCd));

            for (int i = 0; i < lstFields.Count; i++)
            {
                sbSearchCmd.Append("{0}$TableName=");
                sbSearchCmd.Append(lstFields[i]);

                // Every table gets the same date range and a ComputingCycle fixed to the integer
                // value of CircleType.Year.
                sbSearchCmd.Append(",StartDate=");
                sbSearchCmd.Append(conditionData.DtBegin.ToString("yyyy-MM-dd"));
                sbSearchCmd.Append(",EndDate=");
                sbSearchCmd.Append(conditionData.DtEnd.ToString("yyyy-MM-dd"));
                sbSearchCmd.Append(",ComputingCycle=");
                sbSearchCmd.Append((int)CircleType.Year);
                // Only code 100000000006313 adds CalcType=1.
                if (lstFields[i] == "100000000006313")
                {
                    sbSearchCmd.Append(",CalcType=1");
                }
            }
            return sbSearchCmd.ToString();
        }

        /// <summary>
        /// 获取最新值
        /// </summary>
        public static string GetNewValue(BaseCondition conditionData)
        {
            // Builds a fixed single-table request with no TableName segment, so TradeDate and
            // AdjustFlag follow the security code directly. The result is
            // "$-fun{0}$name=100000000001098{0}$secucode=<code>,TradeDate=N,AdjustFlag=1".
            StringBuilder sbSearchCmd = new StringBuilder();
            sbSearchCmd.Append("$-fun{0}$name=");
            sbSearchCmd.Append("100000000001098");
            sbSearchCmd.Append("{0}$secucode=");
            sbSearchCmd.Append(conditionData.StockCode);
            sbSearchCmd.Append(",TradeDate=");
            sbSearchCmd.Append("N");
            sbSearchCmd.Append(",AdjustFlag=");
            sbSearchCmd.Append(GetAdjustFlag(conditionData));
            return sbSearchCmd.ToString();
        }

        /// <summary>
        /// Beta系数门页面查询条件-管理后台工具类Cmd
        /// </summary>
        /// <param name="fieldCondition"></param>
        /// <param name="lstFields"></param>
        /// <returns></returns>
        public static string GetFieldBetaSearchCmd(SolvaNo.Data.Beta.BetaBaseConditionData fieldCondition, List<string> lstFields)
        {
            // A null or empty field list gives an empty string, as in the other list-based
            // builders.
            if (lstFields == null || lstFields.Count == 0)
            {
                return "";
            }

            StringBuilder sbSearchCmd = new StringBuilder();
            sbSearchCmd.Append("$-fun{0}$name=");
            sbSearchCmd.Append(FormatString(lstFields));
            sbSearchCmd.Append("{0}$SecuCode=");
            sbSearchCmd.Append(fieldCondition.StockCode);

            for (int i = 0; i < lstFields.Count; i++)
            {
                sbSearchCmd.Append("{0}$TableName=");
                sbSearchCmd.Append(lstFields[i]);

                // Parameters depend on the code. Any code not listed gets only its TableName.
                switch (lstFields[i])
                {
                    case "100000000001098":
                        // 新增股价指标（前复权)
                        sbSearchCmd.Append(",TradeDate=");
                        sbSearchCmd.Append("N");
                        // The adjust flag is written directly as 1, the same value GetAdjustFlag
                        // returns.
                        sbSearchCmd.Append(",AdjustFlag=1");
                        break;

                    case "100000000002901":
                    case "100000000006247":
                    case "100000000006248":
                    case "100000000006174":
                    case "100000000006249":
                        // These five codes send the date range, the condition's cycle and
                        // calculation type as enum integers, and the base index code.
                        sbSearchCmd.Append(",StartDate=");
                        sbSearchCmd.Append(fieldCondition.DtBegin.ToString("yyyy-MM-dd"));
                        sbSearchCmd.Append(",EndDate=");
                        sbSearchCmd.Append(fieldCondition.DtEnd.ToString("yyyy-MM-dd"));
                        sbSearchCmd.Append(",ComputingCycle=");
                        sbSearchCmd.Append((int)fieldCondition.CirclePeriod);
                        sbSearchCmd.Append(",CalcType=");
                        sbSearchCmd.Append((int)fieldCondition.CalType);
                        sbSearchCmd.Append(",IndexCodeBasic=");
                        sbSearchCmd.Append(fieldCondition.IndexCode);
                        break;
                    // Same as the group above but without CalcType.
                    case "100000000006169":
                        sbSearchCmd.Append(",StartDate=");
                        sbSearchCmd.Append(fieldCondition.DtBegin.ToString("yyyy-MM-dd"));
                        sbSearchCmd.Append(",EndDate=");
                        sbSearchCmd.Append(fieldCondition.DtEnd.ToString("yyyy-MM-dd"));
                        sbSearchCmd.Append(",ComputingCycle=");
                        sbSearchCmd.Append((int)fieldCondition.CirclePeriod);
                        sbSearchCmd.Append(",IndexCodeBasic=");
                        sbSearchCmd.Append(fieldCondition.IndexCode);
                        break;
                    case "100000000005041":
                        sbSearchCmd.Append(",StartDate=");
                        sbSearchCmd.Append(fieldCondition.DtBegin.ToString("yyyy-MM-dd"));
                        sbSearchCmd.Append(",EndDate=");
                        sbSearchCmd.Append(fieldCondition.DtEnd.ToString("yyyy-MM-dd"));
                        sbSearchCmd.Append(",ComputingCycle=");
                        sbSearchCmd.Append((int)fieldCondition.CirclePeriod);
                        sbSearchCmd.Append(",CalcType=");
                        sbSearchCmd.Append((int)fieldCondition.CalType);
                        sbSearchCmd.Append(",IndexCodeBasic=");
                        sbSearchCmd.Append(fieldCondition.IndexCode);
                        // On top of the full group parameters, this code also sends the leverage
                        // adjustment method as its enum integer and the user-defined value as
                        // CustDE.
                        sbSearchCmd.Append(",FinLeverageAF=");
                        sbSearchCmd.Append((int)fieldCondition.EliminateType);
                        sbSearchCmd.Append(",CustDE=");
                        sbSearchCmd.Append(fieldCondition.UserDefine);
                        break;
                    case "100000000000045":
                        sbSearchCmd.Append(",EndDate=");
                        sbSearchCmd.Append(fieldCondition.DtEnd.ToString("yyyy-MM-dd"));
                        break;
                    case "100000000000063":
                        sbSearchCmd.Append(",EndDate=");
                        sbSearchCmd.Append(fieldCondition.DtEnd.ToString("yyyy-MM-dd"));
                        break;
                    case "100000000004751":
                        // Here TradeDate is the formatted end date, not the "N" used for the price
                        // table above.
                        sbSearchCmd.Append(",TradeDate=");
                        sbSearchCmd.Append(fieldCondition.DtEnd.ToString("yyyy-MM-dd"));
                        break;
                    default:
                        break;
                }
            }
            return sbSearchCmd.ToString();
        }

        /// <summary>
        /// 格式化List中的数据，使用‘，’ 隔开
        /// </summary>
        /// <param name="lstFields"></param>
        /// <returns></returns>
        public static string FormatString(List<string> lstFields)
        {
            // A comma is written before every item and the first one is removed afterwards:
            // ["a","b"] becomes ",a,b" and then "a,b". An empty list returns "", and a null list
            // throws in foreach.
            StringBuilder sbResult = new StringBuilder();
            foreach (string field in lstFields)
            {
                sbResult.Append(",");
                sbResult.Append(field);
            }
            if (sbResult.Length > 1)
            {
                sbResult.Remove(0, 1);
            }
            return sbResult.ToString();
        }

        /// <summary>
        /// 获取复权方式（固定为前复权）
        /// </summary>
        /// <param name="conditionData"></param>
        /// <returns></returns>
        public static string GetAdjustFlag(BaseCondition conditionData)
        {
            // The condition is not read; the value is the constant "1".
            return "1";
        }

        /// <summary>
        /// DataSet -> DataTable
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="tableNm">新DataTableNm</param>
        /// <param name="lstFields"></param>
        /// <returns></returns>
        public static DataTable ConvertToDataTable(DataSet ds, string tableNm, List<string> lstFields)
        {
            // Null is returned when there is no data set, no tables, or no table whose name is in
            // lstFields.
            if (ds == null || ds.Tables.Count == 0)
            {
                return null;
            }

            DataTable dtResult = null;
            DataRow drSource = null;
            DataRow drTarget = null;
            DataRow[] drSources = null;
            // Tables are taken in DataSet order, so the first table whose name is in lstFields
            // becomes the base, whatever the order of lstFields. A null lstFields throws on
            // Contains.
            foreach (DataTable dt in ds.Tables)
            {
                // 过滤掉没有请求的数据
                if (dt == null || !lstFields.Contains(dt.TableName))
                {
                    continue;
                }

                if (dtResult == null)
                {
                    // Clone copies only the schema. Rows are then imported sorted by SecuCode and
                    // date, so the matching below scans the result rows in that order.
                    dtResult = dt.Clone();
                    drSources = dt.Select("", GetSortCondition(dt));
                    if (drSources == null)
                    {
                        continue;
                    }
                    foreach (DataRow dr in drSources)
                    {
                        dtResult.ImportRow(dr);
                    }
                    dtResult.TableName = tableNm;
                }
                else
                {
                    // Later tables add only their non-key columns; SecuCode and the date columns
                    // are skipped so the base keeps its own. A column name already present in the
                    // result makes Columns.Add throw DuplicateNameException.
                    foreach (DataColumn colSource in dt.Columns)
                    {
                        if (colSource.ColumnName == "SecuCode" ||
                            colSource.ColumnName == "TradeDay" ||
                            colSource.ColumnName == "TradeDate" || 
                            colSource.ColumnName == "REPORTDATE")
                        {
                            continue;
                        }
                        dtResult.Columns.Add(new DataColumn(colSource.ColumnName, colSource.DataType));
                        drSources = dt.Select("", GetSortCondition(dt));
                        if (drSources == null)
                        {
                            continue;
                        }
                        // For each source row, the result rows are scanned in order and the value
                        // goes into the first match. Source rows without a match are dropped, and
                        // result rows without one keep DBNull in the new column.
                        for (int i = 0; i < drSources.Length; i++)
                        {
                            drSource = drSources[i];
                            for (int j = 0; j < dtResult.Rows.Count; j++)
                            {
                                drTarget = dtResult.Rows[j];
                                // Rows are matched by SecuCode and, when both tables have a date
                                // column, by date as well; first match wins.
                                if (drSource["SecuCode"].ToString() == drTarget["SecuCode"].ToString() &&
                                    IsSameDate(drSource, drTarget))
                                {
                                    // Example: base rows (A, d1) and (A, d2) with a source row (A,
                                    // d2, 5) puts 5 into the (A, d2) row only.
                                    drTarget[colSource.ColumnName] = drSource[colSource.ColumnName];
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return dtResult;
        }

        /// <summary>
        /// 获取DataTable排序条件
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private static string GetSortCondition(DataTable dt)
        {
            StringBuilder sbSortCond = new StringBuilder();
            // SecuCode always sorts first. The date column is chosen with the same priority as
            // GetDateColumnName, so a table with TradeDate gives "SecuCode ASC,TradeDate ASC".
            // Select throws if the table has no SecuCode column.
            sbSortCond.AppendFormat("{0} ASC", "SecuCode");
            if (dt.Columns.Contains("TradeDay"))
            {
                sbSortCond.AppendFormat(",{0} ASC", "TradeDay");
            }
            else if (dt.Columns.Contains("TradeDate"))
            {
                sbSortCond.AppendFormat(",{0} ASC", "TradeDate");
            }
            else if (dt.Columns.Contains("REPORTDATE"))
            {
                sbSortCond.AppendFormat(",{0} ASC", "REPORTDATE");
            }
            return sbSortCond.ToString();
        }

        /// <summary>
        /// 获取DataTable中的日期列名，无日期列时返回null
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private static string GetDateColumnName(DataTable dt)
        {
            // TradeDay wins over TradeDate, which wins over REPORTDATE, the same priority
            // GetSortCondition uses, so sorting and comparison work on the same column.
            if (dt.Columns.Contains("TradeDay"))
            {
                return "TradeDay";
            }
            if (dt.Columns.Contains("TradeDate"))
            {
                return "TradeDate";
            }
            if (dt.Columns.Contains("REPORTDATE"))
            {
                return "REPORTDATE";
            }
            return null;
        }

        /// <summary>
        /// 判断两行日期是否相同，任一方无日期列时视为相同
        /// </summary>
        /// <param name="drSource"></param>
        /// <param name="drTarget"></param>
        /// <returns></returns>
        private static bool IsSameDate(DataRow drSource, DataRow drTarget)
        {
            string sourceCol = GetDateColumnName(drSource.Table);
            string targetCol = GetDateColumnName(drTarget.Table);
            // If either table has no date column, rows match on SecuCode alone.
            if (sourceCol == null || targetCol == null)
            {
                return true;
            }
            // Dates are compared as text, so the two columns may have different names, such as
            // TradeDay against TradeDate. They match only when ToString renders both values
            // identically.
            return drSource[sourceCol].ToString() == drTarget[targetCol].ToString();
        }

        /// <summary>
        /// 转换数据，源数据中不含日期字段
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="tableNm"></param>
        /// <param name="lstFields"></param>
        /// <returns></returns>
        public static DataTable ConvertToDataTableNoneDate(DataSet ds, string tableNm, List<string> lstFields)
        {
            // The merge rules match ConvertToDataTable, including null on missing data and the
            // first matching table becoming the base.
            if (ds == null || ds.Tables.Count == 0)
            {
                return null;
            }

            DataTable dtResult = null;
            DataRow drTarget = null;
            foreach (DataTable dt in ds.Tables)
            {
                // 过滤掉没有请求的数据
                if (dt == null || !lstFields.Contains(dt.TableName))
                {
                    continue;
                }

                if (dtResult == null)
                {
                    dtResult = dt.Clone();
                    // Sorts by SecuCode only; matching below takes the first row with that code
                    // (and date, when both tables have a date column).
                    foreach (DataRow dr in dt.Select("", "SecuCode ASC"))
                    {
                        dtResult.ImportRow(dr);
                    }
                    dtResult.TableName = tableNm;
                }
                else
                {
                    foreach (DataColumn colSource in dt.Columns)
                    {
                        if (colSource.ColumnName == "SecuCode" 
                            || colSource.ColumnName == "TradeDay"
                            || colSource.ColumnName == "TradeDate"
                            || colSource.ColumnName == "REPORTDATE")
                        {
                            continue;
                        }
                        // As in ConvertToDataTable, a duplicate column name throws here, and
                        // source rows with no matching SecuCode and date are dropped.
                        dtResult.Columns.Add(new DataColumn(colSource.ColumnName, colSource.DataType));
                        foreach (DataRow drSource1 in dt.Select("", "SecuCode ASC"))
                        {
                            for (int i = 0; i < dtResult.Rows.Count; i++)
                            {
                                drTarget = dtResult.Rows[i];
                                if (drSource1["SecuCode"].ToString() == drTarget["SecuCode"].ToString() &&
                                    IsSameDate(drSource1, drTarget))
                                {
                                    drTarget[colSource.ColumnName] = drSource1[colSource.ColumnName];
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return dtResult;
        }

        /// <summary>
        /// 获取非数组类型，存储在配置文件中的数据字段
        /// </summary>
        /// <param name="conditionData"></param>
        /// <param name="isStock"></param>
        /// <returns></returns>
        public static string GetFiledNameInDataSource(Data.Beta.BetaCompanyConditionData conditionData, bool isStock)
        {
            Type type = typeof(DataConst);
            StringBuilder sbFieldName = new StringBuilder();

            // FIELD_NAME_
            sbFieldName.Append("FIELD_NAME");
            sbFieldName.Append("_");
            // FIELD_NAME_STOCK_ || FIELD_NAME_INDEX_
            if (isStock)
            {
                sbFieldName.Append("STOCK");
                sbFieldName.Append("_");
            }
            else
            {
                sbFieldName.Append("INDEX");
                sbFieldName.Append("_");
            }

            // Example: a stock with CalType.Lnarith gives FIELD_NAME_STOCK_LNPCTCHANGE, and an
            // index with Normal gives FIELD_NAME_INDEX_PCTCHANGE. Any other CalType value uses
            // PCTCHANGE.
            switch (conditionData.CalType)
            {
                case CalType.Normal:
                    // FIELD_NAME_STOCK_PCTCHANGE||FIELD_NAME_INDEX_PCTCHANGE
                    sbFieldName.Append("PCTCHANGE");
                    break;
                case CalType.Lnarith:
                    // FIELD_NAME_STOCK_LNPCTCHANGE||FIELD_NAME_INDEX_LNPCTCHANGE
                    sbFieldName.Append("LNPCTCHANGE");
                    break;
                default:
                    sbFieldName.Append("PCTCHANGE");
                    break;
            }

            try
            {
                // The constant is read from DataConst by reflection. If no field has the built
                // name, fi is null, the next line throws, and the catch rethrows. For a static
                // field the object passed to GetValue is ignored.
                System.Reflection.FieldInfo fi = type.GetField(sbFieldName.ToString(), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Instance);
                return fi.GetValue(type).ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The finally block only clears the locals; it does not change the returned value.
                sbFieldName = null;
                type = null;
            }
        }

        /// <summary>
        /// 获取最近报告期
        /// </summary>
        /// <param name="reportDate"></param>
        /// <returns></returns>
        public static string GetRecentlyReportDateTime(string reportDate)
        {
            DateTime recentlyDate = DateTime.MinValue;
            StringBuilder sbContent = new StringBuilder();
            // Unparsable text, including null, is returned unchanged.
            if (DateTime.TryParse(reportDate, out recentlyDate))
            {
                sbContent.Append(recentlyDate.Year);
                sbContent.Append("年");
                // Only months 3, 6, 9 and 12 add a report label. Any other month yields just the
                // year and 年, while a month-6 date gives the year followed by 年半年报.
                switch (recentlyDate.Month)
                {
                    case 3:
                        sbContent.Append("一季报");
                        break;
                    case 6:
                        sbContent.Append("半年报");
                        break;
                    case 9:
                        sbContent.Append("三季报");
                        break;
                    case 12:
                        sbContent.Append("年报");
                        break;
                    default:
                        break;
                }
                return sbContent.ToString();
            }
            else
            {
                return reportDate;
            }
        }

        /// <summary>
        /// 获取指标对应的ItemsCode，特殊处理部分指标的报告期 (生成公式不依赖于itemcode)
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        private static string ReturnItemcode(string ID)
        {
            // Fixed lookup from indicator code to ItemsCode. Codes not listed give "", and the
            // caller trims the code before passing it.
            string strID = ID;
            switch (strID)
            {
                case "100000000000229":
                    return "128";
                case "100000000000239":
                    return "140";
                case "100000000000154":
                    return "75";
                case "100000000000166":
                    return "88";
                case "100000000000220":
                    return "94";
                case "100000000000021":
                    return "9";
                case "100000000000025":
                    return "10";
                case "100000000000156":
                    return "77";
                case "100000000000218":
                    return "89";
                case "100000000000227":
                    return "99";
                default:
                    return "";
            }
        }

        /// <summary>
        /// 无风险收益率名称集合
        /// </summary>
        /// <returns></returns>
        public static List<double> GetNoRiskRate(ref List<string> lstNoRiskRateNm)
        {
            // Names and values are built in step, so index i of lstNoRiskRateNm matches index i of
            // the returned list. The caller's list is cleared first, and a null list throws.
            List<double> lstNoRiskRateValue = new List<double>();
            lstNoRiskRateNm.Clear();

            ClientCommonDataService service = ClientCallBack.GetInstance().CommonDataService;
            // Each rate name maps to a list of entries that are split on commas below.
            Dictionary<string, List<string>> data = service.QueryAllRfinRate();
            List<string> lstRate = null;
            string[] values = null;
            double rate = 0.0;
            // Every name in DataConst.WaccNoRiskRateNames is added even without data. Its value is
            // 0 when the name is missing, its list is empty, or its last entry is short or
            // unparsable.
            foreach (var noRiskRateNm in DataConst.WaccNoRiskRateNames)
            {
                lstNoRiskRateNm.Add(noRiskRateNm);
                if (data.ContainsKey(noRiskRateNm))
                {
                    lstRate = data[noRiskRateNm];
                    if (lstRate != null && lstRate.Count > 0)
                    {
                        // Only the last entry of the list is read, and its second comma-separated
                        // field is the rate: an entry "x,2.5" gives 2.5. Empty fields are dropped
                        // before indexing.
                        values = lstRate[lstRate.Count - 1].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                        if (values.Length < 2)
                        {
                            lstNoRiskRateValue.Add(0);
                            continue;
                        }
                        if (double.TryParse(values[1], out rate))
                        {
                            lstNoRiskRateValue.Add(rate);
                        }
                        else
                        {
                            lstNoRiskRateValue.Add(0);
                        }
                    }
                    else
                    {
                        lstNoRiskRateValue.Add(0);
                    }
                }
                else
                {
                    lstNoRiskRateValue.Add(0);
                }
            }
            // lstRate refers to the list last read from data, so Clear empties that same list
            // inside the dictionary the service returned.
            if (lstRate != null)
            {
                lstRate.Clear();
            }
            values = null;

            return lstNoRiskRateValue;
        }
    }
}

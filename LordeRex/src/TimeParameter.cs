using System;
using System.Collections.Generic;
using System.Globalization;

namespace LordeRex
{
    /// <summary>
    /// 参数默认值中的相对日期（"LordeRex.TimeParameter.方法名"）：每个方法返回 yyyy-MM-dd 日期文本。
    /// 行情等模块按方法名反射调用（须可实例化、方法不重载）。
    /// </summary>
    public class TimeParameter
    {
        private const string DateFormat = "yyyy-MM-dd";

        /// <summary>
        /// 取日期的基准日，即今天
        /// </summary>
        private static DateTime Today
        {
            get { return DateTime.Today; }
        }

        private static string Format(DateTime date)
        {
            return date.ToString(DateFormat, CultureInfo.InvariantCulture);
        }

        #region 报告期

        /// <summary>
        /// 某年一季报 (yyyy-03-31)
        /// </summary>
        public static string GetYearFirstQuarter(int year)
        {
            return Format(new DateTime(year, 3, 31));
        }

        /// <summary>
        /// 某年中报 (yyyy-06-30)
        /// </summary>
        public static string GetYearSecondQuarter(int year)
        {
            return Format(new DateTime(year, 6, 30));
        }

        /// <summary>
        /// 某年三季报 (yyyy-09-30)
        /// </summary>
        public static string GetYearThirdQuarter(int year)
        {
            return Format(new DateTime(year, 9, 30));
        }

        /// <summary>
        /// 某年年报 (yyyy-12-31)
        /// </summary>
        public static string GetYear(int year)
        {
            return Format(new DateTime(year, 12, 31));
        }

        /// <summary>
        /// 去年年报
        /// </summary>
        public static string GetLastYear()
        {
            return GetYear(Today.Year - 1);
        }

        public static string GetThisYearFirstQuarter()
        {
            return GetYearFirstQuarter(Today.Year);
        }

        public static string GetThisYearSecondQuarter()
        {
            return GetYearSecondQuarter(Today.Year);
        }

        public static string GetThisYearThirdQuarter()
        {
            return GetYearThirdQuarter(Today.Year);
        }

        public static string GetLastYearFirstQuarter()
        {
            return GetYearFirstQuarter(Today.Year - 1);
        }

        public static string GetLastYearSecondQuarter()
        {
            return GetYearSecondQuarter(Today.Year - 1);
        }

        public static string GetLastYearThirdQuarter()
        {
            return GetYearThirdQuarter(Today.Year - 1);
        }

        /// <summary>
        /// 最新一期：今天或之前最近的报告期末（季末）
        /// </summary>
        public static string GetLatestPhase()
        {
            return Format(DataService.DataServiceHelper.GetLastestReportDateOnlyOne());
        }

        #endregion

        #region 交易日

        /// <summary>
        /// 最新（截止日期）：今天或之前最近的交易日
        /// </summary>
        public static string GetLastestClosingDate()
        {
            return Format(TradingDayOnOrBefore(Today));
        }

        /// <summary>
        /// 最新交易日
        /// </summary>
        public static string GetLatestDay()
        {
            return Format(TradingDayOnOrBefore(Today));
        }

        /// <summary>
        /// 前一交易日：今天之前的交易日
        /// </summary>
        public static string GetLastTradingDate()
        {
            return Format(TradingDayOnOrBefore(Today.AddDays(-1)));
        }

        /// <summary>
        /// 截止日（最新交易日）之前第 n 个交易日；n 为 0 时即最新交易日
        /// </summary>
        public static string GetLastTradingDateBeforeEnd(int n)
        {
            DateTime date = TradingDayOnOrBefore(Today);
            for (int i = 0; i < n; i++)
            {
                date = TradingDayOnOrBefore(date.AddDays(-1));
            }
            return Format(date);
        }

        /// <summary>
        /// 上市首日：不限定证券时取交易日历的第一天（沪市开市日 1990-12-19 之前无交易）
        /// </summary>
        public static string GetListingFirstDate()
        {
            List<DateTime> days = TradingDays();
            return Format(days != null && days.Count > 0 ? days[0] : new DateTime(1990, 12, 19));
        }

        /// <summary>
        /// 交易日历（沪市）；取不到时为 null
        /// </summary>
        private static List<DateTime> TradingDays()
        {
            try
            {
                Dictionary<string, List<DateTime>> all = DraviNix.ClientCallBack.GetInstance().CommonDataService.QueryTradingDate();
                List<DateTime> days;
                if (all != null && all.TryGetValue("CNSESH", out days))
                {
                    return days;
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// 某日或之前最近的交易日：交易日历覆盖该日时查日历，否则按工作日（周一至周五）计
        /// </summary>
        private static DateTime TradingDayOnOrBefore(DateTime date)
        {
            date = date.Date;
            List<DateTime> days = TradingDays();
            if (days != null && days.Count > 0 && days[0] <= date && days[days.Count - 1] >= date)
            {
                for (int i = days.Count - 1; i >= 0; i--)
                {
                    if (days[i].Date <= date)
                    {
                        return days[i].Date;
                    }
                }
            }
            while (date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday)
            {
                date = date.AddDays(-1);
            }
            return date;
        }

        #endregion

        #region 相对日期

        /// <summary>
        /// 1 周前
        /// </summary>
        public static string GetLastWeekDay()
        {
            return Format(Today.AddDays(-7));
        }

        /// <summary>
        /// 1 月前
        /// </summary>
        public static string GetLastMonthDay()
        {
            return Format(Today.AddMonths(-1));
        }

        /// <summary>
        /// 3 月前
        /// </summary>
        public static string GetBeforeThreeMonthDay()
        {
            return Format(Today.AddMonths(-3));
        }

        /// <summary>
        /// 6 月前
        /// </summary>
        public static string GetBeforeSixMonthDay()
        {
            return Format(Today.AddMonths(-6));
        }

        /// <summary>
        /// 1 年前
        /// </summary>
        public static string GetLastYearDay()
        {
            return Format(Today.AddYears(-1));
        }

        /// <summary>
        /// 2 年前
        /// </summary>
        public static string GetBeforeTwoYearDay()
        {
            return Format(Today.AddYears(-2));
        }

        /// <summary>
        /// 本年初
        /// </summary>
        public static string GetThisYearFirstDay()
        {
            return Format(new DateTime(Today.Year, 1, 1));
        }

        /// <summary>
        /// 本月初
        /// </summary>
        public static string GetThisMonthFirstDay()
        {
            return Format(new DateTime(Today.Year, Today.Month, 1));
        }

        /// <summary>
        /// 本周一
        /// </summary>
        public static string GetThisWeekMondayDate()
        {
            int back = ((int)Today.DayOfWeek + 6) % 7;
            return Format(Today.AddDays(-back));
        }

        /// <summary>
        /// 默认值是否为相对今天的偏移（1周前、1月前、3月前、6月前、1年前、2年前），
        /// 此类日期在取数时按截止日平移
        /// </summary>
        public static bool IsRelativeDate(string defaultValue)
        {
            if (string.IsNullOrEmpty(defaultValue))
            {
                return false;
            }
            string name = defaultValue.Substring(defaultValue.LastIndexOf('.') + 1);
            switch (name)
            {
                case "GetLastWeekDay":
                case "GetLastMonthDay":
                case "GetBeforeThreeMonthDay":
                case "GetBeforeSixMonthDay":
                case "GetLastYearDay":
                case "GetBeforeTwoYearDay":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// 从 start 到 end 的时间差（end 早于 start 时为负）
        /// </summary>
        public static TimeSpan GetTimeSpan(DateTime start, DateTime end)
        {
            return end.Date - start.Date;
        }

        /// <summary>
        /// 以 baseDate 为基准平移 ts 后的日期
        /// </summary>
        public static DateTime GetDateTime(DateTime baseDate, TimeSpan ts)
        {
            return baseDate.Date + ts;
        }

        #endregion
    }
}

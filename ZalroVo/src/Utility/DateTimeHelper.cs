/*
 * Static date helpers for aligning time series. They merge several date lists into one sorted axis
 * without duplicates, pair each date with an empty value, step a date one period forward or back,
 * parse a period string to that period's last day, find the matching date a week earlier, subtract
 * a count of time units, and expand compact date strings. The three format constants double as
 * period selectors, so callers of GetNextExactDate must pass exactly one of them. No state is
 * shared between the methods, and they can be called in any order.
 */
using ZalroVo.Model.Enum;
using ZalroVo.Utility;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalroVo.Utility
{
    /// <summary>
    /// 日期帮助类
    /// </summary>
    public static class DateTimeHelper
    {
        /// <summary>
        /// 日格式
        /// </summary>
        public const string DayFormatStr = "yyyy-MM-dd";

        /// <summary>
        /// 月格式
        /// </summary>
        public const string MonthFormatStr = "yyyy-MM";

        /// <summary>
        /// 年格式
        /// </summary>
        public const string YearFormatStr = "yyyy";
        /// <summary>
        /// 生成默认空值列表
        /// </summary>
        public static List<KeyValuePair<DateTime, string>> GenDefaultEmptyValues(List<DateTime> mergedDates)
        {
            // Each date keeps its input position and gets String.Empty as its value. A null list
            // throws from Select.
            return mergedDates.Select(x => new KeyValuePair<DateTime, string>(x,String.Empty)).ToList();
        }
        /// <summary>
        /// 获取统一的基准时间，按从小到大排序
        /// </summary>
        public static List<DateTime> GetBaseTimeList(List<List<DateTime>> dateArrList)
        {
            List<DateTime> times = new List<DateTime>();
            // A null or empty outer list gives an empty, not null, result.
            if (dateArrList == null || dateArrList.Count == 0) return times;
            foreach (var tmpTimes in dateArrList)
            {
                // Null or empty inner lists are skipped rather than treated as errors.
                if (tmpTimes == null || tmpTimes.Count == 0) continue;
                // Union sorts on every pass, so the result ends up ascending. For example, {3,1}
                // gives {1,3}, and then {2,3} gives {1,2,3}.
                times = Union(tmpTimes, times);
            }
            return times;
        }

        /// <summary>
        /// 求两个List<DateTime>的并集
        /// 以olders为基准，按从小到大排序
        /// </summary>
        private static List<DateTime> Union(List<DateTime> olders, List<DateTime> news)
        {
            List<DateTime> times = new List<DateTime>(olders);

            foreach (var tmpDate in news)
            {
                // Only dates from news are checked against the copy, so repeats already inside
                // olders stay. Contains is a linear scan, which makes the merge quadratic in the
                // number of dates.
                if (!times.Contains(tmpDate))
                {
                    times.Add(tmpDate);
                }
            }
            times.Sort();
            return times;
        }
        /// <summary>
        /// 下一个发布数据时间
        /// </summary>
        public static DateTime GetNextExactDate(DateTime initDate, string formate, bool isUp)
        {
            // A format that matches none of the three constants falls through both switches and
            // returns the current time.
            DateTime nextDate = DateTime.Now;
            if (isUp)
            {
                switch (formate)
                {
                    case YearFormatStr:
                        {
                            // The day and month are kept. AddMonths clamps 29 February to 28
                            // February in a non-leap year.
                            nextDate = initDate.AddMonths(12);
                        }
                        break;
                    case MonthFormatStr:
                        {
                            var firstDay = new DateTime(initDate.Year, initDate.Month, 1);

                            // Moving up lands on the last day of the following month. From 15
                            // January, the first day is 1 January, two months on is 1 March, and
                            // one day back gives the last day of February.
                            var nextFirstDay = firstDay.AddMonths(2);

                            nextDate = nextFirstDay.AddDays(-1);
                        }
                        break;
                    case DayFormatStr:
                        {
                            nextDate = initDate.AddDays(1);
                        }
                        break;
                }
            }
            else
            {
                switch (formate)
                {
                    case YearFormatStr:
                        {
                            nextDate = initDate.AddMonths(-12);
                        }
                        break;
                    case MonthFormatStr:
                        {
                            var firstDay = new DateTime(initDate.Year, initDate.Month, 1);

                            // Moving down gives the last day of the previous month at midnight,
                            // whatever the input day was.
                            nextDate = firstDay.AddDays(-1);
                        }
                        break;
                    case DayFormatStr:
                        {
                            nextDate = initDate.AddDays(-1);
                        }
                        break;
                }
            }

            return nextDate;
        }
        /// <summary>
        /// 按指定的格式解析时间，并获取对应周期的最后一天
        /// </summary>
        public static DateTime DateTimeSmartConvet(string timeStr, string format)
        {
            DateTime date = DateTime.Now;
            // A null provider means the current culture is used. On failure TryParseExact sets
            // date to DateTime.MinValue, so that value is returned, not the current time.
            if (DateTime.TryParseExact(timeStr, format, null, System.Globalization.DateTimeStyles.None, out date))
            {
                //根据格式化的不同设定不同的日期值
                int de = timeStr.Split('-').Length;
                // The case is chosen by counting dash-separated pieces of the input text, not the
                // format. One piece, such as "yyyy", gives 31 December. Two pieces give the
                // month's last day. Three pieces drop the time of day. Any other count returns the
                // parsed value unchanged.
                switch (de)
                {
                    case 1:
                        var ldate = new DateTime(date.Year, 1, 1);
                        var finalLdate = ldate.AddMonths(12);
                        date = finalLdate.AddDays(-1);
                        break;
                    case 2:
                        var yesterday = new DateTime(date.Year, date.Month, 1);
                        var nextDate = yesterday.AddMonths(1);
                        date = nextDate.AddDays(-1);
                        break;
                    case 3:
                        date = new DateTime(date.Year, date.Month, date.Day);
                        break;
                }
            }
            return date;
        }

        /// <summary>
        /// 获取上一周的日期信息
        /// </summary>
        public static DateTime GetLastWeeklyDate(DateTime nextDate, List<DateTime> times)
        {
            // The week runs Monday to Sunday, with Sunday counted as day 7. For a shifted date on
            // a Wednesday (3), the bounds are 2 days earlier and 4 days later.
            nextDate = nextDate.AddDays(-7);
            int whichDay = nextDate.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)nextDate.DayOfWeek;

            DateTime firstDayInWeek = nextDate.AddDays(1 - whichDay);
            DateTime lastDayInWeek = nextDate.AddDays(7 - whichDay);

            // If the exact date is missing, the first entry in list order that falls inside that
            // week is used, which is the earliest only if times is sorted. If no entry falls in
            // the week, the shifted date is returned even though it is absent.
            if (!times.Contains(nextDate))
            {
                foreach (var tmpDate in times)
                {
                    if (tmpDate <= lastDayInWeek && tmpDate >= firstDayInWeek)
                    {
                        nextDate = tmpDate;
                        break;
                    }
                }
            }
            return nextDate;
        }
        /// <summary>
        /// 获取上一周的日期信息
        /// </summary>
        public static DateTime GetLastWeeklyDate(DateTime nextDate, Dictionary<DateTime, int> keys)
        {
            // This works the same way as the list overload, but it scans dictionary keys in their
            // enumeration order.
            nextDate = nextDate.AddDays(-7);
            int whichDay = nextDate.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)nextDate.DayOfWeek;

            DateTime firstDayInWeek = nextDate.AddDays(1 - whichDay);
            DateTime lastDayInWeek = nextDate.AddDays(7 - whichDay);

            // The keys are copied to a new list on every call just to run a linear Contains.
            if (!keys.Keys.ToList().Contains(nextDate))
            {
                foreach (var tmpDate in keys)
                {
                    if (tmpDate.Key <= lastDayInWeek && tmpDate.Key >= firstDayInWeek)
                    {
                        nextDate = tmpDate.Key;
                        break;
                    }
                }
            }
            return nextDate;
        }
        /// <summary>
        /// 获取之前X个时间单位的时间
        /// </summary>
        public static DateTime GetTimesBefore(KeyValuePair<TimeUnit,int> lastNumbers,DateTime latsDate)
        {
            DateTime beforeDate = latsDate;
            // A Season is three months. A TimeUnit not listed returns latsDate unchanged, and a
            // negative count moves the date forward instead.
            switch (lastNumbers.Key)
            {
                case TimeUnit.Day:
                    beforeDate= beforeDate.AddDays(-lastNumbers.Value);
                    break;
                case TimeUnit.Month:
                    beforeDate = beforeDate.AddMonths(-lastNumbers.Value);
                    break;
                case TimeUnit.Season:
                    beforeDate = beforeDate.AddMonths(-lastNumbers.Value*3);
                    break;
                case TimeUnit.Week:
                    beforeDate = beforeDate.AddDays(-lastNumbers.Value*7);
                    break;
                case TimeUnit.Year:
                    beforeDate = beforeDate.AddYears(-lastNumbers.Value);
                    break;
            }
            return beforeDate;
        }
        /// <summary>
        /// 通过时间緊凑型返回对应时间格式的时间字符串
        /// </summary>
        public static string FormateDateString(string narrowDate,DataFrequency frequency)
        {
            // Null or empty input returns an empty string. Text that already contains a dash is
            // returned as it is.
            if (string.IsNullOrEmpty(narrowDate))
                return string.Empty;
            string res = narrowDate;
            if (narrowDate.Contains("-"))//判断是否已经格式化
                return narrowDate;
            switch (frequency)
            {
                case DataFrequency.MonthlyUpdate:
                case DataFrequency.SeasonUpdate:
                case DataFrequency.HalfYearUpdate:
                    // The input must hold at least six characters, yyyyMM, or Substring throws
                    // ArgumentOutOfRangeException. The day frequencies below need eight
                    // characters, yyyyMMdd.
                    res = string.Format("{0}-{1}", narrowDate.Substring(0, 4), narrowDate.Substring(4, 2));
                    break;
                case DataFrequency.YearUpdate:
                    res = narrowDate.Substring(0, 4);
                    break;
                case DataFrequency.DailyUpdate:
                case DataFrequency.WeeklyUpdate:
                case DataFrequency.TenDaysUpdate:
                case DataFrequency.HalfMonthUpdate:
                case DataFrequency.DailyUpdateExceptWeekEnd:
                    res = string.Format("{0}-{1}-{2}", narrowDate.Substring(0, 4), narrowDate.Substring(4, 2), narrowDate.Substring(6, 2)); break;
                // Unlisted frequencies return the compact string unchanged.
                default: break;
            }
            return res;
        }
    }
}

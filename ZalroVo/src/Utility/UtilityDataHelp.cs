/*
 * Holds static date and number helpers for periodic indicator data. Lookup tables map each data
 * frequency to a display format, a period-end rule and a step to the next period. The period
 * functions find the range that holds a date, and the list builders enumerate week ends, weekdays
 * or every day of that range. Delegate pickers return arithmetic, standardisation and gap-filling
 * functions, and the gap fillers walk indicator series or grid rows from newest to oldest,
 * inserting empty entries where a step lands on a missing date. The only shared state is the
 * readonly dictionaries, whose entries point at the private step methods further down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.IO;
using ZalroVo.Model.Enum;
using ZalroVo.Entity;
using System.Windows.Forms;
using ZalroVo.Model.Delegates;
using LanraVel;
using ZalroVo.BLL;
using DevExpress.XtraGrid.Columns;

namespace ZalroVo.Utility
{
    /// <summary>
    /// 类名：UtilityDataHelp
    /// 描述：获取各业务数据方法集合
    /// 所有的宏观数据构建类页面都可以使用该集合内的所有方法
    /// </summary>
    public static class UtilityDataHelp
    {
        /// <summary>
        /// 以数据频度为Key，存储对应日期的时间格式的字典对象
        /// </summary>
        public readonly static Dictionary<DataFrequency, string> DicDataFrequencyDateFormateStr = new Dictionary<DataFrequency, string>(12)
        {
            {DataFrequency.DailyUpdate,"yyyy-MM-dd"},
            {DataFrequency.HalfMonthUpdate,"yyyy-MM-dd"},
            {DataFrequency.HalfYearUpdate,"yyyy-MM"},
            {DataFrequency.MonthlyUpdate,"yyyy-MM"},
            {DataFrequency.SeasonUpdate,"yyyy-MM"},
            {DataFrequency.TenDaysUpdate,"yyyy-MM-dd"},
            {DataFrequency.Unknow,"yyyy-MM-dd"},
            {DataFrequency.WeeklyUpdate,"yyyy-MM-dd"},
            {DataFrequency.YearUpdate,"yyyy"},
            {DataFrequency.UnRegular,"yyyy-MM-dd"}
        };
        /// <summary>
        /// 以数据频度为Key，存储该频度从待加工值获取显示值的方法的字典型数据
        /// </summary>
        public readonly static Dictionary<DataFrequency, FuncGetNewDateFromOld> DicDataFrequencyLastDateFunc = new Dictionary<DataFrequency, FuncGetNewDateFromOld>(11)
        {
            {DataFrequency.DailyUpdate,GetLastDateByDay},
            {DataFrequency.HalfMonthUpdate,GetLastDateByDay},
            {DataFrequency.HalfYearUpdate,GetLastDateByMonth},
            {DataFrequency.MonthlyUpdate,GetLastDateByMonth},
            {DataFrequency.SeasonUpdate,GetLastDateByMonth},
            {DataFrequency.TenDaysUpdate,GetLastDateByDay},
            {DataFrequency.Unknow,GetLastDateByDay},
            {DataFrequency.WeeklyUpdate,GetLastDateByDay},
            {DataFrequency.YearUpdate,GetLastDateByYear},
            {DataFrequency.UnRegular,GetLastDateByDay}
        };



        /// <summary>
        /// 以时间单位为Key，存储以该单位指代的日期的跨度的字典型数据
        /// </summary>
        public readonly static Dictionary<TimeUnit, int> DicCircleDays = new Dictionary<TimeUnit, int>(6)
        {
            {TimeUnit.Year,365},
            {TimeUnit.Season,90},
            {TimeUnit.Month,30},
            {TimeUnit.Week,7},
            {TimeUnit.Day,1}
        };

        /// <summary>
        /// 以OptionsPeriodSetting组件选中的索引为Key，存储该的选中索引对应的频度的字典型数据
        /// </summary>
       public readonly static Dictionary<int, DataFrequency> OptionsIndex2DataFrenDic = new Dictionary<int, DataFrequency>(11)
        {
            {-1, DataFrequency.Unknow},
            {0,DataFrequency.YearUpdate},
            {1, DataFrequency.YearUpdate},
            {2, DataFrequency.HalfYearUpdate},
            {3, DataFrequency.SeasonUpdate},
            {4, DataFrequency.MonthlyUpdate},
            {5, DataFrequency.WeeklyUpdate},
            {6, DataFrequency.DailyUpdate},
            {7, DataFrequency.DailyUpdate}
        };
        /// <summary>
        /// 以OptionsPeriodSetting组件选中的频度为Key，存储该的选中频度对应的DataFrequency频度的字典型数据
        /// </summary>
        public readonly static Dictionary<OptionFrequency, DataFrequency> Options2DataFrenDic = new Dictionary<OptionFrequency, DataFrequency>(11)
        {
            {OptionFrequency.Unknow, DataFrequency.Unknow},
            {OptionFrequency.Annual,DataFrequency.YearUpdate},
            {OptionFrequency.Year, DataFrequency.YearUpdate},
            {OptionFrequency.HalfYear, DataFrequency.HalfYearUpdate},
            {OptionFrequency.Season,DataFrequency.SeasonUpdate},
            {OptionFrequency.Month, DataFrequency.MonthlyUpdate},
            {OptionFrequency.Week,DataFrequency.WeeklyUpdate},
            {OptionFrequency.WorkDay, DataFrequency.DailyUpdate},
            {OptionFrequency.Day, DataFrequency.DailyUpdate}
        };
        #region 获加工数据的后期计算方法指定 依据当前数据频度返回获取后期的延伸日期数据方法
        /// <summary>
        /// 获取加工数据的后期计算方法指定 依据当前数据频度返回获取后期的延伸日期数据方法
        /// </summary>
        public readonly static Dictionary<DataFrequency, FuncGetNewDateFromOld> DicGetNextFunc = new Dictionary<DataFrequency, FuncGetNewDateFromOld>(11)
        {
            {DataFrequency.DailyUpdate,GetNextDateByDay},
            {DataFrequency.TenDaysUpdate, GetNextDateByTenDays},
            {DataFrequency.WeeklyUpdate, GetNextDateByWeek},
            {DataFrequency.MonthlyUpdate,GetNextDateByMonth},
            {DataFrequency.SeasonUpdate,GetNextDateBySeason},
            {DataFrequency.YearUpdate,GetNextDateByYear},
            {DataFrequency.HalfMonthUpdate,GetNextDateByHalfMonthUpdate}
        };
        #endregion

        /// <summary>
        /// 从文件读取数据项
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static string[] LoadItemsFromFile(string filePath)
        {
            // A missing file is logged and gives null rather than an empty array, so callers must
            // check for null before use.
            if (!File.Exists(filePath))
            {
                Logger.Write("{0} file have not exist!", filePath);
                return null;
            }
            // The whole file is read as one string and expected to hold a JSON array of strings.
            string jsonStr = File.ReadAllText(filePath);
            return JSONHelper.DeserializeObject<string[]>(jsonStr);
        }
        /// <summary>
        /// 保存数据项到JSON文件中
        /// </summary>
        /// <param name="filePath">json文件地址</param>
        /// <param name="items">数据项集合</param>
        public static void SaveItemsToFile(string filePath, string[] items)
        {
            // The file must already exist: this method never creates one and only logs when the
            // path is absent, so the first save has to follow some other step that creates the
            // file.
            if (!File.Exists(filePath))
            {
                Logger.Write("The path '{0}' have no file!", filePath);
                return;
            }
            // The existing content is replaced entirely by the serialized array.
            string jsonStr = JSONHelper.SerializeObject(items);
            File.WriteAllText(filePath, jsonStr);
        }
        #region 默认的，获取新频度日期方法
        /// <summary>
        /// 按日计算，直接返回原日期
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        private static DateTime GetLastDateByDay(DateTime date)
        {
            // Day-like frequencies keep the date as given, so DicDataFrequencyLastDateFunc returns
            // it unchanged.
            return date;
        }
        /// <summary>
        /// 按月计算，月最后一天
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        private static DateTime GetLastDateByMonth(DateTime date)
        {
            // Steps to the first of the month, forward one month, then back one day. For
            // 2024-02-10 this gives 2024-03-01 minus one day, which is 2024-02-29. The time of day
            // is dropped.
            return new DateTime(date.Year, date.Month, 1).AddMonths(1).AddDays(-1);
        }
        /// <summary>
        /// 按年计算，年末
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        private static DateTime GetLastDateByYear(DateTime date)
        {
            // December 1 plus one month minus one day always lands on December 31 of the date's
            // year.
            return new DateTime(date.Year, 12, 1).AddMonths(1).AddDays(-1);
        }
        #endregion

        /// <summary>
        /// 按默认的降序进行对比
        /// </summary>
        /// <param name="date"></param>
        /// <param name="dates"></param>
        /// <returns></returns>
        public static int iBinarySearch(int date, List<int> dates)
        {
            // The search works only on a list sorted in descending order. An empty list sets high
            // to -1, so the loop never runs and -1 comes back.
            int low = 0;
            int high = dates.Count - 1;

            while (low <= high)
            {
                // The index stays within int range for any List count, because both bounds are
                // non-negative list indices.
                int mid = (high + low) / 2;
                if (date == dates[mid])
                {
                    // With duplicate values, whichever matching index the halving reaches first is
                    // returned, not necessarily the first or last one.
                    return mid;
                }
                else if (date < dates[mid])
                {
                    // In a descending list a smaller target lies to the right. For dates
                    // [30,20,10] and date 10, the first mid is 1 (value 20), so low becomes 2 and
                    // the next mid finds index 2.
                    low = mid + 1;
                }
                else
                {
                    high = mid - 1;
                }
            }
            return -1;
        }
        /// <summary>
        /// 用一个时间单位较大的时间及其范围转换为日
        /// </summary>
        /// <param name="lastNumbers">key：时间单位；value:时间范围</param>
        /// <returns>返回以天为单位的时间范围天数</returns>
        public static int ConvertLastNumber2DaysBefore(KeyValuePair<TimeUnit, int> lastNumbers)
        {
            int res;
            // The count of units is used as it stands, so a count of zero gives 0 days and a
            // negative count gives a negative span.
            int numberBefore = lastNumbers.Value;//之前年数
            // Uses the fixed span per unit from DicCircleDays, so Month with 3 gives 90 days and
            // Season with 1 gives 90 days. A unit missing from that dictionary throws
            // KeyNotFoundException.
            res = UtilityDataHelp.DicCircleDays[lastNumbers.Key] * numberBefore;
            return res;
        }
        /// <summary>
        /// 获取指定年月的最后一天
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <returns></returns>
        public static DateTime CreateLastDateByYearMonth(int year, int month)
        {
            // DateTime rejects an out-of-range year or month such as month 13, and the catch turns
            // that into default(DateTime), 0001-01-01. For year 2023 and month 2 the result is
            // 2023-02-28.
            try
            {
                DateTime firstDateInMonth = new DateTime(year, month, 1);
                DateTime firstDateNextMonth = firstDateInMonth.AddMonths(1);
                return firstDateNextMonth.AddDays(-1);
            }
            catch
            {

                return default(DateTime);
            }
        }
        /// <summary>
        /// 获取指定日前段时间区间（周）
        /// 时间范围起始日为周几，默认一周的开始日为周一
        /// </summary>
        /// <param name="date"></param>
        /// <param name="defaultWeekBeginDay">一周的开始日:0 表示 sunday，1 表示 monday，5 表示 friday 等</param>
        /// <returns></returns>
        public static TimeDuration WeekDurationFunc(DateTime date, int defaultWeekBeginDay)
        {
            // DayOfWeek numbers Sunday as 0 through Saturday as 6, which is the scale
            // defaultWeekBeginDay is measured on.
            int weekDayNo = (int)(date.DayOfWeek);
            // addDay counts the days back to the begin day. When the date's weekday comes before
            // the begin day it wraps into the previous week: with begin day 5 (Friday) and a
            // Wednesday (3), addDay is 5, so the range runs from the Friday before the date.
            int addDay = (weekDayNo - defaultWeekBeginDay + 7) % 7;
            // The range always spans seven calendar days, begin through begin plus 6. For
            // Wednesday 2024-01-03 with begin day 1, addDay is 2, so the range is 2024-01-01 to
            // 2024-01-07. The time of day of the input date is carried into both ends.
            return new TimeDuration(date.AddDays(-addDay), date.AddDays(6 - addDay));
        }
        /// <summary>
        /// 获取当前时间对应的时间范围（周）
        /// </summary>
        /// <param name="date">指定时间</param>
        /// <param name="defaultWeekBeginDay">一周的开始日:0 表示 sunday，1 表示 monday，5 表示 friday 等</param>
        /// <returns></returns>
        public static TimeDuration GetWeekDuration(DateTime date, int defaultWeekBeginDay)
        {
            // Uses the same arithmetic as WeekDurationFunc. A begin day of 7 gives the same ranges
            // as 0, because the modulo folds it back onto Sunday.
            int weekDayNo = (int)(date.DayOfWeek);
            int addDay = (weekDayNo - defaultWeekBeginDay + 7) % 7;
            return new TimeDuration(date.AddDays(-addDay), date.AddDays(6 - addDay));
        }
        /// <summary>
        /// 自动调整一周开始时间为第一个候选时间范围的开始
        /// </summary>
        /// <param name="date"></param>
        /// <param name="firstDurationEndMonthOrDay"></param>
        /// <returns></returns>
        public static TimeDuration WeekDurationFuncNew(DateTime date, int firstDurationEndMonthOrDay)
        {
            // FirstWeekDay turns the day the first period ends on into the weekday after it, so
            // the resulting week ends on that day. For example, 0 (Sunday) gives a Monday start.
            int weekBeginDay = FirstWeekDay(firstDurationEndMonthOrDay);
            return WeekDurationFunc(date, weekBeginDay);
        }

        /// <summary>
        /// 获取时间范围的计算函数
        /// </summary>
        /// <param name="frequecny"></param>
        /// <returns></returns>
        public static TimeDurationFunc GetTimeDurationFuncByFrequencyType(OptionFrequency frequecny)
        {
            // Unknow and any value not listed leave func null, so callers must check the result
            // before invoking it. The int passed to the returned function means different things:
            // an end month for Year, HalfYear and Season, an end weekday for Week, and a week
            // begin day for WorkDay. Annual, Month and Day ignore it.
            TimeDurationFunc func = null;
            switch (frequecny)
            {
                case OptionFrequency.Annual:
                    func = AnnualDurationFunc;
                    break;
                case OptionFrequency.Year:
                    func = YearDurationFunc;
                    break;
                case OptionFrequency.HalfYear:
                    func = HalfYearDurationFunc;
                    break;
                case OptionFrequency.Season:
                    func = SeasonDurationFunc;
                    break;
                case OptionFrequency.Month:
                    func = MonthDurationFunc;
                    break;
                case OptionFrequency.Week:
                    func = WeekDurationFuncNew;
                    break;
                case OptionFrequency.WorkDay:
                    func = WorkDayDurationFunc;
                    break;
                case OptionFrequency.Day:
                    func = DayDurationFunc;
                    break;
                default:
                    break;
            }
            return func;
        }

        /// <summary>
        /// 自动调整自然年开始时间为 自然年第一日开始
        /// </summary>
        /// <param name="date"></param>
        /// <param name="endNo"></param>
        /// <returns></returns>
        public static TimeDuration AnnualDurationFunc(DateTime date, int endNo)
        {

            // endNo is not used. The range is always January 1 through December 31 of the date's
            // year.
            DateTime formatD = new DateTime(date.Year, 1, 1);
            DateTime endD = (formatD.AddMonths(12)).AddDays(-1);
            return new TimeDuration(formatD, endD);
        }
        /// <summary>
        /// 年周期
        /// </summary>
        /// <param name="date"></param>
        /// <param name="endNo">结束点的月份</param>
        /// <returns></returns>
        public static TimeDuration YearDurationFunc(DateTime date, int endNo)
        {
            // Goes back eleven months from the first of month endNo, giving twelve months that end
            // on the last day of endNo. For endNo 6 and any date in 2024 the range is 2023-07-01
            // to 2024-06-30. Only the year and endNo decide it, and an endNo outside 1–12 makes
            // the DateTime constructor throw.
            DateTime formatD = new DateTime(date.Year, endNo, 1).AddMonths(-12 + 1);
            DateTime endD = (formatD.AddMonths(12)).AddDays(-1);
            return new TimeDuration(formatD, endD);
        }
        /// <summary>
        /// 半年周期
        /// </summary>
        /// <param name="date"></param>
        /// <param name="endNo">结束点的月份</param>
        /// <returns></returns>
        public static TimeDuration HalfYearDurationFunc(DateTime date, int endNo)
        {
            // beginDate is five months before the first of month endNo, so the first half ends
            // with month endNo. For endNo 6 and year 2024 the halves are 2024-01-01–2024-06-30 and
            // 2024-07-01–2024-12-31.
            DateTime beginDate = new DateTime(date.Year, endNo, 1).AddMonths(-(6 - 1));
            TimeDuration firstD = new TimeDuration(beginDate, beginDate.AddMonths(6).AddDays(-1));
            TimeDuration secondD = new TimeDuration(beginDate.AddMonths(6), beginDate.AddMonths(12).AddDays(-1));
            // The second half is returned for any date the first half does not contain, with no
            // check that the date falls inside the second one.
            if (!firstD.InTheDuration(date))
            {
                return secondD;
            }
            return firstD;
        }
        /// <summary>
        /// 季度周期
        /// </summary>
        /// <param name="date"></param>
        /// <param name="endNo">结束点的月份</param>
        /// <returns></returns>
        public static TimeDuration SeasonDurationFunc(DateTime date, int endNo)
        {
            // Starts two months before the first of month endNo, so the first quarter ends with
            // month endNo, and the four consecutive quarters cover twelve months from there. For
            // endNo 3 the quarters are Jan–Mar, Apr–Jun, Jul–Sep and Oct–Dec of the date's year.
            DateTime beginDate = new DateTime(date.Year, endNo, 1).AddMonths(-(3 - 1));
            TimeDuration[] ds = { new TimeDuration(beginDate, beginDate.AddMonths(3).AddDays(-1)),
                                    new TimeDuration(beginDate.AddMonths(3), beginDate.AddMonths(6).AddDays(-1)),
                                    new TimeDuration(beginDate.AddMonths(6), beginDate.AddMonths(9).AddDays(-1)),
                                    new TimeDuration(beginDate.AddMonths(9), beginDate.AddMonths(12).AddDays(-1)) };
            List<TimeDuration> dlist = new List<TimeDuration>(ds);
            // List.Find yields default(TimeDuration) when no quarter holds the date. With endNo 12
            // the quarters run from October of the date's year to September of the next, so a
            // February date of that year matches none of them.
            return dlist.Find(x => x.InTheDuration(date));
        }
        /// <summary>
        /// 自动调整月开始时间为 月第一日开始
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static TimeDuration MonthDurationFunc(DateTime date, int endNo)
        {
            // endNo is not used. The range is the calendar month of the date, from the 1st at
            // midnight to the last day.
            DateTime beginDate = new DateTime(date.Year, date.Month, 1);
            DateTime endDate = beginDate.AddMonths(1).AddDays(-1);
            return new TimeDuration(beginDate, endDate);
        }
        /// <summary>
        /// 周
        /// </summary>
        /// <param name="date"></param>
        /// <param name="endNo">结束点的月份</param>
        /// <returns></returns>
        public static TimeDuration WorkDayDurationFunc(DateTime date, int endNo)
        {
            // endNo is passed on as the week begin day, not a month. The result runs from that
            // week's first day to five days later. For begin day 1 and 2024-01-03 this gives
            // 2024-01-01 to 2024-01-06.
            TimeDuration duration = WeekDurationFunc(date, endNo);
            return new TimeDuration(duration.BeginTime, duration.BeginTime.AddDays(5));
        }
        /// <summary>
        /// 天
        /// </summary>
        /// <param name="date"></param>
        /// <param name="endNo">结束点的月份</param>
        /// <returns></returns>
        public static TimeDuration DayDurationFunc(DateTime date, int endNo)
        {
            // Begin and end are both the given date, time of day included, and endNo is not used.
            return new TimeDuration(date, date);
        }
        /// <summary>
        /// 按照日期段内不同的类型和所用到的默认的一周开始日，获取当前日期段内的所有周结束的日期集合
        /// </summary>
        /// <param name="date"></param>
        /// <param name="durationRate">日期段频度枚举DateDuration对应的频率数字</param>
        /// <returns></returns>
        public static List<DateTime> GetWeekEndDateList(DateTime date, int durationRate, int defaultWeekBeginDay)
        {
            // result stays null in every case except the half-month one. That lets the check after
            // the switch tell whether to return the Sunday list or to compute week ends from
            // curDuration.
            List<DateTime> result = null;
            TimeDuration curDuration = new TimeDuration();

            // The rate values are grouped in pairs by span: 12/13 cover three months, 2/3 half a
            // month, 4 one month, 25/26 six months and 51/52 twelve months. Any other value leaves
            // curDuration as its parameterless constructor set it.
            switch (durationRate)
            {
                case 12:
                case 13:
                    //以当前月及之前两个月为范围
                    curDuration.BeginTime = new DateTime(date.Year, date.Month, 1).AddMonths(-2);
                    curDuration.EndTime = new DateTime(date.Year, date.Month, 1).AddMonths(1).AddDays(-1);
                    break;
                case 2:
                case 3:
                    //忽略一周开始日，以每半个月的第一个周末为结束的情况
                    if (date.Day <= 15)
                    {
                        curDuration.BeginTime = new DateTime(date.Year, date.Month, 1);
                        curDuration.EndTime = new DateTime(date.Year, date.Month, 15);
                    }
                    else
                    {
                        curDuration.BeginTime = new DateTime(date.Year, date.Month, 16);
                        curDuration.EndTime = new DateTime(date.Year, date.Month, 1).AddMonths(1).AddDays(-1);
                    }
                    // In the half-month case defaultWeekBeginDay plays no part: the list is simply
                    // the Sundays that fall inside the half-month.
                    result = GetWeekEndListForHalfMonth(curDuration);
                    break;
                case 4:
                    //以当前月为范围
                    curDuration.BeginTime = new DateTime(date.Year, date.Month, 1);
                    curDuration.EndTime = curDuration.BeginTime.AddMonths(1).AddDays(-1);
                    break;
                case 25:
                case 26:
                    //以当前月及之前五个月为范围
                    curDuration.BeginTime = new DateTime(date.Year, date.Month, 1).AddMonths(-5);
                    curDuration.EndTime = new DateTime(date.Year, date.Month, 1).AddMonths(1).AddDays(-1);
                    break;
                case 51:
                case 52:
                    //以当前月及之前十一个月为范围
                    curDuration.BeginTime = new DateTime(date.Year, date.Month, 1).AddMonths(-11);
                    curDuration.EndTime = new DateTime(date.Year, date.Month, 1).AddMonths(1).AddDays(-1);
                    break;
                default:
                    break;
            }
            if (result != null)
            {
                return result;  //半个月的情况，忽略一周开始日
            }
            // GetWeekEndList starts again from the first of BeginTime's month, so the ranges above
            // need a begin date that is already the first of a month.
            return GetWeekEndList(curDuration.BeginTime, curDuration.EndTime, defaultWeekBeginDay);//按照偏移量计算
        }

        /// <summary>
        /// Walks day by day until the first Sunday, then jumps a week at a time while the date is
        /// not past EndTime. For 2024-01-16 to 2024-01-31 it returns the 21st and the 28th. A range
        /// with no Sunday, or one whose begin is after its end, gives an empty list.
        /// </summary>
        private static List<DateTime> GetWeekEndListForHalfMonth(TimeDuration duration)
        {
            List<DateTime> res = new List<DateTime>();
            DateTime curDate = duration.BeginTime;
            while (curDate <= duration.EndTime)
            {
                if ((int)curDate.DayOfWeek == 0)
                {
                    res.Add(curDate);
                    curDate = curDate.AddDays(7);
                }
                else
                {
                    curDate = curDate.AddDays(1);
                }
            }
            return res;
        }
        /// <summary>
        /// 获取两个日期区间范围内的所有周的周结束日期，并返回
        /// </summary>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <param name="defaultWeekBeginDay">一周的开始日:0 表示 sunday，1 表示 monday，5 表示 friday 等</param>
        /// <returns></returns>
        public static List<DateTime> GetWeekEndList(DateTime beginDate, DateTime endDate, int defaultWeekBeginDay)
        {
            // Week ends are counted from the first of beginDate's month rather than from beginDate
            // itself, so earlier days of that month can appear in the result.
            List<DateTime> res = new List<DateTime>();
            DateTime curDate = new DateTime(beginDate.Year, beginDate.Month, 1);
            DateTime endD = curDate;
            // If the first of the month is the day before defaultWeekBeginDay, it is the first week
            // end itself.
            if ((int)curDate.DayOfWeek != (defaultWeekBeginDay + 6) % 7)
            {
                // Otherwise the first week end is the end of the week holding the 1st. For begin
                // day 1 and January 2024, the 1st is a Monday, the first end is 2024-01-07, and
                // with an end date of 2024-01-31 the list is the 7th, 14th, 21st and 28th.
                endD = WeekDurationFunc(curDate, defaultWeekBeginDay).EndTime;
            }
            // Each later end is exactly seven days after the previous one, and endDate itself is
            // included when it falls on one.
            while (endD <= endDate)
            {
                res.Add(endD);
                endD = endD.AddDays(7);
            }
            return res;
        }

        public static List<DateTime> GetWorkDateList(List<DateTime> weekEndList,int weekEndDay)
        {
            // weekEndDay 7 is special-cased to a shift of -1, which moves curDate one day after
            // the week-end date. Any other value n moves curDate back n-1 days.
            int minusNum = weekEndDay == 7 ? -1:weekEndDay-1;
            List<DateTime> res = new List<DateTime>();
            foreach (DateTime date in weekEndList)
            {
                // Each week-end date contributes curDate and the four days after it, up to five
                // dates, all kept in ascending order within each week.
                DateTime curDate = date.AddDays(-minusNum);
                // Only days in the same month as the week-end date are kept. For 2024-01-31 with
                // weekEndDay 3, curDate is the 29th, so the 29th, 30th and 31st are kept and the
                // two February days are dropped.
                if (curDate.Month == date.Month) {res.Add(curDate);}
                for (int i = 1; i < 5; i++)
                {
                    DateTime end = curDate.AddDays(i);
                    if(end.Month==date.Month){
                        res.Add(end);
                    }
                }
            }
            return res;
        }
        public static List<DateTime> GetWorkDateList(DataFrequency originalFrequency, DateTime date)
        {
            // Any exception inside the switch is swallowed and reported as null, which is also
            // what DailyUpdate returns on purpose. Unknow, UnRegular and any other frequency not
            // listed give an empty list.
            try
            {
                List<DateTime> res = new List<DateTime>();
                DateTime beginDate;
                DateTime endDate;
                switch (originalFrequency)
                {
                    case DataFrequency.DailyUpdate:
                        // Daily data has no period to expand, so null is returned instead of a
                        // list.
                        res = null;
                        break;
                    case DataFrequency.HalfMonthUpdate:
                        if (date.Day <= 15)
                        {
                            beginDate = new DateTime(date.Year, date.Month, 1);
                            endDate = new DateTime(date.Year, date.Month, 15);
                        }
                        else
                        {
                            beginDate = new DateTime(date.Year, date.Month, 16);
                            endDate = new DateTime(date.Year, date.Month, 1).AddMonths(1).AddDays(-1);
                        }
                        // The period's first day is added only when it is a weekday (neither
                        // Saturday nor DayOfWeek 0, Sunday). Every later day comes from
                        // ConstValues.DailyUpdateExceptWeekEnd.
                        if (beginDate.DayOfWeek != DayOfWeek.Saturday && (int)beginDate.DayOfWeek !=0)
                        {
                            res.Add(beginDate);
                        }
                       
                        // The loop ends only once the step function returns a date on or after
                        // endDate, so it depends on that helper always advancing. Steps past
                        // endDate are not added.
                        while (beginDate < endDate)
                        {
                            beginDate = ConstValues.DailyUpdateExceptWeekEnd(beginDate);
                            if (beginDate <= endDate)
                            {
                                res.Add(beginDate);
                            }
                        }
                        break;
                    case DataFrequency.HalfYearUpdate:
                        // Half years here are the calendar halves, January–June and July–December.
                        if (date.Month <= 6)
                        {
                            beginDate = new DateTime(date.Year, 1, 1);
                            endDate = new DateTime(date.Year, 6, 30);
                        }
                        else
                        {
                            beginDate = new DateTime(date.Year, 7, 1);
                            endDate = new DateTime(date.Year, 12, 31);
                        }
                        if (beginDate.DayOfWeek != DayOfWeek.Saturday && (int)beginDate.DayOfWeek !=0)
                        {
                            res.Add(beginDate);
                        }
                        while (beginDate < endDate)
                        {
                            beginDate = ConstValues.DailyUpdateExceptWeekEnd(beginDate);
                            if (beginDate <= endDate)
                            {
                                res.Add(beginDate);
                            }
                        }
                        break;
                    case DataFrequency.MonthlyUpdate:
                        beginDate = new DateTime(date.Year, date.Month, 1);
                        endDate = beginDate.AddMonths(1).AddDays(-1);
                        if (beginDate.DayOfWeek != DayOfWeek.Saturday && (int)beginDate.DayOfWeek !=0)
                        {
                            res.Add(beginDate);
                        }
                        
                        while (beginDate < endDate)
                        {
                            beginDate = ConstValues.DailyUpdateExceptWeekEnd(beginDate);
                            if (beginDate <= endDate)
                            {
                                res.Add(beginDate);
                            }
                        }
                        break;
                    case DataFrequency.SeasonUpdate:
                        // The season is the three months ending with the date's own month, not a
                        // calendar quarter. For 2024-05-10 it runs from 2024-03-01 to 2024-05-31.
                        beginDate = new DateTime(date.Year, date.Month, 1).AddMonths(-(3 - 1));
                        endDate = beginDate.AddMonths(3).AddDays(-1);
                        if (beginDate.DayOfWeek != DayOfWeek.Saturday && (int)beginDate.DayOfWeek !=0)
                        {
                            res.Add(beginDate);
                        }
                        while (beginDate < endDate)
                        {
                            beginDate = ConstValues.DailyUpdateExceptWeekEnd(beginDate);
                            if (beginDate <= endDate)
                            {
                                res.Add(beginDate);
                            }
                        }
                        break;
                    case DataFrequency.TenDaysUpdate:
                        if (date.Day != 31)
                        {
                            // Shifts back to the 1st, 11th or 21st. For day 15, (15-1)%10 is 4, so
                            // beginDate is the 11th. For day 30 it is 9, so beginDate is the 21st.
                            int subDday = (date.Day - 1) % 10;
                            beginDate = new DateTime(date.Year, date.Month, date.Day - subDday);
                            // The end is the month's last day when the day's decimal text starts
                            // with "2" and is not 20. Otherwise it is beginDate plus 9, for
                            // example day 15 runs from the 11th to the 20th and day 25 from the
                            // 21st to the month end.
                            if (date.Day.ToString().StartsWith("2") && date.Day != 20)
                            {
                                endDate = new DateTime(date.Year, date.Month, 1).AddMonths(1).AddDays(-1);
                            }
                            else
                            {
                                endDate = beginDate.AddDays(9);
                            }
                        }
                        else
                        {
                            // The 31st is handled separately, as the 21st through the date itself.
                            beginDate = new DateTime(date.Year, date.Month, 21);
                            endDate = date;
                        }
                        if (beginDate.DayOfWeek != DayOfWeek.Saturday && (int)beginDate.DayOfWeek !=0)
                        {
                            res.Add(beginDate);
                        }
                        while (beginDate < endDate)
                        {
                            beginDate = ConstValues.DailyUpdateExceptWeekEnd(beginDate);
                            if (beginDate <= endDate)
                            {
                                res.Add(beginDate);
                            }
                        }
                        break;
                    case DataFrequency.WeeklyUpdate:
                        beginDate = date;
                        // Moves back with ConstValues.DailyUpdateExceptWeekEndMinus until a Monday
                        // is reached, so the loop relies on that helper eventually landing on one.
                        // The week then ends six days later, on Sunday.
                        while (beginDate.DayOfWeek != DayOfWeek.Monday)
                        {
                            beginDate = ConstValues.DailyUpdateExceptWeekEndMinus(beginDate);
                        }
                        endDate = beginDate.AddDays(6);
                        if (beginDate.DayOfWeek != DayOfWeek.Saturday && (int)beginDate.DayOfWeek !=0)
                        {
                            res.Add(beginDate);
                        }
                        while (beginDate < endDate)
                        {
                            beginDate = ConstValues.DailyUpdateExceptWeekEnd(beginDate);
                            if (beginDate <= endDate)
                            {
                                res.Add(beginDate);
                            }

                        }
                        break;
                    case DataFrequency.YearUpdate:
                        beginDate = new DateTime(date.Year, 1, 1);
                        endDate = new DateTime(date.Year, 12, 31);
                        if (beginDate.DayOfWeek != DayOfWeek.Saturday && (int)beginDate.DayOfWeek !=0)
                        {
                            res.Add(beginDate);
                        }
                        while (beginDate < endDate)
                        {
                            beginDate = ConstValues.DailyUpdateExceptWeekEnd(beginDate);
                            if (beginDate <= endDate)
                            {
                                res.Add(beginDate);
                            }
                        }
                        break;
                    default:
                        break;
                }
                // Reversal puts the newest date first, matching the descending order used
                // elsewhere, for example by iBinarySearch.
                if (res != null) { res.Reverse(); return res; }
                return res;
            }
            catch (Exception)
            {
                return null;
            }

        }
        public static List<DateTime> GetCommonDateList(DataFrequency originalFrequency, DateTime date)
        {
            // Builds the same periods as GetWorkDateList, but keeps every date returned by
            // ConstValues.DailyUpdate with no weekend filter. Failures give null, as does
            // DailyUpdate, and unlisted frequencies give an empty list.
            try
            {
                List<DateTime> res = new List<DateTime>();
                DateTime beginDate;
                DateTime endDate;
                switch (originalFrequency)
                {
                    case DataFrequency.DailyUpdate:
                        res = null;
                        break;
                    case DataFrequency.HalfMonthUpdate:
                        if (date.Day <= 15)
                        {
                            beginDate = new DateTime(date.Year, date.Month, 1);
                            endDate = new DateTime(date.Year, date.Month, 15);
                        }
                        else
                        {
                            beginDate = new DateTime(date.Year, date.Month, 16);
                            endDate = new DateTime(date.Year, date.Month, 1).AddMonths(1).AddDays(-1);
                        }
                        res.Add(beginDate);
                        // Unlike GetWorkDateList, there is no check against endDate inside the
                        // loop. The last value added is the first step that reaches or passes
                        // endDate.
                        while (beginDate < endDate)
                        {
                            beginDate = ConstValues.DailyUpdate(beginDate);
                            res.Add(beginDate);
                        }
                        break;
                    case DataFrequency.HalfYearUpdate:
                        if (date.Month <= 6)
                        {
                            beginDate = new DateTime(date.Year, 1, 1);
                            endDate = new DateTime(date.Year, 6, 30);
                        }
                        else
                        {
                            beginDate = new DateTime(date.Year, 7, 1);
                            endDate = new DateTime(date.Year, 12, 31);
                        }
                        res.Add(beginDate);
                        while (beginDate < endDate)
                        {
                            beginDate = ConstValues.DailyUpdate(beginDate);
                            res.Add(beginDate);
                        }
                        break;
                    case DataFrequency.MonthlyUpdate:
                        beginDate = new DateTime(date.Year, date.Month, 1);
                        endDate = beginDate.AddMonths(1).AddDays(-1);
                        res.Add(beginDate);
                        while (beginDate < endDate)
                        {
                            beginDate = ConstValues.DailyUpdate(beginDate);
                            res.Add(beginDate);
                        }
                        break;
                    case DataFrequency.SeasonUpdate:
                        // As in GetWorkDateList, the season is the date's month and the two months
                        // before it.
                        beginDate = new DateTime(date.Year, date.Month, 1).AddMonths(-(3 - 1));
                        endDate = beginDate.AddMonths(3).AddDays(-1);
                        res.Add(beginDate);
                        while (beginDate < endDate)
                        {
                            beginDate = ConstValues.DailyUpdate(beginDate);
                            res.Add(beginDate);
                        }
                        break;
                    case DataFrequency.TenDaysUpdate:
                        if (date.Day != 31)
                        {
                            int subDday = (date.Day - 1) % 10;
                            beginDate = new DateTime(date.Year, date.Month, date.Day - subDday);
                            if (date.Day.ToString().StartsWith("2") && date.Day != 20)
                            {
                                endDate = new DateTime(date.Year, date.Month, 1).AddMonths(1).AddDays(-1);
                            }
                            else
                            {
                                endDate = beginDate.AddDays(9);
                            }
                        }
                        else
                        {
                            beginDate = new DateTime(date.Year, date.Month, 21);
                            endDate = date;
                        }
                        res.Add(beginDate);
                        while (beginDate < endDate)
                        {
                            beginDate = ConstValues.DailyUpdate(beginDate);
                            res.Add(beginDate);
                        }
                        break;
                    case DataFrequency.WeeklyUpdate:
                        beginDate = date;
                        // Only this backward walk to Monday uses
                        // ConstValues.DailyUpdateExceptWeekEndMinus. The forward steps use
                        // ConstValues.DailyUpdate, so weekend days are included.
                        while (beginDate.DayOfWeek != DayOfWeek.Monday)
                        {
                            beginDate = ConstValues.DailyUpdateExceptWeekEndMinus(beginDate);
                        }
                        endDate = beginDate.AddDays(6);
                        res.Add(beginDate);
                        while (beginDate < endDate)
                        {
                            beginDate = ConstValues.DailyUpdate(beginDate);
                            res.Add(beginDate);
                        }
                        break;
                    case DataFrequency.YearUpdate:
                        beginDate = new DateTime(date.Year, 1, 1);
                        endDate = new DateTime(date.Year, 12, 31);
                        res.Add(beginDate);
                        while (beginDate < endDate)
                        {
                            beginDate = ConstValues.DailyUpdate(beginDate);
                            res.Add(beginDate);
                        }
                        break;
                    default:
                        break;
                }
                // The list is reversed to newest first, as in GetWorkDateList.
                if (res != null) { res.Reverse(); return res; }
                return res;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static int FirstWeekDay(int endDay)
        {
            // Gives the weekday after endDay on the DayOfWeek scale. 0 (Sunday) gives 1, 6
            // (Saturday) gives 0, and 7 wraps to 1.
            return ((endDay % 7) + 1) % 7;
        }
        /// <summary>
        /// 依据更新周期类型获取指定日期所在周期内的全部日期
        /// </summary>
        /// <param name="dateTime"></param>
        /// <param name="updateType"></param>
        /// <param name="defaultWeekBeginDay"></param>
        /// <returns></returns>
        public static List<DateTime> GetAllDateList(DateTime dateTime, UpdateCircleDuration updateType, int? defaultWeekBeginDay)
        {
            // Returns every calendar day of the period in ascending order. The period boundaries
            // are at midnight, and the time of day of dateTime does not carry into the dates. Any
            // update type not listed gives an empty list.
            List<DateTime> allDate = new List<DateTime>();
            switch (updateType)
            {
                case UpdateCircleDuration.Anaual:
                    DateTime beginDate = new DateTime(dateTime.Year, 1, 1);
                    DateTime endDate = beginDate.AddMonths(12).AddDays(-1);
                    for (DateTime date = beginDate; date <= endDate; date = date.AddDays(1))
                    {
                        allDate.Add(date);
                    }
                    break;
                case UpdateCircleDuration.HalfYear:
                    // This half year is the six months ending with dateTime's month, not a
                    // calendar half. For 2024-09-05 it runs from 2024-04-01 to 2024-09-30.
                    DateTime firstDate = new DateTime(dateTime.Year, dateTime.Month, 1).AddMonths(-(6 - 1));
                    DateTime lastDate = firstDate.AddMonths(6).AddDays(-1);
                    for (DateTime date = firstDate; date <= lastDate; date = date.AddDays(1))
                    {
                        allDate.Add(date);
                    }
                    break;
                case UpdateCircleDuration.Season:
                    // Likewise, the season is the date's month and the two months before it.
                    DateTime fdate = new DateTime(dateTime.Year, dateTime.Month, 1).AddMonths(-(3 - 1));
                    DateTime ldate = fdate.AddMonths(3).AddDays(-1);
                    for (DateTime date = fdate; date <= ldate; date = date.AddDays(1))
                    {
                        allDate.Add(date);
                    }
                    break;
                case UpdateCircleDuration.Month:
                    DateTime curMonthF = new DateTime(dateTime.Year, dateTime.Month, 1).AddMonths(-0);
                    DateTime lastMonthEnd = curMonthF.AddMonths(1).AddDays(-1);
                    for (DateTime date = curMonthF; date <= lastMonthEnd; date = date.AddDays(1))
                    {
                        allDate.Add(date);
                    }
                    break;
                case UpdateCircleDuration.Week:
                    // A null begin day falls back to 0, so weeks run Sunday to Saturday. Unlike
                    // the other cases, the dates here keep dateTime's time of day.
                    TimeDuration duration = WeekDurationFunc(dateTime, defaultWeekBeginDay ?? 0);
                    for (DateTime date = duration.BeginTime; date <= duration.EndTime; date = date.AddDays(1))
                    {
                        allDate.Add(date);
                    }
                    break;
                default:
                    break;
            }
            return allDate;
        }

        /// <summary>
        /// 获取指定标准化方法
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static StandardFunc GetStandardFunc(StandardType type)
        {
            // Types without a case give null, and the caller must check for it before invoking the
            // result.
            StandardFunc res = null;
            switch (type)
            {
                case StandardType.TheMinMax:
                    res = TheMinMax;
                    break;
                case StandardType.TheAverVar:
                    res = TheAverVar;
                    break;
                default:
                    break;
            }
            return res;
        }

        /// <summary>
        /// Computes z-scores with the sample standard deviation, dividing by n-1. The a and b range
        /// arguments are ignored. For 2, 4, 6 the mean is 4, the squared deviations sum to 8, 8/2
        /// is 4, so the deviation is 2 and the results are -1, 0, 1.
        /// </summary>
        private static IEnumerable<double?> TheAverVar(IEnumerable<double?> list, double a, double b)
        {
            var tList = from x in list select x;
            double? avr = tList.Average();
            // Count includes every element, so each must be non-null: x.Value throws
            // InvalidOperationException on a null one. A single element makes the divisor 0, which
            // turns every result into NaN.
            int num = tList.Count();
            double sqrtMean = tList.Sum(x => Math.Pow((double)(x.Value-avr),2))/(num-1);
            double biao = Math.Sqrt(sqrtMean);
            // The result is lazy: the list is read again, and any exception is raised, only when
            // the caller enumerates it.
            return tList.Select(x => ((x.Value - avr) / biao));
        }

        /// <summary>
        /// Rescales linearly onto [a, b]. For 10, 20, 30 with a=0 and b=1 the results are 0, 0.5
        /// and 1. If all values are equal the range is 0 and every result is NaN.
        /// </summary>
        private static IEnumerable<double?> TheMinMax(IEnumerable<double?> list, double a, double b)
        {
            var tList = from x in list select x;
            double? min = tList.Min();
            double? max = tList.Max();
            double? range = max - min;
            // As in TheAverVar, a null element throws when the lazy result is enumerated, because
            // x.Value is read directly.
            return tList.Select(x => (((x.Value - min) * (b - a)) / range) + a);
        }


        /// <summary>
        /// 获取经过将所有指标公式解析运算后的结果
        /// </summary>
        /// <param name="indicators"></param>
        /// <returns></returns>
        public static List<DateTime> GetSourceByIndicator(List<MacroIndicator> indicators, MacroDataType treeType)
        {
            // FormulaHelper runs every indicator's formula. A null result gives an empty list,
            // otherwise MergeIndicatorValueDate reports the merged dates through its out
            // parameter.
            List<MacroIndicatorValue> result = FormulaHelper.GetDataAfterRunFormula(indicators);
            if (result == null)
            {
                return new List<DateTime>();
            }
            List<DateTime> containDateList;
            IndicatorsValueBLL.MergeIndicatorValueDate(result, out containDateList);
            return containDateList;
        }
        /// <summary>
        /// 返回对两个数字进行制定运算的方法
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static FuncCalculateTwoNum GetCalculateDelegateByType(CalculateType type)
        {
            // Only this overload offers Persentage, and only the constant overload below offers
            // Power. Unmatched types give null.
            FuncCalculateTwoNum res = null;
            switch (type)
            {
                case CalculateType.Addition:
                    res = Addition;

                    break;
                case CalculateType.Subtraction:
                    res = Subtraction;
                    break;
                case CalculateType.Multiplication:
                    res = Multiplication;
                    break;
                case CalculateType.Division:
                    res = Division;
                    break;
                case CalculateType.Persentage:
                    res = Persentage;
                    break;
                default:
                    break;
            }
            return res;
        }
        /// <summary>
        /// 返回对两个数字进行指定常数运算的方法
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static FuncCalculateTwoNum GetCalculateDelegateByType(CalculateWithConstType type)
        {
            FuncCalculateTwoNum res = null;
            switch (type)
            {
                case CalculateWithConstType.Addition:
                    res = Addition;
                    break;
                case CalculateWithConstType.Subtraction:
                    res = Subtraction;
                    break;
                case CalculateWithConstType.Multiplication:
                    res = Multiplication;
                    break;
                case CalculateWithConstType.Division:
                    res = Division;
                    break;
                case CalculateWithConstType.Power:
                    res = Power;
                    break;
                default:
                    break;
            }
            return res;
        }

        internal static FuncOperateIndicatorValues GetCalculateDelegateByType(MakeUpSourceType type)
        {
            // Maps each gap-filling strategy to the method that fills one empty entry in a
            // date/value list. Unmatched types give null.
            FuncOperateIndicatorValues res = null;
            switch (type)
            {
                case MakeUpSourceType.Previose:
                    res = Previose;
                    break;
                case MakeUpSourceType.Next:
                    res = Next; 
                    break;
                case MakeUpSourceType.AroundAverage:
                    res = AroundAverage;
                    break;
                default:
                    break;

            }
            return res;
        }


        public static List<KeyValuePair<DateTime, string>> Previose(List<KeyValuePair<DateTime, string>> list)
        {
            // Fills only the first entry whose value is null or empty, copying the value of the
            // entry before it. First throws InvalidOperationException if no entry is empty. If the
            // gap is at index 0 the list is returned unchanged.
            var q = from x in list select x;
            var firstEmptyItem = q.First(x => string.IsNullOrEmpty(x.Value));
            var index = list.IndexOf(firstEmptyItem);
            var isligle = (index - 1) >= 0;
            // Entries are matched by date, so every entry sharing the gap's date receives the
            // copied value. For [(d1,"5"),(d2,""),(d3,"")], d2 becomes "5" and d3 stays empty
            // until a later call.
            return q.Select(x => new KeyValuePair<DateTime, string>(x.Key, x.Key == firstEmptyItem.Key && isligle != false ? list[index - 1].Value : x.Value)).ToList();
        }
        public static List<KeyValuePair<DateTime, string>> Next(List<KeyValuePair<DateTime, string>> list)
        {
            var q = from x in list select x;
            // Despite the variable name, this picks the last empty entry. With no empty entry, the
            // index -1 throws ArgumentOutOfRangeException.
            var firstEmptyItem = q.Where(x => string.IsNullOrEmpty(x.Value)).ToList()[q.Where(x => string.IsNullOrEmpty(x.Value)).ToList().Count - 1];
            var index = list.IndexOf(firstEmptyItem);
            var isInMiddle = (index + 1) < list.Count;
            // The gap takes the value of the entry after it. A gap in the final position is left
            // as it is.
            return q.Select(x => new KeyValuePair<DateTime, string>(x.Key, x.Key == firstEmptyItem.Key && isInMiddle != false ? list[index + 1].Value : x.Value)).ToList();
        }
        public static List<KeyValuePair<DateTime, string>> AroundAverage(List<KeyValuePair<DateTime, string>> list)
        {
            List<KeyValuePair<DateTime, string>> resList = new List<KeyValuePair<DateTime, string>>();
            var q = from x in list select x;
            var emptyItemList = q.Where(x => string.IsNullOrEmpty(x.Value)).ToList();
            var firstEmptyItem = emptyItemList[0];
            var index = list.IndexOf(firstEmptyItem);
            // The gap is filled only when it has neighbours on both sides. emptyItemList[0] throws
            // if the list has no empty entry.
            var isInMiddle = (index + 1) < list.Count && (index - 1) >= 0;
            var next = isInMiddle ? list[index + 1].Value : null;
            // An empty neighbour counts as 0 and a non-numeric one makes double.Parse throw
            // FormatException. For "4", "", "8" the gap becomes "6", but for "4", "", "" it
            // becomes "2".
            var next1 = string.IsNullOrEmpty(next) ? 0 : double.Parse(list[index + 1].Value);
            var last = isInMiddle ? list[index - 1].Value : null;
            var last1 = string.IsNullOrEmpty(last) ? 0 : double.Parse(list[index - 1].Value);
            foreach (var item in list)
            {
                // The average is written back with the current culture's ToString, the same
                // culture double.Parse read the neighbours with.
                KeyValuePair<DateTime, string> kvp = new KeyValuePair<DateTime, string>(item.Key, item.Key == firstEmptyItem.Key && isInMiddle != false ? ((next1 + last1) / 2).ToString() : item.Value);
                resList.Add(kvp);
            }
            return resList;
        }

        #region 加减乘除
        public static double? Addition(double? x, double? y)
        {
            double? a = x;
            double? b = y;
            // Any null operand makes the result null. This null propagation is shared by every
            // operation in this region.
            if (a.HasValue && b.HasValue)
            {
                return a.Value + b.Value;
            }
            return null;

        }
        public static double? Subtraction(double? x, double? y)
        {
            double? a = x;
            double? b = y;
            if (a.HasValue && b.HasValue)
            {
                return a.Value - b.Value;
            }
            return null;
        }
        public static double? Multiplication(double? x, double? y)
        {
            double? a = x;
            double? b = y;
            if (a.HasValue && b.HasValue)
            {
                return a.Value * b.Value;
            }
            return null;
        }
        public static double? Division(double? x, double? y)
        {
            double? a = x;
            double? b = y;
            if (a.HasValue && b.HasValue)
            {
                // Double division does not throw on a zero divisor: 1/0 gives Infinity and 0/0
                // gives NaN.
                return a.Value / b.Value;
            }
            return null;
        }
        /// <summary>
        /// 百分比
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static double? Persentage(double? x, double? y)
        {
            double? a = x;
            double? b = y;
            // Gives x divided by y, times 100. For x=1 and y=4 the result is 25, and a null
            // operand gives null.
            double? z = a.HasValue && b.HasValue ? a.Value / b.Value : default(double?);
            if (z != null)
            {
                return z * 100;
            }
            return null;
        }
        /// <summary>
        /// x的y次方
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static double? Power(double? x, double? y)
        {
            if (x != null && y != null)
            {
                // Math.Pow follows IEEE rules, so for example a negative base with a fractional
                // exponent gives NaN rather than throwing.
                return Math.Pow(x.Value, y.Value);
            }
            return null;
        }
        #endregion
        /// <summary>
        /// 累计求和
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="now"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public static double? GetAddupValue(DateTime begin, DateTime now, IEnumerable<KeyValuePair<DateTime, double?>> list)
        {
            var q = from x in list select x;
            // Both bounds are inclusive. An empty window sums to 0, and a null value inside the
            // window throws InvalidOperationException through x.Value.Value.
            return q.Where(x => x.Key >= begin && x.Key <= now).Sum(x => x.Value.Value);
        }
        #region 获取加工数据的后期计算方法指定
        /// <summary>
        /// 获取加工数据的后期计算方法指定
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static DateTime GetNextDateByDay(DateTime date)
        {
            // DicGetNextFunc holds steps for seven frequencies only. HalfYearUpdate, Unknow and
            // UnRegular have none, so AddUp throws KeyNotFoundException for them.
            return date.AddDays(1);
        }
        /// <summary>
        /// 获取加工数据的后期计算方法指定
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static DateTime GetNextDateByWeek(DateTime date)
        {
            return date.AddDays(7);
        }
        /// <summary>
        /// 获取加工数据的后期计算方法指定
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static DateTime GetNextDateByTenDays(DateTime date)
        {
            // Adds ten days, then shifts so the new day keeps the old day's last digit. 2024-01-10
            // gives 2024-01-20 directly. 2024-01-30 first reaches 2024-02-09, and minusD is 9 - 0,
            // so the result is 2024-01-31.
            int extraDay = date.Day % 10;
            var tmpDate = date.AddDays(10);
            int minusD = tmpDate.Day % 10 - extraDay;
            tmpDate = tmpDate.AddDays(-minusD);
            return tmpDate;
        }
        /// <summary>
        /// 获取加工数据的后期计算方法指定
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static DateTime GetNextDateByMonth(DateTime date)
        {
            // Returns the last day of the following month whatever the input day is. For
            // 2024-01-31, 2024-01-01 plus two months minus one day is 2024-02-29.
            return new DateTime(date.Year, date.Month, 1).AddMonths(2).AddDays(-1);
        }
        /// <summary>
        /// 获取加工数据的后期计算方法指定
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static DateTime GetNextDateBySeason(DateTime date)
        {
            // Gives the last day of the month three months later. For 2024-03-31, 2024-03-01 plus
            // four months is 2024-07-01, minus one day is 2024-06-30.
            return new DateTime(date.Year, date.Month, 1).AddMonths(4).AddDays(-1);
        }
        /// <summary>
        /// 获取加工数据的后期计算方法指定
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static DateTime GetNextDateByYear(DateTime date)
        {
            // Gives the last day of the same month a year later. For 2024-12-31, 2024-12-01 plus
            // 13 months minus one day is 2025-12-31.
            return new DateTime(date.Year, date.Month, 1).AddMonths(13).AddDays(-1);
        }
        /// <summary>
        /// 获取加工数据的后期计算方法指定
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        private static DateTime GetNextDateByHalfMonthUpdate(DateTime date)
        {
            // Half-month steps are a flat fifteen days and do not align to the 1st or 16th.
            return date.AddDays(15);
        }
        #endregion
        /// <summary>
        /// 累计转化相关数据
        /// </summary>
        /// <param name="oldValue">数值集合</param>
        /// <returns>数值结果集合</returns>
        public static MacroIndicatorValue AddUp(MacroIndicatorValue oldValue)
        {
            // The step comes from DicGetNextFunc, so a frequency without an entry there throws
            // KeyNotFoundException before any work is done.
            FuncGetNewDateFromOld func = DicGetNextFunc[oldValue.Indicator.CurrFrequency];
            var ds = FormulaLibary.GetNumValuesDic(oldValue.SeriesValues);
            SortedList<DateTime, string> seriesValueList = new SortedList<DateTime, string>(ds.Count + 10);
            var first = from x in ds select x;
            // time and last are the first and last keys in ds's enumeration order, so ds must
            // enumerate oldest to newest for the loop to move forward. An empty ds makes First
            // throw.
            var time = first.First().Key;
            var tmpTime = from x in ds select x;
            var last = tmpTime.Last().Key;
            // The first date is written as it is; the time then advances before each further entry,
            // and the last entry is the first step at or past the last date.
            seriesValueList.Add(time, ds[time].HasValue ? ds[time].Value.ToString("F6") : string.Empty);
            while (time < last)
            {
                time = func(time);
                double? PreValue;
                // Any step date with no value in ds is kept as an empty string. Dates in ds that
                // fall between steps are dropped, and values are written with six decimals (F6).
                if (ds.TryGetValue(time, out PreValue) && PreValue != null)
                {
                    seriesValueList.Add(time, PreValue.Value.ToString("F6"));
                    continue;
                }
                seriesValueList.Add(time, string.Empty);
            }
            // The SortedList leaves the series in ascending date order. The indicator passed in is
            // changed in place and returned.
            oldValue.SeriesValues = (from x in seriesValueList select x).ToList();
            return oldValue;
        }
        /// <summary>
        /// 获取带空值的表格数据
        /// </summary>
        /// <param name="macroIndicatorValueList">带填充空值的macroindicatorvalue列表</param>
        /// <param name="valueGridDataSource">没有空值的valueGridView DataSource</param>
        /// <returns></returns>
        public static DataTable GetGridDataWithEmptyValue(List<MacroIndicatorValue> macroIndicatorValueList, DataTable valueGridDataSource)
        {
            bool isWeeklyUpDate = false;
            DataFrequency minDataFrequency = DataFrequency.Unknow;
            foreach (MacroIndicatorValue item in macroIndicatorValueList)
            {
                // Keeps the frequency with the lowest CompareDateFrequency rank. The search starts
                // from Unknow, so it stays Unknow unless some indicator ranks lower, and every
                // frequency must be a key of that table.
                if (ConstValues.CompareDateFrequency[item.Indicator.CurrFrequency] < ConstValues.CompareDateFrequency[minDataFrequency])
                {
                    minDataFrequency = item.Indicator.CurrFrequency;
                }
            }
            if (minDataFrequency == DataFrequency.WeeklyUpdate)
            {
                isWeeklyUpDate = true;
            }
            // FrequencyMinusUp supplies the backward step. The loop below walks from the newest
            // date down to the oldest, so the step must return an earlier date each time.
            FuncGetNewDateFromOld func = ConstValues.FrequencyMinusUp[minDataFrequency];
            Dictionary<DateTime, int> dates = new Dictionary<DateTime, int>();
            for (int i = 0; i < valueGridDataSource.Rows.Count; i++)
            {
                DateTime dateTime = new DateTime();
                // First-column text shorter than 5 characters is read as a year and becomes
                // December 31. Text shorter than 8 is read as a month and moved to its last day,
                // so "2024-03" becomes 2024-03-31. Longer text is parsed as a full date.
                if (valueGridDataSource.Rows[i][0].ToString().Length < 5)
                {
                    string strDate = valueGridDataSource.Rows[i][0] + "-12-31";
                    dateTime = Convert.ToDateTime(strDate);
                }
                else
                {
                    dateTime = Convert.ToDateTime(valueGridDataSource.Rows[i][0]);
                    if (valueGridDataSource.Rows[i][0].ToString().Length < 8)
                    {
                        dateTime = dateTime.AddMonths(1).AddDays(-1);
                    }
                }
                // Each normalised date maps to its row index. If two rows share a date, the later
                // row wins.
                dates[dateTime] = i;
            }
            //从大到小遍历
            DateTime leftTime = (from x in dates.Keys select x).Min();
            DateTime curTime = (from x in dates.Keys select x).Max();
            // Clone copies only the column layout. Rows are added newest first, whatever order the
            // source table had.
            DataTable valueDataSource = valueGridDataSource.Clone();
            while (curTime >= leftTime)
            {
                DataRow valueRow = valueDataSource.NewRow();
                for (int i = 0; i < valueGridDataSource.Columns.Count; i++)
                {
                    valueRow[i] = valueGridDataSource.Rows[dates[curTime]][i];
                }
                valueDataSource.Rows.Add(valueRow);
                if (isWeeklyUpDate)
                {
                    curTime = DateTimeHelper.GetLastWeeklyDate(curTime, dates);
                }
                else
                {
                    curTime = func(curTime);
                }
                // Stops once the step goes below the oldest date, so no filler row is added beyond
                // the earliest real row.
                if (curTime < leftTime)
                {
                    break;
                }
                // This inner loop exits only when a stepped date matches a real row's date. The
                // step function therefore has to land on existing dates and not skip over them.
                while (!(from x in dates.Keys select x).ToList().Contains(curTime))
                {
                    DataRow valueRow2 = valueDataSource.NewRow();
                    // A filler row carries only its date, formatted for the finest frequency, with
                    // DBNull in every other column.
                    valueRow2[0] = curTime.ToString(ConstValues.DateFrequencyFormat[minDataFrequency]);
                    for (int i = 1; i < valueGridDataSource.Columns.Count; i++)
                    {
                        valueRow2[i] = DBNull.Value;
                    }
                    valueDataSource.Rows.Add(valueRow2);
                    if (isWeeklyUpDate)
                    {
                        curTime = DateTimeHelper.GetLastWeeklyDate(curTime, dates);
                    }
                    else
                    {
                        curTime = func(curTime);
                    }
                }
            }
            return valueDataSource;
        }
        public static List<MacroIndicatorValue> GetMacroIndicatorValueListWithEmptyValue(List<MacroIndicatorValue> macroIndicatorValueList)
        {
            // Each indicator's SeriesValues is replaced in place, and the same list object is
            // returned.
            foreach (MacroIndicatorValue macroValue in macroIndicatorValueList)
            {
                bool isWeeklyUpDate = false;
                if (macroValue.Indicator.CurrFrequency == DataFrequency.WeeklyUpdate)
                {
                    isWeeklyUpDate = true;
                }
                FuncGetNewDateFromOld func = ConstValues.FrequencyMinusUp[macroValue.Indicator.CurrFrequency];
                List<KeyValuePair<DateTime, string>> newList = new List<KeyValuePair<DateTime, string>>();
                var time = from x in macroValue.SeriesValues select x;
                // keysList is taken before any reversal. It only serves Contains lookups, so its
                // order does not matter.
                List<DateTime> keysList = time.Select(x => x.Key).ToList();
                // Only the first two dates are compared to decide the order. An ascending series
                // is reversed so the walk below runs newest to oldest.
                if (macroValue.SeriesValues.Count > 1 && macroValue.SeriesValues[0].Key < macroValue.SeriesValues[1].Key)
                    macroValue.SeriesValues.Reverse();
                for (int i = 0; i < macroValue.SeriesValues.Count; i++)
                {
                    // Entries with an empty value are not copied, and no gap filling starts from
                    // them.
                    if (!string.IsNullOrEmpty(macroValue.SeriesValues[i].Value))
                    {
                        newList.Add(macroValue.SeriesValues[i]);
                        if (i == macroValue.SeriesValues.Count - 1)
                            break;
                        DateTime date;
                        if (isWeeklyUpDate)
                        {
                            date = DateTimeHelper.GetLastWeeklyDate(macroValue.SeriesValues[i].Key, keysList);
                        }
                        else
                            date = func(macroValue.SeriesValues[i].Key);
                        // Steps back from each non-empty date, adding empty entries until a date
                        // that exists in the series is reached. The step must eventually land on
                        // one of the series' dates.
                        while (!keysList.Contains(date))
                        {

                            newList.Add(new KeyValuePair<DateTime, string>(date, string.Empty));
                            if (isWeeklyUpDate)
                            {
                                date = DateTimeHelper.GetLastWeeklyDate(date, keysList);
                            }
                            else
                                date = func(date);

                        }

                    }
                }
                macroValue.SeriesValues = newList;
            }
            return macroIndicatorValueList;

        }
        /// <summary>
        /// 组合指标需要延长系列推算，延长时间段以最长的IndicatorValueInfo为准，周开始以周开始日为准，月以1号为准，天则为前后相同天数
        /// </summary>
        /// <param name="selectedIndicators"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        public static void GetTimeSpan(List<MacroIndicator> selectedIndicators, out DateTime start, out DateTime end)
        {
            // An empty list throws at index 0. A date string that is not 4, 7 or 10 characters
            // long becomes an empty string in GetSpecificTime, and Convert.ToDateTime then throws
            // FormatException.
            string start1 = GetSpecificTime(selectedIndicators[0].StartDate);
            string end1 = GetSpecificTime(selectedIndicators[0].EndDate);
            start = Convert.ToDateTime(start1);
            end = Convert.ToDateTime(end1);
            foreach (MacroIndicator info in selectedIndicators)
            {
                string tstart = GetSpecificTime(info.StartDate);
                string tend = GetSpecificTime(info.EndDate);
                DateTime t_start = Convert.ToDateTime(tstart);
                DateTime t_end = Convert.ToDateTime(tend);
                // Keeps the earliest start and the latest end. A year-only start such as "2020" is
                // normalised to 2020-12-31, not January 1.
                if (t_start < start)
                {
                    start = t_start;
                }
                if (t_end > end)
                {
                    end = t_end;
                }
            }

        }
        /// <summary>
        /// 组合指标需要延长系列推算，延长时间段以最长的IndicatorValueInfo为准，周开始以周开始日为准，月以1号为准，天则为前后相同天数
        /// </summary>
        /// <param name="selectedIndicators"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        public static void GetTimeSpan(List<MacroIndicator> selectedIndicators, out string startDate, out string endDate)
        {
            // The first indicator's StartDate decides the format for all of them. Fewer than 5
            // characters means plain years, compared as integers, so "2019" and "2023" give "2019"
            // and "2023".
            if (selectedIndicators[0].StartDate.Length < 5)
            {
                //年份
                int start3 = Convert.ToInt32(selectedIndicators[0].StartDate);
                int end3 = Convert.ToInt32(selectedIndicators[0].EndDate);
                foreach (MacroIndicator info in selectedIndicators)
                {
                    int tStart = Convert.ToInt32(info.StartDate);
                    int tEnd = Convert.ToInt32(info.EndDate);
                    if (tStart < start3)
                    {
                        start3 = tStart;
                    }
                    if (tEnd > end3)
                    {
                        end3 = tEnd;
                    }
                }
                startDate = start3.ToString();
                endDate = end3.ToString();
                return;
            }
            DateTime start = Convert.ToDateTime(selectedIndicators[0].StartDate);
            DateTime end = Convert.ToDateTime(selectedIndicators[0].EndDate);
            foreach (MacroIndicator info in selectedIndicators)
            {
                DateTime t_start = Convert.ToDateTime(info.StartDate);
                DateTime t_end = Convert.ToDateTime(info.EndDate);
                if (t_start < start)
                {
                    start = t_start;
                }
                if (t_end > end)
                {
                    end = t_end;
                }
            }
            string format = "yyyy-MM-dd";
            // The output keeps the first indicator's granularity. A StartDate such as "2024-03" is
            // parsed as 2024-03-01 and written back as "2024-03".
            if (selectedIndicators[0].StartDate.Length < 8)
            {
                format = "yyyy-MM";
            }
            startDate = start.ToString(format);
            endDate = end.ToString(format);
        }
        /// <summary>
        /// 获取当前频度对应的格式
        /// </summary>
        /// <param name="currFrequency">当前频度</param>
        /// <returns></returns>
        public static string GetDateFormatByFrequency(DataFrequency currFrequency)
        {
            // Gives the same strings as DicDataFrequencyDateFormateStr for the frequencies that
            // dictionary lists. Any other value falls back to yyyy-MM-dd.
            string targetFormat = "yyyy-MM-dd";
            switch (currFrequency)
            {
                case DataFrequency.YearUpdate:
                    targetFormat = "yyyy";
                    break;
                case DataFrequency.MonthlyUpdate:
                case DataFrequency.SeasonUpdate:
                case DataFrequency.HalfYearUpdate:
                    targetFormat = "yyyy-MM";
                    break;
                default:
                    break;
            }
            return targetFormat;
        }
        /// <summary>
        ///  1. 年的格式为 yyyy 转化为 yyyy-12-31格式
        ///  2. 月的格式为 yyyy-MM 转化为该月最后一天的yyyy-MM-dd格式
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        private static string GetSpecificTime(string date)
        {
            // Lengths other than 4, 7 or 10 return an empty string rather than throwing.
            string res = string.Empty;
            switch (date.Length)
            {
                case 4:
                    res = date + "-12-31";
                    break;
                case 7:
                    // Relies on Convert.ToDateTime reading "yyyy-MM" as that month's first day.
                    // One month forward and one day back then gives the month end, so "2024-02"
                    // becomes "2024-02-29".
                    DateTime month = Convert.ToDateTime(date);
                    month = month.AddMonths(1).AddDays(-1);
                    res = month.ToString("yyyy-MM-dd");
                    break;
                case 10:
                    res = date;
                    break;
                default:
                    break;
            }
            return res;
        }
        /// <summary>
        /// dataTable数据颠倒顺序
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static DataTable ReverseDataTable(DataTable dt)
        {
            // A null or empty table comes back as the same instance. Only a non-empty one is
            // replaced by a new table.
            if (dt == null || dt.Rows.Count == 0)
            {
                return dt;
            }
            //克隆表结构
            DataTable dtTemp = dt.Clone();
            //从最后一行开始加到新表中
            for (int i = dt.Rows.Count - 1; i > -1; i--)
            {
                DataRow dr = dtTemp.NewRow();
                //附值
                dr.ItemArray = dt.Rows[i].ItemArray;
                dtTemp.Rows.Add(dr);
            }

            // AcceptChanges marks the copied rows as unchanged, so the new table reports no
            // pending edits.
            dtTemp.AcceptChanges();
            //清空老数据
            dt.Clear();
            // The input table is cleared and disposed, so after this call the caller must use only
            // the returned table.
            dt.Dispose();
            return dtTemp;
        }
    }
}

/*
 * Converts the numeric series of a MacroIndicatorValue to another frequency and writes the result
 * back into its SeriesValues as date/string pairs. Downward conversion runs through
 * CommonDownFrequency. It cuts the series into consecutive periods: month rows from
 * GetMonthDrationList for year, half-year and season, calendar months, or Monday-to-Sunday weeks.
 * Each period goes to a group action picked by the requested action from DicDownFrequencyAction or
 * DicDownFrequencyActionForWeek. The group actions reduce a period to one dated string, or to
 * running totals. Year, Season and HalfYear check their month and N arguments before calling it,
 * Annual fixes the end month at 12, and the other Season overload instead spreads each value over
 * quarter-end dates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalroVo.Entity;
using ZalroVo.Model.Enum;
using ZalroVo.Model.Constant;

namespace ZalroVo.Utility
{
    public partial class FormulaLibary
    {
        #region "functions"

        /// <summary>
        /// 年，半年，季降频公共方法
        /// </summary>
        public static MacroIndicatorValue CommonDownFrequency(MacroIndicatorValue originalValue,
            OptionFrequency aimFrequency, DownFrequencyAction downFrequencyAim,
            int firstEndNum, bool isJustWholeYear,bool isUseUncompletePeriod,int observeValue)
        {
            // Output pairs in period order; the do-while loops below stop once the date of the
            // last entry reaches lastTime, so each pass must add at least one entry.
            List<KeyValuePair<DateTime, String>> keyValuePairList =
               new List<KeyValuePair<DateTime, string>>();
            bool isUncompletePeriod = false;
            int demarcationRow = 0;
            DateTime dateFooler = DateTime.MinValue;
            DateTime dateCeiling = DateTime.MinValue;
            // GetNumValuesList must yield at least one entry: the next line indexes the last one
            // outside any try block and throws on an empty list.
            List<KeyValuePair<DateTime, double?>> historyList =
                GetNumValuesList(originalValue.SeriesValues);
            // lastTime is the date the loops must reach; it may be pushed forward below so that an
            // unfinished final period is still emitted.
            DateTime lastTime = historyList[historyList.Count - 1].Key;
            var groupActionOperator = DicDownFrequencyAction[downFrequencyAim];

            switch (aimFrequency)
            {
                case OptionFrequency.Annual:
                case OptionFrequency.Year:
                case OptionFrequency.HalfYear:
                case OptionFrequency.Season:
                    // Each row of monthDrationList is one target period as a list of months;
                    // rightRowIndex picks the row holding the month of the first data point, so
                    // the walk starts with the period that contains it.
                    var monthDrationList = GetMonthDrationList(aimFrequency, firstEndNum);
                    int aimFrequencyMonthsCount = DicFrequencyMonthListCount[aimFrequency];
                    var firstDataMonth=historyList.Select(x => x.Key.Month).ToList()[0];
                    var rightRowIndex = monthDrationList.FindIndex(x => x.Contains(firstDataMonth));
                    // The row containing firstEndNum fixes circleEndMonth, the last month of that
                    // row, where a full cycle ends.
                    var firstYearRow = monthDrationList.FindIndex(x => x.Contains(firstEndNum));
                    var circleEndMonth =monthDrationList[firstYearRow][monthDrationList[firstYearRow].Count-1];
                   
                    // Example: circleEndMonth 3 with the last point in May 2020 gives endYear 2021
                    // and lastTime 31 March 2021; a last point in January 2020 gives 31 March
                    // 2020.
                    if (isUseUncompletePeriod && lastTime.Month != circleEndMonth)
                    {
                        isUncompletePeriod = true;
                        int endYear = lastTime.Month < circleEndMonth ? lastTime.Year : lastTime.Year + 1;
                        lastTime = new DateTime(endYear, circleEndMonth, 1).AddMonths(1).AddDays(-1);
                    }
                    try
                    {
                        // Each pass takes the points not yet consumed (demarcationRow counts
                        // consumed points) and builds the current row's period around the year of
                        // the first remaining point.
                        do
                        {
                            var origHistory = historyList.Skip(demarcationRow);
                            var history = origHistory.ToList();
                            var monthFirst = history[0];
                            int startMonth = monthDrationList[rightRowIndex][0];
                            int endMonth = monthDrationList[rightRowIndex][monthDrationList[rightRowIndex].Count - 1];
                            // A row whose start month is greater than its end month spans the year
                            // end. Example with a row from 11 to 1: a first point in November 2019
                            // gives 1 Nov 2019 to 31 Jan 2020, and one in January 2020 takes the
                            // else branch and gives the same range.
                            if (startMonth > endMonth)
                            {
                                if (monthFirst.Key.Month > endMonth)
                                {
                                    dateFooler = new DateTime(monthFirst.Key.Year, startMonth, 1);
                                    dateCeiling = new DateTime(monthFirst.Key.Year + 1, endMonth, 1).AddMonths(1).AddDays(-1);
                                }
                                else
                                {
                                    dateFooler = new DateTime(monthFirst.Key.Year - 1, startMonth, 1);
                                    dateCeiling = (new DateTime(monthFirst.Key.Year, endMonth, 1)).AddMonths(1).AddDays(-1);
                                }

                            }
                            else
                            {
                                // Otherwise the period lies inside the first point's year, from
                                // the first day of startMonth to the last day of endMonth.
                                dateFooler = new DateTime(monthFirst.Key.Year, startMonth, 1);
                                dateCeiling = (new DateTime(monthFirst.Key.Year, endMonth, 1)).AddMonths(1).AddDays(-1);
                            }

                            // demarcationRow later advances by the count taken here, which
                            // consumes exactly these points only when the series is in ascending
                            // date order.
                            var query = from x in history where (x.Key >= dateFooler && x.Key <= dateCeiling) select x;
                            List<KeyValuePair<DateTime, double?>> smallGroup = query.ToList();
                            if (smallGroup.Count > 0)
                            {
                                //年份等于dateCeiling.Year
                                var newGroup = groupActionOperator(smallGroup, dateCeiling.Year, dateCeiling.Month, observeValue);
                                keyValuePairList.AddRange(newGroup);
                            }
                            else
                            {
                                // A period without data still gets a blank entry at its last day
                                // and consumes nothing, so the next pass tries the next row
                                // against the same first remaining point.
                                var content = new KeyValuePair<DateTime, string>(dateCeiling, string.Empty);
                                keyValuePairList.Add(content);
                            }
                            // Adding aimFrequencyMonthsCount before the modulo does not change the
                            // result; the index steps to the next row and wraps to 0. Example with
                            // a count of 4: 3 becomes (3+1+4)%4 = 0.
                            rightRowIndex = (rightRowIndex + 1 + aimFrequencyMonthsCount) % aimFrequencyMonthsCount;
                            demarcationRow += smallGroup.Count;
                        }
                        while (keyValuePairList[keyValuePairList.Count - 1].Key < lastTime);                        
                    }
                    catch (Exception ex)
                    {
                        // Any exception in the loop is logged and ends it, keeping entries built
                        // so far; this includes history[0] throwing when all points are used
                        // before lastTime is reached.
                        Logger.Write(ex);
                    }
                    break;
                case OptionFrequency.Month:
                    // Last day of the last point's month, used only to test and extend lastTime;
                    // the loop overwrites dateCeiling.
                    dateCeiling = new DateTime(lastTime.Year, lastTime.Month, 1).AddMonths(1).AddDays(-1);
                    int daysInLastMonth = dateCeiling.Day;
                    // Example: last point 15 Feb 2021 with unfinished periods allowed moves
                    // lastTime to 28 Feb 2021.
                    if (isUseUncompletePeriod && lastTime.Day != daysInLastMonth)
                    {
                        isUncompletePeriod = true;
                        lastTime = dateCeiling;
                    }
                    // Each pass groups the remaining points in the calendar month of the first
                    // remaining point; there is no try block here, so an exception leaves the
                    // method.
                    do
                    {
                        IEnumerable<KeyValuePair<DateTime, double?>> origHistory = historyList.Skip(demarcationRow);
                        List<KeyValuePair<DateTime, double?>> history = origHistory.ToList();
                        KeyValuePair<DateTime, double?> monthFirst = history[0];
                        dateFooler = new DateTime(monthFirst.Key.Year, monthFirst.Key.Month, 1);
                        dateCeiling = (dateFooler.AddMonths(1)).AddDays(-1);

                        var query = from x in history where (x.Key >= dateFooler && x.Key <= dateCeiling) select x;
                        List<KeyValuePair<DateTime, double?>> smallGroup = query.ToList();
                        if (smallGroup.Count > 0)
                        {
                            var newGroup = groupActionOperator(smallGroup, dateCeiling.Year, dateCeiling.Month, observeValue);
                            keyValuePairList.AddRange(newGroup);
                        }
                        else
                        {
                            // A month with no point falling in its range gets a blank entry at its
                            // last day.
                            var content = new KeyValuePair<DateTime, string>(dateCeiling, string.Empty);
                            keyValuePairList.Add(content);
                        }
                        demarcationRow += smallGroup.Count;
                    }
                    while (keyValuePairList[keyValuePairList.Count - 1].Key < lastTime);
                    break;
                case OptionFrequency.Week:
                    // Weekly actions come from a separate table and receive only the points and
                    // the N value, not a year and month.
                    var groupActionForWeekOperator = DicDownFrequencyActionForWeek[downFrequencyAim];
                    // Steps back to the Monday of the first point's week: DayOfWeek counts Sunday
                    // as 0, so (d+6)%7 is 6 for Sunday and 0 for Monday.
                    DateTime firstWeekDate = historyList[0].Key.AddDays(-(((int)historyList[0].Key.DayOfWeek + 6) % 7));
                    // lastTime moves forward to a Sunday regardless of isUseUncompletePeriod:
                    // Saturday moves 1 day, Monday 6, and a Sunday a full 7 days to the next
                    // Sunday.
                    lastTime=lastTime.AddDays(7-(int)lastTime.DayOfWeek);
                    List<DateTime> timeList = new List<DateTime>();
                    for(;firstWeekDate<=lastTime;firstWeekDate=firstWeekDate.AddDays(1))
                    {
                        // Each week is represented by its Friday. Every Friday from the Monday of the
                        // first data date's week up to the extended lastTime gets a slot.
                        if(firstWeekDate.DayOfWeek==DayOfWeek.Friday)
                        {
                            timeList.Add(firstWeekDate);
                        }

                    }
                    foreach(var aDate in timeList)
                    {
                        // Each Friday stands for the inclusive window from its Monday, 4 days
                        // before, to its Sunday, 2 days after.
                        TimeDuration duration = new TimeDuration(aDate.AddDays(-4), aDate.AddDays(2));
                        List<KeyValuePair<DateTime, double?>> newListKeyValue = new List<KeyValuePair<DateTime, double?>>();
                        // The whole series is scanned for every week, so this branch does not
                        // depend on order or on demarcationRow.
                        foreach(var kv in historyList)
                        {
                            if(kv.Key>=duration.BeginTime && kv.Key<=duration.EndTime)
                            {
                                newListKeyValue.Add(kv);
                            }
                        }
                        // Weeks with no points add nothing, unlike the month-based branches, which
                        // add a blank entry.
                        if (newListKeyValue.Count > 0)
                        {

                            var newGroup = groupActionForWeekOperator(newListKeyValue, observeValue);
                            keyValuePairList.AddRange(newGroup);
                        }
                    }

                    break;
                // Other frequencies add nothing, so the series assigned below is empty.
                default:
                    break;
            }
            try
            {
                // The input object is changed in place and also returned.
                originalValue.SeriesValues = keyValuePairList;
            }
            catch (Exception ex)
            {
                Logger.Write(ex);
            }
            return originalValue;
        }

        #region "group"

        /// <summary>
        /// 平均值
        /// </summary>
        private static List<KeyValuePair<DateTime, String>> GroupActionAverageValue(
            IEnumerable<KeyValuePair<DateTime, double?>> group, int year,
            int month, int theNRecord)
        {
            // Average over double? skips nulls and gives null when no value is present; a null
            // nullable prints as an empty string.
            List<KeyValuePair<DateTime, String>> newList = new List<KeyValuePair<DateTime, string>>(1);
            var arySum = from x in @group select x.Value;
            var sum = arySum.Average();
            // Each single-result action dates its entry with CreateLastDateByYearMonth for the
            // year and month passed in, which CommonDownFrequency takes from the period's last
            // day.
            var lastDay = UtilityDataHelp.CreateLastDateByYearMonth(year, month);
            var result = new KeyValuePair<DateTime, String>(lastDay, sum.ToString());
            newList.Add(result);
            return newList;
        }

        /// <summary>
        /// 一组中的第一个数据
        /// </summary>
        private static List<KeyValuePair<DateTime, String>> GroupActionFirstRecord(
            List<KeyValuePair<DateTime, double?>> group, int year, int month, int theNRecord)
        {
            List<KeyValuePair<DateTime, String>> newList = new List<KeyValuePair<DateTime, string>>(1);            
            // First() throws on an empty list; CommonDownFrequency calls the actions only for
            // non-empty groups. A null value gives an empty string.
            var sumValue = group.First().Value;
            var lastDay = UtilityDataHelp.CreateLastDateByYearMonth(year, month);
            var result = new KeyValuePair<DateTime, String>(lastDay, sumValue.ToString());
            newList.Add(result);
            return newList;
        }

        /// <summary>
        /// 一组中的最后一个数据
        /// </summary>
        private static List<KeyValuePair<DateTime, String>> GroupActionLastRecord(
            List<KeyValuePair<DateTime, double?>> group, int year, int month, int theNRecord)
        {
            List<KeyValuePair<DateTime, String>> newList = new List<KeyValuePair<DateTime, string>>(1);
            // Takes the last value in list order, which is the latest one only for a sorted
            // series.
            var sumValue = group.Last().Value;
            var lastDay = UtilityDataHelp.CreateLastDateByYearMonth(year, month);
            var result = new KeyValuePair<DateTime, String>(lastDay, sumValue.ToString());
            newList.Add(result);
            return newList;
        }

        /// <summary>
        /// 最大值
        /// </summary>
        private static List<KeyValuePair<DateTime, String>> GroupActionMaxValue(
            List<KeyValuePair<DateTime, double?>> group, int year, int month, int theNRecord)
        {
            List<KeyValuePair<DateTime, String>> newList = new List<KeyValuePair<DateTime, string>>(1);
            // Max over double? ignores nulls, so one value in the period is enough; if every value
            // is null the entry is blank.
            double? maxValue = group.Select(x => x.Value).Max();
            var lastDay = UtilityDataHelp.CreateLastDateByYearMonth(year, month);
            var result = new KeyValuePair<DateTime, String>(lastDay, maxValue.ToString());
            newList.Add(result);
            return newList;
        }

        /// <summary>
        /// 最小值
        /// </summary>
        private static List<KeyValuePair<DateTime, String>> GroupActionMinValue(
            List<KeyValuePair<DateTime, double?>> group, int year, int month, int theNRecord)
        {
            List<KeyValuePair<DateTime, String>> newList = new List<KeyValuePair<DateTime, string>>(1);
            // Min follows the same null rules as Max.
            double? minValue = group.Select(x => x.Value).Min();            
            var lastDay = UtilityDataHelp.CreateLastDateByYearMonth(year, month);
            var result = new KeyValuePair<DateTime, String>(lastDay, minValue.ToString());
            newList.Add(result);
            return newList;

        }

        /// <summary>
        /// 和
        /// </summary>
        private static List<KeyValuePair<DateTime, String>> GroupActionSumValue(
            List<KeyValuePair<DateTime, double?>> group, int year, int month, int theNRecord)
        {
            // Enumerable.Sum over double? returns 0 rather than null when nothing has a value,
            // which is why the sum below is guarded by Any.
            List<KeyValuePair<DateTime, String>> newList = new List<KeyValuePair<DateTime, string>>(1);
            // Missing values are skipped; a period with no value at all stays empty, as with the
            // average, maximum and minimum.
            double? sumValue = group.Any(x => x.Value.HasValue) ? group.Sum(x => x.Value) : null;
            var lastDay = UtilityDataHelp.CreateLastDateByYearMonth(year, month);
            var result = new KeyValuePair<DateTime, String>(lastDay, sumValue.ToString());
            newList.Add(result);
            return newList;
        }

        /// <summary>
        /// N条指标值处理
        /// </summary>
        private static List<KeyValuePair<DateTime, String>> GroupActionTheNthRecord(
            List<KeyValuePair<DateTime, double?>> group, int year, int month, int theNRecord)
        {
            List<KeyValuePair<DateTime, String>> newList = new List<KeyValuePair<DateTime, string>>(1);
            string theNthRecord = string.Empty;
            // theNRecord counts from 1. Example: N = 3 with five points returns group[2]'s value,
            // and with two points the entry is blank. Year, Season and HalfYear reject N below 1;
            // Annual does not check.
            if (theNRecord <= group.Count)
            {
                theNthRecord = group[theNRecord - 1].Value.ToString();
            }
            var lastDay = UtilityDataHelp.CreateLastDateByYearMonth(year, month);
            var result = new KeyValuePair<DateTime, String>(lastDay, theNthRecord);
            newList.Add(result);
            return newList;
        }

        /// <summary>
        /// 步骤求和
        /// </summary>
        private static List<KeyValuePair<DateTime, String>> GroupActionStepSum(
            List<KeyValuePair<DateTime, double?>> group, int year, int month, int theNRecord)
        {
            // Emits running totals, one per point, keyed by the point's own date rather than a
            // period end. Example: values 1, null, 2 give "1", "1", "3", and a leading null gives
            // a blank first entry.
            int countNum = group.Count;
            List<KeyValuePair<DateTime, String>> aList =
                new List<KeyValuePair<DateTime, string>>(countNum);
            for (int i = 0; i < countNum; i++)
            {
                var query = from x in @group select x;
                // Each prefix is summed again from the start, so the cost grows with the square of
                // the group size.
                var sumValue = query.Take(i + 1).Any(x => x.Value.HasValue) ? query.Take(i + 1).Sum(x => x.Value) : null;
                DateTime firstTime = group[i].Key;
                var onceResult = new KeyValuePair<DateTime, String>(firstTime, sumValue.ToString());
                aList.Add(onceResult);
            }
            return aList;

        }
        #endregion

        /// <summary>
        /// 降低频率——年
        /// </summary>
        public static MacroIndicatorValue Annual(MacroIndicatorValue originalValue, DownFrequencyAction downFrequencyAim,
            bool isUseUncompletePeriod, bool isJustWholeYear,int observeValue)
        {
            // No arguments are checked here and the year always ends in month 12.
            return CommonDownFrequency(originalValue, OptionFrequency.Year, downFrequencyAim, 12,
                isJustWholeYear, isUseUncompletePeriod,observeValue);
        }

        /// <summary>
        /// 降低频率——年
        /// </summary>
        public static MacroIndicatorValue Year(MacroIndicatorValue originalValue, DownFrequencyAction downFrequencyAim,
          bool isUseUncompletePeriod, bool isJustWholeYear, int endMonth,int observeValue)
        {
            // Invalid arguments are logged and ReturnEmptyValue's result is returned without
            // converting.
            if (endMonth > 12 || endMonth < 1)
            {
                Logger.Write("年份结束月份必须在1~12中（1 <=N <=12).");
                return ReturnEmptyValue(originalValue);
            }
            // observeValue is the N of the Nth-record action and must be at least 1 even when
            // another action is chosen.
            if (observeValue < 1)
            {
                Logger.Write("'第N条'必须是整数!");
                return ReturnEmptyValue(originalValue);
            }
            return CommonDownFrequency(originalValue, OptionFrequency.Year, downFrequencyAim, endMonth,
                isJustWholeYear, isUseUncompletePeriod,observeValue);
        }

        /// <summary>
        /// 降低频率—季度
        /// </summary>
        public static MacroIndicatorValue Season(MacroIndicatorValue originalValue,
            DownFrequencyAction downFrequencyAim,
              bool isUseUncompletePeriod, bool isJustWholeYear, int firtSeasonEndMonth,int observeValue)
        {
            // This month becomes firstEndNum in CommonDownFrequency, where the row holding it
            // fixes circleEndMonth.
            if (firtSeasonEndMonth > 12 || firtSeasonEndMonth < 1)
            {
                Logger.Write("The first circle end month not between 1 ~ 12.");
                return ReturnEmptyValue(originalValue);
            }
            if (observeValue < 1)
            {
                Logger.Write("The Nth record must be positive number.");
                return ReturnEmptyValue(originalValue);
            }
            return CommonDownFrequency(originalValue, OptionFrequency.Season, downFrequencyAim, firtSeasonEndMonth,
               isJustWholeYear, isUseUncompletePeriod, observeValue);
        }

        #region "提高频率"
        /// <summary>
        /// 提高频率—季度
        /// </summary>
        public static MacroIndicatorValue Season(MacroIndicatorValue originalValue,
            UpFrequencyAction upFrequencyAim, bool isUseUncompletePeriod,
            bool isJustWholeYear, DataFrequency previousFrequency, int circleEndNo)
        {
            //转换参数:原频率、上升频率的方式、第一圈的截止月份
            List<KeyValuePair<DateTime, string>> newValue =
                new List<KeyValuePair<DateTime, string>>();
            // The source period's length in days sets how many quarters each value spreads over,
            // floor(days/90). Example: 365 gives 4, 180 gives 2, and anything under 90 gives 0, so
            // no entries are produced.
            var demension = FrequencyConstant.DicEachCircleDays[previousFrequency];
            int demensionValue = (int)demension;
            double splitSumCount = Math.Floor((double)demensionValue / 90);
            var originalList = GetNumValuesList(originalValue.SeriesValues);
            foreach (var dataValue in originalList)
            {
                // Copy repeats the value and Partition divides it evenly; Increase and any other
                // action start blank, and Increase sets its value per quarter below. A null value
                // gives a blank string.
                string newSingleValue = string.Empty;
                switch (upFrequencyAim)
                {
                    //模拟提高频率的复制方式
                    case UpFrequencyAction.Copy:
                        {
                            newSingleValue = dataValue.Value.ToString();
                            break;
                        }
                    //模拟提高频率的瓜分方式
                    case UpFrequencyAction.Partition:
                        {
                            newSingleValue = (dataValue.Value / splitSumCount).ToString();
                            break;
                        }
                    default:
                        break;
                }
                int interval = 0;
                //复制or瓜分，瓜分比较特殊
                for (int i = 0; i < splitSumCount; i++)
                {
                    // With two quarters per value, a June point uses an interval of 6 and any
                    // other point 12; with any other count the interval is 12.
                    if ((int)splitSumCount == 2)
                    {
                        if (dataValue.Key.Month == 6)
                        {
                            interval = 6;
                        }
                        else
                        {
                            interval = 12;
                        }
                    }
                    else
                    {
                        interval = 12;
                    }
                    // Target month = circleEndNo + interval − (quarters left)·3. Example: 4
                    // quarters, circleEndNo 3 and interval 12 give months 3, 6, 9, 12 for i =
                    // 0..3; 2 quarters, a June point and circleEndNo 3 give 3 and 6.
                    int secondCircleMonth = circleEndNo + interval - ((int)splitSumCount - i) * 3;
                    // The month can exceed 12; circleEndNo 12 with 4 quarters gives 12, 15, 18,
                    // 21, and it is passed on as is.
                    var theNewTime = UtilityDataHelp.CreateLastDateByYearMonth(dataValue.Key.Year,
                        secondCircleMonth);
                    //确定数值域
                    if (upFrequencyAim == UpFrequencyAction.Increase)
                    {
                        // Increase gives cumulative shares: 100 over 4 quarters becomes 25, 50,
                        // 75, 100.
                        double? floorValue = dataValue.Value / splitSumCount;
                        double cailing = (i + 1);
                        newSingleValue = (floorValue * cailing).ToString();
                    }
                    newValue.Add(new KeyValuePair<DateTime, string>(theNewTime, newSingleValue));
                }
            }
            // The old series is replaced entirely by the expanded one.
            originalValue.SeriesValues = newValue;
            return originalValue;
        }
        #endregion

        /// <summary>
        /// 降低频率——半年度
        /// </summary>
        public static MacroIndicatorValue HalfYear(MacroIndicatorValue originalValue, DownFrequencyAction downFrequencyAim,
            bool isUseUncompletePeriod, bool isJustWholeYear, int firstHalfYearEndMonth,int observeValue)
        {
            // The month becomes firstEndNum in CommonDownFrequency, where the row holding it fixes
            // circleEndMonth.
            if (firstHalfYearEndMonth > 12 || firstHalfYearEndMonth < 1)
            {
                Logger.Write("The first circle end month not between 1 ~ 12.");
                return ReturnEmptyValue(originalValue);
            }
            if (observeValue < 1)
            {
                Logger.Write("The Nth record must be positive number.");
                return ReturnEmptyValue(originalValue);
            }
            return CommonDownFrequency(originalValue, OptionFrequency.HalfYear, downFrequencyAim, firstHalfYearEndMonth,
                isJustWholeYear, isUseUncompletePeriod,observeValue);
        }
        #endregion
    }
}

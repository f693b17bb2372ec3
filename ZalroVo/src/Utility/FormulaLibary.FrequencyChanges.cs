/*
 * Converts a macro indicator's series from one frequency to another. The down-frequency overloads,
 * Month and Week with a DownFrequencyAction, hand the work to CommonDownFrequency. The
 * up-frequency overloads, HalfYear, Month, Week, WorkDay and Day, take each numeric point from
 * GetNumValuesList and expand it into several dated points in one of three ways: Copy repeats the
 * value, Increase gives a running share and Partition gives an equal share. Each up method builds
 * a new list of date/string pairs, puts it in originalValue.SeriesValues and returns that same
 * object, so the caller's instance is changed. WorkDay and Day walk the points newest first, skip
 * dates they have already written, and reverse the result back to ascending order.
 */
using System;
using System.Collections.Generic;
using ZalroVo.Entity;
using ZalroVo.Model.Constant;
using ZalroVo.Model.Enum;
using System.Linq;

namespace ZalroVo.Utility
{
    //数据频度调整函数集
    //数据一般都是按时间先后升序排序的：KeyValuePair<DateTime, double?>

    //所有调用该类函数的参数 originalValue 列 值 排序 一定是升序
    //函数返回的列 值 排序 也是一定是升序
    public partial class FormulaLibary
    {
        /// <summary>
        /// Expands each point into countInYearInt half-year points. Each date is the month end,
        /// from CreateLastDateByYearMonth, of the sixth entry in the j-th list that
        /// GetMonthDrationList returns for HalfYear with the given first-half end month. The year
        /// is taken from the source point.
        /// </summary>
        public static MacroIndicatorValue HalfYear(MacroIndicatorValue originalValue, UpFrequencyAction upFrequencyAim, bool isUseUncompletePeriod, bool isJustWholeYear, DataFrequency PreviousFrequency, int firtHalfYearEndMonth)
        {
            var seriesValues = new List<KeyValuePair<DateTime, string>>();
            #region 存储所有updatecircle及上月的期限
            UpdateCircleDuration circleDuration = FrequencyConstant.DicEachCircleDays[PreviousFrequency];
            int circleDays = (int)circleDuration;
            // Takes the day length of PreviousFrequency's circle, divides it by 180 and floors it.
            // For example, a 360-day circle gives 2. Any circle shorter than 180 days gives 0, and
            // then the inner loops add nothing for any point.
            double countInYearInt = Math.Floor(circleDays / 180.0);
            #endregion
            // The points come back as date/nullable-double pairs and are walked in the ascending
            // order the class requires.
            var stepDatedValuesList = GetNumValuesList(originalValue.SeriesValues);
            #region 存储半年内每月的对应数据日期范围
            // The loops below read monthDurationList[j][5]. The first countInYearInt lists must
            // each hold at least six months.
            List<List<int>> monthDurationList = GetMonthDrationList(OptionFrequency.HalfYear, firtHalfYearEndMonth);
            int j;
            string quotaValueStr;
            DateTime nextDate;
            #endregion

            switch (upFrequencyAim)
            {
                //处于30天及以上的频度的区间数据直接向上copy
                case UpFrequencyAction.Copy:
                    foreach (KeyValuePair<DateTime, double?> variable in stepDatedValuesList)
                    {
                        //当期数据
                        quotaValueStr = variable.Value.ToString();
                        // Only the point's year feeds the output date, not its month. Any two
                        // points in the same year therefore produce the same set of half-year
                        // dates.
                        for (j = 0; j < countInYearInt; j++)
                        {
                            nextDate = UtilityDataHelp.CreateLastDateByYearMonth(variable.Key.Year, monthDurationList[j][5]);
                            seriesValues.Add(new KeyValuePair<DateTime, string>(nextDate, quotaValueStr));
                        }
                    }
                    break;
                //处于30天以上的频度的区间数据按顺序累加分配
                case UpFrequencyAction.Increase:
                    foreach (KeyValuePair<DateTime, double?> variable in stepDatedValuesList)
                    {
                        for (j = 0; j < countInYearInt; j++)
                        {
                            nextDate = UtilityDataHelp.CreateLastDateByYearMonth(variable.Key.Year, monthDurationList[j][5]);
                            // Running share: value / count * (j + 1). For example, 100 with a
                            // count of 2 gives "50" and then "100". A null value stays null
                            // through the arithmetic and turns into an empty string.
                            quotaValueStr = ((((variable.Value / countInYearInt) * (j + 1)))).ToString();
                            seriesValues.Add(new KeyValuePair<DateTime, string>(nextDate, quotaValueStr));
                        }

                    }
                    break;
                //处于30天以上的频度的区间数据平分
                case UpFrequencyAction.Partition:
                    // Equal share: for example, 100 with a count of 2 gives "50" on both half-year
                    // dates. A null value again becomes an empty string.
                    foreach (KeyValuePair<DateTime, double?> variable in stepDatedValuesList)
                    {
                        //当期数据
                        quotaValueStr = (variable.Value / (double)countInYearInt).ToString();
                        for (j = 0; j < countInYearInt; j++)
                        {
                            nextDate = UtilityDataHelp.CreateLastDateByYearMonth(variable.Key.Year, monthDurationList[j][5]);
                            seriesValues.Add(new KeyValuePair<DateTime, string>(nextDate, quotaValueStr));
                        }
                    }
                    break;
            }
            // The whole series is replaced, so points whose inner loop ran zero times leave
            // nothing behind.
            originalValue.SeriesValues = seriesValues;
            return originalValue;
        }
        /// <summary>
        /// Down-converts to monthly through CommonDownFrequency and passes 0 as the end day. The
        /// call passes isJustWholeYear before isUseUncompletePeriod, which is the reverse of this
        /// method's parameter order.
        /// </summary>
        public static MacroIndicatorValue Month(MacroIndicatorValue originalValue, DownFrequencyAction downFrequencyAim, bool isUseUncompletePeriod, bool isJustWholeYear, int observeValue)
        {
            return CommonDownFrequency(originalValue, OptionFrequency.Month, downFrequencyAim,0, isJustWholeYear, isUseUncompletePeriod, observeValue);
        }
        //是否需要使用最后一个周期的数据
        //如果不需要：从队列尾部移除日期晚于当前时间的数据

        private static MacroIndicatorValue CleanOverdurData(bool needAppendlastCircle, MacroIndicatorValue originalValue)
        {
            // The trimming runs only when the last circle is not wanted. It starts at the tail and
            // removes entries for as long as the final date is later than DateTime.Now. It stops
            // at the first entry that is not in the future, so it relies on the series being
            // ascending. An empty series gives a count of -1 and skips the loop.
            if (!needAppendlastCircle)
            {
                int count = originalValue.SeriesValues.Count - 1;
                //若队列中最后的日期比当前日期要大：则移除之，依次处理
                while (count >= 0 && originalValue.SeriesValues[count].Key > DateTime.Now)
                {
                    originalValue.SeriesValues.RemoveAt(count);
                    // The index is reread after each removal because RemoveAt shortens the list.
                    count = originalValue.SeriesValues.Count - 1;
                }
            }
            return originalValue;
        }
        /// <summary>
        /// Expands coarser points into month-end points. The months come from the group in
        /// monthDurationList that contains the point's own month.
        /// </summary>
        public static MacroIndicatorValue Month(MacroIndicatorValue originalValue, UpFrequencyAction upFrequencyAim, bool isUseUncompletePeriod, bool isJustWholeYear, DataFrequency PreviousFrequency, int firtSeasonEndMonth, int firstHalfYearEndMonth)
        {            
            #region 存储季度或半年内每月的对应数据日期范围
            List<List<int>> monthDurationList = new List<List<int>>();
            #region 存储所有updatecircle及上月的期限
            UpdateCircleDuration circleDuration = FrequencyConstant.DicEachCircleDays[PreviousFrequency];
            int circleDays = (int)circleDuration;
            // Divides the circle's day length by 30 and floors it. For example, 90 days gives 3,
            // 180 gives 6 and 365 gives 12. This count both chooses the month grouping below and
            // sets how many months each point fills.
            int countInYearInt = (int)Math.Floor(circleDays / 30.0);
            #endregion
            // Only the counts 6, 3 and 12 fill monthDurationList. Any other count leaves it empty.
            switch (countInYearInt)
            {
                case 6:
                    monthDurationList = GetMonthDrationList(OptionFrequency.HalfYear, firstHalfYearEndMonth);
                    break;
                case 3:
                    monthDurationList = GetMonthDrationList(OptionFrequency.Season, firtSeasonEndMonth);
                    break;
                case 12:
                    // With a count of 12 the grouping is one list copied from DurationListFor12,
                    // so every month's lookup lands on index 0.
                    monthDurationList.Add(new List<int>(DurationListFor12));
                    break;
            }
            #endregion
           

            var seriesValues = new List<KeyValuePair<DateTime, string>>();
            var stepDatedValuesList = GetNumValuesList(originalValue.SeriesValues);


            string quotaValueStr;

            int j;
            DateTime nextdate;
            int i;
            switch (upFrequencyAim)
            {                
                case UpFrequencyAction.Copy:
                    #region
                    foreach (var variable in stepDatedValuesList)
                    {

                        // Finds the group that holds the point's month. The loop then writes one
                        // month end for each of the first countInYearInt months in that group, in
                        // the group's order.
                        i = monthDurationList.FindIndex(x => x.Contains(variable.Key.Month));
                        //当期数据
                        quotaValueStr = variable.Value.ToString();
                        for (j = 0; j < countInYearInt; j++)
                        {
                            nextdate = UtilityDataHelp.CreateLastDateByYearMonth(variable.Key.Year, monthDurationList[i][j]);
                            seriesValues.Add(new KeyValuePair<DateTime, string>(nextdate, quotaValueStr));

                        }

                    }
                    #endregion
                    break;
                case UpFrequencyAction.Increase:
                    #region
                    foreach (var variable in stepDatedValuesList)
                    {
                        i = monthDurationList.FindIndex(x => x.Contains(variable.Key.Month));
                        //当期数据
                        for (j = 0; j < countInYearInt; j++)
                        {
                            nextdate = UtilityDataHelp.CreateLastDateByYearMonth(variable.Key.Year, monthDurationList[i][j]);
                            // Running share, for example a value of 90 over a season (count 3)
                            // gives 30, 60 and 90. The value is divided as a double? by the int
                            // count.
                            quotaValueStr = ((((variable.Value / countInYearInt) * (j + 1)))).ToString();
                            seriesValues.Add(new KeyValuePair<DateTime, string>(nextdate, quotaValueStr));

                        }
                    }
                    #endregion
                    break;
                case UpFrequencyAction.Partition:
                    #region

                    // Equal share: 90 over a season gives "30" on each of the three month ends. A
                    // null value gives an empty string.
                    foreach (var variable in stepDatedValuesList)
                    {
                        i = monthDurationList.FindIndex(x => x.Contains(variable.Key.Month));
                        //当期数据
                        quotaValueStr = (variable.Value / countInYearInt).ToString();
                        for (j = 0; j < countInYearInt; j++)
                        {
                            nextdate = UtilityDataHelp.CreateLastDateByYearMonth(variable.Key.Year, monthDurationList[i][j]);
                            seriesValues.Add(new KeyValuePair<DateTime, string>(nextdate, quotaValueStr));

                        }
                    }
                    #endregion
                    break;
            }
            // The new month-level list replaces the old series on the same object.
            originalValue.SeriesValues = seriesValues;
            return originalValue;
        }        
        

        #region 周
        /// <summary>
        /// Down-converts to weekly through CommonDownFrequency and passes on endDay. As with Month,
        /// isJustWholeYear is passed before isUseUncompletePeriod.
        /// </summary>
        public static MacroIndicatorValue Week(MacroIndicatorValue originalValue, DownFrequencyAction downFrequencyAim, bool isUseUncompletePeriod, bool isJustWholeYear, int endDay, int observeValue)
        {
            return CommonDownFrequency(originalValue, OptionFrequency.Week, downFrequencyAim, endDay, isJustWholeYear, isUseUncompletePeriod, observeValue);
        }


        #endregion
        #region 上调 覆盖月、季、半年、周、半月频度


        /// <summary>
        /// Expands coarser points into week-end points taken from
        /// UtilityDataHelp.GetWeekEndDateList. The action is nullable: a null action matches no
        /// case, so the series is replaced by an empty list.
        /// </summary>
        public static MacroIndicatorValue Week(MacroIndicatorValue originalValue, UpFrequencyAction? upFrequencyAim, bool isUseUncompletePeriod, bool isJustWholeYear, DataFrequency PreviousFrequency, int endDay, int firtSeasonEndMonth, int firstHalfYearEndMonth)
        {
            var seriesValues = new List<KeyValuePair<DateTime, string>>();
            var stepDatedValuesList = GetNumValuesList(originalValue.SeriesValues);
            #region 存储所有updatecircle及上月的期限
            UpdateCircleDuration circleDuration = FrequencyConstant.DicEachCircleDays[PreviousFrequency];
            int circleDays = (int)circleDuration;
            // Divides the circle's day length by 7 and floors it. For example, 30 days gives 4.
            // This count is handed to GetWeekEndDateList as the number of week ends it is asked
            // for.
            int countInMonth = (int)Math.Floor(circleDays / 7.0);
            
            #endregion
            // The week day derived from endDay is passed to every GetWeekEndDateList call, so all
            // points share the same week-ending anchor.
            int firstWeekDay = UtilityDataHelp.FirstWeekDay(endDay);
            string quotaValueString;
            List<DateTime> dateList;
            KeyValuePair<DateTime, string> variableConstantDictionary;
            int i;
            int m;
            string lastCalculateValueStr;
            KeyValuePair<DateTime, string> variabletoBe;
            List<DateTime> endDatesInPreviousCircle;
            string perDayItemValueStr;
            switch (upFrequencyAim)
            {
                //处于30天及以上的频度的区间数据直接向上copy
                case UpFrequencyAction.Copy:
                    #region 对每个原来队列中的数据进行处理，并将处理后的数据存储进入队列（目标：利用上周期的数据)
                    foreach (var variable in stepDatedValuesList)
                    {
                        // A half-month source always asks for 2 week ends per point, whatever the
                        // floor above gave. The assignment is repeated on every pass but always
                        // sets the same value.
                        if (PreviousFrequency == DataFrequency.HalfMonthUpdate)
                        {
                            countInMonth = 2;
                        }
                        //当期数据
                        dateList = UtilityDataHelp.GetWeekEndDateList(variable.Key, countInMonth, firstWeekDay);
                        
                        quotaValueString = variable.Value.ToString();
                        foreach (DateTime item in dateList)
                        {
                            variableConstantDictionary = new KeyValuePair<DateTime, string>(item, quotaValueString);
                            seriesValues.Add(variableConstantDictionary);

                        }

                    }
                    #endregion
                    break;
                //处于30天以上的频度的区间数据按顺序累加分配
                case UpFrequencyAction.Increase:
                    #region 对每个原来队列中的数据进行处理，并将处理后的数据存储进入队列（目标：利用上周期的数据)
                    foreach (var variable in stepDatedValuesList)
                    {
                        if (PreviousFrequency == DataFrequency.HalfMonthUpdate)
                        {
                            countInMonth = 2;
                        }
                        dateList = UtilityDataHelp.GetWeekEndDateList(variable.Key, countInMonth, firstWeekDay);
                        //需要增加数据的个数
                        for (i = 0, m = dateList.Count; i < m; i++)
                        {
                            // The divisor is dateList.Count rather than countInMonth, so the
                            // shares follow how many week ends were actually returned. For
                            // example, 40 over 4 dates gives 10, 20, 30 and 40.
                            lastCalculateValueStr = ((((variable.Value * (i + 1)) / dateList.Count))).ToString();
                            variabletoBe = new KeyValuePair<DateTime, string>(dateList[i], lastCalculateValueStr);
                            seriesValues.Add(variabletoBe);
                            
                        }
                    }
                    #endregion
                    break;
                //处于30天以上的频度的区间数据平分到每个周
                case UpFrequencyAction.Partition:
                    #region 对每个原来队列中的数据进行处理，并将处理后的数据存储进入队列（目标：利用当前周期的数据)
                    foreach (var variable in stepDatedValuesList)
                    {
                        if (PreviousFrequency == DataFrequency.HalfMonthUpdate)
                        {
                            countInMonth = 2;
                        }
                        // Equal share per week end, taken over the returned list's count. For
                        // example, 40 over 4 dates gives "10" each. An empty list writes nothing,
                        // because the loop that follows emits one pair per date.
                        endDatesInPreviousCircle = UtilityDataHelp.GetWeekEndDateList(variable.Key, countInMonth, firstWeekDay);
                        
                        //当期数据
                        perDayItemValueStr = (variable.Value / endDatesInPreviousCircle.Count).ToString();
                        foreach (DateTime item in endDatesInPreviousCircle)
                        {
                            variableConstantDictionary = new KeyValuePair<DateTime, string>(item, perDayItemValueStr);
                            seriesValues.Add(variableConstantDictionary);

                        }
                    }
                    #endregion
                    break;
            }            

            // The week-level list replaces the series on the same object.
            originalValue.SeriesValues = seriesValues;
            return originalValue;
        }
        #endregion

        #region 工作日
        /// <summary>
        /// Expands points into work dates. GetWorkDateList is given the indicator's
        /// OriginalFrequency and the point's date, and a point whose list is null adds nothing.
        /// </summary>
        internal static MacroIndicatorValue WorkDay(MacroIndicatorValue originalValue, UpFrequencyAction upFrequencyAim, bool isUseUncompletePeriod, bool isJustWholeYear, int workDayCount, DataFrequency PreviousFrequency, int endDay)
        {
            var seriesValues = new List<KeyValuePair<DateTime, string>>();
            var stepDatedValuesList = GetNumValuesList(originalValue.SeriesValues);
            string quotaValueStr;
            List<DateTime> dateList;
            // Holds every date written so far. The first writer of a date wins, and because the
            // walk is newest first, a date shared by two periods keeps the later period's value.
            List<DateTime> datelist4Check = new List<DateTime>();
            KeyValuePair<DateTime, string> variabletoBe;
            int i;
            int m;
            string lastCalculateValueStr;
            string lastCalculateValueStr1;
            // Turns the ascending input into newest-first order before expanding, so the duplicate
            // check keeps the newer period's value.
            stepDatedValuesList.Reverse();
            switch (upFrequencyAim)
            {                
                case UpFrequencyAction.Copy:
                    #region 对每个原来队列中的数据进行处理，并将处理后的数据存储进入队列（目标：利用上周期的数据)
                    foreach (var variable in stepDatedValuesList)
                    {
                        dateList = UtilityDataHelp.GetWorkDateList(originalValue.Indicator.OriginalFrequency, variable.Key);
                        // A null work-date list skips the point entirely.
                        if (dateList != null)
                        {
                            quotaValueStr = variable.Value.ToString();
                            foreach (DateTime item in dateList)
                            {
                                // The lookup in datelist4Check scans the whole list, so each date
                                // is checked against every date written so far.
                                if (!datelist4Check.Contains(item))
                                {
                                    variabletoBe = new KeyValuePair<DateTime, string>(item, quotaValueStr);
                                    seriesValues.Add(variabletoBe);
                                    datelist4Check.Add(item);
                                }
                            }
                        }                    

                    }
                    #endregion
                    break;
                case UpFrequencyAction.Increase:
                    #region 对每个原来队列中的数据进行处理，并将处理后的数据存储进入队列（目标：利用上周期的数据)
                    foreach (var variable in stepDatedValuesList)
                    {
                        dateList = UtilityDataHelp.GetWorkDateList(originalValue.Indicator.OriginalFrequency, variable.Key);
                        if (dateList != null)
                        {
                            // The date list comes newest first, like the walk over the whole
                            // series; after the final reversal the dates ascend, the earliest
                            // holding the smallest share and the latest the full value, as in
                            // the other Increase branches.
                            //需要增加数据的个数
                            for (i = 0, m = dateList.Count; i < m; i++)
                            {
                                // When a date is skipped as a duplicate, the rest of this point's
                                // dates still use the full list count and their position in the
                                // list.
                                if (!datelist4Check.Contains(dateList[i]))
                                {
                                    // Running share of the period value: value * (m - i) / count,
                                    // e.g. 60 over 3 dates gives 60, 40, 20 in list order.
                                    lastCalculateValueStr = ((((variable.Value * (m - i)) / dateList.Count))).ToString();
                                    variabletoBe = new KeyValuePair<DateTime, string>(dateList[i], lastCalculateValueStr);
                                    seriesValues.Add(variabletoBe);
                                    datelist4Check.Add(dateList[i]);
                                }
                            }
                        }
                    }
                    #endregion
                    break;
                case UpFrequencyAction.Partition:
                    #region 对每个原来队列中的数据进行处理，并将处理后的数据存储进入队列（目标：利用当前周期的数据)
                    // Equal share over the full list count. For example, 60 over 3 work dates
                    // gives "20" each. That share is kept even when some of those dates were
                    // already taken by a newer period.
                    foreach (var variable in stepDatedValuesList)
                    {
                        dateList = UtilityDataHelp.GetWorkDateList(originalValue.Indicator.OriginalFrequency, variable.Key);
                        if (dateList != null)
                        {
                            //当期数据
                            lastCalculateValueStr1 = (variable.Value / dateList.Count).ToString();
                            foreach (DateTime item in dateList)
                            {
                                if (!datelist4Check.Contains(item))
                                {
                                    variabletoBe = new KeyValuePair<DateTime, string>(item, lastCalculateValueStr1);
                                    seriesValues.Add(variabletoBe);
                                    datelist4Check.Add(item);
                                }
                            }
                        }

                    }
                    #endregion
                    break;
            }
            // Reverses the newest-first output to ascending order, which is the order the class
            // promises to its callers.
            seriesValues.Reverse();
            originalValue.SeriesValues = seriesValues;
            return originalValue;
        }
        #endregion
        #region 天
        /// <summary>
        /// Expands points into calendar days from GetCommonDateList, keyed by the indicator's
        /// OriginalFrequency and the point's date. The action is nullable, and a null action leaves
        /// the series empty.
        /// </summary>
        internal static MacroIndicatorValue Day(MacroIndicatorValue originalValue, UpFrequencyAction? upFrequencyAim, bool isUseUncompletePeriod, bool isJustWholeYear, DataFrequency PreviousFrequency, int endDay)
        {
            var stepDatedValuesList = GetNumValuesList(originalValue.SeriesValues);
            #region 对每个原来队列中的数据进行处理，并将处理后的数据存储进入队列（目标：利用上周期的数据)
            var seriesValues = new List<KeyValuePair<DateTime, string>>();
            // Every day written so far is kept here. A day already present is never written again,
            // so a newer period's value wins on overlapping days.
            var lastAddeDates = new List<DateTime>();
            //反向排序：生成的日数据记录中会有重复的日期出现
            //解决办法：数据全部反转为日期为倒序的状态，再进行日数据处理，最后再反序
            stepDatedValuesList.Reverse();
            List<DateTime> dateList;
            string quotaValueStr;            
            KeyValuePair<DateTime, string> variabletoBe;
            int i;
            int m;
            string temp;
            string temp1;            
            #endregion
            switch (upFrequencyAim)
            {
                case UpFrequencyAction.Copy:
                    foreach (var variable in stepDatedValuesList)
                    {
                        // A null day list means this point adds nothing.
                        dateList = UtilityDataHelp.GetCommonDateList(originalValue.Indicator.OriginalFrequency, variable.Key);
                        if (dateList != null)
                        {
                            // Copy repeats the point's value as a string on every new day. A null
                            // value becomes an empty string.
                            quotaValueStr = variable.Value.ToString();
                            foreach (DateTime item in dateList)
                            {
                                if (!lastAddeDates.Contains(item))
                                {
                                    variabletoBe = new KeyValuePair<DateTime, string>(item, quotaValueStr);
                                    seriesValues.Add(variabletoBe);
                                    lastAddeDates.Add(item);
                                }
                            }
                        }

                    }
                    break;
                case UpFrequencyAction.Increase:
                    foreach (var variable in stepDatedValuesList)
                    {
                        dateList = UtilityDataHelp.GetCommonDateList(originalValue.Indicator.OriginalFrequency, variable.Key);
                        if (dateList != null)
                        {
                            // The date list comes newest first, matching the newest-first walk;
                            // after the final reversal the dates ascend and the running shares
                            // increase toward later dates.
                            //需要增加数据的个数
                            for (i = 0, m = dateList.Count; i < m; i++)
                            {
                                // As in WorkDay, a duplicate day is skipped but the rest of the
                                // point's days still use m - i over the full count.
                                if (!lastAddeDates.Contains(dateList[i]))
                                {
                                    // Running share per day: value * (m - i) / count, e.g. 30 over
                                    // 3 days gives 30, 20, 10 in list order.
                                    temp = ((((variable.Value * (m - i)) / dateList.Count))).ToString();
                                    variabletoBe = new KeyValuePair<DateTime, string>(dateList[i], temp);
                                    seriesValues.Add(variabletoBe);
                                    lastAddeDates.Add(dateList[i]);
                                }
                            }
                        }
                    }

                    break;
                case UpFrequencyAction.Partition:
                    foreach (var variable in stepDatedValuesList)
                    {
                        dateList = UtilityDataHelp.GetCommonDateList(originalValue.Indicator.OriginalFrequency, variable.Key);
                        // Equal share per day. For example, 30 over 3 days gives "10" each, and
                        // the share is not recomputed when some days are skipped as duplicates.
                        if (dateList != null)
                        {
                            //当期数据
                            temp1 = (variable.Value / dateList.Count).ToString();
                            foreach (DateTime item in dateList)
                            {
                                if (!lastAddeDates.Contains(item))
                                {
                                    variabletoBe = new KeyValuePair<DateTime, string>(item, temp1);
                                    seriesValues.Add(variabletoBe);
                                    lastAddeDates.Add(item);
                                }
                            }
                        }

                    }
                    break;
            }
            //反向排序
            seriesValues.Reverse();
            // The reversed, ascending day list replaces the series on the same object that the
            // caller passed in.
            originalValue.SeriesValues = seriesValues;
            return originalValue;
        }        
        #endregion

    }
}

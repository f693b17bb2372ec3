/*
 * Computes comparison series for a macro indicator: LastTermCompare compares each point with the
 * point compareTermNum periods earlier, and SameTermCompare compares it with the point from a year
 * earlier. Each comparison can be a percent change, a difference or a log growth rate, and the
 * results are written as strings. Both methods read numeric points through GetNumValuesList,
 * replace originalValue.SeriesValues with the results and return the same object. LastTermCompare
 * finds its comparison point either by position or, for the TimeFrequency compare type, by
 * stepping dates back through FunGetLastOne and GetWeekDate. With isSameYear set,
 * GetCalculateTimes and GetYearsFirstRecord mark the leading points of each year, and those points
 * get empty results.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ZalroVo.Model.Enum;
using ZalroVo.Model.Constant;
using ZalroVo.Entity;

namespace ZalroVo.Utility
{
    public partial class FormulaLibary
    {
        #region LastTermCompare

        /// <summary>
        /// 末期比
        /// </summary>
        /// <param name="originalValue"></param>
        /// <param name="isSameYear">是否同比计算</param>
        /// <returns></returns>
        public static MacroIndicatorValue LastTermCompare(MacroIndicatorValue originalValue, ChangeType currentChangeType, LastTermCompareType? currentLastTermCompareType, int? lastTermCompareTypeValue, bool isAnnualRate, bool isSameYear)
        {
            var doubleValues = GetNumValuesList(originalValue.SeriesValues);
            int pointNumber = doubleValues.Count;
            // Results are text, and an empty string marks a point with no computed value.
            var result = new List<KeyValuePair<DateTime, string>>();
            //比较指标 起始值默认year
            int compareTermNum = lastTermCompareTypeValue ?? 1;

            // Series with an Unknow frequency return through ReturnEmptyValue before the frequency
            // is used as a key for the cycle-day lookup below and for the step-function lookups in
            // the helpers.
            switch (originalValue.Indicator.CurrFrequency)
            {
                case DataFrequency.Unknow: //无更新频率
                    return ReturnEmptyValue(originalValue);
            }
            // 代表自然年的年化，并不考虑计算的频度与自然年天数的误差
            double annualRate = Math.Floor((double)(365 / ((int)(FrequencyConstant.DicEachCircleDays[originalValue.Indicator.CurrFrequency]))));

            //末期比单选择框：同比还是环比
            bool isTimeCompare = currentLastTermCompareType.Equals(LastTermCompareType.TimeFrequency);
            // 根据同比与否的，需要计算的日期列表
            var caculatetimes = isSameYear ? GetCalculateTimes(doubleValues, originalValue.Indicator.CurrFrequency, isTimeCompare) : null;
            // The dates from GetCalculateTimes feed GetYearsFirstRecord. A point is then blanked
            // only if its own date appears among those dates, which may be regenerated, gap-filled
            // dates rather than the series' own.
            var firstRecordsOfTheYear = isSameYear ? GetYearsFirstRecord(caculatetimes,compareTermNum) : null;
            // Each case adds exactly one entry per input point, in input order. A ChangeType with
            // no case leaves result empty, so SeriesValues becomes an empty list.
            switch (currentChangeType)
            {
                case ChangeType.PercentChange://百分比变化 此处百分比可能会再考虑是带%的
                    for (int i = 0; i < pointNumber; i++)
                    {
                        string dataResult = string.Empty;
                        KeyValuePair<DateTime, double?> item = doubleValues[i];

                        // The first compareTermNum points have nothing earlier to compare with, so
                        // they stay empty. This test also keeps doubleValues[i - compareTermNum]
                        // in range further down.
                        if (i - compareTermNum < 0)
                        {
                            result.Add(new KeyValuePair<DateTime, string>(item.Key, dataResult));
                            continue;
                        }
                        //将第一期设置为空值
                        if (firstRecordsOfTheYear != null && firstRecordsOfTheYear.Contains(item.Key))
                        {
                            result.Add(new KeyValuePair<DateTime, string>(item.Key, dataResult));
                            continue;
                        }

                        KeyValuePair<DateTime, double?> comparedItem = new KeyValuePair<DateTime, double?>();
                        // The time comparison finds the comparison point by date, not by position.
                        // FunGetLastOne returns a pair with a null value when no point sits on the
                        // target date, and a null value leaves dataResult empty.
                        if (isTimeCompare) //同比
                        {
                            // 寻找距同比期限最近的期次
                            comparedItem = FunGetLastOne(i, doubleValues, compareTermNum, originalValue.Indicator.CurrFrequency);
                            if (comparedItem.Value != null && comparedItem.Value != 0)
                            {
                                //非年化
                                if (!isAnnualRate)
                                {
                                    // For plain percent change, a current value of 102 against 100
                                    // gives (102 − 100)·100/100 = 2.
                                    dataResult = ((item.Value - comparedItem.Value) * 100 / comparedItem.Value).ToString();
                                }
                                else
                                {
                                    //年化
                                    var temp = item.Value / comparedItem.Value;
                                    if (temp != null)
                                    {
                                        // annualRate is 365 integer-divided by the frequency's
                                        // cycle days and then floored. With a 30-day cycle it is
                                        // 12, so 102 against 100 gives (1.02^12 − 1)·100 ≈ 26.82,
                                        // formatted with the invariant culture.
                                        dataResult = ((Math.Pow((double)temp, annualRate) - 1) * 100).ToString(CultureInfo.InvariantCulture);
                                    }
                                }
                            }

                        }
                        else //环比
                        {
                            // The positional comparison takes the entry compareTermNum places
                            // earlier, whatever its date. A null value passes the != 0 test, but
                            // the arithmetic then yields null and Nullable.ToString gives an empty
                            // string. In the annual form temp is null and the branch is skipped.
                            comparedItem = doubleValues[i - compareTermNum];
                            if (comparedItem.Value != 0)
                            {
                                //非年化
                                if (!isAnnualRate)
                                {
                                    dataResult = ((item.Value - comparedItem.Value) * 100 / comparedItem.Value).ToString();
                                }
                                else
                                {
                                    //年化
                                    var temp = item.Value / comparedItem.Value;
                                    if (temp != null)
                                    {
                                        dataResult = ((Math.Pow((double)temp, annualRate) - 1) * 100).ToString(CultureInfo.InvariantCulture);
                                    }
                                }
                            }
                        }
                        result.Add(new KeyValuePair<DateTime, string>(doubleValues[i].Key, dataResult));
                    }

                    break;
                case ChangeType.Difference://差异
                    for (int i = 0; i < pointNumber; i++)
                    {
                        string dataResult = string.Empty;
                        KeyValuePair<DateTime, double?> item = doubleValues[i];

                        if (i - compareTermNum < 0)
                        {
                            result.Add(new KeyValuePair<DateTime, string>(doubleValues[i].Key, dataResult));
                            continue;
                        }
                        //将第一期设置为空值
                        if (firstRecordsOfTheYear != null && firstRecordsOfTheYear.Contains(item.Key))
                        {
                            result.Add(new KeyValuePair<DateTime, string>(item.Key, dataResult));
                            continue;
                        }

                        KeyValuePair<DateTime, double?> comparedItem = new KeyValuePair<DateTime, double?>();
                        if (isTimeCompare) //同比
                        {
                            // 寻找距同比期限最近的期次
                            comparedItem = FunGetLastOne(i, doubleValues, compareTermNum, originalValue.Indicator.CurrFrequency);
                            // Difference needs only a non-null compared value. The annual form
                            // divides the change by compareTermNum rather than compounding it, so
                            // 120 against 100 over 4 periods gives 5.
                            if (comparedItem.Value != null)
                            {
                                //非年化
                                if (!isAnnualRate)
                                {
                                    // A current value of 120 against 100 gives 20, in the series'
                                    // own units.
                                    dataResult = (doubleValues[i].Value - comparedItem.Value).ToString();
                                }
                                else
                                {
                                    //年化
                                    dataResult = ((doubleValues[i].Value - comparedItem.Value) / compareTermNum).ToString();
                                }
                            }
                        }
                        else //环比
                        {
                            // There is no null check here. A null on either side makes the
                            // subtraction null, and the result is an empty string.
                            comparedItem = doubleValues[i - compareTermNum];
                            //非年化
                            if (!isAnnualRate)
                            {
                                dataResult = (doubleValues[i].Value - comparedItem.Value).ToString();
                            }
                            else
                            {
                                //年化
                                dataResult = ((doubleValues[i].Value - comparedItem.Value) / compareTermNum).ToString();
                            }
                        }
                        result.Add(new KeyValuePair<DateTime, string>(doubleValues[i].Key, dataResult));
                    }

                    break;
                case ChangeType.GrothRate://增长速度
                    for (int i = 0; i < pointNumber; i++)
                    {
                        string dataResult = string.Empty;
                        KeyValuePair<DateTime, double?> item = doubleValues[i];

                        if (i - compareTermNum < 0)
                        {
                            result.Add(new KeyValuePair<DateTime, string>(item.Key, dataResult));
                            continue;
                        }

                        //将第一期设置为空值
                        if (firstRecordsOfTheYear != null && firstRecordsOfTheYear.Contains(item.Key))
                        {
                            result.Add(new KeyValuePair<DateTime, string>(item.Key, dataResult));
                            continue;
                        }
                        KeyValuePair<DateTime, double?> comparedItem = new KeyValuePair<DateTime, double?>();
                        // Log growth is computed only in the non-annual form. With isAnnualRate
                        // set, every point past the skipped leading ones stays empty.
                        if (isTimeCompare) //同比
                        {
                            // 寻找距同比期限最近的期次
                            comparedItem = FunGetLastOne(i, doubleValues, compareTermNum, originalValue.Indicator.CurrFrequency);
                            //非年化
                            if (!isAnnualRate)
                            {
                                // The ratio must be positive because Math.Log of zero or of a
                                // negative number is not finite. For example, 110 over 100 gives
                                // 100·ln(1.1) ≈ 9.53.
                                if (comparedItem.Value != null && ((item.Value != null && comparedItem.Value != null && comparedItem.Value != 0 && item.Value / comparedItem.Value > 0)))
                                    dataResult = (100 * Math.Log((double)(item.Value / comparedItem.Value))).ToString();
                            }

                        }
                        else //环比
                        {
                            // The positional branch applies the same null, zero and positive-ratio
                            // checks before taking the logarithm.
                            comparedItem = doubleValues[i - compareTermNum];
                            //非年化
                            if (!isAnnualRate)
                            {
                                if ((item.Value != null && comparedItem.Value != null && comparedItem.Value != 0 && item.Value / comparedItem.Value > 0))
                                    dataResult = (100 * Math.Log((double)(item.Value / comparedItem.Value))).ToString();
                            }
                        }
                        result.Add(new KeyValuePair<DateTime, string>(doubleValues[i].Key, dataResult));
                    }
                    break;
                default:
                    break;
            }
            // The caller's object is changed in place and also returned.
            originalValue.SeriesValues = result;
            return originalValue;

        }
        /// <summary>
        /// Takes the dates of the first compareTermNum positions, plus any date whose year differs
        /// from the date compareTermNum positions earlier. Fewer dates than compareTermNum takes
        /// all of them.
        /// </summary>
        private static List<DateTime> GetYearsFirstRecord(List<DateTime> caculatetimes,int compareTermNum)
        {
            var firstRecords = new List<DateTime>();
            for (int i = 0; i < compareTermNum && i < caculatetimes.Count; i++)
            {
                firstRecords.Add(caculatetimes[i]);
            }
            // With monthly dates and compareTermNum 3, the January, February and March points
            // differ in year from the October–December points three places earlier, so they are
            // added. Later months compare within the same year and are not added.
            for (int i = compareTermNum; i < caculatetimes.Count; i++)
            {
                var date = caculatetimes[i];
                if (date.Year != caculatetimes[i - compareTermNum].Year)
                {
                    firstRecords.Add(caculatetimes[i]);
                }
            }

            return firstRecords;
        }

        /// <summary>
        /// 日期序列
        /// </summary>
        /// <param name="doubleValues"></param>
        /// <param name="currFrequency"></param>
        /// <param name="isTimeCompare"></param>
        /// <returns></returns>
        private static List<DateTime> GetCalculateTimes(List<KeyValuePair<DateTime, double?>> doubleValues, DataFrequency currFrequency, bool isTimeCompare)
        {
            // For period-over-period comparison, dates are regenerated step by step from the first
            // date to the last using the frequency's step function, so any gaps are filled in.
            // Otherwise, or for an empty series, the series' own dates are used.
            if (isTimeCompare && doubleValues.Count > 0) //同比
            {
                //强行补齐早期的数据 应对operation等需要变化结果的
                var filledTimes = new List<DateTime>();//重新计算了日期
                //计算 开始与结束日期
                DateTime beginDate = doubleValues[0].Key;
                DateTime endDate = doubleValues[doubleValues.Count - 1].Key;
                //根据频率填充来自细节规则添加早于首日的数据
                var behindDate = ConstValues.FrequencyAddup[currFrequency];
                // The step function has to return a later date each time, or this loop does not
                // end. The last date is included only if a step lands exactly on it.
                while (beginDate <= endDate)
                {
                    filledTimes.Add(beginDate);
                    beginDate = behindDate(beginDate);//根据更新频率得到下一个大于开始时间的日期
                }
                return filledTimes;
            }
            // Without the time comparison, the series' own dates are returned in series order.
            return doubleValues.Select(x => x.Key).ToList();

        }

        // 所有计算操作函数
        /// <summary>
        /// 此刻,获得key对应的那条数据,指定数据更新频率 比较周期
        /// </summary>
        /// <param name="key"></param>
        /// <param name="doubleValues"></param>
        /// <param name="compareTermNum"></param>
        /// <param name="currFrequency"></param>
        /// <returns></returns>
        private static KeyValuePair<DateTime, double?> FunGetLastOne(int key, List<KeyValuePair<DateTime, double?>> doubleValues, int compareTermNum, DataFrequency currFrequency)
        {
            var tempDate = doubleValues[key].Key;
            // Weekly series go back 7·compareTermNum days and then snap to whichever record lies
            // in that Monday–Sunday week, so a record on a different weekday of that week still
            // matches.
            if (currFrequency == DataFrequency.WeeklyUpdate) //周更新频率另算
            {
                tempDate = doubleValues[key].Key.AddDays(-7 * compareTermNum);
                tempDate = GetWeekDate(doubleValues, tempDate);
            }
            else
            {
                // With compareTermNum below 1, the current point is compared with itself.
                if (compareTermNum < 1)
                {
                    return doubleValues[key];
                }
                //根据频率回退到细节规则添加顺次日期
                var minusDate = ConstValues.FrequencyMinusUp[currFrequency];
                // Other frequencies step back one period per iteration using the frequency's step
                // function, for example three monthly steps for compareTermNum 3.
                for (int i = 1; i <= compareTermNum; i++)
                {
                    tempDate = minusDate(tempDate);
                }
            }

            // 从结果反推 返回<DateTime, double?>
            KeyValuePair<DateTime, double?> kp = new KeyValuePair<DateTime, double?>();
            // This is an exact date match by linear scan. With no match, kp stays default, with a
            // DateTime.MinValue key and a null value, and callers treat that as having no
            // comparison.
            foreach (var item in doubleValues)
            {
                if (item.Key == tempDate)
                {
                    kp = item;
                    break;
                }
            }
            return kp;
        }

        /// <summary>
        /// 得到周更新频率的日期
        /// </summary>
        /// <param name="doubleValues"></param>
        /// <param name="time"></param>
        private static DateTime GetWeekDate(List<KeyValuePair<DateTime, double?>> doubleValues, DateTime time)
        {
            // Sunday is mapped to 7 so that weeks run from Monday (1) to Sunday (7). For a Sunday,
            // weekFirst is six days earlier and weekEnd is that same Sunday, and both bounds keep
            // time's time of day.
            int dayWeek = time.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)time.DayOfWeek;
            var weekFirst = time.AddDays(1 - dayWeek);
            var weekEnd = time.AddDays(7 - dayWeek);
            // The first record in list order inside the week wins. If no record lies in the week,
            // time comes back unchanged, and the exact match in FunGetLastOne then finds nothing.
            foreach (var item in doubleValues)
            {
                if (item.Key <= weekEnd && item.Key >= weekFirst)
                {
                    time = item.Key;
                    break;
                }
            }
            return time;
        }

        #endregion

        #region SameTermCompare

        /// <summary>
        /// 同期比 数据结果处理
        /// </summary>
        /// <param name="originalValue"></param>
        /// <returns></returns>
        public static MacroIndicatorValue SameTermCompare(MacroIndicatorValue originalValue, ChangeType currentChangeType, bool? isAnnualRate, bool? isSameYear)
        {
            var doubleValues = GetNumValuesList(originalValue.SeriesValues);
            int pointNumber = doubleValues.Count;
            var result = new List<KeyValuePair<DateTime, string>>();

            //等计算方向确定后数据结果处理 +-/
            switch (currentChangeType)
            {
                #region 百分比变化
                case ChangeType.PercentChange://百分比变化 此处百分比可能会再考虑是带%的
                    for (int i = 0; i < pointNumber; i++)
                    {
                        string dataResult = string.Empty;
                        KeyValuePair<DateTime, double?> item = doubleValues[i];
                        DateTime originalDateTime = item.Key;
                        // The comparison date is the same calendar point a year back, adjusted for
                        // the frequency by CheckDate. AddMonths clamps the day, so 29 February
                        // becomes 28 February of the year before.
                        DateTime lastDate = originalDateTime.AddMonths(-12);
                        lastDate = CheckDate(originalValue.Indicator.CurrFrequency, lastDate);

                        //周更新频率另外处理
                        if (originalValue.Indicator.CurrFrequency == DataFrequency.WeeklyUpdate)
                        {
                            var time = GetLastDataForSameTerm(originalValue, item.Key);
                            if (!string.IsNullOrEmpty(time))
                            {
                                double lastData = Convert.ToDouble(time);
                                dataResult = ((item.Value - lastData) * 100 / lastData).ToString();
                            }
                            result.Add(new KeyValuePair<DateTime, string>(item.Key, dataResult));
                            continue;
                        }

                        bool exist = doubleValues.Exists(x => x.Key == lastDate);

                        // When the February date of a year divisible by four is missing, monthly
                        // series retry the next day. This lets a record stored on the 29th match a
                        // date that came out as the 28th.
                        if (lastDate.Year % 4 == 0 && lastDate.Month == 2 && !exist)
                        {
                            if (originalValue.Indicator.CurrFrequency == DataFrequency.MonthlyUpdate)
                            {
                                lastDate = lastDate.AddDays(1);
                                exist = doubleValues.Exists(x => x.Key == lastDate);
                            }
                        }
                        // Unlike LastTermCompare, a non-weekly point with no prior-year record, or
                        // with a null prior-year value, is dropped from the output, so the series
                        // can get shorter.
                        if (!exist)
                        {
                            continue;
                        }
                        // exist has already confirmed that the date is present, so Find returns
                        // that record, though its value may still be null.
                        double? lastData1 = doubleValues.Find(x => x.Key == lastDate).Value;
                        if (lastData1 == null)
                        {
                            continue;
                        }
                        // A current value of 105 against a prior-year value of 100 gives 5.
                        dataResult = ((item.Value - lastData1) * 100 / lastData1).ToString();

                        result.Add(new KeyValuePair<DateTime, string>(doubleValues[i].Key, dataResult));
                    }
                    break;
                #endregion

                #region 差异
                case ChangeType.Difference://差异
                    for (int i = 0; i < pointNumber; i++)
                    {
                        string dataResult = string.Empty;
                        KeyValuePair<DateTime, double?> item = doubleValues[i];
                        DateTime originalDateTime = item.Key;
                        DateTime lastDate = originalDateTime.AddMonths(-12);
                        lastDate = CheckDate(originalValue.Indicator.CurrFrequency, lastDate);
                        //周更新频率另外处理
                        if (originalValue.Indicator.CurrFrequency == DataFrequency.WeeklyUpdate)
                        {
                            var time = GetLastDataForSameTerm(originalValue, item.Key);
                            if (!string.IsNullOrEmpty(time))
                            {
                                double lastData = Convert.ToDouble(time);
                                dataResult = ((item.Value - lastData)).ToString();
                            }
                            result.Add(new KeyValuePair<DateTime, string>(item.Key, dataResult));
                            continue;
                        }

                        bool exist = doubleValues.Exists(x => x.Key == lastDate);

                        if (lastDate.Year % 4 == 0 && lastDate.Month == 2 && !exist)
                        {
                            if (originalValue.Indicator.CurrFrequency == DataFrequency.MonthlyUpdate)
                            {
                                lastDate = lastDate.AddDays(1);
                                exist = doubleValues.Exists(x => x.Key == lastDate);
                            }
                        }
                        if (!exist)
                        {
                            continue;
                        }
                        double? lastData1 = doubleValues.Find(x => x.Key == lastDate).Value;
                        if (lastData1 == null)
                        {
                            continue;
                        }
                        // The difference is in the series' own units, so 105 against 100 gives 5.
                        dataResult = ((item.Value - lastData1)).ToString();
                        result.Add(new KeyValuePair<DateTime, string>(doubleValues[i].Key, dataResult));
                    }
                    break;
                #endregion
                #region 增长速度
                case ChangeType.GrothRate://增长速度
                    for (int i = 0; i < pointNumber; i++)
                    {
                        string dataResult = string.Empty;
                        KeyValuePair<DateTime, double?> item = doubleValues[i];
                        DateTime originalDateTime = item.Key;

                        DateTime lastDate = originalDateTime.AddMonths(-12);
                        lastDate = CheckDate(originalValue.Indicator.CurrFrequency, lastDate);
                        //周更新频率特殊处理
                        if (originalValue.Indicator.CurrFrequency == DataFrequency.WeeklyUpdate)
                        {
                            var time = GetLastDataForSameTerm(originalValue, item.Key);
                            if (!string.IsNullOrEmpty(time))
                            {
                                double lastData = Convert.ToDouble(time);
                                dataResult = (100 * Math.Log((double)(item.Value / lastData))).ToString();
                            }
                            result.Add(new KeyValuePair<DateTime, string>(item.Key, dataResult));
                            continue;
                        }
                        bool exist = doubleValues.Exists(x => x.Key == lastDate);

                        if (lastDate.Year % 4 == 0 && lastDate.Month == 2 && !exist)
                        {
                            if (originalValue.Indicator.CurrFrequency == DataFrequency.MonthlyUpdate)
                            {
                                lastDate = lastDate.AddDays(1);
                                exist = doubleValues.Exists(x => x.Key == lastDate);
                            }
                        }
                        if (!exist)
                        {
                            continue;
                        }
                        double? lastData1 = doubleValues.Find(x => x.Key == lastDate).Value;
                        // The growth rate is 100·ln(current/prior), so 121 against 100 gives about
                        // 19.06. A null on either side drops the point.
                        if ((item.Value != null && lastData1 != null))
                        {
                            dataResult = (100 * Math.Log((double)(item.Value / lastData1))).ToString();
                        }
                        else
                            continue; 
                        result.Add(new KeyValuePair<DateTime, string>(doubleValues[i].Key, dataResult));
                    }
                    break;
                    #endregion
                default:
                    break;
            }

            // SeriesValues is replaced with the filtered results, and a ChangeType with no case
            // leaves it empty.
            originalValue.SeriesValues = result;
            return originalValue;

        }
        #endregion
    }
}

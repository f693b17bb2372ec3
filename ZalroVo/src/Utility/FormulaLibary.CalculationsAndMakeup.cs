/*
 * Transforms the date-keyed string series held in a MacroIndicatorValue: element-wise maths (e^x,
 * 10^x, 1/x), shifting dates by whole frequency periods, combining with a constant or with another
 * indicator's series, replacing or blanking values, and filling gaps between points. The numeric
 * methods parse SeriesValues into nullable doubles through GetNumValuesList or GetNumValuesDic,
 * compute, and store results back as strings. Every transform except CalculateWithConst assigns
 * its result to the passed object's SeriesValues and returns that same instance. Gap filling runs
 * in a fixed order: MakeupZone inserts null placeholders by stepping back one period at a time,
 * ChangeWeekendItemsListLocate optionally repositions valued weekend points, and
 * CalculateEmptyValue then fills the placeholders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalroVo.Entity;
using ZalroVo.Model.Enum;
using ZalroVo.Model.Delegates;
using ZalroVo.BLL;
using EmGraph;

namespace ZalroVo.Utility
{
    public partial class FormulaLibary
    {
        #region 自然对数

        /// <summary>
        /// Replaces each parsed value x with e^x, keeping every date. The input object is modified
        /// and returned rather than copied.
        /// </summary>
        internal static MacroIndicatorValue Exp(MacroIndicatorValue originalValue)
        {
            List<KeyValuePair<DateTime, string>> doubleValues = new List<KeyValuePair<DateTime, string>>();
            List<KeyValuePair<DateTime, double?>> datavs = GetNumValuesList(originalValue.SeriesValues);
            foreach (var item in datavs)
            {
                string vStr = string.Empty;
                // A null parsed value keeps its date but gets an empty string, so the output has
                // exactly one entry per input entry.
                if (item.Value == null)
                {
                    var keypair = new KeyValuePair<DateTime, string>(item.Key, vStr);
                    doubleValues.Add(keypair);
                }
                else
                {
                    // For example, 0 gives 1 and 1 gives about 2.718. Inputs above roughly 709.78
                    // overflow to positive infinity, and that is what gets stored as text.
                    double v = Math.Exp(item.Value.Value);
                    var keypair = new KeyValuePair<DateTime, string>(item.Key, v.ToString());
                    doubleValues.Add(keypair);
                }
            }
            originalValue.SeriesValues = doubleValues;
            return originalValue;
        }

        #endregion
        #region 反对数

        /// <summary>
        /// Replaces each parsed value x with 10^x. For example, 2 gives 100 and -1 gives 0.1.
        /// </summary>
        internal static MacroIndicatorValue AntiLog(MacroIndicatorValue originalValue)
        {
            List<KeyValuePair<DateTime, string>> doubleValues = new List<KeyValuePair<DateTime, string>>();
            List<KeyValuePair<DateTime, double?>> datavs = GetNumValuesList(originalValue.SeriesValues);
            foreach (var item in datavs)
            {
                double? v = item.Value == null ? null : Math.Pow(10, item.Value.Value);
                // ToString on a null double? yields an empty string, so null points end up blank,
                // as they do in Exp.
                var keypair = new KeyValuePair<DateTime, string>(item.Key, v.ToString());
                doubleValues.Add(keypair);
            }
            originalValue.SeriesValues = doubleValues;
            return originalValue;
        }

        #endregion
        #region 倒数

        /// <summary>
        /// Replaces each parsed value x with 1/x. For example, 4 gives 0.25.
        /// </summary>
        internal static MacroIndicatorValue Reciprocal(MacroIndicatorValue originalValue)
        {
            List<KeyValuePair<DateTime, string>> doubleValues = new List<KeyValuePair<DateTime, string>>();
            List<KeyValuePair<DateTime, double?>> datavs = GetNumValuesList(originalValue.SeriesValues);
            foreach (var item in datavs)
            {
                // This is lifted nullable division, so null stays null. Zero does not throw: IEEE
                // double division gives infinity instead.
                double? v = item.Value == null ? null : 1.0 / item.Value;
                var keypair = new KeyValuePair<DateTime, string>(item.Key, v.ToString());
                doubleValues.Add(keypair);
            }
            originalValue.SeriesValues = doubleValues;
            return originalValue;
        }

        #endregion
        #region 领先滞后
        /// <summary>
        /// 根据时间频率和指标偏移量，获取新时间
        /// </summary>
        /// <param name="offsite">偏移量</param>
        /// <param name="frequency">时间频率</param>
        /// <param name="oldtime">旧时间</param>
        /// <returns></returns>
        private static DateTime GetSeriesNextDate(int offsite, DataFrequency frequency, DateTime oldtime)
        {
            // Zero periods returns the input date unchanged without looking up a step function.
            DateTime result = oldtime;
            if (offsite == 0)
                return result;

            // Applies a one-period step function |offsite| times. Positive offsets use the forward
            // table and negative offsets use the backward table. For example, offsite 3 with a
            // monthly frequency calls the forward monthly function three times in a row.
            if (offsite > 0)
            {
                // The step function is looked up by frequency, so that frequency must have an
                // entry in ConstValues.FrequencyAddup.
                FuncGetNewDateFromOld func = ConstValues.FrequencyAddup[frequency];

                for (int i = 1; i <= offsite; i++)
                {
                    result = func(result);
                }
            }
            else
            {
                // Negative offsets step backwards using ConstValues.FrequencyMinusUp for the same
                // frequency.
                FuncGetNewDateFromOld func = ConstValues.FrequencyMinusUp[frequency];

                for (int i = 1; i <= Math.Abs(offsite); i++)
                {
                    result = func(result);
                }
            }

            return result;
        }

        /// <summary>
        /// Moves every point by a whole number of periods of the indicator's current frequency.
        /// Only the dates change; the string values are carried over untouched, including blanks.
        /// </summary>
        public static MacroIndicatorValue Postpone(MacroIndicatorValue originalValue, double postponeNo)//领先滞后
        {
            var keyvalues = new List<KeyValuePair<DateTime, string>>(originalValue.SeriesValues);
            // The cast truncates toward zero, so 2.7 shifts by 2 periods, -1.5 by -1, and any
            // value between -1 and 1 leaves dates as they are.
            int offsite = (int)postponeNo;
            originalValue.SeriesValues = keyvalues.Select(x =>
                                                        {
                                                            DateTime systime = GetSeriesNextDate(offsite, originalValue.Indicator.CurrFrequency, x.Key);
                                                            string value = x.Value;
                                                            return new KeyValuePair<DateTime, string>(systime, value);
                                                        }).ToList();

            return originalValue;
        }

        #endregion
        #region 相减，相除，相加，相乘
        /// <summary>
        /// 获取两个指标对应的值，正确应被到对应的实时历史中
        /// </summary>
        /// <param name="originalValue"></param>
        /// <param name="aimIndicator"></param>
        /// <param name="del"></param>
        /// <returns></returns>
        public static MacroIndicatorValue CalculateWithIndicator(MacroIndicatorValue originalValue, MacroIndicator aimIndicator, FuncCalculateTwoNum del)
        {
            //公式元素指标
            List<MacroIndicator> indics = new List<MacroIndicator> { aimIndicator };
            // Loads the operand indicator's stored series. Only one indicator is requested, so the
            // first result is the one wanted.
            MacroIndicatorValue conItem = DataTransformer.GetMutiIndicatorValues(indics)[0];

            // An operand defined by its own formulas is evaluated first, so it is combined using
            // computed values rather than raw stored ones.
            if (aimIndicator.Formulas != null && aimIndicator.Formulas.Count > 0)
            {
                //当前公式指标中含公式
                conItem = FormulaHelper.RunFormula(new List<MacroIndicatorValue>() { conItem })[0];
            }

            List<KeyValuePair<DateTime, string>> doubleValues = new List<KeyValuePair<DateTime, string>>();
            // Dates of the current series are keys. The first and last keys are taken as the ends
            // of its range.
            Dictionary<DateTime, double?> currIndicValueDic = GetNumValuesDic(originalValue.SeriesValues);
            var list = currIndicValueDic.Keys.ToList();

            int count = list.Count;
            // With zero or one point in the current series there is no span to compare, so the
            // input is returned untouched.
            if (count <= 1)
                return originalValue;
            DateTime benginDate = list[0];
            DateTime endDate = list[count - 1];
            // The absolute difference is used, so the span is right whether the series runs
            // ascending or descending.
            TimeSpan dis1 = benginDate < endDate ? endDate - benginDate : benginDate - endDate;

            //删除指标数据集空值或空字符串
            List<KeyValuePair<DateTime, string>> removeItems = new List<KeyValuePair<DateTime, string>>();
            // Collects operand entries whose value is null or equals DBNull.Value's string form.
            // Removal happens in a second loop because changing a list while enumerating it throws
            // InvalidOperationException.
            foreach (var item in conItem.SeriesValues)
                if (item.Value == null || item.Value == DBNull.Value.ToString())
                    removeItems.Add(item);
            foreach (var item in removeItems)
                conItem.SeriesValues.Remove(item);

            // The operand's cleaned series is parsed the same way, and its span is measured like
            // the current series' span.
            Dictionary<DateTime, double?> aimDic = GetNumValuesDic(conItem.SeriesValues);
            list = (aimDic.Keys).ToList();
            count = list.Count;
            // An operand with fewer than two usable points also leaves the input untouched.
            if (count <= 1)
                return originalValue;
            benginDate = list[0];
            endDate = list[count - 1];
            TimeSpan dis2 = benginDate < endDate ? endDate - benginDate : benginDate - endDate;

            // The output follows the dates of whichever series covers the longer time span; a tie
            // picks the operand's dates. For example, if the current series spans ten years and
            // the operand five, the current series' dates are used. Dates found only in the other
            // series are dropped.
            List<DateTime> dealDates = dis1 > dis2 ? currIndicValueDic.Keys.ToList() : list;
            double? from;
            double? to;
            // A date missing from either series gets an empty string. Otherwise the delegate is
            // called with the current value first and the operand value second, and its result is
            // stored as text.
            foreach (var dealTime in dealDates)
            {
                if (!currIndicValueDic.TryGetValue(dealTime, out from))
                    doubleValues.Add(new KeyValuePair<DateTime, string>(dealTime, string.Empty));
                else if (!aimDic.TryGetValue(dealTime, out to))
                    doubleValues.Add(new KeyValuePair<DateTime, string>(dealTime, string.Empty));
                else
                    doubleValues.Add(new KeyValuePair<DateTime, string>(dealTime, del(from, to).ToString()));
            }
            originalValue.SeriesValues = doubleValues;
            return originalValue;
        }
        /// <summary>
        /// 获取指标对应的值，常量值
        /// </summary>
        /// <param name="originalValue"></param>
        /// <param name="constValue"></param>
        /// <param name="calculateDelegate"></param>
        /// <returns></returns>
        public static MacroIndicatorValue CalculateWithConst(MacroIndicatorValue originalValue,double constValue, FuncCalculateTwoNum calculateDelegate)
        {
            // Unlike the other transforms, this builds a new value with a cloned indicator, so the
            // input object and its list are left as they were.
            MacroIndicatorValue targetValue = new MacroIndicatorValue();
            targetValue.Indicator =  originalValue.Indicator.Clone() as MacroIndicator;
            // The capacity is preset to the input count, since exactly one output entry is added
            // per parsed input entry.
            targetValue.SeriesValues = new List<KeyValuePair<DateTime, string>>(originalValue.SeriesValues.Count);
            List < KeyValuePair<DateTime, double?>> valuesList = GetNumValuesList(originalValue.SeriesValues);
            foreach(var item in valuesList)
            {
                // The delegate receives the nullable parsed value, so how null points come out
                // depends on the delegate passed in.
                string vaStr = calculateDelegate(item.Value, constValue).ToString();
                KeyValuePair<DateTime, string> keyVauePair = new KeyValuePair<DateTime, string>(item.Key, vaStr);
                targetValue.SeriesValues.Add(keyVauePair);
            }
            return targetValue;
        }
        #endregion
        #region 补充数据区间
        /// <summary>
        /// Fills the date range of a series with one entry per frequency period, then computes the
        /// missing values according to makeUpSourceType. It first walks backwards from the end
        /// date, inserting null-valued placeholders for each period date absent from the original
        /// data. If weekend handling is enabled, valued weekend points are then moved. Finally
        /// CalculateEmptyValue fills the placeholders and the result is written back as strings,
        /// with null values becoming empty strings.
        /// </summary>
        public static MacroIndicatorValue MakeupZone(MacroIndicatorValue originalValue, FuncOperateIndicatorValues calculateDelegate, MakeUpSourceType makeUpSourceType,bool isIginalWeekEnd)
        {
            DataFrequency currFrequency = originalValue.Indicator.CurrFrequency;
            // Without a known frequency there is no step function, so the method logs a message
            // and returns the input unchanged.
            if (currFrequency == DataFrequency.Unknow)
            {
                Logger.Write("所选指标频率未知，无法补充区间！");
                return originalValue;
            }
            List<KeyValuePair<DateTime, double?>> dateValues = GetNumValuesList(originalValue.SeriesValues);
            var dates = dateValues.Select(x =>
                                                                                 {
                                                                                     return x.Key;
                                                                                 }).ToList();
            // The first parsed point is treated as the start of the range and the last as its end,
            // so the series is expected in ascending date order.
            DateTime valueBeginTime = dates[0];
            DateTime valueEndTime = dates[dates.Count - 1];

            // Weekend handling applies only when requested and only to daily, weekly, ten-day and
            // half-month data. Daily data then switches to the DailyUpdateExceptWeekEnd step
            // function.
            bool isMakeWeekEnd = isIginalWeekEnd && (originalValue.Indicator.CurrFrequency == DataFrequency.DailyUpdate || originalValue.Indicator.CurrFrequency == DataFrequency.WeeklyUpdate
                || originalValue.Indicator.CurrFrequency == DataFrequency.TenDaysUpdate || originalValue.Indicator.CurrFrequency == DataFrequency.HalfMonthUpdate);
            if (isMakeWeekEnd && currFrequency == DataFrequency.DailyUpdate)
                currFrequency = DataFrequency.DailyUpdateExceptWeekEnd;
            // This function moves a date back by one period. The loop below relies on it always
            // returning an earlier date, so that the walk ends.
            FuncGetNewDateFromOld frequencyDelegate = ConstValues.FrequencyMinusUp[currFrequency];

          
            // With no fill source, the walk starts from the period after today given by
            // GetNearastDate instead of the last data date. The series is therefore extended
            // forward with placeholders up to that date.
            if (makeUpSourceType == MakeUpSourceType.None)
            {
                //到前一个时间之间是没有数据的
                valueEndTime = GetNearastDate(currFrequency);
            }
            // Each pass finds the current date's position, steps one period back, and inserts a
            // null placeholder right before the current date if the stepped date is not among the
            // original dates. When the current date is absent, which happens only when starting
            // from GetNearastDate, the placeholder is appended. The starting date itself is never
            // added. For example, with points at the end of January and April, stepping back from
            // April to March and then from March to February inserts both before April. Stepping
            // back again reaches January, which already exists, and the loop stops.
            for (DateTime date = valueEndTime; date > valueBeginTime; )
            {
                DateTime beforeDate = date;

                int index = dateValues.FindLastIndex(x => x.Key == beforeDate);
                date = frequencyDelegate(date);

                // Weekly dates are further adjusted by GetWeekDate against the existing points
                // before they are checked and inserted.
                if (currFrequency == DataFrequency.WeeklyUpdate)
                { //由周度更新到日度更新（工作日）
                    date = GetWeekDate(dateValues, date);
                }
                // The check uses the original date list, which does not grow as placeholders are
                // added.
                if (!dates.Contains(date))
                {
                    if (index == -1)
                    {
                        dateValues.Add(new KeyValuePair<DateTime, double?>(date, null));
                    }
                    else
                        dateValues.Insert(index, new KeyValuePair<DateTime, double?>(date, null));
                }
            }

            // Valued weekend points are repositioned before filling, so the interpolation sees
            // them in their new places.
            if (isMakeWeekEnd)
                ChangeWeekendItemsListLocate(dateValues);
            CalculateEmptyValue(dateValues, makeUpSourceType);
            var valuse = dateValues.Select(x => new KeyValuePair<DateTime, string>(x.Key, x.Value.ToString())).ToList();
            originalValue.SeriesValues = valuse;
            return originalValue;
        }

        private static DateTime GetNearastDate(DataFrequency updateFrequmecy)
        {
            // Every calculation starts from today's date. Frequencies without a case below return
            // today itself.
            DateTime date = DateTime.Now.Date;

            switch (updateFrequmecy)
            {
                case DataFrequency.YearUpdate:
                    // Yearly data gives the end of next year. For example, any day this year
                    // yields December 31 of the following year.
                    date = new DateTime(date.Year, 12, 31).AddYears(1);
                    break;
                case DataFrequency.HalfYearUpdate:
                    {
                        // The first of June or December, plus seven months minus a day, is the
                        // last day of the next half-year. January to June gives December 31 of
                        // this year; July to December gives June 30 of next year.
                        DateTime mouth = new DateTime(date.Year, date.Month < 7 ? 6 : 12, 1);
                        date = mouth.AddMonths(7).AddDays(-1);
                    }
                    break;
                case DataFrequency.SeasonUpdate:
                    {
                        // Takes the first day of the last month of the current quarter. Adding
                        // four months and subtracting a day then gives the end of the next
                        // quarter. For example, May gives June 1, and then September 30.
                        switch (date.Month)
                        {
                            case 1:
                            case 2:
                            case 3:
                                date = new DateTime(date.Year, 3, 1);
                                break;
                            case 4:
                            case 5:
                            case 6:
                                date = new DateTime(date.Year, 6, 1);
                                break;
                            case 7:
                            case 8:
                            case 9:
                                date = new DateTime(date.Year, 9, 1);
                                break;
                            case 10:
                            case 11:
                            case 12:
                                date = new DateTime(date.Year, 12, 1);
                                break;
                        }
                        date = date.AddMonths(4).AddDays(-1);
                    }
                    break;
                case DataFrequency.MonthlyUpdate:
                    {
                        // The first of this month, plus two months minus a day, is the last day of
                        // next month. For example, a day in May gives June 30.
                        DateTime mouth = new DateTime(date.Year, date.Month, 1);
                        date = mouth.AddMonths(2).AddDays(-1);
                    }
                    break;
                case DataFrequency.HalfMonthUpdate:
                    {
                        // Days 1 to 15 give the last day of this month. Later days give the 15th
                        // of next month.
                        if (date.Day <= 15)
                        {
                            DateTime mouth = new DateTime(date.Year, date.Month, 1);
                            date = mouth.AddMonths(1).AddDays(-1);
                        }
                        else
                        {
                            date = new DateTime(date.Year, date.Month, 15).AddMonths(1);
                        }
                    }
                    break;
                case DataFrequency.TenDaysUpdate:
                    {
                        // Days 1 to 10 give the 20th of this month. Days 11 to 20 give the last
                        // day of this month. Later days give the 10th of next month.
                        if (date.Day <= 10)
                        {
                            date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 20);
                        }
                        else if ((date.Day > 10) && (date.Day <= 20))
                        {
                            DateTime curr= new DateTime(date.Year, date.Month, 1);
                            date = curr.AddMonths(1).AddDays(-1);
                        }
                        else
                        {
                            date = new DateTime(date.Year, date.Month, 10).AddMonths(1);
                        }
                    }
                    break;
                case DataFrequency.WeeklyUpdate:
                    {
                        // Moves forward to the coming Sunday, or stays put if today is Sunday,
                        // then adds a week. For example, a Wednesday moves 4 days to Sunday and
                        // then 7 more.
                        date = date.AddDays(DateTime.Now.DayOfWeek == 0 ? 0 : 7 - (int)DateTime.Now.DayOfWeek);
                        date = date.AddDays(7);
                    }
                    break;
                case DataFrequency.DailyUpdateExceptWeekEnd:
                    {
                        // Normally tomorrow. On a Saturday or a Sunday the result is that
                        // weekend's Saturday, so it never lands on a Sunday.
                        date = date.AddDays(1);
                        if (DateTime.Now.DayOfWeek == DayOfWeek.Saturday)
                            date = date.AddDays(-1);
                        else if (DateTime.Now.DayOfWeek == DayOfWeek.Sunday)
                            date = date.AddDays(-2);
                    }
                    break;
                case DataFrequency.DailyUpdate:
                    date = date.AddDays(1);
                    break;
            }
            return date;
        }
        /// <summary>
        /// 将数据缺失的日期补齐，不用算法，用相邻数据再计算
        /// </summary>
        /// <param name="doubleValues"></param>
        /// <param name="makeUpSourceType"></param>
        private static void CalculateEmptyValue(List<KeyValuePair<DateTime, double?>> doubleValues, MakeUpSourceType makeUpSourceType)
        {
            // Scans right to left. At each position whose left neighbour is null, it finds the
            // nearest non-null entry further left and fills everything strictly between the two.
            // Leading nulls with no non-null value to their left stay null.
            for (int startIndex = doubleValues.Count - 1; startIndex >= 1; startIndex--)
            {
                //不为null  跳过！
                if (!doubleValues[startIndex - 1].Value.HasValue)
                {
                    // Stays -1 when nothing to the left has a value, in which case this gap is
                    // left unfilled.
                    int nextNonemptyIndex = -1;
                    //找到左边第一个非null下标
                    for (int nextIndex = startIndex -1; nextIndex >=0; nextIndex--)
                    {
                        if (doubleValues[nextIndex].Value.HasValue)
                        {
                            nextNonemptyIndex = nextIndex;
                            break;
                        }
                    }
                    if (nextNonemptyIndex != -1)
                    {
                        //找到左边非null值，两者之间内插值
                        for (int index = startIndex - 1; index > nextNonemptyIndex; index--)
                        {
                            // Source types without a case here, such as None, leave the
                            // placeholder null. In that case only the final-entry rule below can
                            // still assign a value.
                            double? emptyResult = null;

                            switch (makeUpSourceType)
                            {
                                // Linear interpolation by position, not by date. For [10, null,
                                // null, 40], index 2 gets 2/3 × 30 + 10 = 30 and index 1 gets 1/3
                                // × 30 + 10 = 20. If the right-hand value is itself null, the
                                // lifted arithmetic yields null.
                                case MakeUpSourceType.AroundAverage:
                                    double rateAround = (index - nextNonemptyIndex) / (double)(startIndex - nextNonemptyIndex);
                                    emptyResult = rateAround * (doubleValues[startIndex].Value - doubleValues[nextNonemptyIndex].Value) + doubleValues[nextNonemptyIndex].Value;
                                    break;
                                // Every gap entry copies the right-hand value. For [10, null,
                                // null, 40] both become 40.
                                case MakeUpSourceType.Next:
                                    emptyResult = doubleValues[startIndex].Value;
                                    break;
                                // Every gap entry copies the left-hand value. For [10, null, null,
                                // 40] both become 10.
                                case MakeUpSourceType.Previose:
                                    emptyResult = doubleValues[nextNonemptyIndex].Value;
                                    break;
                            }
                            doubleValues[index] = new KeyValuePair<DateTime, double?>(doubleValues[index].Key, emptyResult);
                        }
                    }
                }
            }
            //最后一个为null，取前一个值
            if (!doubleValues[doubleValues.Count - 1].Value.HasValue)
            {
                // A null final entry takes the second-to-last value, as filled above. This rule
                // needs the list to hold at least two entries.
                doubleValues[doubleValues.Count - 1] = new KeyValuePair<DateTime, double?>(doubleValues[doubleValues.Count - 1].Key, doubleValues[doubleValues.Count - 2].Value);
            }
        }
        #endregion
        #region 改变周度更新时的周末内容到前一个工作日
        private static void ChangeWeekendItemsListLocate(List<KeyValuePair<DateTime, double?>> doubleValues)
        {
            // Selects only Saturday and Sunday entries that hold a value. Weekend placeholders
            // without a value stay where they are.
            List<KeyValuePair<DateTime, double?>> weekWorkEnds = doubleValues.Where(item => (item.Key.DayOfWeek == DayOfWeek.Saturday || item.Key.DayOfWeek == DayOfWeek.Sunday) && item.Value.HasValue).ToList();
            // The selected entries are processed in reverse of their list order, so the latest is
            // reinserted first.
            weekWorkEnds.Reverse();
            foreach (var doubleValueItem in weekWorkEnds)
            {
                doubleValues.Remove(doubleValueItem);
            }
            foreach (var doubleValueItem in weekWorkEnds)
            {
                int index = -1;
                // Scans from the end for the last remaining entry with an earlier date. The moved
                // item goes right after it, or to position 0 if no entry is earlier.
                for (int i = doubleValues.Count - 1; i >= 0; i--)
                {
                    if (doubleValues[i].Key < doubleValueItem.Key)
                    {
                        index = i + 1;
                        break;
                    }
                }
                doubleValues.Insert(index == -1 ? 0 : index, doubleValueItem);
            }
        }

        /// <summary>
        /// 以当前位置的数据查找之前的非空数据
        /// </summary>
        /// <param name="doubleValues"></param>
        /// <param name="currIndex"></param>
        /// <returns></returns>
        private static double? GetBeforeNoneEmptyOne(List<KeyValuePair<DateTime, double?>> doubleValues, int currIndex)
        {
            // Here emptiness means NaN, not null. The scan reads .Value.Value directly, so each
            // entry it visits must hold a value.
            double? beforeHasValue = null;
            int i = currIndex - 1;
            // Checks indices from currIndex - 1 down to 1 and returns the first value that is not
            // NaN, or null if there is none.
            for (int index = i; index > 0; index--)
            {
                if (!double.IsNaN(doubleValues[index].Value.Value))
                {
                    beforeHasValue = doubleValues[index].Value;
                    break;
                }
            }
            return beforeHasValue;
        }
        /// <summary>
        /// 以当前位置的数据查找之后的非空数据
        /// </summary>
        /// <param name="doubleValues"></param>
        /// <param name="currIndex"></param>
        /// <returns></returns>
        private static double? GetAfterNoneEmptyOne(List<KeyValuePair<DateTime, double?>> doubleValues, int currIndex)
        {
            double? afterHasValue = null;
            int i = currIndex + 1;
            // Checks indices from currIndex + 1 up to Count - 2; the last entry is outside the
            // range. Returns the first value that is not NaN, or null if there is none.
            for (int j = doubleValues.Count - 1, index = i; index < j; index++)
            {
                if (!double.IsNaN(doubleValues[index].Value.Value))
                {
                    afterHasValue = doubleValues[index].Value;
                    break;
                }
            }
            return afterHasValue;
        }

        #endregion
        #region 根据现在的时间来判断是否需要更新，月度，季度，年度

        /// <summary>
        /// 根据现在的时间来判断是否需要更新，月度，季度，年度
        /// </summary>
        /// <param name="updateFrequency"></param>
        /// <param name="lastDateTime"></param>
        /// <returns></returns>
        private static bool IsMeetCurrent(DataFrequency updateFrequency, DateTime lastDateTime)
        {
            // Frequencies other than yearly, monthly and quarterly always count as not current.
            bool isCurrrent = false;
            switch (updateFrequency)
            {
                case DataFrequency.YearUpdate:
                    isCurrrent = lastDateTime.Year == DateTime.Now.Year;
                    break;
                case DataFrequency.MonthlyUpdate:
                    isCurrrent = lastDateTime.Year == DateTime.Now.Year && lastDateTime.Month == DateTime.Now.Month;
                    break;
                case DataFrequency.SeasonUpdate:
                    // Quarterly counts as current when the year matches and the months are at most
                    // three apart. For example, March and June count as current, while January and
                    // May do not.
                    isCurrrent = lastDateTime.Year == DateTime.Now.Year && Math.Abs(lastDateTime.Month - DateTime.Now.Month) <= 3;
                    break;
            }

            return isCurrrent;
        }

        #endregion
        #region 替换所有值
        /// <summary>
        /// Swaps values by exact text match. Each non-empty value equal to oldValue.ToString() is
        /// replaced by newValue.ToString() at the same position. A stored "1.50" therefore does not
        /// match an oldValue of 1.5, whose text is "1.5".
        /// </summary>
        public static MacroIndicatorValue Replace(MacroIndicatorValue originalValue, double oldValue, double newValue)
        {
            // The loop edits a copy of the list, which then replaces SeriesValues, so the original
            // list object is left unmodified.
            List<KeyValuePair<DateTime, string>> keyValuePair = new List<KeyValuePair<DateTime, string>>(originalValue.SeriesValues);
            for (int i = 0; i < keyValuePair.Count; i++)
            {
                KeyValuePair<DateTime, string> containPair = keyValuePair[i];
                if (!string.IsNullOrEmpty(containPair.Value) && containPair.Value == oldValue.ToString())
                {
                    // RemoveAt followed by Insert at the same index replaces the entry without
                    // changing the order or the count.
                    keyValuePair.RemoveAt(i);
                    keyValuePair.Insert(i, new KeyValuePair<DateTime, string>(containPair.Key, newValue.ToString()));
                }
            }
            originalValue.SeriesValues = keyValuePair;
            return originalValue;
        }
        #endregion
        #region 截断时间区间
        /// <summary>
        /// Blanks values outside the inclusive range from benginDate to endDate without removing
        /// their dates, so the series keeps its length and positions.
        /// </summary>
        internal static MacroIndicatorValue CutByTime(MacroIndicatorValue originalValue, DateTime benginDate, DateTime endDate)
        {
            List<KeyValuePair<DateTime, string>> keyValuePair = new List<KeyValuePair<DateTime, string>>(originalValue.SeriesValues);
            for (int i = 0; i < keyValuePair.Count; i++)
            {
                KeyValuePair<DateTime, string> containPair = keyValuePair[i];
                // Both bounds are inclusive: points dated exactly benginDate or endDate keep their
                // values.
                if (containPair.Key < benginDate || containPair.Key > endDate)
                {
                    keyValuePair.RemoveAt(i);
                    keyValuePair.Insert(i, new KeyValuePair<DateTime, string>(containPair.Key, string.Empty));
                }
            }
            originalValue.SeriesValues = keyValuePair;
            return originalValue;
        }
        #endregion
    }
}

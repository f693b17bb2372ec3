/*
 * Turns an indicator's series of dated string values into derived series: trailing and centred
 * moving averages, rolling and cumulative sums and averages, seasonal adjustment, exponential
 * smoothing, and natural log, base-10 log and square root. Most transforms first turn SeriesValues
 * into a numeric list with GetNumValuesList and compute one result per input date. They then write
 * a new list of date/string pairs back into SeriesValues and return the same object, so the
 * caller's instance is changed in place. Positions without a full window get an empty string, and
 * some invalid inputs go to ReturnEmptyValue instead. Private helpers handle calendar details:
 * moving a 28 February date, finding the Sunday of a week, and finding the value for the same week
 * one year earlier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalroVo.Entity;
using ZalroVo.Model.Delegates;
using ZalroVo.Model.Enum;

namespace ZalroVo.Utility
{
   public partial class FormulaLibary
    {
        #region 辅助方法

        /// <summary>
        /// For half-month and ten-day frequencies, a February date whose next day is the 29th moves
        /// forward one day, and all other dates are returned unchanged. For example, 2024-02-28
        /// becomes 2024-02-29, while 2023-02-28 stays because its next day is 1 March.
        /// </summary>
        private static DateTime CheckDate(DataFrequency currFrequency, DateTime lastDate)
        {
            if (currFrequency == DataFrequency.HalfMonthUpdate || currFrequency == DataFrequency.TenDaysUpdate)
            {
                if (lastDate.Month == 2)
                {
                    if (lastDate.AddDays(1).Day == 29)
                    {
                        lastDate = lastDate.AddDays(1);
                    }
                }
            }
            return lastDate;
        }

        /// <summary>
        /// Looks up the value for the same week one year before thisDate, and returns an empty
        /// string when nothing is found.
        /// </summary>
        private static string GetLastDataForSameTerm(MacroIndicatorValue Indicator, DateTime thisDate)
        {
            string lastValue = string.Empty;

            DateTime lastDate = thisDate.AddMonths(-12);

            // This is the day of week of 1 January, renumbered so that Monday is 1 and Sunday is 7
            // instead of 0.
            int thisWeekDay = (int)new DateTime(thisDate.Year, 1, 1).DayOfWeek;
            if (new DateTime(thisDate.Year, 1, 1).DayOfWeek == 0)
                thisWeekDay = 7;

            int lastWeekDay = (int)new DateTime(lastDate.Year, 1, 1).DayOfWeek;
            if (new DateTime(lastDate.Year, 1, 1).DayOfWeek == 0)
                lastWeekDay = 7;

            // Week index within its year is floor((DayOfYear + weekday of 1 January - 2) / 7), and
            // weekNo is this year's index minus last year's index. For 2024-01-08, 1 January is a
            // Monday (1), so (8+1-2)/7 floors to 1. For 2023-01-08, 1 January is a Sunday (7), so
            // (8+7-2)/7 also floors to 1, which gives weekNo 0.
            double weekNo = Math.Floor((double)(thisDate.DayOfYear + thisWeekDay-2) / 7) - Math.Floor((double)(lastDate.DayOfYear + lastWeekDay-2) / 7);

            // Shifts last year's date by whole weeks so that it falls in the same-numbered week as
            // thisDate.
            lastDate = lastDate.AddDays((int)weekNo*7);

            // When the exact date exists, lastValue takes the value stored on that date.
            bool existLast = Indicator.SeriesValues.Exists(x=>x.Key == lastDate);
            if (existLast)
            {
                lastValue = Indicator.SeriesValues.Find(x => x.Key == lastDate).Value;
            }

            if (!existLast)
            {
                // Copies the series into a date-keyed dictionary for lookups; if dates repeat, the
                // later entry overwrites the earlier one.
                Dictionary<DateTime, string> Doubles = new Dictionary<DateTime, string>();
                foreach (var d in Indicator.SeriesValues)
                {
                    Doubles[d.Key] = d.Value;
                }

                // The search window runs from the Monday six days before the week's Sunday up to
                // that Sunday. If that start falls in the previous year, it is clipped to 1
                // January, so the scan stays inside one year.
                DateTime endDate = GetSunDayOfTheWeek(lastDate);
                FuncGetNewDateFromOld move = ConstValues.FrequencyAddup[DataFrequency.DailyUpdate];

                DateTime firstDate = endDate.AddDays(-6);
                if (firstDate.Year < endDate.Year)
                {
                    firstDate = new DateTime(endDate.Year,1,1);
                }

                // Only weekly series are searched; for any other frequency an inexact date leaves
                // lastValue empty.
                switch (Indicator.Indicator.CurrFrequency)
                {
                    case DataFrequency.WeeklyUpdate:
                        // Steps day by day with the daily step function from
                        // ConstValues.FrequencyAddup and takes the first date in the window that
                        // has a value. The inner break leaves the while loop, and the outer break
                        // leaves the switch.
                        while (firstDate <= endDate)
                        {
                            if (Doubles.ContainsKey(firstDate))
                            {
                                lastValue = Doubles[firstDate];
                                break;
                            }
                            else
                            {
                                firstDate = move(firstDate);
                            }
                        }
                        break;
                }
            }
            return lastValue;
        }

        /// <summary>
        /// Returns the Sunday on or after lastDate; a Sunday matches no case and is returned as is.
        /// For example, a Wednesday moves forward 4 days.
        /// </summary>
        private static DateTime GetSunDayOfTheWeek(DateTime lastDate)
        {
            DateTime retDate = lastDate;
            switch (lastDate.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    retDate = lastDate.AddDays(6);
                    break;
                case DayOfWeek.Tuesday:
                    retDate = lastDate.AddDays(5);
                    break;
                case DayOfWeek.Wednesday:
                    retDate = lastDate.AddDays(4);
                    break;
                case DayOfWeek.Thursday:
                    retDate = lastDate.AddDays(3);
                    break;
                case DayOfWeek.Friday:
                    retDate = lastDate.AddDays(2);
                    break;
                case DayOfWeek.Saturday:
                    retDate = lastDate.AddDays(1);
                    break;
            }
            return retDate;
        }
        #endregion

        /// <summary>
        /// Trailing moving average: each position from termsNo-1 on averages the termsNo values
        /// ending there, and earlier positions are empty. Average over double? skips nulls, and a
        /// window that is all null gives null, whose ToString is empty. Example: termsNo 3 over
        /// 1,2,3,4 gives "", "", 2, 3.
        /// </summary>
        public static MacroIndicatorValue MoveAverage(MacroIndicatorValue originalValue, int termsNo)
        {
            if (termsNo < 1)
            {
                return ReturnEmptyValue(originalValue);
            }
            
            List<KeyValuePair<DateTime, double?>> doubleValues = GetNumValuesList(originalValue.SeriesValues);

            int iCount = doubleValues.Count;

            int emptyCount = termsNo - 1;

            List<KeyValuePair<DateTime, string>> stringValues = new List<KeyValuePair<DateTime, string>>(iCount);

            for (int i = 0; i < iCount; i++)
            {
                if (i < emptyCount)
                {
                    stringValues.Add(new KeyValuePair<DateTime,string>(doubleValues[i].Key, string.Empty));
                }
                else
                {
                    // Skip(i - emptyCount).Take(termsNo) covers indices i-termsNo+1 through i, and
                    // each window is recomputed from scratch.
                    var avger = doubleValues.Skip(i - emptyCount).Take(termsNo).Average(x=>x.Value);
                    stringValues.Add(new KeyValuePair<DateTime, string>(doubleValues[i].Key, avger.ToString()));
                }
            }
            originalValue.SeriesValues = stringValues;
            return originalValue;
        }

        /// <summary>
        /// Running total of the numeric values. With IsSameYear the total restarts at the first
        /// entry of each calendar year. Value.Value throws on a null entry, so every value must be
        /// present.
        /// </summary>
        public static MacroIndicatorValue AddUpValue(MacroIndicatorValue originalValue,bool IsSameYear)
        {
            List<KeyValuePair<DateTime, double?>> doubleValues = GetNumValuesList(originalValue.SeriesValues);

            int iCount = doubleValues.Count;

            List<KeyValuePair<DateTime, string>> stringValues = new List<KeyValuePair<DateTime, string>>(iCount);

            if (!IsSameYear)
            {
                for (int i = 0; i < iCount; i++)
                {
                    // Sums everything from the start through index i; for example, 2,3,5 gives
                    // 2,5,10.
                    double addVal = doubleValues.Take(i + 1).Sum(x=>x.Value.Value);
                    stringValues.Add(new KeyValuePair<DateTime, string>(doubleValues[i].Key, addVal.ToString()));
                }
            }
            else
            {
                Func<KeyValuePair<DateTime, double?>, bool> lamda = null;
                for (int i = 0; i < iCount;)
                {
                    // Finds the first entry whose year matches entry i, and the sum covers indices
                    // firstValIndex through i. Example: 2022-11, 2022-12, 2023-01, 2023-02 with
                    // values 1,2,3,4 gives 1,3,3,7.
                    var dateKey = doubleValues.First(lamda = (KeyValuePair<DateTime, double?> x) => x.Key.Year == doubleValues[i].Key.Year);
                    //第一个值的索引
                    int firstValIndex = doubleValues.IndexOf(dateKey);
                    double addVal = doubleValues.Skip(firstValIndex).Take(i + 1 - firstValIndex).Sum(x => x.Value.Value);
                    stringValues.Add(new KeyValuePair<DateTime, string>(doubleValues[i].Key, addVal.ToString()));
                    i++;
                }
            }
            originalValue.SeriesValues = stringValues;

            return originalValue;
        }

        /// <summary>
        /// Running average, either from the start or restarting each calendar year when IsSameYear
        /// is set. Unlike AddUpValue, null values are skipped by Average instead of throwing, and a
        /// span with no values yields an empty string.
        /// </summary>
        public static MacroIndicatorValue AddUpAverage(MacroIndicatorValue originalValue, bool IsSameYear)
        {
            List<KeyValuePair<DateTime, double?>> doubleValues = GetNumValuesList(originalValue.SeriesValues);

            int iCount = doubleValues.Count;

            List<KeyValuePair<DateTime, string>> stringValues = new List<KeyValuePair<DateTime, string>>(iCount);

            if (!IsSameYear)
            {
                for (int i = 0; i < iCount; i++)
                {
                    string addVal = doubleValues.Take(i + 1).Average(x => x.Value).ToString();
                    stringValues.Add(new KeyValuePair<DateTime, string>(doubleValues[i].Key, addVal));
                }
            }
            else
            {
                Func<KeyValuePair<DateTime, double?>, bool> lamda = null;
                for (int i = 0; i < iCount; )
                {
                    var dateKey = doubleValues.First(lamda = (KeyValuePair<DateTime, double?> x) => x.Key.Year == doubleValues[i].Key.Year);
                    //第一个值的索引
                    int firstValIndex = doubleValues.IndexOf(dateKey);
                    Func<KeyValuePair<DateTime, double?>, double?> tempSelcor = (KeyValuePair<DateTime, double?> x) => x.Value;
                    // Averages indices firstValIndex through i. For example, in-year values 4,6,8
                    // give 4,5,6.
                    double? addVal = doubleValues.Skip(firstValIndex).Take(i + 1 - firstValIndex).Average(tempSelcor);
                    string valToSet = addVal.HasValue ? addVal.Value.ToString() : string.Empty;
                    stringValues.Add(new KeyValuePair<DateTime, string>(doubleValues[i].Key, valToSet));
                    i++;
                }
            }
            originalValue.SeriesValues = stringValues;

            return originalValue;
        }

        /// <summary>
        /// 滚动求和。
        /// </summary>
        /// <param name="originalValue"></param>
        /// <param name="termsNo"></param>
        /// <returns></returns>
        public static MacroIndicatorValue ScrollSum(MacroIndicatorValue originalValue, int termsNo)
        {
            // Rolling sum over a trailing window of termsNo values, laid out like MoveAverage: the
            // first termsNo-1 positions are empty. Example: termsNo 2 over 1,2,3 gives "", 3, 5. A
            // null inside any window throws through Value.Value.
            if (termsNo < 1)
            {
                return ReturnEmptyValue(originalValue);
            }

            List<KeyValuePair<DateTime, double?>> doubleValues = GetNumValuesList(originalValue.SeriesValues);

            int iCount = doubleValues.Count;

            int emptyCount = termsNo - 1;

            List<KeyValuePair<DateTime, string>> stringValues = new List<KeyValuePair<DateTime, string>>(iCount);

            for (int i = 0; i < iCount; i++)
            {
                if (i < emptyCount)
                {
                    stringValues.Add(new KeyValuePair<DateTime, string>(doubleValues[i].Key, string.Empty));
                }
                else
                {
                    var avger = doubleValues.Skip(i - emptyCount).Take(termsNo).Sum(x => x.Value.Value);
                    stringValues.Add(new KeyValuePair<DateTime, string>(doubleValues[i].Key, avger.ToString()));
                }
            }
            originalValue.SeriesValues = stringValues;
            return originalValue;
        }

        //中心移动平均
        public static MacroIndicatorValue MiddleMoveAverage(MacroIndicatorValue originalValue, int termsNo)
        {
            // Centred moving average: needSkipCount positions at each end stay empty. Series
            // shorter than termsNo go to ReturnEmptyValue.
            List<KeyValuePair<DateTime, double?>> doubleValues = GetNumValuesList(originalValue.SeriesValues);

            int iCount = doubleValues.Count;

            bool isSingle = termsNo % 2 == 1;
            // For odd termsNo this is (termsNo-1)/2, so 5 gives 2 on each side; for even termsNo
            // it is termsNo/2, so 4 gives 2.
            int needSkipCount = isSingle ? (termsNo - 1) / 2 : termsNo / 2;

            List<KeyValuePair<DateTime, string>> stringValues = new List<KeyValuePair<DateTime, string>>(iCount);

            //元素的个数应该大于序列长度
            if (iCount < termsNo)
            {
                return ReturnEmptyValue(originalValue);
            }

            if (isSingle)
            {
                for (int i = 0; i < iCount; i++)
                {
                    // An odd window is centred on i. With 5 values and termsNo 3, indices 0 and 4
                    // are empty, and index 1 averages indices 0 to 2.
                    if (i < needSkipCount || i > iCount - needSkipCount - 1)
                    {
                        stringValues.Add(new KeyValuePair<DateTime, string>(doubleValues[i].Key, string.Empty));
                    }
                    else
                    {
                        double? avger = doubleValues.Skip(i - needSkipCount).Take(termsNo).Average(x => x.Value);
                        stringValues.Add(new KeyValuePair<DateTime, string>(doubleValues[i].Key, avger.ToString()));
                    }
                }
            }
            else
            {
                for (int i = 0; i < iCount; i++)
                {
                    if (i < needSkipCount || i > iCount - needSkipCount - 1)
                    {
                        stringValues.Add(new KeyValuePair<DateTime, string>(doubleValues[i].Key, string.Empty));
                    }
                    else
                    {
                        // An even window has no middle element, so two adjacent windows are
                        // averaged. With termsNo 4 at i=2, the windows are indices 0 to 3 and 1 to
                        // 4, and their mean is taken. At the last allowed i, the second window
                        // ends exactly at the last element.
                        double? avger = doubleValues.Skip(i - needSkipCount).Take(termsNo).Average(x => x.Value);
                        double? avger2 = doubleValues.Skip(i - needSkipCount + 1).Take(termsNo).Average(x => x.Value);
                        // If either window average is null the result is null, and it is written
                        // as an empty string; other results use six decimals.
                        double? val = ((avger != null && avger2 != null) ? avger + avger2 : null) / 2;
                        string strVal = val.HasValue ? val.Value.ToString("F6") : string.Empty;
                        stringValues.Add(new KeyValuePair<DateTime, string>(doubleValues[i].Key, strVal));
                    }
                }
            }
            originalValue.SeriesValues = stringValues;
            return originalValue;
        }

        /// <summary>
        /// 季节性调整( Seasonal Adjustment )
        /// </summary>
        /// <param name="originalValue"></param>
        /// <returns></returns>
        public static MacroIndicatorValue SeasonJust(MacroIndicatorValue originalValue)
        {
            // Ratio adjustment: each value is divided by its calendar month's mean over all years,
            // relative to the overall mean. Quarterly series are also grouped by calendar month,
            // so each quarter's month acts as its season. Only monthly or quarterly series are
            // accepted, with at least 12 or 4 values. Example: January mean 110, overall mean 100,
            // so a January value of 121 becomes 121/1.1 = 110.00000.
            List<KeyValuePair<DateTime, double?>> doubleValues = GetNumValuesList(originalValue.SeriesValues);
            int valueCount = doubleValues.Count;

            if (originalValue.Indicator.CurrFrequency != DataFrequency.SeasonUpdate
                && originalValue.Indicator.CurrFrequency != DataFrequency.MonthlyUpdate)
            {
                Logger.Write("所选指标[{0}]频率不是年和月，没有办法进行季节性调整！", originalValue.Indicator.MacroName);
                return ReturnEmptyValue(originalValue);
            }

            if (originalValue.Indicator.CurrFrequency == DataFrequency.SeasonUpdate && valueCount < 4)
            {
                Logger.Write("所选指标[{0}]观察值太少，不足一年，没有办法进行季节性调整！", originalValue.Indicator.MacroName);
                return ReturnEmptyValue(originalValue);
            }
            if (originalValue.Indicator.CurrFrequency == DataFrequency.MonthlyUpdate && valueCount < 12)
            {
                Logger.Write("所选指标[{0}]观察值太少，不足一年，没有办法进行季节性调整！", originalValue.Indicator.MacroName);
                return ReturnEmptyValue(originalValue);
            }
            double[] monthAverageVals = GetMonthAverage(doubleValues);

            // The overall mean counts only entries that have a value.
            double allAvg = doubleValues.Where(x=>x.Value.HasValue).Average(x => x.Value).Value;

            List<KeyValuePair<DateTime,string>> stringValues = new List<KeyValuePair<DateTime,string>>();
            foreach (var v in doubleValues)
            {
                double monthAvg = monthAverageVals[v.Key.Month - 1];
                if (v.Value != null)
                {
                    double avgVal = v.Value.Value / (monthAvg / allAvg);
                    KeyValuePair<DateTime, string> keyValue = new KeyValuePair<DateTime, string>(v.Key, avgVal.ToString("F5"));
                    stringValues.Add(keyValue);
                }
                else
                {
                    KeyValuePair<DateTime, string> keyValue = new KeyValuePair<DateTime, string>(v.Key, string.Empty);
                    stringValues.Add(keyValue);
                }
                
            }
            originalValue.SeriesValues = stringValues;

            return originalValue;
        }

        /// <summary>
        /// Builds twelve per-month means indexed by month minus one. A month with no entries gets
        /// 0.
        /// </summary>
        private static double[] GetMonthAverage(IEnumerable<KeyValuePair<DateTime, double?>> doubleValues)
        {
            double[] doubleVal = new double[12];
            List<KeyValuePair<DateTime, double?>> tempList;
            double? dCount;
            for (int i = 0; i < 12; i++)
            {
                tempList = doubleValues.Where(x => x.Key.Month == i + 1).ToList();
                if (tempList.Count == 0)
                {
                    doubleVal[i] = 0;
                    continue;
                }
                dCount = doubleValues.Where(x => x.Key.Month == i + 1).Average(x => (double?)x.Value.Value);
                doubleVal[i] = dCount.HasValue ? (double)dCount.Value : double.NaN;
            }
            return doubleVal;
        }

        /// <summary>
        /// 指标平滑处理
        /// 公式S(t)=aZ(t)+(1-a)S(t-1)
        /// </summary>
        /// <param name="originalValue"></param>
        /// <param name="alphaValue"></param>
        /// <returns></returns>
        public static MacroIndicatorValue IndicatorSmooth(MacroIndicatorValue originalValue, double alphaValue)
        {
            // Exponential smoothing with weight alphaValue. S(t-1) is seeded with the first value,
            // so the first output equals that value: for alpha 0.5, values 10 and 20 give 10 and
            // 15. A null value makes that result null, and because it is carried forward as
            // S(t-1), every later output is empty too.
            List<KeyValuePair<DateTime, string>> stringValues = new List<KeyValuePair<DateTime, string>>();
            List<KeyValuePair<DateTime, double?>> doubleValues = GetNumValuesList(originalValue.SeriesValues);
            int iCount = doubleValues.Count;

            //S(t-1)
            double? lastSt = doubleValues[0].Value;

            for (int i = 0; i < iCount; i++)
            {
                var currVal = doubleValues[i];
                double? Vt = currVal.Value * alphaValue;
                double? VTMinusX = (1 - alphaValue) * lastSt;
                double? smoothD = Vt + VTMinusX;
                string val = smoothD.ToString();

                KeyValuePair<DateTime, string> sv = new KeyValuePair<DateTime, string>(doubleValues[i].Key, val);
                stringValues.Add(sv);

                lastSt = smoothD;
            }
            originalValue.SeriesValues = stringValues;
            return originalValue;
        }

        /// <summary>
        /// Works on the raw strings without GetNumValuesList: null or empty entries stay empty, and
        /// others are parsed with the current culture. They are written as the natural log to five
        /// decimals, so 0 gives negative infinity and negatives give NaN.
        /// </summary>
        internal static MacroIndicatorValue Ln(MacroIndicatorValue originalValue)
        {
            originalValue.SeriesValues = originalValue.SeriesValues.Select
                (x =>
                {
                    var keyVal = x.Key;
                    var strVal = string.IsNullOrEmpty(x.Value) ? string.Empty : Math.Log(double.Parse(x.Value)).ToString("F5");
                    return new KeyValuePair<DateTime, string>(keyVal, strVal);
                }).ToList();
            return originalValue;
        }

        /// <summary>
        /// Same as Ln but with base 10; for example, "1000" becomes 3 to five decimals.
        /// </summary>
        internal static MacroIndicatorValue Log(MacroIndicatorValue originalValue)
        {
            originalValue.SeriesValues = originalValue.SeriesValues.Select
                (x =>
                {
                    var keyVal = x.Key;
                    var strVal = string.IsNullOrEmpty(x.Value) ? string.Empty : Math.Log10(double.Parse(x.Value)).ToString("F5");
                    return new KeyValuePair<DateTime, string>(keyVal, strVal);
                }).ToList();
            return originalValue;
        }
        /// <summary>
        /// Same string mapping using the square root, so negative inputs produce NaN.
        /// </summary>
        internal static MacroIndicatorValue Sqrt(MacroIndicatorValue originalValue)
        {
            originalValue.SeriesValues = originalValue.SeriesValues.Select
                (x =>
                {
                    var keyVal = x.Key;
                    var strVal = string.IsNullOrEmpty(x.Value) ? string.Empty : Math.Sqrt(double.Parse(x.Value)).ToString("F5");
                    return new KeyValuePair<DateTime, string>(keyVal, strVal);
                }).ToList();
            return originalValue;
        }
    }
}

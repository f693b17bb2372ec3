/*
 * Trims and aligns the date-keyed series of MacroIndicatorValue objects before they are charted
 * together. CutValueListByTimeSetting is the null-tolerant entry point. It hands a time setting to
 * CutValuesByTimeSetting, which filters each item's SeriesValues in place by a date range, by a
 * count of trailing points, or by a span before the newest date. MergeIndicatorValueDate puts the
 * series on one shared date axis. A lone series is only put in ascending order, while several
 * series are rebuilt so each has one entry per base date, with an empty string where it had no
 * value. Both methods change the items they receive and return the same list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalroVo.Entity;
using ZalroVo.Model.Enum;
using ZalroVo.Utility;



namespace ZalroVo.BLL
{
    public static class IndicatorsValueBLL
    {
        /// <summary>
        /// With no time setting the input list is returned untouched; otherwise its items are cut
        /// in place.
        /// </summary>
        public static List<MacroIndicatorValue> CutValueListByTimeSetting(List<MacroIndicatorValue> dataSource,
            TimeSettingResult result)
        {
            if (result != null)
            {
                return CutValuesByTimeSetting(dataSource, result);
            }
            return dataSource;
        }

        public static List<MacroIndicatorValue> CutValuesByTimeSetting(List<MacroIndicatorValue> valueList, TimeSettingResult timeSetting)
        {
            // Any SetType not listed below leaves every series unchanged.
            switch (timeSetting.SetType)
            {
                case TimeSettingType.All:
                case TimeSettingType.BeginFrom:
                case TimeSettingType.Between:

                    foreach (MacroIndicatorValue item in valueList)
                    {
                        // Keeps the points whose date lies inside TimeDuration, both ends
                        // included.
                        item.SeriesValues = item.SeriesValues.Where(p => p.Key <= timeSetting.TimeDuration.EndTime && p.Key >= timeSetting.TimeDuration.BeginTime).ToList();
                    }
                    break;
                case TimeSettingType.LastSeveralUnit:
                    if (timeSetting.LastNumbers.Key == TimeUnit.ObserveValue)      //列数统计
                    {
                        #region LastestMonths
                        // The counts come from the first series only, so every series gets the
                        // same skip and take. Example: 10 points with LastNumbers.Value 3 give
                        // skip 7 and take 3, keeping the last 3. With Value 12 the skip is -2,
                        // which Skip treats as zero, so all 10 remain.
                        int totalCount = valueList[0].SeriesValues.Count;
                        int takeCount = timeSetting.LastNumbers.Value;
                        int skipCount = totalCount - timeSetting.LastNumbers.Value;
                        foreach (MacroIndicatorValue item in valueList)
                        {
                            item.SeriesValues = item.SeriesValues.Skip(skipCount).Take(takeCount).ToList();
                        }
                        #endregion
                    }
                    else
                    {
                        #region datetime
                        MacroIndicatorValue firstSeries = valueList.FirstOrDefault(p => p.SeriesValues != null && p.SeriesValues.Count > 0);
                        if (firstSeries == null)
                        {
                            // No series has any data, so nothing is cut.
                            break;
                        }
                        Int32 valueCount = firstSeries.SeriesValues.Count;
                        // The newest date is taken from the last element of the first non-empty
                        // series, so the series must be in ascending order.
                        DateTime maxDate = firstSeries.SeriesValues[valueCount - 1].Key;
                        // Points dated exactly at cutDate are dropped; only later ones stay.
                        DateTime cutDate = DateTimeHelper.GetTimesBefore(timeSetting.LastNumbers, maxDate);
                        foreach (MacroIndicatorValue item in valueList)
                        {
                            item.SeriesValues = item.SeriesValues.Where(p => p.Key > cutDate).ToList();
                        }
                        #endregion
                    }
                    break;
            }

      

            return valueList;
        }

        public static List<MacroIndicatorValue> MergeIndicatorValueDate(List<MacroIndicatorValue> valueList,out List<DateTime> baseDates)
        {
            baseDates = null;
            if (valueList.Count == 1)
            {
                #region singleChart
                // Only the first two points are compared. A descending series is flipped to
                // ascending, and a series with zero or one point is left as it is.
                if (valueList[0].SeriesValues.Count > 1)
                {
                    var firstDate = valueList[0].SeriesValues[0];
                    var lastdate = valueList[0].SeriesValues[1];

                    if (firstDate.Key > lastdate.Key)                        
                    { 
                        valueList[0].SeriesValues.Reverse();
                    }
                }

                baseDates =FormulaLibary.GetNumValuesDic(valueList[0].SeriesValues).Keys.ToList();
                return valueList;
                #endregion
            }

            List<Int32> baseDatesIntValue=null;
            List<DateTime> dateList;
            List<KeyValuePair<DateTime, String>> emptyValues;
            List<List<DateTime>> dateListSource = null;

            try
            {
                #region MultiCharts
                dateListSource = new List<List<DateTime>>(valueList.Count);
                // A null or empty series gets an empty date list, so dateListSource keeps one slot
                // per item in valueList order.
                foreach (MacroIndicatorValue item in valueList)
                {
                    if (item.SeriesValues != null && item.SeriesValues.Count > 0)
                    {
                        dateList = FormulaLibary.GetNumValuesDic(item.SeriesValues).Keys.ToList();
                        dateListSource.Add(dateList);
                    }
                    else
                    {
                        dateListSource.Add(new List<DateTime>(0));
                    }
                }

               
                baseDates = DateTimeHelper.GetBaseTimeList(dateListSource);
                // Dates become whole OLE Automation day numbers with the time of day dropped, so
                // the matching below is by calendar day.
                baseDatesIntValue=baseDates.Select(x=>(Int32)x.ToOADate()).ToList();
                
               
                // Every null or empty series is given this same list instance.
                emptyValues = DateTimeHelper.GenDefaultEmptyValues(baseDates);
                List<Int32> indicatorDateIntValue;//存储当前指标值序列日期,整数值序列
                List<KeyValuePair<DateTime, String>> newIndicatorValues;//存储与日期序列对应的指标数值
                foreach (MacroIndicatorValue item in valueList)
                {
                    if (item.SeriesValues == null || item.SeriesValues.Count == 0)
                    {
                        item.SeriesValues = emptyValues;
                    }
                    else
                    {
                        // Worked case: base days 100, 101 and 102 with series days 100 and 102
                        // give the day-100 point, then a day-101 point holding an empty string,
                        // then the day-102 point. Series days that are not base days are dropped.
                        indicatorDateIntValue = item.SeriesValues.Select(x => (Int32)x.Key.ToOADate()).ToList();
                        newIndicatorValues = new List<KeyValuePair<DateTime, String>>(baseDatesIntValue.Count);
                        Int32 findIndex;
                        DateTime dataProvideDate;
                        KeyValuePair<DateTime, String> dataproviderValue;
                        foreach(var v in baseDatesIntValue)
                        {
                            // The index is used directly against SeriesValues, which is in the
                            // same order as indicatorDateIntValue (either date order).
                            findIndex=indicatorDateIntValue.IndexOf(v);
                            if (findIndex > -1)
                            {
                                // The original pair is kept, so its DateTime keeps its own time of
                                // day; when a day repeats, IndexOf picks the first point.
                                newIndicatorValues.Add(item.SeriesValues[findIndex]);
                            }
                            else
                            {
                                // A filler point is dated at midnight of the base day.
                                dataProvideDate = DateTime.FromOADate(v);
                                dataproviderValue = new KeyValuePair<DateTime, String>(dataProvideDate, String.Empty);
                                newIndicatorValues.Add( dataproviderValue);
                            }
                        }
                        item.SeriesValues.Clear();
                        item.SeriesValues = null;
                        item.SeriesValues = newIndicatorValues;
                       
                    }
                }
                #endregion
            }
            catch (Exception exp)
            {
                Logger.Write(exp);
                // Logged and rethrown unchanged; baseDates may already be assigned at this point.
                throw;
            }
            finally
            {
                // Only the helper lists are cleared; baseDates stays intact because it is returned
                // to the caller.
                if (baseDatesIntValue != null)
                {
                    baseDatesIntValue.Clear();
                }
                if (dateListSource != null)
                {
                    dateListSource.Clear();
                }
            
            
            }

            return valueList;
        }
        
    }
}

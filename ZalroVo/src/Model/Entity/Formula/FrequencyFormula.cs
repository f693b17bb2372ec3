/*
 * Converts an indicator value by a frequency rule kept in the formula's own options.
 * GetCalculatedValue picks a FormulaLibary routine by OptionFrequency. For Season, HalfYear, Month
 * and Week it also compares the inherited PreviousFrequency with that target, choosing either an
 * upsampling call with UpFrequencyAim or a downsampling call with DownFrequencyAim and
 * ObserveValue. The flags, EndNo and both aims are read from the properties when the value is
 * calculated, so they must be set before that call. CreatWindowByNameAndSetting hands this same
 * instance to a new FrequencyWindow.
 */
using System;
using System.Collections.Generic;
using ZalroVo.Entity;
using ZalroVo.Uctrol.PopupWindow;
using ZalroVo.Utility;
using ZalroVo.Model.Enum;

namespace ZalroVo.Model.Entity.Formula
{
    /// <summary>
    /// 频度转化公式
    /// </summary>
    [Serializable]
    public class FrequencyFormula : BaseFormula
    {
        /// <summary>
        /// 属性设置参考频率
        /// </summary>
        private OptionFrequency optionFrequency;
        /// <summary>
        /// 属性设置参考频率
        /// </summary>
        public OptionFrequency OptionFrequency
        {
            // Selects the switch branch in GetCalculatedValue; a value with no matching case
            // leaves the result null.
            get { return optionFrequency; }
            set { optionFrequency = value; }
        }

        /// <summary>
        /// 频率与截至日期的对应
        /// </summary>
        private KeyValuePair<OptionFrequency, string> frequencyEndDate;
        /// <summary>
        /// 频率与截至日期的对应
        /// </summary>
        public KeyValuePair<OptionFrequency, string> FrequencyEndDate
        {
            // KeyValuePair is a struct, so an unset pair holds the enum's zero value as key and a
            // null string as value.
            get { return frequencyEndDate; }
            set { frequencyEndDate = value; }
        }

        /// <summary>
        /// 是否使用不完整年期
        /// </summary>
        private bool _isUseUncompletePeriod;
        /// <summary>
        /// 是否使用不完整年期
        /// </summary>
        public bool IsUseUncompletePeriod
        {
            // Passed unchanged, together with IsJustWholeYear, to every FormulaLibary call in
            // GetCalculatedValue.
            get { return _isUseUncompletePeriod; }
            set { _isUseUncompletePeriod = value; }
        }

        /// <summary>
        /// 目标频率
        /// </summary>
        private OptionFrequency destinateFrequency;
        /// <summary>
        /// 目标频率
        /// </summary>
        public OptionFrequency DestinateFrequency
        {
            get { return destinateFrequency; }
            set { destinateFrequency = value; }
        }

        /// <summary>
        /// 升频目标
        /// </summary>
        private UpFrequencyAction upFrequencyAim;
        /// <summary>
        /// 升频目标
        /// </summary>
        public UpFrequencyAction UpFrequencyAim
        {
            // Read only on upsampling paths, which for WorkDay and Day are the only paths.
            get { return upFrequencyAim; }
            set { upFrequencyAim = value; }
        }

        /// <summary>
        /// 观测值
        /// </summary>
        private int observeValue;
        /// <summary>
        /// 观测值
        /// </summary>
        public int ObserveValue
        {
            // Passed only to Annual, Year and the downsampling calls; no upsampling call receives
            // it.
            get { return observeValue; }
            set { observeValue = value; }
        }

        /// <summary>
        /// 降频目标
        /// </summary>
        private DownFrequencyAction downFrequencyAim;
        /// <summary>
        /// 降频目标
        /// </summary>
        public DownFrequencyAction DownFrequencyAim
        {
            // Used by Annual and Year, which have no upsampling branch, and by each downsampling
            // branch.
            get { return downFrequencyAim; }
            set { downFrequencyAim = value; }
        }

        /// <summary>
        /// 只统计整年。
        /// </summary>
        private bool isJustWholeYear;
        /// <summary>
        /// 只统计整年。
        /// </summary>
        public bool IsJustWholeYear
        {
            get { return isJustWholeYear; }
            set { isJustWholeYear = value; }
        }

        /// <summary>
        /// 结束节点
        /// </summary>
        private int endNo;
        /// <summary>
        /// 结束节点
        /// </summary>
        public int EndNo
        {
            // Passed to Year and to both the Season, HalfYear and Week calls, but not to Annual,
            // Month, WorkDay or Day.
            get { return endNo; }
            set { endNo = value; }
        }

        #region 通用方法
        /// <summary>
        /// 得到计算后的值
        /// </summary>
        /// <param name="originalValue"></param>
        /// <returns></returns>
        public override MacroIndicatorValue GetCalculatedValue(MacroIndicatorValue originalValue)
        {
            // Starts as null and is returned unchanged when no branch assigns it, which matches
            // the base class result.
            MacroIndicatorValue calculatedValue = null;
            // The branch is chosen by OptionFrequency; DestinateFrequency and FrequencyEndDate are
            // not read here.
            switch (OptionFrequency)
            {
                        // Annual and Year ignore PreviousFrequency and always use the downsampling
                        // signature.
                        case OptionFrequency.Annual:
                              calculatedValue = FormulaLibary.Annual(originalValue, DownFrequencyAim, IsUseUncompletePeriod, IsJustWholeYear, ObserveValue);
                              break;
                        case OptionFrequency.Year:
                              // Takes the same arguments as Annual plus EndNo, which is placed
                              // before ObserveValue.
                              calculatedValue = FormulaLibary.Year(originalValue, DownFrequencyAim, IsUseUncompletePeriod, IsJustWholeYear, EndNo, ObserveValue);
                              break;
                        case OptionFrequency.Season:
                              // Each branch compares PreviousFrequency with the target by enum
                              // order: a higher enum value takes the UpFrequencyAim overload with
                              // the source frequency, otherwise the DownFrequencyAim overload with
                              // ObserveValue.
                              if (PreviousFrequency > DataFrequency.SeasonUpdate)
                              {
                                    // With Season as the target, a source equal to SeasonUpdate
                                    // fails the strict test and is handled by the downsampling
                                    // call below instead.
                                    calculatedValue = FormulaLibary.Season(originalValue, UpFrequencyAim, IsUseUncompletePeriod, IsJustWholeYear, PreviousFrequency, EndNo);
                              }
                              else
                              {
                                    calculatedValue = FormulaLibary.Season(originalValue, DownFrequencyAim, IsUseUncompletePeriod, IsJustWholeYear, EndNo, ObserveValue);
                              }
                              break;
                        case OptionFrequency.HalfYear:
                              // The same strict comparison holds here and in the Month and Week
                              // branches, so a source equal to the target's update frequency, for
                              // example HalfYearUpdate for HalfYear, is downsampled.
                              if (PreviousFrequency > DataFrequency.HalfYearUpdate)
                              {
                                    calculatedValue = FormulaLibary.HalfYear(originalValue, UpFrequencyAim, IsUseUncompletePeriod, IsJustWholeYear, PreviousFrequency, EndNo);
                              }
                              else
                              {
                                    calculatedValue = FormulaLibary.HalfYear(originalValue, DownFrequencyAim, IsUseUncompletePeriod, IsJustWholeYear, EndNo, ObserveValue);
                              }
                              break;
                        case OptionFrequency.Month:
                              if (PreviousFrequency > DataFrequency.MonthlyUpdate)
                              {
                                    // The constants 3 and 6 are fixed arguments to Month on the
                                    // upsampling path.
                                    calculatedValue = FormulaLibary.Month(originalValue, UpFrequencyAim, IsUseUncompletePeriod, IsJustWholeYear, PreviousFrequency, 3, 6);
                              }
                              else
                              {
                                    // Unlike the Season, HalfYear and Week downsampling calls,
                                    // this one passes no EndNo.
                                    calculatedValue = FormulaLibary.Month(originalValue, DownFrequencyAim, IsUseUncompletePeriod, IsJustWholeYear, ObserveValue);
                              }
                              break;
                        case OptionFrequency.Week:
                              if (PreviousFrequency > DataFrequency.WeeklyUpdate)
                              {
                                    // Shares the fixed 3 and 6 with the Month upsampling call, but
                                    // also passes EndNo before them.
                                    calculatedValue = FormulaLibary.Week(originalValue, UpFrequencyAim, IsUseUncompletePeriod, IsJustWholeYear, PreviousFrequency, EndNo, 3, 6);
                              }
                              else
                              {
                                    calculatedValue = FormulaLibary.Week(originalValue, DownFrequencyAim, IsUseUncompletePeriod, IsJustWholeYear, EndNo, ObserveValue);
                              }
                              break;
                        case OptionFrequency.WorkDay:
                              // WorkDay converts only from a source frequency above Day and
                              // otherwise returns null; there is no downsampling path.
                              if (PreviousFrequency > DataFrequency.DailyUpdate)
                              {
                                    // The argument order here differs from the other upsampling
                                    // calls: the fixed 5 comes before PreviousFrequency and the
                                    // fixed 6 after it, with no EndNo.
                                    calculatedValue = FormulaLibary.WorkDay(originalValue, UpFrequencyAim, IsUseUncompletePeriod, IsJustWholeYear, 5, PreviousFrequency, 6);
                              }
                              break;
                        case OptionFrequency.Day:
                              // Day uses >=, so a Day source also takes the upsampling path; lower
                              // frequencies return null.
                              if (PreviousFrequency >= DataFrequency.DailyUpdate)
                              {
                                    // Passes only PreviousFrequency and a fixed 6 after the flags,
                                    // without EndNo.
                                    calculatedValue = FormulaLibary.Day(originalValue, UpFrequencyAim, IsUseUncompletePeriod, IsJustWholeYear, PreviousFrequency, 6);
                              }
                              break;
            }
            // Null here means either an unmatched OptionFrequency or a WorkDay or Day target whose
            // source test failed.
            return calculatedValue;
        }

        /// <summary>
        /// 根据窗口名称Type创建窗口,并设置公式窗口的内容为表达式中的设置
        /// </summary>
        /// <returns>创建窗口的实例</returns>
        public override ExtendXtraFrom CreatWindowByNameAndSetting()
        {
            // Each call builds a new FrequencyWindow around this very instance rather than a
            // clone, whereas the base method returns null.
            return new FrequencyWindow(this);
        }
        #endregion
    }
}

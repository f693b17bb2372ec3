/*
 * Static helpers on FormulaLibary that rework MacroIndicatorValue series: lists of date and string
 * pairs in which an empty string stands for a missing point. Most methods parse the strings into
 * nullable doubles with GetNumValuesList, compute, and write numbers back as strings, with null
 * written as empty. MergeIndictor and MutiIndicatorCalculate load further indicators through
 * DataTransformer.GetMutiIndicatorValues, run their formulas with FormulaHelper.RunFormula, align
 * dates with MergeIndicatorValueDate, and then combine the series point by point by index.
 * MergeIndictor, Round and MutiIndicatorCalculate change and return the object passed in, while
 * Standard builds a new one around a cloned indicator.
 */
namespace ZalroVo.Utility
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ZalroVo.Entity;
    using ZalroVo.BLL;
    using Model.Enum;
    using ZalroVo.Model.Entity.Formula;
    using ZalroVo.Model.Delegates;
    using ZalroVo.Model.Enum;


    public partial class FormulaLibary
    {
        /// <summary>
        /// 组合公式
        /// </summary>
        /// <returns></returns>
        public static ZalroVo.Entity.MacroIndicatorValue MergeIndictor(ZalroVo.Entity.MacroIndicatorValue originalValue, ZalroVo.Entity.MacroIndicator aimIndicator, bool IsContinous, DateTime BeginDate, bool useTimeBegin)
        {
            List<BaseFormula> TempFormulas;
            //移除组合公式相关的公式
            List<BaseFormula> extremFormulas = originalValue.Indicator.Formulas;
            // With fewer than two formulas, dropping the last one leaves nothing, so the list
            // becomes null instead of empty; otherwise the copy keeps all but the last, e.g. [f1,
            // f2, f3] becomes [f1, f2].
            if (extremFormulas.Count < 2)
            {
                TempFormulas = null;
            }
            else
            {
                TempFormulas = new List<BaseFormula>(extremFormulas.Count - 1);
                for (int i = 0; i < (extremFormulas.Count - 1); i++)
                {
                    TempFormulas.Add(extremFormulas[i]);
                }
            }
            // The indicator holds this trimmed list only while the formulas run below; the full
            // list kept in extremFormulas is put back before the method returns.
            originalValue.Indicator.Formulas = TempFormulas;

            List<MacroIndicator> temp=new List<MacroIndicator>();
            temp.Add(aimIndicator);
            // Loads values for the target indicator alone and takes its single entry.
            MacroIndicatorValue ary = BLL.DataTransformer.GetMutiIndicatorValues(temp)[0];

            List<MacroIndicatorValue> sources = new List<MacroIndicatorValue>(2);
            sources.Add(originalValue);
            sources.Add(ary);
            List<MacroIndicatorValue> result = FormulaHelper.RunFormula(sources);
            List<DateTime> timeDataSource;
            // The loop below reads orginal[0] and orginal[1] at the same index, up to orginal[0]'s
            // count, so after merging the two series must line up point for point and orginal[1]
            // must be at least as long.
            List<ZalroVo.Entity.MacroIndicatorValue > orginal= IndicatorsValueBLL.MergeIndicatorValueDate(result, out timeDataSource);
            List<KeyValuePair<DateTime, string>> originalResult = orginal[0].SeriesValues;
            List<KeyValuePair<DateTime, string>> newResult = orginal[1].SeriesValues;
            int count = orginal[0].SeriesValues.Count;
            #region 处理替换相关公式基本数据
            List<KeyValuePair<DateTime, string>> forRemove = new List<KeyValuePair<DateTime, string>>();
            for (int i = 0; i < count; i++)
            {
                KeyValuePair<DateTime, string> newR = newResult[i];
                string temp2 = newR.Value;
                // A non-empty new value replaces the old one at this point, keeping the old date;
                // an empty one leaves it. E.g. old "1.5" with new "2.0" becomes "2.0", but with
                // new "" it stays "1.5".
                if (!string.IsNullOrEmpty(temp2))
                {
                    var oldR = originalResult[i];
                    originalResult.RemoveAt(i);
                    originalResult.Insert(i, new KeyValuePair<DateTime, string>(oldR.Key, newResult[i].Value));
                }
                // Points dated before BeginDate are only collected here; removing them inside the
                // loop would shift the indices that both lists share.
                if (useTimeBegin)
                {
                    if (newResult[i].Key < BeginDate)
                    {
                        // Taken after any replacement, so the pair equals the entry now in the
                        // list.
                        forRemove.Add(originalResult[i]);
                    }
                }
            }
            foreach (var item in forRemove)
            {
                // List.Remove compares key and value and deletes the first equal entry.
                originalResult.Remove(item);
            }
            #endregion
            originalValue.Indicator.Formulas = extremFormulas;
            originalValue.SeriesValues = originalResult;
            return originalValue;
        }


        #region 工具

       

        /// <summary>
        /// Position is a power of ten: the value is scaled by 10^-Position, rounded to an integer
        /// with Math.Round's default to-even rule, then scaled back. E.g. Position 2 turns 1234
        /// into 12.34, then 12, then 1200, and 1250 becomes 1200 as well. Null points become empty
        /// strings, and the passed object is changed and returned.
        /// </summary>
        internal static MacroIndicatorValue Round(MacroIndicatorValue originalValue, double Position)
        {
            List<KeyValuePair<DateTime, double?>> inputValue = GetNumValuesList(originalValue.SeriesValues);

            originalValue.SeriesValues = inputValue.Select(x=>new KeyValuePair<DateTime , string >(x.Key ,  x.Value.HasValue ? ((Math.Round(x.Value.Value * Math.Pow(10, -1 * Position)) * Math.Pow(10, Position))).ToString() : string.Empty)).ToList();
            return originalValue;
        }

        #endregion


        #region 转换

        #region 区间加总
        /// <summary>
        /// 区间加总
        /// </summary>
        /// <param name="originalValue"></param>
        /// <param name="frequency"></param>
        /// <param name="firstDurationEndMonthOrDayofWeek">区间的最后一个月，若是日 , 则传入星期数</param>
        /// <param name="endNo">区间首，如3月1日-1月31号这个区间，这个区间前面的记录数量，*若区间末与区间首重叠 , 需要-1*</param>
        /// <returns></returns>
        internal static MacroIndicatorValue RegionSum(MacroIndicatorValue originalValue, OptionFrequency frequency, int firstDurationEndMonthOrDayofWeek, int endNo)
        {
            // Maps the option to a data frequency, whose enum order decides the branch below.
            DataFrequency dataFrequency = UtilityDataHelp.Options2DataFrenDic[frequency];
            // A target below the current frequency yields an empty value from ReturnEmptyValue; an
            // equal one needs no conversion and returns the input unchanged.
            if (dataFrequency < originalValue.Indicator.CurrFrequency)
                return ReturnEmptyValue(originalValue);
            if (dataFrequency == originalValue.Indicator.CurrFrequency)
                return originalValue;

            // 年度 is the calendar year: its periods end in December (the window sets no end month for it).
            if (frequency == OptionFrequency.Annual) endNo = 12;
            // The grouping and summing is done by CommonDownFrequency with the StepSum action and
            // endNo as the period end.
            originalValue = CommonDownFrequency(originalValue, frequency, DownFrequencyAction.StepSum, endNo, false, false, 1);

            return originalValue;
        }
        
        #endregion 区间加总


        #endregion

        #region 标准化
        /// <summary>
        /// 标准化 , 跳空算空
        /// </summary>
        /// <param name="originalValue"></param>
        /// <param name="StandardType"></param>
        /// <param name="MinValue"></param>
        /// <param name="MaxValue"></param>
        /// <returns></returns>
        public static MacroIndicatorValue Standard(MacroIndicatorValue originalValue, ZalroVo.Model.Enum.StandardType StandardType, double MinValue, double MaxValue)
        {
            MacroIndicatorValue result = new MacroIndicatorValue();
            // Works on a clone of the indicator and a fresh series list, so the input object is
            // left as it was.
            result.Indicator = originalValue.Indicator.Clone() as MacroIndicator;
            int pointCount = originalValue.SeriesValues.Count;
            result.SeriesValues = new List<KeyValuePair<DateTime, string>>(pointCount);

            List<KeyValuePair<DateTime, double?>> inputValue = GetNumValuesList(originalValue.SeriesValues);

            StandardFunc Staticfun = UtilityDataHelp.GetStandardFunc(StandardType);
            List<double?> doubleValues = inputValue.Select(x => x.Value).ToList();
            // The chosen function gets every point, nulls included, together with MinValue and
            // MaxValue.
            List<double?> resultOfFun = Staticfun(doubleValues, MinValue, MaxValue).ToList();

            // Indexes inputValue and resultOfFun up to the original point count, so both must give
            // one entry per point in the same order; a null result becomes an empty string.
            for (int i = 0; i < pointCount; i++)
            {
                DateTime dt = inputValue[i].Key;
                double? value = resultOfFun[i];
                string strValue = value.HasValue ? value.Value.ToString() : string.Empty;
                KeyValuePair<DateTime, string> kv = new KeyValuePair<DateTime, string>(dt, strValue);

                result.SeriesValues.Add(kv);
            }
            return result;
        }    
        #endregion

        #region 指标间计算
        /// <summary>
        /// 多个指标相加
        /// </summary>
        /// <param name="originalValue"></param>
        /// <param name="MutiIndicatorCalculateType"></param>
        /// <returns></returns>
        internal static MacroIndicatorValue MutiIndicatorCalculate(MacroIndicatorValue originalValue, MutiIndicatorCalculateType MutiIndicatorCalculateType, List<MacroIndicator> allSelectedIndicators, bool IsEmptyASZero)
        {
            // originalValue's own series is never read here; the result comes only from
            // allSelectedIndicators and replaces its SeriesValues.
            List<MacroIndicatorValue> secondSource = BLL.DataTransformer.GetMutiIndicatorValues(allSelectedIndicators);
            List<MacroIndicatorValue> temp = FormulaHelper.RunFormula(secondSource);
            List<DateTime> timeDataSource;
            // The loops below index every series at i up to temp[0]'s count, so after merging all
            // series must share that length and date order.
            temp = IndicatorsValueBLL.MergeIndicatorValueDate(temp, out timeDataSource);
            List<KeyValuePair<DateTime, string>> resultOfFun = new List<KeyValuePair<DateTime, string>>();
            switch (MutiIndicatorCalculateType)
            {
                case MutiIndicatorCalculateType.MutiIndicatorSum:
                    {
                        int count = temp.Count;
                        int getCount = temp[0].SeriesValues.Count;
                        for (int i = 0; i < getCount; i++)
                        {
                            double tempSum = 0;
                            for (int j = 0; j < count; j++)
                            {
                                string indx = temp[j].SeriesValues[i].Value;

                                if (string.IsNullOrEmpty(indx))
                                {
                                    if (IsEmptyASZero)
                                        tempSum += 0;
                                    else
                                    { 
                                        // Once NaN, the sum stays NaN for the rest of the point,
                                        // since NaN plus any number is NaN.
                                        tempSum = double.NaN;
                                    }
                                }
                                else
                                {
                                    // double.Parse uses the current culture, so the strings must
                                    // be in that format.
                                    tempSum += double.Parse(indx);
                                }
                            }
                            // E.g. "1", "", "3" gives "4" when empty counts as zero, otherwise an
                            // empty string.
                            KeyValuePair<DateTime, string> kv = new KeyValuePair<DateTime, string>(temp[0].SeriesValues[i].Key, double.IsNaN(tempSum) ? string.Empty : tempSum.ToString());
                            resultOfFun.Add(kv);
                        }
                        break;
                    }
                case MutiIndicatorCalculateType.MutiIndicatorAverage:
                    {
                        int count = temp.Count;
                        int getCount = temp[0].SeriesValues.Count;
                        // With empty as zero, the divisor is every indicator: "1", "", "3"
                        // averages (1+0+3)/3, about 1.333.
                        if (IsEmptyASZero)
                        {
                            for (int i = 0; i < getCount; i++)
                            {
                                double tempSum = 0;
                                for (int j = 0; j < count; j++)
                                {
                                    string indx = temp[j].SeriesValues[i].Value;
                                    if (string.IsNullOrEmpty(indx))
                                    {
                                        tempSum += 0;
                                    }
                                    else
                                    {
                                        tempSum += double.Parse(indx);
                                    }
                                }
                                double temp2 = tempSum / count;
                                KeyValuePair<DateTime, string> kv = new KeyValuePair<DateTime, string>(temp[0].SeriesValues[i].Key, temp2.ToString());
                                resultOfFun.Add(kv);
                            }
                        }
                        else
                        {
                            for (int i = 0; i < getCount; i++)
                            {
                                double tempSum = 0;
                                // Here only non-empty values count: "1", "", "3" averages (1+3)/2
                                // = 2.
                                int jumpNumber = count;
                                for (int j = 0; j < count; j++)
                                {
                                    string indx = temp[j].SeriesValues[i].Value;
                                    if (string.IsNullOrEmpty(indx))
                                    {
                                        jumpNumber--;
                                    }
                                    else
                                    {
                                        tempSum += double.Parse(indx);
                                    }
                                }
                                // If every value at a point is empty, this is 0/0, so NaN is
                                // formatted into the string instead of an empty one as in the sum
                                // branch.
                                double temp2 = tempSum / jumpNumber;
                                KeyValuePair<DateTime, string> kv = new KeyValuePair<DateTime, string>(temp[0].SeriesValues[i].Key, temp2.ToString());
                                resultOfFun.Add(kv);
                            }
                        }
                        break;
                    }



                // Any other calculation type leaves resultOfFun empty, so the indicator ends with
                // an empty series.
                default:
                    break;
            }
            originalValue.SeriesValues = resultOfFun;
            return originalValue;
        }

        #endregion 指标间计算


        #region 私有
        #region 转换期内分组操作相关
        /// <summary>
        /// Takes one group of dated values with its year, month and a record number N, and returns
        /// the string points built from that group.
        /// </summary>
        private delegate List<KeyValuePair<DateTime, String>> GroupAction(List<KeyValuePair<DateTime, double?>> group, int year, int month, int theNRecord);

        /// <summary>
        /// 资料转换使用 , 取同一年同月 , 第N条记录
        /// </summary>
        /// <returns></returns>
        private delegate List<KeyValuePair<DateTime, String>> GroupActionForWeek(List<KeyValuePair<DateTime, double?>> group, int theNRecord);
        #endregion
        #endregion 
    }

}

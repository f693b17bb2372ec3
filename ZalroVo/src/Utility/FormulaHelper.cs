/*
 * Turns a list of indicators into computed values. GetDataAfterRunFormula fetches the raw values
 * through DataTransformer.GetMutiIndicatorValues and hands them to RunFormula. RunFormula applies
 * each indicator's formulas in list order, feeding every result into the next formula. After the
 * chain, a series whose first two keys ascend is reversed. Null or empty input yields an empty
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalroVo.Entity;
using ZalroVo.Model.Entity.Formula;
using ZalroVo.BLL;

namespace ZalroVo.Utility
{
    public class FormulaHelper
    {
        public static List<MacroIndicatorValue> GetDataAfterRunFormula(List<MacroIndicator> totalIndicators)
        {
            var totalIndicatorValues = new List<MacroIndicatorValue>(totalIndicators == null ? 0 : totalIndicators.Count);
            if (totalIndicators == null || totalIndicators.Count == 0)
            {
                return totalIndicatorValues;
            }

            var type = totalIndicators[0].TreeType;
            var originalValues =DataTransformer.GetMutiIndicatorValues(totalIndicators);
            //客户端计算。
            totalIndicatorValues = RunFormula(originalValues);
            return totalIndicatorValues;
        }

        public static List<MacroIndicatorValue> RunFormula(List<MacroIndicatorValue> originalValues)
        {
            var newValues = new List<MacroIndicatorValue>(originalValues == null ? 0 : originalValues.Count);
            if (originalValues == null)
            {
                return newValues;
            }
            if (originalValues.Count == 0)
            {
                return newValues;
            }
            try
            {
                // Values whose indicator has a null or empty formula list are added unchanged, as
                // the same object.
                foreach (MacroIndicatorValue value in originalValues)
                {
                    if (value.Indicator.Formulas == null)
                    {
                        newValues.Add(value);
                        continue;
                    }
                    else if (value.Indicator.Formulas.Count == 0)
                    {
                        newValues.Add(value);
                        continue;
                    }

                    MacroIndicatorValue updatedValue = value;
                    foreach (BaseFormula formula in value.Indicator.Formulas)
                    {
                        // Each formula receives the output of the previous one, so for formulas A
                        // then B the result is B(A(value)).
                        updatedValue = formula.GetCalculatedValue(updatedValue);
                    }
                    // Only the first two keys are compared, and if they ascend the whole list is
                    // reversed in place. For example, keys 1,2,3 become 3,2,1, while 3,2,1 stays
                    // as it is. A series with zero or one point is skipped.
                    if (updatedValue.SeriesValues.Count > 1)
                    {
                        if (updatedValue.SeriesValues[0].Key < updatedValue.SeriesValues[1].Key)
                        {
                            updatedValue.SeriesValues.Reverse();
                        }
                    }
                    newValues.Add(updatedValue);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and then rethrown with a bare throw, so the caller sees
                // the original stack and no partial list is returned.
                Logger.Write(ex);
                throw;
            }
            return newValues;
        }
    }
}

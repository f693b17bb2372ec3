using System;
using System.Collections.Generic;
using System.Linq;
using ZalroVo.Entity;
using ZalroVo.Model.Enum;
using ZalroVo.Uctrol.PopupWindow;
using ZalroVo.Utility;

namespace ZalroVo.Model.Entity.Formula
{
    /// <summary>
    /// 汇总公式类（移动平均、滚动求和、累计值、累计平均、现价）
    /// </summary>
    [Serializable()]
    public class SummaryFormula : BaseFormula
    {
        public SumType CurrentSummaryType { get; set; }

        /// <summary>
        /// 移动平均、滚动求和的期数
        /// </summary>
        public int TermsNo { get; set; }

        /// <summary>
        /// 累计值、累计平均是否按自然年重新累计
        /// </summary>
        public bool IsSameYear { get; set; }

        /// <summary>
        /// 现价：起始值与原增长率（%）
        /// </summary>
        public double BeginValue { get; set; }
        public double OldRate { get; set; }

        public override MacroIndicatorValue GetCalculatedValue(MacroIndicatorValue originalValue)
        {
            switch (CurrentSummaryType)
            {
                case SumType.MoveAverage:
                    return FormulaLibary.MoveAverage(originalValue, TermsNo);
                case SumType.ScrollSum:
                    return FormulaLibary.ScrollSum(originalValue, TermsNo);
                case SumType.AddUpValue:
                    return FormulaLibary.AddUpValue(originalValue, IsSameYear);
                case SumType.AddUpAverage:
                    return FormulaLibary.AddUpAverage(originalValue, IsSameYear);
                default:
                    // 现价：由起始值按各期增长率（%）逐期推算
                    double? current = BeginValue;
                    originalValue.SeriesValues = FormulaLibary.GetNumValuesList(originalValue.SeriesValues).Select(x =>
                    {
                        current = x.Value.HasValue && current.HasValue ? current * (1 + x.Value / 100) : null;
                        return new KeyValuePair<DateTime, string>(x.Key, current.ToString());
                    }).ToList();
                    return originalValue;
            }
        }

        public override ExtendXtraFrom CreatWindowByNameAndSetting()
        {
            return new SummaryWindow(this);
        }
    }
}

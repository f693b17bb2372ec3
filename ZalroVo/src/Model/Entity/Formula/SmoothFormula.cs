using System;
using ZalroVo.Entity;
using ZalroVo.Model.Enum;
using ZalroVo.Uctrol.PopupWindow;
using ZalroVo.Utility;

namespace ZalroVo.Model.Entity.Formula
{
    /// <summary>
    /// 修匀公式类（中心移动平均、指数平滑、季节调整）
    /// </summary>
    [Serializable()]
    public class SmoothFormula : BaseFormula
    {
        public SmoothType SmoothType { get; set; }

        /// <summary>
        /// 中心移动平均的期数
        /// </summary>
        public int TermsNo { get; set; }

        /// <summary>
        /// 指数平滑系数（0~1）
        /// </summary>
        public double AlphaValue { get; set; }

        public override MacroIndicatorValue GetCalculatedValue(MacroIndicatorValue originalValue)
        {
            switch (SmoothType)
            {
                case SmoothType.MiddleMoveAverage:
                    return FormulaLibary.MiddleMoveAverage(originalValue, TermsNo);
                case SmoothType.IndicatorSmooth:
                    return FormulaLibary.IndicatorSmooth(originalValue, AlphaValue);
                default:
                    return FormulaLibary.SeasonJust(originalValue);
            }
        }

        public override ExtendXtraFrom CreatWindowByNameAndSetting()
        {
            return new SmoothWindow(this);
        }
    }
}

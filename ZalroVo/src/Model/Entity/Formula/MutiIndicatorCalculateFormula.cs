using System;
using System.Collections.Generic;
using ZalroVo.Entity;
using ZalroVo.Model.Enum;
using ZalroVo.Uctrol.PopupWindow;
using ZalroVo.Utility;

namespace ZalroVo.Model.Entity.Formula
{
    /// <summary>
    /// 多指标计算公式类（多指标求和、求均值）
    /// </summary>
    [Serializable()]
    public class MutiIndicatorCalculateFormula : BaseFormula
    {
        public MutiIndicatorCalculateType MutiIndicatorCalculateType { get; set; }

        /// <summary>
        /// 空值当作 0 参与计算
        /// </summary>
        public bool IsEmptyASZero { get; set; }

        /// <summary>
        /// 参与计算的指标
        /// </summary>
        public List<MacroIndicator> OperatedSource { get; set; }

        public override MacroIndicatorValue GetCalculatedValue(MacroIndicatorValue originalValue)
        {
            return FormulaLibary.MutiIndicatorCalculate(originalValue, MutiIndicatorCalculateType, OperatedSource, IsEmptyASZero);
        }

        public override ExtendXtraFrom CreatWindowByNameAndSetting()
        {
            return new MutiIndicatorCalculateWindow(this);
        }
    }
}

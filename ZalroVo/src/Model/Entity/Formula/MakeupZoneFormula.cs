/*
 * Describes a gap-filling formula step that stores the fill source type, a non-working-day flag
 * and a list of source indicators. It applies itself by passing the incoming value to
 * FormulaLibary.MakeupZone, and it opens MakeupZoneWindow for editing its settings.
 */
using System;
using System.Collections.Generic;
using ZalroVo.Model.Enum;
using ZalroVo.Entity;
using ZalroVo.Utility;
using ZalroVo.Uctrol.PopupWindow;

namespace ZalroVo.Model.Entity.Formula
{
    /// <summary>
    /// 数据处理类型的公式
    /// </summary>
    [Serializable]
    public class MakeupZoneFormula : BaseFormula
    {
        /// <summary>
        /// 补缺口类型
        /// </summary>
        private MakeUpSourceType makeUpSourceType;
        /// <summary>
        /// 如果源头类型是其他指标，原始指标是否为非工作日
        /// </summary>
        private bool isIginalWeekEnd;
        /// <summary>
        /// 源头指标
        /// </summary>
        private List<MacroIndicator> selectedIndicartos;

        /// <summary>
        /// Delegates all the work to FormulaLibary.MakeupZone. UtilityDataHelp picks the
        /// calculation delegate from MakeUpSourceType, and that type and IsIginalWeekEnd are also
        /// passed on, so their current values decide the result.
        /// </summary>
        public override MacroIndicatorValue GetCalculatedValue(MacroIndicatorValue originalValue)
        {
            return FormulaLibary.MakeupZone(originalValue,
                                            UtilityDataHelp.GetCalculateDelegateByType(this.MakeUpSourceType),
                                            this.MakeUpSourceType, IsIginalWeekEnd);
        }

        /// <summary>
        /// Hands this formula instance to the new window's constructor instead of creating a fresh
        /// formula.
        /// </summary>
        public override ExtendXtraFrom CreatWindowByNameAndSetting()
        {
            return new MakeupZoneWindow(this);
        }

        public MakeUpSourceType MakeUpSourceType
        {
            get { return makeUpSourceType; }
            set { makeUpSourceType = value; }
        }

        public bool IsIginalWeekEnd
        {
            get { return isIginalWeekEnd; }
            set { isIginalWeekEnd = value; }
        }

        public List<MacroIndicator> SelectedIndicartos
        {
            get { return selectedIndicartos; }
            set { selectedIndicartos = value; }
        }
    }
}

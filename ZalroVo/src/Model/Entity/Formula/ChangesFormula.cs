/*
 * Stores the settings of a change calculation on indicator values and applies them:
 * GetCalculatedValue reads CurrentCompareType and passes the stored settings to one of two
 * FormulaLibary methods, and CreatWindowByNameAndSetting builds a ChangeWindow around this same
 * instance. The settings are plain properties, so they should be set before GetCalculatedValue is
 * called; the class keeps no other state and does no arithmetic itself.
 */
using System;
using ZalroVo.Entity;
using ZalroVo.Model.Enum;
using ZalroVo.Uctrol.PopupWindow;
using ZalroVo.Utility;

namespace ZalroVo.Model.Entity.Formula
{
    [Serializable]
    public class ChangesFormula : BaseFormula
    {
        /// <summary>
        /// 当期变化
        /// </summary>
        private ChangeType currentChangeType;
        public ChangeType CurrentChangeType
        {
            get { return currentChangeType; }
            set { currentChangeType = value; }
        }

        /// <summary>
        /// 当期比较
        /// </summary>
        private CompareType currentCompareType;
        public CompareType CurrentCompareType
        {
            get { return currentCompareType; }
            set { currentCompareType = value; }
        }
       
        /// <summary>
        /// 是同比增长率
        /// </summary>
        private bool isAnnualRate;
        public bool IsAnnualRate
        {
            get { return isAnnualRate; }
            set { isAnnualRate = value; }
        }
        /// <summary>
        /// 是否是同年同月
        /// </summary>
        private bool isSameYear;
        public bool IsSameYear
        {
            get { return isSameYear; }
            set { isSameYear = value; }
        }

        /// <summary>
        /// 滞后期对比类型
        /// </summary>
        private LastTermCompareType? currentLastTermCompareType;
        /// <summary>
        /// Null is allowed here and is passed on as is to FormulaLibary.LastTermCompare; only that
        /// path reads this value and LastTermCompareTypeValue.
        /// </summary>
        public LastTermCompareType? CurrentLastTermCompareType
        {
            get { return currentLastTermCompareType; }
            set { currentLastTermCompareType = value; }
        }
        /// <summary>
        /// 与本期=1，与第N期=N
        /// </summary>
        private int lastTermCompareTypeValue;
        public int LastTermCompareTypeValue
        {
            get { return lastTermCompareTypeValue; }
            set { lastTermCompareTypeValue = value; }
        }



        /// <summary>
        /// 执行公式并根据公式类型返回计算结果
        /// </summary>
        /// <param name="originalValue">计算数据</param>
        /// <returns>计算后的值</returns>
        public override MacroIndicatorValue GetCalculatedValue(MacroIndicatorValue originalValue)
        {
            MacroIndicatorValue mv = null;
            // Any CompareType other than the two cases below leaves mv null, so the method returns
            // null rather than throwing.
            switch (CurrentCompareType)
            {
                case CompareType.LastTermCompare:
                    mv = FormulaLibary.LastTermCompare(originalValue, CurrentChangeType, CurrentLastTermCompareType, LastTermCompareTypeValue, IsAnnualRate, IsSameYear);
                    break;
                case CompareType.SameTermCompare:
                    // The same-term path takes only the change type and the two flags; the lag
                    // type and lag value are ignored here.
                    mv = FormulaLibary.SameTermCompare(originalValue, CurrentChangeType, IsAnnualRate, IsSameYear);
                    break;
            }
            return mv;
        }
        /// <summary>
        /// 创建设置窗体
        /// </summary>
        public override ExtendXtraFrom CreatWindowByNameAndSetting()
        {
            // The window receives this object itself, not a copy, since the class is a reference
            // type.
            return new ChangeWindow(this);
        }
    }
}

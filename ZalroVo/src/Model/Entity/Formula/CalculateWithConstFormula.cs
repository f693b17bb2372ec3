/*
 * Formula that combines each indicator value with a fixed number: CalculateType picks the
 * operation, ConstValue holds the number, and GetCalculatedValue hands both to
 * FormulaLibary.CalculateWithConst.
 */
using System;
using ZalroVo.Model.Enum;

namespace ZalroVo.Model.Entity.Formula
{
    /// <summary>
    /// 和常量计算
    /// </summary>
    [System.Serializable()]
    public class CalculateWithConstFormula : BaseFormula
    {
        /// <summary>
        /// 计算类型
        /// </summary>
        private CalculateWithConstType calculateType;

        /// <summary>
        /// CalculateType1 and CalculateType read and write the same field, so setting either one
        /// changes what the other returns.
        /// </summary>
        public CalculateWithConstType CalculateType1
        {
            get { return calculateType; }
            set { calculateType = value; }
        }
        public CalculateWithConstType CalculateType
        {
            get { return calculateType; }
            set { calculateType = value; }
        }
        /// <summary>
        /// 常量
        /// </summary>
        private double constValue;

        public double ConstValue
        {
            get { return constValue; }
            set { constValue = value; }
        }

        public override ZalroVo.Entity.MacroIndicatorValue GetCalculatedValue(ZalroVo.Entity.MacroIndicatorValue originalValue)
        {
            // UtilityDataHelp.GetCalculateDelegateByType turns the stored type into the delegate
            // that CalculateWithConst applies together with ConstValue.
            return Utility.FormulaLibary.CalculateWithConst(originalValue, this.ConstValue, ZalroVo.Utility.UtilityDataHelp.GetCalculateDelegateByType(this.CalculateType));
        }

        public override ZalroVo.Uctrol.PopupWindow.ExtendXtraFrom CreatWindowByNameAndSetting()
        {
            return new ZalroVo.Uctrol.PopupWindow.CalculateWithConstWindow(this);
        }
    }
}

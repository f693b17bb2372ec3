/*
 * Formula that combines a macro indicator value with a second indicator, AimIndicator, through the
 * two-number operation chosen by CalculateType. GetCalculatedValue looks up that operation and
 * passes the value, the indicator and the operation to FormulaLibary.CalculateWithIndicator.
 * CreatWindowByNameAndSetting opens the editing window bound to this formula. The class is
 * Serializable, so its settings can be stored with it.
 */
using ZalroVo.Model.Delegates;
using ZalroVo.Entity;
using ZalroVo.Model.Enum;
using ZalroVo.Uctrol;
using ZalroVo.Uctrol.PopupWindow;
using ZalroVo.Utility;
using System;
using System.Windows.Forms;

namespace ZalroVo.Model.Entity.Formula
{
    /// <summary>
    /// 类介绍：计算宏观指标公式实体类
    /// </summary>
    [Serializable]
    public class CalculateWithIndicatorFormula : BaseFormula
    {   /// <summary>
        /// 构造函数
        /// </summary>
        public CalculateWithIndicatorFormula()
            : base()
        {
        }
        /// <summary>
        /// 计算方式
        /// </summary>
        private ZalroVo.Model.Enum.CalculateType calculateType;
        /// <summary>
        /// 计算方式
        /// </summary>
        public ZalroVo.Model.Enum.CalculateType CalculateType
        {
            get { return calculateType; }
            set { calculateType = value; }
        }

        private ZalroVo.Entity.MacroIndicator aimIndicator;
        /// <summary>
        /// 目的宏观指标
        /// </summary>
        public ZalroVo.Entity.MacroIndicator AimIndicator
        {
            get { return aimIndicator; }
            set { aimIndicator = value; }
        }
        /// <summary>
        /// 是否连续
        /// </summary>
        private bool _isContinuous;

        public bool IsContinuous
        {
            set { _isContinuous = value; }
            get { return _isContinuous; }
        }
        #region override method

        /// <summary>
        /// 获取加工获取后的宏观指标数据
        /// </summary>
        /// <param name="originalValue">原始数据</param>
        /// <returns></returns>
        public override MacroIndicatorValue GetCalculatedValue(MacroIndicatorValue originalValue)
        {
            // The operation is looked up on every call, so a changed CalculateType takes effect on
            // the next calculation.
            FuncCalculateTwoNum aimFunction = Utility.UtilityDataHelp.GetCalculateDelegateByType(this.CalculateType);
            return Utility.FormulaLibary.CalculateWithIndicator(originalValue, this.AimIndicator, aimFunction);
        }

        /// <summary>
        /// 获得公式所要求的的对话框样式
        /// </summary>
        /// <returns></returns>
        public override ExtendXtraFrom CreatWindowByNameAndSetting()
        {
            // The window is given this instance, so the settings it edits belong to this formula.
            return new CalculateWithIndicatorWindow(this);
        }

        #endregion
    }
}

/*
 * Applies one math function, chosen by CurrenSelectFunc, to an indicator value through
 * FormulaLibary, and opens its editing window bound to this formula. GetCalculatedValue reads the
 * selection on each call, so the function has to be set before a calculation is requested. NewUnit
 * holds the unit to show for the result, and one case of the calculation rewrites it as a side
 * effect.
 */
using System;
using ZalroVo.Entity;
using ZalroVo.Uctrol.PopupWindow;
using ZalroVo.Utility;
using ZalroVo.Model.Enum;

namespace ZalroVo.Model.Entity.Formula
{  
    /// <summary>
    /// 数学函数公式
    /// </summary>
    [Serializable]
    public class MathFunctionFormula : BaseFormula
    {
        /// <summary>
        /// 新的单位
        /// </summary>
        private string newUnit;
        /// <summary>
        /// 新的单位
        /// </summary>
        public string NewUnit
        {
            get { return newUnit; }
            set { newUnit = value; }
        }
        
        /// <summary>
        /// 指示当前选中的数学函数
        /// </summary>
        private MathFuncType currenSelectFunc;

        /// <summary>
        /// 指示当前选中的数学函数
        /// </summary>
        public MathFuncType CurrenSelectFunc
        {
            get { return currenSelectFunc; }
            set { currenSelectFunc = value; }
        }

        #region 通用方法
        /// <summary>
        /// 执行计算
        /// </summary>
        /// <param name="originalValue">原始值</param>
        /// <returns></returns>
        public override MacroIndicatorValue GetCalculatedValue(MacroIndicatorValue originalValue)
        {
            // Stays null when CurrenSelectFunc matches none of the six cases, so the caller then
            // gets null rather than the unchanged original value.
            MacroIndicatorValue targetValue = null;
            switch (CurrenSelectFunc)
            {
                        case MathFuncType.Ln:
                              targetValue = FormulaLibary.Ln(originalValue);
                              break;
                        case MathFuncType.Log:
                              targetValue = FormulaLibary.Log(originalValue);
                              break;
                        case MathFuncType.Sqrt:
                              targetValue = FormulaLibary.Sqrt(originalValue);
                              break;
                        case MathFuncType.Exp:
                              targetValue = FormulaLibary.Exp(originalValue);
                              break;
                        case MathFuncType.AntiLog:
                              targetValue = FormulaLibary.AntiLog(originalValue);
                              // Only AntiLog changes the unit, and it writes to this formula's own
                              // field, so NewUnit stays "%" for later reads until something sets
                              // it again; the other functions leave NewUnit as it was.
                              NewUnit = "%";
                              break;
                        case MathFuncType.Reciprocal:
                              targetValue = FormulaLibary.Reciprocal(originalValue);
                              break;
            }
            return targetValue;
        }

        /// <summary>
        /// 根据窗口名称Type创建窗口,并设置公式窗口的内容为表达式中的设置
        /// </summary>
        /// <returns>创建窗口的实例</returns>
        public override ExtendXtraFrom CreatWindowByNameAndSetting()
        {
            // The window receives this instance itself rather than a copy, so whatever it changes
            // lands on this formula's fields, CurrenSelectFunc included.
            return new MathFunctionWindow(this);
        }
        #endregion
    } 
}

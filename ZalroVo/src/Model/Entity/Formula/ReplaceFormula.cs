/*
 * Holds an old value and a new value; when applied, it passes both with the original
 * MacroIndicatorValue to FormulaLibary.Replace, and it gives ReplaceWindow this instance to edit
 * them.
 */
using System;
using ZalroVo.Entity;
using ZalroVo.Uctrol.PopupWindow;
using ZalroVo.Utility;

namespace ZalroVo.Model.Entity.Formula
{
    [Serializable]
    public class ReplaceFormula : BaseFormula
    {
        private double oldValue;

        public override MacroIndicatorValue GetCalculatedValue(MacroIndicatorValue originalValue)
        {
            MacroIndicatorValue result = null;
            // Both operands are doubles; how OldValue is matched against data points is decided
            // inside FormulaLibary.Replace.
            result = FormulaLibary.Replace(originalValue, OldValue, NewValue);
            return result;
        }

        public override ExtendXtraFrom CreatWindowByNameAndSetting()
        {
            return new ReplaceWindow(this);
        }

        public double OldValue
        {
            get { return oldValue; }
            set { oldValue = value; }
        }

        private double newValue;

        public double NewValue
        {
            get { return newValue; }
            set { newValue = value; }
        }
    }
}

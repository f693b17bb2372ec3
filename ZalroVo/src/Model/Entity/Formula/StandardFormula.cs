/*
 * Formula that standardizes an indicator: StandardType selects the method, MinValue and MaxValue
 * go along with it, and GetCalculatedValue passes all three to FormulaLibary.Standard.
 */
using ZalroVo.Model.Enum;

namespace ZalroVo.Model.Entity.Formula
{
    /// <summary>
    /// 标准化
    /// </summary>
    [System.Serializable()]
    public class StandardFormula : BaseFormula
    {
        private StandardType standardType;
        private double maxValue;
        private double minValue;

        public override ZalroVo.Entity.MacroIndicatorValue GetCalculatedValue(ZalroVo.Entity.MacroIndicatorValue originalValue)
        {
            ZalroVo.Entity.MacroIndicatorValue newValue = null;
            // The minimum is passed before the maximum here, the reverse of the order the fields
            // are declared in; swapping them would hand FormulaLibary.Standard the limits the
            // wrong way round.
            newValue = Utility.FormulaLibary.Standard(originalValue, this.StandardType,this.MinValue,this.MaxValue);
            return newValue;
        }

        public override ZalroVo.Uctrol.PopupWindow.ExtendXtraFrom CreatWindowByNameAndSetting()
        {
            // The window's constructor gets this instance itself, not a copy.
            return new ZalroVo.Uctrol.PopupWindow.StandardizeWindow(this);
        }

        public ZalroVo.Model.Enum.StandardType StandardType
        {
            get { return standardType; }
            set { standardType = value; }
        }

        public double MaxValue
        {
            get { return maxValue; }
            set { maxValue = value; }
        }

        public double MinValue
        {
            get { return minValue; }
            set { minValue = value; }
        }
    }
}

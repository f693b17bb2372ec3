/*
 * Formula for multi-period summing: it holds a frequency and the integer FirstDurationEndNo,
 * passes them to FormulaLibary.RegionSum to produce a new value, and opens a RegionSumWindow built
 * on this instance.
 */
using ZalroVo.Entity;

namespace ZalroVo.Model.Entity.Formula
{
    /// <summary>
    /// 多期求和
    /// </summary>
    [System.Serializable()]
    public class RegionSumFormula : BaseFormula
    {
        private int firstDurationEndNo;

        public int FirstDurationEndNo
        {
            get { return firstDurationEndNo; }
            set { firstDurationEndNo = value; }
        }

        private Model.Enum.OptionFrequency frequency;

        public Model.Enum.OptionFrequency Frequency
        {
            get { return frequency; }
            set { frequency = value; }
        }

        public override ZalroVo.Entity.MacroIndicatorValue GetCalculatedValue(ZalroVo.Entity.MacroIndicatorValue originalValue)
        {
            ZalroVo.Entity.MacroIndicatorValue newValue = null;
            // FirstDurationEndNo is passed as both the third and the fourth argument of RegionSum;
            // whatever RegionSum returns, null included, is returned unchanged.
            newValue = Utility.FormulaLibary.RegionSum(originalValue, Frequency, FirstDurationEndNo, FirstDurationEndNo);
            return newValue;
        }

        public override ZalroVo.Uctrol.PopupWindow.ExtendXtraFrom CreatWindowByNameAndSetting()
        {
            return new ZalroVo.Uctrol.PopupWindow.RegionSumWindow(this);
        }
    }
}

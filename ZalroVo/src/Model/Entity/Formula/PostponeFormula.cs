/*
 * Formula that shifts an indicator by PostponeNo, delegating the work to FormulaLibary.Postpone,
 * and opens a PostponeWindow built on this instance.
 */
using ZalroVo.Entity;

namespace ZalroVo.Model.Entity.Formula
{
    /// <summary>
    /// 延展公式
    /// </summary>
    [System.Serializable()]
    public class PostponeFormula : BaseFormula
    {
        /// <summary>
        /// 延展天数
        /// </summary>
        private double postponeNo;

        public double PostponeNo
        {
            get { return postponeNo; }
            set { postponeNo = value; }
        }

        public override ZalroVo.Entity.MacroIndicatorValue GetCalculatedValue(ZalroVo.Entity.MacroIndicatorValue originalValue)
        {
            return Utility.FormulaLibary.Postpone(originalValue, this.PostponeNo);
        }

        /// <summary>
        /// Passes this instance itself to the window, not a copy.
        /// </summary>
        public override ZalroVo.Uctrol.PopupWindow.ExtendXtraFrom CreatWindowByNameAndSetting()
        {
            return new ZalroVo.Uctrol.PopupWindow.PostponeWindow(this);
        }
    }
}

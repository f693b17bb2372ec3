/*
 * Rounding formula step that holds a decimal-place Position, applies it through
 * FormulaLibary.Round and supplies a RoundWindow editor bound to this instance.
 */
using System;
using System.Windows.Forms;
using ZalroVo.BLL;
using ZalroVo.Entity;
using ZalroVo.Uctrol;
using ZalroVo.Uctrol.PopupWindow;
using ZalroVo.Utility;

namespace ZalroVo.Model.Entity.Formula
{
    /// <summary>
    /// 四舍五入公式类（根据小数点位置四舍五入）
    /// </summary>
    [Serializable()]
    public class RoundFormula : BaseFormula
    {
        double position;

        /// <summary>
        /// The result is whatever FormulaLibary.Round returns for the value and Position.
        /// </summary>
        public override MacroIndicatorValue GetCalculatedValue(MacroIndicatorValue originalValue)
        {
            MacroIndicatorValue result = null;
            result = FormulaLibary.Round(originalValue, Position);
            return result;
        }

        public override ExtendXtraFrom CreatWindowByNameAndSetting()
        {
            return new RoundWindow(this);
        }


        public double Position
        {
            get { return position; }
            set { position = value; }
        }
    }
}

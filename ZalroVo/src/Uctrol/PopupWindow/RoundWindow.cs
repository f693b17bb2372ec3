using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ZalroVo.Model.Entity.Formula;

namespace ZalroVo.Uctrol.PopupWindow
{
    /// <summary>
    /// 四舍五入窗口：保留的小数位数（公式的 Position 为取整到的 10 的幂，保留 n 位即 -n）
    /// </summary>
    public class RoundWindow : ExtendXtraFrom
    {
        private SimpleButton btnConfirm, btnOption, btnCancel;
        private readonly NumericUpDown spinPosition = FormulaWindowLayout.Number(0, 10, 2, 0);

        public override SimpleButton BtnCancel { get { return this.btnCancel; } }
        public override SimpleButton BtnOption { get { return this.btnOption; } }
        public override SimpleButton BtnConfirm { get { return this.btnConfirm; } }

        public RoundWindow()
        {
            FormulaWindowLayout.Build(this, "四舍五入", new[] { new object[] { "保留小数位数：", spinPosition } }, out btnConfirm, out btnOption, out btnCancel);
            BaseInit();
        }

        public RoundWindow(MacroIndustryView ownerControl) : this()
        {
            this.OwnerControl = ownerControl;
        }

        public RoundWindow(RoundFormula formula) : this()
        {
            spinPosition.Value = (decimal)-formula.Position;
        }

        public override void RenameIndicator()
        {
            SuffixName = string.Format("[四舍五入:{0}位]", spinPosition.Value);
        }

        public override void btnConfirm_Click(object sender, EventArgs e)
        {
            RoundFormula f = new RoundFormula();
            f.Position = -(double)spinPosition.Value;
            f.FormulaExpress = string.Format("[四舍五入:{0}位]", spinPosition.Value);
            ReturnFormula = f;
            this.Close();
        }
    }
}

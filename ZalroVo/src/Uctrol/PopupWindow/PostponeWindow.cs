using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ZalroVo.Model.Entity.Formula;

namespace ZalroVo.Uctrol.PopupWindow
{
    /// <summary>
    /// 领先滞后窗口：日期按指标频率移动的期数（正数滞后，负数领先）
    /// </summary>
    public class PostponeWindow : ExtendXtraFrom
    {
        private SimpleButton btnConfirm, btnOption, btnCancel;
        private readonly NumericUpDown spinNo = FormulaWindowLayout.Number(-1000, 1000, 1, 0);

        public override SimpleButton BtnCancel { get { return this.btnCancel; } }
        public override SimpleButton BtnOption { get { return this.btnOption; } }
        public override SimpleButton BtnConfirm { get { return this.btnConfirm; } }

        public PostponeWindow()
        {
            FormulaWindowLayout.Build(this, "领先滞后", new[] { new object[] { "移动期数：", spinNo } }, out btnConfirm, out btnOption, out btnCancel);
            BaseInit();
        }

        public PostponeWindow(MacroIndustryView ownerControl) : this()
        {
            this.OwnerControl = ownerControl;
        }

        public PostponeWindow(PostponeFormula formula) : this()
        {
            spinNo.Value = (decimal)formula.PostponeNo;
        }

        public override void RenameIndicator()
        {
            SuffixName = string.Format("[{0}{1}期]", spinNo.Value < 0 ? "领先" : "滞后", Math.Abs(spinNo.Value));
        }

        public override void btnConfirm_Click(object sender, EventArgs e)
        {
            PostponeFormula f = new PostponeFormula();
            f.PostponeNo = (double)spinNo.Value;
            f.FormulaExpress = string.Format("[{0}{1}期]", spinNo.Value < 0 ? "领先" : "滞后", Math.Abs(spinNo.Value));
            ReturnFormula = f;
            this.Close();
        }
    }
}

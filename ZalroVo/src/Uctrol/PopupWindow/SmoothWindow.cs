using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ZalroVo.Model.Entity.Formula;
using ZalroVo.Model.Enum;

namespace ZalroVo.Uctrol.PopupWindow
{
    /// <summary>
    /// 修匀窗口：中心移动平均（期数）、指数平滑（系数）、季节调整
    /// </summary>
    public class SmoothWindow : ExtendXtraFrom
    {
        private SimpleButton btnConfirm, btnOption, btnCancel;
        private readonly ComboBox ddlType = FormulaWindowLayout.Choice(0, "中心移动平均", "指数平滑", "季节调整");
        private readonly NumericUpDown spinTerms = FormulaWindowLayout.Number(1, 1000, 3, 0);
        private readonly NumericUpDown spinAlpha = FormulaWindowLayout.Number(0, 1, 0.5m, 2);

        public override SimpleButton BtnCancel { get { return this.btnCancel; } }
        public override SimpleButton BtnOption { get { return this.btnOption; } }
        public override SimpleButton BtnConfirm { get { return this.btnConfirm; } }

        public SmoothWindow()
        {
            spinAlpha.Increment = 0.05m;
            FormulaWindowLayout.Build(this, "修匀", new[] { new object[] { "修匀方法：", ddlType }, new object[] { "移动期数：", spinTerms }, new object[] { "平滑系数：", spinAlpha } },
                out btnConfirm, out btnOption, out btnCancel);
            ddlType.SelectedIndexChanged += (s, e) => SetEnable();
            SetEnable();
            BaseInit();
        }

        public SmoothWindow(MacroIndustryView ownerControl) : this()
        {
            this.OwnerControl = ownerControl;
        }

        public SmoothWindow(SmoothFormula formula) : this()
        {
            ddlType.SelectedIndex = (int)formula.SmoothType;
            spinTerms.Value = formula.TermsNo;
            spinAlpha.Value = (decimal)formula.AlphaValue;
        }

        private void SetEnable()
        {
            spinTerms.Enabled = ddlType.SelectedIndex == (int)SmoothType.MiddleMoveAverage;
            spinAlpha.Enabled = ddlType.SelectedIndex == (int)SmoothType.IndicatorSmooth;
        }

        public override void RenameIndicator()
        {
            SuffixName = string.Format("[{0}]", ddlType.SelectedItem);
        }

        public override void btnConfirm_Click(object sender, EventArgs e)
        {
            SmoothFormula f = new SmoothFormula();
            f.SmoothType = (SmoothType)ddlType.SelectedIndex;
            f.TermsNo = (int)spinTerms.Value;
            f.AlphaValue = (double)spinAlpha.Value;
            f.FormulaExpress = string.Format("[{0}]", ddlType.SelectedItem);
            ReturnFormula = f;
            this.Close();
        }
    }
}

using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ZalroVo.Model.Entity.Formula;
using ZalroVo.Model.Enum;

namespace ZalroVo.Uctrol.PopupWindow
{
    /// <summary>
    /// 计算增长窗口：同比/环比，变化率、差值、增长率，年化、同年
    /// </summary>
    public class ChangeWindow : ExtendXtraFrom
    {
        private SimpleButton btnConfirm, btnOption, btnCancel;
        private readonly ComboBox ddlCompare = FormulaWindowLayout.Choice(0, "同比", "环比");
        private readonly ComboBox ddlChange = FormulaWindowLayout.Choice(0, "变化率(%)", "差值", "增长率");
        private readonly NumericUpDown spinTerms = FormulaWindowLayout.Number(1, 1000, 1, 0);
        private readonly CheckBox chkAnnual = FormulaWindowLayout.Check("年化", false);
        private readonly CheckBox chkSameYear = FormulaWindowLayout.Check("仅同一年内计算", false);

        public override SimpleButton BtnCancel { get { return this.btnCancel; } }
        public override SimpleButton BtnOption { get { return this.btnOption; } }
        public override SimpleButton BtnConfirm { get { return this.btnConfirm; } }

        public ChangeWindow()
        {
            FormulaWindowLayout.Build(this, "计算增长", new[] { new object[] { "比较方式：", ddlCompare }, new object[] { "计算方法：", ddlChange },
                new object[] { "环比间隔期数：", spinTerms }, new object[] { "", chkAnnual }, new object[] { "", chkSameYear } },
                out btnConfirm, out btnOption, out btnCancel);
            ddlCompare.SelectedIndexChanged += (s, e) => spinTerms.Enabled = ddlCompare.SelectedIndex == 1;
            spinTerms.Enabled = false;
            BaseInit();
        }

        public ChangeWindow(MacroIndustryView ownerControl) : this()
        {
            this.OwnerControl = ownerControl;
        }

        public ChangeWindow(ChangesFormula formula) : this()
        {
            ddlCompare.SelectedIndex = formula.CurrentCompareType == CompareType.SameTermCompare ? 0 : 1;
            ddlChange.SelectedIndex = (int)formula.CurrentChangeType;
            spinTerms.Value = Math.Max(1, formula.LastTermCompareTypeValue);
            chkAnnual.Checked = formula.IsAnnualRate;
            chkSameYear.Checked = formula.IsSameYear;
        }

        private string Express()
        {
            return string.Format("[{0}{1}]", ddlCompare.SelectedItem, ddlChange.SelectedItem);
        }

        public override void RenameIndicator()
        {
            SuffixName = Express();
        }

        public override void btnConfirm_Click(object sender, EventArgs e)
        {
            ChangesFormula f = new ChangesFormula();
            f.CurrentCompareType = ddlCompare.SelectedIndex == 0 ? CompareType.SameTermCompare : CompareType.LastTermCompare;
            f.CurrentChangeType = (ChangeType)ddlChange.SelectedIndex;
            f.CurrentLastTermCompareType = LastTermCompareType.TimeFrequency;
            f.LastTermCompareTypeValue = (int)spinTerms.Value;
            f.IsAnnualRate = chkAnnual.Checked;
            f.IsSameYear = chkSameYear.Checked;
            f.FormulaExpress = Express();
            ReturnFormula = f;
            this.Close();
        }
    }
}

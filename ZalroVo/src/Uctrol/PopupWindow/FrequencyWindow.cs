using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ZalroVo.Model.Entity.Formula;
using ZalroVo.Model.Enum;

namespace ZalroVo.Uctrol.PopupWindow
{
    /// <summary>
    /// 频率转换窗口：目标频率，降频取值方式（求和、平均、首/末条、第N条、最大、最小、逐步求和），升频方式（拆分、复制、递增）
    /// </summary>
    public class FrequencyWindow : ExtendXtraFrom
    {
        private SimpleButton btnConfirm, btnOption, btnCancel;
        private readonly ComboBox ddlFrequency = FormulaWindowLayout.Choice(1, "年度", "年", "半年", "季", "月", "周", "工作日", "日");
        private readonly ComboBox ddlDown = FormulaWindowLayout.Choice(1, "求和", "平均值", "第一条", "最后一条", "第N条", "最大值", "最小值", "逐步求和");
        private readonly ComboBox ddlUp = FormulaWindowLayout.Choice(1, "拆分", "复制", "递增");
        private readonly NumericUpDown spinNth = FormulaWindowLayout.Number(1, 366, 1, 0);
        private readonly NumericUpDown spinEnd = FormulaWindowLayout.Number(1, 12, 12, 0);
        private readonly CheckBox chkUncomplete = FormulaWindowLayout.Check("使用不完整期间", false);
        private readonly CheckBox chkWholeYear = FormulaWindowLayout.Check("仅完整年度", false);

        public override SimpleButton BtnCancel { get { return this.btnCancel; } }
        public override SimpleButton BtnOption { get { return this.btnOption; } }
        public override SimpleButton BtnConfirm { get { return this.btnConfirm; } }

        public FrequencyWindow()
        {
            FormulaWindowLayout.Build(this, "频率转换", new[] { new object[] { "目标频率：", ddlFrequency }, new object[] { "降频取值：", ddlDown }, new object[] { "升频方式：", ddlUp },
                new object[] { "第N条：", spinNth }, new object[] { "首期截止月/日：", spinEnd }, new object[] { "", chkUncomplete }, new object[] { "", chkWholeYear } },
                out btnConfirm, out btnOption, out btnCancel);
            BaseInit();
        }

        public FrequencyWindow(MacroIndustryView ownerControl) : this()
        {
            this.OwnerControl = ownerControl;
        }

        public FrequencyWindow(FrequencyFormula formula) : this()
        {
            ddlFrequency.SelectedIndex = (int)formula.OptionFrequency;
            ddlDown.SelectedIndex = (int)formula.DownFrequencyAim;
            ddlUp.SelectedIndex = (int)formula.UpFrequencyAim;
            spinNth.Value = Math.Max(1, formula.ObserveValue);
            spinEnd.Value = Math.Min(12, Math.Max(1, formula.EndNo));
            chkUncomplete.Checked = formula.IsUseUncompletePeriod;
            chkWholeYear.Checked = formula.IsJustWholeYear;
        }

        public override void RenameIndicator()
        {
            SuffixName = string.Format("[转{0}:{1}]", ddlFrequency.SelectedItem, ddlDown.SelectedItem);
        }

        public override void btnConfirm_Click(object sender, EventArgs e)
        {
            FrequencyFormula f = new FrequencyFormula();
            f.OptionFrequency = (OptionFrequency)ddlFrequency.SelectedIndex;
            f.DestinateFrequency = f.OptionFrequency;
            f.DownFrequencyAim = (DownFrequencyAction)ddlDown.SelectedIndex;
            f.UpFrequencyAim = (UpFrequencyAction)ddlUp.SelectedIndex;
            f.ObserveValue = (int)spinNth.Value;
            f.EndNo = (int)spinEnd.Value;
            f.IsUseUncompletePeriod = chkUncomplete.Checked;
            f.IsJustWholeYear = chkWholeYear.Checked;
            if (OwnerControl != null)
            {
                var selected = OwnerControl.GetCurrSelectedIndicators();
                if (selected != null && selected.Count > 0) f.PreviousFrequency = selected[0].CurrFrequency;
            }
            f.FormulaExpress = string.Format("[转{0}:{1}]", ddlFrequency.SelectedItem, ddlDown.SelectedItem);
            ReturnFormula = f;
            this.Close();
        }
    }
}

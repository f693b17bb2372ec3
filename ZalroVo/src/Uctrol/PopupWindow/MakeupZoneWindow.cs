using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ZalroVo.Model.Entity.Formula;
using ZalroVo.Model.Enum;

namespace ZalroVo.Uctrol.PopupWindow
{
    /// <summary>
    /// 补充期间窗口：缺失期的值取前值、后值或前后均值
    /// </summary>
    public class MakeupZoneWindow : ExtendXtraFrom
    {
        private SimpleButton btnConfirm, btnOption, btnCancel;
        private readonly ComboBox ddlSource = FormulaWindowLayout.Choice(0, "前值", "后值", "前后均值");
        private readonly CheckBox chkWeekEnd = FormulaWindowLayout.Check("忽略周末", true);

        public override SimpleButton BtnCancel { get { return this.btnCancel; } }
        public override SimpleButton BtnOption { get { return this.btnOption; } }
        public override SimpleButton BtnConfirm { get { return this.btnConfirm; } }

        public MakeupZoneWindow()
        {
            FormulaWindowLayout.Build(this, "补充期间", new[] { new object[] { "补充数据取：", ddlSource }, new object[] { "", chkWeekEnd } },
                out btnConfirm, out btnOption, out btnCancel);
            BaseInit();
        }

        public MakeupZoneWindow(MacroIndustryView ownerControl) : this()
        {
            this.OwnerControl = ownerControl;
        }

        public MakeupZoneWindow(MakeupZoneFormula formula) : this()
        {
            ddlSource.SelectedIndex = formula.MakeUpSourceType == MakeUpSourceType.None ? 0 : (int)formula.MakeUpSourceType;
            chkWeekEnd.Checked = formula.IsIginalWeekEnd;
        }

        public override void RenameIndicator()
        {
            SuffixName = string.Format("[补充期间:{0}]", ddlSource.SelectedItem);
        }

        public override void btnConfirm_Click(object sender, EventArgs e)
        {
            MakeupZoneFormula f = new MakeupZoneFormula();
            f.MakeUpSourceType = (MakeUpSourceType)ddlSource.SelectedIndex;
            f.IsIginalWeekEnd = chkWeekEnd.Checked;
            if (OwnerControl != null) f.SelectedIndicartos = OwnerControl.GetCurrSelectedIndicators();
            f.FormulaExpress = string.Format("[补充期间:{0}]", ddlSource.SelectedItem);
            ReturnFormula = f;
            this.Close();
        }
    }
}

using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ZalroVo.Model.Entity.Formula;
using ZalroVo.Model.Enum;
using ZalroVo.Utility;

namespace ZalroVo.Uctrol.PopupWindow
{
    /// <summary>
    /// 标准化窗口：极差标准化（映射到最小值~最大值）或均值方差标准化
    /// </summary>
    public class StandardizeWindow : ExtendXtraFrom
    {
        private SimpleButton btnConfirm, btnOption, btnCancel;
        private readonly ComboBox ddlType = FormulaWindowLayout.Choice(0, "极差标准化", "均值方差标准化");
        private readonly NumericUpDown spinMin = FormulaWindowLayout.Number(-1000000, 1000000, 0, 4);
        private readonly NumericUpDown spinMax = FormulaWindowLayout.Number(-1000000, 1000000, 1, 4);

        public override SimpleButton BtnCancel { get { return this.btnCancel; } }
        public override SimpleButton BtnOption { get { return this.btnOption; } }
        public override SimpleButton BtnConfirm { get { return this.btnConfirm; } }

        public StandardizeWindow()
        {
            FormulaWindowLayout.Build(this, "标准化", new[] { new object[] { "标准化方法：", ddlType }, new object[] { "最小值：", spinMin }, new object[] { "最大值：", spinMax } },
                out btnConfirm, out btnOption, out btnCancel);
            ddlType.SelectedIndexChanged += (s, e) => spinMin.Enabled = spinMax.Enabled = ddlType.SelectedIndex == (int)StandardType.TheMinMax;
            BaseInit();
        }

        public StandardizeWindow(MacroIndustryView ownerControl) : this()
        {
            this.OwnerControl = ownerControl;
        }

        public StandardizeWindow(StandardFormula formula) : this()
        {
            ddlType.SelectedIndex = (int)formula.StandardType;
            spinMin.Value = (decimal)formula.MinValue;
            spinMax.Value = (decimal)formula.MaxValue;
        }

        public override void RenameIndicator()
        {
            SuffixName = string.Format("[{0}]", ddlType.SelectedItem);
        }

        public override void btnConfirm_Click(object sender, EventArgs e)
        {
            if (ddlType.SelectedIndex == (int)StandardType.TheMinMax && spinMin.Value >= spinMax.Value)
            {
                CustomEMMessageBox.Show("最小值应小于最大值", CyriTo.MessageBoxFormType.Warning);
                return;
            }
            StandardFormula f = new StandardFormula();
            f.StandardType = (StandardType)ddlType.SelectedIndex;
            f.MinValue = (double)spinMin.Value;
            f.MaxValue = (double)spinMax.Value;
            f.FormulaExpress = string.Format("[{0}]", ddlType.SelectedItem);
            ReturnFormula = f;
            this.Close();
        }
    }
}

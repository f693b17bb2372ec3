using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ZalroVo.Entity;
using ZalroVo.Model.Entity.Formula;
using ZalroVo.Model.Enum;
using ZalroVo.Utility;

namespace ZalroVo.Uctrol.PopupWindow
{
    /// <summary>
    /// 指标间计算窗口：选中指标与另一指标做加减乘除、百分比
    /// </summary>
    public class CalculateWithIndicatorWindow : ExtendXtraFrom
    {
        private SimpleButton btnConfirm, btnOption, btnCancel;
        private readonly ComboBox ddlType = FormulaWindowLayout.Choice(0, "加", "减", "乘", "除", "百分比");
        private readonly ComboBox ddlAim = new ComboBox();
        private readonly CheckBox chkContinuous = FormulaWindowLayout.Check("缺失值按连续处理", false);
        private List<MacroIndicator> _aims = new List<MacroIndicator>();
        private static readonly string[] Signs = { "+", "-", "*", "/", "%" };

        public override SimpleButton BtnCancel { get { return this.btnCancel; } }
        public override SimpleButton BtnOption { get { return this.btnOption; } }
        public override SimpleButton BtnConfirm { get { return this.btnConfirm; } }

        /// <summary>
        /// 与之计算的指标
        /// </summary>
        public MacroIndicator AimIndicator { get; set; }

        /// <summary>
        /// 由主界面发起的计算（非编辑已有公式）
        /// </summary>
        public bool IsCalculating { get; set; }

        public CalculateWithIndicatorWindow()
        {
            ddlAim.DropDownStyle = ComboBoxStyle.DropDownList;
            FormulaWindowLayout.Build(this, "指标间计算", new[] { new object[] { "运算：", ddlType }, new object[] { "与指标：", ddlAim }, new object[] { "", chkContinuous } },
                out btnConfirm, out btnOption, out btnCancel);
            BaseInit();
        }

        public CalculateWithIndicatorWindow(MacroIndustryView ownerControl) : this()
        {
            this.OwnerControl = ownerControl;
            FillAims(ownerControl.IndicatorGridDataSource, null);
        }

        public CalculateWithIndicatorWindow(CalculateWithIndicatorFormula formula) : this()
        {
            ddlType.SelectedIndex = (int)formula.CalculateType;
            chkContinuous.Checked = formula.IsContinuous;
            FillAims(formula.AimIndicator == null ? null : new List<MacroIndicator> { formula.AimIndicator }, formula.AimIndicator);
        }

        private void FillAims(List<MacroIndicator> indicators, MacroIndicator selected)
        {
            _aims = indicators == null ? new List<MacroIndicator>() : indicators.ToList();
            ddlAim.Items.Clear();
            foreach (MacroIndicator mi in _aims) ddlAim.Items.Add(mi.MacroName);
            if (_aims.Count > 0) ddlAim.SelectedIndex = selected == null ? 0 : Math.Max(0, _aims.IndexOf(selected));
        }

        public override void RenameIndicator()
        {
            SuffixName = ddlAim.SelectedIndex < 0 ? Signs[ddlType.SelectedIndex] : Signs[ddlType.SelectedIndex] + _aims[ddlAim.SelectedIndex].MacroName;
        }

        public override void btnConfirm_Click(object sender, EventArgs e)
        {
            if (ddlAim.SelectedIndex < 0)
            {
                CustomEMMessageBox.Show("请选择参与计算的指标", CyriTo.MessageBoxFormType.Warning);
                return;
            }
            AimIndicator = _aims[ddlAim.SelectedIndex];
            CalculateWithIndicatorFormula f = new CalculateWithIndicatorFormula();
            f.CalculateType = (CalculateType)ddlType.SelectedIndex;
            f.AimIndicator = AimIndicator;
            f.IsContinuous = chkContinuous.Checked;
            f.FormulaExpress = Signs[ddlType.SelectedIndex];
            ReturnFormula = f;
            this.Close();
        }
    }
}

/*
 * Dialog for combining an indicator with a constant: the user picks one of five operations (add,
 * subtract, multiply, divide, power) and types a number. Confirming builds a
 * CalculateWithConstFormula from the radio index and the text, stores it in ReturnFormula and
 * closes the form. The base form reaches the three buttons through the overridden properties, and
 * the formula constructor loads an existing formula back into the controls.
 */
using System;
using System.Windows.Forms;
using ZalroVo.BLL;
using ZalroVo.Model.Enum;
using ZalroVo.Model.Entity.Formula;
using ZalroVo.Entity;
using ZalroVo.Utility;
using ZalroVo.Model.Constant;

namespace ZalroVo.Uctrol.PopupWindow
{
    public partial class CalculateWithConstWindow : ExtendXtraFrom
    {
        #region 构造函数

        public CalculateWithConstWindow()
        {
            this.InitializeComponent();

            // BaseInit runs after InitializeComponent, so the designer controls already exist when
            // it runs.
            BaseInit(); 
        }

        public CalculateWithConstWindow(MacroIndustryView ownerControl)
            : this()
        {
            this.OwnerControl = ownerControl;
        }

        public CalculateWithConstWindow(CalculateWithConstFormula formula)
            : this()
        {
            txtConstant.Text = formula.ConstValue.ToString();
            // The radio index and CalculateWithConstType are cast directly into each other, here
            // and on confirm. The enum order must therefore match the item order add, subtract,
            // multiply, divide, power.
            radioGroup1.SelectedIndex = (int)formula.CalculateType;
        }

        #endregion

        public override DevExpress.XtraEditors.SimpleButton BtnCancel
        {
            get { return this.btnCancel; }
        }

        public override DevExpress.XtraEditors.SimpleButton BtnOption
        {
            get { return this.btnOption; }
        }

        public override DevExpress.XtraEditors.SimpleButton BtnConfirm
        {
            get { return this.btnConfirm; }
        }

        #region 重写父类事件

        public override void RenameIndicator()
        {
            double dNum = 0.0;
            if (!double.TryParse(this.txtConstant.Text, out dNum))
            {
                CustomEMMessageBox.Show("请输入数字", CyriTo.MessageBoxFormType.Warning);
                return;
            }
            // Builds the suffix from the selected radio item and the parsed number in the same
            // [item:number] shape that btnConfirm_Click uses for FormulaExpress. On non-numeric
            // text SuffixName is left unchanged.
            this.SuffixName = string.Format("[{0}:{1}]", this.radioGroup1.Properties.Items[this.radioGroup1.SelectedIndex],dNum);
        }

        public override void btnConfirm_Click(object sender, EventArgs e)
        {
            double dNum = 0.0;
            if (!double.TryParse(this.txtConstant.Text, out dNum))
            {
                CustomEMMessageBox.Show("请输入数字", CyriTo.MessageBoxFormType.Warning);
                return;
            }
            CalculateWithConstFormula formula = new CalculateWithConstFormula();
            formula.CalculateType = (CalculateWithConstType)this.radioGroup1.SelectedIndex;
            // Re-parses text that TryParse has already accepted, so it yields the same value as
            // dNum.
            formula.ConstValue = double.Parse(this.txtConstant.Text);
            formula.FormulaExpress = string.Format("[{0}:{1}]", this.radioGroup1.Properties.Items[this.radioGroup1.SelectedIndex], dNum);
            // ReturnFormula is set before Close. On invalid input the method returns early, so
            // neither step happens and the form stays open.
            this.ReturnFormula = formula;
            this.Close();
        }

        #endregion
    }
}

/*
 * Dialog that lets the user pick one of six math functions in a radio group and returns the pick
 * as a MathFunctionFormula. The buttons are handed to the ExtendXtraFrom base through overridden
 * properties. The selected index is cast straight to MathFuncType, so the order of the radio items
 * must match the enum values.
 */
using System;
using System.Windows.Forms;
using DevExpress.Data;
using ZalroVo.Uctrol;
using ZalroVo.Model.Entity.Formula;
using ZalroVo.Utility;
using ZalroVo.Model.Enum;
using DevExpress.XtraEditors;
namespace ZalroVo.Uctrol.PopupWindow
{
    public partial class MathFunctionWindow : ExtendXtraFrom
    {
        #region 构造
        public MathFunctionWindow()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the button fields returned by the overrides
            // already exist.
            BaseInit();
        }

        public MathFunctionWindow(MacroIndustryView owner)
            : this()
        {
            this.OwnerControl = owner;
        }

        public MathFunctionWindow(MathFunctionFormula formula)
            : this()
        {
            // Setting the index raises SelectedIndexChanged only when it differs from the initial
            // 0, and it must stay within the six items.
            this.radioGroupMath.SelectedIndex = (int)formula.CurrenSelectFunc;
        }

        #endregion
        #region 属性


        public override SimpleButton BtnCancel
        {
            get
            {
                return btnCancel;
            }
        }

        public override SimpleButton BtnOption
        {
            get
            {
                return btnOption;
            }
        }

        public override SimpleButton BtnConfirm
        {
            get
            {
                return btnConfirm;
            }
        }

        private MathFuncType currentMathFuncType;
        public MathFuncType CurrentMathFuncType
        {
            get { return currentMathFuncType; }
            set { currentMathFuncType = value; }
        }

        #endregion

        #region 事件处理
        private void radioGroupMath_SelectedIndexChanged(object sender, EventArgs e)
        {

                // The cast relies on the radio item order matching the MathFuncType values.
                this.CurrentMathFuncType = (MathFuncType)this.radioGroupMath.SelectedIndex;
                // Only AntiLog sets NewUnit to "%", and choosing another function later does not
                // clear it.
                if (CurrentMathFuncType == MathFuncType.AntiLog)
                    NewUnit = "%";
            
        }

        public override void RenameIndicator()
        {
            // The selected item is put in brackets and used as the name suffix.
            SuffixName = string.Format("[{0}]", radioGroupMath.Properties.Items[radioGroupMath.SelectedIndex]);
        }


        public override void btnConfirm_Click(object sender, EventArgs e)
        {
            MathFunctionFormula f = new MathFunctionFormula();
            // The formula always has an empty unit, whichever function was picked.
            f.NewUnit = string.Empty;
            f.CurrenSelectFunc = (MathFuncType)radioGroupMath.SelectedIndex;
            f.FormulaExpress = string.Format("[{0}]", radioGroupMath.Properties.Items[radioGroupMath.SelectedIndex]);
            // ReturnFormula is set before Close so the caller can read it once the dialog ends.
            ReturnFormula = f;
            // Clears the "%" that an AntiLog selection may have set.
            NewUnit = string.Empty;
            this.Close();
        }
        #endregion

    }
}

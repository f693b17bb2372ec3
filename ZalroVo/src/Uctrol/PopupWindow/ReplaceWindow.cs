/*
 * Dialog that collects a before value and an after value and returns them as a ReplaceFormula. On
 * confirm, both fields must parse as doubles. If either one fails, a message is shown and the
 * window stays open with nothing returned.
 */
using System;
using System.Windows.Forms;
using DevExpress.Data;
using ZalroVo.Uctrol;
using ZalroVo.Model.Entity.Formula;
using ZalroVo.Utility;
using DevExpress.XtraEditors;
using ZalroVo.Model.Enum;
namespace ZalroVo.Uctrol.PopupWindow
{
    public partial class ReplaceWindow : ExtendXtraFrom
    {
        public override SimpleButton BtnCancel { get { return this.btnCancel; } }

        public override SimpleButton BtnOption { get { return this.btnOption; } }

        public override SimpleButton BtnConfirm { get { return this.btnConfirm; } }



        public ReplaceWindow()
        {
            InitializeComponent();
            BaseInit();
        }

        public ReplaceWindow(MacroIndustryView ownerControl)
            : this()
        {
            this.OwnerControl = ownerControl;
        }

        public ReplaceWindow(ReplaceFormula replaceFormula)
            :this()
        {
            // When an existing formula is edited, its numbers are shown through ToString in the
            // current culture.
            textEdit1.Text = replaceFormula.OldValue.ToString();
            textEdit2.Text = replaceFormula.NewValue.ToString();
        }

        public override void RenameIndicator()
        {
            // The suffix uses the text as typed, so 1 and 0 give "[1替换成0]".
            SuffixName = string.Format("[{0}替换成{1}]", textEdit1.Text, textEdit2.Text);
        }

        public override void btnConfirm_Click(object sender, EventArgs e)
        {
            double oldValue;
            // Parsing uses the current culture, and on failure the method returns before
            // ReturnFormula is set or the window closes.
            if (!double.TryParse(textEdit1.Text, out oldValue))
            {
                CustomEMMessageBox.Show("你输入【替换前的数据】不正确，请重新输入数字！", CyriTo.MessageBoxFormType.info);
                return;
            }
            double newValue;
            if (!double.TryParse(textEdit2.Text, out newValue))
            {
                CustomEMMessageBox.Show("你输入【替换后数据】不正确，请重新输入数字！", CyriTo.MessageBoxFormType.info);
                return;
            }
            ReplaceFormula f=new ReplaceFormula();
            // The expression keeps the typed text, so "1.0" stays "1.0" while OldValue holds 1.
            f.FormulaExpress = string.Format("[{0}替换成{1}]", textEdit1.Text, textEdit2.Text);
            f.OldValue = oldValue;
            f.NewValue = newValue;
            ReturnFormula = f;
            this.Close();
        }
    }
}

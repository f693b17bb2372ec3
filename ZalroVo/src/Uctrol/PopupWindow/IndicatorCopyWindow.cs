using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ZalroVo.Model.Entity.Formula;

namespace ZalroVo.Uctrol.PopupWindow
{
    /// <summary>
    /// 指标复制窗口：生成与原指标数据相同的新指标
    /// </summary>
    public class IndicatorCopyWindow : ExtendXtraFrom
    {
        private SimpleButton btnConfirm, btnOption, btnCancel;
        private readonly Label lblInfo = new Label();

        public override SimpleButton BtnCancel { get { return this.btnCancel; } }
        public override SimpleButton BtnOption { get { return this.btnOption; } }
        public override SimpleButton BtnConfirm { get { return this.btnConfirm; } }

        public IndicatorCopyWindow()
        {
            lblInfo.Text = "复制选中的指标";
            FormulaWindowLayout.Build(this, "指标复制", new[] { new object[] { "说明：", lblInfo } }, out btnConfirm, out btnOption, out btnCancel);
            BaseInit();
        }

        public IndicatorCopyWindow(MacroIndustryView ownerControl) : this()
        {
            this.OwnerControl = ownerControl;
        }

        public override void RenameIndicator()
        {
            SuffixName = "[复制]";
        }

        public override void btnConfirm_Click(object sender, EventArgs e)
        {
            IndicatorCopyFormula f = new IndicatorCopyFormula();
            f.FormulaExpress = "[复制]";
            ReturnFormula = f;
            this.Close();
        }
    }
}

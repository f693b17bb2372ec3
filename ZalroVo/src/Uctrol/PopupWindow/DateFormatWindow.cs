using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ZalroVo.Entity;

namespace ZalroVo.Uctrol.PopupWindow
{
    /// <summary>
    /// 日期格式窗口（共用一个实例；关闭释放后下次重新创建）。Tag 为上次选择的格式
    /// </summary>
    public class DateFormatWindow : ExtendXtraFrom
    {
        private static DateFormatWindow _current;
        private SimpleButton btnConfirm, btnOption, btnCancel;
        private readonly ListBox lstFormat = new ListBox();
        private static object _lastTag;

        public override SimpleButton BtnCancel { get { return this.btnCancel; } }
        public override SimpleButton BtnOption { get { return this.btnOption; } }
        public override SimpleButton BtnConfirm { get { return this.btnConfirm; } }

        public static DateFormatWindow Current
        {
            get
            {
                if (_current == null || _current.IsDisposed)
                {
                    _current = new DateFormatWindow();
                    _current.Tag = _lastTag;
                }
                return _current;
            }
        }

        /// <summary>
        /// 选择的日期格式；“根据指标频率自动设置”为 null
        /// </summary>
        public string DataFormat { get; private set; }

        public DateFormatWindow()
        {
            lstFormat.Height = 150;
            lstFormat.Items.AddRange(ConstValues.DateFormat);
            FormulaWindowLayout.Build(this, "日期格式", new[] { new object[] { "日期格式：", lstFormat } }, out btnConfirm, out btnOption, out btnCancel);
            this.ClientSize = new System.Drawing.Size(320, 220);
            btnConfirm.Top = btnOption.Top = btnCancel.Top = 180;
            btnOption.Visible = false;
            BaseInit();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            int index = Tag == null ? 0 : Array.IndexOf(ConstValues.DateFormat, Tag as string);
            lstFormat.SelectedIndex = Math.Max(0, index);
        }

        public override void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        public override void btnConfirm_Click(object sender, EventArgs e)
        {
            int index = Math.Max(0, lstFormat.SelectedIndex);
            DataFormat = index == 0 ? null : ConstValues.DateFormat[index];
            _lastTag = this.Tag = ConstValues.DateFormat[index];
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}

using System;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ZalroVo.Model.Enum;

namespace ZalroVo.Uctrol.PopupWindow
{
    /// <summary>
    /// 区间求和的期间设置：首个期间的截止月份，保存在设置目录（下次打开时读取）
    /// </summary>
    public class FrequencyTypeWindow : ExtendXtraFrom
    {
        private SimpleButton btnConfirm, btnOption, btnCancel;
        private readonly NumericUpDown spinEnd = FormulaWindowLayout.Number(1, 12, 12, 0);
        private readonly OptionFrequency _frequency;
        private readonly string _settingDir;

        public override SimpleButton BtnCancel { get { return this.btnCancel; } }
        public override SimpleButton BtnOption { get { return this.btnOption; } }
        public override SimpleButton BtnConfirm { get { return this.btnConfirm; } }

        /// <summary>
        /// 首个期间的截止序号（比保存的月份大 1，与区间求和窗口一致）
        /// </summary>
        public int FirstDurationEndNo
        {
            get { return (int)spinEnd.Value + 1; }
            set { spinEnd.Value = Math.Min(12, Math.Max(1, value - 1)); }
        }

        public FrequencyTypeWindow(OptionFrequency frequency, string settingDir)
        {
            _frequency = frequency;
            _settingDir = settingDir;
            FormulaWindowLayout.Build(this, "期间设置", new[] { new object[] { "首期截止月份：", spinEnd } }, out btnConfirm, out btnOption, out btnCancel);
            btnOption.Visible = false;
            BaseInit();
        }

        public override void btnConfirm_Click(object sender, EventArgs e)
        {
            string file = null;
            switch (_frequency)
            {
                case OptionFrequency.Season: file = "SeasonUpdataFrequency"; break;
                case OptionFrequency.HalfYear: file = "HalfYearUpdataFrequency"; break;
                case OptionFrequency.Year: file = "YearUpdataFrequency"; break;
            }
            if (file != null)
            {
                Directory.CreateDirectory(_settingDir);
                File.WriteAllText(Path.Combine(_settingDir, file), ((int)spinEnd.Value).ToString());
            }
            this.Close();
        }
    }
}

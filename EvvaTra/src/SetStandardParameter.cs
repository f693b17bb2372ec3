using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using CyriTo;

namespace EvvaTra
{
    /// <summary>
    /// 标准值参数：起止年份、企业规模、值类型(与 SetContrastParameter 同样的选项；键和值都是显示名，
    /// 与标准值数据的 STR_SCALE / STR_VALUETYPE 对应)
    /// </summary>
    public class SetStandardParameter : EMBaseForm
    {
        private int _startDate;
        private int _endDate;
        private Dictionary<string, string> _valueDatas = new Dictionary<string, string>();
        private Dictionary<string, string> _industryScaleDatas = new Dictionary<string, string>();
        IApp _app = ServiceHelper.GetService<IApp>();

        private SpinEdit spStartDate;
        private SpinEdit spEndDate;
        private CheckEdit[] chIndustry;
        private CheckEdit[] chValue;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;

        public int StartDate
        {
            get { return _startDate; }
            set
            {
                _startDate = value;
                if (spEndDate.Value < value)
                {
                    spEndDate.Value = value;
                }
                spStartDate.Value = value;
            }
        }
        public int EndDate
        {
            get { return _endDate; }
            set
            {
                _endDate = value;
                if (spStartDate.Value > value)
                {
                    spStartDate.Value = value;
                }
                spEndDate.Value = value;
            }
        }
        public Dictionary<string, string> ValueDatas
        {
            get { return _valueDatas; }
            set { _valueDatas = value; }
        }
        public Dictionary<string, string> IndustryScaleDatas
        {
            get { return _industryScaleDatas; }
            set { _industryScaleDatas = value; }
        }

        public SetStandardParameter()
        {
            InitializeComponent();
            _industryScaleDatas.Add("全行业", "全行业");
            _valueDatas.Add("优秀值", "优秀值");
            _valueDatas.Add("良好值", "良好值");
            _valueDatas.Add("平均值", "平均值");
            _valueDatas.Add("较低值", "较低值");
            _valueDatas.Add("较差值", "较差值");
        }

        public void SetMaxAndMinDate(int startDate, int endDate)
        {
            spStartDate.Properties.MinValue = startDate;
            spStartDate.Properties.MaxValue = endDate;
            spEndDate.Properties.MinValue = startDate;
            spEndDate.Properties.MaxValue = endDate;
        }

        private void InitializeComponent()
        {
            this.spStartDate = new SpinEdit();
            this.spEndDate = new SpinEdit();
            this.btnOK = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.SuspendLayout();
            AddLabel("起止时间", 14, 16);
            this.spStartDate.Location = new Point(90, 12);
            this.spStartDate.Size = new Size(70, 20);
            this.spStartDate.Properties.MinValue = 2000;
            this.spStartDate.Properties.MaxValue = 2100;
            this.spStartDate.Value = 2000;
            AddLabel("至", 168, 16);
            this.spEndDate.Location = new Point(190, 12);
            this.spEndDate.Size = new Size(70, 20);
            this.spEndDate.Properties.MinValue = 2000;
            this.spEndDate.Properties.MaxValue = 2100;
            this.spEndDate.Value = 2000;
            this.Controls.Add(this.spStartDate);
            this.Controls.Add(this.spEndDate);
            AddLabel("企业规模", 14, 52);
            this.chIndustry = AddChecks(new string[] { "全行业", "大型企业", "中型企业", "小型企业" }, 48, 0);
            AddLabel("值类型", 14, 88);
            this.chValue = AddChecks(new string[] { "优秀值", "良好值", "平均值", "较低值", "较差值" }, 84, -1);
            this.btnOK.Text = "确定";
            this.btnOK.Location = new Point(250, 160);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Click += new EventHandler(btnOK_Click);
            this.btnCancel.Text = "取消";
            this.btnCancel.Location = new Point(334, 160);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Click += new EventHandler(btnCancel_Click);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.ClientSize = new Size(427, 200);
            this.Text = "设置参数";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        private void AddLabel(string text, int x, int y)
        {
            LabelControl label = new LabelControl();
            label.Text = text;
            label.Location = new Point(x, y);
            this.Controls.Add(label);
        }

        /// <summary>
        /// 一行复选框；checkedIndex 为默认勾选的一个(-1 为全选)
        /// </summary>
        private CheckEdit[] AddChecks(string[] captions, int y, int checkedIndex)
        {
            CheckEdit[] checks = new CheckEdit[captions.Length];
            for (int i = 0; i < captions.Length; i++)
            {
                checks[i] = new CheckEdit();
                checks[i].Properties.Caption = captions[i];
                checks[i].Location = new Point(90 + i * 66, y);
                checks[i].Size = new Size(66, 19);
                checks[i].Checked = checkedIndex < 0 || checkedIndex == i;
                this.Controls.Add(checks[i]);
            }
            return checks;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            _industryScaleDatas.Clear();
            foreach (CheckEdit check in chIndustry)
            {
                if (check.Checked) _industryScaleDatas.Add(check.Text.Trim(), check.Text.Trim());
            }
            if (_industryScaleDatas.Count == 0)
            {
                _app.ShowMessageBox("提示", "企业选择不能为空!", MessageBoxButtonType.OK, MessageBoxFormType.InformationInfo);
                return;
            }
            _valueDatas.Clear();
            foreach (CheckEdit check in chValue)
            {
                if (check.Checked) _valueDatas.Add(check.Text.Trim(), check.Text.Trim());
            }
            if (_valueDatas.Count == 0)
            {
                _app.ShowMessageBox("提示", "值类型选择不能为空!", MessageBoxButtonType.OK, MessageBoxFormType.InformationInfo);
                return;
            }
            StartDate = (int)spStartDate.Value;
            EndDate = (int)spEndDate.Value;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}

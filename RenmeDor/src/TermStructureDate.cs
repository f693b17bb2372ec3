using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace RenmeDor
{
    /// <summary>
    /// 不同日期叠加：同一条曲线最多五个日期，每个日期一种颜色，勾选的日期参与叠加。
    /// 保存后 TermStructureDateList/ColorList 为勾选的日期与颜色，DateList 为全部五个日期（下次打开沿用）。
    /// </summary>
    public class TermStructureDate : Form
    {
        private readonly TermStructureMain _parent;
        private readonly List<CheckBox> _checks = new List<CheckBox>();
        private readonly List<DateTimePicker> _dates = new List<DateTimePicker>();

        public List<Color> TermStructureColorList;
        public List<DateTime> TermStructureDateList;
        public List<TermStructureModel> TermStructureModelList;
        public Dictionary<Color, DateTime> SelectedColorAndDate;
        public List<DateTime> DateList;
        public bool IsSavedSuccess;

        public TermStructureDate(TermStructureMain parent)
        {
            _parent = parent;
            this.Text = "不同日期叠加";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(280, 215);
            this.Load += new EventHandler(TermStructureDate_Load);
        }

        private void TermStructureDate_Load(object sender, EventArgs e)
        {
            for (int i = 0; i < TermStructureModelList.Count && i < 5; i++)
            {
                TermStructureModel model = TermStructureModelList[i];
                CheckBox check = new CheckBox { Location = new Point(12, 12 + i * 32), Size = new Size(20, 22), Checked = model.IsEnabled || i == 0 };
                Panel color = new Panel { Location = new Point(36, 14 + i * 32), Size = new Size(30, 18), BackColor = model.DisplayColor };
                DateTimePicker date = new DateTimePicker { Location = new Point(76, 12 + i * 32), Size = new Size(190, 22), Format = DateTimePickerFormat.Short, Value = model.LoadDate < DateTimePicker.MinimumDateTime ? DateTime.Today : model.LoadDate };
                if (TermStructureDateList != null && i < TermStructureDateList.Count && TermStructureModelList.Count <= TermStructureDateList.Count)
                {
                    date.Value = TermStructureDateList[i];
                }
                _checks.Add(check);
                _dates.Add(date);
                this.Controls.AddRange(new Control[] { check, color, date });
            }
            Button ok = new Button { Text = "确定", Location = new Point(110, 178), Size = new Size(75, 25) };
            Button cancel = new Button { Text = "取消", Location = new Point(191, 178), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            ok.Click += new EventHandler(ok_Click);
            this.Controls.AddRange(new Control[] { ok, cancel });
            this.CancelButton = cancel;
        }

        private void ok_Click(object sender, EventArgs e)
        {
            List<DateTime> dates = new List<DateTime>();
            List<Color> colors = new List<Color>();
            Dictionary<Color, DateTime> colorAndDate = new Dictionary<Color, DateTime>();
            List<DateTime> all = new List<DateTime>();
            for (int i = 0; i < _checks.Count; i++)
            {
                DateTime date = _dates[i].Value.Date;
                all.Add(date);
                TermStructureModelList[i].LoadDate = date;
                TermStructureModelList[i].IsEnabled = _checks[i].Checked;
                if (!_checks[i].Checked)
                {
                    continue;
                }
                if (dates.Contains(date))
                {
                    _parent.App.ShowMessageBox("提示", "日期" + date.ToString("yyyy-MM-dd") + "重复!", CyriTo.MessageBoxButtonType.OK, CyriTo.MessageBoxFormType.Information);
                    return;
                }
                dates.Add(date);
                colors.Add(TermStructureModelList[i].DisplayColor);
                colorAndDate[TermStructureModelList[i].DisplayColor] = date;
            }
            if (dates.Count == 0)
            {
                _parent.App.ShowMessageBox("提示", "请至少选择一个日期!", CyriTo.MessageBoxButtonType.OK, CyriTo.MessageBoxFormType.Information);
                return;
            }
            TermStructureDateList = dates;
            TermStructureColorList = colors;
            SelectedColorAndDate = colorAndDate;
            DateList = all;
            IsSavedSuccess = true;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}

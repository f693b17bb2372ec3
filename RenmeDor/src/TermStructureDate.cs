using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace RenmeDor
{
    /// <summary>
    /// 不同日期叠加：同一条曲线最多五个日期，第i行为页面将提取的日期（日期框往前推i周），每行一种颜色（TermStructureColor）。
    /// 页面按勾选的个数从第一行起提取，所以只能从第一行起连续勾选。
    /// 保存后 TermStructureDateList/ColorList 为勾选的日期与颜色，DateList 为全部五个日期。
    /// </summary>
    public class TermStructureDate : Form
    {
        private static readonly Color[] Colors = { TermStructureColor.FirstColor, TermStructureColor.SecondColor, TermStructureColor.ThirdColor, TermStructureColor.FourthColor, TermStructureColor.FifthColor };
        private readonly TermStructureMain _parent;
        private readonly List<CheckBox> _checks = new List<CheckBox>();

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
                CheckBox check = new CheckBox { Location = new Point(12, 12 + i * 32), Size = new Size(20, 22), Enabled = i > 0, Checked = i == 0 || (TermStructureModelList[i].IsEnabled && _checks[i - 1].Checked) };
                check.Click += new EventHandler(check_Click);
                Panel color = new Panel { Location = new Point(36, 14 + i * 32), Size = new Size(30, 18), BackColor = Colors[i] };
                Label date = new Label { Location = new Point(76, 15 + i * 32), Size = new Size(190, 18), Text = _parent.CurveDate.AddDays(-7 * i).ToString("yyyy-MM-dd") };
                _checks.Add(check);
                this.Controls.AddRange(new Control[] { check, color, date });
            }
            Button ok = new Button { Text = "确定", Location = new Point(110, 178), Size = new Size(75, 25) };
            Button cancel = new Button { Text = "取消", Location = new Point(191, 178), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            ok.Click += new EventHandler(ok_Click);
            this.Controls.AddRange(new Control[] { ok, cancel });
            this.CancelButton = cancel;
        }

        /// <summary>
        /// 勾选某行时勾上其上各行，取消时取消其下各行
        /// </summary>
        private void check_Click(object sender, EventArgs e)
        {
            int index = _checks.IndexOf((CheckBox)sender);
            for (int i = 1; i < _checks.Count; i++)
            {
                _checks[i].Checked = _checks[index].Checked ? i <= index : i < index;
            }
        }

        private void ok_Click(object sender, EventArgs e)
        {
            List<DateTime> dates = new List<DateTime>();
            List<Color> colors = new List<Color>();
            Dictionary<Color, DateTime> colorAndDate = new Dictionary<Color, DateTime>();
            List<DateTime> all = new List<DateTime>();
            for (int i = 0; i < _checks.Count; i++)
            {
                DateTime date = _parent.CurveDate.AddDays(-7 * i);
                all.Add(date);
                TermStructureModelList[i].LoadDate = date;
                TermStructureModelList[i].DisplayColor = Colors[i];
                TermStructureModelList[i].IsEnabled = _checks[i].Checked;
                if (_checks[i].Checked)
                {
                    dates.Add(date);
                    colors.Add(Colors[i]);
                    colorAndDate[Colors[i]] = date;
                }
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

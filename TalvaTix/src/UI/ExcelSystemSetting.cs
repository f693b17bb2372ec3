using System;
using System.Drawing;
using System.Windows.Forms;
using GalraNix.Entity;
using GalraNix.XmlConfigData;

namespace TalvaTix
{
    /// <summary>
    /// 系统设置：自动刷新、自动调整列宽、任务窗格方式、实时行情刷新间隔；确定时保存（ExcelSettingsOperator.SaveSettings）后返回OK
    /// </summary>
    public class ExcelSystemSetting : Form
    {
        private readonly ExcelSetting setting;
        private readonly CheckBox autoRefresh = new CheckBox { Text = "自动刷新", AutoSize = true };
        private readonly CheckBox autoAdjust = new CheckBox { Text = "自动调整列宽", AutoSize = true };
        private readonly CheckBox taskPanel = new CheckBox { Text = "以任务窗格显示向导", AutoSize = true };
        private readonly NumericUpDown rtdInterval = new NumericUpDown { Minimum = 1, Maximum = 600, Width = 80 };

        public ExcelSystemSetting(ExcelSetting setting)
        {
            this.setting = setting ?? new ExcelSetting { RTDInterval = 3 };
            Text = "系统设置";
            Size = new Size(320, 240);
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(10) };
            FlowLayoutPanel interval = new FlowLayoutPanel { AutoSize = true };
            interval.Controls.Add(new Label { Text = "实时行情刷新间隔(秒)", AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
            interval.Controls.Add(rtdInterval);
            panel.Controls.AddRange(new Control[] { autoRefresh, autoAdjust, taskPanel, interval });
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            Button cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
            Button ok = new Button { Text = "确定" };
            ok.Click += Ok_Click;
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(panel);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            autoRefresh.Checked = this.setting.AutoRefresh;
            autoAdjust.Checked = this.setting.AutoAdjustCellWidth;
            taskPanel.Checked = this.setting.IsTaskPanel;
            rtdInterval.Value = Math.Max(rtdInterval.Minimum, Math.Min(rtdInterval.Maximum, this.setting.RTDInterval));
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            // 保存一份新的设置（调用方比较保存前后的设置）
            ExcelSetting saved = new ExcelSetting
            {
                AutoRefresh = autoRefresh.Checked,
                AutoAdjustCellWidth = autoAdjust.Checked,
                IsTaskPanel = taskPanel.Checked,
                RTDInterval = (int)rtdInterval.Value,
                EmptyOption = setting.EmptyOption
            };
            ExcelSettingsOperator.SaveSettings(saved);
            DialogResult = DialogResult.OK;
        }
    }
}

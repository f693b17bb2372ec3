using System;
using System.Drawing;
using System.Windows.Forms;

namespace RenmeDor
{
    /// <summary>
    /// 更多筛选：剩余年限、发行人、到期日、久期、交易市场。每个条件给出一段以空格开头的
    /// 查询参数（如 " startRemainYear=1 endRemainYear=5"），调用方直接接在查询命令后。
    /// 取消时返回 Ignore，条件保持上次的值。
    /// </summary>
    public class MoreFilterForm : Form
    {
        private readonly CashBondType _cashBondType;
        private TextBox txtYearFrom, txtYearTo, txtIssure, txtDuratFrom, txtDuratTo, txtTrade;
        private DateTimePicker dtDateFrom, dtDateTo;
        private CheckBox chkDate;

        public string Years { get; private set; }
        public string Issures { get; private set; }
        public string Dates { get; private set; }
        public string Durations { get; private set; }
        public string Trades { get; private set; }

        public MoreFilterForm(CashBondType cashBondType)
        {
            _cashBondType = cashBondType;
            Years = Issures = Dates = Durations = Trades = string.Empty;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.Text = "更多筛选";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(360, 215);
            txtYearFrom = AddRow("剩余年限(年)", 10, out txtYearTo);
            TextBox unused;
            txtIssure = AddRow("发行人", 40, out unused);
            chkDate = new CheckBox { Text = "到期日", Location = new Point(10, 70), Size = new Size(90, 22) };
            dtDateFrom = new DateTimePicker { Location = new Point(105, 70), Size = new Size(110, 22), Format = DateTimePickerFormat.Short };
            dtDateTo = new DateTimePicker { Location = new Point(230, 70), Size = new Size(110, 22), Format = DateTimePickerFormat.Short, Value = DateTime.Today.AddYears(5) };
            this.Controls.AddRange(new Control[] { chkDate, dtDateFrom, dtDateTo });
            txtDuratFrom = AddRow("久期", 100, out txtDuratTo);
            txtTrade = AddRow("交易市场", 130, out unused);
            Button btnOK = new Button { Text = "确定", Location = new Point(105, 175), Size = new Size(75, 25) };
            Button btnClear = new Button { Text = "清空", Location = new Point(185, 175), Size = new Size(75, 25) };
            Button btnCancel = new Button { Text = "取消", Location = new Point(265, 175), Size = new Size(75, 25), DialogResult = DialogResult.Ignore };
            btnOK.Click += new EventHandler(btnOK_Click);
            btnClear.Click += new EventHandler(btnClear_Click);
            this.Controls.AddRange(new Control[] { btnOK, btnClear, btnCancel });
            this.CancelButton = btnCancel;
        }

        private TextBox AddRow(string caption, int top, out TextBox to)
        {
            Label label = new Label { Text = caption, Location = new Point(10, top + 3), Size = new Size(90, 20) };
            TextBox from = new TextBox { Location = new Point(105, top), Size = new Size(110, 22) };
            this.Controls.Add(label);
            this.Controls.Add(from);
            to = null;
            if (caption == "剩余年限(年)" || caption == "久期")
            {
                to = new TextBox { Location = new Point(230, top), Size = new Size(110, 22) };
                this.Controls.Add(to);
            }
            else
            {
                from.Width = 235;
            }
            return from;
        }

        /// <summary>
        /// 用上一次的筛选窗口的条件初始化本窗口；null 时不变。
        /// </summary>
        public void SetData(MoreFilterForm last)
        {
            if (last == null)
            {
                return;
            }
            txtYearFrom.Text = last.txtYearFrom.Text;
            txtYearTo.Text = last.txtYearTo.Text;
            txtIssure.Text = last.txtIssure.Text;
            chkDate.Checked = last.chkDate.Checked;
            dtDateFrom.Value = last.dtDateFrom.Value;
            dtDateTo.Value = last.dtDateTo.Value;
            txtDuratFrom.Text = last.txtDuratFrom.Text;
            txtDuratTo.Text = last.txtDuratTo.Text;
            txtTrade.Text = last.txtTrade.Text;
            Years = last.Years;
            Issures = last.Issures;
            Dates = last.Dates;
            Durations = last.Durations;
            Trades = last.Trades;
        }

        private static string Range(string key, string from, string to)
        {
            string text = string.Empty;
            double value;
            if (double.TryParse(from.Trim(), out value))
            {
                text += " start" + key + "=" + value;
            }
            if (double.TryParse(to.Trim(), out value))
            {
                text += " end" + key + "=" + value;
            }
            return text;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Years = Range("RemainYear", txtYearFrom.Text, txtYearTo.Text);
            Durations = Range("Duration", txtDuratFrom.Text, txtDuratTo.Text);
            Issures = txtIssure.Text.Trim().Length > 0 ? " issuer=" + txtIssure.Text.Trim().Replace(' ', '_') : string.Empty;
            Trades = txtTrade.Text.Trim().Length > 0 ? " tradeMarket=" + txtTrade.Text.Trim().Replace(' ', '_') : string.Empty;
            Dates = chkDate.Checked ? " startMaturityDate=" + dtDateFrom.Value.ToString("yyyyMMdd") + " endMaturityDate=" + dtDateTo.Value.ToString("yyyyMMdd") : string.Empty;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            txtYearFrom.Text = txtYearTo.Text = txtIssure.Text = txtDuratFrom.Text = txtDuratTo.Text = txtTrade.Text = string.Empty;
            chkDate.Checked = false;
            Years = Issures = Dates = Durations = Trades = string.Empty;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace RenreLin.UI.UserControls
{
    /// <summary>
    /// 起止日期选择(首次提交缺少此控件，按 InsertCodeDate 的调用写成)：
    /// 下拉框选常用区间(自定义/近一月/近三月/近半年/近一年/今年以来)，或直接改起止日期
    /// </summary>
    public class DateRangePicker : UserControl
    {
        private readonly ComboBox cmbRange = new ComboBox();
        private readonly DateTimePicker dtpStart = new DateTimePicker();
        private readonly DateTimePicker dtpEnd = new DateTimePicker();

        public DateRangePicker()
        {
            cmbRange.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbRange.Items.AddRange(new object[] { "自定义", "近一月", "近三月", "近半年", "近一年", "今年以来" });
            cmbRange.SetBounds(8, 6, 120, 20);
            cmbRange.SelectedIndexChanged += new EventHandler(cmbRange_SelectedIndexChanged);
            Label lblStart = new Label() { Text = "起始日期", AutoSize = true, Location = new Point(8, 38) };
            Label lblEnd = new Label() { Text = "截止日期", AutoSize = true, Location = new Point(8, 68) };
            dtpStart.SetBounds(70, 34, 130, 20);
            dtpEnd.SetBounds(70, 64, 130, 20);
            dtpStart.Format = dtpEnd.Format = DateTimePickerFormat.Short;
            this.Controls.AddRange(new Control[] { cmbRange, lblStart, dtpStart, lblEnd, dtpEnd });
        }

        public DateTime StartValue
        {
            get { return dtpStart.Value.Date; }
            set { dtpStart.Value = value; }
        }

        public DateTime EndValue
        {
            get { return dtpEnd.Value.Date; }
            set { dtpEnd.Value = value; }
        }

        public int SelectedIndex
        {
            get { return cmbRange.SelectedIndex; }
            set { cmbRange.SelectedIndex = value; }
        }

        /// <summary>
        /// 以今天为截止日期，按当前选中的区间设定起始日期
        /// </summary>
        public void Init()
        {
            dtpEnd.Value = DateTime.Today;
            ApplyRange();
        }

        private void cmbRange_SelectedIndexChanged(object sender, EventArgs e)
        {
            ApplyRange();
        }

        private void ApplyRange()
        {
            DateTime end = dtpEnd.Value.Date;
            switch (cmbRange.SelectedIndex)
            {
                case 1: dtpStart.Value = end.AddMonths(-1); break;
                case 2: dtpStart.Value = end.AddMonths(-3); break;
                case 3: dtpStart.Value = end.AddMonths(-6); break;
                case 4: dtpStart.Value = end.AddYears(-1); break;
                case 5: dtpStart.Value = new DateTime(end.Year, 1, 1); break;
            }
        }
    }
}

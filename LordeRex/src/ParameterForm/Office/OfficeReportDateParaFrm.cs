/*
 * Lets the user set a report-period parameter in one of four ways: one of two named TimeParameter
 * functions (last year's annual report or the latest period), a year plus a quarter-end suffix, or
 * a typed date. On Load the year and period lists are filled first, then InitializeAllData checks
 * the radio button matching DataType.DefaultValue, which fires the shared handler. Each change
 * handler writes the chosen value into DataType.DefaultValue and raises _chengedEvent so the host
 * sees the update.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using LanraVel;
using LordeRex.Entity;
using WellaNia.XtraEditors;
using System.Text.RegularExpressions;

namespace LordeRex.ParameterForm.Office
{
    public partial class OfficeReportDateParaFrm : BaseUserControl
    {
        public OfficeReportDateParaFrm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The designer creates btnSelect hidden, so the range picker only appears after this is
        /// called with true.
        /// </summary>
        public override void SetRangeSelectVisible(bool flag)
        {
            btnSelect.Visible = flag;
        }

        /// <summary>
        /// 数据初始化
        /// </summary>
        /// <param name="_objParam"></param>
        public override void  InitializeData(ObjectParamter _objParam)
        {
            if (DataType != null)
            {
                DataType = _objParam;
            }
            // Only the label is set here; the radio selection is applied later, on Load, through
            // InitializeAllData.
            emLabelControl1.Text = _objParam.Description;            
        }

        public void  InitializeAllData()
        {
            // A value that parses as a date is treated as a literal date; anything else is treated
            // as a function name.
            string defaultValue = DataType.DefaultValue.ToString();
            DateTime dt = DateTime.Now;
            bool isDate = DateTime.TryParse(defaultValue, out dt);
            if (isDate==false)//如果是函数名
            {
                // Only the text after the last dot is compared, so
                // "X.TimeParameter.GetLatestPhase" matches "GetLatestPhase". With no dot,
                // LastIndexOf gives -1 and the whole string is used.
                switch (defaultValue.Substring(defaultValue.LastIndexOf('.') + 1))
                {
                    case "GetLastYear":
                        radioButton1.Checked = true;
                        break;
                    case "GetLatestPhase":
                        radioButton2.Checked = true;
                        break;
                    // Any unrecognised function name falls back to last year's annual report.
                    default:
                        radioButton1.Checked = true;
                        break;
                }
            }
            else//如果是具体的日期
            {
                // Setting Text fires txtReportDate_TextChanged, which copies the same text into
                // DataType.DefaultValue.
                txtReportDate.Text = defaultValue;
                rbnTextboxValue.Checked = true;
            }
        }

        /// <summary>
        /// Adds years in descending order from the current year down to 1990 inclusive, so index 0
        /// is always the current year.
        /// </summary>
        private void InitializeComboBoxYear()
        {
            DateTime dtime = DateTime.Today;
            while (true)
            {
                if (dtime.Year >= new DateTime(1990,1,1).Year)
                {
                    comboBoxYear1.Properties.Items.Add(dtime.Year);
                    dtime = dtime.AddYears(-1);
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Each Value is a month-day suffix appended to the year text, so year "YYYY" with the
        /// mid-year entry gives "YYYY-06-30". Index 0 is the first-quarter entry.
        /// </summary>
        private void InitializeComboBoxYear1Unit()
        {
            YearUnit y1 = new YearUnit();
            y1.Name = "一季";
            y1.Value = "-03-31";
            comboBoxYear1Unit.Properties.Items.Add(y1);
            YearUnit y2 = new YearUnit();
            y2.Name = "中报";
            y2.Value = "-06-30";
            comboBoxYear1Unit.Properties.Items.Add(y2);
            YearUnit y3 = new YearUnit();
            y3.Name = "三季";
            y3.Value = "-09-30";
            comboBoxYear1Unit.Properties.Items.Add(y3);
            YearUnit y4 = new YearUnit();
            y4.Name = "年报";
            y4.Value = "-12-31";
            comboBoxYear1Unit.Properties.Items.Add(y4);
        }



        /// <summary>
        /// The lists must be filled before InitializeAllData, because the handlers it triggers read
        /// SelectedItem and set SelectedIndex on both combos.
        /// </summary>
        private void ReportDateParaFrm_Load(object sender, EventArgs e)
        {
            InitializeComboBoxYear1Unit();
            InitializeComboBoxYear();
            InitializeAllData();
        }

        /// <summary>
        /// All four radio buttons share this handler, and it runs whenever any of them changes its
        /// checked state.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
          
            RadioButton btn = (RadioButton)sender;
            if (btn.Tag != null)
            {
                // The Tag holds a TimeParameter method name. The fully qualified name is kept in
                // DefaultValue.MethodName, and the value it returns is stored in
                // DefaultValue.Value.
                string methodName = btn.Tag.ToString();
                string methodString = string.Format("{0}.{1}", typeof(TimeParameter).FullName, methodName);
                DefaultValue.Value = GetMethodInfo.GetToolsMethodValue(methodString);
                DefaultValue.MethodName = methodString;
                DataType.DefaultValue  = DefaultValue.Value;
            }

            // These branches read the radio states directly, so when the year or text-box option
            // is checked, its value overwrites whatever the tag branch wrote.
            pnlYear1.Enabled = radioButton9.Checked;
            if (radioButton9.Checked)
            {
                // If nothing is selected yet, the first entries are chosen: the current year and
                // the first quarter.
                if (comboBoxYear1Unit.SelectedItem == null)
                {
                    comboBoxYear1Unit.SelectedIndex = 0;
                }
                if (comboBoxYear1.SelectedItem == null)
                {
                    comboBoxYear1.SelectedIndex = 0;
                }
                DefaultValue.Value=comboBoxYear1.Text + (comboBoxYear1Unit.SelectedItem as YearUnit).Value;
                DefaultValue.MethodName = "";
                DataType.DefaultValue = DefaultValue.Value;
            }
            else if (rbnTextboxValue.Checked)
            {
                DefaultValue.Value = txtReportDate.Text;
                DefaultValue.MethodName = "";
                DataType.DefaultValue = DefaultValue.Value;
            }
            // The host is notified only after DataType.DefaultValue has been updated.
            if (_chengedEvent != null)
            {
                _chengedEvent(sender, e);
            }
        }

        /// <summary>
        /// The year combo is only checked while the year option is selected.
        /// </summary>
        private void comboBoxYear1_Validating(object sender, CancelEventArgs e)
        {
            DevExpress.XtraEditors.ComboBoxEdit comboBoxYear1 = (DevExpress.XtraEditors.ComboBoxEdit)sender;
            if (radioButton9.Checked)
            {
                // The value must be exactly four digits with no leading zero, so "1999" passes and
                // "0999" or "99" fail.
                Regex regex = new System.Text.RegularExpressions.Regex(@"^[1-9][0-9]{3}$");
                if (!regex.IsMatch(comboBoxYear1.Text.Trim()))
                {
                    // Cancelling keeps focus in the combo, and the error icon is attached to
                    // pnlYear1.
                    e.Cancel = true;
                    errorProvider.SetError(pnlYear1, "请输入四位年度，例如：2010");
                }
                else
                {
                    errorProvider.SetError(pnlYear1, null);
                }
            }
        }

        /// <summary>
        /// GetRangeSelect comes from BaseUserControl and receives the date text box.
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            GetRangeSelect(txtReportDate, e, true);
        }

        /// <summary>
        /// Both year combos use this handler, so changing either the year or the period rebuilds
        /// the value from the current pair.
        /// </summary>
        private void comboBoxYear1_SelectedIndexChanged(object sender, EventArgs e)
        {
            DefaultValue.Value = comboBoxYear1.Text + (comboBoxYear1Unit.SelectedItem as YearUnit).Value;
            DefaultValue.MethodName = "";
            DataType.DefaultValue = DefaultValue.Value; 
            if (_chengedEvent != null)
            {
                _chengedEvent(sender, e);
            }
        }


        /// <summary>
        /// The typed text is stored as-is whichever radio button is checked, and DefaultValue is
        /// left untouched.
        /// </summary>
        private void txtReportDate_TextChanged(object sender, EventArgs e)
        {
            DataType.DefaultValue = txtReportDate.Text;
            if (_chengedEvent != null)
            {
                _chengedEvent(sender, e);
            }
        }

    }

}

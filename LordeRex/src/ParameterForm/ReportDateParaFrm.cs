/*
 * A report-period picker control that turns the user's choice into DefaultValue and
 * DataType.DefaultValue. A click on one of the eight preset radio buttons stores a TimeParameter
 * method name taken from that button's Tag. The ninth radio button pairs a year combo with a
 * quarter combo to build a date string such as 2010-06-30. The multi-period check box builds a
 * ReportDateItem from a year range and a set of quarters. Control events are forwarded through
 * _chengedEvent to ReportDateParaFrm_ChengedEvent, which applies the three cases in order, so a
 * later case overwrites an earlier one. On Load, InitializeAllData restores DataType.DefaultValue
 * into the controls before that handler is attached.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using LordeRex.ParameterForm.Office;
using WellaNia.XtraEditors;
using LanraVel;
using LordeRex.Entity;

namespace LordeRex.ParameterForm
{
    public partial class ReportDateParaFrm : BaseUserControl
    {
        /// <summary>
        /// Backing delegate for OnMultiReportSelected; the accessors below only add handlers to it
        /// and remove them from it.
        /// </summary>
        private EventHandler _onMultiReportSelected;
        /// <summary>
        /// When true, InitializeAllData hides the latest-period option, and the year-end quarter
        /// item is named 年度 instead of 年报; it is set through IsBlock.
        /// </summary>
        private bool isBlock = false;
        public ReportDateParaFrm()
        {
            // The MouseUp and KeyDown handlers are attached in code after the designer wiring;
            // each pair calls SetOkButtonFocus once the combo's popup is done with.
            this.InitializeComponent();
            this.comboBoxYear1.MouseUp += comboBoxYear1_MouseUp;
            this.comboBoxYear1.KeyDown += comboBoxYear1_KeyDown;

            this.comboBoxYear1Unit.MouseUp += comboBoxYear1Unit_MouseUp;
            this.comboBoxYear1Unit.KeyDown += comboBoxYear1Unit_KeyDown;

            this.comboBoxYearBegin.MouseUp += comboBoxYearBegin_MouseUp;
            this.comboBoxYearBegin.KeyDown += comboBoxYearBegin_KeyDown;
            this.comboBoxYearEnd.MouseUp += comboBoxYearEnd_MouseUp;
            this.comboBoxYearEnd.KeyDown += comboBoxYearEnd_KeyDown;
       }

        /// <summary>
        /// SetOkButtonFocus is called only for Enter pressed while the drop-down is open; other
        /// keys, and any key with the popup closed, are left to the editor. The other three KeyDown
        /// handlers follow the same rule.
        /// </summary>
        void comboBoxYearEnd_KeyDown(object sender, KeyEventArgs e)
        {
            if (comboBoxYearEnd.IsPopupOpen)
            {
                if (e.KeyCode == Keys.Enter)
                {
                    SetOkButtonFocus();
                }
            }
        }
        /// <summary>
        /// On mouse release the combo keeps focus while its popup is open; with the popup closed,
        /// SetOkButtonFocus is called instead. The other three MouseUp handlers behave the same
        /// way.
        /// </summary>
        void comboBoxYearEnd_MouseUp(object sender, MouseEventArgs e)
        {
            if (comboBoxYearEnd.IsPopupOpen)
            {
                comboBoxYearEnd.Focus();
            }
            else
            {
                SetOkButtonFocus();
            }
        }



        void comboBoxYearBegin_KeyDown(object sender, KeyEventArgs e)
        {
            if (comboBoxYearBegin.IsPopupOpen)
            {
                if (e.KeyCode == Keys.Enter)
                {
                    SetOkButtonFocus();
                }
            }
        }
        void comboBoxYearBegin_MouseUp(object sender, MouseEventArgs e)
        {
            if (comboBoxYearBegin.IsPopupOpen)
            {
                comboBoxYearBegin.Focus();
            }
            else
            {
                SetOkButtonFocus();
            }
        }





        void comboBoxYear1Unit_KeyDown(object sender, KeyEventArgs e)
        {
            if (comboBoxYear1Unit.IsPopupOpen)
            {
                if (e.KeyCode == Keys.Enter)
                {
                    SetOkButtonFocus();
                }
            }
        }
        void comboBoxYear1Unit_MouseUp(object sender, MouseEventArgs e)
        {
            if (comboBoxYear1Unit.IsPopupOpen)
            {
                comboBoxYear1Unit.Focus();
            }
            else
            {
                SetOkButtonFocus();
            }
        }



        void comboBoxYear1_KeyDown(object sender, KeyEventArgs e)
        {
            if (comboBoxYear1.IsPopupOpen)
            {
                if (e.KeyCode == Keys.Enter)
                {
                    SetOkButtonFocus();
                }
            }
        }
        void comboBoxYear1_MouseUp(object sender, MouseEventArgs e)
        {
            if (comboBoxYear1.IsPopupOpen)
            {
                comboBoxYear1.Focus();
            }
            else
            {
                SetOkButtonFocus();
            }
        }

        #region 定义事件

        [System.ComponentModel.Description("多报告期选择事件")]
        [System.ComponentModel.Category("自定义事件")]
        public event EventHandler OnMultiReportSelected
        {
            add { this._onMultiReportSelected += value; }
            remove { this._onMultiReportSelected -= value; }
        }

        #endregion 定义事件


        /// <summary>
        /// Central change handler, reached through _chengedEvent with a sender chosen by the
        /// forwarding handler: preset radio buttons pass themselves, the year and unit combos pass
        /// radioButton9, and the multi-period controls pass chMulti. The steps run in a fixed order
        /// (preset, custom date, multi-period), so each later case overwrites DefaultValue and
        /// DataType.DefaultValue.
        /// </summary>
        private void ReportDateParaFrm_ChengedEvent(object sender, EventArgs e)
        {

            comboBoxYear1Unit.Enabled = true;
            comboBoxYear1.Enabled = true;
            RadioButton ctrl = sender as RadioButton;
            CheckBox checkBox = sender as CheckBox;
            // radioButton9 and chMulti have no Tag, so calls forwarded with them as sender skip
            // the method-name step.
            object tagValue = ctrl != null ? ctrl.Tag : null;
            if (checkBox != null && tagValue == null)
            {
                tagValue = checkBox.Tag;
            }
            if (tagValue != null)
            {
                string methodName = tagValue.ToString();
                // Example: Tag GetLastYear gives the TimeParameter full name followed by
                // .GetLastYear. The value GetToolsMethodValue returns for it becomes
                // DefaultValue.Value, and the name itself is stored so that InitializeAllData's
                // switch can match it later.
                string name = typeof(TimeParameter).FullName + "." + methodName;
                DefaultValue.Value = GetMethodInfo.GetToolsMethodValue(name);
                DefaultValue.MethodName = name;
                DataType.DefaultValue = DefaultValue.MethodName;
            }

            // The compound options stay disabled unless the multi-period box is ticked.
            pnlCompoundOption.Enabled = chMulti.Checked;

            if (radioButton9.Checked)
            {
                comboBoxYear1Unit.Enabled = true;
                comboBoxYear1.Enabled = true;
                if (comboBoxYear1Unit.SelectedItem != null && comboBoxYear1Unit.SelectedItem is YearUnit)
                {
                        // Year text plus the unit suffix forms a date: 2010 with 中报 (-06-30) gives
                        // 2010-06-30, which InitializeAllData later parses back into a year and a
                        // quarter. The SelectedItem check skips this step when no unit is
                        // selected.
                        DefaultValue.Value = comboBoxYear1.Text + (comboBoxYear1Unit.SelectedItem as YearUnit).Value;
                    DefaultValue.MethodName = "custom";
                    DataType.DefaultValue = DefaultValue.Value;
                }
            }
        
            
            // Multi-period takes precedence and replaces any value set above with a
            // ReportDateItem.
            if (chMulti.Checked)
            {
                // When IsReView is true the item is not built; the user only sees a warning, and
                // the value set earlier stays in place.
                if (!IsReView)
                {
                    ReportDateItem custom = new ReportDateItem();

                    custom.BeginYear = comboBoxYearBegin.Text.Trim();
                    custom.EndYear = comboBoxYearEnd.Text.Trim();
                    // Quarters are added in the order one to four, whatever order the boxes were
                    // ticked in; with no box ticked the array is empty.
                    List<ReportDateByQuarter> list = new List<ReportDateByQuarter>();
                    if (cbSeason1.Checked)
                    {
                        list.Add(ReportDateByQuarter.QuarterOne);
                    }
                    if (cbSeason2.Checked)
                    {
                        list.Add(ReportDateByQuarter.QuarterTwo);
                    }
                    if (cbSeason3.Checked)
                    {
                        list.Add(ReportDateByQuarter.QuarterThree);
                    }
                    if (cbSeason4.Checked)
                    {
                        list.Add(ReportDateByQuarter.QuarterFour);
                    }
                    custom.ReportQuarterDate = list.ToArray();
                    DefaultValue.Value = custom;
                    DefaultValue.MethodName = "custom";
                    DataType.DefaultValue = custom;
                }
                else
                {
                    MessageBox.Show("业务平台下不要选择该项!");
                }
              
            }
        }


        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="_objParam"></param>
        public override void InitializeData(ObjectParamter _objParam)
        {
            // The incoming parameter replaces DataType only when DataType is already set; if
            // DataType is still null, or _objParam is null, nothing changes.
            if (DataType != null && _objParam != null)
            {
                this.DataType = _objParam;
            }
        }
        /// <summary>
        /// 初始化数据
        /// </summary>
        public void InitializeAllData()
        {
            try
            {
                // Hiding radioButton2 leaves a gap in the right column. Moving radioButton4, 6 and
                // 8 up by 26 pixels, the spacing between radioButton2 and radioButton4, closes it:
                // radioButton4 goes from 39 to 13.
                if (isBlock)
                {

                    radioButton2.Visible = false;
                    radioButton4.Top -= 26;
                    radioButton6.Top -= 26;
                    radioButton8.Top -= 26;

                }
                string time = DataType.DefaultValue == null ? "" : DataType.DefaultValue.ToString();
                DateTime result = DateTime.Now;
                // A stored date, such as a custom 2010-06-30, takes the else branch; anything else
                // is treated as a preset method name.
                bool isDateTime = DateTime.TryParse(time, out result);
                if (!isDateTime)
                {

                    // The labels must equal the strings ReportDateParaFrm_ChengedEvent stores,
                    // built from the TimeParameter full name and the button Tag. An empty value
                    // selects the custom option; any other unmatched text leaves every radio
                    // button unchecked.
                    switch (time)
                    {
                        case "LordeRex.TimeParameter.GetLastYear":
                            radioButton1.Checked = true;
                            break;
                        case "LordeRex.TimeParameter.GetLatestPhase":
                            radioButton2.Checked = true;
                            break;
                        case "LordeRex.TimeParameter.GetThisYearFirstQuarter":
                            radioButton3.Checked = true;
                            break;
                        case "LordeRex.TimeParameter.GetLastYearFirstQuarter":
                            radioButton4.Checked = true;
                            break;
                        case "LordeRex.TimeParameter.GetThisYearSecondQuarter":
                            radioButton5.Checked = true;
                            break;
                        case "LordeRex.TimeParameter.GetLastYearSecondQuarter":
                            radioButton6.Checked = true;
                            break;
                        case "LordeRex.TimeParameter.GetThisYearThirdQuarter":
                            radioButton7.Checked = true;
                            break;
                        case "LordeRex.TimeParameter.GetLastYearThirdQuarter":
                            radioButton8.Checked = true;
                            break;
                        case "":
                            radioButton9.Checked = true;
                            break;

                    }
                    // With no stored date, the year combo starts at index 0 (the current year) and
                    // the unit combo at its first item.
                    this.InitializeComboBoxYear("");
                    this.InitializeComboBoxYear1Unit("");
                }
                else
                {
                    // Example: 2010-06-30 gives year 2010 and month 06, so the unit text becomes
                    // 中报. A month other than 03, 06, 09 or 12 leaves the text unchanged, and the
                    // later lookup may then match no item.
                    string year = result.ToString("yyyy");
                    string month = result.ToString("MM");
                    this.radioButton9.Checked = true;
                    switch (month)
                    {
                        case "03": this.comboBoxYear1Unit.Text = "一季"; break;
                        case "06": this.comboBoxYear1Unit.Text = "中报"; break;
                        case "09": this.comboBoxYear1Unit.Text = "三季"; break;
                        case "12":
                            // This name must match the fourth item built by
                            // InitializeComboBoxYear1Unit, which also depends on isBlock.
                            if (isBlock)
                            {
                                this.comboBoxYear1Unit.Text = "年度";
                            }
                            else
                            {
                                this.comboBoxYear1Unit.Text = "年报";
                            }
                            break;
                    }
               
                    this.InitializeComboBoxYear(year);
                    // The unit text set above serves only as the name to look up; the selection is
                    // made inside InitializeComboBoxYear1Unit after the items are added.
                    this.InitializeComboBoxYear1Unit(this.comboBoxYear1Unit.Text);
                }


            }
            catch (Exception ex)
            {
                // A failure during initialisation is logged and swallowed, so the control still
                // loads with whatever state had been reached.
                LogWriter.Write("***客户端***\r\n", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.其他);
            }
        }

        /// <summary>
        /// Fills all three year combos with the same descending list, from the current year down to
        /// 1990, so index 0 is this year and index n is n years back. The items are ints, and
        /// lookups compare their ToString. Each call appends to the lists.
        /// </summary>
        private void InitializeComBoxYear()
        {
            var currentTime = DateTime.Today;
            var startTime = new DateTime(1990, 1, 1);
            while (currentTime.Year >= startTime.Year)
            {
                comboBoxYear1.Properties.Items.Add(currentTime.Year);
                comboBoxYearBegin.Properties.Items.Add(currentTime.Year);
                comboBoxYearEnd.Properties.Items.Add(currentTime.Year);
                currentTime = currentTime.AddYears(-1);
            }
            
        }

        /// <summary>
        /// An empty year selects index 0, the current year; otherwise the matching year is
        /// selected, and the selection is left unchanged when none matches.
        /// </summary>
        private void InitializeComboBoxYear(string year)
        {
            if (year != "")
            {

                this.InitializeComBoxYear();

                for (int pos = 0; pos < this.comboBoxYear1.Properties.Items.Count; pos++)
                {
                    if (this.comboBoxYear1.Properties.Items[pos].ToString() == year)
                    {
                        this.comboBoxYear1.SelectedIndex = pos;
                    }
                }
            }
            else
            {
                this.InitializeComBoxYear();
                this.comboBoxYear1.SelectedIndex = 0;
            }


            // Through April the default end year is last year; from May on it is this year.
            // Example: in March 2024 the end is 2023 (index 1) and the begin is 2020 (index 4); in
            // May 2024 they are 2024 and 2021.
            int month = System.DateTime.Now.Month;
            if (month <= 4)
            {
                this.comboBoxYearEnd.SelectedIndex = 1;
            }
            else
            {
                this.comboBoxYearEnd.SelectedIndex = 0;
            }

            // Begin sits three entries further down the descending list, which is three years
            // earlier; if the list is too short, index 0 is used. Setting these indexes fires the
            // begin and end SelectedIndexChanged handlers, which keep begin no later than end.
            int beginIndex = this.comboBoxYearEnd.SelectedIndex + 3;
            if (this.comboBoxYearBegin.Properties.Items != null && this.comboBoxYearBegin.Properties.Items.Count > beginIndex)
            {
                this.comboBoxYearBegin.SelectedIndex = beginIndex;
            }
            else
            {
                this.comboBoxYearBegin.SelectedIndex = 0;
            }
        }
        /// <summary>
        /// Builds the four quarter items; each Value is the month-day suffix that is appended to a
        /// year to form the quarter-end date.
        /// </summary>
        private void InitializeComboBoxYear1Unit()
        {
            YearUnit q_1 = new YearUnit();
            q_1.Name = "一季";
            q_1.Value = "-03-31";

            this.comboBoxYear1Unit.Properties.Items.Add(q_1);
            YearUnit q_2 = new YearUnit();
            q_2.Name = "中报";
            q_2.Value = "-06-30";
            this.comboBoxYear1Unit.Properties.Items.Add(q_2);
            YearUnit q_3 = new YearUnit();
            q_3.Name = "三季";
            q_3.Value = "-09-30";
            this.comboBoxYear1Unit.Properties.Items.Add(q_3);
            YearUnit q_4 = new YearUnit();
            if (isBlock)
            {
                q_4.Name = "年度";
            }
            else
            {
                q_4.Name = "年报";
            }
            q_4.Value = "-12-31";
            this.comboBoxYear1Unit.Properties.Items.Add(q_4);
        }

        /// <summary>
        /// Same selection rule as InitializeComboBoxYear: an empty name picks the first item, 一季;
        /// otherwise the item whose ToString equals the name is selected.
        /// </summary>
        private void InitializeComboBoxYear1Unit(string name)
        {
            if (name != "")
            {
                this.InitializeComboBoxYear1Unit();
                for (int pos = 0; pos < this.comboBoxYear1Unit.Properties.Items.Count; pos++)
                {
                    if (this.comboBoxYear1Unit.Properties.Items[pos].ToString() == name)
                    {
                        this.comboBoxYear1Unit.SelectedIndex = pos;
                    }
                }
            }
            else
            {
                this.InitializeComboBoxYear1Unit();
                this.comboBoxYear1Unit.SelectedIndex = 0;
            }
        }


        /// <summary>
        /// The change handler is attached only after InitializeAllData, so this subscription does
        /// not run ReportDateParaFrm_ChengedEvent for the selections made while state is restored.
        /// IsBlock must be set before Load to affect the layout and the unit names.
        /// </summary>
        private void ReportDateParaFrm_Load(object sender, EventArgs e)
        {
            this.InitializeAllData();
            ChengedEvent += new EventHandler(ReportDateParaFrm_ChengedEvent);
        }

        /// <summary>
        /// Shared by the single-year combo and both range combos, and checked only when the custom
        /// or multi-period option is active. The text must be four digits not starting with 0, so
        /// 2010 passes while 0999 and 201 fail. Setting Cancel keeps focus in the combo. The
        /// message goes on pnlYear1 whenever radioButton9 is checked and on pnlCompoundOption
        /// otherwise; a valid value clears it.
        /// </summary>
        private void comboBoxYear1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ComboBoxEdit comboBoxEdit = (ComboBoxEdit)sender;
            if (radioButton9.Checked || chMulti.Checked)
            {
                System.Text.RegularExpressions.Regex year = new System.Text.RegularExpressions.Regex(@"^[1-9][0-9]{3}$");
                if (!year.IsMatch(comboBoxEdit.Text.Trim()))
                {
                    e.Cancel = true;

                    if (radioButton9.Checked)
                    {
                        this.errorProvider.SetError(this.pnlYear1, "请输入四位年度，例如：2010");
                    }
                    else
                    {
                        this.errorProvider.SetError(this.pnlCompoundOption, "请输入四位年度，例如：2010");
                    }
                }
                else
                {
                    if (radioButton9.Checked)
                    {
                        this.errorProvider.SetError(this.pnlYear1, string.Empty);
                    }
                    else
                    {
                        this.errorProvider.SetError(this.pnlCompoundOption, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// 组合时间点单选框按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButton_Click(object sender, EventArgs e)
        {
            // Setting Checked from code does not raise Click, so a preset is forwarded here only
            // when the user clicks it.
            if (_chengedEvent != null)
            {
                _chengedEvent(sender, e);
            }
        }

        /// <summary>
        /// Shared by the year and unit combos. Forwarding radioButton9 as sender makes the handler
        /// rebuild the custom date, which it does only while radioButton9 is checked.
        /// </summary>
        private void comboBoxYear1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_chengedEvent != null)
            {
                _chengedEvent(this.radioButton9, e);
            }

        }
        /// <summary>
        /// Indexes count years back, so a begin index smaller than the end index means begin is
        /// later than end. In that case end is moved to begin; that assignment fires the end
        /// handler, which raises the change, so it is not raised here as well.
        /// </summary>
        private void comboBoxYearBegin_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxYearBegin.SelectedIndex < comboBoxYearEnd.SelectedIndex)
            {
                comboBoxYearEnd.SelectedIndex = comboBoxYearBegin.SelectedIndex;
            }
            else
            {
                if (_chengedEvent != null)
                {
                    _chengedEvent(this.chMulti, e);
                }
            }
        }

        /// <summary>
        /// Example: with begin at 2021 (index 3), picking 2019 (index 5) as end moves begin to 2019
        /// as well; the begin handler then raises the change.
        /// </summary>
        private void comboBoxYearEnd_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxYearEnd.SelectedIndex > comboBoxYearBegin.SelectedIndex)
            {
                comboBoxYearBegin.SelectedIndex = comboBoxYearEnd.SelectedIndex;
            }
            else
            {
                if (_chengedEvent != null)
                {
                    _chengedEvent(this.chMulti, e);
                }
            }
        }
        /// <summary>
        /// Each quarter box forwards chMulti as sender, so its own empty Tag is never read and only
        /// the multi-period step rebuilds the item.
        /// </summary>
        private void cbSeason1_CheckedChanged(object sender, EventArgs e)
        {
            if (_chengedEvent != null)
            {
                _chengedEvent(this.chMulti, e);
            }
        }

        private void cbSeason2_CheckedChanged(object sender, EventArgs e)
        {
            if (_chengedEvent != null)
            {
                _chengedEvent(this.chMulti, e);
            }
        }

        private void cbSeason3_CheckedChanged(object sender, EventArgs e)
        {
            if (_chengedEvent != null)
            {
                _chengedEvent(this.chMulti, e);
            }
        }

        private void cbSeason4_CheckedChanged(object sender, EventArgs e)
        {
            if (_chengedEvent != null)
            {
                _chengedEvent(this.chMulti, e);
            }
        }

        /// <summary>
        /// When ticked, the labels and quarter boxes turn black; when unticked, only the two EM
        /// labels are set back to gray. Forwarding chMulti lets the handler enable or disable
        /// pnlCompoundOption.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (chMulti.Checked)
            {
                emLabelControl2.ForeColor = System.Drawing.Color.Black;
                this.label1.ForeColor = System.Drawing.Color.Black;
                this.emLabelControl3.ForeColor = System.Drawing.Color.Black;
                this.cbSeason1.ForeColor = System.Drawing.Color.Black;
                this.cbSeason2.ForeColor = System.Drawing.Color.Black;
                this.cbSeason3.ForeColor = System.Drawing.Color.Black;
                this.cbSeason4.ForeColor = System.Drawing.Color.Black;
            }
            else
            {
                emLabelControl2.ForeColor = System.Drawing.Color.Gray;
                this.emLabelControl3.ForeColor = System.Drawing.Color.Gray;
            }

            if (_chengedEvent != null)
            {
                _chengedEvent(sender, e);
            }
        }

        public bool IsBlock
        {
            get
            {
                return isBlock;
            }
            set
            {
                isBlock = value;
            }
        }


        private void comboBoxYear1_MouseEnter(object sender, EventArgs e)
        {
        }

        private void comboBoxYear1Unit_MouseEnter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clicking either year combo selects the custom option. Setting Checked here does not
        /// raise radioButton_Click, so the value updates only when the combo's selection changes.
        /// </summary>
        private void comboBoxYear1_Click(object sender, EventArgs e)
        {
            if (!radioButton9.Checked)
            {
                radioButton9.Checked = true;
            }
        }

        private void comboBoxYear1Unit_Click(object sender, EventArgs e)
        {
            if (!radioButton9.Checked)
            {
                radioButton9.Checked = true;
            }
        }
    }
}

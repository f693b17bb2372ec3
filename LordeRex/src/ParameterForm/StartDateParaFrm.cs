/*
 * Lets the user pick a start date, either a fixed day in the date picker or one of the named
 * options on the radio buttons, and stores the choice as a string in DataType.DefaultValue. On
 * load the stored string is split at its first comma: the leading part is parsed as a date or
 * matched against the buttons' Tag values to reselect a control, and the rest is kept in
 * doubleFields. Any change of button, picker or the two text boxes rebuilds DefaultValue from
 * dateDefaultValue plus either the text boxes, when groupBox1 is visible, or doubleFields. The
 * handlers read DataType.DefaultValue directly, so DataType has to be set, for example by
 * InitializeData, before they run.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using WellaNia.XtraEditors;
using LanraVel;

namespace LordeRex.ParameterForm
{
    /// <summary>
    /// 设置参数窗口。
    /// </summary>
    public partial class StartDateParaFrm : BaseUserControl
    {
        /// <summary>
        /// Radio buttons the handlers recognise as date options; InitializeAllData searches it by
        /// Tag to restore a saved choice, and radioButton9, which has no Tag, is never matched by
        /// that search.
        /// </summary>
        List<RadioButton> trRbs = new List<RadioButton>();
        /// <summary>
        /// Trailing part of a saved value from its first comma on, comma included, such as ",A,B";
        /// it is appended to DefaultValue while groupBox1 is hidden, so the extra fields survive a
        /// change of date or option.
        /// </summary>
        private string doubleFields = string.Empty;
        

        /// <summary>
        /// 设置参数窗口。
        /// </summary>
        public StartDateParaFrm()
        {
            InitializeComponent();

           datePickerBox.Value = DateTime.Now;
            initRbs();

            // Each edit of either box rewrites DefaultValue as date, first field and second field
            // joined by commas.
            txtField1.TextChanged += new System.EventHandler(this.txtField1_TextChanged);
            txtField2.TextChanged += new System.EventHandler(this.txtField2_TextChanged);
        }
        /// <summary>
        /// Current date string or option Tag without any extra fields; shared by every handler that
        /// rebuilds DefaultValue.
        /// </summary>
        private string dateDefaultValue;
        public string DateDefaultValue
        {
            get
            {
                // Falls back to today's date on first read, so the text-box handlers never call
                // IndexOf on null.
                if (this.dateDefaultValue == null)
                {
                    this.dateDefaultValue = DateTime.Now.ToString("yyyy-MM-dd");
                }

                return this.dateDefaultValue;
            }
        }
        /// <summary>
        /// initRbs()
        /// </summary>
        private void initRbs()
        {
            trRbs.AddRange(new RadioButton[] {
                this.radioButton14,this.radioSixMonthDay,this.radioWeekFirstDay,
                this.radioThreeMonthDay,this.radioButton9,this.radioMonthFirstDay,this.radioLastMonthDay,this.radioThisYearFirstDay
                ,this.radioLastWeekDay,this.radioTwoYearDay,this.radioButton3,this.radioLastYearDay,this.radioLatestDay
            });
        }

        #region IWebParam 成员
        /// <summary>
        /// InitializeData(ObjectParamter _objParam)
        /// </summary>
        /// <param name="_objParam"></param>
        public override void InitializeData(LanraVel.ObjectParamter _objParam)
        {
            // _objParam only replaces a DataType that is already set; when DataType is null a new
            // empty ObjectParamter is created and _objParam is not used.
            if (DataType != null)
            {
                // 初始化参数
                DataType = _objParam;
            }

            // 如果参数为空
            if (DataType == null)
            {
                // 构造参数对象
                DataType = new LanraVel.ObjectParamter();
            }
        }

        /// <summary>
        /// Field1建议值。
        /// </summary>
        public string DoubleFields
        {
            get
            {
                return doubleFields;
            }
            set
            {
                doubleFields = value;
            }
        }

        #endregion IWebParam 成员

        /// <summary>
        /// 初始化数据。
        /// </summary>
        public void InitializeAllData()
        {
            try
            {
                string value = "";

            
                // A null DefaultValue takes the else branch below: the picker shows today and
                // radioButton9 is checked.
                value = DataType.DefaultValue == null ? null : DataType.DefaultValue.ToString();
              
                    if (value != null)
                    {

                        string _value = value;

                        // With "GetLastWeekDay,A,B", _value becomes "GetLastWeekDay" and
                        // doubleFields becomes ",A,B"; without a comma the whole string is used
                        // and doubleFields keeps its previous value.
                        int point = value.IndexOf(',');
                        // 如果双字段
                        if (point != -1)
                        {
                            _value = value.Substring(0, point);
                            doubleFields = value.Substring(point);
                        }

                        DateTime dt = DateTime.Now;
                        // A leading part that parses as a date selects the picker option; anything
                        // else is treated as a Tag name.
                        bool flag = DateTime.TryParse(_value, out dt);
                        if (flag)
                        {
                            this.datePickerBox.Value = dt;
                            this.radioButton9.Checked = true;
                        }
                        else
                        {
                            for (int i = 0; i < trRbs.Count; i++)
                            {
                                // Checking the button raises radioButton_CheckedChanged, which
                                // writes DefaultValue back from the Tag; if no Tag matches, no
                                // button changes and DefaultValue stays as loaded.
                                if (trRbs[i].Tag != null && trRbs[i].Tag.ToString() == _value)
                                {
                                    trRbs[i].Checked = true;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        this.datePickerBox.Value = DateTime.Now;
                        this.radioButton9.Checked = true;
                    }
                

            }
            catch (Exception eX)
            {
                // Any exception is only logged, leaving the controls in whatever state they
                // reached.
                LogWriter.Write("***客户端***\r\n", eX.Message + Environment.NewLine + eX.StackTrace, LogScope.Catch);
            }
        }

        /// <summary>
        /// StartDateParaFrm_Load(object sender, EventArgs e)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StartDateParaFrm_Load(object sender, EventArgs e)
        {
            InitializeAllData();
        }

      
        

        #region 事件处理
        /// <summary>
        /// txtField2_TextChanged(object sender, EventArgs e)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void txtField2_TextChanged(object sender, EventArgs e)
        {
            string defaultValue = DataType.DefaultValue.ToString();
            // 如果双字段
            if (DateDefaultValue.IndexOf(",") != -1)
            {
                // Keeps only the part before the first comma, so the field texts are not appended
                // to an earlier pair.
                dateDefaultValue = dateDefaultValue.Substring(0, dateDefaultValue.IndexOf(","));
            }

            DataType.DefaultValue = dateDefaultValue + "," + txtField1.Text + "," + txtField2.Text;
        }

        /// <summary>
        /// txtField1_TextChanged(object sender, EventArgs e)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void txtField1_TextChanged(object sender, EventArgs e)
        {
            string defaultValue = DataType.DefaultValue.ToString();
            // 如果双字段
            if (DateDefaultValue.IndexOf(",") != -1)
            {
                dateDefaultValue = dateDefaultValue.Substring(0, dateDefaultValue.IndexOf(","));
            }
            DataType.DefaultValue = dateDefaultValue + "," + txtField1.Text + "," + txtField2.Text;

        }

        /// <summary>
        /// datePickerBox_EditValueChanged(object sender, EventArgs e)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void datePickerBox_EditValueChanged(object sender, EventArgs e)
        {
            // Checking radioButton9 here raises its CheckedChanged once on its own, so editing the
            // date also selects the picker option.
            if (!this.radioButton9.Checked)
            {
                this.radioButton9.Checked = true;
            }

            if (this.radioButton9.Checked)
            {
                dateDefaultValue = datePickerBox.Value.ToString("yyyy-MM-dd");
                
                if (groupBox1.Visible)
                {
                    if (txtField1.Text != null && txtField1.Text.Length > 0
                        && txtField2.Text != null && txtField2.Text.Length > 0)
                    {
                        DataType.DefaultValue = dateDefaultValue + "," + txtField1.Text.ToString() + "," + txtField2.Text.ToString();
                    }
                    else
                    {
                        DataType.DefaultValue = dateDefaultValue;
                    }
                }
                else
                {
                    // With groupBox1 hidden the stored value carries a midnight time plus
                    // doubleFields, for example the chosen day followed by " 00:00:00,A,B".
                    DataType.DefaultValue = datePickerBox.Value.ToString("yyyy-MM-dd 00:00:00") + doubleFields;
                }
            }


            // Runs the radioButton9 path a second time, which also reaches SetOkButtonFocus, and
            // then returns focus to the picker.
            radioButton_CheckedChanged(radioButton9, null);
            datePickerBox.Focus();
        }

        /// <summary>
        /// radioButton_CheckedChanged(object sender, EventArgs e)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Checked is not tested, so this runs for the button being cleared as well as the one
            // being set; the stored value is whatever the later of those two calls writes.
            if (sender is RadioButton)
            {
                if (sender == this.radioButton9)
                {
                    dateDefaultValue = datePickerBox.Value.ToString("yyyy-MM-dd");


                    if (groupBox1.Visible)
                    {
                        if (txtField1.Text != null && txtField1.Text.Length > 0
                            && txtField2.Text != null && txtField2.Text.Length > 0)
                        {
                            DataType.DefaultValue = dateDefaultValue + "," + txtField1.Text.ToString() + "," + txtField2.Text.ToString();
                        }
                        else
                        {
                            DataType.DefaultValue = dateDefaultValue;
                        }
                    }
                    else
                    {
                        DataType.DefaultValue = datePickerBox.Value.ToString("yyyy-MM-dd 00:00:00") + doubleFields;
                    }
                }
                else if (trRbs.Contains(sender as RadioButton))
                {
                    // The option's Tag name, such as "GetLastYearDay", is stored instead of a
                    // date.
                    dateDefaultValue = (sender as RadioButton).Tag.ToString();

                    if (groupBox1.Visible)
                    {
                        if (txtField1.Text != null && txtField1.Text.Length > 0
                            && txtField2.Text != null && txtField2.Text.Length > 0)
                        {
                            DataType.DefaultValue = dateDefaultValue + "," + txtField1.Text.ToString() + "," + txtField2.Text.ToString();
                        }
                        else
                        {
                            DataType.DefaultValue = dateDefaultValue;
                        }
                    }
                    else
                    {
                        // With groupBox1 hidden and doubleFields ",A,B", radioLastYearDay stores
                        // "GetLastYearDay,A,B".
                        DataType.DefaultValue = dateDefaultValue + doubleFields;
                    }
                }
            }

            //界面控制
            SetOkButtonFocus();
        }
        #endregion 事件处理

        public void SetSecondField()
        {
        }

        #region other

        public void HideFirstTradingDate()
        {
            // The button stays in trRbs, so a saved value whose leading part equals its Tag still
            // checks it while hidden.
            this.radioButton14.Visible = false;
        }

        private void datePickerBox_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
        }

        private void datePickerBox_DateTimeChanged(object sender, EventArgs e)
        {
            
        }
        #endregion
    }
}

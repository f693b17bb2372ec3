/*
 * A date-range picker with three modes, each tied to a radio button: a preset period back from now
 * chosen in a drop-down, a single start date up to now, or an explicit start and end pair. Callers
 * set MaxDate, the mode and the starting picker values through properties before the control
 * loads. The Load handler then applies them to the pickers in a fixed order. Afterwards BeginDate
 * and EndDate work out the range from whichever mode is checked, and change handlers keep the
 * pickers consistent while the user edits them.
 */
using System;
using System.Windows.Forms;

namespace RenreLin.UI.UserControls
{
    public partial class Control_DateRange : UserControl
    {
        #region 属性
        /// <summary>
        /// Upper bound for all three pickers, applied once at load; left at DateTime.MinValue it is
        /// ignored and the pickers keep their own limits.
        /// </summary>
        private DateTime maxDate;
        /// <summary>
        /// 最大时间范围
        /// </summary>
        public DateTime MaxDate
        {
            get { return maxDate; }
            set { maxDate = value; }
        }

        /// <summary>
        /// 设置/获取“最近”下拉列表的选中项
        /// </summary>
        public int Combox_Date1_SelectedIndex
        {
            get { return cb_Date1.SelectedIndex; }
            set
            {
                // Indexes outside the seven drop-down items fall back to 1, the second item;
                // assigning SelectedIndex raises SelectedIndexChanged, which copies the index into
                // cbDate1.
                if ((value < 0) || (value > 6)) value = 1;
                cb_Date1.SelectedIndex = value;
            }
        }

        /// <summary>
        /// This value and the two below are read only once, by the Load handler, so setting them
        /// after load does not move the pickers; DateTime.MinValue means no value was supplied.
        /// </summary>
        private DateTime _txt_Date2_Value;
        /// <summary>
        /// “。。。至今：”对应的时间
        /// </summary>
        public DateTime txt_Date2_Value
        {
            get
            {
                return _txt_Date2_Value;
            }
            set
            {
                _txt_Date2_Value = value;
            }
        }


        private DateTime _txt_Date3_1_Value;
        /// <summary>
        /// “时间范围”左侧对应的时间
        /// </summary>
        public DateTime txt_Date3_1_Value
        {
            get
            {
                return _txt_Date3_1_Value;
            }
            set
            {
                _txt_Date3_1_Value = value;
            }
        }


        private DateTime _txt_Date3_2_Value;
        /// <summary>
        /// “时间范围”右侧对应的时间
        /// </summary>
        public DateTime txt_Date3_2_Value
        {
            get
            {
                return _txt_Date3_2_Value;
            }
            set
            {
                _txt_Date3_2_Value = value;
            }
        }

        /// <summary>
        /// "最近：“、”截至：“、”时间范围：”中被选中的项的序号
        /// 1：最近；2：截至；3：时间范围
        /// </summary>
        public int rbtnCheckedIndex
        {
            get
            {
                // Checked by priority 1, 2, 3; with no radio button checked the getter still
                // reports 1, so it always yields a value from 1 to 3.
                if (rbtn_1.Checked) return 1;
                if (rbtn_2.Checked) return 2;
                if (rbtn_3.Checked) return 3;
                return 1;
            }
            set
            {
                if ((value < 1) || (value > 3)) value = 1;
                SetRadioBtnChecked(value);
            }
        }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime BeginDate
        {
            get
            {
                switch (rbtnCheckedIndex)
                {
                    case 1:
                        return GetBeginDateValue();
                    case 2:
                        return this.txt_Date2.Value;
                    case 3:
                        return this.txt_Date31.Value;
                }
                return this.txt_Date2.Value;
            }
        }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime EndDate
        {
            get
            {
                switch (rbtnCheckedIndex)
                {
                    case 1:
                        return DateTime.Now;
                    case 2:
                        return DateTime.Now;
                    case 3:
                        return this.txt_Date32.Value;
                }
                return this.txt_Date2.Value;
            }
        }

        /// <summary>
        /// 获取开始时间标志值
        /// </summary>
        /// <returns></returns>
        private DateTime GetBeginDateValue()
        {
            // Reads cbDate1 rather than the combo box and maps each drop-down index to an offset
            // from now, for example index 2 gives now minus six months; any other index falls back
            // to one year.
            switch (cbDate1)
            {
                case 0:
                    return DateTime.Now.AddMonths(-1);
                case 1:
                    return DateTime.Now.AddMonths(-3);
                case 2:
                    return DateTime.Now.AddMonths(-6);
                case 3:
                    return DateTime.Now.AddYears(-1);
                case 4:
                    return DateTime.Now.AddYears(-2);
                case 5:
                    return DateTime.Now.AddYears(-3);
                case 6:
                    return DateTime.Now.AddYears(-5);
            }
            return DateTime.Now.AddYears(-1);
        }

        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public Control_DateRange()
        {
            InitializeComponent();
        }

        #endregion

        #region 方法
        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Control_DateRange_Load(object sender, EventArgs e)
        {
            InstanceControl();
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InstanceControl()
        {
            // MaxDate must reach the pickers first, since a DateTimePicker throws
            // ArgumentOutOfRangeException when given a Value above its MaxDate.
            if (MaxDate != DateTime.MinValue) InstanceDateControl();

            // This assignment raises txt_Date2_ValueChanged, so a supplied date at or after now is
            // pulled back to yesterday.
            if (txt_Date2_Value != DateTime.MinValue) txt_Date2.Value = txt_Date2_Value;
            InstanceTxt_Date3();

            // The mode is set before enabling runs so that only the checked mode's controls end up
            // enabled.
            InstanceRadioButtonCheckState();
            InstaceDateControlEnable();
        }

        /// <summary>
        /// 根据RadioBox的选中情况控制控件的可操作性
        /// </summary>
        private void InstaceDateControlEnable()
        {
            cb_Date1.Enabled = rbtn_1.Checked;
            txt_Date2.Enabled = rbtn_2.Checked;
            txt_Date31.Enabled = rbtn_3.Checked;
            txt_Date32.Enabled = rbtn_3.Checked;
        }
        /// <summary>
        /// 根据外部传进来的rbtnCheckedIndex状态初始化RadioBox的选中状态
        /// </summary>
        private void InstanceRadioButtonCheckState()
        {
            if ((rbtnCheckedIndex > 0) && (rbtnCheckedIndex <= 3))
            {
                // Re-applies the mode the getter reports; because the getter falls back to 1, a
                // control with no radio button checked gets its first option checked here.
                SetRadioBtnChecked(rbtnCheckedIndex);
            }
        }

        /// <summary>
        /// 设置被选中的项
        /// </summary>
        /// <param name="index"></param>
        private void SetRadioBtnChecked(int index)
        {
            // Radio buttons sharing a parent uncheck each other, and each change raises
            // CheckedChanged, which re-runs the enable logic.
            switch (index)
            {
                case 1:
                    this.rbtn_1.Checked = true;
                    break;
                case 2:
                    this.rbtn_2.Checked = true;
                    break;
                case 3:
                    this.rbtn_3.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// 初始化时间范围
        /// </summary>
        private void InstanceTxt_Date3()
        {
            // The left picker is filled first because txt_Date32_ValueChanged compares the right
            // picker against it when the right picker is assigned.
            if (txt_Date3_1_Value != DateTime.MinValue)
            {
                txt_Date31.Value = txt_Date3_1_Value;
                if ((txt_Date3_2_Value != DateTime.MinValue) && (txt_Date3_2_Value > txt_Date3_1_Value))
                {
                    txt_Date32.Value = txt_Date3_2_Value;
                }
                else
                {
                    // A missing end, or one not after the start, becomes the start plus one year, capped at MaxDate.
                    DateTime endDate = txt_Date3_1_Value.AddYears(1);
                    txt_Date32.Value = endDate > txt_Date32.MaxDate ? txt_Date32.MaxDate : endDate;
                }
            }
            else
            {
                // With no start given, the range is the past year up to now, capped at MaxDate.
                DateTime now = DateTime.Now;
                txt_Date31.Value = now.AddYears(-1);
                txt_Date32.Value = now > txt_Date32.MaxDate ? txt_Date32.MaxDate : now;
            }
        }

        /// <summary>
        /// 初始化DateTimePicker
        /// </summary>
        private void InstanceDateControl()
        {
            // The pickers keep the designer's lower bound as MinDate, so MaxDate must not fall
            // below it or the assignment throws.
            txt_Date2.MaxDate = MaxDate;
            txt_Date31.MaxDate = MaxDate;
            txt_Date32.MaxDate = MaxDate;
        }

        /// <summary>
        /// “。。。至今：”
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txt_Date2_ValueChanged(object sender, EventArgs e)
        {
            // A date at or after the current moment becomes yesterday at the current time of day;
            // that re-assignment raises this handler again, but the new value is earlier than now,
            // so it stops there.
            if (txt_Date2.Value >= DateTime.Now)
                txt_Date2.Value = DateTime.Now.AddDays(-1);
        }

        /// <summary>
        /// “时间范围：”
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txt_Date32_ValueChanged(object sender, EventArgs e)
        {
            // An end that is not after the start is replaced by the start plus one year, capped at
            // the picker's MaxDate; for example, a start and end on the same day yield an end one
            // year after the start.
            if (txt_Date32.Value <= txt_Date31.Value)
            {
                DateTime endDate = txt_Date31.Value.AddYears(1);
                txt_Date32.Value = endDate > txt_Date32.MaxDate ? txt_Date32.MaxDate : endDate;
            }
        }

        /// <summary>
        /// 三个选项的响应事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioBtnCheckedEvent(object sender, EventArgs e)
        {
            InstaceDateControlEnable();
        }

        /// <summary>
        /// 记录“最近”选中的项
        /// </summary>
        int cbDate1;
        /// <summary>
        /// 记录“最近”选中的项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cb_Date1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Mirrors the combo index for GetBeginDateValue; the field starts at 0, so until an
            // index change is raised, mode 1 reads as one month back.
            cbDate1 = cb_Date1.SelectedIndex;
        }

        #endregion
    }
}

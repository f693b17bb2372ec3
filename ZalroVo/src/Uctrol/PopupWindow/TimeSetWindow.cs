/*
 * Lets the user pick a sample time range in one of four modes: all dates, the last N units, from a
 * begin date, or between two dates. The window is built either from an owner view, where
 * SetDefaultTime derives the date format and min/max bounds from the owner's selected indicators,
 * or from an earlier TimeSettingResult, whose mode and values it restores. Both paths run
 * InitControls, which resets the three date spinners to the bounds and fills the unit dropdown for
 * the format. The four radio handlers keep one mode checked and enable its inputs. Confirm checks
 * dates against the bounds, then GetTimeSetting builds the result exposed through
 * TimeSettingResult.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using CyriTo;
using ZalroVo.Entity;
using ZalroVo.Model.Enum;
using ZalroVo.Uctrol.CustomUserControl;
using ZalroVo.Utility;
namespace ZalroVo.Uctrol.PopupWindow
{
    /// <summary>
    /// 日期设置
    /// </summary>
    public partial class TimeSetWindow : EMBaseForm
    {
        /// <summary>
        /// Holds the radios in the order All, Last, Begin, Between; the restoring constructor picks
        /// one by casting SetType to int, so reordering this list would check a different radio
        /// than the saved mode. It stays null under the parameterless constructor, which Dispose
        /// allows for.
        /// </summary>
        private List<CheckEdit> _radioArr;

        /// <summary>
        /// One of "yyyy", "yyyy-MM" or "yyyy-MM-dd" in the cases InitControls handles; it decides
        /// the extra dropdown units and how dates are shown.
        /// </summary>
        private string _dateFormat;

        public TimeSettingResult TimeSettingResult { get; set; }

        /// <summary>
        /// Both bounds start at the current time and are replaced by either constructor; they limit
        /// the spinners and the checks in confirm.
        /// </summary>
        private DateTime _minDate = DateTime.Now;

        private DateTime _maxDate = DateTime.Now;

        private MacroIndustryView _ownerControl;

        /// <summary>
        /// Resolved from ServiceHelper on every read, not cached.
        /// </summary>
        public IApp App
        {
            get
            {
                return ServiceHelper.GetService<IApp>();
            }
        }

        /// <summary>
        /// Only builds the UI and hooks the skin; it sets no bounds or format and leaves the radio
        /// list null.
        /// </summary>
        public TimeSetWindow()
        {
            InitializeComponent();

            this.Load += TimeSettingForm_Load;
        }

        public TimeSetWindow(MacroIndustryView owner):this()
        {
            this._radioArr = new List<CheckEdit>(4);
            this._radioArr.Add(this.rbtnTimeTypeAll);
            this._radioArr.Add(this.rbtnTimeTypeLast);
            this._radioArr.Add(this.rbtnTimeTypeBegin);
            this._radioArr.Add(this.rbtnTimeTypeBetween);

            _ownerControl = owner;
            // Reads the owner's selected indicators, so the owner must be non-null and have at
            // least one selection.
            SetDefaultTime();
        }

        public TimeSetWindow(TimeSettingResult formula):this()
		{			
			this._radioArr = new List<CheckEdit>();
			this._radioArr.Add(this.rbtnTimeTypeAll);
			this._radioArr.Add(this.rbtnTimeTypeLast);
			this._radioArr.Add(this.rbtnTimeTypeBegin);
			this._radioArr.Add(this.rbtnTimeTypeBetween);
			
			// Bounds and format are copied before InitControls because it resets every spinner to
			// these values.
			this._dateFormat = formula.DateFormat;
			this._maxDate = formula.MaxDate;
			this._minDate = formula.MinDate;
			
			this.TimeSettingResult = formula;

			// InitControls runs before the switch, since it would overwrite restored dates, and it
			// adds the dropdown items that SelectedIndex needs beyond the first two.
			this.InitControls();
			switch (formula.SetType)
			{
				case TimeSettingType.LastSeveralUnit:
                    KeyValuePair<TimeUnit, int> lastNums = formula.LastNumbers;
					// The dropdown index is read as the TimeUnit value. Setting it can fire the
					// unit handler, which resets spinLast to a default; the next line then
					// restores the saved count.
					ddlTimeUnit.SelectedIndex = (int)lastNums.Key;
					spinLast.Value = lastNums.Value;
					break;
				case TimeSettingType.BeginFrom:
					spinBegin.ReSetCustomSpin(formula.TimeDuration.BeginTime, this._dateFormat, this._minDate, this._maxDate);
					break;
				case TimeSettingType.Between:
					spinFrom.ReSetCustomSpin(formula.TimeDuration.BeginTime, this._dateFormat, this._minDate, this._maxDate);
					spinTo.ReSetCustomSpin(formula.TimeDuration.EndTime, this._dateFormat, this._minDate, this._maxDate);
					break;
			}
			// Checked last so its handler sets the enabled inputs and unchecks the other radios.
			this._radioArr[(int)formula.SetType].Checked = true;
		}
        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitControls()
        {
            // Begin and From start at the earliest date, To at the latest, each bounded by the
            // same range.
            spinBegin.ReSetCustomSpin(_minDate, _dateFormat, _minDate, _maxDate);
            spinFrom.ReSetCustomSpin(_minDate, _dateFormat, _minDate, _maxDate);
            spinTo.ReSetCustomSpin(_maxDate, _dateFormat, _minDate, _maxDate);
            // For "yyyy-MM" the list becomes 观察值, 年, 季度, 月 at indices 0 to 3; "yyyy" keeps only
            // the first two.
            switch (_dateFormat)
            {
                case "yyyy":
                    break;
                case "yyyy-MM":
                    ddlTimeUnit.Properties.Items.AddRange(new object[] { "季度", "月" });
                    break;
                case "yyyy-MM-dd":
                    ddlTimeUnit.Properties.Items.AddRange(new object[] { "季度", "月", "周\t", "日" });                   
                    break;
            }
            rbtnTimeTypeAll.Text = string.Format("全部时间区间({0}到{1})", this._minDate.ToString(_dateFormat), this._maxDate.ToString(_dateFormat));
            // Called with null arguments because the handler never reads them; it applies the
            // disabled state that matches the initially checked All radio.
            rbtnTimeTypeAll_CheckedChanged(null, null);
        }

        /// <summary>
        /// 初始化默认时间
        /// </summary>
        private void SetDefaultTime()
        {
            List<MacroIndicator> currentSelected = this._ownerControl.GetCurrSelectedIndicators();
            // Frequencies are compared by their integer enum values, so the one with the smallest
            // value selects the date format. An empty selection makes Min throw.
            Func<MacroIndicator, int> selector = (x) => (int)x.CurrFrequency; 
            DataFrequency minDate = (DataFrequency)currentSelected.Select(selector).Min(); 

            this._dateFormat = UtilityDataHelp.DicDataFrequencyDateFormateStr[minDate];
            // Fills both bounds from the selected indicators through out parameters.
            UtilityDataHelp.GetTimeSpan(currentSelected, out this._minDate, out this._maxDate);
            InitControls();
        }

        /// <summary>
        /// 计算数字最大值
        /// </summary>
        /// <param name="currentSelectUnit">当前选择的单位</param>
        /// <returns></returns>
        private int CalulateMaxUnit(TimeUnit currentSelectUnit)
        {
            // Stays 3 for ObserveValue and for any unit not listed.
            int unit = 3; //观察值 自由输入数字
            switch (currentSelectUnit)
            {
                case TimeUnit.Year:
                    // Rounds up: 800 days gives 800/365 = 2 with remainder 70, so 3 years.
                    // Seasons, months and weeks use 90, 30 and 7 days the same way; Day returns
                    // the raw day count.
                    unit = (int)(this._maxDate - this._minDate).Days / 365 + ((this._maxDate - this._minDate).Days % 365 > 0 ? 1 : 0);
                    break;
                case TimeUnit.Season:
                    unit = (int)(this._maxDate - this._minDate).Days / 90 + ((this._maxDate - this._minDate).Days % 90 > 0 ? 1 : 0);
                    break;
                case TimeUnit.Month:
                    unit = (int)(this._maxDate - this._minDate).Days / 30 + ((this._maxDate - this._minDate).Days % 30 > 0 ? 1 : 0);
                    break;
                case TimeUnit.Week:
                    unit = (int)(this._maxDate - this._minDate).Days / 7 + ((this._maxDate - this._minDate).Days % 7 > 0 ? 1 : 0);
                    break;
                case TimeUnit.Day:
                    unit = (this._maxDate - this._minDate).Days;
                    break;
                case TimeUnit.ObserveValue:
                    unit = 3;
                    break;
            }
            return unit;
        }


        private void ddlTimeUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index order matches TimeUnit, as in the restoring constructor.
            TimeUnit currentSelectUnit = (TimeUnit)ddlTimeUnit.SelectedIndex;
            int maxValue = CalulateMaxUnit(currentSelectUnit);
            this.BindNumericUpDown(maxValue);
        }

        private void spinLast_EditValueChanged(object sender, EventArgs e)
        {
            // A negative count resets the spinner to 0 and also sets its maximum to 0, which holds
            // until a unit change rebinds the maximum.
            if ((decimal)this.spinLast.EditValue < 0)
            {
                this.spinLast.EditValue = 0;
                this.spinLast.Properties.MaxValue = 0;
                this.spinLast.Value = 0;
            }
        }

        #region 自定义过程

        private void BindNumericUpDown(int maxValue)
        {
            this.spinLast.Properties.MaxValue = maxValue;
            // The maximum is set before the value, and the new value comes from a per-unit default
            // in ConstValues.
            this.spinLast.Value = ConstValues.ConstantTimeUnitMax((TimeUnit)ddlTimeUnit.SelectedIndex);
        }
        #endregion

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            // Cleared first so a failed check leaves the property null and the window open.
            this.TimeSettingResult = null;
            if (this.rbtnTimeTypeBegin.Checked)
            {
                // Begin mode needs the start inside [min, max].
                if (this.spinBegin.SelectValue > this._maxDate)
                {
                    CustomEMMessageBox.Show("抱歉，您所选择的观察值开始日期大于最新的观察日期", MessageBoxFormType.WarningOk);
                    return;
                }
                if (this.spinBegin.SelectValue < this._minDate)
                {
                    CustomEMMessageBox.Show("抱歉，您所选择的观察值开始日期小于最早的观察日期", MessageBoxFormType.WarningOk);
                    return;
                }
            }



            // Between mode needs From at or after min, To at or before max, and From not after To;
            // equal dates pass.
            if (this.rbtnTimeTypeBetween.Checked)
            {
                if (this.spinFrom.SelectValue < this._minDate)
                {
                    CustomEMMessageBox.Show("抱歉，您所选择的开始日期小于最早的观察日期", MessageBoxFormType.WarningOk);
                    return;
                }
                if (this.spinTo.SelectValue > this._maxDate)
                {
                    CustomEMMessageBox.Show("抱歉，您所选择的结束日期大于最晚的观察日期", MessageBoxFormType.WarningOk);
                    return;
                }
                if (this.spinFrom.SelectValue > this.spinTo.SelectValue)
                {
                    CustomEMMessageBox.Show("抱歉，您所选择的开始日期晚于结束日期", MessageBoxFormType.WarningOk);
                    return;
                }
            }



            // OK is set before Close; a modal window ends with that result, a modeless one only
            // hides.
            this.TimeSettingResult = this.GetTimeSetting();
			this.DialogResult = DialogResult.OK;
			this.Close();
        }

        /// <summary>
        /// 获取设置的结果
        /// </summary>
        /// <returns></returns>
        private TimeSettingResult GetTimeSetting()
        {
            // Bounds and format go into every result so the restoring constructor can rebuild the
            // window from it.
            TimeSettingResult result = new TimeSettingResult();
            result.MinDate = this._minDate;
            result.MaxDate = this._maxDate;
            result.DateFormat = this._dateFormat;
            // Radios are tested in the order Begin, Between, Last, and All is the fallback.
            if (this.rbtnTimeTypeBegin.Checked)
            {
                result.SetType = TimeSettingType.BeginFrom;
                // A begin-from range always runs to the latest date.
                result.TimeDuration = new TimeDuration(this.spinBegin.SelectValue, this._maxDate);
                return result;
            }
            if (this.rbtnTimeTypeBetween.Checked)
            {
                result.SetType = TimeSettingType.Between;
                result.TimeDuration = new TimeDuration(this.spinFrom.SelectValue, this.spinTo.SelectValue);
                return result;
            }
            if (this.rbtnTimeTypeLast.Checked)
            {
                // Last mode stores only the unit and count; TimeDuration is not set here.
                KeyValuePair<TimeUnit, int> dic = new KeyValuePair<TimeUnit, int>((TimeUnit)this.ddlTimeUnit.SelectedIndex, (int)this.spinLast.Value);
                result.SetType = TimeSettingType.LastSeveralUnit;
                result.LastNumbers = dic;
                return result;
            }
            result.SetType = TimeSettingType.All;
            result.TimeDuration = new TimeDuration(this._minDate, this._maxDate);
            return result;
        }

        /// <summary>
        /// Leaves TimeSettingResult and DialogResult unchanged, so any earlier result survives a
        /// cancel.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void TimeSettingForm_Load(object sender, System.EventArgs e)
		{
			//添加皮肤
			CyriTo.AppRender.AddToRender(this, true);
		}
        /// <summary>
        /// Checking one radio unchecks the other three; each of those calls re-enters its own
        /// handler, which sees another radio checked and does nothing. Unchecking the only checked
        /// radio re-checks it, so the user can never clear all four.
        /// </summary>
        private void rbtnTimeTypeAll_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbtnTimeTypeAll.Checked)
            {
                this.spinLast.Enabled = false;
                this.ddlTimeUnit.Enabled = false;
                this.spinBegin.Enabled = false;
                this.spinFrom.Enabled = false;
                this.spinTo.Enabled = false;
                this.rbtnTimeTypeLast.Checked = false;
                this.rbtnTimeTypeBegin.Checked = false;
                this.rbtnTimeTypeBetween.Checked = false;
            }
            else if (!this.rbtnTimeTypeLast.Checked && !this.rbtnTimeTypeBegin.Checked && !this.rbtnTimeTypeBetween.Checked)
            {
                this.rbtnTimeTypeAll.Checked = true;
            }
        }

        private void rbtnTimeTypeLast_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbtnTimeTypeLast.Checked)
            {
                // Last mode enables the count and its unit; the three date spinners are disabled.
                this.spinLast.Enabled = true;
                this.ddlTimeUnit.Enabled = true;
                this.spinBegin.Enabled = false;
                this.spinFrom.Enabled = false;
                this.spinTo.Enabled = false;
                this.rbtnTimeTypeAll.Checked = false;
                this.rbtnTimeTypeBegin.Checked = false;
                this.rbtnTimeTypeBetween.Checked = false;
            }
            else if (!this.rbtnTimeTypeAll.Checked && !this.rbtnTimeTypeBegin.Checked && !this.rbtnTimeTypeBetween.Checked)
            {
                this.rbtnTimeTypeLast.Checked = true;
            }
        }

        private void rbtnTimeTypeBegin_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbtnTimeTypeBegin.Checked)
            {
                this.spinLast.Enabled = false;
                this.ddlTimeUnit.Enabled = false;
                // Only the begin spinner takes input in this mode.
                this.spinBegin.Enabled = true;
                this.spinFrom.Enabled = false;
                this.spinTo.Enabled = false;
                this.rbtnTimeTypeAll.Checked = false;
                this.rbtnTimeTypeLast.Checked = false;
                this.rbtnTimeTypeBetween.Checked = false;
            }
            else if (!this.rbtnTimeTypeAll.Checked && !this.rbtnTimeTypeLast.Checked && !this.rbtnTimeTypeBetween.Checked)
            {
                this.rbtnTimeTypeBegin.Checked = true;
            }
        }

        private void rbtnTimeTypeBetween_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbtnTimeTypeBetween.Checked)
            {
                this.spinLast.Enabled = false;
                this.ddlTimeUnit.Enabled = false;
                this.spinBegin.Enabled = false;
                // Both range spinners are enabled together; confirm then checks their order.
                this.spinFrom.Enabled = true;
                this.spinTo.Enabled = true;
                this.rbtnTimeTypeAll.Checked = false;
                this.rbtnTimeTypeLast.Checked = false;
                this.rbtnTimeTypeBegin.Checked = false;
            }
            else if (!this.rbtnTimeTypeAll.Checked && !this.rbtnTimeTypeLast.Checked && !this.rbtnTimeTypeBegin.Checked)
            {
                this.rbtnTimeTypeBetween.Checked = true;
            }
        }

        /// <summary>
        /// Shown modeless, closing is cancelled and the form only hides, so Close() in confirm and
        /// cancel keeps the instance and its chosen state alive for the next time it is shown. A
        /// modal window closes (a cancelled close would reset its DialogResult). Disposal must
        /// happen elsewhere.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (Modal) { base.OnClosing(e); return; }
            e.Cancel = true;
            Hide();
        }
    }
}

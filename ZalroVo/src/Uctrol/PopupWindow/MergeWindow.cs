/*
 * A dialog that lets the user pick, from indicators sharing one data frequency, the target
 * indicator to merge with, then packs the choice into a MergeIndictorFormula. One constructor
 * gathers the indicators from the owning view; the other restores state from a saved formula. On
 * Load the combo box is filled with MacroName values and given a SelectedIndex, which runs the
 * selection handler to set the target indicator, parse its date bounds and reset the date spinner.
 * Confirm turns the spinner text into a begin date, takes the overall start and end dates across
 * all listed indicators, stores the result in ReturnFormula and closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ZalroVo.Utility;
using ZalroVo.Entity;
using ZalroVo.Model.Entity.Formula;

namespace ZalroVo.Uctrol.PopupWindow
{
    public partial class MergeWindow : ExtendXtraFrom
    {
        /// <summary>
        /// Start and end dates of the current target indicator, parsed with _dateFormat; they bound
        /// the spinner and are saved into the formula.
        /// </summary>
        DateTime _minDate;
        DateTime _maxDate;
        private string _dateFormat = string.Empty;
        List<MacroIndicator> _pendingIndactors;
        MacroIndicator _aimIndicator;
        /// <summary>
        /// Non-null only when editing a saved formula; Load and the selection handler then restore
        /// saved values instead of using defaults.
        /// </summary>
        MergeIndictorFormula _formula;

        //窗体操作按钮的确定和取消的接口的实现新
        public override SimpleButton BtnCancel
        {
            get { return btnCancel; }
        }
        public override SimpleButton BtnOption
        {
            get { return btnOption; }
        }
        public override SimpleButton BtnConfirm
        {
            get { return btnConfirm; }
        }
        public MergeWindow()
        {
            InitializeComponent();
            BaseInit();
            this.Load += new EventHandler(MergeWindow_Load);

        }

        /// <summary>
        /// Needs at least one selected indicator in the view, or selectedIndactors[0] throws. The
        /// list covers every grid row with that indicator's frequency, not just the selected rows.
        /// </summary>
        public MergeWindow(MacroIndustryView ownerControl)
            : this()
        {
            {
                this.OwnerControl = ownerControl;
                List<MacroIndicator> selectedIndactors = ownerControl.GetCurrSelectedIndicators();
                this._pendingIndactors = ownerControl.IndicatorGridDataSource.Where(x => x.CurrFrequency == selectedIndactors[0].CurrFrequency).ToList();
            }
            this._aimIndicator = this._pendingIndactors[0];
            // The lookup throws if the frequency has no entry in the format dictionary.
            this._dateFormat = UtilityDataHelp.DicDataFrequencyDateFormateStr[this._aimIndicator.CurrFrequency];
        }


        public MergeWindow(MergeIndictorFormula formula)
            : this()
        {
            _dateFormat = formula.DateFormat;
            _minDate = formula.MinDate;
            _maxDate = formula.MaxDate;
            _formula = formula;
            _aimIndicator = formula.AimIndicator;
            _pendingIndactors = formula.PendingIndicactors;

        }

        public override void RenameIndicator()
        {
            // Uses the same text as FormulaExpress in btnConfirm_Click, so the suffix and the
            // expression match.
            this.SuffixName = string.Format("[与指标:{0}合并]",_aimIndicator.MacroID);
        }

        #region 指标属性页事件

        #region 确定按钮事件
        public override void btnConfirm_Click(object sender, EventArgs e)
        {
            DateTime beginDate;
            string userDate;
            if (string.IsNullOrEmpty(_customSpin.DisplayText))
            {
                beginDate = default(DateTime);
            }
            else
            {
                userDate = this._customSpin.DisplayText;
                // Text of 6 or 7 characters is treated as a year-month and becomes that month's
                // last day: "2020-03" parses to 2020-03-01, plus one month is 2020-04-01, minus
                // one day is 2020-03-31.
                if ((userDate.Length > 5) && (userDate.Length < 8))
                {
                    DateTime curDate = Convert.ToDateTime(_customSpin.DisplayText);

                    DateTime nextMonthFirstDate = curDate.AddMonths(1);

                    beginDate = nextMonthFirstDate.AddDays(-1);
                }
                else
                {

                    // A bare year becomes its last day: "2020" becomes "2020-12-31". Text of
                    // exactly 5 or at least 8 characters is parsed as it is.
                    if (this._customSpin.DisplayText.Length < 5)
                    {
                        userDate += "-12-31";
                    }

                    if (!string.IsNullOrEmpty(userDate))
                    {
                        beginDate = Convert.ToDateTime(userDate);
                    }
                    else
                    {
                        beginDate = default(DateTime);
                    }
                }
            }
            // SelectIndex is saved so that reopening with this formula selects the same combo
            // entry. AimIndicator comes from the combo index, not from the _aimIndicator field.
            MergeIndictorFormula formula = new MergeIndictorFormula()
            {
                FormulaExpress = string.Format("[与指标:{0}合并]", _aimIndicator.MacroID),
                AimIndicator = this.GetAimIndicatorBySelectIndex(),
                IsUseTimeBegin = chkIsUserTimeStart.Checked,
                IsContinous = chkIsContinous.Checked,
                BeginDate = (!string.IsNullOrEmpty(_customSpin.DisplayText)) ? beginDate : default(DateTime),
                MinDate = this._minDate,
                MaxDate = this._maxDate,
                DateFormat = this._dateFormat,
                StartDate = GetSpecificDate(false),
                EndDate = GetSpecificDate(true),
                PendingIndicactors = _pendingIndactors,
                SelectIndex = this.ddlSameFrequencyIndicators.SelectedIndex
            };

            this.ReturnFormula = formula;
            this.Close();
        }

        /// <summary>
        /// 获取特定的起始时间
        /// </summary>
        /// <param name="isMax"></param>
        /// <returns></returns>
        private string GetSpecificDate(bool isMax)
        {
            // Starts from the target indicator's date and scans every listed indicator, keeping
            // the latest EndDate when isMax is true, else the earliest StartDate. A 4-character
            // value is compared as an integer year: with a start of "2005" and others at "2001"
            // and "2010", the result is "2001". Longer values are compared as parsed DateTimes.
            // The chosen string is returned in its stored format.
            string userDate = isMax ? _aimIndicator.EndDate : _aimIndicator.StartDate;

            foreach (MacroIndicator ind in _pendingIndactors)
            {
                if (userDate.Length == 4)
                {
                    if (isMax && int.Parse(ind.EndDate) > int.Parse(userDate))
                    {
                        userDate = ind.EndDate;
                    }
                    else if (!isMax && int.Parse(ind.StartDate) < int.Parse(userDate))
                    {
                        userDate = ind.StartDate;
                    }
                }
                else
                {
                    if (isMax && Convert.ToDateTime(ind.EndDate) > Convert.ToDateTime(userDate))
                    {
                        userDate = ind.EndDate;
                    }
                    else if (!isMax && Convert.ToDateTime(ind.StartDate) < Convert.ToDateTime(userDate))
                    {
                        userDate = ind.StartDate;
                    }
                }
            }
            return userDate;
        }

        private MacroIndicator GetAimIndicatorBySelectIndex()
        {
            // Throws if no combo entry is selected, since SelectedIndex is then -1.
            return _pendingIndactors[this.ddlSameFrequencyIndicators.SelectedIndex];
        }
        #endregion
        private void ddlSameFrequencyIndicators_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectIndex = ddlSameFrequencyIndicators.SelectedIndex;


            // Combo entries are added in _pendingIndactors order, so the index maps straight to
            // the list.
            this._aimIndicator = this._pendingIndactors[selectIndex];

            this.lblAimIndicaotorID.Text = this._aimIndicator.MacroID;

            /////最大最小日期
            if (DateTime.TryParseExact(_aimIndicator.StartDate, _dateFormat, null, System.Globalization.DateTimeStyles.None, out this._minDate) &&
                DateTime.TryParseExact(_aimIndicator.EndDate, this._dateFormat, null, System.Globalization.DateTimeStyles.None, out this._maxDate))
            {
                if (this._formula != null)
                {
                    // When editing, the spinner shows the saved begin date; for a new merge it
                    // starts at the target's first date.
                    _customSpin.ReSetCustomSpin(_formula.BeginDate, _dateFormat, _minDate, _maxDate);
                    return;
                }

                _customSpin.ReSetCustomSpin(_minDate, _dateFormat, _minDate, _maxDate);
            }
        }

        #region 选中是否使用起始时间
        private void chkIsUserTimeStart_CheckedChanged(object sender, EventArgs e)
        {
            _customSpin.Enabled = chkIsUserTimeStart.Checked;
        }
        #endregion

        #region 初始化指标合并属性页
        /// <summary>
        /// Both paths set SelectedIndex after filling the items. This runs
        /// ddlSameFrequencyIndicators_SelectedIndexChanged, which sets _aimIndicator and the date
        /// bounds, so it must come after the list is filled.
        /// </summary>
        public void MergeWindow_Load(object sender, EventArgs e)
        {
            if (this._formula != null)
            {
                _pendingIndactors = _formula.PendingIndicactors;
                List<string> pendingIndicatorMacroIndicatorIDs =
                    this._pendingIndactors.Select(x => x.MacroName).ToList();
                ddlSameFrequencyIndicators.Properties.Items.Clear();
                this.ddlSameFrequencyIndicators.Properties.Items.AddRange(pendingIndicatorMacroIndicatorIDs);
                this.ddlSameFrequencyIndicators.SelectedIndex = this._formula.SelectIndex;
                this.chkIsContinous.Checked = _formula.IsContinous;
                this.lblAimIndicaotorID.Text = _formula.AimIndicator.MacroID;
                chkIsUserTimeStart.Checked = this._formula.IsUseTimeBegin;
                _customSpin.Enabled = chkIsUserTimeStart.Checked;
                if (_customSpin.Enabled)
                {
                    // Called after the selection handler has already reset the spinner, so the
                    // saved formula's own format and bounds win.
                    this._customSpin.ReSetCustomSpin(_formula.BeginDate, _formula.DateFormat, _formula.MinDate, _formula.MaxDate);
                    return;
                }
            }
            else
            {
                if (_pendingIndactors == null)
                {
                    // Only reached through the parameterless constructor, which leaves the list
                    // null; OwnerControl must already be set.
                    this._pendingIndactors = this.OwnerControl.GetCurrSelectedIndicators();
                }

                if (_aimIndicator == null)
                {
                    // Any value set here is replaced by the selection handler once SelectedIndex
                    // is set to 0.
                    this._aimIndicator = this._pendingIndactors[0];
                }
                List<string> pendingIndicatorMacroIndicatorIDs =
               this._pendingIndactors.Select(x => x.MacroName).ToList();

                ddlSameFrequencyIndicators.Properties.Items.Clear();
                this.ddlSameFrequencyIndicators.Properties.Items.AddRange(pendingIndicatorMacroIndicatorIDs);
                this.ddlSameFrequencyIndicators.SelectedIndex = 0;
                chkIsUserTimeStart.Checked = false;
                chkIsContinous.Checked = false;
                this.lblAimIndicaotorID.Text = _aimIndicator.MacroID;
                // A new merge starts with the start-date option off, so the spinner stays disabled
                // until the box is ticked.
                _customSpin.Enabled = chkIsUserTimeStart.Checked;
            }
        }

        #endregion

        #region 释放资源
        protected override void Dispose(bool disposing)
        {
            // Each designer control is disposed one by one before the components container and the
            // base form.
            if (this.panelControl1 != null)
            {
                panelControl1.Dispose();
            }

            if (this.ddlSameFrequencyIndicators != null)
            {
                ddlSameFrequencyIndicators.Dispose();
            }

            if (this.labelControl1 != null)
            {
                labelControl1.Dispose();
            }

            if (this.chkIsContinous != null)
            {
                chkIsContinous.Dispose();
            }

            if (this.chkIsUserTimeStart != null)
            {
                chkIsUserTimeStart.Dispose();
            }

            
            if (this.btnConfirm != null)
            {
                btnConfirm.Dispose();
            }

            if (this.btnCancel != null)
            {
                btnCancel.Dispose();
            }

            if (this.btnOption != null)
            {
                btnOption.Dispose();
            }

            if (this.lblAimIndicaotorID != null)
            {
                lblAimIndicaotorID.Dispose();
            }

            if (_customSpin!=null)
            {
                _customSpin.Dispose();
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);

        }
        #endregion

        #endregion

    }

}

/*
 * Presents a panel of analysis options (year-on-year, chain and fixed-base growth and growth rate,
 * plus sum and average, with a base year and statement period) and mirrors every user change into
 * one shared AspectRatioConfig. The constructor builds the controls, applies defaults and only
 * then attaches the handlers, so nothing is written or announced during setup. Each check box sets
 * its flag and, when being checked, asks the host through the boolean limit event whether too many
 * columns would result; if so, the box is silently unchecked and the flag rolled back. Every
 * accepted change ends in OnAspectRatioAnalysisChanged, which runs the change event on a new
 * thread. Dispose detaches the same handlers before releasing the controls.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using WeltaTia.Entity;
using LanraVel;
using static WeltaTia.Entity.DelegateEvent;
using System.Threading;
/// <summary>
/// 财务分析功能之纵比分析
/// </summary>
namespace WeltaTia.Component
{
    public partial class AspectRatioAnalysis : XtraUserControl
    {
        /// <summary>
        /// Starts as a fresh config; every handler below writes into whichever object this field
        /// holds at the moment it fires, so the option flags, base year and period are read from
        /// here rather than from the controls.
        /// </summary>
        private AspectRatioConfig _aspectRatioAnalysisConfig = new AspectRatioConfig();
        /// <summary>
        /// Replacing the config through the setter does not refresh the controls:
        /// SetDefaultValueOfUI runs only during construction, so after a swap the check boxes keep
        /// their old state while later edits write into the new object.
        /// </summary>
        public AspectRatioConfig AspectRatioAnalysisConfig
        {
            get { return _aspectRatioAnalysisConfig; }
            set { _aspectRatioAnalysisConfig = value; }
        }
        /// <summary>
        /// 纵比分析属性配置改变事件
        /// </summary>
        public event AspectRatioAnalysisChanged EventAspectRatioAnalysisChanged;
        /// <summary>
        /// 超限事件
        /// </summary>
        public event IsOverColLimitByStatistic EventIsOverColLimitByStatistic;
        public AspectRatioAnalysis()
        {
            // All initialisation runs synchronously here, so the child controls exist and the
            // handlers are attached by the time construction returns.
            DelayLoad();
        }
        private void AspectRatioAnalysis_HandleCreated(object sender, EventArgs e)
        {
            BeginInvoke(new MethodInvoker(this.DelayLoad));
        }

        private void DelayLoad()
        {
            // Must come first: the fields used by the next two calls stay null until
            // InitializeComponent creates the controls.
            InitializeComponent();

            // Defaults are applied before the handlers are attached, so setting the spin value and
            // the combo index writes nothing back and raises no notification; the combo shows its
            // first item, yet StatementsPeriod keeps whatever value the config started with until
            // the user picks a period.
            SetDefaultValueOfUI();

            // Attaching handlers last means only edits made after this point reach the config.
            RegisterEvent();
        }
        private void RegisterEvent()
        {
            this.emCheckEdit_YearIncrease.CheckedChanged += new EventHandler(emCheckEdit_YearIncrease_CheckedChanged);
            this.emCheckEdit_ChainIncrease.CheckedChanged += new EventHandler(emCheckEdit_ChainIncrease_CheckedChanged);
            this.emCheckEdit_ChainIncreaseRatio.CheckedChanged += new EventHandler(emCheckEdit_ChainIncreaseRatio_CheckedChanged);
            this.emCheckEdit_FixedBaseIncrease.CheckedChanged += new EventHandler(emCheckEdit_FixedBaseIncrease_CheckedChanged);
            this.emCheckEdit_FixedBaseIncreaseRatio.CheckedChanged += new EventHandler(emCheckEdit_FixedBaseIncreaseRatio_CheckedChanged);
            this.emSpinEdit_FixedYear.EditValueChanged += new EventHandler(emSpinEdit_FixedYear_EditValueChanged);
            this.emComboBoxEdit_StatementsPeriod.SelectedIndexChanged += new EventHandler(emComboBoxEdit_StatementsPeriod_SelectedIndexChanged);
            this.emCheckEdit_Sum.CheckedChanged += new EventHandler(emCheckEdit_Sum_CheckedChanged);
            this.emCheckEdit_Average.CheckedChanged += new EventHandler(emCheckEdit_Average_CheckedChanged);
            this.emCheckEdit_YearIncreaseRatio.CheckedChanged += new EventHandler(emCheckEdit_YearIncreaseRatio_CheckedChanged);
        }
        /// <summary>
        /// 设置UI默认值
        /// </summary>
        private void SetDefaultValueOfUI()
        {
            // FixedYear is held as text; Convert.ToDecimal parses it with the current culture and
            // throws FormatException for non-numeric text, so the config's starting FixedYear must
            // be digits such as "2010".
            this.emSpinEdit_FixedYear.Value = Convert.ToDecimal(_aspectRatioAnalysisConfig.FixedYear);
            // Index 0 is the first entry of the item list built in InitializeComponent, so the
            // combo opens on that period whatever the config holds.
            this.emComboBoxEdit_StatementsPeriod.SelectedIndex = 0;
        }
        private void emCheckEdit_YearIncrease_CheckedChanged(object sender, EventArgs e)
        {
            // Only checking is tested against the limit; unchecking goes straight to the else
            // branch and is always accepted.
            if (emCheckEdit_YearIncrease.Checked)
            {
                // The flag is set before the limit query, so while the query runs the config
                // already includes this option; on an over-limit answer it is rolled back below.
                this.AspectRatioAnalysisConfig.YearIncrease = true;

                // With no subscriber to the limit event, checking is accepted unconditionally.
                if (this.EventIsOverColLimitByStatistic != null)
                {
                    if (this.EventIsOverColLimitByStatistic())
                    {
                        // The handler is detached while the box is unchecked in code; otherwise
                        // setting Checked to false would re-enter this method, take the else
                        // branch and raise a notification for an option that never took effect.
                        this.emCheckEdit_YearIncrease.CheckedChanged -= new EventHandler(this.emCheckEdit_YearIncrease_CheckedChanged);
                        this.emCheckEdit_YearIncrease.Checked = false;
                        this.emCheckEdit_YearIncrease.CheckedChanged += new EventHandler(this.emCheckEdit_YearIncrease_CheckedChanged);
                        // Because the re-entrant call was suppressed, the flag set above has to be
                        // rolled back here by hand.
                        this.AspectRatioAnalysisConfig.YearIncrease = false;
                        // Returning skips the notification, so subscribers only hear about
                        // selections that passed the limit check.
                        return;
                    }
                }
            }
            else
                this.AspectRatioAnalysisConfig.YearIncrease = false;

            // Reached after an accepted check or any uncheck; each of these paths ends in exactly
            // one notification.
            this.OnAspectRatioAnalysisChanged();
        }
        /// <summary>
        /// 纵比分析属性配置改变调用
        /// </summary>
        public void OnAspectRatioAnalysisChanged()
        {
            // The event runs on a newly started thread, not the UI thread, so subscribers must
            // marshal back before touching controls. Each call starts its own foreground thread:
            // two quick clicks can leave two subscriber runs in flight at once, in either order,
            // both reading the same config object. The delegate must take no arguments, as its
            // Invoke is wrapped directly in a ThreadStart.
            if (EventAspectRatioAnalysisChanged != null)
                new Thread(new ThreadStart(this.EventAspectRatioAnalysisChanged.Invoke)).Start();
        }

        /// <summary>
        /// Same accept-or-revert sequence as emCheckEdit_YearIncrease_CheckedChanged, applied to
        /// the ChainIncrease flag.
        /// </summary>
        private void emCheckEdit_ChainIncrease_CheckedChanged(object sender, EventArgs e)
        {
            if (emCheckEdit_ChainIncrease.Checked)
            {
                this.AspectRatioAnalysisConfig.ChainIncrease = true;

                if (this.EventIsOverColLimitByStatistic != null)
                {
                    if (this.EventIsOverColLimitByStatistic())
                    {
                        // Detach, uncheck, re-attach: the programmatic uncheck must not re-enter
                        // and announce a change.
                        this.emCheckEdit_ChainIncrease.CheckedChanged -= new EventHandler(this.emCheckEdit_ChainIncrease_CheckedChanged);
                        this.emCheckEdit_ChainIncrease.Checked = false;
                        this.emCheckEdit_ChainIncrease.CheckedChanged += new EventHandler(this.emCheckEdit_ChainIncrease_CheckedChanged);
                        this.AspectRatioAnalysisConfig.ChainIncrease = false;
                        return;
                    }
                }
            }
            else
                this.AspectRatioAnalysisConfig.ChainIncrease = false;

            this.OnAspectRatioAnalysisChanged();
        }

        /// <summary>
        /// Same sequence for ChainIncreaseRatio: set the flag, ask the limit event, and on an
        /// over-limit answer uncheck silently and roll back.
        /// </summary>
        private void emCheckEdit_ChainIncreaseRatio_CheckedChanged(object sender, EventArgs e)
        {
            if (emCheckEdit_ChainIncreaseRatio.Checked)
            {
                this.AspectRatioAnalysisConfig.ChainIncreaseRatio = true;

                if (this.EventIsOverColLimitByStatistic != null)
                {
                    if (this.EventIsOverColLimitByStatistic())
                    {
                        this.emCheckEdit_ChainIncreaseRatio.CheckedChanged -= new EventHandler(this.emCheckEdit_ChainIncreaseRatio_CheckedChanged);
                        this.emCheckEdit_ChainIncreaseRatio.Checked = false;
                        this.emCheckEdit_ChainIncreaseRatio.CheckedChanged += new EventHandler(this.emCheckEdit_ChainIncreaseRatio_CheckedChanged);
                        this.AspectRatioAnalysisConfig.ChainIncreaseRatio = false;
                        return;
                    }
                }
            }
            else
                this.AspectRatioAnalysisConfig.ChainIncreaseRatio = false;

            this.OnAspectRatioAnalysisChanged();
        }

        /// <summary>
        /// Same sequence for FixedBaseIncrease; the base year and period it depends on are stored
        /// by the spin and combo handlers, not here.
        /// </summary>
        private void emCheckEdit_FixedBaseIncrease_CheckedChanged(object sender, EventArgs e)
        {
            if (emCheckEdit_FixedBaseIncrease.Checked)
            {
                this.AspectRatioAnalysisConfig.FixedBaseIncrease = true;

                if (this.EventIsOverColLimitByStatistic != null)
                {
                    if (this.EventIsOverColLimitByStatistic())
                    {
                        this.emCheckEdit_FixedBaseIncrease.CheckedChanged -= new EventHandler(this.emCheckEdit_FixedBaseIncrease_CheckedChanged);
                        this.emCheckEdit_FixedBaseIncrease.Checked = false;
                        this.emCheckEdit_FixedBaseIncrease.CheckedChanged += new EventHandler(this.emCheckEdit_FixedBaseIncrease_CheckedChanged);
                        this.AspectRatioAnalysisConfig.FixedBaseIncrease = false;
                        return;
                    }
                }
            }
            else
                this.AspectRatioAnalysisConfig.FixedBaseIncrease = false;

            this.OnAspectRatioAnalysisChanged();
        }

        /// <summary>
        /// Same sequence for FixedBaseIncreaseRatio.
        /// </summary>
        private void emCheckEdit_FixedBaseIncreaseRatio_CheckedChanged(object sender, EventArgs e)
        {
            if (emCheckEdit_FixedBaseIncreaseRatio.Checked)
            {
                this.AspectRatioAnalysisConfig.FixedBaseIncreaseRatio = true;

                if (this.EventIsOverColLimitByStatistic != null)
                {
                    if (this.EventIsOverColLimitByStatistic())
                    {
                        this.emCheckEdit_FixedBaseIncreaseRatio.CheckedChanged -= new EventHandler(this.emCheckEdit_FixedBaseIncreaseRatio_CheckedChanged);
                        this.emCheckEdit_FixedBaseIncreaseRatio.Checked = false;
                        this.emCheckEdit_FixedBaseIncreaseRatio.CheckedChanged += new EventHandler(this.emCheckEdit_FixedBaseIncreaseRatio_CheckedChanged);
                        this.AspectRatioAnalysisConfig.FixedBaseIncreaseRatio = false;
                        return;
                    }
                }
            }
            else
                this.AspectRatioAnalysisConfig.FixedBaseIncreaseRatio = false;

            this.OnAspectRatioAnalysisChanged();
        }

        /// <summary>
        /// Every value change, including each spin-button step, stores the year and starts a
        /// separate notification thread; year edits are never checked against the column limit.
        /// </summary>
        private void emSpinEdit_FixedYear_EditValueChanged(object sender, EventArgs e)
        {
            // With the designer's whole-number setup the value prints as plain digits, e.g. 2011
            // becomes "2011", the same form SetDefaultValueOfUI parses back with
            // Convert.ToDecimal.
            this.AspectRatioAnalysisConfig.FixedYear = emSpinEdit_FixedYear.Value.ToString();
            OnAspectRatioAnalysisChanged();
        }

        private void emComboBoxEdit_StatementsPeriod_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the four-digit date of the item text is stored, for example "0930" of "0930(三季)",
            // the form that FixedStatementsPeriod switches on.
            this.AspectRatioAnalysisConfig.StatementsPeriod = this.emComboBoxEdit_StatementsPeriod.EditValue.ToString().Substring(0, 4);
            OnAspectRatioAnalysisChanged();
        }

        /// <summary>
        /// Sum and Average use the same accept-or-revert sequence and the same limit callback as
        /// the growth options.
        /// </summary>
        private void emCheckEdit_Average_CheckedChanged(object sender, EventArgs e)
        {
            if (emCheckEdit_Average.Checked)
            {
                this.AspectRatioAnalysisConfig.Average = true;

                if (this.EventIsOverColLimitByStatistic != null)
                {
                    if (this.EventIsOverColLimitByStatistic())
                    {
                        this.emCheckEdit_Average.CheckedChanged -= new EventHandler(this.emCheckEdit_Average_CheckedChanged);
                        this.emCheckEdit_Average.Checked = false;
                        this.emCheckEdit_Average.CheckedChanged += new EventHandler(this.emCheckEdit_Average_CheckedChanged);
                        this.AspectRatioAnalysisConfig.Average = false;
                        return;
                    }
                }
            }
            else
                this.AspectRatioAnalysisConfig.Average = false;

            this.OnAspectRatioAnalysisChanged();
        }
        /// <summary>
        /// 求和
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void emCheckEdit_Sum_CheckedChanged(object sender, EventArgs e)
        {
            if (emCheckEdit_Sum.Checked)
            {
                this.AspectRatioAnalysisConfig.Sum = true;
                if (this.EventIsOverColLimitByStatistic != null)
                {
                    if (this.EventIsOverColLimitByStatistic())
                    {
                        // As in the other handlers, unchecking in code with the handler detached
                        // keeps the rollback from being announced as a change.
                        this.emCheckEdit_Sum.CheckedChanged -= new EventHandler(this.emCheckEdit_Sum_CheckedChanged);
                        this.emCheckEdit_Sum.Checked = false;
                        this.emCheckEdit_Sum.CheckedChanged += new EventHandler(this.emCheckEdit_Sum_CheckedChanged);
                        this.AspectRatioAnalysisConfig.Sum = false;
                        return;
                    }
                }
            }
            else
                this.AspectRatioAnalysisConfig.Sum = false;

            this.OnAspectRatioAnalysisChanged();
        }

        /// <summary>
        /// Attached last in RegisterEvent but behaves like the other check-box handlers, here for
        /// the YearIncreaseRatio flag.
        /// </summary>
        private void emCheckEdit_YearIncreaseRatio_CheckedChanged(object sender, EventArgs e)
        {
            if (emCheckEdit_YearIncreaseRatio.Checked)
            {
                this.AspectRatioAnalysisConfig.YearIncreaseRatio = true;
                if (this.EventIsOverColLimitByStatistic != null)
                {
                    if (this.EventIsOverColLimitByStatistic())
                    {
                        this.emCheckEdit_YearIncreaseRatio.CheckedChanged -= new EventHandler(this.emCheckEdit_YearIncreaseRatio_CheckedChanged);
                        this.emCheckEdit_YearIncreaseRatio.Checked = false;
                        this.emCheckEdit_YearIncreaseRatio.CheckedChanged += new EventHandler(this.emCheckEdit_YearIncreaseRatio_CheckedChanged);
                        this.AspectRatioAnalysisConfig.YearIncreaseRatio = false;
                        return;
                    }
                }
            }
            else
                this.AspectRatioAnalysisConfig.YearIncreaseRatio = false;

            this.OnAspectRatioAnalysisChanged();
        }
        #region Dispose
        /// <summary>
        /// Runs the same cleanup whether disposing is true or false; each step checks for null and
        /// clears the field after disposing, so a second Dispose call passes over controls already
        /// released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Handlers are detached before any control is disposed, so none of the methods
                // above stays attached to a control being torn down.
                if (this.emCheckEdit_YearIncrease != null)
                    this.emCheckEdit_YearIncrease.CheckedChanged -= new EventHandler(this.emCheckEdit_YearIncrease_CheckedChanged);

                if (this.emCheckEdit_ChainIncrease != null)
                    this.emCheckEdit_ChainIncrease.CheckedChanged -= new EventHandler(this.emCheckEdit_ChainIncrease_CheckedChanged);

                if (this.emCheckEdit_ChainIncreaseRatio != null)
                    this.emCheckEdit_ChainIncreaseRatio.CheckedChanged -= new EventHandler(this.emCheckEdit_ChainIncreaseRatio_CheckedChanged);

                if (this.emCheckEdit_FixedBaseIncrease != null)
                    this.emCheckEdit_FixedBaseIncrease.CheckedChanged -= new EventHandler(this.emCheckEdit_FixedBaseIncrease_CheckedChanged);

                if (this.emCheckEdit_FixedBaseIncreaseRatio != null)
                    this.emCheckEdit_FixedBaseIncreaseRatio.CheckedChanged -= new EventHandler(this.emCheckEdit_FixedBaseIncreaseRatio_CheckedChanged);

                if (this.emSpinEdit_FixedYear != null)
                    this.emSpinEdit_FixedYear.EditValueChanged -= new EventHandler(this.emSpinEdit_FixedYear_EditValueChanged);

                if (this.emComboBoxEdit_StatementsPeriod != null)
                    this.emComboBoxEdit_StatementsPeriod.SelectedIndexChanged -= new EventHandler(this.emComboBoxEdit_StatementsPeriod_SelectedIndexChanged);

                if (this.emCheckEdit_Sum != null)
                    this.emCheckEdit_Sum.CheckedChanged -= new EventHandler(this.emCheckEdit_Sum_CheckedChanged);

                if (this.emCheckEdit_Average != null)
                    this.emCheckEdit_Average.CheckedChanged -= new EventHandler(this.emCheckEdit_Average_CheckedChanged);

                if (this.emCheckEdit_YearIncreaseRatio != null)
                    this.emCheckEdit_YearIncreaseRatio.CheckedChanged -= new EventHandler(this.emCheckEdit_YearIncreaseRatio_CheckedChanged);
                if (tableLayoutPanel1 != null)
                {
                    // Disposing a WinForms container also disposes the controls it holds, so most
                    // later Dispose calls reach children already disposed; repeating Dispose on a
                    // component has no further effect, and those blocks mainly clear the fields.
                    tableLayoutPanel1.Dispose();
                    tableLayoutPanel1 = null;
                }
                if (groupBox1 != null)
                {
                    groupBox1.Dispose();
                    groupBox1 = null;
                }
                if (groupBox2 != null)
                {
                    groupBox2.Dispose();
                    groupBox2 = null;
                }
                if (groupBox3 != null)
                {
                    groupBox3.Dispose();
                    groupBox3 = null;
                }
                if (emPanelControl1 != null)
                {
                    emPanelControl1.Dispose();
                    emPanelControl1 = null;
                }
                if (tableLayoutPanel2 != null)
                {
                    tableLayoutPanel2.Dispose();
                    tableLayoutPanel2 = null;
                }
                if (emCheckEdit_YearIncrease != null)
                {
                    emCheckEdit_YearIncrease.Dispose();
                    emCheckEdit_YearIncrease = null;
                }
                if (emCheckEdit_YearIncreaseRatio != null)
                {
                    emCheckEdit_YearIncreaseRatio.Dispose();
                    emCheckEdit_YearIncreaseRatio = null;
                }
                if (tableLayoutPanel3 != null)
                {
                    tableLayoutPanel3.Dispose();
                    tableLayoutPanel3 = null;
                }
                if (emCheckEdit_ChainIncrease != null)
                {
                    emCheckEdit_ChainIncrease.Dispose();
                    emCheckEdit_ChainIncrease = null;
                }
                if (emCheckEdit_ChainIncreaseRatio != null)
                {
                    emCheckEdit_ChainIncreaseRatio.Dispose();
                    emCheckEdit_ChainIncreaseRatio = null;
                }
                if (tableLayoutPanel4 != null)
                {
                    tableLayoutPanel4.Dispose();
                    tableLayoutPanel4 = null;
                }
                if (emCheckEdit_FixedBaseIncrease != null)
                {
                    emCheckEdit_FixedBaseIncrease.Dispose();
                    emCheckEdit_FixedBaseIncrease = null;
                }
                if (emCheckEdit_FixedBaseIncreaseRatio != null)
                {
                    emCheckEdit_FixedBaseIncreaseRatio.Dispose();
                    emCheckEdit_FixedBaseIncreaseRatio = null;
                }
                if (emLabelControl1 != null)
                {
                    emLabelControl1.Dispose();
                    emLabelControl1 = null;
                }
                if (tableLayoutPanel5 != null)
                {
                    tableLayoutPanel5.Dispose();
                    tableLayoutPanel5 = null;
                }
                if (tableLayoutPanel6 != null)
                {
                    tableLayoutPanel6.Dispose();
                    tableLayoutPanel6 = null;
                }
                if (emSpinEdit_FixedYear != null)
                {
                    emSpinEdit_FixedYear.Dispose();
                    emSpinEdit_FixedYear = null;
                }
                if (emComboBoxEdit_StatementsPeriod != null)
                {
                    emComboBoxEdit_StatementsPeriod.Dispose();
                    emComboBoxEdit_StatementsPeriod = null;
                }
                if (emCheckEdit_Sum != null)
                {
                    emCheckEdit_Sum.Dispose();
                    emCheckEdit_Sum = null;
                }
                if (emCheckEdit_Average != null)
                {
                    emCheckEdit_Average.Dispose();
                    emCheckEdit_Average = null;
                }
            }
            catch (Exception e)
            {
                // Any exception in the cleanup is logged with its message and stack trace at error
                // level and swallowed, so the code after the catch still runs.
                LanraVel.LogWriter.Write("数据浏览器：财务纵比dispose--", e.Message + Environment.NewLine + e.StackTrace, LogScope.Error);
            }


            // components is null as declared and InitializeComponent does not assign it, so the
            // null check keeps this call from throwing.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base class is disposed last and outside the try, so it is reached even when the
            // cleanup above failed.
            base.Dispose(disposing);
        }
        #endregion
    }
}

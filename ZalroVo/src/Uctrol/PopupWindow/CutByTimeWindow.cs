/*
 * Dialog that lets the user pick a begin and end date inside a permitted range and returns them as
 * a CutByTimeFormula through ReturnFormula. One constructor derives the range and date format from
 * the indicators selected in the owning view. The other reopens a saved formula with its stored
 * range and format. Both chain to the parameterless constructor and fill _minDate, _maxDate,
 * _dateFormat and, when reopening, _formula. The Load handler then reads those fields to set up
 * the two spinners, and confirming validates them before building the formula and closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ZalroVo.Entity;
using ZalroVo.Utility;
using ZalroVo.Model.Entity.Formula;

namespace ZalroVo.Uctrol.PopupWindow
{
    /// <summary>
    /// 按时间抽取样本
    /// </summary>
    public class CutByTimeWindow : ExtendXtraFrom
    {
        /// <summary>
        /// Filled only by the view-based constructor and stays null when the window is reopened
        /// from a formula.
        /// </summary>
        private List<MacroIndicator> _selectedIndicators;
        /// <summary>
        /// Passed to both spinners and saved in the formula, so a reopened window formats dates the
        /// same way.
        /// </summary>
        string _dateFormat = string.Empty;

        //OKbutton等功能按钮

        public override SimpleButton BtnCancel
        {
            // These overrides hand the designer-created buttons to the base form.
            get
            {
                return btnCancel;
            }
        }

        public override SimpleButton BtnOption
        {
            get
            {
                return btnOption;
            }
        }

        public override SimpleButton BtnConfirm
        {
            get
            {
                return btnConfirm;
            }
        }

        public CutByTimeWindow()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the Btn* overrides return fields that stay
            // null until it runs.
            BaseInit();
            // Registered here but fires on first show, after the chained constructor has set the
            // dates and _formula.
            this.Load += new EventHandler(CutByTimeWindow_Load);
        }

        /// <summary>
        /// Needs at least one selected indicator. The first one's frequency fixes the date format
        /// for all of them.
        /// </summary>
        public CutByTimeWindow(MacroIndustryView ownerControl)
            : this()
        {
            OwnerControl = ownerControl;
            _selectedIndicators = ownerControl.GetCurrSelectedIndicators();
            _dateFormat = UtilityDataHelp.DicDataFrequencyDateFormateStr[_selectedIndicators[0].CurrFrequency];
            // The range lands in fields because Load runs later and reads them, and confirm saves
            // them into the formula.
            GetMinMaxDate(_selectedIndicators, out _minDate, out _maxDate);
        }


        DateTime _minDate;
        DateTime _maxDate;
        /// <summary>
        /// Non-null only in reopen mode, which is how Load picks between restoring saved dates and
        /// showing the full range.
        /// </summary>
        CutByTimeFormula _formula;

        /// <summary>
        /// Reopens a saved formula with its stored bounds, not the range of the current data.
        /// </summary>
        public CutByTimeWindow(CutByTimeFormula formula)
            : this()
        {
            _formula = formula;
            _dateFormat = formula.DateFormat;
            _maxDate = formula.MaxDate;
            _minDate = formula.MinDate;

        }

        /// <summary>
        /// 获取选中数据的最大最小时间
        /// </summary>
        /// <param name="selectedIndicators"></param>
        /// <param name="minDate"></param>
        /// <param name="maxDate"></param>
        private static void GetMinMaxDate(List<MacroIndicator> selectedIndicators, out DateTime minDate, out DateTime maxDate)
        {
            // Placeholder only; it is overwritten from the first indicator.
            maxDate = DateTime.Now;
            string dateFormat = UtilityDataHelp.DicDataFrequencyDateFormateStr[selectedIndicators[0].CurrFrequency];
            minDate = DateTimeHelper.DateTimeSmartConvet(selectedIndicators[0].StartDate, dateFormat);
            maxDate = DateTimeHelper.DateTimeSmartConvet(selectedIndicators[0].EndDate, dateFormat);
            // Widest span over all selections, with every date parsed using the first indicator's
            // format. Example: ranges [3,8] and [1,5] give [1,8].
            int count = selectedIndicators.Count;
            if (count > 1)
            {
                for (int i = 1; i < count; i++)
                {
                    DateTime currMindate = DateTimeHelper.DateTimeSmartConvet(selectedIndicators[i].StartDate, dateFormat);
                    DateTime currMaxDate = DateTimeHelper.DateTimeSmartConvet(selectedIndicators[i].EndDate, dateFormat);
                    minDate = currMindate < minDate ? currMindate : minDate;
                    maxDate = currMaxDate > maxDate ? currMaxDate : maxDate;
                }
            }
        }
        
        public override void RenameIndicator()
        {
            // Same text as the FormulaExpress built on confirm.
            SuffixName = string.Format("[开始：{0}结束：{1}]", customSpin1.DisplayText, customSpin2.DisplayText);
        }

        void CutByTimeWindow_Load(object sender, EventArgs e)
        {
            // A saved formula restores its begin and end; otherwise both spinners start at the
            // full range.
            if (_formula != null)
            {
                // Saved begin and end are shown within the saved bounds, so the range does not
                // follow any newer data.
                customSpin1.ReSetCustomSpin(_formula.BenginDate, _dateFormat, _minDate, _maxDate);
                customSpin2.ReSetCustomSpin(_formula.EndDate, _dateFormat, _minDate, _maxDate);
            }
            else
            {
                customSpin1.ReSetCustomSpin(_minDate, _dateFormat, _minDate, _maxDate);
                customSpin2.ReSetCustomSpin(_maxDate, _dateFormat, _minDate, _maxDate);
            }
        }

        public override void btnConfirm_Click(object sender, EventArgs e)
        {
            //如果起始时间为空
            if (string.IsNullOrEmpty(customSpin1.DisplayText) || string.IsNullOrEmpty(customSpin2.DisplayText))
            {
                CustomEMMessageBox.Show("开始时间和结束时间不能为空", "EDB-提示", CyriTo.MessageBoxButtonType.OK,CyriTo.MessageBoxFormType.Info);
                return;
            }

            DateTime beginDate = this.customSpin1.SelectValue;
            DateTime endDate = this.customSpin2.SelectValue;
            // Only a strictly later begin is refused, so equal dates pass and give a one-period
            // sample.
            if (beginDate > endDate)
            {
                CustomEMMessageBox.Show("开始时间应该早于结束时间", "EDB-提示", CyriTo.MessageBoxButtonType.OK, CyriTo.MessageBoxFormType.Info);
                return;
            }

            // Example: spinner texts 2010-01 and 2015-12 give [开始：2010-01结束：2015-12].
            string formulaStr = string.Format("[开始：{0}结束：{1}]", customSpin1.DisplayText, customSpin2.DisplayText);
            // Min and max bounds are stored so the formula constructor can reopen the window with
            // the same range.
            CutByTimeFormula formula = new CutByTimeFormula()
            {
                FormulaExpress = formulaStr,
                BenginDate = beginDate,
                EndDate = endDate,
                DateFormat = _dateFormat,
                MinDate = _minDate,
                MaxDate = _maxDate
            };

            // Both validation failures return before this point, leaving ReturnFormula untouched
            // and the window open for correction.
            this.ReturnFormula = formula;
            this.Close();
        }

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.SimpleButton btnConfirm;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOption;
        private ZalroVo.Uctrol.CustomUserControl.SetCustomSpin customSpin2;
        private ZalroVo.Uctrol.CustomUserControl.SetCustomSpin customSpin1;

        /// <summary>
        /// Each designer control is disposed explicitly, then the components container, then the
        /// base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && panelControl1 != null)
            {
                panelControl1.Dispose();
            }
            if (disposing && tableLayoutPanel1 != null)
            {
                tableLayoutPanel1.Dispose();
            }
            if (disposing && labelControl1 != null)
            {
                labelControl1.Dispose();
            }
            if (disposing && labelControl2 != null)
            {
                labelControl2.Dispose();
            }
            if (disposing && btnConfirm != null)
            {
                btnConfirm.Dispose();
            }
            if (disposing && btnCancel != null)
            {
                btnCancel.Dispose();
            }
            if (disposing && btnOption != null)
            {
                btnOption.Dispose();
            }
            if (disposing && customSpin2 != null)
            {
                customSpin2.Dispose();
            }
            if (disposing && customSpin1 != null)
            {
                customSpin1.Dispose();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: one table row holds the start label and spinner in columns 0 and 1 and
        /// the end label and spinner in columns 2 and 3. The three buttons sit below the panel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CutByTimeWindow));
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.customSpin2 = new ZalroVo.Uctrol.CustomUserControl.SetCustomSpin();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.customSpin1 = new ZalroVo.Uctrol.CustomUserControl.SetCustomSpin();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.btnConfirm = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOption = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.tableLayoutPanel1);
            this.panelControl1.Location = new System.Drawing.Point(33, 40);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(351, 112);
            this.panelControl1.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 19.63351F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30.62827F));
            this.tableLayoutPanel1.Controls.Add(this.customSpin2, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelControl2, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.customSpin1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelControl1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(2, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 68.2243F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 31.7757F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(347, 108);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // customSpin2
            // 
            this.customSpin2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.customSpin2.Location = new System.Drawing.Point(239, 25);
            this.customSpin2.Margin = new System.Windows.Forms.Padding(0);
            this.customSpin2.Name = "customSpin2";
            this.customSpin2.DisplayText = "";
            this.customSpin2.Size = new System.Drawing.Size(98, 22);
            this.customSpin2.TabIndex = 3;
            // 
            // labelControl2
            // 
            this.labelControl2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.labelControl2.Location = new System.Drawing.Point(188, 29);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(48, 14);
            this.labelControl2.TabIndex = 1;
            this.labelControl2.Text = "结束时间";
            // 
            // customSpin1
            // 
            this.customSpin1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.customSpin1.Location = new System.Drawing.Point(69, 25);
            this.customSpin1.Margin = new System.Windows.Forms.Padding(0);
            this.customSpin1.Name = "customSpin1";
            this.customSpin1.DisplayText = "";
            this.customSpin1.Size = new System.Drawing.Size(96, 22);
            this.customSpin1.TabIndex = 2;
            // 
            // labelControl1
            // 
            this.labelControl1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.labelControl1.Location = new System.Drawing.Point(18, 29);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "开始时间";
            // 
            // btnConfirm
            // 
            this.btnConfirm.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnConfirm.Location = new System.Drawing.Point(56, 193);
            this.btnConfirm.Margin = new System.Windows.Forms.Padding(64, 3, 3, 3);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(91, 20);
            this.btnConfirm.TabIndex = 21;
            this.btnConfirm.Text = "确定";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnCancel.Location = new System.Drawing.Point(163, 193);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(91, 20);
            this.btnCancel.TabIndex = 22;
            this.btnCancel.Text = "取消";
            // 
            // btnOption
            // 
            this.btnOption.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnOption.Location = new System.Drawing.Point(270, 193);
            this.btnOption.Name = "btnOption";
            this.btnOption.Size = new System.Drawing.Size(91, 20);
            this.btnOption.TabIndex = 23;
            this.btnOption.Text = "选项";
            // 
            // CutByTimeWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(417, 236);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOption);
            this.Controls.Add(this.panelControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CutByTimeWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Tag = "抽取样本";
            this.Text = "抽取样本";
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}

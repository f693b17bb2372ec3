/*
 * Lets the user pick one of four summation types and set a period count and a same-year flag, then
 * returns those choices as a new SummaryFormula. The radio group's selected index is cast straight
 * to SumType whenever CurrSumType is read, so the item order and the enum stay tied. One
 * constructor loads an existing SummaryFormula back into the editors, and the other only records
 * an owner view and starts from the designer defaults. On confirm, the choices are packed into
 * ReturnFormula before the form closes. RenameIndicator builds the same bracketed caption as a
 * name suffix.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using ZalroVo.Model.Entity.Formula;
using ZalroVo.Model.Enum;
using ZalroVo.Utility;


namespace ZalroVo.Uctrol.PopupWindow
{
    /// <summary>
    /// Summation dialog: picks the sum type and its period count and returns them as a
    /// SummaryFormula.
    /// </summary>
    public class SummaryWindow : ExtendXtraFrom
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.RadioGroup radioGroupSumTypes;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraEditors.SimpleButton btnConfirm;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOption;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        /// <summary>
        /// Hidden editor that the formula constructor fills from OldRate; confirming never reads it
        /// back.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit ntxtOldRate;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        /// <summary>
        /// Hidden editor that the formula constructor fills from BeginValue; confirming never reads
        /// it back.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit ntxtStartValue;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.CheckEdit chkSameYear;
        /// <summary>
        /// Period count, limited to whole numbers from 1 to 10000 by its mask and range, with a
        /// default of 5.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit ntxtTermsNo;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.PanelControl panelControl3;

        /// <summary>
        /// Exposes the designer's cancel button through the base form's overridable property;
        /// BtnOption and BtnConfirm below do the same for their buttons.
        /// </summary>
        public override DevExpress.XtraEditors.SimpleButton  BtnCancel 
        {
            get
            {
                return btnCancel;
            }
        }
        /// <summary>
        /// Holds only the value from the last read of CurrSumType; it is not updated when the radio
        /// selection changes.
        /// </summary>
        private ZalroVo.Model.Enum.SumType _currSumType;//单个窗体所选择的计算方式
        /// <summary>
        /// 记录当前的求和算法，为了避免用户每次都从选择求和窗口中去偷偷修改，
        /// 所以只读
        /// </summary>
        public SumType CurrSumType
        {
            get
            {
                // The enum value is cast from the radio index, so the item order in
                // InitializeComponent must match SumType's numeric values, 0 through 3.
                _currSumType = (SumType)radioGroupSumTypes.SelectedIndex;
                return _currSumType;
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
        /// <summary>
        /// InitializeComponent must run first, because the button fields, and so the overridden
        /// button properties, stay null until it creates them.
        /// </summary>
        public SummaryWindow()
        {
            InitializeComponent();
            BaseInit();
        }

        /// <summary>
        /// The editors keep their designer defaults: moving average at index 0, a period count of
        /// 5, and the check box cleared.
        /// </summary>
        public SummaryWindow(MacroIndustryView owner)
            : this()
        {
            this.OwnerControl = owner;
            this.chkSameYear.Checked = false;
            // "Same year" applies only to the cumulative types. With the default index 0, the
            // moving average, it starts disabled.
            this.chkSameYear.Enabled = (this.CurrSumType == ZalroVo.Model.Enum.SumType.AddUpAverage
                || this.CurrSumType == ZalroVo.Model.Enum.SumType.AddUpValue);
        }

        public SummaryWindow(SummaryFormula formula)
            : this()
        {
            // Casting the other way relies on the same index-to-enum order; a SumType outside 0 to
            // 3 leaves an index with no item.
            this.radioGroupSumTypes.SelectedIndex = (int)formula.CurrentSummaryType;
            // TermsNo must lie within the spin range 1 to 10000.
            this.ntxtTermsNo.Value = formula.TermsNo;
            this.chkSameYear.Checked = formula.IsSameYear;
            this.ntxtStartValue.Value = (decimal)formula.BeginValue;
            this.ntxtOldRate.Value = (decimal)formula.OldRate;
            this.chkSameYear.Enabled = (this.CurrSumType == ZalroVo.Model.Enum.SumType.AddUpAverage
                || this.CurrSumType == ZalroVo.Model.Enum.SumType.AddUpValue);
        }

        /// <summary>
        /// Wired to the radio group in InitializeComponent. The constructors set
        /// chkSameYear.Enabled themselves after loading values.
        /// </summary>
        private void radioGroupSumTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The cumulative types use the same-year flag, and the other types use the period
            // count, so exactly one of the two is enabled.
            bool same = CurrSumType == SumType.AddUpAverage || CurrSumType == SumType.AddUpValue;
            this.chkSameYear.Enabled = same;
            this.ntxtTermsNo.Enabled = !same;
        }

        /// <summary>
        /// 点击确定按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void btnConfirm_Click(object sender, EventArgs e)
        {
            // The expression is the selected item's caption in brackets, for example "[滚动求和]" for
            // index 1.
            string express = string.Format("[{0}]", this.radioGroupSumTypes.Properties.Items[this.radioGroupSumTypes.SelectedIndex]);
            // A new object is built on each confirm, so a formula returned earlier is not changed.
            SummaryFormula sumFormula = new SummaryFormula();
            sumFormula.CurrentSummaryType = CurrSumType;
            // The checked state is copied even when the box is disabled. For example, if it is
            // ticked under 累计值 and the user then switches to 滚动求和, the box greys out but
            // IsSameYear is still true.
            sumFormula.IsSameYear = this.chkSameYear.Checked;
            // Only the type, same-year flag, period count and expression are copied. BeginValue
            // and OldRate are not set from their hidden editors.
            sumFormula.TermsNo = (int)ntxtTermsNo.Value;
            sumFormula.FormulaExpress = express;

            // ReturnFormula is assigned before Close so that it is already set once the form has
            // closed.
            this.ReturnFormula = sumFormula;
            // Close runs without setting DialogResult here; the result is returned through
            // ReturnFormula.
            this.Close();
        }

        /// <summary>
        /// 格式化指标名称
        /// </summary>
        public override void RenameIndicator()
        {
            // Produces the same bracketed caption as FormulaExpress, used as the indicator name
            // suffix.
            this.SuffixName = new StringBuilder().AppendFormat("[{0}]", this.radioGroupSumTypes.Properties.Items[this.radioGroupSumTypes.SelectedIndex]).ToString();
        }

        protected override void Dispose(bool disposing)
        {
            // These controls are disposed even when disposing is false, that is, on the finalizer
            // path as well.
            if (radioGroupSumTypes != null)
            {
                radioGroupSumTypes.Dispose();
            }
            if (panel1 != null)
            {
                panel1.Dispose();
            }
            if (btnConfirm != null)
            {
                btnConfirm.Dispose();
            }
            if (btnCancel != null)
            {
                btnCancel.Dispose();
            }
            if (btnOption != null)
            {
                btnOption.Dispose();
            }
            if (labelControl1 != null)
            {
                labelControl1.Dispose();
            }
            if (ntxtOldRate != null)
            {
                ntxtOldRate.Dispose();
            }
            if (labelControl3 != null)
            {
                labelControl3.Dispose();
            }
            if (ntxtStartValue != null)
            {
                ntxtStartValue.Dispose();
            }
            if (labelControl2 != null)
            {
                labelControl2.Dispose();
            }
            if (chkSameYear != null)
            {
                chkSameYear.Dispose();
            }
            if (ntxtTermsNo != null)
            {
                ntxtTermsNo.Dispose();
            }
            if (panelControl1 != null)
            {
                panelControl1.Dispose();
            }
            if (panelControl2 != null)
            {
                panelControl2.Dispose();
            }
            if (panelControl3 != null)
            {
                panelControl3.Dispose();
            }
            // Unlike the controls above, the component container is released only when disposing
            // is true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the radio group and the options panel inside panelControl3, with the three
        /// buttons docked at the bottom. The start-value and rate editors and their labels are
        /// hidden. The radio items carry values 0 to 3 in the same order as their indexes.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SummaryWindow));
            this.radioGroupSumTypes = new DevExpress.XtraEditors.RadioGroup();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ntxtOldRate = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.ntxtStartValue = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.chkSameYear = new DevExpress.XtraEditors.CheckEdit();
            this.ntxtTermsNo = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.btnConfirm = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOption = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupSumTypes.Properties)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntxtOldRate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntxtStartValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSameYear.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntxtTermsNo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioGroupSumTypes
            // 
            this.radioGroupSumTypes.EditValue = ((short)(0));
            this.radioGroupSumTypes.Location = new System.Drawing.Point(10, 20);
            this.radioGroupSumTypes.Name = "radioGroupSumTypes";
            this.radioGroupSumTypes.Properties.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.radioGroupSumTypes.Properties.Appearance.Options.UseBackColor = true;
            this.radioGroupSumTypes.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.radioGroupSumTypes.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((short)(0)), "移动平均"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((short)(1)), "滚动求和"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((short)(2)), "累计值"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((short)(3)), "累计平均值")});
            this.radioGroupSumTypes.Size = new System.Drawing.Size(166, 152);
            this.radioGroupSumTypes.TabIndex = 0;
            this.radioGroupSumTypes.SelectedIndexChanged += new System.EventHandler(this.radioGroupSumTypes_SelectedIndexChanged);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.ntxtOldRate);
            this.panel1.Controls.Add(this.labelControl3);
            this.panel1.Controls.Add(this.ntxtStartValue);
            this.panel1.Controls.Add(this.labelControl2);
            this.panel1.Controls.Add(this.chkSameYear);
            this.panel1.Controls.Add(this.ntxtTermsNo);
            this.panel1.Controls.Add(this.labelControl1);
            this.panel1.Location = new System.Drawing.Point(208, 20);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(166, 152);
            this.panel1.TabIndex = 1;
            // 
            // ntxtOldRate
            // 
            this.ntxtOldRate.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ntxtOldRate.Location = new System.Drawing.Point(68, 122);
            this.ntxtOldRate.Name = "ntxtOldRate";
            this.ntxtOldRate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ntxtOldRate.Size = new System.Drawing.Size(58, 20);
            this.ntxtOldRate.TabIndex = 6;
            this.ntxtOldRate.Visible = false;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(5, 123);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(36, 14);
            this.labelControl3.TabIndex = 5;
            this.labelControl3.Text = "折旧率";
            this.labelControl3.Visible = false;
            // 
            // ntxtStartValue
            // 
            this.ntxtStartValue.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ntxtStartValue.Location = new System.Drawing.Point(68, 86);
            this.ntxtStartValue.Name = "ntxtStartValue";
            this.ntxtStartValue.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ntxtStartValue.Size = new System.Drawing.Size(58, 20);
            this.ntxtStartValue.TabIndex = 4;
            this.ntxtStartValue.Visible = false;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(5, 87);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(36, 14);
            this.labelControl2.TabIndex = 3;
            this.labelControl2.Text = "初始值";
            this.labelControl2.Visible = false;
            // 
            // chkSameYear
            // 
            this.chkSameYear.Location = new System.Drawing.Point(3, 50);
            this.chkSameYear.Name = "chkSameYear";
            this.chkSameYear.Properties.Caption = "限于当年";
            this.chkSameYear.Size = new System.Drawing.Size(75, 19);
            this.chkSameYear.TabIndex = 2;
            // 
            // ntxtTermsNo
            // 
            this.ntxtTermsNo.EditValue = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.ntxtTermsNo.Location = new System.Drawing.Point(68, 17);
            this.ntxtTermsNo.Name = "ntxtTermsNo";
            this.ntxtTermsNo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ntxtTermsNo.Properties.Mask.EditMask = "f0";
            this.ntxtTermsNo.Properties.MaxValue = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.ntxtTermsNo.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ntxtTermsNo.Size = new System.Drawing.Size(58, 20);
            this.ntxtTermsNo.TabIndex = 1;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(5, 18);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(36, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "周期数";
            // 
            // btnConfirm
            // 
            this.btnConfirm.Location = new System.Drawing.Point(55, 9);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(91, 20);
            this.btnConfirm.TabIndex = 2;
            this.btnConfirm.Text = "确定";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(163, 9);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(91, 20);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            // 
            // btnOption
            // 
            this.btnOption.Location = new System.Drawing.Point(271, 9);
            this.btnOption.Name = "btnOption";
            this.btnOption.Size = new System.Drawing.Size(91, 20);
            this.btnOption.TabIndex = 4;
            this.btnOption.Text = "选项";
            // 
            // panelControl1
            // 
            this.panelControl1.Appearance.BackColor = ZalroVo.Utility.StyleHelper.BackgroudColor;
            this.panelControl1.Appearance.Options.UseBackColor = true;
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.btnOption);
            this.panelControl1.Controls.Add(this.btnConfirm);
            this.panelControl1.Controls.Add(this.btnCancel);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Location = new System.Drawing.Point(0, 198);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(417, 38);
            this.panelControl1.TabIndex = 5;
            // 
            // panelControl2
            // 
            this.panelControl2.Appearance.BackColor = ZalroVo.Utility.StyleHelper.BackgroudColor;
            this.panelControl2.Appearance.Options.UseBackColor = true;
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this.panelControl3);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl2.Location = new System.Drawing.Point(0, 0);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(417, 198);
            this.panelControl2.TabIndex = 6;
            // 
            // panelControl3
            // 
            this.panelControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl3.Controls.Add(this.radioGroupSumTypes);
            this.panelControl3.Controls.Add(this.panel1);
            this.panelControl3.Location = new System.Drawing.Point(16, 7);
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Size = new System.Drawing.Size(384, 177);
            this.panelControl3.TabIndex = 2;
            // 
            // SummaryWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(417, 236);
            this.Controls.Add(this.panelControl2);
            this.Controls.Add(this.panelControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SummaryWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Tag = "求和";
            this.Text = "求和";
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupSumTypes.Properties)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntxtOldRate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntxtStartValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSameYear.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntxtTermsNo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

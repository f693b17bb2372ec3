/*
 * Dialog that builds a MutiIndicatorCalculateFormula to sum or average several macro indicators.
 * The indicators come from OperatedSource when it is set, as in the constructor that edits an
 * existing formula; otherwise they come from OwnerControl.GetCurrSelectedIndicators. The radio
 * group picks sum (index 0) or average (index 1). Paired CheckedChanged handlers keep the two
 * empty-value check boxes as complements of each other. Confirming stores the new formula in
 * ReturnFormula and closes the window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using ZalroVo.Entity;
using ZalroVo.Model.Entity.Formula;
using ZalroVo.Model.Enum;

namespace ZalroVo.Uctrol.PopupWindow
{
    /// <summary>
    /// 多指标运算 窗口
    /// </summary>
    public class MutiIndicatorCalculateWindow : ExtendXtraFrom
    {

        /// <summary>
        /// Null means the indicators are read from the owner's current selection each time they are
        /// needed.
        /// </summary>
        List<MacroIndicator> operatedSource;
        /// <summary>
        /// 被操作源
        /// </summary>
        public List<MacroIndicator> OperatedSource
        {
            get { return operatedSource; }
            set { operatedSource = value; }
        }

        private IContainer components;
        private SimpleButton btnConfirm;
        private SimpleButton btnCancel;
        private PanelControl panelControl1;
        private RadioGroup radioGroupMutiIndicator;
        private SimpleButton btnOption;
        private PanelControl panelControl2;
        private CheckEdit chkEmptyASZero;
        private CheckEdit chkAverNoEmpty;
        private PanelControl panelControl3;
        private PanelControl panelControl4;
        /// <summary>
        /// 取消按钮
        /// </summary>
        public override SimpleButton BtnCancel
        {
            get { return btnCancel; }
        }

        /// <summary>
        /// 选项按钮
        /// </summary>
        public override SimpleButton BtnOption
        {
            get { return btnOption; }
        }
        /// <summary>
        /// 确定按钮
        /// </summary>
        public override SimpleButton BtnConfirm
        {
            get { return btnConfirm; }
        }

        public MutiIndicatorCalculateWindow()
        {
            InitializeComponent();
            BaseInit();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="owner">窗口所属控件</param>
        public MutiIndicatorCalculateWindow(MacroIndustryView owner)
            : this()
        {
            OwnerControl = owner;
            // This box is enabled only while averaging is selected; see
            // radioGroupMutiIndicator_SelectedIndexChanged.
            this.chkAverNoEmpty.Enabled = false;
        }

        /// <summary>
        /// 重命名指标
        /// </summary>
        public override void RenameIndicator()
        {
            // Example: indicators named A and B with the sum option give SuffixName "[A,B：多指标求和]";
            // any index other than 0 gives the averaging label.
            List<MacroIndicator> formulaeSource = OperatedSource == null ? OwnerControl.GetCurrSelectedIndicators() : OperatedSource;
            string[] indicatorNames = formulaeSource.Select(x => x.MacroName).ToArray();
            string createIndicatorName = String.Join(",", indicatorNames);
            SuffixName = string.Format("[{0}：{1}]", createIndicatorName, radioGroupMutiIndicator.SelectedIndex == 0 ? "多指标求和" : "多指标求均值");
        }

        /// <summary>
        /// This constructor sets no OwnerControl, so formula.OperatedSource must be non-null for
        /// RenameIndicator and btnConfirm_Click to find their indicators.
        /// </summary>
        public MutiIndicatorCalculateWindow(MutiIndicatorCalculateFormula formula)
            : this()
        {
            OperatedSource = formula.OperatedSource;
            // The cast assumes the enum values follow the radio item order, 0 for sum and 1 for
            // average. Setting the index also fires SelectedIndexChanged, which updates
            // chkAverNoEmpty.Enabled.
            this.radioGroupMutiIndicator.SelectedIndex = (int)formula.MutiIndicatorCalculateType;
            this.chkEmptyASZero.Checked = formula.IsEmptyASZero;
            // The handler fired by the previous line already sets this box when that value
            // changed; this assignment keeps the pair consistent when no event fired.
            this.chkAverNoEmpty.Checked = !formula.IsEmptyASZero;
        }

        public override void btnConfirm_Click(object sender, EventArgs e)
        {
            List<MacroIndicator> indicators = OperatedSource == null ? OwnerControl.GetCurrSelectedIndicators() : OperatedSource;
            string[] indicatorNames = indicators.Select(x => x.MacroName).ToArray();
            string createIndicatorName = String.Join(",", indicatorNames);

            MutiIndicatorCalculateFormula formula = new MutiIndicatorCalculateFormula();
            formula.FormulaExpress = string.Format("[{0}：{1}]", createIndicatorName, radioGroupMutiIndicator.SelectedIndex == 0 ? "多指标求和" : "多指标求均值");
            // The state of chkAverNoEmpty is not stored separately, because the handlers keep it
            // equal to !chkEmptyASZero.Checked.
            formula.IsEmptyASZero = chkEmptyASZero.Checked;
            formula.MutiIndicatorCalculateType = (MutiIndicatorCalculateType)radioGroupMutiIndicator.SelectedIndex;
            formula.OperatedSource = indicators;
            ReturnFormula = formula;
            this.Close();
        }

        private void radioGroupMutiIndicator_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.chkAverNoEmpty.Enabled = this.radioGroupMutiIndicator.SelectedIndex == 1;
        }

        private void chkEmptyASZero_CheckedChanged(object sender, EventArgs e)
        {
            // Each handler sets the other box to its opposite. The exchange stops because the
            // return assignment leaves the value unchanged, and CheckedChanged fires only on a
            // change.
            this.chkAverNoEmpty.Checked = !this.chkEmptyASZero.Checked;
        }

        private void chkAverNoEmpty_CheckedChanged(object sender, EventArgs e)
        {
            this.chkEmptyASZero.Checked = !this.chkAverNoEmpty.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            // Controls are disposed whether or not disposing is true; only components is guarded
            // by the flag.
            if (btnConfirm != null) { btnConfirm.Dispose(); }
            if (btnCancel != null) { btnCancel.Dispose(); }
            if (panelControl1 != null) { panelControl1.Dispose(); }
            if (radioGroupMutiIndicator != null) { radioGroupMutiIndicator.Dispose(); }
            if (btnOption != null) { btnOption.Dispose(); }
            if (panelControl2 != null) { panelControl2.Dispose(); }
            if (chkEmptyASZero != null) { chkEmptyASZero.Dispose(); }
            if (chkAverNoEmpty != null) { chkAverNoEmpty.Dispose(); }
            if (panelControl3 != null) { panelControl3.Dispose(); }
            if (panelControl4 != null) { panelControl4.Dispose(); }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 窗口控件初始化
        /// <summary>
        /// Designer layout. chkAverNoEmpty starts checked and chkEmptyASZero unchecked, which
        /// matches the complement rule. No Click handlers are attached to the buttons here; they
        /// are exposed through the BtnConfirm, BtnCancel and BtnOption overrides.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MutiIndicatorCalculateWindow));
            this.btnConfirm = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.radioGroupMutiIndicator = new DevExpress.XtraEditors.RadioGroup();
            this.btnOption = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.chkAverNoEmpty = new DevExpress.XtraEditors.CheckEdit();
            this.chkEmptyASZero = new DevExpress.XtraEditors.CheckEdit();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            this.panelControl4 = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupMutiIndicator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkAverNoEmpty.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEmptyASZero.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
            this.panelControl4.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnConfirm
            // 
            this.btnConfirm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None)));
            this.btnConfirm.Location = new System.Drawing.Point(55, 7);
            this.btnConfirm.Margin = new System.Windows.Forms.Padding(87, 3, 3, 3);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(91, 20);
            this.btnConfirm.TabIndex = 20;
            this.btnConfirm.Text = "确定";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None)));
            this.btnCancel.Location = new System.Drawing.Point(162, 7);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(91, 20);
            this.btnCancel.TabIndex = 21;
            this.btnCancel.Text = "取消";
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.radioGroupMutiIndicator);
            this.panelControl1.Location = new System.Drawing.Point(42, 37);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(137, 126);
            this.panelControl1.TabIndex = 18;
            // 
            // radioGroupMutiIndicator
            // 
            this.radioGroupMutiIndicator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radioGroupMutiIndicator.Location = new System.Drawing.Point(2, 2);
            this.radioGroupMutiIndicator.Name = "radioGroupMutiIndicator";
            this.radioGroupMutiIndicator.Properties.Appearance.BackColor = ZalroVo.Utility.StyleHelper.BackgroudColor;
            this.radioGroupMutiIndicator.Properties.Appearance.Options.UseBackColor = true;
            this.radioGroupMutiIndicator.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radioGroupMutiIndicator.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "多指标求和"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "多指标求平均值")});
            this.radioGroupMutiIndicator.Size = new System.Drawing.Size(133, 122);
            this.radioGroupMutiIndicator.TabIndex = 0;
            this.radioGroupMutiIndicator.SelectedIndexChanged += new System.EventHandler(this.radioGroupMutiIndicator_SelectedIndexChanged);
            // 
            // btnOption
            // 
            this.btnOption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None)));
            this.btnOption.Location = new System.Drawing.Point(270, 7);
            this.btnOption.Name = "btnOption";
            this.btnOption.Size = new System.Drawing.Size(91, 20);
            this.btnOption.TabIndex = 22;
            this.btnOption.Text = "选项";
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.chkAverNoEmpty);
            this.panelControl2.Controls.Add(this.chkEmptyASZero);
            this.panelControl2.Location = new System.Drawing.Point(237, 37);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(137, 126);
            this.panelControl2.TabIndex = 19;
            // 
            // chkAverNoEmpty
            // 
            this.chkAverNoEmpty.EditValue = true;
            this.chkAverNoEmpty.Location = new System.Drawing.Point(13, 84);
            this.chkAverNoEmpty.Name = "chkAverNoEmpty";
            this.chkAverNoEmpty.Properties.Caption = "除时删除空值";
            this.chkAverNoEmpty.Size = new System.Drawing.Size(105, 19);
            this.chkAverNoEmpty.TabIndex = 1;
            this.chkAverNoEmpty.CheckedChanged += new System.EventHandler(this.chkAverNoEmpty_CheckedChanged);
            // 
            // chkEmptyASZero
            // 
            this.chkEmptyASZero.Location = new System.Drawing.Point(13, 27);
            this.chkEmptyASZero.Name = "chkEmptyASZero";
            this.chkEmptyASZero.Properties.Caption = "空值做0处理";
            this.chkEmptyASZero.Size = new System.Drawing.Size(105, 19);
            this.chkEmptyASZero.TabIndex = 0;
            this.chkEmptyASZero.CheckedChanged += new System.EventHandler(this.chkEmptyASZero_CheckedChanged);
            // 
            // panelControl3
            // 
            this.panelControl3.Appearance.BackColor = ZalroVo.Utility.StyleHelper.BackgroudColor;
            this.panelControl3.Appearance.Options.UseBackColor = true;
            this.panelControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl3.Controls.Add(this.btnCancel);
            this.panelControl3.Controls.Add(this.btnConfirm);
            this.panelControl3.Controls.Add(this.btnOption);
            this.panelControl3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl3.Location = new System.Drawing.Point(0, 201);
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Size = new System.Drawing.Size(417, 35);
            this.panelControl3.TabIndex = 23;
            // 
            // panelControl4
            // 
            this.panelControl4.Appearance.BackColor = ZalroVo.Utility.StyleHelper.BackgroudColor;
            this.panelControl4.Appearance.Options.UseBackColor = true;
            this.panelControl4.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl4.Controls.Add(this.panelControl2);
            this.panelControl4.Controls.Add(this.panelControl1);
            this.panelControl4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl4.Location = new System.Drawing.Point(0, 0);
            this.panelControl4.Name = "panelControl4";
            this.panelControl4.Size = new System.Drawing.Size(417, 201);
            this.panelControl4.TabIndex = 24;
            // 
            // MutiIndicatorCalculateWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(417, 236);
            this.Controls.Add(this.panelControl4);
            this.Controls.Add(this.panelControl3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MutiIndicatorCalculateWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "多指标计算";
            this.Text = "多指标计算";
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupMutiIndicator.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkAverNoEmpty.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEmptyASZero.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
            this.panelControl4.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}

namespace LordeRex.ParameterForm
{
    partial class ReportDateParaFrm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.emPanelControl1 = new System.Windows.Forms.Panel();
            this.pnlRight = new System.Windows.Forms.Panel();
            this.chMulti = new System.Windows.Forms.CheckBox();
            this.pnlCompoundOption = new System.Windows.Forms.Panel();
            this.comboBoxYearEnd = new DevExpress.XtraEditors.ComboBoxEdit();
            this.emLabelControl3 = new WellaNia.XtraEditors.EMLabelControl();
            this.comboBoxYearBegin = new DevExpress.XtraEditors.ComboBoxEdit();
            this.emLabelControl2 = new WellaNia.XtraEditors.EMLabelControl();
            this.cbSeason4 = new System.Windows.Forms.CheckBox();
            this.cbSeason3 = new System.Windows.Forms.CheckBox();
            this.cbSeason2 = new System.Windows.Forms.CheckBox();
            this.cbSeason1 = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.emPanelControl2 = new System.Windows.Forms.Panel();
            this.pnlYear1 = new System.Windows.Forms.Panel();
            this.comboBoxYear1Unit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxYear1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.emLabelControl1 = new WellaNia.XtraEditors.EMLabelControl();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton9 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton8 = new System.Windows.Forms.RadioButton();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.radioButton7 = new System.Windows.Forms.RadioButton();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.radioButton6 = new System.Windows.Forms.RadioButton();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.emPanelControl1.SuspendLayout();
            this.pnlRight.SuspendLayout();
            this.pnlCompoundOption.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxYearEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxYearBegin.Properties)).BeginInit();
            this.emPanelControl2.SuspendLayout();
            this.pnlYear1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxYear1Unit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxYear1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // emPanelControl1
            // 
            this.emPanelControl1.Controls.Add(this.pnlRight);
            this.emPanelControl1.Controls.Add(this.emPanelControl2);
            this.emPanelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emPanelControl1.Location = new System.Drawing.Point(0, 0);
            this.emPanelControl1.Name = "emPanelControl1";
            this.emPanelControl1.Size = new System.Drawing.Size(441, 234);
            this.emPanelControl1.TabIndex = 0;
            // 
            // pnlRight
            // 
            this.pnlRight.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlRight.Controls.Add(this.chMulti);
            this.pnlRight.Controls.Add(this.pnlCompoundOption);
            this.pnlRight.Location = new System.Drawing.Point(5, 158);
            this.pnlRight.Name = "pnlRight";
            this.pnlRight.Padding = new System.Windows.Forms.Padding(6);
            this.pnlRight.Size = new System.Drawing.Size(432, 73);
            this.pnlRight.TabIndex = 1;
            // 
            // chMulti
            // 
            this.chMulti.AutoSize = true;
            this.chMulti.Location = new System.Drawing.Point(9, 29);
            this.chMulti.Name = "chMulti";
            this.chMulti.Size = new System.Drawing.Size(96, 16);
            this.chMulti.TabIndex = 17;
            this.chMulti.Text = "使用多报告期";
            this.chMulti.UseVisualStyleBackColor = true;
            this.chMulti.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // pnlCompoundOption
            // 
            this.pnlCompoundOption.Controls.Add(this.comboBoxYearEnd);
            this.pnlCompoundOption.Controls.Add(this.emLabelControl3);
            this.pnlCompoundOption.Controls.Add(this.comboBoxYearBegin);
            this.pnlCompoundOption.Controls.Add(this.emLabelControl2);
            this.pnlCompoundOption.Controls.Add(this.cbSeason4);
            this.pnlCompoundOption.Controls.Add(this.cbSeason3);
            this.pnlCompoundOption.Controls.Add(this.cbSeason2);
            this.pnlCompoundOption.Controls.Add(this.cbSeason1);
            this.pnlCompoundOption.Controls.Add(this.label1);
            this.pnlCompoundOption.Enabled = false;
            this.pnlCompoundOption.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.pnlCompoundOption.ForeColor = System.Drawing.SystemColors.GrayText;
            this.pnlCompoundOption.Location = new System.Drawing.Point(119, 7);
            this.pnlCompoundOption.Name = "pnlCompoundOption";
            this.pnlCompoundOption.Size = new System.Drawing.Size(304, 61);
            this.pnlCompoundOption.TabIndex = 16;
            // 
            // comboBoxYearEnd
            // 
            this.comboBoxYearEnd.Location = new System.Drawing.Point(196, 3);
            this.comboBoxYearEnd.Name = "comboBoxYearEnd";
            this.comboBoxYearEnd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxYearEnd.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboBoxYearEnd.Size = new System.Drawing.Size(98, 21);
            this.comboBoxYearEnd.TabIndex = 21;
            this.comboBoxYearEnd.SelectedIndexChanged += new System.EventHandler(this.comboBoxYearEnd_SelectedIndexChanged);
            this.comboBoxYearEnd.Validating += new System.ComponentModel.CancelEventHandler(this.comboBoxYear1_Validating);
            // 
            // emLabelControl3
            // 
            this.emLabelControl3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.emLabelControl3.Appearance.ForeColor = System.Drawing.SystemColors.GrayText;
            this.emLabelControl3.EMName = null;
            this.emLabelControl3.Location = new System.Drawing.Point(3, 35);
            this.emLabelControl3.Name = "emLabelControl3";
            this.emLabelControl3.Size = new System.Drawing.Size(36, 14);
            this.emLabelControl3.TabIndex = 0;
            this.emLabelControl3.Text = "报告期";
            // 
            // comboBoxYearBegin
            // 
            this.comboBoxYearBegin.Location = new System.Drawing.Point(61, 3);
            this.comboBoxYearBegin.Name = "comboBoxYearBegin";
            this.comboBoxYearBegin.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxYearBegin.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboBoxYearBegin.Size = new System.Drawing.Size(96, 21);
            this.comboBoxYearBegin.TabIndex = 20;
            this.comboBoxYearBegin.SelectedIndexChanged += new System.EventHandler(this.comboBoxYearBegin_SelectedIndexChanged);
            this.comboBoxYearBegin.Validating += new System.ComponentModel.CancelEventHandler(this.comboBoxYear1_Validating);
            // 
            // emLabelControl2
            // 
            this.emLabelControl2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.emLabelControl2.Appearance.ForeColor = System.Drawing.SystemColors.GrayText;
            this.emLabelControl2.EMName = null;
            this.emLabelControl2.Location = new System.Drawing.Point(3, 6);
            this.emLabelControl2.Name = "emLabelControl2";
            this.emLabelControl2.Size = new System.Drawing.Size(48, 14);
            this.emLabelControl2.TabIndex = 0;
            this.emLabelControl2.Text = "时间范围";
            // 
            // cbSeason4
            // 
            this.cbSeason4.AutoSize = true;
            this.cbSeason4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cbSeason4.Location = new System.Drawing.Point(239, 34);
            this.cbSeason4.Name = "cbSeason4";
            this.cbSeason4.Size = new System.Drawing.Size(48, 16);
            this.cbSeason4.TabIndex = 19;
            this.cbSeason4.Tag = "";
            this.cbSeason4.Text = "年度";
            this.cbSeason4.UseVisualStyleBackColor = true;
            this.cbSeason4.CheckedChanged += new System.EventHandler(this.cbSeason4_CheckedChanged);
            // 
            // cbSeason3
            // 
            this.cbSeason3.AutoSize = true;
            this.cbSeason3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cbSeason3.Location = new System.Drawing.Point(182, 34);
            this.cbSeason3.Name = "cbSeason3";
            this.cbSeason3.Size = new System.Drawing.Size(48, 16);
            this.cbSeason3.TabIndex = 18;
            this.cbSeason3.Tag = "";
            this.cbSeason3.Text = "三季";
            this.cbSeason3.UseVisualStyleBackColor = true;
            this.cbSeason3.CheckedChanged += new System.EventHandler(this.cbSeason3_CheckedChanged);
            // 
            // cbSeason2
            // 
            this.cbSeason2.AutoSize = true;
            this.cbSeason2.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cbSeason2.Location = new System.Drawing.Point(119, 34);
            this.cbSeason2.Name = "cbSeason2";
            this.cbSeason2.Size = new System.Drawing.Size(48, 16);
            this.cbSeason2.TabIndex = 17;
            this.cbSeason2.Tag = "";
            this.cbSeason2.Text = "中报";
            this.cbSeason2.UseVisualStyleBackColor = true;
            this.cbSeason2.CheckedChanged += new System.EventHandler(this.cbSeason2_CheckedChanged);
            // 
            // cbSeason1
            // 
            this.cbSeason1.AutoSize = true;
            this.cbSeason1.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cbSeason1.Location = new System.Drawing.Point(61, 34);
            this.cbSeason1.Name = "cbSeason1";
            this.cbSeason1.Size = new System.Drawing.Size(48, 16);
            this.cbSeason1.TabIndex = 16;
            this.cbSeason1.Tag = "";
            this.cbSeason1.Text = "一季";
            this.cbSeason1.UseVisualStyleBackColor = true;
            this.cbSeason1.CheckedChanged += new System.EventHandler(this.cbSeason1_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.SystemColors.GrayText;
            this.label1.Location = new System.Drawing.Point(161, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 15;
            this.label1.Text = "年至";
            // 
            // emPanelControl2
            // 
            this.emPanelControl2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.emPanelControl2.Controls.Add(this.pnlYear1);
            this.emPanelControl2.Controls.Add(this.emLabelControl1);
            this.emPanelControl2.Controls.Add(this.radioButton1);
            this.emPanelControl2.Controls.Add(this.radioButton2);
            this.emPanelControl2.Controls.Add(this.radioButton9);
            this.emPanelControl2.Controls.Add(this.radioButton3);
            this.emPanelControl2.Controls.Add(this.radioButton8);
            this.emPanelControl2.Controls.Add(this.radioButton4);
            this.emPanelControl2.Controls.Add(this.radioButton7);
            this.emPanelControl2.Controls.Add(this.radioButton5);
            this.emPanelControl2.Controls.Add(this.radioButton6);
            this.emPanelControl2.Location = new System.Drawing.Point(5, 3);
            this.emPanelControl2.Name = "emPanelControl2";
            this.emPanelControl2.Size = new System.Drawing.Size(432, 149);
            this.emPanelControl2.TabIndex = 0;
            // 
            // pnlYear1
            // 
            this.pnlYear1.AutoSize = true;
            this.pnlYear1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlYear1.Controls.Add(this.comboBoxYear1Unit);
            this.pnlYear1.Controls.Add(this.comboBoxYear1);
            this.pnlYear1.Location = new System.Drawing.Point(135, 110);
            this.pnlYear1.Name = "pnlYear1";
            this.pnlYear1.Size = new System.Drawing.Size(211, 27);
            this.pnlYear1.TabIndex = 17;
            // 
            // comboBoxYear1Unit
            // 
            this.comboBoxYear1Unit.Location = new System.Drawing.Point(129, 3);
            this.comboBoxYear1Unit.Name = "comboBoxYear1Unit";
            this.comboBoxYear1Unit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxYear1Unit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboBoxYear1Unit.Size = new System.Drawing.Size(79, 21);
            this.comboBoxYear1Unit.TabIndex = 12;
            this.comboBoxYear1Unit.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear1_SelectedIndexChanged);
            this.comboBoxYear1Unit.Click += new System.EventHandler(this.comboBoxYear1Unit_Click);
            this.comboBoxYear1Unit.MouseEnter += new System.EventHandler(this.comboBoxYear1Unit_MouseEnter);
            // 
            // comboBoxYear1
            // 
            this.comboBoxYear1.Location = new System.Drawing.Point(4, 3);
            this.comboBoxYear1.Name = "comboBoxYear1";
            this.comboBoxYear1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxYear1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboBoxYear1.Size = new System.Drawing.Size(120, 21);
            this.comboBoxYear1.TabIndex = 11;
            this.comboBoxYear1.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear1_SelectedIndexChanged);
            this.comboBoxYear1.Click += new System.EventHandler(this.comboBoxYear1_Click);
            this.comboBoxYear1.MouseEnter += new System.EventHandler(this.comboBoxYear1_MouseEnter);
            this.comboBoxYear1.Validating += new System.ComponentModel.CancelEventHandler(this.comboBoxYear1_Validating);
            // 
            // emLabelControl1
            // 
            this.emLabelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.emLabelControl1.EMName = null;
            this.emLabelControl1.Location = new System.Drawing.Point(43, 66);
            this.emLabelControl1.Name = "emLabelControl1";
            this.emLabelControl1.Size = new System.Drawing.Size(36, 14);
            this.emLabelControl1.TabIndex = 0;
            this.emLabelControl1.Text = "报告期";
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(119, 13);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(71, 16);
            this.radioButton1.TabIndex = 1;
            this.radioButton1.TabStop = true;
            this.radioButton1.Tag = "GetLastYear";
            this.radioButton1.Text = "去年年报";
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.Click += new System.EventHandler(this.radioButton_Click);
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(271, 13);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(113, 16);
            this.radioButton2.TabIndex = 1;
            this.radioButton2.TabStop = true;
            this.radioButton2.Tag = "GetLatestPhase";
            this.radioButton2.Text = "最新一期（MRQ）";
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.Click += new System.EventHandler(this.radioButton_Click);
            // 
            // radioButton9
            // 
            this.radioButton9.AutoSize = true;
            this.radioButton9.Location = new System.Drawing.Point(119, 116);
            this.radioButton9.Name = "radioButton9";
            this.radioButton9.Size = new System.Drawing.Size(14, 13);
            this.radioButton9.TabIndex = 9;
            this.radioButton9.TabStop = true;
            this.radioButton9.UseVisualStyleBackColor = true;
            this.radioButton9.Click += new System.EventHandler(this.radioButton_Click);
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Location = new System.Drawing.Point(119, 39);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(71, 16);
            this.radioButton3.TabIndex = 2;
            this.radioButton3.TabStop = true;
            this.radioButton3.Tag = "GetThisYearFirstQuarter";
            this.radioButton3.Text = "今年一季";
            this.radioButton3.UseVisualStyleBackColor = true;
            this.radioButton3.Click += new System.EventHandler(this.radioButton_Click);
            // 
            // radioButton8
            // 
            this.radioButton8.AutoSize = true;
            this.radioButton8.Location = new System.Drawing.Point(271, 86);
            this.radioButton8.Name = "radioButton8";
            this.radioButton8.Size = new System.Drawing.Size(71, 16);
            this.radioButton8.TabIndex = 7;
            this.radioButton8.TabStop = true;
            this.radioButton8.Tag = "GetLastYearThirdQuarter";
            this.radioButton8.Text = "去年三季";
            this.radioButton8.UseVisualStyleBackColor = true;
            this.radioButton8.Click += new System.EventHandler(this.radioButton_Click);
            // 
            // radioButton4
            // 
            this.radioButton4.AutoSize = true;
            this.radioButton4.Location = new System.Drawing.Point(271, 39);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new System.Drawing.Size(71, 16);
            this.radioButton4.TabIndex = 3;
            this.radioButton4.TabStop = true;
            this.radioButton4.Tag = "GetLastYearFirstQuarter";
            this.radioButton4.Text = "去年一季";
            this.radioButton4.UseVisualStyleBackColor = true;
            this.radioButton4.Click += new System.EventHandler(this.radioButton_Click);
            // 
            // radioButton7
            // 
            this.radioButton7.AutoSize = true;
            this.radioButton7.Location = new System.Drawing.Point(119, 86);
            this.radioButton7.Name = "radioButton7";
            this.radioButton7.Size = new System.Drawing.Size(71, 16);
            this.radioButton7.TabIndex = 6;
            this.radioButton7.TabStop = true;
            this.radioButton7.Tag = "GetThisYearThirdQuarter";
            this.radioButton7.Text = "今年三季";
            this.radioButton7.UseVisualStyleBackColor = true;
            this.radioButton7.Click += new System.EventHandler(this.radioButton_Click);
            // 
            // radioButton5
            // 
            this.radioButton5.AutoSize = true;
            this.radioButton5.Location = new System.Drawing.Point(119, 64);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Size = new System.Drawing.Size(71, 16);
            this.radioButton5.TabIndex = 4;
            this.radioButton5.TabStop = true;
            this.radioButton5.Tag = "GetThisYearSecondQuarter";
            this.radioButton5.Text = "今年中报";
            this.radioButton5.UseVisualStyleBackColor = true;
            this.radioButton5.Click += new System.EventHandler(this.radioButton_Click);
            // 
            // radioButton6
            // 
            this.radioButton6.AutoSize = true;
            this.radioButton6.Location = new System.Drawing.Point(271, 64);
            this.radioButton6.Name = "radioButton6";
            this.radioButton6.Size = new System.Drawing.Size(71, 16);
            this.radioButton6.TabIndex = 5;
            this.radioButton6.TabStop = true;
            this.radioButton6.Tag = "GetLastYearSecondQuarter";
            this.radioButton6.Text = "去年中报";
            this.radioButton6.UseVisualStyleBackColor = true;
            this.radioButton6.Click += new System.EventHandler(this.radioButton_Click);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // ReportDateParaFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.emPanelControl1);
            this.DoubleBuffered = true;
            this.Name = "ReportDateParaFrm";
            this.Size = new System.Drawing.Size(441, 234);
            this.Load += new System.EventHandler(this.ReportDateParaFrm_Load);
            this.emPanelControl1.ResumeLayout(false);
            this.pnlRight.ResumeLayout(false);
            this.pnlRight.PerformLayout();
            this.pnlCompoundOption.ResumeLayout(false);
            this.pnlCompoundOption.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxYearEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxYearBegin.Properties)).EndInit();
            this.emPanelControl2.ResumeLayout(false);
            this.emPanelControl2.PerformLayout();
            this.pnlYear1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxYear1Unit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxYear1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel emPanelControl1;
        private System.Windows.Forms.Panel emPanelControl2;
        private WellaNia.XtraEditors.EMLabelControl emLabelControl1;
        private System.Windows.Forms.Panel pnlRight;
        private System.Windows.Forms.Panel pnlYear1;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxYear1Unit;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxYear1;
        private System.Windows.Forms.Panel pnlCompoundOption;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxYearEnd;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxYearBegin;
        private System.Windows.Forms.CheckBox cbSeason4;
        private System.Windows.Forms.CheckBox cbSeason3;
        private System.Windows.Forms.CheckBox cbSeason2;
        private System.Windows.Forms.CheckBox cbSeason1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton radioButton9;
        private System.Windows.Forms.RadioButton radioButton8;
        private System.Windows.Forms.RadioButton radioButton7;
        private System.Windows.Forms.RadioButton radioButton6;
        private System.Windows.Forms.RadioButton radioButton5;
        private System.Windows.Forms.RadioButton radioButton4;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.CheckBox chMulti;
        private WellaNia.XtraEditors.EMLabelControl emLabelControl3;
        private WellaNia.XtraEditors.EMLabelControl emLabelControl2;
    }
}

namespace LordeRex.ParameterForm.Office
{
    partial class OfficeReportDateParaFrm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.emPanelControl1 = new System.Windows.Forms.Panel();
            this.pnlRight = new System.Windows.Forms.Panel();
            this.btnSelect = new DevExpress.XtraEditors.SimpleButton();
            this.txtReportDate = new System.Windows.Forms.TextBox();
            this.rbnTextboxValue = new System.Windows.Forms.RadioButton();
            this.pnlYear1 = new System.Windows.Forms.Panel();
            this.comboBoxYear1Unit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxYear1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.radioButton9 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.emPanelControl2 = new System.Windows.Forms.Panel();
            this.emLabelControl1 = new WellaNia.XtraEditors.EMLabelControl();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.emPanelControl1.SuspendLayout();
            this.pnlRight.SuspendLayout();
            this.pnlYear1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxYear1Unit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxYear1.Properties)).BeginInit();
            this.emPanelControl2.SuspendLayout();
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
            this.emPanelControl1.Size = new System.Drawing.Size(270, 99);
            this.emPanelControl1.TabIndex = 0;
            // 
            // pnlRight
            // 
            this.pnlRight.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.pnlRight.Controls.Add(this.btnSelect);
            this.pnlRight.Controls.Add(this.txtReportDate);
            this.pnlRight.Controls.Add(this.rbnTextboxValue);
            this.pnlRight.Controls.Add(this.pnlYear1);
            this.pnlRight.Controls.Add(this.radioButton9);
            this.pnlRight.Controls.Add(this.radioButton2);
            this.pnlRight.Controls.Add(this.radioButton1);
            this.pnlRight.Location = new System.Drawing.Point(81, 3);
            this.pnlRight.Name = "pnlRight";
            this.pnlRight.Padding = new System.Windows.Forms.Padding(6);
            this.pnlRight.Size = new System.Drawing.Size(184, 93);
            this.pnlRight.TabIndex = 1;
            // 
            // btnSelect
            // 
            this.btnSelect.Image = global::LordeRex.Properties.Resources.RangeSelect;
            this.btnSelect.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnSelect.Location = new System.Drawing.Point(133, 67);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(21, 16);
            this.btnSelect.TabIndex = 26;
            this.btnSelect.Visible = false;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // txtReportDate
            // 
            this.txtReportDate.Location = new System.Drawing.Point(29, 65);
            this.txtReportDate.Name = "txtReportDate";
            this.txtReportDate.Size = new System.Drawing.Size(97, 21);
            this.txtReportDate.TabIndex = 24;
            this.txtReportDate.TextChanged += new System.EventHandler(this.txtReportDate_TextChanged);
            // 
            // rbnTextboxValue
            // 
            this.rbnTextboxValue.AutoSize = true;
            this.rbnTextboxValue.Location = new System.Drawing.Point(9, 68);
            this.rbnTextboxValue.Name = "rbnTextboxValue";
            this.rbnTextboxValue.Size = new System.Drawing.Size(14, 13);
            this.rbnTextboxValue.TabIndex = 23;
            this.rbnTextboxValue.TabStop = true;
            this.rbnTextboxValue.UseVisualStyleBackColor = true;
            this.rbnTextboxValue.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // pnlYear1
            // 
            this.pnlYear1.AutoSize = true;
            this.pnlYear1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlYear1.Controls.Add(this.comboBoxYear1Unit);
            this.pnlYear1.Controls.Add(this.comboBoxYear1);
            this.pnlYear1.Location = new System.Drawing.Point(29, 31);
            this.pnlYear1.Name = "pnlYear1";
            this.pnlYear1.Size = new System.Drawing.Size(138, 27);
            this.pnlYear1.TabIndex = 17;
            // 
            // comboBoxYear1Unit
            // 
            this.comboBoxYear1Unit.Location = new System.Drawing.Point(80, 3);
            this.comboBoxYear1Unit.Name = "comboBoxYear1Unit";
            this.comboBoxYear1Unit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxYear1Unit.Size = new System.Drawing.Size(55, 21);
            this.comboBoxYear1Unit.TabIndex = 12;
            this.comboBoxYear1Unit.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear1_SelectedIndexChanged);
            // 
            // comboBoxYear1
            // 
            this.comboBoxYear1.Location = new System.Drawing.Point(4, 3);
            this.comboBoxYear1.Name = "comboBoxYear1";
            this.comboBoxYear1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxYear1.Size = new System.Drawing.Size(70, 21);
            this.comboBoxYear1.TabIndex = 11;
            this.comboBoxYear1.Validating += new System.ComponentModel.CancelEventHandler(this.comboBoxYear1_Validating);
            this.comboBoxYear1.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear1_SelectedIndexChanged);
            // 
            // radioButton9
            // 
            this.radioButton9.AutoSize = true;
            this.radioButton9.Location = new System.Drawing.Point(9, 36);
            this.radioButton9.Name = "radioButton9";
            this.radioButton9.Size = new System.Drawing.Size(14, 13);
            this.radioButton9.TabIndex = 9;
            this.radioButton9.TabStop = true;
            this.radioButton9.UseVisualStyleBackColor = true;
            this.radioButton9.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(83, 9);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(71, 16);
            this.radioButton2.TabIndex = 1;
            this.radioButton2.TabStop = true;
            this.radioButton2.Tag = "GetLatestPhase";
            this.radioButton2.Text = "最新一期";
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(9, 9);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(71, 16);
            this.radioButton1.TabIndex = 1;
            this.radioButton1.TabStop = true;
            this.radioButton1.Tag = "GetLastYear";
            this.radioButton1.Text = "去年年报";
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // emPanelControl2
            // 
            this.emPanelControl2.Controls.Add(this.emLabelControl1);
            this.emPanelControl2.Location = new System.Drawing.Point(5, 3);
            this.emPanelControl2.Name = "emPanelControl2";
            this.emPanelControl2.Size = new System.Drawing.Size(70, 93);
            this.emPanelControl2.TabIndex = 0;
            // 
            // emLabelControl1
            // 
            this.emLabelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.emLabelControl1.EMName = null;
            this.emLabelControl1.Location = new System.Drawing.Point(6, 43);
            this.emLabelControl1.Name = "emLabelControl1";
            this.emLabelControl1.Size = new System.Drawing.Size(36, 14);
            this.emLabelControl1.TabIndex = 0;
            this.emLabelControl1.Text = "报告期";
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // OfficeReportDateParaFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.emPanelControl1);
            this.DoubleBuffered = true;
            this.Name = "OfficeReportDateParaFrm";
            this.Size = new System.Drawing.Size(270, 99);
            this.Load += new System.EventHandler(this.ReportDateParaFrm_Load);
            this.emPanelControl1.ResumeLayout(false);
            this.pnlRight.ResumeLayout(false);
            this.pnlRight.PerformLayout();
            this.pnlYear1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxYear1Unit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxYear1.Properties)).EndInit();
            this.emPanelControl2.ResumeLayout(false);
            this.emPanelControl2.PerformLayout();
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
        private System.Windows.Forms.RadioButton radioButton9;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.TextBox txtReportDate;
        private System.Windows.Forms.RadioButton rbnTextboxValue;
        private DevExpress.XtraEditors.SimpleButton btnSelect;
    }
}

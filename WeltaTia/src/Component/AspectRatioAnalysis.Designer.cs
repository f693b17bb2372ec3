namespace WeltaTia.Component
{
    partial class AspectRatioAnalysis
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.emCheckEdit_YearIncrease = new DevExpress.XtraEditors.CheckEdit();
            this.emCheckEdit_YearIncreaseRatio = new DevExpress.XtraEditors.CheckEdit();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.emCheckEdit_ChainIncrease = new DevExpress.XtraEditors.CheckEdit();
            this.emCheckEdit_ChainIncreaseRatio = new DevExpress.XtraEditors.CheckEdit();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.emCheckEdit_FixedBaseIncrease = new DevExpress.XtraEditors.CheckEdit();
            this.emCheckEdit_FixedBaseIncreaseRatio = new DevExpress.XtraEditors.CheckEdit();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.emSpinEdit_FixedYear = new DevExpress.XtraEditors.SpinEdit();
            this.emComboBoxEdit_StatementsPeriod = new DevExpress.XtraEditors.ComboBoxEdit();
            this.emLabelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.emPanelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.emCheckEdit_Sum = new DevExpress.XtraEditors.CheckEdit();
            this.emCheckEdit_Average = new DevExpress.XtraEditors.CheckEdit();

            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.emCheckEdit_YearIncrease.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emCheckEdit_YearIncreaseRatio.Properties)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.emCheckEdit_ChainIncrease.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emCheckEdit_ChainIncreaseRatio.Properties)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.emCheckEdit_FixedBaseIncrease.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emCheckEdit_FixedBaseIncreaseRatio.Properties)).BeginInit();
            this.tableLayoutPanel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.emSpinEdit_FixedYear.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emComboBoxEdit_StatementsPeriod.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emPanelControl1)).BeginInit();
            this.emPanelControl1.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.emCheckEdit_Sum.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emCheckEdit_Average.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.groupBox3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.emPanelControl1, 0, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25.10343F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25.10343F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 34.32943F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 15.46371F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(215, 286);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tableLayoutPanel2);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(1, 1);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(1);
            this.groupBox1.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox1.Size = new System.Drawing.Size(213, 69);
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "同比分析";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 146F));
            this.tableLayoutPanel2.Controls.Add(this.emCheckEdit_YearIncrease, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.emCheckEdit_YearIncreaseRatio, 1, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(2, 17);
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(209, 50);
            // 
            // emCheckEdit_YearIncrease
            // 
            this.emCheckEdit_YearIncrease.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.emCheckEdit_YearIncrease.Location = new System.Drawing.Point(3, 15);
            this.emCheckEdit_YearIncrease.Properties.Caption = "增长";
            this.emCheckEdit_YearIncrease.Size = new System.Drawing.Size(54, 19);
            // 
            // emCheckEdit_YearIncreaseRatio
            // 
            this.emCheckEdit_YearIncreaseRatio.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.emCheckEdit_YearIncreaseRatio.Location = new System.Drawing.Point(63, 15);
            this.emCheckEdit_YearIncreaseRatio.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.emCheckEdit_YearIncreaseRatio.Properties.Caption = "增长率";
            this.emCheckEdit_YearIncreaseRatio.Size = new System.Drawing.Size(75, 19);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tableLayoutPanel3);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(1, 72);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(1);
            this.groupBox2.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox2.Size = new System.Drawing.Size(213, 69);
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "环比分析";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 146F));
            this.tableLayoutPanel3.Controls.Add(this.emCheckEdit_ChainIncrease, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.emCheckEdit_ChainIncreaseRatio, 1, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(2, 17);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(209, 50);
            // 
            // emCheckEdit_ChainIncrease
            // 
            this.emCheckEdit_ChainIncrease.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.emCheckEdit_ChainIncrease.Location = new System.Drawing.Point(3, 15);
            this.emCheckEdit_ChainIncrease.Properties.Caption = "增长";
            this.emCheckEdit_ChainIncrease.Size = new System.Drawing.Size(57, 19);
            // 
            // emCheckEdit_ChainIncreaseRatio
            // 
            this.emCheckEdit_ChainIncreaseRatio.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.emCheckEdit_ChainIncreaseRatio.Location = new System.Drawing.Point(63, 15);
            this.emCheckEdit_ChainIncreaseRatio.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.emCheckEdit_ChainIncreaseRatio.Properties.Caption = "增长率";
            this.emCheckEdit_ChainIncreaseRatio.Size = new System.Drawing.Size(64, 19);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.tableLayoutPanel4);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(1, 143);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(1);
            this.groupBox3.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox3.Size = new System.Drawing.Size(213, 96);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "定基比分析";
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 146F));
            this.tableLayoutPanel4.Controls.Add(this.emCheckEdit_FixedBaseIncrease, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.emCheckEdit_FixedBaseIncreaseRatio, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.tableLayoutPanel6, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.emLabelControl1, 0, 1);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(2, 17);
            this.tableLayoutPanel4.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel4.RowCount = 2;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 42.85714F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 57.14286F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(209, 77);
            // 
            // emCheckEdit_FixedBaseIncrease
            // 
            this.emCheckEdit_FixedBaseIncrease.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.emCheckEdit_FixedBaseIncrease.Location = new System.Drawing.Point(3, 7);
            this.emCheckEdit_FixedBaseIncrease.Properties.Caption = "增长";
            this.emCheckEdit_FixedBaseIncrease.Size = new System.Drawing.Size(57, 19);
            // 
            // emCheckEdit_FixedBaseIncreaseRatio
            // 
            this.emCheckEdit_FixedBaseIncreaseRatio.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.emCheckEdit_FixedBaseIncreaseRatio.Location = new System.Drawing.Point(63, 7);
            this.emCheckEdit_FixedBaseIncreaseRatio.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.emCheckEdit_FixedBaseIncreaseRatio.Properties.Caption = "增长率";
            this.emCheckEdit_FixedBaseIncreaseRatio.Size = new System.Drawing.Size(75, 19);
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.ColumnCount = 2;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 55F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 91F));
            this.tableLayoutPanel6.Controls.Add(this.emSpinEdit_FixedYear, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.emComboBoxEdit_StatementsPeriod, 1, 0);
            this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel6.Location = new System.Drawing.Point(66, 36);
            this.tableLayoutPanel6.RowCount = 1;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel6.Size = new System.Drawing.Size(140, 38);
            // 
            // emSpinEdit_FixedYear
            // 
            this.emSpinEdit_FixedYear.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.emSpinEdit_FixedYear.EditValue = new decimal(new int[] {
            2010,
            0,
            0,
            0});
            this.emSpinEdit_FixedYear.Location = new System.Drawing.Point(3, 4);
            this.emSpinEdit_FixedYear.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.emSpinEdit_FixedYear.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.emSpinEdit_FixedYear.Properties.IsFloatValue = false;
            this.emSpinEdit_FixedYear.Properties.Mask.EditMask = "(19|20)[0-9]{2}";
            this.emSpinEdit_FixedYear.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.emSpinEdit_FixedYear.Properties.Mask.ShowPlaceHolders = false;
            this.emSpinEdit_FixedYear.Properties.MaxValue = new decimal(new int[] {
            2050,
            0,
            0,
            0});
            this.emSpinEdit_FixedYear.Properties.MinValue = new decimal(new int[] {
            1988,
            0,
            0,
            0});
            this.emSpinEdit_FixedYear.Size = new System.Drawing.Size(49, 21);
            // 
            // emComboBoxEdit_StatementsPeriod
            // 
            this.emComboBoxEdit_StatementsPeriod.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.emComboBoxEdit_StatementsPeriod.EditValue = "1231(年报)";
            this.emComboBoxEdit_StatementsPeriod.Location = new System.Drawing.Point(58, 4);
            this.emComboBoxEdit_StatementsPeriod.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.emComboBoxEdit_StatementsPeriod.Properties.Items.AddRange(new object[] {
            "1231(年报)",
            "0930(三季)",
            "0630(中报)",
            "0331(一季)"});
            this.emComboBoxEdit_StatementsPeriod.Size = new System.Drawing.Size(85, 21);
            // 
            // emLabelControl1
            // 
            this.emLabelControl1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.emLabelControl1.Location = new System.Drawing.Point(6, 48);
            this.emLabelControl1.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this.emLabelControl1.Size = new System.Drawing.Size(48, 14);
            this.emLabelControl1.Text = "分析基期";
            // 
            // emPanelControl1
            // 
            this.emPanelControl1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.emPanelControl1.Appearance.Options.UseBackColor = true;
            this.emPanelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.emPanelControl1.Controls.Add(this.tableLayoutPanel5);
            this.emPanelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emPanelControl1.Location = new System.Drawing.Point(1, 241);
            this.emPanelControl1.Margin = new System.Windows.Forms.Padding(1);
            this.emPanelControl1.Padding = new System.Windows.Forms.Padding(2);
            this.emPanelControl1.Size = new System.Drawing.Size(213, 44);
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 2;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 146F));
            this.tableLayoutPanel5.Controls.Add(this.emCheckEdit_Sum, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.emCheckEdit_Average, 0, 0);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel5.Location = new System.Drawing.Point(2, 2);
            this.tableLayoutPanel5.RowCount = 1;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(209, 40);
            // 
            // emCheckEdit_Sum
            // 
            this.emCheckEdit_Sum.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.emCheckEdit_Sum.Location = new System.Drawing.Point(66, 10);
            this.emCheckEdit_Sum.Properties.Caption = "求和";
            this.emCheckEdit_Sum.Size = new System.Drawing.Size(75, 19);
            // 
            // emCheckEdit_Average
            // 
            this.emCheckEdit_Average.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.emCheckEdit_Average.Location = new System.Drawing.Point(3, 10);
            this.emCheckEdit_Average.Properties.Caption = "平均值";
            this.emCheckEdit_Average.Size = new System.Drawing.Size(57, 19);

           
            // AspectRatioAnalysis
            // 
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Size = new System.Drawing.Size(215, 286);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.emCheckEdit_YearIncrease.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emCheckEdit_YearIncreaseRatio.Properties)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.emCheckEdit_ChainIncrease.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emCheckEdit_ChainIncreaseRatio.Properties)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.emCheckEdit_FixedBaseIncrease.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emCheckEdit_FixedBaseIncreaseRatio.Properties)).EndInit();
            this.tableLayoutPanel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.emSpinEdit_FixedYear.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emComboBoxEdit_StatementsPeriod.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emPanelControl1)).EndInit();
            this.emPanelControl1.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.emCheckEdit_Sum.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emCheckEdit_Average.Properties)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
        #region 对象定义
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3; 
        #endregion

        private DevExpress.XtraEditors.PanelControl emPanelControl1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private DevExpress.XtraEditors.CheckEdit emCheckEdit_YearIncrease;
        private DevExpress.XtraEditors.CheckEdit emCheckEdit_YearIncreaseRatio;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private DevExpress.XtraEditors.CheckEdit emCheckEdit_ChainIncrease;
        private DevExpress.XtraEditors.CheckEdit emCheckEdit_ChainIncreaseRatio;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private DevExpress.XtraEditors.CheckEdit emCheckEdit_FixedBaseIncrease;
        private DevExpress.XtraEditors.CheckEdit emCheckEdit_FixedBaseIncreaseRatio;
        private DevExpress.XtraEditors.LabelControl emLabelControl1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private DevExpress.XtraEditors.SpinEdit emSpinEdit_FixedYear;
        private DevExpress.XtraEditors.ComboBoxEdit emComboBoxEdit_StatementsPeriod;
        private DevExpress.XtraEditors.CheckEdit emCheckEdit_Sum;
        private DevExpress.XtraEditors.CheckEdit emCheckEdit_Average;
    }
}

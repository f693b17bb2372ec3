namespace WeltaTia.Component
{
    partial class IndicatorModifier
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.emPanelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.emPanelControlIndCountSingleBatch = new DevExpress.XtraEditors.PanelControl();
            this.labelIndicaotrCount = new System.Windows.Forms.Label();
            this.emPanelControlIndCountSingleBatch = new DevExpress.XtraEditors.PanelControl();
            this.labelUnitModyfy = new System.Windows.Forms.Label();
            this.rbSingle = new System.Windows.Forms.RadioButton();
            this.rbBatch = new System.Windows.Forms.RadioButton();
            this.emListBoxControl_Indicators = new DevExpress.XtraEditors.ListBoxControl();
            this.emPanelControl_Unit = new DevExpress.XtraEditors.PanelControl();
            this.emPanelControl_Empty = new DevExpress.XtraEditors.PanelControl();
            this.emPanelControl_Proportion = new DevExpress.XtraEditors.PanelControl();
            this.emRadioGroup_Proportion = new DevExpress.XtraEditors.RadioGroup();
            this.emPanelControl_StockUnit = new DevExpress.XtraEditors.PanelControl();
            this.emRadioGroup_StockUnit = new DevExpress.XtraEditors.RadioGroup();
            this.emPanelControl_AssetsUnit = new DevExpress.XtraEditors.PanelControl();
            this.emRadioGroup_AssetsUnit = new DevExpress.XtraEditors.RadioGroup();
            this.emRadioGroup_AutoUnit = new DevExpress.XtraEditors.RadioGroup();
            this.GroupBox_Unit = new System.Windows.Forms.GroupBox();
            this.emPanelControl_AutoUnit = new DevExpress.XtraEditors.PanelControl();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.simpleButton_Cancel = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton_Ensure = new DevExpress.XtraEditors.SimpleButton();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.simpleButton_Delete = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton_Clear = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton_Up = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton_Down = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton_Recover = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.emPanelControl1)).BeginInit();
            this.emPanelControl1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.emListBoxControl_Indicators)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emPanelControl_Unit)).BeginInit();
            this.emPanelControl_Unit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.emPanelControl_Empty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emPanelControl_Proportion)).BeginInit();
            this.emPanelControl_Proportion.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.emRadioGroup_Proportion.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emPanelControl_StockUnit)).BeginInit();
            this.emPanelControl_StockUnit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.emRadioGroup_StockUnit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emPanelControl_AssetsUnit)).BeginInit();
            this.emPanelControl_AssetsUnit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.emRadioGroup_AssetsUnit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emPanelControl_AutoUnit)).BeginInit();
            this.emPanelControl_AutoUnit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.emRadioGroup_AutoUnit.Properties)).BeginInit();
            this.emPanelControl_AutoUnit.BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emRadioGroup_AutoUnit.Properties)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // emPanelControl1
            // 
            this.emPanelControl1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.emPanelControl1.Appearance.Options.UseBackColor = true;
            this.emPanelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.emPanelControl1.Controls.Add(this.tableLayoutPanel1);
            this.emPanelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emPanelControl1.Location = new System.Drawing.Point(0, 0);
            this.emPanelControl1.Size = new System.Drawing.Size(455, 418);
            this.emPanelControl1.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.emPanelControlIndCountSingleBatch, 0, 0);
            this.tableLayoutPanel1.SetColumnSpan(this.emPanelControlIndCountSingleBatch,2);
            this.tableLayoutPanel1.Controls.Add(this.emListBoxControl_Indicators, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.GroupBox_Unit, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 84F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(455, 418);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // emPanelControlIndCountSingleBatch
            // 
            this.emPanelControlIndCountSingleBatch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emPanelControlIndCountSingleBatch.BackColor = this.emPanelControlIndCountSingleBatch.Parent.BackColor;
            this.emPanelControlIndCountSingleBatch.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.emPanelControlIndCountSingleBatch.Controls.Add(this.labelIndicaotrCount);
            this.emPanelControlIndCountSingleBatch.Controls.Add(this.labelUnitModyfy);
            this.emPanelControlIndCountSingleBatch.Controls.Add(this.rbSingle);
            this.emPanelControlIndCountSingleBatch.Controls.Add(this.rbBatch);

            this.labelIndicaotrCount.AutoSize = true;
            this.labelIndicaotrCount.Location = new System.Drawing.Point(70, 8);

            // 
            // labelUnitModyfy
            // 
            this.labelUnitModyfy.Text = "单位修改方式:";
            this.labelUnitModyfy.AutoSize = true;
            this.labelUnitModyfy.Location = new System.Drawing.Point(225, 8);
            // 
            // rbSingle
            // 
            this.rbSingle.Text = "单指标";
            this.rbSingle.Checked = true;
            this.rbSingle.AutoSize = true;
            this.rbSingle.Location = new System.Drawing.Point(320, 6);
            // 
            // rbBatch
            // 
            this.rbBatch.Text = "批量";
            this.rbBatch.AutoSize = true;
            this.rbBatch.Location = new System.Drawing.Point(390, 6);
            // 
            // emListBoxControl_Indicators
            // 
            this.emListBoxControl_Indicators.Dock = System.Windows.Forms.DockStyle.None;
            this.emListBoxControl_Indicators.Name = "emListBoxControl_Indicators";
            this.emListBoxControl_Indicators.TabIndex = 0;
            // 
            // GroupBox_Unit
            // 
            this.GroupBox_Unit.Text = "单位";
            this.GroupBox_Unit.ForeColor = System.Drawing.Color.Black;
            this.GroupBox_Unit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GroupBox_Unit.Controls.Add(this.emPanelControl_Unit);
            // 
            // emPanelControl_Unit
            // 
            this.emPanelControl_Unit.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.emPanelControl_Unit.Appearance.Options.UseBackColor = true;
            this.emPanelControl_Unit.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.emPanelControl_Unit.Controls.Add(this.emPanelControl_Empty);
            this.emPanelControl_Unit.Controls.Add(this.emPanelControl_AutoUnit);
            this.emPanelControl_Unit.Controls.Add(this.emPanelControl_Proportion);
            this.emPanelControl_Unit.Controls.Add(this.emPanelControl_StockUnit);
            this.emPanelControl_Unit.Controls.Add(this.emPanelControl_AssetsUnit);
            this.emPanelControl_Unit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emPanelControl_Unit.Location = new System.Drawing.Point(230, 3);
            this.emPanelControl_Unit.Name = "emPanelControl_Unit";
            this.emPanelControl_Unit.Size = new System.Drawing.Size(222, 377);
            this.emPanelControl_Unit.TabIndex = 1;
            // 
            // emPanelControl_AutoUnit
            // 
            this.emPanelControl_AutoUnit.Appearance.Options.UseBackColor = true;
            this.emPanelControl_AutoUnit.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.emPanelControl_AutoUnit.Controls.Add(this.emRadioGroup_AutoUnit);
            this.emPanelControl_AutoUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emPanelControl_AutoUnit.Location = new System.Drawing.Point(230, 3);
            this.emPanelControl_AutoUnit.Name = "emPanelControl_Unit";
            this.emPanelControl_AutoUnit.Size = new System.Drawing.Size(222, 377);
            this.emPanelControl_AutoUnit.TabIndex = 1;
            // 
            // emRadioGroup_AutoUnit
            // 
            this.emRadioGroup_AutoUnit.Dock = System.Windows.Forms.DockStyle.None;
            this.emRadioGroup_AutoUnit.Location = new System.Drawing.Point(0, 0);
            this.emRadioGroup_AutoUnit.Name = "emRadioGroup_StockUnit";
            this.emRadioGroup_AutoUnit.TabIndex = 6;
            this.emRadioGroup_AutoUnit.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.emRadioGroup_AutoUnit.BackColor = emRadioGroup_AutoUnit.Parent.BackColor;
            this.emRadioGroup_AutoUnit.Properties.Columns = 1;

            this.emRadioGroup_AutoUnit.Width = this.emRadioGroup_AutoUnit.Parent.Width - 50; ;
            this.emRadioGroup_AutoUnit.Location = new System.Drawing.Point(30, 3);

            // 
            // emPanelControl_Empty
            // 
            this.emPanelControl_Empty.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.emPanelControl_Empty.Appearance.Options.UseBackColor = true;
            this.emPanelControl_Empty.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.emPanelControl_Empty.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emPanelControl_Empty.Location = new System.Drawing.Point(0, 0);
            this.emPanelControl_Empty.Name = "emPanelControl_Empty";
            this.emPanelControl_Empty.Size = new System.Drawing.Size(222, 377);
            this.emPanelControl_Empty.TabIndex = 9;
            // 
            // emPanelControl_Proportion
            // 
            this.emPanelControl_Proportion.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.emPanelControl_Proportion.Appearance.Options.UseBackColor = true;
            this.emPanelControl_Proportion.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.emPanelControl_Proportion.Controls.Add(this.emRadioGroup_Proportion);
            this.emPanelControl_Proportion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emPanelControl_Proportion.Location = new System.Drawing.Point(0, 0);
            this.emPanelControl_Proportion.Name = "emPanelControl_Proportion";
            this.emPanelControl_Proportion.Size = new System.Drawing.Size(222, 377);
            this.emPanelControl_Proportion.TabIndex = 8;
            // 
            // emRadioGroup_Proportion
            // 
            this.emRadioGroup_Proportion.Dock = System.Windows.Forms.DockStyle.Top;
            this.emRadioGroup_Proportion.Location = new System.Drawing.Point(0, 0);
            this.emRadioGroup_Proportion.Name = "emRadioGroup_Proportion";
            this.emRadioGroup_Proportion.Properties.Items.AddRange(
                new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem("%", "%"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(" ", " "),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("‰", "‰")
            });
            this.emRadioGroup_Proportion.Size = new System.Drawing.Size(222, 63);
            this.emRadioGroup_Proportion.TabIndex = 0;
            // 
            // emPanelControl_StockUnit
            // 
            this.emPanelControl_StockUnit.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.emPanelControl_StockUnit.Appearance.Options.UseBackColor = true;
            this.emPanelControl_StockUnit.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.emPanelControl_StockUnit.Controls.Add(this.emRadioGroup_StockUnit);
            this.emPanelControl_StockUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emPanelControl_StockUnit.Location = new System.Drawing.Point(0, 0);
            this.emPanelControl_StockUnit.Name = "emPanelControl_StockUnit";
            this.emPanelControl_StockUnit.Size = new System.Drawing.Size(222, 377);
            this.emPanelControl_StockUnit.TabIndex = 6;
            // 
            // emRadioGroup_StockUnit
            // 
            this.emRadioGroup_StockUnit.Dock = System.Windows.Forms.DockStyle.Top;
            this.emRadioGroup_StockUnit.Location = new System.Drawing.Point(0, 0);
            this.emRadioGroup_StockUnit.Name = "emRadioGroup_StockUnit";
            this.emRadioGroup_StockUnit.Properties.Items.AddRange(
                new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem("Stock", "股"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("ThousandStocks","千股"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("TenThousandStocks","万股"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("MillionStocks","百万股"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("OneHundredMillionStocks","亿股"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("BillionStocks","十亿股")
            });
            this.emRadioGroup_StockUnit.Size = new System.Drawing.Size(222, 377);
            this.emRadioGroup_StockUnit.TabIndex = 6;
            // 
            // emPanelControl_AssetsUnit
            // 
            this.emPanelControl_AssetsUnit.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.emPanelControl_AssetsUnit.Appearance.Options.UseBackColor = true;
            this.emPanelControl_AssetsUnit.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.emPanelControl_AssetsUnit.Controls.Add(this.emRadioGroup_AssetsUnit);
            this.emPanelControl_AssetsUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emPanelControl_AssetsUnit.Location = new System.Drawing.Point(0, 0);
            this.emPanelControl_AssetsUnit.Name = "emPanelControl_AssetsUnit";
            this.emPanelControl_AssetsUnit.Size = new System.Drawing.Size(222, 377);
            this.emPanelControl_AssetsUnit.TabIndex = 7;
            // 
            // emRadioGroup_AssetsUnit
            // 
            this.emRadioGroup_AssetsUnit.Dock = System.Windows.Forms.DockStyle.Top;
            this.emRadioGroup_AssetsUnit.Location = new System.Drawing.Point(0, 0);
            this.emRadioGroup_AssetsUnit.Name = "emRadioGroup_AssetsUnit";
            this.emRadioGroup_AssetsUnit.Properties.Items.AddRange(
                new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem("Yuan", "元"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("ThousandYuan","千元"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("TenThousandYuan","万元"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("MillionYuan","百万元"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("OneHundredMillionYuan","亿元"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("BillionYuan","十亿元")
            });
            this.emRadioGroup_AssetsUnit.Size = new System.Drawing.Size(222, 124);
            this.emRadioGroup_AssetsUnit.TabIndex = 6;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.simpleButton_Cancel, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.simpleButton_Ensure, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(230, 386);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(222, 29);
            this.tableLayoutPanel2.TabIndex = 2;
            // 
            // simpleButton_Cancel
            // 
            this.simpleButton_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Top)));
            this.simpleButton_Cancel.Location = new System.Drawing.Point(134, 3);
            this.simpleButton_Cancel.Name = "simpleButton_Cancel";
            this.simpleButton_Cancel.Size = new System.Drawing.Size(64, 23);
            this.simpleButton_Cancel.TabIndex = 1;
            this.simpleButton_Cancel.Text = "取消";
            this.simpleButton_Cancel.Click += new System.EventHandler(this.simpleButton_Cancel_Click);
            // 
            // simpleButton_Ensure
            // 
            this.simpleButton_Ensure.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Top)));
            this.simpleButton_Ensure.Location = new System.Drawing.Point(23, 3);
            this.simpleButton_Ensure.Name = "simpleButton_Ensure";
            this.simpleButton_Ensure.Size = new System.Drawing.Size(64, 23);
            this.simpleButton_Ensure.TabIndex = 0;
            this.simpleButton_Ensure.Text = "确定";
            this.simpleButton_Ensure.Click += new System.EventHandler(this.simpleButton_Ensure_Click);
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 5;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20.56075F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20.09346F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 19.15888F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 19.62617F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.tableLayoutPanel3.Controls.Add(this.simpleButton_Delete, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.simpleButton_Clear, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.simpleButton_Up, 4, 0);
            this.tableLayoutPanel3.Controls.Add(this.simpleButton_Down, 3, 0);
            this.tableLayoutPanel3.Controls.Add(this.simpleButton_Recover, 2, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 386);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(221, 29);
            this.tableLayoutPanel3.TabIndex = 3;
            // 
            // simpleButton_Delete
            // 
            this.simpleButton_Delete.Dock = System.Windows.Forms.DockStyle.Fill;
            this.simpleButton_Delete.Location = new System.Drawing.Point(47, 3);
            this.simpleButton_Delete.Name = "simpleButton_Delete";
            this.simpleButton_Delete.Size = new System.Drawing.Size(39, 23);
            this.simpleButton_Delete.TabIndex = 4;
            this.simpleButton_Delete.Text = "删除";
            this.simpleButton_Delete.Click += new System.EventHandler(this.simpleButton_Delete_Click);
            // 
            // simpleButton_Clear
            // 
            this.simpleButton_Clear.Dock = System.Windows.Forms.DockStyle.Fill;
            this.simpleButton_Clear.Location = new System.Drawing.Point(3, 3);
            this.simpleButton_Clear.Name = "simpleButton_Clear";
            this.simpleButton_Clear.Size = new System.Drawing.Size(38, 23);
            this.simpleButton_Clear.TabIndex = 2;
            this.simpleButton_Clear.Text = "清空";
            this.simpleButton_Clear.Click += new System.EventHandler(this.simpleButton_Clear_Click);
            // 
            // simpleButton_Up
            // 
            this.simpleButton_Up.Dock = System.Windows.Forms.DockStyle.Fill;
            this.simpleButton_Up.Location = new System.Drawing.Point(178, 3);
            this.simpleButton_Up.Name = "simpleButton_Up";
            this.simpleButton_Up.Size = new System.Drawing.Size(40, 23);
            this.simpleButton_Up.TabIndex = 0;
            this.simpleButton_Up.Text = "上移";
            this.simpleButton_Up.Click += new System.EventHandler(this.simpleButton_Up_Click);
            // 
            // simpleButton_Down
            // 
            this.simpleButton_Down.Dock = System.Windows.Forms.DockStyle.Fill;
            this.simpleButton_Down.Location = new System.Drawing.Point(136, 3);
            this.simpleButton_Down.Name = "simpleButton_Down";
            this.simpleButton_Down.Size = new System.Drawing.Size(36, 23);
            this.simpleButton_Down.TabIndex = 1;
            this.simpleButton_Down.Text = "下移";
            this.simpleButton_Down.Click += new System.EventHandler(this.simpleButton_Down_Click);
            // 
            // simpleButton_Recover
            // 
            this.simpleButton_Recover.Dock = System.Windows.Forms.DockStyle.Fill;
            this.simpleButton_Recover.Enabled = false;
            this.simpleButton_Recover.Location = new System.Drawing.Point(92, 3);
            this.simpleButton_Recover.Name = "simpleButton_Recover";
            this.simpleButton_Recover.Size = new System.Drawing.Size(38, 23);
            this.simpleButton_Recover.TabIndex = 3;
            this.simpleButton_Recover.Text = "恢复";
            this.simpleButton_Recover.Click += new System.EventHandler(this.simpleButton_Recover_Click);
            // 
            // IndicatorModifier
            // 
            this.ClientSize = new System.Drawing.Size(455, 418);
            this.Controls.Add(this.emPanelControl1);
            this.Name = "IndicatorModifier";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.emPanelControl1)).EndInit();
            this.emPanelControl1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.emListBoxControl_Indicators)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emPanelControl_Unit)).EndInit();
            this.emPanelControl_Unit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.emPanelControl_Empty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emPanelControl_Proportion)).EndInit();
            this.emPanelControl_Proportion.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.emRadioGroup_Proportion.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emPanelControl_StockUnit)).EndInit();
            this.emPanelControl_StockUnit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.emRadioGroup_StockUnit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emPanelControl_AssetsUnit)).EndInit();
            this.emPanelControl_AssetsUnit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.emRadioGroup_AssetsUnit.Properties)).EndInit();
            this.emPanelControl_AutoUnit.EndInit();
            this.emPanelControl_AutoUnit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.emRadioGroup_AutoUnit.Properties)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;

        private DevExpress.XtraEditors.PanelControl emPanelControl1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

        private System.Windows.Forms.Label labelIndicaotrCount;
        private DevExpress.XtraEditors.PanelControl emPanelControlIndCountSingleBatch;
        private System.Windows.Forms.Label labelUnitModyfy;
        private System.Windows.Forms.RadioButton rbSingle;
        private System.Windows.Forms.RadioButton rbBatch;


        private DevExpress.XtraEditors.ListBoxControl emListBoxControl_Indicators;
        private System.Windows.Forms.GroupBox GroupBox_Unit;
        private DevExpress.XtraEditors.PanelControl emPanelControl_Unit;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private DevExpress.XtraEditors.SimpleButton simpleButton_Cancel;
        private DevExpress.XtraEditors.SimpleButton simpleButton_Ensure;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private DevExpress.XtraEditors.SimpleButton simpleButton_Up;
        private DevExpress.XtraEditors.SimpleButton simpleButton_Down;
        private DevExpress.XtraEditors.SimpleButton simpleButton_Clear;
        private DevExpress.XtraEditors.SimpleButton simpleButton_Recover;

        private DevExpress.XtraEditors.PanelControl emPanelControl_AssetsUnit;
        private DevExpress.XtraEditors.PanelControl emPanelControl_StockUnit;

        private DevExpress.XtraEditors.SimpleButton simpleButton_Delete;
        private DevExpress.XtraEditors.PanelControl emPanelControl_Proportion;
        private DevExpress.XtraEditors.RadioGroup emRadioGroup_Proportion;
        private DevExpress.XtraEditors.RadioGroup emRadioGroup_AssetsUnit;
        private DevExpress.XtraEditors.RadioGroup emRadioGroup_StockUnit;
        private DevExpress.XtraEditors.RadioGroup emRadioGroup_AutoUnit;
        private DevExpress.XtraEditors.PanelControl emPanelControl_AutoUnit;
        private DevExpress.XtraEditors.PanelControl emPanelControl_Empty;

    }
}

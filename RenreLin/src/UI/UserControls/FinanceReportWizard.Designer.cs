namespace RenreLin.UI.UserControls
{
    partial class FinanceReportWizard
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblType = new System.Windows.Forms.Label();
            this.labelControl5 = new System.Windows.Forms.Label();
            this.btnInsertSheets = new System.Windows.Forms.Button();
            this.splitContainerControl1 = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnInsert = new System.Windows.Forms.Button();
            this.btnCollapse = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.spSecuPool = new GaldaLix.ComponentUI.UserControls.SecuritiesPool();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.indexTreeList = new GaldaLix.ComponentUI.UserControls.Control_IndexTreeViewNew();
            this.threeStateOfficeTree1 = new GaldaLix.ComponentUI.UserControls.ThreeStateOfficeTree();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.ddlType = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ddlUnitSet = new System.Windows.Forms.ComboBox();
            this.ddlSheetConfig = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ckbFourSeason = new System.Windows.Forms.CheckBox();
            this.ckbThirdSeason = new System.Windows.Forms.CheckBox();
            this.ckbSecondSeason = new System.Windows.Forms.CheckBox();
            this.ckbFirstSeason = new System.Windows.Forms.CheckBox();
            this.ddlEndYear = new System.Windows.Forms.ComboBox();
            this.ddlStartYear = new System.Windows.Forms.ComboBox();
            this.labelControl1 = new System.Windows.Forms.Label();
            this.labelControl2 = new System.Windows.Forms.Label();
            this.labelControl3 = new System.Windows.Forms.Label();
            this.labelControl4 = new System.Windows.Forms.Label();
            this.splitContainerControl1.Panel1.SuspendLayout();
            this.splitContainerControl1.Panel2.SuspendLayout();
            this.splitContainerControl1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblType
            // 
            this.lblType.Location = new System.Drawing.Point(6, 23);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(47, 14);
            this.lblType.TabIndex = 0;
            this.lblType.Text = "类型：";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(29, 50);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(48, 19);
            this.labelControl5.TabIndex = 0;
            this.labelControl5.Text = "单位：";
            // 
            // btnInsertSheets
            // 
            this.btnInsertSheets.Location = new System.Drawing.Point(203, 44);
            this.btnInsertSheets.Name = "btnInsertSheets";
            this.btnInsertSheets.Size = new System.Drawing.Size(63, 23);
            this.btnInsertSheets.TabIndex = 3;
            this.btnInsertSheets.Text = "插入数据";
            this.btnInsertSheets.Click += new System.EventHandler(this.btnInsertSheets_Click);
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            // 
            // splitContainerControl1.Panel1
            // 
            this.splitContainerControl1.Panel1.Controls.Add(this.tableLayoutPanel1);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            // 
            // splitContainerControl1.Panel2
            // 
            this.splitContainerControl1.Panel2.Controls.Add(this.threeStateOfficeTree1);
            this.splitContainerControl1.Panel2.Controls.Add(this.groupBox3);
            this.splitContainerControl1.Panel2.Controls.Add(this.groupBox2);
            this.splitContainerControl1.Panel2.Controls.Add(this.groupBox1);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(540, 581);
            this.splitContainerControl1.SplitterDistance = 265;
            this.splitContainerControl1.SplitterWidth = 1;
            this.splitContainerControl1.TabIndex = 3;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 42F));
            this.tableLayoutPanel1.Controls.Add(this.btnInsert, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnCollapse, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.groupBox4, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox5, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 34.10714F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 65.89286F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(265, 581);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // btnInsert
            // 
            this.btnInsert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInsert.Location = new System.Drawing.Point(157, 555);
            this.btnInsert.Name = "btnInsert";
            this.btnInsert.Size = new System.Drawing.Size(63, 23);
            this.btnInsert.TabIndex = 3;
            this.btnInsert.Text = "插入数据";
            this.btnInsert.Click += new System.EventHandler(this.btnInsertSheets_Click);
            // 
            // btnCollapse
            // 
            this.btnCollapse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCollapse.Location = new System.Drawing.Point(226, 556);
            this.btnCollapse.Name = "btnCollapse";
            this.btnCollapse.Size = new System.Drawing.Size(36, 22);
            this.btnCollapse.TabIndex = 4;
            this.btnCollapse.Text = ">>";
            this.btnCollapse.UseVisualStyleBackColor = true;
            this.btnCollapse.Click += new System.EventHandler(this.btnCollapse_Click);
            // 
            // groupBox4
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.groupBox4, 2);
            this.groupBox4.Controls.Add(this.spSecuPool);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox4.Location = new System.Drawing.Point(3, 3);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(259, 182);
            this.groupBox4.TabIndex = 5;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "选择股票或债券";
            // 
            // spSecuPool
            // 
            this.spSecuPool.BlockCategoryList = null;
            this.spSecuPool.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spSecuPool.LoadSecuType = GaldaLix.ComponentUI.UserControls.SecuAsstLoadType.沪深股票债券;
            this.spSecuPool.Location = new System.Drawing.Point(3, 17);
            this.spSecuPool.Margin = new System.Windows.Forms.Padding(0);
            this.spSecuPool.ModuleSectorCategorys = GaldaLix.ComponentUI.UserControls.SectorCategorys.scStcok;
            this.spSecuPool.Name = "spSecuPool";
            this.spSecuPool.OpenFlag = false;
            this.spSecuPool.SecurityForm = null;
            this.spSecuPool.Size = new System.Drawing.Size(253, 162);
            this.spSecuPool.TabIndex = 0;
            this.spSecuPool.OpenEvent += new System.EventHandler(this.spSecuPool_OpenEvent);
            this.spSecuPool.InsertEvent += new System.EventHandler(this.btnInsertSheets_Click);
            // 
            // groupBox5
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.groupBox5, 2);
            this.groupBox5.Controls.Add(this.indexTreeList);
            this.groupBox5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox5.Location = new System.Drawing.Point(3, 191);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(259, 358);
            this.groupBox5.TabIndex = 6;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "选择指标";
            // 
            // indexTreeList
            // 
            this.indexTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.indexTreeList.Location = new System.Drawing.Point(3, 17);
            this.indexTreeList.Name = "indexTreeList";
            this.indexTreeList.Size = new System.Drawing.Size(253, 338);
            this.indexTreeList.TabIndex = 0;
            // 
            // threeStateOfficeTree1
            // 
            this.threeStateOfficeTree1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.threeStateOfficeTree1.Location = new System.Drawing.Point(3, 106);
            this.threeStateOfficeTree1.Name = "threeStateOfficeTree1";
            this.threeStateOfficeTree1.Size = new System.Drawing.Size(267, 350);
            this.threeStateOfficeTree1.TabIndex = 15;
            this.threeStateOfficeTree1.TriStateStyleProperty = GaldaLix.ComponentUI.UserControls.ThreeStateOfficeTree.TriStateStyles.Standard;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.ddlType);
            this.groupBox3.Controls.Add(this.lblType);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox3.Location = new System.Drawing.Point(0, 462);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(274, 49);
            this.groupBox3.TabIndex = 14;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "报表类型";
            // 
            // ddlType
            // 
            this.ddlType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlType.FormattingEnabled = true;
            this.ddlType.Location = new System.Drawing.Point(64, 19);
            this.ddlType.Name = "ddlType";
            this.ddlType.Size = new System.Drawing.Size(121, 20);
            this.ddlType.TabIndex = 2;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ddlUnitSet);
            this.groupBox2.Controls.Add(this.ddlSheetConfig);
            this.groupBox2.Controls.Add(this.btnInsertSheets);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.labelControl5);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox2.Location = new System.Drawing.Point(0, 511);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(274, 70);
            this.groupBox2.TabIndex = 13;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "导出设置";
            // 
            // ddlUnitSet
            // 
            this.ddlUnitSet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlUnitSet.FormattingEnabled = true;
            this.ddlUnitSet.Location = new System.Drawing.Point(64, 46);
            this.ddlUnitSet.Name = "ddlUnitSet";
            this.ddlUnitSet.Size = new System.Drawing.Size(80, 20);
            this.ddlUnitSet.TabIndex = 4;
            // 
            // ddlSheetConfig
            // 
            this.ddlSheetConfig.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlSheetConfig.FormattingEnabled = true;
            this.ddlSheetConfig.Location = new System.Drawing.Point(65, 19);
            this.ddlSheetConfig.Name = "ddlSheetConfig";
            this.ddlSheetConfig.Size = new System.Drawing.Size(189, 20);
            this.ddlSheetConfig.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(7, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "输出方式：";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ckbFourSeason);
            this.groupBox1.Controls.Add(this.ckbThirdSeason);
            this.groupBox1.Controls.Add(this.ckbSecondSeason);
            this.groupBox1.Controls.Add(this.ckbFirstSeason);
            this.groupBox1.Controls.Add(this.ddlEndYear);
            this.groupBox1.Controls.Add(this.ddlStartYear);
            this.groupBox1.Controls.Add(this.labelControl1);
            this.groupBox1.Controls.Add(this.labelControl2);
            this.groupBox1.Controls.Add(this.labelControl3);
            this.groupBox1.Controls.Add(this.labelControl4);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(274, 100);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "选择条件";
            // 
            // ckbFourSeason
            // 
            this.ckbFourSeason.AutoSize = true;
            this.ckbFourSeason.Location = new System.Drawing.Point(218, 65);
            this.ckbFourSeason.Name = "ckbFourSeason";
            this.ckbFourSeason.Size = new System.Drawing.Size(48, 16);
            this.ckbFourSeason.TabIndex = 9;
            this.ckbFourSeason.Tag = "4";
            this.ckbFourSeason.Text = "年度";
            this.ckbFourSeason.UseVisualStyleBackColor = true;
            this.ckbFourSeason.CheckedChanged += new System.EventHandler(this.ckbFirstSeason_CheckedChanged);
            // 
            // ckbThirdSeason
            // 
            this.ckbThirdSeason.AutoSize = true;
            this.ckbThirdSeason.Location = new System.Drawing.Point(164, 65);
            this.ckbThirdSeason.Name = "ckbThirdSeason";
            this.ckbThirdSeason.Size = new System.Drawing.Size(48, 16);
            this.ckbThirdSeason.TabIndex = 9;
            this.ckbThirdSeason.Tag = "3";
            this.ckbThirdSeason.Text = "三季";
            this.ckbThirdSeason.UseVisualStyleBackColor = true;
            this.ckbThirdSeason.CheckedChanged += new System.EventHandler(this.ckbFirstSeason_CheckedChanged);
            // 
            // ckbSecondSeason
            // 
            this.ckbSecondSeason.AutoSize = true;
            this.ckbSecondSeason.Location = new System.Drawing.Point(104, 65);
            this.ckbSecondSeason.Name = "ckbSecondSeason";
            this.ckbSecondSeason.Size = new System.Drawing.Size(48, 16);
            this.ckbSecondSeason.TabIndex = 9;
            this.ckbSecondSeason.Tag = "2";
            this.ckbSecondSeason.Text = "中期";
            this.ckbSecondSeason.UseVisualStyleBackColor = true;
            this.ckbSecondSeason.CheckedChanged += new System.EventHandler(this.ckbFirstSeason_CheckedChanged);
            // 
            // ckbFirstSeason
            // 
            this.ckbFirstSeason.AutoSize = true;
            this.ckbFirstSeason.Location = new System.Drawing.Point(49, 65);
            this.ckbFirstSeason.Name = "ckbFirstSeason";
            this.ckbFirstSeason.Size = new System.Drawing.Size(48, 16);
            this.ckbFirstSeason.TabIndex = 9;
            this.ckbFirstSeason.Tag = "1";
            this.ckbFirstSeason.Text = "一季";
            this.ckbFirstSeason.UseVisualStyleBackColor = true;
            this.ckbFirstSeason.CheckedChanged += new System.EventHandler(this.ckbFirstSeason_CheckedChanged);
            // 
            // ddlEndYear
            // 
            this.ddlEndYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlEndYear.FormattingEnabled = true;
            this.ddlEndYear.Location = new System.Drawing.Point(170, 27);
            this.ddlEndYear.Name = "ddlEndYear";
            this.ddlEndYear.Size = new System.Drawing.Size(71, 20);
            this.ddlEndYear.TabIndex = 8;
            this.ddlEndYear.SelectedIndexChanged += new System.EventHandler(this.ddlStartYear_SelectedIndexChanged);
            // 
            // ddlStartYear
            // 
            this.ddlStartYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlStartYear.FormattingEnabled = true;
            this.ddlStartYear.Location = new System.Drawing.Point(47, 27);
            this.ddlStartYear.Name = "ddlStartYear";
            this.ddlStartYear.Size = new System.Drawing.Size(69, 20);
            this.ddlStartYear.TabIndex = 7;
            this.ddlStartYear.SelectedIndexChanged += new System.EventHandler(this.ddlStartYear_SelectedIndexChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(7, 33);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(44, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "年度：";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(127, 33);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(48, 14);
            this.labelControl2.TabIndex = 0;
            this.labelControl2.Text = "年 至：";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(246, 31);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(22, 14);
            this.labelControl3.TabIndex = 0;
            this.labelControl3.Text = "年";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(7, 67);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(45, 17);
            this.labelControl4.TabIndex = 0;
            this.labelControl4.Text = "季度：";
            // 
            // FinanceReportWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerControl1);
            this.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "FinanceReportWizard";
            this.Size = new System.Drawing.Size(540, 581);
            this.Load += new System.EventHandler(this.FinanceReportWizard_Load);
            this.splitContainerControl1.Panel1.ResumeLayout(false);
            this.splitContainerControl1.Panel2.ResumeLayout(false);
            this.splitContainerControl1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelControl5;
        private System.Windows.Forms.Button btnInsertSheets;
        private System.Windows.Forms.SplitContainer splitContainerControl1;
        private System.Windows.Forms.Label labelControl4;
        private System.Windows.Forms.Label labelControl3;
        private System.Windows.Forms.Label labelControl2;
        private System.Windows.Forms.Label labelControl1;
        private GaldaLix.ComponentUI.UserControls.SecuritiesPool spSecuPool;
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox ddlStartYear;
        private System.Windows.Forms.ComboBox ddlEndYear;
        private System.Windows.Forms.CheckBox ckbFourSeason;
        private System.Windows.Forms.CheckBox ckbThirdSeason;
        private System.Windows.Forms.CheckBox ckbSecondSeason;
        private System.Windows.Forms.CheckBox ckbFirstSeason;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox ddlSheetConfig;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ComboBox ddlType;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox ddlUnitSet;
        private System.Windows.Forms.Button btnCollapse;
        private System.Windows.Forms.Button btnInsert;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox5;
        private GaldaLix.ComponentUI.UserControls.ThreeStateOfficeTree threeStateOfficeTree1;
        private GaldaLix.ComponentUI.UserControls.Control_IndexTreeViewNew indexTreeList;
    }
}

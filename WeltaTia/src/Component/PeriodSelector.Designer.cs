namespace WeltaTia.Component
{
    partial class PeriodSelector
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
            try
            {
                if (tableLayoutPanel1 != null)
                {
                    tableLayoutPanel1.Dispose();
                    tableLayoutPanel1 = null;
                }
                if (groupBox_ReportingPeriod != null)
                {
                    groupBox_ReportingPeriod.Dispose();
                    groupBox_ReportingPeriod = null;
                }
                if (tableLayoutPanel_Sort_ReprotPeriod != null)
                {
                    tableLayoutPanel_Sort_ReprotPeriod.Dispose();
                    tableLayoutPanel_Sort_ReprotPeriod = null;
                }
                if (groupBox_Sort != null)
                {
                    groupBox_Sort.Dispose();
                    groupBox_Sort = null;
                }
                if (groupBox_ReportType != null)
                {
                    groupBox_ReportType.Dispose();
                    groupBox_ReportType = null;
                }
                if (emLayoutControl_Buttons != null)
                {
                    emLayoutControl_Buttons.Dispose();
                    emLayoutControl_Buttons = null;
                }
                if (layoutControlGroup1 != null)
                {
                    layoutControlGroup1.Dispose();
                    layoutControlGroup1 = null;
                }
                if (tableLayoutPanel3 != null)
                {
                    tableLayoutPanel3.Dispose();
                    tableLayoutPanel3 = null;
                }
                if (layoutControlItem1 != null)
                {
                    layoutControlItem1.Dispose();
                    layoutControlItem1 = null;
                }
                if (simpleSeparator1 != null)
                {
                    simpleSeparator1.Dispose();
                    simpleSeparator1 = null;
                }
                if (emSimpleButton_MakeSure != null)
                {
                    emSimpleButton_MakeSure.Dispose();
                    emSimpleButton_MakeSure = null;
                }
                if (emSimpleButton_Cancel != null)
                {
                    emSimpleButton_Cancel.Dispose();
                    emSimpleButton_Cancel = null;
                }
                if (tableLayoutPanel4 != null)
                {
                    tableLayoutPanel4.Dispose();
                    tableLayoutPanel4 = null;
                }
                if (radioButton_Descending != null)
                {
                    radioButton_Descending.Dispose();
                    radioButton_Descending = null;
                }
                if (radioButton_Ascending != null)
                {
                    radioButton_Ascending.Dispose();
                    radioButton_Ascending = null;
                }
                if (radioButton_ParentCompanyStatements != null)
                {
                    radioButton_ParentCompanyStatements.Dispose();
                    radioButton_ParentCompanyStatements = null;
                }
                if (radioButton_ConsolidatedFinancialStatements != null)
                {
                    radioButton_ConsolidatedFinancialStatements.Dispose();
                    radioButton_ConsolidatedFinancialStatements = null;
                }
                if (tableLayoutPanel5 != null)
                {
                    tableLayoutPanel5.Dispose();
                    tableLayoutPanel5 = null;
                }
                if (emLabelControl_YearRange != null)
                {
                    emLabelControl_YearRange.Dispose();
                    emLabelControl_YearRange = null;
                }
                if (radioButton_All != null)
                {
                    radioButton_All.Dispose();
                    radioButton_All = null;
                }
                if (radioButton_Customize != null)
                {
                    radioButton_Customize.Dispose();
                    radioButton_Customize = null;
                }
                if (emLabelControl_YearTo != null)
                {
                    emLabelControl_YearTo.Dispose();
                    emLabelControl_YearTo = null;
                }
                if (emLabelControl_YearEnd != null)
                {
                    emLabelControl_YearEnd.Dispose();
                    emLabelControl_YearEnd = null;
                }
                if (tableLayoutPanel6 != null)
                {
                    tableLayoutPanel6.Dispose();
                    tableLayoutPanel6 = null;
                }
                if (emCheckEdit_FirstQuarter != null)
                {
                    emCheckEdit_FirstQuarter.Dispose();
                    emCheckEdit_FirstQuarter = null;
                }
                if (emCheckEdit_CenterStatements != null)
                {
                    emCheckEdit_CenterStatements.Dispose();
                    emCheckEdit_CenterStatements = null;
                }
                if (emCheckEdit_ThirdQuartor != null)
                {
                    emCheckEdit_ThirdQuartor.Dispose();
                    emCheckEdit_ThirdQuartor = null;
                }
                if (emCheckEdit_AnnualStatements != null)
                {
                    emCheckEdit_AnnualStatements.Dispose();
                    emCheckEdit_AnnualStatements = null;
                }
                if (treeList_StatementsPeriod != null)
                {
                    treeList_StatementsPeriod.Dispose();
                    treeList_StatementsPeriod = null;
                }
                if (spinEdit_StartYear != null)
                {
                    spinEdit_StartYear.Dispose();
                    spinEdit_StartYear = null;
                }
                if (spinEdit_EndYear != null)
                {
                    spinEdit_EndYear.Dispose();
                    spinEdit_EndYear = null;
                }
                if (barManager != null)
                {
                    barManager.Dispose();
                    barManager = null;
                }
                if (popupMenu != null)
                {
                    popupMenu.Dispose();
                    popupMenu = null;
                }
                if (CollapseAll != null)
                {
                    CollapseAll.Dispose();
                    CollapseAll = null;
                }
                if (ExpandAll != null)
                {
                    ExpandAll.Dispose();
                    ExpandAll = null;
                }
                if (richTextBox_Description != null)
                {
                    richTextBox_Description.Dispose();
                    richTextBox_Description = null;
                }
            }
            catch (System.Exception ex)
            {
                LanraVel.LogWriter.Write("数据浏览器：财务纵比dispose--", ex.Message + System.Environment.NewLine + ex.StackTrace, LanraVel.LogScope.Error);
            }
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox_ReportingPeriod = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.emLabelControl_YearRange = new DevExpress.XtraEditors.LabelControl();
            this.radioButton_All = new System.Windows.Forms.RadioButton();
            this.radioButton_Customize = new System.Windows.Forms.RadioButton();
            this.emLabelControl_YearTo = new DevExpress.XtraEditors.LabelControl();
            this.emLabelControl_YearEnd = new DevExpress.XtraEditors.LabelControl();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.emCheckEdit_FirstQuarter = new DevExpress.XtraEditors.CheckEdit();
            this.emCheckEdit_CenterStatements = new DevExpress.XtraEditors.CheckEdit();
            this.emCheckEdit_ThirdQuartor = new DevExpress.XtraEditors.CheckEdit();
            this.emCheckEdit_AnnualStatements = new DevExpress.XtraEditors.CheckEdit();
            this.spinEdit_StartYear = new DevExpress.XtraEditors.SpinEdit();
            this.spinEdit_EndYear = new DevExpress.XtraEditors.SpinEdit();
            this.treeList_StatementsPeriod = new DevExpress.XtraTreeList.TreeList();
            this.richTextBox_Description = new System.Windows.Forms.RichTextBox();
            this.tableLayoutPanel_Sort_ReprotPeriod = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox_Sort = new System.Windows.Forms.GroupBox();
            this.radioButton_Descending = new System.Windows.Forms.RadioButton();
            this.radioButton_Ascending = new System.Windows.Forms.RadioButton();
            this.groupBox_ReportType = new System.Windows.Forms.GroupBox();
            this.radioButton_ParentCompanyStatements = new System.Windows.Forms.RadioButton();
            this.radioButton_ConsolidatedFinancialStatements = new System.Windows.Forms.RadioButton();
            this.emLayoutControl_Buttons = new DevExpress.XtraLayout.LayoutControl();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.emSimpleButton_MakeSure = new DevExpress.XtraEditors.SimpleButton();
            this.emSimpleButton_Cancel = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleSeparator1 = new DevExpress.XtraLayout.SimpleSeparator();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.ExpandAll = new DevExpress.XtraBars.BarButtonItem();
            this.CollapseAll = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.popupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox_ReportingPeriod.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.emCheckEdit_FirstQuarter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emCheckEdit_CenterStatements.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emCheckEdit_ThirdQuartor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emCheckEdit_AnnualStatements.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_StartYear.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_EndYear.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeList_StatementsPeriod)).BeginInit();
            this.tableLayoutPanel_Sort_ReprotPeriod.SuspendLayout();
            this.groupBox_Sort.SuspendLayout();
            this.groupBox_ReportType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.emLayoutControl_Buttons)).BeginInit();
            this.emLayoutControl_Buttons.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.groupBox_ReportingPeriod, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel_Sort_ReprotPeriod, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.emLayoutControl_Buttons, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(300, 451);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // groupBox_ReportingPeriod
            // 
            this.groupBox_ReportingPeriod.Controls.Add(this.tableLayoutPanel4);
            this.groupBox_ReportingPeriod.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox_ReportingPeriod.Location = new System.Drawing.Point(3, 3);
            this.groupBox_ReportingPeriod.Name = "groupBox_ReportingPeriod";
            this.groupBox_ReportingPeriod.Size = new System.Drawing.Size(294, 335);
            this.groupBox_ReportingPeriod.TabIndex = 0;
            this.groupBox_ReportingPeriod.TabStop = false;
            this.groupBox_ReportingPeriod.Text = "报告期";
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 1;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Controls.Add(this.tableLayoutPanel5, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.treeList_StatementsPeriod, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.richTextBox_Description, 0, 2);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 18);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 3;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 38F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(288, 314);
            this.tableLayoutPanel4.TabIndex = 0;
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 6;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 22F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 22F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8F));
            this.tableLayoutPanel5.Controls.Add(this.emLabelControl_YearRange, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.radioButton_All, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.radioButton_Customize, 1, 1);
            this.tableLayoutPanel5.Controls.Add(this.emLabelControl_YearTo, 3, 1);
            this.tableLayoutPanel5.Controls.Add(this.emLabelControl_YearEnd, 5, 1);
            this.tableLayoutPanel5.Controls.Add(this.tableLayoutPanel6, 0, 2);
            this.tableLayoutPanel5.Controls.Add(this.spinEdit_StartYear, 2, 1);
            this.tableLayoutPanel5.Controls.Add(this.spinEdit_EndYear, 4, 1);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel5.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 3;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(282, 74);
            this.tableLayoutPanel5.TabIndex = 0;
            // 
            // emLabelControl_YearRange
            // 
            this.emLabelControl_YearRange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.emLabelControl_YearRange.Location = new System.Drawing.Point(3, 5);
            this.emLabelControl_YearRange.Name = "emLabelControl_YearRange";
            this.emLabelControl_YearRange.Size = new System.Drawing.Size(52, 14);
            this.emLabelControl_YearRange.TabIndex = 0;
            this.emLabelControl_YearRange.Text = "时间范围:";
            // 
            // radioButton_All
            // 
            this.radioButton_All.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.radioButton_All.AutoSize = true;
            this.radioButton_All.Location = new System.Drawing.Point(56, 3);
            this.radioButton_All.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton_All.Name = "radioButton_All";
            this.radioButton_All.Size = new System.Drawing.Size(50, 18);
            this.radioButton_All.TabIndex = 1;
            this.radioButton_All.TabStop = true;
            this.radioButton_All.Text = "全部";
            this.radioButton_All.UseVisualStyleBackColor = true;
            // 
            // radioButton_Customize
            // 
            this.radioButton_Customize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.radioButton_Customize.AutoSize = true;
            this.radioButton_Customize.Location = new System.Drawing.Point(56, 27);
            this.radioButton_Customize.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton_Customize.Name = "radioButton_Customize";
            this.radioButton_Customize.Size = new System.Drawing.Size(50, 18);
            this.radioButton_Customize.TabIndex = 2;
            this.radioButton_Customize.TabStop = true;
            this.radioButton_Customize.Text = "自定义";
            this.radioButton_Customize.UseVisualStyleBackColor = true;
            // 
            // emLabelControl_YearTo
            // 
            this.emLabelControl_YearTo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.emLabelControl_YearTo.Location = new System.Drawing.Point(171, 29);
            this.emLabelControl_YearTo.Name = "emLabelControl_YearTo";
            this.emLabelControl_YearTo.Size = new System.Drawing.Size(24, 14);
            this.emLabelControl_YearTo.TabIndex = 3;
            this.emLabelControl_YearTo.Text = "年到";
            // 
            // emLabelControl_YearEnd
            // 
            this.emLabelControl_YearEnd.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.emLabelControl_YearEnd.Location = new System.Drawing.Point(261, 29);
            this.emLabelControl_YearEnd.Name = "emLabelControl_YearEnd";
            this.emLabelControl_YearEnd.Size = new System.Drawing.Size(12, 14);
            this.emLabelControl_YearEnd.TabIndex = 4;
            this.emLabelControl_YearEnd.Text = "年";
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.ColumnCount = 5;
            this.tableLayoutPanel5.SetColumnSpan(this.tableLayoutPanel6, 6);
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel6.Controls.Add(this.emCheckEdit_FirstQuarter, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.emCheckEdit_CenterStatements, 1, 0);
            this.tableLayoutPanel6.Controls.Add(this.emCheckEdit_ThirdQuartor, 2, 0);
            this.tableLayoutPanel6.Controls.Add(this.emCheckEdit_AnnualStatements, 3, 0);
            this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel6.Location = new System.Drawing.Point(3, 51);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 1;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel6.Size = new System.Drawing.Size(276, 20);
            this.tableLayoutPanel6.TabIndex = 5;
            // 
            // emCheckEdit_FirstQuarter
            // 
            this.emCheckEdit_FirstQuarter.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.emCheckEdit_FirstQuarter.Location = new System.Drawing.Point(3, 3);
            this.emCheckEdit_FirstQuarter.Name = "emCheckEdit_FirstQuarter";
            this.emCheckEdit_FirstQuarter.Properties.Caption = "一季";
            this.emCheckEdit_FirstQuarter.Size = new System.Drawing.Size(49, 19);
            this.emCheckEdit_FirstQuarter.TabIndex = 0;
            // 
            // emCheckEdit_CenterStatements
            // 
            this.emCheckEdit_CenterStatements.Location = new System.Drawing.Point(58, 3);
            this.emCheckEdit_CenterStatements.Name = "emCheckEdit_CenterStatements";
            this.emCheckEdit_CenterStatements.Properties.Caption = "中报";
            this.emCheckEdit_CenterStatements.Size = new System.Drawing.Size(49, 19);
            this.emCheckEdit_CenterStatements.TabIndex = 1;
            // 
            // emCheckEdit_ThirdQuartor
            // 
            this.emCheckEdit_ThirdQuartor.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.emCheckEdit_ThirdQuartor.Location = new System.Drawing.Point(113, 3);
            this.emCheckEdit_ThirdQuartor.Name = "emCheckEdit_ThirdQuartor";
            this.emCheckEdit_ThirdQuartor.Properties.Caption = "三季";
            this.emCheckEdit_ThirdQuartor.Size = new System.Drawing.Size(49, 19);
            this.emCheckEdit_ThirdQuartor.TabIndex = 2;
            // 
            // emCheckEdit_AnnualStatements
            // 
            this.emCheckEdit_AnnualStatements.Location = new System.Drawing.Point(168, 3);
            this.emCheckEdit_AnnualStatements.Name = "emCheckEdit_AnnualStatements";
            this.emCheckEdit_AnnualStatements.Properties.Caption = "年报";
            this.emCheckEdit_AnnualStatements.Size = new System.Drawing.Size(49, 19);
            this.emCheckEdit_AnnualStatements.TabIndex = 3;
            // 
            // spinEdit_StartYear
            // 
            this.spinEdit_StartYear.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.spinEdit_StartYear.CausesValidation = false;
            this.spinEdit_StartYear.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEdit_StartYear.Location = new System.Drawing.Point(109, 27);
            this.spinEdit_StartYear.Name = "spinEdit_StartYear";
            this.spinEdit_StartYear.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEdit_StartYear.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEdit_StartYear.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEdit_StartYear.Properties.IsFloatValue = false;
            this.spinEdit_StartYear.Properties.Mask.AutoComplete = DevExpress.XtraEditors.Mask.AutoCompleteType.Strong;
            this.spinEdit_StartYear.Properties.Mask.BeepOnError = true;
            this.spinEdit_StartYear.Properties.Mask.EditMask = "(20|19)[0-9]{2}";
            this.spinEdit_StartYear.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.spinEdit_StartYear.Properties.MaxLength = 4;
            this.spinEdit_StartYear.Size = new System.Drawing.Size(56, 21);
            this.spinEdit_StartYear.TabIndex = 6;
            // 
            // spinEdit_EndYear
            // 
            this.spinEdit_EndYear.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.spinEdit_EndYear.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEdit_EndYear.Location = new System.Drawing.Point(199, 27);
            this.spinEdit_EndYear.Name = "spinEdit_EndYear";
            this.spinEdit_EndYear.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEdit_EndYear.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEdit_EndYear.Properties.IsFloatValue = false;
            this.spinEdit_EndYear.Properties.Mask.EditMask = "(19|20)[0-9]{2}";
            this.spinEdit_EndYear.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.spinEdit_EndYear.Properties.MaxLength = 4;
            this.spinEdit_EndYear.Size = new System.Drawing.Size(56, 21);
            this.spinEdit_EndYear.TabIndex = 7;
            // 
            // treeList_StatementsPeriod
            // 
            this.treeList_StatementsPeriod.CustomizationRowCount = 30;
            this.treeList_StatementsPeriod.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList_StatementsPeriod.Location = new System.Drawing.Point(0, 80);
            this.treeList_StatementsPeriod.LookAndFeel.UseDefaultLookAndFeel = false;
            this.treeList_StatementsPeriod.LookAndFeel.UseWindowsXPTheme = true;
            this.treeList_StatementsPeriod.Margin = new System.Windows.Forms.Padding(0);
            this.treeList_StatementsPeriod.Name = "treeList_StatementsPeriod";
            this.treeList_StatementsPeriod.OptionsBehavior.Editable = false;
            this.treeList_StatementsPeriod.OptionsView.ShowCheckBoxes = true;
            this.treeList_StatementsPeriod.OptionsView.ShowColumns = false;
            this.treeList_StatementsPeriod.OptionsView.ShowHorzLines = false;
            this.treeList_StatementsPeriod.OptionsView.ShowIndicator = false;
            this.treeList_StatementsPeriod.OptionsView.ShowVertLines = false;
            this.treeList_StatementsPeriod.Size = new System.Drawing.Size(288, 196);
            this.treeList_StatementsPeriod.TabIndex = 1;
            // 
            // richTextBox_Description
            // 
            this.richTextBox_Description.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.richTextBox_Description.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox_Description.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox_Description.Location = new System.Drawing.Point(3, 279);
            this.richTextBox_Description.Name = "richTextBox_Description";
            this.richTextBox_Description.ReadOnly = true;
            this.richTextBox_Description.Size = new System.Drawing.Size(282, 32);
            this.richTextBox_Description.TabIndex = 2;
            this.richTextBox_Description.Text = "报告期说明：0630对于普通财务指标，为中报数据，对于单季度指标，为第二季度数据，其他以此类推。";
            // 
            // tableLayoutPanel_Sort_ReprotPeriod
            // 
            this.tableLayoutPanel_Sort_ReprotPeriod.ColumnCount = 2;
            this.tableLayoutPanel_Sort_ReprotPeriod.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel_Sort_ReprotPeriod.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel_Sort_ReprotPeriod.Controls.Add(this.groupBox_Sort, 0, 0);
            this.tableLayoutPanel_Sort_ReprotPeriod.Controls.Add(this.groupBox_ReportType, 1, 0);
            this.tableLayoutPanel_Sort_ReprotPeriod.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel_Sort_ReprotPeriod.Location = new System.Drawing.Point(0, 341);
            this.tableLayoutPanel_Sort_ReprotPeriod.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel_Sort_ReprotPeriod.Name = "tableLayoutPanel_Sort_ReprotPeriod";
            this.tableLayoutPanel_Sort_ReprotPeriod.RowCount = 1;
            this.tableLayoutPanel_Sort_ReprotPeriod.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_Sort_ReprotPeriod.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tableLayoutPanel_Sort_ReprotPeriod.Size = new System.Drawing.Size(300, 70);
            this.tableLayoutPanel_Sort_ReprotPeriod.TabIndex = 1;
            // 
            // groupBox_Sort
            // 
            this.groupBox_Sort.Controls.Add(this.radioButton_Descending);
            this.groupBox_Sort.Controls.Add(this.radioButton_Ascending);
            this.groupBox_Sort.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox_Sort.Location = new System.Drawing.Point(3, 3);
            this.groupBox_Sort.Name = "groupBox_Sort";
            this.groupBox_Sort.Size = new System.Drawing.Size(144, 64);
            this.groupBox_Sort.TabIndex = 0;
            this.groupBox_Sort.TabStop = false;
            this.groupBox_Sort.Text = "排序";
            // 
            // radioButton_Descending
            // 
            this.radioButton_Descending.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.radioButton_Descending.AutoSize = true;
            this.radioButton_Descending.Location = new System.Drawing.Point(28, 18);
            this.radioButton_Descending.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton_Descending.Name = "radioButton_Descending";
            this.radioButton_Descending.Size = new System.Drawing.Size(49, 18);
            this.radioButton_Descending.TabIndex = 0;
            this.radioButton_Descending.Text = "降序";
            this.radioButton_Descending.UseVisualStyleBackColor = true;
            // 
            // radioButton_Ascending
            // 
            this.radioButton_Ascending.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.radioButton_Ascending.AutoSize = true;
            this.radioButton_Ascending.Location = new System.Drawing.Point(28, 38);
            this.radioButton_Ascending.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton_Ascending.Name = "radioButton_Ascending";
            this.radioButton_Ascending.Size = new System.Drawing.Size(49, 18);
            this.radioButton_Ascending.TabIndex = 1;
            this.radioButton_Ascending.Text = "升序";
            this.radioButton_Ascending.UseVisualStyleBackColor = true;
            // 
            // groupBox_ReportType
            // 
            this.groupBox_ReportType.Controls.Add(this.radioButton_ParentCompanyStatements);
            this.groupBox_ReportType.Controls.Add(this.radioButton_ConsolidatedFinancialStatements);
            this.groupBox_ReportType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox_ReportType.Location = new System.Drawing.Point(153, 3);
            this.groupBox_ReportType.Name = "groupBox_ReportType";
            this.groupBox_ReportType.Size = new System.Drawing.Size(144, 64);
            this.groupBox_ReportType.TabIndex = 1;
            this.groupBox_ReportType.TabStop = false;
            this.groupBox_ReportType.Text = "报表类型";
            // 
            // radioButton_ParentCompanyStatements
            // 
            this.radioButton_ParentCompanyStatements.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.radioButton_ParentCompanyStatements.AutoSize = true;
            this.radioButton_ParentCompanyStatements.Location = new System.Drawing.Point(29, 38);
            this.radioButton_ParentCompanyStatements.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton_ParentCompanyStatements.Name = "radioButton_ParentCompanyStatements";
            this.radioButton_ParentCompanyStatements.Size = new System.Drawing.Size(85, 18);
            this.radioButton_ParentCompanyStatements.TabIndex = 0;
            this.radioButton_ParentCompanyStatements.TabStop = true;
            this.radioButton_ParentCompanyStatements.Text = "母公司报表";
            this.radioButton_ParentCompanyStatements.UseVisualStyleBackColor = true;
            // 
            // radioButton_ConsolidatedFinancialStatements
            // 
            this.radioButton_ConsolidatedFinancialStatements.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.radioButton_ConsolidatedFinancialStatements.AutoSize = true;
            this.radioButton_ConsolidatedFinancialStatements.Location = new System.Drawing.Point(29, 20);
            this.radioButton_ConsolidatedFinancialStatements.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton_ConsolidatedFinancialStatements.Name = "radioButton_ConsolidatedFinancialStatements";
            this.radioButton_ConsolidatedFinancialStatements.Size = new System.Drawing.Size(73, 18);
            this.radioButton_ConsolidatedFinancialStatements.TabIndex = 1;
            this.radioButton_ConsolidatedFinancialStatements.TabStop = true;
            this.radioButton_ConsolidatedFinancialStatements.Text = "合并报表";
            this.radioButton_ConsolidatedFinancialStatements.UseVisualStyleBackColor = true;
            // 
            // emLayoutControl_Buttons
            // 
            this.emLayoutControl_Buttons.Controls.Add(this.tableLayoutPanel3);
            this.emLayoutControl_Buttons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emLayoutControl_Buttons.Location = new System.Drawing.Point(0, 411);
            this.emLayoutControl_Buttons.Margin = new System.Windows.Forms.Padding(0);
            this.emLayoutControl_Buttons.Name = "emLayoutControl_Buttons";
            this.emLayoutControl_Buttons.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(700, 168, 250, 350);
            this.emLayoutControl_Buttons.Root = this.layoutControlGroup1;
            this.emLayoutControl_Buttons.Size = new System.Drawing.Size(300, 40);
            this.emLayoutControl_Buttons.TabIndex = 2;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 4;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.Controls.Add(this.emSimpleButton_MakeSure, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.emSimpleButton_Cancel, 3, 0);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 7);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(300, 33);
            this.tableLayoutPanel3.TabIndex = 4;
            // 
            // emSimpleButton_MakeSure
            // 
            this.emSimpleButton_MakeSure.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.emSimpleButton_MakeSure.Location = new System.Drawing.Point(150, 4);
            this.emSimpleButton_MakeSure.Margin = new System.Windows.Forms.Padding(0);
            this.emSimpleButton_MakeSure.Name = "emSimpleButton_MakeSure";
            this.emSimpleButton_MakeSure.Size = new System.Drawing.Size(74, 24);
            this.emSimpleButton_MakeSure.TabIndex = 0;
            this.emSimpleButton_MakeSure.Text = "确定";
            // 
            // emSimpleButton_Cancel
            // 
            this.emSimpleButton_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.emSimpleButton_Cancel.Location = new System.Drawing.Point(226, 4);
            this.emSimpleButton_Cancel.Margin = new System.Windows.Forms.Padding(0);
            this.emSimpleButton_Cancel.Name = "emSimpleButton_Cancel";
            this.emSimpleButton_Cancel.Size = new System.Drawing.Size(74, 24);
            this.emSimpleButton_Cancel.TabIndex = 1;
            this.emSimpleButton_Cancel.Text = "取消";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.simpleSeparator1});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 5, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(300, 40);
            this.layoutControlGroup1.Text = "layoutControlGroup1";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.tableLayoutPanel3;
            this.layoutControlItem1.CustomizationFormText = "layoutControlItem1";
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 2);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem1.Size = new System.Drawing.Size(300, 33);
            this.layoutControlItem1.Text = "layoutControlItem1";
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextToControlDistance = 0;
            this.layoutControlItem1.TextVisible = false;
            // 
            // simpleSeparator1
            // 
            this.simpleSeparator1.AllowHotTrack = false;
            this.simpleSeparator1.CustomizationFormText = "simpleSeparator1";
            this.simpleSeparator1.Location = new System.Drawing.Point(0, 0);
            this.simpleSeparator1.Name = "simpleSeparator1";
            this.simpleSeparator1.Size = new System.Drawing.Size(300, 2);
            this.simpleSeparator1.Spacing = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
            this.simpleSeparator1.Text = "simpleSeparator1";
            // 
            // barManager
            // 
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ExpandAll,
            this.CollapseAll});
            this.barManager.MaxItemId = 2;
            // 
            // ExpandAll
            // 
            this.ExpandAll.Caption = "全部展开";
            this.ExpandAll.Id = 0;
            this.ExpandAll.Name = "ExpandAll";
            // 
            // CollapseAll
            // 
            this.CollapseAll.Caption = "全部收缩";
            this.CollapseAll.Id = 1;
            this.CollapseAll.Name = "CollapseAll";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(300, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 451);
            this.barDockControlBottom.Size = new System.Drawing.Size(300, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 451);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(300, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 451);
            // 
            // popupMenu
            // 
            this.popupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.ExpandAll, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.CollapseAll, true)});
            this.popupMenu.Manager = this.barManager;
            this.popupMenu.Name = "popupMenu";
            // 
            // PeriodSelector
            // 
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "PeriodSelector";
            this.Size = new System.Drawing.Size(300, 451);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.groupBox_ReportingPeriod.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.tableLayoutPanel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.emCheckEdit_FirstQuarter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emCheckEdit_CenterStatements.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emCheckEdit_ThirdQuartor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emCheckEdit_AnnualStatements.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_StartYear.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_EndYear.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeList_StatementsPeriod)).EndInit();
            this.tableLayoutPanel_Sort_ReprotPeriod.ResumeLayout(false);
            this.groupBox_Sort.ResumeLayout(false);
            this.groupBox_Sort.PerformLayout();
            this.groupBox_ReportType.ResumeLayout(false);
            this.groupBox_ReportType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.emLayoutControl_Buttons)).EndInit();
            this.emLayoutControl_Buttons.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox groupBox_ReportingPeriod;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_Sort_ReprotPeriod;
        private System.Windows.Forms.GroupBox groupBox_Sort;
        private System.Windows.Forms.GroupBox groupBox_ReportType;
        private DevExpress.XtraLayout.LayoutControl emLayoutControl_Buttons;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.SimpleSeparator simpleSeparator1;
        private DevExpress.XtraEditors.SimpleButton emSimpleButton_MakeSure;
        private DevExpress.XtraEditors.SimpleButton emSimpleButton_Cancel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.RadioButton radioButton_Descending;
        private System.Windows.Forms.RadioButton radioButton_Ascending;
        private System.Windows.Forms.RadioButton radioButton_ParentCompanyStatements;
        private System.Windows.Forms.RadioButton radioButton_ConsolidatedFinancialStatements;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private DevExpress.XtraEditors.LabelControl emLabelControl_YearRange;
        private System.Windows.Forms.RadioButton radioButton_All;
        private System.Windows.Forms.RadioButton radioButton_Customize;
        private DevExpress.XtraEditors.LabelControl emLabelControl_YearTo;
        private DevExpress.XtraEditors.LabelControl emLabelControl_YearEnd;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private DevExpress.XtraEditors.CheckEdit emCheckEdit_FirstQuarter;
        private DevExpress.XtraEditors.CheckEdit emCheckEdit_CenterStatements;
        private DevExpress.XtraEditors.CheckEdit emCheckEdit_ThirdQuartor;
        private DevExpress.XtraEditors.CheckEdit emCheckEdit_AnnualStatements;
        private DevExpress.XtraTreeList.TreeList treeList_StatementsPeriod;
        private DevExpress.XtraEditors.SpinEdit spinEdit_StartYear;
        private DevExpress.XtraEditors.SpinEdit spinEdit_EndYear;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.PopupMenu popupMenu;
        private DevExpress.XtraBars.BarButtonItem CollapseAll;
        private DevExpress.XtraBars.BarButtonItem ExpandAll;
        private System.Windows.Forms.RichTextBox richTextBox_Description;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
    }
}

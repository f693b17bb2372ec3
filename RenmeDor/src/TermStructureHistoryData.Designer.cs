namespace RenmeDor
{
    partial class TermStructureHistoryData
    {
        /// <summary>
        /// 必需的设计器变量
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TermStructureHistoryData));
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.buttonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.buttonNext = new DevExpress.XtraEditors.SimpleButton();
            this.buttonPrevious = new DevExpress.XtraEditors.SimpleButton();
            this.buttonPreview = new DevExpress.XtraEditors.SimpleButton();
            this.xtraTabControl = new CyriTo.EMTabControl();
            this.xtraTabFirstStep = new CyriTo.EMTabPage();
            this.panelSelectCurve = new DevExpress.XtraEditors.PanelControl();
            this.buttonMoveAllLeft = new DevExpress.XtraEditors.SimpleButton();
            this.buttonMoveLeft = new DevExpress.XtraEditors.SimpleButton();
            this.buttonMoveAllRight = new DevExpress.XtraEditors.SimpleButton();
            this.buttonMoveRight = new DevExpress.XtraEditors.SimpleButton();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.lblCount = new DevExpress.XtraEditors.LabelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.labelSelectedTotal = new DevExpress.XtraEditors.LabelControl();
            this.listBoxSelected = new DevExpress.XtraEditors.ListBoxControl();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.treeListCurves = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.xtraTabSecondStep = new CyriTo.EMTabPage();
            this.groupControl7 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxKYear = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxNYear = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl6 = new DevExpress.XtraEditors.GroupControl();
            this.comboBoxEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.spinEdit2 = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.spinEdit1 = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl5 = new DevExpress.XtraEditors.GroupControl();
            this.radioGroup2 = new DevExpress.XtraEditors.RadioGroup();
            this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
            this.radioGroup1 = new DevExpress.XtraEditors.RadioGroup();
            this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
            this.dateEdit2 = new DevExpress.XtraEditors.DateEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPreview = new CyriTo.EMTabPage();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).BeginInit();
            this.xtraTabControl.SuspendLayout();
            this.xtraTabFirstStep.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelSelectCurve)).BeginInit();
            this.panelSelectCurve.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxSelected)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeListCurves)).BeginInit();
            this.xtraTabSecondStep.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl7)).BeginInit();
            this.groupControl7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxKYear.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxNYear.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl6)).BeginInit();
            this.groupControl6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl5)).BeginInit();
            this.groupControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
            this.groupControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
            this.groupControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.buttonCancel);
            this.panelControl1.Controls.Add(this.buttonNext);
            this.panelControl1.Controls.Add(this.buttonPrevious);
            this.panelControl1.Controls.Add(this.buttonPreview);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Location = new System.Drawing.Point(0, 310);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(784, 32);
            this.panelControl1.TabIndex = 0;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(697, 5);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNext.Enabled = false;
            this.buttonNext.Location = new System.Drawing.Point(616, 5);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(75, 23);
            this.buttonNext.TabIndex = 2;
            this.buttonNext.Text = "下一步";
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonPrevious
            // 
            this.buttonPrevious.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPrevious.Enabled = false;
            this.buttonPrevious.Location = new System.Drawing.Point(535, 5);
            this.buttonPrevious.Name = "buttonPrevious";
            this.buttonPrevious.Size = new System.Drawing.Size(75, 23);
            this.buttonPrevious.TabIndex = 1;
            this.buttonPrevious.Text = "上一步";
            this.buttonPrevious.Click += new System.EventHandler(this.buttonPrevious_Click);
            // 
            // buttonPreview
            // 
            this.buttonPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonPreview.Location = new System.Drawing.Point(12, 5);
            this.buttonPreview.Name = "buttonPreview";
            this.buttonPreview.Size = new System.Drawing.Size(75, 23);
            this.buttonPreview.TabIndex = 0;
            this.buttonPreview.Text = "预览模板";
            this.buttonPreview.Click += new System.EventHandler(this.buttonPreview_Click);
            // 
            // xtraTabControl
            // 
            this.xtraTabControl.AlwaysShowClose = false;
            this.xtraTabControl.AlwaysShowMenuGlyph = false;
            this.xtraTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xtraTabControl.HeaderPosition = CyriTo.TabHeaderPosition.Top;
            this.xtraTabControl.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl.LockTabControl = false;
            this.xtraTabControl.Name = "xtraTabControl";
            this.xtraTabControl.SelectedTabPage = this.xtraTabFirstStep;
            this.xtraTabControl.SelectedTabPageIndex = 0;
            this.xtraTabControl.ShowTabHeader = false;
            this.xtraTabControl.Size = new System.Drawing.Size(784, 310);
            this.xtraTabControl.TabHeaderStyle = CyriTo.TabHeaderStyle.Flat;
            this.xtraTabControl.TabIndex = 3;
            this.xtraTabControl.TabPages.AddRange(new CyriTo.EMTabPage[] {
            this.xtraTabFirstStep,
            this.xtraTabSecondStep,
            this.xtraTabPreview});
            // 
            // xtraTabFirstStep
            // 
            this.xtraTabFirstStep.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabFirstStep.Controls.Add(this.panelSelectCurve);
            this.xtraTabFirstStep.IsDrawn = true;
            this.xtraTabFirstStep.Name = "xtraTabFirstStep";
            this.xtraTabFirstStep.Selected = true;
            this.xtraTabFirstStep.Size = new System.Drawing.Size(784, 310);
            this.xtraTabFirstStep.TabIndex = 0;
            this.xtraTabFirstStep.Text = "FirstStep";
            this.xtraTabFirstStep.Title = "FirstStep";
            // 
            // panelSelectCurve
            // 
            this.panelSelectCurve.Controls.Add(this.buttonMoveAllLeft);
            this.panelSelectCurve.Controls.Add(this.buttonMoveLeft);
            this.panelSelectCurve.Controls.Add(this.buttonMoveAllRight);
            this.panelSelectCurve.Controls.Add(this.buttonMoveRight);
            this.panelSelectCurve.Controls.Add(this.groupControl2);
            this.panelSelectCurve.Controls.Add(this.groupControl1);
            this.panelSelectCurve.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSelectCurve.Location = new System.Drawing.Point(0, 0);
            this.panelSelectCurve.Name = "panelSelectCurve";
            this.panelSelectCurve.Size = new System.Drawing.Size(784, 310);
            this.panelSelectCurve.TabIndex = 3;
            // 
            // buttonMoveAllLeft
            // 
            this.buttonMoveAllLeft.Location = new System.Drawing.Point(364, 226);
            this.buttonMoveAllLeft.Name = "buttonMoveAllLeft";
            this.buttonMoveAllLeft.Size = new System.Drawing.Size(55, 23);
            this.buttonMoveAllLeft.TabIndex = 5;
            this.buttonMoveAllLeft.Text = "<<";
            this.buttonMoveAllLeft.Click += new System.EventHandler(this.buttonMoveAllLeft_Click);
            // 
            // buttonMoveLeft
            // 
            this.buttonMoveLeft.Location = new System.Drawing.Point(364, 197);
            this.buttonMoveLeft.Name = "buttonMoveLeft";
            this.buttonMoveLeft.Size = new System.Drawing.Size(55, 23);
            this.buttonMoveLeft.TabIndex = 4;
            this.buttonMoveLeft.Text = "<";
            this.buttonMoveLeft.Click += new System.EventHandler(this.buttonMoveLeft_Click);
            // 
            // buttonMoveAllRight
            // 
            this.buttonMoveAllRight.Location = new System.Drawing.Point(364, 103);
            this.buttonMoveAllRight.Name = "buttonMoveAllRight";
            this.buttonMoveAllRight.Size = new System.Drawing.Size(55, 23);
            this.buttonMoveAllRight.TabIndex = 3;
            this.buttonMoveAllRight.Text = ">>";
            this.buttonMoveAllRight.Click += new System.EventHandler(this.buttonMoveAllRight_Click);
            // 
            // buttonMoveRight
            // 
            this.buttonMoveRight.Location = new System.Drawing.Point(364, 74);
            this.buttonMoveRight.Name = "buttonMoveRight";
            this.buttonMoveRight.Size = new System.Drawing.Size(55, 23);
            this.buttonMoveRight.TabIndex = 2;
            this.buttonMoveRight.Text = ">";
            this.buttonMoveRight.Click += new System.EventHandler(this.buttonMoveRight_Click);
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.lblCount);
            this.groupControl2.Controls.Add(this.labelControl10);
            this.groupControl2.Controls.Add(this.labelSelectedTotal);
            this.groupControl2.Controls.Add(this.listBoxSelected);
            this.groupControl2.Dock = System.Windows.Forms.DockStyle.Right;
            this.groupControl2.Location = new System.Drawing.Point(425, 2);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(357, 306);
            this.groupControl2.TabIndex = 1;
            this.groupControl2.Text = "选中项";
            // 
            // lblCount
            // 
            this.lblCount.Location = new System.Drawing.Point(313, 4);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(17, 14);
            this.lblCount.TabIndex = 2;
            this.lblCount.Text = "[0]";
            // 
            // labelControl10
            // 
            this.labelControl10.Location = new System.Drawing.Point(284, 4);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(24, 14);
            this.labelControl10.TabIndex = 2;
            this.labelControl10.Text = "总数";
            // 
            // labelSelectedTotal
            // 
            this.labelSelectedTotal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSelectedTotal.Appearance.ForeColor = System.Drawing.Color.Red;
            this.labelSelectedTotal.Location = new System.Drawing.Point(-596, 3);
            this.labelSelectedTotal.Name = "labelSelectedTotal";
            this.labelSelectedTotal.Size = new System.Drawing.Size(41, 14);
            this.labelSelectedTotal.TabIndex = 0;
            this.labelSelectedTotal.Text = "总数[0]";
            // 
            // listBoxSelected
            // 
            this.listBoxSelected.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxSelected.Location = new System.Drawing.Point(2, 23);
            this.listBoxSelected.Name = "listBoxSelected";
            this.listBoxSelected.Size = new System.Drawing.Size(353, 281);
            this.listBoxSelected.TabIndex = 1;
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.treeListCurves);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupControl1.Location = new System.Drawing.Point(2, 2);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(356, 306);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "待选曲线";
            // 
            // treeListCurves
            // 
            this.treeListCurves.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.treeListCurves.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn});
            this.treeListCurves.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeListCurves.KeyFieldName = "Id";
            this.treeListCurves.Location = new System.Drawing.Point(2, 23);
            this.treeListCurves.Name = "treeListCurves";
            this.treeListCurves.OptionsBehavior.Editable = false;
            this.treeListCurves.OptionsSelection.MultiSelect = true;
            this.treeListCurves.OptionsView.ShowColumns = false;
            this.treeListCurves.OptionsView.ShowIndentAsRowStyle = true;
            this.treeListCurves.OptionsView.ShowIndicator = false;
            this.treeListCurves.ParentFieldName = "PId";
            this.treeListCurves.PreviewFieldName = "Name";
            this.treeListCurves.RootValue = " ";
            this.treeListCurves.Size = new System.Drawing.Size(352, 281);
            this.treeListCurves.TabIndex = 1;
            this.treeListCurves.DoubleClick += new System.EventHandler(this.treeListCurves_DoubleClick);
            // 
            // treeListColumn
            // 
            this.treeListColumn.Caption = "name";
            this.treeListColumn.FieldName = "Name";
            this.treeListColumn.Name = "treeListColumn";
            this.treeListColumn.Visible = true;
            this.treeListColumn.VisibleIndex = 0;
            // 
            // xtraTabSecondStep
            // 
            this.xtraTabSecondStep.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabSecondStep.Controls.Add(this.groupControl7);
            this.xtraTabSecondStep.Controls.Add(this.groupControl6);
            this.xtraTabSecondStep.Controls.Add(this.groupControl5);
            this.xtraTabSecondStep.Controls.Add(this.groupControl4);
            this.xtraTabSecondStep.Controls.Add(this.groupControl3);
            this.xtraTabSecondStep.IsDrawn = true;
            this.xtraTabSecondStep.Name = "xtraTabSecondStep";
            this.xtraTabSecondStep.Size = new System.Drawing.Size(784, 310);
            this.xtraTabSecondStep.TabIndex = 1;
            this.xtraTabSecondStep.Text = "SecondStep";
            this.xtraTabSecondStep.Title = "SecondStep";
            // 
            // groupControl7
            // 
            this.groupControl7.Controls.Add(this.labelControl9);
            this.groupControl7.Controls.Add(this.comboBoxKYear);
            this.groupControl7.Controls.Add(this.labelControl5);
            this.groupControl7.Controls.Add(this.comboBoxNYear);
            this.groupControl7.Controls.Add(this.labelControl6);
            this.groupControl7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl7.Location = new System.Drawing.Point(0, 253);
            this.groupControl7.Name = "groupControl7";
            this.groupControl7.Size = new System.Drawing.Size(784, 57);
            this.groupControl7.TabIndex = 4;
            this.groupControl7.Text = "远期期限";
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(231, 28);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(12, 14);
            this.labelControl9.TabIndex = 11;
            this.labelControl9.Text = "年";
            // 
            // comboBoxKYear
            // 
            this.comboBoxKYear.EditValue = "K";
            this.comboBoxKYear.Location = new System.Drawing.Point(172, 25);
            this.comboBoxKYear.Name = "comboBoxKYear";
            this.comboBoxKYear.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxKYear.Properties.Items.AddRange(new object[] {
            "K",
            "1",
            "2",
            "3",
            "4",
            "5"});
            this.comboBoxKYear.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboBoxKYear.Size = new System.Drawing.Size(49, 21);
            this.comboBoxKYear.TabIndex = 10;
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(138, 28);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(24, 14);
            this.labelControl5.TabIndex = 9;
            this.labelControl5.Text = "年后";
            // 
            // comboBoxNYear
            // 
            this.comboBoxNYear.EditValue = "N";
            this.comboBoxNYear.Location = new System.Drawing.Point(79, 25);
            this.comboBoxNYear.Name = "comboBoxNYear";
            this.comboBoxNYear.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxNYear.Properties.Items.AddRange(new object[] {
            "N",
            "1",
            "2",
            "3",
            "4",
            "5"});
            this.comboBoxNYear.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboBoxNYear.Size = new System.Drawing.Size(49, 21);
            this.comboBoxNYear.TabIndex = 8;
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(11, 28);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(48, 14);
            this.labelControl6.TabIndex = 1;
            this.labelControl6.Text = "远期期限";
            // 
            // groupControl6
            // 
            this.groupControl6.Controls.Add(this.comboBoxEdit1);
            this.groupControl6.Controls.Add(this.labelControl8);
            this.groupControl6.Controls.Add(this.labelControl7);
            this.groupControl6.Controls.Add(this.spinEdit2);
            this.groupControl6.Controls.Add(this.labelControl4);
            this.groupControl6.Controls.Add(this.spinEdit1);
            this.groupControl6.Controls.Add(this.labelControl3);
            this.groupControl6.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupControl6.Location = new System.Drawing.Point(0, 172);
            this.groupControl6.Name = "groupControl6";
            this.groupControl6.Size = new System.Drawing.Size(784, 81);
            this.groupControl6.TabIndex = 3;
            this.groupControl6.Text = "导出期限";
            // 
            // comboBoxEdit1
            // 
            this.comboBoxEdit1.EditValue = "关键年期";
            this.comboBoxEdit1.Location = new System.Drawing.Point(113, 55);
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit1.Properties.Items.AddRange(new object[] {
            "关键年期",
            "0.1",
            "0.2",
            "0.5",
            "1"});
            this.comboBoxEdit1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboBoxEdit1.Size = new System.Drawing.Size(100, 21);
            this.comboBoxEdit1.TabIndex = 7;
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(11, 58);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(82, 14);
            this.labelControl8.TabIndex = 6;
            this.labelControl8.Text = "期限间隔(步长)";
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(259, 28);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(36, 14);
            this.labelControl7.TabIndex = 5;
            this.labelControl7.Text = "的数据";
            // 
            // spinEdit2
            // 
            this.spinEdit2.EditValue = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.spinEdit2.Location = new System.Drawing.Point(153, 25);
            this.spinEdit2.Name = "spinEdit2";
            this.spinEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEdit2.Properties.DisplayFormat.FormatString = "f1";
            this.spinEdit2.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEdit2.Properties.EditFormat.FormatString = "f1";
            this.spinEdit2.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEdit2.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.spinEdit2.Properties.MaxValue = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.spinEdit2.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.spinEdit2_EditValueChanging);
            this.spinEdit2.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.spinEdit2.Size = new System.Drawing.Size(100, 21);
            this.spinEdit2.TabIndex = 4;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(135, 28);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(12, 14);
            this.labelControl4.TabIndex = 3;
            this.labelControl4.Text = "到";
            // 
            // spinEdit1
            // 
            this.spinEdit1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEdit1.Location = new System.Drawing.Point(29, 25);
            this.spinEdit1.Name = "spinEdit1";
            this.spinEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEdit1.Properties.DisplayFormat.FormatString = "f1";
            this.spinEdit1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEdit1.Properties.EditFormat.FormatString = "f1";
            this.spinEdit1.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEdit1.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.spinEdit1.Properties.MaxValue = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.spinEdit1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.spinEdit1.Size = new System.Drawing.Size(100, 21);
            this.spinEdit1.TabIndex = 2;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(11, 28);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(12, 14);
            this.labelControl3.TabIndex = 1;
            this.labelControl3.Text = "从";
            // 
            // groupControl5
            // 
            this.groupControl5.Controls.Add(this.radioGroup2);
            this.groupControl5.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupControl5.Location = new System.Drawing.Point(0, 112);
            this.groupControl5.Name = "groupControl5";
            this.groupControl5.Size = new System.Drawing.Size(784, 60);
            this.groupControl5.TabIndex = 2;
            this.groupControl5.Text = "数据提取方式";
            // 
            // radioGroup2
            // 
            this.radioGroup2.Location = new System.Drawing.Point(11, 25);
            this.radioGroup2.Name = "radioGroup2";
            this.radioGroup2.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "周期最后一天"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "周期平均")});
            this.radioGroup2.Size = new System.Drawing.Size(230, 28);
            this.radioGroup2.TabIndex = 1;
            // 
            // groupControl4
            // 
            this.groupControl4.Controls.Add(this.radioGroup1);
            this.groupControl4.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupControl4.Location = new System.Drawing.Point(0, 55);
            this.groupControl4.Name = "groupControl4";
            this.groupControl4.Size = new System.Drawing.Size(784, 57);
            this.groupControl4.TabIndex = 1;
            this.groupControl4.Text = "统计周期";
            // 
            // radioGroup1
            // 
            this.radioGroup1.Location = new System.Drawing.Point(11, 23);
            this.radioGroup1.Name = "radioGroup1";
            this.radioGroup1.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "日"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "周"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "月")});
            this.radioGroup1.Size = new System.Drawing.Size(230, 28);
            this.radioGroup1.TabIndex = 0;
            // 
            // groupControl3
            // 
            this.groupControl3.Controls.Add(this.dateEdit2);
            this.groupControl3.Controls.Add(this.labelControl2);
            this.groupControl3.Controls.Add(this.dateEdit1);
            this.groupControl3.Controls.Add(this.labelControl1);
            this.groupControl3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupControl3.Location = new System.Drawing.Point(0, 0);
            this.groupControl3.Name = "groupControl3";
            this.groupControl3.Size = new System.Drawing.Size(784, 55);
            this.groupControl3.TabIndex = 0;
            this.groupControl3.Text = "时间范围";
            // 
            // dateEdit2
            // 
            this.dateEdit2.EditValue = null;
            this.dateEdit2.Location = new System.Drawing.Point(257, 28);
            this.dateEdit2.Name = "dateEdit2";
            this.dateEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEdit2.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEdit2.Size = new System.Drawing.Size(100, 21);
            this.dateEdit2.TabIndex = 3;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(189, 31);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(48, 14);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "截至日期";
            // 
            // dateEdit1
            // 
            this.dateEdit1.EditValue = null;
            this.dateEdit1.Location = new System.Drawing.Point(79, 28);
            this.dateEdit1.Name = "dateEdit1";
            this.dateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEdit1.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEdit1.Size = new System.Drawing.Size(100, 21);
            this.dateEdit1.TabIndex = 1;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(11, 31);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "起始日期";
            // 
            // xtraTabPreview
            // 
            this.xtraTabPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPreview.IsDrawn = true;
            this.xtraTabPreview.Name = "xtraTabPreview";
            this.xtraTabPreview.Size = new System.Drawing.Size(784, 310);
            this.xtraTabPreview.TabIndex = 2;
            this.xtraTabPreview.Text = "xtraTabPreview";
            this.xtraTabPreview.Title = "xtraTabPreview";
            // 
            // TermStructureHistoryData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 342);
            this.Controls.Add(this.xtraTabControl);
            this.Controls.Add(this.panelControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(800, 380);
            this.MinimumSize = new System.Drawing.Size(792, 369);
            this.Name = "TermStructureHistoryData";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "导出历史数据";
            this.Load += new System.EventHandler(this.TermStructureHistoryData_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).EndInit();
            this.xtraTabControl.ResumeLayout(false);
            this.xtraTabFirstStep.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelSelectCurve)).EndInit();
            this.panelSelectCurve.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.groupControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxSelected)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeListCurves)).EndInit();
            this.xtraTabSecondStep.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl7)).EndInit();
            this.groupControl7.ResumeLayout(false);
            this.groupControl7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxKYear.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxNYear.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl6)).EndInit();
            this.groupControl6.ResumeLayout(false);
            this.groupControl6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl5)).EndInit();
            this.groupControl5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
            this.groupControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
            this.groupControl3.ResumeLayout(false);
            this.groupControl3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton buttonCancel;
        private DevExpress.XtraEditors.SimpleButton buttonNext;
        private DevExpress.XtraEditors.SimpleButton buttonPrevious;
        private DevExpress.XtraEditors.SimpleButton buttonPreview;
        private CyriTo.EMTabControl xtraTabControl;
        private CyriTo.EMTabPage xtraTabSecondStep;
        private DevExpress.XtraEditors.GroupControl groupControl7;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxKYear;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxNYear;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.GroupControl groupControl6;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit1;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.SpinEdit spinEdit2;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.SpinEdit spinEdit1;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.GroupControl groupControl5;
        private DevExpress.XtraEditors.RadioGroup radioGroup2;
        private DevExpress.XtraEditors.GroupControl groupControl4;
        private DevExpress.XtraEditors.RadioGroup radioGroup1;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        private DevExpress.XtraEditors.DateEdit dateEdit2;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.DateEdit dateEdit1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private CyriTo.EMTabPage xtraTabPreview;
        private CyriTo.EMTabPage xtraTabFirstStep;
        private DevExpress.XtraEditors.PanelControl panelSelectCurve;
        private DevExpress.XtraEditors.SimpleButton buttonMoveAllLeft;
        private DevExpress.XtraEditors.SimpleButton buttonMoveLeft;
        private DevExpress.XtraEditors.SimpleButton buttonMoveAllRight;
        private DevExpress.XtraEditors.SimpleButton buttonMoveRight;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.LabelControl labelSelectedTotal;
        private DevExpress.XtraEditors.ListBoxControl listBoxSelected;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraTreeList.TreeList treeListCurves;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn;
        private DevExpress.XtraEditors.LabelControl lblCount;
        private DevExpress.XtraEditors.LabelControl labelControl10;
    }
}

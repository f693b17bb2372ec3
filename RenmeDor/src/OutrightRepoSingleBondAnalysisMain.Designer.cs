namespace RenmeDor
{
    partial class OutrightRepoSingleBondAnalysisMain
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.ucGridBondInfo = new UCGridKeyValue();
            this.panel10 = new DevExpress.XtraEditors.PanelControl();
            this.ucGridSell = new UCGridVertical();
            this.panelSell = new DevExpress.XtraEditors.PanelControl();
            this.checkSell = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.popupContainerControl1 = new DevExpress.XtraEditors.PopupContainerControl();
            this.treeListRepoCode = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumnName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ucGridRepurchase = new UCGridVertical();
            this.ucGridTradeInfo = new UCGridVertical();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.buttonSave = new DevExpress.XtraEditors.SimpleButton();
            this.buttonCalculate = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.textRepperiod = new DevExpress.XtraEditors.TextEdit();
            this.popupRepoCode = new DevExpress.XtraEditors.PopupContainerEdit();
            this.checkTax = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelModel = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxModel = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.buttonBondCode = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.xtraTabPage5 = new CyriTo.EMTabPage();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panel10)).BeginInit();
            this.panel10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelSell)).BeginInit();
            this.panelSell.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkSell.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControl1)).BeginInit();
            this.popupContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeListRepoCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textRepperiod.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupRepoCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkTax.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxModel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBondCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.splitContainerControl1);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(1120, 564);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new System.Drawing.Point(2, 2);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.ucGridBondInfo);
            this.splitContainerControl1.Panel1.Controls.Add(this.panel10);
            this.splitContainerControl1.Panel1.Controls.Add(this.popupContainerControl1);
            this.splitContainerControl1.Panel1.Controls.Add(this.ucGridRepurchase);
            this.splitContainerControl1.Panel1.Controls.Add(this.ucGridTradeInfo);
            this.splitContainerControl1.Panel1.Controls.Add(this.panelControl2);
            this.splitContainerControl1.Panel1.Controls.Add(this.panelControl1);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(1116, 560);
            this.splitContainerControl1.SplitterPosition = 383;
            this.splitContainerControl1.TabIndex = 4;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // ucGridBondInfo
            // 
            this.ucGridBondInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridBondInfo.GridView = null;
            this.ucGridBondInfo.Location = new System.Drawing.Point(1032, 55);
            this.ucGridBondInfo.Name = "ucGridBondInfo";
            this.ucGridBondInfo.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.ucGridBondInfo.Size = new System.Drawing.Size(84, 299);
            this.ucGridBondInfo.TabIndex = 0;
            this.ucGridBondInfo.GridViewShowingEditor += new UCGridKeyValue.GridViewShowingEditorHandler(this.ucGridBondInfo_GridViewShowingEditor);
            this.ucGridBondInfo.GridViewCustomRowCellEdit += new UCGridKeyValue.GridViewCustomRowCellEditHandler(this.ucGridBondInfo_GridViewCustomRowCellEdit);
            this.ucGridBondInfo.GridViewCustomDrawCell += new UCGridKeyValue.GridViewCustomDrawCellHandler(this.ucGridBondInfo_GridViewCustomDrawCell);
            // 
            // panel10
            // 
            this.panel10.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.panel10.Controls.Add(this.ucGridSell);
            this.panel10.Controls.Add(this.panelSell);
            this.panel10.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel10.Location = new System.Drawing.Point(765, 55);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(267, 299);
            this.panel10.TabIndex = 6;
            // 
            // ucGridSell
            // 
            this.ucGridSell.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridSell.Location = new System.Drawing.Point(2, 26);
            this.ucGridSell.Name = "ucGridSell";
            this.ucGridSell.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.ucGridSell.Size = new System.Drawing.Size(263, 271);
            this.ucGridSell.TabIndex = 9;
            this.ucGridSell.GridShowingEditor += new UCGridVertical.GridShowingEditorHandler(this.ucGridSell_GridShowingEditor);
            this.ucGridSell.GridCellValueChanged += new UCGridVertical.GridCellValueChangedHandler(this.ucGridSell_GridCellValueChanged);
            this.ucGridSell.GridCustomRecordCellEdit += new UCGridVertical.GridCustomRecordCellEditHandler(this.ucGridSell_GridCustomRecordCellEdit);
            this.ucGridSell.GridCustomDrawRowValueCell += new UCGridVertical.GridCustomDrawRowValueCellHandler(this.ucGridSell_GridCustomDrawRowValueCell);
            // 
            // panelSell
            // 
            this.panelSell.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelSell.Controls.Add(this.checkSell);
            this.panelSell.Controls.Add(this.labelControl4);
            this.panelSell.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSell.Location = new System.Drawing.Point(2, 2);
            this.panelSell.Name = "panelSell";
            this.panelSell.Size = new System.Drawing.Size(263, 24);
            this.panelSell.TabIndex = 8;
            // 
            // checkSell
            // 
            this.checkSell.Location = new System.Drawing.Point(5, 2);
            this.checkSell.Name = "checkSell";
            this.checkSell.Properties.Caption = "卖出抵押券";
            this.checkSell.Size = new System.Drawing.Size(100, 19);
            this.checkSell.TabIndex = 0;
            this.checkSell.CheckedChanged += new System.EventHandler(this.checkSell_CheckedChanged);
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(131, 4);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(48, 13);
            this.labelControl4.TabIndex = 1;
            this.labelControl4.Text = "逆回购方";
            // 
            // popupContainerControl1
            // 
            this.popupContainerControl1.Controls.Add(this.treeListRepoCode);
            this.popupContainerControl1.Location = new System.Drawing.Point(99, 62);
            this.popupContainerControl1.Name = "popupContainerControl1";
            this.popupContainerControl1.Size = new System.Drawing.Size(200, 283);
            this.popupContainerControl1.TabIndex = 5;
            // 
            // treeListRepoCode
            // 
            this.treeListRepoCode.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumnName,
            this.treeListColumnCode});
            this.treeListRepoCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeListRepoCode.Location = new System.Drawing.Point(0, 0);
            this.treeListRepoCode.Name = "treeListRepoCode";
            this.treeListRepoCode.OptionsBehavior.Editable = false;
            this.treeListRepoCode.OptionsView.ShowColumns = false;
            this.treeListRepoCode.OptionsView.ShowHorzLines = false;
            this.treeListRepoCode.OptionsView.ShowIndicator = false;
            this.treeListRepoCode.OptionsView.ShowVertLines = false;
            this.treeListRepoCode.Size = new System.Drawing.Size(200, 283);
            this.treeListRepoCode.TabIndex = 1;
            this.treeListRepoCode.DoubleClick += new System.EventHandler(this.treeListRepoCode_DoubleClick);
            // 
            // treeListColumnName
            // 
            this.treeListColumnName.Caption = "treeListColumn1";
            this.treeListColumnName.FieldName = "name";
            this.treeListColumnName.Name = "treeListColumnName";
            this.treeListColumnName.Visible = true;
            this.treeListColumnName.VisibleIndex = 0;
            // 
            // treeListColumnCode
            // 
            this.treeListColumnCode.Caption = "treeListColumn1";
            this.treeListColumnCode.FieldName = "code";
            this.treeListColumnCode.Name = "treeListColumnCode";
            // 
            // ucGridRepurchase
            // 
            this.ucGridRepurchase.Dock = System.Windows.Forms.DockStyle.Left;
            this.ucGridRepurchase.Location = new System.Drawing.Point(431, 55);
            this.ucGridRepurchase.Name = "ucGridRepurchase";
            this.ucGridRepurchase.Size = new System.Drawing.Size(334, 299);
            this.ucGridRepurchase.TabIndex = 3;
            this.ucGridRepurchase.GridCustomDrawRowValueCell += new UCGridVertical.GridCustomDrawRowValueCellHandler(this.ucGridRepurchase_GridCustomDrawRowValueCell);
            // 
            // ucGridTradeInfo
            // 
            this.ucGridTradeInfo.Dock = System.Windows.Forms.DockStyle.Left;
            this.ucGridTradeInfo.Location = new System.Drawing.Point(0, 55);
            this.ucGridTradeInfo.Name = "ucGridTradeInfo";
            this.ucGridTradeInfo.Size = new System.Drawing.Size(431, 299);
            this.ucGridTradeInfo.TabIndex = 2;
            this.ucGridTradeInfo.GridShowingEditor += new UCGridVertical.GridShowingEditorHandler(this.ucGridTradeInfo_GridShowingEditor);
            this.ucGridTradeInfo.GridCellValueChanged += new UCGridVertical.GridCellValueChangedHandler(this.ucGridTradeInfo_GridCellValueChanged);
            this.ucGridTradeInfo.GridCustomRecordCellEdit += new UCGridVertical.GridCustomRecordCellEditHandler(this.ucGridTradeInfo_GridCustomRecordCellEdit);
            this.ucGridTradeInfo.GridCustomRecordCellEditForEditing += new UCGridVertical.GridCustomRecordCellEditForEditingHandler(this.ucGridTradeInfo_GridCustomRecordCellEditForEditing);
            this.ucGridTradeInfo.GridCustomDrawRowValueCell += new UCGridVertical.GridCustomDrawRowValueCellHandler(this.ucGridTradeInfo_GridCustomDrawRowValueCell);
            this.ucGridTradeInfo.GridHiddenEditor += new UCGridVertical.GridHiddenEditorHandler(this.ucGridTradeInfo_GridHiddenEditor);
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.buttonSave);
            this.panelControl2.Controls.Add(this.buttonCalculate);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl2.Location = new System.Drawing.Point(0, 354);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(1116, 29);
            this.panelControl2.TabIndex = 1;
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(335, 4);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(80, 22);
            this.buttonSave.TabIndex = 1;
            this.buttonSave.Text = "保存试算结果";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonCalculate
            // 
            this.buttonCalculate.Location = new System.Drawing.Point(254, 4);
            this.buttonCalculate.Name = "buttonCalculate";
            this.buttonCalculate.Size = new System.Drawing.Size(75, 22);
            this.buttonCalculate.TabIndex = 0;
            this.buttonCalculate.Text = "计算";
            this.buttonCalculate.Click += new System.EventHandler(this.buttonCalculate_Click);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.textRepperiod);
            this.panelControl1.Controls.Add(this.popupRepoCode);
            this.panelControl1.Controls.Add(this.checkTax);
            this.panelControl1.Controls.Add(this.labelControl5);
            this.panelControl1.Controls.Add(this.labelModel);
            this.panelControl1.Controls.Add(this.comboBoxModel);
            this.panelControl1.Controls.Add(this.labelControl3);
            this.panelControl1.Controls.Add(this.buttonBondCode);
            this.panelControl1.Controls.Add(this.labelControl2);
            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(1116, 55);
            this.panelControl1.TabIndex = 0;
            // 
            // textRepperiod
            // 
            this.textRepperiod.Location = new System.Drawing.Point(87, 29);
            this.textRepperiod.Name = "textRepperiod";
            this.textRepperiod.Properties.ReadOnly = true;
            this.textRepperiod.Size = new System.Drawing.Size(100, 20);
            this.textRepperiod.TabIndex = 13;
            // 
            // popupRepoCode
            // 
            this.popupRepoCode.Location = new System.Drawing.Point(87, 5);
            this.popupRepoCode.Name = "popupRepoCode";
            this.popupRepoCode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.popupRepoCode.Properties.PopupControl = this.popupContainerControl1;
            this.popupRepoCode.Size = new System.Drawing.Size(100, 20);
            this.popupRepoCode.TabIndex = 12;
            this.popupRepoCode.EditValueChanged += new System.EventHandler(this.popupRepoCode_EditValueChanged);
            this.popupRepoCode.Click += new System.EventHandler(this.popupRepoCode_Click);
            // 
            // checkTax
            // 
            this.checkTax.Location = new System.Drawing.Point(198, 29);
            this.checkTax.Name = "checkTax";
            this.checkTax.Properties.Caption = "考虑税费设定";
            this.checkTax.Size = new System.Drawing.Size(93, 19);
            this.checkTax.TabIndex = 11;
            this.checkTax.EditValueChanged += new System.EventHandler(this.checkTax_CheckedChanged);
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(10, 33);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(68, 13);
            this.labelControl5.TabIndex = 7;
            this.labelControl5.Text = "回购期限(天)";
            // 
            // labelModel
            // 
            this.labelModel.Location = new System.Drawing.Point(589, 9);
            this.labelModel.Name = "labelModel";
            this.labelModel.Size = new System.Drawing.Size(264, 13);
            this.labelModel.TabIndex = 6;
            this.labelModel.Text = "输入首次交易价格、到期交易价格，计算回购利率";
            // 
            // comboBoxModel
            // 
            this.comboBoxModel.EditValue = "计算回购利率";
            this.comboBoxModel.Location = new System.Drawing.Point(430, 5);
            this.comboBoxModel.Name = "comboBoxModel";
            this.comboBoxModel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxModel.Properties.Items.AddRange(new object[] {
            "计算回购利率",
            "计算到期交易价格",
            "计算首次交易价格"});
            this.comboBoxModel.Size = new System.Drawing.Size(150, 20);
            this.comboBoxModel.TabIndex = 5;
            this.comboBoxModel.SelectedIndexChanged += new System.EventHandler(this.comboBoxModel_SelectedIndexChanged);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(376, 9);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(48, 13);
            this.labelControl3.TabIndex = 4;
            this.labelControl3.Text = "计算模式";
            // 
            // buttonBondCode
            // 
            this.buttonBondCode.Location = new System.Drawing.Point(257, 5);
            this.buttonBondCode.Name = "buttonBondCode";
            this.buttonBondCode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonBondCode.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonBondCode_Properties_ButtonClick);
            this.buttonBondCode.Properties.Click += new System.EventHandler(this.buttonBondCode_Properties_Click);
            this.buttonBondCode.Properties.Leave += new System.EventHandler(this.buttonBondCode_Properties_Leave);
            this.buttonBondCode.Size = new System.Drawing.Size(106, 20);
            this.buttonBondCode.TabIndex = 3;
            this.buttonBondCode.EditValueChanged += new System.EventHandler(this.buttonBondCode_EditValueChanged);
            this.buttonBondCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonBondCode_KeyDown);
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(200, 9);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(48, 13);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "债券代码";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(10, 8);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "回购代码";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(1120, 564);
            this.layoutControlGroup1.Text = "layoutControlGroup1";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.splitContainerControl1;
            this.layoutControlItem1.CustomizationFormText = "layoutControlItem1";
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(1120, 564);
            this.layoutControlItem1.Text = "layoutControlItem1";
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextToControlDistance = 0;
            this.layoutControlItem1.TextVisible = false;
            // 
            // xtraTabPage5
            // 
            this.xtraTabPage5.Name = "xtraTabPage5";
            this.xtraTabPage5.Selected = true;
            this.xtraTabPage5.Size = new System.Drawing.Size(200, 100);
            this.xtraTabPage5.TabIndex = 0;
            this.xtraTabPage5.Text = "";
            this.xtraTabPage5.Title = "";
            // 
            // OutrightRepoSingleBondAnalysisMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(235, 236, 239);
            this.Controls.Add(this.layoutControl1);
            this.Name = "OutrightRepoSingleBondAnalysisMain";
            this.Size = new System.Drawing.Size(1120, 564);
            this.Load += new System.EventHandler(this.OutrightRepoSingleBondAnalysisMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panel10)).EndInit();
            this.panel10.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelSell)).EndInit();
            this.panelSell.ResumeLayout(false);
            this.panelSell.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkSell.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControl1)).EndInit();
            this.popupContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeListRepoCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textRepperiod.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupRepoCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkTax.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxModel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBondCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private UCGridVertical ucGridRepurchase;
        private UCGridVertical ucGridTradeInfo;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.SimpleButton buttonSave;
        private DevExpress.XtraEditors.SimpleButton buttonCalculate;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.CheckEdit checkTax;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelModel;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxModel;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.ButtonEdit buttonBondCode;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private CyriTo.EMTabPage xtraTabPage5;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private UCGridKeyValue ucGridBondInfo;
        private DevExpress.XtraEditors.PopupContainerControl popupContainerControl1;
        private DevExpress.XtraEditors.PopupContainerEdit popupRepoCode;
        private DevExpress.XtraTreeList.TreeList treeListRepoCode;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnCode;
        private DevExpress.XtraEditors.TextEdit textRepperiod;
        private DevExpress.XtraEditors.PanelControl panel10;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.CheckEdit checkSell;
        private DevExpress.XtraEditors.PanelControl panelSell;
        private UCGridVertical ucGridSell;
    }
}

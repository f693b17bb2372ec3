namespace RenmeDor
{
    partial class OutrightRepoMultiBondAdd
    {
        /// <summary>
        /// 必需的设计器变量
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OutrightRepoMultiBondAdd));
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.textBondTotal = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.textBondName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.buttonBondCode = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.checkSell = new DevExpress.XtraEditors.CheckEdit();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            this.buttonCalculation = new DevExpress.XtraEditors.SimpleButton();
            this.buttonSave = new DevExpress.XtraEditors.SimpleButton();
            this.buttonExit = new DevExpress.XtraEditors.SimpleButton();
            this.ucGridSellInfo = new UCGridKeyValue();
            this.ucGridTradeInfo = new UCGridVertical();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBondTotal.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBondName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBondCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkSell.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.labelControl4);
            this.panelControl1.Controls.Add(this.textBondTotal);
            this.panelControl1.Controls.Add(this.labelControl3);
            this.panelControl1.Controls.Add(this.textBondName);
            this.panelControl1.Controls.Add(this.labelControl2);
            this.panelControl1.Controls.Add(this.buttonBondCode);
            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(642, 33);
            this.panelControl1.TabIndex = 0;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(533, 10);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(34, 14);
            this.labelControl4.TabIndex = 6;
            this.labelControl4.Text = "(万元)";
            // 
            // textBondTotal
            // 
            this.textBondTotal.Location = new System.Drawing.Point(455, 8);
            this.textBondTotal.Name = "textBondTotal";
            this.textBondTotal.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textBondTotal.Properties.Mask.EditMask = "f4";
            this.textBondTotal.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.textBondTotal.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.textBondTotal.Size = new System.Drawing.Size(73, 21);
            this.textBondTotal.TabIndex = 5;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(396, 10);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(48, 14);
            this.labelControl3.TabIndex = 4;
            this.labelControl3.Text = "券面总额";
            // 
            // textBondName
            // 
            this.textBondName.Location = new System.Drawing.Point(267, 8);
            this.textBondName.Name = "textBondName";
            this.textBondName.Properties.ReadOnly = true;
            this.textBondName.Size = new System.Drawing.Size(111, 21);
            this.textBondName.TabIndex = 3;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(211, 10);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(48, 14);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "债券简称";
            // 
            // buttonBondCode
            // 
            this.buttonBondCode.Location = new System.Drawing.Point(64, 8);
            this.buttonBondCode.Name = "buttonBondCode";
            this.buttonBondCode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonBondCode.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonBondCode_Properties_ButtonClick);
            this.buttonBondCode.Size = new System.Drawing.Size(128, 21);
            this.buttonBondCode.TabIndex = 1;
            this.buttonBondCode.EditValueChanged += new System.EventHandler(this.buttonBondCode_EditValueChanged);
            this.buttonBondCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonBondCode_KeyDown);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(10, 10);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "债券代码";
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.checkSell);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl2.Location = new System.Drawing.Point(0, 236);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(642, 26);
            this.panelControl2.TabIndex = 2;
            // 
            // checkSell
            // 
            this.checkSell.Location = new System.Drawing.Point(9, 5);
            this.checkSell.Name = "checkSell";
            this.checkSell.Properties.Caption = "抵押期间卖出(适用于逆回购方)";
            this.checkSell.Size = new System.Drawing.Size(275, 19);
            this.checkSell.TabIndex = 0;
            this.checkSell.CheckedChanged += new System.EventHandler(this.checkSell_CheckedChanged);
            // 
            // panelControl3
            // 
            this.panelControl3.Controls.Add(this.buttonCalculation);
            this.panelControl3.Controls.Add(this.buttonSave);
            this.panelControl3.Controls.Add(this.buttonExit);
            this.panelControl3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl3.Location = new System.Drawing.Point(0, 468);
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Size = new System.Drawing.Size(642, 27);
            this.panelControl3.TabIndex = 3;
            // 
            // buttonCalculation
            // 
            this.buttonCalculation.Location = new System.Drawing.Point(486, 5);
            this.buttonCalculation.Name = "buttonCalculation";
            this.buttonCalculation.Size = new System.Drawing.Size(74, 20);
            this.buttonCalculation.TabIndex = 2;
            this.buttonCalculation.Text = "保存并计算";
            this.buttonCalculation.Click += new System.EventHandler(this.buttonCalculation_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(376, 5);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(102, 20);
            this.buttonSave.TabIndex = 1;
            this.buttonSave.Text = "保存并继续添加";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonExit
            // 
            this.buttonExit.Location = new System.Drawing.Point(570, 5);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(64, 20);
            this.buttonExit.TabIndex = 0;
            this.buttonExit.Text = "退出";
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // ucGridSellInfo
            // 
            this.ucGridSellInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridSellInfo.GridView = null;
            this.ucGridSellInfo.ImeMode = System.Windows.Forms.ImeMode.Close;
            this.ucGridSellInfo.Location = new System.Drawing.Point(0, 262);
            this.ucGridSellInfo.Name = "ucGridSellInfo";
            this.ucGridSellInfo.Size = new System.Drawing.Size(642, 206);
            this.ucGridSellInfo.TabIndex = 4;
            this.ucGridSellInfo.GridViewShowingEditor += new UCGridKeyValue.GridViewShowingEditorHandler(this.ucGridSellInfo_GridViewShowingEditor);
            this.ucGridSellInfo.GridViewCellValueChanged += new UCGridKeyValue.GridViewCellValueChangedHandler(this.ucGridSellInfo_GridViewCellValueChanged);
            this.ucGridSellInfo.GridViewCustomRowCellEdit += new UCGridKeyValue.GridViewCustomRowCellEditHandler(this.ucGridSellInfo_GridViewCustomRowCellEdit);
            this.ucGridSellInfo.GridViewCustomDrawCell += new UCGridKeyValue.GridViewCustomDrawCellHandler(this.ucGridSellInfo_GridViewCustomDrawCell);
            // 
            // ucGridTradeInfo
            // 
            this.ucGridTradeInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.ucGridTradeInfo.Location = new System.Drawing.Point(0, 33);
            this.ucGridTradeInfo.Name = "ucGridTradeInfo";
            this.ucGridTradeInfo.Size = new System.Drawing.Size(642, 203);
            this.ucGridTradeInfo.TabIndex = 1;
            this.ucGridTradeInfo.GridCellValueChanged += new UCGridVertical.GridCellValueChangedHandler(this.ucGridTradeInfo_GridCellValueChanged);
            this.ucGridTradeInfo.GridCustomDrawRowValueCell += new UCGridVertical.GridCustomDrawRowValueCellHandler(this.ucGridTradeInfo_GridCustomDrawRowValueCell);
            this.ucGridTradeInfo.GridHiddenEditor += new UCGridVertical.GridHiddenEditorHandler(this.ucGridTradeInfo_GridHiddenEditor);
            this.ucGridTradeInfo.GridShowingEditor += new UCGridVertical.GridShowingEditorHandler(this.ucGridTradeInfo_GridShowingEditor);
            this.ucGridTradeInfo.GridCustomRecordCellEdit += new UCGridVertical.GridCustomRecordCellEditHandler(this.ucGridTradeInfo_GridCustomRecordCellEdit);
            this.ucGridTradeInfo.GridCustomRecordCellEditForEditing += new UCGridVertical.GridCustomRecordCellEditForEditingHandler(this.ucGridTradeInfo_GridCustomRecordCellEditForEditing);
            // 
            // OutrightRepoMultiBondAdd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(642, 495);
            this.Controls.Add(this.ucGridSellInfo);
            this.Controls.Add(this.panelControl3);
            this.Controls.Add(this.panelControl2);
            this.Controls.Add(this.ucGridTradeInfo);
            this.Controls.Add(this.panelControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "OutrightRepoMultiBondAdd";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "增加抵押券";
            this.Load += new System.EventHandler(this.OutrightRepoMultiBondAdd_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBondTotal.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBondName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBondCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkSell.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.TextEdit textBondTotal;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.TextEdit textBondName;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.ButtonEdit buttonBondCode;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private UCGridVertical ucGridTradeInfo;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.CheckEdit checkSell;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        private DevExpress.XtraEditors.SimpleButton buttonCalculation;
        private DevExpress.XtraEditors.SimpleButton buttonSave;
        private DevExpress.XtraEditors.SimpleButton buttonExit;
        private UCGridKeyValue ucGridSellInfo;
    }
}

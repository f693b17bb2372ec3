namespace SolvaNo.Componet
{
    partial class WACCControl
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
            this.pnlCondition = new DevExpress.XtraEditors.PanelControl();
            this.lblStock = new System.Windows.Forms.Label();
            this.txtStockCode = new DevExpress.XtraEditors.TextEdit();
            this.lblStockName = new System.Windows.Forms.Label();
            this.lblNoRiskRate = new System.Windows.Forms.Label();
            this.cmbNoRiskRate = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txtNoRiskRate = new DevExpress.XtraEditors.TextEdit();
            this.lblMarketRate = new System.Windows.Forms.Label();
            this.cmbMarketRate = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txtMarketRate = new DevExpress.XtraEditors.TextEdit();
            this.lblShortRate = new System.Windows.Forms.Label();
            this.txtShortRate = new DevExpress.XtraEditors.TextEdit();
            this.lblLongRate = new System.Windows.Forms.Label();
            this.txtLongRate = new DevExpress.XtraEditors.TextEdit();
            this.lblIncomeTax = new System.Windows.Forms.Label();
            this.txtIncomeTax = new DevExpress.XtraEditors.TextEdit();
            this.lblShareAdjust = new System.Windows.Forms.Label();
            this.txtShareAdjust = new DevExpress.XtraEditors.TextEdit();
            this.btnCalculate = new DevExpress.XtraEditors.SimpleButton();
            this.btnExcel = new DevExpress.XtraEditors.SimpleButton();
            this.btnHelp = new DevExpress.XtraEditors.SimpleButton();
            this.lblTip = new System.Windows.Forms.Label();
            this.grdResult = new DevExpress.XtraGrid.GridControl();
            this.grvResult = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.pnlCondition)).BeginInit();
            this.pnlCondition.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvResult)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlCondition
            // 
            this.pnlCondition.Controls.Add(this.lblStock);
            this.pnlCondition.Controls.Add(this.txtStockCode);
            this.pnlCondition.Controls.Add(this.lblStockName);
            this.pnlCondition.Controls.Add(this.lblNoRiskRate);
            this.pnlCondition.Controls.Add(this.cmbNoRiskRate);
            this.pnlCondition.Controls.Add(this.txtNoRiskRate);
            this.pnlCondition.Controls.Add(this.lblMarketRate);
            this.pnlCondition.Controls.Add(this.cmbMarketRate);
            this.pnlCondition.Controls.Add(this.txtMarketRate);
            this.pnlCondition.Controls.Add(this.lblShortRate);
            this.pnlCondition.Controls.Add(this.txtShortRate);
            this.pnlCondition.Controls.Add(this.lblLongRate);
            this.pnlCondition.Controls.Add(this.txtLongRate);
            this.pnlCondition.Controls.Add(this.lblIncomeTax);
            this.pnlCondition.Controls.Add(this.txtIncomeTax);
            this.pnlCondition.Controls.Add(this.lblShareAdjust);
            this.pnlCondition.Controls.Add(this.txtShareAdjust);
            this.pnlCondition.Controls.Add(this.btnCalculate);
            this.pnlCondition.Controls.Add(this.btnExcel);
            this.pnlCondition.Controls.Add(this.btnHelp);
            this.pnlCondition.Controls.Add(this.lblTip);
            this.pnlCondition.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCondition.Name = "pnlCondition";
            this.pnlCondition.Size = new System.Drawing.Size(800, 138);
            this.pnlCondition.TabIndex = 0;
            // 
            // lblStock
            // 
            this.lblStock.Location = new System.Drawing.Point(10, 12);
            this.lblStock.Name = "lblStock";
            this.lblStock.Size = new System.Drawing.Size(70, 22);
            this.lblStock.TabIndex = 1;
            this.lblStock.Text = "股票代码：";
            // 
            // txtStockCode
            // 
            this.txtStockCode.Location = new System.Drawing.Point(80, 9);
            this.txtStockCode.Name = "txtStockCode";
            this.txtStockCode.Size = new System.Drawing.Size(110, 22);
            this.txtStockCode.TabIndex = 2;
            this.txtStockCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtStockCode_KeyDown);
            // 
            // lblStockName
            // 
            this.lblStockName.Location = new System.Drawing.Point(195, 12);
            this.lblStockName.Name = "lblStockName";
            this.lblStockName.Size = new System.Drawing.Size(110, 22);
            this.lblStockName.TabIndex = 3;
            this.lblStockName.Text = "";
            // 
            // lblNoRiskRate
            // 
            this.lblNoRiskRate.Location = new System.Drawing.Point(10, 42);
            this.lblNoRiskRate.Name = "lblNoRiskRate";
            this.lblNoRiskRate.Size = new System.Drawing.Size(90, 22);
            this.lblNoRiskRate.TabIndex = 4;
            this.lblNoRiskRate.Text = "无风险收益率：";
            // 
            // cmbNoRiskRate
            // 
            this.cmbNoRiskRate.Location = new System.Drawing.Point(100, 39);
            this.cmbNoRiskRate.Name = "cmbNoRiskRate";
            this.cmbNoRiskRate.Size = new System.Drawing.Size(150, 22);
            this.cmbNoRiskRate.TabIndex = 5;
            this.cmbNoRiskRate.SelectedIndexChanged += new System.EventHandler(this.cmbNoRiskRate_SelectedIndexChanged);
            // 
            // txtNoRiskRate
            // 
            this.txtNoRiskRate.Location = new System.Drawing.Point(255, 39);
            this.txtNoRiskRate.Name = "txtNoRiskRate";
            this.txtNoRiskRate.Size = new System.Drawing.Size(60, 22);
            this.txtNoRiskRate.TabIndex = 6;
            // 
            // lblMarketRate
            // 
            this.lblMarketRate.Location = new System.Drawing.Point(330, 42);
            this.lblMarketRate.Name = "lblMarketRate";
            this.lblMarketRate.Size = new System.Drawing.Size(80, 22);
            this.lblMarketRate.TabIndex = 7;
            this.lblMarketRate.Text = "市场收益率：";
            // 
            // cmbMarketRate
            // 
            this.cmbMarketRate.Location = new System.Drawing.Point(410, 39);
            this.cmbMarketRate.Name = "cmbMarketRate";
            this.cmbMarketRate.Size = new System.Drawing.Size(150, 22);
            this.cmbMarketRate.TabIndex = 8;
            this.cmbMarketRate.SelectedIndexChanged += new System.EventHandler(this.cmbMarketRate_SelectedIndexChanged);
            // 
            // txtMarketRate
            // 
            this.txtMarketRate.Location = new System.Drawing.Point(565, 39);
            this.txtMarketRate.Name = "txtMarketRate";
            this.txtMarketRate.Size = new System.Drawing.Size(60, 22);
            this.txtMarketRate.TabIndex = 9;
            // 
            // lblShortRate
            // 
            this.lblShortRate.Location = new System.Drawing.Point(10, 72);
            this.lblShortRate.Name = "lblShortRate";
            this.lblShortRate.Size = new System.Drawing.Size(90, 22);
            this.lblShortRate.TabIndex = 10;
            this.lblShortRate.Text = "短期利率(%)：";
            // 
            // txtShortRate
            // 
            this.txtShortRate.Location = new System.Drawing.Point(100, 69);
            this.txtShortRate.Name = "txtShortRate";
            this.txtShortRate.Size = new System.Drawing.Size(60, 22);
            this.txtShortRate.TabIndex = 11;
            this.txtShortRate.Text = "4.35";
            // 
            // lblLongRate
            // 
            this.lblLongRate.Location = new System.Drawing.Point(170, 72);
            this.lblLongRate.Name = "lblLongRate";
            this.lblLongRate.Size = new System.Drawing.Size(90, 22);
            this.lblLongRate.TabIndex = 12;
            this.lblLongRate.Text = "长期利率(%)：";
            // 
            // txtLongRate
            // 
            this.txtLongRate.Location = new System.Drawing.Point(260, 69);
            this.txtLongRate.Name = "txtLongRate";
            this.txtLongRate.Size = new System.Drawing.Size(60, 22);
            this.txtLongRate.TabIndex = 13;
            this.txtLongRate.Text = "4.90";
            // 
            // lblIncomeTax
            // 
            this.lblIncomeTax.Location = new System.Drawing.Point(330, 72);
            this.lblIncomeTax.Name = "lblIncomeTax";
            this.lblIncomeTax.Size = new System.Drawing.Size(90, 22);
            this.lblIncomeTax.TabIndex = 14;
            this.lblIncomeTax.Text = "所得税率(%)：";
            // 
            // txtIncomeTax
            // 
            this.txtIncomeTax.Location = new System.Drawing.Point(420, 69);
            this.txtIncomeTax.Name = "txtIncomeTax";
            this.txtIncomeTax.Size = new System.Drawing.Size(60, 22);
            this.txtIncomeTax.TabIndex = 15;
            this.txtIncomeTax.Text = "25";
            // 
            // lblShareAdjust
            // 
            this.lblShareAdjust.Location = new System.Drawing.Point(490, 72);
            this.lblShareAdjust.Name = "lblShareAdjust";
            this.lblShareAdjust.Size = new System.Drawing.Size(90, 22);
            this.lblShareAdjust.TabIndex = 16;
            this.lblShareAdjust.Text = "股权调整(%)：";
            // 
            // txtShareAdjust
            // 
            this.txtShareAdjust.Location = new System.Drawing.Point(580, 69);
            this.txtShareAdjust.Name = "txtShareAdjust";
            this.txtShareAdjust.Size = new System.Drawing.Size(60, 22);
            this.txtShareAdjust.TabIndex = 17;
            this.txtShareAdjust.Text = "0";
            // 
            // btnCalculate
            // 
            this.btnCalculate.Location = new System.Drawing.Point(10, 100);
            this.btnCalculate.Name = "btnCalculate";
            this.btnCalculate.Size = new System.Drawing.Size(70, 22);
            this.btnCalculate.TabIndex = 18;
            this.btnCalculate.Text = "计算";
            this.btnCalculate.Click += new System.EventHandler(this.btnCalculate_Click);
            // 
            // btnExcel
            // 
            this.btnExcel.Location = new System.Drawing.Point(85, 100);
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Size = new System.Drawing.Size(90, 22);
            this.btnExcel.TabIndex = 19;
            this.btnExcel.Text = "导出到excel";
            this.btnExcel.Click += new System.EventHandler(this.btnExcel_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(180, 100);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(80, 22);
            this.btnHelp.TabIndex = 20;
            this.btnHelp.Text = "使用帮助";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // lblTip
            // 
            this.lblTip.Location = new System.Drawing.Point(270, 104);
            this.lblTip.Name = "lblTip";
            this.lblTip.Size = new System.Drawing.Size(360, 22);
            this.lblTip.TabIndex = 21;
            this.lblTip.Text = "";
            this.lblTip.ForeColor = System.Drawing.Color.Red;
            // 
            // grdResult
            // 
            this.grdResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdResult.MainView = this.grvResult;
            this.grdResult.Name = "grdResult";
            this.grdResult.TabIndex = 1;
            this.grdResult.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grvResult});
            // 
            // grvResult
            // 
            this.grvResult.GridControl = this.grdResult;
            this.grvResult.Name = "grvResult";
            this.grvResult.OptionsBehavior.Editable = false;
            this.grvResult.OptionsView.ShowGroupPanel = false;
            // 
            // WACCControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grdResult);
            this.Controls.Add(this.pnlCondition);
            this.Name = "WACCControl";
            this.Size = new System.Drawing.Size(800, 500);
            this.Load += new System.EventHandler(this.WACCControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pnlCondition)).EndInit();
            this.pnlCondition.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvResult)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.PanelControl pnlCondition;
        private System.Windows.Forms.Label lblStock;
        private DevExpress.XtraEditors.TextEdit txtStockCode;
        private System.Windows.Forms.Label lblStockName;
        private System.Windows.Forms.Label lblNoRiskRate;
        private DevExpress.XtraEditors.ComboBoxEdit cmbNoRiskRate;
        private DevExpress.XtraEditors.TextEdit txtNoRiskRate;
        private System.Windows.Forms.Label lblMarketRate;
        private DevExpress.XtraEditors.ComboBoxEdit cmbMarketRate;
        private DevExpress.XtraEditors.TextEdit txtMarketRate;
        private System.Windows.Forms.Label lblShortRate;
        private DevExpress.XtraEditors.TextEdit txtShortRate;
        private System.Windows.Forms.Label lblLongRate;
        private DevExpress.XtraEditors.TextEdit txtLongRate;
        private System.Windows.Forms.Label lblIncomeTax;
        private DevExpress.XtraEditors.TextEdit txtIncomeTax;
        private System.Windows.Forms.Label lblShareAdjust;
        private DevExpress.XtraEditors.TextEdit txtShareAdjust;
        private DevExpress.XtraEditors.SimpleButton btnCalculate;
        private DevExpress.XtraEditors.SimpleButton btnExcel;
        private DevExpress.XtraEditors.SimpleButton btnHelp;
        private System.Windows.Forms.Label lblTip;
        private DevExpress.XtraGrid.GridControl grdResult;
        private DevExpress.XtraGrid.Views.Grid.GridView grvResult;
    }
}

namespace SolvaNo.Componet
{
    partial class BetaControl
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
            this.lblIndex = new System.Windows.Forms.Label();
            this.txtIndexCode = new DevExpress.XtraEditors.TextEdit();
            this.btnIndex = new DevExpress.XtraEditors.SimpleButton();
            this.lblIndexName = new System.Windows.Forms.Label();
            this.btnCalculate = new DevExpress.XtraEditors.SimpleButton();
            this.btnBlock = new DevExpress.XtraEditors.SimpleButton();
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
            this.pnlCondition.Controls.Add(this.lblIndex);
            this.pnlCondition.Controls.Add(this.txtIndexCode);
            this.pnlCondition.Controls.Add(this.btnIndex);
            this.pnlCondition.Controls.Add(this.lblIndexName);
            this.pnlCondition.Controls.Add(this.btnCalculate);
            this.pnlCondition.Controls.Add(this.btnBlock);
            this.pnlCondition.Controls.Add(this.btnExcel);
            this.pnlCondition.Controls.Add(this.btnHelp);
            this.pnlCondition.Controls.Add(this.lblTip);
            this.pnlCondition.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCondition.Name = "pnlCondition";
            this.pnlCondition.Size = new System.Drawing.Size(800, 78);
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
            // lblIndex
            // 
            this.lblIndex.Location = new System.Drawing.Point(310, 12);
            this.lblIndex.Name = "lblIndex";
            this.lblIndex.Size = new System.Drawing.Size(70, 22);
            this.lblIndex.TabIndex = 4;
            this.lblIndex.Text = "基准指数：";
            // 
            // txtIndexCode
            // 
            this.txtIndexCode.Location = new System.Drawing.Point(380, 9);
            this.txtIndexCode.Name = "txtIndexCode";
            this.txtIndexCode.Size = new System.Drawing.Size(90, 22);
            this.txtIndexCode.TabIndex = 5;
            // 
            // btnIndex
            // 
            this.btnIndex.Location = new System.Drawing.Point(475, 8);
            this.btnIndex.Name = "btnIndex";
            this.btnIndex.Size = new System.Drawing.Size(70, 22);
            this.btnIndex.TabIndex = 6;
            this.btnIndex.Text = "选择指数";
            this.btnIndex.Click += new System.EventHandler(this.btnIndex_Click);
            // 
            // lblIndexName
            // 
            this.lblIndexName.Location = new System.Drawing.Point(550, 12);
            this.lblIndexName.Name = "lblIndexName";
            this.lblIndexName.Size = new System.Drawing.Size(100, 22);
            this.lblIndexName.TabIndex = 7;
            this.lblIndexName.Text = "";
            // 
            // btnCalculate
            // 
            this.btnCalculate.Location = new System.Drawing.Point(10, 40);
            this.btnCalculate.Name = "btnCalculate";
            this.btnCalculate.Size = new System.Drawing.Size(70, 22);
            this.btnCalculate.TabIndex = 8;
            this.btnCalculate.Text = "计算";
            this.btnCalculate.Click += new System.EventHandler(this.btnCalculate_Click);
            // 
            // btnBlock
            // 
            this.btnBlock.Location = new System.Drawing.Point(85, 40);
            this.btnBlock.Name = "btnBlock";
            this.btnBlock.Size = new System.Drawing.Size(80, 22);
            this.btnBlock.TabIndex = 9;
            this.btnBlock.Text = "行业Beta";
            this.btnBlock.Click += new System.EventHandler(this.btnBlock_Click);
            // 
            // btnExcel
            // 
            this.btnExcel.Location = new System.Drawing.Point(170, 40);
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Size = new System.Drawing.Size(90, 22);
            this.btnExcel.TabIndex = 10;
            this.btnExcel.Text = "导出到excel";
            this.btnExcel.Click += new System.EventHandler(this.btnExcel_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(265, 40);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(80, 22);
            this.btnHelp.TabIndex = 11;
            this.btnHelp.Text = "使用帮助";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // lblTip
            // 
            this.lblTip.Location = new System.Drawing.Point(355, 44);
            this.lblTip.Name = "lblTip";
            this.lblTip.Size = new System.Drawing.Size(300, 22);
            this.lblTip.TabIndex = 12;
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
            // BetaControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grdResult);
            this.Controls.Add(this.pnlCondition);
            this.Name = "BetaControl";
            this.Size = new System.Drawing.Size(800, 500);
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
        private System.Windows.Forms.Label lblIndex;
        private DevExpress.XtraEditors.TextEdit txtIndexCode;
        private DevExpress.XtraEditors.SimpleButton btnIndex;
        private System.Windows.Forms.Label lblIndexName;
        private DevExpress.XtraEditors.SimpleButton btnCalculate;
        private DevExpress.XtraEditors.SimpleButton btnBlock;
        private DevExpress.XtraEditors.SimpleButton btnExcel;
        private DevExpress.XtraEditors.SimpleButton btnHelp;
        private System.Windows.Forms.Label lblTip;
        private DevExpress.XtraGrid.GridControl grdResult;
        private DevExpress.XtraGrid.Views.Grid.GridView grvResult;
    }
}

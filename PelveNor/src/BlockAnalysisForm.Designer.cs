namespace PelveNor
{
    partial class BlockAnalysisForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnCalculate = new System.Windows.Forms.ToolStripButton();
            this.btnDeleteBlock = new System.Windows.Forms.ToolStripButton();
            this.btnDeleteIndex = new System.Windows.Forms.ToolStripButton();
            this.btnClearBlock = new System.Windows.Forms.ToolStripButton();
            this.btnClearIndex = new System.Windows.Forms.ToolStripButton();
            this.btnModifyParam = new System.Windows.Forms.ToolStripButton();
            this.btnShowParam = new System.Windows.Forms.ToolStripButton();
            this.btnExpand = new System.Windows.Forms.ToolStripButton();
            this.btnRestore = new System.Windows.Forms.ToolStripButton();
            this.btnDetails = new System.Windows.Forms.ToolStripButton();
            this.btnCompare = new System.Windows.Forms.ToolStripButton();
            this.btnSaveModule = new System.Windows.Forms.ToolStripButton();
            this.lblModules = new System.Windows.Forms.ToolStripLabel();
            this.cmbModules = new System.Windows.Forms.ToolStripComboBox();
            this.splitLeft = new System.Windows.Forms.SplitContainer();
            this.blockTreeList1 = new TorroVan.BlockTreeList.BlockTreeList();
            this.analysisTree1 = new PelveNor.BaseControl.AnalysisTree();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.resultListControl1 = new PelveNor.ResultListControl();
            this.toolStrip1.SuspendLayout();
            this.splitLeft.Panel1.SuspendLayout();
            this.splitLeft.Panel2.SuspendLayout();
            this.splitLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnCalculate,
            this.btnDeleteBlock,
            this.btnDeleteIndex,
            this.btnClearBlock,
            this.btnClearIndex,
            this.btnModifyParam,
            this.btnShowParam,
            this.btnExpand,
            this.btnRestore,
            this.btnDetails,
            this.btnCompare,
            this.btnSaveModule,
            this.lblModules,
            this.cmbModules});
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.TabIndex = 0;
            // 
            // btnCalculate
            // 
            this.btnCalculate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnCalculate.Name = "btnCalculate";
            this.btnCalculate.Text = "计算";
            this.btnCalculate.Click += new System.EventHandler(this.btnCalculate_Click);
            // 
            // btnDeleteBlock
            // 
            this.btnDeleteBlock.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnDeleteBlock.Name = "btnDeleteBlock";
            this.btnDeleteBlock.Text = "删除板块";
            this.btnDeleteBlock.Click += new System.EventHandler(this.btnDeleteBlock_Click);
            // 
            // btnDeleteIndex
            // 
            this.btnDeleteIndex.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnDeleteIndex.Name = "btnDeleteIndex";
            this.btnDeleteIndex.Text = "删除指标";
            this.btnDeleteIndex.Click += new System.EventHandler(this.btnDeleteIndex_Click);
            // 
            // btnClearBlock
            // 
            this.btnClearBlock.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnClearBlock.Name = "btnClearBlock";
            this.btnClearBlock.Text = "清空板块";
            this.btnClearBlock.Click += new System.EventHandler(this.btnClearBlock_Click);
            // 
            // btnClearIndex
            // 
            this.btnClearIndex.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnClearIndex.Name = "btnClearIndex";
            this.btnClearIndex.Text = "清空指标";
            this.btnClearIndex.Click += new System.EventHandler(this.btnClearIndex_Click);
            // 
            // btnModifyParam
            // 
            this.btnModifyParam.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnModifyParam.Name = "btnModifyParam";
            this.btnModifyParam.Text = "修改参数";
            this.btnModifyParam.Click += new System.EventHandler(this.btnModifyParam_Click);
            // 
            // btnShowParam
            // 
            this.btnShowParam.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnShowParam.Name = "btnShowParam";
            this.btnShowParam.Text = "显示参数";
            this.btnShowParam.Click += new System.EventHandler(this.btnShowParam_Click);
            // 
            // btnExpand
            // 
            this.btnExpand.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnExpand.Name = "btnExpand";
            this.btnExpand.Text = "展开";
            this.btnExpand.Click += new System.EventHandler(this.btnExpand_Click);
            // 
            // btnRestore
            // 
            this.btnRestore.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Text = "还原";
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // btnDetails
            // 
            this.btnDetails.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnDetails.Name = "btnDetails";
            this.btnDetails.Text = "板块明细";
            this.btnDetails.Click += new System.EventHandler(this.btnDetails_Click);
            // 
            // btnCompare
            // 
            this.btnCompare.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnCompare.Name = "btnCompare";
            this.btnCompare.Text = "板块对比";
            this.btnCompare.Click += new System.EventHandler(this.btnCompare_Click);
            // 
            // btnSaveModule
            // 
            this.btnSaveModule.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnSaveModule.Name = "btnSaveModule";
            this.btnSaveModule.Text = "保存为我的模板";
            this.btnSaveModule.Click += new System.EventHandler(this.btnSaveModule_Click);
            // 
            // lblModules
            // 
            this.lblModules.Name = "lblModules";
            this.lblModules.Text = "我的模板：";
            // 
            // cmbModules
            // 
            this.cmbModules.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbModules.Name = "cmbModules";
            this.cmbModules.Size = new System.Drawing.Size(140, 25);
            this.cmbModules.SelectedIndexChanged += new System.EventHandler(this.cmbModules_SelectedIndexChanged);
            // 
            // splitLeft
            // 
            this.splitLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.splitLeft.Name = "splitLeft";
            this.splitLeft.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitLeft.Panel1.Controls.Add(this.blockTreeList1);
            this.splitLeft.Panel2.Controls.Add(this.analysisTree1);
            this.splitLeft.Size = new System.Drawing.Size(260, 575);
            this.splitLeft.SplitterDistance = 280;
            this.splitLeft.TabIndex = 1;
            // 
            // blockTreeList1
            // 
            this.blockTreeList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.blockTreeList1.Name = "blockTreeList1";
            this.blockTreeList1.TabIndex = 0;
            // 
            // analysisTree1
            // 
            this.analysisTree1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.analysisTree1.Name = "analysisTree1";
            this.analysisTree1.TabIndex = 0;
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(260, 25);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 575);
            this.splitter1.TabStop = false;
            // 
            // resultListControl1
            // 
            this.resultListControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resultListControl1.Name = "resultListControl1";
            this.resultListControl1.TabIndex = 2;
            // 
            // BlockAnalysisForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 600);
            this.Controls.Add(this.resultListControl1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.splitLeft);
            this.Controls.Add(this.toolStrip1);
            this.Name = "BlockAnalysisForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "板块指标分析";
            this.Load += new System.EventHandler(this.BlockAnalysisForm_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.splitLeft.Panel1.ResumeLayout(false);
            this.splitLeft.Panel2.ResumeLayout(false);
            this.splitLeft.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnCalculate;
        private System.Windows.Forms.ToolStripButton btnDeleteBlock;
        private System.Windows.Forms.ToolStripButton btnDeleteIndex;
        private System.Windows.Forms.ToolStripButton btnClearBlock;
        private System.Windows.Forms.ToolStripButton btnClearIndex;
        private System.Windows.Forms.ToolStripButton btnModifyParam;
        private System.Windows.Forms.ToolStripButton btnShowParam;
        private System.Windows.Forms.ToolStripButton btnExpand;
        private System.Windows.Forms.ToolStripButton btnRestore;
        private System.Windows.Forms.ToolStripButton btnDetails;
        private System.Windows.Forms.ToolStripButton btnCompare;
        private System.Windows.Forms.ToolStripButton btnSaveModule;
        private System.Windows.Forms.ToolStripLabel lblModules;
        private System.Windows.Forms.ToolStripComboBox cmbModules;
        private System.Windows.Forms.SplitContainer splitLeft;
        private TorroVan.BlockTreeList.BlockTreeList blockTreeList1;
        private PelveNor.BaseControl.AnalysisTree analysisTree1;
        private System.Windows.Forms.Splitter splitter1;
        private PelveNor.ResultListControl resultListControl1;
    }
}

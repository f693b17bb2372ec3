namespace IxreBex.SecuFilter.Uctrol
{
    partial class ucIndexesTabPage
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.tabControl = new CyriTo.EMTabControl();
            this.pageIndicator = new CyriTo.EMTabPage();
            this.IndicatorTreeList = new QuateMex.Control.IndexTreeList();
            this.pageMyProgram = new CyriTo.EMTabPage();
            this.tvPargrom = new ucUserPargrom();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.pageIndicator.SuspendLayout();
            this.pageMyProgram.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Size = new System.Drawing.Size(327, 362);
            this.tabControl.TabPages.AddRange(new CyriTo.EMTabPage[] {
            this.pageIndicator,
            this.pageMyProgram});
            this.tabControl.SelectedTabPage = this.pageIndicator;
            this.tabControl.ShowBorder = false;
            this.tabControl.TabPageSelectionChanged += new CyriTo.EMTabPageChangedHandler(this.xtcIndex_TabPageSelectionChanged);
            // 
            // pageIndicator
            // 
            this.pageIndicator.Text = "待选指标";
            this.pageIndicator.Width = this.tabControl.Width;
            // 
            // IndicatorTreeList
            // 
            this.IndicatorTreeList.treeList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.IndicatorTreeList.Location = new System.Drawing.Point(0, 0);
            this.IndicatorTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // pageMyProgram
            // 
            this.pageMyProgram.Size = new System.Drawing.Size(321, 333);
            this.pageMyProgram.Text = "我的方案";
            this.pageMyProgram.Name = "xtpMyProgram";
            this.pageMyProgram.Padding = new System.Windows.Forms.Padding(0);
            this.pageMyProgram.Width = this.tabControl.Width;
            // 
            // ucIndexesTabPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl);
            this.pageIndicator.Controls.Add(this.IndicatorTreeList);
            this.DoubleBuffered = true;
            this.Size = new System.Drawing.Size(327, 362);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.pageIndicator.ResumeLayout(false);
            this.pageMyProgram.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private CyriTo.EMTabControl tabControl;
        private CyriTo.EMTabPage pageIndicator;
        private CyriTo.EMTabPage pageObject;
        private CyriTo.EMTabPage pageMyProgram;
        private ucUserPargrom tvPargrom;
        private QuateMex.Control.IndexTreeList IndicatorTreeList;
    }
}

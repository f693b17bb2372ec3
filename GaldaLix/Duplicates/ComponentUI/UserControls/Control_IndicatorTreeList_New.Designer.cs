namespace GaldaLix.ComponentUI.UserControls
{
    partial class Control_IndicatorTreeList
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.threeStateOfficeTree1 = new ThreeStateOfficeTree();
            this.pic_Loading = new System.Windows.Forms.PictureBox();
            this.panel_loading = new System.Windows.Forms.Panel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Loading)).BeginInit();
            this.panel_loading.SuspendLayout();
            this.SuspendLayout();
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // threeStateOfficeTree1
            // 
            this.threeStateOfficeTree1.BackColor = System.Drawing.Color.White;
            this.threeStateOfficeTree1.IsShowCheckBox1 = this.isShowCheckBox;
            this.threeStateOfficeTree1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.threeStateOfficeTree1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.threeStateOfficeTree1.Location = new System.Drawing.Point(0, 0);
            this.threeStateOfficeTree1.Name = "threeStateOfficeTree1";
            this.threeStateOfficeTree1.Size = new System.Drawing.Size(280, 496);
            this.threeStateOfficeTree1.TabIndex = 0;
            this.threeStateOfficeTree1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.threeStateOfficeTree1_NodeMouseClick);
            this.threeStateOfficeTree1.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.threeStateOfficeTree1_NodeMouseDoubleClick);
            this.threeStateOfficeTree1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.threeStateOfficeTree1_AfterCheck);
            this.threeStateOfficeTree1.TriStateStyleProperty = ThreeStateOfficeTree.TriStateStyles.Standard;
            // 
            // pic_Loading
            // 
            this.pic_Loading.Image = global::GaldaLix.Properties.Resources._294;
            this.pic_Loading.Location = new System.Drawing.Point(54, 45);
            this.pic_Loading.Name = "pic_Loading";
            this.pic_Loading.Size = new System.Drawing.Size(88, 11);
            this.pic_Loading.TabIndex = 1;
            this.pic_Loading.TabStop = false;
            // 
            // panel_loading
            // 
            this.panel_loading.Controls.Add(this.pic_Loading);
            this.panel_loading.Location = new System.Drawing.Point(41, 212);
            this.panel_loading.Name = "panel_loading";
            this.panel_loading.Size = new System.Drawing.Size(200, 100);
            this.panel_loading.TabIndex = 2;
            // 
            // Control_IndicatorTreeList_New
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 11F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.panel_loading);
            this.Controls.Add(this.threeStateOfficeTree1);
            this.Name = "Control_IndicatorTreeList_New";
            this.Size = new System.Drawing.Size(280, 496);
            ((System.ComponentModel.ISupportInitialize)(this.pic_Loading)).EndInit();
            this.panel_loading.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public ThreeStateOfficeTree threeStateOfficeTree1;
        private System.Windows.Forms.PictureBox pic_Loading;
        private System.Windows.Forms.Panel panel_loading;
        private System.Windows.Forms.ImageList imageList1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;


    }
}

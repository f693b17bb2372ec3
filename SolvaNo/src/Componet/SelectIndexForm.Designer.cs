namespace SolvaNo.Componet
{
    partial class SelectIndexForm
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.BarButtonItem emBarButtonItem1;

        private void InitializeComponent()
        {
            this.emBarButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.SuspendLayout();
            // 
            // emBarButtonItem1
            // 
            this.emBarButtonItem1.Id = -1;
            this.emBarButtonItem1.Name = "emBarButtonItem1";
            // 
            // SelectIndexForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(322, 403);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectIndexForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "更多指数选择";
            this.ResumeLayout(false);
        }
    }
}

namespace ZentaTix.Custom.CustomControls
{
    partial class IndexTree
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
            this.SuspendLayout();
            // 
            // filterForm1
            // 
            this.filterForm1.Location = new System.Drawing.Point(0, 412);
            this.filterForm1.Size = new System.Drawing.Size(250, 27);
            // 
            // IndexTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "IndexTree";
            this.Size = new System.Drawing.Size(250, 439);
            this.ResumeLayout(false);
        }
    }
}

namespace IxreBex.Uctrol
{
    partial class StockFilterBlockTreeList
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
            // SpecialBlockTreeList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SpecialBlockTreeList";
            this.Load += new System.EventHandler(this.SpecialBlockTreeList_Load);
            this.ResumeLayout(false);
        }
    }
}

namespace LordeRex.ParameterForm
{
    partial class LongText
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
            this.emTextBoxMultiline = new System.Windows.Forms.TextBox();
            this.labelNumber = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // emTextBoxMultiline
            // 
            this.emTextBoxMultiline.Location = new System.Drawing.Point(10, 6);
            this.emTextBoxMultiline.Multiline = true;
            this.emTextBoxMultiline.Name = "emTextBoxMultiline";
            this.emTextBoxMultiline.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.emTextBoxMultiline.Size = new System.Drawing.Size(380, 80);
            this.emTextBoxMultiline.TabIndex = 0;
            // 
            // labelNumber
            // 
            this.labelNumber.AutoSize = true;
            this.labelNumber.Location = new System.Drawing.Point(396, 74);
            this.labelNumber.Name = "labelNumber";
            this.labelNumber.Size = new System.Drawing.Size(35, 12);
            this.labelNumber.TabIndex = 1;
            this.labelNumber.Text = " / 0";
            // 
            // LongText
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelNumber);
            this.Controls.Add(this.emTextBoxMultiline);
            this.Name = "LongText";
            this.Size = new System.Drawing.Size(450, 92);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox emTextBoxMultiline;
        private System.Windows.Forms.Label labelNumber;
    }
}

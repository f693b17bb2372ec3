namespace LordeRex.ParameterForm
{
    partial class SecurityCode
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
            this.lblText = new WellaNia.XtraEditors.MitaNor();
            this.mitaNor1 = new WellaNia.XtraEditors.MitaNor();
            this.SuspendLayout();
            // 
            // lblText
            // 
            this.lblText.EMName = null;
            this.lblText.Location = new System.Drawing.Point(48, 12);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(48, 14);
            this.lblText.TabIndex = 0;
            this.lblText.Text = "证券代码";
            // 
            // mitaNor1
            // 
            this.mitaNor1.EMName = null;
            this.mitaNor1.Location = new System.Drawing.Point(144, 12);
            this.mitaNor1.Name = "mitaNor1";
            this.mitaNor1.Size = new System.Drawing.Size(290, 14);
            this.mitaNor1.TabIndex = 1;
            // 
            // SecurityCode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mitaNor1);
            this.Controls.Add(this.lblText);
            this.Name = "SecurityCode";
            this.Size = new System.Drawing.Size(450, 40);
            this.ResumeLayout(false);
        }

        private WellaNia.XtraEditors.MitaNor lblText;
        private WellaNia.XtraEditors.MitaNor mitaNor1;
    }
}

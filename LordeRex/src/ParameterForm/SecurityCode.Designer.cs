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
            this.lblText = new WellaNia.XtraEditors.EMLabelControl();
            this.emLabelControl1 = new WellaNia.XtraEditors.EMLabelControl();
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
            // emLabelControl1
            // 
            this.emLabelControl1.EMName = null;
            this.emLabelControl1.Location = new System.Drawing.Point(144, 12);
            this.emLabelControl1.Name = "emLabelControl1";
            this.emLabelControl1.Size = new System.Drawing.Size(290, 14);
            this.emLabelControl1.TabIndex = 1;
            // 
            // SecurityCode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.emLabelControl1);
            this.Controls.Add(this.lblText);
            this.Name = "SecurityCode";
            this.Size = new System.Drawing.Size(450, 40);
            this.ResumeLayout(false);
        }

        private WellaNia.XtraEditors.EMLabelControl lblText;
        private WellaNia.XtraEditors.EMLabelControl emLabelControl1;
    }
}

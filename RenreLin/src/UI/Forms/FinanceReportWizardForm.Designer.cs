namespace RenreLin.UI.Forms
{
    partial class FinanceReportWizardForm
    {
        private System.ComponentModel.IContainer components;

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
            this.financeReportWizard11 = new RenreLin.UI.UserControls.FinanceReportWizard();
            this.SuspendLayout();
            // 
            // financeReportWizard11
            // 
            this.financeReportWizard11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.financeReportWizard11.Location = new System.Drawing.Point(0, 0);
            this.financeReportWizard11.Name = "financeReportWizard11";
            this.financeReportWizard11.Size = new System.Drawing.Size(573, 616);
            this.financeReportWizard11.TabIndex = 0;
            // 
            // FinanceReportWizardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(573, 616);
            this.Controls.Add(this.financeReportWizard11);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FinanceReportWizardForm1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "财务报表";
            this.ResumeLayout(false);
        }

        private RenreLin.UI.UserControls.FinanceReportWizard financeReportWizard11;
    }
}

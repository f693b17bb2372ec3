/*
 * Shows a single finance report wizard filling a fixed tool window. The constructor prepares the
 * wizard for pop-up use and subscribes to its finished event, which hides the form, while pressing
 * Escape closes it.
 */
using RenreLin.UI.UserControls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RenreLin.UI.Forms
{
    public class FinanceReportWizardForm : Form
    {
        private FinanceReportWizard financeReportWizard11;

        private System.ComponentModel.IContainer components = null;

        public FinanceReportWizardForm()
        {
            InitializeComponent();

            // The wizard field is only created in InitializeComponent, so this call and the
            // subscription below must come after it.
            financeReportWizard11.PrepareForPopUpForm();

            financeReportWizard11.FinishedEvent += new  EventHandler(financeReportWizard11_FinishedEvent);
        }

        void financeReportWizard11_FinishedEvent(object sender, EventArgs e)
        {
            // Hiding leaves the form and its wizard undisposed, unlike Close.
            this.Visible = false;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            int WM_KEYDOWN = 0x100;
            int WM_SYSKEYDOWN = 0x104;
            if ((msg.Msg == WM_KEYDOWN) || (msg.Msg == WM_SYSKEYDOWN))
            {
                switch (keyData)
                {
                    case Keys.Escape:
                        this.Close();
                        break;
                }
            }
            // Returning false lets every key, Escape included, continue through normal processing.
            return false;
        }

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
            this.financeReportWizard11 = new FinanceReportWizard();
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
    }
}

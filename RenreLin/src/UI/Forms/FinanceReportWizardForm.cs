/*
 * Hosts the FinanceReportWizard control, filling a fixed tool window. The constructor prepares the
 * control for pop-up use and subscribes to its FinishedEvent. Pressing Escape closes the window.
 */
using RenreLin.UI.UserControls;
using BrisaTia;
using Microsoft.Office.Interop.Excel;
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using GaldaLix.OfficeTemplate;
using GalraNix.Helper;
using GaldaLix.ComponentUI.Assist;
using LordeRex;
using GalraNix.Const;
using SelraDex;

namespace RenreLin.UI.Forms
{
    public partial class FinanceReportWizardForm : System.Windows.Forms.Form
    {
        public FinanceReportWizardForm()
        {
            InitializeComponent();
            this.financeReportWizard11.PrepareForPopUpForm();
            this.financeReportWizard11.FinishedEvent += new EventHandler(financeReportWizard11_FinishedEvent);

        }

        void financeReportWizard11_FinishedEvent(object sender, EventArgs e)
        {
            // The form is only hidden when the wizard finishes, so the form and the wizard inside
            // it are not disposed here.
            this.Visible = false;
        }

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {
            const int WM_KEYDOWN = 0x0100;
            const int WM_SYSKEYDOWN = 0x0104;
            // Escape on key-down or system-key-down closes the form; false is returned, so the key
            // is still processed normally.
            if (msg.Msg == WM_KEYDOWN | msg.Msg == WM_SYSKEYDOWN)
            {
                switch (keyData)
                {
                    case Keys.Escape:
                        this.Close(); break;
                }
            }
            return false;
        }
    }
}

/*
 * Hosts the special statistic wizard in a centered window whose title the caller supplies. The
 * code given to the constructor is held until Load, when it is passed to the wizard before its
 * tree is built. Message 258 re-enables the manager's add button and resets its text instead of
 * reaching the default handler.
 */
using RenreLin.OfficeData;
using RenreLin.UI.UserControls;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace RenreLin.UI.Forms
{
    public class FormSpecialWizard : Form
    {
        private const int WM_COPYDATA = 258;

        private SpecialStatisticWizard specialStatisticWizard1;

        private string code = string.Empty;

        private System.ComponentModel.IContainer components = null;

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_COPYDATA:

                    // This case never calls base.WndProc, so message 258 gets no default handling.
                    this.specialStatisticWizard1.specialManager1.btnadd.Enabled = true;
                    this.specialStatisticWizard1.specialManager1.btnadd.Text = SpecialConstData.addinformation;
                    break;
                default:
                    base.WndProc(ref m);
                    break; 
            }
        }                                                   
                                           
        public FormSpecialWizard(string code,string caption)
        {
            this.code = code;
            InitializeComponent();
            this.Text = caption;
        }

        private void FormSpecialWizard_Load(object sender, EventArgs e)
        {
            this.specialStatisticWizard1.Code = this.code;
            this.specialStatisticWizard1.InitTreeData();          
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Later assignments win: AutoScaleMode ends as None and StartPosition as CenterScreen, so
        /// centering overrides Location (0, 0).
        /// </summary>
        private void InitializeComponent()
        {
            this.specialStatisticWizard1 = new SpecialStatisticWizard();
            this.SuspendLayout();
            // 
            // specialStatisticWizard1
            // 
            this.specialStatisticWizard1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.specialStatisticWizard1.Location = new System.Drawing.Point(0, 0);
            this.specialStatisticWizard1.Name = "specialStatisticWizard1";
            this.specialStatisticWizard1.Size = new System.Drawing.Size(285, 540);
            this.specialStatisticWizard1.TabIndex = 0;
            // 
            // FormSpecialWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(285, 540);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Location = new System.Drawing.Point(0, 0);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Controls.Add(this.specialStatisticWizard1);
            this.Name = "FormSpecialWizard";
            this.Text = "专题向导";
            this.Load += new System.EventHandler(this.FormSpecialWizard_Load);
            this.ResumeLayout(false);
        }

        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            /// <summary>
            /// lpData is marshaled as a pointer to an ANSI string.
            /// </summary>
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string lpData;
        }  
    }
}

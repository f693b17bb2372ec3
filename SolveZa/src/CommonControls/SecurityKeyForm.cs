/*
 * A small fixed dialog with a text box and a button. Clicking the button parses the text as an
 * integer and, if that succeeds and a handler is subscribed, raises SecurityCodeSelected with the
 * number. Any other input is ignored without feedback.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SolveZa.CommonControls
{
    public class SecurityKeyForm : Form
    {
        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private TextBox txtInput;

        private Button btnSubmit;

        private void InitializeComponent()
        {
            txtInput = new TextBox();
            btnSubmit = new Button();
            SuspendLayout();
            txtInput.Location = new System.Drawing.Point(0, 0);
            txtInput.Name = "txtInput";
            txtInput.Size = new System.Drawing.Size(161, 21);
            txtInput.TabIndex = 0;
            btnSubmit.Location = new System.Drawing.Point(163, 0);
            btnSubmit.Name = "btnSubmit";
            btnSubmit.Size = new System.Drawing.Size(60, 22);
            btnSubmit.TabIndex = 1;
            btnSubmit.Text = "查找";
            btnSubmit.UseVisualStyleBackColor = true;
            btnSubmit.Click += new EventHandler(btnSubmit_Click);
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(224, 202);
            Controls.Add(btnSubmit);
            Controls.Add(txtInput);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SecurityKeyForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            Text = "快速查找";
            ResumeLayout(false);
            PerformLayout();
        }

        public event EventHandler<SecurityKeySelectedEventArgs> SecurityCodeSelected;

        public SecurityKeyForm()
        {
            InitializeComponent();
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            int test;
            // Text such as "12a" or empty fails and returns; " -7" parses to -7, since surrounding
            // whitespace and a sign are allowed.
            if (!int.TryParse(txtInput.Text, out test))
            {
                return;
            }
            // Without subscribers the event is null, so no arguments are built.
            if (SecurityCodeSelected != null)
            {
                var securityKeySelectedEventArgs = new SecurityKeySelectedEventArgs();
                securityKeySelectedEventArgs.Code = test;
                SecurityCodeSelected(this, securityKeySelectedEventArgs);
            }
        }
    }
}

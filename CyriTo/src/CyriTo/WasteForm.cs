/*
 * A tool window that logs how long tasks took. On load it drains the shared
 * TaskHelper.RestoreWastes list into the log, and a close by the user only hides the window so the
 * log survives.
 */
using System;
using System.Threading;
using System.Windows.Forms;


namespace CyriTo
{
    public class WasteForm : Form
    {
        public WasteForm()
        {
            this.InitializeComponent();
            this.Load += new EventHandler(this.WasteForm_Load);
        }

        /// <summary>
        /// Reading and clearing happen under one lock on the shared list. Each entry's first two
        /// elements are captured as BeginInvoke arguments, so the appends run later on the UI
        /// thread yet are unaffected by Clear.
        /// </summary>
        private void WasteForm_Load(object sender,EventArgs e)
        {
            Monitor.Enter(TaskHelper.RestoreWastes);
            try
            {
                for (int i = 0; i < TaskHelper.RestoreWastes.Count; i++)
                {
                    this.BeginInvoke(new ShowWasteDelegate(ShowWaste),
                         TaskHelper.RestoreWastes[i][0], TaskHelper.RestoreWastes[i][1]);
                }
                TaskHelper.RestoreWastes.Clear();                
            }
            finally
            {
                Monitor.Exit(TaskHelper.RestoreWastes);
            }
        }

        /// <summary>
        /// Appends one line: title, elapsed milliseconds and the current timestamp.
        /// </summary>
        public void ShowWaste(string title,string millisecond)
        {
            rtbLog.AppendText(title + "用时" + millisecond + "毫秒 " + DateTime.Now.ToString() + "\r\n");
        }

        /// <summary>
        /// Appends the text as it is, with no newline added.
        /// </summary>
        public void ShowWaste(string title)
        {
            rtbLog.AppendText(title);
        }

        private void WasteForm_FormClosing(object sender,FormClosingEventArgs e)
        {
            // Only closes by the user are cancelled and turned into hiding; any other close reason
            // closes the form.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                this.Visible = false;
                e.Cancel = true ;                
            }
        }

        #region Windows 窗体设计器生成的代码
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.Windows.Forms.RichTextBox rtbLog;
        private void InitializeComponent()
        {
            this.rtbLog = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // rtbLog
            // 
            this.rtbLog.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbLog.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.rtbLog.Location = new System.Drawing.Point(0, 0);
            this.rtbLog.Name = "rtbLog";
            this.rtbLog.Size = new System.Drawing.Size(378, 199);
            this.rtbLog.TabIndex = 0;
            this.rtbLog.Text = "";
            // 
            // WasteForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(378, 199);
            this.Controls.Add(this.rtbLog);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "WasteForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "任务用时";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WasteForm_FormClosing);
            this.ResumeLayout(false);

        }

        #endregion
    }
}

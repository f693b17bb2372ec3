namespace LorreLio
{
    using System.Windows.Forms;
    using System.Drawing;
    using CyriTo;

    partial class AlertForm
    {
        private System.ComponentModel.IContainer components = null;
        private RaltaZa.RSSAlternativeButton rssButtonOK;
        private RaltaZa.RSSAlternativeButton rssButtonCancel;

        private void InitializeComponent()
        {
            this.rssButtonCancel = new RaltaZa.RSSAlternativeButton();
            this.rssButtonOK = new RaltaZa.RSSAlternativeButton();
            this.SuspendLayout();
            // 
            // rssButtonCancel
            // 
            this.rssButtonCancel.Location = new Point(144, 59);
            this.rssButtonCancel.Name = "rssButtonCancel";
            this.rssButtonCancel.Size = new Size(75, 23);
            this.rssButtonCancel.TabIndex = 2;
            this.rssButtonCancel.Text = "取消";
            this.rssButtonCancel.Click += new System.EventHandler(this.rssButtonCancel_Click);
            // 
            // rssButtonOK
            // 
            this.rssButtonOK.Location = new Point(30, 59);
            this.rssButtonOK.Name = "rssButtonOK";
            this.rssButtonOK.Size = new Size(75, 23);
            this.rssButtonOK.TabIndex = 1;
            this.rssButtonOK.Text = "确定";
            this.rssButtonOK.Click += new System.EventHandler(this.rssButtonOK_Click);
            // 
            // AlertForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(249, 98);
            this.Controls.Add(this.rssButtonCancel);
            this.Controls.Add(this.rssButtonOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Load += new System.EventHandler(this.AlertForm_Load);
            this.Name = "AlertForm";
            this.Text = "提醒";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

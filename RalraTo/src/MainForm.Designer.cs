using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading;

namespace RalraTo
{
    public partial class MainForm : OwForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer tmrCheck;
        private ContextMenuStrip notifyRightMenu;
        private ToolStripMenuItem showupdate;
        private ToolStripMenuItem hideupdate;
        private ToolStripMenuItem closeupdate;
        public NotifyIcon notifyIcon;
        private System.Windows.Forms.Timer tmrIcon;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            tmrCheck = new System.Windows.Forms.Timer(components);
            notifyRightMenu = new ContextMenuStrip(components);
            showupdate = new ToolStripMenuItem();
            hideupdate = new ToolStripMenuItem();
            closeupdate = new ToolStripMenuItem();
            notifyIcon = new NotifyIcon(components);
            tmrIcon = new System.Windows.Forms.Timer(components);
            notifyRightMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // tmrCheck
            // 
            tmrCheck.Interval = 10;
            // 
            // notifyRightMenu
            // 
            notifyRightMenu.Items.AddRange(new ToolStripItem[] {
                showupdate,
                hideupdate,
                closeupdate});
            notifyRightMenu.Name = "notifyRightMenu";
            notifyRightMenu.Size = new Size(153, 92);
            // 
            // showupdate
            // 
            showupdate.Name = "showupdate";
            showupdate.Size = new Size(152, 22);
            showupdate.Text = "显示窗口";
            showupdate.Click += new EventHandler(showupdate_Click);
            // 
            // hideupdate
            // 
            hideupdate.Name = "hideupdate";
            hideupdate.Size = new Size(152, 22);
            hideupdate.Text = "隐藏窗口";
            hideupdate.Click += new EventHandler(hideupdate_Click);
            // 
            // closeupdate
            // 
            closeupdate.Name = "closeupdate";
            closeupdate.Size = new Size(152, 22);
            closeupdate.Text = "关闭更新程序";
            closeupdate.Click += new EventHandler(closeupdate_Click);
            // 
            // notifyIcon
            // 
            notifyIcon.ContextMenuStrip = notifyRightMenu;
            notifyIcon.Text = "更新程序";
            notifyIcon.Visible = true;
            notifyIcon.DoubleClick += new EventHandler(notifyIcon_DoubleClick);
            // 
            // tmrIcon
            // 
            tmrIcon.Enabled = true;
            tmrIcon.Interval = 200;
            tmrIcon.Tick += new EventHandler(tmrIcon_Tick);
            // 
            // MainForm
            // 
            ClientSize = new Size(300, 300);
            this.Icon = Properties.Resources.update;
            Location = new Point(0, 0);
            this.Name = "MainForm";
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            this.Text = "更新程序";
            TopMost = true;
            notifyRightMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

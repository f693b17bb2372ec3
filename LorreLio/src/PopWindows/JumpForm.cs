using System;
using System.Drawing;
using System.Windows.Forms;
using CyriTo;

namespace LorreLio.PopWindows
{
    /// <summary>
    /// 收藏成功的提示：在收藏窗口上方弹出，一会儿后(或单击)自行关闭
    /// </summary>
    public class JumpForm : EMBaseForm
    {
        private const int ShowMilliseconds = 1500;
        private readonly Label lblMessage;
        private readonly Timer closeTimer;

        /// <param name="owner">收藏窗口(提示显示在其中间)</param>
        /// <param name="menuId">收藏到的目录(提示不区分目录)</param>
        public JumpForm(Form owner, string menuId)
            : base(false)
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Size = new Size(200, 60);
            if (owner != null)
            {
                this.Location = new Point(owner.Left + (owner.Width - this.Width) / 2, owner.Top + (owner.Height - this.Height) / 2);
            }
            lblMessage = new Label();
            lblMessage.Dock = DockStyle.Fill;
            lblMessage.TextAlign = ContentAlignment.MiddleCenter;
            lblMessage.BorderStyle = BorderStyle.FixedSingle;
            lblMessage.Font = new Font("SimSun", 12F, FontStyle.Bold, GraphicsUnit.Pixel);
            lblMessage.Text = "收藏成功!";
            lblMessage.Click += delegate { this.Close(); };
            this.Controls.Add(lblMessage);
            closeTimer = new Timer();
            closeTimer.Interval = ShowMilliseconds;
            closeTimer.Tick += delegate
            {
                closeTimer.Stop();
                this.Close();
            };
            this.Shown += delegate { closeTimer.Start(); };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                closeTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

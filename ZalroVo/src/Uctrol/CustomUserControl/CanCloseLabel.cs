using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalroVo.Uctrol.CustomUserControl
{
    /// <summary>
    /// 可关闭的提示条（数据统计结果）：右侧“×”隐藏自身
    /// </summary>
    public class CanCloseLabel : UserControl
    {
        private readonly Label lblText = new Label();
        private readonly Label lblClose = new Label();

        public CanCloseLabel()
        {
            this.Height = 24;
            this.BackColor = Color.FromArgb(255, 251, 230);
            lblClose.Text = "×";
            lblClose.Dock = DockStyle.Right;
            lblClose.Width = 20;
            lblClose.Cursor = Cursors.Hand;
            lblClose.TextAlign = ContentAlignment.MiddleCenter;
            lblClose.Click += (s, e) => this.Visible = false;
            lblText.Dock = DockStyle.Fill;
            lblText.TextAlign = ContentAlignment.MiddleLeft;
            this.Controls.Add(lblText);
            this.Controls.Add(lblClose);
        }

        [Browsable(true)]
        public override string Text
        {
            get { return lblText.Text; }
            set { lblText.Text = value; }
        }
    }
}

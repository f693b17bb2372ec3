using System;
using System.Drawing;
using System.Windows.Forms;

namespace BribeLio.Controls
{
    /// <summary>
    /// 窗体上按钮项的点击事件
    /// </summary>
    public delegate void FormItemClickEventHandle(object sender, EventArgs e);

    /// <summary>
    /// 提示类小窗体的基类：工具窗口边框，右上角一个"设置"按钮(子类挂接或隐藏)。
    /// </summary>
    public class EMMessageForm : Form
    {
        /// <summary>
        /// 设置按钮
        /// </summary>
        public FormItemButton SettingButton { get; private set; }

        public EMMessageForm()
        {
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.StartPosition = FormStartPosition.CenterParent;
            SettingButton = new FormItemButton();
            SettingButton.Text = "设置";
            SettingButton.Size = new Size(44, 20);
            this.Controls.Add(SettingButton);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            // 始终在右上角、其他控件之上
            SettingButton.Location = new Point(this.ClientSize.Width - SettingButton.Width - 2, 2);
            SettingButton.BringToFront();
        }
    }

    /// <summary>
    /// 窗体上的按钮项：点击以 FormItemClickEventHandle 通知
    /// </summary>
    public class FormItemButton : Button
    {
        public new event FormItemClickEventHandle Click;

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (Click != null)
                Click(this, e);
        }
    }
}

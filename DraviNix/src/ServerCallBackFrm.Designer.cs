using System.Drawing;
using System.Windows.Forms;
using LanraVel;

namespace DraviNix
{
    /// <summary>
    /// 服务端回调窗口[提供给数据进程使用]
    /// </summary>
    public partial class ServerCallBackFrm : Form
    {
        /// <summary>
        /// 系统变量
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除正在使用的所有资源
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 初始化组件
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(428, 336);
            this.Name = "ServerCallBackFrm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ResumeLayout(false);
        }
    }
}

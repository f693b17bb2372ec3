using System;
using System.Drawing;
using System.Windows.Forms;

namespace CyriTo
{
    /// <summary>项目样式</summary>
    public enum FOwFormItemStyle
    {
        LinkButton,
        Text,
        Image,
        TextOverImage,
        TextAndImage,
        Rate,
    }

    /// <summary>进度条样式</summary>
    public enum FOwFormRateItemStyle
    {
        Block,
    }

    public delegate void FOwFormItemClick(object sender, EventArgs e);

    public delegate void FOwFormItemMouseDown(object sender, EventArgs e);

    public delegate void FOwFormBlankMouseDown(object sender, EventArgs e);

    /// <summary>
    /// 无边框皮肤窗口：绘制与鼠标交给当前的FOwFormDiv
    /// </summary>
    public class FOwForm : Form
    {
        private FOwFormDiv nowDiv;

        public FOwForm()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.Paint += delegate { if (nowDiv != null) { nowDiv.draw(); } };
            this.SizeChanged += delegate { if (nowDiv != null) { nowDiv.draw(); } };
            this.MouseDown += delegate (object sender, MouseEventArgs e) { if (nowDiv != null) { nowDiv.DoMouseDown(e); } };
            this.MouseUp += delegate (object sender, MouseEventArgs e) { if (nowDiv != null) { nowDiv.DoMouseUp(e); } };
            this.MouseMove += delegate (object sender, MouseEventArgs e) { if (nowDiv != null) { nowDiv.DoMouseMove(e); } };
            // 离开时按当前光标位置补一次移动，清掉悬停状态
            this.MouseLeave += delegate
            {
                if (nowDiv != null)
                {
                    Point p = this.PointToClient(Control.MousePosition);
                    nowDiv.DoMouseMove(new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
                }
            };
        }

        /// <summary>当前绘图对象；设置时把它的OwForm指向本窗口</summary>
        public FOwFormDiv NowDiv
        {
            get { return nowDiv; }
            set
            {
                nowDiv = value;
                if (nowDiv != null)
                {
                    nowDiv.OwForm = this;
                }
            }
        }
    }
}

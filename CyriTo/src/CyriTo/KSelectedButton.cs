using System.Drawing;
using System.Windows.Forms;

namespace CyriTo
{
    /// <summary>已选项的关闭事件(参数的Control是被关闭的已选项)</summary>
    public delegate void SelectedButtonCloseEventHandle(object sender, ObjectMouseEventArgs args);

    /// <summary>
    /// 已选项：带边框的文字，右端一个"×"；在"×"上单击触发CloseClick
    /// </summary>
    public class KSelectedButton : KControlBase
    {
        /// <summary>右端"×"所占的宽度</summary>
        private const int CloseWidth = 18;
        private Color borderColor = Color.Gray;

        public event SelectedButtonCloseEventHandle CloseClick;

        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; }
        }

        /// <summary>"×"的区域</summary>
        private Rectangle CloseRectangle
        {
            get
            {
                Rectangle rect = this.Rectangle;
                return new Rectangle(rect.Right - CloseWidth, rect.Top, CloseWidth, rect.Height);
            }
        }

        internal override void DoMouseUp(MouseEventArgs e)
        {
            bool close = this.IsClick && CloseRectangle.Contains(e.Location);
            base.DoMouseUp(e);
            SelectedButtonCloseEventHandle handler = CloseClick;
            if (close && handler != null)
            {
                handler(this, new ObjectMouseEventArgs(this, e));
            }
        }

        protected override void OnPaint(ObjectPaintEventArgs e)
        {
            Rectangle rect = this.Rectangle;
            using (Pen pen = new Pen(this.IsMouseEnter ? Color.FromArgb(51, 153, 255) : borderColor))
            {
                e.Graphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            }
            Rectangle textRect = new Rectangle(rect.X + 3, rect.Y, rect.Width - CloseWidth - 3, rect.Height);
            TextRenderer.DrawText(e.Graphics, this.Text, this.Font, textRect, this.ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
            TextRenderer.DrawText(e.Graphics, "×", this.Font, CloseRectangle, Color.DimGray,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }
    }
}

using System.Drawing;
using System.Windows.Forms;

namespace CyriTo
{
    /// <summary>
    /// 页签：标题下一行小字SubText(已选内容的摘要)；IsClick为选中状态，单击后保持，
    /// 由调用方取消其他页签的选中
    /// </summary>
    public class KTabPage : KControlBase
    {
        private string subText = string.Empty;

        /// <summary>标题下的摘要，过长时以省略号结尾</summary>
        public string SubText
        {
            get { return subText; }
            set
            {
                subText = value ?? string.Empty;
                if (this.Parent != null)
                {
                    this.Parent.Draw();
                }
            }
        }

        internal override void DoMouseUp(MouseEventArgs e)
        {
            bool selected = this.IsClick && this.Contains(e.Location);
            if (selected && this.Parent != null)
            {
                this.Parent.currentSelectedTabPage = this;
            }
            base.DoMouseUp(e);
            if (selected)
            {
                this.IsClick = true;
            }
        }

        internal override void DoMouseLeave(MouseEventArgs e)
        {
            bool selected = this.IsClick;
            base.DoMouseLeave(e);
            this.IsClick = selected;
        }

        protected override void OnPaint(ObjectPaintEventArgs e)
        {
            Rectangle rect = this.Rectangle;
            bool selected = this.IsClick;
            Color back = selected ? Color.FromArgb(245, 245, 245) : (this.IsMouseEnter ? Color.FromArgb(232, 240, 250) : Color.FromArgb(225, 225, 225));
            using (SolidBrush brush = new SolidBrush(back))
            using (Pen pen = new Pen(Color.FromArgb(191, 191, 191)))
            {
                e.Graphics.FillRectangle(brush, rect);
                e.Graphics.DrawLine(pen, rect.Left, rect.Top, rect.Right - 1, rect.Top);
                e.Graphics.DrawLine(pen, rect.Left, rect.Top, rect.Left, rect.Bottom - 1);
                e.Graphics.DrawLine(pen, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1);
                if (!selected)
                {
                    e.Graphics.DrawLine(pen, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
                }
            }
            Rectangle title = new Rectangle(rect.X + 4, rect.Y + 3, rect.Width - 8, rect.Height / 2 - 3);
            using (Font bold = new Font(this.Font, FontStyle.Bold))
            {
                TextRenderer.DrawText(e.Graphics, this.Text, bold, title, this.ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            }
            Rectangle sub = new Rectangle(rect.X + 4, rect.Y + rect.Height / 2, rect.Width - 8, rect.Height / 2 - 2);
            TextRenderer.DrawText(e.Graphics, subText, this.Font, sub, Color.Gray,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
        }
    }
}

using System.Drawing;
using System.Windows.Forms;

namespace CyriTo
{
    /// <summary>
    /// 下拉框外观：边框、当前文字和右端的下拉箭头；单击(Click)由调用方弹出选项
    /// </summary>
    public class KComboxBox : KControlBase
    {
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                if (this.Parent != null)
                {
                    this.Parent.Draw();
                }
            }
        }

        protected override void OnPaint(ObjectPaintEventArgs e)
        {
            Rectangle rect = this.Rectangle;
            using (SolidBrush back = new SolidBrush(Color.White))
            using (Pen pen = new Pen(this.IsMouseEnter ? Color.FromArgb(51, 153, 255) : Color.FromArgb(171, 173, 179)))
            {
                e.Graphics.FillRectangle(back, rect);
                e.Graphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            }
            Rectangle arrow = new Rectangle(rect.Right - 16, rect.Y, 16, rect.Height);
            Point center = new Point(arrow.X + arrow.Width / 2, arrow.Y + arrow.Height / 2);
            e.Graphics.FillPolygon(Brushes.DimGray, new Point[] { new Point(center.X - 4, center.Y - 2), new Point(center.X + 4, center.Y - 2), new Point(center.X, center.Y + 3) });
            TextRenderer.DrawText(e.Graphics, this.Text, this.Font, new Rectangle(rect.X + 3, rect.Y, rect.Width - 19, rect.Height), this.ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }
    }
}

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CyriTo
{
    /// <summary>
    /// 按钮
    /// </summary>
    public class KButton : KControlBase
    {
        protected override void OnPaint(ObjectPaintEventArgs e)
        {
            Rectangle rect = this.Rectangle;
            ButtonState state = this.IsClick && this.IsMouseEnter ? ButtonState.Pushed : ButtonState.Normal;
            if (!this.Enable)
            {
                state = ButtonState.Inactive;
            }
            ControlPaint.DrawButton(e.Graphics, rect, state);
            TextRenderer.DrawText(e.Graphics, this.Text, this.Font, rect, this.Enable ? this.ForeColor : SystemColors.GrayText,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }
    }

    /// <summary>
    /// 文本
    /// </summary>
    public class KLabel : KControlBase
    {
        protected override void OnPaint(ObjectPaintEventArgs e)
        {
            TextRenderer.DrawText(e.Graphics, this.Text, this.Font, this.Rectangle, this.ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }

    /// <summary>
    /// 链接按钮：鼠标移上时换用MouseEnterFont(默认加下划线)
    /// </summary>
    public class KLinkButton : KControlBase
    {
        private Font mouseEnterFont;
        private Color mouseEnterColor = Color.Empty;

        /// <summary>鼠标移上时的文字颜色；Empty时不变</summary>
        public Color MouseEnterColor
        {
            get { return mouseEnterColor; }
            set { mouseEnterColor = value; }
        }

        public Font MouseEnterFont
        {
            get { return mouseEnterFont; }
            set { mouseEnterFont = value; }
        }

        protected override void OnPaint(ObjectPaintEventArgs e)
        {
            Font font = this.Font;
            bool disposeFont = false;
            if (this.IsMouseEnter)
            {
                if (mouseEnterFont != null)
                {
                    font = mouseEnterFont;
                }
                else
                {
                    font = new Font(font, font.Style | FontStyle.Underline);
                    disposeFont = true;
                }
            }
            Color color = this.IsMouseEnter && !mouseEnterColor.IsEmpty ? mouseEnterColor : this.ForeColor;
            TextRenderer.DrawText(e.Graphics, this.Text, font, this.Rectangle, color,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            if (disposeFont)
            {
                font.Dispose();
            }
        }
    }

    /// <summary>
    /// 换图按钮：平时BackgroundImage，鼠标移上MouseEnterImage，按下MouseClickImage
    /// </summary>
    public class KChangeImageButton : KControlBase
    {
        private Image mouseEnterImage;
        private Image mouseClickImage;

        public Image MouseEnterImage
        {
            get { return mouseEnterImage; }
            set { mouseEnterImage = value; }
        }

        public Image MouseClickImage
        {
            get { return mouseClickImage; }
            set { mouseClickImage = value; }
        }

        protected override void OnPaint(ObjectPaintEventArgs e)
        {
            Image image = null;
            if (this.IsClick && mouseClickImage != null)
            {
                image = mouseClickImage;
            }
            else if (this.IsMouseEnter && mouseEnterImage != null)
            {
                image = mouseEnterImage;
            }
            // 背景图已由基类画出，这里盖上当前状态的图
            if (image != null)
            {
                e.Graphics.DrawImage(image, this.Rectangle);
            }
            if (!string.IsNullOrEmpty(this.Text))
            {
                TextRenderer.DrawText(e.Graphics, this.Text, this.Font, this.Rectangle, this.ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            }
        }
    }

    /// <summary>
    /// 直线
    /// </summary>
    public class KLine : KControlBase
    {
        private Point firstPoint;
        private Point secondPoint;
        private Color lineColor = Color.FromArgb(191, 191, 191);
        private DashStyle dashStyle = DashStyle.Solid;

        public Point FirstPoint
        {
            get { return firstPoint; }
            set { firstPoint = value; }
        }

        public Point SecondPoint
        {
            get { return secondPoint; }
            set { secondPoint = value; }
        }

        public Color LineColor
        {
            get { return lineColor; }
            set { lineColor = value; }
        }

        public DashStyle DashStyle
        {
            get { return dashStyle; }
            set { dashStyle = value; }
        }

        /// <summary>线所占的区域</summary>
        public override Rectangle Rectangle
        {
            get
            {
                return Rectangle.FromLTRB(System.Math.Min(firstPoint.X, secondPoint.X), System.Math.Min(firstPoint.Y, secondPoint.Y),
                    System.Math.Max(firstPoint.X, secondPoint.X) + 1, System.Math.Max(firstPoint.Y, secondPoint.Y) + 1);
            }
            set { }
        }

        protected override void OnPaint(ObjectPaintEventArgs e)
        {
            using (Pen pen = new Pen(lineColor))
            {
                pen.DashStyle = dashStyle;
                e.Graphics.DrawLine(pen, firstPoint, secondPoint);
            }
        }
    }

    /// <summary>
    /// 矩形框
    /// </summary>
    public class KRectangle : KControlBase
    {
        private Color borderColor = Color.Gray;
        private DashStyle dashStyle = DashStyle.Solid;

        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; }
        }

        public DashStyle DashStyle
        {
            get { return dashStyle; }
            set { dashStyle = value; }
        }

        protected override void OnPaint(ObjectPaintEventArgs e)
        {
            using (Pen pen = new Pen(borderColor))
            {
                pen.DashStyle = dashStyle;
                Rectangle rect = this.Rectangle;
                e.Graphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            }
        }
    }

    /// <summary>
    /// 图片(BackgroundImage拉伸到区域)
    /// </summary>
    public class KImage : KControlBase
    {
    }
}

/*
 * Draws a button-like control by hand, swapping its background image and text color as the mouse
 * enters, presses, releases and leaves, then repainting into a cached BufferedGraphics. Each state
 * image or color is optional: a null image or Color.Empty leaves the current look, except on mouse
 * leave, where the leave image is always assigned. Before drawing, Adjust fills in default image
 * and text regions and, when rounding is on, clips the control to a rounded outline. isSelected,
 * set while the left button is down, makes Draw reapply the pressed look even when it repaints for
 * other reasons.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using LanraVel;

namespace RaltaZa
{
    public class RSSAlternativeButton : Control
    {
        #region GDI创建的资源
        private SolidBrush brush;
        private Size bufferSize;
        private BufferedGraphics myBuffer;
        private BufferedGraphicsContext currentContext = BufferedGraphicsManager.Current;
        #endregion

        public RSSAlternativeButton()
        {
            // Besides OnPaint, size changes redraw at once, and each mouse handler redraws after
            // changing the look.
            InitializeComponent();
            MouseDown += RSSButton_MouseDown;
            MouseUp += RSSButton_MouseUp;
            MouseEnter += RSSButton_MouseEnter;
            MouseLeave += RSSButton_MouseLeave;
            SizeChanged += RSSButton_SizeChanged;
        }

        #region 事件
        private void RSSButton_MouseDown(object sender, MouseEventArgs e)
        {
            // A left press marks the control selected and shows the pressed image and color; the
            // redraw happens only if one of them was set, but isSelected is set either way.
            bool isChanged = false;
            if (e.Button == MouseButtons.Left)
            {
                isSelected = true;
                if (btnMouseDownBackgroundImage != null)
                {
                    BackgroundImage = btnMouseDownBackgroundImage;
                    isChanged = true;
                }
                if (btnMouseDownForeColor != Color.Empty)
                {
                    ForeColor = btnMouseDownForeColor;
                    isChanged = true;
                }
                if (isChanged)
                {
                    Draw();
                }
            }
        }

        private void RSSButton_MouseUp(object sender, MouseEventArgs e)
        {
            bool isChanged = false;
            if (e.Button == MouseButtons.Left)
            {
                // Releasing clears the selection and switches to the hover image and color, where
                // set.
                isSelected = false;
                if (btnMouseHoverBackgroundImage != null)
                {
                    BackgroundImage = btnMouseHoverBackgroundImage;
                    isChanged = true;
                }
                if (btnMouseHoverForeColor != Color.Empty)
                {
                    ForeColor = btnMouseHoverForeColor;
                    isChanged = true;
                }
                if (isChanged)
                {
                    Draw();
                }
            }
        }

        private void RSSButton_MouseEnter(object sender, EventArgs e)
        {
            bool isChanged = false;
            if (btnMouseHoverBackgroundImage != null)
            {
                BackgroundImage = btnMouseHoverBackgroundImage;
                isChanged = true;
            }
            if (btnMouseHoverForeColor != Color.Empty)
            {
                ForeColor = btnMouseHoverForeColor;
                isChanged = true;
            }
            if (isChanged)
            {
                Draw();
            }
        }

        private void RSSButton_MouseLeave(object sender, EventArgs e)
        {
            // Unlike the other handlers, the leave image is assigned even when null, which removes
            // the background image, and the control is always redrawn.
            BackgroundImage = btnMouseLeaveBackgroundImage;
            if (btnMouseLeaveForeColor != Color.Empty)
            {
                ForeColor = btnMouseLeaveForeColor;
            }
            Draw();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Adjust runs before each paint so the default regions and the rounded clip exist
            // before drawing.
            Adjust();
            Draw();
        }

        private void RSSButton_SizeChanged(object sender, EventArgs e)
        {
            Adjust();
            Draw();
        }
        #endregion

        #region 按钮状态
        /// <summary>
        /// 获取或设置鼠标经过时的按钮背景图像
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Image BtnMouseHoverBackgroundImage
        {
            get { return btnMouseHoverBackgroundImage; }
            set { btnMouseHoverBackgroundImage = value; }
        }
        private Image btnMouseHoverBackgroundImage;

        /// <summary>
        /// 获取或设置鼠标按下时的按钮背景图像
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Image BtnMouseDownBackgroundImage
        {
            get { return btnMouseDownBackgroundImage; }
            set { btnMouseDownBackgroundImage = value; }
        }
        private Image btnMouseDownBackgroundImage;

        /// <summary>
        /// 获取或设置鼠标移开时的按钮背景图像
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Image BtnMouseLeaveBackgroundImage
        {
            get { return btnMouseLeaveBackgroundImage; }
            set { btnMouseLeaveBackgroundImage = value; }
        }
        private Image btnMouseLeaveBackgroundImage;

        /// <summary>
        /// 获取或设置鼠标经过时，按钮文本颜色
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Color BtnMouseHoverForeColor
        {
            get { return btnMouseHoverForeColor; }
            set { btnMouseHoverForeColor = value; }
        }
        /// <summary>
        /// For all three text colors Color.Empty means not set, and the handlers skip an unset
        /// color.
        /// </summary>
        private Color btnMouseHoverForeColor;

        /// <summary>
        /// 获取或设置鼠标移开时，按钮文本的颜色
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color BtnMouseLeaveForeColor
        {
            get { return btnMouseLeaveForeColor; }
            set { btnMouseLeaveForeColor = value; }
        }
        private Color btnMouseLeaveForeColor;

        /// <summary>
        /// 获取或设置鼠标按下时，按钮文本的颜色
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Color BtnMouseDownForeColor
        {
            get { return btnMouseDownForeColor; }
            set { btnMouseDownForeColor = value; }
        }
        private Color btnMouseDownForeColor;

        /// <summary>
        /// 获取或设置按钮文本字符串格式
        /// </summary>
        public StringFormat BtnTextStringFormat
        {
            get { return btnTextStringFormat; }
            set { btnTextStringFormat = value; }
        }
        /// <summary>
        /// If none is supplied, Draw creates one on first use with centered text.
        /// </summary>
        private StringFormat btnTextStringFormat;
        #endregion

        #region GDI方面
        /// <summary>
        /// 使得按钮是否支持圆角。
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool IsRound
        {
            get { return isRound; }
            set { isRound = value; }
        }
        /// <summary>
        /// When true, Adjust clips the control with a rounded Region built from btnImageRegion and
        /// arc.
        /// </summary>
        private bool isRound;

        /// <summary>
        /// 控制按钮的圆角度
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int Arc
        {
            get { return arc; }
            set { arc = value; }
        }
        private int arc;
        /// <summary>
        /// Outline last used to build Region; Adjust compares against these so the Region is
        /// rebuilt only after the rectangle or arc changes.
        /// </summary>
        private Rectangle roundRegionRect;
        private int roundRegionArc;
        #endregion

        /// <summary>
        /// 获取或设置按钮的返回值
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DialogResult DialogResult
        {
            get { return dialogResult; }
            set { dialogResult = value; }
        }
        private DialogResult dialogResult;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; }
        }
        /// <summary>
        /// True from a left press until its release; while true, Draw reapplies the pressed image
        /// and color.
        /// </summary>
        private bool isSelected;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Rectangle BtnImageRegion
        {
            get { return btnImageRegion; }
            set { btnImageRegion = value; }
        }
        /// <summary>
        /// Area the background image is stretched into; defaults to the full control size.
        /// </summary>
        private Rectangle btnImageRegion;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Rectangle BtnTextRegion
        {
            get { return btnTextRegion; }
            set { btnTextRegion = value; }
        }
        /// <summary>
        /// Area the text is laid out in; defaults to the control size moved 2 pixels down.
        /// </summary>
        private Rectangle btnTextRegion;

        #region 绘图
        private void Adjust()
        {
            // Each region is filled in only while it is Rectangle.Empty, so a region set by a
            // caller, or defaulted on an earlier call, is kept across later size changes.
            if (btnImageRegion == Rectangle.Empty)
            {
                btnImageRegion = new Rectangle(new Point(), new Size(Size.Width, Size.Height));
            }
            if (btnTextRegion == Rectangle.Empty)
            {
                // With the full height moved down 2 pixels, centered text drops by 1 pixel: for a
                // 23-pixel-high button it centers on y 12.5 instead of 11.5.
                btnTextRegion = new Rectangle(new Point(0, 2), Size);
            }
            // Setting Region repaints the control, so it is set only when its outline changes.
            if (isRound && (Region == null || roundRegionRect != btnImageRegion || roundRegionArc != arc))
            {
                roundRegionRect = btnImageRegion;
                roundRegionArc = arc;
                // The path is only needed to build the Region, so it is disposed right after.
                using (GraphicsPath path = GetRoundedRectanglePath(btnImageRegion, arc))
                {
                    Region = new Region(path);
                }
            }
        }

        /// <summary>
        /// 获取画刷实例。
        /// </summary>
        /// <param name="color">画刷颜色</param>
        /// <returns></returns>
        public SolidBrush GetBrush(Color color)
        {
            // One cached brush, recolored on each call; Draw uses it immediately after getting it.
            if (brush == null) { brush = new SolidBrush(color); }
            brush.Color = color;
            return brush;
        }

        private void Draw()
        {
            BufferedGraphics buffer = MyBuffer;
            Graphics g = buffer.Graphics;
            if (g == null) return;

            g.Clear(BackColor);
            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            // While pressed, the pressed image and color are written back into BackgroundImage and
            // ForeColor, so any redraw during the press keeps the pressed look.
            if (isSelected)
            {
                if (btnMouseDownBackgroundImage != null)
                {
                    BackgroundImage = btnMouseDownBackgroundImage;
                }
                if (BtnMouseDownForeColor != Color.Empty)
                {
                    ForeColor = BtnMouseDownForeColor;
                }
            }
            if (BackgroundImage != null)
            {
                // The image is stretched to btnImageRegion; with no image only the BackColor fill
                // shows.
                g.DrawImage(BackgroundImage, btnImageRegion);
            }
            if (!string.IsNullOrEmpty(Text))
            {
                if (btnTextStringFormat == null)
                {
                    // LineLimit keeps only whole lines that fit in the text region.
                    btnTextStringFormat = new StringFormat();
                    btnTextStringFormat.Alignment = StringAlignment.Center;
                    btnTextStringFormat.LineAlignment = StringAlignment.Center;
                    btnTextStringFormat.FormatFlags = StringFormatFlags.LineLimit;
                }
                g.DrawString(Text, Font, GetBrush(ForeColor), btnTextRegion, btnTextStringFormat);
            }
            // Copies the finished frame to the control in one step, so the partly drawn frame
            // never shows.
            buffer.Render();
        }

        /// <summary>
        /// 内存绘图
        /// </summary>
        public BufferedGraphics MyBuffer
        {
            get
            {
                // Reallocated whenever Size differs from the size of the last allocation; the old
                // buffer is disposed first.
                if ((bufferSize != Size) && (myBuffer != null))
                {
                    myBuffer.Dispose();
                    myBuffer = null;
                }
                bufferSize = Size;
                if (myBuffer == null) myBuffer = currentContext.Allocate(CreateGraphics(), new Rectangle(0, 0, bufferSize.Width, bufferSize.Height));

                return myBuffer;
            }
        }

        private static GraphicsPath GetRoundedRectanglePath(Rectangle rect, int radius)
        {
            // Builds the outline clockwise from the top edge, with arcs starting at 270, 0, 90 and
            // 180 degrees for the top-right, bottom-right, bottom-left and top-left corners. Each
            // arc's box is radius wide and high, so a corner bends with half that radius, and the
            // top and left sides run one pixel outside rect. Example: for (0,0,75,23) with radius
            // 10 the top-right arc's box is (65,-1,10,10).
            GraphicsPath path = new GraphicsPath();
            path.AddLine(rect.Left + radius / 2, rect.Top - 1, rect.Right - radius, rect.Top - 1);
            path.AddArc(rect.Right - radius, rect.Top - 1, radius, radius, 270f, 90f);
            path.AddLine(rect.Right, rect.Top + radius, rect.Right, rect.Bottom - radius);
            path.AddArc(rect.Right - radius, rect.Bottom - radius, radius, radius, 0f, 90f);
            path.AddLine(rect.Right - radius, rect.Bottom, rect.Left + radius, rect.Bottom);
            path.AddArc(rect.Left - 1, rect.Bottom - radius, radius, radius, 90f, 90f);
            path.AddLine(rect.Left - 1, rect.Top + radius, rect.Left - 1, rect.Bottom - radius);
            path.AddArc(rect.Left - 1, rect.Top - 1, radius, radius, 180f, 90f);
            path.CloseFigure();
            return path;
        }
        #endregion

        #region 资源释放
        protected override void Dispose(bool disposing)
        {
            try
            {

               
                // GDI objects are released regardless of disposing; a failure is logged locally so
                // the container and base control are still disposed.
                if (myBuffer != null) myBuffer.Dispose();

                if (brush != null) brush.Dispose();
            }
            catch (Exception ex)
            {
                LogWriter.Write("阅读器RSSAlternativeButton", "销毁资源发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Local);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);

        }
        #endregion


        #region 自动生成的窗体代码
        private IContainer components;

        /// <summary>
        /// Only creates the empty component container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}

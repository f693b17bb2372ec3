/*
 * Draws a combobox-like control split at the left region's width into a left half and a right
 * half. Each half has its own normal, hover and pressed images. The mouse handlers choose which
 * image each half currently shows and then call Draw. Draw paints the two halves, the arrow image
 * and the centred text into a cached BufferedGraphics and renders it to the control. Adjust runs
 * before each paint and on resize. It fills in default regions that are still empty, resets both
 * halves to their normal images, and rebuilds a rounded clipping Region when IsRound is set.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using LanraVel;

namespace RaltaZa
{
    /// <summary>
    /// 共享的下拉菜单控件
    /// </summary>
    public class RSSComboboxMainBody : Control
    {
        public RSSComboboxMainBody()
        {
            InitializeComponent();
            // The mouse and size handlers are attached here. They change only the two
            // current-image fields and then repaint through Draw.
            this.MouseDown += new MouseEventHandler(RSSComboboxMainBody_MouseDown);
            this.MouseUp += new MouseEventHandler(RSSComboboxMainBody_MouseUp);
            this.MouseEnter += new System.EventHandler(RSSComboboxMainBody_MouseEnter);
            this.MouseLeave += new System.EventHandler(RSSComboboxMainBody_MouseLeave);
            this.MouseMove += new MouseEventHandler(RSSComboboxMainBody_MouseMove);
            this.SizeChanged += new System.EventHandler(RSSComboboxMainBody_SizeChanged);
            // Both region fields are still Rectangle.Empty at this point, so this sets X to 0 and
            // the right region stays empty. Adjust later replaces the empty region with its
            // default at x 65.
            this.cmbRightImageRegion.X = this.cmbLeftImageRegion.Width;
        }

        #region 检查按钮按下、升起、移动、点击

        /// <summary>
        /// 当按钮按下时发生
        /// </summary>
        private void RSSComboboxMainBody_MouseDown(object sender, MouseEventArgs e)
        {
            // f records whether any image actually changed, so Draw runs only when there is
            // something new to show.
            bool f = false;
            if (e.Button == MouseButtons.Left)
            {
                // The split point is the left region's width. With the default width of 67, a
                // press at x 67 counts as the left half and a press at x 68 as the right half.
                if (e.X>this.cmbLeftImageRegion.Width)
                {
                    if (this.cmbRightMouseDownImage!=null)
                    {
                        this.cmbCurrentRightBackgroundImage = this.cmbRightMouseDownImage;
                        f = true;
                    }
                }
                else
                {
                    if (this.cmbLeftMouseDownImage!=null)
                    {
                        this.cmbCurrentLeftBackgroundImage = this.cmbLeftMouseDownImage;
                        f = true;
                    }
                }
                if (f)
                {
                    this.Draw();
                }
            }
        }

        /// <summary>
        /// 当按钮升起时发生
        /// </summary>
        private void RSSComboboxMainBody_MouseUp(object sender, MouseEventArgs e)
        {
            bool flag = false;
            if (e.Button == MouseButtons.Left)
            {
                // On release, the half under the pointer shows its hover image and the other half
                // goes back to normal. Each image changes only if it has been set.
                if (e.X>this.cmbLeftImageRegion.Width)
                {
                    if (this.cmbRightMouseHoverImage!=null)
                    {
                        this.cmbCurrentRightBackgroundImage = this.cmbRightMouseHoverImage;
                        flag = true;
                    }
                    if (this.cmbLeftNormalImage!=null)
                    {
                        this.cmbCurrentLeftBackgroundImage = this.cmbLeftNormalImage;
                        flag = true;
                    }
                }
                else
                {
                    if (this.cmbLeftMouseHoverImage!=null)
                    {
                        this.cmbCurrentLeftBackgroundImage = this.cmbLeftMouseHoverImage;
                        flag = true;
                    }
                    if (this.cmbRightNormalImage!=null)
                    {
                        this.cmbCurrentRightBackgroundImage = this.cmbRightNormalImage;
                        flag = true;
                    }
                }
                
                if (flag)
                {
                    this.Draw();
                }
            }
        }

        /// <summary>
        /// 当按钮移入时发生
        /// </summary>
        private void RSSComboboxMainBody_MouseEnter(object sender, System.EventArgs e)
        {
            bool fBol = false;
            // MouseEnter carries no position, so the cursor is read and converted to client
            // coordinates. The args are built with MouseButtons.None, so the test below holds
            // whenever this handler runs.
            MouseEventArgs word = new MouseEventArgs(MouseButtons.None, 0, this.PointToClient(MousePosition).X, this.PointToClient(MousePosition).Y, 0);
            if (word.Button == MouseButtons.None)
            {
                if (word.X>this.cmbLeftImageRegion.Width)
                {
                    if (this.cmbRightMouseHoverImage!=null)
                    {
                        this.cmbCurrentRightBackgroundImage = this.cmbRightMouseHoverImage;
                        fBol = true;
                    }
                }
                else
                {
                    if (this.cmbLeftMouseHoverImage!=null)
                    {
                        this.cmbCurrentLeftBackgroundImage = this.cmbLeftMouseHoverImage;
                        fBol = true;
                    }
                }
                if (fBol)
                {
                    this.Draw();
                }
            }
        }

        /// <summary>
        /// 当按钮移出时发生
        /// </summary>
        private void RSSComboboxMainBody_MouseLeave(object sender, System.EventArgs e)
        {
            bool fBol = false;
            MouseEventArgs word = new MouseEventArgs(MouseButtons.None, 0, this.PointToClient(MousePosition).X, this.PointToClient(MousePosition).Y, 0);
            if (word.Button == MouseButtons.None)
            {
                // Leaving the control puts both halves back to their normal images, each one only
                // if it has been set.
                if (this.cmbRightNormalImage!=null)
                {           
                    this.cmbCurrentRightBackgroundImage = this.cmbRightNormalImage;
                    fBol = true;
                }
                if (this.cmbLeftNormalImage!=null)
                {
                    this.cmbCurrentLeftBackgroundImage = this.cmbLeftNormalImage;
                    fBol = true;
                }
                if (fBol)
                {
                    this.Draw();
                }
            }
        }

        /// <summary>
        /// 当按钮移动时发生
        /// </summary>
        private void RSSComboboxMainBody_MouseMove(object sender, MouseEventArgs e)
        {
            bool f = false;
            // Hover tracking runs only while no button is held, so a pressed image is not replaced
            // during a drag.
            if (e.Button == MouseButtons.None)
            {
                // The images are compared by reference, so a redraw happens only when the pointer
                // crosses into the other half. At x exactly equal to the left width, neither
                // branch matches and nothing changes.
                if (this.cmbCurrentLeftBackgroundImage != this.cmbLeftMouseHoverImage && e.X < this.cmbLeftImageRegion.Width)
                {
                    this.cmbCurrentLeftBackgroundImage = this.cmbLeftMouseHoverImage;
                    this.cmbCurrentRightBackgroundImage = this.cmbRightNormalImage;
                    f = true;//设置要绘制标志
                }
                else if (this.cmbCurrentRightBackgroundImage != this.cmbRightMouseHoverImage && e.X > this.cmbLeftImageRegion.Width)
                {
                    this.cmbCurrentRightBackgroundImage = this.cmbRightMouseHoverImage;
                    this.cmbCurrentLeftBackgroundImage = this.cmbLeftNormalImage;
                    f = true;//设置要绘制标志       
                }     
            }
            if (f)//设置要绘制
            {
                this.Draw();
            }
        }
        #endregion

        /// <summary>
        /// 尺寸改变
        /// </summary>
        private void RSSComboboxMainBody_SizeChanged(object sender, System.EventArgs e)
        {
            // Adjust runs first so that the default regions and the rounded Region exist before
            // drawing. Draw then gets a buffer sized to the new control size.
            this.Adjust();
            this.Draw();
        }

        /// <summary>
        /// 重写此方法 为了在显示设计器中能够绘制并进行相关设计功能
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Adjust resets both current images to the normal ones whenever those exist, so any
            // repaint drops the hover or pressed look. Drawing goes through the control's own
            // buffer rather than e.Graphics.
            this.Adjust();
            this.Draw();
        }

        #region 属性
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Image CmbLeftMouseDownImage
        {
            get
            {
                return this.cmbLeftMouseDownImage;
            }
            set
            {
                this.cmbLeftMouseDownImage = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Image CmbLeftMouseHoverImage
        {
            get
            {
                return this.cmbLeftMouseHoverImage;
            }
            set
            {
                this.cmbLeftMouseHoverImage = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Image CmbLeftNormalImage
        {
            get
            {
                return this.cmbLeftNormalImage;
            }
            set
            {
                this.cmbLeftNormalImage = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Image CmbRightMouseDownImage
        {
            get
            {
                return this.cmbRightMouseDownImage;
            }
            set
            {
                this.cmbRightMouseDownImage = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Image CmbRightMouseHoverImage
        {
            get
            {
                return this.cmbRightMouseHoverImage;
            }
            set
            {
                this.cmbRightMouseHoverImage = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Image CmbRightNormalImage
        {
            get
            {
                return this.cmbRightNormalImage;
            }
            set
            {
                this.cmbRightNormalImage = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Image CmbArrowImage
        {
            get
            {
                return this.cmbArrowImage;
            }
            set
            {
                this.cmbArrowImage = value;
            }
        }

        /// <summary>
        /// When true, Adjust clips the control to a rounded rectangle whose corner size is Arc.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public bool IsRound
        {
            get
            {
                return this.isRound;
            }
            set
            {
                this.isRound = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Arc
        {
            get
            {
                return this.arc;
            }
            set
            {
                this.arc = value;
            }
        }

        /// <summary>
        /// This replaces the left default from Adjust. Its width is also the left/right split point
        /// used by every mouse handler.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Rectangle CmbLeftImageRegion
        {
            get
            {
                return this.cmbLeftImageRegion;
            }
            set
            {
                this.cmbLeftImageRegion = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Rectangle CmbRightImageRegion
        {
            get
            {
                return this.cmbRightImageRegion;
            }
            set
            {
                this.cmbRightImageRegion = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Rectangle CmbTextRegion
        {
            get
            {
                return this.cmbTextRegion;
            }
            set
            {
                this.cmbTextRegion = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Rectangle CmbArrowImageRegion
        {
            get
            {
                return this.cmbArrowImageRegion;
            }
            set
            {
                this.cmbArrowImageRegion = value;
            }
        }
        #endregion

        /// <summary>
        /// One brush is cached and recoloured on each call. A caller that keeps the returned brush
        /// will see its colour change on the next call.
        /// </summary>
        public SolidBrush GetBrush(Color color)
        {
            if (this.brush == null)
            {
                this.brush = new SolidBrush(color);
            }
            this.brush.Color = color;
            return this.brush;
        }

        #region 根据图片 文本等 数据 绘制

        /// <summary>
        /// 绘制菜单
        /// </summary>
        private void Draw()
        {
            // The layers are drawn in order: background clear, left image, right image, arrow,
            // then text, so each one covers the earlier ones. The default right region starts at
            // 65 and overlaps the left one, which ends at 67, by 2 px, so the right image covers
            // the left image's edge.
            BufferedGraphics context = this.MyBuffer;
            Graphics g = context.Graphics;
            g.Clear(this.BackColor);
            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            if (this.cmbCurrentLeftBackgroundImage != null)
            {
                g.DrawImage(this.cmbCurrentLeftBackgroundImage, this.cmbLeftImageRegion);
            }
            if (this.cmbCurrentRightBackgroundImage != null)
            {
                g.DrawImage(this.cmbCurrentRightBackgroundImage, this.cmbRightImageRegion);
            }
            if (this.cmbArrowImage!=null)
            {
                g.DrawImage(this.cmbArrowImage, this.cmbArrowImageRegion);
            }
            if (!string.IsNullOrEmpty(this.Text))
            {
                // The text is centred both ways inside cmbTextRegion. LineLimit shows only lines
                // that fit completely.
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                format.FormatFlags = StringFormatFlags.LineLimit;
                g.DrawString(this.Text, this.Font, this.GetBrush(this.ForeColor),this.cmbTextRegion, format);
            }
            // This copies the off-screen buffer to the graphics the buffer was allocated against.
            context.Render();
        }

        /// <summary>
        /// 调整 控件的尺寸
        /// </summary>
        private void Adjust()
        {
            // A normal image that is set always wins here, so the state chosen by the mouse
            // handlers lasts only until the next Adjust.
            if (cmbLeftNormalImage != null)
                cmbCurrentLeftBackgroundImage = cmbLeftNormalImage;
            if (cmbRightNormalImage != null)
                cmbCurrentRightBackgroundImage = cmbRightNormalImage;
            // The defaults apply only while a region is Empty, so regions set through the
            // properties before the first paint are kept. The heights are taken once. For a
            // control 20 high, the regions become left (0,0,67,20), right (65,0,20,20) and text
            // (0,2,67,20). Later resizes do not change them.
            if (this.cmbLeftImageRegion == Rectangle.Empty)
            {
                this.cmbLeftImageRegion = new Rectangle(new Point(0,0),new Size(67,this.Size.Height));
            }
            if (this.cmbRightImageRegion == Rectangle.Empty)
            {
                this.cmbRightImageRegion = new Rectangle(new Point(65, 0), new Size(20, this.Size.Height));
            }
            if (cmbTextRegion == Rectangle.Empty)
            {
                cmbTextRegion = new Rectangle(new Point(0, 2), new Size(67, Size.Height));
            }
            // The rounded Region is rebuilt only if none exists yet or if the size or arc has
            // changed since the last build. This avoids making a new Region on every paint.
            if (isRound && (Region == null || roundRegionSize != Size || roundRegionArc != arc))
            {
                roundRegionSize = Size;
                roundRegionArc = arc;
                GraphicsPath path = GetRoundedRectanglePath(new Rectangle(0, 0, Size.Width, Size.Height), arc);
                // The path is disposed in finally, so it is released even if constructing the
                // Region throws.
                try
                {
                    Region = new Region(path); 
                }
                finally 
                {
                    if(path!=null)
                      ((System.IDisposable)(path)).Dispose();
                }
           }
        }

        #endregion
        /// <summary>
        /// The buffer is reallocated only when the control size differs from the size it was
        /// created at. For example, after a resize from 85x20 to 100x20, the old buffer is disposed
        /// and a new 100x20 one is allocated. bufferSize is updated before the null check, so the
        /// new buffer and the recorded size match.
        /// </summary>
        public BufferedGraphics MyBuffer
        {
            get
            {
                if (this.bufferSize != this.Size && this.myBuffer != null)
                {
                    this.myBuffer.Dispose();
                    this.myBuffer = null;
                }
                this.bufferSize = this.Size;
                if (this.myBuffer == null)
                {
                    this.myBuffer = this.currentContext.Allocate(this.CreateGraphics(), new Rectangle(0, 0, this.bufferSize.Width, this.bufferSize.Height));
                }
                return this.myBuffer;
            }
        }

        /// <summary>
        /// radius is used as the width and height of each corner arc's bounding box. The outline is
        /// traced clockwise from the top edge. The top and left edges are placed at -1. For rect
        /// (0,0,85,20) with radius 6, the top line runs from (3,-1) to (79,-1) and the right line
        /// from (85,6) to (85,14). CloseFigure joins the last arc back to the start.
        /// </summary>
        private static GraphicsPath GetRoundedRectanglePath(Rectangle rect, int radius)
        {
            var roundedRect = new GraphicsPath();
            roundedRect.AddLine(rect.Left + radius / 2, rect.Top - 1, rect.Right - radius, rect.Top - 1);
            roundedRect.AddArc(rect.Right - radius, rect.Top - 1, radius, radius, 270, 90);
            roundedRect.AddLine(rect.Right, rect.Top + radius, rect.Right, rect.Bottom - radius);
            roundedRect.AddArc(rect.Right - radius, rect.Bottom - radius, radius, radius, 0, 90);
            roundedRect.AddLine(rect.Right - radius, rect.Bottom, rect.Left + radius, rect.Bottom);
            roundedRect.AddArc(rect.Left - 1, rect.Bottom - radius, radius, radius, 90, 90);
            roundedRect.AddLine(rect.Left - 1, rect.Top + radius, rect.Left - 1, rect.Bottom - radius);
            roundedRect.AddArc(rect.Left - 1, rect.Top - 1, radius, radius, 180, 90);
            roundedRect.CloseFigure();
            return roundedRect;
        }

        /// <summary>
        /// These two fields are what Draw actually paints. The six image fields below are the
        /// candidates the handlers and Adjust copy into them.
        /// </summary>
        private Image cmbCurrentLeftBackgroundImage;
        private Image cmbCurrentRightBackgroundImage;
        private Image cmbLeftMouseDownImage;
        private Image cmbLeftMouseHoverImage;
        private Image cmbLeftNormalImage;
        private Image cmbRightMouseDownImage;
        private Image cmbRightMouseHoverImage;
        private Image cmbRightNormalImage;
        private Image cmbArrowImage;
        private bool isRound;
        private int arc;
        private Rectangle cmbLeftImageRegion;
        private Rectangle cmbRightImageRegion;
        /// <summary>
        /// This default lies inside the default right region, which spans x 65 to 85. Adjust never
        /// resets it.
        /// </summary>
        private Rectangle cmbArrowImageRegion = new Rectangle(new Point(70, 6), new Size(10, 10));
        private Rectangle cmbTextRegion;
        private SolidBrush brush;
        /// <summary>
        /// This is the size myBuffer was allocated at. MyBuffer compares it with Size to decide
        /// whether to reallocate.
        /// </summary>
        private Size bufferSize;
        /// <summary>
        /// These two fields record the size and arc that the current rounded Region was built for.
        /// </summary>
        private Size roundRegionSize;
        private int roundRegionArc;
        private BufferedGraphicsContext currentContext = BufferedGraphicsManager.Current;
        private BufferedGraphics myBuffer;
        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            // The brush and buffer are released whatever disposing is. Any exception is logged
            // rather than thrown, so that the components container and base.Dispose still run.
            try
            {
                if (this.brush!=null)
                {
                    this.brush.Dispose();
                }
                if (this.myBuffer!=null)
                {
                    this.myBuffer.Dispose();
                }
            }
            catch (System.Exception ex)
            {
                LogWriter.Write("阅读器RSSComboboxMainBody", "销毁资源发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Error);
            }
            if (disposing && (this.components != null))
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}

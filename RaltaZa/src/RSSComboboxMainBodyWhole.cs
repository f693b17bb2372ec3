/*
 * Draws a combobox-like control that shows one background image for the whole surface, with an
 * arrow and centred text on top. The mouse handlers swap BackgroundImage between pressed, hover
 * and leave images and redraw at once. Each swap happens only when the matching image has been
 * set. OnPaint runs Adjust to fill in any region still empty and then Draw. Draw paints into a
 * cached BufferedGraphics that is reallocated whenever the control size changes.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RaltaZa
{
    /// <summary>
    /// 整体下拉菜单背景
    /// </summary>
    public class RSSComboboxMainBodyWhole : Control
    {
        /// <summary>
        /// These three images are the candidates that the mouse handlers copy into BackgroundImage.
        /// Draw paints only BackgroundImage.
        /// </summary>
        private Image cmbMouseDownImage;
        private Image cmbMouseHoverImage;
        private Image cmbMouseLeaveImage;
        private Image cmbArrowImage;
        private Rectangle cmbImageRegion;
        private Rectangle cmbTextRegion;
        private Rectangle cmbArrowImageRegion;
        private SolidBrush brush;
        private Size bufferSize;
        private BufferedGraphicsContext currentContext = BufferedGraphicsManager.Current;
        private BufferedGraphics myBuffer;
        private IContainer components;

        public RSSComboboxMainBodyWhole()
        {
            this.InitializeComponent();
            // No MouseMove handler is attached because the image does not depend on where the
            // pointer is inside the control.
            this.MouseDown += new MouseEventHandler(this.RSSComboboxMainBodyWhole_MouseDown);
            this.MouseUp += new MouseEventHandler(this.RSSComboboxMainBodyWhole_MouseUp);
            // MouseEnter is wired to the handler named Hover. It shows the hover image as soon as
            // the pointer enters.
            this.MouseEnter += new System.EventHandler(this.RSSComboboxMainBodyWhole_MouseHover);
            this.MouseLeave += new System.EventHandler(this.RSSComboboxMainBodyWhole_MouseLeave);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Image CmbMouseDownImage
        {
            get
            {
                return this.cmbMouseDownImage;
            }
            set
            {
                this.cmbMouseDownImage = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image CmbMouseHoverImage
        {
            get
            {
                return this.cmbMouseHoverImage;
            }
            set
            {
                this.cmbMouseHoverImage = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image CmbMouseLeaveImage
        {
            get
            {
                return this.cmbMouseLeaveImage;
            }
            set
            {
                this.cmbMouseLeaveImage = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Rectangle CmbImageRegion
        {
            get
            {
                return this.cmbImageRegion;
            }
            set
            {
                this.cmbImageRegion = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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

        private void RSSComboboxMainBodyWhole_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a left-button press with a pressed image set changes anything. Otherwise
            // BackgroundImage stays as it is and nothing is redrawn.
            if (e.Button==MouseButtons.Left && this.cmbMouseDownImage!=null)
            {
                this.BackgroundImage = this.cmbMouseDownImage;
                this.Draw();
            }
        }

        private void RSSComboboxMainBodyWhole_MouseUp(object sender, MouseEventArgs e)
        {
            // On release, the hover image is shown, because the pointer is normally still over the
            // control.
            if (e.Button==MouseButtons.Left && this.cmbMouseHoverImage!=null)
            {
                this.BackgroundImage = this.cmbMouseHoverImage;
                this.Draw();
            }
        }

        private void RSSComboboxMainBodyWhole_MouseHover(object sender, System.EventArgs e)
        {
            // The cursor is converted to client coordinates, but only the Button value of None is
            // tested, so this holds whenever a hover image is set.
            MouseEventArgs word = new MouseEventArgs(MouseButtons.None, 0, this.PointToClient(MousePosition).X, this.PointToClient(MousePosition).Y, 0);
            if (word.Button==MouseButtons.None && this.cmbMouseHoverImage!=null)
            {
                this.BackgroundImage = this.cmbMouseHoverImage;
                this.Draw();
            }
        }

        private void RSSComboboxMainBodyWhole_MouseLeave(object sender, System.EventArgs e)
        {
            MouseEventArgs word = new MouseEventArgs(MouseButtons.None, 0, this.PointToClient(MousePosition).X, this.PointToClient(MousePosition).Y, 0);
            // Leaving the control shows the leave image, not a separate normal image.
            if (word.Button==MouseButtons.None && this.cmbMouseLeaveImage!=null)
            {
                this.BackgroundImage = this.cmbMouseLeaveImage;
                this.Draw();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Unlike the two-part control, Adjust here does not touch BackgroundImage, so the
            // pressed or hover image survives repaints. Painting goes through the control's own
            // buffer, not e.Graphics.
            this.Adjust();
            this.Draw();
        }

        /// <summary>
        /// One cached brush is recoloured on each call and returned. Draw uses it for the text
        /// colour.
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

        private void Draw()
        {
            BufferedGraphics myBuffer = this.MyBuffer;
            Graphics graphics = myBuffer.Graphics;
            // Clearing with BackColor first means an unset image leaves plain background.
            // BackgroundImage is then stretched into cmbImageRegion rather than tiled.
            graphics.Clear(this.BackColor);
            if (this.BackgroundImage!=null)
            {
               graphics.DrawImage(this.BackgroundImage, this.cmbImageRegion);
            }
            if (this.cmbArrowImage!=null)
            {
               graphics.DrawImage(this.cmbArrowImage, this.cmbArrowImageRegion);
            }
            if (!string.IsNullOrEmpty(this.Text))
            {
                // The text is centred both ways inside cmbTextRegion. LineLimit shows only lines
                // that fit completely.
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                format.FormatFlags = StringFormatFlags.LineLimit;
                graphics.DrawString(this.Text, this.Font, this.GetBrush(this.ForeColor), this.cmbTextRegion, format);
            }
            myBuffer.Render();
        }

        private void Adjust()
        {
            // The defaults apply only while a region is Empty, so values set through the
            // properties are kept. On a control measuring 90x22 at first paint, the image region
            // becomes (0,0,90,22) and the text region (1,2,67,22). A later resize does not change
            // either of them.
            if (this.cmbImageRegion == Rectangle.Empty)
            {
                this.cmbImageRegion = new Rectangle(new Point(0, 0), new Size(this.Size.Width, this.Size.Height));
            }
            if (this.cmbTextRegion == Rectangle.Empty)
            {
                this.cmbTextRegion = new Rectangle(new Point(1, 2), new Size(67, this.Size.Height));
            }
            if (this.cmbArrowImageRegion == Rectangle.Empty)
            {
                this.cmbArrowImageRegion = new Rectangle(new Point(70, 6), new Size(10, 10));
            }
        }

        public BufferedGraphics MyBuffer
        {
            get
            {
                // The buffer is disposed and recreated when the control size differs from the size
                // it was allocated at. bufferSize is updated before the null check so that the new
                // buffer matches it.
                if ((this.bufferSize != this.Size) && (this.myBuffer != null))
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

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}

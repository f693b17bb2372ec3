/*
 * Draws through an off-screen buffer sized to the client area. Each size change with a positive
 * area reallocates the buffer and its graphics. Painting fills the buffer black and copies it to
 * the screen. Moving the mouse inside a fixed rectangle fills that rectangle with tomato and
 * renders it at once. A click outside the rectangle invalidates the control, and the repaint turns
 * the whole area black again, which clears the highlight.
 */
using System;
using System.Linq;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Windows.Forms;

namespace AlnoRa
{
    public class TestControl : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private BufferedGraphicsContext _contextGraphics = null; // Specifies information about 
        //  graphics buffer for the current app domain.
        private BufferedGraphics _bufferedGraphics = null; //graphics buffer
                                                           //for rendering a graphics
        private Graphics _graphics = null;  // graphics to draw off-screen.
        /// <summary>
        /// Client coordinates 50–449 across and 50–349 down, since Rectangle.Contains excludes the
        /// right and bottom edges.
        /// </summary>
        private Rectangle _rc = new Rectangle(50, 50, 400, 300);

        public TestControl()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        /// <summary>
        /// Null until the first resize with a positive area, and replaced on every later resize.
        /// </summary>
        public Graphics Graphics
        {
            get { return _graphics; }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // A zero or negative size keeps the previous buffer rather than allocating one with no
            // area.
            if (this.Width <= 0 || this.Height <= 0)
                return;

            // The old graphics and buffer are disposed before a new pair is allocated for the new
            // client size.
            if (_graphics != null)
            {
                _graphics.Dispose();
                _bufferedGraphics.Dispose();
                _graphics = null;
            }
            _contextGraphics = BufferedGraphicsManager.Current;

            _bufferedGraphics = _contextGraphics.Allocate(this.CreateGraphics(), this.ClientRectangle);
            _graphics = _bufferedGraphics.Graphics;

            // The clip is one pixel larger than the client area, so a 200×100 client is clipped at
            // 201×101.
            _graphics.SetClip(new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y,
                this.ClientRectangle.Width + 1, this.ClientRectangle.Height + 1));
            this._graphics.SmoothingMode = SmoothingMode.HighSpeed;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            _graphics.FillRectangle(Brushes.Black, this.ClientRectangle);

            Graphics g = e.Graphics;
            {
                // Render(g) copies the whole buffer onto the paint surface.
                _bufferedGraphics.Render(g);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (_rc.Contains(e.X, e.Y))
            {
                _graphics.FillRectangle(Brushes.Tomato, _rc);
                // Render() with no argument draws onto the surface the buffer was allocated for,
                // so the highlight shows without waiting for a paint.
                _bufferedGraphics.Render();
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // Only clicks outside the rectangle trigger the black repaint; clicks inside leave the
            // highlight in place.
            if (!_rc.Contains(e.X, e.Y))
                this.Invalidate();
        }
    }
}

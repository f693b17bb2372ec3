/*
 * Shows a help window for a HelpButtonConfig. The constructor loads an image named by the config
 * from a fixed folder under the data path and sizes the window to it. Painting draws that image,
 * or a not-found message with the caption, into an off-screen buffer that is copied to the screen
 * at the end of each paint. The buffer is rebuilt on every size change, so OnSizeChanged must have
 * run before OnPaint can draw. Pressing Escape closes the form.
 */
using System;
using System.ComponentModel;
using CyriTo;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using LorreNor;

namespace SolveZa.CommonControls
{
    public class HelpInfoForm : EMDialogForm
    {
        private readonly System.ComponentModel.IContainer components;

        /// <summary>
        /// The help image is released on every Dispose call, whether or not disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(_HelpImage != null)
                _HelpImage.Dispose();
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 200);
            this.MaximizeBox = false;
            this.MinimizeBox = false;

            this.Name = "HelpInfoForm";
            this.Text = "HelpInfoForm";
            this.ResumeLayout(false);
        }

        #region 变量
        
        private LorreNor.HelpButtonConfig _HelpButtonConfig;
        private Image _HelpImage;
        #endregion

        /// <summary>
        /// With a null config the form keeps its default title and has no image. Any load error is
        /// swallowed, so a missing or unreadable file leaves _HelpImage null and painting falls
        /// back to the text message.
        /// </summary>
        public HelpInfoForm(LorreNor.HelpButtonConfig helpBtn)
        {
            InitializeComponent();
            if(helpBtn != null)
            {
                this.Text = helpBtn.Caption;
                _HelpButtonConfig = helpBtn;
                try
                {
                    _HelpImage = Image.FromFile(Path.Combine(LorreNor.PathUtilities.MDataPath, @"Plugin\Images\Quote\" + helpBtn.HelpImage));
                    if (_HelpImage != null)
                    {
                        // Width and Height set the outer window size, border and caption included,
                        // so only the height gets 33 pixels more than the image.
                        this.Width = _HelpImage.Width;
                        this.Height = _HelpImage.Height + 33;
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        #region

        private Graphics _graphics;
        private BufferedGraphicsContext _contextGraphics;
        private BufferedGraphics _bufferedGraphics;

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            if (this.Width <= 0 || this.Height <= 0) return;

            // The old buffer and its Graphics are disposed before a new buffer is allocated for
            // the new client size.
            if (_graphics != null)
            {
                _graphics.Dispose();
                _bufferedGraphics.Dispose();
                _graphics = null;
            }

            _contextGraphics = BufferedGraphicsManager.Current;
            _bufferedGraphics = _contextGraphics.Allocate(this.CreateGraphics(), this.ClientRectangle);
            _graphics = _bufferedGraphics.Graphics;
            // The clip is one pixel wider and taller than the client area.
            _graphics.SetClip(new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width + 1, this.ClientRectangle.Height + 1));
            _graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if(_HelpImage != null)
            {
                Rectangle destRect = new Rectangle(0, 0, _HelpImage.Width, _HelpImage.Height);
                _graphics.DrawImage(_HelpImage, destRect);
            }
            else
            {
                // The message says that no related information was found for the config's caption,
                // and it is drawn at a fixed point (50, 90).
                string message = string.Format("没有找到关于“{0}”的相关信息", _HelpButtonConfig.Caption);
                Size size = TextRenderer.MeasureText(message, this.Font);
                RectangleF rect = new RectangleF(50, 90, size.Width + 10, size.Height);

                using (SolidBrush titleBrush = new SolidBrush(Color.FromArgb(0, 0, 0)))
                    _graphics.DrawString(message, this.Font, titleBrush, rect);
            }
            // Render copies the buffer to the window Graphics captured when the buffer was
            // allocated, not to e.Graphics.
            _bufferedGraphics.Render();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyData == Keys.Escape)
                this.Close();
        }
        #endregion
    }
}

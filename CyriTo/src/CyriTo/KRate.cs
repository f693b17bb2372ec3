/*
 * Draws a horizontal progress bar inside the control's rectangle from two images. A background
 * image is stretched over the whole area, and a bar image is stretched over a width proportional
 * to Value's position between Minimum and Maximum. Drawing happens only when both images are set.
 * Explicit disposal releases both images once, while the finalizer only marks the control
 * disposed.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CyriTo
{
    ///<summary>
    /// 进度条
    ///</summary>
    public class KRate : KControlBase
    {
        /// <summary>最小刻度值</summary>
        private int minimum = 0;
        /// <summary>最大刻度值</summary>
        private int maximum = 100;
        /// <summary>刻度值</summary>
        private int value;
        /// <summary>条图片</summary>
        private Image barImage;
        /// <summary>条底图片</summary>
        private Image barBackImage;

        /// <summary>
        /// 最小刻度值
        /// </summary>
        public int Minimum
        {
            get { return this.minimum; }
            set { this.minimum = value; }
        }
        /// <summary>
        /// 最大刻度值
        /// </summary>
        public int Maximum
        {
            get { return this.maximum; }
            set { this.maximum = value; }
        }
        /// <summary>
        /// 刻度值
        /// </summary>
        public int Value
        {
            get { return this.value; }
            // The value is stored without clamping to Minimum..Maximum and without requesting a
            // repaint, so the change shows on the next OnPaint.
            set { this.value = value; }
        }
        /// <summary>
        /// 条图片
        /// </summary>
        public Image BarImage
        {
            get { return this.barImage; }
            // Dispose disposes whatever image is held here, including one that other code still
            // uses.
            set { this.barImage = value; }
        }
        /// <summary>
        /// 条底图片
        /// </summary>
        public Image BarBackImage
        {
            get { return this.barBackImage; }
            set { this.barBackImage = value; }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public override void Dispose()
        {
            Dispose(true);
            // Suppressing finalization keeps ~KRate from running once cleanup has already
            // happened.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// 是否已被释放
        /// </summary>
        private bool IsDisposed = false;
        /// <summary>
        /// 释放资源
        /// </summary>
        protected void Dispose(bool Disposing)
        {
            // The flag makes a second Dispose call skip the image cleanup.
            if (!IsDisposed)
            {
                // Only an explicit Dispose touches the images, because on the finalizer path the
                // Image objects may already have been finalized.
                if (Disposing)
                {
                    if (this.barImage != null)
                    {
                        this.barImage.Dispose();
                        // Clearing the field makes OnPaint's null check skip drawing after
                        // disposal.
                        this.barImage = null;
                    }
                    if (this.barBackImage != null)
                    {
                        this.barBackImage.Dispose();
                        this.barBackImage = null;
                    }
                }
            }
            this.IsDisposed = true;
        }
        /// <summary>
        /// 析构
        /// </summary>
        ~KRate()
        {
            // Passing false means only the disposed flag is set here.
            Dispose(false);
        }

        /// <summary>
        /// 重载绘制方法
        /// </summary>
        protected override void OnPaint(ObjectPaintEventArgs e)
        {
            // Both images are required; if either one is missing, nothing is drawn, not even the
            // background.
            if (this.BarBackImage != null && this.barImage != null)
            {
                //皮图
                Rectangle MyRect = this.Rectangle;
                float Left = MyRect.X, Top = MyRect.Y;
                RectangleF BackRect = new RectangleF(Left, Top, MyRect.Width, MyRect.Height);
                // The source rectangle leaves out the image's rightmost two pixel columns, and the
                // rest is stretched over the full control rectangle.
                e.Graphics.DrawImage(this.BarBackImage, BackRect,
                    new RectangleF(0, 0, this.BarBackImage.Width - 2, this.BarBackImage.Height),
                    GraphicsUnit.Pixel);
                //进度图
                float ValuePercent = (this.Value - (float)this.Minimum) / (this.Maximum - (float)this.Minimum);
                // With Value equal to Minimum, for example 0 on a 0..100 range, the fraction is 0
                // and no bar is drawn.
                if (ValuePercent != 0)
                {
                    // The filled width is (Value - Minimum) / (Maximum - Minimum) of the control width. With
                    // 0..100, Value 25 and a 200-pixel control, the bar is 50 pixels wide. The bar
                    // is one pixel shorter than the background.
                    BackRect = new RectangleF(Left, Top, MyRect.Width * ValuePercent, MyRect.Height - 1);
                    // The bar starts at the same top-left corner as the background, so it grows
                    // from left to right over it.
                    e.Graphics.DrawImage(this.barImage, BackRect,
                        new RectangleF(0, 0, this.barImage.Width - 2, this.barImage.Height),
                        GraphicsUnit.Pixel);
                }
            }
        }
    }
}

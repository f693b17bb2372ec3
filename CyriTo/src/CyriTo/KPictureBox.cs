/*
 * Paints an assigned image stretched over the control's Rectangle and paints nothing while no
 * image is set; disposing the control also disposes whatever image was last assigned.
 */
using System.Drawing;

namespace CyriTo
{
    /// <summary>
    /// 获取或设置要在 PictureBox 中显示的图像。
    /// </summary>
    public class KPictureBox : KControlBase
    {
        private Image image = null;

        /// <summary>
        /// 获取或设置要在 PictureBox 中显示的图像。
        /// </summary>
        public Image Image
        {
            get { return image; }
            // Replacing the image does not dispose the previous one.
            set { image = value; }
        }

        /// <summary>
        /// Painting event handler
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnPaint(ObjectPaintEventArgs e)
        {
            if (image != null)
            {
                Rectangle rectangle = this.Rectangle;

                // Stretches the image to the rectangle, so the aspect ratio is not kept.
                e.Graphics.DrawImage(image, rectangle);
            }
        }

        #region 析构函数

        /// <summary>
        /// 释放资源
        /// </summary>
        public override void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        private bool IsDisposed = false;
        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="Disposing">是否释放</param>
        protected void Dispose(bool Disposing)
        {
            if (!IsDisposed)
            {
                if (Disposing)
                {
                    // Only reached from the public Dispose, since the finalizer passes false.
                    if (image != null)
                    {
                        image.Dispose();
                        image = null;
                    }
                }
            }

            // Set in every path, so a second call does nothing.
            IsDisposed = true;
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~KPictureBox()
        {
            Dispose(false);
        }


        #endregion 
    }
}

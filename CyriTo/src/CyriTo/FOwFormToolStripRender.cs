/*
 * Draws a tool strip with a gray one-pixel border, a flat light-gray background, and item text
 * that is white on an orange fill when the item is selected and dark gray otherwise. A thin
 * separator image is loaded once in the constructor and drawn along the bottom of items whenever
 * the strip holds more than one item. That image lives as long as the renderer and is released
 * through Dispose, with the finalizer as a fallback.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;


namespace CyriTo
{
    /// <summary>
    /// 工具条样式类
    /// </summary>
    /// <remarks>
    /// 分离这个类主要是为了方便维护
    /// 修改这个类的相关样式要比修改工具条及列表方便得多
    /// 甚至可以选择更换皮肤
    /// </remarks>
    public class FOwFormToolStripRender : ToolStripRenderer, System.IDisposable
    {
        /// <summary>
        /// Separator image, checked for null before every draw and set to null once disposed.
        /// </summary>
        private Image splitImage;

        /// <summary>
        /// ctor
        /// </summary>
        public FOwFormToolStripRender()
            : base()
        {
            string file = ServiceHelper._pathHelper.AppDir + "\\data\\mdata\\Plugin\\Images\\Shell\\tabpage_rightmenusplit.png";
            // Requests the image from origin (0,0) with a size of 20x2.
            splitImage = FOwCommon.GetImage(file, new Point(0, 0), new Size(20, 2));
        }


        /// <summary>
        /// OnRenderToolStripBorder
        /// </summary>
        /// <param name="e"></param>
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            base.OnRenderToolStripBorder(e);
            // Subtracting one keeps the pen's right and bottom edges inside the area, e.g. a
            // 120x60 strip gets a rectangle ending at x=119, y=59.
            e.Graphics.DrawRectangle(Pens.Gray,
                new Rectangle(0, 0, e.AffectedBounds.Width - 1, e.AffectedBounds.Height - 1));
        }

        /// <summary>
        /// 获取文本
        /// </summary>
        /// <param name="e"></param>
        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            string text = e.Item.Text;
            // Only the measured height is used, to centre the text vertically.
            SizeF osize = e.Graphics.MeasureString(text, e.Item.Font, 1000, FOwCommon.EmptyStringFormat);
            Brush textBrush = Brushes.White;

            // No separator is drawn for a single-item strip or for the item whose text equals the
            // fixed label.
            if (e.ToolStrip.Items.Count > 1 && splitImage != null && e.Item.Text != "关闭右侧标签")
            {
                // Covers the item's bottom two pixel rows, stretched across its width.
                e.Graphics.DrawImage(splitImage, new Rectangle(1, e.Item.Height - 2, e.Item.Width + 100, 2));
            }
            if (!e.Item.Selected)
            {
                System.Drawing.Color color = Color.FromArgb(45, 45, 45);
                textBrush = new SolidBrush(color);
            }
            else
            {
                Brush brush =   new SolidBrush(Color.FromArgb(249, 107, 39));
                e.Graphics.FillRectangle(brush, new Rectangle(1, 0, e.Item.Width - 2, e.Item.Height));
                textBrush = new System.Drawing.SolidBrush(Color.White);
                brush.Dispose();
            }
            // Integer halving comes first, e.g. height 25 and text height 16 give y = 12 - 8 = 4.
            e.Graphics.DrawString(text, e.Item.Font, textBrush,
                new PointF(2, e.Item.Height / 2 - osize.Height / 2));
            // Both branches create a new brush, so it is always owned here and must be disposed.
            textBrush.Dispose();
        }

        /// <summary>
        /// 绘制背景
        /// </summary>
        /// <param name="e"></param>
        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            base.OnRenderToolStripBackground(e);

            Brush bbrush;
            // Both gradient stops are the same color, so the fill is a uniform gray.
            bbrush = new LinearGradientBrush(new Point(0, 0), new Point(0, e.AffectedBounds.Height),Color.FromArgb(  240, 240, 240), Color.FromArgb(240, 240, 240));
            e.Graphics.FillRectangle(bbrush, e.AffectedBounds);
            bbrush.Dispose();
        }

        #region 析构函数
        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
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
                // The image is released only on an explicit Dispose call; the finalizer path
                // leaves it alone.
                if (Disposing)
                {
                    if (splitImage != null)
                    {
                        splitImage.Dispose();
                        splitImage = null;
                    }
                }
            }

            IsDisposed = true;
        }


        /// <summary>
        /// 析构函数
        /// </summary>
        ~FOwFormToolStripRender()
        {
            Dispose(false);
        }
        #endregion
    }
}

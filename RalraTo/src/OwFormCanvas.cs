using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace RalraTo
{
    /// <summary>
    /// 控件风格
    /// </summary>
    public enum FormItemStyle
    {
        LinkButton,
        Text,
        Image,
        TextOverImage,
        TextAndImage,
        Rate
    }

    /// <summary>
    /// 进度条风格
    /// </summary>
    public enum FormRateItemStyle
    {
        Block
    }

    /// <summary>
    /// 相对方位
    /// </summary>
    public enum RelativeOrientation
    {
        LeftAndTop,
        RightAndBottom,
        LeftAndBottom,
        RightAndTop
    }

    /// <summary>
    /// 控件点击代理
    /// </summary>
    public delegate void FormItemClick(object sender, EventArgs e);

    /// <summary>
    /// 窗口绘图对象（与 CyriTo.FOwFormDiv 同一引擎）
    /// </summary>
    public class OwFormCanvas
    {
        /// <summary>
        /// 存储项目
        /// </summary>
        private List<OwFormItem> items = new List<OwFormItem>();
        /// <summary>
        /// 重绘事件锁
        /// </summary>
        private object paintLock = new object();
        /// <summary>
        /// 边框颜色
        /// </summary>
        private Color borderColor = Color.FromArgb(112, 112, 112);

        #region 属性

        private OwForm owForm = null;
        /// <summary>
        /// 窗口
        /// </summary>
        public OwForm OwForm
        {
            get { return owForm; }
            set { owForm = value; }
        }

        private System.Drawing.Size size;
        /// <summary>
        /// 尺寸
        /// </summary>
        public System.Drawing.Size Size
        {
            get { return size; }
            set { size = value; }
        }

        private Image backgroundImage;
        /// <summary>
        /// 背景图片
        /// </summary>
        public Image BackgroundImage
        {
            get { return backgroundImage; }
            set { backgroundImage = value; }
        }

        /// <summary>
        /// 鼠标选中项目
        /// </summary>
        private OwFormItem mouseDownItem = null;

        #endregion

        #region 内部行为

        private static bool IsClickable(OwFormItem item)
        {
            return item.Visible && item.Enabled && (item.Style == FormItemStyle.LinkButton || item.Style == FormItemStyle.TextAndImage
                || item.Style == FormItemStyle.Image || item.Style == FormItemStyle.TextOverImage);
        }

        /// <summary>
        /// 进行鼠标移动行为
        /// </summary>
        public void DoMouseMove(MouseEventArgs e)
        {
            bool isChange = false;
            foreach (OwFormItem item in items)
            {
                if (IsClickable(item))
                {
                    Image oImage = item.CurrentImage;
                    Color oForeColor = item.NowForeColor;
                    Color oBackColor = item.NowBackColor;
                    // While the left button is held the item keeps its pressed look until DoMouseUp.
                    if (e.Button != MouseButtons.Left)
                    {
                        bool over = item.GetRegion().Contains(e.Location);
                        item.CurrentImage = over ? item.MouseOverImage : item.Image;
                        item.NowForeColor = over ? item.HoverForeColor : item.ForeColor;
                        item.NowBackColor = over ? item.HoverBackColor : item.BackColor;
                    }
                    if (oImage != item.CurrentImage || oForeColor != item.NowForeColor || oBackColor != item.NowBackColor)
                    {
                        isChange = true;
                    }
                }
            }
            if (isChange)
            {
                this.draw();
            }
        }

        /// <summary>
        /// 进行鼠标抬起行为
        /// </summary>
        public void DoMouseUp(MouseEventArgs e)
        {
            OwFormItem foundItem = mouseDownItem;
            // Only the item pressed by DoMouseDown is clicked, and only when released inside its padded region.
            if (foundItem != null && e.Clicks == 1 && GetClickRegion(foundItem.GetRegion()).Contains(e.Location))
            {
                foundItem.CurrentImage = foundItem.Image;
                foundItem.NowForeColor = foundItem.ForeColor;
                foundItem.NowBackColor = foundItem.BackColor;
                this.mouseDownItem = null;
                this.draw();
                foundItem.DoClick();
            }
        }

        /// <summary>
        /// 获取点击区域
        /// </summary>
        public RectangleF GetClickRegion(System.Drawing.RectangleF rect)
        {
            return new RectangleF(rect.X - 3, rect.Y - 3, rect.Width + 6, rect.Height + 6);
        }

        /// <summary>
        /// 进行鼠标按下行为
        /// </summary>
        public void DoMouseDown(MouseEventArgs e)
        {
            foreach (OwFormItem item in items)
            {
                // The first matching item in list order takes the press.
                if (IsClickable(item) && e.Clicks == 1 && GetClickRegion(item.GetRegion()).Contains(e.Location))
                {
                    item.CurrentImage = item.ClickImage;
                    item.NowForeColor = item.ClickForeColor;
                    item.NowBackColor = item.ClickBackColor;
                    this.mouseDownItem = item;
                    item.DoMouseDown();
                    break;
                }
            }
            this.draw();
        }

        #endregion

        #region 内部图形

        /// <summary>
        /// 添加项目
        /// </summary>
        public OwFormItem AddItem(string text)
        {
            OwFormItem item = new OwFormItem();
            item.Text = text;
            item.OwForm = owForm;
            // The measured text size becomes the item's size, so OwForm must be set first.
            Graphics g = owForm.CreateGraphics();
            item.Size = g.MeasureString(text, item.Font).ToSize();
            g.Dispose();
            this.items.Add(item);
            return item;
        }

        /// <summary>
        /// 添加项目
        /// </summary>
        public void AddItem(OwFormItem item)
        {
            item.OwForm = owForm;
            this.items.Add(item);
        }

        private Pen pen;
        private SolidBrush brush;

        /// <summary>
        /// 获取画笔（共用一支，每次调用改色）
        /// </summary>
        public Pen GetPen(Color color, int width, DashStyle dashStyle)
        {
            if (pen == null)
            {
                pen = new Pen(color);
            }
            pen.Color = color;
            pen.Width = width;
            pen.DashStyle = dashStyle;
            return pen;
        }

        /// <summary>
        /// 获取笔刷（共用一支，每次调用改色）
        /// </summary>
        public SolidBrush GetBrush(Color color)
        {
            if (brush == null)
            {
                brush = new SolidBrush(color);
            }
            brush.Color = color;
            return brush;
        }

        private System.Drawing.Size bufferSize;
        private System.Drawing.BufferedGraphics myBuffer;

        /// <summary>
        /// 图形缓存，窗口尺寸变化时重建
        /// </summary>
        public BufferedGraphics MyBuffer
        {
            get
            {
                if (owForm != null)
                {
                    if (bufferSize != owForm.Size && myBuffer != null)
                    {
                        myBuffer.Dispose();
                        myBuffer = null;
                    }
                    bufferSize = owForm.Size;
                    if (myBuffer == null)
                    {
                        myBuffer = BufferedGraphicsManager.Current.Allocate(owForm.CreateGraphics(), new Rectangle(0, 0, bufferSize.Width, bufferSize.Height));
                    }
                }
                return myBuffer;
            }
        }

        /// <summary>
        /// 进行内部绘画
        /// </summary>
        internal void draw()
        {
            lock (paintLock)
            {
                if (owForm.Width == 0 || owForm.Height == 0 || owForm.IsDisposed || !owForm.Visible)
                {
                    return;
                }
                try
                {
                    Graphics g = MyBuffer.Graphics;
                    if (backgroundImage != null)
                    {
                        g.DrawImage(backgroundImage, new Rectangle(0, 0, backgroundImage.Width, backgroundImage.Height));
                    }
                    StringFormat format = new StringFormat();
                    for (int i = 0; i < items.Count; i++)
                    {
                        // One failing item does not stop the others or the border.
                        try
                        {
                            OwFormItem item = items[i];
                            if (!item.Visible)
                            {
                                continue;
                            }
                            RectangleF itemRegion = item.GetRegion();
                            switch (item.Style)
                            {
                                case FormItemStyle.LinkButton:
                                case FormItemStyle.Text:
                                    if (!string.IsNullOrEmpty(item.Text))
                                    {
                                        g.DrawString(item.Text, item.Font, GetBrush(item.NowForeColor), new PointF(itemRegion.X, itemRegion.Y));
                                    }
                                    break;
                                case FormItemStyle.TextAndImage:
                                    // The pressed look shifts image and text one pixel right and down.
                                    int shift = item.CurrentImage == item.ClickImage ? 1 : 0;
                                    g.DrawImage(item.CurrentImage, new RectangleF(itemRegion.X + 2 + shift, itemRegion.Y + (item.Size.Height / 2) - (item.ImageSize.Height / 2) + shift, item.ImageSize.Width, item.ImageSize.Height));
                                    if (!string.IsNullOrEmpty(item.Text))
                                    {
                                        SizeF textSize = g.MeasureString(item.Text, item.Font);
                                        g.DrawString(item.Text, item.Font, GetBrush(item.NowForeColor), new PointF(itemRegion.X + item.ImageSize.Width + 6 + shift, itemRegion.Y + item.Size.Height / 2 - (textSize.Height / 2) + 1 + shift));
                                    }
                                    break;
                                case FormItemStyle.Image:
                                case FormItemStyle.TextOverImage:
                                    if (item.CurrentImage != null)
                                    {
                                        g.DrawImage(item.CurrentImage, itemRegion);
                                    }
                                    if (item.Style == FormItemStyle.TextOverImage && !string.IsNullOrEmpty(item.Text))
                                    {
                                        format.Alignment = StringAlignment.Center;
                                        format.LineAlignment = StringAlignment.Center;
                                        g.DrawString(item.Text, item.Font, GetBrush(item.NowForeColor), new RectangleF(itemRegion.X + 1, itemRegion.Y + 1, itemRegion.Width, itemRegion.Height), format);
                                    }
                                    break;
                                case FormItemStyle.Rate:
                                    OwFormRateItem rateItem = item as OwFormRateItem;
                                    RectangleF backBarRect = new RectangleF(itemRegion.X, itemRegion.Y, rateItem.Size.Width, rateItem.Size.Height);
                                    g.DrawImage(rateItem.BarBackImage, backBarRect);
                                    float rate = (float)(rateItem.Value - rateItem.Minimum) / (rateItem.Maximum - rateItem.Minimum);
                                    if (rate > 0.0f)
                                    {
                                        // Block: the bar image fills the track from the left up to the rate.
                                        g.DrawImage(rateItem.BarImage, new RectangleF(backBarRect.X, backBarRect.Y, backBarRect.Width * rate, backBarRect.Height),
                                            new RectangleF(0, 0, rateItem.BarImage.Width * rate, rateItem.BarImage.Height), GraphicsUnit.Pixel);
                                    }
                                    break;
                            }
                        }
                        catch
                        {
                        }
                    }
                    g.DrawRectangle(GetPen(borderColor, 1, DashStyle.Solid), 0, 0, owForm.Width - 1, owForm.Height - 1);
                    MyBuffer.Render();
                    format.Dispose();
                }
                catch (Exception)
                {
                    MyBuffer.Render();
                }
            }
        }

        #endregion
    }
}

/*
 * Renders a set of items (text, images, text over images, link buttons, progress bars) onto an
 * owning FOwForm through a double buffer, and turns raw mouse events into hover, pressed and click
 * behaviour for them. The host must set OwForm before adding items, then forward its mouse down,
 * move and up events to DoMouseDown, DoMouseMove and DoMouseUp. Each of these updates per-item
 * display state (CurrentImage, NowForeColor, NowBackColor) and calls draw to repaint. DoMouseDown
 * records the pressed item in mouseDownItem, and DoMouseUp fires that item's click only if the
 * release lands on the same item. The pen, brush and buffer are cached across paints and released
 * by Dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CyriTo
{
    /// <summary>
    /// 对话窗口组件
    /// </summary>
    public class FOwFormDiv : IDisposable
    {
        /// <summary>
        /// 存储项目
        /// </summary>
        private List<FOwFormItem> items = new List<FOwFormItem>();
        /// <summary>
        /// 高度
        /// </summary>
        public const int HEADHEIGHT = 28;
        /// <summary>
        /// 底部高度
        /// </summary>
        public float BOTTOMHEIGHT = 30;
        /// <summary>
        /// 重绘事件锁
        /// </summary>
        private object paintLock = new object();
        /// <summary>
        /// 边框颜色
        /// </summary>
        private Color borderColor = Color.FromArgb(112, 112, 112);

        /// <summary>
        /// 构造
        /// </summary>
        public FOwFormDiv()
        {
            // Default dialog size of 700 by 350; draw and the border use owForm's own Width and
            // Height, not this stored Size.
            this.size = new Size(700, 350);
        }

        #region 属性

        /// <summary>
        /// 窗口
        /// </summary>
        public FOwForm OwForm
        {
            get { return owForm; }
            set { owForm = value; }
        }

        /// <summary>
        /// 窗口
        /// </summary>
        private FOwForm owForm = null;

        /// <summary>
        /// 尺寸
        /// </summary>
        public System.Drawing.Size Size
        {
            // Plain stored value; no method here reads size, so changing it resizes neither the
            // form nor the buffer.
            get { return size; }
            set { size = value; }
        }

        /// <summary>
        /// 尺寸表
        /// </summary>
        private System.Drawing.Size size;

        /// <summary>
        /// 位置
        /// </summary>
        public Point Location
        {
            // Stored only; drawing positions come from each item's GetRegion, not from this
            // location.
            get { return location; }
            set { location = value; }
        }
        /// <summary>
        /// 位置
        /// </summary>
        private Point location;
        /// <summary>
        /// 鼠标选中项目
        /// </summary>
        private FOwFormItem mouseDownItem = null;

        /// <summary>
        /// 边框颜色
        /// </summary>
        public Color BorderColor
        {
            // Read by draw on every repaint for the one-pixel outline around the form, so a new
            // colour appears at the next draw call.
            get { return borderColor; }
            set { borderColor = value; }
        }

        #endregion

        #region 事件

        /// <summary>
        /// 空白处单击事件(非MouseDown)
        /// </summary>
        public event FOwFormBlankMouseDown BlankMouseDown;

        #endregion

        #region 内部行为

        /// <summary>
        /// 进行鼠标移动行为
        /// </summary>
        /// <param name="e"></param>
        public void DoMouseMove(MouseEventArgs e)
        {
            // Set when any hoverable item's image, fore colour or back colour changes, so the form
            // is repainted only when something visible changed rather than on every mouse move.
            bool isChange = false;

            // Becomes true only while the pointer is inside the item whose Text equals the literal
            // tested below; it picks the hand cursor.
            bool show = false;
            Point point = e.Location;
            foreach (FOwFormItem item in items)
            {
                // Hidden or disabled items keep their current look and never count toward the
                // cursor or repaint decision.
                if (item.Visible && item.Enabled)
                {
                    // Only these styles react to hover; items of any other style, such as Text and
                    // Rate, are drawn but have no hover state.
                    if (item.Style == FOwFormItemStyle.LinkButton
                    || item.Style == FOwFormItemStyle.TextAndImage
                    || item.Style == FOwFormItemStyle.Image
                    || item.Style == FOwFormItemStyle.TextOverImage
                    || item.Style == FOwFormItemStyle.LinkButton)
                    {
                        // Snapshot of the three display values before updating, compared
                        // afterwards to detect a visible change.
                        Image oImage = item.CurrentImage;
                        int oForeColor = item.NowForeColor;
                        int NowBackColor = item.NowBackColor;
                        // Hover uses the item's exact region, while press and release use the
                        // 3-pixel wider GetClickRegion, so the edge band can press an item without
                        // ever showing hover.
                        if (item.GetRegion().Contains(point))
                        {
                            // While the left button is held, the pressed look set by DoMouseDown
                            // is kept, so dragging over or off an item does not undo it before
                            // release.
                            if (e.Button != MouseButtons.Left)
                            {

                                item.CurrentImage = item.MouseOverImage;
                                item.NowForeColor = item.HoverForeColor;
                                item.NowBackColor = item.HoverBackColor;
                            }
                            //观察是否为注册
                            if (item.Text == "注册")
                            {
                                show = true;
                            }
                        }
                        else
                        {
                            if (e.Button != MouseButtons.Left)
                            {
                                item.CurrentImage = item.Image;
                                item.NowForeColor = item.ForeColor;
                                item.NowBackColor = item.BackColor;
                            }
                        }
                        if (oImage != item.CurrentImage)
                        {
                            isChange = true;
                        }
                        if (oForeColor != item.NowForeColor)
                        {
                            isChange = true;
                        }
                        if (NowBackColor != item.NowBackColor)
                        {
                            isChange = true;
                        }
                    }
                }
            }

            // The cursor is reassigned on every move, so it returns to Default as soon as the
            // pointer leaves that item.
            if (show)
            {
                owForm.Cursor = System.Windows.Forms.Cursors.Hand;
            }
            else
            {
                owForm.Cursor = System.Windows.Forms.Cursors.Default;
            }

            if (isChange)
            {
                this.draw();
            }
        }
        /// <summary>
        /// 进行鼠标抬起行为
        /// </summary>
        /// <param name="e"></param>
        public void DoMouseUp(MouseEventArgs e)
        {
            // Only the item recorded by DoMouseDown can be clicked; releasing over a different
            // item does nothing.
            FOwFormItem foundItem = null;
            foreach (FOwFormItem item in items)
            {
                if (item == this.mouseDownItem)
                {
                    // Uses the same widened region as DoMouseDown, so a press and release anywhere
                    // in the 3-pixel margin still counts as a click.
                    if (GetClickRegion(item.GetRegion()).Contains(e.Location))
                    {
                        if (e.Clicks == 1)
                        {
                            foundItem = item;
                        }
                    }
                }
            }
            // When the release falls outside, mouseDownItem stays set and the item keeps its
            // pressed look until a later DoMouseMove without the left button restores it.
            if (foundItem != null)
            {
                //添加了LockClick
                if (foundItem.Text == "登  录")
                {
                    // With LockClick set, draw keeps rendering this Image or TextOverImage item
                    // with its ClickImage and ClickForeColor, whatever the later hover or release
                    // state.
                    foundItem.LockClick = true;
                }
                // Restoring the normal look, clearing mouseDownItem and repainting all happen
                // before DoClick, so the released appearance is on screen before the click handler
                // runs.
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
        /// <param name="rect"></param>
        /// <returns></returns>
        public RectangleF GetClickRegion(System.Drawing.RectangleF rect)
        {
            // Grows the rectangle by 3 pixels on every side: for example (10, 20, 50, 16) becomes
            // (7, 17, 56, 22).
            return new RectangleF(rect.X - 3, rect.Y - 3, rect.Width + 6, rect.Height + 6);
        }
        /// <summary>
        /// 进行鼠标按下行为
        /// </summary>
        /// <param name="e"></param>
        public void DoMouseDown(MouseEventArgs e)
        {
            Point point = e.Location;
            bool process = false;
            FOwFormItem foundItem = null;
            // Items are tested in list order and the loop stops at the first hit, so where hit
            // regions overlap, the earlier-added item gets the press even though draw paints later
            // items on top.
            foreach (FOwFormItem item in items)
            {
                if (item.Visible && item.Enabled)
                {
                    if (item.Style == FOwFormItemStyle.LinkButton
                    || item.Style == FOwFormItemStyle.TextAndImage
                    || item.Style == FOwFormItemStyle.Image
                    || item.Style == FOwFormItemStyle.TextOverImage
                    || item.Style == FOwFormItemStyle.LinkButton)
                    {
                        if (GetClickRegion(item.GetRegion()).Contains(point))
                        {
                            // Any mouse button can press an item here, but only a single click;
                            // with Clicks above 1 nothing is pressed and BlankMouseDown is not
                            // raised either.
                            if (e.Clicks == 1)
                            {
                                foundItem = item;
                                break;
                            }
                        }
                    }
                }
            }
            if (foundItem != null)
            {
                // Switches the item to its pressed look and remembers it, so DoMouseUp can fire
                // the click only on this same item.
                foundItem.CurrentImage = foundItem.ClickImage;
                foundItem.NowForeColor = foundItem.ClickForeColor;
                foundItem.NowBackColor = foundItem.ClickBackColor;
                foundItem.DoMouseDown();
                this.mouseDownItem = foundItem;
                process = true;
            }
            // BlankMouseDown is raised only for a single left click that found no enabled, visible
            // item of a pressable style.
            if (!process)
            {
                if (e.Button == MouseButtons.Left)
                {
                    if (e.Clicks == 1)
                    {
                        if (BlankMouseDown != null)
                        {
                            BlankMouseDown.Invoke(this, new EventArgs());
                        }
                    }
                }
            }
            // Repaints after every press, even when nothing changed.
            this.draw();
        }

        #endregion

        #region 内部图形

        /// <summary>
        /// 添加项目
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public FOwFormItem AddItem(string text)
        {
            // Sizes the new item to its measured text; owForm must already be set, since it
            // supplies the Graphics used for measuring.
            FOwFormItem item = new FOwFormItem();
            item.Text = text;
            item.OwForm = owForm;
            Graphics g = owForm.CreateGraphics();
            item.Size = g.MeasureString(text,FOwCommon.GetFont(item.Font)).ToSize();
            g.Dispose();
            this.items.Add(item);
            return item;
        }

        /// <summary>
        /// 添加项目
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public void AddItem(FOwFormItem item)
        {
            // Unlike the text overload, this keeps whatever Size the caller gave the item; list
            // order is also paint order, so later items are drawn over earlier ones.
            item.OwForm = owForm;
            this.items.Add(item);
        }

        /// <summary>
        /// 画笔
        /// </summary>
        private Pen pen;
        /// <summary>
        /// 笔刷
        /// </summary>
        private SolidBrush brush;
        /// <summary>
        /// 获取画笔
        /// </summary>
        /// <param name="color"></param>
        /// <param name="width"></param>
        /// <param name="dashStyle"></param>
        /// <returns></returns>
        public Pen GetPen(Color color, int width, DashStyle dashStyle)
        {
            // A single Pen is created once and then mutated, and every caller gets that same
            // object. A returned pen must not be disposed, and its settings change on the next
            // call.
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
        /// 获取笔刷
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public SolidBrush GetBrush(Color color)
        {
            // Same reuse as GetPen: one shared brush whose Color is overwritten by each call, so a
            // returned brush must be used before GetBrush is called again.
            if (brush == null)
            {
                brush = new SolidBrush(color);
            }
            brush.Color = color;
            return brush;
        }

        /// <summary>
        /// 缓存尺寸
        /// </summary>
        private System.Drawing.Size bufferSize;

        /// <summary>
        /// 缓存图片
        /// </summary>
        private System.Drawing.BufferedGraphics myBuffer;

        /// <summary>
        /// 图形缓存
        /// </summary>
        public BufferedGraphics MyBuffer
        {
            get
            {
                // Without an owning form no buffer is created, and the existing buffer, possibly
                // null, is returned.
                if (owForm != null)
                {
                    // A form resize invalidates the buffer: it is disposed and reallocated at the
                    // new size, so growing from 700x350 to 800x400 yields a fresh 800x400 surface.
                    if (bufferSize != owForm.Size && myBuffer != null)
                    {
                        myBuffer.Dispose();
                        myBuffer = null;
                    }
                    bufferSize = owForm.Size;
                    if (myBuffer == null)
                    {
                        myBuffer = FOwCommon.CurrentContext.Allocate(owForm.CreateGraphics(), new Rectangle(0, 0, bufferSize.Width, bufferSize.Height));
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
            // The lock keeps concurrent draw calls from using the shared buffer, pen and brush at
            // the same time.
            lock (paintLock)
            {
                // Nothing is painted while the form has zero width or height, is disposed or is
                // hidden.
                if (owForm.Width == 0 || owForm.Height == 0)
                {
                    return;
                }
                if (owForm.IsDisposed)
                {
                    return;
                }
                if (!owForm.Visible)
                {
                    return;
                }
                try
                {
                    Graphics g = MyBuffer.Graphics;

                    // One StringFormat is reused across items; only the TextOverImage branch sets
                    // centring on it.
                    StringFormat format = new StringFormat();
                    for (int i = 0; i < items.Count; i++)
                    {
                        // Each item is drawn inside its own try, so an exception from one item
                        // skips only that item and the rest still paint.
                        try
                        {
                            FOwFormItem item = items[i];
                            if (!item.Visible)
                            {
                                continue;
                            }

                            RectangleF itemRegion = item.GetRegion();
                            switch (item.Style)
                            {
                                case FOwFormItemStyle.LinkButton:
                                    if (!string.IsNullOrEmpty(item.Text))
                                    {
                                        g.DrawString(item.Text, FOwCommon.GetFont(item.Font), GetBrush(FOwCommon.GetColor(item.NowForeColor)), new PointF(itemRegion.X, itemRegion.Y));
                                    }
                                    break;
                                case FOwFormItemStyle.TextAndImage:
                                    var brush = GetBrush(FOwCommon.GetColor(item.NowForeColor));
                                    // When the current image is the click image, the image and
                                    // text are drawn one pixel further right and down, giving a
                                    // pushed-in effect.
                                    if (item.CurrentImage != item.ClickImage)
                                    {
                                        // Centres the image vertically in the item: with
                                        // Size.Height 30 and ImageSize.Height 16, it starts at Y +
                                        // 15 - 8 = Y + 7. The text begins 6 pixels past the image
                                        // width.
                                        g.DrawImage(item.CurrentImage, new RectangleF(itemRegion.X + 2, itemRegion.Y + (item.Size.Height / 2) - (item.ImageSize.Height / 2), item.ImageSize.Width, item.ImageSize.Height));
                                        if (item.Text != null && item.Text.Length > 0)
                                        {
                                            SizeF size = g.MeasureString(item.Text, FOwCommon.GetFont(item.Font));
                                            g.DrawString(item.Text, FOwCommon.GetFont(item.Font), brush, new PointF(itemRegion.X + item.ImageSize.Width + 6, itemRegion.Y + item.Size.Height / 2 - (size.Height / 2) + 1));
                                        }
                                    }
                                    else
                                    {
                                        g.DrawImage(item.CurrentImage, new RectangleF(itemRegion.X + 2 + 1, itemRegion.Y + (item.Size.Height / 2) - (item.ImageSize.Height / 2) + 1, item.ImageSize.Width, item.ImageSize.Height));

                                        if (item.Text != null && item.Text.Length > 0)
                                        {
                                            SizeF size = g.MeasureString(item.Text, FOwCommon.GetFont(item.Font));
                                            g.DrawString(item.Text, FOwCommon.GetFont(item.Font), brush, new PointF(itemRegion.X + item.ImageSize.Width + 6 + 1, itemRegion.Y + item.Size.Height / 2 - (size.Height / 2) + 1 + 1));
                                        }
                                    }
                                    break;
                                case FOwFormItemStyle.Text:
                                    if (item.Text != null && item.Text.Length > 0)
                                    {
                                        g.DrawString(item.Text, FOwCommon.GetFont(item.Font), GetBrush(FOwCommon.GetColor(item.NowForeColor)), new PointF(itemRegion.X, itemRegion.Y));
                                    }
                                    break;
                                case FOwFormItemStyle.Image:
                                case FOwFormItemStyle.TextOverImage:
                                    Image imgdo = null;
                                    int forecolor = 0;
                                    // A locked item always shows its click image and colour,
                                    // whatever its hover state.
                                    if (item.LockClick)
                                    {
                                        imgdo = item.ClickImage;
                                        forecolor = item.ClickForeColor;
                                    }
                                    else
                                    {
                                        imgdo = item.CurrentImage;
                                        forecolor = item.NowForeColor;
                                    }
                                    if (imgdo != null)
                                    {
                                        g.DrawImage(imgdo, itemRegion);
                                    }
                                    if (item.Style == FOwFormItemStyle.TextOverImage)
                                    {
                                        if (item.Text != null && item.Text.Length > 0)
                                        {
                                            format.Alignment = StringAlignment.Center;
                                            format.LineAlignment = StringAlignment.Center;
                                            // For the item with this literal text, a copy in
                                            // colour 32 is drawn one pixel lower first, so it sits
                                            // as an offset layer under the main text.
                                            if (item.Text == "登  录")
                                            {
                                                g.DrawString(item.Text, FOwCommon.GetFont(item.Font), GetBrush(FOwCommon.GetColor(32)), new RectangleF(itemRegion.X + 1, itemRegion.Y + 2, itemRegion.Width, itemRegion.Height), format);
                                            }
                                            g.DrawString(item.Text, FOwCommon.GetFont(item.Font), GetBrush(FOwCommon.GetColor(forecolor)), new RectangleF(itemRegion.X + 1, itemRegion.Y + 1, itemRegion.Width, itemRegion.Height), format);
                                        }
                                    }
                                    break;
                                case FOwFormItemStyle.Rate:
                                    FOwFormRateItem rateItem = item as FOwFormRateItem;
                                    float cX = itemRegion.X;
                                    float cY = itemRegion.Y;
                                    RectangleF backBarRect = (new RectangleF(cX, cY, rateItem.Size.Width, rateItem.Size.Height));
                                    g.DrawImage(rateItem.BarBackImage, cX, cY);
                                    // Normalises the value to the Minimum to Maximum range:
                                    // Minimum 0, Maximum 100 and Value 25 give 0.25.
                                    float rate = (float)(rateItem.Value - rateItem.Minimum) / (rateItem.Maximum - rateItem.Minimum);
                                    // At exactly zero no bar image is drawn, only the background.
                                    if (rate != 0.0f)
                                    {
                                        // The bar image travels across the background width minus
                                        // its own width. For a 200-wide background, a 20-wide bar
                                        // and rate 0.25, it sits at X + 180 * 0.25 = X + 45,
                                        // vertically centred on the top edge cY.
                                        g.DrawImage(rateItem.BarImage, (backBarRect.X + (backBarRect.Width - rateItem.BarImage.Width) * rate), cY - rateItem.BarImage.Height / 2);
                                    }
                                    break;
                            }
                        }
                        catch
                        {
                        }
                    }
                    // The border is drawn after all items, so it stays on top; Width - 1 and
                    // Height - 1 keep the one-pixel line inside the form.
                    g.DrawRectangle(GetPen(borderColor, 1, DashStyle.Solid), 0, 0, owForm.Width - 1, owForm.Height - 1);

                    // Copies the finished buffer to the form in one step, so items never appear
                    // half-drawn on screen.
                    MyBuffer.Render();

                    format.Dispose();

                }
                catch (Exception)
                {
                    // If the setup fails, whatever the buffer already holds is still pushed to the
                    // screen.
                    MyBuffer.Render();
                }
            }
        }

        #endregion

        #region 资源释放

        /// <summary>
        /// 是否已经析构
        /// </summary>
        private bool IsDisposed = false;

        /// <summary>
        /// 资源释放
        /// </summary>
        public void Dispose()
        {
            // Frees the items and the cached pen, brush and buffer now, and stops the finalizer
            // from running later.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 资源释放
        /// </summary>
        /// <param name="Disposing"></param>
        protected void Dispose(bool Disposing)
        {
            // Once IsDisposed is set, further calls do nothing.
            if (!IsDisposed)
            {
                if (Disposing)
                {
                    // Each item is disposed and the list is set to null; draw and the mouse
                    // methods iterate items, so they must not be called after this.
                    if (items != null)
                    {
                        for (int i = 0; i < items.Count; i++)
                        {
                            items[i].Dispose();
                        }
                        items.Clear();
                        items = null;
                    }
                    // Dropping the form reference means MyBuffer returns null afterwards instead
                    // of reallocating.
                    owForm = null;
                    mouseDownItem = null;
                    if (pen != null)
                    {
                        pen.Dispose();
                        pen = null;
                    }
                    if (brush != null)
                    {
                        brush.Dispose();
                        brush = null;
                    }
                    if (myBuffer != null)
                    {
                        myBuffer.Dispose();
                        myBuffer = null;
                    }
                }
            }
            IsDisposed = true;
        }

        /// <summary>
        /// 析构
        /// </summary>
        ~FOwFormDiv()
        {
            // The finalizer path passes false, so it releases nothing and only marks the instance
            // disposed.
            Dispose(false);
        }

        #endregion
    }
}

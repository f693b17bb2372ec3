/*
 * Draws a row of page links and raises PageClick with the page the user chose. The row holds
 * previous/next text, page 1 and the last page, ellipses, and up to five page numbers around the
 * selected page. Adjust rebuilds drawObjectConllection by measuring each text and placing items
 * left to right, then resizes the control to fit. Draw paints that list, either directly or into a
 * cached BufferedGraphics. Setting PageSum, a completed click and OnPaint (once pageSum is set)
 * each run Adjust before drawing, so the layout follows recordSelectedText and pageSum. The mouse
 * handlers share recordEnterText for hover and recordMouseDownLocation for press, and a click
 * counts only if press and release land on the same item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using LanraVel;

namespace RaltaZa
{
    /// <summary>
    /// 书目页码选择控件
    /// </summary>
    public class PageSelecter : ContainerControl
    {
        /// <summary>
        /// 选择控件项的点击事件定义
        /// </summary>
        public event PageSelecterObjectClick PageClick;

        /// <summary>
        /// Items are matched by text, so PageText must equal these constants exactly. Ellipsis
        /// items are laid out but are never clickable and never outlined on hover.
        /// </summary>
        private const string ELLIPSIS_TEXT = "...";
        private const string PREVIOUSPAGE_TEXT = "上一页";
        private const string NEXTPAGE_TEXT = "下一页";
        /// <summary>
        /// Height of every item region. The control height is TEXT_HEIGHT + 2 = 17 when neither
        /// previous nor next text is shown, and region height + 3 = 18 otherwise.
        /// </summary>
        private const int TEXT_HEIGHT = 15;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Compared by text in Draw, so items with the same text share hover state. Reset to null
        /// only by MouseLeave.
        /// </summary>
        private string recordEnterText = null; /**鼠标当前选中文本*/
        /// <summary>
        /// Starts at 0, and OnPaint draws nothing until the PageSum setter stores a positive value.
        /// </summary>
        private int pageSum; /**页码总数*/

        /**页码对象集*/
        private List<PageSelecterObject> drawObjectConllection = null;

        //笔对象
        private Pen pen = null;

        //刷对象
        private SolidBrush brush = null;

        /**缓冲区尺寸**/
        private Size bufferSize;

        /**缓冲区**/
        private BufferedGraphics myBuffer = null;

        #region 构造函数，资源释放

        /// <summary>
        /// The pen, brush and buffer are released whether disposing is true or false. Failures are
        /// logged instead of rethrown, so the component container and the base class are still
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (pen != null)
                {
                    pen.Dispose();
                }
                if (brush != null)
                {
                    brush.Dispose();
                }
                if (myBuffer != null)
                {
                    myBuffer.Dispose();
                }
                if (drawObjectConllection != null)
                {
                    drawObjectConllection.Clear();
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("阅读器PageSelecter", "销毁资源发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.ClientBusiness);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }


        #endregion

        /// <summary>
        /// The selected page, 1 at start. Adjust builds the visible window around it, and Draw
        /// frames the item whose text equals it.
        /// </summary>
        private int recordSelectedText = 1; /*记录处于选中状态的文本*/
        //记录鼠标在点下时在哪个区域
        RectangleF recordMouseDownLocation = RectangleF.Empty;

        //双缓冲GraphicsContext对象,默认是当前值
        BufferedGraphicsContext currentContext = BufferedGraphicsManager.Current;

        /// <summary>
        /// Hover, press, release and leave are each handled separately. A click depends on the
        /// press handler running before the release handler.
        /// </summary>
        public PageSelecter()
        {
            InitializeComponent();
            this.MouseMove += new MouseEventHandler(PageSelecter_MouseMove);
            this.MouseDown += new MouseEventHandler(PageSelecter_MouseDown);
            this.MouseUp += new MouseEventHandler(PageSelecter_MouseUp);
            this.MouseLeave += new EventHandler(PageSelecter_MouseLeave);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int PageSum
        {
            get
            {
                return pageSum;
            }
            set
            {
                // Zero or negative values are ignored and the old layout stays.
                // Graphics.FromHwnd(this.Handle) creates the window handle if it does not yet
                // exist, so the layout can be measured before the first paint.
                if (value > 0)
                {
                    pageSum = value;
                    using (Graphics g = Graphics.FromHwnd(this.Handle))
                    {
                        Adjust(g);
                    }
                    Draw();
                }
            }
        }

        /// <summary>
        /// A list set here lasts only until the next Adjust, which replaces drawObjectConllection
        /// with a freshly built list.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<PageSelecterObject> DrawObjectConllection
        {
            get
            {
                return drawObjectConllection;
            }
            set
            {
                drawObjectConllection = value;
            }
        }

        #region 事件处理

        /// <summary>
        /// 鼠标移动刷新状态
        /// </summary>
        private void PageSelecter_MouseMove(object sender, MouseEventArgs e)
        {
            // Hover tracking runs only while no button is held, so dragging does not change the
            // highlight.
            if (e.Button == MouseButtons.None)
            {
                bool isFound = false;
                //检查鼠标当前选中对象
                if (drawObjectConllection != null)
                {
                    // The first item containing the pointer wins. When no item contains it,
                    // recordEnterText keeps its previous value, so the cursor and outline stay as
                    // they were.
                    foreach (PageSelecterObject psObject in drawObjectConllection)
                    {
                        if (psObject.PageTextRegion.Contains(e.Location))
                        {
                            recordEnterText = psObject.PageText;
                            isFound = true;
                            break;
                        }
                    }
                }
                //更改鼠标状态
                if (recordEnterText != null)
                {
                    // An ellipsis shows the I-beam cursor, any other item shows the hand, and no
                    // recorded hover shows the arrow.
                    if (recordEnterText == ELLIPSIS_TEXT)
                    {
                        this.Cursor = Cursors.IBeam;
                    }
                    else
                    {
                        this.Cursor = Cursors.Hand;
                    }
                }
                else
                {
                    this.Cursor = Cursors.Arrow;
                }
                //重绘
                if (isFound)
                {
                    // Redraws only when the pointer is over an item, which avoids repainting on
                    // every move across empty space.
                    Draw();
                }
            }
        }

        /// <summary>记录鼠标按下时的位置</summary>
        private void PageSelecter_MouseDown(object sender, MouseEventArgs e)
        {
            // Stores the region of the pressed item. A press on empty space leaves the earlier
            // value in place.
            if (e.Button == MouseButtons.Left && drawObjectConllection != null)
            {
                foreach (PageSelecterObject obj in drawObjectConllection)
                {
                    if (obj.PageTextRegion.Contains(e.Location))
                    {
                        recordMouseDownLocation = obj.PageTextRegion;
                        break;
                    }
                }
            }
        }

        /// <summary>弹起鼠标时，处理鼠标事件</summary>
        private void PageSelecter_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && drawObjectConllection != null)
            {
                PageSelecterObject recordObj = null;
                foreach (PageSelecterObject obj in drawObjectConllection)
                {
                    // All three conditions must hold: the release is inside the item, the item is
                    // not an ellipsis, and its region equals the one stored on press. Pressing "2"
                    // and releasing on "3" therefore does nothing.
                    if (obj.PageTextRegion.Contains(e.Location) && (obj.PageText != ELLIPSIS_TEXT)
                        && ((RectangleF)obj.PageTextRegion) == recordMouseDownLocation)
                    {
                        int number = 0;
                        // A numeric item jumps straight to that page. Otherwise, the previous text
                        // lowers the selection by one unless it is 0, and the next text raises it
                        // by one unless it already equals pageSum. For example, page 5 plus next
                        // gives 6.
                        if (int.TryParse(obj.PageText, out number))
                        {
                            recordSelectedText = number;
                        }
                        else //如果不是数字
                        {
                            if ((obj.PageText == PREVIOUSPAGE_TEXT) && recordSelectedText != 0)
                            {
                                recordSelectedText -= 1;
                            }
                            if ((obj.PageText == NEXTPAGE_TEXT) && recordSelectedText != pageSum)
                            {
                                recordSelectedText += 1;
                            }
                        }
                        recordObj = obj;
                        break;
                    }
                }
                //如果点中文本
                if (recordObj != null)
                {
                    // PageClick receives the new selection before the layout is rebuilt and
                    // redrawn around it.
                    DoClick(recordSelectedText);
                    using (Graphics g = Graphics.FromHwnd(this.Handle))
                    {
                        Adjust(g);
                    }
                    Draw();
                }
            }
        }

        /// <summary>
        /// 鼠标移出,重绘
        /// </summary>
        private void PageSelecter_MouseLeave(object sender, EventArgs e)
        {
            // The arguments are built with MouseButtons.None, so the branch below runs on every
            // leave. It clears the hover text and repaints without any outline.
            MouseEventArgs arg = new MouseEventArgs(MouseButtons.None, 0,
                this.PointToClient(Control.MousePosition).X, this.PointToClient(Control.MousePosition).Y, 0);
            if (arg.Button == MouseButtons.None)
            {
                recordEnterText = null;
                Draw();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Without this guard, Adjust would lay out items for an empty page count.
            if (pageSum == 0)
                return;

            // Rebuilding on every paint keeps the layout in step with Font changes. Adjust also
            // assigns ClientSize on every paint.
            Adjust(e.Graphics);
            Draw(e.Graphics);
        }

        #endregion

        #region 逻辑

        /// <summary>
        /// 获取特定绘图笔
        /// </summary>
        /// <param name="color">绘图笔颜色</param>
        /// <param name="floatWidth">绘图笔宽度</param>
        /// <param name="dashStyle">绘图笔线型</param>
        /// <returns>绘图笔</returns>
        public Pen GetPen(Color color, float floatWidth, DashStyle dashStyle)
        {
            // Returns one shared Pen that is recolored on each call. Callers must not dispose it,
            // and its settings change on the next call; Dispose releases it.
            if (pen == null)
            {
                pen = new Pen(color);
            }
            pen.Color = color;
            pen.DashStyle = dashStyle;
            pen.Width = floatWidth;
            return pen;
        }

        /// <summary>
        /// 取得特定绘图刷
        /// </summary>
        /// <param name="color">绘图刷颜色</param>
        /// <returns>绘图刷</returns>
        public SolidBrush GetBrush(Color color)
        {
            // Like GetPen, this returns one cached brush that is updated in place and released in
            // Dispose.
            if (brush == null)
            {
                brush = new SolidBrush(color);
            }
            brush.Color = color;
            return brush;
        }

        /// <summary>
        /// 获得缓冲对象MyBuffer,使用双缓冲技术实现的缓冲对象封闭类，绘图时最好使用它来实现
        /// </summary>
        /// <returns>BufferedGraphics对象</returns>
        public BufferedGraphics MyBuffer
        {
            get
            {
                // When the control size differs from the buffer's size, the old buffer is disposed
                // so the next allocation matches the new area.
                if ((bufferSize != this.Size) && (myBuffer != null))
                {
                    myBuffer.Dispose();
                    myBuffer = null;
                }
                bufferSize = this.Size;
                if (myBuffer == null)
                {
                    // Allocates against a Graphics for this control, so Render copies the buffered
                    // image onto the control's surface.
                    myBuffer = currentContext.Allocate(this.CreateGraphics(), new Rectangle(0, 0, bufferSize.Width, bufferSize.Height));
                }

                return myBuffer;
            }
        }

        /// <summary>
        /// 创建PageObjectCollection对象集合
        /// </summary>
        private void Adjust(Graphics g)
        {
            // Worked example with pageSum 10 and selection 5: previous, 1, ..., 3 to 7, ..., 10,
            // next. With selection 1 the row becomes 1 2 3 ... 10 next.
            drawObjectConllection = new List<PageSelecterObject>();
            PageSelecterObject pageObj;
            // Items start 2 pixels from the left edge. GetRegion advances this value past each
            // item and leaves the final total as the control width.
            int controlWidth = 2;
            int controlHeight = TEXT_HEIGHT + 2;
            // The previous text is omitted only on page 1.
            if (recordSelectedText != 1)
            {
                pageObj = new PageSelecterObject();
                pageObj.PageText = PREVIOUSPAGE_TEXT;
                pageObj.PageTextRegion = GetRegion(PREVIOUSPAGE_TEXT, g, ref controlWidth);
                drawObjectConllection.Add(pageObj);
                Rectangle rec = pageObj.PageTextRegion;
                controlHeight = rec.Height + 3;
            }
            //大于3时，加上前省略页码与整数 1
            if (recordSelectedText >= 4)
            {
                // Page 1 and a leading ellipsis are added once the window's first number,
                // selection - 2, is 2 or more. At selection 3 the window already starts at 1.
                pageObj = new PageSelecterObject();
                pageObj.PageText = "1";
                pageObj.PageTextRegion = GetRegion("1", g, ref controlWidth);
                drawObjectConllection.Add(pageObj);

                pageObj = new PageSelecterObject();
                pageObj.PageText = ELLIPSIS_TEXT;
                pageObj.PageTextRegion = GetRegion(ELLIPSIS_TEXT, g, ref controlWidth);
                drawObjectConllection.Add(pageObj);
            }
            // The window runs from max(selection - 2, 1) to min(selection + 2, pageSum). With
            // pageSum 4 and selection 3, that is 1 to 4.
            int controlBeginNumber = ((recordSelectedText - 2) >= 1 ? recordSelectedText - 2 : 1);
            for (; controlBeginNumber <= ((pageSum <= (recordSelectedText + 2)) ? pageSum : (recordSelectedText + 2)); controlBeginNumber++)
            {
                string currentString = controlBeginNumber.ToString();
                pageObj = new PageSelecterObject();
                pageObj.PageText = currentString;
                pageObj.PageTextRegion = GetRegion(currentString, g, ref controlWidth);
                drawObjectConllection.Add(pageObj);
            }
            //加上后省略页码与整数 pageSum
            if (recordSelectedText <= pageSum - 3)
            {
                // Added when selection <= pageSum - 3, that is, when the window's end, selection +
                // 2, is below pageSum. For example, with pageSum 10 and selection 7: 5 to 9, then
                // ..., then 10.
                pageObj = new PageSelecterObject();
                pageObj.PageText = ELLIPSIS_TEXT;
                pageObj.PageTextRegion = GetRegion(ELLIPSIS_TEXT, g, ref controlWidth);
                drawObjectConllection.Add(pageObj);

                pageObj = new PageSelecterObject();
                pageObj.PageText = pageSum.ToString();
                pageObj.PageTextRegion = GetRegion(pageSum.ToString(), g, ref controlWidth);
                drawObjectConllection.Add(pageObj);
            }
            // The next text is omitted on the last page.
            if (recordSelectedText != pageSum)
            {
                pageObj = new PageSelecterObject();
                pageObj.PageText = NEXTPAGE_TEXT;
                pageObj.PageTextRegion = GetRegion(NEXTPAGE_TEXT, g, ref controlWidth);
                drawObjectConllection.Add(pageObj);
                // Sets the height only if the previous-text branch has not already done so, so the
                // height is computed once either way.
                if (controlHeight == (TEXT_HEIGHT + 2))
                {
                    controlHeight = pageObj.PageTextRegion.Height + 3;
                }
            }
            // Shrinks or grows the control to exactly the laid-out width and height.
            this.ClientSize = new Size(controlWidth, controlHeight);
        }

        //获得区域
        private Rectangle GetRegion(string str, Graphics g, ref int controlWidth)
        {
            // Measures the text in the control's Font. For example, width 10 at controlWidth 2
            // gives a region at x=2 with width 11, and the next item starts at 14, leaving a
            // 1-pixel gap.
            Size stringSize = g.MeasureString(str, this.Font).ToSize();
            Rectangle rectRegion = new Rectangle(controlWidth, 3, stringSize.Width + 1, TEXT_HEIGHT);
            controlWidth += stringSize.Width + 2;
            return rectRegion;
        }

        /// <summary>
        /// Clears to BackColor and redraws every item. A null Graphics draws nothing.
        /// </summary>
        private void Draw(Graphics gType)
        {
            Graphics g = gType;
            if (g != null)
            {
                g.Clear(this.BackColor);
                if (drawObjectConllection != null)
                {
                    foreach (PageSelecterObject pageObj in drawObjectConllection)
                    {
                        g.DrawString(pageObj.PageText, this.Font,
                            GetBrush(Color.FromArgb(50, 50, 50)), pageObj.PageTextRegion); //字体颜色
                        
                        //当文本被鼠标选中时
                        if (pageObj.PageText == recordEnterText && recordEnterText != ELLIPSIS_TEXT)
                        {
                            // Hover outline: the ellipsis is excluded, while page numbers and the
                            // previous/next texts get a 1-pixel frame around GetTextRegion.
                            GraphicsPath path = new GraphicsPath();
                            RectangleF region = pageObj.GetTextRegion();
                            path.AddRectangle(region);
                            path.FillMode = FillMode.Winding;
                            g.DrawPath(GetPen(Color.FromArgb(50, 50, 50), 1, DashStyle.Solid), path);
                        }
                        //绘制选中项矩形
                        if (pageObj.PageText == recordSelectedText.ToString())
                        {
                            // The selected page gets a frame as well. Matching is by text, so
                            // previous, next and ellipsis are never framed here.
                            RectangleF rec = pageObj.GetTextRegion();
                            g.DrawRectangle(GetPen(Color.FromArgb(50, 50, 50), 1, DashStyle.Solid),
                                rec.X, rec.Y, rec.Width, rec.Height);
                        }
                    }
                }
            }
        }

        private void Draw()
        {
            // Paints into the off-screen buffer first and then shows it in one step with Render,
            // so the screen is not redrawn piece by piece.
            BufferedGraphics myBuffer = MyBuffer;
            this.Draw(myBuffer.Graphics);
            myBuffer.Render();
        }

        /// <summary>
        /// 触发Click事件
        /// </summary>
        /// <param name="pageNumber">点击的数字</param>
        public void DoClick(int pageNumber)
        {
            // Raising is skipped when no handler is attached.
            if (this.PageClick != null)
            {
                this.PageClick(pageNumber);
            }
        }

        #endregion
    }
}

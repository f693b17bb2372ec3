using System;
using System.Drawing;
using System.Windows.Forms;

namespace CyriTo
{
    /// <summary>
    /// 相对位置(以哪个角为基准)
    /// </summary>
    public enum ControlPosState
    {
        LeftAndTop,
        RightAndTop,
        LeftAndBottom,
        RightAndBottom,
    }

    /// <summary>
    /// 画板上元素的鼠标事件参数
    /// </summary>
    public class ObjectMouseEventArgs : EventArgs
    {
        private readonly KControlBase control;
        private readonly MouseEventArgs mouse;

        public ObjectMouseEventArgs(KControlBase control, MouseEventArgs mouse)
        {
            this.control = control;
            this.mouse = mouse;
        }

        /// <summary>触发事件的元素</summary>
        public KControlBase Control
        {
            get { return control; }
        }

        public MouseButtons Button
        {
            get { return mouse == null ? MouseButtons.None : mouse.Button; }
        }

        public Point Location
        {
            get { return mouse == null ? Point.Empty : mouse.Location; }
        }
    }

    public delegate void ObjectMouseEventHandle(object sender, ObjectMouseEventArgs e);

    /// <summary>
    /// 元素绘制参数
    /// </summary>
    public class ObjectPaintEventArgs : EventArgs
    {
        private readonly Graphics graphics;

        public ObjectPaintEventArgs(Graphics graphics)
        {
            this.graphics = graphics;
        }

        public Graphics Graphics
        {
            get { return graphics; }
        }
    }

    /// <summary>
    /// 画在KDrawingBoard上的元素：不是窗口控件，由画板统一绘制并转发鼠标事件
    /// </summary>
    public abstract class KControlBase : IDisposable
    {
        private Rectangle rectangle;
        private string text = string.Empty;
        private Font font;
        private Color foreColor = Color.Black;
        private Color backColor = Color.Transparent;
        private Image backgroundImage;
        private bool visible = true;
        private bool enable = true;
        private bool isHand;
        private bool isMouseEnter;
        private bool isClick;
        private object tag;
        private KDrawingBoard parent;
        /// <summary>所在容器(KDiv)；直接放在画板上时null</summary>
        internal KDiv container;

        public event ObjectMouseEventHandle Click;
        public event ObjectMouseEventHandle MouseDown;
        public event ObjectMouseEventHandle MouseUp;
        public event ObjectMouseEventHandle MouseMove;
        public event ObjectMouseEventHandle MouseEnter;
        public event ObjectMouseEventHandle MouseLeave;

        /// <summary>在画板上的区域</summary>
        public virtual Rectangle Rectangle
        {
            get { return rectangle; }
            set { rectangle = value; }
        }

        public virtual string Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>未设置时用画板的字体</summary>
        public Font Font
        {
            get { return font ?? (parent != null ? parent.Font : Control.DefaultFont); }
            set { font = value; }
        }

        public Color ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; }
        }

        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; }
        }

        public Image BackgroundImage
        {
            get { return backgroundImage; }
            set { backgroundImage = value; }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }

        /// <summary>可用；不可用时不响应鼠标</summary>
        public bool Enable
        {
            get { return enable; }
            set { enable = value; }
        }

        /// <summary>鼠标移上时显示手形</summary>
        public bool IsHand
        {
            get { return isHand; }
            set { isHand = value; }
        }

        /// <summary>鼠标在元素上(也可由调用方设置，如默认选中的页签)</summary>
        public bool IsMouseEnter
        {
            get { return isMouseEnter; }
            set { isMouseEnter = value; }
        }

        /// <summary>鼠标在元素上按下未抬起(页签用作选中状态)</summary>
        public bool IsClick
        {
            get { return isClick; }
            set { isClick = value; }
        }

        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        /// <summary>所在画板</summary>
        public KDrawingBoard Parent
        {
            get { return parent; }
            internal set { parent = value; }
        }

        /// <summary>移到画板最上层</summary>
        public void BringToFront()
        {
            if (parent != null && parent.ObjectsNeedToBeDraw.Remove(this))
            {
                parent.ObjectsNeedToBeDraw.Add(this);
                parent.Draw();
            }
        }

        /// <summary>点是否落在元素上</summary>
        public virtual bool Contains(Point point)
        {
            return rectangle.Contains(point);
        }

        /// <summary>绘制：先画背景色和背景图，再由子类画内容</summary>
        internal virtual void Paint(Graphics g)
        {
            if (backColor.A > 0)
            {
                using (SolidBrush brush = new SolidBrush(backColor))
                {
                    g.FillRectangle(brush, rectangle);
                }
            }
            if (backgroundImage != null)
            {
                g.DrawImage(backgroundImage, rectangle);
            }
            OnPaint(new ObjectPaintEventArgs(g));
        }

        protected virtual void OnPaint(ObjectPaintEventArgs e)
        {
        }

        internal void DoMouseEnter(MouseEventArgs e)
        {
            isMouseEnter = true;
            Raise(MouseEnter, e);
        }

        internal virtual void DoMouseLeave(MouseEventArgs e)
        {
            isMouseEnter = false;
            isClick = false;
            Raise(MouseLeave, e);
        }

        internal void DoMouseMove(MouseEventArgs e)
        {
            Raise(MouseMove, e);
        }

        internal void DoMouseDown(MouseEventArgs e)
        {
            isClick = true;
            Raise(MouseDown, e);
        }

        /// <summary>抬起：在元素上按下并抬起算一次单击</summary>
        internal virtual void DoMouseUp(MouseEventArgs e)
        {
            bool clicked = isClick && Contains(e.Location);
            isClick = false;
            Raise(MouseUp, e);
            if (clicked)
            {
                Raise(Click, e);
            }
        }

        private void Raise(ObjectMouseEventHandle handler, MouseEventArgs e)
        {
            if (handler != null)
            {
                handler(this, new ObjectMouseEventArgs(this, e));
            }
        }

        public virtual void Dispose()
        {
        }
    }
}

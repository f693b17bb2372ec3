using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CyriTo
{
    /// <summary>
    /// 画板：绘制其上的K元素并把鼠标事件转给鼠标下的元素
    /// </summary>
    public partial class KDrawingBoard : UserControl
    {
        private readonly List<KControlBase> objectsNeedToBeDraw = new List<KControlBase>();
        private KControlBase mouseEnterControl;
        private KControlBase mouseDownControl;

        public KDrawingBoard()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            this.BackgroundImageLayout = ImageLayout.None;
        }

        /// <summary>要绘制的元素，按加入次序绘制(后加的在上)</summary>
        public List<KControlBase> ObjectsNeedToBeDraw
        {
            get { return objectsNeedToBeDraw; }
        }

        public List<KControlBase> GetObjectsNeedToBeDraw()
        {
            return objectsNeedToBeDraw;
        }

        public void AddControl(KControlBase control)
        {
            control.Parent = this;
            objectsNeedToBeDraw.Add(control);
            this.Invalidate();
        }

        public void RemoveControl(KControlBase control)
        {
            objectsNeedToBeDraw.Remove(control);
            if (mouseEnterControl == control)
            {
                mouseEnterControl = null;
            }
            if (mouseDownControl == control)
            {
                mouseDownControl = null;
            }
            this.Invalidate();
        }

        public void ClearControls()
        {
            objectsNeedToBeDraw.Clear();
            mouseEnterControl = null;
            mouseDownControl = null;
            this.Invalidate();
        }

        /// <summary>重绘</summary>
        public void Draw()
        {
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (KControlBase control in objectsNeedToBeDraw.ToArray())
            {
                if (control.Visible)
                {
                    control.Paint(e.Graphics);
                }
            }
        }

        /// <summary>鼠标下最上层的可用元素</summary>
        private KControlBase HitTest(Point point)
        {
            for (int i = objectsNeedToBeDraw.Count - 1; i >= 0; i--)
            {
                KControlBase control = objectsNeedToBeDraw[i];
                if (control.Visible && control.Enable && control.Contains(point))
                {
                    // 容器(KDiv)里的元素优先
                    KDiv div = control as KDiv;
                    KControlBase inner = div == null ? null : div.HitTest(point);
                    return inner ?? control;
                }
            }
            return null;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            KControlBase control = HitTest(e.Location);
            if (control != mouseEnterControl)
            {
                if (mouseEnterControl != null)
                {
                    mouseEnterControl.DoMouseLeave(e);
                }
                mouseEnterControl = control;
                if (control != null)
                {
                    control.DoMouseEnter(ToControl(control, e));
                }
                this.Cursor = control != null && control.IsHand ? Cursors.Hand : Cursors.Default;
                this.Invalidate();
            }
            if (control != null)
            {
                control.DoMouseMove(ToControl(control, e));
            }
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            if (mouseEnterControl != null)
            {
                mouseEnterControl.DoMouseLeave(new MouseEventArgs(MouseButtons.None, 0, -1, -1, 0));
                mouseEnterControl = null;
                this.Cursor = Cursors.Default;
                this.Invalidate();
            }
        }

        /// <summary>鼠标位置换成元素所在(可能已滚动的)容器里的坐标</summary>
        private static MouseEventArgs ToControl(KControlBase control, MouseEventArgs e)
        {
            int offset = 0;
            for (KDiv div = control.container; div != null; div = div.container)
            {
                offset += div.ScrollOffset;
            }
            return offset == 0 ? e : new MouseEventArgs(e.Button, e.Clicks, e.X, e.Y + offset, e.Delta);
        }

        /// <summary>滚轮滚动鼠标下可滚动的容器</summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            for (int i = objectsNeedToBeDraw.Count - 1; i >= 0; i--)
            {
                KDiv div = objectsNeedToBeDraw[i] as KDiv;
                if (div != null && div.Visible && div.Contains(e.Location) && div.Scroll(e.Location, -e.Delta / 120 * 23))
                {
                    this.Invalidate();
                    return;
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            mouseDownControl = HitTest(e.Location);
            if (mouseDownControl != null)
            {
                mouseDownControl.DoMouseDown(ToControl(mouseDownControl, e));
                this.Invalidate();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            KControlBase control = mouseDownControl;
            mouseDownControl = null;
            if (control != null)
            {
                control.DoMouseUp(ToControl(control, e));
                this.Invalidate();
            }
            base.OnMouseUp(e);
        }
    }
}

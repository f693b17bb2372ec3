using System;
using System.Collections.Generic;
using System.Drawing;

namespace CyriTo
{
    /// <summary>
    /// 画板上的容器：画自己的底色后画其中的元素(元素用画板坐标)，超出区域的部分不画；
    /// AutoScroll时内容高(ActualHeight)超出区域可用滚轮上下滚动，右边画滚动条
    /// </summary>
    public class KDiv : KControlBase
    {
        private const int ScrollBarWidth = 8;
        /// <summary>ActualHeight是最后一行的顶端，再加一行的高度才是内容底</summary>
        private const int LastRowHeight = 23;

        private readonly List<KControlBase> objectsNeedToBeDraw = new List<KControlBase>();
        private readonly KScrollBar vScrollBar;
        private Rectangle clientRectangle;
        private int actualHeight;
        private bool autoScroll;
        private int scrollOffset;

        private readonly KDrawingBoard board;

        /// <param name="board">所在画板(其中元素的字体、重画都随画板)</param>
        public KDiv(KDrawingBoard board)
        {
            this.board = board;
            ((KControlBase)this).Parent = board;
            this.vScrollBar = new KScrollBar(this);
        }

        /// <summary>放元素的区域(画板坐标)</summary>
        public Rectangle ClientRectangle
        {
            get { return clientRectangle; }
            set { clientRectangle = value; }
        }

        /// <summary>内容的高度(最后一行顶端的纵坐标)</summary>
        public int ActualHeight
        {
            get { return actualHeight; }
            set
            {
                actualHeight = value;
                vScrollBar.ResetLayout(autoScroll);
            }
        }

        /// <summary>可滚动；关掉时回到顶端</summary>
        public bool AutoScroll
        {
            get { return autoScroll; }
            set
            {
                autoScroll = value;
                vScrollBar.ResetLayout(value);
            }
        }

        public KScrollBar VScrollBar
        {
            get { return vScrollBar; }
        }

        /// <summary>已向下滚动的像素</summary>
        public int ScrollOffset
        {
            get { return scrollOffset; }
        }

        /// <summary>所在的容器</summary>
        public new KDiv Parent
        {
            get { return container; }
            set { container = value; }
        }

        public List<KControlBase> GetObjectsNeedToBeDraw()
        {
            return objectsNeedToBeDraw;
        }

        public void AddControl(KControlBase control)
        {
            control.container = this;
            control.Parent = board;
            objectsNeedToBeDraw.Add(control);
            Redraw();
        }

        public void RemoveControl(KControlBase control)
        {
            objectsNeedToBeDraw.Remove(control);
            Redraw();
        }

        public void ClearControls()
        {
            objectsNeedToBeDraw.Clear();
            actualHeight = 0;
            vScrollBar.ResetLayout(autoScroll);
            Redraw();
        }

        /// <summary>移到所在容器(或画板)的最上层</summary>
        public new void BringToFront()
        {
            if (container == null)
            {
                base.BringToFront();
            }
            else if (container.objectsNeedToBeDraw.Remove(this))
            {
                container.objectsNeedToBeDraw.Add(this);
                Redraw();
            }
        }

        /// <summary>移到所在容器(或画板)的最下层</summary>
        public void SendToBack()
        {
            List<KControlBase> list = container != null ? container.objectsNeedToBeDraw : (board != null ? board.ObjectsNeedToBeDraw : null);
            if (list != null && list.Remove(this))
            {
                list.Insert(0, this);
                Redraw();
            }
        }

        /// <summary>点(画板坐标)下最上层的可用元素，容器里的元素优先；没有时null</summary>
        internal KControlBase HitTest(Point point)
        {
            Point inner = new Point(point.X, point.Y + scrollOffset);
            for (int i = objectsNeedToBeDraw.Count - 1; i >= 0; i--)
            {
                KControlBase control = objectsNeedToBeDraw[i];
                if (control.Visible && control.Enable && control.Contains(inner))
                {
                    KDiv div = control as KDiv;
                    KControlBase deeper = div == null ? null : div.HitTest(inner);
                    return deeper ?? control;
                }
            }
            return null;
        }

        /// <summary>滚动鼠标下最里层可滚动的容器；滚动了返回true</summary>
        internal bool Scroll(Point point, int delta)
        {
            Point inner = new Point(point.X, point.Y + scrollOffset);
            for (int i = objectsNeedToBeDraw.Count - 1; i >= 0; i--)
            {
                KDiv div = objectsNeedToBeDraw[i] as KDiv;
                if (div != null && div.Visible && div.Contains(inner) && div.Scroll(inner, delta))
                {
                    return true;
                }
            }
            int max = vScrollBar.Maximum;
            if (!autoScroll || max == 0)
            {
                return false;
            }
            int offset = Math.Max(0, Math.Min(max, scrollOffset + delta));
            if (offset == scrollOffset)
            {
                return false;
            }
            scrollOffset = offset;
            return true;
        }

        internal override void Paint(Graphics g)
        {
            base.Paint(g);
            Rectangle rect = this.Rectangle;
            System.Drawing.Drawing2D.GraphicsState state = g.Save();
            g.IntersectClip(rect);
            g.TranslateTransform(0, -scrollOffset);
            foreach (KControlBase control in objectsNeedToBeDraw.ToArray())
            {
                if (control.Visible)
                {
                    control.Paint(g);
                }
            }
            g.Restore(state);
            vScrollBar.Paint(g);
        }

        private void Redraw()
        {
            if (board != null)
            {
                board.Draw();
            }
        }

        /// <summary>容器的竖直滚动条</summary>
        public class KScrollBar
        {
            private readonly KDiv div;
            private bool visible;

            internal KScrollBar(KDiv div)
            {
                this.div = div;
            }

            /// <summary>可滚动的最大像素(内容不超出区域时0)</summary>
            internal int Maximum
            {
                get { return Math.Max(0, div.actualHeight + LastRowHeight - div.Rectangle.Bottom); }
            }

            /// <summary>按内容高度重排：不可滚动时回到顶端，滚过头时退回</summary>
            public void ResetLayout(bool autoScroll)
            {
                visible = autoScroll && Maximum > 0;
                div.scrollOffset = visible ? Math.Min(div.scrollOffset, Maximum) : 0;
                div.Redraw();
            }

            internal void Paint(Graphics g)
            {
                int max = Maximum;
                if (!visible || max == 0)
                {
                    return;
                }
                Rectangle rect = div.Rectangle;
                Rectangle track = new Rectangle(rect.Right - ScrollBarWidth - 1, rect.Top + 1, ScrollBarWidth, rect.Height - 2);
                int thumbHeight = Math.Max(20, track.Height * rect.Height / (rect.Height + max));
                int thumbTop = track.Top + (track.Height - thumbHeight) * div.scrollOffset / max;
                using (SolidBrush back = new SolidBrush(Color.FromArgb(235, 235, 235)))
                using (SolidBrush thumb = new SolidBrush(Color.FromArgb(180, 180, 180)))
                {
                    g.FillRectangle(back, track);
                    g.FillRectangle(thumb, new Rectangle(track.X, thumbTop, track.Width, thumbHeight));
                }
            }
        }
    }
}

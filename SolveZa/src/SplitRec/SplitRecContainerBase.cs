/*
 * Splits a chart container's client area into rectangular panels, each of which may hold a chart,
 * with thin splitter strips between panels that the user can drag. Splitrectangle cuts one panel
 * into equal slices and records a numbered strip at each cut, and ConbineIChart removes the
 * selected panel by growing its neighbours across the newest strip on its edge. Mouse handling is
 * a cycle: hovering with the button up picks the strip under the cursor and sets mouseState,
 * mouse-down collects every panel and strip touching that strip into borderRec, moving while
 * pressed drags a clamped preview strip, and mouse-up moves the collected items to the preview's
 * position. The IChartRect setters keep the inherited Charts list and each chart's ClientRectangle
 * in step with the panel geometry. Painting draws each chart clipped to its panel, then panel
 * outlines, a prompt when no chart is placed, and the translucent drag preview in the foreground.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using LorreNor;
using SolveZa.Base;

namespace SolveZa.SplitRec
{

    /// <summary>
    /// 分割图像容器基类
    /// Class SplitRecContainerBase
    /// </summary>
    class SplitRecContainerBase : QuoteControlBase
    {
        /// <summary>
        /// IChart矩形类
        /// </summary>
        public class IChartRect
        {
            #region 属性

            /// <summary>
            /// Setting the rectangle also moves the hosted chart to an area inset by one pixel on
            /// every side, leaving the edge pixels for the outline drawn in DrawBackground; for
            /// example Rec (0,0,200,100) gives the chart ClientRectangle (1,1,198,98). The chart is
            /// moved only when it is a QuoteControlBase.
            /// </summary>
            public Rectangle Rec
            {
                get { return _rec; }
                set
                {
                    _rec = value;
                    if (Chart != null && _chart is QuoteControlBase)
                    {
                        ((QuoteControlBase)_chart).ClientRectangle = new Rectangle(value.Left + 1, value.Top + 1,
                                                                                  value.Width - 2,
                                                                                  value.Height - 2);
                    }
                }
            }

            /// <summary>
            /// The previous chart is taken out of the parent's Charts list before it is replaced,
            /// so assigning null detaches a chart, as ConbineIChart and Dispose do. A new chart is
            /// added to Charts and fitted to the current _rec only if it is a QuoteControlBase and
            /// a parent is set, so other charts are stored but never painted by DrawBackground.
            /// </summary>
            public QuoteChartBase Chart
            {
                get { return _chart; }
                set
                {
                    if (_chart != null && _parent != null && _parent.Charts.Contains(_chart))
                    {
                        _parent.Charts.Remove(_chart);
                    }
                    _chart = value;
                    if (_chart != null && _chart is QuoteControlBase && _parent != null)
                    {
                        _parent.Charts.Add(_chart);
                        ((QuoteControlBase)_chart).ClientRectangle = new Rectangle(_rec.Left + 1, _rec.Top + 1,
                                                                                  _rec.Width - 2,
                                                                                  _rec.Height - 2);
                    }
                }
            }

            #endregion 属性
            //父类
            private SplitRecContainerBase _parent;
            private Rectangle _rec;
            private QuoteChartBase _chart;
            /// <summary>
            /// _parent is assigned first because the Chart setter needs it to register the chart,
            /// and Rec is assigned before Chart so the chart is fitted to the real rectangle rather
            /// than an empty one.
            /// </summary>
            public IChartRect(Rectangle r, QuoteChartBase c, SplitRecContainerBase splitRecContainer)
            {
                _parent = splitRecContainer;
                Rec = r;
                Chart = c;
            }
        }


        /// <summary>
        /// 分割线矩形类
        /// </summary>
        class SplitBorderRect
        {
            #region 属性

            /// <summary>
            /// The strip is movelinelength pixels thick and centred on the boundary between two
            /// panels, so it overlaps the edge of each panel by a few pixels.
            /// </summary>
            public Rectangle Rec
            {
                get { return _rec; }
                set { _rec = value; }
            }
            /// <summary>
            /// Holds the value of splitTime when the strip was created, so a higher Num means a
            /// later strip; FindBorderisSpliter relies on this ordering to merge panels in reverse
            /// order of splitting.
            /// </summary>
            public int Num
            {
                get { return _num; }
                set { _num = value; }
            }
            /// <summary>
            /// True for a strip between side-by-side panels, which is dragged along X; false for a
            /// strip between stacked panels, which is dragged along Y.
            /// </summary>
            public bool Verticalline
            {
                get { return _verticalline; }
                set { _verticalline = value; }
            }
            #endregion 属性
            private Rectangle _rec;
            //表示数组中位置，是按行还是列
            private int _num;
            //按行还是列分割
            private bool _verticalline;

            public SplitBorderRect(Rectangle r, int n,bool b)
            {
                Rec = r;
                Num = n;
                Verticalline = b;
            }
        }

        /// <summary>
        /// 分割线渲染时涉及到的临近点
        /// </summary>
        class DirectionRect
        {
            #region 属性

            /// <summary>
            /// A copy of a panel's or strip's rectangle taken at mouse-down; because Rectangle is a
            /// value type, DealWithMouseUpEffect later finds the live object by comparing
            /// rectangles for equality.
            /// </summary>
            public Rectangle Rec
            {
                get { return _rec; }
                set { _rec = value; }
            }

            public bool Direction
            {
                get { return _direction; }
                set { _direction = value; }
            }

            #endregion 属性

            private Rectangle _rec;

            //true表示分割线之后矩形（下、右），false表示分割线之前矩形
            private bool _direction;

            public DirectionRect(Rectangle r, bool d)
            {
                Rec = r;
                Direction = d;
            }
        }


        /// <summary>
        /// 鼠标操作，用于添加分割条
        /// </summary>
        enum MouseState
        {
            /// <summary>
            /// No splitter is under the cursor, so pressing and dragging does nothing here.
            /// </summary>
            Default,
            /// <summary>
            /// The cursor is over a horizontal strip, so a drag moves it up or down.
            /// </summary>
            HSplit,
            /// <summary>
            /// The cursor is over a vertical strip, so a drag moves it left or right.
            /// </summary>
            VSplit
        }

        //chart矩形框集合
        private List<IChartRect> basicRectangles = new List<IChartRect>();
        //分割线集合
        private List<SplitBorderRect> splitBorderList = new List<SplitBorderRect>();

        //当前选中的矩形框
        protected IChartRect SelectedIChartRect;

        /// <summary>
        /// The strip grabbed at the last mouse-down; it is left out of borderRec and takes the
        /// preview's rectangle on mouse-up.
        /// </summary>
        private SplitBorderRect splitselectedRect;

        //鼠标操作分割线长度
        private int movelinelength = 5;

        //鼠标是否按下
        private bool mousedown = false;

        //矩形框拖动后的最小宽度
        private int minwidth = 30;

        //鼠标拖动分割线产生的临时线条
        private Rectangle mouseDownLine = new Rectangle(0, 0, 0, 0);

        //鼠标状态
        private MouseState mouseState = MouseState.Default;

        //分割次数，用于按分割顺序清除矩形框
        private int splitTime = 0;

        //按下分割条时涉及到分割线
        private List<DirectionRect> borderRec = new List<DirectionRect>();

        public SplitRecContainerBase()
        {
            _isSaveImg = true;
        }


        /// <summary>
        /// 分割矩形
        /// </summary>
        /// <param name="rec">需要分割的矩形</param>
        /// <param name="chartlist">chart类集合</param>
        /// <param name="verticalline">true为竖线分割，false为横向分割</param>
        /// <returns></returns>
        protected bool Splitrectangle(Rectangle rec, List<QuoteChartBase> chartlist, bool verticalline)
        {
            // The panel list starts empty, and a single panel covering ClientRectangle is added on
            // first use; the first split therefore has to pass exactly ClientRectangle, since
            // panels are matched by equality.
            if (basicRectangles.Count == 0)
            {
                IChartRect r = new IChartRect(ClientRectangle, null, this);
                basicRectangles.Add(r);
            }
            if (verticalline)
            {
                // Each slice must be able to hold minwidth plus 10 pixels in total; with three
                // charts and minwidth 30 the width must exceed 100, so a width of exactly 100 is
                // refused.
                if (rec.Width <= minwidth * chartlist.Count + 10)
                {
                    return false;
                }
            }
            else
            {
                if (rec.Height <= minwidth * chartlist.Count + 10)
                {
                    return false;
                }
            }

            //查找需要分割的矩形框是否存在
            bool b = false;
            // Only a panel whose rectangle equals rec in all four values is split; a rectangle
            // that just overlaps a panel is refused.
            for (int a = 0; a < basicRectangles.Count; a++)
            {
                if (basicRectangles[a].Rec.Equals(rec))
                {
                    if (chartlist.Count <= 1)
                    {
                        return false;
                    }
                    basicRectangles.RemoveAt(a);
                    b = true;
                    break;
                }
            }

            if (!b)
            {
                return false;
            }

            // A split with one chart or none is refused before the panel is removed from
            // basicRectangles, so the area keeps its panel.
            if (chartlist.Count <= 1)
            {
                return false;
            }

            //按竖线分割
            if (verticalline)
            {
                // Integer division, so the last slice takes the remainder: splitting Left 0, width
                // 101 into three gives width 33, slices starting at 0, 33 and 66, and a last slice
                // of width 101 - 66 = 35.
                int width = rec.Width / chartlist.Count;
                for (int i = 0; i < chartlist.Count; i++)
                {
                    IChartRect irec = new IChartRect(new Rectangle(rec.Left + i * width, rec.Top, width, rec.Height),
                        chartlist[i], this);

                    //最后一个矩形框
                    if (i == chartlist.Count - 1)
                    {
                        // Replaces the slice built above with one that runs to rec.Right, so the
                        // slices cover the whole width with no gap.
                        irec = new IChartRect(new Rectangle(rec.Left + i * width, rec.Top, rec.Right - rec.Left - i * width,
                            rec.Height), chartlist[i], this);
                    }

                    //当为第二个矩形框时分割线才开始占位置
                    if (i > 0)
                    {
                        // The strip is centred on the cut: for the cut at x = 33 with
                        // movelinelength 5, it starts at 33 - 2 = 31 and covers x 31 to 35, with
                        // Right 36.
                        Rectangle r = new Rectangle(rec.Left + i * width - movelinelength / 2, rec.Top,
                                                         movelinelength, rec.Height);
                        // splitTime grows once per strip, not once per call, so every strip gets a
                        // distinct Num even within one split.
                        splitBorderList.Add(new SplitBorderRect(r, splitTime,verticalline));
                        splitTime++;

                    }
                    basicRectangles.Add(irec);

                }
            }
            else
            {
                int height = rec.Height / chartlist.Count;
                for (int i = 0; i < chartlist.Count; i++)
                {
                    IChartRect irec = new IChartRect(new Rectangle(rec.Left, rec.Top + i * height, rec.Width, height),
                        chartlist[i], this);

                    //最后一个矩形框
                    if (i == chartlist.Count - 1)
                    {
                        irec = new IChartRect(new Rectangle(rec.Left, rec.Top + i * height, rec.Width,
                            rec.Bottom - rec.Top - i * height), chartlist[i], this);
                    }

                    //当为第二个矩形框时分割线才开始占位置
                    if (i > 0)
                    {
                        Rectangle r = new Rectangle(rec.Left, rec.Top + i * height - movelinelength / 2,
                                                         rec.Width, movelinelength);
                        splitBorderList.Add(new SplitBorderRect(r, splitTime, verticalline));
                        splitTime++;
                    }
                    basicRectangles.Add(irec);
                }
            }

            // Repaints the whole control so the new panels, their charts and their outlines show
            // at once.
            InvalidateRegion(this);
            return false;
        }

        /// <summary>
        /// 根据矩形框查找分割线，若存在，返回找到的分割线，
        /// 1 为上边界
        /// 2 为下边界
        /// 3 为左边界
        /// 4 为右边界
        /// </summary>
        /// <param name="ichartRec"></param>
        /// <param name="direction">分割线方向</param>
        /// <returns></returns>
        private SplitBorderRect FindBorderisSpliter(IChartRect ichartRec, ref int direction)
        {
            // Probes the panel's four edges in the order top, bottom, left, right, so list index +
            // 1 gives the direction code 1 to 4. A probe finds a strip only when the strip's ends
            // match the edge's ends exactly, so an edge shared with several smaller panels has no
            // strip.
            List<SplitBorderRect> splitBorderRects = new List<SplitBorderRect>();
            SplitBorderRect rect = GetSplitBorder(new Point(ichartRec.Rec.Left, ichartRec.Rec.Top),
                                                      new Point(ichartRec.Rec.Right, ichartRec.Rec.Top), false);
            splitBorderRects.Add(rect);

            rect = GetSplitBorder(new Point(ichartRec.Rec.Left, ichartRec.Rec.Bottom),
                                                      new Point(ichartRec.Rec.Right, ichartRec.Rec.Bottom), false);
            splitBorderRects.Add(rect);

            rect = GetSplitBorder(new Point(ichartRec.Rec.Left, ichartRec.Rec.Top),
                                                     new Point(ichartRec.Rec.Left, ichartRec.Rec.Bottom), true);
            splitBorderRects.Add(rect);

            rect = GetSplitBorder(new Point(ichartRec.Rec.Right, ichartRec.Rec.Top),
                                                   new Point(ichartRec.Rec.Right, ichartRec.Rec.Bottom), true);
            splitBorderRects.Add(rect);

            // Keeps the found strip with the highest Num, which is the newest one; the strict
            // comparison keeps the earlier edge on a tie, and Nums are distinct anyway.
            int numberDirection = -1;
            int position = -1;
            for (int i = 0; i < splitBorderRects.Count; i++)
            {
                if (splitBorderRects[i] != null)
                {
                    if (splitBorderRects[i].Num > numberDirection)
                    {
                        position = i;
                        numberDirection = splitBorderRects[i].Num;
                    }
                }
            }
            // With no strip on any edge, direction keeps the value the caller passed in.
            if (position == -1)
            {
                return null;
            }
            else
            {
                direction = position + 1;
                return splitBorderRects[position];
            }
        }

        /// <summary>
        /// 合并矩形框
        /// </summary>
        /// <param name="rec"></param>
        protected bool ConbineIChart(Rectangle rec)
        {
            // rec only picks the panel whose strip is looked up; the growth and the removal below
            // use SelectedIChartRect, so rec should be the selected panel's rectangle.
            IChartRect irec = null;
            for (int i = 0; i < basicRectangles.Count; i++)
            {
                Rectangle r = basicRectangles[i].Rec;
                if (r.Equals(rec))
                {
                    irec = basicRectangles[i];
                    break;
                }
            }

            if (irec == null)
            {
                return false;
            }

            int direction = -1;
            // direction starts at -1 and is set to 1 to 4 only when a strip is found.
            SplitBorderRect rect = FindBorderisSpliter(irec, ref direction);

            // A null strip means no strip runs exactly along any edge, for example after the
            // neighbouring area was split again, and the panel is left as it is.
            if (direction == 0 || rect == null)
            {
                return false;
            }

            switch (direction)
            {
                // The strip is on the top edge, so the panels above it, whose bottom lies inside
                // the strip, grow downward by the removed panel's height. With strip y 31 to 35
                // spanning x 0 to 100 and removed panel (0,33,100,68), the panel (0,0,100,33)
                // becomes (0,0,100,101). Strips that end inside the removed strip are lengthened
                // the same way so they keep reaching the new bottom.
                case 1:
                    //上边界作为分割线处理
                    for (int i = 0; i < basicRectangles.Count; i++)
                    {
                        if (basicRectangles[i].Rec.Left >= rect.Rec.Left && basicRectangles[i].Rec.Right <= rect.Rec.Right
                            && basicRectangles[i].Rec.Bottom > rect.Rec.Top && basicRectangles[i].Rec.Bottom < rect.Rec.Bottom)
                        {
                            basicRectangles[i].Rec = new Rectangle(basicRectangles[i].Rec.Left, basicRectangles[i].Rec.Top,
                                basicRectangles[i].Rec.Width, basicRectangles[i].Rec.Height + SelectedIChartRect.Rec.Height);
                        }                       
                    }
                    //调整分割线

                    for (int i = 0; i < splitBorderList.Count; i++)
                    {
                        if (!splitBorderList[i].Equals(rect) && splitBorderList[i].Rec.Left >= rect.Rec.Left && splitBorderList[i].Rec.Right <= rect.Rec.Right
                            && splitBorderList[i].Rec.Bottom > rect.Rec.Top && splitBorderList[i].Rec.Bottom < rect.Rec.Bottom)
                        {
                            splitBorderList[i].Rec = new Rectangle(splitBorderList[i].Rec.Left, splitBorderList[i].Rec.Top,
                                splitBorderList[i].Rec.Width, splitBorderList[i].Rec.Height + SelectedIChartRect.Rec.Height);
                        }                        
                    }
                    break;

                // The strip is on the bottom edge, so the panels below it, whose top lies inside
                // the strip, move up to the removed panel's Top and grow by its height, keeping
                // their bottom edge; strips ending in the removed strip follow the same rule.
                case 2:
                    //下边界作为分割线处理
                    for (int i = 0; i < basicRectangles.Count; i++)
                    {
                        if (basicRectangles[i].Rec.Left >= rect.Rec.Left && basicRectangles[i].Rec.Right <= rect.Rec.Right
                            && basicRectangles[i].Rec.Top > rect.Rec.Top && basicRectangles[i].Rec.Top < rect.Rec.Bottom)
                        {
                            basicRectangles[i].Rec = new Rectangle(basicRectangles[i].Rec.Left, SelectedIChartRect.Rec.Top,
                                basicRectangles[i].Rec.Width, basicRectangles[i].Rec.Height + SelectedIChartRect.Rec.Height);
                        }
                    }
                    //调整分割线

                    for (int i = 0; i < splitBorderList.Count; i++)
                    {
                        if (!splitBorderList[i].Equals(rect) && splitBorderList[i].Rec.Left >= rect.Rec.Left && splitBorderList[i].Rec.Right <= rect.Rec.Right
                            && splitBorderList[i].Rec.Top > rect.Rec.Top && splitBorderList[i].Rec.Top < rect.Rec.Bottom)
                        {
                            splitBorderList[i].Rec = new Rectangle(splitBorderList[i].Rec.Left, SelectedIChartRect.Rec.Top,
                                splitBorderList[i].Rec.Width, splitBorderList[i].Rec.Height + SelectedIChartRect.Rec.Height);
                        }
                    }
                    break;
                // The strip is on the left edge, so the panels to its left, whose right edge lies
                // inside the strip, widen by the removed panel's width; strips that end in the
                // removed strip are widened to match.
                case 3:
                    //左边界调整
                    for (int i = 0; i < basicRectangles.Count; i++)
                    {
                        if (basicRectangles[i].Rec.Top >= rect.Rec.Top && basicRectangles[i].Rec.Bottom <= rect.Rec.Bottom
                            && basicRectangles[i].Rec.Right > rect.Rec.Left && basicRectangles[i].Rec.Right < rect.Rec.Right)
                        {
                            basicRectangles[i].Rec = new Rectangle(basicRectangles[i].Rec.Left, basicRectangles[i].Rec.Top,
                                basicRectangles[i].Rec.Width + SelectedIChartRect.Rec.Width, basicRectangles[i].Rec.Height);
                        }
                    }
                    //调整分割线

                    for (int i = 0; i < splitBorderList.Count; i++)
                    {
                        if (!splitBorderList[i].Equals(rect) && splitBorderList[i].Rec.Top >= rect.Rec.Top && splitBorderList[i].Rec.Bottom <= rect.Rec.Bottom
                            && splitBorderList[i].Rec.Right > rect.Rec.Left && splitBorderList[i].Rec.Right < rect.Rec.Right)
                        {
                            splitBorderList[i].Rec = new Rectangle(splitBorderList[i].Rec.Left, splitBorderList[i].Rec.Top,
                                splitBorderList[i].Rec.Width + SelectedIChartRect.Rec.Width, splitBorderList[i].Rec.Height);
                        }
                    }

                    break;
                // The strip is on the right edge, so the panels to its right move left to the
                // removed panel's Left and widen by its width, keeping their right edge; strips
                // ending in the removed strip follow.
                case 4:
                    //右边界调整
                    for (int i = 0; i < basicRectangles.Count; i++)
                    {
                        if (basicRectangles[i].Rec.Top >= rect.Rec.Top && basicRectangles[i].Rec.Bottom <= rect.Rec.Bottom
                            && basicRectangles[i].Rec.Left > rect.Rec.Left && basicRectangles[i].Rec.Left < rect.Rec.Right)
                        {
                            basicRectangles[i].Rec = new Rectangle(SelectedIChartRect.Rec.Left, basicRectangles[i].Rec.Top,
                                basicRectangles[i].Rec.Width + SelectedIChartRect.Rec.Width, basicRectangles[i].Rec.Height);
                        }
                    }

                    //调整分割线

                    for (int i = 0; i < splitBorderList.Count; i++)
                    {
                        if (!splitBorderList[i].Equals(rect) && splitBorderList[i].Rec.Top >= rect.Rec.Top && splitBorderList[i].Rec.Bottom <= rect.Rec.Bottom
                            && splitBorderList[i].Rec.Left > rect.Rec.Left && splitBorderList[i].Rec.Left < rect.Rec.Right)
                        {
                            splitBorderList[i].Rec = new Rectangle(SelectedIChartRect.Rec.Left, splitBorderList[i].Rec.Top,
                                splitBorderList[i].Rec.Width + SelectedIChartRect.Rec.Width, splitBorderList[i].Rec.Height);
                        }
                    }

                    break;
            }

            if (direction <= 4)
            {
                // The removed panel is SelectedIChartRect. Setting its Chart to null removes its
                // chart from Charts through the setter.
                SelectedIChartRect.Chart = null;
                // The merged strip and the removed panel are dropped only after the neighbours
                // were resized, because the loops above compare against the strip's rectangle.
                splitBorderList.Remove(rect);
                basicRectangles.Remove(SelectedIChartRect);
                return true;
            }
            else
            {
                return true;
            }
        }


        /// <summary>
        /// 根据两个点查找分割条
        /// </summary>
        /// <param name="beginp">起始点</param>
        /// <param name="endp">终止点</param>
        /// <param name="verticalline">是垂直线还是横线</param>
        /// <returns></returns>
        private SplitBorderRect GetSplitBorder(Point beginp, Point endp, bool verticalline)
        {
            // A strip of the requested orientation matches when its two ends equal the segment's
            // ends along its length and the segment lies strictly inside its thickness. For the
            // vertical probe at x = 33 from y 0 to 100, a strip (31,0,5,100) matches because 31 <
            // 33 < 36 and its top and bottom equal 0 and 100.
            foreach (var rect in splitBorderList)
            {
                //竖线
                if (verticalline && rect.Verticalline)
                {
                    // Any check that fails moves on to the next strip, so the first strip in list
                    // order that passes all checks is returned.
                    if (rect.Rec.Top != beginp.Y)
                    {
                        continue;
                    }
                    if (rect.Rec.Bottom != endp.Y)
                    {
                        continue;
                    }
                    if (beginp.X <= rect.Rec.Left)
                    {
                        continue;
                    }
                    if (beginp.X >= rect.Rec.Right)
                    {
                        continue;
                    }
                    if (endp.X <= rect.Rec.Left)
                    {
                        continue;
                    }
                    if (endp.X >= rect.Rec.Right)
                    {
                        continue;
                    }
                    return rect;
                }
                //横向
                if (!verticalline && !rect.Verticalline)
                {
                    if (rect.Rec.Left != beginp.X)
                    {
                        continue;
                    }
                    if (rect.Rec.Right != endp.X)
                    {
                        continue;
                    }
                    if (beginp.Y <= rect.Rec.Top)
                    {
                        continue;
                    }
                    if (beginp.Y >= rect.Rec.Bottom)
                    {
                        continue;
                    }
                    if (endp.Y <= rect.Rec.Top)
                    {
                        continue;
                    }
                    if (endp.Y >= rect.Rec.Bottom)
                    {
                        continue;
                    }
                    return rect;
                }
            }
            return null;
        }

        /// <summary>
        /// Selects the panel under the cursor and, when the cursor was over a strip during the last
        /// hover, gathers everything the drag will move. Since strips overlap panel edges, pressing
        /// on a strip also selects the panel found first in the list.
        /// </summary>
        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(sender, e);

            // Seeds the single full-area panel the same way Splitrectangle does, so selection
            // works before any split.
            if (basicRectangles.Count == 0)
            {
                IChartRect r = new IChartRect(ClientRectangle, null, this);
                basicRectangles.Add(r);
            }
            foreach (IChartRect v in basicRectangles)
            {
                if (v.Rec.Contains(e.Location))
                {
                    SelectedIChartRect = v;
                    break;
                }
            }

            // mouseState was set by the last button-up OnMouseMove, so a press counts as grabbing
            // a strip only if the cursor hovered over one first.
            if (mouseState == MouseState.VSplit)
            {

                borderRec.Clear();
                // Takes the first vertical strip containing the point as the one being dragged and
                // copies its rectangle as the initial preview.
                for (int i = 0; i < splitBorderList.Count; i++)
                {
                    if (splitBorderList[i].Verticalline && splitBorderList[i].Rec.Contains(e.Location))
                    {
                        mouseDownLine = splitBorderList[i].Rec;
                        splitselectedRect = splitBorderList[i];
                        break;
                    }

                }
                //查找涉及到的矩形框的边界矩形
                for (int i = 0; i < basicRectangles.Count; i++)
                {
                    // Collects panels inside the strip's vertical span whose Left lies within 5
                    // pixels of the strip as right-hand neighbours (true) and those whose Right
                    // lies there as left-hand ones (false). With strip x 31 to 35, a panel
                    // starting at 33 is on the right because 26 < 33 < 41; the continue keeps a
                    // panel from being counted on both sides.
                    if (basicRectangles[i].Rec.Top >= mouseDownLine.Top && basicRectangles[i].Rec.Bottom <= mouseDownLine.Bottom)
                    {
                        if (basicRectangles[i].Rec.Left > mouseDownLine.Left - 5 && basicRectangles[i].Rec.Left < mouseDownLine.Right + 5)
                        {
                            DirectionRect decRect1 = new DirectionRect(basicRectangles[i].Rec, true);
                            borderRec.Add(decRect1);
                            continue;
                        }
                        if (basicRectangles[i].Rec.Right > mouseDownLine.Left - 5 && basicRectangles[i].Rec.Right < mouseDownLine.Right + 5)
                        {
                            DirectionRect decRect2 = new DirectionRect(basicRectangles[i].Rec, false);
                            borderRec.Add(decRect2);
                        }
                    }
                }
                //查找涉及到的分割线
                for (int i = 0; i < splitBorderList.Count; i++)
                {
                    // Also collects the other strips that touch the grabbed one at its left or
                    // right, such as perpendicular strips ending on it, so their length follows
                    // the drag.
                    if (!splitBorderList[i].Equals(splitselectedRect) && splitBorderList[i].Rec.Top >= mouseDownLine.Top && splitBorderList[i].Rec.Bottom <= mouseDownLine.Bottom)
                    {
                        if (splitBorderList[i].Rec.Left > mouseDownLine.Left - 5 && splitBorderList[i].Rec.Left < mouseDownLine.Right + 5)
                        {
                            DirectionRect decRect1 = new DirectionRect(splitBorderList[i].Rec, true);
                            borderRec.Add(decRect1);
                            continue;
                        }
                        if (splitBorderList[i].Rec.Right > mouseDownLine.Left - 5 && splitBorderList[i].Rec.Right < mouseDownLine.Right + 5)
                        {
                            DirectionRect decRect2 = new DirectionRect(splitBorderList[i].Rec, false);
                            borderRec.Add(decRect2);
                        }
                    }
                }

                InvalidateRegion(this);
            }
            else if (mouseState == MouseState.HSplit)
            {
                borderRec.Clear();
                for (int i = 0; i < splitBorderList.Count; i++)
                {
                    if (splitBorderList[i].Verticalline == false && splitBorderList[i].Rec.Contains(e.Location))
                    {
                        mouseDownLine = splitBorderList[i].Rec;
                        splitselectedRect = splitBorderList[i];
                        break;
                    }
                }

                // Same as the vertical case with the axes swapped: panels within the strip's
                // horizontal span whose Top lies near the strip are below it (true), those whose
                // Bottom lies near it are above (false).
                for (int i = 0; i < basicRectangles.Count; i++)
                {
                    if (basicRectangles[i].Rec.Left >= mouseDownLine.Left && basicRectangles[i].Rec.Right <= mouseDownLine.Right)
                    {
                        if (basicRectangles[i].Rec.Top > mouseDownLine.Top - 5 && basicRectangles[i].Rec.Top < mouseDownLine.Bottom + 5)
                        {
                            DirectionRect decRect1 = new DirectionRect(basicRectangles[i].Rec, true);
                            borderRec.Add(decRect1);
                            continue;
                        }
                        if (basicRectangles[i].Rec.Bottom > mouseDownLine.Top - 5 && basicRectangles[i].Rec.Bottom < mouseDownLine.Bottom + 5)
                        {
                            DirectionRect decRect2 = new DirectionRect(basicRectangles[i].Rec, false);
                            borderRec.Add(decRect2);
                        }
                    }
                }
                //查找涉及到的分割线
                for (int i = 0; i < splitBorderList.Count; i++)
                {
                    // Collects the strips that end on the grabbed horizontal strip from above or
                    // below, so they stretch or shrink with the drag.
                    if (!splitBorderList[i].Equals(splitselectedRect) && splitBorderList[i].Rec.Left >= mouseDownLine.Left && splitBorderList[i].Rec.Right <= mouseDownLine.Right)
                    {
                        if (splitBorderList[i].Rec.Top > mouseDownLine.Top - 5 && splitBorderList[i].Rec.Top < mouseDownLine.Bottom + 5)
                        {
                            DirectionRect decRect1 = new DirectionRect(splitBorderList[i].Rec, true);
                            borderRec.Add(decRect1);
                            continue;
                        }
                        if (splitBorderList[i].Rec.Bottom > mouseDownLine.Top - 5 && splitBorderList[i].Rec.Bottom < mouseDownLine.Bottom + 5)
                        {
                            DirectionRect decRect2 = new DirectionRect(splitBorderList[i].Rec, false);
                            borderRec.Add(decRect2);
                        }
                    }
                }
                InvalidateRegion(this);
            }

            // Set even when no strip was grabbed; in that case mouseState is Default and
            // OnMouseMove does no dragging.
            mousedown = true;

        }

        /// <summary>
        /// Applies the new rectangle r to the live panel and the live strip whose rectangle equals
        /// the mouse-down copy at index i, updating the first match of each. The grabbed strip is
        /// skipped here because OnMouseUp has already given it the preview's rectangle.
        /// </summary>
        private void DealWithMouseUpEffect(Rectangle r, int i)
        {
            for (int a = 0; a < basicRectangles.Count; a++)
            {
                if (basicRectangles[a].Rec.Equals(borderRec[i].Rec))
                {
                    basicRectangles[a].Rec = r;
                    break;
                }
            }
            for (int a = 0; a < splitBorderList.Count; a++)
            {
                if (!splitBorderList[a].Equals(splitselectedRect))
                {
                    if (splitBorderList[a].Rec.Equals(borderRec[i].Rec))
                    {
                        splitBorderList[a].Rec = r;
                        break;
                    }
                }
            }

        }

        public override void OnMouseUp(object sender, MouseEventArgs e)
        {
            base.OnMouseUp(sender, e);

            mousedown = false;

            // A preview width of 0 means no drag is in progress; the preview width is reset to 0
            // after each drag is applied.
            if (mouseDownLine.Width == 0)
                return;
            if (mouseState == MouseState.VSplit)
            {
                // The grabbed strip takes the preview's final position before its neighbours are
                // resized to meet it.
                splitselectedRect.Rec = mouseDownLine;

                for (int i = 0; i < borderRec.Count; i++)
                {
                    if (borderRec[i].Direction == true)
                    {

                        // Right-hand items now start at the preview's centre and keep their right
                        // edge. With the preview at x 48, width 5 (centre 50), the panel
                        // (33,0,67,100) becomes (50,0,50,100).
                        Rectangle r = new Rectangle(mouseDownLine.Left + movelinelength / 2, borderRec[i].Rec.Top, borderRec[i].Rec.Right - mouseDownLine.Left - movelinelength / 2, borderRec[i].Rec.Height);
                        DealWithMouseUpEffect(r, i);
                    }
                    else
                    {
                        Rectangle rtmp = borderRec[i].Rec;
                        // Left-hand items keep their left edge and end at the preview's centre:
                        // the panel (0,0,33,100) becomes (0,0,50,100) for the same preview.
                        Rectangle r = new Rectangle(rtmp.Left, borderRec[i].Rec.Top, mouseDownLine.Left + movelinelength / 2 - borderRec[i].Rec.Left, borderRec[i].Rec.Height);
                        DealWithMouseUpEffect(r, i);
                    }
                }
                mouseDownLine.Width = 0;
            }
            else if (mouseState == MouseState.HSplit)
            {
                // The grabbed horizontal strip takes the preview's position, then the items below
                // and above are cut or stretched to its centre line.
                splitselectedRect.Rec = mouseDownLine;
                for (int i = 0; i < borderRec.Count; i++)
                {
                    if (borderRec[i].Direction == true)
                    {
                        Rectangle rtemp = borderRec[i].Rec;
                        // Items below start at the preview's centre line and keep their bottom
                        // edge.
                        Rectangle r = new Rectangle(rtemp.Left, mouseDownLine.Top + movelinelength / 2, borderRec[i].Rec.Width, borderRec[i].Rec.Bottom - mouseDownLine.Top - movelinelength / 2);
                        DealWithMouseUpEffect(r, i);
                    }
                    else
                    {
                        Rectangle rtemp = borderRec[i].Rec;
                        // Items above keep their top edge and end at the preview's centre line.
                        Rectangle r = new Rectangle(rtemp.Left, borderRec[i].Rec.Top, borderRec[i].Rec.Width, mouseDownLine.Top + movelinelength / 2 - borderRec[i].Rec.Top);
                        DealWithMouseUpEffect(r, i);
                    }
                }
                mouseDownLine.Width = 0;
            }
            InvalidateRegion(this);
        }

        public override void OnMouseMove(object sender, MouseEventArgs e)
        {

            // While the button is held the preview follows the cursor, but each collected item
            // keeps at least minwidth pixels: items on the right cap x at Right - minwidth and
            // items on the left raise it to Left + minwidth. With a left panel starting at 0 and a
            // right panel ending at 100, x stays in 30 to 70, so a drag to 90 stops at 70.
            if (mousedown)
            {
                if (mouseState == MouseState.VSplit)
                {
                    ParentControl.Cursor = Cursors.SizeWE;
                    int x = e.Location.X;

                    #region 鼠标拖动线条控制代码
                    // The limits are applied in list order, so if two of them conflict the one
                    // from the item later in borderRec decides.
                    foreach (DirectionRect srect in borderRec)
                    {
                        if (srect.Direction == true)
                        {
                            if (srect.Rec.Right - x < minwidth)
                            {
                                x =srect.Rec.Right- minwidth;
                            }
                        }
                        else
                        {
                            if (x - srect.Rec.Left < minwidth)
                            {
                                x=srect.Rec.Left+minwidth;
                            }
                        }
                    }
                    #endregion
                    // Rebuilds the preview centred on the clamped x while keeping the grabbed
                    // strip's top and height; only the foreground is repainted, because the
                    // preview is drawn in DrawForeground.
                    mouseDownLine = new Rectangle(x - movelinelength / 2, mouseDownLine.Y, movelinelength, mouseDownLine.Height);
                    InvalidateForeground(this);
                }
                else if (mouseState == MouseState.HSplit)
                {
                    ParentControl.Cursor = Cursors.SizeNS;
                    int y = e.Location.Y;
                    #region 鼠标拖动控制代码
                    foreach (DirectionRect srect in borderRec)
                    {
                        if (srect.Direction == true)
                        {
                            if (srect.Rec.Bottom - y < minwidth)
                            {
                                y = srect.Rec.Bottom - minwidth;
                            }
                        }
                        else
                        {
                            if (y - srect.Rec.Top < minwidth)
                            {
                                y=srect.Rec.Top+minwidth;
                            }
                        }
                    }
                    #endregion
                    mouseDownLine = new Rectangle(mouseDownLine.X, y - movelinelength / 2, mouseDownLine.Width, movelinelength);
                    InvalidateForeground(this);
                }


            }
            else if (ParentControl != null)
            {
                // With the button up, hovering over a strip sets the resize cursor and the
                // mouseState that the next mouse-down uses; leaving all strips resets both to
                // default.
                bool find = false;
                for (int i = 0; i < splitBorderList.Count; i++)
                {
                    if (splitBorderList[i].Rec.Contains(e.Location))
                    {
                        find = true;
                        if (splitBorderList[i].Verticalline)
                        {
                            ParentControl.Cursor =   Cursors.SizeWE;
                            mouseState = MouseState.VSplit;
                        }
                        else
                        {
                            ParentControl.Cursor = Cursors.SizeNS;
                            mouseState = MouseState.HSplit;
                        }
                        break;
                    }
                }
                if (!find)
                {
                    ParentControl.Cursor = Cursors.Default;
                    mouseState = MouseState.Default;
                }
            }

            base.OnMouseMove(sender, e);
        }

        public override void DrawBackground(Graphics graphics)
        {
            // An inactive control draws nothing, not even its background fill.
            if (!Active)
            {
                return;
            }
            graphics.FillRectangle(
                QuoteDrawService.BrushColorBackGround,
                ClientRectangle);

            foreach (QuoteChartBase chart in Charts)
            {
                // Each chart is clipped to its area plus one pixel, and the graphics state is
                // saved and restored so one chart's clip does not carry over to the next.
                GraphicsState state = graphics.Save();
                try
                {
                    graphics.SetClip(new Rectangle(chart.ClientRectangle.X, chart.ClientRectangle.Y,
                        chart.ClientRectangle.Width + 1, chart.ClientRectangle.Height + 1));
                    chart.DrawBackground(graphics);
                }
                catch (Exception e)
                {
                    // A chart that throws while drawing is logged and skipped, and the remaining
                    // charts are still drawn.
                    LogUtilities.LogMessage(e.Message);
                }
                finally
                {
                    graphics.Restore(state);
                }
            }
            // Outlines every panel in dark grey over the charts; the one-pixel inset set by
            // IChartRect keeps this outline clear of the chart area.
            Pen p = new Pen(Color.FromArgb(55, 55, 55));
            for (int i = 0; i < basicRectangles.Count; i++)
            {
                graphics.DrawRectangle(p, basicRectangles[i].Rec);
            }
            p.Dispose();
            // The prompt shows only when no panel exists or the single panel has no chart, that
            // is, before the first split.
            if (basicRectangles.Count == 0 || (basicRectangles.Count == 1 && basicRectangles[0].Chart == null))
            {
                graphics.DrawString(
                      "右击选择操作",
                      QuoteFontManager.CurrentQuoteFont.Font12,
                      QuoteDrawService.BrushColorNormal,
                      ClientRectangle, QuoteDrawService.StringFormat_VCenter_HCenter);
            }

            // When the parent is a CtrlCommon, the drawn client area is copied into _imgGraphics
            // with BitBlt; each device-context handle is released on the object that supplied it.
            if (ParentControl is CtrlCommon)
            {
                try
                {
                    CreateImgGraphics();
                    // Both handles are taken after the chart and outline drawing above, so the
                    // copy includes the finished background.
                    IntPtr hdcImgDest = _imgGraphics.GetHdc();
                    IntPtr hdc2 = graphics.GetHdc();
                    BitBlt(hdcImgDest, 0, 0, Width, Height, hdc2, ClientRectangle.X, ClientRectangle.Y, SRCCOPY);
                    _imgGraphics.ReleaseHdc(hdcImgDest);
                    graphics.ReleaseHdc(hdc2);
                }
                catch (Exception e)
                {
                    LogUtilities.LogMessage("GetDC 参数无效" + e.Message);
                }
            }

        }


        public override void DrawForeground(Graphics graphics)
        {
            base.DrawForeground(graphics);
            // The drag preview is drawn only while a drag is in progress, filled with a
            // semi-transparent grey so the panels under it stay visible.
            if (mouseDownLine.Width != 0)
            {
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(100, 100, 100, 100)))
                {
                    graphics.FillRectangle(brush, mouseDownLine);
                }
            }

        }


        protected override void OnSizeChanged(EventArgs e)
        {
            // A zero-width size is ignored; otherwise the control is only repainted, and the panel
            // rectangles are not re-laid out to the new size.
            if (ClientRectangle.Width == 0)
                return;

            InvalidateRegion(this);
        }


        public override void Dispose()
        {
            // Each panel's Chart is set to null first, which removes its chart from Charts through
            // the setter; the lists are then set to null, so mouse and paint calls must not reach
            // the control after this.
            for (int i = 0; i < basicRectangles.Count; i++)
            {
                basicRectangles[i].Chart = null;
            }
            basicRectangles = null;
            borderRec = null;
            splitselectedRect = null;
            splitBorderList = null;
            SelectedIChartRect = null;
        }

        /// <summary>
        /// Empty here; a virtual hook that derived containers can override.
        /// </summary>
        protected virtual void Save()
        {

        }

        /// <summary>
        /// Empty here; a virtual hook that derived containers can override.
        /// </summary>
        protected virtual void Load()
        {

        }
    }
}

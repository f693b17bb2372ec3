/*
 * Draws a selection box over a candlestick chart area owned by a KLineContainer parent.
 * SetChartRect derives Box_Area from the client rectangle. DrawBox snaps the start point to the
 * nearest bar, records its data index in the container, clamps the end point to the area and
 * outlines the rectangle between them. DrawFullBox instead outlines the full area height between
 * two data indices, using the same index-to-pixel formula.
 */
using System;
using System.Drawing;
using SolveZa.Base;
using System.Windows.Forms;
using DalsaVexDataIO;
using System.Drawing.Imaging;
using System.Timers;
using LorreNor;

namespace SolveZa.KLineComponent
{
    class KLineBox : KLineBase
    {
        #region box action
        /// <summary>
        /// Removes the container's top offset and its right coordinate strip: the box area starts
        /// OffsetHeight lower and is CoordinateWidth narrower.
        /// </summary>
        public Rectangle AdjustBoxRect(Rectangle rect)
        {
            KLineContainer container = (KLineContainer)ParentControl;
            return new Rectangle(rect.X, rect.Y + container.OffsetHeight,
                                rect.Width - container.CoordinateWidth, rect.Height - container.OffsetHeight);
        }

        public void SetChartRect()
        {
            Box_Area = AdjustBoxRect(this.ClientRectangle);
        }

        #region 光标的划线

        /// <summary>
        /// Snaps X to the nearest bar, with bars 1.5 bar widths apart, and stores the absolute
        /// index in container.BoxStartIndex. Example: BarWidth 8 and a point 31 pixels right of
        /// ClientRectangle.X + 8 give 31 / 12 = 2.58, which rounds to bar 3.
        /// </summary>
        private Point ReviseStartPoint(Point start)
        {
            KLineContainer container = (KLineContainer)ParentControl;
            int offsetWidth = AdjustBarWidth(container.BarWidth);
            int index = Convert.ToInt32((start.X - container.BarWidth - this.ClientRectangle.X) / (1.5 * container.BarWidth));
            // Clamped to the bars on screen; Convert.ToInt32 rounds halves to even.
            if (index < 0)
            {
                index = 0;
            }
            if (index >= container.CurrentNumber)
            {
                index = container.CurrentNumber - 1;
            }
            // Same bar-position formula as DrawFullBoxDetail, so both kinds of box line up on the
            // same bar.
            int xpos = Convert.ToInt32(Math.Floor(index * 1.5 * container.BarWidth + 1.25 * container.BarWidth + 0.5 * offsetWidth + Box_Area.X));
            container.BoxStartIndex = container.CurrentIndex + index;
            return new Point(xpos, start.Y);
        }

        public void DrawBox(Graphics graph, Point start, Point end)
        {
            KLineContainer container = (KLineContainer)ParentControl;
            // Only start points strictly inside Box_Area draw anything; otherwise BoxStartIndex
            // and BoxEndIndex are left untouched.
            if (start.X > Box_Area.X && start.X < Box_Area.X + Box_Area.Width && start.Y > Box_Area.Y && start.Y < Box_Area.Y + Box_Area.Height)
            {
                start = ReviseStartPoint(start);
                DrawBoxDetail(graph, start, end, out container.BoxEndIndex);
            }
        }
        public void DrawFullBox(Graphics graph, int start, int end)
        {
            DrawFullBoxDetail(graph, start, end);
        }
        /// <summary>
        /// 绘制Box的辅助函数
        /// </summary>
        /// <param name="graph">绘制对象</param>
        /// <param name="start">开始坐标点</param>
        /// <param name="end">结束坐标点</param>
        /// <param name="endindex">末尾的序列值</param> 
        private void DrawBoxDetail(Graphics graph, Point start, Point end, out int endindex)
        {
            Pen pen = new Pen(Color.Gray, 1F);
            try
            {
                // The end point is clamped to Box_Area before it is snapped.
                if (end.X <= Box_Area.X)
                {
                    end.X = Box_Area.X;
                }
                if (end.X >= Box_Area.X + Box_Area.Width)
                {
                    end.X = Box_Area.X + Box_Area.Width;
                }
                if (end.Y <= Box_Area.Y)
                {
                    end.Y = Box_Area.Y;
                }
                if (end.Y >= Box_Area.Y + Box_Area.Height)
                {
                    end.Y = Box_Area.Y + Box_Area.Height;
                }
                end = ReviseEndPoint(end);
                #region 画box

                int width = Math.Abs(start.X - end.X);
                int height = Math.Abs(start.Y - end.Y);
                // Each quadrant picks its top-left corner; an equal X or an equal Y matches no
                // branch, so a zero-width or zero-height box is not drawn.
                if (start.X < end.X && start.Y < end.Y)
                {
                    graph.DrawRectangle(pen, start.X, start.Y, width, height);
                }
                if (start.X < end.X && start.Y > end.Y)
                {
                    graph.DrawRectangle(pen, start.X, end.Y, width, height);
                }
                if (start.X > end.X && start.Y > end.Y)
                {
                    graph.DrawRectangle(pen, end.X, end.Y, width, height);
                }
                if (start.X > end.X && start.Y < end.Y)
                {
                    graph.DrawRectangle(pen, end.X, start.Y, width, height);
                }

                #endregion
            }
            catch (Exception)
            {
            }
            finally
            {
                // endindex is read back from the container's BoxEndIndex in finally, so it is set
                // even when drawing throws; any exception is swallowed.
                endindex = ((KLineContainer)ParentControl).BoxEndIndex;
                pen.Dispose();
            }
        }
        private void DrawFullBoxDetail(Graphics graph, int start, int end)
        {
            KLineContainer container = (KLineContainer)ParentControl;
            int offsetWidth = AdjustBarWidth(container.BarWidth);
            // Indices are made relative to CurrentIndex before the bar-position formula is
            // applied.
            int xstart = Convert.ToInt32(Math.Floor((start - container.CurrentIndex) * 1.5 * container.BarWidth + 1.25 * container.BarWidth + 0.5 * offsetWidth + Box_Area.X));
            int xend = Convert.ToInt32(Math.Floor((end - container.CurrentIndex) * 1.5 * container.BarWidth + 1.25 * container.BarWidth + 0.5 * offsetWidth + Box_Area.X));
            int width = xend - xstart;
            // Height - 1 keeps the bottom edge inside the area, because DrawRectangle includes its
            // far edge.
            graph.DrawRectangle(QuoteDrawService.PenKlineDrawBox, xstart, Box_Area.Y, width, Box_Area.Height - 1);
        }
        #endregion

        #endregion
    }
}

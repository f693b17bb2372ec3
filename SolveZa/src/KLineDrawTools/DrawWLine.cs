/*
 * Draws a five-point W-shaped line on a K-line chart. The parameterised constructor fixes the
 * start point and first low from the initial drag and marks the other three points as unset with
 * (-1, -1). The first MouseUp projects those three points from the first leg and clears
 * FlagFirstPaint. From then on DrawPath draws all four legs, and the mouse handlers move either
 * the whole line or one key point. RecordPath rebuilds GPath from the four legs on every release.
 */
using System;
using LorreNor;

namespace SolveZa.KLineDrawTools
{
    /// <summary>
    /// W线
    /// </summary>
    public class DrawWLine : DrawObject
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DrawWLine()
        {
            // While this flag is set, DrawPath shows only the first leg, and MouseUp will project
            // the remaining points on the next release.
            FlagFirstPaint = true;
            // The point array and the bar-index array are both sized from this count, so all five
            // slots exist before any point is assigned.
            KeyPointsCount = 5;
            KeyPoints = new System.Drawing.Point[KeyPointsCount];
            KeyPointIndexInKLine = new int[KeyPointsCount];
            MouseCursor = System.Windows.Forms.Cursors.Cross;
        }
        /// <summary>
        /// 构造函数-采用参数初始化
        /// </summary>
        /// <param name="x1">起点横坐标</param>
        /// <param name="y1">起点纵坐标</param>
        /// <param name="x2">终点横坐标</param>
        /// <param name="y2">终点纵坐标</param>
        /// <param name="pointIndex">K线点序号</param>
        public DrawWLine(int x1, int y1, int x2, int y2, int pointIndex)
            : this()
        {
            // The start is kept both in StartPoint and in slot 0 of KeyPoints.
            StartPoint = new System.Drawing.Point(x1, y1);
            KeyPoints[0] = StartPoint;
            KeyPoints[1] = new System.Drawing.Point(x2, y2);
            // 中间点
            KeyPoints[2] = new System.Drawing.Point(-1, -1);
            // 终点
            KeyPoints[3] = new System.Drawing.Point(-1, -1);
            
            //收盘点
            KeyPoints[4] = new System.Drawing.Point(-1, -1);
            // Both first points start on the same bar. If a release comes with index 1 still equal
            // to index 0, xOffSetIndex is 0 and points 2 to 4 all land on bar index 1 at
            // KeyPoints[1].X.
            KeyPointIndexInKLine[0] = pointIndex;
            KeyPointIndexInKLine[1] = pointIndex;
        }
        /// <summary>
        /// 重绘线条
        /// </summary>
        /// <param name="graphics">画布句柄</param>
        public override void DrawPath(System.Drawing.Graphics graphics)
        {
            // The first leg is drawn in every state, including while it is still being dragged
            // out.
            graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[0], KeyPoints[1]);
            // The other legs are skipped during the first drag, because points 2 to 4 still hold
            // the (-1, -1) placeholder.
            if (this.FlagFirstPaint == false)
            {
                graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[1], KeyPoints[2]);
                graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[2], KeyPoints[3]);
                graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[3], KeyPoints[4]);
            }
            if (this.DrawKeyPoint)
            {
                for (int nIndex = 0; nIndex < this.KeyPointsCount; nIndex++)
                {
                    // Placeholder points get no handle, so only the first two squares appear
                    // before the first release.
                    if (this.KeyPoints[nIndex] != new System.Drawing.Point(-1, -1))
                    {
                        // The handle spans X-4 to X+3 and Y-4 to Y+3, a 7-pixel square that sits
                        // one pixel up and left of centre.
                        System.Drawing.RectangleF tempRectangle = new System.Drawing.RectangleF((this.KeyPoints[nIndex].X - 4), (this.KeyPoints[nIndex].Y - 4), 7, 7);
                        graphics.FillRectangle(QuoteDrawService.BrushColorSame,tempRectangle);
                    }
                }
            }
        }
        
        /// <summary>
        /// 鼠标移动
        /// </summary>
        /// <param name="e">系统参数</param>
        /// <param name="p">鼠标位置</param>
        /// <param name="pIndex">K线索引序号</param>
        public override void MouseMove(System.Windows.Forms.MouseEventArgs e, System.Drawing.Point p, int pIndex)
        {
            // A whole-line selection is checked first, so a key-point drag only happens when the
            // line itself is not selected. LastPoint and LastPointIndexInKline give the drag
            // origin for the shift.
            if (this.FlagSelected)
            {
				this.MoveLine(this.LastPoint, this.LastPointIndexInKline, p, pIndex);
            }
            else if (this.FlagKeyPointSelect)
            {
                // SelectedPointIndex chooses which of the five points follows the mouse.
                this.MoveSpecifiedPoint(p, pIndex, this.SelectedPointIndex);
            }
        }

        /// <summary>
        /// 鼠标左键弹起
        /// </summary>
        /// <param name="e">鼠标事件参数</param>
        /// <param name="p">鼠标当前位置</param>
        /// <param name="pIndex">当前位置K线序号</param>
        public override void MouseUp(System.Windows.Forms.MouseEventArgs e, System.Drawing.Point p, int pIndex)
        {
            // On the first release, the remaining three points repeat the first leg's bar spacing,
            // clamped to the first and last bars. Example: start at bar 10 and first low at bar 14 gives bars
            // 18, 22 and 26.
            if (FlagFirstPaint)
            {
                // 获取此时的偏移量
                float xOffSet = KeyPoints[1].X - KeyPoints[0].X;
                float yOffSet = KeyPoints[1].Y - KeyPoints[0].Y;
                // The first leg's bar spacing can be negative if the first low was placed left of
                // the start. Math.Max(0, …) then keeps the projected indexes at or above bar 0.
                int xOffSetIndex = KeyPointIndexInKLine[1] - KeyPointIndexInKLine[0];
                // 设置终点
                if (KeyPointIndexInKLine[1] + xOffSetIndex >= ParentList.KLineList.Count)
                {
                    // Indexes past the end are pinned to the last bar, so the remaining points can
                    // bunch up at the right edge of the data.
                    KeyPointIndexInKLine[2] = ParentList.KLineList.Count - 1;
                }
                else
                {
                    KeyPointIndexInKLine[2] = Math.Max(0, KeyPointIndexInKLine[1] + xOffSetIndex);
                }
                if (KeyPointIndexInKLine[1] + 2 * xOffSetIndex >= ParentList.KLineList.Count)
                {
                    KeyPointIndexInKLine[3] = ParentList.KLineList.Count - 1;
                }
                else
                {
                    KeyPointIndexInKLine[3] = Math.Max(0, KeyPointIndexInKLine[1] + 2 * xOffSetIndex);
                }

                if (KeyPointIndexInKLine[1] + 3 * xOffSetIndex >= ParentList.KLineList.Count)
                {
                    KeyPointIndexInKLine[4] = ParentList.KLineList.Count - 1;
                }
                else
                {
                    KeyPointIndexInKLine[4] = Math.Max(0, KeyPointIndexInKLine[1] + 3 * xOffSetIndex);
                }
                
                // X positions are scaled by pixels per bar from the first leg. If both points are
                // on the same bar, xOffSetIndex is 0 and the scale is taken as 0.
                KeyPoints[2].X = (int)(KeyPoints[1].X + (KeyPointIndexInKLine[2] - KeyPointIndexInKLine[1]) * (xOffSetIndex == 0 ? 0f : xOffSet * 1.0f / xOffSetIndex));
                // Points 2 and 4 return to the start height, and point 3 repeats the first low.
                // Example: a start at Y 100 and a first low at Y 160 give a yOffSet of 60, so
                // points 2, 3 and 4 sit at Y 100, 160 and 100.
                KeyPoints[2].Y = KeyPoints[0].Y;
                KeyPoints[3].X = (int)(KeyPoints[1].X + (KeyPointIndexInKLine[3] - KeyPointIndexInKLine[1]) * (xOffSetIndex == 0 ? 0f : xOffSet * 1.0f / xOffSetIndex));
                KeyPoints[3].Y = (int)(KeyPoints[0].Y + yOffSet);
                KeyPoints[4].X = (int)(KeyPoints[1].X + (KeyPointIndexInKLine[4] - KeyPointIndexInKLine[1]) * (xOffSetIndex == 0 ? 0f : xOffSet * 1.0f / xOffSetIndex));
                KeyPoints[4].Y = KeyPoints[0].Y;

                // This runs only after all five bar indexes and positions have been filled in.
                GetTimeValueByIndex();
            }
            // Later releases skip the projection, so points the user has edited keep their
            // positions. The path is still re-recorded on each release.
            FlagFirstPaint = false;
            RecordPath();
        }

        /// <summary>
        /// 记录下绘图路径
        /// </summary>
        public override void RecordPath()
        {
            // Resetting first keeps repeated calls from stacking old segments onto the path.
            GPath.Reset();
            GPath.AddLine(KeyPoints[0], KeyPoints[1]);
            GPath.AddLine(KeyPoints[1], KeyPoints[2]);
            GPath.AddLine(KeyPoints[2], KeyPoints[3]);
            GPath.AddLine(KeyPoints[3], KeyPoints[4]);
            // The base record runs after GPath holds the current four legs.
            base.RecordPath();
        }
    }
}

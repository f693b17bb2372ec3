/*
 * Draws a time-span ruler on a K-line chart between two anchored bars. A horizontal line at the
 * second point's height joins the two x positions, and each end drops a vertical line to that
 * bar's close price. The midpoint carries the bar count between the two anchors followed by "(T)".
 * Mouse drags move the whole ruler or a single key point, and MouseUp rebuilds GPath so that the
 * stored path matches what DrawPath painted.
 */
using LorreNor;
using DalsaVexDataCore;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SolveZa.KLineDrawTools
{
    /// <summary>
    /// 创建时间段尺对象类型
    /// </summary>
    public class DrawTimeRuler : DrawObject
    {
        public DrawTimeRuler()
            : base()
        {
            // The ruler is defined by exactly two key points, each paired with the index of its
            // bar in KLineList.
            KeyPointsCount = 2;
            KeyPoints = new Point[KeyPointsCount];
            KeyPointIndexInKLine = new int[KeyPointsCount];
            MouseCursor = System.Windows.Forms.Cursors.Cross;
        }

        /// <summary>
        /// 创建时间段尺，由触发创建的两点确定时间上下x坐标
        /// </summary>
        /// <param name="x1">开始坐标X</param>
        /// <param name="y1">开始坐标Y</param>
        /// <param name="x2">结束坐标X</param>
        /// <param name="y2">结束坐标Y</param>
        /// <param name="pointIndex">坐标索引</param>
        public DrawTimeRuler(int x1, int y1, int x2, int y2, int pointIndex)
            : this()
        {
            StartPoint = new Point(x1, y1);
            this.KeyPoints[0] = StartPoint;
            this.KeyPoints[1] = new Point(x2, y2);
            this.KeyPointIndexInKLine[0] = pointIndex;
            // Both anchors start on the same bar, so a newly created ruler shows "0(T)" until a
            // point is moved.
            this.KeyPointIndexInKLine[1] = pointIndex;
        }

        /// <summary>
        /// 画对象本身
        /// </summary>
        /// <param name="graphics">GDI+绘图对象</param>
        public override void DrawPath(Graphics graphics)
        {
            // The horizontal span uses the second point's y for both ends, so moving the first
            // point vertically does not tilt it.
            graphics.DrawLine(QuoteDrawService.PenVolume, this.KeyPoints[0].X, this.KeyPoints[1].Y, this.KeyPoints[1].X, this.KeyPoints[1].Y);
            //价格
            float price1 = this.ParentList.KLineList[KeyPointIndexInKLine[0]].Close;
            //价格对应的y坐标
            float y1 = GetPosiYByPrice(price1);
            //价格
            float price2 = this.ParentList.KLineList[KeyPointIndexInKLine[1]].Close;
            //价格对应的y坐标
            float y2 = GetPosiYByPrice(price2);
            // Each vertical runs from the span to the y of the anchored bar's close. Both bar
            // indices must lie within KLineList, or the lookups above fail.
            graphics.DrawLine(QuoteDrawService.PenVolume, this.KeyPoints[0].X, this.KeyPoints[1].Y, this.KeyPoints[0].X, y1);
            graphics.DrawLine(QuoteDrawService.PenVolume, this.KeyPoints[1].X, this.KeyPoints[1].Y, this.KeyPoints[1].X, y2);

            string periodShow;
            // The label counts bars, not pixels. Anchors at bars 10 and 25 give "15(T)" whichever
            // one comes first.
            periodShow = Math.Abs(this.KeyPointIndexInKLine[0] - this.KeyPointIndexInKLine[1]).ToString() + "(T)";
            int periodShowLength = TextRenderer.MeasureText(periodShow, QuoteFontManager.CurrentQuoteFont.FontArial9).Width + 5;
            int periodShowHeight = TextRenderer.MeasureText(periodShow, QuoteFontManager.CurrentQuoteFont.FontArial9).Height;
            float describeX = (KeyPoints[0].X + KeyPoints[1].X) / 2f;
            // The label box is centred on the span's midpoint and is 5 px wider than the text.
            RectangleF describeRectF = new RectangleF(describeX - periodShowLength / 2f, KeyPoints[1].Y - periodShowHeight / 2f, periodShowLength, periodShowHeight);  //数据标识区
            // The box is filled with the background colour first so that the span line does not
            // show through the text.
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, describeRectF);
            graphics.DrawString(periodShow, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendVolume, describeRectF, QuoteDrawService.StringFormat_VCenter_HCenter);
            if (DrawKeyPoint)
            {
                for (int i = 0; i < KeyPointsCount; i++)  //画KeyPoint
                {
                    // Each key point marker is a 7×7 square roughly centred on the point.
                    RectangleF keyPointRectF = new RectangleF(KeyPoints[i].X - 4, KeyPoints[i].Y - 4, 7, 7);
                    graphics.FillRectangle(QuoteDrawService.BrushColorSame, keyPointRectF);
                }
            }
        }

        /// <summary>
        /// 指标线对应的Mouse_Move鼠标移动处理事件
        /// </summary>
        /// <param name="p">当前鼠标所在位置点</param>
        /// <param name="pIndex">当前鼠标所在位置的K线在KLineList中的索引</param>
        public override void MouseMove(System.Windows.Forms.MouseEventArgs e, Point p, int pIndex)
        {
            // Dragging a selected ruler moves both points from LastPoint. Otherwise, if a key
            // point is selected, only that point moves.
            if (FlagSelected)
            {
                //移动线段
                MoveLine(LastPoint, LastPointIndexInKline, p, pIndex);
            }
            else if (FlagKeyPointSelect)
            {
                MoveSpecifiedPoint(p, pIndex, SelectedPointIndex);
            }
        }

        /// <summary>
        /// 指标线对应的Mouse_Up事件处理鼠标抬起事件对象
        /// </summary>
        /// <param name="p">当前鼠标所在位置点</param>
        /// <param name="pIndex">当前鼠标所在位置的K线在KLineList中的索引</param>
        public override void MouseUp(System.Windows.Forms.MouseEventArgs e, Point p, int pIndex)
        {
            // The path is re-recorded once the drag ends, so hit-testing follows the ruler's final
            // position.
            RecordPath();
        }

        /// <summary>
        /// 对对象路径进行录制
        /// </summary>
        public override void RecordPath()
        {
            // The path is reset and the same three lines as DrawPath are added. The label and key
            // points are left out.
            GPath.Reset();
            GPath.AddLine(this.KeyPoints[0].X, this.KeyPoints[1].Y, this.KeyPoints[1].X, this.KeyPoints[1].Y);
            //价格
            float price1 = this.ParentList.KLineList[KeyPointIndexInKLine[0]].Close;
            //价格对应的y坐标
            float y1 = GetPosiYByPrice(price1);
            //价格
            float price2 = this.ParentList.KLineList[KeyPointIndexInKLine[1]].Close;
            //价格对应的y坐标
            float y2 = GetPosiYByPrice(price2);
            GPath.AddLine(this.KeyPoints[0].X, this.KeyPoints[1].Y, this.KeyPoints[0].X, y1);
            GPath.AddLine(this.KeyPoints[1].X, this.KeyPoints[1].Y, this.KeyPoints[1].X, y2);
            // The base call runs after the lines are added, so that it works on the completed
            // path.
            base.RecordPath();
        }
    }
}

/*
 * Draws a ruler from two key points: the segment between them, its mirror image across the second
 * point, and 38.2% and 61.8% marks on these and on two further mirrored lines. DrawPath renders
 * the figure with price labels and drag handles. RecordPath rebuilds GPath with the same geometry,
 * without text or handles. Both recompute every derived point from KeyPoints into the shared
 * PointF fields, so they can run in either order. Mouse moves drag either the whole figure or one
 * key point, and MouseUp re-records the path so it follows the new positions.
 */
using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using LorreNor.QuoteEntity;
using SolveZa.Service;
namespace SolveZa.KLineDrawTools
{
    /// <summary>
    /// 扭曲尺
    /// </summary>
    public class TwistRuler : DrawObject
    {
        /// <summary>
        /// Mirror of KeyPoints[0] across the vertical through KeyPoints[1], at KeyPoints[0]'s
        /// height; the lines from both key points to it form a symmetric V or inverted V.
        /// </summary>
        private PointF pThird = PointF.Empty;
        /// <summary>
        /// p10 and p20 sit 38.2% and 61.8% of the way from KeyPoints[1] to pThird; p1end and p2end
        /// mirror KeyPoints[1] across them; p11, p12, p21 and p22 are the 38.2% and 61.8% points on
        /// those second-level lines. All are scratch values overwritten on each DrawPath and
        /// RecordPath call.
        /// </summary>
        private PointF p10 = PointF.Empty;
        private PointF p20 = PointF.Empty;
        private PointF p1end = PointF.Empty;
        private PointF p2end = PointF.Empty;
        private PointF p11 = PointF.Empty;
        private PointF p12 = PointF.Empty;
        private PointF p21 = PointF.Empty;
        private PointF p22 = PointF.Empty;
        /// <summary>
        /// 构造函数
        /// </summary>
        public TwistRuler()
        {
            KeyPointsCount = 2; //关键点有2个
            // Both arrays are sized from KeyPointsCount, which the drag-handle loop in DrawPath
            // also iterates.
            KeyPoints = new Point[KeyPointsCount];
            KeyPointIndexInKLine = new int[KeyPointsCount];
            this.MouseCursor = Cursors.Cross;
        }
        /// <summary>
        /// 带参构造函数
        /// </summary>
        public TwistRuler(int x1, int y1, int x2, int y2, int pointIndex)
            : this()
        {
            this.StartPoint = new Point(x1, y1);
            this.KeyPoints[0] = this.StartPoint;
            this.KeyPoints[1] = new Point(x2, y2);
            // Both key points are given the same bar index, pointIndex, here.
            this.KeyPointIndexInKLine[0] = pointIndex;
            this.KeyPointIndexInKLine[1] = pointIndex;
        }
        /// <summary>
        /// 绘制自己
        /// </summary>
        public override void DrawPath(Graphics graphics)
        {
            graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[0], KeyPoints[1]);
            // Example: KeyPoints (100,200) and (150,100) give pThird (200,200), p10 ≈
            // (169.1,138.2) and p20 ≈ (180.9,161.8).
            pThird.X = KeyPoints[1].X - KeyPoints[0].X + KeyPoints[1].X;
            pThird.Y = KeyPoints[0].Y;
            graphics.DrawLine(QuoteDrawService.PenVolume, pThird, KeyPoints[1]);
            p10.X = KeyPoints[1].X + 0.382f * (pThird.X - KeyPoints[1].X);
            p10.Y = KeyPoints[1].Y + 0.382f * (pThird.Y - KeyPoints[1].Y);
            // The label price is read back from the mark's Y pixel through GetPriceByPosiY, so it
            // follows the chart's current vertical mapping.
            float p1Price = (float)GetPriceByPosiY(p10.Y);
            p20.X = KeyPoints[1].X + 0.618f * (pThird.X - KeyPoints[1].X);
            p20.Y = KeyPoints[1].Y + 0.618f * (pThird.Y - KeyPoints[1].Y);
            float p2Price = (float)GetPriceByPosiY(p20.Y);
            // Each mark is a 30-pixel horizontal tick centred on its point; its label starts at
            // the tick's right end, 5 pixels higher.
            graphics.DrawLine(QuoteDrawService.PenVolume, p10.X - 15, p10.Y, p10.X + 15, p10.Y);
            graphics.DrawLine(QuoteDrawService.PenVolume, p20.X - 15, p20.Y, p20.X + 15, p20.Y);
            graphics.DrawString("38.2%(" + p1Price.ToString(ParentList.ParentContainer.PriceFormat) + ")",
                QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendVolume, p10.X + 15, p10.Y - 5);
            graphics.DrawString("61.8%(" + p2Price.ToString(ParentList.ParentContainer.PriceFormat) + ")",
                QuoteFontManager.CurrentQuoteFont.FontArial9, 
                QuoteDrawService.BrushColorKlineTrendVolume, p20.X + 15, p20.Y - 5);




            // p1end mirrors KeyPoints[1] across p10's X and lies back on KeyPoints[1]'s row; in
            // the example p1end ≈ (188.2,100), p2end ≈ (211.8,100) and p11 ≈ (176.4,123.6).
            p1end.X = p10.X - KeyPoints[1].X + p10.X;
            p1end.Y = KeyPoints[1].Y;
            p2end.X = p20.X - KeyPoints[1].X + p20.X;
            p2end.Y = KeyPoints[1].Y;
            graphics.DrawLine(QuoteDrawService.PenVolume, p10, p1end);
            graphics.DrawLine(QuoteDrawService.PenVolume, p20, p2end);


            p11.X = p10.X + 0.382f * (p1end.X - p10.X);
            p11.Y = p10.Y + 0.382f * (p1end.Y - p10.Y);
            p12.X = p10.X + 0.618f * (p1end.X - p10.X);
            p12.Y = p10.Y + 0.618f * (p1end.Y - p10.Y);
            graphics.DrawLine(QuoteDrawService.PenVolume, p11.X - 15, p11.Y, p11.X + 15, p11.Y);
            graphics.DrawLine(QuoteDrawService.PenVolume, p12.X - 15, p12.Y, p12.X + 15, p12.Y);

            p21.X = p20.X + 0.382f * (p2end.X - p20.X);
            p21.Y = p20.Y + 0.382f * (p2end.Y - p20.Y);
            p22.X = p20.X + 0.618f * (p2end.X - p20.X);
            p22.Y = p20.Y + 0.618f * (p2end.Y - p20.Y);
            graphics.DrawLine(QuoteDrawService.PenVolume, p21.X - 15, p21.Y, p21.X + 15, p21.Y);
            graphics.DrawLine(QuoteDrawService.PenVolume, p22.X - 15, p22.Y, p22.X + 15, p22.Y);
            //拽矩形
            if (DrawKeyPoint)
            {
                RectangleF rect;

                // Draws a 7x7 drag handle, roughly centred, on each key point when DrawKeyPoint is
                // set.
                for (int i = 0; i < KeyPointsCount; i++)
                {
                    rect = new RectangleF(KeyPoints[i].X - 4, KeyPoints[i].Y - 4, 7, 7);
                    graphics.FillRectangle(QuoteDrawService.BrushColorSame, rect);
                }
            }
        }
        /// <summary>
        /// 鼠标移动
        /// </summary>
        public override void MouseMove(MouseEventArgs e, Point p, int pIndex)
        {
            // A whole-figure move takes precedence over a single-point move: MoveLine shifts from
            // LastPoint and its bar index, while MoveSpecifiedPoint relocates only the point at
            // SelectedPointIndex.
            if (this.FlagSelected)
            {
                this.MoveLine(this.LastPoint, LastPointIndexInKline, p, pIndex);
            }
            else if (this.FlagKeyPointSelect)
            {
                this.MoveSpecifiedPoint(p, pIndex, this.SelectedPointIndex);
            }
        }

        /// <summary>
        /// 鼠标弹起
        /// </summary>
        public override void MouseUp(MouseEventArgs e, Point p, int pIndex)
        {
            // Rebuilds GPath once the drag ends so the stored path matches the moved key points.
            this.RecordPath();
        }
        /// <summary>
        /// 记录路径
        /// </summary>
        public override void RecordPath()
        {
            // Reset comes first, since AddLine appends and would otherwise add the figure again
            // onto the previous segments.
            this.GPath.Reset();
            // Same construction as DrawPath; any change to the geometry must be made in both
            // methods to keep the drawn figure and the path aligned.
            this.GPath.AddLine(KeyPoints[0], KeyPoints[1]);
            pThird.X = KeyPoints[1].X - KeyPoints[0].X + KeyPoints[1].X;
            pThird.Y = KeyPoints[0].Y;
            this.GPath.AddLine(pThird, KeyPoints[1]);
            p10.X = KeyPoints[1].X + 0.382f * (pThird.X - KeyPoints[1].X);
            p10.Y = KeyPoints[1].Y + 0.382f * (pThird.Y - KeyPoints[1].Y);
            double p1Price = GetPriceByPosiY(p10.Y);
            p20.X = KeyPoints[1].X + 0.618f * (pThird.X - KeyPoints[1].X);
            p20.Y = KeyPoints[1].Y + 0.618f * (pThird.Y - KeyPoints[1].Y);
            double p2Price = GetPriceByPosiY(p20.Y);
            this.GPath.AddLine(p10.X - 15, p10.Y, p10.X + 15, p10.Y);
            this.GPath.AddLine(p20.X - 15, p20.Y, p20.X + 15, p20.Y);

            p1end.X = p10.X - KeyPoints[1].X + p10.X;
            p1end.Y = KeyPoints[1].Y;
            p2end.X = p20.X - KeyPoints[1].X + p20.X;
            p2end.Y = KeyPoints[1].Y;
            this.GPath.AddLine(p10, p1end);
            this.GPath.AddLine(p20, p2end);


            p11.X = p10.X + 0.382f * (p1end.X - p10.X);
            p11.Y = p10.Y + 0.382f * (p1end.Y - p10.Y);
            p12.X = p10.X + 0.618f * (p1end.X - p10.X);
            p12.Y = p10.Y + 0.618f * (p1end.Y - p10.Y);
            this.GPath.AddLine(p11.X - 15, p11.Y, p11.X + 15, p11.Y);
            this.GPath.AddLine(p12.X - 15, p12.Y, p12.X + 15, p12.Y);

            p21.X = p20.X + 0.382f * (p2end.X - p20.X);
            p21.Y = p20.Y + 0.382f * (p2end.Y - p20.Y);
            p22.X = p20.X + 0.618f * (p2end.X - p20.X);
            p22.Y = p20.Y + 0.618f * (p2end.Y - p20.Y);
            this.GPath.AddLine(p21.X - 15, p21.Y, p21.X + 15, p21.Y);
            this.GPath.AddLine(p22.X - 15, p22.Y, p22.X + 15, p22.Y);
            
            // The base class runs last, after GPath holds the full figure.
            base.RecordPath();
        }


    }
}

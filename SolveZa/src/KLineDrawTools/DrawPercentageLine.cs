/*
 * Percentage retracement tool that draws one horizontal line between the heights of two key points
 * for each fraction in _arrPercentageValue. Each line is labelled with its percent and the price
 * at that height, and the same lines are recorded as the hit-test path on MouseUp.
 */
using System.Drawing;
using System.Windows.Forms;
using LorreNor;

namespace SolveZa.KLineDrawTools
{
    public class DrawPercentageLine : DrawObject
    {
        /// <summary>
        /// Fractions of the vertical span, from KeyPoints[0] (0) to KeyPoints[1] (1).
        /// </summary>
        private float[] _arrPercentageValue = new float[] { 0f, 0.125f, 0.25f, 0.33f, 0.375f, 0.5f, 0.625f, 0.667f, 0.75f, 0.875f, 1f };

        public DrawPercentageLine()
        {
            KeyPointsCount = 2;
            KeyPoints = new Point[KeyPointsCount];
            KeyPointIndexInKLine = new int[KeyPointsCount];
            MouseCursor = Cursors.Cross;
        }

        public DrawPercentageLine(int x1, int y1, int x2, int y2,int pointIndex):this()
        {
            StartPoint = new Point(x1, y1);
            KeyPoints[0] = StartPoint;
            KeyPoints[1] = new Point(x2, y2);
            KeyPointIndexInKLine[0] = pointIndex;
            KeyPointIndexInKLine[1] = pointIndex;
        }

        public override void DrawPath(Graphics graphics)
        {
            float flagHeight = KeyPoints[1].Y - KeyPoints[0].Y;

            for (int i = 0; i < _arrPercentageValue.Length; i++)
            {
                // Fraction 0 sits at KeyPoints[0].Y and fraction 1 at KeyPoints[1].Y. With Y
                // values 100 and 300, the 0.25 line is at 150 and reads 25.00% plus its price.
                float linePosiY = KeyPoints[0].Y + _arrPercentageValue[i]*flagHeight;
                graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[0].X, linePosiY, KeyPoints[1].X, linePosiY);
                double d = GetPriceByPosiY(linePosiY);
                // The label goes at the left end of the line, whichever key point that is, raised
                // by one text height so it sits above the line.
                if (KeyPoints[0].X <= KeyPoints[1].X)
                {
                    graphics.DrawString((_arrPercentageValue[i]*100).ToString("F2") + "%  " + d.ToString(ParentList.ParentContainer.PriceFormat),
                        QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendVolume, KeyPoints[0].X,
                        linePosiY - QuoteFontManager.CurrentQuoteFont.SzCharFont9.Height);
                }
                else
                {
                    graphics.DrawString((_arrPercentageValue[i] * 100).ToString("F2") + "%  " + d.ToString(ParentList.ParentContainer.PriceFormat),
                        QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendVolume, KeyPoints[1].X,
                        linePosiY - QuoteFontManager.CurrentQuoteFont.SzCharFont9.Height);
                }
            }
            if (DrawKeyPoint)
            {
                // The diagonal between the key points is drawn only together with the handles, and
                // it is not part of the recorded path.
                graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[0], KeyPoints[1]);
                for (int i = 0; i < KeyPointsCount; i++)
                {
                    RectangleF rcLi = new RectangleF(KeyPoints[i].X - 4, KeyPoints[i].Y - 4,
                        7f, 7f);
                    graphics.FillRectangle(QuoteDrawService.BrushColorSame, rcLi);
                }
            }
        }

        public override void MouseMove(MouseEventArgs e, Point p, int pIndex)
        {
            if (FlagSelected)
            {
                MoveLine(LastPoint, LastPointIndexInKline, p, pIndex);
                return;
            }

            // Whole-line dragging takes priority over moving a single handle.
            if (FlagKeyPointSelect)
            {
                MoveSpecifiedPoint(p, pIndex, SelectedPointIndex);
            }
        }

        public override void MouseUp(MouseEventArgs e, Point p, int pIndex)
        {
            RecordPath();
        }

        /// <summary>
        /// Rebuilds the path from the key points with the same y formula as DrawPath, so it does
        /// not depend on a prior paint.
        /// </summary>
        public override void RecordPath()
        {
            GPath.Reset();
            float linePosiY;
            float flagHeight = KeyPoints[1].Y - KeyPoints[0].Y;

            for (int i = 0; i < _arrPercentageValue.Length; i++)
            {
                linePosiY = KeyPoints[0].Y + _arrPercentageValue[i] * flagHeight;
                GPath.AddLine(KeyPoints[0].X, linePosiY, KeyPoints[1].X, linePosiY);
            }
            base.RecordPath();
        }
    }
}

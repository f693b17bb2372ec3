/*
 * Draws a set of horizontal ratio lines between two key points on a K-line chart, each labelled
 * with its percentage and the price at that height. Each line starts at the first point's X and
 * runs to the right edge of the parent list's client area. DrawPath and RecordPath compute the
 * same line positions from the same ratio table: DrawPath paints them, and RecordPath rebuilds
 * GPath from them. MouseUp calls RecordPath, so the path follows the latest key point positions
 * after each drag.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using LorreNor;

namespace SolveZa
{
    namespace KLineDrawTools
    {
        public class DrawGoldenSection : DrawObject
        {
            /// <summary>
            /// Ratios are measured from the first key point toward the second; values above 1 put
            /// lines beyond the second point. Example: first Y 100 and second Y 200 put the 0.618
            /// line at Y 161.8.
            /// </summary>
            private float[] _arrGoldenSectionValue = new float[] { 0.000f, 0.236f, 0.382f, 0.500f, 0.618f, 0.809f, 1.000f, 1.382f, 1.618f, 2.000f, 2.382f, 2.618f };

            public DrawGoldenSection()
            {
                KeyPointsCount = 2;
                KeyPoints = new Point[KeyPointsCount];
                KeyPointIndexInKLine = new int[KeyPointsCount];
                MouseCursor = Cursors.Cross;
            }

            /// <summary>
            /// Both key points get the same K-line index because the tool starts as a single click
            /// position; later moves update them separately.
            /// </summary>
            public DrawGoldenSection(int x1, int y1, int x2, int y2, int pointIndex)
                :this()
            {
                StartPoint = new Point(x1, y1);
                KeyPoints[0] = StartPoint;
                KeyPoints[1] = new Point(x2, y2);
                KeyPointIndexInKLine[0] = pointIndex;
                KeyPointIndexInKLine[1] = pointIndex;
            }

            public override void DrawPath(Graphics graphics)
            {
                // A negative difference (second point above the first) mirrors every line upward
                // with the same ratios.
                float yRes = KeyPoints[1].Y - KeyPoints[0].Y;
                for (int i = 0; i < _arrGoldenSectionValue.Length; i++)
                {
                    float vTrendLineRes = KeyPoints[0].Y + _arrGoldenSectionValue[i] * yRes;
                    graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[0].X, vTrendLineRes, ParentList.ClientRectangle.X + ParentList.ClientRectangle.Width, vTrendLineRes);

                    // The 0% line sits on the first key point and gets no label.
                    if (i == 0)
                    {
                        continue;
                    }
                    else
                    {
                        double price = GetPriceByPosiY(vTrendLineRes);
                        // The label sits one font height above its line, e.g. "61.80%  " followed
                        // by the price that GetPriceByPosiY returns for that Y.
                        graphics.DrawString((_arrGoldenSectionValue[i] * 100f).ToString("F2") + "%  " + price.ToString(ParentList.ParentContainer.PriceFormat), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendVolume, KeyPoints[0].X, vTrendLineRes - QuoteFontManager.CurrentQuoteFont.SzCharFont9.Height);
                    }
                }// end for

                // Handles are 7x7 squares offset 4 pixels up and left, and the diagonal shows
                // which two points define the ratios.
                if (DrawKeyPoint == true)
                {
                    graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[0], KeyPoints[1]);
                    for (int i = 0; i < KeyPointsCount; i++)
                    {
                        var rect = new RectangleF(KeyPoints[i].X - 4, KeyPoints[i].Y - 4, 7, 7);
                        graphics.FillRectangle(QuoteDrawService.BrushColorSame, rect);
                    }
                }
            }// end function

            /// <summary>
            /// A whole-object drag takes precedence over dragging a single key point.
            /// </summary>
            public override void MouseMove(MouseEventArgs e, Point p, int pIndex)
            {
                if (FlagSelected)
                {
                    MoveLine(LastPoint, LastPointIndexInKline, p, pIndex);
                    return;
                }
                if (FlagKeyPointSelect)
                {
                    MoveSpecifiedPoint(p, pIndex, SelectedPointIndex);
                    return;
                }
                return;
            }// end function

            public override void MouseUp(MouseEventArgs e, Point p, int pIndex)
            {
                RecordPath();
            }// end function

            public override void RecordPath()
            {
                // Reset clears the previous lines so they do not pile up on each recalculation.
                GPath.Reset();
                float yRes = KeyPoints[1].Y - KeyPoints[0].Y;
                for (int i = 0; i < _arrGoldenSectionValue.Length; i++)
                {
                    float vTrendLineRes = KeyPoints[0].Y + _arrGoldenSectionValue[i] * yRes;
                    // Only the horizontal lines go into the path; the diagonal between the key
                    // points is not added.
                    GPath.AddLine(KeyPoints[0].X, vTrendLineRes, ParentList.ClientRectangle.X + ParentList.ClientRectangle.Width, vTrendLineRes);
                }
                base.RecordPath();
                return;
            }// end function
        }// end of class DrawGoldenSection
    }// end of namespace KLineDrawTools
}// end of namespace SolveZa

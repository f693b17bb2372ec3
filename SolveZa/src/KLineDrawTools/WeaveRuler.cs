/*
 * Draws a three-point projection ruler on a K-line chart. KeyPoints[0] and KeyPoints[1] mark a
 * price swing, and KeyPoints[2] marks a base price from which the swing is projected at 38.2%,
 * 61.8%, 100%, 161.8% and 261.8%. The first mouse-up copies KeyPoints[1] into KeyPoints[2] and
 * enters third-point mode; MouseMove then drags KeyPoints[2] until the next mouse-up records the
 * path. DrawPath paints the lines and labelled levels, and RecordPath adds the same geometry to
 * GPath; both convert between price and screen Y with GetPriceByPosiY and GetPosiYByPrice.
 */
using System.Drawing;
using System.Windows.Forms;
using LorreNor;

namespace SolveZa.KLineDrawTools
{
    /// <summary>
    /// 画线工具类
    /// </summary>
    public class WeaveRuler : DrawObject
    {
        #region 构造方法

        /// <summary>
        /// 构造方法
        /// </summary>
        public WeaveRuler()
        {
            // Three key points: swing start, swing end and projection base.
            this.KeyPointsCount = 3;
            this.KeyPoints = new Point[this.KeyPointsCount];
            this.KeyPointIndexInKLine = new int[this.KeyPointsCount];

            this.MouseCursor = System.Windows.Forms.Cursors.Cross;
            // FlagThirdPoint is true while KeyPoints[2] follows the mouse; FlagThirdPointIntialed
            // turns true at the first mouse-up and stays set.
            this.FlagThirdPoint = false;
            this.FlagThirdPointIntialed = false;
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        public WeaveRuler(int x1, int y1, int x2, int y2, int pointIndex)
            : this()
        {
            this.StartPoint = new Point(x1, y1);
            this.KeyPoints[0] = this.StartPoint;
            this.KeyPoints[1] = new Point(x2, y2);
            // KeyPoints[2] stays empty until the first mouse-up copies KeyPoints[1] into it.
            this.KeyPoints[2] = Point.Empty;

            this.KeyPointIndexInKLine[0] = pointIndex;
            this.KeyPointIndexInKLine[1] = pointIndex;
        }
        #endregion
        public override void DrawPath(Graphics graphics)
        {
            graphics.DrawLine(QuoteDrawService.PenVolume, this.KeyPoints[0], this.KeyPoints[1]);

            // Before the third point exists only the swing line is drawn.
            if (this.FlagThirdPointIntialed)
            {
                graphics.DrawLine(QuoteDrawService.PenVolume, this.KeyPoints[1], this.KeyPoints[2]);

                double v1 = GetPriceByPosiY(this.KeyPoints[0].Y);
                double v2 = GetPriceByPosiY(this.KeyPoints[1].Y);
                double v3 = GetPriceByPosiY(this.KeyPoints[2].Y);

                // Each level price is v3 + ratio * (v2 - v1). Example v1=10, v2=12, v3=11: temp=2,
                // so 38.2%=11.764, 61.8%=12.236, 100%=13, 161.8%=14.236, 261.8%=16.236.
                double temp = v2 - v1;
                float f382 = (float)(v3 + 0.382 * temp);
                float ty1 = this.GetPosiYByPrice(f382);
                float f618 = (float)(v3 + 0.618 * temp);
                float ty618 = this.GetPosiYByPrice(f618);

                float f1 = (float)(v3 + 1.0 * temp);
                float ty1f = this.GetPosiYByPrice(f1);

                float f1618 = (float)(v3 + 1.618f * temp);
                float ty1618 = this.GetPosiYByPrice(f1618);

                float f2618 = (float)(v3 + 2.618f * temp);
                float ty2618 = this.GetPosiYByPrice(f2618);

                // Vertical guide 15 pixels right of the base point, running from the base Y to the
                // 261.8% level.
                graphics.DrawLine(QuoteDrawService.PenVolume, this.KeyPoints[2].X + 15, this.KeyPoints[2].Y, this.KeyPoints[2].X + 15, ty2618);
                // Each level is a 30-pixel tick from the base X, with a label starting at its
                // right end and raised 5 pixels.
                graphics.DrawLine(QuoteDrawService.PenVolume, this.KeyPoints[2].X, ty2618, this.KeyPoints[2].X + 30, ty2618);
                graphics.DrawString("261.8%(" + f2618.ToString(this.ParentList.ParentContainer.PriceFormat) + ")", QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendVolume, this.KeyPoints[2].X + 30, ty2618 - 5);

                graphics.DrawLine(QuoteDrawService.PenVolume, this.KeyPoints[2].X, ty1618, this.KeyPoints[2].X + 30, ty1618);
                graphics.DrawString("161.8%(" + f1618.ToString(this.ParentList.ParentContainer.PriceFormat) + ")", QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendVolume, this.KeyPoints[2].X + 30, ty1618 - 5);

                graphics.DrawLine(QuoteDrawService.PenVolume, this.KeyPoints[2].X, ty1f, this.KeyPoints[2].X + 30, ty1f);
                graphics.DrawString("100.0%(" + f1.ToString(this.ParentList.ParentContainer.PriceFormat) + ")", QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendVolume, this.KeyPoints[2].X + 30, ty1f - 5);

                graphics.DrawLine(QuoteDrawService.PenVolume, this.KeyPoints[2].X, ty618, this.KeyPoints[2].X + 30, ty618);
                graphics.DrawString("61.8%(" + f618.ToString(this.ParentList.ParentContainer.PriceFormat) + ")", QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendVolume, this.KeyPoints[2].X + 30, ty618 - 5);

                graphics.DrawLine(QuoteDrawService.PenVolume, this.KeyPoints[2].X, ty1, this.KeyPoints[2].X + 30, ty1);
                graphics.DrawString("38.2%(" + f382.ToString(this.ParentList.ParentContainer.PriceFormat) + ")", QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendVolume, this.KeyPoints[2].X + 30, ty1 - 5);

                graphics.DrawLine(QuoteDrawService.PenVolume, this.KeyPoints[2].X, this.KeyPoints[2].Y, this.KeyPoints[2].X + 30, this.KeyPoints[2].Y);
                // The base level is labelled with v3 itself.
                graphics.DrawString("00.0%(" + v3.ToString(this.ParentList.ParentContainer.PriceFormat) + ")", QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendVolume, this.KeyPoints[2].X + 30, this.KeyPoints[2].Y - 5);
            }

            // Handles are 7x7 squares roughly centered on each key point and appear only after the
            // third point exists.
            if (this.DrawKeyPoint == true)
            {
                for (int i = 0; i < this.KeyPointsCount; i++)
                {
                    if (this.FlagThirdPointIntialed)
                    {
                        RectangleF tempRect = new RectangleF(this.KeyPoints[i].X - 4, this.KeyPoints[i].Y - 4, 7, 7);
                        graphics.FillRectangle(QuoteDrawService.BrushColorSame, tempRect);
                    }
                }
            }
        }

        /// <summary>
        /// 鼠标移动后记录路径
        /// </summary>
        /// <param name="e">鼠标参数</param>
        /// <param name="p">鼠标点</param>
        /// <param name="pIndex">对应的k线索引</param>
        public override void MouseMove(MouseEventArgs e, Point p, int pIndex)
        {
            // While the third point is being placed, dragging the line or a selected point is
            // ignored and every move goes to KeyPoints[2].
            if (this.FlagSelected == true && !this.FlagThirdPoint)
            {
                MoveLine(this.LastPoint, this.LastPointIndexInKline, p, pIndex);
            }
            else if (this.FlagKeyPointSelect == true && !this.FlagThirdPoint)
            {
                MoveSpecifiedPoint(p, pIndex, this.SelectedPointIndex);
            }
            else if (this.FlagThirdPoint)
            {
                MoveSpecifiedPoint(p, pIndex, 2);
            }
        }

        /// <summary>
        /// 鼠标抬起
        /// </summary>
        /// <param name="e">鼠标参数</param>
        /// <param name="p">鼠标点</param>
        /// <param name="pIndex">对应的k线索引</param>
        public override void MouseUp(MouseEventArgs e, Point p, int pIndex)
        {
            // The first mouse-up starts third-point mode without recording a path. The second ends
            // it and records. Every later mouse-up records again after an edit.
            if (!this.FlagThirdPointIntialed)
            {
                this.FlagThirdPoint = true;
                this.KeyPoints[2] = this.KeyPoints[1];
                this.FlagThirdPointIntialed = true;
            }
            else if (this.FlagThirdPoint)
            {
                this.FlagThirdPoint = false;
                this.RecordPath();
            }
            else
            {
                this.RecordPath();
            }
        }

        /// <summary>
        /// 记录路径
        /// </summary>
        public override void RecordPath()
        {
            // Rebuilds the path from scratch with the same lines and level ticks DrawPath draws,
            // without the labels.
            this.GPath.Reset();
            this.GPath.AddLine(this.KeyPoints[0], this.KeyPoints[1]);
            this.GPath.AddLine(this.KeyPoints[1], this.KeyPoints[2]);

            double v1 = GetPriceByPosiY(this.KeyPoints[0].Y);
            double v2 = GetPriceByPosiY(this.KeyPoints[1].Y);
            double v3 = GetPriceByPosiY(this.KeyPoints[2].Y);

            double temp = v2 - v1;
            // Same level formula as DrawPath, so the recorded ticks match the drawn ones.
            float f382 = (float)(v3 + 0.382 * temp);
            float ty1 = this.GetPosiYByPrice(f382);
            float f618 = (float)(v3 + 0.618 * temp);
            float ty618 = this.GetPosiYByPrice(f618);

            float f1 = (float)(v3 + 1.0 * temp);
            float ty1f = this.GetPosiYByPrice(f1);

            float f1618 = (float)(v3 + 1.618f * temp);
            float ty1618 = this.GetPosiYByPrice(f1618);

            float f2618 = (float)(v3 + 2.618f * temp);
            float ty2618 = this.GetPosiYByPrice(f2618);

            this.GPath.AddLine(this.KeyPoints[2].X + 15, this.KeyPoints[2].Y, this.KeyPoints[2].X + 15, ty2618);
            this.GPath.AddLine(this.KeyPoints[2].X, ty2618, this.KeyPoints[2].X + 30, ty2618);

            this.GPath.AddLine(this.KeyPoints[2].X, ty1618, this.KeyPoints[2].X + 30, ty1618);

            this.GPath.AddLine(this.KeyPoints[2].X, ty1f, this.KeyPoints[2].X + 30, ty1f);

            this.GPath.AddLine(this.KeyPoints[2].X, ty618, this.KeyPoints[2].X + 30, ty618);

            this.GPath.AddLine(this.KeyPoints[2].X, ty1, this.KeyPoints[2].X + 30, ty1);

            this.GPath.AddLine(this.KeyPoints[2].X, this.KeyPoints[2].Y, this.KeyPoints[2].X + 30, this.KeyPoints[2].Y);
            // The base step runs after the ruler's own geometry is added.
            base.RecordPath();
        }
    }
}

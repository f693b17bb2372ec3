/*
 * Draws one indicator series from DrawData.QuoteDataList as a polyline over the visible bars. The
 * pen style is chosen by PType, and the value axis can be normal, percentage or logarithmic.
 * DrawQuote clears the shared path and recomputes the highlight interval. DrawLine then plots each
 * finite, in-range value, joins it to the previous plotted point and adds the same segment to
 * DrawData.QuoteDataStruPath. That path is then widened into DrawData.QuoteDataStruRegion, which
 * is set to null when no point was plotted.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using LorreNor;
using DalsaVexInd;
using SolveZa.Service;

namespace SolveZa.KLineComponent
{
    /// <summary>
    /// 通达信K线趋势线
    /// </summary>
    public class DrawTrendLine : DrawBase
    {
        #region 方法

        /// <summary>
        /// 构造函数
        /// </summary>
        public DrawTrendLine()
        {
        }

        /// <summary>
        /// 绘制指标
        /// </summary>
        /// <param name="graphics"></param>
        public override void DrawQuote(Graphics graphics)
        {
            // Must run before DrawLine, which appends each segment to this path and builds the
            // hit-test region from it.
            DrawData.QuoteDataStruPath.Reset();
            CalculateIndexDistince();
            DrawLine(graphics);
        }

        /// <summary>
        /// 绘制线段图
        /// </summary>
        /// <param name="graph">画笔</param>
        private void DrawLine(Graphics graph)
        {
            ParentContainer = (KLineContainer)(ParentControl.ParentControl);
            if (ParentContainer.CurrentIndex < 0) return;
            int a = KLineBase.AdjustBarWidth(ParentContainer.BarWidth);
            // Stays null for any other PicType: points and markers are still computed, but no
            // segments are drawn or recorded in the path.
            Pen mPen = null;
            if (PType == PicType.Line)
            {
                mPen = new Pen(DrawData.QuoteColor, 1);
            }
            else if (PType == PicType.DottedLine)
            {
                mPen = new Pen(DrawData.QuoteColor, 1) { DashStyle = DashStyle.Dot };
            }
            else if (PType == PicType.IntensiveDottedLine)
            {
                mPen = new Pen(DrawData.QuoteColor, 2);
            }

            double mCoordinate = 0;
            if (ParentControl.CorType == CoordType.Normal ||
                ParentControl.CorType == CoordType.Percentage)
            {
                // Linear and percentage axes share the same pixels-per-unit scale over the
                // drawable height.
                mCoordinate = (ParentControl.DataArea.Height - ParentControl.SufDivideRightHeight) /
                              (ParentControl.AllMaxQuota - ParentControl.AllMinQuota);
            }
            if (ParentControl.CorType == CoordType.Logarithmic)
            {
                // Pixels per decade of the ratio AllMaxQuota / AllMinQuota, so both bounds must be
                // positive for a finite scale.
                mCoordinate = Convert.ToSingle((ParentControl.DataArea.Height - ParentControl.SufDivideRightHeight) /
                                              Math.Log10(ParentControl.AllMaxQuota / ParentControl.AllMinQuota));
            }
            // x holds the screen y of the baseline, where AllMinQuota maps.
            float x = ParentControl.DataArea.Y + ParentControl.DataArea.Height -
                                ParentControl.SufDivideRightHeight;
            PointF tempPointF = PointF.Empty;
            PointF previousPointF = PointF.Empty;
            for (int j = ParentContainer.CurrentIndex; j < ParentContainer.CurrentIndex + ParentContainer.CurrentNumber; j++)
            {
                // Bars past the end of the series are skipped, and so is every bar while the scale
                // is infinite.
                if (DrawData.QuoteDataList.Count > j && !Double.IsInfinity(mCoordinate))
                {
                    float data = DrawData.QuoteDataList[j];
                    // A bar without value (NaN or infinite) draws no point: an infinite MAVOL, cast to long and
                    // scaled for a cycle over 60 minutes, would come out 0, the VOL pane's floor.
                    if (!Single.IsNaN(data) && !Single.IsInfinity(data))
                    {
                        if (DrawData.QuoteName == "MAVOL1" || DrawData.QuoteName == "MAVOL2")
                        {
                            // The volume is cast to long before it is converted with the
                            // container's market and cycle, so any fraction is dropped.
                            data = DrawTools.ConvertVolForKlineHand(
                                (long)DrawData.QuoteDataList[j], ParentContainer.Market, ParentContainer.KLineCycle);
                        }
                        // The range check uses the converted value for the MAVOL series.
                        if (!(ParentControl.AllMinQuota > data) && !(data > ParentControl.AllMaxQuota))
                        {
                            bool selected =
                                SelectedIndexDistince != 0 && (j - ParentContainer.CurrentIndex + 1) % SelectedIndexDistince == 0;
                            // Same x placement as the other drawers, so this line lines up with
                            // the bars at each index.
                            int tempx = Convert.ToInt32(Math.Floor(ParentControl.DataArea.X +
                                                    (j - ParentContainer.CurrentIndex) * ParentContainer.BarWidth * 1.5f +
                                                    ParentContainer.BarWidth * 1.25f + 0.5 * a));
                            float tempy = 0;
                            if (ParentControl.CorType == CoordType.Normal ||
                                ParentControl.CorType == CoordType.Percentage)
                            {
                                tempy = Convert.ToSingle(x - (data - ParentControl.AllMinQuota) * mCoordinate);
                            }
                            else if (ParentControl.CorType == CoordType.Logarithmic)
                            {
                                // Example: range 10 to 1000 over 200 pixels gives 100 pixels per
                                // decade, so the value 100 sits log10(10) × 100 = 100 pixels above
                                // the baseline.
                                tempy = Convert.ToSingle(x - Math.Log10(data / ParentControl.AllMinQuota) * mCoordinate);
                            }
                            if (!Single.IsInfinity(tempy) && !Single.IsNaN(tempy))
                            {
                                tempPointF.X = tempx;
                                tempPointF.Y = tempy;

                                if (selected && DrawData.FlagQuoteDataSelected)//选中点用橘红色块表示
                                {
                                    graph.FillRectangle(QuoteDrawService.BrushColorSame, tempx - 4, tempy - 4, 7, 7);
                                }

                                // PointF.Empty serves as the marker for no previous point, so the
                                // first plotted bar only starts the line.
                                if (previousPointF != PointF.Empty && mPen != null)
                                {
                                    graph.DrawLine(mPen, previousPointF, tempPointF);
                                    //将指标曲线的各个连线保存在路径中
                                    DrawData.QuoteDataStruPath.AddLine(previousPointF, tempPointF);
                                }
                                // The previous point carries across skipped bars, so a gap is
                                // bridged by one straight segment.
                                previousPointF = tempPointF;
                            }
                        }
                    }
                }
            }

            if (previousPointF != PointF.Empty && tempPointF != PointF.Empty)
            {
                // Widening with a 3-pixel pen turns the thin polyline into a band that the region
                // can hit-test; the pen colour has no effect here.
                using (Pen pe = new Pen(Color.Yellow, 3))
                {
                    DrawData.QuoteDataStruPath.Widen(pe);
                    DrawData.QuoteDataStruRegion = new Region(DrawData.QuoteDataStruPath);
                }
            }
            else
            {
                // Clearing the region means no stale hit area is left when nothing was plotted.
                DrawData.QuoteDataStruRegion = null;
            }

            // The pen is created on each draw and released here.
            if (mPen != null)
                mPen.Dispose();
        }

        #endregion
    }
}

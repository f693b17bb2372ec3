/*
 * Fills the band between two edges over the visible bars. One edge follows the Price series, and
 * the other is shifted Width pixels toward the top of the pane and clamped to the drawable band.
 * DrawQuote clears the shared path and recomputes the highlight interval, then DrawLine collects
 * both point lists and closes each on the baseline. It then fills, in red and green, the parts
 * where the two polygons do not overlap. Values are scaled between the parent chart's AllMinQuota
 * and AllMaxQuota.
 */
using LorreNor;
using DalsaVexInd;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SolveZa.KLineComponent
{
    /// <summary>
    /// 带颜色的柱子
    /// </summary>
    public class DrawFloatRGN : DrawBase
    {
        #region 方法

        /// <summary>
        /// 构造函数
        /// </summary>
        public DrawFloatRGN()
        {
        }

        /// <summary>
        /// 绘制指标
        /// </summary>
        /// <param name="graphics"></param>
        public override void DrawQuote(Graphics graphics)
        {
            // Clears what an earlier draw left in the shared path; this drawer adds nothing to it,
            // so the path stays empty.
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
            //若 绘图开始位置 无效, 绘图无效
            if (ParentContainer.CurrentIndex < 0) return;
            //调整阳线宽度,让能整除的stockDayBarWidth的奇数加1变为偶数,不能整除的变为偶数
            int a = KLineBase.AdjustBarWidth(ParentContainer.BarWidth);
            // Pixels per unit of value over the drawable height (data area minus
            // SufDivideRightHeight). When AllMaxQuota equals AllMinQuota this can be infinite, and
            // the loop then skips every bar.
            double mCoordinate = (ParentControl.DataArea.Height - ParentControl.SufDivideRightHeight) /
                      (ParentControl.AllMaxQuota - ParentControl.AllMinQuota);

            // Screen y of the bottom of the drawable band: AllMinQuota maps here, and both
            // polygons start and end on this line.
            float baseValue = ParentControl.DataArea.Y + ParentControl.DataArea.Height -
                                ParentControl.SufDivideRightHeight;

            //顶部连线集合
            List<PointF> topList = new List<PointF>();
            //底部连线集合
            List<PointF> bottomList = new List<PointF>();

            PointF p1 = PointF.Empty;
            PointF p2 = PointF.Empty;
            // The function list must be a DrawFloatRGNOutput, or this cast throws.
            DrawFloatRGNOutput output = (DrawFloatRGNOutput)DrawData.QuoteFunctionList;

            Color firstTrueColor = Color.Empty, firstFalseColor = Color.Empty;

            // Holds the x of the last bar that got an x position; if it stays 0, the closing
            // baseline points are not added.
            float tempx = 0;

            #region 收集顶部和底部连线的点

            // Walks the CurrentNumber visible bars from CurrentIndex; bars past the end of the
            // Price array are skipped.
            for (int j = ParentContainer.CurrentIndex; j < ParentContainer.CurrentIndex + ParentContainer.CurrentNumber; j++)
            {
                if (output.Price.Length <= j || Double.IsInfinity(mCoordinate)) continue;
                var data = output.Price[j];
                // A zero price is skipped, so both edges run straight from the previous plotted
                // bar to the next.
                if (data.Equals(0)) continue;
                var coveredValue = Convert.ToSingle(output.Width[j]);
                FloatRGNPara[] params1 = output.para;
                int N = output.N;

                // Only values inside the pane's range are plotted; others are skipped like missing
                // bars.
                if (!(ParentControl.AllMinQuota > data) && !(data > ParentControl.AllMaxQuota))
                {
                    if (firstTrueColor == Color.Empty)
                    {
                        for (int n = 0; n < N; n++)
                        {
                            if (params1[n].Cond[j] != 1) continue;
                            firstTrueColor = params1[n].FloatRGNColor[j];
                            break;
                        }
                    }

                    if (firstFalseColor == Color.Empty)
                    {
                        for (int m = 0; m < N; m++)
                        {
                            if (params1[m].Cond[j] != 0) continue;
                            firstFalseColor = params1[m].FloatRGNColor[j];
                            break;
                        }
                    }

                    // Example: with interval 5 and CurrentIndex 100, bars 104, 109 and so on are
                    // selected, counting visible bars from 1.
                    bool selected =
                        SelectedIndexDistince != 0 &&
                        (j - ParentContainer.CurrentIndex + 1) % SelectedIndexDistince == 0;

                    // Each bar takes 1.5 bar widths, offset by 1.25 widths plus half the adjusted
                    // width. Example: DataArea.X 0, bar width 8, a equal to 8, third visible bar
                    // (offset 2): 0 + 24 + 10 + 4 = 38.
                    tempx = Convert.ToInt32(Math.Floor(ParentControl.DataArea.X + (j - ParentContainer.CurrentIndex) *
                                                       ParentContainer.BarWidth * 1.5f +
                                                       ParentContainer.BarWidth * 1.25f + 0.5 * a));
                    // Linear map where AllMinQuota lands on baseValue and each unit above it moves
                    // mCoordinate pixels up the screen.
                    float tempy =
                        Convert.ToSingle(baseValue - (data - ParentControl.AllMinQuota) * mCoordinate);
                    if (!Single.IsInfinity(tempy) && !Single.IsNaN(tempy))
                    {
                        //第一个点,初始化首位的两个点,定位点bottomList和上面的交易柱共用一条底部横线
                        if (topList.Count == 0)
                        {
                            // On the first plotted bar, a baseline point at the same x is added so
                            // that both polygons rise from the bottom edge.
                            p1.X = tempx;
                            p1.Y = baseValue;
                            topList.Add(p1);

                            p2.X = tempx;
                            p2.Y = baseValue;
                            bottomList.Add(p2);
                        }
                        //交易柱的顶部点经过的连线
                        p1.X = tempx;
                        p1.Y = tempy;
                        topList.Add(new PointF(tempx, tempy));
                        //交易柱的覆盖区域的底部点经过的连线
                        float tempcoveredValue = tempy - coveredValue;
                        // Screen y grows downward, so this keeps the shifted edge neither below
                        // the baseline nor above the top margin of the drawable band.
                        if (tempcoveredValue > baseValue)
                        {
                            tempcoveredValue = baseValue;
                        }
                        else if (tempcoveredValue < ParentControl.DataArea.Y + ParentControl.SufDivideRightHeight)
                        {
                            tempcoveredValue = ParentControl.DataArea.Y + ParentControl.SufDivideRightHeight;
                        }
                        p2.X = tempx;
                        p2.Y = tempcoveredValue;
                        bottomList.Add(p2);

                        if (selected && DrawData.FlagQuoteDataSelected)//选中点用橘红色块表示
                        {
                            // Draws a 7×7 marker around the point.
                            graph.FillRectangle(QuoteDrawService.BrushColorSame, tempx - 4, tempy - 4, 7, 7);
                        }
                    }
                }
            }

            #endregion

            #region 最后补偿一次，避免最后一个点连不上

            // Drops both edges back to the baseline at the last bar's x so that each polygon
            // closes along the bottom.
            if (!tempx.Equals(0))
            {
                p1.X = tempx;
                p1.Y = baseValue;
                topList.Add(p1);

                p2.X = tempx;
                p2.Y = baseValue;
                bottomList.Add(p2);
            }

            #endregion

            #region 绘制

            // With a single plotted bar each list already holds three points, so anything that was
            // plotted gets filled; lists with fewer than two points are left unfilled.
            if (topList.Count > 1 && bottomList.Count > 1)
            {
                GraphicsPath topPath = new GraphicsPath();
                topPath.AddLines(topList.ToArray());
                GraphicsPath bottomPath = new GraphicsPath();
                bottomPath.AddLines(bottomList.ToArray());

                Region topregion = new Region(topPath);
                Region bottomregion = new Region(bottomPath);
                //两个区域相减，剩余部分为交易柱之外的区域，然后填充
                bottomregion.Exclude(topregion);
                // Red covers where the shifted-edge polygon extends beyond the price polygon;
                // green, below, covers the reverse.
                graph.FillRegion(Brushes.Red, bottomregion);

                Region topregion2 = new Region(topPath);
                Region bottomregion2 = new Region(bottomPath);
                //两个区域相减，剩余部分为交易柱之外的区域，然后填充
                topregion2.Exclude(bottomregion2);
                graph.FillRegion(Brushes.Green, topregion2);

                // The paths and regions hold GDI+ resources and are created and released on each
                // draw.
                topPath.Dispose();
                bottomPath.Dispose();
                topregion.Dispose();
                bottomregion.Dispose();
                topregion2.Dispose();
                bottomregion2.Dispose();
                topList.Clear();
                bottomList.Clear();
            }

            #endregion
        }

        #endregion
    }
}

/*
 * Draws the volume bars for the visible window of a small K-line container. Each visible index
 * that has a finite volume becomes a rectangle scaled between the owning panel's AllMinQuota and
 * AllMaxQuota. Bars use the same 1.5 × BarWidth spacing as the K-line panels, and the colour
 * depends on how each bar's close compares with the previous close.
 */
using System;
using System.Drawing;
using SolveZa.Base;
using LorreNor;
using DalsaVexInd;

namespace SolveZa.KlineTinyComponent
{
    /// <summary>
    /// 成交量线
    /// </summary>
    public class DrawVolumeLine : DrawBase
    {
        /// <summary>
        /// 默认初始化方法。
        /// </summary>
        public DrawVolumeLine()
        {

        }

        /// <summary>
        /// 子画线。
        /// </summary>
        /// <param name="graphics">已初始化的窗体Graphics。</param>
        public override void DrawQuote(Graphics graphics)
        {
            DrawVolume(graphics);
        }

        private void DrawVolume(Graphics graph)
        {
            // The container sits two levels up; its CurrentIndex, CurrentNumber, BarWidth and
            // KData define the window.
            ParentContainer = (TinyKLineContainer)ParentControl.ParentControl;

            //当 currentIndex 小于 0 时说明数据未初始化完成不执行画线操作。
            if (ParentContainer.CurrentIndex < 0)
                return;
            // The even, whole-pixel width from KLineBase.AdjustBarWidth is used for the rectangle,
            // while positions use the raw BarWidth.
            int barwidth = KLineBase.AdjustBarWidth(ParentContainer.BarWidth);

            // Indexes are absolute KData positions; entries beyond the end of QuoteDataList are
            // skipped.
            for (int i = ParentContainer.CurrentIndex; i < ParentContainer.CurrentIndex + ParentContainer.CurrentNumber; i++)
            {
                if (DrawData.QuoteDataList.Count > i)
               {
                    if (!float.IsInfinity(DrawData.QuoteDataList[i]))
                    {
                        float ratio, bottomY, left, barvol, top;

                        // With equal bounds the ratio would divide by zero, so nothing is drawn.
                        if (!ParentControl.AllMaxQuota.Equals(ParentControl.AllMinQuota))
                        {
                            // Pixels per volume unit. Example: height 100, min 0, max 5000 gives
                            // 0.02, so a converted volume of 3000 is 60 px tall.
                            ratio = ParentControl.DataArea.Height / (ParentControl.AllMaxQuota - ParentControl.AllMinQuota);
                            bottomY = ParentControl.DataArea.Y + ParentControl.DataArea.Height;
                            // The left edge is 1.25 × BarWidth into each 1.5 × BarWidth slot, the
                            // same slot ReviseEndPoint snaps to.
                            left = ParentControl.DataArea.X + (i - ParentContainer.CurrentIndex) * ParentContainer.BarWidth * 1.5f + ParentContainer.BarWidth * 1.25f;
                            barvol = (SolveZa.Service.DrawTools.ConvertVolForKlineHand((long)DrawData.QuoteDataList[i], ParentContainer.Market,ParentContainer.KLineCycle) - ParentControl.AllMinQuota) * ratio;
                            // A non-zero bar shorter than one pixel is raised to 1 pixel so it
                            // stays visible.
                            if (!barvol.Equals(0) && barvol < 1)
                                barvol = 1;
                            top = bottomY - barvol;

                            //绘制成交量
                            if (i == 0 && ParentContainer.KData[0].Close >= ParentContainer.KData[0].Open || i > 0 && ParentContainer.KData[i].Close >= ParentContainer.KData[i - 1].Close)
                            {
                                // && binds tighter than ||, so the first bar compares its own
                                // close with its open, and every later bar compares its close with
                                // the previous bar's close, even when that bar lies outside the
                                // window. Rising one-pixel bars are filled; wider ones are drawn
                                // as outlines.
                                if (barwidth.Equals(1))
                                {
                                    graph.FillRectangle(QuoteDrawService.BrushColorUp, Convert.ToInt32(Math.Floor(left)),
                                   top, barwidth, barvol);
                                }
                                else
                                {
                                    graph.DrawRectangle(QuoteDrawService.PenUp, Convert.ToInt32(Math.Floor(left)),
                                   top, barwidth, barvol);
                                }
                            }
                            //收盘价低于前一根K线的收盘价
                            else
                            {
                                // Falling bars always get a fill; when wider than one pixel they
                                // also get an outline.
                                if (barwidth > 1)
                                {
                                    graph.DrawRectangle(QuoteDrawService.PenDownKLine, Convert.ToInt32(Math.Floor(left)),
                                    top, barwidth, barvol);
                                }
                                graph.FillRectangle(QuoteDrawService.BrushColorDownKline, Convert.ToInt32(Math.Floor(left)),
                                   top, barwidth, barvol);
                            }
                        }
                    }
                }
            }
        }
    }
}

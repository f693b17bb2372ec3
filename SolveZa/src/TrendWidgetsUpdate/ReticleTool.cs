/*
 * Draws the crosshair and the label backgrounds on its axes for a trend container, reading every
 * position from ParentContainer. PaintMouseLine draws the two cross lines. PaintXYMark fills the
 * box behind the time label on the time axis and the box behind the price label in the right
 * margin, clamping both to the plot. Neither method draws while ParentContainer is unset.
 */
using System;
using System.Drawing;
using LorreNor;

namespace SolveZa.TrendWidgetsUpdate
{
	/// <summary>
	/// 十字线工具
	/// </summary>
	public class ReticleTool
	{
		#region Field

		/// <summary>
		/// 十字光标所属父容器
		/// </summary>
		public TrendContainer ParentContainer;

		/// <summary>
		/// 指字符x框的宽度
		/// </summary>
		public static float MarkRecWidth = 70f;

		/// <summary>
		/// 指字符y框的高度
		/// </summary>
		public static float MarkRecHeight = Convert.ToInt32(QuoteFontManager.CurrentQuoteFont.SzChsFont10.Height);
		#endregion

		#region Function

		/// <summary>
		/// 绘制鼠标十字线
		/// </summary>
		/// <param name="g"></param>
		public void PaintMouseLine(Graphics g)
		{
			TrendContainer tempTrendContainer = ParentContainer;

			if (tempTrendContainer == null) return;

			// The vertical line at PositionX runs from the top of the price chart's data area down
			// to the top of the time axis.
			g.DrawLine(
				QuoteDrawService.PenCross,
				tempTrendContainer.PositionX,
				tempTrendContainer.ChartPrice.DataArea.Y,
				tempTrendContainer.PositionX,
				tempTrendContainer.trendTime.ClientRectangle.Y);

			// The horizontal line at PositionY spans the plot between the left margin PreXWidth
			// and the right margin SufXWidth.
			g.DrawLine(QuoteDrawService.PenCross,
				tempTrendContainer.ClientRectangle.X + tempTrendContainer.PreXWidth,
				tempTrendContainer.PositionY,
				tempTrendContainer.ClientRectangle.X + tempTrendContainer.ClientRectangle.Width - tempTrendContainer.SufXWidth,
				tempTrendContainer.PositionY);

		}

		/// <summary>
		/// 绘制X、Y轴标记底框
		/// </summary>
		/// <param name="g"></param>
		public void PaintXYMark(Graphics g)
		{
			TrendContainer tempTrendContainer = ParentContainer;

			if (tempTrendContainer == null) return;

			// Label boxes are drawn for each TrendQuoteChart whose FlagChartActive is set.
			for (int i = 0; i < tempTrendContainer.Charts.Count; i++)
			{
				if (tempTrendContainer.Charts[i] is TrendQuoteChart && tempTrendContainer.Charts[i] is TrendQuoteChart && (tempTrendContainer.Charts[i] as TrendQuoteChart).FlagChartActive)
				{
					// The time box is MarkRecWidth wide: within that width of the right edge it is
					// right-aligned to the plot, left of the plot it starts at the left margin,
					// otherwise it starts at the mouse. For example, X 0, width 600, SufXWidth 60
					// and mouse at 500 give 600 - 60 - 500 = 40 ≤ 70, so the box starts at 470.
					if (tempTrendContainer.ClientRectangle.X + tempTrendContainer.ClientRectangle.Width - tempTrendContainer.SufXWidth - tempTrendContainer.MouseX <= MarkRecWidth)
					{
						g.FillRectangle(QuoteDrawService.BrushColorQuoteBorder,
																								 tempTrendContainer.ClientRectangle.X + tempTrendContainer.ClientRectangle.Width - tempTrendContainer.SufXWidth - MarkRecWidth,
																								 tempTrendContainer.trendTime.ClientRectangle.Y,
																								 MarkRecWidth,
																								 tempTrendContainer.trendTime.ClientRectangle.Height - 1);
					}
					else if (tempTrendContainer.MouseX >= tempTrendContainer.ClientRectangle.X + tempTrendContainer.PreXWidth)
					{
						g.FillRectangle(QuoteDrawService.BrushColorQuoteBorder,
																								 tempTrendContainer.MouseX,
																								 tempTrendContainer.trendTime.ClientRectangle.Y,
																								 MarkRecWidth,
																								 tempTrendContainer.trendTime.ClientRectangle.Height - 1);
					}
					else
					{
						g.FillRectangle(QuoteDrawService.BrushColorQuoteBorder,
																								 tempTrendContainer.ClientRectangle.X + tempTrendContainer.PreXWidth,
																								 tempTrendContainer.trendTime.ClientRectangle.Y,
																								 MarkRecWidth,
																								 tempTrendContainer.trendTime.ClientRectangle.Height - 1);
					}
					// The price box is drawn only when the mouse is inside this chart's data area,
					// so only the chart under the cursor gets one.
					if ((tempTrendContainer.Charts[i] as TrendQuoteChart).DataArea.Y <= tempTrendContainer.MouseY &&
						   tempTrendContainer.MouseY <= (tempTrendContainer.Charts[i] as TrendQuoteChart).DataArea.Y +
																											(tempTrendContainer.Charts[i] as TrendQuoteChart).DataArea.Height)
					{
						// Near the top, the box is pinned to the data area's top; otherwise its
						// bottom edge sits at the mouse. For example, data top 30, MarkRecHeight
						// 16 and mouse at 100 give a box from 84 to 100, starting 2 pixels into
						// the right margin and SufXWidth - 3 wide.
						if (tempTrendContainer.MouseY <= (tempTrendContainer.Charts[i] as TrendQuoteChart).DataArea.Y + MarkRecHeight)
						{
							g.FillRectangle(QuoteDrawService.BrushColorQuoteBorder,
																 tempTrendContainer.ClientRectangle.X + tempTrendContainer.ClientRectangle.Width - tempTrendContainer.SufXWidth + 2,
																 (tempTrendContainer.Charts[i] as TrendQuoteChart).DataArea.Y,
																 tempTrendContainer.SufXWidth - 3,
																 MarkRecHeight);
						}
						else
						{
							g.FillRectangle(QuoteDrawService.BrushColorQuoteBorder,
																 tempTrendContainer.ClientRectangle.X + tempTrendContainer.ClientRectangle.Width - tempTrendContainer.SufXWidth + 2,
																 tempTrendContainer.MouseY - MarkRecHeight,
																 tempTrendContainer.SufXWidth - 3,
																 MarkRecHeight);
						}
					}
				}
			}
		}
		#endregion
	}
}

/*
 * Paints an information panel for the current security Code in a single DrawBackground pass. The
 * panel has a two-column grid of valuation and financial fields, a profit-trend bar chart on a
 * four-band grid, and a shareholder summary, all read from cached data through ReadFieldInfo and
 * Dc. AddRequestPacket asks for depth-analysis data for Code, and Cm_DoCMReceiveData repaints on
 * the UI thread when a matching response arrives. Each paint also stores the hit rectangles of the
 * two "more" links and the description icon, which OnMouseMove and OnMouseDown then test. So mouse
 * handling always follows the layout of the latest paint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CyriTo;
using LorreNor;
using SolveZa.Base;
using SolveZa.Service;
using DalsaVexDataCore;
using DalsaVexDataIO;
using EmQTCP;

namespace SolveZa.InfoPanel
{
		/// <summary>
		/// 深度分析
		/// </summary>
		internal sealed class AnalysisDeeply : InfoPanelChartBase
		{
			// 深度分析窗口
			public AnalysisDeeply()
					: base(false)
			{
				// The tooltip is owned by this panel and released in Dispose.
				_tip = new ToolTip();
				// Each hit rectangle starts with zero width and height, so Contains returns false
				// for every point until the first DrawBackground replaces it.
				_moreOwnerRect = new Rectangle(ContentRectangle.X, ContentRectangle.Y, 0, 0);
				_moreCaptailRect = new Rectangle(ContentRectangle.X, ContentRectangle.Y, 0, 0);
				_descrpitionRect = new Rectangle(ContentRectangle.X, ContentRectangle.Y, 0, 0);
			}

			/// <summary>
			/// Rewritten on every paint to the right-hand 40 pixels under the row-14 splitter;
			/// OnMouseDown opens the shareholder page when a click lands inside it.
			/// </summary>
			private Rectangle _moreOwnerRect;
			/// <summary>
			/// Rewritten on every paint to the right-hand 40 pixels under the row-6 splitter;
			/// OnMouseDown opens the profit-trend page when a click lands inside it.
			/// </summary>
			private Rectangle _moreCaptailRect;
			/// <summary>
			/// The 15 by 15 icon beside the first shareholder category; hovering it shows the
			/// tooltip explaining the bracketed figures.
			/// </summary>
			private Rectangle _descrpitionRect;
			/// <summary>
			/// Shown and hidden only by OnMouseMove; set to null in Dispose.
			/// </summary>
			private ToolTip _tip;

			/// <summary>
			/// 最小高度
			/// </summary>
			public override int LayoutMinHeight
			{
				// The lowest row drawn starts at 20 rows plus 12 pixels below the content top and
				// is one row tall, so 22 rows leaves room for it as long as RowHeight is at least
				// 12 pixels.
				get { return RowHeight * 22; }
			}

			public override string ChartName
			{
				get { return "analysisdeeply"; }
			}

			// 添加请求数据包
			public override List<DataPacket> AddRequestPacket()
			{
				// Code 0 means no security is set, and null is returned instead of an empty list,
				// so callers must handle a null result.
				if (Code == 0)
				{
					return null;
				}
				// 准备请求数据包
				ReqDepthAnalyseDataPacket reqpacket = new ReqDepthAnalyseDataPacket();
				// The request carries only the code; the matching response is recognised in
				// Cm_DoCMReceiveData by the same Code.
				reqpacket.Code = Code;

				return new List<DataPacket> {reqpacket};
			}

			/// <summary>
			/// 当收到数据，指定画图方式重画
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
			{
				// A repaint is triggered by a depth-analysis response for exactly this Code, or by
				// a level-2 detail packet whose Codes list contains it; every other packet is
				// ignored.
				if ((e.DataPacket is ResDepthAnalyseDataPacket && ((ResDepthAnalyseDataPacket) e.DataPacket).Code == Code)
						|| (e.DataPacket is ResNOrderStockDetailLev2DataPacket && ((ResNOrderStockDetailLev2DataPacket)e.DataPacket).Codes.Contains(Code)))
				{
					// Control.Invoke needs a created window handle and throws without one, and the
					// repaint delegate comes from CtrlCommon, so both checks must pass before
					// marshalling.
					if (ParentControl.IsHandleCreated && ParentControl is CtrlCommon)
					{
						// Invoke is synchronous: the receiving thread waits until the UI thread
						// has run InvalidateRegion for this panel.
						QuoteControlBase.SafeDrawChart safeDrawChart = ((CtrlCommon)ParentControl).InvalidateRegion;
						ParentControl.Invoke(safeDrawChart, this);
					}
				}
			}


			/// <summary>
			/// After the base handling of the new code, the panel is invalidated so the next paint
			/// reads cached data for the new code at once instead of waiting for a network
			/// response.
			/// </summary>
			protected override void OnCodeChanged()
			{
				base.OnCodeChanged();
				InvalidateRegion(this);
			}

			// 画背景
			public override void DrawBackground(Graphics graphics)
			{
				// Every pass repaints the whole client area, so the fill clears whatever the
				// previous code left behind.
				graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, ClientRectangle);

				string valueString = string.Empty;
				// These starting values are never read, because each GetFieldInfo call must assign
				// both out parameters before it returns.
				SolidBrush valueBrush = QuoteDrawService.BrushColorNormal;

				// Each grid cell is half the content width minus half the padding, and the right
				// cell starts half a padding past the midpoint, leaving one padding gap between
				// the columns. With a width of 300 and a padding of 10, the cells are 145 wide, at
				// X and X+155.
				Rectangle rt = new Rectangle(ContentRectangle.X, ContentRectangle.Y,
						(ContentRectangle.Width / 2 - HorizontalPadding / 2), RowHeight);

				// The label is left-aligned and the value right-aligned inside the same rectangle,
				// so both share one cell.
				DrawTools.DrawChineseAndNumber(graphics, "PE", QuoteDrawService.BrushColorNormal,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HLeft);

				// Adds the extra mark text to the label inside the same cell; only the PE and PB
				// cells get one.
				InfoPanelUtility.DrawMark(graphics, "PE", " TTM", MarkLocation.LeftBelowUpSide, rt);
				// GetFieldInfo returns the value already formatted, together with the brush to
				// draw it with, so the value colour is decided there and not here.
				ReadFieldInfo.GetFieldInfo(Code, "PETTM", out valueString, out valueBrush);
				DrawTools.DrawChineseAndNumber(graphics, valueString, valueBrush,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HRight);

				rt = new Rectangle(ContentRectangle.X + ContentRectangle.Width / 2 + HorizontalPadding / 2, ContentRectangle.Y,
						(ContentRectangle.Width / 2 - HorizontalPadding / 2), RowHeight);
				DrawTools.DrawChineseAndNumber(graphics, "PB", QuoteDrawService.BrushColorNormal,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HLeft);
				InfoPanelUtility.DrawMark(graphics, "PB", " MRQ", MarkLocation.LeftBelowUpSide, rt);
				ReadFieldInfo.GetFieldInfo(Code, "PB", out valueString, out valueBrush);
				DrawTools.DrawChineseAndNumber(graphics, valueString, valueBrush,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HRight);

				// Rows advance by one RowHeight each, and rows 0 to 5 hold twelve label and value
				// pairs.
				rt = new Rectangle(ContentRectangle.X, ContentRectangle.Y + RowHeight,
						(ContentRectangle.Width / 2 - HorizontalPadding / 2), RowHeight);
				DrawTools.DrawChineseAndNumber(graphics, "收入", QuoteDrawService.BrushColorNormal,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HLeft);
				ReadFieldInfo.GetFieldInfo(Code, "ZYYWSR", out valueString, out valueBrush);
				DrawTools.DrawChineseAndNumber(graphics, valueString, valueBrush,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HRight);

				rt = new Rectangle(ContentRectangle.X + ContentRectangle.Width / 2 + HorizontalPadding / 2,
						ContentRectangle.Y + RowHeight,
						(ContentRectangle.Width / 2 - HorizontalPadding / 2), RowHeight);
				DrawTools.DrawChineseAndNumber(graphics, "同比", QuoteDrawService.BrushColorNormal,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HLeft);
				ReadFieldInfo.GetFieldInfo(Code, "IncomeRatio", out valueString, out valueBrush);
				DrawTools.DrawChineseAndNumber(graphics, valueString, valueBrush,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HRight);

				rt = new Rectangle(ContentRectangle.X, ContentRectangle.Y + RowHeight * 2,
						(ContentRectangle.Width / 2 - HorizontalPadding / 2), RowHeight);
				DrawTools.DrawChineseAndNumber(graphics, "净利润", QuoteDrawService.BrushColorNormal,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HLeft);
				ReadFieldInfo.GetFieldInfo(Code, "ZYYWLR", out valueString, out valueBrush);
				DrawTools.DrawChineseAndNumber(graphics, valueString, valueBrush,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HRight);

				rt = new Rectangle(ContentRectangle.X + ContentRectangle.Width / 2 + HorizontalPadding / 2,
						ContentRectangle.Y + RowHeight * 2,
						(ContentRectangle.Width / 2 - HorizontalPadding / 2), RowHeight);
				DrawTools.DrawChineseAndNumber(graphics, "同比", QuoteDrawService.BrushColorNormal,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HLeft);
				ReadFieldInfo.GetFieldInfo(Code, "NetProfitYOY", out valueString, out valueBrush);
				DrawTools.DrawChineseAndNumber(graphics, valueString, valueBrush,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HRight);

				rt = new Rectangle(ContentRectangle.X, ContentRectangle.Y + RowHeight * 3,
						(ContentRectangle.Width / 2 - HorizontalPadding / 2), RowHeight);
				DrawTools.DrawChineseAndNumber(graphics, "毛利率", QuoteDrawService.BrushColorNormal,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HLeft);
				ReadFieldInfo.GetFieldInfo(Code, "Gprofit", out valueString, out valueBrush);
				DrawTools.DrawChineseAndNumber(graphics, valueString, valueBrush,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HRight);

				rt = new Rectangle(ContentRectangle.X + ContentRectangle.Width / 2 + HorizontalPadding / 2,
						ContentRectangle.Y + RowHeight * 3,
						(ContentRectangle.Width / 2 - HorizontalPadding / 2), RowHeight);
				DrawTools.DrawChineseAndNumber(graphics, "净利率", QuoteDrawService.BrushColorNormal,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HLeft);
				ReadFieldInfo.GetFieldInfo(Code, "NetProfitMargin", out valueString, out valueBrush);
				DrawTools.DrawChineseAndNumber(graphics, valueString, valueBrush,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HRight);

				rt = new Rectangle(ContentRectangle.X, ContentRectangle.Y + RowHeight * 4,
						(ContentRectangle.Width / 2 - HorizontalPadding / 2), RowHeight);
				DrawTools.DrawChineseAndNumber(graphics, "ROE", QuoteDrawService.BrushColorNormal,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HLeft);
				ReadFieldInfo.GetFieldInfo(Code, "JZC", out valueString, out valueBrush);
				DrawTools.DrawChineseAndNumber(graphics, valueString, valueBrush,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HRight);

				rt = new Rectangle(ContentRectangle.X + ContentRectangle.Width / 2 + HorizontalPadding / 2,
						ContentRectangle.Y + RowHeight * 4,
						(ContentRectangle.Width / 2 - HorizontalPadding / 2), RowHeight);
				DrawTools.DrawChineseAndNumber(graphics, "负债率", QuoteDrawService.BrushColorNormal,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HLeft);
				ReadFieldInfo.GetFieldInfo(Code, "DebtRatio", out valueString, out valueBrush);
				DrawTools.DrawChineseAndNumber(graphics, valueString, valueBrush,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HRight);

				rt = new Rectangle(ContentRectangle.X, ContentRectangle.Y + RowHeight * 5,
						(ContentRectangle.Width / 2 - HorizontalPadding / 2), RowHeight);
				DrawTools.DrawChineseAndNumber(graphics, "总市值", QuoteDrawService.BrushColorNormal,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HLeft);
				ReadFieldInfo.GetFieldInfo(Code, "ZSZ", out valueString, out valueBrush);
				DrawTools.DrawChineseAndNumber(graphics, valueString, valueBrush,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HRight);

				rt = new Rectangle(ContentRectangle.X + ContentRectangle.Width / 2 + HorizontalPadding / 2,
						ContentRectangle.Y + RowHeight * 5,
						(ContentRectangle.Width / 2 - HorizontalPadding / 2), RowHeight);
				DrawTools.DrawChineseAndNumber(graphics, "流通值", QuoteDrawService.BrushColorNormal,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HLeft);
				ReadFieldInfo.GetFieldInfo(Code, "LTSZ", out valueString, out valueBrush);
				DrawTools.DrawChineseAndNumber(graphics, valueString, valueBrush,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HRight);

				// Splits the field grid from the chart area at 6 rows down.
				graphics.DrawLine(QuoteDrawService.PenQuoteInnerSpliterColor, 
				ContentRectangle.X, ContentRectangle.Y + 6 * RowHeight,                    
				ContentRectangle.X + ContentRectangle.Width, ContentRectangle.Y + 6 * RowHeight);

				// w is the height of one chart band, one and a half rows. The chart box is 4w
				// tall, starts at row 7 and is indented 14 pixels so the right-aligned axis labels
				// drawn at ch.X fall into the gap. With a RowHeight of 20, w is 30 and the box
				// spans 140 to 260 pixels down, which leaves room for the date labels before the
				// row-14 splitter at 280.
				int w = RowHeight * 3 / 2;
				Rectangle ch = new Rectangle(ContentRectangle.X + 14,
						ContentRectangle.Y + 7 * RowHeight, ContentRectangle.Width - 14, 4 * w);
				graphics.DrawRectangle(QuoteDrawService.PenQuoteBorderColor, ch);
				// Three dashed horizontal lines split the box into four bands of height w. The
				// three vertical lines at quarter widths mark the centres of up to three groups of
				// bars.
				graphics.DrawLine(QuoteDrawService.PenQuoteBorderDashColor, ch.X, ch.Y + w,
						ch.X + ch.Width, ch.Y + w);
				graphics.DrawLine(QuoteDrawService.PenQuoteBorderDashColor, ch.X, ch.Y + 2 * w,
						ch.X + ch.Width, ch.Y + 2 * w);
				graphics.DrawLine(QuoteDrawService.PenQuoteBorderDashColor, ch.X, ch.Y + 3 * w,
						ch.X + ch.Width, ch.Y + 3 * w);
				graphics.DrawLine(QuoteDrawService.PenQuoteBorderDashColor, ch.X + ch.Width / 4, ch.Y,
								ch.X + ch.Width / 4, ch.Y + ch.Height);
				graphics.DrawLine(QuoteDrawService.PenQuoteBorderDashColor, ch.X + ch.Width / 2, ch.Y,
								ch.X + ch.Width / 2, ch.Y + ch.Height);
				graphics.DrawLine(QuoteDrawService.PenQuoteBorderDashColor, ch.X + ch.Width / 4 * 3, ch.Y,
								ch.X + ch.Width / 4 * 3, ch.Y + ch.Height);

				// The link rectangle is stored so the mouse handlers can hit-test the spot the
				// text was drawn in.
				_moreCaptailRect = new Rectangle(ContentRectangle.X + ContentRectangle.Width - 40,
						ContentRectangle.Y + 6 * RowHeight + 2, 40, RowHeight);

				graphics.DrawString("更多…", QuoteFontManager.CurrentQuoteFont.Font9,
						QuoteDrawService.BrushColorNormal, _moreCaptailRect, QuoteDrawService.StringFormat_VCenter_HLeft);

				// Without profit-trend data only the title is drawn, without a unit, over the
				// empty grid. When the record exists but its list is empty, no title is drawn at
				// all.
				ProfitTrendDataRec ptrend = Dc.GetProfitTrend(Code);
				if (ptrend == null)
				{
					graphics.DrawString("利润趋势", QuoteFontManager.CurrentQuoteFont.Font9,
							QuoteDrawService.BrushColorNormal, ContentRectangle.X,
							ContentRectangle.Y + 7 * RowHeight, QuoteDrawService.StringFormat_VBottom_HLeft);
				}
				else
				{
					int TrendCont = ptrend.ProfitTrend.Count;
					if (TrendCont > 0)
					{
						// The scan covers every entry and all four profit values, including
						// entries past the first three, which are never drawn, so the scale can be
						// set by data that is not shown.
						float max = float.MinValue;
						float min = float.MaxValue;

						for (int i = 0; i < TrendCont; i++)
						{
							if (ptrend.ProfitTrend[i].Profit1 > max)
							{
								max = ptrend.ProfitTrend[i].Profit1;
							}
							if (ptrend.ProfitTrend[i].Profit1 < min)
							{
								min = ptrend.ProfitTrend[i].Profit1;
							}
							if (ptrend.ProfitTrend[i].Profit2 > max)
							{
								max = ptrend.ProfitTrend[i].Profit2;
							}
							if (ptrend.ProfitTrend[i].Profit2 < min)
							{
								min = ptrend.ProfitTrend[i].Profit2;
							}
							if (ptrend.ProfitTrend[i].Profit3 > max)
							{
								max = ptrend.ProfitTrend[i].Profit3;
							}
							if (ptrend.ProfitTrend[i].Profit3 < min)
							{
								min = ptrend.ProfitTrend[i].Profit3;
							}
							if (ptrend.ProfitTrend[i].Profit4 > max)
							{
								max = ptrend.ProfitTrend[i].Profit4;
							}
							if (ptrend.ProfitTrend[i].Profit4 < min)
							{
								min = ptrend.ProfitTrend[i].Profit4;
							}
						}

						// The larger absolute value sets the scale, so in the mixed-sign case both
						// the positive and negative halves of the axis fit the data.
						float maxVal = Math.Max(Math.Abs(max), Math.Abs(min)); //最大及最小绝对值较大者
						// GetUnitString picks the largest power-of-ten step that maxVal exceeds.
						// For example, 350,000,000 exceeds 100,000,000, so the unit is 亿 and
						// GetUnitDeliver returns a divisor of 1e8.
						string unitStr = GetUnitString(maxVal);
						graphics.DrawString(string.Format("利润趋势({0})", unitStr), QuoteFontManager.CurrentQuoteFont.Font9,
							QuoteDrawService.BrushColorNormal, ContentRectangle.X,
							ContentRectangle.Y + 7 * RowHeight, QuoteDrawService.StringFormat_VBottom_HLeft);

						float deliverValue = GetUnitDeliver(unitStr);

						// myy is the axis maximum in whole units: maxVal divided by the divisor
						// and rounded up, but never below 1, which covers all-zero data. For
						// example, 350,000,000 / 1e8 = 3.5 becomes 4.
						int myy = Math.Max(1, Convert.ToInt32(Math.Ceiling(maxVal / deliverValue)));
						int y0 = ch.Bottom;
						// The signs choose the layout. When all values are non-negative the
						// baseline is the bottom. When max is negative, so all values are, the
						// baseline is the top and the bars hang down. Any other mix puts the
						// baseline in the middle with a symmetric scale.
						if (max >= 0 && min >= 0)
						{
							// Each of the four bands must hold a whole number of units. For
							// example, a myy of 5 becomes 8, giving mm 2 and labels 8, 6, 4, 2, 0.
							while (myy % 4 != 0)
							{
								myy++;
							}
							// The scale is kept at least 1 above, so myy is at least 4 here.
							// mm is therefore at least 1, and
							// the divisions by myy in the bar heights never divide by zero.
							int mm = myy / 4;
							// Axis labels sit at the top edge, at each dashed line and at the
							// bottom, from myy down to 0, right-aligned against the chart's left
							// edge.
							graphics.DrawString(myy.ToString(), QuoteFontManager.CurrentQuoteFont.Font8,
								QuoteDrawService.BrushColorNormal, new PointF(ch.X, ch.Y),
								QuoteDrawService.StringFormat_VTop_HRight);
							graphics.DrawString((myy - mm).ToString(), QuoteFontManager.CurrentQuoteFont.Font8,
								QuoteDrawService.BrushColorNormal, new PointF(ch.X, ch.Y + w),
								QuoteDrawService.StringFormat_VCenter_HRight);
							graphics.DrawString((myy - 2 * mm).ToString(), QuoteFontManager.CurrentQuoteFont.Font8,
								QuoteDrawService.BrushColorNormal, new PointF(ch.X, ch.Y + 2 * w),
								QuoteDrawService.StringFormat_VCenter_HRight);
							graphics.DrawString((myy - 3 * mm).ToString(), QuoteFontManager.CurrentQuoteFont.Font8,
								QuoteDrawService.BrushColorNormal, new PointF(ch.X, ch.Y + 3 * w),
								QuoteDrawService.StringFormat_VCenter_HRight);
							graphics.DrawString((myy - 4 * mm).ToString(), QuoteFontManager.CurrentQuoteFont.Font8,
								QuoteDrawService.BrushColorNormal, new PointF(ch.X, ch.Y + 4 * w),
								QuoteDrawService.StringFormat_VBottom_HRight);

							// At most three groups are drawn, one per inner vertical line, and the
							// loop stops early when fewer entries exist.
							for (int i = 0; i < 3; i++)
							{
								if (i >= ptrend.ProfitTrend.Count)
								{
									break;
								}
								int x0 = ch.X + ch.Width / 4 * (i + 1);
								// d is the bar height in pixels, the value's share of myy applied
								// to the full 4w height. For example, 2.6e8 with a divisor of 1e8,
								// myy 4 and w 30 gives 2.6 / 4 * 120 = 78. Convert.ToInt32 rounds
								// halves to the nearest even integer.
								int d = Convert.ToInt32((ptrend.ProfitTrend[i].Profit1 / deliverValue) / myy * 4 * w);
								// The four bars are 4 pixels wide at offsets -11, -5, +1 and +7
								// from x0, so the group spans 22 pixels centred on the grid line
								// with 2-pixel gaps. Each bar rises from y0 - d to the baseline.
								Rectangle rectfill = new Rectangle(x0 - 11, y0 - d, 4, d);
								graphics.FillRectangle(QuoteDrawService.BrushDeepAnalysisQ1, rectfill);

								d = Convert.ToInt32((ptrend.ProfitTrend[i].Profit2 / deliverValue) / myy * 4 * w);
								rectfill = new Rectangle(x0 - 5, y0 - d, 4, d);
								graphics.FillRectangle(QuoteDrawService.BrushDeepAnalysisQ2, rectfill);

								d = Convert.ToInt32((ptrend.ProfitTrend[i].Profit3 / deliverValue) / myy * 4 * w);
								rectfill = new Rectangle(x0 + 1, y0 - d, 4, d);
								graphics.FillRectangle(QuoteDrawService.BrushDeepAnalysisQ3, rectfill);

								d = Convert.ToInt32((ptrend.ProfitTrend[i].Profit4 / deliverValue) / myy * 4 * w);
								rectfill = new Rectangle(x0 + 7, y0 - d, 4, d);
								graphics.FillRectangle(QuoteDrawService.BrushDeepAnalysisQ4, rectfill);

								// Integer division by 10000 drops the last four decimal digits of
								// Date, and the rest is centred under the group, 3 pixels below
								// the box.
								graphics.DrawString((ptrend.ProfitTrend[i].Date / 10000).ToString(),
									QuoteFontManager.CurrentQuoteFont.Font9,
									QuoteDrawService.BrushColorNormal, new PointF(x0, ch.Bottom + 3),
									QuoteDrawService.StringFormat_VTop_HCenter);
							}
						}
						else if (max < 0 && min < 0)
						{
							while (myy % 4 != 0)
							{
								myy++;
							}
							// With all values negative the zero line is the top edge. The labels
							// run from 0 at the top to -myy at the bottom, since -myy + 4 * mm is
							// 0 once myy is a multiple of 4.
							y0 = ch.Top;
							int mm = myy / 4;
							graphics.DrawString((-myy + 4 * mm).ToString(), QuoteFontManager.CurrentQuoteFont.Font8,
								QuoteDrawService.BrushColorNormal, new PointF(ch.X, ch.Y),
								QuoteDrawService.StringFormat_VTop_HRight);
							graphics.DrawString((-myy + 3 * mm).ToString(), QuoteFontManager.CurrentQuoteFont.Font8,
								QuoteDrawService.BrushColorNormal, new PointF(ch.X, ch.Y + w),
								QuoteDrawService.StringFormat_VCenter_HRight);
							graphics.DrawString((-myy + 2 * mm).ToString(), QuoteFontManager.CurrentQuoteFont.Font8,
								QuoteDrawService.BrushColorNormal, new PointF(ch.X, ch.Y + 2 * w),
								QuoteDrawService.StringFormat_VCenter_HRight);
							graphics.DrawString((-myy + mm).ToString(), QuoteFontManager.CurrentQuoteFont.Font8,
								QuoteDrawService.BrushColorNormal, new PointF(ch.X, ch.Y + 3 * w),
								QuoteDrawService.StringFormat_VCenter_HRight);
							graphics.DrawString((-myy).ToString(), QuoteFontManager.CurrentQuoteFont.Font8,
								QuoteDrawService.BrushColorNormal, new PointF(ch.X, ch.Y + 4 * w),
								QuoteDrawService.StringFormat_VBottom_HRight);

							for (int i = 0; i < 3; i++)
							{
								if (i >= ptrend.ProfitTrend.Count)
								{
									break;
								}
								int x0 = ch.X + ch.Width / 4 * (i + 1);
								// Here d is negative or zero, so the height -d is non-negative and
								// each bar extends downward from the top edge.
								int d = Convert.ToInt32((ptrend.ProfitTrend[i].Profit1 / deliverValue) / myy * 4 * w);
								Rectangle rectfill = new Rectangle(x0 - 11, y0, 4, -d);
								graphics.FillRectangle(QuoteDrawService.BrushDeepAnalysisQ1, rectfill);

								d = Convert.ToInt32((ptrend.ProfitTrend[i].Profit2 / deliverValue) / myy * 4 * w);
								rectfill = new Rectangle(x0 - 5, y0, 4, -d);
								graphics.FillRectangle(QuoteDrawService.BrushDeepAnalysisQ2, rectfill);

								d = Convert.ToInt32((ptrend.ProfitTrend[i].Profit3 / deliverValue) / myy * 4 * w);
								rectfill = new Rectangle(x0 + 1, y0, 4, -d);
								graphics.FillRectangle(QuoteDrawService.BrushDeepAnalysisQ3, rectfill);

								d = Convert.ToInt32((ptrend.ProfitTrend[i].Profit4 / deliverValue) / myy * 4 * w);
								rectfill = new Rectangle(x0 + 7, y0, 4, -d);
								graphics.FillRectangle(QuoteDrawService.BrushDeepAnalysisQ4, rectfill);

								graphics.DrawString((ptrend.ProfitTrend[i].Date / 10000).ToString(),
									QuoteFontManager.CurrentQuoteFont.Font9,
									QuoteDrawService.BrushColorNormal, new PointF(x0, ch.Bottom + 3),
									QuoteDrawService.StringFormat_VTop_HCenter);
							}
						}
						else
						{
							// In the mixed case each half of the axis has two bands, so myy only
							// needs to be even. Since myy is at least 1, it is at least 2 here and
							// mm at least 1. For example, 3.5 units gives myy 4 and labels 4, 2,
							// 0, -2, -4.
							while (myy % 2 != 0)
							{
								myy++;
							}
							// The zero line is the middle dashed line, two bands below the top.
							y0 = ch.Top + 2 * w;
							int mm = myy / 2;
							graphics.DrawString(myy.ToString(), QuoteFontManager.CurrentQuoteFont.Font8,
								QuoteDrawService.BrushColorNormal, new PointF(ch.X, ch.Y),
								QuoteDrawService.StringFormat_VTop_HRight);
							graphics.DrawString((myy - mm).ToString(), QuoteFontManager.CurrentQuoteFont.Font8,
								QuoteDrawService.BrushColorNormal, new PointF(ch.X, ch.Y + w),
								QuoteDrawService.StringFormat_VCenter_HRight);
							graphics.DrawString((myy - 2 * mm).ToString(), QuoteFontManager.CurrentQuoteFont.Font8,
								QuoteDrawService.BrushColorNormal, new PointF(ch.X, ch.Y + 2 * w),
								QuoteDrawService.StringFormat_VCenter_HRight);
							graphics.DrawString((-myy + mm).ToString(), QuoteFontManager.CurrentQuoteFont.Font8,
								QuoteDrawService.BrushColorNormal, new PointF(ch.X, ch.Y + 3 * w),
								QuoteDrawService.StringFormat_VCenter_HRight);
							graphics.DrawString((-myy).ToString(), QuoteFontManager.CurrentQuoteFont.Font8,
								QuoteDrawService.BrushColorNormal, new PointF(ch.X, ch.Y + 4 * w),
								QuoteDrawService.StringFormat_VBottom_HRight);

							for (int i = 0; i < 3; i++)
							{
								if (i >= ptrend.ProfitTrend.Count)
								{
									break;
								}
								int x0 = ch.X + ch.Width / 4 * (i + 1);
								// The height is scaled to the half-height 2w. A positive d grows
								// up from the middle line; a negative d starts at the middle and
								// extends down by -d, so the rectangle height stays positive. For
								// example, -1.5 units with myy 4 and w 30 gives -22.5, which
								// rounds to -22, so the bar covers 22 pixels below the middle.
								int d = Convert.ToInt32((ptrend.ProfitTrend[i].Profit1 / deliverValue) / myy * 2 * w);
								Rectangle rectfill = new Rectangle(x0 - 11, d > 0 ? y0 - d : y0, 4, d > 0 ? d : -d);
								graphics.FillRectangle(QuoteDrawService.BrushDeepAnalysisQ1, rectfill);

								d = Convert.ToInt32((ptrend.ProfitTrend[i].Profit2 / deliverValue) / myy * 2 * w);
								rectfill = new Rectangle(x0 - 5, d > 0 ? y0 - d : y0, 4, d > 0 ? d : -d);
								graphics.FillRectangle(QuoteDrawService.BrushDeepAnalysisQ2, rectfill);

								d = Convert.ToInt32((ptrend.ProfitTrend[i].Profit3 / deliverValue) / myy * 2 * w);
								rectfill = new Rectangle(x0 + 1, d > 0 ? y0 - d : y0, 4, d > 0 ? d : -d);
								graphics.FillRectangle(QuoteDrawService.BrushDeepAnalysisQ3, rectfill);

								d = Convert.ToInt32((ptrend.ProfitTrend[i].Profit4 / deliverValue) / myy * 2 * w);
								rectfill = new Rectangle(x0 + 7, d > 0 ? y0 - d : y0, 4, d > 0 ? d : -d);
								graphics.FillRectangle(QuoteDrawService.BrushDeepAnalysisQ4, rectfill);

								graphics.DrawString((ptrend.ProfitTrend[i].Date / 10000).ToString(),
									QuoteFontManager.CurrentQuoteFont.Font9,
									QuoteDrawService.BrushColorNormal, new PointF(x0, ch.Bottom + 3),
									QuoteDrawService.StringFormat_VTop_HCenter);
							}
						}
					}
				}

				// Separates the chart and its date labels from the shareholder section.
				graphics.DrawLine(QuoteDrawService.PenQuoteInnerSpliterColor, ContentRectangle.X,
						ContentRectangle.Y + 14 * RowHeight, ContentRectangle.X + ContentRectangle.Width,
						ContentRectangle.Y + 14 * RowHeight);

				Rectangle rt1 = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 14 * RowHeight + 2,
						ContentRectangle.Width, RowHeight);

				graphics.DrawString("十大流通股东", QuoteFontManager.CurrentQuoteFont.Font9,
						QuoteDrawService.BrushColorNormal, rt1, QuoteDrawService.StringFormat_VCenter_HLeft);

				// Stored for hit-testing, right-aligned like the profit-trend link but 8 rows
				// lower.
				_moreOwnerRect = new Rectangle(ContentRectangle.X + ContentRectangle.Width - 40,
						ContentRectangle.Y + 14 * RowHeight + 2, 40, RowHeight);
				graphics.DrawString("更多…", QuoteFontManager.CurrentQuoteFont.Font9,
						QuoteDrawService.BrushColorNormal, _moreOwnerRect, QuoteDrawService.StringFormat_VCenter_HLeft);

				// Row 15 holds four quarter-width category labels, and row 16 holds the counts
				// under each one.
				rt = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 15 * RowHeight,
						ContentRectangle.Width / 4, RowHeight);
				// The icon sits 27 pixels into the first column, beside its label, and the same
				// rectangle is the tooltip's hover target.
				_descrpitionRect = new Rectangle(rt.X + 27, rt.Y, 15, 15);
				graphics.DrawString("公募", QuoteFontManager.CurrentQuoteFont.Font9,
						QuoteDrawService.BrushColorNormal, rt, QuoteDrawService.StringFormat_VCenter_HLeft);
				graphics.DrawImage(Dc.StockDescription, _descrpitionRect);

				rt = new Rectangle(ContentRectangle.X + ContentRectangle.Width / 4,
						ContentRectangle.Y + 15 * RowHeight, ContentRectangle.Width / 4,
						RowHeight);
				graphics.DrawString("私募", QuoteFontManager.CurrentQuoteFont.Font9,
						QuoteDrawService.BrushColorNormal, rt, QuoteDrawService.StringFormat_VCenter_HLeft);

				rt = new Rectangle(ContentRectangle.X + ContentRectangle.Width / 2,
						ContentRectangle.Y + 15 * RowHeight, ContentRectangle.Width / 4,
						RowHeight);
				graphics.DrawString("社保", QuoteFontManager.CurrentQuoteFont.Font9,
						QuoteDrawService.BrushColorNormal, rt, QuoteDrawService.StringFormat_VCenter_HLeft);

				rt = new Rectangle(ContentRectangle.X + ContentRectangle.Width / 4 * 3,
						ContentRectangle.Y + 15 * RowHeight, ContentRectangle.Width / 4,
						RowHeight);
				graphics.DrawString("QFII", QuoteFontManager.CurrentQuoteFont.Font9,
						QuoteDrawService.BrushColorNormal, rt, QuoteDrawService.StringFormat_VCenter_HLeft);

				// Without a shareholder record each column shows a zero count with a zero in
				// brackets. Otherwise each column shows the current count followed by the
				// prior-period count in brackets, which the hover tooltip explains.
				ShareHolderDataRec rec = Dc.GetShareHolder(Code);
				if (rec == null)
				{
					float myStrWidth;
					rt = new Rectangle(ContentRectangle.X,
							ContentRectangle.Y + 16 * RowHeight, ContentRectangle.Width / 4,
							RowHeight);

					// The width of the count text is measured so the bracketed number can start
					// immediately after it, in the same cell.
					myStrWidth = graphics.MeasureString("0家", QuoteFontManager.CurrentQuoteFont.Font10).Width;
					DrawTools.DrawChineseAndNumber(graphics, "0家", QuoteDrawService.BrushColorCode,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HLeft);
					DrawTools.DrawNumber(graphics, "(0)", QuoteDrawService.BrushColorCode.Color, new RectangleF(rt.X + myStrWidth, rt.Y, rt.Width - myStrWidth, rt.Width), QuoteDrawService.StringFormat_VCenter_HLeft);

					rt = new Rectangle(ContentRectangle.X + ContentRectangle.Width / 4, ContentRectangle.Y + 16 * RowHeight,
						ContentRectangle.Width / 4, RowHeight);
					myStrWidth = graphics.MeasureString("0家", QuoteFontManager.CurrentQuoteFont.Font10).Width;
					DrawTools.DrawChineseAndNumber(graphics, "0家", QuoteDrawService.BrushColorCode,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HLeft);
					DrawTools.DrawNumber(graphics, "(0)", QuoteDrawService.BrushColorCode.Color, new RectangleF(rt.X + myStrWidth, rt.Y, rt.Width - myStrWidth, rt.Width), QuoteDrawService.StringFormat_VCenter_HLeft);

					rt = new Rectangle(ContentRectangle.X + ContentRectangle.Width / 2,
						ContentRectangle.Y + 16 * RowHeight, ContentRectangle.Width / 4,
						RowHeight);
					myStrWidth = graphics.MeasureString("0家", QuoteFontManager.CurrentQuoteFont.Font10).Width;
					DrawTools.DrawChineseAndNumber(graphics, "0家", QuoteDrawService.BrushColorCode,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HLeft);
					DrawTools.DrawNumber(graphics, "(0)", QuoteDrawService.BrushColorCode.Color, new RectangleF(rt.X + myStrWidth, rt.Y, rt.Width - myStrWidth, rt.Width), QuoteDrawService.StringFormat_VCenter_HLeft);

					rt = new Rectangle(ContentRectangle.X + ContentRectangle.Width / 4 * 3,
						ContentRectangle.Y + 16 * RowHeight, ContentRectangle.Width / 4,
						RowHeight);
					myStrWidth = graphics.MeasureString("0家", QuoteFontManager.CurrentQuoteFont.Font10).Width;
					DrawTools.DrawChineseAndNumber(graphics, "0家", QuoteDrawService.BrushColorCode,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HLeft);
					DrawTools.DrawNumber(graphics, "(0)", QuoteDrawService.BrushColorCode.Color, new RectangleF(rt.X + myStrWidth, rt.Y, rt.Width - myStrWidth, rt.Width), QuoteDrawService.StringFormat_VCenter_HLeft);
				}
				else
				{
					float myStrWidth;
					rt = new Rectangle(ContentRectangle.X,
							ContentRectangle.Y + 16 * RowHeight, ContentRectangle.Width / 4,
							RowHeight);

					// The same measured offset places each bracketed history count right after its
					// current count.
					myStrWidth = graphics.MeasureString(string.Format("{0}家", rec.GmCount),
						QuoteFontManager.CurrentQuoteFont.Font10).Width;
					DrawTools.DrawChineseAndNumber(graphics, string.Format("{0}家", rec.GmCount),
						QuoteDrawService.BrushColorCode,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HLeft);
					DrawTools.DrawNumber(graphics, string.Format("({0})", rec.GmCountHis),
						QuoteDrawService.BrushColorCode.Color,
						new RectangleF(rt.X + myStrWidth, rt.Y, rt.Width - myStrWidth, rt.Width),
						QuoteDrawService.StringFormat_VTop_HLeft);

					rt = new Rectangle(ContentRectangle.X + ContentRectangle.Width / 4, ContentRectangle.Y + 16 * RowHeight,
					ContentRectangle.Width / 4, RowHeight);
					myStrWidth = graphics.MeasureString(string.Format("{0}家", rec.SmCount),
						QuoteFontManager.CurrentQuoteFont.Font10).Width;
					DrawTools.DrawChineseAndNumber(graphics, string.Format("{0}家", rec.SmCount),
						QuoteDrawService.BrushColorCode,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HLeft);
					DrawTools.DrawNumber(graphics, string.Format("({0})", rec.SmCountHis),
						QuoteDrawService.BrushColorCode.Color,
													  new RectangleF(rt.X + myStrWidth, rt.Y, rt.Width - myStrWidth, rt.Width),
						QuoteDrawService.StringFormat_VTop_HLeft);

					rt = new Rectangle(ContentRectangle.X + ContentRectangle.Width / 2,
						ContentRectangle.Y + 16 * RowHeight, ContentRectangle.Width / 4,
						RowHeight);
					myStrWidth = graphics.MeasureString(string.Format("{0}家", rec.SbCount),
						QuoteFontManager.CurrentQuoteFont.Font10).Width;
					DrawTools.DrawChineseAndNumber(graphics, string.Format("{0}家", rec.SbCount),
						QuoteDrawService.BrushColorCode,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HLeft);
					DrawTools.DrawNumber(graphics, string.Format("({0})", rec.SbCountHis),
						QuoteDrawService.BrushColorCode.Color,
													  new RectangleF(rt.X + myStrWidth, rt.Y, rt.Width - myStrWidth, rt.Width),
						QuoteDrawService.StringFormat_VTop_HLeft);

					rt = new Rectangle(ContentRectangle.X + ContentRectangle.Width / 4 * 3,
						ContentRectangle.Y + 16 * RowHeight, ContentRectangle.Width / 4,
						RowHeight);
					myStrWidth = graphics.MeasureString(string.Format("{0}家", rec.QfiiCount),
						QuoteFontManager.CurrentQuoteFont.Font10).Width;
					DrawTools.DrawChineseAndNumber(graphics, string.Format("{0}家", rec.QfiiCount),
						QuoteDrawService.BrushColorCode,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HLeft);
					DrawTools.DrawNumber(graphics, string.Format("({0})", rec.QfiiCountHis),
						QuoteDrawService.BrushColorCode.Color,
													  new RectangleF(rt.X + myStrWidth, rt.Y, rt.Width - myStrWidth, rt.Width),
						QuoteDrawService.StringFormat_VTop_HLeft);
				}
				// Rows 17 to 20 use three columns: a label, then the current figure, then the
				// prior figure. Each row is shifted 3 more pixels than the one above, adding 3, 6,
				// 9 and 12 pixels of spacing.
				rt = new Rectangle(ContentRectangle.X,
						ContentRectangle.Y + 17 * RowHeight + 3, ContentRectangle.Width / 3,
						RowHeight);
				DrawTools.DrawChineseAndNumber(graphics, "股东情况", QuoteDrawService.BrushColorNormal,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HLeft);

				rt = new Rectangle(ContentRectangle.X + ContentRectangle.Width / 3,
						ContentRectangle.Y + 17 * RowHeight + 3,
						ContentRectangle.Width / 3, RowHeight);
				// The date integer is split into three two-digit groups: digits 5 and 6 from the
				// right, then 3 and 4, then the last two. D2 pads each group. For example, 1234567
				// prints as 23-45-67.
				DrawTools.DrawChineseAndNumber(graphics, rec == null ? "－" : string.Format("{0:D2}-{1:D2}-{2:D2}",
						(rec.ReportDate % 1000000) / 10000, (rec.ReportDate % 10000) / 100, (rec.ReportDate % 10000) % 100),
						QuoteDrawService.BrushColorCode,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HRight);

				rt = new Rectangle(ContentRectangle.X + ContentRectangle.Width / 3 * 2,
						ContentRectangle.Y + 17 * RowHeight + 3,
						ContentRectangle.Width / 3, RowHeight);
				DrawTools.DrawChineseAndNumber(graphics, rec == null ? "－" : string.Format("{0:D2}-{1:D2}-{2:D2}",
						(rec.LastDate % 1000000) / 10000, (rec.LastDate % 10000) / 100, (rec.LastDate % 10000) % 100),
						QuoteDrawService.BrushColorCode,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HRight);

				rt = new Rectangle(ContentRectangle.X,
						ContentRectangle.Y + 18 * RowHeight + 6, ContentRectangle.Width / 3,
						RowHeight);
				DrawTools.DrawChineseAndNumber(graphics, "股东户数", QuoteDrawService.BrushColorNormal,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HLeft);

				rt = new Rectangle(ContentRectangle.X + ContentRectangle.Width / 3,
						ContentRectangle.Y + 18 * RowHeight + 6,
						ContentRectangle.Width / 3, RowHeight);
				// Dividing by 10000 and using two decimals before the 万 suffix turns 123456 into
				// 12.35万.
				DrawTools.DrawChineseAndNumber(graphics, rec == null ? "－" : string.Format("{0:F2}万", rec.ShareHolderNum / 10000f),
						QuoteDrawService.BrushColorCode,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HRight);

				rt = new Rectangle(ContentRectangle.X + ContentRectangle.Width / 3 * 2,
						ContentRectangle.Y + 18 * RowHeight + 6,
						ContentRectangle.Width / 3, RowHeight);
				DrawTools.DrawChineseAndNumber(graphics, rec == null ? "－" : string.Format("{0:F2}万", rec.ShareHolderNumHis / 10000f),
						QuoteDrawService.BrushColorCode,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HRight);

				rt = new Rectangle(ContentRectangle.X,
						ContentRectangle.Y + 19 * RowHeight + 9, ContentRectangle.Width / 3,
						RowHeight);
				DrawTools.DrawChineseAndNumber(graphics, "较上期(%)", QuoteDrawService.BrushColorNormal,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HLeft);

				rt = new Rectangle(ContentRectangle.X + ContentRectangle.Width / 3,
						ContentRectangle.Y + 19 * RowHeight + 9,
						ContentRectangle.Width / 3, RowHeight);
				// These year-on-year figures are printed as given, with two decimals and no
				// scaling.
				DrawTools.DrawChineseAndNumber(graphics, rec == null ? "-" : string.Format("{0:F2}", rec.ShareHolderNumYOY),
						QuoteDrawService.BrushColorCode,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HRight);

				rt = new Rectangle(ContentRectangle.X + ContentRectangle.Width / 3 * 2,
						ContentRectangle.Y + 19 * RowHeight + 9,
						ContentRectangle.Width / 3, RowHeight);
				DrawTools.DrawChineseAndNumber(graphics, rec == null ? "-" : string.Format("{0:F2}", rec.ShareHolderNumHisYOY),
						QuoteDrawService.BrushColorCode,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HRight);

				rt = new Rectangle(ContentRectangle.X,
						ContentRectangle.Y + 20 * RowHeight + 12, ContentRectangle.Width / 3,
						RowHeight);
				DrawTools.DrawChineseAndNumber(graphics, "人均持股", QuoteDrawService.BrushColorNormal,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HLeft);

				rt = new Rectangle(ContentRectangle.X + ContentRectangle.Width / 3,
						ContentRectangle.Y + 20 * RowHeight + 12,
						ContentRectangle.Width / 3, RowHeight);
				// Per-holder figures use the same ten-thousand scaling as the holder counts above.
				DrawTools.DrawChineseAndNumber(graphics, rec == null ? "-" : string.Format("{0:F2}万", rec.ShareAvg / 10000f),
						QuoteDrawService.BrushColorCode,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HRight);

				rt = new Rectangle(ContentRectangle.X + ContentRectangle.Width / 3 * 2,
						ContentRectangle.Y + 20 * RowHeight + 12,
						ContentRectangle.Width / 3, RowHeight);
				DrawTools.DrawChineseAndNumber(graphics, rec == null ? "-" : string.Format("{0:F2}万", rec.ShareAvgHis / 10000f),
						QuoteDrawService.BrushColorCode,
						QuoteFontManager.CurrentQuoteFont.Font10, rt, QuoteDrawService.StringFormat_VCenter_HRight);
			}

			#region 事件
			/// <summary>
			/// The links are tested before the icon, so where the rectangles overlap a link wins.
			/// Over a link or the icon the tooltip and cursor are left as they were; only outside
			/// all three are the tooltip hidden and the cursor reset.
			/// </summary>
			public override void OnMouseMove(object sender, MouseEventArgs e)
			{
				base.OnMouseMove(sender, e);
				if (_moreCaptailRect.Contains(e.Location))
				{
					ParentControl.Cursor = Cursors.Hand;
				}
				else if (_moreOwnerRect.Contains(e.Location))
				{
					ParentControl.Cursor = Cursors.Hand;
				}
				else if (_descrpitionRect.Contains(e.Location))
				{
					// The tooltip is shown again on every move inside the icon, 5 pixels to the
					// right of the pointer.
					_tip.Show("括号内为上期数字", ParentControl, new Point(e.Location.X + 5, e.Location.Y));
				}
				else
				{
					_tip.Hide(ParentControl);
					ParentControl.Cursor = Cursors.Default;
				}
				// Every mouse move invalidates the panel, so DrawBackground runs again and
				// refreshes the stored hit rectangles.
				InvalidateRegion(this);
			}

			/// <summary>
			/// Clicks on either link open an in-app page for the security's stock code field, with
			/// a menu id in the query that selects the profit section or the shareholder section.
			/// Clicks elsewhere, including on the icon, only reach the base handler.
			/// </summary>
			public override void OnMouseDown(object sender, MouseEventArgs e)
			{
				base.OnMouseDown(sender, e);
				if (_moreCaptailRect.Contains(e.Location))
				{
					string url =
					string.Format(
							"http://app.quotedata.example/html_F9/index.html?securityCode={0}&LeftMenuId=init_profit",
							Dc.GetFieldDataString(Code, FieldIndex.StockCode));

					_AppControlBase.OpenPage("利润趋势", url, false);
				}
				else if (_moreOwnerRect.Contains(e.Location))
				{
					string url =
						string.Format(
							"http://app.quotedata.example/html_F9/index.html?securityCode={0}&LeftMenuId=init_top10CirculationShareHolder",
							Dc.GetFieldDataString(Code, FieldIndex.StockCode));

					_AppControlBase.OpenPage("十大流通股东", url, false);
				}
			}
			#endregion


			/// <summary>
			/// Works on the absolute value and returns the label of the largest step from 1e5 up to
			/// 1e11 that the value strictly exceeds. Anything at or below 1e5 gets 万. Because the
			/// tests are strict, exactly 100,000,000 maps to 千万, not 亿.
			/// </summary>
			public string GetUnitString(float temp)
			{
				temp = (float)Math.Abs(temp);
				if (temp > 100000000000.00)
				{
					return "千亿";
				}
				if (temp > 10000000000.00)
				{
					return "百亿";
				}
				if (temp > 1000000000.00)
				{
					return "十亿";
				}
				if (temp > 100000000.00)
				{
					return "亿";
				}
				if (temp > 10000000.00)
				{
					return "千万";
				}
				if (temp > 1000000.00)
				{
					return "百万";
				}
				if (temp > 100000.00)
				{
					return "十万";
				}
				else
				{
					return "万";
				}
			}

			/// <summary>
			/// Maps each label from GetUnitString back to its divisor, so both methods must use
			/// identical strings. Any other string falls to the default divisor of 1, which leaves
			/// values unscaled.
			/// </summary>
			public float GetUnitDeliver(string unit)
			{
				switch (unit)
				{
					case "千亿":
						return 100000000000f;
					case "百亿":
						return 10000000000f;
					case "十亿":
						return 1000000000f;
					case "亿":
						return 100000000f;
					case "千万":
						return 10000000f;
					case "百万":
						return 1000000f;
					case "十万":
						return 100000f;
					case "万":
						return 10000f;
					default:
						return 1f;
				}
			}

			/// <summary>
			/// _tip is set to null after disposal so a second Dispose call skips it; the base class
			/// is disposed afterwards.
			/// </summary>
			public override void Dispose()
			{
				if (_tip != null)
				{
					_tip.Dispose();
					_tip = null;
				}
				base.Dispose();
			}
		}
}

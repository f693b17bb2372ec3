/*
 * Draws a panel with a clickable five-column header above two stacked lists of rows: the codes
 * from GetNetInflowData(true) on top and those from GetNetInflowData(false) below. The constructor
 * and OnSizeChanged compute the layout rectangles, and both DrawBackground and the mouse handlers
 * read them. Mouse move and leave set one hover flag per header cell, and the next paint uses
 * those flags to pick colors. CurrentRowIndex is shared by the keyboard, mouse-down, double-click
 * and paint code. Incoming data only triggers a repaint through the parent control, and header
 * clicks or row double clicks navigate through GotoPage.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using LorreNor;
using SolveZa.Base;
using DalsaVexDataCore;
using EmQTCP;

namespace SolveZa.FullView
{
	/// <summary>
	/// 资金流向容器类
	/// </summary>
	internal class CapitalFlowContainer : QuoteControlBase
	{
		/// <summary>
		/// 头部矩形
		/// </summary>
		private Rectangle _headRect;
		/// <summary>
		/// 内容矩形
		/// </summary>
		private Rectangle _contentRect;
		/// <summary>
		/// 标题矩形区
		/// </summary>
		private RectangleF _titleRect;
		/// <summary>
		/// 净流入矩形区
		/// </summary>
		private RectangleF _capNetInRect;
		/// <summary>
		/// 增仓矩形区
		/// </summary>
		private RectangleF _zengCangRect;
		/// <summary>
		/// 3日增仓矩形区
		/// </summary>
		private RectangleF _zengCang3DRect;
		/// <summary>
		/// 5日增仓矩形区
		/// </summary>
		private RectangleF _zengCang5DRect;
		/// <summary>
		/// 标题鼠标悬停
		/// </summary>
		private bool _titleMouseOn;
		/// <summary>
		/// 净流入鼠标悬停
		/// </summary>
		private bool _capNetInMouseOn;
		/// <summary>
		/// 增仓鼠标悬停
		/// </summary>
		private bool _zengCangMouseOn;
		/// <summary>
		/// 3日增仓鼠标悬停
		/// </summary>
		private bool _zengCang3DMouseOn;
		/// <summary>
		/// 5日增仓鼠标悬停
		/// </summary>
		private bool _zengCang5DMouseOn;
		/// <summary>
		/// 当前行索引
		/// </summary>
		private int _currentRowIndex;
		/// <summary>
		/// 水平偏移
		/// </summary>
		private int _horizontalPadding;

		/// <summary>
		/// 构造函数
		/// </summary>
		public CapitalFlowContainer()
			: base()
		{
			// CurrentRowIndex is 1-based across both lists: 1..ViewCount are the upper rows and
			// ViewCount+1..2*ViewCount the lower ones. So 0 means no row is selected and no
			// underline is drawn.
			CurrentRowIndex = 0;
			HorizontalPadding = 4;
			// ClientRectangle may not have its final size yet. OnSizeChanged repeats this same
			// layout, so any change to the column split has to be made in both places.
			_headRect = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width, RowHeight);
			// The header is cut into five columns of Width / 5 with integer division. With Width
			// 403 each column is 80 px and the last 3 px fall outside every column.
			_titleRect = new Rectangle(_headRect.X, _headRect.Y, _headRect.Width / 5, _headRect.Height);
			_capNetInRect = new Rectangle(_headRect.X + _headRect.Width / 5, _headRect.Y, _headRect.Width / 5, _headRect.Height);
			_zengCangRect = new Rectangle(_headRect.X + _headRect.Width / 5 * 2, _headRect.Y, _headRect.Width / 5, _headRect.Height);
			_zengCang3DRect = new Rectangle(_headRect.X + _headRect.Width / 5 * 3, _headRect.Y, _headRect.Width / 5, _headRect.Height);
			_zengCang5DRect = new Rectangle(_headRect.X + _headRect.Width / 5 * 4, _headRect.Y, _headRect.Width / 5, _headRect.Height);
			// The content starts below the one-RowHeight header and is inset by HorizontalPadding
			// on each side, so its value columns end a few pixels left of the header columns.
			_contentRect = new Rectangle(ClientRectangle.X + HorizontalPadding, ClientRectangle.Y + RowHeight, ClientRectangle.Width - 2 * HorizontalPadding, ClientRectangle.Height - RowHeight);
		}
		/// <summary>
		/// 当前行索引
		/// </summary>
		public int CurrentRowIndex
		{
			get
			{
				return _currentRowIndex;
			}
			set
			{
				_currentRowIndex = value;
			}
		}
		/// <summary>
		/// 水平偏移
		/// </summary>
		public int HorizontalPadding
		{
			get
			{
				return _horizontalPadding;
			}
			set
			{
				_horizontalPadding = value;
			}
		}
		/// <summary>
		/// 展示的数量
		/// </summary>
		private int ViewCount
		{
			get
			{
				// Rows come in pairs (one upper, one lower), so the whole rows that fit, less one,
				// are halved. With RowHeight 20 and content height 250: remain is 10, (250 - 10 -
				// 20) / 20 = 11, and 11 / 2 = 5.
				int remain = _contentRect.Height % RowHeight;
				int viewCount = (_contentRect.Height - remain - RowHeight) / RowHeight / 2;
				// Capped at five pairs. A content height under three rows gives 0, which the draw
				// loops treat as no rows.
				if (viewCount > 5)
				{
					viewCount = 5;
				}
				return viewCount;
			}
		}
		/// <summary>
		/// 动态行高
		/// </summary>
		private float DynamicRowHeight
		{
			get
			{
				float itemHeight = 0;
				if (this.ViewCount > 0)
				{
					// Spreads the content height over 2 * ViewCount rows, e.g. 250 / 10 = 25 px,
					// so the rows stretch to fill the panel.
					itemHeight = (_contentRect.Height) / (this.ViewCount * 2f);
				}
				// Never below RowHeight. When ViewCount is 0, itemHeight stays 0 and this floor
				// supplies the height.
				if (itemHeight < RowHeight)
				{
					itemHeight = RowHeight;
				}
				return itemHeight;
			}
		}
		/// <summary>
		/// 尺寸改变后事件
		/// </summary>
		/// <param name="e"></param>
		protected override void OnSizeChanged(EventArgs e)
		{
			// Same layout as the constructor. It also puts _titleRect back to a full fifth, and
			// DrawBackground narrows it again to the caption width on the next paint.
			_headRect = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width, RowHeight);
			_titleRect = new Rectangle(_headRect.X, _headRect.Y, _headRect.Width / 5, _headRect.Height);
			_capNetInRect = new Rectangle(_headRect.X + _headRect.Width / 5, _headRect.Y, _headRect.Width / 5, _headRect.Height);
			_zengCangRect = new Rectangle(_headRect.X + _headRect.Width / 5 * 2, _headRect.Y, _headRect.Width / 5, _headRect.Height);
			_zengCang3DRect = new Rectangle(_headRect.X + _headRect.Width / 5 * 3, _headRect.Y, _headRect.Width / 5, _headRect.Height);
			_zengCang5DRect = new Rectangle(_headRect.X + _headRect.Width / 5 * 4, _headRect.Y, _headRect.Width / 5, _headRect.Height);
			_contentRect = new Rectangle(ClientRectangle.X + HorizontalPadding, ClientRectangle.Y + RowHeight, ClientRectangle.Width - 2 * HorizontalPadding, ClientRectangle.Height - RowHeight);
			base.OnSizeChanged(e);
		}

		/// <summary>
		/// 添加订阅请求
		/// </summary>
		/// <returns></returns>
		public override List<DataPacket> AddSubscribePacket()
		{
			// A single request packet. Responses of the matching result type are handled in
			// Cm_DoCMReceiveData.
			ReqNetInflowRankDataPacket dataPacket = new ReqNetInflowRankDataPacket();
			return new List<DataPacket>() { dataPacket };
		}

		/// <summary>
		/// 监听收到数据的事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
		{
			// Other packet types are ignored. The packet contents are not read here, because the
			// paint fetches the current lists itself.
			if (e.DataPacket is ResNetInflowRankDataPacket)
			{
				// Invoke needs a live window handle, so no repaint is requested before the parent
				// has one or after it is disposed. The cast below also needs the parent to be
				// CtrlCommon.
				if (ParentControl != null && ParentControl.IsHandleCreated && !ParentControl.IsDisposed && ParentControl is CtrlCommon)
				{
					SafeDrawChart safeDrawChart = new SafeDrawChart(((CtrlCommon)ParentControl).InvalidateRegion);
					// Invoke runs the parent's InvalidateRegion for this container on the UI
					// thread and blocks the receiving thread until it returns.
					ParentControl.Invoke(safeDrawChart, this);
				}
			}
		}
		/// <summary>
		/// 绘制背景区域
		/// </summary>
		/// <param name="graphics"></param>
		public override void DrawBackground(Graphics graphics)
		{
			graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, ClientRectangle);
			// The title hit area is narrowed to the measured caption width, so hover and clicks
			// only react over the text. This lasts until the next size change.
			int titleWidh = TextRenderer.MeasureText("资金流向", QuoteFontManager.CurrentQuoteFont.Font9).Width;
			_titleRect = new RectangleF(_titleRect.X, _titleRect.Y, titleWidh, _titleRect.Height);
			LinearGradientBrush linearGradientBrush;
			if (!_titleMouseOn)
			{
				linearGradientBrush = new LinearGradientBrush(_titleRect, ColorThemeManager.CurrentColorTheme.CommonButtonBeginColor, ColorThemeManager.CurrentColorTheme.CommonButtonEndColor, LinearGradientMode.Vertical);
			}
			else
			{
				linearGradientBrush = new LinearGradientBrush(_titleRect, ColorThemeManager.CurrentColorTheme.SelectedButtonBeginColor, ColorThemeManager.CurrentColorTheme.SelectedButtonEndColor, LinearGradientMode.Vertical);
			}
			// The gradient brush is created on each paint and disposed right after the fill.
			graphics.FillRectangle(linearGradientBrush, _titleRect);
			linearGradientBrush.Dispose();
			graphics.DrawString("资金流向", QuoteFontManager.CurrentQuoteFont.Font9, _titleMouseOn ? QuoteDrawService.BrushColorHTabFontSelect : QuoteDrawService.BrushColorHTabFontNormal, new RectangleF(_titleRect.X, _titleRect.Y + 1, _titleRect.Width, _titleRect.Height), QuoteDrawService.StringFormat_VCenter_HLeft);
			// When not hovered, light top and left edges give the title a raised-button look. When
			// hovered, it is drawn flat in the selected colors.
			if (!_titleMouseOn)
			{
				graphics.DrawLine(QuoteDrawService.PenCommonButtonUpHighLightColor, _titleRect.Left, _titleRect.Top, _titleRect.Right - 1, _titleRect.Top);
				graphics.DrawLine(QuoteDrawService.PenCommonButtonUpHighLightColor, _titleRect.Left, _titleRect.Top, _titleRect.Left, _titleRect.Bottom - 1);
			}

			// Column captions are right-aligned in their fifth so they line up with the
			// right-aligned values drawn in the rows.
			graphics.DrawString("净流入", QuoteFontManager.CurrentQuoteFont.Font9, _capNetInMouseOn ? QuoteDrawService.BrushColorNewsSelected : QuoteDrawService.BrushColorHTabFontNormal, _capNetInRect, QuoteDrawService.StringFormat_VCenter_HRight);
			graphics.DrawString("当日增仓%", QuoteFontManager.CurrentQuoteFont.Font9, _zengCangMouseOn ? QuoteDrawService.BrushColorNewsSelected : QuoteDrawService.BrushColorHTabFontNormal, _zengCangRect, QuoteDrawService.StringFormat_VCenter_HRight);
			graphics.DrawString("3日增仓%", QuoteFontManager.CurrentQuoteFont.Font9, _zengCang3DMouseOn ? QuoteDrawService.BrushColorNewsSelected : QuoteDrawService.BrushColorHTabFontNormal, _zengCang3DRect, QuoteDrawService.StringFormat_VCenter_HRight);
			graphics.DrawString("5日增仓%", QuoteFontManager.CurrentQuoteFont.Font9, _zengCang5DMouseOn ? QuoteDrawService.BrushColorNewsSelected : QuoteDrawService.BrushColorHTabFontNormal, _zengCang5DRect, QuoteDrawService.StringFormat_VCenter_HRight);

			graphics.DrawLine(QuoteDrawService.PenColorInfopanelInnerTitleBkg, _headRect.X, _headRect.Y + _headRect.Height, _headRect.X + _headRect.Width, _headRect.Y + _headRect.Height);
			// Separator between the upper and lower lists, at the bottom edge of the last upper
			// row slot.
			graphics.DrawLine(QuoteDrawService.PenColorInfopanelInnerTitleBkg, _contentRect.X, _contentRect.Y + DynamicRowHeight * ViewCount, _contentRect.X + _contentRect.Width, _contentRect.Y + DynamicRowHeight * ViewCount);
			List<int> netInflowCodes = Dc.GetNetInflowData(true);
			// A null or empty list leaves the upper half blank; the lower list is drawn
			// independently of it.
			if (netInflowCodes != null && netInflowCodes.Count > 0)
			{
				string showText=string.Empty;
				SolidBrush fontBrush=QuoteDrawService.BrushColorNormal;
				// Draws at most ViewCount rows, fewer when the list is shorter.
				for (int i = 0; i < ViewCount && i < netInflowCodes.Count; i++)
				{
					// The name is drawn 2 px lower than the values in the same row.
					RectangleF rect = new RectangleF(_contentRect.X, _contentRect.Y + i * DynamicRowHeight+2, _contentRect.Width, DynamicRowHeight);
					graphics.DrawString(Dc.GetFieldDataString(netInflowCodes[i], FieldIndex.C_Name), QuoteFontManager.CurrentQuoteFont.Font12, SolveZa.Service.DrawTools.GetBrush(netInflowCodes[i], FieldIndex.C_Name), rect, QuoteDrawService.StringFormat_VCenter_HLeft);

					// Moves back up by those 2 px. This rect still spans the full width, so the
					// 5-day value right-aligns against the content's right edge in the fifth
					// column.
					rect = new RectangleF(rect.X, rect.Y-2, rect.Width, rect.Height);
					DalsaVexDataCore.ReadFieldInfo.GetFieldInfo(netInflowCodes[i], "ZengCangRangeDay5",out showText,out fontBrush);
					SolveZa.Service.DrawTools.DrawChineseAndNumber(graphics, showText, fontBrush, QuoteFontManager.CurrentQuoteFont.Font12, rect, QuoteDrawService.StringFormat_VCenter_HRight);

					// Each following value keeps the same left edge and only changes the width, so
					// right alignment ends it at column two, three or four. With width 392: 392 /
					// 5 * 2 = 156 px.
					rect = new RectangleF(rect.X, rect.Y, _contentRect.Width / 5 * 2, rect.Height);
					DalsaVexDataCore.ReadFieldInfo.GetFieldInfo(netInflowCodes[i], "MainNetFlow", out showText, out fontBrush);
					SolveZa.Service.DrawTools.DrawChineseAndNumber(graphics, showText, fontBrush, QuoteFontManager.CurrentQuoteFont.Font12, rect, QuoteDrawService.StringFormat_VCenter_HRight);

					rect = new RectangleF(rect.X, rect.Y, _contentRect.Width / 5 * 3, rect.Height);
					DalsaVexDataCore.ReadFieldInfo.GetFieldInfo(netInflowCodes[i], "ZengCangRange", out showText, out fontBrush);
					SolveZa.Service.DrawTools.DrawChineseAndNumber(graphics, showText, fontBrush, QuoteFontManager.CurrentQuoteFont.Font12, rect, QuoteDrawService.StringFormat_VCenter_HRight);

					rect = new RectangleF(rect.X, rect.Y, _contentRect.Width / 5 * 4, rect.Height);
					DalsaVexDataCore.ReadFieldInfo.GetFieldInfo(netInflowCodes[i], "ZengCangRangeDay3", out showText, out fontBrush);
					SolveZa.Service.DrawTools.DrawChineseAndNumber(graphics, showText, fontBrush, QuoteFontManager.CurrentQuoteFont.Font12, rect, QuoteDrawService.StringFormat_VCenter_HRight);

					// Row i is selected when CurrentRowIndex equals i + 1. The orange underline
					// sits 2 px above the row's bottom edge.
					if ((i + 1) == CurrentRowIndex)
					{
						graphics.DrawLine(QuoteDrawService.PenSelectedOrangeColor, _contentRect.X, _contentRect.Y + (i + 1) * DynamicRowHeight - 2, _contentRect.X + _contentRect.Width, _contentRect.Y + (i + 1) * DynamicRowHeight - 2);
					}
				}
			}


			List<int> netOutflowCodes = Dc.GetNetInflowData(false);
			if (netOutflowCodes != null && netOutflowCodes.Count > 0)
			{
				string showText = string.Empty;
				SolidBrush fontBrush = QuoteDrawService.BrushColorNormal;
				for (int i = 0; i < ViewCount && i < netOutflowCodes.Count; i++)
				{
					// Lower rows always start after ViewCount row slots, even if the upper list
					// had fewer entries.
					RectangleF rect = new RectangleF(_contentRect.X, _contentRect.Y + (i + ViewCount) * DynamicRowHeight + 2, _contentRect.Width, DynamicRowHeight);
					graphics.DrawString(Dc.GetFieldDataString(netOutflowCodes[i], FieldIndex.C_Name), QuoteFontManager.CurrentQuoteFont.Font12, SolveZa.Service.DrawTools.GetBrush(netOutflowCodes[i], FieldIndex.C_Name), rect, QuoteDrawService.StringFormat_VCenter_HLeft);

					rect = new RectangleF(rect.X, rect.Y - 2, rect.Width, rect.Height);
					DalsaVexDataCore.ReadFieldInfo.GetFieldInfo(netOutflowCodes[i], "ZengCangRangeDay5", out showText, out fontBrush);
					SolveZa.Service.DrawTools.DrawChineseAndNumber(graphics, showText, fontBrush, QuoteFontManager.CurrentQuoteFont.Font12, rect, QuoteDrawService.StringFormat_VCenter_HRight);

					rect = new RectangleF(rect.X, rect.Y, _contentRect.Width / 5 * 2, rect.Height);
					DalsaVexDataCore.ReadFieldInfo.GetFieldInfo(netOutflowCodes[i], "MainNetFlow", out showText, out fontBrush);
					SolveZa.Service.DrawTools.DrawChineseAndNumber(graphics, showText, fontBrush, QuoteFontManager.CurrentQuoteFont.Font12, rect, QuoteDrawService.StringFormat_VCenter_HRight);

					rect = new RectangleF(rect.X, rect.Y, _contentRect.Width / 5 * 3, rect.Height);
					DalsaVexDataCore.ReadFieldInfo.GetFieldInfo(netOutflowCodes[i], "ZengCangRange", out showText, out fontBrush);
					SolveZa.Service.DrawTools.DrawChineseAndNumber(graphics, showText, fontBrush, QuoteFontManager.CurrentQuoteFont.Font12, rect, QuoteDrawService.StringFormat_VCenter_HRight);

					rect = new RectangleF(rect.X, rect.Y, _contentRect.Width / 5 * 4, rect.Height);
					DalsaVexDataCore.ReadFieldInfo.GetFieldInfo(netOutflowCodes[i], "ZengCangRangeDay3", out showText, out fontBrush);
					SolveZa.Service.DrawTools.DrawChineseAndNumber(graphics, showText, fontBrush, QuoteFontManager.CurrentQuoteFont.Font12, rect, QuoteDrawService.StringFormat_VCenter_HRight);

					// Lower rows carry the indexes ViewCount + 1 to 2 * ViewCount.
					if ((i + 1 + ViewCount) == CurrentRowIndex)
					{
						graphics.DrawLine(QuoteDrawService.PenSelectedOrangeColor, _contentRect.X, _contentRect.Y + (i + ViewCount + 1) * DynamicRowHeight - 2, _contentRect.X + _contentRect.Width, _contentRect.Y + (i + ViewCount + 1) * DynamicRowHeight - 2);
					}
				}
			}
		}

		/// <summary>
		/// 鼠标移动事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void OnMouseMove(object sender, MouseEventArgs e)
		{
			base.OnMouseMove(sender, e);
			// Checked in order, and only the first header cell that contains the point is flagged.
			// A point over none of them clears all flags and restores the default cursor; this
			// includes the gap between the narrowed title and the net-inflow cell.
			if (_titleRect.Contains(e.Location))
			{
				_titleMouseOn = true;
				_capNetInMouseOn = false;
				_zengCangMouseOn = false;
				_zengCang3DMouseOn = false;
				_zengCang5DMouseOn = false;
				ParentControl.Cursor=Cursors.Hand;
			}
			else if (_capNetInRect.Contains(e.Location))
			{
				_titleMouseOn = false;
				_capNetInMouseOn = true;
				_zengCangMouseOn = false;
				_zengCang3DMouseOn = false;
				_zengCang5DMouseOn = false;
				ParentControl.Cursor = Cursors.Hand;
			}
			else if (_zengCangRect.Contains(e.Location))
			{
				_titleMouseOn = false;
				_capNetInMouseOn = false;
				_zengCangMouseOn = true;
				_zengCang3DMouseOn = false;
				_zengCang5DMouseOn = false;
				ParentControl.Cursor = Cursors.Hand;
			}
			else if (_zengCang3DRect.Contains(e.Location))
			{
				_titleMouseOn = false;
				_capNetInMouseOn = false;
				_zengCangMouseOn = false;
				_zengCang3DMouseOn = true;
				_zengCang5DMouseOn = false;
				ParentControl.Cursor = Cursors.Hand;
			}
			else if (_zengCang5DRect.Contains(e.Location))
			{
				_titleMouseOn = false;
				_capNetInMouseOn = false;
				_zengCangMouseOn = false;
				_zengCang3DMouseOn = false;
				_zengCang5DMouseOn = true;
				ParentControl.Cursor = Cursors.Hand;
			}
			else
			{
				_titleMouseOn = false;
				_capNetInMouseOn = false;
				_zengCangMouseOn = false;
				_zengCang3DMouseOn = false;
				_zengCang5DMouseOn = false;
				ParentControl.Cursor = Cursors.Default;
			}
			// Repaints on every move, not only when a flag changes.
			InvalidateRegion(this);
		}

		/// <summary>
		/// 键盘事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <returns></returns>
		public override bool OnKeyDown(object sender, KeyEventArgs e)
		{
			bool used = false;
			// Selection wraps within 1..2*ViewCount without looking at how many codes each list
			// holds. For ViewCount 5: Up from 1 gives 10, Down from 10 gives 1, and Down from 0
			// gives 1.
			int itemsNum = ViewCount*2;
			switch (e.KeyCode)
			{
				case Keys.Up:
					CurrentRowIndex = CurrentRowIndex - 1;
					if (CurrentRowIndex < 1)
					{
						CurrentRowIndex = itemsNum;
					}
					used = true;
					InvalidateRegion(this);
					break;
				case Keys.Down:
					CurrentRowIndex = CurrentRowIndex + 1;
					if (CurrentRowIndex > itemsNum)
					{
						CurrentRowIndex = 1;
					}
					used = true;
					InvalidateRegion(this);
					break;
				// Return is not handled here; like any other key it leaves used false.
				case Keys.Return:
					break;
				default:
					break;
			}
			// True only for Up and Down, which both change the selection and repaint.
			return used;
		}

		/// <summary>
		/// 鼠标按下事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void OnMouseDown(object sender, MouseEventArgs e)
		{
			base.OnMouseDown(sender, e);
			// A press inside the content selects a row, even one with no code drawn in it.
			if (_contentRect.Contains(e.Location))
			{
				CurrentRowIndex = CalculateRowIndex(e.X, e.Y);
			}
			// The title and the net-inflow caption open the same page. Each increase column opens
			// a list sorted descending by its own field.
			if (_titleRect.Contains(e.Location)||_capNetInRect.Contains(e.Location))
			{
				//资金流向
				string url = "EM://quoteloader?view=quotemainview&container=qm_shsz&blockBar=AStock&blockid=001004&reporttype=moneyFlow";
				GotoPage(url);
			}
			if (_zengCangRect.Contains(e.Location))
			{
				//当日增仓
				string url = "EM://quoteloader?view=quotemainview&container=qm_shsz&blockBar=AStock&blockid=001004&reporttype=positionChange&sortcolumn=ZengCangRange&sorttype=desc";
				GotoPage(url);
			}
			if (_zengCang3DRect.Contains(e.Location))
			{
				//3日增仓
				string url = "EM://quoteloader?view=quotemainview&container=qm_shsz&blockBar=AStock&blockid=001004&reporttype=positionChange&sortcolumn=ZengCangRangeDay3&sorttype=desc";
				GotoPage(url);
			}
			if (_zengCang5DRect.Contains(e.Location))
			{
				//5日增仓
				string url = "EM://quoteloader?view=quotemainview&container=qm_shsz&blockBar=AStock&blockid=001004&reporttype=positionChange&sortcolumn=ZengCangRangeDay5&sorttype=desc";
				GotoPage(url);
			}
			// Repaints after every press, whether or not anything changed.
			InvalidateRegion(this);
		}

		/// <summary>
		/// 鼠标双击
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void OnMouseDoubleClick(object sender, MouseEventArgs e)
		{
			// Only double clicks inside the content area open a code.
			if (!_contentRect.Contains(e.Location))
			{
				return;
			}
			// Uses the paint's 1-based numbering. For ViewCount 5, index 3 opens upper entry [2],
			// and index 7 opens lower entry [7 - 5 - 1] = [1].
			CurrentRowIndex = CalculateRowIndex(e.X, e.Y);
			// A row index above a list's count is checked against the list here, so a double
			// click on an empty row does nothing.
			if (CurrentRowIndex > 0)
			{
				if (CurrentRowIndex <= ViewCount)
				{
					List<int> netInflowCodes = Dc.GetNetInflowData(true);
					if (netInflowCodes != null && netInflowCodes.Count >= CurrentRowIndex)
					{
						string requestCode = string.Format("EM://quoteloader?view=quotestockview&type=trend&code={0}", netInflowCodes[CurrentRowIndex - 1]);
						GotoPage(requestCode);
					}
				}
				else
				{
					List<int> netOutflowCodes = Dc.GetNetInflowData(false);
					// Count > index - ViewCount - 1 is the bound that makes the element access
					// below valid.
					if (netOutflowCodes != null && netOutflowCodes.Count > CurrentRowIndex - ViewCount - 1)
					{
						string requestCode = string.Format("EM://quoteloader?view=quotestockview&type=trend&code={0}", netOutflowCodes[CurrentRowIndex - ViewCount - 1]);
						GotoPage(requestCode);
					}
				}
			}

		}

		/// <summary>
		/// 鼠标离开事件
		/// </summary>
		/// <param name="e"></param>
		public override void OnMouseLeave(MouseEventArgs e)
		{
			base.OnMouseLeave(e);
			// Clears every hover flag and the hand cursor, so the header returns to its normal
			// look.
			_titleMouseOn = false;
			_capNetInMouseOn = false;
			_zengCangMouseOn = false;
			_zengCang3DMouseOn = false;
			_zengCang5DMouseOn = false;
			ParentControl.Cursor=Cursors.Default;
			InvalidateRegion(this);
		}

		/// <summary>
		/// 通过鼠标的位置计算当前行索引
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		private int CalculateRowIndex(int x, int y)
		{
			// Starts at 1, so a y outside the row band (the content's top edge or below the last
			// row) still selects the first row.
			int index = 1;
			//x, y 判断相应的位置
			if (y > _contentRect.Y && y < ViewCount * DynamicRowHeight*2 + _contentRect.Y)
			{
				// Advances until row index's bottom edge reaches the offset. With DynamicRowHeight
				// 25 and offset 60: 60 > 25 gives 2, 60 > 50 gives 3, and 60 > 75 stops, so row 3
				// covers offsets 50 to 75.
				while ((y - _contentRect.Y) > index * DynamicRowHeight)
				{
					index++;
				}
			}
			return index;
		}
	}
}

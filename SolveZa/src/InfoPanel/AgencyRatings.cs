/*
 * Shows institutional ratings for the current Code as a header band followed by one row per item,
 * each row giving a month-day date, the rating text and the agency name. AddRequestPacket asks for
 * the data. Cm_DoCMReceiveData reloads the list when the matching response arrives, and
 * OnCodeChanged reloads it immediately; both then repaint. OnMouseMove records the hovered row and
 * whether the "[详]" link is hovered. DrawBackground uses that state to highlight, and OnMouseDown
 * uses it to open a report or a page. The link rectangle and the row-area rectangle come from
 * ContentRectangle and are rebuilt on every resize.
 */
namespace SolveZa.InfoPanel
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    using LorreNor;
    using SolveZa.Base;
    using SolveZa.Service;

    using EmQTCP;

    internal sealed class AgencyRatings : InfoPanelChartBase
    {
        Rectangle _moreRect;
        Rectangle _innerContentRect;
        /// <summary>
        /// Hovered row index set by OnMouseMove, -1 when none; OnMouseDown opens the row at this
        /// index.
        /// </summary>
        private int _mouseCurrentIndex = -1;
        private bool _moreSeleted;

        private List<OneInfoRateOrgItem> _data;

        public AgencyRatings()
            : base(false)
        {
            _data = new List<OneInfoRateOrgItem>();
            _moreRect = new Rectangle(ContentRectangle.X + ContentRectangle.Width / 2 + 16, ContentRectangle.Y + 2, 60, RowHeight);
            _innerContentRect = new Rectangle(ContentRectangle.X, ContentRectangle.Y + RowHeight, ContentRectangle.Width, ContentRectangle.Height - RowHeight);
            _moreSeleted = false;
        }

        public override string ChartName
        {
            get { return "agencyratings"; }
        }

        /// <summary>
        /// One visible row goes to the header, so the base count is reduced by one and clamped at
        /// 0.
        /// </summary>
        public override int VisibleDataRowCount
        {
            get
            {
                int count = base.VisibleDataRowCount - 1;

                if (count <= 0)
                {
                    return 0;
                }

                return count;
            }
        }

        /// <summary>
        /// No request is built while Code is 0; otherwise a single rating request is made for the
        /// current code.
        /// </summary>
        public override List<DataPacket> AddRequestPacket()
        {
            if (Code == 0)
            {
                return null;
            }

            List<DataPacket> reqPacket = new List<DataPacket>(0);
            ReqInfoRateOrgDataPacket tempData = new ReqInfoRateOrgDataPacket();
            tempData.Code = Code;
            reqPacket.Add(tempData);

            return reqPacket;
        }

        public override void Cm_DoCMReceiveData(Object sender, CMRecvDataEventArgs e)
        {
            // Responses for other packet types or for a code other than the current one are
            // ignored.
            if (e.DataPacket is ResInfoRateOrgDataPacket && ((ResInfoRateOrgDataPacket)e.DataPacket).Code == Code)
            {
                // Invoke needs an existing window handle; it runs InvalidateRegion on the thread
                // that owns ParentControl's handle.
                if (ParentControl.IsHandleCreated && ParentControl is CtrlCommon)
                {
                    _data = Dc.GetInfoRateOrg(Code);
                    SafeDrawChart sd = new SafeDrawChart(((CtrlCommon)ParentControl).InvalidateRegion);
                    ParentControl.Invoke(sd, this);
                }
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // Same formulas as the constructor: the link begins 16 px right of the content
            // midpoint and is 60 px wide (with a width of 300 it starts at X+166), and the row
            // area lies below the RowHeight header.
            _moreRect = new Rectangle(ContentRectangle.X + ContentRectangle.Width / 2 + 16, ContentRectangle.Y + 2, 60, RowHeight);
            _innerContentRect = new Rectangle(ContentRectangle.X, ContentRectangle.Y + RowHeight, ContentRectangle.Width, ContentRectangle.Height - RowHeight);
        }

        protected override void OnCodeChanged()
        {
            base.OnCodeChanged();
            _data = Dc.GetInfoRateOrg(Code);
            InvalidateRegion(this);
        }

        public override void DrawBackground(Graphics graphics)
        {
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, ClientRectangle);

            RectangleF rect;

            // The title band starts HorizontalPadding to the left of the content so it spans the
            // full client width.
            rect = new RectangleF(ContentRectangle.X - HorizontalPadding, ContentRectangle.Y, ClientRectangle.Width, RowHeight);
            graphics.FillRectangle(QuoteDrawService.BrushColorInfopanelInnerTitleBkg, rect);

            rect = new RectangleF(ContentRectangle.X, ContentRectangle.Y + 2, ContentRectangle.Width, RowHeight);
            graphics.DrawString("日期", QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HLeft);
            graphics.DrawString("机构名称", QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HRight);

            // The rating column is right-aligned to a point 20 px past the content midpoint,
            // between the left-aligned date and the right-aligned name.
            rect = new RectangleF(ContentRectangle.X, ContentRectangle.Y + 2, ContentRectangle.Width / 2 + 20, RowHeight);
            graphics.DrawString("评级", QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HRight);

            Brush moreBrush = new SolidBrush(Color.FromArgb(80, 80, 80));
            graphics.DrawString("[详]", QuoteFontManager.CurrentQuoteFont.Font9, _moreSeleted ? QuoteDrawService.BrushColorNewsSelected : moreBrush, _moreRect, QuoteDrawService.StringFormat_VCenter_HLeft);
            moreBrush.Dispose();
            moreBrush = null;

            if (Code != 0 && _data != null)
            {
                // Rows share the height left after a 21 px header; when VisibleDataRowCount is 0
                // the loop body never runs.
                float height = (ContentRectangle.Height - 21f) / VisibleDataRowCount;

                for (int i = 0; i < VisibleDataRowCount; i++)
                {
                    // This return leaves the whole method, which is harmless only because the rows
                    // are the last thing drawn.
                    if (i >= _data.Count)
                    {
                        return;
                    }

                    rect = new RectangleF(ContentRectangle.X, ContentRectangle.Y + i * height + 21f, ContentRectangle.Width, height);
                    // The last two digits give the day and the two digits before them give the
                    // month, each padded to two digits; 123456 is shown as 34-56.
                    int day = _data[i].Date % 100;
                    int month = ((_data[i].Date - day) % 10000 / 100);

                    DrawTools.DrawNumber(graphics, string.Format("{0}-{1}", month.ToString("D2"), day.ToString("D2")), QuoteDrawService.BrushColorNormal.Color,
                        rect, QuoteDrawService.StringFormat_VCenter_HLeft);

                    DrawTools.DrawChineseAndNumber(graphics, _data[i].MediaName, i == _mouseCurrentIndex ?
                        QuoteDrawService.BrushColorNewsSelected : QuoteDrawService.BrushColorInfopanelNormalWhite, QuoteFontManager.CurrentQuoteFont.Font10, rect,
                        QuoteDrawService.StringFormat_VCenter_HRight);

                    rect = new RectangleF(ContentRectangle.X, ContentRectangle.Y + i * height + 21f, ContentRectangle.Width / 2 + 20, height);
                    DrawTools.DrawChineseAndNumber(graphics, EnumUtility.GetEmRatingValueString(_data[i].EmratingValue), i == _mouseCurrentIndex ? QuoteDrawService.BrushColorNewsSelected : QuoteDrawService.BrushColorInfopanelNormalWhite,
                        QuoteFontManager.CurrentQuoteFont.Font10, rect, QuoteDrawService.StringFormat_VCenter_HRight);
                }
            }
        }

        public override void OnMouseDown(Object sender, MouseEventArgs e)
        {
            base.OnMouseDown(sender, e);

            // A click on a row relies on _mouseCurrentIndex left by the last mouse move rather
            // than on the click position.
            if (_innerContentRect.Contains(e.Location))
            {
                // 点击的是研报
                if (_data != null && _mouseCurrentIndex >= 0 && _mouseCurrentIndex < _data.Count)
                {
                    InfoMineTools.ShowReportContent(_data[_mouseCurrentIndex], _data);
                }
            }
            else if (_moreRect.Contains(e.Location))
            {
                // 点击的是转入"更多关于投资评级"
                string url = string.Format("http://reports.example/html_F9/index.html?securityCode={0}&LeftMenuId=init_tzViewPoint", Dc.GetFieldDataString(Code, FieldIndex.MarketAndCodeName));
                _AppControlBase.OpenPage("股票投资评级", url, false);
            }

        }

        public override void OnMouseMove(Object sender, MouseEventArgs e)
        {
            base.OnMouseMove(sender, e);


            if (_innerContentRect.Contains(e.Location))
            {
                _moreSeleted = false;
                // Hovering the rows always clears the link highlight; CalculateMouseIndex also
                // sets the cursor.
                _mouseCurrentIndex = CalculateMouseIndex(e.X, e.Y);
            }
            else if (_moreRect.Contains(e.Location))
            {
                ParentControl.Cursor = Cursors.Hand;
                _moreSeleted = true;
            }
            else
            {
                // 不属于上面两个区域
                ParentControl.Cursor = Cursors.Default;
                _moreSeleted = false;
            }

            // Every mouse move triggers a repaint, even when the state did not change.
            InvalidateRegion(this);
        }

        public override void OnMouseLeave(MouseEventArgs e)
        {
            // The state is cleared before the base call, which resets the cursor, so the repaint
            // shows no highlight.
            _mouseCurrentIndex = -1;
            _moreSeleted = false;
            base.OnMouseLeave(e);
            InvalidateRegion(this);
        }

        /// <summary>
        /// Row index counted in RowHeight steps from the top of the row area; both branches amount
        /// to floor division for non-negative offsets. With RowHeight 20 and y 45 px below the top,
        /// the remainder is 5 and (45-5)/20 gives row 2.
        /// </summary>
        public int CalculateMouseIndex(Int32 x, Int32 y)
        {
            int height = Convert.ToInt32(this.RowHeight);
            int indexRow = 0;
            int modRes = (y - _innerContentRect.Y) % height;

            if (modRes == 0)
            {
                indexRow = (y - _innerContentRect.Y) / height;
            }
            else
            {
                indexRow = ((y - _innerContentRect.Y) - modRes) / height;
            }

            // Rows beyond the loaded items give -1 and the default cursor; with no list loaded,
            // any non-negative row passes this check.
            if (indexRow < 0 || (_data != null && indexRow >= _data.Count))
            {
                ParentControl.Cursor = Cursors.Default;
                return -1;
            }

            // The strict comparisons exclude the top and left edge pixels, so those give -1 even
            // inside the row area.
            if (_data != null && _data.Count > 0 && x > _innerContentRect.X && x < (_innerContentRect.X + _innerContentRect.Width) && y > _innerContentRect.Y && y < (_innerContentRect.Y + _innerContentRect.Height))
            {
                ParentControl.Cursor = Cursors.Hand;
            }
            else
            {
                ParentControl.Cursor = Cursors.Default;
                indexRow = -1;
            }

            return indexRow;
        }

        public override void Dispose()
        {
            _data = null;
            base.Dispose();
        }
    }
}

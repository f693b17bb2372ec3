/*
 * Draws a profit forecast table for the current security code: a header row, then up to three
 * forecast years, each with its year, forecast earnings and forecast PE, plus a "[详]" link that
 * opens a details page. AddRequestPacket asks the server for forecast data. Cm_DoCMReceiveData
 * reacts to the reply by asking the parent control to repaint on its UI thread, and DrawBackground
 * then reads the cached records through Dc.GetProfitForecastOrg. The link rectangle _moreRect is
 * shared by drawing and the mouse handlers; it is computed in the constructor and again on every
 * resize, so both formulas must stay identical.
 */
using LorreNor;
using SolveZa.Base;
using SolveZa.Service;
using EmQTCP;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SolveZa.InfoPanel
{
    /// <summary>
    /// 盈利预测模块
    /// </summary>
    internal sealed class ProfitForecast : InfoPanelChartBase
    {
        #region Private
        /// <summary>
        /// Hit-test and text area of the "[详]" link, 60 pixels wide and one row high, starting 16
        /// pixels right of the content's horizontal middle; with ContentRectangle.X = 10 and Width
        /// = 200 it starts at x = 10 + 100 + 16 = 126.
        /// </summary>
        private Rectangle _moreRect;
        /// <summary>
        /// True while the pointer is over _moreRect; DrawBackground uses it to pick the highlighted
        /// brush for the link text.
        /// </summary>
        private bool _moreSelected;
        #endregion
        public ProfitForecast()
            : base(false)
        {
            IsFixedRowHeight = true;
            // Built from the ContentRectangle at construction time, so it holds only until the
            // size changes; OnSizeChanged repeats the same formula.
            _moreRect = new Rectangle(ContentRectangle.X + (ContentRectangle.Width / 2) + 16,
                ContentRectangle.Y + 2,
                60, RowHeight);
            _moreSelected = false;
        }
        public override string ChartName
        {
            get
            {
                return "profitforecast";
            }
        }

        public override int LayoutMinHeight
        {
            get
            {
                // One header row plus the three data rows DrawBackground can paint, with 3 extra
                // pixels; with MinRowHeight = 20 this gives 20 * 4 + 3 = 83.
                return MinRowHeight * 4 + 3;
            }
        }
        public override List<LorreNor.DataPacket> AddRequestPacket()
        {
            // Code 0 means no security is selected, and returning null sends no request;
            // DrawBackground likewise skips the data rows for code 0.
            if (Code == 0)
            {
                return null;
            }
            List<LorreNor.DataPacket> list = new List<DataPacket>(0);
            LorreNor.ReqNewProfitForecastDataPacket reqProforecastDp = new LorreNor.ReqNewProfitForecastDataPacket();
            reqProforecastDp.Code = Code;
            list.Add(reqProforecastDp);
            return list;
        }

        protected override void  OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Recomputed after the base has updated the layout, so the link follows the new
            // content width.
            _moreRect = new Rectangle(ContentRectangle.X + (ContentRectangle.Width / 2) + 16,
                ContentRectangle.Y + 2,
                60, RowHeight);
        }
        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            // Any forecast reply triggers a repaint without comparing its code to Code, because
            // drawing reads whatever Dc holds for the current code. Invoke runs InvalidateRegion
            // on the parent's UI thread and blocks this receiving thread until it returns; the
            // handle check keeps Invoke off a control that has no window yet.
            if (e.DataPacket is ResNewProfitForecastDataPacket && ParentControl.IsHandleCreated)
            {
                if (ParentControl is CtrlCommon)
                {
                    QuoteControlBase.SafeDrawChart del = ((CtrlCommon)ParentControl).InvalidateRegion;
                    ParentControl.Invoke(del, this);
                }
            }
        }

        public override void DrawBackground(Graphics graphics)
        {
            // Paints everything on each call, in order: background, header band, header captions
            // and link, then the data rows, so nothing from an earlier paint is kept.
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, ClientRectangle);

            //标题背景色
            Rectangle titleBkgRect = new Rectangle(ContentRectangle.X - HorizontalPadding, ContentRectangle.Y,
                ClientRectangle.Width, RowHeight);
            // The header band starts HorizontalPadding left of the content and spans the full
            // client width, so it also covers the padding.
            graphics.FillRectangle(QuoteDrawService.BrushColorInfopanelInnerTitleBkg, titleBkgRect);


            Rectangle titleTextRect = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 2,
                ContentRectangle.Width, RowHeight);
            graphics.DrawString("年份", QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushColorNormal, titleTextRect, QuoteDrawService.StringFormat_VCenter_HLeft);
            graphics.DrawString("预测PE", QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushColorNormal, titleTextRect, QuoteDrawService.StringFormat_VCenter_HRight);

            // Forecast earnings sit between year and PE: they are right-aligned in a rectangle
            // ending 20 pixels past the content's middle, so with Width = 200 their right edge is
            // at X + 120.
            Rectangle titleTextRect1 = new Rectangle(ContentRectangle.X, ContentRectangle.Y + 2,
                (ContentRectangle.Width / 2) + 20, RowHeight);
            graphics.DrawString("预测收益", QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushColorNormal, titleTextRect1, QuoteDrawService.StringFormat_VCenter_HRight);

            // A gray brush for the link's normal state, created and disposed on every paint.
            SolidBrush normalBrush = new SolidBrush(Color.FromArgb(80, 80, 80));
            graphics.DrawString("[详]", QuoteFontManager.CurrentQuoteFont.Font9, _moreSelected ? QuoteDrawService.BrushColorNewsSelected : normalBrush, _moreRect, QuoteDrawService.StringFormat_VCenter_HLeft);
            normalBrush.Dispose();
            normalBrush = null;
            
            if (Code != 0)
            {
                OneProfitForecastOrgDataRec profitForecast = Dc.GetProfitForecastOrg(Code);
                // Entry 0 of ProfitForecastData goes to the first row below the header, entry 1 to
                // the second and entry 2 to the third; entries past index 2 are not drawn, and an
                // empty list leaves only the header.
                if (profitForecast != null && profitForecast.ProfitForecastData.Count > 0)
                {
                    Rectangle row0_0Rect = new Rectangle(ContentRectangle.X,
                        ContentRectangle.Y + RowHeight,
                        ContentRectangle.Width, RowHeight);
                    DrawTools.DrawNumber(graphics, profitForecast.ProfitForecastData[0].PredictYear.ToString(), QuoteDrawService.BrushColorNormal.Color, row0_0Rect, QuoteDrawService.StringFormat_VCenter_HLeft);
                    // A PE or EPS of exactly 0 is shown as "---"; any other value is drawn with
                    // two decimals, so 12.345 becomes 12.35.
                    DrawTools.DrawNumber(graphics, (profitForecast.ProfitForecastData[0].PredictPe == 0.0f) ? "---" : profitForecast.ProfitForecastData[0].PredictPe.ToString("F2"), QuoteDrawService.BrushColorInfopanelNormalWhite.Color, row0_0Rect, QuoteDrawService.StringFormat_VCenter_HRight);

                    Rectangle row0_1Rect = new Rectangle(ContentRectangle.X,
                        ContentRectangle.Y + RowHeight,
                        (ContentRectangle.Width / 2) + 20, RowHeight);
                    DrawTools.DrawNumber(graphics, (profitForecast.ProfitForecastData[0].BasicEPS == 0.0f) ? "---" : profitForecast.ProfitForecastData[0].BasicEPS.ToString("F2"), QuoteDrawService.BrushColorInfopanelNormalWhite.Color, row0_1Rect, QuoteDrawService.StringFormat_VCenter_HRight);

                    // Each later row is guarded by the list count, so one or two records draw only
                    // those rows.
                    if (profitForecast.ProfitForecastData.Count > 1)
                    {
                        Rectangle row1_0Rect = new Rectangle(ContentRectangle.X,
                            ContentRectangle.Y + (2 * RowHeight),
                            ContentRectangle.Width, RowHeight);
                        DrawTools.DrawNumber(graphics, profitForecast.ProfitForecastData[1].PredictYear.ToString(), QuoteDrawService.BrushColorNormal.Color, row1_0Rect, QuoteDrawService.StringFormat_VCenter_HLeft);
                        DrawTools.DrawNumber(graphics, (profitForecast.ProfitForecastData[1].PredictPe == 0.0f) ? "---" : profitForecast.ProfitForecastData[1].PredictPe.ToString("F2"), QuoteDrawService.BrushColorInfopanelNormalWhite.Color, row1_0Rect, QuoteDrawService.StringFormat_VCenter_HRight);

                        Rectangle row1_1Rect = new Rectangle(ContentRectangle.X,
                            ContentRectangle.Y + (2 * RowHeight),
                            (ContentRectangle.Width / 2) + 20, RowHeight);
                        DrawTools.DrawNumber(graphics, (profitForecast.ProfitForecastData[1].BasicEPS == 0.0f) ? "---" : profitForecast.ProfitForecastData[1].BasicEPS.ToString("F2"), QuoteDrawService.BrushColorInfopanelNormalWhite.Color, row1_1Rect, QuoteDrawService.StringFormat_VCenter_HRight);
                    }
                    if (profitForecast.ProfitForecastData.Count > 2)
                    {
                        Rectangle row2_0Rect = new Rectangle(ContentRectangle.X,
                            ContentRectangle.Y + (3 * RowHeight),
                            ContentRectangle.Width, RowHeight);
                        DrawTools.DrawNumber(graphics, profitForecast.ProfitForecastData[2].PredictYear.ToString(), QuoteDrawService.BrushColorNormal.Color, row2_0Rect, QuoteDrawService.StringFormat_VCenter_HLeft);
                        DrawTools.DrawNumber(graphics, (profitForecast.ProfitForecastData[2].PredictPe == 0.0f) ? "---" : profitForecast.ProfitForecastData[2].PredictPe.ToString("F2"), QuoteDrawService.BrushColorInfopanelNormalWhite.Color, row2_0Rect, QuoteDrawService.StringFormat_VCenter_HRight);

                        Rectangle _row2_1Rect = new Rectangle(ContentRectangle.X,
                            ContentRectangle.Y + (3 * RowHeight),
                            (ContentRectangle.Width / 2) + 20, RowHeight);
                        DrawTools.DrawNumber(graphics, (profitForecast.ProfitForecastData[2].BasicEPS == 0.0f) ? "---" : profitForecast.ProfitForecastData[2].BasicEPS.ToString("F2"), QuoteDrawService.BrushColorInfopanelNormalWhite.Color, _row2_1Rect, QuoteDrawService.StringFormat_VCenter_HRight);
                    }
                }
            }
        }

        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(sender, e);
            // Every mouse move repaints the chart, whether or not the hover state changed.
            if (_moreRect.Contains(e.Location))
            {
                _moreSelected = true;
                ParentControl.Cursor = Cursors.Hand;
            }
            else
            {
                _moreSelected = false;
                ParentControl.Cursor = Cursors.Default;
            }
            InvalidateRegion(this);
        }
        public override void OnMouseLeave(MouseEventArgs e)
        {
            // Resets hover state and cursor on leave, since no further move event would clear
            // them.
            base.OnMouseLeave(e);
            _moreSelected = false;
            ParentControl.Cursor = Cursors.Default;
            InvalidateRegion(this);
        }

        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(sender, e);
            // The base handler runs for every press; only a press inside the link opens the page.
            if (_moreRect.Contains(e.Location))
            {
                // The page address carries the string stored in field F1201_PourceCode for Code,
                // not the numeric Code itself, and the page opens under the title "盈利预测".
                string url = string.Format("http://research.example/html_F9/index.html?securityCode={0}&LeftMenuId=init_gjProfitPredict", Dc.GetFieldDataString(Code, FieldIndex.F1201_PourceCode));
                _AppControlBase.OpenPage("盈利预测", url, false);
            }
        }
    }
}

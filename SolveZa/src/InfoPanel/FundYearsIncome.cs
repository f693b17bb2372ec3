/*
 * Draws a six-row panel of yearly returns for the current fund code, one row per year counting
 * back from the server year. Each row shows the year on the left, a bracketed field string at the
 * right edge, and a percentage value right-aligned at three fifths of the width, coloured by its
 * sign. The six rows repeat one pattern and differ only in their vertical offset and the pair of
 * field indexes they read.
 */
using System;
using System.Drawing;
using LorreNor;
using SolveZa.Service;

namespace SolveZa.InfoPanel
{
    /// <summary>
    /// 近年收益
    /// </summary>
    class FundYearsIncome : InfoPanelChartBase
    {
        public FundYearsIncome(): base(false)
        {
            // Lets the row height vary instead of staying fixed; the six-row layout relies on the
            // RowHeight value it receives.
            this.IsFixedRowHeight = false;
        }

        public override string ChartName
        {
            get { return "fundyearsincome"; }
        }

        public override int LayoutMinHeight
        {
            // Six rows of RowHeight each, matching LayoutRowCount and the six blocks drawn in
            // DrawBackground.
            get { return this.RowHeight * 6; }
        }

        public override int LayoutRowCount
        {
            get { return 6; }
        }

        public override void DrawBackground(System.Drawing.Graphics graphics)
        {
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, this.ClientRectangle);

            // Integer division by 10000 drops the last four decimal digits of ServerDate; the
            // result labels the first row and is reduced by one on each later row.
            var year = this.Dc.ServerDate / 10000;

            //---近1年收益
            Rectangle rect;
            rect = new Rectangle(this.ContentRectangle.X, this.ContentRectangle.Y,
                this.ContentRectangle.Width, this.RowHeight);

            DrawTools.DrawNumber(graphics, year.ToString(),
              QuoteDrawService.BrushColorNormal.Color, rect, QuoteDrawService.StringFormat_VCenter_HLeft);

            // An empty or null string is shown as a dash; otherwise it is wrapped in brackets and
            // drawn at the right edge of the full row.
            var capsUpLimited = Dc.GetFieldDataString(this.Code, FieldIndex.FUND_YEARINCOME_DATE0);
            DrawTools.DrawNumber(graphics, string.IsNullOrEmpty(capsUpLimited) ? "—" : string.Format("({0})", capsUpLimited),
                QuoteDrawService.BrushColorNormal.Color, rect, QuoteDrawService.StringFormat_VCenter_HRight);

            // The value area is narrower than the row so the percentage ends left of the bracketed
            // string; integer division rounds down, so a width of 203 gives 40 * 3 = 120.
            rect = new Rectangle(this.ContentRectangle.X, this.ContentRectangle.Y,
                (this.ContentRectangle.Width / 5) * 3, this.RowHeight);

            var capsDownLimited = Dc.GetFieldDataSingle(this.Code, FieldIndex.FUND_CALCULATE_INCOME0);
            // A value of exactly zero is shown as a dash instead of a percentage.
            if (capsDownLimited.Equals(0))
            {
                DrawTools.DrawNumber(graphics, "—",
                QuoteDrawService.BrushColorNormal.Color, rect, QuoteDrawService.StringFormat_VCenter_HRight);
            }
            else
            {
                // The "P" format multiplies by 100 and adds a percent sign, so 0.1234 is drawn as
                // about 12.34 %; positive values use the up brush and negative ones the down
                // brush.
                DrawTools.DrawNumber(graphics, capsDownLimited.ToString("P"),
                  capsDownLimited > 0 ? QuoteDrawService.BrushColorUp.Color : QuoteDrawService.BrushColorDown.Color,
                  rect, QuoteDrawService.StringFormat_VCenter_HRight);
            }




            //---近2年收益
            rect = new Rectangle(this.ContentRectangle.X, this.ContentRectangle.Y + this.RowHeight,
                this.ContentRectangle.Width, this.RowHeight);

            DrawTools.DrawNumber(graphics, (year - 1).ToString(),
              QuoteDrawService.BrushColorNormal.Color, rect, QuoteDrawService.StringFormat_VCenter_HLeft);

            capsUpLimited = Dc.GetFieldDataString(this.Code, FieldIndex.FUND_YEARINCOME_DATE1);
            DrawTools.DrawNumber(graphics, string.IsNullOrEmpty(capsUpLimited) ? "—" : string.Format("({0})", capsUpLimited),
                QuoteDrawService.BrushColorNormal.Color, rect, QuoteDrawService.StringFormat_VCenter_HRight);

            rect = new Rectangle(this.ContentRectangle.X, this.ContentRectangle.Y + this.RowHeight,
                (this.ContentRectangle.Width / 5) * 3, this.RowHeight);

            capsDownLimited = Dc.GetFieldDataSingle(this.Code, FieldIndex.FUND_CALCULATE_INCOME1);
            if (capsDownLimited.Equals(0))
            {
                DrawTools.DrawNumber(graphics, "—",
                QuoteDrawService.BrushColorNormal.Color, rect, QuoteDrawService.StringFormat_VCenter_HRight);
            }
            else
            {
                DrawTools.DrawNumber(graphics, capsDownLimited.ToString("P"),
                  capsDownLimited > 0 ? QuoteDrawService.BrushColorUp.Color : QuoteDrawService.BrushColorDown.Color,
                  rect, QuoteDrawService.StringFormat_VCenter_HRight);
            }


            //---近3年收益
            rect = new Rectangle(this.ContentRectangle.X, this.ContentRectangle.Y + 2 * this.RowHeight,
                this.ContentRectangle.Width, this.RowHeight);

            DrawTools.DrawNumber(graphics, (year - 2).ToString(),
              QuoteDrawService.BrushColorNormal.Color, rect, QuoteDrawService.StringFormat_VCenter_HLeft);

            capsUpLimited = Dc.GetFieldDataString(this.Code, FieldIndex.FUND_YEARINCOME_DATE2);
            DrawTools.DrawNumber(graphics, string.IsNullOrEmpty(capsUpLimited) ? "—" : string.Format("({0})", capsUpLimited),
                QuoteDrawService.BrushColorNormal.Color, rect, QuoteDrawService.StringFormat_VCenter_HRight);

            rect = new Rectangle(this.ContentRectangle.X, this.ContentRectangle.Y + 2 * this.RowHeight,
                (this.ContentRectangle.Width / 5) * 3, this.RowHeight);

            capsDownLimited = Dc.GetFieldDataSingle(this.Code, FieldIndex.FUND_CALCULATE_INCOME2);
            if (capsDownLimited.Equals(0))
            {
                DrawTools.DrawNumber(graphics, "—",
                QuoteDrawService.BrushColorNormal.Color, rect, QuoteDrawService.StringFormat_VCenter_HRight);
            }
            else
            {
                DrawTools.DrawNumber(graphics, capsDownLimited.ToString("P"),
                  capsDownLimited > 0 ? QuoteDrawService.BrushColorUp.Color : QuoteDrawService.BrushColorDown.Color,
                  rect, QuoteDrawService.StringFormat_VCenter_HRight);
            }


            //---近4年收益
            rect = new Rectangle(this.ContentRectangle.X, this.ContentRectangle.Y + 3 * this.RowHeight,
                this.ContentRectangle.Width, this.RowHeight);

            DrawTools.DrawNumber(graphics, (year - 3).ToString(),
              QuoteDrawService.BrushColorNormal.Color, rect, QuoteDrawService.StringFormat_VCenter_HLeft);

            capsUpLimited = Dc.GetFieldDataString(this.Code, FieldIndex.FUND_YEARINCOME_DATE3);
            DrawTools.DrawNumber(graphics, string.IsNullOrEmpty(capsUpLimited) ? "—" : string.Format("({0})", capsUpLimited),
                QuoteDrawService.BrushColorNormal.Color, rect, QuoteDrawService.StringFormat_VCenter_HRight);

            rect = new Rectangle(this.ContentRectangle.X, this.ContentRectangle.Y + 3 * this.RowHeight,
                (this.ContentRectangle.Width / 5) * 3, this.RowHeight);

            capsDownLimited = Dc.GetFieldDataSingle(this.Code, FieldIndex.FUND_CALCULATE_INCOME3);
            if (capsDownLimited.Equals(0))
            {
                DrawTools.DrawNumber(graphics, "—",
                QuoteDrawService.BrushColorNormal.Color, rect, QuoteDrawService.StringFormat_VCenter_HRight);
            }
            else
            {
                DrawTools.DrawNumber(graphics, capsDownLimited.ToString("P"),
                  capsDownLimited > 0 ? QuoteDrawService.BrushColorUp.Color : QuoteDrawService.BrushColorDown.Color,
                  rect, QuoteDrawService.StringFormat_VCenter_HRight);
            }


            //---近5年收益
            rect = new Rectangle(this.ContentRectangle.X, this.ContentRectangle.Y + 4 * this.RowHeight,
                this.ContentRectangle.Width, this.RowHeight);

            DrawTools.DrawNumber(graphics, (year - 4).ToString(),
              QuoteDrawService.BrushColorNormal.Color, rect, QuoteDrawService.StringFormat_VCenter_HLeft);

            capsUpLimited = Dc.GetFieldDataString(this.Code, FieldIndex.FUND_YEARINCOME_DATE4);
            DrawTools.DrawNumber(graphics, string.IsNullOrEmpty(capsUpLimited) ? "—" : string.Format("({0})", capsUpLimited),
                QuoteDrawService.BrushColorNormal.Color, rect, QuoteDrawService.StringFormat_VCenter_HRight);

            rect = new Rectangle(this.ContentRectangle.X, this.ContentRectangle.Y + 4 * this.RowHeight,
                (this.ContentRectangle.Width / 5) * 3, this.RowHeight);

            capsDownLimited = Dc.GetFieldDataSingle(this.Code, FieldIndex.FUND_CALCULATE_INCOME4);
            if (capsDownLimited.Equals(0))
            {
                DrawTools.DrawNumber(graphics, "—",
                QuoteDrawService.BrushColorNormal.Color, rect, QuoteDrawService.StringFormat_VCenter_HRight);
            }
            else
            {
                DrawTools.DrawNumber(graphics, capsDownLimited.ToString("P"),
                  capsDownLimited > 0 ? QuoteDrawService.BrushColorUp.Color : QuoteDrawService.BrushColorDown.Color,
                  rect, QuoteDrawService.StringFormat_VCenter_HRight);
            }


            //---近6年收益
            rect = new Rectangle(this.ContentRectangle.X, this.ContentRectangle.Y + 5 * this.RowHeight,
                this.ContentRectangle.Width, this.RowHeight);

            DrawTools.DrawNumber(graphics, (year - 5).ToString(),
              QuoteDrawService.BrushColorNormal.Color, rect, QuoteDrawService.StringFormat_VCenter_HLeft);

            capsUpLimited = Dc.GetFieldDataString(this.Code, FieldIndex.FUND_YEARINCOME_DATE5);
            DrawTools.DrawNumber(graphics, string.IsNullOrEmpty(capsUpLimited) ? "—" : string.Format("({0})", capsUpLimited),
                QuoteDrawService.BrushColorNormal.Color, rect, QuoteDrawService.StringFormat_VCenter_HRight);

            rect = new Rectangle(this.ContentRectangle.X, this.ContentRectangle.Y + 5 * this.RowHeight,
                (this.ContentRectangle.Width / 5) * 3, this.RowHeight);

            capsDownLimited = Dc.GetFieldDataSingle(this.Code, FieldIndex.FUND_CALCULATE_INCOME5);
            if (capsDownLimited.Equals(0))
            {
                DrawTools.DrawNumber(graphics, "—",
                QuoteDrawService.BrushColorNormal.Color, rect, QuoteDrawService.StringFormat_VCenter_HRight);
                // This is the final row, so returning here only skips the percentage drawing that
                // follows.
                return;
            }

            DrawTools.DrawNumber(graphics, capsDownLimited.ToString("P"),
                  capsDownLimited > 0 ? QuoteDrawService.BrushColorUp.Color : QuoteDrawService.BrushColorDown.Color,
                  rect, QuoteDrawService.StringFormat_VCenter_HRight);
        }
    }
}

/*
 * Paints a scrolling list of short-line records, one row per record, with time, name and type
 * columns whose brush depends on each record's SlType.
 */
using LorreNor;
using System.Collections.Generic;
using System.Drawing;

namespace SolveZa.Transactions
{
    public class TransactionSingleChart : Base.QuoteChartBase
    {
        /// <summary>
        /// Row height is the small quote font's height plus 2 px of spacing, and every row's offset
        /// is a multiple of it.
        /// </summary>
        protected int ItemHeight
        {
            get
            {
                return QuoteFontManager.CurrentQuoteFont.Font8.Height + 2;
            }
        }

        public void DrawData(List<OneShortLineDataRec> data, Graphics graphics,
                int startindex, int viewCount, int mouseIndex)
        {
            RectangleF Rectf;

            int length = data.Count;
            if (length == 0)
                return;

            int i;
            int j = 0;
            // Rows start at startindex and stop after viewCount rows or at the end of the list. j
            // is the row's position on screen, so mouseIndex counts from the first visible row.
            for (i = startindex, j = 0; (i < length && j < viewCount); i++, j++)
            {
                //时间
                if (j == mouseIndex)
                {
                    Rectf = new RectangleF(new PointF(ClientRectangle.X, ClientRectangle.Y + j * ItemHeight), new SizeF(ClientRectangle.Width, ItemHeight));
                    graphics.FillRectangle(QuoteDrawService.BrushColorBlue, Rectf);
                }
                // The columns split the width into 35%, 35% and 30% for time, name and type.
                Rectf = new RectangleF(new PointF(ClientRectangle.X, ClientRectangle.Y + j * ItemHeight),
                        new SizeF(0.35f * ClientRectangle.Width, ItemHeight));
                // Time is stored as an HHMMSS integer: 93005 gives hour 9, minute 30 and second 5,
                // which prints as 09:30:05.
                int hour = data[i].Time / 10000;
                int minute = (data[i].Time - 10000 * hour) / 100;
                int second = data[i].Time - 10000 * hour - 100 * minute;

                graphics.DrawString(string.Format("{0:D2}:{1:D2}:{2:D2}", hour, minute, second), QuoteFontManager.CurrentQuoteFont.Font8,
                          QuoteDrawService.GetShortLineBrush(data[i].SlType), Rectf, QuoteDrawService.StringFormat_VCenter_HLeft);

                //名称
                Rectf = new RectangleF(new PointF((ClientRectangle.X + 0.35f * ClientRectangle.Width), ClientRectangle.Y + j * ItemHeight),
                        new SizeF(0.35f * ClientRectangle.Width, ItemHeight));
                string value = Dc.GetFieldDataString(data[i].Code, FieldIndex.CSName);
                // The type column is drawn only when the name lookup returns text, so a record
                // with no name shows just its time.
                if (!string.IsNullOrEmpty(value))
                {
                    graphics.DrawString(value, QuoteFontManager.CurrentQuoteFont.Font8,
                         QuoteDrawService.GetShortLineBrush(data[i].SlType), Rectf, QuoteDrawService.StringFormat_VCenter_HLeft);

                    //类型
                    Rectf = new RectangleF(new PointF((ClientRectangle.X + 0.7f * ClientRectangle.Width), ClientRectangle.Y + j * ItemHeight),
                      new SizeF(0.3f * ClientRectangle.Width, ItemHeight));
                    graphics.DrawString(EnumUtility.GetShortLineTypeString(data[i].SlType), QuoteFontManager.CurrentQuoteFont.Font8,
                            QuoteDrawService.GetShortLineBrush(data[i].SlType), Rectf, QuoteDrawService.StringFormat_VCenter_HLeft);
                }
            }
        }
    }
}

/*
 * Paints one side (buy or sell) of a stock's order queue onto a control: a title row, a level-one
 * summary row, a grid of queued order volumes ten to a row, and then price and volume rows for
 * levels two through five. DrawChart takes level prices and volumes from the order-detail record
 * returned by Dc.GetNStockOrderDetailLev2Data. DrawChart2 reads them as single fields through
 * Dc.GetFieldDataSingle and Dc.GetFieldDataInt32. Both use the same row geometry built from
 * ContentY, RowHeight and ItemWidth, and both treat startindex as a scroll offset in whole rows.
 * LayoutRowCount reports how many rows the content needs, and mouse-wheel input is passed on to
 * subscribers of MouseWheelEvent.
 */
#region

using System;
using System.Collections.Generic;
using LorreNor;
using SolveZa.Service;
using SolveZa.Base;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace SolveZa.OrderQueue
{
    /// <summary>
    /// Keeps the security code and side given at construction for the row count; the two draw
    /// methods take their own data, side and code arguments instead of reading these fields, so the
    /// caller decides what each paint shows.
    /// </summary>
    public class OrderQueueChart : QuoteControlBase
    {
        private int _layoutRowCount = 0;

        #region 行数

        /// <summary>
        /// Recomputed from current Dc data on every read, so the value follows updates to the queue
        /// and depth data.
        /// </summary>
        public override int LayoutRowCount
        {
            get
            {
                return GetRowCount();
            }
        }

        /// <summary>
        /// Adds rows for depth levels to rows for the queue grid. With more than four levels on
        /// this side it counts 5, with 1 to 4 levels it counts one fewer than the level count, and
        /// with no levels or no record it counts 0. Queue rows are ShowOrderNum divided by ten,
        /// rounded up. Example: 5 levels and ShowOrderNum 23 give 5 + 3 = 8. The side comes from
        /// the _isBuy field, and the title row is not counted here.
        /// </summary>
        private int GetRowCount()
        {
            // With Code 0 no data is queried and the count is zero.
            if (Code == 0) return 0;

            int detailItem = 0;
            OrderQueueDataRec oqData = Dc.GetOrderQueueData(Code, _isBuy);
            StockOrderDetailDataRec or = Dc.GetNStockOrderDetailLev2Data(Code);
            List<OneOrderDetail> price;
            if (or != null)
            {
                // A null detail record leaves detailItem at 0.
                price = _isBuy ? or.BuyDetail : or.SellDetail;
                if (price.Count > 4)
                {
                    detailItem = 5;
                }
                else if (price.Count > 0)
                {
                    detailItem = price.Count - 1;
                }
            }

            // A null queue record adds no rows. The ceiling matches the ten cells per row in the
            // draw loops: 10 orders fill one row, 11 need two.
            int volReportNum = oqData != null ? (int)Math.Ceiling(oqData.ShowOrderNum / 10.0) : 0;

            return detailItem + volReportNum;
        }

        #endregion



        /// <summary>
        /// Handlers return a Boolean, but OnMouseWheel discards it.
        /// </summary>
        public delegate Boolean MouseWheelDelegate(object sender, MouseEventArgs args);
        /// <summary>
        /// Backing delegate for MouseWheelEvent; it is null while nobody is subscribed, which
        /// OnMouseWheel checks before invoking it.
        /// </summary>
        private event MouseWheelDelegate fr;

        /// <summary>
        /// Lets outside code subscribe and unsubscribe while only this class can invoke the
        /// handlers.
        /// </summary>
        public event MouseWheelDelegate MouseWheelEvent
        {
            add
            {
                fr += value;
            }
            remove
            {
                fr -= value;
            }
        }

        /// <summary>
        /// Read by GetRowCount; DrawChart and DrawChart2 use their own code argument instead.
        /// </summary>
        public int Code;

        /// <summary>
        /// Only stores the code and side; no data is fetched here.
        /// </summary>
        public OrderQueueChart(int code, bool isBuy)
        {
            Code = code;
            _isBuy = isBuy;
        }

        /// <summary>
        /// Top of row 0, inset 2 pixels from the client area; every row's Y is ContentY plus its
        /// row index times RowHeight.
        /// </summary>
        private int ContentY
        {
            get
            {
                return this.ClientRectangle.Y + 2;
            }
        }

        /// <summary>
        /// Width of one queue cell, a tenth of the client width, so ten cells fill a row; a
        /// 400-pixel-wide control gives 40-pixel cells. It also offsets the order-count text in the
        /// level-one row.
        /// </summary>
        private float ItemWidth
        {
            get
            {
                return this.ClientRectangle.Width / 10f;
            }
        }

        /// <summary>
        /// Selects BuyDetail or SellDetail in GetRowCount only.
        /// </summary>
        bool _isBuy;

        /// <summary>
        /// Uses the level-two order detail record for level prices and volumes. A startindex of 0
        /// or less shows the title, the level-one row and the grid from its first order. A value n
        /// of 1 or more hides the level-one row and starts the grid at order (n - 1) * 10 in row 1.
        /// The level rows two to five follow the grid and move up by startindex rows. When data is
        /// null only the title is drawn.
        /// </summary>
        public void DrawChart(Graphics graphics, OrderQueueDataRec data, int startindex, bool isBuy, int code)
        {
            string showName = isBuy ? "买" : "卖";

            // Row 0 holds a centered title and a splitter line along its bottom edge; it is drawn
            // before the null check so an empty queue still shows its heading.
            var position = new RectangleF(this.ClientRectangle.X, this.ContentY, this.ClientRectangle.Width, this.RowHeight);
            graphics.DrawString(String.Format("委{0}队列", showName), QuoteFontManager.CurrentQuoteFont.Font10B, QuoteDrawService.BrushColorNormal, position, QuoteDrawService.StringFormat_VCenter_HCenter);
            graphics.DrawLine(QuoteDrawService.PenColorOrderQueueSpliter, position.X, position.Y + position.Height, position.X + position.Width, position.Y + position.Height);

            if (data == null) return;

            // The previous close is the reference GetColor uses to color each level price.
            var preClose = Dc.GetFieldDataSingle(code, FieldIndex._Last_close);
            var priceAccuracy = SecurityAttribute.GetPriceAccuracy(code);
            var detailsData = Dc.GetNStockOrderDetailLev2Data(code);
            // Number of depth levels on the drawn side, 0 when no detail record exists. Each level
            // below draws its price and volume only when this count reaches past its index, so a
            // missing level shows just its label.
            var detailCount = detailsData == null ? 0 : (isBuy ? detailsData.BuyDetail.Count : detailsData.SellDetail.Count);

            //一档数据
            if (startindex < 1)
            {
                position = new RectangleF(this.ClientRectangle.X, this.ContentY + this.RowHeight, this.ClientRectangle.Width, this.RowHeight);
                DrawTools.DrawSongFontText(graphics, String.Format("{0}一", showName), QuoteDrawService.BrushColorNormal.Color, position, QuoteDrawService.StringFormat_VCenter_HLeft, QuoteFontManager.CurrentQuoteFont.Font10);
                // The level-one row uses fixed offsets: label at the left edge, price 40 pixels
                // in, volume 100 pixels in, then order count and average after ItemWidth + 100 and
                // ItemWidth + 180.
                position = new RectangleF(this.ClientRectangle.X + 40, this.ContentY + this.RowHeight, this.ClientRectangle.Width / 2 - 40, this.RowHeight);
                // The entry at index 0 is the level-one price, colored by comparing it with
                // preClose in GetColor.
                if (detailCount > 0)
                    DrawTools.DrawNumber(graphics, isBuy ? detailsData.BuyDetail[0].Price.ToString(priceAccuracy) : detailsData.SellDetail[0].Price.ToString(priceAccuracy), GetColor(isBuy ? detailsData.BuyDetail[0].Price : detailsData.SellDetail[0].Price, preClose), position, QuoteDrawService.StringFormat_VCenter_HLeft);

                position = new RectangleF(this.ClientRectangle.X + 100, this.ContentY + this.RowHeight, this.ClientRectangle.Width - 100, this.RowHeight);

                // Volumes are divided by 100 before display, so a raw 12340 shows as 123.
                if (detailCount > 0)
                    DrawTools.DrawNumber(graphics, isBuy ? (detailsData.BuyDetail[0].Volume / 100f).ToString("F0") : (detailsData.SellDetail[0].Volume / 100f).ToString("F0"), QuoteDrawService.BrushColorVolumn.Color, position, QuoteDrawService.StringFormat_VCenter_HLeft);

                position = new RectangleF(this.ClientRectangle.X + ItemWidth + 100, this.ContentY + this.RowHeight, this.ClientRectangle.Width - ItemWidth - 100, this.RowHeight);
                DrawTools.DrawChineseAndNumber(graphics, data.TotalOrderNum.ToString() + "笔", QuoteDrawService.BrushColorSame, QuoteFontManager.CurrentQuoteFont.Font10, position, QuoteDrawService.StringFormat_VCenter_HLeft);

                // Skipped when TotalOrderNum is 0, which would otherwise be a division by zero.
                if (data.TotalOrderNum != 0)
                {
                    position = new RectangleF(this.ClientRectangle.X + ItemWidth + 180, this.ContentY + this.RowHeight, this.ClientRectangle.Width - 180 - ItemWidth, this.RowHeight);
                    var tempSellVolume = 0d;
                    data.ItemDatas.ForEach(a => tempSellVolume += a.Volume);
                    // Average size per order is the sum of every item's Volume, divided by 100 and
                    // then by TotalOrderNum, shown with one decimal. Example: items of 30000 and
                    // 10000 with TotalOrderNum 2 give 40000 / 100 / 2 = 200.0. The sum runs over
                    // all of ItemDatas, not only the first ShowOrderNum entries.
                    DrawTools.DrawChineseAndNumber(graphics, (tempSellVolume / 100 / data.TotalOrderNum).ToString("F1") + "手/笔", QuoteDrawService.BrushColorSame, QuoteFontManager.CurrentQuoteFont.Font10, position, QuoteDrawService.StringFormat_VCenter_HLeft);
                }
            }

            //列表
            var columnIndex = 0;//图形列索引
            // The grid starts in row 2, below the level-one row, or in row 1 when that row is
            // scrolled away.
            var rowNum = startindex < 1 ? 2 : 1;//当前图形行索引
            // Each scroll step past the first skips ten orders, which is one grid row. The loop
            // indexes ItemDatas up to ShowOrderNum - 1, so ItemDatas must hold at least
            // ShowOrderNum entries.
            for (var index = startindex < 1 ? 0 : (startindex - 1) * 10; index < data.ShowOrderNum; index++)
            {

                // The number shown in a cell is the raw Volume divided by 100.
                var volumes = data.ItemDatas[index].Volume / 100;


                // Cell width fits the text plus 4 pixels of padding and is capped at ItemWidth, so
                // a long number cannot spill into the next column.
                var size = graphics.MeasureString(volumes.ToString(), QuoteFontManager.CurrentQuoteFont.Font10);
                float width = size.Width + 4;

                if (width > ItemWidth) width = ItemWidth;


                // Each cell is right-aligned in its column, with left edge X + ItemWidth *
                // columnIndex + 1 + ItemWidth - width. Example: ItemWidth 40, column 2 and width
                // 30 give X + 80 + 1 + 10 = X + 91.
                position = new RectangleF(this.ClientRectangle.X + ItemWidth * columnIndex + 1 + ItemWidth - width, this.ContentY + rowNum * this.RowHeight, width, this.RowHeight);

                switch (data.ItemDatas[index].Status)
                {
                    case OrderQueueItemStatus.NoOrder:
                        {
                            // The continue also skips the column advance at the end of the loop,
                            // so a NoOrder item takes no cell and the next order fills the same
                            // column.
                            continue;
                        }
                    case OrderQueueItemStatus.New:
                        {
                            graphics.FillRectangle(QuoteDrawService.BrushColorOrderQueueNew, position);
                            break;
                        }
                    case OrderQueueItemStatus.Revoke:
                        {
                            graphics.FillRectangle(QuoteDrawService.BrushColorOrderQueueCancel, position);
                            break;
                        }
                    case OrderQueueItemStatus.Part:
                        {
                            // Part items carry a DealVolume. The dealt amount is shown in a
                            // bordered box one row above the cell, starting at the cell's left
                            // edge and sized to its text.
                            var tempItemData = data.ItemDatas[index] as OrderQueuePartDealItem;
                            var tempText = "成交" + (tempItemData.DealVolume / 100f).ToString("F0");
                            float partDealWidth = graphics.MeasureString(tempText, QuoteFontManager.CurrentQuoteFont.Font9).Width + 4;
                            // Rectangle takes integers, so the float position is rounded with
                            // Convert.ToInt32.
                            var partDealRect = new System.Drawing.Rectangle(Convert.ToInt32(position.X), Convert.ToInt32(position.Y - RowHeight), Convert.ToInt32(partDealWidth), Convert.ToInt32(RowHeight));
                            graphics.FillRectangle(QuoteDrawService.BrushColorOrderQueuePartDealFill, partDealRect);
                            graphics.DrawString(tempText, QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushColorVolumn, partDealRect, QuoteDrawService.StringFormat_VBottom_HLeft);
                            graphics.DrawRectangle(QuoteDrawService.PenColorOrderQueuePartDealBorder, partDealRect);
                            break;
                        }
                }

                // Size highlights are painted after the status fill, so an order of 1000 or more
                // after the division by 100 shows the size color over the New or Revoke color.
                // Orders of 5000 and more get a separate color.
                if (volumes >= 5000)
                {
                    graphics.FillRectangle(QuoteDrawService.BrushColorOrderQueue5KAbove, position);
                }
                else if (volumes >= 1000)
                {
                    graphics.FillRectangle(QuoteDrawService.BrushColorOrderQueueKAbove, position);
                }

                // Revoked orders draw their number in the background color; the others use the up
                // color on the buy side and the down color on the sell side.
                DrawTools.DrawNumber(graphics, volumes.ToString("D0"), data.ItemDatas[index].Status == OrderQueueItemStatus.Revoke ? QuoteDrawService.BrushColorBackGround.Color : isBuy ? QuoteDrawService.BrushColorUp.Color : QuoteDrawService.BrushColorDown.Color, position, QuoteDrawService.StringFormat_VCenter_HCenter);

                // After column 9, the tenth cell, the next cell goes to column 0 of the following
                // row; setting -1 cancels the increment below.
                if (columnIndex % 10 == 9)
                {
                    rowNum++;
                    columnIndex = -1;
                }
                columnIndex++;
            }


            //除一档以外明细数据
            int rowIndex = Convert.ToInt32(Math.Ceiling((double)(data.ShowOrderNum / 10f))) + 2 + (startindex * -1);
            //二档
            position = new RectangleF(this.ClientRectangle.X, this.ContentY + rowIndex * this.RowHeight, this.ClientRectangle.Width / 2, this.RowHeight);

            // Level two sits just below the grid, at row ceil(ShowOrderNum / 10) + 2 - startindex.
            // Example: 23 orders with startindex 0 give 3 + 2 = 5, after the title, level one and
            // three grid rows. With startindex 2 the grid shows orders 10 to 22 in rows 1 and 2,
            // and the formula gives 3.
            DrawTools.DrawSongFontText(graphics, String.Format("{0}二", showName), QuoteDrawService.BrushColorNormal.Color, position, QuoteDrawService.StringFormat_VCenter_HLeft, QuoteFontManager.CurrentQuoteFont.Font10);
            position = new RectangleF(this.ClientRectangle.X + 40, this.ContentY + rowIndex * this.RowHeight, this.ClientRectangle.Width / 2 - 40, this.RowHeight);

            if (detailCount > 1)
                DrawTools.DrawNumber(graphics, isBuy ? detailsData.BuyDetail[1].Price.ToString(priceAccuracy) : detailsData.SellDetail[1].Price.ToString(priceAccuracy), GetColor(isBuy ? detailsData.BuyDetail[1].Price : detailsData.SellDetail[1].Price, preClose), position, QuoteDrawService.StringFormat_VCenter_HLeft);

            // rowIndex++ is a post-increment, so this volume uses the current row and the next
            // level's label starts one row lower. Levels three to five repeat the same pattern.
            position = new RectangleF(this.ClientRectangle.X + 100, this.ContentY + rowIndex++ * this.RowHeight, this.ClientRectangle.Width / 2 - 100, this.RowHeight);

            if (detailCount > 1)
                DrawTools.DrawNumber(graphics, isBuy ? (detailsData.BuyDetail[1].Volume / 100f).ToString("F0") : (detailsData.SellDetail[1].Volume / 100f).ToString("F0"), QuoteDrawService.BrushColorVolumn.Color, position, QuoteDrawService.StringFormat_VCenter_HLeft);
            //三档
            position = new RectangleF(this.ClientRectangle.X, this.ContentY + rowIndex * this.RowHeight, this.ClientRectangle.Width / 2, this.RowHeight);
            DrawTools.DrawSongFontText(graphics, String.Format("{0}三", showName), QuoteDrawService.BrushColorNormal.Color, position, QuoteDrawService.StringFormat_VCenter_HLeft, QuoteFontManager.CurrentQuoteFont.Font10);
            position = new RectangleF(this.ClientRectangle.X + 40, this.ContentY + rowIndex * this.RowHeight, this.ClientRectangle.Width / 2 - 40, this.RowHeight);

            if (detailCount > 2)
                DrawTools.DrawNumber(graphics, isBuy ? detailsData.BuyDetail[2].Price.ToString(priceAccuracy) : detailsData.SellDetail[2].Price.ToString(priceAccuracy), GetColor(isBuy ? detailsData.BuyDetail[2].Price : detailsData.SellDetail[2].Price, preClose), position, QuoteDrawService.StringFormat_VCenter_HLeft);

            position = new RectangleF(this.ClientRectangle.X + 100, this.ContentY + rowIndex++ * this.RowHeight, this.ClientRectangle.Width / 2 - 100, this.RowHeight);

            if (detailsData != null)
            {
                // Same condition as detailCount > 2, checked against the detail lists directly.
                if ((isBuy ? detailsData.BuyDetail.Count > 2 : detailsData.SellDetail.Count > 2))
                {
                    DrawTools.DrawNumber(graphics, isBuy ? (detailsData.BuyDetail[2].Volume / 100f).ToString("F0") : (detailsData.SellDetail[2].Volume / 100f).ToString("F0"), QuoteDrawService.BrushColorVolumn.Color, position, QuoteDrawService.StringFormat_VCenter_HLeft);
                }

            }

            //四档
            position = new RectangleF(this.ClientRectangle.X, this.ContentY + rowIndex * this.RowHeight, this.ClientRectangle.Width / 2, this.RowHeight);
            DrawTools.DrawSongFontText(graphics, String.Format("{0}四", showName), QuoteDrawService.BrushColorNormal.Color, position, QuoteDrawService.StringFormat_VCenter_HLeft, QuoteFontManager.CurrentQuoteFont.Font10);
            position = new RectangleF(this.ClientRectangle.X + 40, this.ContentY + rowIndex * this.RowHeight, this.ClientRectangle.Width / 2 - 40, this.RowHeight);

            if (detailCount > 3)
                DrawTools.DrawNumber(graphics, isBuy ? detailsData.BuyDetail[3].Price.ToString(priceAccuracy) : detailsData.SellDetail[3].Price.ToString(priceAccuracy), GetColor(isBuy ? detailsData.BuyDetail[3].Price : detailsData.SellDetail[3].Price, preClose), position, QuoteDrawService.StringFormat_VCenter_HLeft);


            position = new RectangleF(this.ClientRectangle.X + 100, this.ContentY + rowIndex++ * this.RowHeight, this.ClientRectangle.Width / 2 - 100, this.RowHeight);

            if (detailCount > 3)
                DrawTools.DrawNumber(graphics, isBuy ? (detailsData.BuyDetail[3].Volume / 100f).ToString("F0") : (detailsData.SellDetail[3].Volume / 100f).ToString("F0"), QuoteDrawService.BrushColorVolumn.Color, position, QuoteDrawService.StringFormat_VCenter_HLeft);

            //五档
            position = new RectangleF(this.ClientRectangle.X, this.ContentY + rowIndex * this.RowHeight, this.ClientRectangle.Width / 2, this.RowHeight);
            DrawTools.DrawSongFontText(graphics, String.Format("{0}五", showName), QuoteDrawService.BrushColorNormal.Color, position, QuoteDrawService.StringFormat_VCenter_HLeft, QuoteFontManager.CurrentQuoteFont.Font10);
            position = new RectangleF(this.ClientRectangle.X + 40, this.ContentY + rowIndex * this.RowHeight, this.ClientRectangle.Width / 2 - 40, this.RowHeight);

            if (detailCount > 4)
                DrawTools.DrawNumber(graphics, isBuy ? detailsData.BuyDetail[4].Price.ToString(priceAccuracy) : detailsData.SellDetail[4].Price.ToString(priceAccuracy), GetColor(isBuy ? detailsData.BuyDetail[4].Price : detailsData.SellDetail[4].Price, preClose), position, QuoteDrawService.StringFormat_VCenter_HLeft);

            position = new RectangleF(this.ClientRectangle.X + 100, this.ContentY + rowIndex++ * this.RowHeight, this.ClientRectangle.Width / 2 - 100, this.RowHeight);

            if (detailCount > 4)
                DrawTools.DrawNumber(graphics, isBuy ? (detailsData.BuyDetail[4].Volume / 100f).ToString("F0") : (detailsData.SellDetail[4].Volume / 100f).ToString("F0"), QuoteDrawService.BrushColorVolumn.Color, position, QuoteDrawService.StringFormat_VCenter_HLeft);
        }

        /// <summary>
        /// Same layout and scrolling as DrawChart. Here level prices and volumes come from
        /// single-field lookups for the FieldIndex of each level and side, and DrawTools.GetBrush
        /// picks the color for each field. No detail record is read, and levels two to five are
        /// drawn without a count check.
        /// </summary>
        public void DrawChart2(Graphics graphics, OrderQueueDataRec data, int startindex, bool isBuy, int code)
        {
            string showName = isBuy ? "买" : "卖";

            var position = new RectangleF(this.ClientRectangle.X, this.ContentY, this.ClientRectangle.Width, this.RowHeight);
            graphics.DrawString(String.Format("委{0}队列", showName), QuoteFontManager.CurrentQuoteFont.Font10B, QuoteDrawService.BrushColorNormal, position, QuoteDrawService.StringFormat_VCenter_HCenter);
            graphics.DrawLine(QuoteDrawService.PenColorOrderQueueSpliter, position.X, position.Y + position.Height, position.X + position.Width, position.Y + position.Height);

            if (data == null) return;

            var priceAccuracy = SecurityAttribute.GetPriceAccuracy(code);

            //一档数据
            if (startindex < 1)
            {
                position = new RectangleF(this.ClientRectangle.X, this.ContentY + this.RowHeight, this.ClientRectangle.Width, this.RowHeight);
                DrawTools.DrawSongFontText(graphics, String.Format("{0}一", showName), QuoteDrawService.BrushColorNormal.Color, position, QuoteDrawService.StringFormat_VCenter_HLeft, QuoteFontManager.CurrentQuoteFont.Font10);
                position = new RectangleF(this.ClientRectangle.X + 40, this.ContentY + this.RowHeight, this.ClientRectangle.Width / 2 - 40, this.RowHeight);

                // The price field is chosen by side, _B1_G for buy and S1_G for sell; its color
                // comes from DrawTools.GetBrush rather than from a comparison with the previous
                // close.
                DrawTools.DrawNumber(graphics, Dc.GetFieldDataSingle(code, isBuy ? FieldIndex._B1_G : FieldIndex.S1_G).ToString(priceAccuracy), DrawTools.GetBrush(code, isBuy ? FieldIndex._B1_G : FieldIndex.S1_G).Color, position, QuoteDrawService.StringFormat_VCenter_HLeft);

                position = new RectangleF(this.ClientRectangle.X + 100, this.ContentY + this.RowHeight, this.ClientRectangle.Width - 100, this.RowHeight);

                // The volume field is read as an integer, divided by 100f and formatted with no
                // decimals.
                DrawTools.DrawNumber(graphics, (Dc.GetFieldDataInt32(code, isBuy ? FieldIndex._B1_P : FieldIndex.S1_P) / 100f).ToString("F0"), DrawTools.GetBrush(code, isBuy ? FieldIndex._B1_P : FieldIndex.S1_P).Color, position, QuoteDrawService.StringFormat_VCenter_HLeft);

                position = new RectangleF(this.ClientRectangle.X + ItemWidth + 100, this.ContentY + this.RowHeight, this.ClientRectangle.Width - ItemWidth - 100, this.RowHeight);
                DrawTools.DrawChineseAndNumber(graphics, data.TotalOrderNum.ToString() + "笔", QuoteDrawService.BrushColorSame, QuoteFontManager.CurrentQuoteFont.Font10, position, QuoteDrawService.StringFormat_VCenter_HLeft);

                if (data.TotalOrderNum != 0)
                {
                    position = new RectangleF(this.ClientRectangle.X + ItemWidth + 180, this.ContentY + this.RowHeight, this.ClientRectangle.Width - 180 - ItemWidth, this.RowHeight);
                    var tempSellVolume = 0d;
                    data.ItemDatas.ForEach(a => tempSellVolume += a.Volume);
                    DrawTools.DrawChineseAndNumber(graphics, (tempSellVolume / 100 / data.TotalOrderNum).ToString("F1") + "手/笔", QuoteDrawService.BrushColorSame, QuoteFontManager.CurrentQuoteFont.Font10, position, QuoteDrawService.StringFormat_VCenter_HLeft);
                }
            }

            //列表
            var columnIndex = 0;//图形列索引
            var rowNum = startindex < 1 ? 2 : 1;//当前图形行索引
            for (var index = startindex < 1 ? 0 : (startindex - 1) * 10; index < data.ShowOrderNum; index++)
            {
                // This loop matches DrawChart's cell geometry, status fills, size highlights and
                // ten-per-row wrapping.
                var volumes = data.ItemDatas[index].Volume / 100;
                var size = graphics.MeasureString(volumes.ToString(), QuoteFontManager.CurrentQuoteFont.Font10);

                float width = size.Width + 4;
                if (width > ItemWidth) width = ItemWidth;

                position = new RectangleF(this.ClientRectangle.X + ItemWidth * columnIndex + 1 + ItemWidth - width, this.ContentY + rowNum * this.RowHeight, width, this.RowHeight);

                switch (data.ItemDatas[index].Status)
                {
                    case OrderQueueItemStatus.NoOrder:
                        {
                            continue;
                        }
                    case OrderQueueItemStatus.New:
                        {
                            graphics.FillRectangle(QuoteDrawService.BrushColorOrderQueueNew, position);
                            break;
                        }
                    case OrderQueueItemStatus.Revoke:
                        {
                            graphics.FillRectangle(QuoteDrawService.BrushColorOrderQueueCancel, position);
                            break;
                        }
                    case OrderQueueItemStatus.Part:
                        {
                            var tempItemData = data.ItemDatas[index] as OrderQueuePartDealItem;
                            // Unlike DrawChart, the dealt amount here is DealVolume / 100
                            // formatted with plain ToString rather than with "F0".
                            var tempText = "成交" + (tempItemData.DealVolume / 100).ToString();
                            float partDealWidth = graphics.MeasureString(tempText, QuoteFontManager.CurrentQuoteFont.Font9).Width + 4;
                            var partDealRect = new System.Drawing.Rectangle(Convert.ToInt32(position.X), Convert.ToInt32(position.Y - RowHeight), Convert.ToInt32(partDealWidth), Convert.ToInt32(RowHeight));
                            graphics.FillRectangle(QuoteDrawService.BrushColorOrderQueuePartDealFill, partDealRect);
                            graphics.DrawString(tempText, QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushColorVolumn, partDealRect, QuoteDrawService.StringFormat_VBottom_HLeft);
                            graphics.DrawRectangle(QuoteDrawService.PenColorOrderQueuePartDealBorder, partDealRect);
                            break;
                        }
                }

                if (volumes >= 5000)
                {
                    graphics.FillRectangle(QuoteDrawService.BrushColorOrderQueue5KAbove, position);
                }
                else if (volumes >= 1000)
                {
                    graphics.FillRectangle(QuoteDrawService.BrushColorOrderQueueKAbove, position);
                }

                DrawTools.DrawNumber(graphics, volumes.ToString("D0"), data.ItemDatas[index].Status == OrderQueueItemStatus.Revoke ? QuoteDrawService.BrushColorBackGround.Color : isBuy ? QuoteDrawService.BrushColorUp.Color : QuoteDrawService.BrushColorDown.Color, position, QuoteDrawService.StringFormat_VCenter_HCenter);

                if (columnIndex % 10 == 9)
                {
                    rowNum++;
                    columnIndex = -1;
                }
                columnIndex++;
            }

            //除一档以外明细数据
            int rowIndex = Convert.ToInt32(Math.Ceiling((double)(data.ShowOrderNum / 10f))) + 2 + (startindex * -1);
            //二档
            position = new RectangleF(this.ClientRectangle.X, this.ContentY + rowIndex * this.RowHeight, this.ClientRectangle.Width / 2, this.RowHeight);
            DrawTools.DrawSongFontText(graphics, String.Format("{0}二", showName), QuoteDrawService.BrushColorNormal.Color, position, QuoteDrawService.StringFormat_VCenter_HLeft, QuoteFontManager.CurrentQuoteFont.Font10);
            position = new RectangleF(this.ClientRectangle.X + 40, this.ContentY + rowIndex * this.RowHeight, this.ClientRectangle.Width / 2 - 40, this.RowHeight);
            // Levels two to five read the field pairs _B2_G/_B2_P through _B5_G/_B5_P on the buy
            // side and S2_G/S2_P through S5_G/S5_P on the sell side.
            DrawTools.DrawNumber(graphics, Dc.GetFieldDataSingle(code, isBuy ? FieldIndex._B2_G : FieldIndex.S2_G).ToString(priceAccuracy), DrawTools.GetBrush(code, isBuy ? FieldIndex._B2_G : FieldIndex.S2_G).Color, position, QuoteDrawService.StringFormat_VCenter_HLeft);
            position = new RectangleF(this.ClientRectangle.X + 100, this.ContentY + rowIndex++ * this.RowHeight, this.ClientRectangle.Width / 2 - 100, this.RowHeight);

            DrawTools.DrawNumber(graphics, (Dc.GetFieldDataInt32(code, isBuy ? FieldIndex._B2_P : FieldIndex.S2_P) / 100f).ToString("F0"), DrawTools.GetBrush(code, isBuy ? FieldIndex._B2_P : FieldIndex.S2_P).Color, position, QuoteDrawService.StringFormat_VCenter_HLeft);

            //三档
            position = new RectangleF(this.ClientRectangle.X, this.ContentY + rowIndex * this.RowHeight, this.ClientRectangle.Width / 2, this.RowHeight);
            DrawTools.DrawSongFontText(graphics, String.Format("{0}三", showName), QuoteDrawService.BrushColorNormal.Color, position, QuoteDrawService.StringFormat_VCenter_HLeft, QuoteFontManager.CurrentQuoteFont.Font10);
            position = new RectangleF(this.ClientRectangle.X + 40, this.ContentY + rowIndex * this.RowHeight, this.ClientRectangle.Width / 2 - 40, this.RowHeight);
            DrawTools.DrawNumber(graphics, Dc.GetFieldDataSingle(code, isBuy ? FieldIndex._B3_G : FieldIndex.S3_G).ToString(priceAccuracy), DrawTools.GetBrush(code, isBuy ? FieldIndex._B3_G : FieldIndex.S3_G).Color, position, QuoteDrawService.StringFormat_VCenter_HLeft);
            position = new RectangleF(this.ClientRectangle.X + 100, this.ContentY + rowIndex++ * this.RowHeight, this.ClientRectangle.Width / 2 - 100, this.RowHeight);

            DrawTools.DrawNumber(graphics, (Dc.GetFieldDataInt32(code, isBuy ? FieldIndex._B3_P : FieldIndex.S3_P) / 100f).ToString("F0"), DrawTools.GetBrush(code, isBuy ? FieldIndex._B3_P : FieldIndex.S3_P).Color, position, QuoteDrawService.StringFormat_VCenter_HLeft);

            //四档
            position = new RectangleF(this.ClientRectangle.X, this.ContentY + rowIndex * this.RowHeight, this.ClientRectangle.Width / 2, this.RowHeight);
            DrawTools.DrawSongFontText(graphics, String.Format("{0}四", showName), QuoteDrawService.BrushColorNormal.Color, position, QuoteDrawService.StringFormat_VCenter_HLeft, QuoteFontManager.CurrentQuoteFont.Font10);
            position = new RectangleF(this.ClientRectangle.X + 40, this.ContentY + rowIndex * this.RowHeight, this.ClientRectangle.Width / 2 - 40, this.RowHeight);
            DrawTools.DrawNumber(graphics, Dc.GetFieldDataSingle(code, isBuy ? FieldIndex._B4_G : FieldIndex.S4_G).ToString(priceAccuracy), DrawTools.GetBrush(code, isBuy ? FieldIndex._B4_G : FieldIndex.S4_G).Color, position, QuoteDrawService.StringFormat_VCenter_HLeft);
            position = new RectangleF(this.ClientRectangle.X + 100, this.ContentY + rowIndex++ * this.RowHeight, this.ClientRectangle.Width / 2 - 100, this.RowHeight);

            DrawTools.DrawNumber(graphics, (Dc.GetFieldDataInt32(code, isBuy ? FieldIndex._B4_P : FieldIndex.S4_P) / 100f).ToString("F0"), DrawTools.GetBrush(code, isBuy ? FieldIndex._B4_P : FieldIndex.S4_P).Color, position, QuoteDrawService.StringFormat_VCenter_HLeft);


            //五档
            position = new RectangleF(this.ClientRectangle.X, this.ContentY + rowIndex * this.RowHeight, this.ClientRectangle.Width / 2, this.RowHeight);
            DrawTools.DrawSongFontText(graphics, String.Format("{0}五", showName), QuoteDrawService.BrushColorNormal.Color, position, QuoteDrawService.StringFormat_VCenter_HLeft, QuoteFontManager.CurrentQuoteFont.Font10);
            position = new RectangleF(this.ClientRectangle.X + 40, this.ContentY + rowIndex * this.RowHeight, this.ClientRectangle.Width / 2 - 40, this.RowHeight);

            DrawTools.DrawNumber(graphics, Dc.GetFieldDataSingle(code, isBuy ? FieldIndex._B5_G : FieldIndex.S5_G).ToString(priceAccuracy), DrawTools.GetBrush(code, isBuy ? FieldIndex._B5_G : FieldIndex.S5_G).Color, position, QuoteDrawService.StringFormat_VCenter_HLeft);
            position = new RectangleF(this.ClientRectangle.X + 100, this.ContentY + rowIndex++ * this.RowHeight, this.ClientRectangle.Width / 2 - 100, this.RowHeight);

            DrawTools.DrawNumber(graphics, (Dc.GetFieldDataInt32(code, isBuy ? FieldIndex._B5_P : FieldIndex.S5_P) / 100f).ToString("F0"), DrawTools.GetBrush(code, isBuy ? FieldIndex._B5_P : FieldIndex.S5_P).Color, position, QuoteDrawService.StringFormat_VCenter_HLeft);

        }

        /// <summary>
        /// Picks a text color for a price against a reference. Zero is checked first and gets the
        /// normal color. After that, a price above the reference gets the up color, an equal price
        /// gets the same color and a lower price gets the down color. Example: 10.5 against 10.2 is
        /// up.
        /// </summary>
        private Color GetColor(float tocompare, float basenum)
        {
            if (tocompare.Equals(0))
            {
                return QuoteDrawService.BrushColorNormal.Color;
            }
            else if (tocompare > basenum)
            {
                return QuoteDrawService.BrushColorUp.Color;
            }
            else if (tocompare.Equals(basenum))
            {
                return QuoteDrawService.BrushColorSame.Color;
            }
            else if (tocompare < basenum)
            {
                return QuoteDrawService.BrushColorDown.Color;
            }
            // Reached only when none of the comparisons above holds, as can happen with NaN.
            return QuoteDrawService.BrushColorSame.Color;
        }


        /// <summary>
        /// Calls every MouseWheelEvent subscriber, ignores the values they return, and returns true
        /// whether or not any subscriber exists.
        /// </summary>
        public override Boolean OnMouseWheel(Object sender, MouseEventArgs e)
        {
            if (fr != null)
            {
                fr(sender, e);
            }
            return true;
        }
    }
}

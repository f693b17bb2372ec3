/*
 * Draws a five-level sell and buy order panel for the current Code, each row holding a level
 * label, volume change, price and volume. AddSubscribePacket requests the order-detail data for
 * Code, Cm_DoCMReceiveData reacts to responses that list Code, and both it and OnCodeChanged only
 * ask the parent control to repaint; the data itself is fetched again in DrawBackground on every
 * paint. Sell levels are drawn top-down from five to one, then a separator, then buy levels one to
 * five, with prices colored against the previous close.
 */
using System;
using System.Collections.Generic;

using System.Drawing;
using LorreNor;
using System.Windows.Forms;
using EmQTCP;
using SolveZa.Service;
using SolveZa.Base;

namespace SolveZa.InfoPanel
{
    /// <summary>
    /// 买卖档一级
    /// </summary>
    class MaimaidangLev1 : InfoPanelChartBase
    {
        /// <summary>
        /// 本地数据对象
        /// </summary>
        StockOrderDetailDataRec _data;

        /// <summary>
        /// Maps level numbers 1 to 5 to the numerals in the row labels; only these keys exist, so
        /// label lookups must stay in that range.
        /// </summary>
        Dictionary<int, string> _dict;

        /// <summary>
        /// 图形名称
        /// </summary>
        public override string ChartName
        {
            get { return "maimaidanglev1"; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MaimaidangLev1"/> class.
        /// </summary>
        public MaimaidangLev1()
            : base(false)
        {
            _dict = new Dictionary<int, string>(5);
            _dict.Add(1, "一");
            _dict.Add(2, "二");
            _dict.Add(3, "三");
            _dict.Add(4, "四");
            _dict.Add(5, "五");
        }
        /// <summary>
        /// 图形最小布局高度
        /// </summary>
        public override int LayoutMinHeight
        {
            // Ten rows plus 9 pixels: buy rows are shifted down 7 pixels, so with RowHeight 20 the
            // last buy row ends at 9*20+7+20 = 207, inside the 209 returned.
            get { return RowHeight * 10 + 9; }
        }

        protected override void OnCodeChanged()
        {
            // The base handler runs first; an inactive panel then skips the repaint.
            base.OnCodeChanged();
            if (!Active)
            {
                return;
            }
            //异步调用自身重绘,防止外部线程调用自身重绘而抛出异常
            if (ThreadSafeCheck && ParentControl is CtrlCommon)
            {
                // The repaint goes through ParentControl.Invoke, which runs InvalidateRegion for
                // this chart on the parent's thread; without ThreadSafeCheck or a CtrlCommon
                // parent no repaint is requested here.
                QuoteControlBase.SafeDrawChart drawChartDelegate = new QuoteControlBase.SafeDrawChart(((CtrlCommon)ParentControl).InvalidateRegion);
                ParentControl.Invoke(drawChartDelegate, this);
            }
        }

        /// <summary>
        /// 添加订阅包
        /// </summary>
        public override List<DataPacket> AddSubscribePacket()
        {
            // With no code set there is nothing to subscribe to, and null is returned rather than
            // an empty list.
            if (Code == 0)
            {
                return null;
            }
            List<DataPacket> packets = new List<DataPacket>();
            ReqNOrderStockDetailLevel2DataPacket packet = new ReqNOrderStockDetailLevel2DataPacket();
            packet.Code = Code;
            packets.Add(packet);
            return packets;
        }

        /// <summary>
        /// 接收数据
        /// </summary>
        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            // A response counts only if it is the order-detail type and its Codes include this
            // panel's Code; its contents are not read here because DrawBackground reads the data
            // again when repainting.
            bool receive = e.DataPacket is ResNOrderStockDetailLev2DataPacket 
                && (e.DataPacket as ResNOrderStockDetailLev2DataPacket).Codes.Contains(Code);
            //异步调用自身重绘,防止外部线程调用自身重绘而抛出异常
            if (receive && ThreadSafeCheck && ParentControl is CtrlCommon)
            {
                QuoteControlBase.SafeDrawChart drawChartDelegate = new QuoteControlBase.SafeDrawChart(((CtrlCommon)ParentControl).InvalidateRegion);
                ParentControl.Invoke(drawChartDelegate, this);
            }
        }

        /// <summary>
        /// 绘制背景
        /// </summary>
        public override void DrawBackground(Graphics graphics)
        {
            // The background is always filled; when no order data exists for Code, this fill is
            // all that is drawn.
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, ClientRectangle);
            //取买卖档
            _data = Dc.GetNStockOrderDetailLev2Data(Code);
            if (_data != null)
            {
                // accuracy is the number format for prices, and preClose is the reference GetColor
                // compares each price against.
                string accuracy = SecurityAttribute.GetPriceAccuracy(Code);
                float preClose = Dc.GetFieldDataSingle(Code, FieldIndex.PriceClose);
                //绘制卖档
                for (int i = 0; i < 5; i++)
                {
                    // Sell levels run in reverse: i = 0 gives index 5, so the fifth sell level is
                    // on the top row and the first sits just above the separator.
                    int index = 5 - i;
                    //名称
                    RectangleF rect = new RectangleF(ContentRectangle.X, ContentRectangle.Y + RowHeight * i + 2, ContentRectangle.Width, RowHeight);
                    DrawTools.DrawChineseAndNumber(graphics, string.Format("卖{0}", _dict[index]), QuoteDrawService.BrushColorNormal, QuoteFontManager.CurrentQuoteFont.Font10, rect, QuoteDrawService.StringFormat_VCenter_HLeft);

                    // Level index maps to list position index - 1; with a three-entry list, levels
                    // 4 and 5 show a dash for price and 0 for volume.
                    bool isValid = HasEnoughItems(_data.SellDetail, index - 1);
                    //增减量
                    if (isValid && _data.SellDetail[index - 1].DeltaVolume != 0)
                    {
                        // The change is shown divided by 100 with a leading plus when positive;
                        // positive uses the up color, negative the down color, and a zero change
                        // draws nothing.
                        string strValue = _data.SellDetail[index - 1].DeltaVolume > 0 ? string.Format("+{0}", _data.SellDetail[index - 1].DeltaVolume / 100) : string.Format("{0}", _data.SellDetail[index - 1].DeltaVolume / 100);
                        graphics.DrawString(strValue, QuoteFontManager.CurrentQuoteFont.FontArial10, _data.SellDetail[index - 1].DeltaVolume > 0 ? QuoteDrawService.BrushColorUp : QuoteDrawService.BrushColorDown, rect, QuoteDrawService.StringFormat_VCenter_HRight);
                    }
                    //价格
                    rect = new RectangleF(ContentRectangle.X, ContentRectangle.Y + RowHeight * i + 2, ContentRectangle.Width / 2 - 2, RowHeight);
                    // Price is right-aligned inside the left half minus 2 pixels; a zero price
                    // prints as a dash.
                    if (isValid)
                    {
                        DrawTools.DrawNumber(graphics, _data.SellDetail[index - 1].Price.Equals(0) ? "—" : _data.SellDetail[index - 1].Price.ToString(accuracy), GetColor(_data.SellDetail[index - 1].Price, preClose), rect, QuoteDrawService.StringFormat_VCenter_HRight);
                    }
                    else
                    {
                        DrawTools.DrawNumber(graphics, "—", QuoteDrawService.BrushColorNormal.Color, rect, QuoteDrawService.StringFormat_VCenter_HRight);
                    }
                    //张数
                    rect = new RectangleF(ContentRectangle.X, ContentRectangle.Y + RowHeight * i + 2, ContentRectangle.Width * 0.8f, RowHeight);
                    // Volume is right-aligned at 80 percent of the width and divided by 100 like
                    // the change.
                    DrawTools.DrawNumber(graphics, isValid ? (_data.SellDetail[index - 1].Volume / 100).ToString() : "0", QuoteDrawService.BrushColorVolumn.Color, rect, QuoteDrawService.StringFormat_VCenter_HRight);
                }
                //绘制分割线
                graphics.DrawLine(QuoteDrawService.PenMmdSpliterColor, ContentRectangle.X, ContentRectangle.Y + 5 * RowHeight + 4, ContentRectangle.X + ContentRectangle.Width, ContentRectangle.Y + 5 * RowHeight + 4);
                //绘制买档
                for (int i = 0; i < 5; i++)
                {
                    // Buy rows use i + 5 as the row and an offset of 7 instead of 2, leaving room
                    // for the separator at 5 * RowHeight + 4; index runs 1 to 5, so the first buy
                    // level is right under the line.
                    int index = i + 1;
                    //名称
                    RectangleF rect = new RectangleF(ContentRectangle.X, ContentRectangle.Y + RowHeight * (i + 5) + 7, ContentRectangle.Width, RowHeight);
                    DrawTools.DrawChineseAndNumber(graphics, string.Format("买{0}", _dict[index]), QuoteDrawService.BrushColorNormal, QuoteFontManager.CurrentQuoteFont.Font10, rect, QuoteDrawService.StringFormat_VCenter_HLeft);

                    bool isValid = HasEnoughItems(_data.BuyDetail, index - 1);
                    //增减量
                    if (isValid && _data.BuyDetail[index - 1].DeltaVolume != 0)
                    {
                        string strValue = _data.BuyDetail[index - 1].DeltaVolume > 0 ? string.Format("+{0}", _data.BuyDetail[index - 1].DeltaVolume / 100) : string.Format("{0}", _data.BuyDetail[index - 1].DeltaVolume / 100);
                        graphics.DrawString(strValue, QuoteFontManager.CurrentQuoteFont.FontArial10, _data.BuyDetail[index - 1].DeltaVolume > 0 ? QuoteDrawService.BrushColorUp : QuoteDrawService.BrushColorDown, rect, QuoteDrawService.StringFormat_VCenter_HRight);
                    }
                    //价格
                    rect = new RectangleF(ContentRectangle.X, ContentRectangle.Y + RowHeight * (i + 5) + 7, ContentRectangle.Width / 2 - 2, RowHeight);
                    if (isValid)
                    {
                        DrawTools.DrawNumber(graphics, _data.BuyDetail[index - 1].Price.Equals(0) ? "—" : _data.BuyDetail[index - 1].Price.ToString(accuracy), GetColor(_data.BuyDetail[index - 1].Price, preClose), rect, QuoteDrawService.StringFormat_VCenter_HRight);
                    }
                    else
                    {
                        DrawTools.DrawNumber(graphics, "—", QuoteDrawService.BrushColorNormal.Color, rect, QuoteDrawService.StringFormat_VCenter_HRight);
                    }
                    //张数
                    rect = new RectangleF(ContentRectangle.X, ContentRectangle.Y + RowHeight * (i + 5) + 7, ContentRectangle.Width * 0.8f, RowHeight);
                    DrawTools.DrawNumber(graphics, isValid ? (_data.BuyDetail[index - 1].Volume / 100).ToString() : "0", QuoteDrawService.BrushColorVolumn.Color, rect, QuoteDrawService.StringFormat_VCenter_HRight);
                }
            }
        }


        /// <summary>
        /// 获取当前前档价格与昨收价比较获得颜色
        /// </summary>
        /// <param name="tocompare"></param>
        /// <param name="basenum"></param>
        /// <returns></returns>
        private Color GetColor(float tocompare, float basenum)
        {
            // A zero price means no quote at that level and gets the neutral color whatever
            // preClose is.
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
            // Reached only when a comparison with NaN makes every branch above false.
            return QuoteDrawService.BrushColorSame.Color;
        }
        /// <summary>
        /// 判断是否含有足够的字段表示当前挡的内容
        /// </summary>
        private bool HasEnoughItems(List<OneOrderDetail> data, int rank)
        {
            // True when the list has an entry at position rank; a five-entry list covers ranks 0
            // to 4.
            return data.Count > rank;
        }
    }
}

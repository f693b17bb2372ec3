/*
 * Builds two info-channel news requests. ReqNewsReportDataPacket asks for news on one security
 * between two date-time points. ReqCustomStockNewsDataPacket asks for news on several securities,
 * each with its own range, and takes only the parameters marked valid. Both write the news type as
 * a UInt16 followed by a fixed 65535 UInt16.
 */
using System;
using System.IO;
using System.Collections.Generic;
namespace LorreNor
{
    public class ReqNewsReportDataPacket : InfoDataPacket
    {
        private byte _market;
        private string _shortCode;
        private int _code;
        public Int32 StartDate;			/**< 请求资讯的起始日期（YYYYMMDD）>*/
        public Int32 StartTime;        /**< 请求资讯的起始时间（hhmmss）>*/
        public Int32 EndDate;           /**< 请求资讯的结束日期（YYYYMMDD）>*/
        public Int32 EndTime;          /**< 请求资讯的结束时间（hhmmss）>*/
        public int Code
        {
            set
            {
                _code = value;
                ReqMarketType market = ReqMarketType.MT_NA;
                string shortCode = DllImportHelper.GetFieldDataString(_code, FieldIndex.SHORTCODE);
                DataPacket.ParseCode(shortCode, out market, out _shortCode);
                _market = (byte)market;
            }
            get { return _code; }
        }
        public Int32 MaxCount;			/**< 规定返回新闻最大个数>*/
        public InfoMine InfoType;

        public ReqNewsReportDataPacket()
        {
            RequestType = FuncTypeInfo.NewsReport;
            InfoType = InfoMine.News;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write(this.StartDate);
            bw.Write(this.StartTime);
            bw.Write(this.EndDate);
            bw.Write(this.EndTime);
            // Unlike the realtime packets, this body puts the short code bytes before the market
            // byte. Code must be set first so that the short code exists.
            bw.Write(System.Text.Encoding.ASCII.GetBytes(_shortCode));
            bw.Write(_market);
            // Convert.ToUInt16 throws OverflowException if the InfoType value is outside the range
            // 0 to 65535.
            bw.Write(System.Convert.ToUInt16(InfoType));
            bw.Write((ushort)65535);
            // MaxCount is truncated to 16 bits, so 70000 goes out as 4464.
            bw.Write((ushort)this.MaxCount);
        }
    }

    public class ReqCustomStockNewsDataPacket : InfoDataPacket
    {
        public  ushort MaxCount;		    /**< 规定返回新闻最大个数>*/
        public InfoMine InfoType;

        public List<CustomStockNewsParam> StockParams;
        private int stockCount;
        #region ReqCustomStockNewsDataPacket
        public ReqCustomStockNewsDataPacket()
        {
            RequestType = FuncTypeInfo.CustomStockNewsReport;
            // stockCount is reset at the start of each Coding, so a second Coding of the same
            // instance writes only its own count.
            stockCount = 0;
        }
        #endregion

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write(1);
            bw.Write(System.Convert.ToUInt16(InfoType));
            bw.Write((ushort)65535);
            bw.Write(MaxCount);
            if(StockParams != null)
            {
                stockCount = 0;
                // The valid entries are counted first so that the count precedes them. Both loops
                // use the same IsValide test, so the count matches the entries written. A null
                // StockParams ends the body after MaxCount, with no count.
                foreach (var param in StockParams)
                {
                    if(param.IsValide)
                    {
                        stockCount++;
                    }
                }
                bw.Write(stockCount);
                string code;
                byte market;
                foreach (var param in StockParams)
                {
                    if (param.IsValide)
                    {
                        // Each entry is its code bytes, its market byte, then start date, start
                        // time, end date and end time.
                        param.GetCode(out code, out market);
                        bw.Write(System.Text.Encoding.ASCII.GetBytes(code));
                        bw.Write(market);
                        bw.Write(param.DateStart);
                        bw.Write(param.TimeStart);
                        bw.Write(param.DateEnd);
                        bw.Write(param.TimeEnd);
                    }
                }
            }
        }

       

    }
}

/*
 * Decodes per-market trading-date lists into Data, keyed by each market's TypeCode. As it goes, it
 * pushes each market's daylight-saving flag into TimeUtilities and its first trade date into the
 * native store.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using System.IO;

namespace LorreNor
{
    /// <summary>
    /// 返回市场交易日数据包
    /// </summary>
    public class ResMarketTradeDateDataPacket : OrgDataPacket
    {
        /// <summary>
        /// 按市场线程切分
        /// </summary>
        public Dictionary<TypeCode, OneMarketTradeDateDataRec> Data;

        public ResMarketTradeDateDataPacket() :
            base()
        {
            Data = new Dictionary<TypeCode, OneMarketTradeDateDataRec>(1);
        }

        protected override bool DecodingBody(BinaryReader br)
        {
            // The market count and each market's date count are single bytes, so each is capped at
            // 255.
            byte marketCount = br.ReadByte();
            for (byte i = 0; i < marketCount; ++i)
            {
                short marketType = br.ReadInt16();
                OneMarketTradeDateDataRec rec = new OneMarketTradeDateDataRec();
                rec.MarketTypeCode = (TypeCode)marketType;
                rec.DstStatus = br.ReadByte();//夏令时
                TimeUtilities.SetSummerFlag((TypeCode)marketType, rec.DstStatus);
                byte tradeDateCount = br.ReadByte();
                for (byte j = 0; j < tradeDateCount; ++j)
                {
                    rec.TradeDateList.Add(br.ReadInt32());
                }

                // A repeated market type overwrites the earlier record in Data, although that
                // earlier record's flag and trade date have already been pushed.
                Data[(TypeCode)marketType] = rec;
                // Only the first listed trade date is sent; if sending fails, the error is logged
                // and decoding continues with the next market.
                try
                {
                    if (rec.TradeDateList.Count > 0)
                    {
                        DllImportHelper.SetTradeData(rec.MarketTypeCode, rec.TradeDateList[0]);
                    }
                }
                catch (System.Exception ex)
                {
                    LogUtilities.LogMessage(ex.Message);
                }
            }
            return true;
        }
    }
    
}

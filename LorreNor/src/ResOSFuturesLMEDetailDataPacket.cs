/*
 * Decodes one futures quote with a single bid and ask level into the shared field store under the
 * id read first. It then derives the change, change ratio and intraday range against the previous
 * settlement price.
 */
using System;
using System.IO;

namespace LorreNor
{
    public class ResOSFuturesLMEDetailDataPacket : OrgDataPacket
    {
        /// <summary>
        /// Unlike the other packets, Code is a public writable field; it holds the id of the last
        /// decoded body.
        /// </summary>
        public int Code;
        protected override bool DecodingBody(BinaryReader br)
        {
            Code = (int)br.ReadInt64();
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.Time, br.ReadInt32());
            // When this flag is clear, previous close, previous settlement and previous open
            // interest follow at the end of the body.
            bool TmpTrue = br.ReadBoolean();                                                         //IsUpDateBaseInfo
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BuyPrice1, br.ReadSingle());        //imply_bid_price_1
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.BuyVolume1, (int)br.ReadInt64());     //imply_bid_vol_1
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.SellPrice1, br.ReadSingle());     //imply_ask_price_1
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.SellVolume1, (int)br.ReadInt64());     //imply_ask_vol_1
            float now = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Now, now);        //price
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.SettlementPrice, br.ReadSingle());        //settlement_price
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Open, br.ReadSingle());        //open
            float hi = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.High, hi);        //high
            float lo = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Low, lo);        //low
            long volume = br.ReadInt64();
            DllImportHelper.SetFieldData<long>(Code, FieldIndex.Volume, volume);     //volume
            DllImportHelper.SetFieldData<long>(Code, FieldIndex.IndexVolume,  volume);   //指数的成交量
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.RedVolume, br.ReadInt32());     //volumestrong
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.GreenVolume, br.ReadInt32());     //volumeweak
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.LastVolume, br.ReadInt32()); //single_transaction（最近成交量）
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.OpenInterest, br.ReadInt32()); //positions（持仓量）

            if (!TmpTrue)
            {
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.PreClose, br.ReadSingle());        //last_close
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.PreSettlementPrice, br.ReadSingle());    //last_settlement
                // Previous open interest arrives as a Single and is truncated to a whole number
                // when cast to long.
                DllImportHelper.SetFieldData<long>(Code, FieldIndex.PreOpenInterest, (long)br.ReadSingle());   //last_position（昨日持仓量）
            }

   

            // This is read back from the store, so a packet without the trailing block still uses
            // the previous settlement held earlier. Example: now 2050 and previous settlement 2000
            // give a difference of 50 and a ratio of 0.025.
            float SettlementPrice = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.PreSettlementPrice);
            if ((!now.Equals(0)) && (!SettlementPrice.Equals(0)))
            {
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.Difference, now - SettlementPrice);
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.DifferRange, (now - SettlementPrice) / SettlementPrice);
            }
            // The range needs only a non-zero previous settlement, not a non-zero price. Example:
            // high 2080 and low 1990 over 2000 give a Delta of 0.045.
            if (!SettlementPrice.Equals(0))
            {
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.Delta, (hi - lo) / SettlementPrice);  //日内波幅
            }
            return true;

        }
    }
}

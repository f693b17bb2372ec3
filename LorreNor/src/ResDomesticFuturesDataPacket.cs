/*
 * Decodes one quote snapshot for a domestic futures contract and writes each value into the native
 * field store under Code. It then derives change, change range, price range and the daily change
 * in open interest. A full snapshot (IsPush false) ends with date, previous open interest and
 * previous settlement price. A push omits these, so the method reads the earlier values back from
 * the store, and a push's derived fields therefore depend on what a previous full snapshot stored
 * for the same code.
 */
using System;
using System.IO;

namespace LorreNor
{
    public class ResDomesticFuturesDataPacket : OrgDataPacket
    {
        /// <summary>
        /// Contract id taken from the first 8 bytes and narrowed to int; every field write in the
        /// decode is keyed by it.
        /// </summary>
        public int Code;

        /// <summary>
        /// Any nonzero byte makes this true; it decides whether the trailing reference fields are
        /// present in the body.
        /// </summary>
        public bool IsPush;

        public ResDomesticFuturesDataPacket()
            : base()
        {

        }
        /// <summary>
        /// 解析封包的包体部分的数据
        /// </summary>
        protected override bool DecodingBody(BinaryReader br)
        {
            try
            {
                // The read order must match the body layout exactly: every field has a fixed size,
                // so one wrong read shifts every value after it.
                Code = (int)br.ReadInt64();
                IsPush = Convert.ToBoolean(br.ReadByte());

                int time = br.ReadInt32();
                DllImportHelper.SetFieldData<int>(Code, FieldIndex.Time, time);

                float now = br.ReadSingle();
                float preClose = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.Now, now);
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.PreClose, preClose);

                // Five price levels per side, each stored right after the five are read.
                float buyPrice1 = br.ReadSingle();
                float buyPrice2 = br.ReadSingle();
                float buyPrice3 = br.ReadSingle();
                float buyPrice4 = br.ReadSingle();
                float buyPrice5 = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BuyPrice1, buyPrice1);
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BuyPrice2, buyPrice2);
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BuyPrice3, buyPrice3);
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BuyPrice4, buyPrice4);
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BuyPrice5, buyPrice5);

                float sellPrice1 = br.ReadSingle();
                float sellPrice2 = br.ReadSingle();
                float sellPrice3 = br.ReadSingle();
                float sellPrice4 = br.ReadSingle();
                float sellPrice5 = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.SellPrice1, sellPrice1);
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.SellPrice2, sellPrice2);
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.SellPrice3, sellPrice3);
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.SellPrice4, sellPrice4);
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.SellPrice5, sellPrice5);

                int buyVolume1 = br.ReadInt32();
                int buyVolume2 = br.ReadInt32();
                int buyVolume3 = br.ReadInt32();
                int buyVolume4 = br.ReadInt32();
                int buyVolume5 = br.ReadInt32();
                DllImportHelper.SetFieldData<int>(Code, FieldIndex.BuyVolume1, buyVolume1);
                DllImportHelper.SetFieldData<int>(Code, FieldIndex.BuyVolume2, buyVolume2);
                DllImportHelper.SetFieldData<int>(Code, FieldIndex.BuyVolume3, buyVolume3);
                DllImportHelper.SetFieldData<int>(Code, FieldIndex.BuyVolume4, buyVolume4);
                DllImportHelper.SetFieldData<int>(Code, FieldIndex.BuyVolume5, buyVolume5);

                int sellVolume1 = br.ReadInt32();
                int sellVolume2 = br.ReadInt32();
                int sellVolume3 = br.ReadInt32();
                int sellVolume4 = br.ReadInt32();
                int sellVolume5 = br.ReadInt32();
                DllImportHelper.SetFieldData<int>(Code, FieldIndex.SellVolume1, sellVolume1);
                DllImportHelper.SetFieldData<int>(Code, FieldIndex.SellVolume2, sellVolume2);
                DllImportHelper.SetFieldData<int>(Code, FieldIndex.SellVolume3, sellVolume3);
                DllImportHelper.SetFieldData<int>(Code, FieldIndex.SellVolume4, sellVolume4);
                DllImportHelper.SetFieldData<int>(Code, FieldIndex.SellVolume5, sellVolume5);

                // Total volume is 8 bytes, but last volume is 4 bytes widened to long.
                long lVolume = br.ReadInt64();
                long lastVolume = br.ReadInt32();
                DllImportHelper.SetFieldData<long>(Code, FieldIndex.Volume, lVolume);
                DllImportHelper.SetFieldData<long>(Code, FieldIndex.LastVolume, lastVolume);

                float high = br.ReadSingle();
                float low = br.ReadSingle();
                float open = br.ReadSingle();
                // The value stored here as Delta is replaced further down with (high - low) /
                // preSettlementP whenever both now and the previous settlement are nonzero.
                float date = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.High, high);
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.Low, low);
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.Open, open);
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.Delta, date);

                int redVolume = br.ReadInt32();
                DllImportHelper.SetFieldData<int>(Code, FieldIndex.RedVolume, redVolume);
                int greenVolume = br.ReadInt32();
                DllImportHelper.SetFieldData<int>(Code, FieldIndex.GreenVolume, greenVolume);

                int openInterest = br.ReadInt32();
                DllImportHelper.SetFieldData<int>(Code, FieldIndex.OpenInterest, openInterest);

                float settlementPrice = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.SettlementPrice, settlementPrice);

                // Both values stay 0 if neither branch supplies a value, and the derivations below
                // then skip their work.
                long preInterest = 0;
                float preSettlementP = 0;
                if (false == IsPush)
                {
                    int dtime = br.ReadInt32();
                    DllImportHelper.SetFieldData<int>(Code, FieldIndex.Date, dtime);

                    // Previous open interest arrives as 4 bytes but is stored as a long field.
                    preInterest = br.ReadInt32();
                    DllImportHelper.SetFieldData<long>(Code, FieldIndex.PreOpenInterest, preInterest);

                    preSettlementP = br.ReadSingle();
                    DllImportHelper.SetFieldData<float>(Code, FieldIndex.PreSettlementPrice, preSettlementP);
                }
                else
                {
                    // A push carries no reference tail, so the previous interest is read back
                    // through a TableFieldID id cast to FieldIndex, and the previous settlement
                    // through its own field.
                    preInterest = DllImportHelper.GetFieldDataInt64(Code, (FieldIndex)TableFieldID.PrevInterest);
                    preSettlementP = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.PreSettlementPrice);
                }

                // Change is measured against the previous settlement, not PreClose. For example,
                // now 3850 and preSettlementP 3800 give Difference 50 and DifferRange 50/3800 ≈
                // 0.0132. With high 3880 and low 3790, Delta becomes 90/3800 ≈ 0.0237.
                if (false == DllImportHelper.EqualZero(now) && false == DllImportHelper.EqualZero(preSettlementP))
                {
                    DllImportHelper.SetFieldData<float>(Code, FieldIndex.Difference, now - preSettlementP);
                    DllImportHelper.SetFieldData<float>(Code, FieldIndex.DifferRange, (now - preSettlementP) / preSettlementP);

                    DllImportHelper.SetFieldData<float>(Code, FieldIndex.Delta, (high - low) / preSettlementP);
                }

                // With openInterest 120000 and preInterest 115000, the daily value is 5000; it is
                // negative when interest fell, and skipped entirely when the current interest is
                // 0.
                if (openInterest != 0)
                {
                    long todayInterest = openInterest - preInterest;
                    DllImportHelper.SetFieldData<long>(Code, FieldIndex.OpenInterestDaily, todayInterest);
                }
                return true;
            }
            catch
            {
                // The bare rethrow keeps the original stack trace, so unlike the relation decoders
                // above, read failures reach the caller instead of ending in a true return.
                throw ;
            }
        }
    }
}

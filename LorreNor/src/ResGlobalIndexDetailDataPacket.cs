/*
 * Decodes a global index quote body: the code, a suspension flag, then now, open, high, low,
 * volume and amount. After these comes a block of closes and the 52-week range, present only when
 * the quote is not suspended. Values go to the per-code field store through
 * DllImportHelper.SetFieldData, and for a suspended quote the missing block is read back from that
 * store. The closes drive the daily and period change ratios, and the day's high and low then
 * widen the stored 52-week range.
 */
using System;
using System.IO;

namespace LorreNor
{
    /// <summary>
    /// 环球指数详细行情
    /// </summary>
    public class ResGlobalIndexDetailDataPacket : OrgDataPacket
    {
        /// <summary>
        /// 指数代码
        /// </summary>
        private int _code;
        /// <summary>
        /// 指数代码
        /// </summary>
        public int Code
        {
            get { return _code; }
            // The setter is public here, so code outside the decoder can also change Code.
            set { _code = value; }
        }

        /// <summary>
        /// Returns true after a complete read. A truncated body throws from BinaryReader, and the
        /// fields before that point are already stored.
        /// </summary>
        protected override bool DecodingBody(BinaryReader br)
        {
            // 指数代码
            Code = (int)br.ReadInt64();
            // 是否停牌
            bool isSuspend = br.ReadBoolean();
            // 现价
            float now = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Now, now);

            // Open is stored straight from the reader because nothing below uses it.
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Open, br.ReadSingle());
            // 最高价
            float high = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.High, high);

            // 最低价
            float low = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Low, low);

            // 成交量
            DllImportHelper.SetFieldData<long>(Code, FieldIndex.Volume, br.ReadInt64());
        
            // 成交额
            DllImportHelper.SetFieldData<double>(Code, FieldIndex.Amount, br.ReadDouble());
         

            // 昨日收盘价
            float preClose = 0f;
            // 5日前收盘价
            float preCloseDay5 = 0f;
            // 20日前收盘价
            float preCloseDay20 = 0f;
            // 60日前收盘价
            float preCloseDay60 = 0f;
            // 年初至今收盘价
            float preCloseDayYTD = 0f;
            // 52周高
            float highW52 = 0f;
            // 52周低
            float lowW52 = 0f;

            // Only an unsuspended body carries these seven floats. Reading them for a suspended
            // quote would consume bytes that are not part of this block.
            if (!isSuspend)
            {
                preClose = br.ReadSingle();
                preCloseDay5 = br.ReadSingle();
                preCloseDay20 = br.ReadSingle();
                preCloseDay60 = br.ReadSingle();
                preCloseDayYTD = br.ReadSingle();
                highW52 = br.ReadSingle();
                lowW52 = br.ReadSingle();

                DllImportHelper.SetFieldData<float>(Code, FieldIndex.PreClose, preClose);
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.PreCloseDay5, preCloseDay5);
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.PreCloseDay20, preCloseDay20);
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.PreCloseDay60, preCloseDay60);
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.PreCloseDayYTD, preCloseDayYTD);
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.HighW52, highW52);
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.LowW52, lowW52);
            }
            else
            {
                // Stored values replace the absent block, so these are whatever the store holds
                // for this code from an earlier packet.
                preClose = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.PreClose);
                preCloseDay5 = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.PreCloseDay5);
                preCloseDay20 = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.PreCloseDay20);
                preCloseDay60 = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.PreCloseDay60);
                preCloseDayYTD = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.PreCloseDayYTD);
                highW52 = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.HighW52);
                lowW52 = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.LowW52);
            }


            if (now != 0)
            {
                // Example: now 15000 and preClose 14800 give DifferRange 200 / 14800 ≈ 0.0135 and
                // Difference 200.
                if (preClose != 0)
                {
                    DllImportHelper.SetFieldData<float>(Code, FieldIndex.DifferRange,
                        (now - preClose) / preClose);
                    DllImportHelper.SetFieldData<float>(Code, FieldIndex.Difference,
                        now - preClose);
                }
            }
            else
            {
                // A zero current price falls back to preClose, so the period ratios still compute
                // from the last close while Difference and DifferRange stay unwritten. If preClose
                // is zero too, the now != 0 checks below skip every ratio.
                now = preClose;
            }

            // Example: now 15000 and a 5-day-ago close of 16000 give (15000 - 16000) / 16000 =
            // -0.0625.
            if (now != 0 && preCloseDay5 != 0)
            {
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.DifferRange5D,
                    (now - preCloseDay5) / preCloseDay5);
            }

            if (now != 0 && preCloseDay20 != 0)
            {
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.DifferRange20D,
                    (now - preCloseDay20) / preCloseDay20);
            }

            if (now != 0 && preCloseDay60 != 0)
            {
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.DifferRange60D,
                    (now - preCloseDay60) / preCloseDay60);
            }

            if (now != 0 && preCloseDayYTD != 0)
            {
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.DifferRangeYTD,
                    (now - preCloseDayYTD) / preCloseDayYTD);
            }

            // The 52-week range is widened only when there is a usable price. A zero low on either
            // side is not taken as the minimum.
            if (now != 0)
            {
                // Because now may have been replaced by preClose above, this update can run for a
                // quote with no current trade. Example: a day high of 15200 against a stored
                // highW52 of 15100 stores 15200.
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.HighW52, Math.Max(high, highW52));
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.LowW52,
                    low == 0 ? lowW52 : (lowW52 == 0 ? low : Math.Min(low, lowW52)));
            }

       
            return true;
        }

    }
}

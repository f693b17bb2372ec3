/*
 * Decodes a global index quote body that adds an Int32 time after the suspension flag and logs
 * each decode. Prices, volume and amount are stored per code through DllImportHelper.SetFieldData.
 * The closes and the 52-week block are read from the body only when the quote is not suspended,
 * and otherwise come back from the store. Change ratios are then derived. Finally, the 52-week
 * range is widened with the day's high and low, where a zero low falls back to the previous close.
 */
using System;
using System.IO;

namespace LorreNor
{
    /// <summary>
    /// 环球指数详细行情
    /// </summary>
    public class ResGlobalIndexNewDetailDataPacket : OrgDataPacket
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
            set { _code = value; }
        }

        /// <summary>
        /// Returns true after a complete read. A truncated body makes BinaryReader throw partway,
        /// and the fields before that point are already stored.
        /// </summary>
        protected override bool DecodingBody(BinaryReader br)
        {
            // 指数代码
            Code = (int)br.ReadInt64();
            // 是否停牌
            bool isSuspend = br.ReadBoolean();
            // The time sits between the suspension flag and the current price. Here it is stored
            // under Time and also included in the log line.
            int time = br.ReadInt32();
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.Time, time);
            // 现价
            float now = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Now, now);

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

			// Market type and WindCode are fetched for the log message only; neither changes what
			// is stored.
			MarketType marketType = DllImportHelper.GetMarketType(Code);
            LogUtilities.LogMessage("dev ResGlobalIndexNewDetail  markettype: " + marketType
                + "\t" + DllImportHelper.GetFieldDataString(Code,FieldIndex.WindCode)
                + "\t" + time + " price: " + now);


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

            // Only an unsuspended body carries these seven floats, so the flag must be checked
            // before reading them.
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
                // For a suspended quote the closes and the 52-week range are whatever the store
                // already holds for this code.
                preClose = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.PreClose);
                preCloseDay5 = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.PreCloseDay5);
                preCloseDay20 = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.PreCloseDay20);
                preCloseDay60 = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.PreCloseDay60);
                preCloseDayYTD = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.PreCloseDayYTD);
                highW52 = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.HighW52);
                lowW52 = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.LowW52);
            }


            // The zero tests for now and preClose go through DllImportHelper.EqualZero, while the
            // period checks below compare with 0 directly.
            if (!DllImportHelper.EqualZero(now))
            {
                if (!DllImportHelper.EqualZero(preClose))
                {
                    DllImportHelper.SetFieldData<float>(Code, FieldIndex.DifferRange,
                        (now - preClose) / preClose);
                    DllImportHelper.SetFieldData<float>(Code, FieldIndex.Difference,
                        now - preClose);
                }
            }
            else
            {
                // A zero current price falls back to preClose, so the period ratios still measure
                // from the last close and the daily change is left unwritten.
                now = preClose;
            }

            // Example: now 98 and a 5-day-ago close of 100 give (98 - 100) / 100 = -0.02.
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

            // When there is a price, which may be preClose after the fallback above, the high is
            // merged with Math.Max, and a zero low is first replaced by preClose.
            if (!DllImportHelper.EqualZero(now))
            {
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.HighW52, Math.Max(high, highW52));
                if (low == 0){
                    low = preClose;
                }
                // A zero on one side stores the other side; otherwise the smaller value is taken,
                // which stores zero when both are zero. Example: low 0 with preClose 98 makes low
                // 98, and with lowW52 95 the last branch stores 95.
                if(low == 0 && lowW52 != 0) {
                    DllImportHelper.SetFieldData<float>(Code, FieldIndex.LowW52, lowW52);
                }
                else if (low != 0 && lowW52 == 0) {
                    DllImportHelper.SetFieldData<float>(Code, FieldIndex.LowW52, low);
                }
                else {
                    DllImportHelper.SetFieldData<float>(Code, FieldIndex.LowW52, Math.Min(low,lowW52));
                }
            }
            return true;
        }
    }
}

/*
 * Decodes an index quote body that starts with the code, a suspension flag and a time, followed by
 * prices, volume, amount and the up, equal and down counts. An unsuspended quote also carries the
 * previous and older closes and the 52-week range, and these are stored. For a suspended quote
 * that block is absent, and the values are read back from the field store with GetFieldDataSingle.
 * They therefore come from whatever an earlier packet stored for the same code. The closes feed
 * the change ratios, and the day's high and low are then folded into the 52-week range.
 */
using System;
using System.IO;

namespace LorreNor
{
    /// <summary>
    /// EM指数行情
    /// </summary>
    public class ResEmIndexDetailDataPacket : OrgDataPacket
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
            private set { _code = value; }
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
            // 时间
            int time = br.ReadInt32();
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.Time, time);
            // 现价
            float now = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Now, now);
            // 开盘价
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Open, br.ReadSingle());
            // 最高价
            float high = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.High, high);
            // 最低价
            float low = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Low, low);
            // 成交量(手)
            long volume = br.ReadInt64();
            // 成交额(元)
            double amount = br.ReadDouble();
            // Volume and amount are each written under both the Index and the plain field names.
            DllImportHelper.SetFieldData<long>(Code, FieldIndex.IndexVolume, volume);
            DllImportHelper.SetFieldData<long>(Code, FieldIndex.Volume, volume);
            DllImportHelper.SetFieldData<double>(Code, FieldIndex.IndexAmount, amount);
            DllImportHelper.SetFieldData<double>(Code, FieldIndex.Amount, amount);
            // 上涨家数

            DllImportHelper.SetFieldData<int>(Code, FieldIndex.UpNum, br.ReadInt32());

            // 持平家数
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.EqualNum, br.ReadInt32());

            // 下跌家数
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.DownNum, br.ReadInt32());


            // 昨日收盘价
            float preClose = 0.0f;
            // 5日前收盘价
            float preCloseDay5 = 0.0f;
            // 前20日收盘价
            float preCloseDay20 = 0.0f;
            // 前60日收盘价
            float preCloseDay60 = 0.0f;
            // 年初至今收盘价
            float preCloseDayYTD = 0.0f;
            // 52周高
            float highW52 = 0.0f;
            // 52周低
            float lowW52 = 0.0f;
            // The suspension flag decides how long the body is: the seven floats below are present
            // only when it is false.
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
                // For a suspended quote these come from what the store already holds for this
                // code, not from the body.
                preClose = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.PreClose);
                preCloseDay5 = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.PreCloseDay5);
                preCloseDay20 = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.PreCloseDay20);
                preCloseDay60 = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.PreCloseDay60) ;
                preCloseDayYTD = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.PreCloseDayYTD);
                highW52 = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.HighW52);
                lowW52 = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.LowW52);
            }

            // 涨跌幅
            if (now != 0.0f && preClose != 0.0f)
            {
                // A zero now is not replaced by preClose here, so every ratio below needs a
                // non-zero current price. Example: now 1200 and preClose 1000 give DifferRange 0.2
                // and Difference 200.
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.DifferRange, (now - preClose) / preClose);
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.Difference, now - preClose);
        
            }

            // Example: now 1200 and a 5-day-ago close of 1500 give (1200 - 1500) / 1500 = -0.2.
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

            // 52周高
            if (now != 0)
            {
                // When a price exists, the 52-week fields are written again with the day's high
                // and low folded in, replacing the raw values stored above. Example: high 1250
                // against highW52 1230 stores 1250.
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.HighW52, Math.Max(high, highW52));
                // Math.Min keeps the lower value as it is, so a zero in either low or lowW52
                // stores zero. Example: low 1180 against lowW52 1100 keeps 1100.
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.LowW52, Math.Min(low, lowW52));
            }
       
            return true;
        }

    }
}

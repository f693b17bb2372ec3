/*
 * Decodes an index detail quote body that carries no volume or amount but ends with three Int32
 * counts, stored as UpNum, EqualNum and DownNum. The values are read in wire order and written per
 * code through DllImportHelper.SetFieldData. The closes then give the day's change and the 5-day,
 * 20-day, 60-day and year-to-date change ratios.
 */
using System;
using System.IO;

namespace LorreNor
{
    /// <summary>
    /// 中小企业指数或创业板详细行情
    /// </summary>
    public class ResCSIIndexDetailDataPacket : OrgDataPacket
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
        /// The reads run in this sequence: an Int64 code, five price floats, four older closes, the
        /// 52-week high and low, then three Int32 counts. The method returns true once all of them
        /// are read and stored.
        /// </summary>
        protected override bool DecodingBody(BinaryReader br)
        {
            // 指数代码
            Code = (int)br.ReadInt64();

            // 现价
            float now = 0.0f;
            // 前收盘价
            float preClose = 0.0f;
            // 5日前收盘价
            float preCloseDAY5 = 0.0f;
            // 20日前收盘价
            float preCloseDay20 = 0.0f;
            // 60日前收盘价
            float preCloseDay60 = 0.0f;
            // 去年前收盘价
            float preCloseDayYTD = 0.0f;

            // 现价
            now = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Now, now);

            // 开盘价
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Open, br.ReadSingle());

            // 最高价
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.High, br.ReadSingle());

            // 最低价
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Low, br.ReadSingle());

            // 前收盘价
            preClose = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.PreClose, preClose);

            // 5日前收盘价
            preCloseDAY5 = br.ReadSingle();
            // 20日前收盘价
            preCloseDay20 = br.ReadSingle();
            // 60日前收盘价
            preCloseDay60 = br.ReadSingle();
            // 去年前收盘价
            preCloseDayYTD = br.ReadSingle();

            // 52周高
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.HighW52, br.ReadSingle());

            // 52周低
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.LowW52, br.ReadSingle());
   

            // 上涨家数
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.UpNum, br.ReadInt32());

            // 持平家数
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.EqualNum, br.ReadInt32());
     
            // 下跌家数
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.DownNum, br.ReadInt32());


            // 计算涨跌
            if (now != 0)
            {
                // Both prices must be non-zero before dividing. Example: now 1950 and preClose
                // 2000 give Difference -50 and DifferRange -50 / 2000 = -0.025.
                if (preClose != 0)
                {
                    DllImportHelper.SetFieldData<float>(Code, FieldIndex.Difference, now - preClose);
                    DllImportHelper.SetFieldData<float>(Code, FieldIndex.DifferRange, (now - preClose) / preClose);
                }
            }
            else
            {
                // A zero current price falls back to preClose for the period ratios, and no
                // Difference or DifferRange is written for this packet.
                now = preClose;
            }

            // 计算五日涨跌
            if (!preCloseDAY5.Equals(0f))
            {
                // Example: now 2000 and a 5-day-ago close of 1600 give (2000 - 1600) / 1600 =
                // 0.25. Each period ratio is skipped when its older close is zero.
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.DifferRange5D, (now - preCloseDAY5) / preCloseDAY5);
            }

            // 计算20日涨跌
            if (!preCloseDay20.Equals(0f))
            {
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.DifferRange20D, (now - preCloseDay20) / preCloseDay20);
            }

            // 计算60日涨跌
            if (!preCloseDay60.Equals(0f))
            {
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.DifferRange60D, (now - preCloseDay60) / preCloseDay60);
            }

            // 计算年初至今涨跌
            if (!preCloseDayYTD.Equals(0f))
            {
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.DifferRangeYTD, (now - preCloseDayYTD) / preCloseDayYTD);
            }

            return true;
        }     
    }
}

/*
 * Decodes an index detail quote whose layout matches the parent ResCNIndexDetailDataPacket, except
 * that no volume or amount follows the previous close. The override replaces the parent's decoder
 * outright instead of calling it. It reads values in wire order, stores them per code through
 * DllImportHelper.SetFieldData, and then derives the daily change and the period change ratios.
 */
using System;
using System.IO;

namespace LorreNor
{
    /// <summary>
    /// 沪指数深证成指详细行情
    /// </summary>
    public class ResCSIndexDetailDataPacket : ResCNIndexDetailDataPacket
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
            // This Code hides the parent's Code property. Reading Code through a
            // ResCNIndexDetailDataPacket reference reaches the parent's value, which this decoder
            // does not set.
            get { return _code; }
            private set { _code = value; }
        }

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

            // The current price comes straight after the Int64 code, with no suspension flag or
            // time in between.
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
            // 52周低
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.HighW52, br.ReadSingle());

            // The 52-week low is the last value in this layout; nothing after it is read.
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.LowW52, br.ReadSingle());
        


            // 计算涨跌
            if (now != 0f)
            {
                // Example: now 10500 and preClose 10000 give Difference 500 and DifferRange 0.05.
                // A zero preClose skips both.
                if (preClose != 0f)
                {
                    DllImportHelper.SetFieldData<float>(Code, FieldIndex.Difference, now - preClose);
                    DllImportHelper.SetFieldData<float>(Code, FieldIndex.DifferRange, (now - preClose) / preClose);
                }
            }
            else
            {
                // A zero current price falls back to preClose, so the period ratios still measure
                // from the last close while the daily change is left unwritten.
                now = preClose;
            }

            // 计算五日涨跌
            if (!preCloseDAY5.Equals(0f))
            {
                // Example: now 10500 and a 5-day-ago close of 10000 give a ratio of 0.05.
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

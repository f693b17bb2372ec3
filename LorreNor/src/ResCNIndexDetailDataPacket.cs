/*
 * Decodes an index detail quote body from a BinaryReader and writes each value to the per-code
 * field store through DllImportHelper.SetFieldData. The fields are read in a fixed wire order:
 * code, now, open, high, low, previous close, volume, amount, four older closes, then the 52-week
 * high and low. Changing that order shifts every later field. From the closes it derives the day's
 * change and the 5-day, 20-day, 60-day and year-to-date change ratios.
 */
using System;
using System.IO;

namespace LorreNor
{
    /// <summary>
    /// 沪指数深证成指详细行情
    /// </summary>
    public class ResCNIndexDetailDataPacket : OrgDataPacket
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
        /// Every store call is keyed by Code, so Code must be read first. The cast to int keeps
        /// only the low 32 bits of the Int64 in an unchecked context. If the body is shorter than
        /// this layout, BinaryReader throws partway through, and the fields before that point are
        /// already stored.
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

            // 成交量
            Int64 volume = br.ReadInt64();
            // The same volume goes under both Volume and IndexVolume, and the amount below goes
            // under both Amount and IndexAmount.
            DllImportHelper.SetFieldData<long>(Code, FieldIndex.Volume, volume);
            DllImportHelper.SetFieldData<long>(Code, FieldIndex.IndexVolume, volume);

            // 成交额
            double amount = br.ReadDouble();
            DllImportHelper.SetFieldData<double>(Code, FieldIndex.Amount, amount);
            DllImportHelper.SetFieldData<double>(Code, FieldIndex.IndexAmount, amount);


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
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.LowW52, br.ReadSingle());


            // 计算涨跌
            if (now != 0.0f)
            {
                // Difference and DifferRange are written only when both prices are non-zero, so
                // there is no division by zero. Example: now 3100 and preClose 3000 give
                // Difference 100 and DifferRange 100 / 3000 ≈ 0.0333, a ratio rather than a
                // percentage.
                if (preClose != 0.0f)
                {
                    DllImportHelper.SetFieldData<float>(Code, FieldIndex.Difference, now - preClose);

                    DllImportHelper.SetFieldData<float>(Code, FieldIndex.DifferRange, (now - preClose) / preClose);
                }
            }
            else
            {
                // With no current price, preClose takes the place of now, so the period ratios
                // below measure from the last close. In that case this packet writes no Difference
                // or DifferRange.
                now = preClose;
            }

            // 计算五日涨跌
            if (!preCloseDAY5.Equals(0f))
            {
                // Example: now 3100 and a 5-day-ago close of 2900 give (3100 - 2900) / 2900 ≈
                // 0.069. A zero older close skips its ratio, and the same rule holds for the
                // 20-day, 60-day and year-to-date values.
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

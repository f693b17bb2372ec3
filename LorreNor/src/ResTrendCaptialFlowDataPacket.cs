/*
 * Decodes per-minute historical capital flow for one security and passes each minute to
 * DllImportHelper.SetFundFlowTrend instead of keeping it. A market byte and a 7-byte code give
 * Code, an Int16 gives Num, and Num records of 100 bytes follow.
 */
using System;
using System.IO;
using System.Text;

namespace LorreNor
{
    /// <summary>
    /// 历史分时资金流响应包
    /// </summary>
    public class ResTrendCaptialFlowDataPacket : RealTimeDataPacket
    {

        /// <summary>
        /// 股票代码
        /// </summary>
        public Int32 Code;

        /// <summary>
        /// 数据量  单位:个
        /// </summary>
        public short Num;

        protected override bool DecodingBody(BinaryReader br)
        {
            byte type = br.ReadByte();               /// 市场类型

            ///< 股票长代码
            byte[] byteShortCode = new byte[7];
            byteShortCode = br.ReadBytes(7);
            string shortCode;
            shortCode = Encoding.ASCII.GetString(byteShortCode).TrimEnd('\0');

            string stCode = DataPacket.GetEmCode((ReqMarketType)type, shortCode);
            if (stCode == null || !DetailData.EmCodeToUnicode.ContainsKey(stCode))
            {
                return false;
            }

            Code = DetailData.EmCodeToUnicode[stCode];
            Num = br.ReadInt16();

            Int32 nDay = 0;
            Int32 nTime = 0;
            // A negative Num reads no records, and decoding still returns true.
            for (int i = 0; i < Num; i++)
            {
                Int32 t = br.ReadInt32();
                // DataPacket.TrendCaptialFlowTimeConverter splits the packed Int32 into a day and
                // a time, which are stored on the record.
                DataPacket.TrendCaptialFlowTimeConverter(t, out nTime, out nDay);

                OneMintTrendCaptialFlowDataRec item = new OneMintTrendCaptialFlowDataRec();
                item.Date = nDay;
                item.Time = nTime;
                
                #region 获取资金流入
                // Six groups of four values follow in this order: buy counts, sell counts, buy
                // volumes, sell volumes, buy amounts and sell amounts. All of them are Int32 here,
                // unlike the doubles and UInt64 values of the daily packet.
                for (int k = 0; k < 4; k++)
                {
                    item.BuyNum[k] = br.ReadInt32();
                }
                for (int k = 0; k < 4; k++)
                {
                    item.SellNum[k] = br.ReadInt32();
                }
                for (int k = 0; k < 4; k++)
                {
                    item.BuyVolume[k] = br.ReadInt32();
                }
                for (int k = 0; k < 4; k++)
                {
                    item.SellVolume[k] = br.ReadInt32();
                }
                for (int k = 0; k < 4; k++)
                {
                    item.BuyAmount[k] = br.ReadInt32();
                }
                for (int k = 0; k < 4; k++)
                {
                    item.SellAmount[k] = br.ReadInt32();
                }
                #endregion

                DllImportHelper.SetFundFlowTrend(Code, item);
            }
            return true;
        }
    }
}

/*
 * Decodes a block of tick records for one stock into TickData, replacing its TickDatasList on each
 * decode. The layout matches the order-detail packet up to the records, which here are 17 bytes
 * each: a time, a skipped int, a flag byte, a price and a volume.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace LorreNor
{
    /// <summary>
    /// tick明细数据响应包
    /// </summary>
    public class ResTickDataPacket : RealTimeDataPacket
    {
        /// <summary>
        /// tick数据
        /// </summary>
        private OneStockTickDataRec _tickData;

        /// <summary>
        /// tick数据
        /// </summary>
        public OneStockTickDataRec TickData
        {
            get { return _tickData; }
            private set { _tickData = value; }
        }

        public ResTickDataPacket()
        {
            TickData = new OneStockTickDataRec();
        }

        protected override bool DecodingBody(BinaryReader br)
        {
            int dataLen = br.ReadInt32();
            byte m_bMaskEnd = br.ReadByte();

            UInt32 stockId = br.ReadUInt32();      /// 股票代码

            string stCode = ConvertCode.ConvertIntToCode(stockId);

            // An unknown stock returns false before TickDatasList is replaced.
            if (stCode == null || !DetailData.EmCodeToUnicode.ContainsKey(stCode))
            {
                return false;
            }

            /// 填值
            TickData.Code = DetailData.EmCodeToUnicode[stCode];

            int startIndex = br.ReadInt32();
            int effectedCount = br.ReadInt32();

            TickData.TickDatasList = new List<OneTickDataRec>();
            // Each record's Index is startIndex plus its offset in this block, so with startIndex
            // 50 the third record gets 52. An effectedCount of zero or less leaves an empty list.
            for (int i = 0; i < effectedCount; i++)
            {
                OneTickDataRec item = new OneTickDataRec();
                item.Time = br.ReadInt32();         /// 时间
                br.ReadInt32();
                item.Flag = br.ReadByte();          /// 标志位
                item.Price = br.ReadInt32();        /// 价格
                item.Volume = br.ReadInt32();       /// 成交量

                item.Index = startIndex + i;
                TickData.TickDatasList.Add(item);
            }
            return true;
        }
    }
}

/*
 * Decodes a block of order-by-order records for one stock into OrderDetailData. That object is
 * created once per packet, while its OrderDetailList is replaced on every decode. The stock is
 * named by a numeric id converted with ConvertCode.ConvertIntToCode, and each record is 18 bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace LorreNor
{
    /// <summary>
    /// 逐笔成交响应包
    /// </summary>
    public class ResOrderDetailDataPacket : RealTimeDataPacket
    {
        /// <summary>
        /// 逐笔成交数据
        /// </summary>
        private OneStockOrderDetailDataRec _orderDetailData;

        /// <summary>
        /// 逐笔成交数据
        /// </summary>
        public OneStockOrderDetailDataRec OrderDetailData
        {
            get { return _orderDetailData; }
            private set { _orderDetailData = value; }
        }

        public ResOrderDetailDataPacket()
        {
            OrderDetailData = new OneStockOrderDetailDataRec();
        }

        protected override bool DecodingBody(BinaryReader br)
        {
            int dataLen = br.ReadInt32();        //数据长度
            byte m_bMaskEnd = br.ReadByte();     //数据掩码

            UInt32 stockId = br.ReadUInt32();      /// 股票代码

            string stCode = ConvertCode.ConvertIntToCode(stockId);

            if (stCode == null || !DetailData.EmCodeToUnicode.ContainsKey(stCode))
            {
                return false;
            }

            /// 填值
            OrderDetailData.Code = DetailData.EmCodeToUnicode[stCode];

            // Each record's Index is startIndex plus its offset in this block, so with startIndex
            // 100 the records get 100, 101, 102 and so on.
            int startIndex = br.ReadInt32();
            int effectedCount = br.ReadInt32();

            OrderDetailData.OrderDetailList = new List<OneOrderDetailDataRec>();
            for (int i = 0; i < effectedCount; i++)
            {
                OneOrderDetailDataRec item = new OneOrderDetailDataRec();
                item.Time = br.ReadInt32();             /// 时间
                // The int after the time and the byte before the flag are read only to keep the
                // reader aligned.
                br.ReadInt32();
                item.Price = br.ReadInt32();            /// 委托价格
                item.Volume = br.ReadInt32();           /// 委托数量
                br.ReadByte();
                item.Flag = br.ReadByte();              /// 标示

                item.Index = startIndex + i;
                OrderDetailData.OrderDetailList.Add(item);
            }
            return true;
        }
    }
}

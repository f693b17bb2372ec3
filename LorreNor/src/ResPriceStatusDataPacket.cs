/*
 * Decodes a price-distribution table for one stock: the numeric id is resolved to Code, then a
 * count and that many 20-byte entries of price, buy volume and sell volume follow.
 */
using System;
using System.IO;

namespace LorreNor
{
    public class ResPriceStatusDataPacket : RealTimeDataPacket
    {
        /// <summary>
        /// 分价表数据
        /// </summary>
        private PriceStatusDataRec _priceStatusData;

        /// <summary>
        /// 分价表数据
        /// </summary>
        public PriceStatusDataRec PriceStatusData
        {
            get { return _priceStatusData; }
            private set { _priceStatusData = value; }
        }

        protected override bool DecodingBody(BinaryReader br)
        {
            UInt32 stockId = br.ReadUInt32();      /// 股票代码

            string stCode = ConvertCode.ConvertIntToCode(stockId);

            if (stCode == null || !DetailData.EmCodeToUnicode.ContainsKey(stCode))
            {
                return false;
            }

            /// 填值
            PriceStatusData = new PriceStatusDataRec();

            PriceStatusData.Code = DetailData.EmCodeToUnicode[stCode];

            Int32 count = br.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                OnePriceStatus item = new OnePriceStatus();
                item.Price = br.ReadSingle();
                item.BuyVolume = br.ReadDouble();
                item.SellVolume = br.ReadDouble();
                // Each entry goes to the front of PriceStatusList, so the list ends in reverse
                // wire order: entries read as P1, P2, P3 end up as P3, P2, P1.
                PriceStatusData.PriceStatusList.Insert(0, item);
            }

            return true;
        }
    }
}

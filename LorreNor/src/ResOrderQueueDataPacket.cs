/*
 * Decodes buy and sell order queues for one stock. After the numeric stock id is resolved to Code,
 * a byte gives the number of sections. Each section carries a direction byte and up to 255
 * displayed orders. A direction of 0 stores the section in OrderQueueDataBuy, and any other value
 * in OrderQueueDataSell.
 */
using System;
using System.IO;

namespace LorreNor
{
    /// <summary>
    /// 委托队列响应包
    /// </summary>
    public class ResOrderQueueDataPacket : RealTimeDataPacket
    {
        /// <summary>
        /// 股票内部代码
        /// </summary>
        private int _code;

        /// <summary>
        /// 股票内部代码
        /// </summary>
        public int Code
        {
            get { return _code; }
            private set { _code = value; }
        }

        /// <summary>
        /// 买委托队列
        /// </summary>
        private OrderQueueDataRec _orderQueueDataBuy;

        /// <summary>
        /// 卖委托队列
        /// </summary>
        private OrderQueueDataRec _orderQueueDataSell;


        /// <summary>
        /// 买委托队列
        /// </summary>
        public OrderQueueDataRec OrderQueueDataBuy
        {
            get { return _orderQueueDataBuy; }
            private set { _orderQueueDataBuy = value; }
        }

        /// <summary>
        /// 卖委托队列
        /// </summary>
        public OrderQueueDataRec OrderQueueDataSell
        {
            get { return _orderQueueDataSell; }
            private set { _orderQueueDataSell = value; }
        }

        protected override bool DecodingBody(BinaryReader br)
        {
            uint stockId = br.ReadUInt32();            /// 股票代码
            string stCode = ConvertCode.ConvertIntToCode(stockId);
            if (stCode == null || !DetailData.EmCodeToUnicode.ContainsKey(stCode))
            {
                return false;
            }

            this.Code = DetailData.EmCodeToUnicode[stCode];
            byte OrderDataSectionNum = br.ReadByte();
            for (int SectionIndex = 0; SectionIndex < OrderDataSectionNum; SectionIndex++)
            {
                OrderQueueDataRec OrderQueueData = new OrderQueueDataRec();
                // The sort code and serial number are read only to keep the reader aligned.
                br.ReadInt32(); //排序码
                br.ReadSingle(); //逐笔委托序列号
                OrderQueueData.BuySell = br.ReadByte(); // 买卖方向 0:买 1：卖
                if (OrderQueueData.BuySell == 0)
                {
                    // The section is stored before its contents are read, and since it is the same
                    // object, the fields filled afterwards show through the property. A later
                    // section with the same direction replaces an earlier one. A direction with no
                    // section keeps its previous value, which is null on a new packet.
                    OrderQueueDataBuy = OrderQueueData;
                }
                else
                {
                    OrderQueueDataSell = OrderQueueData;
                }
                OrderQueueData.TotalOrderNum = br.ReadInt32(); //当前委托总数
                OrderQueueData.ShowOrderNum = br.ReadByte(); //显示委托数量
                for (int DetailIndex = 0; DetailIndex < OrderQueueData.ShowOrderNum; DetailIndex++)
                {
                    int volume = br.ReadInt32(); //委托数量
                    OrderQueueItemStatus status = (OrderQueueItemStatus)br.ReadByte(); // 委托单状态 0:有效 1:部分成交
                    OrderQueueItem item = null;
                    // A status of Part creates an OrderQueuePartDealItem, which the assignment
                    // shows derives from OrderQueueItem. Any other status value, including
                    // undefined ones, gives a plain OrderQueueItem. Each item is five bytes: an
                    // Int32 volume and a status byte.
                    if (status == OrderQueueItemStatus.Part)
                    {
                        item = new OrderQueuePartDealItem();
                    }
                    else
                    {
                        item = new OrderQueueItem();
                    }
                    item.Volume = volume;
                    item.Status = status;

                    OrderQueueData.ItemDatas.Add(item);
                }
            }
            return true;
        }
    }
}

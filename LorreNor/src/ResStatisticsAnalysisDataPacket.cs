/*
 * Decodes pending-order statistics for one stock. Unlike the other packets it overrides Decoding
 * itself, so it reads its own header: a skipped Int16, a data type, eight skipped mask bytes and a
 * length.
 */
using System;
using System.IO;

namespace LorreNor
{
    /// <summary>
    /// 内外盘响应包
    /// </summary>
    public class ResStatisticsAnalysisDataPacket : RealTimeDataPacket
    {
        /// <summary>
        /// 盘口统计数据
        /// </summary>
        public StatisticsAnalysisDataRec StatisticsData;

        /// <summary>
        /// 股票代码
        /// </summary>
        public int Code;

        public override bool Decoding(BinaryReader br)
        {
            // The leading Int16 is read only to move past it.
            br.ReadInt16();
            
            //datatype，数据类型（1 - 最新报价分析，2 - 最近H秒内的统计分析）
            Int16 datatype = br.ReadInt16();

            //masks，掩码（暂时不使用）
            br.ReadBytes(8);

            int datalen = br.ReadInt32();
            // Only data type 1 is parsed, into a new StatisticsAnalysisDataRec from 88 bytes. Type
            // 2 and any other value read nothing more and leave StatisticsData as it was, and
            // every path returns true.
            switch (datatype)
            {
                case 1:
                    StatisticsData = new StatisticsAnalysisDataRec();
                    StatisticsData.WithdrawBuyNumber = br.ReadInt32();
                    StatisticsData.WithdrawSellNumber = br.ReadInt32();
                    StatisticsData.WithdrawBuyAmount = br.ReadInt64();
                    StatisticsData.WithdrawSellAmount =br.ReadInt64();

                    StatisticsData.WithdrawBuyMoney = br.ReadDouble();
                    StatisticsData.WithdrawSellMoney = br.ReadDouble();
                    StatisticsData.WithdrawBuyAvg = br.ReadSingle();
                    StatisticsData.WithdrawSellAvg = br.ReadSingle();

                    StatisticsData.WithdrawBuyAvgVal = br.ReadDouble();
                    StatisticsData.WithdrawSellAvgVal = br.ReadDouble();

                    StatisticsData.TotalBidNumber = br.ReadInt32();
                    StatisticsData.TotalOfferNumber = br.ReadInt32();

                    StatisticsData.NumBidOrders = br.ReadInt32();
                    StatisticsData.NumOfferOrders = br.ReadInt32();

                    StatisticsData.BidTradeMaxDuration = br.ReadInt32();
                    StatisticsData.OfferTradeMaxDuration = br.ReadInt32();
                    break;
                case 2:
                    break;
            }
            return true;
        }
    }
}

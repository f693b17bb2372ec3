/*
 * Decodes one stock's capital-flow response into a new CapitalFlowDataRec exposed through
 * CapitalFlowData. After a length, a mask byte and a numeric id, a 7-byte ASCII code and a market
 * byte name the security, which is resolved through DataPacket.GetEmCode and
 * DetailData.EmCodeToUnicode. The body then comes in a fixed order: price fields, one record per
 * FlowItems slot, one per FlowDays slot, a second per-day block, and four column-wise arrays over
 * FlowItems. Every loop runs to the array lengths of CapitalFlowDataRec, so those lengths must
 * match what the sender writes.
 */
using System;
using System.IO;
using System.Text;

namespace LorreNor
{
    /// <summary>
    /// 资金流响应包
    /// </summary>
    public class ResCapitalFlowDataPacket : RealTimeDataPacket
    {
        /// <summary>
        /// 资金流
        /// </summary>
        private CapitalFlowDataRec _capitalFlowData;

        /// <summary>
        /// 资金流
        /// </summary>
        public CapitalFlowDataRec CapitalFlowData
        {
            get { return _capitalFlowData; }
            private set { _capitalFlowData = value; }
        }

        protected override bool DecodingBody(BinaryReader br)
        {
            UInt32 dataLen = br.ReadUInt32();
            byte m_bMaskEnd = br.ReadByte();

            ///< 股票代码
            UInt32 stockId = br.ReadUInt32();

            ///< 股票长代码
            byte[] byteShortCode = new byte[7];
            // Codes shorter than 7 characters are padded with null bytes, so TrimEnd removes them
            // before the lookup.
            byteShortCode = br.ReadBytes(7);
            string shortCode;
            shortCode = Encoding.ASCII.GetString(byteShortCode).TrimEnd('\0');

            byte type = br.ReadByte();

            /// 填值
            CapitalFlowData = new CapitalFlowDataRec();

            // CapitalFlowData is already replaced at this point, so an unknown code returns false
            // and leaves it holding an empty new record.
            string stCode = DataPacket.GetEmCode((ReqMarketType)type, shortCode);
            if (stCode == null || !DetailData.EmCodeToUnicode.ContainsKey(stCode))
            {
                return false;
            }
            CapitalFlowData.Code = DetailData.EmCodeToUnicode[stCode];
            CapitalFlowData.Now = br.ReadSingle();
            CapitalFlowData.DiffRange = br.ReadSingle();
            CapitalFlowData.AmountCallAution = br.ReadDouble();

            ///1分钟流入流出
            for (int i = 0; i < CapitalFlowData.FlowItems.Length; i++)
            {
                // Each minute item takes 40 bytes here: three doubles, a float, a double and a
                // float.
                CapitalFlowDetailItem item = new CapitalFlowDetailItem();
                item.AmountBuy = br.ReadDouble();
                item.AmountSell = br.ReadDouble();
                item.AmountAdd = br.ReadDouble();
                item.AmountAddRange = br.ReadSingle();
                item.AmountNet = br.ReadDouble();
                item.AmountNetRanger = br.ReadSingle();

                CapitalFlowData.FlowItems[i] = item;
            }

            ///5日资金流入
            for (int i = 0; i < CapitalFlowData.FlowDays.Length; i++)
            {
                // Each day record is nine doubles, 72 bytes.
                OneDayCapitalFlow item = new OneDayCapitalFlow();
                item.SmallBuy = br.ReadDouble();
                item.SmallSell = br.ReadDouble();
                item.MiddleBuy = br.ReadDouble();
                item.MiddleSell = br.ReadDouble();
                item.LargeBuy = br.ReadDouble();
                item.LargeSell = br.ReadDouble();
                item.SuperBuy = br.ReadDouble();
                item.SuperSell = br.ReadDouble();
                item.Amount = br.ReadDouble();
                CapitalFlowData.FlowDays[i] = item;
            }
            // This second pass fills more fields of the same FlowDays entries in the same index
            // order, at 18 bytes per day: a float, three Int16 values and two floats.
            for (int i = 0; i < CapitalFlowData.FlowDays.Length; i++)
            {
                CapitalFlowData.FlowDays[i].LargeNetRange = br.ReadSingle();
                CapitalFlowData.FlowDays[i].RankRec = br.ReadInt16();
                CapitalFlowData.FlowDays[i].RankChange = br.ReadInt16();
                CapitalFlowData.FlowDays[i].HisNetRank = br.ReadInt16();
                CapitalFlowData.FlowDays[i].HisNetRange = br.ReadSingle();
                CapitalFlowData.FlowDays[i].Percent = br.ReadSingle();
            }

            ///1分钟买入量
            for (int i = 0; i < CapitalFlowData.FlowItems.Length; i++)
            {
                // From here the per-minute counts arrive column by column: all buy volumes, then
                // all sell volumes, then buy and sell trade counts, so each loop must finish
                // before the next one starts.
                CapitalFlowData.FlowItems[i].VolumeBuy = br.ReadUInt64();
            }

            ///1分钟卖出量
            for (int i = 0; i < CapitalFlowData.FlowItems.Length; i++)
            {
                CapitalFlowData.FlowItems[i].VolumeSell = br.ReadUInt64();
            }

            ///1分钟买入笔数
            for (int i = 0; i < CapitalFlowData.FlowItems.Length; i++)
            {
                CapitalFlowData.FlowItems[i].BishuBuy = br.ReadUInt32();
            }

            ///1分钟卖出笔数
            for (int i = 0; i < CapitalFlowData.FlowItems.Length; i++)
            {
                CapitalFlowData.FlowItems[i].BishuSell = br.ReadUInt32();
            }

            return true;
        }
    }
}

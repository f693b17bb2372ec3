/*
 * Decodes a response of compressed per-stock order-detail records into StockOrderDetailDataRec
 * objects. The header's type byte picks a decompression handle kept in
 * DetailData.MsgIdIntPtrsAllOrder under the message id: type 1 creates and stores one, type 0
 * reuses the stored one, and type 2 frees and removes it. Each record is unpacked with
 * DataPacket.UncompressOrderDetail using that handle, so a type 1 packet must precede type 0
 * packets for the same id.
 */
using System;
using System.IO;

using System.Collections.Generic;
using System.Security.Cryptography;

namespace LorreNor
{
    public class ResAllOrderStockDetailLev2DataPacket : RealTimeDataPacket
    {
        /// <summary>
        /// Replaced on each call that reaches the records; it holds one entry per record, including
        /// records whose decompression failed.
        /// </summary>
        public List<StockOrderDetailDataRec> OrderDetailData;

        protected override bool DecodingBody(BinaryReader br)
        {
            uint msgId = br.ReadUInt32();
            byte PacketType = br.ReadByte();
            byte nQuoteRec = br.ReadByte();

            IntPtr iReqs = IntPtr.Zero;
            if (PacketType == 1)
            {
                DetailData.MsgIdIntPtrsAllOrder[msgId] = DataPacket.CreateInstance();
                iReqs = DetailData.MsgIdIntPtrsAllOrder[msgId];
            }
            else if (PacketType == 2)
            {
                if (DetailData.MsgIdIntPtrsAllOrder.ContainsKey(msgId))
                {
                    DataPacket.FreeInstance(DetailData.MsgIdIntPtrsAllOrder[msgId]);
                    DetailData.MsgIdIntPtrsAllOrder.Remove(msgId);
                }
                // A type 2 packet only releases the handle and carries no records, so this branch
                // reports false.
                return false;
            }
            else if (PacketType == 0)
            {
                if (DetailData.MsgIdIntPtrsAllOrder.ContainsKey(msgId))
                {
                    iReqs = DetailData.MsgIdIntPtrsAllOrder[msgId];
                }
            }

            // nQuoteRec is a byte, so this catches a count of zero; an unknown type, or a type 0
            // id with no stored handle, leaves iReqs zero and stops decoding before any record.
            if (nQuoteRec <= 0 || iReqs == IntPtr.Zero)
            {
                return false;
            }

            OrderDetailData = new List<StockOrderDetailDataRec>(nQuoteRec);

            for (int i = 0; i < nQuoteRec; i++)
            {
                StockOrderDetailDataRec sqOrderRec = new StockOrderDetailDataRec();

                // Each record on the wire is a 4-byte id, a 4-byte length, then that many
                // compressed bytes.
                UInt32 nID = br.ReadUInt32();
                ConvertCode.ConvertIntToCode(nID);
                int dataLen = br.ReadInt32();
                byte[] dataBytes = br.ReadBytes(dataLen);
                // The one-element array passes the 10240-byte capacity in, and its first element
                // is then read as the decoded length that bounds the stream below.
                byte[] dataBytesTmp = new byte[10240];
                int[] dataBytesTmpLen = new int[1] { 10240 };
                int iRet = DataPacket.UncompressOrderDetail(iReqs, dataBytes,
                    dataBytes.Length, dataBytesTmp, dataBytesTmpLen);
                // On a nonzero result parsing is skipped, but the empty record is still appended
                // at the end of the iteration.
                if (iRet == 0)
                {
                    using (MemoryStream ms = new MemoryStream(dataBytesTmp, 0, dataBytesTmpLen[0]))
                    {
                        using (BinaryReader br2 = new BinaryReader(ms))
                        {
                            br2.ReadInt32();
                            string EmCode = ConvertCode.ConvertIntToCode(nID);
                            // An id missing from EmCodeToUnicode abandons the whole packet and
                            // returns false.
                            if (!DetailData.EmCodeToUnicode.ContainsKey(EmCode))
                            {
                                return false;
                            }

                            sqOrderRec.Code = DetailData.EmCodeToUnicode[EmCode];

                            sqOrderRec.BuyAvgPrice = br2.ReadSingle();
                            sqOrderRec.BuyVolume = br2.ReadInt64();
                            sqOrderRec.BuyOrderCount = br2.ReadInt16();
                            sqOrderRec.BuyBiShu = br2.ReadInt32();
                            sqOrderRec.SellAvgPrice = br2.ReadSingle();
                            sqOrderRec.SellVolume = br2.ReadInt64();
                            sqOrderRec.SellOrderCount = br2.ReadInt16();
                            sqOrderRec.SellBiShu = br2.ReadInt32();

                            // Buy and sell sides each follow as a count and then that many 17-byte
                            // groups of price, volume, order number and flag.
                            int buyItemCount = br2.ReadInt32();
                            for (int j = 0; j < buyItemCount; j++)
                            {
                                OneOrderDetail detailTmp = new OneOrderDetail();
                                detailTmp.Price = br2.ReadSingle();
                                detailTmp.Volume = br2.ReadInt64();
                                detailTmp.OrderNum = br2.ReadInt32();
                                detailTmp.Flag = br2.ReadByte();
                                sqOrderRec.BuyDetail.Add(detailTmp);
                            }

                            int sellItemCount = br2.ReadInt32();
                            for (int j = 0; j < sellItemCount; j++)
                            {
                                OneOrderDetail detailTmp = new OneOrderDetail();
                                detailTmp.Price = br2.ReadSingle();
                                detailTmp.Volume = br2.ReadInt64();
                                detailTmp.OrderNum = br2.ReadInt32();
                                detailTmp.Flag = br2.ReadByte();
                                sqOrderRec.SellDetail.Add(detailTmp);
                            }
                        }
                    }
                }

                OrderDetailData.Add(sqOrderRec);
            }

            return true;
        }
    }
}

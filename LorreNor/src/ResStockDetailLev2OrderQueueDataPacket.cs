/*
 * Decodes a response of compressed per-price order queues into StockPriceOrderQueueDataRec objects
 * and collects their integer codes. As in the other detail packets, the header's type byte creates
 * (1), reuses (0) or frees (2) a decompression handle stored in DetailData.MsgIdIntPtrsQueue under
 * the message id, and each record is unpacked with DataPacket.UncompressPriceOrderQueue. Each
 * queue is a list of add and cancel entries, and a pending cancel entry is dropped when the next
 * add is for a different order.
 */
using System;
using System.IO;

using System.Collections.Generic;
using System.Security.Cryptography;

namespace LorreNor
{
    public class ResStockDetailLev2OrderQueueDataPacket : RealTimeDataPacket
    {
        public List<StockPriceOrderQueueDataRec> StockPriceOrderData;
        public List<int> Codes;

        protected override bool DecodingBody(BinaryReader br)
        {
            UInt32 msgId = br.ReadUInt32();
            byte PacketType = br.ReadByte();
            byte nQuoteRec = br.ReadByte();

            IntPtr iReqs = IntPtr.Zero;
            if (PacketType == 1)
            {
                DetailData.MsgIdIntPtrsQueue[msgId] = DataPacket.CreateInstance();
                iReqs = DetailData.MsgIdIntPtrsQueue[msgId];
            }
            else if (PacketType == 2)
            {
                if (DetailData.MsgIdIntPtrsQueue.ContainsKey(msgId))
                {
                    DataPacket.FreeInstance(DetailData.MsgIdIntPtrsQueue[msgId]);
                    DetailData.MsgIdIntPtrsQueue.Remove(msgId);
                }
                return false;
            }
            else if (PacketType == 0)
            {
                if (DetailData.MsgIdIntPtrsQueue.ContainsKey(msgId))
                {
                    iReqs = DetailData.MsgIdIntPtrsQueue[msgId];
                }
            }

            if (nQuoteRec <= 0 || iReqs == IntPtr.Zero)
            {
                return false;
            }

            // Both lists are replaced on each call that reaches the records, so they describe only
            // the latest packet.
            StockPriceOrderData = new List<StockPriceOrderQueueDataRec>(nQuoteRec);
            Codes = new List<int>(nQuoteRec);

            for (int i = 0; i < nQuoteRec; i++)
            {
					StockPriceOrderQueueDataRec sqOrderRec = new StockPriceOrderQueueDataRec();

                    // Record header: id, a skipped float and byte, then the compressed length and
                    // bytes; the output buffer allows up to 40960 decoded bytes.
                    UInt32 nID = br.ReadUInt32();
                    br.ReadSingle();
                    br.ReadByte();
                    int dataLen = br.ReadInt32();
                    byte[] dataBytes = br.ReadBytes(dataLen);
                    byte[] dataBytesTmp = new byte[40960];
                    int[] dataBytesTmpLen = new int[1]{40960};

                    int iRet = DataPacket.UncompressPriceOrderQueue(iReqs, dataBytes,
                        dataBytes.Length, dataBytesTmp, dataBytesTmpLen);

                    if (iRet == 0)
                    {
                        using (MemoryStream ms = new MemoryStream(dataBytesTmp, 0, dataBytesTmpLen[0]))
                        {
                            using (BinaryReader br2 = new BinaryReader(ms))
                            {
                                br2.ReadInt32();
                                string EmCode = ConvertCode.ConvertIntToCode(nID);
                                // An unknown id abandons the packet with false, leaving earlier
                                // records of this call in the lists.
                                if (!DetailData.EmCodeToUnicode.ContainsKey(EmCode))
                                {
                                    return false;
                                }

                                sqOrderRec.Code = DetailData.EmCodeToUnicode[EmCode];
                                Codes.Add(sqOrderRec.Code);
                                
                                sqOrderRec.BSFlag = br2.ReadByte();
                                sqOrderRec.Price = br2.ReadSingle();

                                // Each queue entry is a status byte, an order id and a volume, 9
                                // bytes in all.
                                int orderItemCount = br2.ReadInt32();
                                // Holds the id of the latest cancel entry until the next add entry
                                // is seen; -1 means none is pending.
                                int canceldOrderId = -1;
                                for (int j = 0; j < orderItemCount; j++)
                                {
                                    OnePriceOrder onePriceOrder = new OnePriceOrder();
                                    // 0表示增加，1表示取消
                                    onePriceOrder.Status = br2.ReadByte();
                                    onePriceOrder.OrderId = br2.ReadInt32();

                                    if (onePriceOrder.Status == 1)
                                    {
                                        // A cancel as the final entry ends the loop before its
                                        // volume is read, so it is not added.
                                        if (j == (orderItemCount - 1))
                                        {
                                            break;
                                        }
                                        canceldOrderId = onePriceOrder.OrderId;
                                    }
                                    else
                                    {
                                        if (canceldOrderId > 0)
                                        {
                                            // The cancel entry is the last one added, so it is
                                            // removed when the add differs. For example add 5,
                                            // cancel 7, add 8 leaves orders 5 and 8, while cancel
                                            // 7 followed by add 7 keeps both.
                                            if (onePriceOrder.OrderId != canceldOrderId)
                                            {
                                                sqOrderRec.OrderData.RemoveAt(sqOrderRec.OrderData.Count - 1);

                                            }
                                            canceldOrderId = -1;
                                        }
                                    }
                                    
									onePriceOrder.Volume = br2.ReadInt32();
									sqOrderRec.OrderData.Add(onePriceOrder);
							    }
                            }
                        }
                    }
					else
					{
						// A decompression failure is logged with its result code, and the record
						// is still appended with default values.
						LogUtilities.LogMessage("jdoe ResStockDetailLev2OrderQueue: result= " + " " + iRet);
					}
                            StockPriceOrderData.Add(sqOrderRec);
            }

            return true;
        }
    }
}

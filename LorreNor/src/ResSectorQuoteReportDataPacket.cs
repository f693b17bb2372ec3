/*
 * Decodes a quote report packet that carries field values for many securities, keyed by their
 * numeric codes. DecodingBody reads the header: the packet type, an index width flag and the list
 * of requested field indexes. For type 0 packets it also picks a push type from the first index.
 * It then reads records until the stream ends. In type 1 packets each record holds every requested
 * field; in type 0 packets a bitmask before each record selects, through
 * ConvertFieldIndex.ConvertPushToReq, which fields follow. ReadFieldIndex reads one record,
 * storing raw values in DicFieldValue and the client fields they affect in ChangedFields, under
 * the code resolved from the record's stock id.
 */
#region Using Directives
using System;
using System.Net.Sockets;
using System.IO;
using System.Collections.Generic;
using System.Linq;

#endregion


namespace LorreNor
{
    /// <summary>
    /// 
    /// </summary>
    public class ResSectorQuoteReportDataPacket : RealTimeDataPacket
    {
        private bool _isBlock;
        /// <summary>
        /// 是否是板块请求
        /// </summary>
        public bool IsBlock
        {
            get
            {
                return _isBlock;
            }
            set
            {
                _isBlock = value;
            }
        }

        /// <summary>
        /// 1 means every record carries the full requested field list; 0 means each record starts
        /// with a bitmask choosing which push fields follow. Other values read no records.
        /// </summary>
        private byte _packetStatus;
        /// <summary>
        /// 包的类型
        /// </summary>
        public byte PacketStatus
        {
            get
            {
                return _packetStatus;
            }
            private set
            {
                _packetStatus = value;
            }
        }

        /// <summary>
        /// Maps a numeric security code to that record's values, keyed by field index as a byte;
        /// each value is boxed as byte, int, uint, ListFlowItem or ListFlowDetailItem according to
        /// the server field type. Recreated on every DecodingBody call.
        /// </summary>
        private Dictionary<int, Dictionary<byte, object>> _dicFieldValue;
        /// <summary>
        /// 返回的机构域值
        /// </summary>
        public Dictionary<int, Dictionary<byte, object>> DicFieldValue
        {
            get
            {
                return _dicFieldValue;
            }
            private set
            {
                _dicFieldValue = value;
            }
        }

        /// <summary>
        /// Maps a numeric security code to the client fields that the record's values affect; the
        /// list can hold the same field more than once, since SumBuyVol and NeiPan, for example,
        /// both add OuterDisk.
        /// </summary>
        private Dictionary<int, List<FieldIndex>> _changedFields;
        /// <summary>
        /// 返回的域值在客户端对应的index
        /// </summary>
        public Dictionary<int, List<FieldIndex>> ChangedFields
        {
            get
            {
                return _changedFields;
            }
            private set
            {
                _changedFields = value;
            }
        }

        
        /// <summary>
        /// 解化解析字段
        /// </summary>
        /// <param name="reqFieldIndex"></param>
        /// <param name="br"></param>
        private void ReadFieldIndex(List<ReqFieldIndex> reqFieldIndex, BinaryReader br)
        {
            // Reads one record whose fields appear in exactly the order of reqFieldIndex, so that
            // list must match the server's byte layout. Values and changed fields collect in local
            // containers and go into DicFieldValue and ChangedFields only at the end, once the
            // stock id is known; both properties must already have been created by DecodingBody.
            try
            {
                Dictionary<byte, object> dicFieldValue = new Dictionary<byte, object>(reqFieldIndex.Count);
                List<FieldIndex> changedFields = new List<FieldIndex>();

                // Stays 0 when the list has no FT_STOCKID field; the code lookup at the end then
                // decides whether the record is kept.
                uint stockid = 0;
                foreach (ReqFieldIndex fieldIndex in reqFieldIndex)
                {
                    // Throws KeyNotFoundException for an index missing from DicFieldIndex. The
                    // catch logs it and skips the rest of the packet, as the stream is left
                    // part-way through the record.
                    DicFieldIndexItem item = ConvertFieldIndex.DicFieldIndex[fieldIndex];
                    // The server type decides how many bytes are read: 4 for stock id, int and
                    // uint, 7 for the code, 1 for a byte, 12 for ListFlowItem and 8 for
                    // ListFlowDetailItem.
                    switch (item.FieldTypeServer)
                    {
                        case ReqFieldIndexType.FT_STOCKID:
                            // 域类型：stockid 对4个字节，变量名stockid
                            stockid = br.ReadUInt32();
                            break;
                        case ReqFieldIndexType.FT_CODE:
                            // 域类型：代码7个字节，变量名code
                            br.ReadBytes(7);
                            break;
                        case ReqFieldIndexType.FT_BYTE:
                            byte value1 = br.ReadByte();
                            // Keys are the field index converted to a byte, so indexes must lie in
                            // 0..255, and Add throws if the same index appears twice in one
                            // record; either exception lands in the catch below.
                            dicFieldValue.Add(Convert.ToByte(fieldIndex), value1);
                            break;
                        case ReqFieldIndexType.FT_INT32:
                            int value2 = br.ReadInt32();
                            dicFieldValue.Add(Convert.ToByte(fieldIndex), value2);
                            break;
                        case ReqFieldIndexType.FT_UINT32:
                            uint value3 = br.ReadUInt32();
                            dicFieldValue.Add(Convert.ToByte(fieldIndex), value3);
                            break;
                        case ReqFieldIndexType.FT_LISTFLOWITEM:
                            ListFlowItem value5 = new ListFlowItem();
                            value5.PercentDec = br.ReadInt32();
                            value5.HisPercentDecRange = br.ReadInt32();
                            value5.DiffRanger = br.ReadInt32();
                            dicFieldValue.Add(Convert.ToByte(fieldIndex), value5);
                            break;
                        case ReqFieldIndexType.FT_LISTFLOWDETAILITEM:
                            ListFlowDetailItem value6 = new ListFlowDetailItem();
                            value6.Buy = br.ReadInt32();
                            value6.Sell = br.ReadInt32();
                            dicFieldValue.Add(Convert.ToByte(fieldIndex), value6);
                            break;
                    }

                    // Apart from how the value was read, each raw field also marks the derived
                    // client fields it feeds; for example Now adds ChangeRand, Up, AveragePrice
                    // and UpDown, and High and Low share MaxPriceRange.
                    switch (fieldIndex)
                    {
                        case ReqFieldIndex.Now:// 最新值
                            changedFields.Add(FieldIndex.ChangeRand);
                            changedFields.Add(FieldIndex.Up);
                            changedFields.Add(FieldIndex.AveragePrice);
                            changedFields.Add(FieldIndex.UpDown);
                            break;
                        case ReqFieldIndex.PreClose:// 昨收
                            changedFields.Add(FieldIndex.ChangeRand);
                            changedFields.Add(FieldIndex.Up);
                            break;
                        case ReqFieldIndex.High:// 最高
                        case ReqFieldIndex.Low: // 最低
                            changedFields.Add(FieldIndex.MaxPriceRange);
                            break;
                        case ReqFieldIndex.Volume:// 量
                        case ReqFieldIndex.LTG:// 流通股
                            changedFields.Add(FieldIndex.TurnOverRate);
                            break;
                        case ReqFieldIndex.SumBuyVol:// 买入总量
                        case ReqFieldIndex.SumSellVol:// 卖出总量
                            changedFields.Add(FieldIndex.DiskRatio);
                            changedFields.Add(FieldIndex.OuterDisk);
                            break;
                        case ReqFieldIndex.NeiPan:// 内盘
                            changedFields.Add(FieldIndex.OuterDisk);
                            changedFields.Add(FieldIndex.InnerDisk);
                            break;
                        case ReqFieldIndex.SListFlowDetailItemBig:// 大单流入流出
                            changedFields.Add(FieldIndex.BigInFlow);
                            changedFields.Add(FieldIndex.BigInFlowRate);
                            changedFields.Add(FieldIndex.BigInFlowRatePlus);
                            changedFields.Add(FieldIndex.BigNetInFlow);
                            changedFields.Add(FieldIndex.BigOutFlow);
                            changedFields.Add(FieldIndex.BigOutFlowRate);
                            changedFields.Add(FieldIndex.BigOutFlowRatePlus);
                            break;
                        case ReqFieldIndex.SListFlowDetailItemMiddle:// 中单流入流出
                            changedFields.Add(FieldIndex.MidInFlow);
                            changedFields.Add(FieldIndex.MidInFlowRate);
                            changedFields.Add(FieldIndex.MidInFlowRatePlus);
                            changedFields.Add(FieldIndex.MidNetInFlow);
                            break;
                        case ReqFieldIndex.SListFlowDetailItemSmall:// 小单流入流出
                            changedFields.Add(FieldIndex.SmallInFlow);
                            changedFields.Add(FieldIndex.SmallInFlowRate);
                            changedFields.Add(FieldIndex.SmallInFlowRatePlus);
                            changedFields.Add(FieldIndex.SmallNetInFlow);
                            break;
                        case ReqFieldIndex.SListFlowDetailItemSuper:// 超大单流入流出
                            changedFields.Add(FieldIndex.SuperInFlow);
                            changedFields.Add(FieldIndex.SuperInFlowRate);
                            changedFields.Add(FieldIndex.SuperInFlowRatePlus);
                            changedFields.Add(FieldIndex.SuperNetInFlow);
                            changedFields.Add(FieldIndex.SuperOutFlow);
                            changedFields.Add(FieldIndex.SuperOutFlowRate);
                            changedFields.Add(FieldIndex.SuperOutFlowRatePlus);
                            break;
                        case ReqFieldIndex.SListFlowItemDay://日净流入
                            changedFields.Add(FieldIndex.DayInFlow);
                            changedFields.Add(FieldIndex.DayInFlowRate);
                            changedFields.Add(FieldIndex.DayInFlowRatePlus);
                            break;
                        case ReqFieldIndex.SListFlowItemDay3:// 3日净流入
                            changedFields.Add(FieldIndex.DayInFlow3);
                            changedFields.Add(FieldIndex.DayInFlowRate3);
                            changedFields.Add(FieldIndex.DayInFlowRatePlus3);
                            break;
                        case ReqFieldIndex.SListFlowItemDay5:// 5日净流入
                            changedFields.Add(FieldIndex.DayInFlow5);
                            changedFields.Add(FieldIndex.DayInFlowRate5);
                            changedFields.Add(FieldIndex.DayInFlowRatePlus5);
                            break;
                        case ReqFieldIndex.SListFlowItemDay10:// 10日净流入
                            changedFields.Add(FieldIndex.DayInFlow10);
                            changedFields.Add(FieldIndex.DayInFlowRate10);
                            changedFields.Add(FieldIndex.DayInFlowRatePlus10);
                            break;
                        // These indexes add no derived fields; only their FieldClient mapping
                        // below applies.
                        case ReqFieldIndex.BuyPrice1:
                        case ReqFieldIndex.SellPrice1:
                        case ReqFieldIndex.Amount:
                        case ReqFieldIndex.CurVol:
                        case ReqFieldIndex.LiangBi:
                            break;
                    }

                    // FieldIndex.Na marks a server field with no direct client field; any other
                    // FieldClient is listed as changed too.
                    if (item.FieldClient != FieldIndex.Na)
                    {
                        changedFields.Add(item.FieldClient);
                    }
                }
                {
                    // ConvertCode.ConvertIntToCode turns the 32-bit stock id back into an emCode;
                    // records whose code is null or missing from EmCodeToUnicode are read but
                    // dropped.
                    var emCode = ConvertCode.ConvertIntToCode(stockid);
                    {
                        if (emCode != null && DetailData.EmCodeToUnicode.ContainsKey(emCode))
                        {
                            int code = LorreNor.DetailData.EmCodeToUnicode[emCode];
                            // The first record for a code within a packet wins; a later record
                            // with the same code is read and dropped, and its values are not
                            // merged.
                            if (!DicFieldValue.ContainsKey(code))
                            {
                                DicFieldValue.Add(code, dicFieldValue);
                            }
                            if (!ChangedFields.ContainsKey(code))
                            {
                                ChangedFields.Add(code, changedFields);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged, and the rest of the packet is skipped since the
                // stream position can no longer be trusted. The caller still gets true from
                // DecodingBody and cannot tell that records were lost.
                LogUtilities.LogMessage(ex.Message);
                br.BaseStream.Position = br.BaseStream.Length;
            }
        }

        /// <summary>
        /// 解析数据包
        /// </summary>
        /// <param name="br">数据包体</param>
        /// <returns>若成功返回true</returns>
        #region DecodingBody

        protected override bool DecodingBody(BinaryReader br)
        {
            // Header layout: function code byte, 32-bit serial number, packet type byte, 32-bit
            // count, index width byte, 16-bit index count, the indexes themselves, then the
            // bitmask byte count; records follow until the end of the stream. Returns true in
            // every case, including when ReadFieldIndex gave up on the packet.
            br.ReadByte();//功能码
            br.ReadInt32();//流水号

            PacketStatus = br.ReadByte();//包类型
            int count = br.ReadInt32();
            // Both result dictionaries are replaced before any record is read, because
            // ReadFieldIndex writes into them and a reused packet must not keep an earlier
            // packet's codes.
            DicFieldValue = new Dictionary<int, Dictionary<byte, object>>();
            ChangedFields = new Dictionary<int, List<FieldIndex>>();
            byte offset = br.ReadByte();
            short numberFieldIndex = br.ReadInt16();
            List<ReqFieldIndex> reqFieldIndex = new List<ReqFieldIndex>();
            // With offset 0 each index is one byte, otherwise two bytes, so three indexes take 3
            // or 6 bytes.
            for (int i = 0; i < numberFieldIndex; i++)
            {
                if (offset == 0)
                {
                    reqFieldIndex.Add((ReqFieldIndex)br.ReadByte());
                }
                else
                {
                    reqFieldIndex.Add((ReqFieldIndex)br.ReadInt16());
                }
            }

            ConvertFieldIndex.PushType pushType = ConvertFieldIndex.PushType.Quote;
            // Only type 0 packets need a push type, chosen by searching each PushTypeArray entry
            // for the first requested index; if several entries hold it the last one searched
            // wins, and with no match Quote stays.
            if (this.PacketStatus == 0)
            {
                foreach (KeyValuePair<ConvertFieldIndex.PushType, short[]> item in ConvertFieldIndex.PushTypeArray)
                {
                    if (Array.IndexOf(item.Value, (short)reqFieldIndex[0]) >= 0)
                    {
                        pushType = item.Key;
                    }
                }
            }

            // Read for every packet type, though only type 0 records use it as the byte width of
            // their bitmask.
            byte blockCount = br.ReadByte();
            while (br.BaseStream.Position < br.BaseStream.Length)
            {
                // Type 1: every record holds all requested fields in the header's order.
                if (this.PacketStatus == 1)
                {
                    ReadFieldIndex(reqFieldIndex, br);
                }
                else if (this.PacketStatus == 0)
                {
                    Int32 flag = 0;
                    // Bitmask width: 1 byte is used as is; 2 bytes are read with
                    // BitConverter.ToInt16 in machine byte order, so on a little-endian host bytes
                    // 03 00 give 3; 3 or more bytes go through the Int32 path below.
                    if (blockCount == 1)
                    {
                        flag = br.ReadByte();
                    }
                    else
                    {
                        byte[] blockNameByte = br.ReadBytes(blockCount);
                        if (blockCount <= 2)
                        {
                            flag = BitConverter.ToInt16(blockNameByte, 0);
                        }
                        else
                        {
                            // Array.Resize zero-fills the added bytes, so a 3-byte mask 01 02 03
                            // reads as 0x00030201 on a little-endian host; masks longer than 4
                            // bytes keep their length and only their first 4 bytes are used.
                            Array.Resize(ref blockNameByte, Math.Max(blockNameByte.Length, 4));
                            flag = BitConverter.ToInt32(blockNameByte, 0);
                        }
                    }

                    List<ReqFieldIndex> ReqFieldIndexEx = new List<ReqFieldIndex>();
                    // Each set bit i, counted from the lowest, is passed with pushType to
                    // ConvertPushToReq, and bits it cannot map are skipped; a one-byte mask 0x05
                    // selects bits 0 and 2 in that order, which is also the order their fields are
                    // read.
                    for (int bit = blockCount * 8, i = 0; i < bit; i++)
                    {
                        int value = 1 << i;
                        if ((value & flag) != 0)
                        {
                            ReqFieldIndex reqfieldindex;
                            if (ConvertFieldIndex.ConvertPushToReq(pushType, i, out reqfieldindex))
                            {
                                ReqFieldIndexEx.Add(reqfieldindex);
                            }
                        }
                    }
                    ReadFieldIndex(ReqFieldIndexEx, br);
                }
                else
                {
                    // An unknown packet type stops reading and leaves the rest of the stream
                    // untouched, but the method still returns true.
                    break;
                }
            }
            return true;
        }
        #endregion
    }
}

/*
 * Decodes the body of a real-time block report into per-security field values and the client
 * display fields each update should refresh. DecodingBody reads a header and the requested field
 * list, then reads records until the stream ends. In status 1 each record is read with that full
 * list; in status 0 each record starts with a bitmask that the push type turns into a smaller
 * field list. ReadFieldIndex reads one record, maps its stock id to a local code through
 * ConvertCode and DetailData.EmCodeToUnicode, and stores the result in the two dictionaries that
 * DecodingBody has just created, so DecodingBody must run first. A failure inside a record makes
 * DecodingBody return false, keeping whatever was stored before it, while a failure in the header
 * reads propagates to the caller.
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
    public class ResBlockIndexReportDataPacket : RealTimeDataPacket
    {
        /// <summary>
        /// 1 means every record carries the full requested field list; 0 means each record starts
        /// with a bitmask choosing which block push fields follow.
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
        /// Keyed by the local security code, then by the block field index cast to a byte.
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
        /// Lists the client display fields to refresh for each security, and may contain
        /// duplicates.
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
        private void ReadFieldIndex(List<ReqBlockFieldIndex> reqFieldIndex, BinaryReader br)
        {
            // Reads one block record, with the same per-type byte widths as the sector packet; the
            // read order must follow the field list exactly.
            try
            {
                // Holds at most one entry per field. A field index repeated in the list makes Add
                // throw, and through the rethrow below that ends the whole packet, not just this
                // record.
                Dictionary<byte, object> dicFieldValue = new Dictionary<byte, object>(reqFieldIndex.Count);
                List<FieldIndex> changedFields = new List<FieldIndex>();

                // Stays 0 when the list has no FT_STOCKID field, so such a record is kept only if
                // ConvertIntToCode turns 0 into a known code.
                uint stockid = 0;
                foreach (ReqBlockFieldIndex fieldIndex in reqFieldIndex)
                {
                    // An unknown index throws; the catch logs it and rethrows, so the decode stops
                    // and returns false instead of reading later records out of alignment.
                    DicFieldIndexItem item = ConvertBlockFieldIndex.DicFieldIndex[fieldIndex];
                    // A server type with no case here reads no bytes, so its field adds only
                    // client refresh entries.
                    switch (item.FieldTypeServer)
                    {
                        // The id is not stored as a value. It only picks the security in the
                        // lookup after the loop, and if the list names it twice the last read
                        // wins.
                        case ReqFieldIndexType.FT_STOCKID:
                            // 域类型：stockid 对4个字节，变量名stockid
                            stockid = br.ReadUInt32();
                            break;
                        // The code bytes are skipped; the record's identity comes from the stock
                        // id alone.
                        case ReqFieldIndexType.FT_CODE:
                            // 域类型：代码7个字节，变量名code
                            br.ReadBytes(7);
                            break;
                        case ReqFieldIndexType.FT_BYTE:
                            byte value1 = br.ReadByte();
                            // Convert.ToByte on the enum converts its numeric value, so an index
                            // above 255, which is possible with two-byte indexes, throws
                            // OverflowException and the packet decode fails.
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
                            // Takes 12 bytes on the wire: three Int32 values in this order.
                            ListFlowItem value5 = new ListFlowItem();
                            value5.PercentDec = br.ReadInt32();
                            value5.HisPercentDecRange = br.ReadInt32();
                            value5.DiffRanger = br.ReadInt32();
                            dicFieldValue.Add(Convert.ToByte(fieldIndex), value5);
                            break;
                        case ReqFieldIndexType.FT_LISTFLOWDETAILITEM:
                            // Takes 8 bytes on the wire: buy, then sell, as Int32 values.
                            ListFlowDetailItem value6 = new ListFlowDetailItem();
                            value6.Buy = br.ReadInt32();
                            value6.Sell = br.ReadInt32();
                            dicFieldValue.Add(Convert.ToByte(fieldIndex), value6);
                            break;
                    }

                    // Block records refresh fewer derived fields than sector ones: Now does not
                    // touch AveragePrice or UpDown, and the buy/sell volume fields are not
                    // handled.
                    switch (fieldIndex)
                    {
                        case ReqBlockFieldIndex.PreClose:// 昨收
                        case ReqBlockFieldIndex.Now:// 最新值
                            // For example, a record carrying both PreClose and Now adds ChangeRand
                            // and Up twice, since duplicates are not removed.
                            changedFields.Add(FieldIndex.ChangeRand);
                            changedFields.Add(FieldIndex.Up);
                            break;
                        case ReqBlockFieldIndex.High:// 最高
                        case ReqBlockFieldIndex.Low: // 最低
                            changedFields.Add(FieldIndex.MaxPriceRange);
                            break;
                        case ReqBlockFieldIndex.Volume:// 量
                            changedFields.Add(FieldIndex.TurnOverRate);
                            break;
                        case ReqBlockFieldIndex.SListFlowDetailItemBig:// 大单流入流出                            
                            changedFields.Add(FieldIndex.BigInFlow);
                            changedFields.Add(FieldIndex.BigInFlowRate);
                            changedFields.Add(FieldIndex.BigInFlowRatePlus);
                            changedFields.Add(FieldIndex.BigNetInFlow);
                            changedFields.Add(FieldIndex.BigOutFlow);
                            changedFields.Add(FieldIndex.BigOutFlowRate);
                            changedFields.Add(FieldIndex.BigOutFlowRatePlus);
                            break;
                        case ReqBlockFieldIndex.SListFlowDetailItemMiddle:// 中单流入流出
                            changedFields.Add(FieldIndex.MidInFlow);
                            changedFields.Add(FieldIndex.MidInFlowRate);
                            changedFields.Add(FieldIndex.MidInFlowRatePlus);
                            changedFields.Add(FieldIndex.MidNetInFlow);
                            break;
                        case ReqBlockFieldIndex.SListFlowDetailItemSmall:// 小单流入流出
                            changedFields.Add(FieldIndex.SmallInFlow);
                            changedFields.Add(FieldIndex.SmallInFlowRate);
                            changedFields.Add(FieldIndex.SmallInFlowRatePlus);
                            changedFields.Add(FieldIndex.SmallNetInFlow);
                            break;
                        case ReqBlockFieldIndex.SListFlowDetailItemSuper:// 超大单流入流出
                            changedFields.Add(FieldIndex.SuperInFlow);
                            changedFields.Add(FieldIndex.SuperInFlowRate);
                            changedFields.Add(FieldIndex.SuperInFlowRatePlus);
                            changedFields.Add(FieldIndex.SuperNetInFlow);
                            changedFields.Add(FieldIndex.SuperOutFlow);
                            changedFields.Add(FieldIndex.SuperOutFlowRate);
                            changedFields.Add(FieldIndex.SuperOutFlowRatePlus);
                            break;
                        case ReqBlockFieldIndex.SListFlowItemDay://日净流入
                            changedFields.Add(FieldIndex.DayInFlow);
                            changedFields.Add(FieldIndex.DayInFlowRate);
                            changedFields.Add(FieldIndex.DayInFlowRatePlus);
                            break;
                        case ReqBlockFieldIndex.SListFlowItemDay3:// 3日净流入
                            changedFields.Add(FieldIndex.DayInFlow3);
                            changedFields.Add(FieldIndex.DayInFlowRate3);
                            changedFields.Add(FieldIndex.DayInFlowRatePlus3);
                            break;
                        case ReqBlockFieldIndex.SListFlowItemDay5:// 5日净流入
                            changedFields.Add(FieldIndex.DayInFlow5);
                            changedFields.Add(FieldIndex.DayInFlowRate5);
                            changedFields.Add(FieldIndex.DayInFlowRatePlus5);
                            break;
                        case ReqBlockFieldIndex.SListFlowItemDay10:// 10日净流入
                            changedFields.Add(FieldIndex.DayInFlow10);
                            changedFields.Add(FieldIndex.DayInFlowRate10);
                            changedFields.Add(FieldIndex.DayInFlowRatePlus10);
                            break;
                    }

                    // This may repeat an entry already added by the switch above.
                    if (item.FieldClient != FieldIndex.Na)
                    {
                        changedFields.Add(item.FieldClient);
                    }
                }
                {
                    // Records whose code is null or unknown to EmCodeToUnicode are still read in
                    // full, so the stream stays aligned, but they are then dropped.
                    var emCode = ConvertCode.ConvertIntToCode(stockid);
                    {
                        if (emCode != null && DetailData.EmCodeToUnicode.ContainsKey(emCode))
                        {
                            int code = LorreNor.DetailData.EmCodeToUnicode[emCode];
                            // Only the first record for a security in a packet is kept.
                            if (!DicFieldValue.ContainsKey(code))
                            {
                                // DicFieldValue is null until DecodingBody sets it, so calling
                                // this method before that throws.
                                DicFieldValue.Add(code, dicFieldValue);
                            }
                            // Checked on its own, but in practice both dictionaries gain a code
                            // together, because only this block adds to them.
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
                // Only the message is logged. The rethrow keeps the original exception, and
                // DecodingBody's catch turns it into a false result.
                LogUtilities.LogMessage(ex.Message);
                throw;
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
            // The function code and the serial number are read only to move past them.
            br.ReadByte();//功能码
            br.ReadInt32();//流水号

            PacketStatus = br.ReadByte();//包类型
            // The record count is not used; records are read until the stream ends.
            int count = br.ReadInt32();
            // Fresh dictionaries on each decode keep results from an earlier packet from mixing
            // with this one.
            DicFieldValue = new Dictionary<int, Dictionary<byte, object>>();
            ChangedFields = new Dictionary<int, List<FieldIndex>>();
            // 0 means one-byte field indexes; any other value means two-byte indexes.
            byte offset = br.ReadByte();
            // A count of zero or less leaves the list empty. In status 0, reading reqFieldIndex[0]
            // then throws before the try block, so the exception reaches the caller instead of a
            // false result.
            short numberFieldIndex = br.ReadInt16();
            List<ReqBlockFieldIndex> reqFieldIndex = new List<ReqBlockFieldIndex>();
            for (int i = 0; i < numberFieldIndex; i++)
            {
                if (offset == 0)
                {
                    // The cast does not check the value. An index missing from DicFieldIndex fails
                    // later, in ReadFieldIndex.
                    reqFieldIndex.Add((ReqBlockFieldIndex)br.ReadByte());
                }
                else
                {
                    reqFieldIndex.Add((ReqBlockFieldIndex)br.ReadInt16());
                }
            }

            // Quote stays in effect in status 1, and in status 0 when no PushTypeArray entry
            // contains the first field.
            ConvertBlockFieldIndex.BlockPushType pushType = ConvertBlockFieldIndex.BlockPushType.Quote;
            // The push type comes from the first requested field, and the last PushTypeArray entry
            // that matches wins.
            if (this.PacketStatus == 0)
            {
                foreach (KeyValuePair<ConvertBlockFieldIndex.BlockPushType, short[]> item in ConvertBlockFieldIndex.PushTypeArray)
                {
                    if (Array.IndexOf(item.Value, (short)reqFieldIndex[0]) >= 0)
                    {
                        pushType = item.Key;
                    }
                }
            }

            // This is the mask width in bytes per record; only the low 32 bits can be tested.
            byte blockCount = br.ReadByte();
            try
            {
                // Each pass has to consume bytes for the loop to advance. With blockCount 0,
                // ReadBytes returns an empty array, ToInt16 throws, and the decode returns false.
                while (br.BaseStream.Position < br.BaseStream.Length)
                {
                    if (this.PacketStatus == 1)
                    {
                        ReadFieldIndex(reqFieldIndex, br);
                    }
                    else if (this.PacketStatus == 0)
                    {
                        Int32 flag = 0;
                        if (blockCount == 1)
                        {
                            // A one-byte mask covers bits 0 to 7.
                            flag = br.ReadByte();
                        }
                        else
                        {
                            byte[] blockNameByte = br.ReadBytes(blockCount);
                            if (blockCount <= 2)
                            {
                                // BitConverter uses machine byte order. On a little-endian
                                // machine, bytes 03 01 give 259, so bits 0, 1 and 8 are set and
                                // three push fields follow. A sign-extended negative value does no
                                // harm, because the loop stops at bit 15.
                                flag = BitConverter.ToInt16(blockNameByte, 0);
                            }
                            else
                            {
                                // The mask bytes are copied into a zeroed four-byte buffer, and
                                // bytes past the fourth are ignored. For example, with blockCount
                                // 3, bytes 01 00 01 give 65537, which sets bits 0 and 16.
                                byte[] maskBytes = new byte[4];
                                Array.Copy(blockNameByte, maskBytes, Math.Min(blockNameByte.Length, 4));
                                flag = BitConverter.ToInt32(maskBytes, 0);
                            }
                        }

                        List<ReqBlockFieldIndex> ReqFieldIndexEx = new List<ReqBlockFieldIndex>();
                        // Bits are walked from lowest to highest, matching the order of the values on
                        // the wire.
                        for (int bit = blockCount * 8, i = 0; i < bit; i++)
                        {
                            int value = 1 << i;
                            if ((value & flag) != 0)
                            {
                                ReqBlockFieldIndex reqfieldindex;
                                // Bits with no mapping for this push type are skipped, and their
                                // values are taken to be absent from the wire.
                                if (ConvertBlockFieldIndex.ConvertPushToReq(pushType, i, out reqfieldindex))
                                {
                                    ReqFieldIndexEx.Add(reqfieldindex);
                                }
                            }
                        }
                        // The sub-list is in bit order, and ReadFieldIndex reads the values in
                        // exactly that order.
                        ReadFieldIndex(ReqFieldIndexEx, br);
                    }
                    else
                    {
                        // Any status other than 0 or 1 reads no records, and the method returns
                        // true with empty dictionaries.
                        break;
                    }
                }
            }
            catch (Exception)
            {
                // Reached when any record fails. The exception is discarded here; ReadFieldIndex
                // has already logged its message. Records stored before the failure stay in both
                // dictionaries.
                return false;
            }
            // True means the loop reached the end of the stream or met an unknown status.
            return true;
        }
        #endregion
    }
}

/*
 * Decodes a pushed report packet. It reads a header and a list of field ids shared by all stocks.
 * Then, for each stock, it reads a bitmask that picks which of those fields follow, then a stock
 * code, then the values. Each value is written through DllImportHelper.SetFieldData. The client
 * fields written for each code are collected in ChangedFields, and the code is appended to
 * CodeList. DllImportHelper.CalculateFieldData then runs once per stock that decoded without an
 * outer exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LanraVel;



namespace LorreNor
{
    public class ResReportDataPacketBase : OrgDataPacket
    {
        public byte PacketStatus
        {
            get { return _packetStatus; }
            protected set { _packetStatus = value; }
        }
        public Dictionary<int, List<FieldIndex>> ChangedFields
        {
            get { return _changedFields; }
            protected set { _changedFields = value; }
        }
        /// <summary>
        /// Recreated empty on each DecodingBody call and filled by ReadFieldIndex, one entry per
        /// stock; a List, so a code pushed twice appears twice.
        /// </summary>
        public List<int> CodeList;//用于统计发包股票列表
        private byte _packetStatus;
        private Dictionary<int, List<FieldIndex>> _changedFields;

        protected override bool DecodingBody(BinaryReader br)
        {
            DateTime now = DateTime.Now;
            // Header order is fixed: a byte, an Int32, the status byte, the stock count as Int32,
            // then a one-byte field count.
            byte error = br.ReadByte();
            int xyz = br.ReadInt32();
            byte packetStatus = br.ReadByte();
            PacketStatus = packetStatus;//接收包状态
            int stockCnt = br.ReadInt32();
            // Both collections are replaced on every decode, so after a call they describe only
            // this packet.
            ChangedFields = new Dictionary<int, List<FieldIndex>>();
            
            CodeList = new List<int>();

            // The count is a single byte, so at most 255 field ids follow, each an Int16 cast to
            // ReqFieldIndexOrg.
            byte filedCnt = br.ReadByte();
            List<ReqFieldIndexOrg> stockFieldIndex = new List<ReqFieldIndexOrg>(filedCnt);
            for (int i = 0; i < filedCnt; i++)
            {
                stockFieldIndex.Add((ReqFieldIndexOrg)((int)br.ReadInt16()));
            }

            for (int i = 0; i < stockCnt; i++)
            {
                // An exception for one stock is logged and the loop goes on with the next stock.
                try
                {
                    
                    List<ReqFieldIndexOrg> pushField = new List<ReqFieldIndexOrg>();

                    // Bit j of this mask selects stockFieldIndex[Count-1-j], so bit 0 maps to the
                    // last header field. Inserting at 0 keeps pushField in header order. For
                    // example, with fields [A,B,C] and mask 0b101, j=0 adds C, then j=2 puts A in
                    // front, giving [A,C]. With more than 64 fields, 1L << j wraps its shift
                    // count, so j=64 tests bit 0 again.
                    long packetLoss = br.ReadInt64();
                    for (int j = 0; j < stockFieldIndex.Count; j++)
                    {
                        long packetBit = 1L << j;
                        if ((packetBit & packetLoss) != 0)
                        {
                            pushField.Insert(0, stockFieldIndex[stockFieldIndex.Count - 1 - j]);
                        }
                    }
                    // The stock code and then the selected values follow in the stream, in
                    // pushField order.
                    ReadFieldIndex(pushField, br, (int) RequestType);
                }
                catch (Exception e)
                {
                    LogUtilities.LogMessage("report push error : " + e.Message);
                }
                
            }
            stockFieldIndex.Clear();
            stockFieldIndex = null;
            // Returns true whether or not any stock failed.
            return true;
        }

        /// <summary>
        /// 推送排行包读取方法
        /// </summary>
        /// <param name="stockFieldIndex"></param>
        /// <param name="br"></param>
        /// <param name="requestType"></param>
        private void ReadFieldIndex(List<ReqFieldIndexOrg> stockFieldIndex, BinaryReader br, int requestType)
        {
            try
            {
                List<FieldIndex> changedFields = new List<FieldIndex>();

                // Codes above 10000000000 are turned into a string code and looked up in
                // DetailData.EmCodeToUnicode; unicode stays 0 if the lookup misses. Smaller values
                // are used directly, for example 600000 gives unicode 600000. A value above
                // 2147483647 but not above 10000000000 makes Convert.ToInt32 throw an
                // OverflowException, and the outer catch then skips the whole stock.
                long longCode = br.ReadInt64();
                int unicode = 0;
                string emc = string.Empty;
                if (longCode > 10000000000L)
                {
                    emc = ConvertCodeOrg.ConvertLongToCode(longCode);
                }
                else
                {
                    unicode = Convert.ToInt32(longCode);
                }

                if (!string.IsNullOrEmpty(emc) && DetailData.EmCodeToUnicode.ContainsKey(emc))
                {
                    unicode = DetailData.EmCodeToUnicode[emc];
                }

                foreach (ReqFieldIndexOrg fieldIndex in stockFieldIndex)
                {
                    // A failure on one field is logged and the loop moves on to the next field.
                    try
                    {
                        DicFieldIndexItem dicFieldIndexItem = ConvertOrgFieldIndex.DicFieldIndex[fieldIndex];
                        // The server type decides how many bytes are read. A string takes a length
                        // byte plus that many bytes. FLOAT, INT32, FLOATFINANCE, INTTOLONG and
                        // FLOATTOINT32 each take 4 bytes. DOUBLE, LONG, TOPCODE and LONGFINANCE
                        // each take 8 bytes. A type not listed here reads nothing.
                        switch (dicFieldIndexItem.FieldTypeServer)
                        {
                            case ReqFieldIndexType.FT_STRINGORG:
                                byte strLength = br.ReadByte();
                                // Encoding.Default is the system code page on .NET Framework and
                                // UTF-8 on .NET Core; surrounding whitespace is trimmed before the
                                // value is stored.
                                string str = Encoding.Default.GetString(br.ReadBytes(strLength));
                                str = str.Trim();
                                DllImportHelper.SetFieldData(unicode, dicFieldIndexItem.FieldClient, str);
                                break;

                            case ReqFieldIndexType.FT_FLOAT:
                                float f = br.ReadSingle();
                                DllImportHelper.SetFieldData(unicode, dicFieldIndexItem.FieldClient, f);
                                break;

                            case ReqFieldIndexType.FT_DOUBLE:
                                double d = br.ReadDouble();
                                DllImportHelper.SetFieldData(unicode, dicFieldIndexItem.FieldClient, d);
                                break;

                            case ReqFieldIndexType.FT_INT32:
                                int i = br.ReadInt32();
                                DllImportHelper.SetFieldData(unicode, dicFieldIndexItem.FieldClient, i);
                                break;

                            case ReqFieldIndexType.FT_TOPCODE:
                                long l = br.ReadInt64();
                                // The eight bytes carry a numeric code, turned into its string
                                // form before it is stored.
                                string s = ConvertCodeOrg.ConvertLongToCode(l);
                                DllImportHelper.SetFieldData(unicode, dicFieldIndexItem.FieldClient, s);
                                break;

                            case ReqFieldIndexType.FT_LONG:
                                long lg = br.ReadInt64();
                                DllImportHelper.SetFieldData(unicode, dicFieldIndexItem.FieldClient, lg);
                                break;

                            case ReqFieldIndexType.FT_FLOATFINANCE:
                                double fin = Convert.ToDouble(br.ReadSingle());
                                DllImportHelper.SetFieldData(unicode, dicFieldIndexItem.FieldClient, fin);
                                break;

                            case ReqFieldIndexType.FT_LONGFINANCE:
                                double l_fin = Convert.ToDouble(br.ReadInt64());
                                DllImportHelper.SetFieldData(unicode, dicFieldIndexItem.FieldClient, l_fin);
                                break;

                            case ReqFieldIndexType.FT_INTTOLONG:
                                long lg2 = Convert.ToInt64(br.ReadInt32());
                                DllImportHelper.SetFieldData(unicode, dicFieldIndexItem.FieldClient, lg2);
                                break;

                            case ReqFieldIndexType.FT_FLOATTOINT32:
                                // Convert.ToInt32 rounds half to even, so 2.5 becomes 2 and 3.5
                                // becomes 4.
                                int i2 = Convert.ToInt32(br.ReadSingle());
                                DllImportHelper.SetFieldData(unicode, dicFieldIndexItem.FieldClient, i2);
                                break;
                        }

                        // A value mapped to FieldIndex.Na still goes through SetFieldData but is
                        // left out of the changed list.
                        if (dicFieldIndexItem.FieldClient != FieldIndex.Na)
                        {
                            changedFields.Add(dicFieldIndexItem.FieldClient);
                        }                        
                    }
                    catch (Exception e)
                    {
                        LogUtilities.LogMessage("ReadFieldIndex Error: " + e.Message);
                    }
                }
                // The code and its changed fields are recorded before CalculateFieldData runs for
                // this stock.
                CodeList.Add(unicode);
                BuildChangedFieldIndex(unicode, changedFields);

                DllImportHelper.CalculateFieldData(unicode, requestType);
            }
            catch (Exception e)
            {
                LogUtilities.LogMessage("ReadFieldIndex出错 ：" + e.Message);
            }
        }

        /// <summary>
        /// Keeps only the first list stored for a code; if the same code comes again in one packet,
        /// its later list is dropped. Virtual, so a subclass can change this.
        /// </summary>
        protected virtual void BuildChangedFieldIndex(int unicode,List<FieldIndex> fieldIndex)
        {
            if (!ChangedFields.ContainsKey(unicode))
            {
                ChangedFields.Add(unicode, fieldIndex);
            }
        }
    }
}

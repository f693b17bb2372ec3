/*
 * Decodes several kinds of binary server responses from a BinaryReader into in-memory tables and
 * pushes many of the decoded values into DllImportHelper.SetFieldData, keyed by an integer code.
 * The incremental packets share one header layout: an Int32 version, an IsAll flag, a byte block
 * count, then per block an Int32 item count. Each item starts with an operation byte and an Int64
 * code. The code is turned into an int key either directly or through DetailData.EmCodeToUnicode.
 * Every DecodingBody reads fields in exactly the order the sender wrote them, so adding, dropping
 * or reordering a single read shifts every later field in the packet.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;
using System;

namespace LorreNor
{
    /// <summary>
    /// Decodes incremental factor records into, per code, a list of dated entries. Each date holds
    /// a factor and the typed items read for it.
    /// </summary>
    public class ResIncrementFactorOrgDataPacket:ResIncrementOrgDataPacket
    {
        /// <summary>
        /// Maps the resolved int key to a SortedList of FactorCoreData to the items for that
        /// record. An empty list marks a record whose items were removed or whose factor was zero.
        /// </summary>
        public Dictionary<int, SortedList<FactorCoreData, List<OneDivideRightBase>>> DictUpdateItems;

        public ResIncrementFactorOrgDataPacket()
        {
            // Version stays 0 until DecodingBody reads the real value from the packet header.
            Version = 0;
            DictUpdateItems = new Dictionary<int, SortedList<FactorCoreData, List<OneDivideRightBase>>>();
        }

        /// <summary>
        /// Fills DictUpdateItems from the body and returns true once every block has been read. Any
        /// exception from a read, for example a truncated stream, is swallowed and turns into
        /// false. Entries stored before that point are kept.
        /// </summary>
        protected override bool DecodingBody(System.IO.BinaryReader br)
        {
            try
            {
                Version = br.ReadInt32();
                IsAll = br.ReadBoolean();
                // DataCount comes from a single byte, so at most 255 blocks follow. Each block
                // carries its own item count.
                this.DataCount = br.ReadByte();
                for (int i = 0; i < this.DataCount; i++)
                {
                    // A zero or negative count makes the inner loop run no times, and no items are
                    // read for this block.
                    int nItem = br.ReadInt32();
                    LogUtilities.LogMessage(string.Format("[FACTOR]收包, 响应(版本)是：{0}, 个数：{1}", Version.ToString(), nItem)); 
                    SortedList<FactorCoreData, List<OneDivideRightBase>> dayData = null;
                    List<OneDivideRightBase> perDayItems = null;
                    for (int j = 0; j < nItem; j++)
                    {
                        // Every item begins with the operation byte, the Int64 code and the Int32
                        // date, whatever its operation. Only Update items carry a payload after
                        // that.
                        OperateType pt = (OperateType)br.ReadByte();
                        long ltCode = br.ReadInt64();
                        int nUnicode = 0;
                        string code = string.Empty;
                        // Values above 10000000000 are treated as a string-form code and resolved
                        // through the map below. Smaller values are taken as the int key itself.
                        if (ltCode > 10000000000)
                        {
                            code = ConvertCodeOrg.ConvertLongToCode(ltCode);
                        }
                        else
                        {
                            // Convert.ToInt32 throws OverflowException for a long outside the int
                            // range. For example, 3000000000 lies below the threshold above but
                            // beyond 2147483647, so it aborts the whole packet and DecodingBody
                            // returns false.
                            nUnicode = Convert.ToInt32(ltCode);
                        }

                        // A string code missing from EmCodeToUnicode leaves nUnicode at 0.
                        if (!string.IsNullOrEmpty(code) && DetailData.EmCodeToUnicode.ContainsKey(code))
                        {
                            nUnicode = DetailData.EmCodeToUnicode[code];
                        }

                        // The date must be read before the zero-key check and the payload, because
                        // it sits between the code and the payload on the wire.
                        int date = br.ReadInt32();

                        // A zero key is only logged. The item is still decoded and stored under
                        // key 0 so that its payload bytes are consumed.
                        if (nUnicode == 0)
                        {
                            string stError = string.Format("[FACTOR]有内码 = 0。出问题的序号:{0}", (j + 1));
                            LogUtilities.LogMessage(stError);
                        }

                        // Creates the per-code SortedList the first time a key appears in this
                        // packet. Later items for the same key add to it.
                        if (!DictUpdateItems.TryGetValue(nUnicode, out dayData))
                        {
                            dayData = new SortedList<FactorCoreData, List<OneDivideRightBase>>();
                            DictUpdateItems[nUnicode] = dayData;
                        }

                        // The lookup key is built from the date. Its Factor is only set later,
                        // inside TryGetUpdateContent.
                        FactorCoreData fcd = new FactorCoreData(date);
                        fcd.OperateType = pt;
                        // Ensures the record has a list in dayData before the branch below
                        // replaces or clears it.
                        if (!dayData.TryGetValue(fcd, out perDayItems))
                        {
                            perDayItems = new List<OneDivideRightBase>();
                            dayData[fcd] = perDayItems;
                        }

                        // The order of these conditions matters. TryGetUpdateContent consumes the
                        // payload bytes, so it may run only for Update items, and the factor check
                        // must follow it because fcd.Factor is set inside it. The new list
                        // replaces the old one only when parsing succeeded and the factor is
                        // non-zero.
                        if (OperateType.Update == pt
                            && TryGetUpdateContent(nUnicode, fcd, br, out perDayItems)
                            && !DllImportHelper.EqualZero(fcd.Factor))  // 复权因子=0, 直接删除没有的类型
                        {
                            dayData[fcd] = perDayItems;
                        }
                        else
                        {
                            // perDayItems is either the list already stored for the record or the
                            // list just returned by TryGetUpdateContent. Either way, the record
                            // ends up mapped to an empty list. This is how non-Update operations,
                            // zero factors and failed parses are recorded.
                            perDayItems.Clear();
                            dayData[fcd] = perDayItems;
                        }

                        // 内存控制，容错
                        if (dayData.Count == 0)
                        {
                            DictUpdateItems.Remove(nUnicode);
                        }
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Reads one Update payload: a float factor, a byte entry count, then per entry a type byte
        /// and a type-specific body. It returns true only if every read finished. perDayItems is
        /// always assigned a new list, even on failure, and then holds the entries parsed before
        /// the exception.
        /// </summary>
        private bool TryGetUpdateContent(int unicode, FactorCoreData fcd, System.IO.BinaryReader br, out List<OneDivideRightBase> perDayItems)
        {
            bool bRet = false;
            perDayItems = new List<OneDivideRightBase>();
            try
            {

				// 复权因子
				float factor = br.ReadSingle();
				// A zero factor is only logged here. The caller is the one that discards the
				// parsed entries in that case.
				if (DllImportHelper.EqualZero(factor))
				{
					string stError = string.Format("[Factor] Code:{0} 复权因子为零", unicode);
					LogUtilities.LogMessage(stError);
				}

                // The caller reads fcd.Factor after this call returns, to decide whether to keep
                // the entries.
                fcd.Factor = factor;

                // The entry count is a byte, so at most 255 entries follow.
                byte tabNum = br.ReadByte();
                for (int j = 0; j < tabNum; j++)
                {
                    OneDivideRightBase fi = null;
                    DivideRightType div = (DivideRightType)br.ReadByte();
                    switch (div)
                    {
                        // The body here is two strings, each a byte length followed by that many
                        // bytes decoded with Encoding.Default. Trailing NUL padding is trimmed
                        // from each.
                        case DivideRightType.GengMing:
                            {
                                byte nlen = br.ReadByte();
                                string oldName = Encoding.Default.GetString(br.ReadBytes(nlen)).TrimEnd('\0');
                                nlen = br.ReadByte();
                                string newName = Encoding.Default.GetString(br.ReadBytes(nlen)).TrimEnd('\0');
                                fi = new OneDivideGengMing()
                                {
                                    Date = fcd.Date,
                                    Factor = fcd.Factor,
                                    DivideType = div,
                                    OldName = oldName,
                                    NewName = newName,
                                };
                            }
                            break;
                        // These five types share one body of a single float stored in DataValue.
                        case DivideRightType.PaiXi:
                        case DivideRightType.SongGu:
                        case DivideRightType.ZhuanZeng:
                        case DivideRightType.BingGu:
                        case DivideRightType.ChaiGu:
                            fi = new OneDivideRightBase();
                            fi.Date = fcd.Date;
                            fi.Factor = fcd.Factor;
                            fi.DivideType = div;
                            fi.DataValue = br.ReadSingle();
                            break;
                        // Object initializers evaluate in written order, so the first float goes
                        // to DataValue and the second to ZengfaPrice. The same holds for PeiGu
                        // below.
                        case DivideRightType.ZengFa:
                            fi = new OneDivideRightZengfa()
                            {
                                Date = fcd.Date,
                                Factor = fcd.Factor,
                                DivideType = div,
                                DataValue = br.ReadSingle(),
                                ZengfaPrice = br.ReadSingle()
                            };
                            break;
                        case DivideRightType.PeiGu:
                            fi = new OneDivideRightPeigu()
                            {
                                Date = fcd.Date,
                                Factor = fcd.Factor,
                                DivideType = div,
                                DataValue = br.ReadSingle(),
                                PeiguPrice = br.ReadSingle()
                            };
                            break;
                        // An unrecognised type byte reads nothing more. Any body bytes it has are
                        // taken as the next entry's type byte.
                        default:
                            fi = null;
                            break;
                    }
                    // Date, type and factor are set again on every recognised entry, so each one
                    // carries the values of the record it came from.
                    if (fi != null)
                    {
                        fi.Date = fcd.Date;
                        fi.DivideType = div;
                        fi.Factor = factor;
                        perDayItems.Add(fi);
                    }
                }

                bRet = true;
            }
            catch (Exception e)
            {
                // The stream position is left wherever the failing read stopped.
                bRet = false;
                LogUtilities.LogMessage(string.Format("[FACTOR] Throw Exception: {0}{1}{2}", e.Message, Environment.NewLine, e.StackTrace));
            }
            return bRet;
        }
    }

    /// <summary>
    /// Decodes the same wire layout and builds the same table as ResIncrementFactorOrgDataPacket,
    /// using FACTOR_HK log tags.
    /// </summary>
    public class ResIncrementFactorHKOrgDataPacket : ResIncrementOrgDataPacket
    {
        public Dictionary<int, SortedList<FactorCoreData, List<OneDivideRightBase>>> DictUpdateItems;

        public ResIncrementFactorHKOrgDataPacket()
        {
            Version = 0;
            DictUpdateItems = new Dictionary<int, SortedList<FactorCoreData, List<OneDivideRightBase>>>();
        }

        /// <summary>
        /// Decodes items in the same order and under the same rules as the decoder above. The
        /// exception is logged with its stack trace before false is returned.
        /// </summary>
        protected override bool DecodingBody(System.IO.BinaryReader br)
        {
            try
            {
                Version = br.ReadInt32();
                IsAll = br.ReadBoolean();
                this.DataCount = br.ReadByte();
                for (int i = 0; i < this.DataCount; i++)
                {
                    int nItem = br.ReadInt32();
                    LogUtilities.LogMessage(string.Format("[FACTOR_HK]收包, 响应(版本)是：{0}, 个数：{1}", Version.ToString(), nItem)); 
                    SortedList<FactorCoreData, List<OneDivideRightBase>> dayData = null;
                    List<OneDivideRightBase> perDayItems = null;
                    for (int j = 0; j < nItem; j++)
                    {
                        OperateType pt = (OperateType)br.ReadByte();
                        long ltCode = br.ReadInt64();
                        int nUnicode = 0;
                        string code = string.Empty;
                        if (ltCode > 10000000000)
                        {
                            code = ConvertCodeOrg.ConvertLongToCode(ltCode);
                        }
                        else
                        {
                            nUnicode = Convert.ToInt32(ltCode);
                        }

                        if (!string.IsNullOrEmpty(code) && DetailData.EmCodeToUnicode.ContainsKey(code))
                        {
                            nUnicode = DetailData.EmCodeToUnicode[code];
                        }

                        int date = br.ReadInt32();

                        if (nUnicode == 0)
                        {
                            string stError = string.Format("[FACTOR_HK]有内码 = 0。出问题的序号:{0}", (j + 1));
                            LogUtilities.LogMessage(stError);
                        }

                        if (!DictUpdateItems.TryGetValue(nUnicode, out dayData))
                        {
                            dayData = new SortedList<FactorCoreData, List<OneDivideRightBase>>();
                            DictUpdateItems[nUnicode] = dayData;
                        }

                        FactorCoreData fcd = new FactorCoreData(date);
                        fcd.OperateType = pt;
                        if (!dayData.TryGetValue(fcd, out perDayItems))
                        {
                            perDayItems = new List<OneDivideRightBase>();
                            dayData[fcd] = perDayItems;
                        }

                        // Same short-circuit order as above: payload bytes are consumed only for
                        // Update items, and a zero factor or failed parse leaves the record mapped
                        // to an empty list.
                        if (OperateType.Update == pt
                            && TryGetUpdateContent(nUnicode, fcd, br, out perDayItems)
                            && !DllImportHelper.EqualZero(fcd.Factor))  // 复权因子=0, 直接删除没有的类型
                        {
                            dayData[fcd] = perDayItems;
                        }
                        else
                        {
                            perDayItems.Clear();
                            dayData[fcd] = perDayItems;
                        }

                        // 内存控制，容错
                        if (dayData.Count == 0)
                        {
                            DictUpdateItems.Remove(nUnicode);
                        }
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                LogUtilities.LogMessage(string.Format("[FACTOR_HK] Throw Exception: {0}{1}{2}", e.Message, Environment.NewLine, e.StackTrace));
                return false;
            }
        }
        /// <summary>
        /// Reads the factor, the entry count and the typed entry bodies in the same byte layout as
        /// the other TryGetUpdateContent. Unrecognised types likewise consume only their type byte.
        /// </summary>
        private bool TryGetUpdateContent(int unicode, FactorCoreData fcd, System.IO.BinaryReader br, out List<OneDivideRightBase> perDayItems)
        {
            bool bRet = false;
            perDayItems = new List<OneDivideRightBase>();
            try
            {

				// 复权因子
				float factor = br.ReadSingle();
				if (DllImportHelper.EqualZero(factor))
				{
					string stError = string.Format("[FACTOR_HK] Code:{0} 复权因子为零", unicode);
					LogUtilities.LogMessage(stError);
				}

                fcd.Factor = factor;

                byte tabNum = br.ReadByte();
                for (int j = 0; j < tabNum; j++)
                {
                    OneDivideRightBase fi = null;
                    DivideRightType div = (DivideRightType)br.ReadByte();
                    switch (div)
                    {
                        case DivideRightType.GengMing:
                            {
                                byte nlen = br.ReadByte();
                                string oldName = Encoding.Default.GetString(br.ReadBytes(nlen)).TrimEnd('\0');
                                nlen = br.ReadByte();
                                string newName = Encoding.Default.GetString(br.ReadBytes(nlen)).TrimEnd('\0');
                                fi = new OneDivideGengMing()
                                {
                                    Date = fcd.Date,
                                    Factor = fcd.Factor,
                                    DivideType = div,
                                    OldName = oldName,
                                    NewName = newName,
                                };
                            }
                            break;
                        case DivideRightType.PaiXi:
                        case DivideRightType.SongGu:
                        case DivideRightType.ZhuanZeng:
                        case DivideRightType.BingGu:
                        case DivideRightType.ChaiGu:
                            fi = new OneDivideRightBase();
                            fi.Date = fcd.Date;
                            fi.Factor = fcd.Factor;
                            fi.DivideType = div;
                            fi.DataValue = br.ReadSingle();
                            break;
                        case DivideRightType.ZengFa:
                            fi = new OneDivideRightZengfa()
                            {
                                Date = fcd.Date,
                                Factor = fcd.Factor,
                                DivideType = div,
                                DataValue = br.ReadSingle(),
                                ZengfaPrice = br.ReadSingle()
                            };
                            break;
                        case DivideRightType.PeiGu:
                            fi = new OneDivideRightPeigu()
                            {
                                Date = fcd.Date,
                                Factor = fcd.Factor,
                                DivideType = div,
                                DataValue = br.ReadSingle(),
                                PeiguPrice = br.ReadSingle()
                            };
                            break;
                        default:
                            fi = null;
                            break;
                    }
                    if (fi != null)
                    {
                        fi.Date = fcd.Date;
                        fi.DivideType = div;
                        fi.Factor = factor;
                        perDayItems.Add(fi);
                    }
                }

                bRet = true;
            }
            catch (Exception e)
            {
                bRet = false;
                LogUtilities.LogMessage(string.Format("[FACTOR_HK] Throw Exception: {0}{1}{2}", e.Message, Environment.NewLine, e.StackTrace));
            }
            return bRet;
        }
    }

    /// <summary>
    /// Decodes incremental finance snapshots, one FinanceInfo per code. Update items carry a
    /// fixed-size payload; Del items carry none.
    /// </summary>
    public class ResIncrementFinanceOrgDataPacket : ResIncrementOrgDataPacket
    {
        /// <summary>
        /// Keyed by the resolved int key. A FinanceInfo whose reportDate is -1 marks a deleted
        /// code.
        /// </summary>
        public Dictionary<int, FinanceInfo> DictUpdateItems;

        public ResIncrementFinanceOrgDataPacket()
        {
            Version = 0;
            DictUpdateItems = new Dictionary<int, FinanceInfo>();
        }

        /// <summary>
        /// Uses the shared header and code resolution of the factor packets. There is no date
        /// field, so each item is just the operation byte and the Int64 code, plus a payload for
        /// Update.
        /// </summary>
        protected override bool DecodingBody(System.IO.BinaryReader br)
        {
            try
            {
                Version = br.ReadInt32();
                IsAll = br.ReadBoolean();
                this.DataCount = br.ReadByte();
                for (int i = 0; i < this.DataCount; i++)
                {
                    int nItem = br.ReadInt32();
                    LogUtilities.LogMessage(string.Format("[FINANCE]收包, 响应(版本)是：{0}, 股票个数：{1}", Version.ToString(), nItem));
                    FinanceInfo finInfo = null;
                    for (int j = 0; j < nItem; j++)
                    {
                        OperateType pt = (OperateType)br.ReadByte();
                        long ltCode = br.ReadInt64();
                        int nUnicode = 0;
                        string code = string.Empty;
                        if (ltCode > 10000000000)
                        {
                            code = ConvertCodeOrg.ConvertLongToCode(ltCode);
                        }
                        else
                        {
                            // As in the factor packets, a value between the int range and the
                            // threshold makes Convert.ToInt32 throw, and the packet returns false.
                            nUnicode = Convert.ToInt32(ltCode);
                        }
                        if (!string.IsNullOrEmpty(code) && DetailData.EmCodeToUnicode.ContainsKey(code))
                        {
                            nUnicode = DetailData.EmCodeToUnicode[code];
                        }

                        if (nUnicode == 0)
                        {
                            string stError = string.Format("[FINANCE]数据，有内码 = 0。出问题的序号:{0}", (j + 1));
                            LogUtilities.LogMessage(stError);
                        }

                        // A FinanceInfo is created for every item, so even operations that fall to
                        // the default branch leave an entry under their key.
                        if (!DictUpdateItems.TryGetValue(nUnicode, out finInfo))
                        {
                            finInfo = new FinanceInfo();
                            DictUpdateItems[nUnicode] = finInfo;
                        }

                        switch (pt)
                        {
                            case OperateType.Update:
                                // The return value is ignored. The entry is replaced by the newly
                                // read FinanceInfo even when the read failed partway, leaving
                                // later fields at their defaults.
                                TryGetUpdateContent(nUnicode, br, out finInfo);
                                DictUpdateItems[nUnicode] = finInfo;
                                break;
                            case OperateType.Del:
                                // Del marks the existing or just-created entry rather than
                                // removing it, and reads no payload.
                                finInfo.reportDate = -1;
                                break;
                            default:
                                break;
                        }
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Reads a fixed 84-byte payload: four Int64 values (32 bytes), twelve floats (48 bytes)
        /// and one Int32 report date (4 bytes). Each value is pushed to SetFieldData before the
        /// next read, so a failure partway leaves the earlier fields already set in the field
        /// store.
        /// </summary>
        private bool TryGetUpdateContent(int unicode, System.IO.BinaryReader br, out FinanceInfo info)
        {
            bool bRet = false;
            info = new FinanceInfo();
            try
            {
                long lt_va = br.ReadInt64();
                DllImportHelper.SetFieldData<long>(unicode, FieldIndex.ZGB, lt_va);
                info.ZGB = lt_va;
                // This second Int64 is kept only in info and is not pushed to SetFieldData, but it
                // must still be read to keep the stream aligned.
                lt_va = br.ReadInt64();
                info.LTGB = lt_va;

                lt_va = br.ReadInt64();
                DllImportHelper.SetFieldData<long>(unicode, FieldIndex.NetAShare, lt_va);
                info.LTAB = lt_va;
                lt_va = br.ReadInt64();
                DllImportHelper.SetFieldData<long>(unicode, FieldIndex.NetBShare, lt_va);
                info.LTBG = lt_va;

                float fl_ret = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(unicode, FieldIndex.EpsQMTB, fl_ret);
                info.EPSQMTB = fl_ret;
                fl_ret = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(unicode, FieldIndex.MGJZC, fl_ret);
                info.BPS = fl_ret;
               
                fl_ret = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(unicode, FieldIndex.JZC, fl_ret);
                info.ROEPJ = fl_ret;

                fl_ret = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(unicode, FieldIndex.ZYYWSR, fl_ret);
                info.TOTALOPERATEREVE = fl_ret;

                fl_ret = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(unicode, FieldIndex.ZYYWLR, fl_ret);
                info.PARENTNETPROFIT = fl_ret;

                fl_ret = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(unicode, FieldIndex.ZZC, fl_ret);
                info.SUMASSET = fl_ret;

                fl_ret = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(unicode, FieldIndex.TotalLiab, fl_ret);
                info.SUMLIAB = fl_ret;

                fl_ret = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(unicode, FieldIndex.OWnerEqu, fl_ret);
                info.SUMPARENTEQUITY = fl_ret;
                fl_ret = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(unicode, FieldIndex.CapRes, fl_ret);
                info.CAPITALRESERVE = fl_ret;
                // This float likewise goes only into info.
                fl_ret = br.ReadSingle();
                info.PARENTNETPROFITYLFR = fl_ret;
                fl_ret = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(unicode, FieldIndex.EpsQMTBY, fl_ret);
                info.EPSQMTBY = fl_ret;
                fl_ret = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(unicode, FieldIndex.EpsTTM, fl_ret);
                info.EPSTTM = fl_ret;

                // The report date is the last field, so it is set only when all earlier reads
                // succeeded. Del uses -1 in this field as its marker.
                int nt_ret = br.ReadInt32();
                DllImportHelper.SetFieldData<int>(unicode, FieldIndex.BGQDate, nt_ret);
                info.reportDate = nt_ret;

                bRet = true;
            }
            catch (Exception e)
            {
                bRet = false;
                LogUtilities.LogMessage(string.Format("[FINANCE]Throw Exception: {0}{1}{2}", e.Message, Environment.NewLine, e.StackTrace));
            }
            return bRet;
        }
    }

    /// <summary>
    /// Decodes incremental price statistics, one PriceInfo per code, with the same item framing and
    /// code resolution as the finance packet.
    /// </summary>
    public class ResIncrementPriceOrgDataPacket : ResIncrementOrgDataPacket
    {
        /// <summary>
        /// A PriceInfo whose pclose is -1 marks a deleted code.
        /// </summary>
        public Dictionary<int, PriceInfo> DictUpdateItems;

        public ResIncrementPriceOrgDataPacket()
        {
            Version = 0;
            DictUpdateItems = new Dictionary<int, PriceInfo>();
        }

        protected override bool DecodingBody(System.IO.BinaryReader br)
        {
            try
            {
                Version = br.ReadInt32();
                IsAll = br.ReadBoolean();
                this.DataCount = br.ReadByte();
                for (int i = 0; i < this.DataCount; i++)
                {
                    int nItem = br.ReadInt32();
                    LogUtilities.LogMessage(string.Format("[PRICE]收包, 响应(版本)是：{0}, 股票个数：{1}", Version.ToString(), nItem));
                    PriceInfo priceInfo = null;
                    for (int j = 0; j < nItem; j++)
                    {
                        OperateType pt = (OperateType)br.ReadByte();
                        long ltCode = br.ReadInt64();
                        int nUnicode = 0;
                        string code = string.Empty;
                        if (ltCode > 10000000000)
                        {
                            code = ConvertCodeOrg.ConvertLongToCode(ltCode);
                        }
                        else
                        {
                            nUnicode = Convert.ToInt32(ltCode);
                        }
                        if (!string.IsNullOrEmpty(code) && DetailData.EmCodeToUnicode.ContainsKey(code))
                        {
                            nUnicode = DetailData.EmCodeToUnicode[code];
                        }

                        if (nUnicode == 0)
                        {
                            string stError = string.Format("[PRICE]数据，有内码 = 0。出问题的序号:{0}", (j + 1));
                            LogUtilities.LogMessage(stError);
                        }

                        if (!DictUpdateItems.TryGetValue(nUnicode, out priceInfo))
                        {
                            priceInfo = new PriceInfo();
                            DictUpdateItems[nUnicode] = priceInfo;
                        }

                        switch (pt)
                        {
                            case OperateType.Update:
                                // As in the finance packet, the result flag is ignored and the new
                                // PriceInfo replaces the entry either way.
                                TryGetUpdateContent(nUnicode, br, out priceInfo);
                                DictUpdateItems[nUnicode] = priceInfo;
                                break;
                            case OperateType.Del:
                                // Del marks the entry by setting pclose to -1 and reads no
                                // payload.
                                priceInfo.pclose = -1;
                                break;
                            default:
                                break;
                        }
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Reads a fixed 116-byte payload in this order: twelve floats (48 bytes), six doubles (48
        /// bytes), three Int32 values (12 bytes), one float and one Int32 (8 bytes). Each value is
        /// pushed to SetFieldData and copied into info as it is read.
        /// </summary>
        private bool TryGetUpdateContent(int unicode, System.IO.BinaryReader br, out PriceInfo info)
        {
            bool bRet = false;
            info = new PriceInfo();
            try
            {
                float fl_ret = br.ReadSingle();//HighW52
                DllImportHelper.SetFieldData<float>(unicode, FieldIndex.HighW52, fl_ret);
                info.high52w = fl_ret;

                fl_ret = br.ReadSingle();//LowW52
                DllImportHelper.SetFieldData<float>(unicode, FieldIndex.LowW52, fl_ret);
                info.low52w = fl_ret;

                fl_ret = br.ReadSingle();//为PreClose
                DllImportHelper.SetFieldData<float>(unicode, FieldIndex.PreClose, fl_ret);
                info.pclose = fl_ret;

                fl_ret = br.ReadSingle();//PreCloseDay3
                DllImportHelper.SetFieldData<float>(unicode, FieldIndex.PreCloseDay3, fl_ret);
                info.pclose3 = fl_ret;
                fl_ret = br.ReadSingle();//PreCloseDay5
                DllImportHelper.SetFieldData<float>(unicode, FieldIndex.PreCloseDay5, fl_ret);
                info.pclose5 = fl_ret;
                fl_ret = br.ReadSingle();//PreCloseDay10
                DllImportHelper.SetFieldData<float>(unicode, FieldIndex.PreCloseDay10, fl_ret);
                info.pclose10 = fl_ret;
                fl_ret = br.ReadSingle();//PreCloseDay20
                DllImportHelper.SetFieldData<float>(unicode, FieldIndex.PreCloseDay20, fl_ret);
                info.pclose20 = fl_ret;
                fl_ret = br.ReadSingle();//PreCloseDay60
                DllImportHelper.SetFieldData<float>(unicode, FieldIndex.PreCloseDay60, fl_ret);
                info.pclose60 = fl_ret;
                fl_ret = br.ReadSingle();//PreCloseDay120
                DllImportHelper.SetFieldData<float>(unicode, FieldIndex.PreCloseDay120, fl_ret);
                info.pclose120 = fl_ret;
                fl_ret = br.ReadSingle();//PreCloseDay250
                DllImportHelper.SetFieldData<float>(unicode, FieldIndex.PreCloseDay250, fl_ret);
                info.pclose250 = fl_ret;
                fl_ret = br.ReadSingle();//PreCloseDayYTD
                DllImportHelper.SetFieldData<float>(unicode, FieldIndex.PreCloseDayYTD, fl_ret);
                info.pcloseYTD = fl_ret;
                fl_ret = br.ReadSingle();//VolumeAvgDay5
                DllImportHelper.SetFieldData<float>(unicode, FieldIndex.VolumeAvgDay5, fl_ret);
                info.avgVol5 = fl_ret;

                // The wire switches from 4-byte floats to 8-byte doubles here. Reading these with
                // ReadSingle would misalign every later field.
                double dl_ret = br.ReadDouble();//AmountDay4
                DllImportHelper.SetFieldData<double>(unicode, FieldIndex.AmountDay4, dl_ret);
                info.sumAmount4 = dl_ret;
                dl_ret = br.ReadDouble();//AmountDay19
                DllImportHelper.SetFieldData<double>(unicode, FieldIndex.AmountDay19, dl_ret);
                info.sumAmount19 = dl_ret;
                dl_ret = br.ReadDouble();//AmountDay59
                DllImportHelper.SetFieldData<double>(unicode, FieldIndex.AmountDay59, dl_ret);
                info.sumAmount59 = dl_ret;
                dl_ret = br.ReadDouble();//NetFlowDay4
                DllImportHelper.SetFieldData<double>(unicode, FieldIndex.NetFlowDay4, dl_ret);
                info.netInflow4 = dl_ret;
                dl_ret = br.ReadDouble();//NetFlowDay19
                DllImportHelper.SetFieldData<double>(unicode, FieldIndex.NetFlowDay19, dl_ret);
                info.netInflow19 = dl_ret;
                dl_ret = br.ReadDouble();//NetFlowDay59
                DllImportHelper.SetFieldData<double>(unicode, FieldIndex.NetFlowDay59, dl_ret);
                info.netInflow59 = dl_ret;
                // These three counts are Int32 values, not floats.
                int nt_ret = br.ReadInt32();//NetInFlowRedDay4
                DllImportHelper.SetFieldData<int>(unicode, FieldIndex.NetInFlowRedDay4, nt_ret);
                info.netInflowDays4 = nt_ret;
                nt_ret = br.ReadInt32();//NetInFlowRedDay19
                DllImportHelper.SetFieldData<int>(unicode, FieldIndex.NetInFlowRedDay19, nt_ret);
                info.netInflowDays19 = nt_ret;
                nt_ret = br.ReadInt32();//NetInFlowRedDay59
                DllImportHelper.SetFieldData<int>(unicode, FieldIndex.NetInFlowRedDay59, nt_ret);
                info.netInflowDays59 = nt_ret;

                // The last two fields are a float followed by an Int32.
                fl_ret = br.ReadSingle();//InvestGrade
                DllImportHelper.SetFieldData<float>(unicode, FieldIndex.InvestGrade, fl_ret);
                info.pj = fl_ret;
                nt_ret = br.ReadInt32();//InvestGradeNum
                DllImportHelper.SetFieldData<int>(unicode, FieldIndex.InvestGradeNum, nt_ret);
                info.pjjiashu = nt_ret;

                bRet = true;
            }
            catch (Exception e)
            {
                bRet = false;
                LogUtilities.LogMessage(string.Format("Throw Exception: {0}{1}{2}", e.Message, Environment.NewLine, e.StackTrace));
            }
            return bRet;
        }
    }  
    /// <summary>
    /// Carries a single Int16 id taken from a re-pull notice. The id is logged on arrival.
    /// </summary>
    public class ResRePullStaticDataOrgDataPacket : OrgDataPacket
    {
        public short NeedReSendId;

        protected override bool DecodingBody(System.IO.BinaryReader br)
        {
            bool bRet = false;
            // The read sits before the try block, so a stream too short for an Int16 throws out of
            // DecodingBody instead of returning false.
            NeedReSendId = br.ReadInt16();
            try
            {
                bRet = true;
            }
            catch (Exception e)
            {
                LogUtilities.LogMessage(e.Message);
            }
            LogUtilities.LogMessage("[RePull]收到重新拉取事件：NeedReSendId:" + this.NeedReSendId);
            return bRet;
        }
    }

    /// <summary>
    /// Decodes one fund detail record and writes every field straight into SetFieldData under Code.
    /// Nothing is kept on the packet except Code.
    /// </summary>
    public class ResMonetaryFundDetailDataPacket : OrgDataPacket
    {
        public int Code;
        protected override bool DecodingBody(System.IO.BinaryReader br)
        {
            // The explicit cast of the Int64 keeps only its low 32 bits in an unchecked context.
            // Unlike the Convert.ToInt32 used by the other packets, it does not throw.
            Code = (int)br.ReadInt64();
            // There is no try block, so any failed read propagates to the caller, and fields
            // written before the failure stay set.
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.FundLatestDate, br.ReadInt32());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundIncomeYear7D, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundIncome10K, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundIncomeYear1, br.ReadSingle());
            // Each string field is a byte length (0 to 255) followed by that many bytes decoded
            // with Encoding.Default. NUL padding is not trimmed here.
            byte len = br.ReadByte();
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundIncomeRankYear1, Encoding.Default.GetString(br.ReadBytes(len)));
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundIncomeYear2, br.ReadSingle());
            len = br.ReadByte();
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundIncomeRankYear2, Encoding.Default.GetString(br.ReadBytes(len)));
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundIncomeYear3, br.ReadSingle());
            len = br.ReadByte();
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundIncomeRankYear3, Encoding.Default.GetString(br.ReadBytes(len)));
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundIncomeYear4, br.ReadSingle());
            len = br.ReadByte();
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundIncomeRankYear4, Encoding.Default.GetString(br.ReadBytes(len)));
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundIncomeYear5, br.ReadSingle());
            len = br.ReadByte();
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundIncomeRankYear5, Encoding.Default.GetString(br.ReadBytes(len)));
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundIncomeYear6, br.ReadSingle());
            len = br.ReadByte();
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundIncomeRankYear6, Encoding.Default.GetString(br.ReadBytes(len)));

            // From here the fields are seven growth floats, then a yield float, two Int32 dates, a
            // string, a float, and four trailing strings, in that order.
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundNvgr4w, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundNvgr13w, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundNvgr26w, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundNvgr52w, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundNvgr156w, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundNvgr208w, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundNvgrf, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundIncomeYear, br.ReadSingle());
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.FundFounddate, br.ReadInt32());
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.FundEnddate, br.ReadInt32());
            len = br.ReadByte();
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundParaname, Encoding.Default.GetString(br.ReadBytes(len)));

            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundNav, br.ReadSingle());
            len = br.ReadByte();
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundStrSgshzt, Encoding.Default.GetString(br.ReadBytes(len)));
            len = br.ReadByte();
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundFmanager, Encoding.Default.GetString(br.ReadBytes(len)));
            len = br.ReadByte();
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundManagername, Encoding.Default.GetString(br.ReadBytes(len)));
            len = br.ReadByte();
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundStrTgrcom, Encoding.Default.GetString(br.ReadBytes(len)));
            // Reaching this line means every read succeeded.
            return true;
        }
    }
}

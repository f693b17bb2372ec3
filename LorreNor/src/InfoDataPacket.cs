/*
 * Encodes info-service requests into a BinaryWriter and decodes the replies into typed packet
 * objects. On the sending side, CodePacket lets the base class write the packet and then goes back
 * to fill three length fields at fixed offsets, unless the packet is a heartbeat. On the receiving
 * side, the public DecodePacket copies the bytes into a stream and reads a 17-byte reply header,
 * decompressing the payload when it is flagged. It then reads an inner header whose function-type
 * byte picks one of the Res* subclasses, and that subclass's DecodingBody parses the records. Most
 * subclasses resolve stock codes through DetailData.EmCodeToUnicode and stop with false at the
 * first code it lacks.
 */
using System;
using System.IO;
using System.Text;

using System.Collections.Generic;

namespace LorreNor
{
    /// <summary>
    /// Base class for the info requests and for the typed responses below. The response classes
    /// differ from one another only in how DecodingBody reads the payload.
    /// </summary>
    [Obsolete("财富通接口已经废除，请用新接口")]
    public class InfoDataPacket : DataPacket
    {
        /// <summary>
        /// CommonHeaderLen, BodyXmlLen and MQHeadLen are the byte spans that CodePacket subtracts,
        /// one after another, when it rewrites the three length fields. Changing one of them moves
        /// both where a field is written and the value written there.
        /// </summary>
        private static int CommonHeaderLen = 14; //不带开收压缩    14
        private static int BodyXmlLen = 40;
        private static int MQHeadLen = 16;

        public InfoDataPacket()
            : base()
        {
        }

        /// <summary>
        /// 按字节拼协议包。
        /// </summary>
        /// <param name="bw"></param>
        public override void Coding(BinaryWriter bw)
        {
            bw.Write(Len);
            bw.Write(_infoMsg);
            bw.Write(0); // 不带通知头
            bw.Write(MsgId);
            if (_isInfoHeartPacket)
            {
                return;
            }
            bw.Write(1);
            bw.Write(_workName);
            bw.Write(100);			// field 1
            bw.Write((short)1);			// field 2
            bw.Write((short)0);			// field 3
            bw.Write(100);          // field 4
            // Only the low byte of the request type is sent, so the receiver sees a single byte
            // whatever the enum's underlying value.
            bw.Write((byte)_requestType);			// field 5
            bw.Write((byte)0);			// field 6
            bw.Write((short)0);
            bw.Write(0);
        }
        /// <summary>
        /// Lets the base class write the packet, then uses the stream length to fill three length
        /// fields in place. Example with a 100-byte stream: offset 0 gets 86 (100 - 14), offset 50
        /// gets 46 (100 - 54), offset 58 gets 30 (100 - 70), and Len becomes 30. Heartbeats skip
        /// this patching. The writer is left at offset 62 rather than at the end, so a caller that
        /// writes more must seek first.
        /// </summary>
        public override int CodePacket(BinaryWriter bw)
        {
            base.CodePacket(bw);
            if (_isInfoHeartPacket)
            {
                return Convert.ToInt32(bw.BaseStream.Length);
            }
            int len = Convert.ToInt32(bw.BaseStream.Length);
            bw.Seek(0, SeekOrigin.Begin);
            bw.Write(len - CommonHeaderLen);
            bw.Seek(CommonHeaderLen + BodyXmlLen - 4, SeekOrigin.Begin);
            bw.Write(len - CommonHeaderLen - BodyXmlLen);
            bw.Seek(CommonHeaderLen + BodyXmlLen + 4, SeekOrigin.Begin);
            bw.Write(len - CommonHeaderLen - BodyXmlLen - MQHeadLen);
            // Len keeps the innermost length, the part after all three headers, matching the value
            // just written at offset 58.
            Len = len - CommonHeaderLen - BodyXmlLen - MQHeadLen;
            return Convert.ToInt32(bw.BaseStream.Length);
        }
        /// <summary>
        /// Default body decoder for packet types that have no body. Subclasses override it and
        /// return false when they meet a stock code the lookup table lacks. DecodePacket does not
        /// look at the result, so such a packet is still returned with whatever was filled before
        /// the stop.
        /// </summary>
        protected virtual bool DecodingBody(BinaryReader br)
        {
            return false;
        }

        /// <summary>
        /// Fixed 32-byte block that Coding writes as it is; its length is part of the request
        /// layout, so resizing it shifts every later field.
        /// </summary>
        private byte[] _workName = new byte[32];

        /// <summary>
        /// Decodes the first len bytes of the array. It returns null for a failed reply or an
        /// unknown function type, a ResInfoHeart when the length field is zero, and the typed
        /// response otherwise. A len larger than the array makes MemoryStream.Write throw, and that
        /// error is handled like any other decode failure.
        /// </summary>
        public static InfoDataPacket DecodePacket(byte[] bytes, int len)
        {
            InfoDataPacket packet = null;
            MemoryStream ms = null;
            try
            {
                ms = new MemoryStream();
                // After Write the stream sits at its end; the private overload rewinds it to 0
                // before reading.
                ms.Write(bytes, 0, len);

                using (BinaryReader br = new BinaryReader(ms))
                {
                    packet = DecodePacket(br);
                }
            }
            catch (Exception e)
            {
                // Every failure, a truncated stream included, is logged by its message and
                // rethrown with its stack intact.
                LogUtilities.LogMessage(e.Message);
                throw;
            }
            finally
            {
                if (ms != null)
                {
                    ms.Dispose();
                }
            }

            return packet;
        }
        /// <summary>
        /// Reads the 24-byte inner header, of which only the byte at offset 16 is used: the
        /// function type that selects the response class. An unknown type yields null. Both callers
        /// then skip body decoding and return null, leaving the body bytes unread.
        /// </summary>
        private static InfoDataPacket DecodePacketPartHeader(BinaryReader br)
        {
            br.ReadInt32();
            br.ReadInt32();
            br.ReadUInt16();
            br.ReadUInt16();
            br.ReadInt32();//0表示不带压缩
            byte funType = br.ReadByte();
            br.ReadByte();
            br.ReadUInt16();
            br.ReadUInt32();

            InfoDataPacket retPacket = null;
            switch ((FuncTypeInfo)funType)
            {
                case FuncTypeInfo.NewsReport:
                    retPacket = new ResNewsReportDataPacket();
                    break;
                case FuncTypeInfo.Finance:
                    retPacket = new ResFinanceDataPacket();
                    break;
                case FuncTypeInfo.OrgRate:
                    retPacket = new ResOrgRateDataPacket();
                    break;
                case FuncTypeInfo.ProfitForecast:
                    retPacket = new ResProfitForecastDataPacket();
                    break;
                case FuncTypeInfo.DivideRight:
                    retPacket = new ResDivideRightDataPacket();
                    break;
                case FuncTypeInfo.News24:
                    retPacket = new ResNews24DataPacket();
                    break;
                case FuncTypeInfo.CustomStockNewsReport:
                    retPacket = new ResCustomStockNewsDataPacket();
                    break;
            }
            if (retPacket != null)
            {
                // Stamps the decoded function type on the packet, so RequestType matches the
                // subclass chosen above.
                retPacket.RequestType = (FuncTypeInfo)funType;
            }
            return retPacket;
        }
        /// <summary>
        /// Reads the 17-byte reply header: length, 2 skipped bytes, a message code, the success,
        /// compression and part-finished flags, and the reply's message id. The whole header is
        /// read before the heartbeat test, so even a heartbeat reply needs 17 bytes, or a read
        /// throws EndOfStreamException.
        /// </summary>
        private static InfoDataPacket DecodePacket(BinaryReader br)
        {
            InfoDataPacket packet = null;
            // Rewinding is needed because the public overload leaves the position at the end of
            // the copied bytes.
            br.BaseStream.Position = 0;
            Int32 len = br.ReadInt32();
            br.ReadInt16();   // skip 2 bytes
            Int32 dataMsg = br.ReadInt32();

            bool isSuccess = br.ReadBoolean();
            bool isDataPartZip = br.ReadBoolean();
            bool isPartAllPartFinish = br.ReadBoolean();
            Int32 dataMsgId = br.ReadInt32();
            //心跳包
            if (len == 0)
            {
                // A zero length field marks a heartbeat reply whatever the flags say, and no body
                // is read.
                return new ResInfoHeart();
            }
            if (isSuccess)
            {
                if (isDataPartZip)
                {
                    // A compressed payload starts with its uncompressed and compressed sizes. Both
                    // are checked before any allocation, and compressLen may not exceed the bytes
                    // left, so a negative or truncated size throws InvalidDataException instead of
                    // over-reading.
                    int unCompressLen = br.ReadInt32();
                    int compressLen = br.ReadInt32();
                    if (unCompressLen < 0 || compressLen < 0
                        || compressLen > br.BaseStream.Length - br.BaseStream.Position)
                    {
                        throw new InvalidDataException("压缩数据长度无效");
                    }
                    byte[] compressData = br.ReadBytes(compressLen);
                    byte[] Dest = new byte[unCompressLen];
                    // When this returns 0, the inner header and body are parsed from Dest alone
                    // and the method returns from inside that block. With any other result,
                    // control goes on to the read of the outer stream below.
                    int ret = DataPacket.doGeneralUncompress(Dest, ref unCompressLen, compressData, compressLen);
                    //解压失败，按未压缩数据进行解析
                    if (ret == 0)
                    {
                        MemoryStream ms = null;
                        try
                        {
                            ms = new MemoryStream(Dest);
                            using (BinaryReader brRead = new BinaryReader(ms))
                            {
                                packet = DecodePacketPartHeader(brRead);
                                if (packet != null)
                                {
                                    packet.MsgId = dataMsgId;
                                    packet.IsResult = true;
                                    // IsZip is set only on this path, so it shows that the body
                                    // came from decompressed data.
                                    packet.IsZip = true;
                                    packet.DecodingBody(brRead);
                                }
                                return packet;
                            }
                        }
                        catch (Exception e)
                        {
                            LogUtilities.LogMessage(e.Message);
                            throw;
                        }
                        finally
                        {
                            if (ms != null)
                            {
                                ms.Dispose();
                            }
                        }
                    }
                }
                // On this path the inner header follows the reply header directly, in the same
                // reader.
                packet = DecodePacketPartHeader(br);
                if (packet != null)
                {
                    packet.MsgId = dataMsgId;
                    packet.IsResult = true;
                    packet.DecodingBody(br);
                }
            }
            else
            {
                Int16 errorId;
                byte[] strBuf;
                // A failed reply carries a 16-bit error id followed by error text of len - 2
                // bytes, clamped to the bytes actually left and to zero. Example: len 10 with 20
                // bytes left reads 8 bytes, and len 1 reads none. The method then returns null.
                errorId = br.ReadInt16();
                strBuf = br.ReadBytes(Math.Max(0, (int)Math.Min((long)len - 2, br.BaseStream.Length - br.BaseStream.Position)));
                // Encoding.Default depends on the platform: it is the system ANSI code page on
                // .NET Framework and UTF-8 on .NET Core. The same bytes can therefore decode
                // differently; the title decoding below behaves the same way.
                string str = Encoding.Default.GetString(strBuf).ToString();
                LogUtilities.LogMessage("返回包失败,ErrorId=" + errorId + ",ErrorStr=" + str);
            }
            return packet;
        }

        /// <summary>
        /// Message code that Coding writes second. IsInfoHeartPacket switches it between its two
        /// values, so set that property instead of this field.
        /// </summary>
        private short _infoMsg = 4170;

        /// <summary>
        /// 是否为心跳包
        /// </summary>
        public bool IsInfoHeartPacket
        {
            get
            {
                return _isInfoHeartPacket;
            }
            // Setting the flag also changes the code Coding writes, and it makes both Coding and
            // CodePacket stop after the short prefix.
            set
            {
                _isInfoHeartPacket = value;
                if (value)
                {
                    _infoMsg = 4005;
                }
                else
                {
                    _infoMsg = 4170;
                }
            }
        }
        bool _isInfoHeartPacket;

        FuncTypeInfo _requestType;
        /// <summary>
        /// Function type. Coding sends it as a single byte for requests, and DecodePacketPartHeader
        /// sets it from the inner header on decoded responses.
        /// </summary>
        public FuncTypeInfo RequestType
        {
            get { return _requestType; }
            set { _requestType = value; }
        }
    }

    /// <summary>
    /// Returned by DecodePacket when the reply length is zero; it reads no body and only carries
    /// the heartbeat request type.
    /// </summary>
    public class ResInfoHeart : InfoDataPacket
    {
        public ResInfoHeart()
            : base()
        {
            RequestType = FuncTypeInfo.InfoHeart;
        }
    }
    /// <summary>
    /// 用户选择的自选股证券咨询-24小时资讯
    /// </summary>
    public class ResNews24DataPacket : InfoDataPacket
    {
        /// <summary>
        /// 个股24小时资讯数据
        /// </summary>
        public List<OneNews24HDataRec> News24HData;

        /// <summary>
        /// Reads a 32-bit mask that is then ignored, a record count, and fixed 81-byte records: id,
        /// 60-byte title, four date and time ints, and a validity flag. Only valid records are
        /// kept, but every record is read in full so the stream stays aligned. A zero or negative
        /// count leaves an empty list.
        /// </summary>
        protected override bool DecodingBody(BinaryReader br)
        {
            int recordNum;

            int termMask = br.ReadInt32();
            
            recordNum = br.ReadInt32();
            // The initial capacity is the count clamped to the bytes left and to zero, so a
            // corrupt count cannot force a huge or negative allocation. The loop still runs
            // recordNum times, and a later read fails with EndOfStreamException once the data runs
            // out.
            News24HData = new List<OneNews24HDataRec>(Math.Max(0, (int)Math.Min(recordNum, br.BaseStream.Length - br.BaseStream.Position)));

            for (int i = 0; i < recordNum; i++)
            {
                OneNews24HDataRec news = new OneNews24HDataRec();
                news.NewsID = br.ReadInt32();
                byte[] buf = br.ReadBytes(60);
                string title = Encoding.Default.GetString(buf);
                // Titles are fixed-width and NUL-padded. Everything from the first NUL on is cut
                // off, and a title without a NUL is kept whole.
                int index = title.IndexOf('\0');
                if (index >= 0)
                {
                    title = title.Substring(0, index);
                }
                news.Title = title;
                news.UpdateDate = br.ReadInt32();
                news.UpdateTime = br.ReadInt32();
                news.PublishDate = br.ReadInt32();
                news.PublishTime = br.ReadInt32();
                news.IsValid = br.ReadBoolean();
                // HasShown starts false for every decoded record. The URL built below uses folder
                // NewsID / 5000, so NewsID 12345 goes to folder 2.
                news.HasShown = false;
                // url
                news.Url = string.Format(
                            "http://mineapi.infofeed.example/WebFiles/0/MainPageNews/{0}/{1}.shtml",
                            news.NewsID / 5000,
                            news.NewsID);
                if (news.IsValid)
                {
                    News24HData.Add(news);
                }
            }

            return true;
        }
    }
    /// <summary>
    /// 用户选定的自选股信息
    /// </summary>
    public class ResNewsReportDataPacket : InfoDataPacket
    {
        /// <summary>
        /// 个股Info地雷数据
        /// </summary>
        public InfoMineDataRec InfoMineData;

        /// <summary>
        /// Parses one stock's list. A 7-byte ASCII code and a market byte go through GetEmCode, and
        /// the result is looked up in DetailData.EmCodeToUnicode. If it is null or absent, the
        /// method returns false before InfoMineData is created, so InfoMineData stays null. It then
        /// skips 18 bytes of padding and paging fields and reads 80-byte records.
        /// </summary>
        protected override bool DecodingBody(BinaryReader br)
        {
            byte[] stockCodeBuf = br.ReadBytes(7);//股票atomchar
            // TrimEnd drops only the trailing NUL padding, so a code shorter than 7 characters
            // keeps all of its characters.
            string code = Encoding.ASCII.GetString(stockCodeBuf).TrimEnd('\0');
            byte marketType = br.ReadByte();
            string emCode = GetEmCode((ReqMarketType)marketType, code);
            if (emCode == null || !DetailData.EmCodeToUnicode.ContainsKey(emCode))
            {
                return false;
            }
            InfoMineData = new InfoMineDataRec();
            InfoMineData.Code = DetailData.EmCodeToUnicode[emCode];
            br.ReadUInt16();//填充
            br.ReadInt32();//start_pos
            br.ReadInt32();//total_num
            br.ReadInt32();//MaxInfoId
            br.ReadInt32();//MinInfoId
            int recordNum = br.ReadInt32();
            for (int i = 0; i < recordNum; i++)
            {
                OneInfoMineDataRec onerec = new OneInfoMineDataRec();
                onerec.TextId = br.ReadInt64();
                // year is TextId / 5000 and becomes the URL folder, so TextId 25001 gives 5.
                long year = onerec.TextId / 5000;
                byte[] buf = br.ReadBytes(61);
                string title = Encoding.Default.GetString(buf);
                int index = title.IndexOf('\0');
                if (index >= 0)
                {
                    title = title.Substring(0, index);
                }
                onerec.Title = title;
                onerec.PublishDate = br.ReadInt32();
                onerec.PublishTime = br.ReadInt32();
                onerec.InfoType = (InfoMine)br.ReadUInt16();
                string url = string.Empty;
                // News and IndexNews share one path, and a type not handled here leaves ContentUrl
                // empty.
                switch (onerec.InfoType)
                {
                    case InfoMine.News:
                    case InfoMine.IndexNews:
                        url = string.Format("http://mineapi.infofeed.example/WebFiles/0/News/{0}/{1}.shtml", year, onerec.TextId);
                        break;
                    case InfoMine.Report:
                        url = string.Format("http://mineapi.infofeed.example/WebFiles/0/Report/{0}/{1}.shtml", year, onerec.TextId);
                        break;
                    case InfoMine.Notice:
                        url = string.Format("http://mineapi.infofeed.example/WebFiles/0/Bulletin/{0}/{1}.shtml", year, onerec.TextId);
                        break;
                }
                onerec.ContentUrl = url;
                // Records whose filter flag is clear are read but dropped. Kept ones are grouped
                // by InfoType, and each type's list is created on first use.
                bool filterBit = br.ReadBoolean();
                if (filterBit)
                {
                    if (InfoMineData.InfoMineData.ContainsKey(onerec.InfoType))
                    {
                        InfoMineData.InfoMineData[onerec.InfoType].Add(onerec);
                    }
                    else
                    {
                        List<OneInfoMineDataRec> infoMineList = new List<OneInfoMineDataRec>();
                        infoMineList.Add(onerec);
                        InfoMineData.InfoMineData.Add(onerec.InfoType, infoMineList);
                    }
                }
            }
            return true;
        }
    }
    /// <summary>
    /// 自选股消息汇总请求
    /// </summary>
    public class ResCustomStockNewsDataPacket : InfoDataPacket
    {
        public List<InfoMineDataRec> InfoMineData;

        /// <summary>
        /// Reads a start position, 2 padding bytes and a count, then 108-byte records. Each record
        /// carries its own stock code, so each becomes a separate InfoMineDataRec holding a
        /// one-entry dictionary keyed by its type.
        /// </summary>
        protected override bool DecodingBody(BinaryReader br)
        {
            br.ReadInt32();//start_pos
            br.ReadUInt16();//填充
            int recordNum = br.ReadInt32();
            InfoMineData = new List<InfoMineDataRec>(Math.Max(0, (int)Math.Min(recordNum, br.BaseStream.Length - br.BaseStream.Position)));
            for (int i = 0; i < recordNum; i++)
            {
                InfoMineDataRec oneInfoMineData = new InfoMineDataRec();
                OneInfoMineDataRec onerec = new OneInfoMineDataRec();
                onerec.TextId = br.ReadInt64();
                long year = onerec.TextId / 5000;
                byte[] title = br.ReadBytes(61);
                string strTitle = Encoding.Default.GetString(title);
                int index = strTitle.IndexOf('\0');
                if (index >= 0)
                {
                    strTitle = strTitle.Substring(0, index);
                }
                onerec.Title = strTitle;
                onerec.PublishDate = br.ReadInt32();
                onerec.PublishTime = br.ReadInt32();
                // The stock code arrives as a 32-bit number. ConvertCode.ConvertIntToCode turns it
                // into the string that is looked up in DetailData.EmCodeToUnicode below.
                string code = ConvertCode.ConvertIntToCode(br.ReadUInt32());
                onerec.InfoType = (InfoMine)br.ReadUInt16();
                br.ReadInt32();
                br.ReadInt32();
                //结构体块大小（不包括这四字节）MaxInfoId
                br.ReadInt32();
                //结构体块大小（不包括这四字节）MinInfoId
                br.ReadInt32();
                //结构体块大小（不包括这四字节）Filterbit
                bool filterBit = br.ReadBoolean();
                //结构体块大小（不包括这四字节）前向7家机构评级隐藏个数
                br.ReadInt32();
                //结构体块大小（不包括这四字节）后向7家机构评级隐藏个数
                br.ReadInt32();
                string strUrl = string.Empty;
                switch (onerec.InfoType)
                {
                    case InfoMine.News:
                    case InfoMine.IndexNews:
                        strUrl = string.Format("http://mineapi.infofeed.example/WebFiles/0/News/{0}/{1}.shtml", year, onerec.TextId);
                        break;
                    case InfoMine.Report:
                        strUrl = string.Format("http://mineapi.infofeed.example/WebFiles/0/Report/{0}/{1}.shtml", year, onerec.TextId);
                        break;
                    case InfoMine.Notice:
                        strUrl = string.Format("http://mineapi.infofeed.example/WebFiles/0/Bulletin/{0}/{1}.shtml", year, onerec.TextId);
                        break;
                }
                onerec.ContentUrl = strUrl;
                // An unknown code stops decoding with false after the record has been fully read.
                // Records added before it stay in InfoMineData.
                if (code == null)
                {
                    return false;
                }
                if (!DetailData.EmCodeToUnicode.ContainsKey(code))
                {
                    return false;
                }
                int intCode = DetailData.EmCodeToUnicode[code];
                oneInfoMineData.Code = intCode;
                List<OneInfoMineDataRec> infoMineList = new List<OneInfoMineDataRec>();
                infoMineList.Add(onerec);
                oneInfoMineData.InfoMineData.Add(onerec.InfoType, infoMineList);
                InfoMineData.Add(oneInfoMineData);
            }
            return true;
        }
    }
    /// <summary>
    /// 用户选定的自选股基本资料
    /// </summary>
    public class ResFinanceDataPacket : InfoDataPacket
    {
        /// <summary>
        /// Reads nothing and reports success, so a finance reply yields a packet with only its
        /// header fields set.
        /// </summary>
        protected override bool DecodingBody(BinaryReader br)
        {
            return true;
        }
    }
    /// <summary>
    /// 个股机构评级
    /// </summary>
    public class ResOrgRateDataPacket : InfoDataPacket
    {
        private OrgRateDataRec _rateData;
        /// <summary>
        /// 机构评级数据
        /// </summary>
        public OrgRateDataRec RateData
        {
            get { return _rateData; }
            private set { _rateData = value; }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public ResOrgRateDataPacket()
        {
            RateData = new OrgRateDataRec();
        }

        /// <summary>
        /// Reads a count, then 164-byte records: id, written date, stock code, 9-byte rating,
        /// 13-byte organisation name, 61-byte title and an influence byte. Five 11-byte forecast
        /// groups of double, short and byte follow, then two skipped ints and a filter flag. The
        /// code is checked before the text fields, so an unknown code returns false in the middle
        /// of a record.
        /// </summary>
        protected override bool DecodingBody(BinaryReader br)
        {
            int recordNum = br.ReadInt32();
            for (int i = 0; i < recordNum; i++)
            {
                OneOrgRateItem item = new OneOrgRateItem();
                item.Id = br.ReadInt64();
                // The report URL uses folder Id / 5000, so Id 10000 gives folder 2.
                item.Url = String.Format("http://mineapi.infofeed.example/WebFiles/0/Report/{0}/{1}.shtml", item.Id / 5000, item.Id);
                item.WrittenDate = br.ReadInt32();
                uint code = br.ReadUInt32();
                string stockCode = ConvertCode.ConvertIntToCode(code);
                if (stockCode == null || !DetailData.EmCodeToUnicode.ContainsKey(stockCode))
                {
                    return false;
                }
                byte[] rateBuf = br.ReadBytes(9);
                string rate = Encoding.Default.GetString(rateBuf);
                int index = rate.IndexOf('\0');
                if (index > 0)
                {
                    rate = rate.Substring(0, index);
                }
                item.Rate = rate;
                byte[] orgNameBuf = br.ReadBytes(13);
                string orgName = Encoding.Default.GetString(orgNameBuf);
                index = orgName.IndexOf('\0');
                if (index > 0)
                {
                    orgName = orgName.Substring(0, index);
                }
                item.OrgName = orgName;
                byte[] titleBuf = br.ReadBytes(61);
                string title = Encoding.Default.GetString(titleBuf);
                index = title.IndexOf('\0');
                if (index > 0)
                {
                    title = title.Substring(0, index);
                }
                item.Title = title;
                item.Influence = br.ReadByte();
                item.ProfitPerShare1 = br.ReadDouble();
                item.Forecast1 = br.ReadInt16();
                item.RealValue1 = br.ReadByte();
                item.ProfitPerShare2 = br.ReadDouble();
                item.Forecast2 = br.ReadInt16();
                item.RealValue2 = br.ReadByte();
                item.ProfitPerShare3 = br.ReadDouble();
                item.Forecast3 = br.ReadInt16();
                item.RealValue3 = br.ReadByte();
                item.ProfitPerShare4 = br.ReadDouble();
                item.Forecast4 = br.ReadInt16();
                item.RealValue4 = br.ReadByte();
                item.ProfitPerShare5 = br.ReadDouble();
                item.Forecast5 = br.ReadInt16();
                item.RealValue5 = br.ReadByte();
                br.ReadInt32();
                br.ReadInt32();
                bool filterBit = br.ReadBoolean();
                //如果股票有数据就返回，且不是默认（请求个股评级数据这里只有一只股票）
                if (filterBit)
                {
                    // Each kept record overwrites RateData.Code, and the list keeps every kept
                    // item in stream order.
                    RateData.Code = DetailData.EmCodeToUnicode[stockCode];
                    RateData.OrgRateDataList.Add(item);
                }
            }
            return true;
        }
    }
    /// <summary>
    /// 用户选定的自选股盈利预测
    /// </summary>
    public class ResProfitForecastDataPacket : InfoDataPacket
    {
        /// <summary>
        /// Size of one record as read below: a 12-byte code field, a 4-byte date, five groups of
        /// float, short and byte (35 bytes), and a 4-byte code, 55 bytes in all.
        /// </summary>
        private const int OneProfitForecastLength = 55;
        /// <summary>
        /// 一页数据的数量
        /// </summary>
        public Dictionary<int, OneProfitForecastDataRec> AllProfitForecast;
        /// <summary>
        /// 用户选定的自选股盈利预测
        /// </summary>
        protected override bool DecodingBody(BinaryReader br)
        {
            // The count comes from a byte length, not from a count field. For example, dataLen 170
            // gives 3 records (170 / 55), and the 5 leftover bytes are not read. Results are keyed
            // by the resolved stock code, so a second record for the same stock makes
            // Dictionary.Add throw ArgumentException.
            int dataLen = br.ReadInt32();
            int recordNum = dataLen / OneProfitForecastLength;
            AllProfitForecast = new Dictionary<int, OneProfitForecastDataRec>(Math.Max(0, (int)Math.Min(recordNum, br.BaseStream.Length - br.BaseStream.Position)));
            for (int i = 0; i < recordNum; i++)
            {
                OneProfitForecastDataRec oneItem = new OneProfitForecastDataRec();
                // The leading 12-byte code text is skipped; the stock is identified by the 32-bit
                // code read after the forecasts.
                br.ReadBytes(12); //证券代码
                oneItem.Date = br.ReadInt32();
                oneItem.ProfitPerShare1 = br.ReadSingle();
                oneItem.Forecast1 = br.ReadInt16();
                oneItem.RealValue1 = br.ReadByte();
                oneItem.ProfitPerShare2 = br.ReadSingle();
                oneItem.Forecast2 = br.ReadInt16();
                oneItem.RealValue2 = br.ReadByte();
                oneItem.ProfitPerShare3 = br.ReadSingle();
                oneItem.Forecast3 = br.ReadInt16();
                oneItem.RealValue3 = br.ReadByte();
                oneItem.ProfitPerShare4 = br.ReadSingle();
                oneItem.Forecast4 = br.ReadInt16();
                oneItem.RealValue4 = br.ReadByte();
                oneItem.ProfitPerShare5 = br.ReadSingle();
                oneItem.Forecast5 = br.ReadInt16();
                oneItem.RealValue5 = br.ReadByte();
                string stockCode = ConvertCode.ConvertIntToCode(br.ReadUInt32());
                if (stockCode == null || !DetailData.EmCodeToUnicode.ContainsKey(stockCode))
                {
                    return false;
                }
                oneItem.Code = DetailData.EmCodeToUnicode[stockCode];
                AllProfitForecast.Add(oneItem.Code, oneItem);
            }
            return true;
        }
    }
    /// <summary>
    /// 用户选定的自选股除权数据信息
    /// </summary>
    public class ResDivideRightDataPacket : InfoDataPacket
    {
        private Dictionary<int, List<DivideRightDataRec>> _packetData;
        private int _updateDate;
        private int _updateTime;
        /// <summary>
        /// 这个包的股票数据
        /// </summary>
        public Dictionary<int, List<DivideRightDataRec>> PacketData
        {
            get { return _packetData; }
            private set { _packetData = value; }
        }
        /// <summary>
        /// 更新日期
        /// </summary>
        public int UpdateDate
        {
            get { return _updateDate; }
            private set
            {
                _updateDate = value;
            }
        }
        /// <summary>
        /// 更新时间
        /// </summary>
        public int UpdateTime
        {
            get { return _updateTime; }
            private set
            {
                _updateTime = value;
            }
        }
        /// <summary>
        /// Reads a count, then 57-byte records: a 64-bit key, a filter flag, a date, the stock
        /// code, a skipped int, seven floats of which one is skipped, and the update date and time.
        /// UpdateDate and UpdateTime are overwritten by every record read, kept or not, so they end
        /// with the last record's values.
        /// </summary>
        protected override bool DecodingBody(BinaryReader br)
        {
            Int32 recordNum;

            recordNum = br.ReadInt32();
            PacketData = new Dictionary<int, List<DivideRightDataRec>>(Math.Max(0, (int)Math.Min(recordNum, br.BaseStream.Length - br.BaseStream.Position)));

            for (int i = 0; i < recordNum; i++)
            {
                long rightKey = br.ReadInt64();
                bool filterBit = br.ReadBoolean();
                DivideRightDataRec item = new DivideRightDataRec();
                item.PunishDate = br.ReadInt32();
                string code = ConvertCode.ConvertIntToCode(br.ReadUInt32());
                //如果股票代码有问题,则返回
                if (code == null || !DetailData.EmCodeToUnicode.ContainsKey(code))
                {
                    // An unknown code returns false with the rest of the record unread; records
                    // already grouped stay in PacketData.
                    return false;
                }
                br.ReadInt32();
                item.PGBL = br.ReadSingle();
                item.PGJG = br.ReadSingle();
                item.ZFBL = br.ReadSingle();
                br.ReadSingle();
                item.ZFJG = br.ReadSingle();
                item.PXBL = br.ReadSingle();
                item.SGBL = br.ReadSingle();
                UpdateDate = br.ReadInt32();
                UpdateTime = br.ReadInt32();
                //0代表指数，指数不应该有除权， 始终指数除权信息
                if (DetailData.EmCodeToUnicode[code] == 0)
                {
                    // A code that maps to 0 is skipped only after its whole record has been read,
                    // so the next record still starts at the right offset.
                    continue;
                }
                if (filterBit)
                {
                    // Kept records are grouped per resolved code in arrival order, and each code's
                    // list is created the first time that code is seen.
                    if (!PacketData.ContainsKey(DetailData.EmCodeToUnicode[code]))
                    {
                        List<DivideRightDataRec> itemInfos = new List<DivideRightDataRec>();
                        itemInfos.Add(item);
                        PacketData.Add(DetailData.EmCodeToUnicode[code], itemInfos);
                    }
                    else
                    {
                        PacketData[DetailData.EmCodeToUnicode[code]].Add(item);
                    }
                }
            }
            return true;
        }
    }

}

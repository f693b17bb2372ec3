/*
 * Decodes binary server responses about per-stock information (news, notices, reports, broker
 * ratings, research reports and profit forecasts) into lists and dictionaries. Each class
 * overrides Decoding from InfoOrgBaseDataPacket and reads its fields in a fixed order from a
 * BinaryReader: usually a record count, then that many records. Text fields are sent as an Int16
 * byte length followed by UTF-8 bytes. Many records get a Url made by appending InfoCode to
 * NewsUrlHead, NoticeUrlHead or ReportUrlHead from the base class. The order of reads must match
 * the sender's byte layout exactly, because one missing or extra read shifts every later field.
 * Errors are handled differently per decoder: some catch and return false, one logs and still
 * returns true, and the rest let exceptions reach the caller.
 */
using System.Collections.Generic;

namespace LorreNor
{
    #region 机构站获取资讯的特殊Packet
    /// <summary>
    /// Decodes a mixed list of per-stock records whose trailing fields depend on each record's type
    /// byte, and groups them as InfoMineDatas[code].InfoMineData[type]; Codes lists each code in
    /// the order it first arrived.
    /// </summary>
    [System.Obsolete("已废除，请用ResVersionedInfoDataPacket")]
    public class ResInfoOrgDataPacket : InfoOrgBaseDataPacket
    {
        /// <summary>
        /// Each code appears once, because Decoding adds to it only when the code is not yet a key
        /// of InfoMineDatas.
        /// </summary>
        private List<int> _codes;
        /// <summary>
        /// Keyed by stock code; each value holds that code's records split into one list per
        /// InfoMineOrg type.
        /// </summary>
        private Dictionary<int, InfoMineOrgDataRec> _infoMineDatas;

        public List<int> Codes
        {
            get { return _codes; }
            // Only the reference is private to set; callers can still add to or clear the list.
            private set { _codes = value; }
        }

        public Dictionary<int, InfoMineOrgDataRec> InfoMineDatas
        {
            get { return _infoMineDatas; }
            set { _infoMineDatas = value; }
        }

        /// <summary>
        /// Both containers start empty so Decoding can add to them directly; calling Decoding again
        /// on the same instance adds to what is already there instead of starting over.
        /// </summary>
        public ResInfoOrgDataPacket()
        {
            Codes = new List<int>();
            InfoMineDatas = new Dictionary<int, InfoMineOrgDataRec>();
        }
        /// <summary>
        /// Returns false if any read throws, for example when the stream ends early; records
        /// decoded before the failure stay in the dictionaries.
        /// </summary>
        public override bool Decoding(System.IO.BinaryReader br)
        {
            try
            {
                //首先解析出代码个数
                ushort count = br.ReadUInt16();
                // These two are reused on every pass; currentData is looked up or created again
                // for each record.
                int currentCode = 0;
                InfoMineOrgDataRec currentData = null;
                for (int i = 0; i < count; i++)
                {
                    currentCode = br.ReadInt32();
                    OneInfoMineOrgDataRec oneInfoMineData = new OneInfoMineOrgDataRec();
                    oneInfoMineData.Code = currentCode;
                    // A zero length gives an empty InfoCode without reading any bytes; a negative
                    // length makes ReadBytes throw, which ends decoding with false.
                    short strLen1 = br.ReadInt16();
                    if (strLen1 == 0)
                    {
                        oneInfoMineData.InfoCode = string.Empty;
                    }
                    else
                     oneInfoMineData.InfoCode = System.Text.Encoding.UTF8.GetString(br.ReadBytes(strLen1));

                    short strLen2 = br.ReadInt16();
                    if (strLen2 == 0)
                    {
                        oneInfoMineData.Title = string.Empty;
                    }
                    else
                    oneInfoMineData.Title = System.Text.Encoding.UTF8.GetString(br.ReadBytes(strLen2));
                    // Both values are Int32 as sent; the ImportantEvent branch below replaces
                    // PublishTime after it has been read.
                    oneInfoMineData.PublishDate = br.ReadInt32();
                    oneInfoMineData.PublishTime = br.ReadInt32();
                    // This byte decides which extra fields follow, so each case must read exactly
                    // what the sender wrote; a type handled by default reads nothing more.
                    InfoMineOrg curInfoType = (InfoMineOrg)br.ReadByte();
                    oneInfoMineData.InfoType = curInfoType;
                    //根据InfoType 单独填充字段
                    switch (curInfoType)
                    {
                        case InfoMineOrg.CompanyNews: //公司新闻
                            // No zero check here: ReadBytes(0) returns an empty array and
                            // GetString gives an empty MediaName anyway.
                            short strLen3 = br.ReadInt16();
                            string desp03 = System.Text.Encoding.UTF8.GetString(br.ReadBytes(strLen3));
                            oneInfoMineData.MediaName = (string.IsNullOrEmpty(desp03)) ? string.Empty : desp03;
                            oneInfoMineData.Url = NewsUrlHead + oneInfoMineData.InfoCode;
                            break;
                        case InfoMineOrg.ImportantEvent:// 重要事件
                            short strLen4 = br.ReadInt16();
                            string desp04 = System.Text.Encoding.UTF8.GetString(br.ReadBytes(strLen4));
                            oneInfoMineData.MediaName = (string.IsNullOrEmpty(desp04)) ? string.Empty : desp04;
                            oneInfoMineData.Url = NewsUrlHead + oneInfoMineData.InfoCode;
                            // The four bytes read into PublishTime earlier still had to be
                            // consumed to keep the stream aligned; only their value is discarded.
                            oneInfoMineData.PublishTime = 235959; //重要事件没有 publish time  ，故置为23:59:59传过来
                            break;
                        // Notices carry no extra fields; only the Url is set, using the notice
                        // prefix.
                        case InfoMineOrg.LatestNotice:// 最新通告
                            oneInfoMineData.Url = NoticeUrlHead + oneInfoMineData.InfoCode;
                            break;
                        case InfoMineOrg.CompanyReport: // 公司报告
                            short strLen5 = br.ReadInt16();
                            string desp05 = System.Text.Encoding.UTF8.GetString(br.ReadBytes(strLen5));
                            oneInfoMineData.MediaName = (string.IsNullOrEmpty(desp05)) ? string.Empty : desp05;
                            // Star and rating are one byte each, in this order; the rating byte is
                            // cast to EmratingValue directly, unlike the broker rating decoder,
                            // which converts it first.
                            oneInfoMineData.Star = br.ReadByte();
                            oneInfoMineData.EmratingValue = (EmratingValue)br.ReadByte();
                            oneInfoMineData.Url = ReportUrlHead + oneInfoMineData.InfoCode;
                            break;
                        // NewsAndTip reads only the IsTop flag and gets no Url, while Tip reads
                        // the same flag and also gets a news Url.
                        case InfoMineOrg.NewsAndTip: // 公司新闻、公司公告
                            oneInfoMineData.IsTop = br.ReadBoolean();
                            break;
                        case InfoMineOrg.Tip: // 公司公告
                            oneInfoMineData.IsTop = br.ReadBoolean();
                            oneInfoMineData.Url = NewsUrlHead + oneInfoMineData.InfoCode;
                            break;
                        default:
                            break;
                    }


                    //将该条记录存到对应的InfoMineOrgDataRec中
                    if (InfoMineDatas.ContainsKey(currentCode))
                    {
                        // A code seen earlier in this packet reuses its existing group, so records
                        // for one code may arrive in any order.
                        currentData = InfoMineDatas[currentCode];
                    }
                    else
                    {
                        // A code is added to Codes only here, when it is first seen, which keeps
                        // Codes and the InfoMineDatas keys in step.
                        Codes.Add(currentCode);
                        currentData = new InfoMineOrgDataRec();
                        currentData.Code = currentCode;
                        InfoMineDatas.Add(currentCode, currentData);
                    }
                    //根据该记录的InfoType将该条记录在InfoMineOrgDataRec中对应的InfoMineData中
                    if (currentData.InfoMineData.ContainsKey(oneInfoMineData.InfoType))
                    {
                        // Appending keeps records of one type in the order they arrived.
                        currentData.InfoMineData[oneInfoMineData.InfoType].Add(oneInfoMineData);
                    }
                    else
                    {
                        // The first record of a type for this code creates that type's list.
                        List<OneInfoMineOrgDataRec> curList = new List<OneInfoMineOrgDataRec>();
                        curList.Add(oneInfoMineData);
                        currentData.InfoMineData.Add(oneInfoMineData.InfoType, curList);
                    }
                }

                // Logs the count from the header once all records have been read.
                LogUtilities.LogMessage("msgId=" + MsgId + "解包，解到数量=" + count);                
                return true;
            }
            catch (System.Exception)
            {
                // The exception is not logged; the caller sees only false.
                return false;
            }
        }
    }


    /// <summary>
    /// 24小时新闻
    /// </summary>
    public class ResNews24HOrgDataPacket : InfoOrgBaseDataPacket
    {
        /// <summary>
        /// Replaced by a new list on every Decoding call, so earlier results are not kept.
        /// </summary>
        private List<OneNews24HOrgDataRec> _news24HData;

        public List<OneNews24HOrgDataRec> News24HData
        {
            get { return _news24HData; }
            set { _news24HData = value; }
        }

        /// <summary>
        /// Layout per record is InfoCode, Title, date, time and MediaName, with no code or type
        /// byte. The derived ImportantNews and NewsFlash packets decode exactly the same way.
        /// </summary>
        public override bool Decoding(System.IO.BinaryReader br)
        {
            try
            {
                ushort num = br.ReadUInt16();
                // The header count is used as the list's capacity.
                News24HData = new List<OneNews24HOrgDataRec>(num);
                for (int i = 0; i < num; i++)
                {
                    OneNews24HOrgDataRec itemData = new OneNews24HOrgDataRec();
                    // Lengths are not checked for zero; ReadBytes(0) yields an empty string, and a
                    // negative length throws into the catch below.
                    short strlen1 = br.ReadInt16();
                    itemData.InfoCode = System.Text.Encoding.UTF8.GetString(br.ReadBytes(strlen1));
                    short strlen2 = br.ReadInt16();
                    itemData.Title = System.Text.Encoding.UTF8.GetString(br.ReadBytes(strlen2));
                    itemData.PublishDate = br.ReadInt32();
                    itemData.PublishTime = br.ReadInt32();
                    short strlen3 = br.ReadInt16();
                    itemData.MediaName = System.Text.Encoding.UTF8.GetString(br.ReadBytes(strlen3));
                    // Every record gets a news Url, because this packet carries no type byte.
                    itemData.Url = NewsUrlHead + itemData.InfoCode;
                    News24HData.Add(itemData);
                }
            }
            catch (System.Exception err)
            {
                // The error is logged and the records decoded so far stay in News24HData.
                LogUtilities.LogMessage("24小时新闻解包" + err.Message);
            }

            // Returns true even after a caught failure, so callers cannot tell a partial list from
            // a complete one by the result.
            return true;
        }
    }

    /// <summary>
    /// 重要新闻
    /// </summary>
    public class ResImportantNewsDataPacket : ResNews24HOrgDataPacket
    {
    }

    /// <summary>
    /// 滚动新闻
    /// </summary>
    public class ResNewsFlashDataPacket : ResNews24HOrgDataPacket
    {
    }


    /// <summary>
    /// 业绩预告
    /// </summary>
    public class ResProfitForecastOrgDataPacket : InfoOrgBaseDataPacket
    {
        /// <summary>
        /// Filled by Decoding; null until then.
        /// </summary>
        public OneProfitForecastOrgDataRec ProfitForecastData;
        /// <summary>
        /// Layout is code (Int32), count (Int16), then count pairs of year (Int32) and EPS (Int32).
        /// There is no try/catch, so a short stream throws to the caller.
        /// </summary>
        public override bool Decoding(System.IO.BinaryReader br)
        {
            ProfitForecastData = new OneProfitForecastOrgDataRec();
            ProfitForecastData.Code = br.ReadInt32();
            //说明：业绩预告的预告年份从服务端拿过来，现如今，预计客户端只向前数两年、向后预测5年
            //PredictYear Int32 填写后年份（如果后年年报已经披露，就以下年为准）；BasicEPS 对应年的基本每股收益；
            //对于没有业绩预告的年份，不返回，比如某只股票没有发布2009年业绩预告，那么该个股返回的消息中不包含 填充后年份是2011年以及此后年份的数据。
            short num = br.ReadInt16();
            // The count is a signed Int16; a negative value makes the List constructor throw
            // before any pair is read.
            ProfitForecastData.ProfitForecastData = new List<ProfitForecast>(num);
            for (int i = 0; i < num; i++)
            {
                ProfitForecast oneForcast = new ProfitForecast();
                oneForcast.PredictYear = br.ReadInt32();
                // EPS arrives as an integer in hundredths and is divided as a float, so 123
                // becomes 1.23f and -50 becomes -0.5f.
                oneForcast.BasicEPS = br.ReadInt32() / 100f;
                ProfitForecastData.ProfitForecastData.Add(oneForcast);
            }
            return true;
        }
    }

    /// <summary>
    /// 券商评级
    /// </summary>
    public class ResInfoRateOrgDataPacket : InfoOrgBaseDataPacket
    {
        /// <summary>
        /// One item per record read; this is replaced on every Decoding call.
        /// </summary>
        public List<OneInfoRateOrgItem> InfoRateOrgList;
        /// <summary>
        /// Overwritten by each record, so after Decoding it holds the code of the last record, or
        /// keeps its old value when the count is zero; the items themselves do not store a code.
        /// </summary>
        public int Code;

        /// <summary>
        /// No try/catch: a short or malformed stream throws to the caller and leaves the list
        /// partly filled.
        /// </summary>
        public override bool Decoding(System.IO.BinaryReader br)
        {
            ushort count = br.ReadUInt16();
            InfoRateOrgList = new List<OneInfoRateOrgItem>(count);
            for (int i = 0; i < count; i++)
            {   
                Code = br.ReadInt32();
                OneInfoRateOrgItem oneInfo = new OneInfoRateOrgItem();

                short strLen1 = br.ReadInt16();
                oneInfo.InfoCode = System.Text.Encoding.UTF8.GetString(br.ReadBytes(strLen1));

                short strLen2 = br.ReadInt16();
                oneInfo.Title = System.Text.Encoding.UTF8.GetString(br.ReadBytes(strLen2));

                oneInfo.Date = br.ReadInt32();
                oneInfo.Time = br.ReadInt32();

                // The one-byte TypeCode sits between the time and MediaName, so it must be read
                // here to keep alignment.
                oneInfo.TypeCode = br.ReadByte();
                short strLen3 = br.ReadInt16();
                oneInfo.MediaName = System.Text.Encoding.UTF8.GetString(br.ReadBytes(strLen3));

                oneInfo.Star = br.ReadByte();

                // The rating byte goes through DllImportHelper.ConvertJavaSignedByte2Int before
                // the cast, unlike the InfoMineOrg decoders, which cast the raw byte.
                oneInfo.EmratingValue = (EmratingValue)DllImportHelper.ConvertJavaSignedByte2Int( br.ReadByte());
                // Rating items always use the report Url prefix.
                oneInfo.Url = ReportUrlHead + oneInfo.InfoCode;
                InfoRateOrgList.Add(oneInfo);
            }
            return true;
        }
    }


    /// <summary>
    /// 券商研报
    /// </summary>
    public class ResResearchReportOrgDataPacket : InfoOrgBaseDataPacket
    {
        /// <summary>
        /// One item per record; this is replaced on every Decoding call.
        /// </summary>
        public List<ResearchReportItem> InfoResearchReportList;

        /// <summary>
        /// Per record: InfoCode, SecuCode, SecuSName, SecuVarietyCode (Int32), rating byte,
        /// InsSName, date and time. No Url is built, and exceptions are not caught.
        /// </summary>
        public override bool Decoding(System.IO.BinaryReader br)
        {
            ushort count = br.ReadUInt16();
            InfoResearchReportList = new List<ResearchReportItem>(count);
            for (int i = 0; i < count; i++)
            {
                ResearchReportItem oneInfo = new ResearchReportItem();
                short strLen1 = br.ReadInt16();
                oneInfo.InfoCode = System.Text.Encoding.UTF8.GetString(br.ReadBytes(strLen1));

                short strLen2 = br.ReadInt16();
                oneInfo.SecuCode = System.Text.Encoding.UTF8.GetString(br.ReadBytes(strLen2));

                short strLen3 = br.ReadInt16();
                oneInfo.SecuSName = System.Text.Encoding.UTF8.GetString(br.ReadBytes(strLen3));

                // This Int32 comes before the rating byte; swapping the two reads would misread
                // every field that follows.
                oneInfo.SecuVarietyCode = br.ReadInt32();
                //评级


                oneInfo.EmratingValue = (EmratingValue)DllImportHelper.ConvertJavaSignedByte2Int(br.ReadByte());
                // The institution name comes after the rating and before the date and time.
                short strLen4 = br.ReadInt16();

                oneInfo.InsSName = System.Text.Encoding.UTF8.GetString(br.ReadBytes(strLen4));

                oneInfo.Date = br.ReadInt32();
                oneInfo.Time = br.ReadInt32();
                InfoResearchReportList.Add(oneInfo);
            }
            return true;
        }
    }


    #endregion


    #region 个股资讯
    /// <summary>
    /// Like the mixed per-stock decoder, but each record ends with a ClassType byte that routes it
    /// to one of three dictionaries (old, new or big-news). ImportantEvent records get no special
    /// fields here.
    /// </summary>
    public class ResNewInfoOrgDataPacket : InfoOrgBaseDataPacket
    {
        /// <summary>
        /// Gets a code each time that code is new to one of the three dictionaries, so a code that
        /// appears under two ClassTypes is listed twice.
        /// </summary>
        public List<int> Codes;
        /// <summary>
        /// Each of the three dictionaries maps a code to its records grouped by InfoMineOrg type,
        /// the same way as in the mixed per-stock decoder.
        /// </summary>
        public Dictionary<int, InfoMineOrgDataRec> InfoMineDatas; //老股
        public Dictionary<int, InfoMineOrgDataRec> NewInfoMineDatas; //新股

        public Dictionary<int, InfoMineOrgDataRec> BigNewsDatas; //A股大事
        /// <summary>
        /// All containers start empty and are never replaced, so repeated Decoding calls add to
        /// them.
        /// </summary>
        public ResNewInfoOrgDataPacket()
        {
            Codes = new List<int>();
            InfoMineDatas = new Dictionary<int, InfoMineOrgDataRec>();
            NewInfoMineDatas = new Dictionary<int, InfoMineOrgDataRec>();
            BigNewsDatas = new Dictionary<int, InfoMineOrgDataRec>();
        }
        /// <summary>
        /// Returns false on any exception, with no log; records routed before the failure stay in
        /// the dictionaries.
        /// </summary>
        public override bool Decoding(System.IO.BinaryReader br)
        {
            try
            {
                //首先解析出代码个数
                ushort count = br.ReadUInt16();
                int currentCode = 0;
                InfoMineOrgDataRec currentData = null;
                for (int i = 0; i < count; i++)
                {
                    currentCode = br.ReadInt32();
                    OneInfoMineOrgDataRec oneInfoMineData = new OneInfoMineOrgDataRec();
                    oneInfoMineData.Code = currentCode;
                    // A zero length gives an empty string without calling ReadBytes.
                    short strLen1 = br.ReadInt16();
                    if (strLen1 == 0)
                     oneInfoMineData.InfoCode=string.Empty;
                    else
                     oneInfoMineData.InfoCode = System.Text.Encoding.UTF8.GetString(br.ReadBytes(strLen1));

                    short strLen2 = br.ReadInt16();
                    if (strLen2 == 0)
                        oneInfoMineData.Title = string.Empty;
                    else
                    oneInfoMineData.Title = System.Text.Encoding.UTF8.GetString(br.ReadBytes(strLen2));
                    oneInfoMineData.PublishDate = br.ReadInt32();
                    oneInfoMineData.PublishTime = br.ReadInt32();
                    oneInfoMineData.InfoType = (InfoMineOrg)br.ReadByte();
                    // Optional fields follow a fixed order: MediaName for news and reports, then
                    // IsTop for NewsAndTip and Tip, then Star and rating for reports. A report
                    // therefore reads MediaName, Star and rating, in that order.
                    if (oneInfoMineData.InfoType == InfoMineOrg.CompanyNews || oneInfoMineData.InfoType == InfoMineOrg.CompanyReport)//公司新闻、公司报告
                    {
                        short strLen3 = br.ReadInt16();
                        string desp03 = System.Text.Encoding.UTF8.GetString(br.ReadBytes(strLen3));
                        if (desp03 == null)
                            oneInfoMineData.MediaName = string.Empty;
                        else
                            oneInfoMineData.MediaName = desp03;
                    }

                    if (oneInfoMineData.InfoType == InfoMineOrg.NewsAndTip || oneInfoMineData.InfoType == InfoMineOrg.Tip)// 公司新闻、公司公告
                    {
                        oneInfoMineData.IsTop = br.ReadBoolean();
                    }


                    // The rating byte is cast directly, as in the mixed per-stock decoder.
                    if (oneInfoMineData.InfoType == InfoMineOrg.CompanyReport) //公司报告 
                    {
                        oneInfoMineData.Star = br.ReadByte();
                        oneInfoMineData.EmratingValue = (EmratingValue)br.ReadByte();
                    }

                    // The Url is chosen after all type-specific reads; NewsAndTip, ImportantEvent
                    // and other types get none.
                    switch (oneInfoMineData.InfoType)
                    {
                        case InfoMineOrg.CompanyNews: //公司新闻
                        case InfoMineOrg.Tip: // 公司公告
                            oneInfoMineData.Url = NewsUrlHead + oneInfoMineData.InfoCode;
                            break;
                        case InfoMineOrg.LatestNotice:// 最新通告
                            oneInfoMineData.Url = NoticeUrlHead + oneInfoMineData.InfoCode;
                            break;
                        case InfoMineOrg.CompanyReport: // 公司报告
                            oneInfoMineData.Url = ReportUrlHead + oneInfoMineData.InfoCode;
                            break;
                        default:
                            break;
                    }

                    // The ClassType byte is always the last field of a record and is read for
                    // every type, including ones that are later dropped.
                    ClassType reportType = (ClassType)br.ReadByte();
                    // FillDic picks the target dictionary and adds the record there.
                    FillDic(currentCode, reportType, currentData, oneInfoMineData);

               }
                LogUtilities.LogMessage("msgId=" + MsgId + "解包，解到数量=" + count);                
                return true;
            }
            catch (System.Exception)
            {               
                return false;
            }
        }


        /// <summary>
        /// Picks the dictionary for reportType, finds or creates the code's group, and adds Codes
        /// for a new code. OldAndNew is logged and the record dropped; any other ClassType value
        /// not listed also leaves dic null, so the record is dropped silently.
        /// </summary>
        private void FillDic(int currentCode, ClassType reportType, InfoMineOrgDataRec currentData,
            OneInfoMineOrgDataRec oneInfoMineData)
        {
            Dictionary<int, InfoMineOrgDataRec> dic = null;

            switch (reportType)
            {
                case ClassType.OldInfo:
                    dic = InfoMineDatas;
                    break;
                case ClassType.NewInfo:
                    dic = NewInfoMineDatas;
                    break;
                case ClassType.BigNews:
                    dic = BigNewsDatas;
                    break;
                case ClassType.OldAndNew:
                    LogUtilities.LogMessage("ResNewInfoOrgDataPacket return items is incorrect returntype");
                    break;
            }
            if (dic != null)
            {
                // Looking the code up in the chosen dictionary means the same code can have
                // separate groups in different dictionaries.
                if (dic.ContainsKey(currentCode))
                {
                    currentData = dic[currentCode];
                }
                else
                {
                    Codes.Add(currentCode);
                    currentData = new InfoMineOrgDataRec();
                    currentData.Code = currentCode;
                    dic.Add(currentCode, currentData);
                }
            }

            // Both checks must pass before the record is stored; a dropped record still consumed
            // its bytes, so later records stay aligned.
            if (dic != null && currentData != null)
            {
                //根据该记录的InfoType将该条记录在InfoMineOrgDataRec中对应的InfoMineData中
                if (currentData.InfoMineData.ContainsKey(oneInfoMineData.InfoType))
                {
                    // Appending keeps records of one type in arrival order within the chosen
                    // dictionary.
                    currentData.InfoMineData[oneInfoMineData.InfoType].Add(oneInfoMineData);
                }
                else
                {
                    List<OneInfoMineOrgDataRec> curList = new List<OneInfoMineOrgDataRec>();
                    curList.Add(oneInfoMineData);
                    currentData.InfoMineData.Add(oneInfoMineData.InfoType, curList);
                }
            }
        }
    }
    #endregion


    /// <summary>
    /// Decodes a typed list response: a header (count, TypeLevel1 byte, TypeLevel2 string,
    /// ReturnType byte) selects one of three record layouts. The list is stored in one dictionary
    /// under the TypeLevel2 key.
    /// </summary>
    public class ResInfoOrgByIdsDataPacket : InfoOrgBaseDataPacket
    {
        private List<int> _codes;

        /// <summary>
        /// Read from the header; it decides which filler runs.
        /// </summary>
        public InfoMineOrg TypeLevel1;
        public string TypeLevel2;//子类型
        /// <summary>
        /// Used only when TypeLevel1 is CompanyReport, to choose between the news-report and
        /// Emrating layouts.
        /// </summary>
        public ReportType ReturnType; //研报类型

        //保存返回的资讯列表，block+info对应（ImportantEvent 即A股大事、ImportantNews 、NewsFlash滚动、24H）
        private Dictionary<string, List<OneInfoMineOrgDataRec>> _dicNewsInfoByBlock;
        //研报 + 资讯（相关债券）
        private Dictionary<string, List<OneInfoMineOrgDataRec>> _dicNewsReportInfoByBlock;
        //Emrating研报
        private Dictionary<string, List<ResearchReportItem>> _dicEmratingReportInfoByBlock;


        /// <summary>
        /// Created empty in the constructor; the setter is private.
        /// </summary>
        public List<int> Codes
        {
            get { return _codes; }
            private set { _codes = value; }
        }
        public Dictionary<string, List<OneInfoMineOrgDataRec>> DicNewsInfoByBlock
        {
            get { return _dicNewsInfoByBlock; }
            set { _dicNewsInfoByBlock = value; }
        }
        public Dictionary<string, List<OneInfoMineOrgDataRec>> DicNewsReportInfoByBlock
        {
            get { return _dicNewsReportInfoByBlock; }
            set { _dicNewsReportInfoByBlock = value; }
        }
        public Dictionary<string, List<ResearchReportItem>> DicEmratingReportInfoByBlock
        {
            get { return _dicEmratingReportInfoByBlock; }
            set { _dicEmratingReportInfoByBlock = value; }
        }

        /// <summary>
        /// The dictionaries start empty, so the two that Decoding does not replace can be read
        /// without a null check.
        /// </summary>
        public ResInfoOrgByIdsDataPacket()
        {
            Codes = new List<int>();
            DicNewsInfoByBlock = new Dictionary<string, List<OneInfoMineOrgDataRec>>();
            DicNewsReportInfoByBlock = new Dictionary<string, List<OneInfoMineOrgDataRec>>();
            DicEmratingReportInfoByBlock = new Dictionary<string, List<ResearchReportItem>>();
        }

        /// <summary>
        /// Returns true only when a filler finished; LatestNotice, other types, and CompanyReport
        /// with another ReturnType return false, and their records are left unread.
        /// </summary>
        public override bool Decoding(System.IO.BinaryReader br)
        {
            bool ret = false;
            try
            {
                ushort count = br.ReadUInt16();
                TypeLevel1 = (InfoMineOrg)br.ReadByte();
                short strLen01 = br.ReadInt16();
                // The sub-type string has no zero check; a zero length gives an empty key, which
                // is still used for the dictionary entry.
                TypeLevel2 = System.Text.Encoding.UTF8.GetString(br.ReadBytes(strLen01));
                ReturnType = (ReportType)br.ReadByte();

                switch (TypeLevel1)
                {
                    case InfoMineOrg.CompanyNews://公司新闻（24小时、重要新闻、滚动、大事）
                        // Passing the backing field as out replaces the dictionary made in the
                        // constructor, so any data from an earlier call is gone.
                        ret = TryFillNews(TypeLevel2, count, br, out _dicNewsInfoByBlock);                       
                        break;
                    case InfoMineOrg.CompanyReport://公司报告
                        switch (ReturnType) 
                        {
                            case ReportType.NewsReport://新闻研报
                                ret = TryFillNewsReport(TypeLevel2, count, br, out _dicNewsReportInfoByBlock);
                                break;
                            case ReportType.EmratingReport: //emrating研报
                                ret = TryFillEmratingReport(TypeLevel2, count, br, out _dicEmratingReportInfoByBlock);
                                break;
                        }
                        break;
                    case InfoMineOrg.LatestNotice:
                    default:
                        ret = false;
                        break;
                }


                // Logged on every path that does not throw, including those that return false.
                LogUtilities.LogMessage("msgId=" + MsgId + "解包，解到数量=" + count);
            }
            catch (System.Exception)
            {
                // A throw in the header reads lands here; a throw inside a filler is caught by
                // that filler and returns false instead.
                ret = false;
            }


            return ret;
        }

        /// <summary>
        /// Each record reads code, InfoCode, Title, date, time, type byte, MediaName, Star and
        /// rating. Url is chosen from the type read from the stream.
        /// </summary>
        private bool TryFillNewsReport(string _typeLevel2, ushort num, System.IO.BinaryReader br, out Dictionary<string, List<OneInfoMineOrgDataRec>> dic)
        {
            dic = new Dictionary<string, List<OneInfoMineOrgDataRec>>();
            try
            {
                List<OneInfoMineOrgDataRec> list = new List<OneInfoMineOrgDataRec>(num);
                for (int i = 0; i < num; i++)
                {
                    OneInfoMineOrgDataRec itemData = new OneInfoMineOrgDataRec();
                    // This default is replaced by the type byte read a few fields later.
                    itemData.InfoType = InfoMineOrg.CompanyReport;
                    itemData.Code = br.ReadInt32();

                    short strLen1 = br.ReadInt16();
                    if (strLen1 == 0)
                        itemData.InfoCode = string.Empty;
                    else
                        itemData.InfoCode = System.Text.Encoding.UTF8.GetString(br.ReadBytes(strLen1));

                    short strLen2 = br.ReadInt16();
                    if (strLen2 == 0)
                        itemData.Title = string.Empty;
                    else
                        itemData.Title = System.Text.Encoding.UTF8.GetString(br.ReadBytes(strLen2));

                    itemData.PublishDate = br.ReadInt32();
                    itemData.PublishTime = br.ReadInt32();
                    itemData.InfoType = (InfoMineOrg)br.ReadByte();
                    // Every record in this layout carries MediaName, Star and rating, whatever its
                    // type byte says.
                    short strLen3 = br.ReadInt16();
                    string desp03 = System.Text.Encoding.UTF8.GetString(br.ReadBytes(strLen3));
                    if (desp03 == null)
                        itemData.MediaName = string.Empty;
                    else
                        itemData.MediaName = desp03;
                    itemData.Star = br.ReadByte();
                    itemData.EmratingValue = (EmratingValue)br.ReadByte();

                    switch (itemData.InfoType)
                    {
                        case InfoMineOrg.CompanyNews: //公司新闻
                        case InfoMineOrg.Tip: // 公司公告
                            itemData.Url = NewsUrlHead + itemData.InfoCode;
                            break;
                        case InfoMineOrg.LatestNotice:// 最新通告
                            itemData.Url = NoticeUrlHead + itemData.InfoCode;
                            break;
                        case InfoMineOrg.CompanyReport: // 公司报告
                            itemData.Url = ReportUrlHead + itemData.InfoCode;
                            break;
                        default:
                            break;
                    }

                    list.Add(itemData);
                }

                // The list is stored only after the loop, so on failure the out dictionary stays
                // empty rather than holding a partial list.
                dic[_typeLevel2] = list;
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Uses the same record layout and rating conversion as the research report decoder, but
        /// stores the list under the sub-type key.
        /// </summary>
        private bool TryFillEmratingReport(string _typeLevel2, ushort count, System.IO.BinaryReader br, out Dictionary<string, List<ResearchReportItem>> dic)
        {
            dic = new Dictionary<string, List<ResearchReportItem>>();
            try
            {
                List<ResearchReportItem> list = new List<ResearchReportItem>(count);
                for (int i = 0; i < count; i++)
                {
                    ResearchReportItem oneInfo = new ResearchReportItem();
                    short strLen1 = br.ReadInt16();
                    oneInfo.InfoCode = System.Text.Encoding.UTF8.GetString(br.ReadBytes(strLen1));

                    short strLen2 = br.ReadInt16();
                    oneInfo.SecuCode = System.Text.Encoding.UTF8.GetString(br.ReadBytes(strLen2));

                    short strLen3 = br.ReadInt16();
                    oneInfo.SecuSName = System.Text.Encoding.UTF8.GetString(br.ReadBytes(strLen3));

                    oneInfo.SecuVarietyCode = br.ReadInt32();
                    //评级
                    oneInfo.EmratingValue = (EmratingValue)DllImportHelper.ConvertJavaSignedByte2Int(br.ReadByte());
                    short strLen4 = br.ReadInt16();

                    oneInfo.InsSName = System.Text.Encoding.UTF8.GetString(br.ReadBytes(strLen4));

                    oneInfo.Date = br.ReadInt32();
                    oneInfo.Time = br.ReadInt32();
                    list.Add(oneInfo);
                }

                // As in the news-report filler, a failure part-way leaves the out dictionary
                // empty.
                dic[_typeLevel2] = list;
                return true;
            }
            catch (System.Exception)
            {

                return false;
            }
        }

        /// <summary>
        /// News records carry no code and no type byte: InfoCode, Title, date, time and MediaName
        /// only. InfoType is fixed to CompanyNews, so the switch always builds a news Url.
        /// </summary>
        private bool TryFillNews(string _typeLevel2, int num, System.IO.BinaryReader br, out Dictionary<string, List<OneInfoMineOrgDataRec>> dic)
        {
            dic = new Dictionary<string, List<OneInfoMineOrgDataRec>>();
            try
            {
                // The ushort count passed from Decoding widens to int here, so the capacity is at
                // most 65535.
                List<OneInfoMineOrgDataRec> list = new List<OneInfoMineOrgDataRec>(num);
                for (int i = 0; i < num; i++)
                {
                    OneInfoMineOrgDataRec itemData = new OneInfoMineOrgDataRec();
                    itemData.InfoType = InfoMineOrg.CompanyNews;

                    short strLen1 = br.ReadInt16();
                    if (strLen1 == 0)
                        itemData.InfoCode = string.Empty;
                    else
                        itemData.InfoCode = System.Text.Encoding.UTF8.GetString(br.ReadBytes(strLen1));

                    short strLen2 = br.ReadInt16();
                    if (strLen2 == 0)
                        itemData.Title = string.Empty;
                    else
                        itemData.Title = System.Text.Encoding.UTF8.GetString(br.ReadBytes(strLen2));
                    itemData.PublishDate = br.ReadInt32();
                    itemData.PublishTime = br.ReadInt32();
                    short strLen4 = br.ReadInt16();
                    string desp02 = System.Text.Encoding.UTF8.GetString(br.ReadBytes(strLen4));
                    if (desp02 == null)
                        itemData.MediaName = string.Empty;
                    else
                        itemData.MediaName = desp02;
                    switch (itemData.InfoType)
                    {
                        case InfoMineOrg.CompanyNews: //公司新闻
                        case InfoMineOrg.Tip: // 公司公告
                            itemData.Url = NewsUrlHead + itemData.InfoCode;
                            break;
                        case InfoMineOrg.LatestNotice:// 最新通告
                            itemData.Url = NoticeUrlHead + itemData.InfoCode;
                            break;
                        case InfoMineOrg.CompanyReport: // 公司报告
                            itemData.Url = ReportUrlHead + itemData.InfoCode;
                            break;
                        default:
                            break;
                    }

                    list.Add(itemData);
                }

                // The whole list goes under the one sub-type key, replacing nothing because the
                // dictionary was just created.
                dic[_typeLevel2] = list;
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Shared result shape for the two stock decoders below: Count keeps the header count, and Data
    /// groups records as Data[code][type].
    /// </summary>
    [System.Obsolete("已废除，请用ResVersionedInfoDataPacket")]
    public class ResStockInfoData : InfoOrgBaseDataPacket
    {
        public ushort Count;
        public Dictionary<int, Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>>> Data;

        public ResStockInfoData()
        {
            // Small initial capacity; the dictionary grows as new codes appear.
            Data = new Dictionary<int, Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>>>(1);
        }
    }

    /// <summary>
    /// Decodes event records and files each under the ImportantEvent key of its code's group,
    /// though each record's own InfoType is set to CompanyNews. Exceptions are not caught.
    /// </summary>
    [System.Obsolete("已废除，请用ResVersionedInfoDataPacket")]
    public class ResImportantEventDataPacket : ResStockInfoData
    {
        public override bool Decoding(System.IO.BinaryReader br)
        {
            Count = br.ReadUInt16();

            Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>> oneData;
            List<OneInfoMineOrgDataRec> retItems;
            InfoMineOrg eType = InfoMineOrg.ImportantEvent;
            // A ushort index fits the ushort Count, so a count of 0 skips the loop and 65535 ends
            // normally.
            for (ushort i = 0; i < Count; i++)
            {
                int code = br.ReadInt32();
                OneInfoMineOrgDataRec itemData = new OneInfoMineOrgDataRec();
                itemData.InfoType = InfoMineOrg.CompanyNews;
                itemData.Code = code;
                short strLen1 = br.ReadInt16();
                itemData.InfoCode = System.Text.Encoding.UTF8.GetString(br.ReadBytes(strLen1));
                short strLen2 = br.ReadInt16();
                itemData.Title = System.Text.Encoding.UTF8.GetString(br.ReadBytes(strLen2));

                itemData.PublishDate = br.ReadInt32();
                itemData.PublishTime = br.ReadInt32();
                short strLen3 = br.ReadInt16();
                itemData.MediaName = System.Text.Encoding.UTF8.GetString(br.ReadBytes(strLen3));
                // Each record ends with one byte that is read and discarded so the next record
                // starts at its code.
                br.ReadByte();
                itemData.Url = NewsUrlHead + itemData.InfoCode;
                // A code's inner dictionary is created on first sight and reused for later
                // records.
                if (!Data.TryGetValue(code, out oneData))
                {
                    oneData = new Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>>(8);
                    Data[code] = oneData;
                }
                if (!oneData.TryGetValue(eType, out retItems))
                {
                    // The capacity uses the packet's total count, not the number of records for
                    // this code.
                    retItems = new List<OneInfoMineOrgDataRec>(Count);
                    oneData[eType] = retItems;
                }
                retItems.Add(itemData);
            }

            return true;
        }
    }

    /// <summary>
    /// Decodes news records whose key in Data comes from one news-type byte after the count. Unlike
    /// the event decoder, records have no trailing byte.
    /// </summary>
    [System.Obsolete("已废除，请用ResVersionedInfoDataPacket")]
    public class ResStockNewsDataPacket : ResStockInfoData
    {
        public override bool Decoding(System.IO.BinaryReader br)
        {
            Count = br.ReadUInt16();

            Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>> oneData;
            List<OneInfoMineOrgDataRec> retItems;
            InfoMineOrg eType = InfoMineOrg.CompanyNews;
            // The type byte is read once for the whole packet, not per record.
            byte newsType = br.ReadByte();
            // 0x01 files records under CompanyNews and 0x02 under IndustryNews; any other value
            // keeps the CompanyNews default.
            switch (newsType)
            {
                case 0x01: eType = InfoMineOrg.CompanyNews; break;
                case 0x02: eType = InfoMineOrg.IndustryNews; break;
            }
            for (ushort i = 0; i < Count; i++)
            {
                int code = br.ReadInt32();
                OneInfoMineOrgDataRec itemData = new OneInfoMineOrgDataRec();
                // The record's own InfoType stays CompanyNews even when the group key is
                // IndustryNews.
                itemData.InfoType = InfoMineOrg.CompanyNews;
                itemData.Code = code;
                short strLen1 = br.ReadInt16();
                itemData.InfoCode = System.Text.Encoding.UTF8.GetString(br.ReadBytes(strLen1));
                short strLen2 = br.ReadInt16();
                itemData.Title = System.Text.Encoding.UTF8.GetString(br.ReadBytes(strLen2));

                itemData.PublishDate = br.ReadInt32();
                itemData.PublishTime = br.ReadInt32();
                short strLen3 = br.ReadInt16();
                itemData.MediaName = System.Text.Encoding.UTF8.GetString(br.ReadBytes(strLen3));
                itemData.Url = NewsUrlHead + itemData.InfoCode;
                if (!Data.TryGetValue(code, out oneData))
                {
                    oneData = new Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>>(8);
                    Data[code] = oneData;
                }
                // All records of one call share the same type key, so each code gets at most one
                // list per call.
                if (!oneData.TryGetValue(eType, out retItems))
                {
                    retItems = new List<OneInfoMineOrgDataRec>(Count);
                    oneData[eType] = retItems;
                }
                retItems.Add(itemData);
            }

            return true;
        }
    }
}

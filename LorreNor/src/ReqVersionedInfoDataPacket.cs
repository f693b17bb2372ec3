/*
 * Builds versioned information requests for institutional news, notices and reports. A static
 * factory maps an InfoMineOrg value to a subclass that fixes the request id and info type,
 * optionally passing on a full-or-incremental flag. The shared base class serializes the request.
 * For an incremental request each code is sent with its latest known version from InfoVersionCache
 * under the packet's InfoOrg; a full request sends zero versions. A trailing byte carries the
 * version action that matches the flag. The subclasses differ only in the two values they set.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace LorreNor
{
    /// <summary>
    /// 机构版,
    /// 资讯带版本号，
    /// 请求包工厂方法
    /// </summary>
    public class VersionRequestPacketFactory
    {
        /// <summary>
        /// 工厂方法，
        /// 得到相应的版本号请求包对象
        /// </summary>
        /// <param name="infoType">资讯类型</param>
        /// <returns>资讯版本号请求包</returns>
        public static ReqVersionedInfoDataPacket GetVersionRequestPacket(InfoMineOrg infoType)
        {
            // The result stays null for any info type not listed below, so callers must check it.
            ReqVersionedInfoDataPacket reqRequestPacket = null;
            switch (infoType)
            {
                // Each case pairs an info type with the subclass whose constructor sets the
                // matching request id and InfoOrg. The parameterless constructors leave IsTotalAsk
                // true.
                case InfoMineOrg.CompanyNews:
                    reqRequestPacket = new ReqCompanyNewsVersionedDataPacket();
                    break;
                case InfoMineOrg.IndustryNews:
                    reqRequestPacket = new ReqIndustryNewsVersionedDataPacket();
                    break;
                case InfoMineOrg.LatestNotice:
                    reqRequestPacket = new ReqLatestNoticeVersionedDataPacket();
                    break;
                case InfoMineOrg.RegularNotice:
                    reqRequestPacket = new ReqRegularNoticeVersionedDataPacket();
                    break;
                case InfoMineOrg.CompanyReport:
                    reqRequestPacket = new ReqCompanyReportVersionedDataPacket();
                    break;
                case InfoMineOrg.IndustryReport:
                    reqRequestPacket = new ReqIndustryReportVersionedDataPacket();
                    break;
                case InfoMineOrg.ImportantEvent:
                    reqRequestPacket = new ReqImportantEventVesionedDataPacket();
                    break;
                case InfoMineOrg.ImportantTrade:
                    reqRequestPacket = new ReqImportantTradeVersionedDataPacket();
                    break;
                default:
                    break;
            }
            return reqRequestPacket;
        }

        /// <summary>
        /// 工厂方法，
        /// 得到相应的版本号请求包对象
        /// </summary>
        /// <param name="infoType">资讯类型</param>
        /// <param name="isTotalAsk">是否是全量拉取</param>
        /// <returns>资讯版本号请求包</returns>
        public static ReqVersionedInfoDataPacket GetVersionRequestPacket(InfoMineOrg infoType, bool isTotalAsk)
        {
            // This is the same mapping as the overload above, but the flag is passed through so
            // the packet can be built for incremental fetching.
            ReqVersionedInfoDataPacket reqRequestPacket = null;
            switch (infoType)
            {
                case InfoMineOrg.CompanyNews:
                    reqRequestPacket = new ReqCompanyNewsVersionedDataPacket(isTotalAsk);
                    break;
                case InfoMineOrg.IndustryNews:
                    reqRequestPacket = new ReqIndustryNewsVersionedDataPacket(isTotalAsk);
                    break;
                case InfoMineOrg.LatestNotice:
                    reqRequestPacket = new ReqLatestNoticeVersionedDataPacket(isTotalAsk);
                    break;
                case InfoMineOrg.RegularNotice:
                    reqRequestPacket = new ReqRegularNoticeVersionedDataPacket(isTotalAsk);
                    break;
                case InfoMineOrg.CompanyReport:
                    reqRequestPacket = new ReqCompanyReportVersionedDataPacket(isTotalAsk);
                    break;
                case InfoMineOrg.IndustryReport:
                    reqRequestPacket = new ReqIndustryReportVersionedDataPacket(isTotalAsk);
                    break;
                case InfoMineOrg.ImportantEvent:
                    reqRequestPacket = new ReqImportantEventVesionedDataPacket(isTotalAsk);
                    break;
                case InfoMineOrg.ImportantTrade:
                    reqRequestPacket = new ReqImportantTradeVersionedDataPacket(isTotalAsk);
                    break;
                default:
                    break;
            }
            return reqRequestPacket;
        }
    }

    /// <summary>
    /// 机构版,
    /// 资讯带版本号,
    /// 请求包基类
    /// </summary>
    public class ReqVersionedInfoDataPacket : InfoOrgBaseDataPacket
    {
        /// <summary>
        /// 代码长度.
        /// </summary>
        public ushort CodeCount;

        /// <summary>
        /// 证券代码列表.
        /// 为空时，默认为全市场.
        /// </summary>
        public List<int> CodeList;

        /// <summary>
        /// 资讯返回条数.
        /// </summary>
        public ushort RecsCount;

        /// <summary>
        /// 资讯时间起始日期，上一次的开始日期。
        /// 目前无法得知两次上传的最后一条起始消息日期时间.
        /// </summary>
        public int StartDate;

        /// <summary>
        /// 资讯时间起始时间，上一次的开始时间。
        /// 目前无法得知两次上传的最后一条起始消息日期时间.
        /// </summary>
        public int StartTime;

        /// <summary>
        /// 资讯时间截至日期，上一次的结束日期。
        /// 目前无法得知两次上传的最后一条起始消息日期时间.
        /// </summary>
        public int EndDate;

        /// <summary>
        /// 资讯时间截至时间，上一次的结束日期。
        /// 目前无法得知两次上传的最后一条起始消息日期时间.
        /// </summary>
        public int EndTime;

        /// <summary>
        /// 请求的资讯类型.
        /// </summary>
        public InfoMineOrg InfoOrg;

        /// <summary>
        /// 根据 IsTotalAsk 获得反映更新行为的枚举类型的值.
        /// </summary>
        public ReturnVersionAction ReturnVersionAction
        {
            // IsTotalAsk true gives NA and false gives ReWrite. This value is the last byte of the
            // encoded packet.
            get
            {
                return IsTotalAsk ? ReturnVersionAction.NA : ReturnVersionAction.ReWrite;
            }
        }

        /// <summary>
        /// 是否全量拉取.
        /// </summary>
        public bool IsTotalAsk = true;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ReqVersionedInfoDataPacket()
        {
            // A default packet is a full fetch with an empty code list ready for codes to be
            // added.
            this.IsTotalAsk = true;
            this.CodeList = new List<int>(1);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ReqVersionedInfoDataPacket(bool isTotalAsk)
        {
            // The subclass constructors that take the flag reach this one, so it decides both the
            // version values and the final action byte.
            this.IsTotalAsk = isTotalAsk;
            this.CodeList = new List<int>(1);
        }

        /// <summary>
        /// 构造函数.
        /// 取某一个代码的资讯数据.代码参数只有一个。
        /// </summary>
        /// <param name="isTotalAsk">是否全量拉取，或是否满量拉取</param>
        /// <param name="code">代码</param>
        /// <param name="recsCount">消息数</param>
        public ReqVersionedInfoDataPacket(bool isTotalAsk, int code, ushort recsCount)
            : this(isTotalAsk)
        {
            // this(isTotalAsk) has already created the list, so the code is appended and the
            // window fields stay zero.
            if (null != this.CodeList)
            {
                this.CodeList.Add(code);
            }
            this.RecsCount = recsCount;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="isTotalAsk">是否全量拉取，或是否满量拉取</param>
        /// <param name="codes">代码列表</param>
        /// <param name="recsCount">总数</param>
        /// <param name="startDate">起始日期</param>
        /// <param name="startTime">起始时间</param>
        /// <param name="endDate">结束日期</param>
        /// <param name="endTime">结束时间</param>
        public ReqVersionedInfoDataPacket(bool isTotalAsk, List<int> codes, ushort recsCount, int startDate, int startTime, int endDate, int endTime)
            : this(isTotalAsk)
        {
            // The caller's list replaces the empty one and is held by reference, so later changes
            // to it show up when encoding. A null list throws on Count.
            this.CodeCount = (ushort) codes.Count;
            this.CodeList = codes;
            this.RecsCount = recsCount;
            this.StartDate = startDate;
            this.StartTime = startTime;
            this.EndDate = endDate;
            this.EndTime = endTime;
        }

        public override byte[] CodeInfoPacket()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    try
                    {
                        // The request id byte comes first, then the current user id from
                        // Authentication, written by SerializerHelper.WriteStringViaUshort before
                        // any codes.
                        bw.Write((byte)this.RequestId);
                        //必送
                        SerializerHelper.WriteStringViaUshort(bw, CyriTo.Authentication.UserID);
                        //证券列表
                        this.CodeCount = (ushort)(this.CodeList.Count);
                        // The count is recomputed here, so the constructor's CodeCount is
                        // overwritten by the real list size.
                        bw.Write(this.CodeCount);

                        // Each code is followed by a 4-byte int version, making every entry 8
                        // bytes in both branches.
                        int prevSeq = 0;
                        // A full fetch sends version 0 for every code instead of consulting the
                        // cache.
                        if (this.IsTotalAsk)
                        {
                            foreach (var code in this.CodeList)
                            {
                                bw.Write(code);
                                bw.Write(0);
                            }
                        }
                        else
                        {
                            // For an incremental fetch the cache is asked for each code's latest
                            // version under this packet's InfoOrg, so the subclass must set
                            // InfoOrg to match its request id.
                            var stockVersionCache = InfoVersionCache.CreateInstance();
                            foreach (var code in this.CodeList)
                            {
                                // Because prevSeq is an out argument, the lookup must assign it on
                                // every call, so no version carries over from the previous code.
                                stockVersionCache.TryGetLatestVersion(code, InfoOrg, out prevSeq);
                                bw.Write(code);
                                bw.Write(prevSeq);
                            }
                        }

                        // After the codes come the 2-byte message count and four ints. With two
                        // codes and a user id taking u bytes, the packet is 1 + u + 2 + 16 + 2 +
                        // 16 + 1 = 38 + u bytes.
                        bw.Write(this.RecsCount);

                        bw.Write(this.StartDate);
                        bw.Write(this.StartTime);
                        bw.Write(this.EndDate);
                        bw.Write(this.EndTime);

                        // The final byte is ReturnVersionAction cast to byte, read from IsTotalAsk
                        // at this moment. Changing the flag after construction therefore changes
                        // both the versions sent and this byte.
                        bw.Write((byte)this.ReturnVersionAction);
                    }
                    catch (System.Exception ex)
                    {
                        // Any failure, including a null CodeList, is logged and the partial buffer
                        // is returned.
                        LogUtilities.LogMessage("机构版资讯组包错误" + ex.Message);
                    }
                }
                // ToArray still reads the buffer after the writer has closed the stream.
                return ms.ToArray();
            }
        }
    }

    /// <summary>
    /// 机构版,
    /// 公司新闻 带版本号请求包
    /// </summary>
    public class ReqCompanyNewsVersionedDataPacket : ReqVersionedInfoDataPacket
    {
        /// <summary>
        /// 构造函数，
        /// 缺省进行全量拉取
        /// </summary>
        public ReqCompanyNewsVersionedDataPacket()
        {
            // The implicit base() call runs first and makes this a full fetch; only the request id
            // and info type are set here.
            this.RequestId = FuncTypeInfoOrg.CompanyNews_Version;
            this.InfoOrg = InfoMineOrg.CompanyNews;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="isTotalAsk">全量或满量拉取</param>
        public ReqCompanyNewsVersionedDataPacket(bool isTotalAsk)
            : base(isTotalAsk)
        {
            // base(isTotalAsk) sets the flag and an empty list. The request id and InfoOrg must
            // stay paired because the cache lookup uses InfoOrg.
            this.RequestId = FuncTypeInfoOrg.CompanyNews_Version;
            this.InfoOrg = InfoMineOrg.CompanyNews;
        }
    }

    /// <summary>
    /// 机构版,
    /// 行业资讯 带版本号的请求包
    /// </summary>
    public class ReqIndustryNewsVersionedDataPacket : ReqVersionedInfoDataPacket
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ReqIndustryNewsVersionedDataPacket()
        {
            // The parameterless form is a full fetch via the implicit base(), with the industry
            // news id and type.
            this.RequestId = FuncTypeInfoOrg.IndustryNews_Version;
            this.InfoOrg = InfoMineOrg.IndustryNews;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="isTotalAsk">全量或满量拉取</param>
        public ReqIndustryNewsVersionedDataPacket(bool isTotalAsk)
            : base(isTotalAsk)
        {
            // The flag is passed through to the base. The id and type match, so incremental
            // lookups use the industry news versions.
            this.RequestId = FuncTypeInfoOrg.IndustryNews_Version;
            this.InfoOrg = InfoMineOrg.IndustryNews;
        }
    }

    /// <summary>
    /// 机构版,
    /// 公司最新公告 带版本号的请求包
    /// </summary>
    public class ReqLatestNoticeVersionedDataPacket : ReqVersionedInfoDataPacket
    {

        /// <summary>
        /// 构造函数
        /// </summary>
        public ReqLatestNoticeVersionedDataPacket()
        {
            // Defaults to a full fetch and sets the latest-notice request id and the info type the
            // version cache is keyed by.
            this.RequestId = FuncTypeInfoOrg.LatestNotice_Version;
            this.InfoOrg = InfoMineOrg.LatestNotice;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="isTotalAsk">全量或满量拉取</param>
        public ReqLatestNoticeVersionedDataPacket(bool isTotalAsk)
            : base(isTotalAsk)
        {
            // Incremental or full as requested; InfoOrg selects which cached versions are sent in
            // the incremental case.
            this.RequestId = FuncTypeInfoOrg.LatestNotice_Version;
            this.InfoOrg = InfoMineOrg.LatestNotice;
        }
    }

    /// <summary>
    /// 机构版,
    /// 公司定期公告 带版本号的请求包
    /// </summary>
    public class ReqRegularNoticeVersionedDataPacket : ReqVersionedInfoDataPacket
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ReqRegularNoticeVersionedDataPacket()
        {
            // Full fetch by default, tagged with the regular-notice id and type.
            this.RequestId = FuncTypeInfoOrg.RegularNotice_Version;
            this.InfoOrg = InfoMineOrg.RegularNotice;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="isTotalAsk">全量或满量拉取</param>
        public ReqRegularNoticeVersionedDataPacket(bool isTotalAsk)
            : base(isTotalAsk)
        {
            // Passes the flag on, keeping the regular-notice id and cache key together.
            this.RequestId = FuncTypeInfoOrg.RegularNotice_Version;
            this.InfoOrg = InfoMineOrg.RegularNotice;
        }
    }

    /// <summary>
    /// 机构版,
    /// 公司公告 带版本号的请求包
    /// </summary>
    public class ReqCompanyReportVersionedDataPacket : ReqVersionedInfoDataPacket
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ReqCompanyReportVersionedDataPacket()
        {
            // Full fetch by default with the company-report id and type.
            this.RequestId = FuncTypeInfoOrg.CompanyReport_Version;
            this.InfoOrg = InfoMineOrg.CompanyReport;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="isTotalAsk">全量或满量拉取</param>
        public ReqCompanyReportVersionedDataPacket(bool isTotalAsk)
            : base(isTotalAsk)
        {
            // Passes the flag on; InfoOrg keeps cache lookups on company-report versions.
            this.RequestId = FuncTypeInfoOrg.CompanyReport_Version;
            this.InfoOrg = InfoMineOrg.CompanyReport;
        }
    }

    /// <summary>
    /// 机构版,
    /// 行业研报 带版本号的请求包
    /// </summary>
    public class ReqIndustryReportVersionedDataPacket : ReqVersionedInfoDataPacket
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ReqIndustryReportVersionedDataPacket()
        {
            // Full fetch by default with the industry-report id and type.
            this.RequestId = FuncTypeInfoOrg.IndustryReport_Version;
            this.InfoOrg = InfoMineOrg.IndustryReport;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="isTotalAsk">全量或满量拉取</param>
        public ReqIndustryReportVersionedDataPacket(bool isTotalAsk)
            : base(isTotalAsk)
        {
            // Passes the flag on; InfoOrg keeps cache lookups on industry-report versions.
            this.RequestId = FuncTypeInfoOrg.IndustryReport_Version;
            this.InfoOrg = InfoMineOrg.IndustryReport;
        }
    }

    /// <summary>
    /// 机构版,
    /// 个股动态 带版本号的请求包
    /// </summary>
    public class ReqImportantEventVesionedDataPacket : ReqVersionedInfoDataPacket
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ReqImportantEventVesionedDataPacket()
        {
            // Full fetch by default with the ImportantEvent id and type; the factory maps
            // InfoMineOrg.ImportantEvent here.
            this.RequestId = FuncTypeInfoOrg.ImportantEvent_Version;
            this.InfoOrg = InfoMineOrg.ImportantEvent;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="isTotalAsk">全量或满量拉取</param>
        public ReqImportantEventVesionedDataPacket(bool isTotalAsk)
            : base(isTotalAsk)
        {
            // Passes the flag on; cached versions are looked up under ImportantEvent.
            this.RequestId = FuncTypeInfoOrg.ImportantEvent_Version;
            this.InfoOrg = InfoMineOrg.ImportantEvent;
        }
    }

    /// <summary>
    /// 机构版,
    /// 个股动态 带版本号的请求包
    /// </summary>
    public class ReqImportantTradeVersionedDataPacket : ReqVersionedInfoDataPacket
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ReqImportantTradeVersionedDataPacket()
        {
            // Full fetch by default with the ImportantTrade id and type; the factory maps
            // InfoMineOrg.ImportantTrade here.
            this.RequestId = FuncTypeInfoOrg.ImportantTrade_Version;
            this.InfoOrg = InfoMineOrg.ImportantTrade;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="isTotalAsk">全量或满量拉取</param>
        public ReqImportantTradeVersionedDataPacket(bool isTotalAsk)
            : base(isTotalAsk)
        {
            // Passes the flag on; cached versions are looked up under ImportantTrade.
            this.RequestId = FuncTypeInfoOrg.ImportantTrade_Version;
            this.InfoOrg = InfoMineOrg.ImportantTrade;
        }
    }
}

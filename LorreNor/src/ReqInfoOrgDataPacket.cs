/*
 * Holds several request packets for institutional information queries that share one pattern. Each
 * constructor stamps a FuncTypeInfoOrg request id and callers fill the public fields.
 * CodeInfoPacket then writes the id as one byte, followed by the class's fields in a fixed order,
 * with a little-endian BinaryWriter into a memory buffer. Encoding errors are logged and whatever
 * was written is returned, so the field order here is what the receiver gets. The 24-hour news
 * packet doubles as the base for two others that only swap the request id.
 */
using System.Collections.Generic;
using System.IO;
using CyriTo;

namespace LorreNor
{
    /// <summary>
    /// 请求机构版我的资讯（以前）
    /// </summary>
    [System.Obsolete("被19，21, 23, 25代替")]
    public class ReqInfoOrgDataPacket : InfoOrgBaseDataPacket
    {
        /// <summary>
        /// 请求的证券代码列表
        /// </summary>
        public List<int> Code;

        /// <summary>
        /// 资讯类型
        /// </summary>
        public InfoMineOrg InfoOrg;

        /// <summary>
        /// 资讯条数
        /// </summary>
        public ushort MaxCount;

        /// <summary>
        /// 资讯日期，最后1组
        /// </summary>
        public int LastDate;

        /// <summary>
        /// 资讯时间，最后1组
        /// </summary>
        public int LastTime;

        /// <summary>
        /// 资讯日期，第1组
        /// </summary>
        public int EndDate;

        /// <summary>
        /// 资讯时间，第1组
        /// </summary>
        public int EndTime;

        /// <summary>
        /// 构造函数
        /// </summary>
        private ReqInfoOrgDataPacket()
        {
            // The only constructor is private, so instances can be created only from inside this
            // class. It defaults to 200 items of company news.
            this.RequestId = FuncTypeInfoOrg.InfoMineOrg;
            this.MaxCount = 200;
            this.InfoOrg = InfoMineOrg.CompanyNews;
        }

        public override byte[] CodeInfoPacket()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    try
                    {
                        bw.Write((byte)this.RequestId); //文件类型

                        // The code count is written as two bytes from Code.Count. If Code is null
                        // this throws, the error is logged and only the request byte is returned.
                        bw.Write((ushort)this.Code.Count); //总数
                        for (int i = 0; i < this.Code.Count; i++)
                        {
                            bw.Write(this.Code[i]);
                        }

                        // After the codes the layout is a 2-byte count, a 1-byte info type and
                        // four ints, so with two codes the packet is 1 + 2 + 8 + 2 + 1 + 16 = 30
                        // bytes.
                        bw.Write(this.MaxCount); //总数
                        // Only the low eight bits of the InfoOrg value are sent by this cast.
                        bw.Write((byte)this.InfoOrg); //资讯类型                        
                        bw.Write(this.LastDate); //日期
                        bw.Write(this.LastTime); //时间
                        bw.Write(this.EndDate); //日期
                        bw.Write(this.EndTime); //时间
                    }
                    catch (System.Exception ex)
                    {
                        LogUtilities.LogMessage("机构版资讯组包错误" + ex.Message);
                    }
                }
                // MemoryStream.ToArray still works after the writer has closed the stream, so the
                // bytes survive the using blocks.
                return ms.ToArray();
            }
        }
    }

    /// <summary>
    /// 请求最近24小时资讯
    /// </summary>
    public class ReqNews24HOrgDataPacket : InfoOrgBaseDataPacket
    {
        /// <summary>
        /// 资讯条数
        /// </summary>
        public ushort MaxCount;

        /// <summary>
        /// 资讯日期，最后1组
        /// </summary>
        public int LastDate;

        /// <summary>
        /// 资讯时间，最后1组
        /// </summary>
        public int LastTime;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ReqNews24HOrgDataPacket()
        {
            // MaxCount, LastDate and LastTime stay zero until the caller sets them.
            this.RequestId = FuncTypeInfoOrg.News24H;
        }

        /// <summary>
        /// Unlike the code-list packets, this request carries no securities, only a count and a
        /// last date and time.
        /// </summary>
        public override byte[] CodeInfoPacket()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    try
                    {
                        // This is a fixed 11-byte packet: a 1-byte id, a 2-byte count and two
                        // ints.
                        bw.Write((byte)this.RequestId); //文件类型
                        bw.Write(this.MaxCount); //总数
                        bw.Write(this.LastDate); //日期
                        bw.Write(this.LastTime); //时间
                    }
                    catch (System.Exception ex)
                    {
                        LogUtilities.LogMessage("机构版资讯组包错误" + ex.Message);
                    }
                }
                return ms.ToArray();
            }
        }
    }

    /// <summary>
    /// 请求最近24小时要点资讯
    /// </summary>
    public class ReqImportantNewsDataPacket : ReqNews24HOrgDataPacket
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ReqImportantNewsDataPacket()
        {
            // The base constructor runs first and sets News24H, so this assignment replaces it;
            // the encoding inherited from the base is unchanged.
            this.RequestId = FuncTypeInfoOrg.ImportantNews;
        }
    }

  

    /// <summary>
    /// 请求最新24小时快讯
    /// </summary>
    public class ReqNewsFlashDataPacket : ReqNews24HOrgDataPacket
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ReqNewsFlashDataPacket()
        {
            // Same as the important-news packet: only the request id differs, and the 11-byte
            // layout is inherited.
            this.RequestId = FuncTypeInfoOrg.NewsFlash;
        }
    }

    /// <summary>
    /// 请求盈利预测数据
    /// </summary>
    [System.Obsolete("已废除")]
    public class ReqProfitForecastOrgDataPacket : InfoOrgBaseDataPacket
    {
        /// <summary>
        /// 证券代码
        /// </summary>
        public int Code;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ReqProfitForecastOrgDataPacket()
        {
            // Only the security code is sent, so the packet is always 5 bytes.
            this.RequestId = FuncTypeInfoOrg.ProfitForecast;
        }

        public override byte[] CodeInfoPacket()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    try
                    {
                        bw.Write((byte)this.RequestId); //文件类型
                        // The code is written as a 4-byte int straight after the id.
                        bw.Write(this.Code);
                    }
                    catch (System.Exception ex)
                    {
                        LogUtilities.LogMessage("机构版盈利预测组包错误" + ex.Message);
                    }
                }
                return ms.ToArray();
            }
        }
    }

    /// <summary>
    /// 请求机构评级数据
    /// </summary>
    public class ReqInfoRateOrgDataPacket : InfoOrgBaseDataPacket
    {
        /// <summary>
        /// 证券代码
        /// </summary>
        public int Code;

        /// <summary>
        /// 请求条数
        /// </summary>
        public ushort MaxCount;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ReqInfoRateOrgDataPacket()
        {
            // Code and MaxCount default to zero until set by the caller.
            this.RequestId = FuncTypeInfoOrg.OrgRate;
        }

        public override byte[] CodeInfoPacket()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    try
                    {
                        bw.Write((byte)this.RequestId); //文件类型
                        // The layout is an id byte, a 4-byte code and a 2-byte count, 7 bytes in
                        // total.
                        bw.Write(this.Code);
                        bw.Write(this.MaxCount); //总数
                    }
                    catch (System.Exception ex)
                    {
                        LogUtilities.LogMessage("机构版盈利预测组包错误" + ex.Message);
                    }
                }
                return ms.ToArray();
            }
        }
    }

    /// <summary>
    /// 请求机构版.
    /// 相关研究,研究记录
    /// </summary>
    public class ReqResearchReportOrgDataPacket : InfoOrgBaseDataPacket
    {
        /// <summary>
        /// 研究报告条数
        /// </summary>
        public ushort Count;

        /// <summary>
        /// 研究报告日期，上次的开始日期。
        /// 目前无法知道两次同时发送共计最后一条报告日期和时间。
        /// </summary>
        public int StartDate;

        /// <summary>
        /// 研究报告时间，上次的开始时间
        /// 目前无法知道两次同时发送共计最后一条报告日期和时间。
        /// </summary>
        public int StartTime;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ReqResearchReportOrgDataPacket()
        {
            // Count, StartDate and StartTime stay zero when this constructor is used alone.
            this.RequestId = FuncTypeInfoOrg.ResearchReport;
        }

        /// <summary>
        /// 构造函数,需要手动指定具体参数
        /// </summary>
        /// <param name="count">研究报告数量</param>
        /// <param name="startDate">研究报告日期，上次的开始日期，</param>
        /// <param name="startTime">研究报告时间，上次的开始时间，</param>
        public ReqResearchReportOrgDataPacket(ushort count, int startDate, int startTime)
            : this()
        {
            // The three values are stored unchanged, and CodeInfoPacket writes them in this same
            // order.
            this.Count = count;
            this.StartDate = startDate;
            this.StartTime = startTime;
        }

        /// <summary>
        /// 组装请求报文.
        /// </summary>
        /// <returns>请求报文</returns>
        public override byte[] CodeInfoPacket()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    try
                    {
                        // This is a fixed 11-byte packet: an id byte, a 2-byte count, then start
                        // date and start time as ints.
                        bw.Write((byte)this.RequestId);
                        bw.Write(this.Count);
                        bw.Write(this.StartDate);
                        bw.Write(this.StartTime);
                    }
                    catch (System.Exception ex)
                    {
                        // Like the other packets here, a failure is logged and the partial buffer
                        // is returned.
                        LogUtilities.LogMessage("机构版'研究报告'组包错误" + ex.Message);
                    }
                }
                return ms.ToArray();
            }
        }
    }
}

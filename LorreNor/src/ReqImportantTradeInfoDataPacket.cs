/*
 * Builds the binary request for trade-info messages over a set of security codes and a date/time
 * window. The constructors fill the public fields. CodeInfoPacket then writes the request id, the
 * code count and codes, the message count and four int window values, in that fixed order. The
 * single-code constructor leaves the window fields at zero.
 */
using System;
using System.Collections.Generic;
using System.IO;
namespace LorreNor
{
    /// <summary>
    /// 机构版，
    /// 要点资讯，
    /// 请求数据包
    /// </summary>
    [Obsolete("被26代替")]
    public class ReqImportantTradeInfoDataPacket : InfoOrgBaseDataPacket
    {
        /// <summary>
        /// 证券代码列表.默认为全市场.
        /// </summary>
        public List<int> CodeList;

        /// <summary>
        /// 代码长度.
        /// </summary>
        public ushort CodeCount;

        /// <summary>
        /// 消息数.
        /// </summary>
        public ushort RecsCount;

        /// <summary>
        /// 消息日期，上一次起始日期。
        /// 目前无法得到两次上传后共计的的最后日期和时间.
        /// </summary>
        public int StartDate;

        /// <summary>
        /// 消息时间，上一次起始时间
        /// 目前无法得到两次上传后共计的的最后日期和时间.
        /// </summary>
        public int StartTime;

        /// <summary>
        /// 消息日期，上一次结束日期.
        /// 目前无法得到两次上传后共计的的最后日期和时间.
        /// </summary>
        public int EndDate;

        /// <summary>
        /// 结束时间，上一次结束时间.
        /// 目前无法得到两次上传后共计的的最后日期和时间.
        /// </summary>
        public int EndTime;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ReqImportantTradeInfoDataPacket()
        {
            this.RequestId = FuncTypeInfoOrg.ImportantTradeInfo;
            this.CodeList = new List<int>(1);
        }

        /// <summary>
        /// 构造函数 
        /// </summary>
        /// <param name="code">代码</param>
        /// <param name="recsCount">消息数</param>
        public ReqImportantTradeInfoDataPacket(int code, ushort recsCount)
            : this()
        {
            // this() has already created CodeList, so the code is appended to that list.
            if (null != this.CodeList)
            {
                this.CodeList.Add(code);
            }
            this.RecsCount = recsCount;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="codes">代码列表</param>
        /// <param name="recsCount">总数</param>
        /// <param name="startDate">起始日期</param>
        /// <param name="startTime">起始时间</param>
        /// <param name="endDate">结束日期</param>
        /// <param name="endTime">结束时间</param>
        public ReqImportantTradeInfoDataPacket(List<int> codes, ushort recsCount, int startDate, int startTime, int endDate, int endTime)
            : this()
        {
            // The caller's list is kept by reference, so changes to it before encoding show up in
            // the packet. A null list throws here on Count.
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
                        bw.Write((byte)this.RequestId);
                        // The count is taken again from the list, so the value set in the
                        // constructor is overwritten and the field always matches the codes that
                        // follow.
                        this.CodeCount = (ushort)(this.CodeList.Count);
                        bw.Write(this.CodeCount);
                        foreach (var code in this.CodeList)
                        {
                            bw.Write(code);
                        }
                        // After the codes come two bytes of message count and four ints, giving 1
                        // + 2 + 4n + 2 + 16 bytes; for n = 3 that is 33.
                        bw.Write(this.RecsCount);
                        bw.Write(this.StartDate);
                        bw.Write(this.StartTime);
                        bw.Write(this.EndDate);
                        bw.Write(this.EndTime);
                    }
                    catch (System.Exception ex)
                    {
                        // Errors are only logged; the partially written buffer is still returned
                        // below.
                        LogUtilities.LogMessage("机构版资讯组包错误" + ex.Message);
                    }
                }
                // ToArray is called after the writer has closed the stream, which MemoryStream
                // allows.
                return ms.ToArray();
            }
        }
    }
}

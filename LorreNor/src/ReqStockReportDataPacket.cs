/*
 * Builds the binary request for instant stock reports over a code list and a date/time window,
 * carrying a report type. The constructors set the public fields, and CodeInfoPacket writes them
 * in a fixed order: request id byte, code count, codes, message count, start and end date and
 * time, then the report-type byte. An exception during encoding is logged and the bytes written so
 * far are returned.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace LorreNor
{
    /// <summary>
    /// 机构版, 
    /// 即时报道, 
    /// 请求数据包.
    /// </summary>
    [Obsolete("被23和24代替")]
    public class ReqStockReportDataPacket : InfoOrgBaseDataPacket
    {
        /// <summary>
        /// 代码长度.
        /// </summary>
        public ushort CodeCount;

        /// <summary>
        /// 证券代码列表.默认为全市场.
        /// </summary>
        public List<int> CodeList;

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
        /// 报道类型.
        /// </summary>
        public StockReportType RptType;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ReqStockReportDataPacket()
        {
            // The request id set here is the first byte of every encoded packet.
            this.RequestId = FuncTypeInfoOrg.StockReport;
            this.CodeList = new List<int>(1);
        }

        /// <summary>
        /// 构造函数.
        /// 针对代码的个股资讯.
        /// </summary>
        /// <param name="code">证券代码</param>
        /// <param name="recsCount">总数</param>
        /// <param name="rptType">报道类型</param>
        public ReqStockReportDataPacket(int code, ushort recsCount, StockReportType rptType)
            : this()
        {
            // The code is appended to the list that this() created, and the window fields keep
            // their zero defaults.
            this.CodeList.Add(code);
            this.RecsCount = recsCount;
            this.RptType = rptType;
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
        /// <param name="rptType">报道类型</param>
        public ReqStockReportDataPacket(List<int> codes, ushort recsCount, int startDate, int startTime, int endDate, int endTime, StockReportType rptType)
            : this()
        {
            // The caller's list itself is kept, so edits to it before encoding alter the packet. A
            // null list throws on Count.
            this.CodeCount = (ushort) codes.Count;
            this.CodeList = codes;
            this.RecsCount = recsCount;
            this.StartDate = startDate;
            this.StartTime = startTime;
            this.EndDate = endDate;
            this.EndTime = endTime;
            this.RptType = rptType;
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
                        // Recounting here means the constructor's CodeCount is not used: the
                        // written count always equals the number of codes written.
                        this.CodeCount = (ushort)(this.CodeList.Count);
                        bw.Write(this.CodeCount);
                        foreach (var code in this.CodeList)
                        {
                            bw.Write(code);
                        }
                        // With three codes the packet is 1 + 2 + 12 + 2 + 16 + 1 = 34 bytes.
                        bw.Write(this.RecsCount);
                        bw.Write(this.StartDate);
                        bw.Write(this.StartTime);
                        bw.Write(this.EndDate);
                        bw.Write(this.EndTime);
                        // Only the low byte of the report type reaches the packet.
                        bw.Write((byte)this.RptType);
                    }
                    catch (System.Exception ex)
                    {
                        // The error is logged, not rethrown, and the partial buffer is still
                        // returned.
                        LogUtilities.LogMessage("机构版资讯组包错误" + ex.Message);
                    }
                }
                // The closed MemoryStream still yields its contents through ToArray.
                return ms.ToArray();
            }
        }
    }
}

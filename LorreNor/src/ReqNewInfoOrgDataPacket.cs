/*
 * Defines two binary requests for institutional information. The first sends a code list, a count,
 * an info type, two date/time pairs and a class type byte. The second sends a UTF-8 inner-type
 * string and a report type instead of codes. Both stamp their FuncTypeInfoOrg id in the
 * constructor and fill public fields. CodeInfoPacket writes those fields with BinaryWriter in a
 * fixed order and logs errors rather than throwing them.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using CyriTo;

namespace LorreNor
{
    /// <summary>
    /// 请求机构版我的资讯（新）
    /// </summary>
    [System.Obsolete("被19,21,23代替")]
    public class ReqNewInfoOrgDataPacket : InfoOrgBaseDataPacket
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
        /// 请求的资讯类型(默认是普通资讯)
        /// </summary>
        public ClassType ClassType = ClassType.OldInfo;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ReqNewInfoOrgDataPacket()
        {
            // The defaults are 200 items of company news. ClassType already holds OldInfo from its
            // field initializer, which runs before this body.
            this.RequestId = FuncTypeInfoOrg.NewInfoMineOrg;
            this.MaxCount = 200;
            this.InfoOrg = InfoMineOrg.CompanyNews;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="classType"></param>
        public ReqNewInfoOrgDataPacket(ClassType classType)
            : this()
        {
            // this() runs first, so only the class type differs from the defaults.
            this.ClassType = classType;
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

                        // Code is never created by the constructors. A null list throws here, the
                        // error is logged, and only the request byte comes back.
                        bw.Write((ushort)this.Code.Count); //总数
                        for (int i = 0; i < this.Code.Count; i++)
                        {
                            bw.Write(this.Code[i]);
                        }

                        bw.Write(this.MaxCount); //总数
                        bw.Write((byte)this.InfoOrg); //资讯类型                        
                        bw.Write(this.LastDate); //日期
                        bw.Write(this.LastTime); //时间
                        bw.Write(this.EndDate); //日期
                        bw.Write(this.EndTime); //时间
                        // The class type byte is the final field. With one code the packet is 1 +
                        // 2 + 4 + 2 + 1 + 16 + 1 = 27 bytes.
                        bw.Write((byte)this.ClassType); //咨询类型
                        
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
    /// 请求机构版我的资讯（也是新的）
    /// </summary>
    public class ReqInfoOrgByIdsDataPacket : InfoOrgBaseDataPacket
    {
        /// <summary>
        /// 请求的证券代码列表
        /// </summary>
        public List<int> Code;

        /// <summary>
        /// 资讯类型
        /// </summary>
        public InfoMineOrg InfoOrg = InfoMineOrg.CompanyNews;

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
        /// 全文类型'CJBG'
        /// </summary>
        public string InnerType;

        /// <summary>
        /// 报告类型
        /// </summary>
        public ReportType ReportType;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ReqInfoOrgByIdsDataPacket(InfoMineOrg orgType, string innerType, ReportType reportType)
        {
            // MaxCount is fixed at 200 here. The three arguments choose the info type, the
            // inner-type string and the report type.
            this.RequestId = FuncTypeInfoOrg.InfoMineOrgByIds;
            this.MaxCount = 200;
            InfoOrg = orgType;
            InnerType = innerType;
            this.ReportType = reportType;
        }

        /// <summary>
        /// 组装请求报文
        /// </summary>
        /// <returns></returns>
        public override byte[] CodeInfoPacket()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    try
                    {
                        bw.Write((byte)this.RequestId);
                        bw.Write(this.MaxCount); //总数
                        bw.Write((byte)this.InfoOrg); //资讯类型 
                        // The string is sent as a 2-byte length followed by its UTF-8 bytes. For
                        // "CJBG" that is 4 bytes, making the packet 1 + 2 + 1 + 2 + 4 + 4 + 4 + 1
                        // = 19 bytes. A null InnerType makes GetBytes throw, so only the first
                        // four bytes are returned.
                        var buff = new UTF8Encoding().GetBytes(this.InnerType);
                        var strLength = (short)(buff.Length);
                        bw.Write(strLength);
                        // Writing each byte in turn gives the same output as writing the whole
                        // array at once.
                        for (int i = 0; i < strLength; i++)
                        {
                            bw.Write(buff[i]);
                        }

                        bw.Write(this.LastDate); //日期
                        bw.Write(this.LastTime); //时间
                        bw.Write((byte)this.ReportType);
                    }
                    catch (System.Exception ex)
                    {
                        LogUtilities.LogMessage("机构版资讯组包错误" + ex.Message);
                    }
                    // This log line sits outside the try, so every call records a timestamped send
                    // message, whether or not encoding failed.
                    LogUtilities.LogMessage(System.DateTime.Now.ToString() + ": 发包ReqInfoOrgByIdsDataPacket");
                }
                return ms.ToArray();
            }
        }
    }
}

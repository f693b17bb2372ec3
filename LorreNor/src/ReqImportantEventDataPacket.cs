/*
 * Builds a binary request for a list of security codes and a message count. The constructors fill
 * CodeList and RecsCount. CodeInfoPacket then writes them with BinaryWriter after the one-byte
 * request id, so the fields must be set before it is called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CyriTo;

namespace LorreNor
{
    /// <summary>
    /// 机构版, 
    /// 要点资讯, 
    /// 请求数据包.
    /// </summary>
    [System.Obsolete("被25代替")]
    public class ReqImportantEventDataPacket : InfoOrgBaseDataPacket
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
        /// 构造函数
        /// </summary>
        public ReqImportantEventDataPacket()
        {
            // The request id set here becomes the first byte of every packet this class encodes.
            this.RequestId = FuncTypeInfoOrg.ImportantEvent;
            this.CodeList = new List<int>(1);
        }

        /// <summary>
        /// 构造函数 
        /// </summary>
        /// <param name="code">代码</param>
        /// <param name="recsCount">消息数</param>
        public ReqImportantEventDataPacket(int code, ushort recsCount)
            : this()
        {
            this.CodeList.Add(code);
            this.RecsCount = recsCount;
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
                        // CodeCount is refreshed from the list at encode time, so it always
                        // matches the codes actually written. With one code the packet is 1 + 2 +
                        // 4 + 2 = 9 bytes.
                        this.CodeCount = (ushort)(this.CodeList.Count);
                        bw.Write(this.CodeCount);
                        foreach (var code in this.CodeList)
                        {
                            bw.Write(code);
                        }
                        bw.Write(this.RecsCount);
                    }
                    catch (System.Exception ex)
                    {
                        // On any exception the error is logged and the bytes written so far are
                        // still returned.
                        LogUtilities.LogMessage("机构版资讯组包错误" + ex.Message);
                    }
                }
                return ms.ToArray();
            }
        }
    }
}

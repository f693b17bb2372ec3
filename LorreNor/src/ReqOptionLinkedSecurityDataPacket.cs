/*
 * Push-flagged request carrying one security code after the fields written by the base encoding.
 */
using System.IO;

namespace LorreNor
{
    /// <summary>
    /// 股指期权所属股指组合请求
    /// </summary>
    public class ReqOptionLinkedSecurityDataPacket : OrgDataPacket
    {
        /// <summary>
        /// 所属股指代码
        /// </summary>
        public int Code;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ReqOptionLinkedSecurityDataPacket()
        {
            this.RequestType = FuncTypeOrg.OptionLinkedSecurity;
            this.IsPush = true;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ReqOptionLinkedSecurityDataPacket(int code)
            : this()
        {
            this.Code = code;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw); 

            // The int code is widened to a long, so it takes eight bytes. IsPush is set by the
            // constructor before any encoding.
            bw.Write((long)this.Code);
        }
    }
}

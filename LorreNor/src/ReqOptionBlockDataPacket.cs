/*
 * Option block request that appends a type count byte and the raw request-type bytes to the base
 * encoding.
 */
using System.IO;

namespace LorreNor
{
    /// <summary>
    /// 股指期权指标 的 请求包(区块服务)
    /// </summary>
    public class ReqOptionBlockDataPacket : OrgDataPacket
    {
        private byte _size;
        private byte[] _reqTypes;

        public ReqOptionBlockDataPacket()
        {
            this.RequestType = FuncTypeOrg.OptionBlock;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="size">请求类型个数</param>
        /// <param name="reqTypes">请求类型列表</param>
        public ReqOptionBlockDataPacket(byte size, byte[] reqTypes)
            : this()
        {
            _size = size;
            _reqTypes = reqTypes;
        }


        public override void Coding(BinaryWriter bw)
        {
            // The count is written as given, not taken from the array length, and the array has no
            // length prefix.
            base.Coding(bw);

            bw.Write(_size);
            bw.Write(_reqTypes);
        }
    }
}

using System.IO;

namespace ZenraBex
{
    /// <summary>
    /// 响应序列化接口
    /// </summary>
    public interface IRecordSerialize
    {
        /// <summary>
        /// 响应序列化二进制流
        /// </summary>
        /// <param name="bw">二进制传行器</param>
        void SerializeBinary(BinaryWriter bw);

        /// <summary>
        /// 响应序列化schame
        /// </summary>
        /// <param name="bw">二进制传行器</param>
        void SerializeSchema(BinaryWriter bw);
    }
}

using ZenraBex;

namespace ZenraBex
{
    /// <summary>
    /// 响应接口，代表Module执行命令后，返回的数据格式
    /// </summary>
    public interface IResponse
    {
        /// <summary>
        /// 二进制流的序列化。
        /// </summary>
        /// <returns>字节数组</returns>
        byte[] Serialize();

        /// <summary>
        /// 二进制流的反序列化
        /// </summary>
        /// <param name="data">二进制数组</param>
        void DeSerialize(byte[] data);

        /// <summary>
        /// 返回的数据头
        /// </summary>
        DataHeader DataHeader { get; set; }
        /// <summary>
        /// Raw response bytes, kept next to Serialize and DeSerialize for the caller to use.
        /// </summary>
        byte[] ResponseBytes { get; set;  }
    }
}

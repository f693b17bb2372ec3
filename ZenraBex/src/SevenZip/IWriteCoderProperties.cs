/*
 * Declares a member that writes coder properties to a given output Stream.
 */
using System.IO;

namespace ZenraBex.SevenZip
{

    /// <summary>
    /// 定义一个接口，向IO流写入属性
    /// </summary>
    public interface IWriteCoderProperties
    {
        void WriteCoderProperties(Stream outStream);
    }
}

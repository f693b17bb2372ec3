using System.IO;
using System.Text;

namespace ZenraBex
{
    /// <summary>
    /// 序列化辅助。Strings travel as an Int32 byte count followed by the bytes in <see cref="encoding"/>;
    /// byte arrays as an Int32 count followed by the bytes.
    /// </summary>
    public static class SerializeHelper
    {
        /// <summary>
        /// 传输编码
        /// </summary>
        public static Encoding encoding = Encoding.UTF8;

        /// <summary>
        /// Writes s (null as empty) as a length-prefixed string.
        /// </summary>
        public static void WriteString(BinaryWriter bw, string s)
        {
            byte[] bytes = encoding.GetBytes(s ?? string.Empty);
            bw.Write(bytes.Length);
            bw.Write(bytes);
        }

        /// <summary>
        /// Reads a string written by WriteString. The reader is never closed here; leaveOpen is
        /// kept for the callers that pass it.
        /// </summary>
        public static string ReadVariableString(BinaryReader br, bool leaveOpen = false)
        {
            int length = br.ReadInt32();
            if (length < 0 || length > br.BaseStream.Length - br.BaseStream.Position)
            {
                throw new InvalidDataException("字符串长度无效:" + length.ToString());
            }
            return encoding.GetString(br.ReadBytes(length));
        }

        /// <summary>
        /// Reads a length-prefixed byte array (a ByteArray value of an indicator reply).
        /// </summary>
        public static object ReadObject(BinaryReader br)
        {
            int length = br.ReadInt32();
            if (length < 0 || length > br.BaseStream.Length - br.BaseStream.Position)
            {
                throw new InvalidDataException("数据长度无效:" + length.ToString());
            }
            return br.ReadBytes(length);
        }
    }
}

using System.IO;

namespace ZenraBex
{
    /// <summary>
    /// 数据包头。Fixed 8-byte layout (DataConst.ResponseDataHeaderSize), the same for requests and
    /// responses: Int32 body size, then one byte each for format, status code and compression
    /// type, then one reserved byte.
    /// </summary>
    public class DataHeader
    {
        /// <summary>
        /// 包体长度(字节)
        /// </summary>
        public int size;
        public DataFormat format;
        public StatusCode statusCode;
        public CompressType compressType;

        public DataHeader()
        {
        }

        /// <summary>
        /// Creates a header and, when read is true, fills it from the reader at its current position.
        /// </summary>
        public DataHeader(BinaryReader reader, bool read)
        {
            if (read)
            {
                ReadFromResponseStream(reader);
            }
        }

        public void WriteToRequestStream(BinaryWriter bw)
        {
            bw.Write(size);
            bw.Write((byte)format);
            bw.Write((byte)statusCode);
            bw.Write((byte)compressType);
            bw.Write(DataConst.Zero);
        }

        /// <summary>
        /// Reads the fields in the order WriteToRequestStream writes them and leaves the reader at
        /// the first body byte.
        /// </summary>
        public void ReadFromResponseStream(BinaryReader br)
        {
            size = br.ReadInt32();
            format = (DataFormat)br.ReadByte();
            statusCode = (StatusCode)br.ReadByte();
            compressType = (CompressType)br.ReadByte();
            br.ReadByte();
        }
    }
}

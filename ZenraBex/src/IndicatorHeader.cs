/*
 * Holds the fixed header that comes before indicator data: a one-byte version followed by a
 * four-byte record count. Both fields are read and written in that order through BinaryReader and
 * BinaryWriter. The parameterless constructor sets version to 1 for outgoing headers.
 */
using System.IO;

namespace ZenraBex
{
    /// <summary>
    /// 指示器包头
    /// </summary>
    public class IndicatorHeader
    {
        public byte version;
        public int recCount;

        public IndicatorHeader()
        {
            version = 1;
        }

        public IndicatorHeader(BinaryReader br)
        {
            version = br.ReadByte();
            recCount = br.ReadInt32();
        }

        public void ReadStream(BinaryReader br)
        {
            version = br.ReadByte();
            recCount = br.ReadInt32();
        }

        /// <summary>
        /// Writes five bytes, version first and then recCount, in the same order the reading
        /// constructor and ReadStream expect.
        /// </summary>
        public void WriteStream(BinaryWriter bw)
        {
            bw.Write(version);
            bw.Write(recCount);
        }

    }
}

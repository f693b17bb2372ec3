/*
 * Decodes a block-overview response body: it reads a stock count, two mask bytes, a data length, a
 * plain size and a compressed size, then reads the compressed bytes and expands them with
 * DataPacket.doGeneralUncompress into a buffer of the plain size.
 */
using System;
using System.IO;

namespace LorreNor
{
    /// <summary>
    /// 板块概况响应包
    /// </summary>
    public class ResBlockOverViewDataPacket : RealTimeDataPacket
    {
        protected override bool DecodingBody(BinaryReader br)
        {
            UInt32 lCount = br.ReadUInt32();  //股票总数
            byte m_bMaskStart = br.ReadByte();
            byte m_bMaskEnd = br.ReadByte();
            UInt32 dataLen = br.ReadUInt32();
            int plainsize = br.ReadInt32();
            int compsize = br.ReadInt32();
            // Both sizes size arrays below, and a negative length there would throw, so a negative
            // value ends decoding with false.
            if (plainsize < 0 || compsize < 0)
            {
                return false;
            }

            byte[] compPtr = br.ReadBytes(compsize);
            if (compPtr.Length != compsize)
            {
                return false;
            }
            byte[] plainPtr = new byte[plainsize];

            DataPacket.doGeneralUncompress(plainPtr, ref plainsize, compPtr, compsize);

            return true;
        }
    }
}

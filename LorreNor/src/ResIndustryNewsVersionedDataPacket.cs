/*
 * Decodes industry-news records with the news URL prefix. After the shared base fields it reads a
 * length-prefixed UTF-8 media name: an Int16 byte count, then the bytes.
 */
using System.IO;
using System.Text;

namespace LorreNor
{
    public class ResIndustryNewsVersionedDataPacket : ResVersionedInfoDataPacket
    {
        public ResIndustryNewsVersionedDataPacket()
            : base()
        {
            InfoType = InfoMineOrg.IndustryNews;
            UrlHeader = NewsUrlHead;
        }

        public override OneInfoMineOrgDataRec GetOneRecord(BinaryReader br, out int code)
        {
            OneInfoMineOrgDataRec rec = base.GetOneRecord(br, out code);
            short len = br.ReadInt16();
            rec.MediaName = Encoding.UTF8.GetString(br.ReadBytes(len));

            return rec;
        }
    }
}

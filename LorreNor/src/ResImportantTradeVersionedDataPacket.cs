/*
 * Decodes important-trade records with the news URL prefix. Each record carries one extra field
 * after the base ones: a media name stored as an Int16 length plus UTF-8 bytes.
 */
using System.IO;
using System.Text;

namespace LorreNor
{
    public class ResImportantTradeVersionedDataPacket : ResVersionedInfoDataPacket
    {
        public ResImportantTradeVersionedDataPacket()
            : base()
        {
            InfoType = InfoMineOrg.ImportantTrade;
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

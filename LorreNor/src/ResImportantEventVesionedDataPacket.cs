/*
 * Decodes important-event records with the news URL prefix. Each base record gets a media name,
 * read as an Int16 length followed by that many UTF-8 bytes.
 */
using System.IO;
using System.Text;

namespace LorreNor
{
    public class ResImportantEventVesionedDataPacket : ResVersionedInfoDataPacket
    {
        public ResImportantEventVesionedDataPacket()
            : base()
        {
            InfoType = InfoMineOrg.ImportantEvent;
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

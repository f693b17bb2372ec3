/*
 * Decodes industry-report records with the report URL prefix. Past the base fields, each record
 * holds a length-prefixed UTF-8 media name, one star byte and one rating byte, which is cast to
 * EmratingValue without any range check.
 */
using System.IO;
using System.Text;

namespace LorreNor
{
    public class ResIndustryReportVersionedDataPacket : ResVersionedInfoDataPacket
    {
        public ResIndustryReportVersionedDataPacket() : base()
        {
            InfoType = InfoMineOrg.IndustryReport;
            UrlHeader = ReportUrlHead;
        }

        public override OneInfoMineOrgDataRec GetOneRecord(BinaryReader br, out int code)
        {
            OneInfoMineOrgDataRec rec = base.GetOneRecord(br, out code);

            short len = br.ReadInt16();
            rec.MediaName = Encoding.UTF8.GetString(br.ReadBytes(len));

            rec.Star = br.ReadByte();
            rec.EmratingValue = (EmratingValue)br.ReadByte();
            return rec;
        }
    }
}

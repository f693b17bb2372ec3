/*
 * Decodes company-report records under the report URL prefix. After the base fields it reads an
 * Int16-length-prefixed UTF-8 media name, then a star byte, then a rating byte cast to
 * EmratingValue, in that fixed order.
 */
using System.IO;
using System.Text;

namespace LorreNor
{
    public class ResCompanyReportVersionedDataPacket : ResVersionedInfoDataPacket
    {
        public ResCompanyReportVersionedDataPacket() : base()
        {
            InfoType = InfoMineOrg.CompanyReport;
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

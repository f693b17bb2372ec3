/*
 * Decodes company-news records under the news URL prefix. After the base fields it reads one
 * Int16-length-prefixed UTF-8 string into MediaName, so that field must follow the base layout in
 * the stream.
 */
using System.IO;
using System.Text;

namespace LorreNor
{
    public class ResCompanyNewsVersionedDataPacket : ResVersionedInfoDataPacket
    {
        public ResCompanyNewsVersionedDataPacket()
            : base()
        {
            InfoType = InfoMineOrg.CompanyNews;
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

/*
 * Reads the underlying security linked to an option, stores its name, code and unique code on the
 * option's entry in the native field store, and registers basic fields under the underlying's own
 * code. stockId is read only to advance the stream.
 */
using System;
using System.IO;

namespace LorreNor
{
    public class ResOptionLinkedSecurityDataPacket : OrgDataPacket
    {
        protected override bool DecodingBody(BinaryReader br)
        {
            long optionId = br.ReadInt64();
            long stockId = br.ReadInt64();

            byte length = br.ReadByte();
            string subName = System.Text.Encoding.GetEncoding("GBK").GetString(br.ReadBytes(length));
            length = br.ReadByte();
            string subCode = System.Text.Encoding.GetEncoding("GBK").GetString(br.ReadBytes(length));

            long uniCode = br.ReadInt64();
            short type = br.ReadInt16();

            // Convert.ToInt32 throws OverflowException for ids outside the int range, and with no
            // catch here the exception reaches the caller.
            int id = Convert.ToInt32(optionId);
            DllImportHelper.SetFieldData(id, FieldIndex.SubSecurityName, subName);
            DllImportHelper.SetFieldData(id, FieldIndex.SubSecurityCode, subCode);
            int code = Convert.ToInt32(uniCode);
            DllImportHelper.SetFieldData(id, FieldIndex.SubSecurityUniCode, code);
            DllImportHelper.SetStockBasicField(code, subCode,type,subName);
            return true;
        }
    }
}

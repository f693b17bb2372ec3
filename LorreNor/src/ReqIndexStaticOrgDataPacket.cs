/*
 * Builds an org-channel index static data request that writes one code and the push flag after the
 * base header.
 */
using System;
using System.IO;

namespace LorreNor
{
    #region ReqIndexStaticOrgDataPacket
    public class ReqIndexStaticOrgDataPacket : OrgDataPacket
    {
        public Int32 Code;
        #region ReqIndexStaticOrgDataPacket
        public ReqIndexStaticOrgDataPacket()
        {
            RequestType = FuncTypeOrg.IndexStatic;
            IsPush = true;
        }
        #endregion

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);

            var code = DllImportHelper.GetFieldDataString(this.Code, FieldIndex.SHORTCODE);
                var en_Ms = DllImportHelper.GetMarketType(this.Code);
                // SHINDEX and SZINDEX codes are converted from their short code string by
                // ConvertCodeOrg. Every other market sends the numeric Code widened to Int64. The
                // push flag follows in both cases.
                switch (en_Ms)
                {
                    case MarketType.SHINDEX:
                    case MarketType.SZINDEX:
                        var convertCodeArr = ConvertCodeOrg.ConvertCodeToLong(code);
                        bw.Write(convertCodeArr);
                        bw.Write(IsPush);
                        break;
                    default:
                        bw.Write((Int64)this.Code);
                        bw.Write(IsPush);
                        break;
                }
        }
    }
    #endregion
}

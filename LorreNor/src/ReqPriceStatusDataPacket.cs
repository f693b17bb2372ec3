/*
 * Builds a price status subscription for one security. After the base header it writes one packed
 * Int32 code and the push flag, which the constructor turns on.
 */
using System;
using System.IO;
namespace LorreNor
{
    public class ReqPriceStatusDataPacket : RealTimeDataPacket
    {
        private byte _market;
        private string _shortCode;
        private int _code;
        private int _unicode;
        public Int32 Code
        {
            set
            {
                // The numeric code is resolved to its short code, which ParseCode splits into
                // market and short code. ConvertCode then packs it with the market into the Int32
                // that Coding sends.
                _code = value;
                ReqMarketType market = ReqMarketType.MT_NA;
                string shortCode = DllImportHelper.GetFieldDataString(_code, FieldIndex.SHORTCODE);
                DataPacket.ParseCode(shortCode, out market, out _shortCode);
                _market = (byte)market;
                _unicode = ConvertCode.ConvertCodeToInt(System.Text.Encoding.ASCII.GetBytes(_shortCode), this._market);
            }
            get { return _code; }
        }

        public ReqPriceStatusDataPacket()
        {
            this.RequestType = FuncTypeRealTime.PriceStatus;
            this.IsPush = true;
        }
        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write(_unicode);
            bw.Write(IsPush);
        }
    }
}

/*
 * Builds a capital-flow subscription request whose body, after the base header, is one packed
 * Int32 code followed by the push flag.
 */
using System;
using System.IO;
namespace LorreNor
{
    public class ReqCapitalFlow : RealTimeDataPacket
    {
        private byte _market;
        private string _shortCode;
        private int _code;
        private int _unicode;
        public Int32 Code
        {
            set
            {
                // The numeric code is looked up to its short code string, which ParseCode splits
                // into market and short code. ConvertCode then packs both into the Int32 that
                // Coding sends.
                _code = value;
                ReqMarketType market = ReqMarketType.MT_NA;
                string shortCode = DllImportHelper.GetFieldDataString(_code, FieldIndex.SHORTCODE);
                DataPacket.ParseCode(shortCode, out market, out _shortCode);
                _market = (byte)market;
                _unicode = ConvertCode.ConvertCodeToInt(System.Text.Encoding.ASCII.GetBytes(_shortCode), this._market);
            }
            get { return _code; }
        }

        public ReqCapitalFlow()
        {
            this.RequestType = FuncTypeRealTime.CapitalFlow;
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

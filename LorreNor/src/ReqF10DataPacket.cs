/*
 * Builds an F10 request for one security. After the base header it writes the market byte, the
 * short code's raw ASCII bytes, the F10 field byte, and then Date and Time as Int32 values.
 */
using System;
using System.IO;
namespace LorreNor
{
    public class ReqF10DataPacket : RealTimeDataPacket
    {
        private byte _market;
        private string _shortCode;
        private int _code;
        public Int32 Code
        {
            set
            {
                // Code resolves the numeric code to its short code string and lets ParseCode split
                // it into market and short code; Code must be set before Coding runs.
                _code = value;
                ReqMarketType market = ReqMarketType.MT_NA;
                string shortCode = DllImportHelper.GetFieldDataString(_code, FieldIndex.SHORTCODE);
                DataPacket.ParseCode(shortCode, out market, out _shortCode);
                _market = (byte)market;
            }
            get { return _code; }
        }

        public byte F10Field; //	相应的F10字段
        public Int32 Date;	    //请求相关信息的日期
        public Int32 Time;

        public ReqF10DataPacket()
        {
            RequestType = FuncTypeRealTime.ReqF10;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write(_market);
            bw.Write(System.Text.Encoding.ASCII.GetBytes(_shortCode));
            bw.Write(F10Field);
            bw.Write(Date);
            bw.Write(Time);
        }
    }
}

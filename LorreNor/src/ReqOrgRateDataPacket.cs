/*
 * Builds an OrgRate info request for one instrument. Setting Code reads the instrument's SHORTCODE
 * field and caches the market byte and short code that ParseCode splits from it. Coding then
 * writes the base header, the market, the short-code bytes, Date, Time and MaxCount. Assign Code
 * before Coding: until then _shortCode is null, and ASCII.GetBytes throws on null.
 */
using System;
using System.IO;
namespace LorreNor
{
     /// <summary>
    /// 个股评级请求包
    /// </summary>
    public class ReqOrgRateDataPacket : InfoDataPacket
    {
         private byte _market;
        private string _shortCode;
        private int _code;
        #region ReqOrgRateDataPacket
        public Int32 Code
        {
            set
            {
                _code = value;
                ReqMarketType market = ReqMarketType.MT_NA;
                string shortCode = DllImportHelper.GetFieldDataString(_code, FieldIndex.SHORTCODE);
                // The market and short code are derived once, here.
                DataPacket.ParseCode(shortCode, out market, out _shortCode);
                _market = (byte)market;
            }
            get { return _code; }
        }
        public Int32 Date;
        public Int32 Time;
        public ushort MaxCount;
        #endregion
        #region ReqOrgRateDataPacket
        public ReqOrgRateDataPacket()
        {

            this.RequestType = FuncTypeInfo.OrgRate;
        }
        #endregion
        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write(_market);
            // No length prefix is written, so Date starts right after the code bytes.
            bw.Write(System.Text.Encoding.ASCII.GetBytes(_shortCode));
            bw.Write(Date);
            bw.Write(Time);
            // MaxCount is written as two bytes.
            bw.Write(MaxCount);
        }
    }
}

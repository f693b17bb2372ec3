/*
 * Builds a request for one security's trade records on a given day. Assigning Code resolves the
 * security into a market byte and a zero-terminated short code, with fixed mappings for index
 * futures and government bond futures. Coding then writes Date, the time value, RecentNum, the
 * market and the short code bytes after the base header.
 */
using System;
using System.IO;
namespace LorreNor
{
    public class ReqDealRequestDataPacket : RealTimeDataPacket
    {
        #region ReqDealRequestDataPacket
        private byte _market;
        private string _shortCode;
        private int _code;
        public Int32 Code
        {
            set
            {
                _code = value;
                var shordCode = DllImportHelper.GetFieldDataString(_code, FieldIndex.SHORTCODE);
                var code = DllImportHelper.GetFieldDataString(_code, FieldIndex.CODE);
                var enMs = DllImportHelper.GetMarketType(_code);
                // Futures use the CODE field, which has no suffix. The four continuous codes map
                // to fixed values, and any other code keeps its last two characters, so "IF1509"
                // gives "041109" plus '\0'. An empty code leaves the previous short code in place
                // but still sets the futures market.
                if (enMs==MarketType.IF)
                {
                    if (code == "IF00C1")
                        _shortCode = "040120"+'\0';
                    else if (code == "IF00C2")
                        _shortCode = "040121" + '\0';
                    else if (code == "IF00C3")
                        _shortCode = "040122" + '\0';
                    else if (code == "IF00C4")
                        _shortCode = "040123" + '\0';
                    else if (!string.IsNullOrEmpty(code))
                        _shortCode = "0411" + code.Substring(code.Length - 2, 2) + '\0';
                    _market = (byte)ReqMarketType.MT_FUTURES;
                }
                else if(enMs == MarketType.GoverFutures)
                {
                    if (code == "TF00C1")
                        _shortCode = "050120" + '\0';
                    else if (code == "TF00C2")
                        _shortCode = "050121" + '\0';
                    else if (code == "TF00C3")
                        _shortCode = "050122" + '\0';
                    else if (code == "TF00C4")
                        _shortCode = "050123" + '\0';
                    else if (!string.IsNullOrEmpty(code))
                        _shortCode = "0511" + code.Substring(code.Length - 2, 2) + '\0';
                    _market = (byte)ReqMarketType.MT_FUTURES;
                }
                else
                {
                    ReqMarketType market = ReqMarketType.MT_NA;
                    // Other markets parse the SHORTCODE field instead of CODE.
                    ParseCode(shordCode, out market, out _shortCode);
                    _market = (byte)market;
                }
            }
            get { return _code; }
        }

        #region
        public Int32 Date;//    4   请求的日期
        public Int32 RecentNum;//   4   固定为0
        private Int32 _time;
        #endregion
        #endregion ReqDealRequestDataPacket
        public ReqDealRequestDataPacket()
        {
            this.RequestType = FuncTypeRealTime.DealRequest;
        }

        #region 编码

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write(Date);//4 请求的日期	如果为0，总是取第1天的成交	
            bw.Write(_time);//4 输入参数	数据的返回，是从后向前的取，如果给的时间越大，则由后向前返回的数据越多。
            bw.Write(RecentNum);//4	固定为 0
            bw.Write(_market);//1
            // Code must be assigned before Coding so that the short code is set; its bytes are
            // written raw, with no length prefix.
            bw.Write(System.Text.Encoding.ASCII.GetBytes(_shortCode));
        }
        #endregion
    }
}

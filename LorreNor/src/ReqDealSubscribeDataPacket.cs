/*
 * Builds a subscription request for one security's live trade records. Code resolves the security
 * the same way as in the deal request, using the same futures mappings. Coding writes the market,
 * the short code bytes, PushType and Optional after the base header. PushType starts at
 * PushPauseShow, and setting IsPush to false drops it to 0.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using CyriTo;
namespace LorreNor
{
    public class ReqDealSubscribeDataPacket: RealTimeDataPacket
    {
        #region 属性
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
                // Index futures map the four continuous codes to fixed values and any other code
                // by its last two characters, so "IF1509" becomes "041109" plus '\0'. An empty
                // code keeps the previous short code.
                if (enMs == MarketType.IF)
                {
                    if (code == "IF00C1")
                        _shortCode = "040120" + '\0';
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
                    // Other markets take their market and short code from parsing the SHORTCODE
                    // field.
                    ParseCode(shordCode, out market, out _shortCode);
                    _market = (byte)market;
                }
            }
            get { return _code; }
        }
        //4 0 = 取消推送   1 = 不重置推送  2=重置推送
        public byte PushType;
        //4 附加选项	保留不用
        public Int32 Optional;

        #endregion 属性

        /// <summary>
        /// Only assigning false has an effect, which sets PushType to 0. Assigning true leaves
        /// PushType unchanged, so the constructor default holds unless PushType is set directly.
        /// </summary>
        public override bool IsPush
        {
            set
            {
                if (!value)
                {
                    PushType = 0;
                }
                
            }
        }
        
        #region 构造函数
        public ReqDealSubscribeDataPacket()
        {
            this.RequestType = FuncTypeRealTime.DealSubscribe;
            PushType = (byte)ReqPushType.PushPauseShow;
        }
        #endregion 构造函数

        #region 编码

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            //       4 代码(string)类型	
            bw.Write(_market);//1
            // Code must be assigned first, because the short code's raw ASCII bytes are written
            // with no length prefix.
            bw.Write(System.Text.Encoding.ASCII.GetBytes(_shortCode));
            //4 0 = 取消推送   1 = 不重置推送  2=重置推送	通常使用2=重置推送
            bw.Write(PushType);
            //4 附加选项	保留不用
            bw.Write(Optional);
            // The log runs after Optional has already been written, so a negative value is still
            // sent.
            if (Optional < 0)
                LogUtilities.LogMessage("!!!!!!!!=========!!!!!!!!!!包请求数据小于0");
        }
        #endregion 编码
    }
}

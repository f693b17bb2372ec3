/*
 * Builds the trend capital-flow request for one security. After the base header it writes the
 * market byte, the short code bytes, a push mode byte and the count of points already received.
 */
using System;
using System.IO;
namespace LorreNor
{
    /// <summary>
    /// 主力净流请求包
    /// </summary>
    public class ReqTrendCaptialFlowDataPacket : RealTimeDataPacket
    {
        private byte _market;
        private string _shortCode;
        private int _code;
        /// <summary>
        /// 股票Code取值
        /// </summary>
        public Int32 Code
        {
            get
            {
                return this._code;
            }
            set
            {
                this._code = value;
                ReqMarketType market = ReqMarketType.MT_NA;
                string shortCodeStr = DllImportHelper.GetFieldDataString(_code, FieldIndex.SHORTCODE);
                DataPacket.ParseCode(shortCodeStr, out market, out this._shortCode);
                this._market = (byte)market;
            }
        }
        /// <summary>
        /// 是否为推送包
        /// </summary>
        public bool IsPush
        {
            get
            {
                if (_isPush == 0)
                {
                    return false;
                }
                return true;
            }
            // Setting true stores mode 2 and setting false stores mode 0, so mode 1 is never
            // produced here; the getter reads any non-zero mode as true. This property hides the
            // base IsPush rather than overriding it.
            set
            {
                if (value)
                {
                    this._isPush = 2;
                }
                else
                {
                    this._isPush = 0;
                }
            }
        }
        //0不推送下载数据包 1 推送单个数据 2 不推送且所有的数据全发或
        private byte _isPush = 2;
        /// <summary>
        /// 已请求到的数据的点个数
        /// </summary>
        public Int32 LastRequestPoint;

        public ReqTrendCaptialFlowDataPacket()
        {
            RequestType = FuncTypeRealTime.TrendCapitalFlow;
            IsPush = true;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write(_market);
            // Code must be set before Coding, because the short code's raw ASCII bytes are written
            // with no length prefix.
            bw.Write(System.Text.Encoding.ASCII.GetBytes(_shortCode));
            bw.Write(_isPush);
            bw.Write(LastRequestPoint);
        }
    }
}

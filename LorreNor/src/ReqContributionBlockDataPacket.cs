/*
 * Builds the contribution-block request. After the base header its body is the single MarketFlag
 * byte, which the caller sets before Coding.
 */
using System.IO;

namespace LorreNor
{
    public class ReqContributionBlockDataPacket:RealTimeDataPacket
    {
        public byte MarketFlag;
        /// <summary>
        ///  行情请求构造函数
        /// </summary>
        public ReqContributionBlockDataPacket()
        {
            RequestType = FuncTypeRealTime.ContributionBlock;
        }

        /// <summary>
        ///  包体编码
        /// </summary>
        /// <returns>包体对应的byte流数据</returns>
        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write(MarketFlag);
        }

    }
}

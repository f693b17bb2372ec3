using System;
using System.IO;

namespace LorreNor
{
    /// <summary>
    /// 短线精灵请求：是否推送（字节 0/1）与条数（Count 为 0 时只要推送的新信号）；应答为 ResShortLineStragedytDataPacket
    /// </summary>
    public class ReqShortLineStrategyDataPacket : RealTimeDataPacket
    {
        public int Count;

        public ReqShortLineStrategyDataPacket()
        {
            RequestType = FuncTypeRealTime.ShortLineStrategy;
        }

        /// <summary>推送标志，按字节写（调用方写 1/0）</summary>
        public new byte IsPush
        {
            get { return (byte)(base.IsPush ? 1 : 0); }
            set { base.IsPush = value != 0; }
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write(IsPush);
            bw.Write((UInt16)Count);
        }
    }
}

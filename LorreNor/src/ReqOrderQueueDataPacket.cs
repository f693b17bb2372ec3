using System.IO;

namespace LorreNor
{
    /// <summary>
    /// 委托队列订阅：Int32 代码；应答为 ResOrderQueueDataPacket（买一、卖一的委托队列），随变化推送
    /// </summary>
    public class ReqOrderQueueDataPacket : RealTimeDataPacket
    {
        public int Code;

        public ReqOrderQueueDataPacket()
        {
            RequestType = FuncTypeRealTime.OrderQueue;
            IsPush = true;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write(Code);
        }
    }
}

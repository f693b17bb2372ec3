namespace LorreNor
{
    /// <summary>
    /// 报表应答包（ResBlockReportDataPacket 一族）的包状态 PacketStatus：全量应答为 1，订阅推送的变化部分为 0。
    /// 各报表沿用的三种写法。
    /// </summary>
    public static class ResDataPacketStatus
    {
        public const byte ReceiveData = 0;
        public const byte AnsweredResult = 1;
    }

    public static class DataPacketStatus
    {
        public const byte AddIncrement = 0;
        public const byte FullData = 1;
        public const byte ChangedPacket = AddIncrement;
        public const byte FullPacket = FullData;
    }

    public static class QTPacketStatus
    {
        public const byte MsgFinished = 1;
    }

    public enum ResponsePacketStatus : byte
    {
        Incremental = 0,
        FullCover = 1,
    }
}

namespace LorreNor
{
    /// <summary>
    /// 成交明细订阅的推送方式（ReqDealSubscribeDataPacket.PushType）：Time 为从 Optional 给出的时间（HHmmss）起推送
    /// </summary>
    public enum SubscribeType
    {
        Time = 1,
    }
}

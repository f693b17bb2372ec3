using System.Collections.Generic;

namespace LorreNor
{
    /// <summary>
    /// 行情配置信息
    /// </summary>
    public class MarketTime
    {
        /// <summary>
        /// 开始推送时间,此值为0则表示不推送
        /// </summary>
        public int PushTime;
        /// <summary>
        /// 开始清理时间,此值为0则表示不清理
        /// </summary>
        public int ClearTime;
        /// <summary>
        /// 开始集合竞价时间
        /// </summary>
        public int CallAuctionTime;
        /// <summary>
        /// 交易市场时间列表
        /// </summary>
        public List<TrendTimeUtility> TrendTimeList;
        /// <summary>
        /// 延时时间
        /// </summary>
        public int DelayTime;
        /// <summary>
        /// 最迟收盘时间
        /// </summary>
        public int LastTradeTime;
        /// <summary>
        ///k线数据周期时间 
        /// </summary>
        public int KLineTime;

    }

    /// <summary>
    /// One trading session given as an open and close pair. MarketTime.TrendTimeList holds several
    /// of these for markets with more than one session.
    /// </summary>
    public class TrendTimeUtility
    {
        /// <summary>
        /// 开始时间
        /// </summary>
        public int Open;
        /// <summary>
        /// 结束时间
        /// </summary>
        public int Close;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="open">开始时间</param>
        /// <param name="close">结束时间</param>
        public TrendTimeUtility(int open, int close)
        {
            // No check is made that open comes before close. The values are stored exactly as
            // given.
            this.Open = open;
            this.Close = close;
        }
    }
}

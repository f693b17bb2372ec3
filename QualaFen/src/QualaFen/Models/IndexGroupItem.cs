/*
 * Holds one index's latest value and year-to-date change, along with yesterday's and today's trade
 * data. It exposes the trade figures as flat read-only properties for display, and each composed
 * property reads straight through to one of the two IndexTradeData objects.
 */
using LanraVel;

using QualaFen.Utility;

namespace QualaFen.Models
{
    public class IndexGroupItem
    {
        /// <summary>
        /// 当前值
        /// </summary>
        public double TheLatestValue { get; set; }

        /// <summary>
        /// 年初至今涨跌
        /// </summary>
        public double YearForNowUpDown { get; set; }

        /// <summary>
        /// 昨日指标交易数据
        /// </summary>
        public IndexTradeData YesterdayIndexData { get; set; }

        /// <summary>
        /// 今日指标交易数据
        /// </summary>
        public IndexTradeData TodayIndexData { get; set; }


        #region 组合字段

        /// <summary>
        /// 昨收(收盘)
        /// </summary>
        public double YesterdayClose
        {
            get
            {
                // Yesterday's close is the NEW field of yesterday's data; YesterdayIndexData must
                // be set before this is read, or the read throws a NullReferenceException.
                return YesterdayIndexData.NEW;
            }
        }

        /// <summary>
        /// 今开
        /// </summary>
        public double TheOpening
        {
            get
            {
                // This property and the ones after it read TodayIndexData, which must be set
                // first. Nothing is cached, so replacing TodayIndexData changes all of them at
                // once.
                return TodayIndexData.OPEN;
            }
        }

        /// <summary>
        /// 最高
        /// </summary>
        public double TheHigh
        {
            get
            {
                return TodayIndexData.HIGH;
            }
        }

        /// <summary>
        /// 最低
        /// </summary>
        public double TheLow
        {
            get
            {
                return TodayIndexData.LOW;
            }
        }

        /// <summary>
        /// 涨跌
        /// </summary>
        public double TheUpDown
        {
            get
            {
                return TodayIndexData.UAD;
            }
        }

        /// <summary>
        /// 涨跌幅
        /// </summary>
        public double TheUpDownPercentage
        {
            get
            {
                return TodayIndexData.CHG;
            }
        }

        /// <summary>
        /// 成交量(手)
        /// </summary>
        public double TurnoverOfShare
        {
            get
            {
                return TodayIndexData.TVOL;
            }
        }

        /// <summary>
        /// 成交额(亿)
        /// </summary>
        public double TurnoverOfBillion
        {
            get
            {
                return TodayIndexData.TVAL;
            }
        }
        #endregion
    }
}

/*
 * Holds one quote record for a single date and time: prices, amount, volume, turnover and a set of
 * further float measures, each behind a plain property except two public fields. It performs no
 * calculation; every value is set by whoever fills it, and fields such as Average or Turnover are
 * stored as given, not computed from the others.
 */
using System;

namespace BrisaTia.Entity
{
    public class HistoryQuoteOneDayData
    {
        /// <summary>
        /// Amount is a double while the prices are float, giving it about 15 to 16 significant
        /// digits against roughly 7 for the price fields.
        /// </summary>
        double amount;
        /// <summary>
        /// 成交金额
        /// </summary>
        public double Amount
        {
            get { return amount; }
            set { amount = value; }
        }
        /// <summary>
        /// Float keeps roughly 7 significant digits, so a close of 12345.678 is stored as
        /// 12345.677734375; compare prices with a tolerance rather than ==.
        /// </summary>
        float close;
        /// <summary>
        /// 收盘价
        /// </summary>
        public float Close
        {
            get { return close; }
            set { close = value; }
        }
        /// <summary>
        /// Date and Time are raw Int32 values; this class does not interpret or validate their
        /// encoding.
        /// </summary>
        Int32 date;
        /// <summary>
        /// 数据日期
        /// </summary>
        public Int32 Date
        {
            get { return date; }
            set { date = value; }
        }
        float high;
        /// <summary>
        /// 最高价
        /// </summary>
        public float High
        {
            get { return high; }
            set { high = value; }
        }
        float low;
        /// <summary>
        /// 最低价
        /// </summary>
        public float Low
        {
            get { return low; }
            set { low = value; }
        }
        float open;
        /// <summary>
        /// 开盘价
        /// </summary>
        public float Open
        {
            get { return open; }
            set { open = value; }
        }
        Int32 time;
        /// <summary>
        /// 数据时间
        /// </summary>
        public Int32 Time
        {
            get { return time; }
            set { time = value; }
        }
        /// <summary>
        /// Volume is an int, capped at 2,147,483,647, while Amount is a double.
        /// </summary>
        int volume;
        /// <summary>
        /// 成交量
        /// </summary>
        public int Volume
        {
            get { return volume; }
            set { volume = value; }
        }
        float preClose;
        /// <summary>
        /// 昨收盘价
        /// </summary>
        public float PreClose
        {
            get { return preClose; }
            set { preClose = value; }
        }
        float average;
        /// <summary>
        /// 均价
        /// </summary>
        public float Average
        {
            get { return average; }
            set { average = value; }
        }
        float difference;
        /// <summary>
        /// 股价-净值差
        /// </summary>
        public float Difference
        {
            get { return difference; }
            set { difference = value; }
        }
        float turnover;
        /// <summary>
        /// 换手率
        /// </summary>
        public float Turnover
        {
            get { return turnover; }
            set { turnover = value; }
        }
        float differRange;
        /// <summary>
        /// 溢价率
        /// </summary>
        public float DifferRange
        {
            get { return differRange; }
            set { differRange = value; }
        }
        /// <summary>
        ///  预计到期收益率(Yield)
        /// </summary>
        private float daoQiShouYiLv;
        /// <summary>
        /// 标率剩余期限(Maturity)
        /// </summary>
        private float shengyuQiXian;
        private float maishiJiuQi;
        /// <summary>
        /// xiuZhengJiuQi and tuXing are public fields, not properties, so code that reflects over
        /// or binds to properties does not see these two values.
        /// </summary>
        public float xiuZhengJiuQi;
        public float tuXing;
        /// <summary>
        /// These private floats are reached only through the properties below, each a plain getter
        /// and setter.
        /// </summary>
        private float danWeiJingZhi;
        private float fuQuanDanWeiJingZhi;
        private float leiJiDanWeiJingZhi;
        private float tieShui;
        private float tieShuiLv;

        public float DanWeiJingZhi
        {
            get { return danWeiJingZhi; }
            set { danWeiJingZhi = value; }
        }

        public float FuQuanDanWeiJingZhi
        {
            get { return fuQuanDanWeiJingZhi; }
            set { fuQuanDanWeiJingZhi = value; }
        }

        public float LeiJiDanWeiJingZhi
        {
            get { return leiJiDanWeiJingZhi; }
            set { leiJiDanWeiJingZhi = value; }
        }

        public float TieShui
        {
            get { return tieShui; }
            set { tieShui = value; }
        }

        public float TieShuiLv
        {
            get { return tieShuiLv; }
            set { tieShuiLv = value; }
        }
        /// <summary>
        /// 预计到期收益率(Yield)
        /// </summary>
        public float DaoQiShouYiLv
        {
            get { return daoQiShouYiLv; }
            set { daoQiShouYiLv = value; }
        }
        /// <summary>
        /// 标率剩余期限(Maturity)
        /// </summary>
        public float ShengyuQiXian
        {
            get { return shengyuQiXian; }
            set { shengyuQiXian = value; }
        }

        public float MaishiJiuQi
        {
            get { return maishiJiuQi; }
            set { maishiJiuQi = value; }
        }
    }
}

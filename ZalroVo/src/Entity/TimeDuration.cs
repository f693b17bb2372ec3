/*
 * Holds a date range with an inclusive begin and end and tests whether a given date falls inside
 * it; the class is marked serializable and both dates can be set through the constructor or the
 * properties.
 */
using System;

namespace ZalroVo.Entity
{
    [Serializable]
    public class TimeDuration
    {
        /// <summary>
        /// 构造
        /// </summary>
        public TimeDuration()
        { }

        /// <summary>
        /// 构造
        /// </summary>
        public TimeDuration(DateTime beginTime, DateTime endTime)
        {
            this.BeginTime = beginTime;
            this.EndTime = endTime;
        }
         
        private DateTime beginTime;
        /// <summary>
        /// 起始日期
        /// </summary>
        public DateTime BeginTime
        {
            get { return beginTime; }
            set { beginTime = value; }
        }

        private DateTime endTime;
        /// <summary>
        ///  结束日期
        /// </summary>
        public DateTime EndTime
        {
            get { return endTime; }
            set { endTime = value; }
        }

        /// <summary>
        /// 判断传入日期是否落在BeginTime,EndTime之间
        /// </summary>
        public bool InTheDuration(DateTime date)
        {
            // Both bounds are inclusive, so a date equal to BeginTime or EndTime counts as inside;
            // nothing checks their order, so if BeginTime is after EndTime every date returns
            // false.
            return date >= BeginTime && date <= EndTime;
        }
    }
}

/*
 * Serializable holder for auto refresh, refresh hours and RTD interval. Fields start false and 0,
 * and the setters accept any value, including negative hours or intervals.
 */
using System;

namespace GalraNix.Entity
{
    /// <summary>
    /// 插件计算设置
    /// </summary>
    [Serializable]
    public class CalculateSetting
    {
        private bool autoRefresh;
        private int autoRefreshHours;
        private int rTDInterval;

        /// <summary>
        /// 是否自动刷新
        /// </summary>
        public bool AutoRefresh
        {
            set { autoRefresh = value; }
            get { return autoRefresh; }
        }

        /// <summary>
        /// 刷新小时数
        /// </summary>
        public int AutoRefreshHours
        {
            set { autoRefreshHours = value; }
            get { return autoRefreshHours; }
        }

        /// <summary>
        /// RTD刷新间隔
        /// </summary>
        public int RTDInterval
        {
            set { rTDInterval = value; }
            get { return rTDInterval; }
        }
    }
}

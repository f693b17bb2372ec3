/*
 * A serializable bag of settings for a financial comparison view. It holds six strings for the
 * indicator, stock, period, aspect-ratio, grid-style and query settings, and twelve independent
 * boolean change flags. Six flags belong to the demo overview items and six to the regular
 * overview items, each identified as S1, S2 or M1 to M4. Every property simply stores and returns
 * its backing field, with no validation and no link between flags.
 */
using System;

namespace LanraVel
{
    /// <summary>
    /// Serialization with this attribute covers the private fields, so renaming them can stop
    /// earlier saved data from loading.
    /// </summary>
    [Serializable()]
    public class FinancialCompareUserInfo
    {
        /// <summary>
        /// Each string starts as null until set, and the setters keep empty or null values as
        /// given.
        /// </summary>
        private string indicatorAdapter;
        private string stocksAdatper;
        private string periodAddapter;
        private string aspectRatioConfig;
        private string gridStyle;
        private string queryData;

        /// <summary>
        /// 指标设置
        /// </summary>
        public string IndicatorAdapter
        {
            get { return indicatorAdapter; }
            set { indicatorAdapter = value; }
        }

        /// <summary>
        /// 股票名称设置
        /// </summary>
        public string StocksAdatper
        {
            get { return stocksAdatper; }
            set { stocksAdatper = value; }
        }

        /// <summary>
        /// 时间设置
        /// </summary>
        public string PeriodAddapter
        {
            get { return periodAddapter; }
            set { periodAddapter = value; }
        }

        /// <summary>
        /// 设置出图比例
        /// </summary>
        public string AspectRatioConfig
        {
            get { return aspectRatioConfig; }
            set { aspectRatioConfig = value; }
        }

        /// <summary>
        /// 出图字体颜色设置
        /// </summary>
        public string GridStyle
        {
            get { return gridStyle; }
            set { gridStyle = value; }
        }

        /// <summary>
        /// 查询数据项
        /// </summary>
        public string QueryData
        {
            get { return queryData; }
            set { queryData = value; }
        }

        /// <summary>
        /// 概览演示S1有无修改标识
        /// </summary>
        private bool demoS1NeedChange;

        /// <summary>
        /// Every flag defaults to false, and nothing in this class sets or clears a flag for the
        /// caller.
        /// </summary>
        public bool DemoS1NeedChange
        {
            get { return demoS1NeedChange; }
            set { demoS1NeedChange = value; }
        }

        /// <summary>
        /// 概览演示S2有无修改标识
        /// </summary>
        private bool demoS2NeedChange;

        public bool DemoS2NeedChange
        {
            get { return demoS2NeedChange; }
            set { demoS2NeedChange = value; }
        }

        /// <summary>
        /// 概览演示M1有无修改标识
        /// </summary>
        private bool demoM1NeedChange;

        public bool DemoM1NeedChange
        {
            get { return demoM1NeedChange; }
            set { demoM1NeedChange = value; }
        }

        /// <summary>
        /// 概览演示M2有无修改标识
        /// </summary>
        private bool demoM2NeedChange;

        public bool DemoM2NeedChange
        {
            get { return demoM2NeedChange; }
            set { demoM2NeedChange = value; }
        }

        /// <summary>
        /// 概览演示M3有无修改标识
        /// </summary>
        private bool demoM3NeedChange;

        public bool DemoM3NeedChange
        {
            get { return demoM3NeedChange; }
            set { demoM3NeedChange = value; }
        }

        /// <summary>
        /// 概览演示M4有无修改标识
        /// </summary>
        private bool demoM4NeedChange;

        public bool DemoM4NeedChange
        {
            get { return demoM4NeedChange; }
            set { demoM4NeedChange = value; }
        }

        /// <summary>
        /// 概览S1有无修改标识
        /// </summary>
        private bool s1NeedChange;

        /// <summary>
        /// These regular overview flags are separate from the demo flags above; setting one of a
        /// pair leaves the other unchanged.
        /// </summary>
        public bool S1NeedChange
        {
            get { return s1NeedChange; }
            set { s1NeedChange = value; }
        }

        /// <summary>
        /// 概览S2有无修改标识
        /// </summary>
        private bool s2NeedChange;

        public bool S2NeedChange
        {
            get { return s2NeedChange; }
            set { s2NeedChange = value; }
        }

        /// <summary>
        /// 概览M1有无修改标识
        /// </summary>
        private bool m1NeedChange;

        public bool M1NeedChange
        {
            get { return m1NeedChange; }
            set { m1NeedChange = value; }
        }

        /// <summary>
        /// 概览M2有无修改标识
        /// </summary>
        private bool m2NeedChange;

        public bool M2NeedChange
        {
            get { return m2NeedChange; }
            set { m2NeedChange = value; }
        }

        /// <summary>
        /// 概览M3有无修改标识
        /// </summary>
        private bool m3NeedChange;

        public bool M3NeedChange
        {
            get { return m3NeedChange; }
            set { m3NeedChange = value; }
        }

        /// <summary>
        /// 概览M4有无修改标识
        /// </summary>
        private bool m4NeedChange;

        public bool M4NeedChange
        {
            get { return m4NeedChange; }
            set { m4NeedChange = value; }
        }
    }
}

/*
 * Groups one set of display settings: indicator, stock and period adapters, an axis ratio setting,
 * a grid layout and a DataTable of query results, plus twelve public change flags. The constructor
 * builds every sub-object except the table, so QueryData is null until a caller assigns it.
 * GridStyleNeeChange reads the layout held in GridStyle and rewrites all twelve flags so that only
 * the Demo flag and the plain flag named after that layout are false.
 */
using System;
using System.Data;

namespace WeltaTia.Entity
{
    /// <summary>
    /// Formatters that honour this attribute write out every field, including the adapters, the
    /// ratio and layout objects and the DataTable, so each of those types must itself be
    /// serializable for that to succeed.
    /// </summary>
    [Serializable]
    public class CustomerConfig
    {
        #region 属性

        /// <summary>
        /// 显示指标
        /// </summary>
        private IndicatorAdatper _indicatorAdapter;
        /// <summary>
        /// 显示指标
        /// </summary>
        public IndicatorAdatper IndicatorAdapter
        {
            get { return _indicatorAdapter; }
            set { _indicatorAdapter = value; }
        }

        /// <summary>
        /// 股票
        /// </summary>
        private StocksAdapter _stocksAdatper;
        /// <summary>
        /// 股票
        /// </summary>
        public StocksAdapter StocksAdatper
        {
            get { return _stocksAdatper; }
            set { _stocksAdatper = value; }
        }

        /// <summary>
        /// Unlike the other properties this one has a lowercase name and no summary; the
        /// constructor fills it with new PeriodAdapter(true).
        /// </summary>
        private PeriodAdapter _periodAddapter;
        public PeriodAdapter periodAddapter
        {
            get { return _periodAddapter; }
            set { _periodAddapter = value; }
        }

        /// <summary>
        /// 坐标比例设置
        /// </summary>
        private AspectRatioConfig _aspectRatioConfig;
        /// <summary>
        /// 坐标比例设置
        /// </summary>
        public AspectRatioConfig AspectRatioConfig
        {
            get { return _aspectRatioConfig; }
            set { _aspectRatioConfig = value; }
        }

        /// <summary>
        /// 布局设置 1种布局
        /// </summary>
        private GridStyle _gridStyle;
        /// <summary>
        /// 布局设置 1种布局
        /// </summary>
        public GridStyle GridStyle
        {
            get { return _gridStyle; }
            set { _gridStyle = value; }
        }

        /// <summary>
        /// 从后台取得的整个数据
        /// </summary>
        private DataTable _queryData;
        /// <summary>
        /// 从后台取得的整个数据
        /// </summary>
        public DataTable QueryData
        {
            // Not filled by the constructor, so reads return null until it is set.
            get { return _queryData; }
            set { _queryData = value; }
        }
        #endregion

        /// <summary>
        /// Flags come in pairs, a Demo one and a plain one for each layout S1, S2 and M1 to M4; all
        /// start true, and although they are public fields, within this class only
        /// GridStyleNeeChange writes them.
        /// </summary>
        public bool DemoS1NeedChange = true;
        public bool DemoS2NeedChange = true;
        public bool DemoM1NeedChange = true;
        public bool DemoM2NeedChange = true;
        public bool DemoM3NeedChange = true;
        public bool DemoM4NeedChange = true;
        public bool S1NeedChange = true;
        public bool S2NeedChange = true;
        public bool M1NeedChange = true;
        public bool M2NeedChange = true;
        public bool M3NeedChange = true;
        public bool M4NeedChange = true;

        /// <summary>
        /// The first two assignments go through the setters and the rest write the fields directly;
        /// with plain setters the result is the same. The new GridStyle starts at layout S1, yet
        /// the flags stay all true until GridStyleNeeChange runs.
        /// </summary>
        public CustomerConfig()
        {
            IndicatorAdapter = new IndicatorAdatper();
            StocksAdatper = new StocksAdapter();
            _aspectRatioConfig = new AspectRatioConfig();
            _gridStyle = new GridStyle();
            _periodAddapter = new PeriodAdapter(true);
        }

        /// <summary>
        /// Needs GridStyle to be non-null, otherwise reading CurrentGridStyle throws
        /// NullReferenceException. For example, with CurrentGridStyle M2 the method sets
        /// DemoM2NeedChange and M2NeedChange to false and the other ten flags to true; calling it
        /// twice in a row gives the same result. A value cast from an integer outside 0 to 5
        /// matches no case, so every flag keeps its old value.
        /// </summary>
        internal void GridStyleNeeChange()
        {
            switch (this.GridStyle.CurrentGridStyle)
            {
                case EnumGridStyle.S1:
                    DemoS1NeedChange = false;
                    DemoS2NeedChange = true;
                    DemoM1NeedChange = true;
                    DemoM2NeedChange = true;
                    DemoM3NeedChange = true;
                    DemoM4NeedChange = true;
                    S1NeedChange = false;
                    S2NeedChange = true;
                    M1NeedChange = true;
                    M2NeedChange = true;
                    M3NeedChange = true;
                    M4NeedChange = true;
                    break;
                case EnumGridStyle.S2:
                    DemoS1NeedChange = true;
                    DemoS2NeedChange = false;
                    DemoM1NeedChange = true;
                    DemoM2NeedChange = true;
                    DemoM3NeedChange = true;
                    DemoM4NeedChange = true;
                    S1NeedChange = true;
                    S2NeedChange = false;
                    M1NeedChange = true;
                    M2NeedChange = true;
                    M3NeedChange = true;
                    M4NeedChange = true;
                    break;
                case EnumGridStyle.M1:
                    DemoS1NeedChange = true;
                    DemoS2NeedChange = true;
                    DemoM1NeedChange = false;
                    DemoM2NeedChange = true;
                    DemoM3NeedChange = true;
                    DemoM4NeedChange = true;
                    S1NeedChange = true;
                    S2NeedChange = true;
                    M1NeedChange = false;
                    M2NeedChange = true;
                    M3NeedChange = true;
                    M4NeedChange = true;
                    break;
                case EnumGridStyle.M2:
                    DemoS1NeedChange = true;
                    DemoS2NeedChange = true;
                    DemoM1NeedChange = true;
                    DemoM2NeedChange = false;
                    DemoM3NeedChange = true;
                    DemoM4NeedChange = true;
                    S1NeedChange = true;
                    S2NeedChange = true;
                    M1NeedChange = true;
                    M2NeedChange = false;
                    M3NeedChange = true;
                    M4NeedChange = true;
                    break;
                case EnumGridStyle.M3:
                    DemoS1NeedChange = true;
                    DemoS2NeedChange = true;
                    DemoM1NeedChange = true;
                    DemoM2NeedChange = true;
                    DemoM3NeedChange = false;
                    DemoM4NeedChange = true;
                    S1NeedChange = true;
                    S2NeedChange = true;
                    M1NeedChange = true;
                    M2NeedChange = true;
                    M3NeedChange = false;
                    M4NeedChange = true;
                    break;
                // The last case follows the same pattern as the others: only the M4 pair is
                // cleared.
                case EnumGridStyle.M4:
                    DemoS1NeedChange = true;
                    DemoS2NeedChange = true;
                    DemoM1NeedChange = true;
                    DemoM2NeedChange = true;
                    DemoM3NeedChange = true;
                    DemoM4NeedChange = false;
                    S1NeedChange = true;
                    S2NeedChange = true;
                    M1NeedChange = true;
                    M2NeedChange = true;
                    M3NeedChange = true;
                    M4NeedChange = false;
                    break;
            }
        }
    }

}

using System.Collections.Generic;

namespace BrisaTia.Entity.Word
{
    /// <summary>
    /// Bundles the settings for adding one chart (id, caption, type, style, layout, legend text,
    /// data series and data-label switch) into a struct whose properties have no setters, so the
    /// values are fixed by the constructor. Copies of the struct share the same ShowData list
    /// reference.
    /// </summary>
    public struct AddChartArgs
    {
        private string _ChartId;

        /// <summary>
        /// 图形的Id
        /// </summary>
        public string ChartId
        {
            get { return _ChartId; }           
        }
        private int _ChartStyle;
        /// <summary>
        /// 图形样式
        /// </summary>
        public int ChartStyle
        {
            get { return _ChartStyle; }            
        }
        private int _ChartType;
        /// <summary>
        /// 图形类型
        /// </summary>
        public int ChartType
        {
            get {return _ChartType; }            
        }
        private int _ChartLayout;
        /// <summary>
        /// 图形分层
        /// </summary>
        public int ChartLayout
        {
            get { return _ChartLayout; }
        }
        private string _LengendData;
        /// <summary>
        /// 备注信息
        /// </summary>
        public string LengendData
        {
            get { return _LengendData; }            
        }
        /// <summary>
        /// _ChartCaption is a public field, so unlike the others the caption can be changed after
        /// construction, directly on a given copy of the struct.
        /// </summary>
        public string _ChartCaption;
        /// <summary>
        /// 图形标题
        /// </summary>
        public string ChartCaption
        {
            get { return _ChartCaption; }            
        }
        private List<DataSeriseAndType> _ShowData;
        /// <summary>
        /// 数据
        /// </summary>
        public List<DataSeriseAndType> ShowData
        {
            get { return _ShowData; }            
        }
        private bool _IsShowDataLabel;
        /// <summary>
        /// 是否显示数值
        /// </summary>
        public bool IsShowDataLabel
        {
            get { return _IsShowDataLabel; }
        }

        /// <summary>
        /// Every field is assigned, so none is left at its default; new AddChartArgs() instead
        /// leaves the strings and ShowData null, the numbers 0 and IsShowDataLabel false.
        /// </summary>
        public AddChartArgs(string chartId, string chartCaption, int chartType, string lengendData,
            List<DataSeriseAndType> showData, bool isShowDataLabel, int chartStyle, int chartLayout)
        {
            _ChartCaption = chartCaption;
            _ChartType = chartType;
            _LengendData = lengendData;
            // The list is stored by reference, so later changes the caller makes to showData show
            // through ShowData.
            _ShowData = showData;
            _IsShowDataLabel = isShowDataLabel;
            _ChartStyle = chartStyle;
            _ChartLayout = chartLayout;
            _ChartId = chartId;
        }
    }
}

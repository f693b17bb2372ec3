using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WellaNia;
using GalraNix.Entity;

namespace RenreLin.Utils
{
#if DUPLICATE_OF_010 // HistorySettingParameters and OutputFormatSetting are built from 010's Utils/HistorySettingParameters.cs
    /// <summary>
    /// 设置历史指标参数
    /// </summary>
    public class HistorySettingParameters
    {
        /// <summary>
        /// Key is the indicator name and value its code, so two indicators with the same name
        /// cannot both be held.
        /// </summary>
        Dictionary<string, string> indexes;
        /// <summary>选择的指标  Key:指标Name Value:指标Code</summary>
        public Dictionary<string, string> Indexes
        {
            get { return indexes; }
            set { indexes = value; }
        }
        FuQuanMethod fuquanMethod;
        /// <summary>复权方法</summary>
        public FuQuanMethod FuquanMethod
        {
            get { return fuquanMethod; }
            set { fuquanMethod = value; }
        }
        DataFrequency dataFrequency;
        /// <summary>数据频率</summary>
        public DataFrequency DataFrequency
        {
            get { return dataFrequency; }
            set { dataFrequency = value; }
        }
        BondBaoBiaoType bondBaoBiaoType;
        /// <summary>债券数据时的报表类型</summary>
        public BondBaoBiaoType BondBaoBiaoType
        {
            get { return bondBaoBiaoType; }
            set { bondBaoBiaoType = value; }
        }
        bool isSetFuquanBasePoint;
        /// <summary>是否设置复权基准点</summary>
        public bool IsSetFuquanBasePoint
        {
            get { return isSetFuquanBasePoint; }
            set { isSetFuquanBasePoint = value; }
        }
        /// <summary>
        /// Used only when IsSetFuquanBasePoint is true; otherwise it keeps DateTime's default
        /// value.
        /// </summary>
        DateTime fuquanBasePointDate;
        /// <summary>复权基准点日期</summary>
        public DateTime FuquanBasePointDate
        {
            get { return fuquanBasePointDate; }
            set { fuquanBasePointDate = value; }
        }
        /// <summary>
        /// Selected security codes; the key and value meaning follows how callers fill it.
        /// </summary>
        Dictionary<string, string> stockCode;
        /// <summary>证券代码</summary>
        public Dictionary<string, string> StockCode
        {
            get { return stockCode; }
            set { stockCode = value; }
        }
        /// <summary>
        /// StartTime and EndTime are not checked against each other here.
        /// </summary>
        DateTime startTime;
        /// <summary>开始日期时间</summary>
        public DateTime StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }

        DateTime endTime;
        /// <summary>结束日期时间</summary>
        public DateTime EndTime
        {
            get { return endTime; }
            set { endTime = value; }
        }

        OutputFormatSetting outputFormatSetting;
        /// <summary>输出结果格式设置</summary>
        public OutputFormatSetting OutputFormatSetting
        {
            get { return outputFormatSetting; }
            set { outputFormatSetting = value; }
        }
    }

    /// <summary>
    /// 输出结果格式设置
    /// </summary>
    public class OutputFormatSetting
    {
        StockDisplayFormat stockDisplayFormat;
        /// <summary>输出证券格式:stockCode StockName stockCode_StockName</summary>
        public StockDisplayFormat StockDisplayFormat
        {
            get { return stockDisplayFormat; }
            set { stockDisplayFormat = value; }
        }
        GroupByStockOrIndex groupByStockOrIndex;
        /// <summary>根据证券分组还是根据指标分组</summary>
        public GroupByStockOrIndex GroupByStockOrIndex
        {
            get { return groupByStockOrIndex; }
            set { groupByStockOrIndex = value; }
        }
        DateFormat timeFormat;
        /// <summary>时间格式：yyyy-MM-dd or yyyyMMdd</summary>
        public DateFormat TimeFormat
        {
            get { return timeFormat; }
            set { timeFormat = value; }
        }
        bool containIndex;
        /// <summary>输出结果是否包含指标类型</summary>
        public bool ContainIndex
        {
            get { return containIndex; }
            set { containIndex = value; }
        }
        bool orderByDateAsc;
        /// <summary>按照日期正向排序</summary>
        public bool OrderByDateAsc
        {
            get { return orderByDateAsc; }
            set { orderByDateAsc = value; }
        }
        /// <summary>
        /// When true, all indicators of one security go on a single row instead of one row each.
        /// </summary>
        bool diaplayIndexInOneRow;
        /// <summary>每个证券的所有指标在一行显示</summary>
        public bool DiaplayIndexInOneRow
        {
            get { return diaplayIndexInOneRow; }
            set { diaplayIndexInOneRow = value; }
        }
    }
#endif

    /// <summary>
    /// 债券报表类型
    /// </summary>
    public enum BondBaoBiaoType
    {
        QuanJia,
        JingJia
    }

    /// <summary>
    /// 代码类型
    /// </summary>
    public enum CodeType
    {
        Stock,
        Securtiy,
        Bond
    }

    /// <summary>
    /// 数据频率
    /// </summary>
    public enum DataFrequency
    {
        None,
        Day,
        Month,
        Week,
        Year,
        TenDays,
        HalfMonth,
        Season,
        HalfYear
    }

    /// <summary>
    /// 日期格式
    /// </summary>
    public enum DateFormat
    {
        YYYY_MM_DD,
        YYYYMMDD
    }
}

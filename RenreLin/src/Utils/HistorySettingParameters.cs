/*
 * Holds the options for a historical data request as plain mutable properties: selected indicators
 * and stock codes, adjustment method, frequency, report type, date range, an optional adjustment
 * base date, and the output layout in a nested OutputFormatSetting. Neither class validates or
 * links its values; every getter returns exactly what was last set, and unset fields keep their
 * type's default.
 */
using System;
using System.Collections.Generic;
namespace RenreLin.Utils
{
    public class HistorySettingParameters
    {
        /// <summary>
        /// 所选择的指标
        /// </summary>
        private Dictionary<string, string> indexes;
        /// <summary>
        /// 复权方法
        /// </summary>
        private FuQuanMethod fuquanMethod;
        /// <summary>
        /// 数据刷新频度
        /// </summary>
        private DataFrequency dataFrequency;
        /// <summary>
        /// 报表类型
        /// </summary>
        private BondBaoBiaoType bondBaoBiaoType;
        /// <summary>
        /// 是否设置了复权基准点 (为true返回时用复权基准点，否则时用默认的取排前面的那个点)
        /// </summary>
        private bool isSetFuquanBasePoint;
        /// <summary>
        /// 复权基准点日期 若IsSetFuquanBasePoint为空或为false时则此对象为空
        /// </summary>
        private DateTime fuquanBasePointDate;
        /// <summary>
        /// 获取所选的stockcode
        /// </summary>
        private Dictionary<string, string> stockCode;
        /// <summary>
        /// 开始时间
        /// </summary>
        private DateTime startTime;
        /// <summary>
        /// 结束时间
        /// </summary>
        private DateTime endTime;
        /// <summary>
        /// 输出格式
        /// 若当只选择一只股票就选平铺的方式时，应该将此对象设为空
        /// </summary>
        private OutputFormatSetting outputFormatSetting;


        /// <summary>
        /// The setter stores the caller's dictionary itself, so later changes to that dictionary
        /// show through this property; it is null until set.
        /// </summary>
        public Dictionary<string, string> Indexes
        {
            get { return indexes; }
            set { indexes = value; }
        }


        public FuQuanMethod FuquanMethod
        {
            get { return fuquanMethod; }
            set { fuquanMethod = value; }
        }


        public DataFrequency DataFrequency
        {
            get { return dataFrequency; }
            set { dataFrequency = value; }
        }
        public BondBaoBiaoType BondBaoBiaoType
        {
            get { return bondBaoBiaoType; }
            set { bondBaoBiaoType = value; }
        }

        /// <summary>
        /// This flag, not the date, tells whether FuquanBasePointDate holds a chosen base point.
        /// </summary>
        public bool IsSetFuquanBasePoint
        {
            get { return isSetFuquanBasePoint; }
            set { isSetFuquanBasePoint = value; }
        }

        /// <summary>
        /// DateTime cannot be null, so an unset base point reads as default(DateTime), which is
        /// DateTime.MinValue; check IsSetFuquanBasePoint before using it.
        /// </summary>
        public DateTime FuquanBasePointDate
        {
            get { return fuquanBasePointDate; }
            set { fuquanBasePointDate = value; }
        }


        /// <summary>
        /// Same as Indexes: the caller's dictionary is kept as is and the value is null until set.
        /// </summary>
        public Dictionary<string, string> StockCode
        {
            get { return stockCode; }
            set { stockCode = value; }
        }


        /// <summary>
        /// Nothing here requires StartTime to come before EndTime; both default to
        /// DateTime.MinValue.
        /// </summary>
        public DateTime StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }


        public DateTime EndTime
        {
            get { return endTime; }
            set { endTime = value; }
        }


        /// <summary>
        /// Null unless set, so readers must handle a missing output format.
        /// </summary>
        public OutputFormatSetting OutputFormatSetting
        {
            get { return outputFormatSetting; }
            set { outputFormatSetting = value; }
        }
    }

    /// <summary>
    /// Layout options for the returned data; the bool flags default to false and the other fields
    /// to their type's default value.
    /// </summary>
    public class OutputFormatSetting
    {
        /// <summary>
        /// 股票的显示格式（股票代码，股票简称，股票代码与简称）
        /// </summary>
        private StockDisplayFormat stockDisplayFormat;
        /// <summary>
        /// 分组方式（按股票分组，按指标分组）
        /// </summary>
        private GroupByStockOrIndex groupByStockOrIndex;
        /// <summary>
        /// 时间格式（年月日、年月、年）
        /// </summary>
        private DateFormat timeFormat;
        /// <summary>
        /// 是否取到指数数据
        /// </summary>
        private bool containIndex;
        /// <summary>
        /// 是否按时间升序排
        /// </summary>
        private bool orderByDateAsc;
        /// <summary>
        /// 是否将相同时期的指标显示在同一行
        /// 默认是false  如果为true的话前面的分组方式将无效 也示再传入下一步
        /// </summary>
        private bool diaplayIndexInOneRow;


        public StockDisplayFormat StockDisplayFormat
        {
            get { return stockDisplayFormat; }
            set { stockDisplayFormat = value; }
        }

        public GroupByStockOrIndex GroupByStockOrIndex
        {
            get { return groupByStockOrIndex; }
            set { groupByStockOrIndex = value; }
        }


        public DateFormat TimeFormat
        {
            get { return timeFormat; }
            set { timeFormat = value; }
        }

        public bool ContainIndex
        {
            get { return containIndex; }
            set { containIndex = value; }
        }


        public bool OrderByDateAsc
        {
            get { return orderByDateAsc; }
            set { orderByDateAsc = value; }
        }

        /// <summary>
        /// This class does not change GroupByStockOrIndex when this is set; any precedence between
        /// the two is left to the code that reads both.
        /// </summary>
        public bool DiaplayIndexInOneRow
        {
            get { return diaplayIndexInOneRow; }
            set { diaplayIndexInOneRow = value; }
        }
    }
}

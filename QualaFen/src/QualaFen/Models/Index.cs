using System;
using System.Collections.Generic;

namespace QualaFen.Models
{
    /// <summary>
    /// 指数基本信息
    /// </summary>
    public class Index
    {
        /// <summary>
        /// 指数代码
        /// </summary>
        private string _indexCode;
        /// <summary>
        /// 指数名称
        /// </summary>
        private string _indexName;
        /// <summary>
        /// 指数制作人
        /// </summary>
        private string _makerName;
        /// <summary>
        /// 指数制作时间
        /// </summary>
        private DateTime _creatDate = DateTime.Now;
        /// <summary>
        /// 指数基日
        /// </summary>
        private DateTime _BASICDATE = DateTime.Now.AddYears(-1);
        /// <summary>
        /// 指数基点
        /// </summary>
        private double _BASICPOINT = 1000;
        /// <summary>
        /// 指数备注
        /// </summary>
        private string _indexDesc;
        /// <summary>
        /// 指数发布唯一标识码
        /// </summary>
        private string _uniqueCode;
        /// <summary>
        /// 指数基本属性
        /// </summary>
        private IndexBaseInfo _indexProperty;
        /// <summary>
        /// 指数公式数据
        /// </summary>
        private List<IndexTradeData> _idxDatas;
        /// <summary>
        /// 指数各稳定片段品种数据(地方能源)
        /// </summary>
        private List<VarietyLatestInfo> _indexUpdatedVarietysInfo;
        /// <summary>
        /// 品种历史数据信息(地方能源)
        /// </summary>
        private HistoryInfo _varietyHistoryInfo;
        /// <summary>
        /// 品种进销库信息
        /// </summary>
        private List<InOutRecord> _recordInfoList;

        /// <summary>
        /// 指数代码
        /// </summary>
        public string INDEXCODE
        {
            get { return _indexCode; }
            set { _indexCode = value; }
        }
        /// <summary>
        /// 指数名称
        /// </summary>
        public string INDEXNAME
        {
            get { return _indexName; }
            set { _indexName = value; }
        }
        /// <summary>
        /// 指数制作人
        /// </summary>
        public string MAKERNAME
        {
            get { return _makerName; }
            set { _makerName = value; }
        }
        /// <summary>
        /// 指数制作时间
        /// </summary>
        public DateTime CreatDate
        {
            get
            {
                // Defaults to the local time at construction. It is not refreshed later, so an
                // object held for a while keeps its original creation time.
                return _creatDate;
            }
            set
            {
                _creatDate = value;
            }
        }
        /// <summary>
        /// 指数基日
        /// </summary>
        public DateTime BASICDATE
        {
            get
            {
                // Unless assigned, this is one year before the moment the object was built, taken
                // from local time, e.g. an index created on a 15 March has a base date of 15 March
                // of the year before.
                return _BASICDATE;
            }
            set
            {
                _BASICDATE = value;
            }
        }
        /// <summary>
        /// 指数基点
        /// </summary>
        public double BASICPOINT
        {
            get
            {
                // Defaults to 1000 when never assigned. No range is enforced, so zero or a
                // negative value is stored as given.
                return _BASICPOINT;
            }
            set
            {
                _BASICPOINT = value;
            }
        }
        /// <summary>
        /// 指数备注信息
        /// </summary>
        public string IndexDesc
        {
            get { return _indexDesc; }
            set { _indexDesc = value; }
        }
        /// <summary>
        /// 指数发布唯一标识码
        /// </summary>
        public string UniqueCode
        {
            // Stays null when the two-argument constructor is used and nothing sets it afterwards.
            get { return _uniqueCode; }
            set { _uniqueCode = value; }
        }
        /// <summary>
        /// 指数基本属性
        /// </summary>
        public IndexBaseInfo IndexProperty
        {
            get { return _indexProperty; }
            set { _indexProperty = value; }
        }
        /// <summary>
        /// 指数公式数据
        /// </summary>
        public List<IndexTradeData> IndexDatas
        {
            // The list itself is handed out, not a copy, so changes made by a caller through this
            // reference act directly on the index's formula data.
            get { return _idxDatas; }
            set { _idxDatas = value; }
        }
        /// <summary>
        /// 指数各稳定片段品种数据(地方能源)
        /// </summary>
        public List<VarietyLatestInfo> IndexUpdatedVarietysInfo
        {
            get { return _indexUpdatedVarietysInfo; }
            set { _indexUpdatedVarietysInfo = value; }
        }
        /// <summary>
        /// 品种历史数据信息(地方能源)
        /// </summary>
        public HistoryInfo VarietyHistoryInfo
        {
            get { return _varietyHistoryInfo; }
            set { _varietyHistoryInfo = value; }
        }
        /// <summary>
        /// 品种进销库信息
        /// </summary>
        public List<InOutRecord> RecordInfoList
        {
            get { return _recordInfoList; }
            set { _recordInfoList = value; }
        }

        /// <summary>
        /// 指数构造函数
        /// </summary>
        /// <param name="indexCode">指数代码</param>
        /// <param name="indexName">指数名称</param>
        public Index(string indexCode, string indexName)
        {
            // Only code and name are set here. Every list, the property object and the history
            // object stay null until a caller assigns them, so readers must check for null before
            // enumerating.
            this.INDEXCODE = indexCode;
            this.INDEXNAME = indexName;
        }

        /// <summary>
        /// 指数构造函数(重载)
        /// </summary>
        /// <param name="indexCode">指数代码</param>
        /// <param name="indexName">指数名称</param>
        /// <param name="uniqueCode">指数编码</param>
        public Index(string indexCode, string indexName,string uniqueCode)
            : this(indexCode, indexName)
        {
            // Set after the chained constructor has run, so code and name are assigned first; the
            // defaults for creation date, base date and base point stay as the field initialisers
            // left them.
            this.UniqueCode = uniqueCode;
        }
    }
}

using System;
using System.Collections.Generic;

namespace LanraVel
{
    /// <summary>
    /// 数据请求描述: one table query sent through DataQuery (source, columns, filters, order, page).
    /// DataQuery stamps ServiceType and IsPaging before sending. Serializable, because callers
    /// deep-copy it with BinaryFormatter.
    /// </summary>
    [Serializable]
    public class DataTransmission
    {
        private string _dataSource;
        /// <summary>
        /// 数据源名称 (required by DataQuery)
        /// </summary>
        public string DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; }
        }

        private string _dataTableName;
        /// <summary>
        /// 返回表名 (must differ between the requests of one call)
        /// </summary>
        public string DataTableName
        {
            get { return _dataTableName; }
            set { _dataTableName = value; }
        }

        private string[] _fields;
        /// <summary>
        /// 返回列; null asks for every column.
        /// </summary>
        public string[] Fields
        {
            get { return _fields; }
            set { _fields = value; }
        }

        private List<Expression> _filters = new List<Expression>();
        /// <summary>
        /// 过滤条件 (joined by AND)
        /// </summary>
        public List<Expression> Filters
        {
            get { return _filters; }
            set { _filters = value; }
        }

        private List<Order> _orders = new List<Order>();
        /// <summary>
        /// 排序
        /// </summary>
        public List<Order> Orders
        {
            get { return _orders; }
            set { _orders = value; }
        }

        private List<Expression> _selector;
        /// <summary>
        /// 统计选择条件 (statistics requests)
        /// </summary>
        public List<Expression> Selector
        {
            get { return _selector; }
            set { _selector = value; }
        }

        private int _firstResult;
        /// <summary>
        /// 首行位置(从0开始)
        /// </summary>
        public int FirstResult
        {
            get { return _firstResult; }
            set { _firstResult = value; }
        }

        private int _maxResult;
        /// <summary>
        /// 最多返回行数; 0 means no limit.
        /// </summary>
        public int MaxResult
        {
            get { return _maxResult; }
            set { _maxResult = value; }
        }

        private string _statisticsEngName;
        /// <summary>
        /// 统计量英文名
        /// </summary>
        public string StatisticsEngName
        {
            get { return _statisticsEngName; }
            set { _statisticsEngName = value; }
        }

        private object _arguments;
        /// <summary>
        /// 计算参数 (a List&lt;ObjectParamter&gt; for index calculations); the reader clears it.
        /// </summary>
        public object Arguments
        {
            get { return _arguments; }
            set { _arguments = value; }
        }

        private string _serviceType;
        /// <summary>
        /// 请求类别 ("DATASOURCE", "STATIS" ...), set by DataQuery.
        /// </summary>
        public string ServiceType
        {
            get { return _serviceType; }
            set { _serviceType = value; }
        }

        private bool _isPaging;
        /// <summary>
        /// 是否分页请求, set by DataQuery.
        /// </summary>
        public bool IsPaging
        {
            get { return _isPaging; }
            set { _isPaging = value; }
        }
    }
}

/*
 * Holds how a parameter gets its values: a DataSourceType kind, a query clause text, and a
 * begin/end pair kept as strings. All members are plain get/set, with no checks or conversion.
 */
using System.Xml.Serialization;


namespace LordeRex.Entity
{
    public class ParameterDataType
    {

        /// <summary>
        /// 设置数据来源类型
        /// </summary>
        public enum DataSourceType
        {
            None,
            Null,
            Year,
            Numeric,
            QueryClause,
            Source
        }
        /// <summary>
        /// 数据来源类型
        /// </summary>
        private DataSourceType dataType;

        /// <summary>
        /// An unset instance reports None, the enum's zero value, until DataType is assigned.
        /// </summary>
        public DataSourceType DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }

        private string queryClause;

        /// <summary>
        /// 查询条件
        /// </summary>
        public string QueryClause
        {
            get { return queryClause; }
            set { queryClause = value; }
        }

        /// <summary>
        /// Begin and end values are stored as raw strings; nothing here parses them or checks their
        /// order.
        /// </summary>
        private string beginValue;
        /// <summary>
        /// 起始值
        /// </summary>
        public string BeginValue
        {
            get { return beginValue; }
            set { beginValue = value; }
        }

        private string endValue;
        /// <summary>
        /// 终止值
        /// </summary>
        public string EndValue
        {
            get { return endValue; }
            set { endValue = value; }
        }

    }

}

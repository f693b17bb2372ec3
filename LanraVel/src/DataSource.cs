/*
 * A plain holder for one data source's code, name, type and SQL parameter, each kept as a string
 * behind a get/set property that stores and returns the value unchanged.
 */
namespace LanraVel
{
    /// <summary>
    /// 数据源信息类
    /// </summary>
    public class DataSource
    {
        /// <summary>
        /// All four backing fields start as null; no setter checks its input, so empty or null
        /// strings stay exactly as the caller assigned them.
        /// </summary>
        private string _dataSourceCode;
        private string _dataSourceEngName;
        private string _dataSourceType;
        private string _sqlParameter;

        /// <summary>
        /// 数据源代码
        /// </summary>
        public string dataSourceCode
        {
            get { return _dataSourceCode; }
            set { _dataSourceCode = value; }
        }

        /// <summary>
        /// 数据源名称
        /// </summary>
        public string dataSourceEngName
        {
            get { return _dataSourceEngName; }
            set { _dataSourceEngName = value; }
        }

        /// <summary>
        /// SQL参数
        /// </summary>
        public string sqlParameter
        {
            get { return _sqlParameter; }
            set { _sqlParameter = value; }
        }

        /// <summary>
        /// 数据源类型
        /// </summary>
        public string dataSourceType
        {
            get { return _dataSourceType; }
            set { _dataSourceType = value; }
        }
    }
}

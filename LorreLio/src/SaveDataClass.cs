/*
 * Defines three record types that save query history: web queries, news/information queries and
 * announcement queries. Each one holds a search expression and a columnType string. Each also
 * holds string arrays of filters: security codes in all three, types in the news and announcement
 * records, and industries only in the news record. Every member is a plain get/set property with
 * no checks. The arrays and terms stay null until they are assigned.
 */
namespace LorreLio
{
    /// <summary>
    /// 保存网页查询历史记录
    /// </summary>
    public class SaveWebQueryClass
    {
        /// <summary>
        /// 证券代码列表
        /// </summary>
        private string[] _securitycodes;
        /// <summary>
        /// The setter stores the given array reference as is, so changes made to that array later
        /// show through this property.
        /// </summary>
        public string[] securitycodes
        {
            get { return _securitycodes; }
            set { _securitycodes = value; }
        }
        /// <summary>
        /// 检索式
        /// </summary>
        private string _terms;
        public string terms
        {
            get { return _terms; }
            set { _terms = value; }
        }

        /// <summary>
        /// Unlike terms and the arrays, columnType starts as "", so reading it before assignment
        /// never returns null.
        /// </summary>
        private string _columnType = string.Empty;
        public string columnType
        {
            get { return _columnType; }
            set { _columnType = value; }
        }
    }

    /// <summary>
    /// 保存信息库查询历史记录
    /// </summary>
    public class SaveNewsQueryClass
    {
        /// <summary>
        /// 类型列表
        /// </summary>
        private string[] _types;
        /// <summary>
        /// Null until assigned; an empty array and null are kept as different values.
        /// </summary>
        public string[] types
        {
            get { return _types; }
            set { _types = value; }
        }

        /// <summary>
        /// 证券代码列表
        /// </summary>
        private string[] _securitycodes;
        public string[] securitycodes
        {
            get { return _securitycodes; }
            set { _securitycodes = value; }
        }

        /// <summary>
        /// 行业列表
        /// </summary>
        private string[] _industrys;
        /// <summary>
        /// Only the news query record carries an industry filter.
        /// </summary>
        public string[] industrys
        {
            get { return _industrys; }
            set { _industrys = value; }
        }
        /// <summary>
        /// 检索式
        /// </summary>
        private string _terms;
        public string terms
        {
            get { return _terms; }
            set { _terms = value; }
        }

        /// <summary>
        /// Defaults to "" like the other two records, so all three read the same when no column
        /// type was saved.
        /// </summary>
        private string _columnType = string.Empty;
        public string columnType
        {
            get { return _columnType; }
            set { _columnType = value; }
        }
    }


    /// <summary>
    /// 保存公告库查询历史记录
    /// </summary>
    public class SaveAnnouncementQueryClass
    {
        /// <summary>
        /// 类型列表
        /// </summary>
        private string[] _types;
        public string[] types
        {
            get { return _types; }
            set { _types = value; }
        }

        /// <summary>
        /// 证券代码列表
        /// </summary>
        private string[] _securitycodes;
        public string[] securitycodes
        {
            get { return _securitycodes; }
            set { _securitycodes = value; }
        }

        /// <summary>
        /// 检索式
        /// </summary>
        private string _terms;
        public string terms
        {
            get { return _terms; }
            set { _terms = value; }
        }

        public string columnType
        {
            get { return _columnType; }
            set { _columnType = value; }
        }

        /// <summary>
        /// This field is declared after the property that uses it, but C# runs field initializers
        /// on construction whatever their order, so columnType still starts as "".
        /// </summary>
        private string _columnType = string.Empty;
    }
}

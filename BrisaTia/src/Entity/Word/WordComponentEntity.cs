/*
 * Carries one report component's indicator, data-source, parameter, configuration and category
 * settings as plain properties with backing fields and no logic. WordComponentDao.Load reads the
 * same columns but keeps them as strings in row lists instead of filling this type.
 */
namespace BrisaTia.Entity.Word
{
    /// <summary>
    /// 报告组件信息
    /// </summary>
    public class WordComponentEntity
    {
        /// <summary>
        /// Text key; Load reads the same column as the string form of ID.
        /// </summary>
        private string iD;
        /// <summary>
        /// 主键
        /// </summary>
        public string ID
        {
            get { return iD; }
            set { iD = value; }
        }

        private string indicatorCode;
        /// <summary>
        /// 指标编码
        /// </summary>
        public string IndicatorCode
        {
            get { return indicatorCode; }
            set { indicatorCode = value; }
        }

        private string indicatorName;
        /// <summary>
        /// 指标名称
        /// </summary>
        public string IndicatorName
        {
            get { return indicatorName; }
            set { indicatorName = value; }
        }

        private string refIndicatorCode;
        /// <summary>
        /// 引用指标编码
        /// </summary>
        public string RefIndicatorCode
        {
            get { return refIndicatorCode; }
            set { refIndicatorCode = value; }
        }

        private string fieldName;
        /// <summary>
        /// 字段名称
        /// </summary>
        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value; }
        }

        private string dataSourceEngName;
        /// <summary>
        /// 数据源英文名称
        /// </summary>
        public string DataSourceEngName
        {
            get { return dataSourceEngName; }
            set { dataSourceEngName = value; }
        }

        /// <summary>
        /// Parameters stay a single raw string; this type does not split or parse them.
        /// </summary>
        private string parameters;
        /// <summary>
        /// 参数
        /// </summary>
        public string Parameters
        {
            get { return parameters; }
            set { parameters = value; }
        }

        /// <summary>
        /// IndexType, OrderNum and IsusAble are int, and UpdatePerson and UintType are double,
        /// while Load keeps each of these columns as a string, so moving between the two needs
        /// parsing.
        /// </summary>
        private int indexType;
        /// <summary>
        /// 指标类型
        /// </summary>
        public int IndexType
        {
            get { return indexType; }
            set { indexType = value; }
        }

        private string indexDescription;
        /// <summary>
        /// 指标描述
        /// </summary>
        public string IndexDescription
        {
            get { return indexDescription; }
            set { indexDescription = value; }
        }

        /// <summary>
        /// Held as raw text; nothing in this type reads or parses the XML.
        /// </summary>
        private string configXml;
        /// <summary>
        /// 配置XML
        /// </summary>
        public string ConfigXml
        {
            get { return configXml; }
            set { configXml = value; }
        }

        /// <summary>
        /// DefaultValue is a string, so a reader needing a typed default has to convert it.
        /// </summary>
        private string defaultValue;
        /// <summary>
        /// 默认值
        /// </summary>
        public string DefaultValue
        {
            get { return defaultValue; }
            set { defaultValue = value; }
        }

        private int orderNum;
        /// <summary>
        /// 排序号
        /// </summary>
        public int OrderNum
        {
            get { return orderNum; }
            set { orderNum = value; }
        }

        private double updatePerson;
        /// <summary>
        /// 更新人
        /// </summary>
        public double UpdatePerson
        {
            get { return updatePerson; }
            set { updatePerson = value; }
        }

        /// <summary>
        /// CategoryCode and CategoryName come from the category table that Load joins on UintType;
        /// a component without a matching category gets empty strings there.
        /// </summary>
        private string categoryCode;
        /// <summary>
        /// 类别代码
        /// </summary>
        public string CategoryCode
        {
            get { return categoryCode; }
            set { categoryCode = value; }
        }

        private string categoryName;
        /// <summary>
        /// 类别名称
        /// </summary>
        public string CategoryName
        {
            get { return categoryName; }
            set { categoryName = value; }
        }

        /// <summary>
        /// UintType is the join key that Load matches against the category table's UnitTypeCode.
        /// </summary>
        private double uintType;
        /// <summary>
        /// 单位类别
        /// </summary>
        public double UintType
        {
            get { return uintType; }
            set { uintType = value; }
        }

        /// <summary>
        /// IsusAble is 0 until set; this type does not say which values mean usable.
        /// </summary>
        private int isusAble;
        /// <summary>
        /// 是否可用
        /// </summary>
        public int IsusAble
        {
            get { return isusAble; }
            set { isusAble = value; }
        }
    }
}

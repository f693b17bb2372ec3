/*
 * Describes one indicator function: codes, English, Chinese and pinyin names, description, source
 * table and column, default parameters, ordering, display and value formats, decimals and category
 * links. Properties store and return values without validation, and string fields start null.
 */
namespace GalraNix.Entity
{
    /// <summary>
    /// 实体  指标函数链表
    /// </summary>
    public class IndicatorFunc
    {
        private long iD;             //链接ID
        private string funcCode;         //函数代码
        private string funcEngName;      //函数英文名称
        private string categoryCode;     //专题分类代码
        private string funcChiName;      //函数中文名称
        private string funcDESC;         //函数描述
        private string funcSourceName;   //数据表
        private string funcFileCol;      //字段
        private string funcParameter;    //默认参数
        private string funcIndicatorCode; //指标代码
        private int orderNum;          //索引
        /// <summary>
        /// ShowFormat and FuncValueType hold their codes as strings while FuncType is an int, so a
        /// check on the first two must compare text such as "1", and on FuncType the number 1.
        /// </summary>
        private string showFormat;       //显示格式 0-小时:分钟:秒 1-日期;2-字符
        private int funcType;          //函数类型 1-扩展函数；2-实时函数；3-历史函数 其中0-级数显示函数
        private string funcValueType;    //值类型,用来格式化显示 1-double 2-int 3-datetime 4-string 5-code
        /// <summary>
        /// No range check: a negative decimal count passes through unchanged.
        /// </summary>
        private int funcValueDecimal;  //小数位
        private string funcPYName;       //名称拼音
        private string funcItemCode;     //专题类型代码
        private string staticsFieldName; //历史统计数据结果字段名称，默认为空，用固定的查询方式S_FUNC_INFO_GENERAL
        /// <summary>
        /// The custom order is text while OrderNum is an int, so sorting by OrderNum_Cust is
        /// lexicographic and "10" comes before "2".
        /// </summary>
        private string orderNum_Cust;	 //用户自定义指标

        /// <summary>
        /// PCategoryCode and CategoryCode are independent fields; nothing keeps them consistent.
        /// </summary>
        private string pCategoryCode;    //所属专题

        public long ID
        {
            get { return iD; }
            set { iD = value; }
        }

        public string FuncCode
        {
            get { return funcCode; }
            set { funcCode = value; }
        }
        public string FuncEngName
        {
            get { return funcEngName; }
            set { funcEngName = value; }
        }
        public string CategoryCode
        {
            get { return categoryCode; }
            set { categoryCode = value; }
        }
        public string FuncChiName
        {
            get { return funcChiName; }
            set { funcChiName = value; }
        }
        public string FuncDESC
        {
            get { return funcDESC; }
            set { funcDESC = value; }
        }
        public string FuncSourceName
        {
            get { return funcSourceName; }
            set { funcSourceName = value; }
        }
        public string FuncFileCol
        {
            get { return funcFileCol; }
            set { funcFileCol = value; }
        }
        public string FuncParameter
        {
            get { return funcParameter; }
            set { funcParameter = value; }
        }
        public string FuncIndicatorCode
        {
            get { return funcIndicatorCode; }
            set { funcIndicatorCode = value; }
        }
        public int OrderNum
        {
            get { return orderNum; }
            set { orderNum = value; }
        }
        public string ShowFormat
        {
            get { return showFormat; }
            set { showFormat = value; }
        }
        public int FuncType
        {
            get { return funcType; }
            set { funcType = value; }
        }
        public string FuncValueType
        {
            get { return funcValueType; }
            set { funcValueType = value; }
        }
        public int FuncValueDecimal
        {
            get { return funcValueDecimal; }
            set { funcValueDecimal = value; }
        }
        public string FuncPYName
        {
            get { return funcPYName; }
            set { funcPYName = value; }
        }
        public string FuncItemCode
        {
            get { return funcItemCode; }
            set { funcItemCode = value; }
        }
        public string StaticsFieldName
        {
            get { return staticsFieldName; }
            set { staticsFieldName = value; }
        }

        public string OrderNum_Cust
        {
            get { return orderNum_Cust; }
            set { orderNum_Cust = value; }
        }

        public string PCategoryCode
        {
            get { return pCategoryCode; }
            set { pCategoryCode = value; }
        }
    }
}

namespace GalraNix.Entity
{
    /// <summary>
    /// 财务报表指标实体类
    /// </summary>
    public class QuoteInd
    {
        private int id;
        /// <summary>
        /// 功能函数名称
        /// </summary>
        private string funcName;
        /// <summary>
        /// 当前周期名称 周函数名称
        /// </summary>
        private string funcName_Week;
        /// <summary>
        /// 当前周期名称月函数名称
        /// </summary>
        private string funcName_Month;
        /// <summary>
        /// 当前周期名称年函数名称
        /// </summary>
        private string funcName_Year;
        /// <summary>
        /// 指标英文名称（后缀）
        /// </summary>
        private string engName;
        /// <summary>
        /// 指标中文名称
        /// </summary>
        private string chiName;
        /// <summary>
        /// 指标编号（主键）
        /// </summary>
        private string indCode;
        /// <summary>
        /// 使用范围
        /// </summary>
        private string useRange;
        /// <summary>
        /// 序号
        /// </summary>
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        /// <summary>
        /// 财务指标函数名称
        /// </summary>
        public string FuncName
        {
            get { return funcName; }
            set { funcName = value; }
        }
        /// <summary>
        /// 当前周期名称 周函数名称
        /// </summary>
        public string FuncName_Week
        {
            get { return funcName_Week; }
            set { funcName_Week = value; }
        }
        /// <summary>
        /// 当前周期名称月函数名称
        /// </summary>
        public string FuncName_Month
        {
            get { return funcName_Month; }
            set { funcName_Month = value; }
        }
        /// <summary>
        /// 当前周期名称年函数名称
        /// </summary>
        public string FuncName_Year
        {
            get { return funcName_Year; }
            set { funcName_Year = value; }
        }
        /// <summary>
        /// 指标英文名称（后缀）
        /// </summary>
        public string EngName
        {
            get { return engName; }
            set { engName = value; }
        }
        /// <summary>
        /// 指标中文名称
        /// </summary>
        public string ChiName
        {
            get { return chiName; }
            set { chiName = value; }
        }
        /// <summary>
        /// 指标编号（主键）
        /// </summary>
        public string IndCode
        {
            get { return indCode; }
            set { indCode = value; }
        }
        /// <summary>
        /// 使用范围
        /// </summary>
        public string UseRange
        {
            get { return useRange; }
            set { useRange = value; }
        }
    }
}

using System.Collections.Generic;

namespace QuateMex.Domain
{
    /// <summary>
    /// One entry of CsmIndexObj.ListRefIndex, describing an indicator that another indicator refers
    /// to.
    /// </summary>
    public class RefIndexObj
    {
        /// <summary>
        /// 用户编号
        /// </summary>
        private string _UserCode;
        /// <summary>
        /// 用户编号
        /// </summary>
        public string UserCode
        {
            get { return _UserCode; }
            set { _UserCode = value; }
        }
        /// <summary>
        /// 引用指标编码
        /// </summary>
        private string _IndicatorCode;
        /// <summary>
        /// 引用指标编码
        /// </summary>
        public string IndicatorCode
        {
            get { return _IndicatorCode; }
            set { _IndicatorCode = value; }
        }
        /// <summary>
        /// 引用指标名称
        /// </summary>
        private string _IndicatorName;
        /// <summary>
        /// 引用指标名称
        /// </summary>
        public string IndicatorName
        {
            get { return _IndicatorName; }
            set { _IndicatorName = value; }
        }
        /// <summary>
        /// 引用指标数据源编码
        /// </summary>
        private string _IndicatorCodeSource;
        /// <summary>
        /// 引用指标数据源编码
        /// </summary>
        public string IndicatorCodeSource
        {
            get { return _IndicatorCodeSource; }
            set { _IndicatorCodeSource = value; }
        }
        /// <summary>
        /// 数据源编码
        /// </summary>
        private int _SourceCode;
        /// <summary>
        /// 数据源编码
        /// </summary>
        public int SourceCode
        {
            // An unset source code reads as 0.
            get { return _SourceCode; }
            set { _SourceCode = value; }
        }
        /// <summary>
        /// 数据源英文名称
        /// </summary>
        private string _DataSourceEngName;
        /// <summary>
        /// 数据源英文名称
        /// </summary>
        public string DataSourceEngName
        {
            get { return _DataSourceEngName; }
            set { _DataSourceEngName = value; }
        }
        /// <summary>
        /// 字段名
        /// </summary>
        private string _FieldName;
        /// <summary>
        /// 字段名
        /// </summary>
        public string FieldName
        {
            get { return _FieldName; }
            set { _FieldName = value; }
        }
        /// <summary>
        /// 录入时间
        /// </summary>
        private string _EntryTime;
        /// <summary>
        /// 录入时间
        /// </summary>
        public string EntryTime
        {
            // Times are kept as strings; no format is parsed or checked here.
            get { return _EntryTime; }
            set { _EntryTime = value; }
        }
        /// <summary>
        /// 更新时间
        /// </summary>
        private string _UpdateTime;
        /// <summary>
        /// 更新时间
        /// </summary>
        public string UpdateTime
        {
            get { return _UpdateTime; }
            set { _UpdateTime = value; }
        }
        /// <summary>
        /// 更新人员代码
        /// </summary>
        private string _UpdateID;
        /// <summary>
        /// 更新人员代码
        /// </summary>
        public string UpdateID
        {
            // This is a string, while CsmIndexObj keeps UpdateID and UpdatePerson as long, so
            // copying between the two needs a conversion.
            get { return _UpdateID; }
            set { _UpdateID = value; }
        }
        /// <summary>
        /// 更新人员姓名
        /// </summary>
        private string _UpdatePerson;
        /// <summary>
        /// 更新人员姓名
        /// </summary>
        public string UpdatePerson
        {
            get { return _UpdatePerson; }
            set { _UpdatePerson = value; }
        }
        /// <summary>
        /// Starts as null, unlike CsmIndexObj.ListRefIndex, which starts as an empty list.
        /// </summary>
        private List<CsmParameterObj> _IndicatorPara;
        /// <summary>
        /// 参数
        /// </summary>
        public List<CsmParameterObj> IndicatorPara
        {
            get { return _IndicatorPara; }
            set { _IndicatorPara = value; }
        }
    }
}

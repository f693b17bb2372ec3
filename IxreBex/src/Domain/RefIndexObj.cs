/*
 * Data holder for one source indicator, as listed in CsmIndexObj.ListRefIndex. It carries the
 * owner code, its codes and name, the source kind, data source and field names, audit fields and a
 * parameter list. Each property is a direct get/set over a private field with no checks.
 */
using System.Collections.Generic;

namespace IxreBex.Domain
{
    public class RefIndexObj
    {
        #region Model
        private string _userCode;
        private string _indicatorCode;
        private string _IndicatorName;
        private string _IndicatorCodeSource;
        /// <summary>
        /// Unset reads 0, which is none of the source kinds listed in the property's summary.
        /// </summary>
        private int _SourceCode;
        /// <summary>
        /// Free text, as is FieldName; neither is checked against anything here.
        /// </summary>
        private string _DataSourceEngName;
        private string _FieldName;
        private string _EntryTime;
        private string _UpdateTime;
        /// <summary>
        /// The update ID and person are strings here, unlike the long fields of the same names on
        /// CsmIndexObj, so copying between the two types needs conversion.
        /// </summary>
        private string _UpdateID;
        private string _UpdatePerson;
        /// <summary>
        /// Null until assigned, because the getter creates no list.
        /// </summary>
        private List<MyCsmParameterObj> _IndicatorPara;

        /// <summary>
        /// 用户代码
        /// </summary>
        public string UserCode
        {
            set { _userCode = value; }
            get { return _userCode; }
        }
        /// <summary>
        /// ID指标代码
        /// </summary>
        public string IndicatorCode
        {
            set { _indicatorCode = value; }
            get { return _indicatorCode; }
        }
        /// <summary>
        /// 指标名称
        /// </summary>
        public string IndicatorName
        {
            set { _IndicatorName = value; }
            get { return _IndicatorName; }
        }
        /// <summary>
        /// 原指标代码
        /// </summary>
        public string IndicatorCodeSource
        {
            set { _IndicatorCodeSource = value; }
            get { return _IndicatorCodeSource; }
        }
        /// <summary>
        /// 源指标类型 1ID 2MAM自定义、3指标库
        /// </summary>
        public int SourceCode
        {
            set { _SourceCode = value; }
            get { return _SourceCode; }
        }
        /// <summary>
        /// 数据源英文名
        /// </summary>
        public string DataSourceEngName
        {
            set { _DataSourceEngName = value; }
            get { return _DataSourceEngName; }
        }
        /// <summary>
        /// 字段名
        /// </summary>
        public string FieldName
        {
            set { _FieldName = value; }
            get { return _FieldName; }
        }
        /// <summary>
        /// 录入时间
        /// </summary>
        public string EntryTime
        {
            set { _EntryTime = value; }
            get { return _EntryTime; }
        }
        /// <summary>
        /// 更新时间
        /// </summary>
        public string UpdateTime
        {
            set { _UpdateTime = value; }
            get { return _UpdateTime; }
        }
        /// <summary>
        /// 更新者 id
        /// </summary>
        public string UpdateID
        {
            set { _UpdateID = value; }
            get { return _UpdateID; }
        }
        /// <summary>
        /// 更新者姓名
        /// </summary>
        public string UpdatePerson
        {
            set { _UpdatePerson = value; }
            get { return _UpdatePerson; }
        }

        /// <summary>
        /// 指标参数串
        /// </summary>
        public List<MyCsmParameterObj> IndicatorPara
        {
            get
            {
                return _IndicatorPara;
            }
            set
            {
                // Keeps the caller's list reference, so later edits to that list show through
                // here.
                _IndicatorPara = value;
            }
        }
        #endregion Model
    }
}

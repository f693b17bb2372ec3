/*
 * A serializable data holder for one indicator: its category and indicator codes, name, type
 * codes, description, default value and expression id, plus a linked Indicator, a list of
 * Indicators and parameter collections. Every property is a plain get/set over its own private
 * field, with no validation or defaults, so unset strings and lists stay null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using QuateMex.Domain;

namespace QuateMex.Entity
{
    /// <summary>
    /// Marks the class for runtime serialization, which works on the private fields below. The type
    /// of every field, including Indicator, ParameterObj and GridParameterObjs, must itself be
    /// serializable for that to succeed.
    /// </summary>
    [Serializable]
    public class DefineIndicator
    {
        private string _CategoryCode;

        public string CategoryCode
        {
            get { return _CategoryCode; }
            set { _CategoryCode = value; }
        }
        private string _IndicatorCode;

        public string IndicatorCode
        {
            get { return _IndicatorCode; }
            set { _IndicatorCode = value; }
        }
        private string _IndicatorName;

        public string IndicatorName
        {
            get { return _IndicatorName; }
            set { _IndicatorName = value; }
        }
        /// <summary>
        /// Any int is accepted; no range check is made.
        /// </summary>
        private int _IndexType;
        /// <summary>
        /// 指标类型
        /// </summary>
        public int IndexType
        {
            get { return _IndexType; }
            set { _IndexType = value; }
        }
        /// <summary>
        /// A database data type code held as a raw int; any value is accepted.
        /// </summary>
        private int _dataType;
        /// <summary>
        /// 数据库数据类型
        /// </summary>
        public int DataType
        {
            get { return _dataType; }
            set { _dataType = value; }
        }
        private string _IndexDescription;
        /// <summary>
        /// 指标描述
        /// </summary>
        public string IndexDescription
        {
            get { return _IndexDescription; }
            set { _IndexDescription = value; }
        }

        /// <summary>
        /// Kept as a string whatever the indicator's DataType, so callers must convert it
        /// themselves.
        /// </summary>
        private string _DefaultValue;
        /// <summary>
        /// 默认值
        /// </summary>
        public string DefaultValue
        {
            get { return _DefaultValue; }
            set { _DefaultValue = value; }
        }
        private string _ExpresstionId;

        public string ExpresstionId
        {
            get { return _ExpresstionId; }
            set { _ExpresstionId = value; }
        }

        private Indicator _idc;

        public Indicator Idc
        {
            get { return _idc; }
            set { _idc = value; }
        }
        private List<Indicator> _IdList;

        public List<Indicator> IdList
        {
            get { return _IdList; }
            set { _IdList = value; }
        }
        private string _IndicatorParameterName;

        public string IndicatorParameterName
        {
            get { return _IndicatorParameterName; }
            set { _IndicatorParameterName = value; }
        }

        private List<ParameterObj> _IndicatorPara;

        public List<ParameterObj> IndicatorPara
        {
            get { return _IndicatorPara; }
            set { _IndicatorPara = value; }
        }
        private GridParameterObjs _GridParameterList;

        public GridParameterObjs GridParameterList
        {
            get { return _GridParameterList; }
            set { _GridParameterList = value; }
        }

    }
}

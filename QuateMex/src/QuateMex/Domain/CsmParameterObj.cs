/*
 * Serializable record that pairs an indicator code with a ParameterObj, under its own ID and a
 * RefID that names another parameter record. GridParameterObj extends it with display fields, and
 * GridParameterObjs.GetBaseObjectList gathers the SqlParameter of every row.
 */
using System;
using System.Xml.Serialization;

namespace QuateMex.Domain
{
    /// <summary>
    /// 绩效指标参数对象
    /// </summary>
    [Serializable]
    public class CsmParameterObj
    {
        private string _ID;
        /// <summary>
        /// 唯一ID
        /// </summary>
        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        private string _RefID;
        /// <summary>
        /// 参考绩效参数唯一ID
        /// </summary>
        public string RefID
        {
            get { return _RefID; }
            set { _RefID = value; }
        }
        private string _IndicatorCode;
        /// <summary>
        /// 指标编码
        /// </summary>
        public string IndicatorCode
        {
            get { return _IndicatorCode; }
            set { _IndicatorCode = value; }
        }
        /// <summary>
        /// May be null. GetBaseObjectList copies it as it is, so that list can hold nulls.
        /// </summary>
        private ParameterObj _SqlParameter;
        /// <summary>
        /// 参数对象
        /// </summary>
        public ParameterObj SqlParameter
        {
            get { return _SqlParameter; }
            set { _SqlParameter = value; }
        }
    }
}

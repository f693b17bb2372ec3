/*
 * Data holder describing one indicator unit: its display name, code, data type and format string,
 * each a plain get/set over a private field with no checks.
 */
using System;

namespace IxreBex.Domain
{
    /// <summary>
    /// 指标单位对象
    /// </summary>
    public class IndexUnitObj
    {
        private string _name;

        /// <summary>
        /// 单位
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// The code is text, so comparing it with the long? unit codes on CsmIndexObj needs a
        /// conversion first.
        /// </summary>
        private string _typeCode;

        /// <summary>
        /// 代码
        /// </summary>
        public string TypeCode
        {
            get { return _typeCode; }
            set { _typeCode = value; }
        }

        private string _dataType;

        /// <summary>
        /// 数据类型
        /// </summary>
        public string DataType
        {
            get { return _dataType; }
            set { _dataType = value; }
        }

        /// <summary>
        /// 格式
        /// </summary>
        private string _formatString;

        /// <summary>
        /// 格式
        /// </summary>
        public string FormatString
        {
            // Returned exactly as stored; it is null until set and never validated as a format
            // pattern.
            get { return _formatString; }
            set { _formatString = value; }
        }

    }
}

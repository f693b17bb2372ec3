/*
 * Holds one serializable record that ties an indicator code and name to a function code and
 * parameter name, together with a state flag and a sort position. Every property is a plain
 * get/set over its own private field, with no checks.
 */
using System;

namespace LanraVel
{
    /// <summary>
    /// 指标函数配置资料
    /// </summary>
    [Serializable()]
    public class IndicatorFunctionMap
    {
        string windNumber;
        /// <summary>
        /// 指标区间结构ID
        /// </summary>
        public string WindNumber
        {
            get { return windNumber; }
            set { windNumber = value; }
        }

        string itemName;
        /// <summary>
        /// 名称
        /// </summary>
        public string ItemName
        {
            get { return itemName; }
            set { itemName = value; }
        }

        string indCode;
        /// <summary>
        /// 指标编码
        /// </summary>
        public string IndCode
        {
            get { return indCode; }
            set { indCode = value; }
        }

        string functionCode;
        /// <summary>
        /// 函数编码
        /// </summary>
        public string FunctionCode
        {
            get { return functionCode; }
            set { functionCode = value; }
        }

        string parameterName;
        /// <summary>
        /// 参数名
        /// </summary>
        public string ParameterName
        {
            get { return parameterName; }
            set { parameterName = value; }
        }

        /// <summary>
        /// Any int can be stored here, because nothing limits it to the 0, 1 and 2 named in the
        /// property comment. A new instance starts at 0.
        /// </summary>
        int state;
        /// <summary>
        /// 上移:1,下移:2,正常:0
        /// </summary>
        public int State
        {
            get { return state; }
            set { state = value; }
        }

        /// <summary>
        /// Defaults to 0, and this class does not enforce any ordering or uniqueness across
        /// records.
        /// </summary>
        int order;
        /// <summary>
        /// 排序
        /// </summary>
        public int Order
        {
            get { return order; }
            set { order = value; }
        }
    }
}

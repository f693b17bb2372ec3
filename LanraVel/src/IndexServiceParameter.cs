/*
 * Pairs a CallServiceFuncType value with a CalIndexArgument object as a [Serializable] pair of
 * plain properties with no validation.
 */
using System;

namespace LanraVel
{
    /// <summary>
    /// 服务调用参数实体
    /// </summary>
    [Serializable]
    public class IndexServiceParameter
    {
        private CallServiceFuncType _serviceType;
        /// <summary>
        /// 获取或设置调用指标计算服务的方法类型。
        /// </summary>
        public CallServiceFuncType ServiceType
        {
            get { return _serviceType; }
            set { _serviceType = value; }
        }

        /// <summary>
        /// This stays null until set, while ServiceType starts at the enum's default value.
        /// </summary>
        private CalIndexArgument _calIndexArgument;
        /// <summary>
        /// 参数对象。
        /// </summary>
        public CalIndexArgument CalIndexArgument
        {
            get { return _calIndexArgument; }
            set { _calIndexArgument = value; }
        }
    }
}

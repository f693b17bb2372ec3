/*
 * Exposes one lazily created query object bound to the indicator calculation service with the
 * CAL_Indicator data type. It declares no query methods of its own, so callers use only inherited
 * members, which route requests through the service and data type set in its constructor.
 */
using SelraDex;
using EmSocketClient;

namespace DorsaTec
{
    /// <summary>
    /// 指标计算器数据查询
    /// </summary>
    class IndicateDataQuery : IDataQuery
    {
        const TcpService ServiceType = TcpService.ClientIndicator;
        const EmDataType DataType = EmDataType.CAL_Indicator;
        static IndicateDataQuery _instance;
        private IndicateDataQuery()
        {
            serviceType = ServiceType;
            dataType = DataType;
        }
        /// <summary>
        /// 单实例
        /// </summary>
        public static IndicateDataQuery Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new IndicateDataQuery();
                }
                return _instance;
            }
        }
    }
}

/*
 * Gives one lazily created shared query whose inherited service type and data type fields are set
 * to the user index service and JSON format.
 */
using EmSocketClient;

namespace DorsaTec
{
    /// <summary>
    /// 通道、整型因子数据查询
    /// </summary>
    class IndexDataQuery : IDataQuery
    {
        private const TcpService ServiceType = TcpService.KUserIndex;
        private const EmDataType DataType = EmDataType.Json;

        private static IndexDataQuery _instance;
        /// <summary>
        /// The constructor is private, so other classes can reach this query only through Instance.
        /// </summary>
        private IndexDataQuery()
        {
            serviceType = ServiceType;
            dataType = DataType;
        }
        public static IndexDataQuery Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new IndexDataQuery();
                }
                return _instance;
            }
        }
    }
}

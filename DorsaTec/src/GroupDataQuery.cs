/*
 * Gives one lazily created shared query whose inherited service type and data type fields are set
 * to the user tag group service and big-endian format.
 */
using EmSocketClient;

namespace DorsaTec
{
    /// <summary>
    /// 分组数据查询
    /// </summary>
    class GroupDataQuery:IDataQuery
    {
        private const TcpService ServiceType = TcpService.KUserTagGroup;
        private const EmDataType DataType = EmDataType.BigEndian;

        private static GroupDataQuery _instance;
        private GroupDataQuery()
        {
            serviceType = ServiceType;
            dataType = DataType;
        }
        public static GroupDataQuery Instance
        {
            get
            {
                // The object is created on first access, and later reads return that same object.
                if (_instance == null)
                {
                    _instance = new GroupDataQuery();
                }
                return _instance;
            }
        }
    }
}

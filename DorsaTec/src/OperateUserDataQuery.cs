/*
 * Provides one shared instance bound to the operate-user service with the ObjectOrJson data type;
 * it adds no query methods, so callers use the members inherited from IDataQuery.
 */
using LanraVel;
using EmSocketClient;
using Newtonsoft.Json;


namespace DorsaTec
{
    /// <summary>
    /// 数据查询静态类
    /// </summary>
    class OperateUserDataQuery:IDataQuery
    {
        private const TcpService ServiceType = TcpService.OperateUserService;
        private const EmDataType DataType = EmDataType.ObjectOrJson;
        private static OperateUserDataQuery _instance = null;
        /// <summary>
        /// Private so that Instance, which creates the object on first access, is the only way to
        /// get it.
        /// </summary>
        private OperateUserDataQuery()
        {
            serviceType = ServiceType;
            dataType = DataType;
        }

        public static OperateUserDataQuery Instance
        {
            get
            {
                if( _instance == null)
                {
                    _instance = new OperateUserDataQuery();
                }

                return _instance;
            }
        }



    }
}

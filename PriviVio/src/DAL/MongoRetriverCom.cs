using System.Collections.Generic;
using System.Data;
using DorsaTec;
using EmSocketClient;
using LanraVel;

namespace PriviVio.DAL
{
    /// <summary>
    /// 宏观预测数据源(MAC_NEW_FORECAST_*)的查询入口：经数据服务 DataQuery 查询
    /// </summary>
    public static class MongoRetriverCom
    {
        private static DataQuery _uniqueQuery;

        /// <summary>
        /// 共用的查询对象
        /// </summary>
        public static DataQuery UniqueQuery
        {
            get
            {
                if (_uniqueQuery == null)
                {
                    _uniqueQuery = new DataQuery();
                }
                return _uniqueQuery;
            }
        }
    }
}

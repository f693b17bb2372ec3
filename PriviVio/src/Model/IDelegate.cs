using System.Collections.Generic;
using EmSocketClient;
using PriviVio.BLL;

namespace PriviVio.Model
{
    /// <summary>
    /// 宏观预测的委托
    /// </summary>
    public class IDelegate
    {
        /// <summary>
        /// 查看指标明细(报告期, 指标代码)
        /// </summary>
        public delegate void QueryDetailInfoDelegate(string baogaoqi, string indexcode);

        /// <summary>
        /// 取市场观点明细数据(筛选条件, 回调)
        /// </summary>
        public delegate void BindValueMarketGrid(List<FilterMode> ficters, DelegateMgr.QueryHandle ActionAfterGetValueData);
    }
}

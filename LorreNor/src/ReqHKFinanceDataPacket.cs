/*
 * Block-report request that differs from its base only by setting FuncTypeOrg.HKFinance as the
 * request type.
 */
namespace LorreNor
{
    public class ReqHKFinanceDataPacket : ReqBlockReportDataPacket
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="id">请求标识</param>
        public ReqHKFinanceDataPacket(string id)
            : base(id)
        {
            this.RequestType = FuncTypeOrg.HKFinance;
        }
    }
}

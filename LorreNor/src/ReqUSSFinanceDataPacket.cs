/*
 * Block-report request that differs from its base only by setting FuncTypeOrg.USSFinance as the
 * request type.
 */
namespace LorreNor
{
    public class ReqUSSFinanceDataPacket : ReqBlockReportDataPacket
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="id">请求标识</param>
        public ReqUSSFinanceDataPacket(string id)
            : base(id)
        {
            this.RequestType = FuncTypeOrg.USSFinance;
        }
    }
}

namespace LorreNor
{
    /// <summary>
    /// 请求股指期权综合指标数据包
    /// </summary>
    public class ReqOptionReportDataPacket : ReqBlockReportDataPacket
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="id">请求标识</param>
        public ReqOptionReportDataPacket(string id)
            : base(id)
        {
            // The base(id) constructor runs first; this line then replaces whatever request type
            // it set.
            this.RequestType = FuncTypeOrg.OptionReport;
        }
    }
}

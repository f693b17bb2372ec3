/*
 * Provides one lazily created query object for the quote news service. Its synchronous and
 * asynchronous queries both build a QUERY_DATE_FROM_QUOTE_NEWS header with the Default data type.
 * Each sets the header's working-status flag from the caller's argument and hands the request to
 * an inherited query helper.
 */
using SelraDex;
using EmSocketClient;

namespace DorsaTec
{
    /// <summary>
    /// 资讯请求服务数据查询
    /// </summary>
    class QuoteNewsDataQuery : IDataQuery
    {
        const TcpService ServiceType = TcpService.QuoteNews;
        //没有数据类型, 这里取Default
        const EmDataType DataType = EmDataType.Default;
        static QuoteNewsDataQuery _instance;
        private QuoteNewsDataQuery()
        {
            serviceType = ServiceType;
            dataType = DataType;
        }
        /// <summary>
        /// 单实例
        /// </summary>
        public static QuoteNewsDataQuery Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new QuoteNewsDataQuery();
                }
                return _instance;
            }
        }
        /// <summary>
        /// 同步查询
        /// </summary>
        /// <param name="requestObj"></param>
        /// <returns></returns>
        public object SynQuery(object requestObj,bool recordWorkStatus)
        {
            MsgHeader requestHeader = new MsgHeader(EmCommandType.QUERY_DATE_FROM_QUOTE_NEWS, dataType);
            // The flag is carried on the header built for this call alone, so each request chooses
            // it independently and the shared dataType field stays unchanged.
            requestHeader.RecordWorkingStatus = recordWorkStatus;
            // This call passes a MsgHeader and an object, so it resolves to the inherited helper
            // rather than recursing into this method, whose parameters are an object and a bool.
            return this.SynQuery(requestHeader, requestObj);
        }
        /// <summary>
        /// 异步查询
        /// </summary>
        /// <param name="requestObj"></param>
        /// <param name="threadID"></param>
        /// <param name="handle"></param>
        public void AsynQuery(object requestObj,out string threadID,bool recordWorkStatus, DelegateMgr.SendBackHandle handle)
        {
            MsgHeader requestHeader = new MsgHeader(EmCommandType.QUERY_DATE_FROM_QUOTE_NEWS, dataType);
            requestHeader.RecordWorkingStatus = recordWorkStatus;
            // The helper assigns threadID before returning, and handle is given the result when it
            // arrives.
            this.AsynQueryService(this.Client, requestHeader, requestObj,out threadID, handle);
        }
    }
}

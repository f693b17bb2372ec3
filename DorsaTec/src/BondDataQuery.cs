/*
 * Sends bond data requests, tagged as JSON bond commands, through the socket client the factory
 * returns for a given service type. Requests go either asynchronously with a callback or
 * synchronously with the reply returned, from one shared instance.
 */
using EmSocketClient;
namespace DorsaTec
{

    internal class BondDataQuery : IDataQuery
    {
        private static BondDataQuery _instance;
        private const TcpService ServiceType = TcpService.Bond;
        private const EmSocketClient.EmDataType DataType = EmSocketClient.EmDataType.Json;

        /// <summary>
        /// Private, so instances come only from Instance. It sets the inherited service and data
        /// type; both query methods read the data type when building their headers.
        /// </summary>
        private BondDataQuery()
        {
            base.serviceType = TcpService.Bond;
            base.dataType = EmSocketClient.EmDataType.Json;
        }

        /// <summary>
        /// Builds a bond JSON header carrying the work-status flag and hands off to the inherited
        /// async path, which reports the thread ID and later calls handle.
        /// </summary>
        public void AsynQuery(TcpService serType, object requestObj, out string threadID, bool recordWorkStatus, DelegateMgr.SendBackHandle handle)
        {
            IEmSocketClient socketClient = EmSocketClientFactory.GetSocketClient(serType);
            MsgHeader header = new MsgHeader(EmCommandType.BondDataJson, base.dataType) {
                RecordWorkingStatus = recordWorkStatus
            };
            this.AsynQueryService(socketClient, header, requestObj, out threadID, handle);
        }

        public object SynQuery(TcpService serType, object requestObj, bool recordWorkStatus)
        {
            IEmSocketClient socketClient = EmSocketClientFactory.GetSocketClient(serType);
            MsgHeader header = new MsgHeader(EmCommandType.BondDataJson, base.dataType) {
                RecordWorkingStatus = recordWorkStatus
            };
            return this.SynQueryService(socketClient, header, requestObj);
        }

        /// <summary>
        /// Created on the first read and reused after that.
        /// </summary>
        public static BondDataQuery Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new BondDataQuery();
                }
                return _instance;
            }
        }
    }
}

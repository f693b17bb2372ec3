/*
 * Gives one lazily created shared query for the user data service with JSON data and exposes its
 * inherited client. It overrides the synchronous query to send a header and request, parse the
 * reply, and log failures before rethrowing them.
 */
using System;
using EmSocketClient;
using Newtonsoft.Json;

namespace DorsaTec
{
    /// <summary>
    /// 用户权限数据查询
    /// </summary>
    class UserAutoDataQuery : IDataQuery
    {
        private const TcpService ServiceType = TcpService.KUserData;
        private const EmDataType DataType = EmDataType.Json;
        private static UserAutoDataQuery _instance;
        private UserAutoDataQuery()
        {
            serviceType = ServiceType;
            dataType = DataType;
        }
        public static UserAutoDataQuery Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new UserAutoDataQuery();
                }
                return _instance;
            }
        }

        public IEmSocketClient UserAuthClient
        {
            get { return Client; }
        }

        public override object SynQuery(MsgHeader msgHeader, object requestObj)
        {
            try
            {
                SocketMessageStatus socketMessageStatus = Client.Send(msgHeader, requestObj);
                // The reply is parsed with the data type carried in the header, not with this
                // class's DataType constant.
                return AnalysisResult(socketMessageStatus, msgHeader.dataType);
            }
            catch (EmQueryException eqx)
            {
                QueryLogger.LogError("SynQuery", eqx);
                throw eqx;
            }
            catch (Exception amex)
            {
                QueryLogger.LogError("SynQuery", amex);
                // Any other failure is wrapped as a send-type query error that carries only the
                // original message.
                throw new EmQueryException(EmErrorType.VarSer_Send, amex.Message);
            }
        }
    }
}

/*
 * Provides the shared query plumbing for socket-based data services: subclasses set serviceType
 * and dataType, then call SynQuery, AsynQuery or SendTo, and each of these picks a connection
 * through the Client property. Client creates one connection from the factory when first needed.
 * When IsMultConnection is on, Client instead hands out connections from a pool that grows to 50
 * and then rotates. Synchronous and asynchronous replies both pass through AnalysisResult, which
 * turns a non-success status into an EmQueryException and otherwise converts the reply by data
 * type. Send errors are logged and rethrown as EmQueryException, but errors while handling an
 * async reply go to the handler instead.
 */
using LanraVel;
using EmSocketClient;
using System;
using System.Collections.Generic;

namespace DorsaTec
{
    /// <summary>
    /// 数据查询
    /// </summary>
    internal abstract class IDataQuery
    {
        /// <summary>
        /// 是否启用程序集连接 
        /// </summary>
        public static bool IsMultConnection = false;

        /// <summary>
        /// 服务类型
        /// </summary>
        protected TcpService serviceType;

        /// <summary>
        /// Goes into the headers built by the overloads that take no header; decoding uses the
        /// header's own dataType, so a caller-supplied header can differ from this value.
        /// </summary>
        protected EmDataType dataType;
        protected IEmSocketClient _client;

        /// <summary>
        /// 获取联接
        /// </summary>
        protected IEmSocketClient Client
        {
            get
            {
                // Creates the first connection on demand; InitConn checks again under the lock, so
                // concurrent first calls build only one.
                if (_client == null)
                {
                    //失败时创建
                    InitConn();
                }

                // With pooling off, every call shares the single _client; with it on, _client must
                // still exist because GetMultConnection copies its address.
                if (!IsMultConnection)
                {
                    //未启用程序集连接,返回
                    return _client;
                }

                //启用程序集连接
                return GetMultConnection();
            }
        }

        /// <summary>
        /// Pool used by GetMultConnection; InitConn puts the first client in it, so the pool starts
        /// with one entry.
        /// </summary>
        private Queue<IEmSocketClient> newClients = new Queue<IEmSocketClient>();

        /// <summary>
        /// 初始化
        /// </summary>
        protected void InitConn()
        {
            lock (ConnLockObj)
            {
                //失败时创建
                if (_client == null)
                {
                    _client = EmSocketClientFactory.GetSocketClient(serviceType);//单次取一个服务
                    // The base connection counts toward the pool limit of 50, so it also takes
                    // part in the rotation once the pool is full.
                    newClients.Enqueue(_client);
                }
            }
        }

        /// <summary>
        /// Guards both _client creation and the pool queue; it belongs to the instance, so separate
        /// query objects keep separate pools.
        /// </summary>
        protected object ConnLockObj = new object();

        /// <summary>
        /// 获取一个新的连接
        /// </summary>
        /// <returns></returns>
        protected IEmSocketClient GetMultConnection()
        {
            try
            {
                lock (ConnLockObj)
                {
                    IEmSocketClient client = null;
                    // Below 50 entries, each call opens a new connection to the same address as
                    // _client; for example, the first pooled call after InitConn raises the queue
                    // from 1 to 2. At 50, the oldest connection is taken from the front and put
                    // back at the end, so connections are reused round-robin.
                    if (newClients.Count < 50)
                    {
                        string ip;
                        int port;
                        _client.GetServiceAddress(out ip, out port);
                        client = new EmSocketClient.EmSocketClient(ip, port);
                    }
                    else
                        client = newClients.Dequeue();
                    newClients.Enqueue(client);
                    return client;
                }
            }
            catch
            { }

            // Any failure, such as the address lookup or the connect throwing, is swallowed and
            // the base connection is returned instead.
            return _client;
        }

        /// <summary>
        /// 同步查询,默认用 250 命令
        /// </summary>
        /// <param name="requestObj"></param>
        /// <returns></returns>
        public virtual object SynQuery(object requestObj)
        {
            try
            {
                MsgHeader msgHeader = new MsgHeader(EmCommandType.UserDataSend, dataType);
                return SynQuery(msgHeader, requestObj);
            }
            catch { throw; }
        }

        /// <summary>
        /// 同步查询
        /// </summary>
        /// <param name="msgHeader"></param>
        /// <param name="requestObj"></param>
        /// <returns></returns>
        public virtual object SynQuery(MsgHeader msgHeader, object requestObj)
        {
            try
            {
                // Client is read once per call, so in pooled mode each query may go out on a
                // different connection.
                return SynQueryService(Client, msgHeader, requestObj);
            }
            catch { throw; }
        }

        public virtual bool SendTo(object cmd)
        {
            MsgHeader msgHeader = new MsgHeader(EmCommandType.UserDataSend, dataType);
            // Returns the client's send result only; AnalysisResult is not run, so no status check
            // or decoding happens.
            return Client.SendWithoutResponse(msgHeader, cmd);
        }

        public virtual bool SendTo(MsgHeader msgHeader, object cmd)
        {
            return Client.SendWithoutResponse(msgHeader, cmd);
        }

        public virtual void AsynQuery(MsgHeader msgHeader, object requestObj, out string threadID, DelegateMgr.SendBackHandle handle)
        {
            AsynQueryService(Client, msgHeader, requestObj, out threadID, handle);
        }

        public virtual void AsynQuery(object requestObj, out string threadID, DelegateMgr.SendBackHandle handle)
        {
            try
            {
                MsgHeader msgHeader = new MsgHeader(EmCommandType.UserDataSend, dataType);
                AsynQueryService(Client, msgHeader, requestObj, out threadID, handle);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 异步取消查询
        /// </summary>
        /// <param name="threadID"></param>
        public virtual void CancelQuery(string threadID)
        {
        }

        /// <summary>
        /// 同步查询
        /// </summary>
        /// <param name="sClient"></param>
        /// <param name="msgHeader"></param>
        /// <param name="requestObj"></param>
        /// <returns></returns>
        protected object SynQueryService(IEmSocketClient sClient, MsgHeader msgHeader, object requestObj)
        {
            try
            {
                // Blocking send; the reply's status and bytes are then checked and decoded by
                // AnalysisResult using the header's dataType.
                SocketMessageStatus sms = sClient.Send(msgHeader, requestObj);
                return AnalysisResult(sms, msgHeader.dataType);
            }
            catch (EmQueryException mysqle)
            {
                // Query exceptions, including those AnalysisResult throws for server errors, keep
                // their own error code; any other exception is wrapped as BusinessException
                // carrying only its message.
                QueryLogger.LogError("SynQuery", mysqle);
                throw mysqle;
            }
            catch (Exception e)
            {
                QueryLogger.LogError("SynQuery", e);
                throw new EmQueryException(EmErrorType.BusinessException, e.Message);
            }
        }

        /// <summary>
        /// 异步查询
        /// </summary>
        /// <param name="sClient"></param>
        /// <param name="msgHeader"></param>
        /// <param name="requestObj"></param>
        /// <param name="threadID"></param>
        /// <param name="handle"></param>
        protected void AsynQueryService(IEmSocketClient sClient, MsgHeader msgHeader, object requestObj, out string threadID, DelegateMgr.SendBackHandle handle)
        {
            try
            {
                // The delegate runs when the reply arrives; threadID is passed straight through
                // from AsynSend.
                sClient.AsynSend(msgHeader, requestObj, out threadID, delegate(SocketMessageStatus result)
                {
                    MessageEntity sendBackMsg = new MessageEntity();
                    try
                    {
                        // Tag echoes the request's MsgId so the handler can match a reply to its
                        // request.
                        sendBackMsg.Tag = msgHeader.MsgId + "";
                        sendBackMsg.MsgBody = AnalysisResult(result, msgHeader.dataType);
                    }
                    catch (Exception e)
                    {
                        // Decode and server errors do not reach the caller as exceptions; they
                        // come back on the message with IsSuccess false and the exception
                        // attached.
                        sendBackMsg.IsSuccess = false;
                        sendBackMsg.ServerException = e;
                    }
                    finally
                    {
                        // Placed in finally so the handler is called for each reply whether
                        // decoding succeeded or failed.
                        handle(sendBackMsg);
                    }
                });
            }
            catch (EmQueryException mysqle)
            {
                // These catches cover only errors while starting the send; errors in the reply are
                // handled inside the delegate above.
                QueryLogger.LogError("AsynQuery", mysqle);
                throw mysqle;
            }
            catch (Exception e)
            {
                QueryLogger.LogError("AsynQuery", e);
                throw new EmQueryException(EmErrorType.BusinessException, e.Message);
            }
        }

        /// <summary>
        /// 解析返回状态
        /// </summary>
        /// <param name="sms"></param>
        /// <returns></returns>
        protected object AnalysisResult(SocketMessageStatus sms, EmDataType dataType)
        {
            // Any status other than Success is a failure: the body, if present, is read as UTF-8
            // text and becomes the exception message, and the status code becomes its error code.
            // A missing body gives an empty message.
            if (sms.ResponseStatusCode != (int)EmErrorType.Success)
            {
                //其它失败,解包
                string responseStr = string.Empty;
                if (sms.ResponseBytes != null)
                    responseStr = System.Text.Encoding.UTF8.GetString(sms.ResponseBytes);

                throw new EmQueryException(sms.ResponseStatusCode, responseStr);
            }

            // On success the reply is converted by DataTypeFormat according to the data type
            // passed in.
            return DataTypeFormat.GetResponseObjByType(dataType, sms);
        }
    }
}

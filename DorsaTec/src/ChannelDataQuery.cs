/*
 * Sends data-source, statistics, cache and MongoDB requests to the channel data service through
 * the socket client inherited from IDataQuery, and converts the replies into DataSet, PagingData
 * or typed lists. Data-source and statistics calls go through BuildDSCondition, which validates
 * the transmissions with CheckTransmission and wraps them in a SocketNoticeEnt. QueryData then
 * sends that envelope synchronously, and the Asyn methods send it with a callback that reshapes
 * the reply before passing it to the caller's handler. Mongo calls go through
 * BuildMongoOPCondition and SendMongoOperation, which return the reply's MsgBody. The single
 * shared instance copies UserInfo into every envelope it builds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LanraVel;
using EmSocketClient;
using Newtonsoft.Json;
using System.IO;

namespace DorsaTec
{
    class ChannelDataQuery:IDataQuery
    {
        /// <summary>
        /// Copied by the constructor into the inherited serviceType field, so this instance is
        /// bound to the channel data service.
        /// </summary>
        private const TcpService ServiceType = TcpService.ChannelDataService;
        private const EmDataType DataType = EmDataType.ObjectOrJson;
        private const string CONST_SUCCESS_MESSAGE = "SUCCESS";
        /// <summary>
        /// When non-null, CreateNewNoticeEnt attaches it to every outgoing envelope, so set it
        /// before issuing requests that must carry the user.
        /// </summary>
        public UserInfomation UserInfo;

        public bool MultConnection = false;
        private static ChannelDataQuery _instance = null;
        /// <summary>
        /// Private so that the Instance property is the only way to get an object; it stamps the
        /// inherited service and data type before any request is made.
        /// </summary>
        private ChannelDataQuery()
        {
            serviceType = ServiceType;
            dataType = DataType;
        }

        /// <summary>
        /// Creates the instance on first access and returns that same object on every later access,
        /// so UserInfo and the client are shared by all callers.
        /// </summary>
        public static ChannelDataQuery Instance
        {
            get
            {
                if( _instance == null)
                {
                    _instance = new ChannelDataQuery();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Every request in this class is sent through this client.
        /// </summary>
        public IEmSocketClient ChannelClient
        {
            get
            {
                return Client;
            }
        }

        /// <summary>
        /// Changes the client's target address while holding ConnLockObj, so the change does not
        /// interleave with other code that holds the same lock.
        /// </summary>
        public void ResetClient(string ip, int port)
        {
            lock (ConnLockObj)
            {
                _client.SetServiceAddress(ip, port);
            }
        }

        #region  实现接口方法
        /// <summary>
        /// Runs every transmission as a non-paged "STATIS" request and adds one table per returned
        /// PagingData, in reply order, to a DataSet wrapped as a success ResultData; failures
        /// propagate as exceptions rather than as a failed ResultData.
        /// </summary>
        public ResultData QueryStatics( List<DataTransmission> dtList )
        {
            try
            { 
                List<PagingData> PagingDataSet = QueryData(dtList, "STATIS", false);
                DataSet result = new DataSet();
                foreach (PagingData pData in PagingDataSet)
                {
                    result.Tables.Add(pData.ResultData);
                }
                return new ResultData(result, CONST_SUCCESS_MESSAGE, (int)ResultCode.Success);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// threadID receives the message id from AsynQueryService; the handle later gets a
        /// ResultData built by AsynQueryData, including on failure.
        /// </summary>
        public void QueryStatics ( List<DataTransmission> dtList, out string threadID, DelegateMgr.QueryHandle handle )
        {
            try
            {
                AsynQueryData(dtList, "STATIS", handle, out threadID);
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Returns a single paged page, with its table name and page numbers filled in by the
        /// single-transmission QueryData overload.
        /// </summary>
        public PagingData QueryStaticsForPaging(DataTransmission dt)
        {
            try
            { 
                return QueryData(dt, "STATIS", true);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The handle receives the raw reply, whose MsgBody is replaced by one decorated PagingData
        /// when the request succeeds.
        /// </summary>
        public void QueryStaticsForPaging(DataTransmission dt, out string threadID, DelegateMgr.SendBackHandle handle)
        {
            try
            {
                AsynQueryDataPaging(dt, "STATIS", handle, out threadID);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Same path as the synchronous QueryStatics but with "DATASOURCE", returning the bare
        /// DataSet without a ResultData wrapper.
        /// </summary>
        public DataSet Query ( List<DataTransmission> dtList )
        {
            try
            {
                List<PagingData> PagingDataSet = QueryData(dtList, "DATASOURCE", false);
                DataSet result = new DataSet();
                foreach (PagingData pData in PagingDataSet)
                {
                    result.Tables.Add(pData.ResultData);
                }
                return result;
            }
            catch
            {
                throw;
            }
        }

        public void Query ( List<DataTransmission> dtList, out string threadID, DelegateMgr.QueryHandle handle)
        {
            try
            {
                AsynQueryData(dtList, "DATASOURCE", handle, out threadID);
            }
            catch
            {
                throw;
            }
        }


        public PagingData QueryForPagging(DataTransmission dt)
        {
            try
            {
                return QueryData(dt, "DATASOURCE", true); 
            }
            catch
            {
                throw;
            }
        }

        public void QueryForPagging(DataTransmission dt, out string threadID, DelegateMgr.SendBackHandle handle)
        {
            try
            {
                AsynQueryDataPaging(dt, "DATASOURCE", handle, out threadID);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Sends cacheID as the body of a ReadCacheFile request under the given data source name
        /// and returns only the first table of the reply.
        /// </summary>
        public DataTable QueryCacheFile(string datasourceName, string cacheID)
        {
            try
            {
                SocketNoticeEnt syncEnt = CreateNewNoticeEnt();
                syncEnt.DatasourceName = datasourceName;
                syncEnt.MsgBody = cacheID;
                MsgHeader msgHeader = new MsgHeader(EmCommandType.ReadCacheFile, EmDataType.DataSet);
                DataSet result =  SynQuery(msgHeader, syncEnt) as DataSet;
                return result.Tables[0];
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Reports success as true whenever SynQuery returns without throwing; the reply itself is
        /// discarded, and any exception becomes false instead of propagating.
        /// </summary>
        public bool UpdateCache(SynNotifys updateNotifys)
        {
            try
            {
                MsgHeader msgHeader = new MsgHeader(EmCommandType.UpdateCache, EmDataType.ObjectOrJson);
                SynQuery(msgHeader, updateNotifys);
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region 调用MongoDB相关的方法

        /// <summary>
        /// 插入对象到mongo数据库
        /// </summary>
        /// <param name="objName">对象名称，即集合名</param>
        /// <param name="insertObj"></param>
        public void MongoInsert(string objName, List<object> insertObjs)
        {
            // The collection name travels as DatasourceName and the list as the body; on failure
            // the error is logged with the object name and rethrown.
            try
            {
                SocketNoticeEnt ent = BuildMongoOPCondition(objName, "MONGO_INSERT", insertObjs, null);
                SendMongoOperation(ent);
            }
            catch (Exception ex)
            {
                QueryLogger.LogError(string.Format("插入对象{0}出错", objName),ex);
                throw;
            }
        }

        /// <summary>
        /// 更新mongo数据库中对象
        /// </summary>
        /// <param name="objName"></param>
        /// <param name="where"></param>
        /// <param name="updateObj"></param>//更改后的对象，只包含更改后的部分
        public void MongoUpdate(string objName, List<Expression> where, object updateObj)
        {
            try
            {
                // The filter expressions travel in the envelope's Tag, and updateObj is sent as
                // the body.
                SocketNoticeEnt ent = BuildMongoOPCondition(objName, "MONGO_UPDATE", updateObj, where);
                SendMongoOperation(ent);
            }
            catch(Exception ex)
            {
                QueryLogger.LogError(string.Format("更改对象{0}出错", objName), ex);
                throw;
            }
        }

        /// <summary>
        /// 从Mongo中删除对象
        /// </summary>
        /// <param name="objName"></param>
        /// <param name="where"></param>
        public void MongoDelete(string objName, List<Expression> where)
        {
            try
            {
                // No body is sent; only the Tag carries the filter.
                SocketNoticeEnt ent = BuildMongoOPCondition(objName, "MONGO_REMOVE", null, where);
                SendMongoOperation(ent);
            }
            catch (Exception ex)
            {
                QueryLogger.LogError(string.Format("删除对象{0}出错", objName), ex);
                throw;
            }
        }

        /// <summary>
        /// 从Mongo中获取对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dt"></param>
        /// <returns></returns>
        public List<T> MongoQuery<T>(DataTransmission dt)
        {
            try
            {
                // Total count from the paged query is discarded.
                long total = 0;
                return MongoQueryPaging<T>(dt, out total);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 从Mongo中获取对象（分页）
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dt"></param>
        /// <returns></returns>
        public List<T> MongoQueryPaging<T>(DataTransmission dt, out long total)
        {
            try
            {
                // The JSON text must deserialize to a list of T, otherwise JsonConvert throws and
                // the exception propagates.
                string json = MongoQueryJson(dt, out total);
                return JsonConvert.DeserializeObject<List<T>>(json);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 下载GridFS文件，本地文件不必创建，不用之前不必查询文件是否存在
        /// </summary>
        /// <param name="localFullPath"></param>
        /// <param name="fileName"></param>
        public void DownloadFile(string localFullPath, string fileName)
        {
            try
            {
                // The file name is sent as DatasourceName; the reply body is taken as raw bytes
                // and written with File.WriteAllBytes, which creates or overwrites the local file.
                SocketNoticeEnt ent = BuildMongoOPCondition(fileName, "MONGO_DOWNLOAD", null, null);
                byte[] vs = SendMongoOperation(ent) as byte[];
                File.WriteAllBytes(localFullPath, vs);
            }
            catch (Exception ex)
            {
                QueryLogger.LogError(string.Format("下载文件【{0}】出错", fileName), ex);
                throw;
            }
        }

        /// <summary>
        /// 上传文件，文件名一般以一定规则定义
        /// </summary>
        /// <param name="localFullPath"></param>
        /// <param name="fileName"></param>
        public void UpLoadFile(string localFullPath, string fileName)
        {
            try
            {
                // Reads the whole file into memory and sends it with an ObjectOrJson header
                // straight through SynQueryService rather than SendMongoOperation, whose header
                // uses ByteArray; the reply is not inspected.
                byte[] buffer = File.ReadAllBytes(localFullPath);
                SocketNoticeEnt ent = BuildMongoOPCondition(fileName, "MONGO_UPLOAD", buffer, null);
                MsgHeader msgHeader = new MsgHeader(EmCommandType.SerMongoRequest, EmDataType.ObjectOrJson);
                SynQueryService(ChannelClient, msgHeader, ent);                
            }
            catch (Exception ex)
            {
                QueryLogger.LogError(string.Format("上传文件【{0}】出错", fileName), ex);
                throw ex;
            }
        }

        #endregion



        #region 调用SER.DS相关的私有方法

        /// <summary>
        /// 该方法是所有ds驱动方法调用的核心
        /// </summary>
        /// <param name="dataTransType">dt、dts</param>
        /// <param name="cmdCollection">statics、general</param>
        /// <param name="isPaging">分页与非分页</param>
        /// <returns></returns>
        private List<PagingData> QueryData(List<DataTransmission> dts, string cmdCollection, bool isPaging)
        {
            // Synchronous core for data-source and statistics requests: the envelope is sent
            // GZip-compressed as a ServiceFlowNotice, and the reply is cast to a list of
            // PagingData, which yields null if the reply has another type.
            try
            {
                SocketNoticeEnt ent = BuildDSCondition(dts, cmdCollection, isPaging);
                MsgHeader msgHeader = new MsgHeader(EmCommandType.ServiceFlowNotice, EmDataType.SocketNoticeEnt);
                msgHeader.compressType = EmCompressType.GZip;

                return SynQueryService(ChannelClient, msgHeader, ent) as List<PagingData>;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 异步调用方式
        /// </summary>
        /// <param name="dts"></param>
        /// <param name="cmdCollection"></param>
        /// <param name="handle"></param>
        /// <param name="MsgID"></param>
        private void AsynQueryData(List<DataTransmission> dts, string cmdCollection, DelegateMgr.QueryHandle handle, out string MsgID)
        {
            try
            {
                // Always builds a non-paged request; paged asynchronous requests go through
                // AsynQueryDataPaging.
                SocketNoticeEnt ent = BuildDSCondition(dts, cmdCollection, false);
                MsgHeader msgHeader = new MsgHeader(EmCommandType.ServiceFlowNotice, EmDataType.SocketNoticeEnt);
                msgHeader.compressType = EmCompressType.GZip;

                AsynQueryService(ChannelClient, msgHeader, ent, out MsgID,
                    (result) =>
                    {
                        // Starts from a success result, so the handler receives a ResultData even
                        // when no branch below changes it.
                        DataSet resultSet = new DataSet();
                        ResultData queryResult = new ResultData(resultSet, CONST_SUCCESS_MESSAGE, (int)ResultCode.Success);
                        try
                        {
                            // Uses the id of the header captured by this closure, which links the
                            // callback back to the request.
                            queryResult.ThreadId = msgHeader.MsgId.ToString();

                            // A failed reply becomes ErrCode Failed, taking the server's exception
                            // message when one is present.
                            if (!result.IsSuccess)
                            {
                                queryResult.ErrCode = ResultCode.Failed;
                                if (result.ServerException != null)
                                {
                                    queryResult.Message = result.ServerException.Message;
                                }
                            }
                            else
                            {
                                List<PagingData> pdList = result.MsgBody as List<PagingData>;

                                foreach (PagingData pData in pdList)
                                {
                                    queryResult.Data.Tables.Add(pData.ResultData);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            queryResult.ErrCode = ResultCode.Failed;
                            queryResult.Message = ex.Message;
                            QueryLogger.LogError("请求源出错", ex);
                        }
                        finally
                        {
                            // Runs in finally, so the handler is called once per callback whether
                            // the reply succeeded, failed or threw during conversion.
                            handle(queryResult);
                        }
                    });
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Wraps one transmission in a list and takes the first PagingData. The table name falls
        /// back to DataSource when DataTableName is empty. PageIndex uses integer division:
        /// FirstResult 40 with MaxResult 20 gives 40/20+1 = 3, and FirstResult 45 also gives 3. A
        /// MaxResult of 0 throws DivideByZeroException.
        /// </summary>
        private PagingData QueryData(DataTransmission dt, string cmdCollection, bool isPaging)
        {
            try
            {
                List<DataTransmission> dts = new List<DataTransmission>();
                dts.Add(dt);
                PagingData result = QueryData(dts, cmdCollection, isPaging)[0];

                result.ResultData.TableName = string.IsNullOrEmpty(dt.DataTableName) ? dt.DataSource : dt.DataTableName;
                result.PageIndex = dt.FirstResult / dt.MaxResult + 1;
                result.PageSize = dt.MaxResult;
                return result;
            }
            catch
            {
                throw;
            }

        }

        private void AsynQueryDataPaging(DataTransmission dt, string cmdCollection, DelegateMgr.SendBackHandle handle, out string MsgID)
        {
            try
            {
                List<DataTransmission> dts = new List<DataTransmission>();
                dts.Add(dt);
                SocketNoticeEnt ent = BuildDSCondition(dts, cmdCollection, true);
                MsgHeader msgHeader = new MsgHeader(EmCommandType.ServiceFlowNotice, EmDataType.SocketNoticeEnt);
                msgHeader.compressType = EmCompressType.GZip;

                AsynQueryService(ChannelClient, msgHeader, ent, out MsgID,
                    (result) =>
                        {
                            // Applies the same table-name and page-number decoration as the
                            // synchronous single-transmission QueryData; any error during it marks
                            // the reply as failed and stores the exception, so the handler sees a
                            // failure instead of a thrown exception.
                            try
                            {
                                if (result.IsSuccess)
                                {
                                    List<PagingData> pdList = result.MsgBody as List<PagingData>;
                                    PagingData pdResult = pdList[0];
                                    pdResult.ResultData.TableName = string.IsNullOrEmpty(dt.DataTableName) ? dt.DataSource : dt.DataTableName;
                                    pdResult.PageIndex = dt.FirstResult / dt.MaxResult + 1;
                                    pdResult.PageSize = dt.MaxResult;
                                    result.MsgBody = pdResult;
                                }
                            }
                            catch (Exception ex)
                            {
                                result.IsSuccess = false;
                                result.ServerException = ex;
                            }
                            finally
                            {
                                handle(result);
                            }
                        });
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 内部调用MongoDB和SER.DS 公用函数
        /// <summary>
        /// Sends the envelope with a ByteArray header and returns the MsgBody of the MessageEntity
        /// reply; callers cast it to byte[] or to a dictionary depending on the operation.
        /// </summary>
        private object SendMongoOperation(SocketNoticeEnt ent)
        {
            try
            {
                MsgHeader msgHeader = new MsgHeader(EmCommandType.SerMongoRequest, EmDataType.ByteArray);

                MessageEntity res = SynQueryService(ChannelClient, msgHeader, ent) as MessageEntity;


                return res.MsgBody;
            }
            catch
            {
                throw;
            }
        }

        private string MongoQueryJson(DataTransmission dt, out long total)
        {
            try
            {
                // DataTableName names the collection and is required; it is also copied into
                // DataSource, which changes the caller's object, and the whole transmission is
                // sent as the body.
                if (string.IsNullOrEmpty(dt.DataTableName))
                {
                    throw new Exception("请将DataTableName属性赋值为请求对象名称");
                }

                dt.DataSource = dt.DataTableName;
                SocketNoticeEnt ent = BuildMongoOPCondition(dt.DataTableName, "MONGO_QUERY", dt, null);

                Dictionary<string, object> obj = SendMongoOperation(ent) as Dictionary<string, object>;
                // The unboxing cast needs a boxed long under "TOTAL"; any other numeric type
                // throws InvalidCastException. "OBJS" is turned into JSON text with ToString.
                total = (long)obj["TOTAL"];
                string json = obj["OBJS"].ToString();

                return json;
            }
            catch (Exception ex)
            {
                QueryLogger.LogError(string.Format("查询对象{0}出错", dt.DataTableName), ex);
                throw;
            }
        }

        /// <summary>
        /// Validation runs first; the envelope's DatasourceName comes from the first transmission
        /// only, and the full list is sent as the body.
        /// </summary>
        private SocketNoticeEnt BuildDSCondition(List<DataTransmission> dts, string cmdCollection, bool isPaging)
        {
            CheckTransmission(ref dts, cmdCollection, isPaging);
            SocketNoticeEnt ent = CreateNewNoticeEnt();
            ent.DatasourceName = dts[0].DataSource;
            ent.MsgType = cmdCollection;//cmdCollections中任意字符串均可
            ent.MsgBody = dts;
            return ent;
        }

        private SocketNoticeEnt BuildMongoOPCondition(string dsName, string cmdCollecion, object msgBody, object tag)
        {
            SocketNoticeEnt ent = CreateNewNoticeEnt();
            ent.DatasourceName = dsName;
            ent.MsgBody = msgBody;
            ent.MsgType = cmdCollecion;
            ent.Tag = tag;
            return ent;
        }
        #endregion

        /// <summary>
        /// Throws on an empty list. Stamps ServiceType and IsPaging onto every transmission, which
        /// changes the caller's objects. Each transmission must name a DataSource, and
        /// DataTableName values must be distinct: two transmissions that both leave DataTableName
        /// null are rejected, because the second null is already in tabNames.
        /// </summary>
        private void CheckTransmission(ref List<DataTransmission> dtList, string cmdType, bool isPaging)
        {
            try
            {
                List<string> tabNames = new List<string>();
                if (dtList.Count == 0)
                {
                    throw new EmQueryException(EmErrorType.ENT_CONDITION_ERROR, "没有具体的请求");
                }

                foreach (DataTransmission dt in dtList)
                {
                    dt.ServiceType = cmdType;
                    dt.IsPaging = isPaging;
                    if (string.IsNullOrEmpty(dt.DataSource))
                    {
                        throw new EmQueryException(EmErrorType.ENT_CONDITION_ERROR, "并不是所有的请求都指定了数据源名称！");
                    }
                    if (tabNames.Contains(dt.DataTableName))
                    {
                        throw new EmQueryException(EmErrorType.ENT_CONDITION_ERROR, "返回的数据结果集有重名的，请设定DataTableName属性！");
                    }
                    tabNames.Add(dt.DataTableName);
                }
            }
            catch
            {
                throw;
            }
        }    
    
        /// <summary>
        /// Returns a new envelope each time, attaching UserInfo only when it is set.
        /// </summary>
        private SocketNoticeEnt CreateNewNoticeEnt()
        {
            SocketNoticeEnt ent = new SocketNoticeEnt();
            if( UserInfo != null)
            {
                ent.UserInfo = UserInfo;
            }
            return ent;
        }
    }

}

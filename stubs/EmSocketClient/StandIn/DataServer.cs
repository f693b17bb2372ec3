// Stand-in for the product's data-server transport (EmSocketClient), which cannot be had here.
// The in-process "data server": picks the handler for a request by its command and body and
// computes the reply from the stand-in's data folder. Requests it has no handler for are refused
// with TcpRequestIllegal, so a caller learns which one to add.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using LanraVel;

namespace EmSocketClient.StandIn
{
    /// <summary>A request the server refuses, with the status code the reply carries.</summary>
    internal class StandInException : Exception
    {
        public readonly EmErrorType Code;

        public StandInException(EmErrorType code, string message) : base(message)
        {
            Code = code;
        }
    }

    internal class Reply
    {
        public int Status;
        public byte[] Body;
        public EmDataType DataType;

        public static Reply Of(EmDataType dataType, byte[] body)
        {
            return new Reply { Status = (int)EmErrorType.Success, DataType = dataType, Body = body };
        }

        public static Reply Error(EmErrorType code, string message)
        {
            return new Reply { Status = (int)code, DataType = EmDataType.Text, Body = Wire.Text(message) };
        }
    }

    internal static class DataServer
    {
        public static Reply Handle(TcpService? service, MsgHeader header, object requestObj)
        {
            try
            {
                // The body crosses the "wire" as the transport would carry it: objects serialized.
                object request = requestObj == null || requestObj is string || requestObj is byte[]
                    ? requestObj : Wire.Deserialize(Wire.Serialize(requestObj));
                if (request is AuthEntity)
                {
                    // The global data files are served from sign-in on (the data host downloads them after it).
                    GlobalDataFiles.EnsureServing();
                    return Reply.Of(EmDataType.Text, Wire.Text(SignIn.Answer((AuthEntity)request)));
                }
                if (request is UserDataInfo)
                    return Reply.Of(EmDataType.Entity, Wire.Serialize(UserDataStore.Operate((UserDataInfo)request)));
                if (service == TcpService.MacroIndicDataService && request is string)
                    return Reply.Of(EmDataType.DataSetForIndicator, Wire.IndicatorTables(header.MsgId, EdbCommands.Answer((string)request)));
                switch (header.commandType)
                {
                    case EmCommandType.ServiceFlowNotice:
                        if (request is SocketNoticeEnt)
                            return Reply.Of(EmDataType.DataSetFromDataSource, DataSources((SocketNoticeEnt)request, header.MsgId));
                        break;
                    case EmCommandType.UserInfo:
                        if (request is string)
                            return Reply.Of(EmDataType.Text, Wire.Text(UserDataStore.Sync((string)request)));
                        break;
                    case EmCommandType.BondDataJson:
                        if (request is byte[])
                            return Reply.Of(header.dataType, TextCommands.AnswerBinary((byte[])request));
                        break;
                    case EmCommandType.UserDataSend:
                        if (request is string && service == TcpService.KUserIndex)
                            return Reply.Of(EmDataType.Text, Wire.Text(IndexRequests.Answer((string)request)));
                        break;
                    case EmCommandType.IndicateQuery:
                        if (request is string)
                        {
                            byte[] tables = Wire.IndicatorTables(header.MsgId, TextCommands.AnswerIndicators((string)request));
                            return Reply.Of(header.dataType == EmDataType.StreamData ? EmDataType.StreamData : EmDataType.DataSetForIndicator, tables);
                        }
                        break;
                }
                throw new StandInException(EmErrorType.TcpRequestIllegal, string.Format("数据服务替身不处理此请求: {0} {1} {2}",
                    service, header.commandType, request == null ? "null" : request.GetType().Name));
            }
            catch (StandInException ex)
            {
                return Reply.Error(ex.Code, ex.Message);
            }
            catch (Exception ex)
            {
                QueryLogger.LogError("数据服务替身", ex);
                return Reply.Error(EmErrorType.BusinessException, ex.Message);
            }
        }

        /// <summary>
        /// One-way messages: the global data subscription and its heartbeats may be answered by a push
        /// (GlobalData); anything else is logged and dropped (nothing is pushed).
        /// </summary>
        public static Reply HandleOneWay(TcpService? service, MsgHeader header, object requestObj)
        {
            QueryLogger.LogDebug(string.Format("数据服务替身收到单向消息: {0} {1}", service, header == null ? "-" : header.commandType.ToString()));
            if (service != TcpService.ClientGlobal)
                return null;
            GlobalDataFiles.EnsureServing();
            return GlobalData.Subscribe(requestObj);
        }

        /// <summary>Table requests (DataQuery.Query/QueryStatics/QueryForPagging): one result table per DataTransmission.</summary>
        private static byte[] DataSources(SocketNoticeEnt notice, long msgId)
        {
            List<DataTransmission> requests = notice.MsgBody as List<DataTransmission>;
            if (requests == null || requests.Count == 0)
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "没有具体的请求");
            List<KeyValuePair<int, DataTable>> results = new List<KeyValuePair<int, DataTable>>();
            foreach (DataTransmission dt in requests)
            {
                int total;
                DataTable table = TableQuery.Run(StubData.LoadTable(dt.DataSource), dt.Fields, ForecastStatistics.Conditions(dt), dt.Orders,
                    dt.FirstResult, dt.MaxResult, out total);
                table = ForecastStatistics.Apply(dt, table);
                table.TableName = string.IsNullOrEmpty(dt.DataTableName) ? dt.DataSource : dt.DataTableName;
                results.Add(new KeyValuePair<int, DataTable>(total, table));
            }
            return Wire.DataSourceTables(msgId, results);
        }
    }
}

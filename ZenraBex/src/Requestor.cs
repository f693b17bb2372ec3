/*
 * Sends text commands to a server and turns the replies into tables, data sets, arrays or single
 * values. CreateRequest encodes a command, compresses it when it is large and prefixes a request
 * header. Query passes that request to ReceiveData, which picks a TCP service from the group name,
 * sends the request through a lazily created shared DataQuery, checks and decompresses the reply
 * body, and wraps it in a response object chosen by the header's format. The public helpers then
 * cast that response to the report, multi-report, indicator or file type they expect, and yield
 * null when it is some other type. Most overloads use "Bond" as the group name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using DorsaTec;
using EmSocketClient;

namespace ZenraBex
{
    /// <summary>
    /// 命令发送类
    /// </summary>
    public sealed class Requestor
    {
        /// <summary>
        /// 查询静态类,新建以支持服务端块指示器
        /// </summary>
        private static DataQuery query;
        /// <summary>
        /// 根据指令命令请求数据包
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public static byte[] CreateRequest(string cmd)
        {
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms, SerializeHelper.encoding))
                {
                    DataHeader requestHeader = new DataHeader();
                    // The command is encoded with the same encoding the writer uses, so header and
                    // body share one text encoding.
                    byte[] bCmd = SerializeHelper.encoding.GetBytes(cmd);
                    int size = bCmd.Length;
                    // Commands of 4096 bytes or more are compressed, and Compress receives the
                    // header along with the array it replaces by reference. Only the compressed
                    // length is checked against 512000. For example, a 3000-byte command is sent
                    // raw, while a 10000-byte command that compresses to 2500 bytes is sent with
                    // size 2500.
                    if (size >= 4096)
                    {
                        CompressionHelper.Compress(requestHeader, ref bCmd);
                        size = bCmd.Length;
                        if (size > 512000)
                        {
                            throw new Exception(DataConst.MaxCommandLength);
                        }
                    }
                    // The size has to be set before the header is written, because the header
                    // carries the length of the body that follows it.
                    requestHeader.size = size;
                    requestHeader.WriteToRequestStream(bw);
                    bw.Write(bCmd);
                    data = ms.ToArray();
                }
            }
            return data;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public static IResponse Query(string cmd, bool isRetry, string groupName, bool recordWorkStatus)
        {
            // When isRetry is true, a failure rebuilds and resends the command exactly once, with
            // isRetry set to false, so a second failure propagates to the caller.
            try
            {
                byte[] data = CreateRequest(cmd);
                return ReceiveData(data, groupName, recordWorkStatus);
            }
            catch (Exception e)
            {
                if(!isRetry) throw e;

                return Query(cmd, false, groupName, recordWorkStatus);
            }
        }

        /// <summary>
        /// 将返回的数据取成DataTable
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public static System.Data.DataTable GetDataTable(string cmd)
        {
            // This shortcut passes no table name and lets the column names come from the command
            // text. It uses group "Bond", records work status, sets no default for long values and
            // no format, and swallows errors, so a failure returns null.
            return Requestor.GetDataTable(cmd, null, null, "Bond", true, null, null, false);
        }

        /// <summary>
        /// 将返回的数据取成DataTable
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public static System.Data.DataTable GetDataTable(string cmd, string tableName, string columnNames)
        {
            return Requestor.GetDataTable(cmd, tableName, columnNames, "Bond", true, null, null, false);
        }

        /// <summary>
        /// 将返回的数据取成DataTable
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="columnNames"></param>
        /// <returns></returns>
        public static System.Data.DataTable GetDataTable(string cmd, string columnNames)
        {
            return Requestor.GetDataTable(cmd, null, columnNames, "Bond", true, null, null, false);
        }

        public static System.Data.DataTable GetDataTable(string cmd, string columnNames, bool recordWorkStatus)
        {
            return Requestor.GetDataTable(cmd, null, columnNames, "Bond", recordWorkStatus, null, null, false);
        }

        /// <summary>
        /// 将返回的数据取成DataTable
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="columnNames"></param>
        /// <param name="ifMaxAssignDefaultValue"></param>
        /// <returns></returns>
        public static System.Data.DataTable GetDataTable(string cmd, string columnNames, string ifMaxAssignDefaultValue, string groupName)
        {
            return Requestor.GetDataTable(cmd, null, columnNames, groupName, true, ifMaxAssignDefaultValue, null, false);
        }

        /// <summary>
        /// 将返回的数据取成DataTable
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="ifMaxAssignDefaultValue"></param>
        /// <returns></returns>
        public static System.Data.DataTable GetDataTable(string cmd, string columnNames, string ifMaxAssignDefaultValue, string groupName,
            string format, bool throwError)
        {
            return Requestor.GetDataTable(cmd, null, columnNames, groupName, true, ifMaxAssignDefaultValue, format, throwError);
        }

        /// <summary>
        /// 将返回的数据取成DataTable
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="ifMaxAssignDefaultValue"></param>
        /// <returns></returns>
        public static System.Data.DataTable GetDataTable(string cmd, string tableName, string columnNames, string groupName, bool recordWorkStatus,
            string ifMaxAssignDefaultValue, string format, bool throwError)
        {
            // The result stays null when the call fails with throwError false, when the response
            // is not a ReportResponse, or when the body is no larger than the minimum indicator
            // header size.
            System.Data.DataTable dataTable = null;
            try
            {
                // The log line starts with the command text, and each timing is appended to it
                // later. The line is written even when no table was produced.
                StringBuilder logStr = new StringBuilder(cmd, 64);
                System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
                stopwatch.Start();

                // Query is called with isRetry false, so this path never resends a command.
                IResponse response = Requestor.Query(cmd, false, groupName, recordWorkStatus);

                if (response != null)
                {
                    ReportResponse reportResponse = response as ReportResponse;
                    if (reportResponse != null)
                    {

                        stopwatch.Stop();
                        logStr.AppendFormat(",获得响应结果，耗时{0}(ms)", stopwatch.ElapsedMilliseconds);

                        // A body no larger than the minimum header size is treated as carrying no
                        // rows, and only the empty-result text is logged.
                        if (reportResponse.DataHeader.size > DataConst.ResponseIndicatorHeaderMinSize)
                        {
                            if (columnNames == null)
                            {
                                // When columnNames is null, the text 8 characters after "columns"
                                // is used: the 7 letters of the word plus one separator. For
                                // example, in "query x columns a,b" the index is 8, so the
                                // substring starts at 16 and gives "a,b". A command that begins
                                // with "columns" gives index 0, which fails the index > 0 test, so
                                // columnNames stays null.
                                int index = cmd.IndexOf("columns");
                                columnNames = index > 0 ? cmd.Substring(index + 8) : null;
                            }

                            // The stopwatch is reset so that the second timing covers only parsing
                            // and not the network round trip.
                            stopwatch.Reset();
                            stopwatch.Start();
                            dataTable = reportResponse.GetDataTable(columnNames, ifMaxAssignDefaultValue, format);
                            if (dataTable != null && tableName != null)
                            {
                                dataTable.TableName = tableName;
                            }
                            stopwatch.Stop();
                            logStr.AppendFormat(",解析成Datatable，耗时{0}(ms)", stopwatch.ElapsedMilliseconds);
                        }
                        else
                        {
                            logStr.AppendFormat("返回数据为空");
                        }
                    }
                }
                if (Logger.enable)
                {
                    Logger.Write(logStr.ToString(), "Bond");
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged only when the logger is enabled. They are rethrown only if
                // throwError is set; otherwise the method returns null.
                if (Logger.enable)
                {
                    Logger.Write(ex, "Bond");
                }
                if (throwError)
                {
                    throw ex;
                }
            }

            return dataTable;
        }
       
        /// <summary>
        /// The names are applied to the tables by position, split on commas without removing empty
        /// pieces. For "a,,c", table 0 becomes "a", table 1 keeps its name and table 2 becomes "c".
        /// Names beyond the table count are ignored. This overload does replace column names, and
        /// it swallows errors.
        /// </summary>
        public static System.Data.DataSet GetDataSet(string cmd, string tableNames)
        {
            System.Data.DataSet dataSet = GetDataSet(cmd, null, true, "Bond", null, false);
            if (tableNames != null)
            {
                int count;
                if (dataSet != null && (count = dataSet.Tables.Count) > 0)
                {
                    IList<string> tableNameList = tableNames.Split(new char[] { ',' });
                    for (int i = 0; i < tableNameList.Count; i++)
                    {
                        string name = tableNameList[i];
                        if (name != null && name.Length > 0 && i < count)
                        {
                            dataSet.Tables[i].TableName = name;
                        }
                    }
                }
            }
            return dataSet;
        }
        /// <summary>
        /// 将返回的数据取成DataSet
        /// 缺陷：无法处理排列不规则的字符串, 形如 a,bb#a,b,c#a
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="fullStringDict">需要全显示的DataTable Position-Size,  -1表示全显示</param>
        /// <param name="needReplaceColumns">是否需要替换columns</param>
        /// <returns></returns>
        public static System.Data.DataSet GetDataSet(string cmd, Dictionary<int, string> fullStringDict, bool needReplaceColumns, string groupName, string format)
        {
            // This overload passes false for throwExeception, so any failure yields a null data
            // set.
            return Requestor.GetDataSet(cmd, fullStringDict, needReplaceColumns, groupName, format, false);
        }

        /// <summary>
        /// 将返回的数据取成DataSet
        /// 缺陷：无法处理排列不规则的字符串, 形如 a,bb#a,b,c#a
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="fullStringDict">需要全显示的DataTable Position-Size,  -1表示全显示</param>
        /// <param name="needReplaceColumns">是否需要替换columns</param>
        /// <returns></returns>
        public static System.Data.DataSet GetDataSet(string cmd, Dictionary<int, string> fullStringDict, bool needReplaceColumns, string groupName, string format, bool throwExeception)
        {
            // The result stays null on a swallowed error or when the response is not a
            // ReportsResponse.
            System.Data.DataSet dataSet = null;
            try
            {
                IResponse response = Query(cmd, false, groupName, true);
                if (response != null)
                {
                    ReportsResponse reportsResponse = response as ReportsResponse;
                    if (reportsResponse != null)
                    {
                        Dictionary<int, string> replacedDict = null;

                        // This builds a map from each sub-command's position to the column text
                        // that follows "columns" in it, using the same 8-character offset as
                        // GetDataTable. Empty parts are removed by the split, so the positions
                        // count only non-empty sub-commands. For example, "a columns x#b#c columns
                        // y" gives {0:"x", 2:"y"}.
                        if (needReplaceColumns && cmd.Contains("columns"))
                        {
                            string part = null;
                            string[] parts = StringHelper.SplitString(cmd, '#');
                            if (parts != null)
                            {
                                replacedDict = new Dictionary<int, string>();
                                for (int i = 0; i < parts.Length; i++)
                                {
                                    part = parts[i];
                                    if (part.Contains("columns"))
                                    {
                                        int index = part.IndexOf("columns");
                                        if (index > 0)
                                        {
                                            replacedDict.Add(i, part.Substring(index + 8));
                                        }
                                    }
                                }
                            }
                        }

                        dataSet = reportsResponse.GetDataSet(fullStringDict, replacedDict, format);
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike GetDataTable, which always logs under "Bond", this method logs errors
                // under the caller's group name.
                if (Logger.enable)
                {
                    Logger.Write(ex, groupName);
                }

                if (throwExeception)
                {
                    throw ex;
                }
            }
            return dataSet;
        }

        /// <summary>
        /// 异步绑定数据源 (no column names, full-string default or format).
        /// </summary>
        public static void AsyncBindDataSource<T>(string cmd, Action<T> bindAction, string groupName)
            where T : System.ComponentModel.IListSource
        {
            // This overload forwards null for column names, the long-value default and the format.
            AsyncBindDataSource<T>(cmd, bindAction, groupName, null, null, null);
        }

        /// <summary>
        /// 异步绑定数据源
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="cmd"></param>
        /// <param name="bindAction"></param>
        /// <param name="groupName"></param>
        /// <param name="columnNames"></param>
        /// <param name="ifMaxAssignDefaultValue"></param>
        /// <param name="format"></param>
        public static void AsyncBindDataSource<T>(string cmd, Action<T> bindAction, string groupName, string columnNames, string ifMaxAssignDefaultValue, string format)
            where T : System.ComponentModel.IListSource
        {
            // The context is captured on the calling thread so that bindAction later runs there.
            // Callers therefore need a thread that has a SynchronizationContext, such as a UI
            // thread, because Post is called on it.
            System.Threading.SynchronizationContext mainContext = System.Threading.SynchronizationContext.Current;
            Action<System.Threading.SynchronizationContext> outerAction = delegate(System.Threading.SynchronizationContext context)
            {
                System.ComponentModel.IListSource listSource = null;
                // A command containing '#' is treated as several sub-commands and goes to
                // GetDataSet. When a long-value default is given, every sub-command index gets
                // that same value. Column names are not replaced on this path, because
                // needReplaceColumns is false.
                if (cmd.Contains("#"))
                {
                    Dictionary<int, string> fullDict = null;
                    if (ifMaxAssignDefaultValue != null)
                    {
                        string[] cmds = StringHelper.SplitString(cmd, '#');
                        if (cmds != null && cmds.Length > 0)
                        {
                            fullDict = new Dictionary<int, string>();
                            for (int i = 0; i < cmds.Length; i++)
                            {
                                fullDict.Add(i, ifMaxAssignDefaultValue);
                            }
                        }
                    }
                    listSource = GetDataSet(cmd, fullDict, false, groupName, format);
                }
                else
                {
                    // The single-command path passes throwError false, so a failure hands null to
                    // bindAction.
                    listSource = GetDataTable(cmd, columnNames, ifMaxAssignDefaultValue, groupName, format, false);
                }

                // The result is passed as the Post state and cast to T on the captured context's
                // thread. T must therefore be compatible with DataSet on the '#' path and with
                // DataTable on the other path.
                context.Post(delegate(object data)
                {
                    if (bindAction != null)
                    {
                        bindAction((T)data);
                    }
                }, listSource);
            };

            // BeginInvoke runs the fetch on a thread-pool thread and returns at once, with no
            // completion callback.
            outerAction.BeginInvoke(mainContext, null, null);
        }


        /// <summary>
        /// 用Socket获取数据,可能抛异常
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private static IResponse ReceiveData(byte[] data, string groupName, bool recordWorkStatus)
        {
            IResponse response = null;

            // The shared DataQuery is created on first use and reused by every later request.
            if (query == null)
            {
                lock (typeof(Requestor))
                    query = new DataQuery();
            }
            // The group name picks the service, ignoring case: "Index" maps to Indicator, "Matlab"
            // maps to Matlab, and any other name, including null, maps to Bond.
            TcpService service = string.Equals(groupName, "Index", StringComparison.OrdinalIgnoreCase) ? TcpService.Indicator :
                                (string.Equals(groupName, "Matlab", StringComparison.OrdinalIgnoreCase) ? TcpService.Matlab : TcpService.Bond);

            // The reply bytes replace the request array, and everything below parses the reply.
            data = query.QueryBond(service, data, recordWorkStatus);

            using (MemoryStream readMemory = new MemoryStream(data))
            {
                using (BinaryReader br = new BinaryReader(readMemory, SerializeHelper.encoding))
                {
                    DataHeader responseHeader = new DataHeader();
                    System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
                    // The header is read first, so the stream position afterwards marks where the
                    // body begins.
                    responseHeader.ReadFromResponseStream(br);

                    if (responseHeader.statusCode == StatusCode.Success)
                    {
                        // The header's format decides which response class is created. The body
                        // bytes are attached only after they have been checked and decompressed.
                        response = ResponseFactory.GetResponse(responseHeader.format);      //按确切类型创建响应对象于response中
                        response.DataHeader = responseHeader;

                        int size = responseHeader.size;     //用responseHeader.size读这类对象.
                        int offset = (int)readMemory.Position;
                        // The declared size must fit in the bytes left after the header. For
                        // example, in a 1000-byte reply with a 20-byte header, a size of 990
                        // throws, while a size of 980 is accepted. Any bytes past the declared
                        // size are ignored.
                        if (size < 0 || size > data.Length - offset)
                        {
                            throw new Exception("获取数据时失败，响应数据长度无效:" + size.ToString());
                        }

                        byte[] dataContent = new byte[size];    //创建保存响应数据的缓冲区
                        Buffer.BlockCopy(data, offset, dataContent, 0, size);

                        StringBuilder logStr = new StringBuilder(80);
                        logStr.AppendFormat("除去包头，接收到数据大小:{0}(b)", size.ToString());

                        // Despite its name, oldSize holds the decompressed length, and the ratio
                        // is decompressed size divided by received size. For example, 2000 bytes
                        // that expand to 8000 bytes log a ratio of 4.
                        if (responseHeader.compressType != CompressType.None)
                        {
                            stopwatch.Start();
                            dataContent = CompressionHelper.DeCompress(responseHeader.compressType, dataContent);
                            stopwatch.Stop();

                            int oldSize = dataContent.Length;
                            logStr.AppendFormat(",采用{0}解压后大小：{1}(b), 耗时：{2}(ms)，压缩比：{3}",
                                responseHeader.compressType.ToString(), oldSize.ToString(), stopwatch.ElapsedMilliseconds.ToString(), (oldSize * 1.0 / size).ToString());
                        }
                        if (Logger.enable)
                        {
                            Logger.Write(logStr.ToString(), "Bond");
                        }
                        response.ResponseBytes = dataContent;
                    }
                    else
                    {
                        // A status other than Success throws with the numeric code. Query resends
                        // the request in that case only when it was called with isRetry true.
                        throw new Exception("获取数据时失败，错误码:" + ((byte)(responseHeader.statusCode)).ToString());
                    }
                }
            }
            return response;
        }

        /// <summary>
        /// 根据指令获取值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public static T GetObject<T>(string cmd)
            where T : IConvertible
        {
            return GetObject<T>(cmd, "Bond");
        }

        /// <summary>
        /// 根据指令获取值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public static T GetObject<T>(string cmd, string groupName)
            where T : IConvertible
        {
            // Only the first element is used. When the array is null or empty, which includes
            // swallowed errors because throwError is false, the helper's default value for T is
            // returned.
            T value;

            T[] array = GetArray<T>(cmd, groupName, false);
            if (array != null && array.Length > 0)
            {
                value = array[0];
            }
            else
            {
                value = (T)DataTypeHelper.GetDefalutValue(typeof(T));
            }
            return value;
        }

        /// <summary>
        /// 根据指令获取一个数组
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public static T[] GetArray<T>(string cmd)
            where T : IConvertible
        {
            return GetArray<T>(cmd, "Bond", false);
        }

        /// <summary>
        /// 根据指令获取一个数组
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public static T[] GetArray<T>(string cmd, string groupName)
            where T : IConvertible
        {
            return GetArray<T>(cmd, groupName, false);
        }

        /// <summary>
        /// 根据指令获取一个数组
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public static T[] GetArray<T>(string cmd, string groupName, bool throwError)
            where T : IConvertible
        {
            // Returns null when the response is not an IndicatorResponse, or when an error occurs
            // and throwError is false. Errors are logged even when Logger.enable is off.
            T[] data = null;
            try
            {
                IResponse response = Query(cmd, false, groupName, true);
                if (response != null)
                {
                    IndicatorResponse indicatorResponse = response as IndicatorResponse;
                    if (indicatorResponse != null)
                    {
                        data = indicatorResponse.GetArray<T>();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex, groupName);
                if (throwError)
                {
                    throw ex;
                }
            }
            return data;
        }

        /// <summary>
        /// An indicator response yields its single object, and a file response yields its raw
        /// bytes. Any other response type yields null. Errors are logged and always rethrown.
        /// </summary>
        public static object GetObject(string cmd, string groupName)
        {
            object value = null;
            try
            {
                IResponse response = Query(cmd, false, groupName, true);
                if (response != null)
                {
                    IndicatorResponse indicatorResponse = response as IndicatorResponse;
                    if (indicatorResponse != null)
                    {
                        value = indicatorResponse.GetObject();
                    }
                    else
                    {
                        FileResponse fileResponse = response as FileResponse;
                        if (fileResponse != null)
                            value = fileResponse.ResponseBytes;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex, groupName);
                throw ex;
            }
            return value;
        }
    }

}

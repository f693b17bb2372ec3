/*
 * Decodes the byte payload of a `SocketMessageStatus` into whatever the caller asks for: a
 * `MessageEntity`, a `DataSet`, a UTF-8 string, the raw bytes, or a list of `PagingData`.
 * `GetResponseObjByType` is the only public entry point and hands off to one private decoder per
 * `EmDataType`. Two of those decoders deserialize a `MessageEntity` through `ToDeserialize`. Two
 * others walk a custom binary layout with a `BinaryReader`, sharing `GetColumns` for the column
 * header and `BuildNewRow` for each record, where the static sentinel fields mark missing values.
 * Every decoder logs through `QueryLog`, and the entity, `DataSet` and data-source paths also pass
 * the server's time to `DataQuery.SetSysTime`.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Data;
using LanraVel;
using LanraVel.Utils;
using ZenraBex;
using EmSocketClient;

namespace DorsaTec
{
    public class DataTypeFormat
    {
        /// <summary>
        /// Sentinel values that mark a missing field. When `BuildNewRow` reads one of the sentinels
        /// it compares against, it leaves that cell unassigned, so the cell keeps the `DBNull` a
        /// new `DataRow` starts with.
        /// </summary>
        public static readonly byte NullByte = System.Byte.MaxValue;                //255
        public static readonly ushort NullUInt16 = System.UInt16.MaxValue;          // 	65535
        public static readonly Int16 NullInt16 = System.Int16.MaxValue;             // 32,767
        public static readonly UInt32 NullUInt32 = System.UInt32.MaxValue;          //4,294,967,295
        public static readonly Int32 NullInt32 = System.Int32.MaxValue;             // 2,147,483,647
        public static readonly UInt64 NullUInt64 = System.UInt64.MaxValue;          // 18,446,744,073,709,551,615
        public static readonly Int64 NullInt64 = System.Int64.MaxValue;             // 9,223,372,036,854,775,807

        /// <summary>
        /// The three floating types share the sentinel 7E+28. The float check compares the bits
        /// read from the stream with `7E+28f` exactly, so a writer must emit that same
        /// single-precision value.
        /// </summary>
        public static readonly float NullFloat = 7E+28f;         // 7E+28
        public static readonly Double NullDouble = 7E+28;        // 7E+28
        public static readonly Decimal NullDecimal = 7E+28m;     // 7E+28

        /// <summary>
        /// A `DateTime` column holding `DateTime.MaxValue` after parsing is treated as missing.
        /// </summary>
        public static readonly DateTime NullDateTime = DateTime.MaxValue;

        /// <summary>
        /// Returns null when there is no payload at all; otherwise the result's runtime type
        /// depends on `dType`, so callers must cast to match the type they requested.
        /// </summary>
        public static object GetResponseObjByType(EmDataType dType, SocketMessageStatus msg)
        {
            if (msg.ResponseBytes == null) return null;
            try
            {

                switch (dType)
                {
                    case EmDataType.Entity:
                        return ToMsgEnt(msg);
                    case EmDataType.DataSet:
                        return MsgEntToDataSet(msg);
                    case EmDataType.Text:
                        // Passing "-" makes `QueryLog` fall back to `msg.ServiceQueryTime` for its
                        // service-time value.
                        QueryLog(msg.MessageID.ToString(), msg, "-");
                        return Encoding.UTF8.GetString(msg.ResponseBytes);
                    case EmDataType.DataSetForIndicator:
                        return GetIndicateData(msg);
                    case EmDataType.DataSetFromDataSource:
                        return GetDatasourceData(msg);
                    default:
                        // Unknown data types are logged and returned as the undecoded byte array.
                        QueryLog(msg.MessageID.ToString(), msg, "-");
                        return msg.ResponseBytes;
                }
            }
            catch (Exception e)
            {
                // Every decoding failure ends up here, including exceptions rethrown by the
                // private decoders and stream underruns, and it surfaces as a single
                // `EmQueryException` of type `TransMsgError` carrying only the original message
                // text.
                throw new EmQueryException(EmErrorType.TransMsgError, e.Message);
            }
        }

        /// <summary>
        /// The whole payload is one serialized `MessageEntity`; its `SysDateTime` is pushed to
        /// `DataQuery` before logging, and its `Tag` is logged as the service-time value.
        /// </summary>
        private static MessageEntity ToMsgEnt(SocketMessageStatus msg)
        {
            try
            {
                MessageEntity msgEnt = msg.ResponseBytes.ToDeserialize<MessageEntity>();
                DataQuery.SetSysTime(msgEnt.SysDateTime);
                QueryLog(msg.MessageID.ToString(), msg, msgEnt.Tag);
                return msgEnt;
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// 将message的msgbody转成dataset
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private static DataSet MsgEntToDataSet(SocketMessageStatus msg)
        {
            try
            {
                DataSet dst = new DataSet();
                string tableNames = string.Empty;
                MessageEntity msgEnt = msg.ResponseBytes.ToDeserialize<MessageEntity>();

                DataQuery.SetSysTime(msgEnt.SysDateTime);
                // `MsgBody` must be a dictionary mapping table name to serialized `DataTable`; any
                // other body makes `tableMaps` null, the `foreach` throws, and the caller wraps
                // the error.
                Dictionary<string, byte[]> tableMaps = msgEnt.MsgBody as Dictionary<string, byte[]>;
                foreach (string key in tableMaps.Keys)
                {
                    // Builds a comma-joined name list for the log, for example tables A then B
                    // give "A,B".
                    if (tableNames != string.Empty) tableNames += ",";
                    tableNames += key;

                    // Each dictionary value is deserialized independently, and tables are added in
                    // the dictionary's enumeration order.
                    DataTable table = (tableMaps[key]).ToDeserialize<DataTable>();
                    dst.Tables.Add(table);
                }
                QueryLog(tableNames, msg, msgEnt.Tag);
                return dst;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Layout: an Int64 message id, then length-prefixed tables back to back until the stream
        /// ends; no table count is sent.
        /// </summary>
        private static DataSet GetIndicateData(SocketMessageStatus msg)
        {
            try
            {
                DataSet data = new DataSet();
                using (MemoryStream ms = new MemoryStream(msg.ResponseBytes))
                {
                    using (BinaryReader br = new BinaryReader(ms, Encoding.UTF8))
                    {

                        long messageId = br.ReadInt64();

                        // Any trailing bytes that do not form a complete table raise an
                        // end-of-stream error, which the caller wraps.
                        while (br.BaseStream.Position < br.BaseStream.Length)
                        {
                            DataTable dt = BirToIndicatortTable(br);
                            data.Tables.Add(dt.Copy());
                        }
                        // The message id read from the payload is logged as the service-time
                        // value.
                        QueryLog(msg.MessageID.ToString(), msg, messageId);
                        return data;
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Layout: an Int64 message id, a length-prefixed system-time string and an Int32 table
        /// count. Then, per table, come its name, the Int32 total record count, the Int32 count of
        /// records actually sent, and the table body.
        /// </summary>
        private static List<PagingData> GetDatasourceData(SocketMessageStatus msg)
        {
            try
            {
                List<PagingData> data = new List<PagingData>();
                string ds_name = string.Empty;
                using (MemoryStream ms = new MemoryStream(msg.ResponseBytes))
                {
                    using (BinaryReader br = new BinaryReader(ms, Encoding.UTF8))
                    {
                        PagingData item;
                        int RecordCount;
                        string SysTime;
                        // 读取消息ID
                        long messageId = br.ReadInt64();

                        // 读取系统时间
                        SysTime = br.ReadString();

                        // 读取表格数
                        int tableCount = br.ReadInt32();

                        // Tables carry no byte length, so each body must be consumed exactly,
                        // column header included, for the next table's name to be read from the
                        // right position.
                        for (int i = 0; i < tableCount; i++)
                        {
                            item = new PagingData();
                            // 读取表格名字
                            ds_name = br.ReadString();

                            // 读取数据集总记录数
                            item.Total = br.ReadInt32();

                            // 读取记录数
                            RecordCount = br.ReadInt32();

                            // 读取数据集数据
                            item.ResultData = BirConvertDatasurceTable(br, RecordCount);
                            // The table name is set after parsing because
                            // `BirConvertDatasurceTable` builds an unnamed table.
                            item.ResultData.TableName = ds_name;
                            data.Add(item);
                        }
                        // The system time is applied only after every table has parsed, so a
                        // failure partway leaves `DataQuery` untouched.
                        DataQuery.SetSysTime(SysTime);
                        // Only the last table's name is logged, and it is an empty string when
                        // `tableCount` is 0.
                        QueryLog(ds_name, msg, messageId);
                    }

                }
                return data;
            }
            catch
            {
                throw;
            }
        }

        #region ** 数据解析
        private static void QueryLog(string requestName, SocketMessageStatus msg, object serviceSpanTime)
        {
            // Logging errors are swallowed so that a logging problem never fails the response
            // being decoded.
            try
            {
                TimeSpan span = DateTime.Now - msg.RequestTime;
                int time = Convert.ToInt32(span.TotalMilliseconds);
                // Integer division truncates, for example 3000 bytes log as 2K.
                int kb = msg.ResponseBytes.Length / 1024;

                string rbegin = msg.RequestTime.ToString("HH:mm:ss.fff");
                if (serviceSpanTime == null || serviceSpanTime.ToString() == "-")
                {
                    serviceSpanTime = msg.ServiceQueryTime.ToString();
                }
                string rservice = (msg.BeginSendTime == DateTime.MinValue ? "" : msg.BeginSendTime.ToString("mm:ss.fff"));

                QueryLogger.LogInfo(string.Format("【{0}】rec:{1}b({2}K),time:{3}", msg.ServiceName, msg.RecBytesLen, kb, time));

            }
            catch
            {

            }
        }

        /// <summary>
        /// Reads the column header, then rows until `recordCount` rows exist or the stream ends.
        /// </summary>
        private static DataTable BirConvertDatasurceTable(BinaryReader reader, int recordCount)
        {
            try
            {
                DataTable FTable = new DataTable();
                List<DataType> columns = GetColumns(reader, ref FTable);

                // The header has already been consumed at this point, which keeps the stream
                // aligned for the next table even when no rows are sent.
                if (recordCount == 0) return FTable;

                while (reader.BaseStream.Position < reader.BaseStream.Length)
                {
                    BuildNewRow(reader, FTable, columns);
                    // Stopping at `recordCount` is what leaves the next table's bytes unread,
                    // because the body has no length prefix of its own.
                    if (FTable.Rows.Count >= recordCount)
                    {
                        break;
                    }
                }
                return FTable;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The Int64 prefix counts the bytes after itself, so the table ends at the prefix's end
        /// position plus `len`. For example, a prefix that ends at position 16 with `len` 50 ends
        /// the table at 66, where the next prefix starts.
        /// </summary>
        private static DataTable BirToIndicatortTable(BinaryReader br)
        {
            DataTable FTable = new DataTable();

            long len = br.ReadInt64();
            long tableendpos = len + br.BaseStream.Position;
            string tableName = br.ReadString();
            FTable.TableName = tableName;
            List<DataType> FColumnsType = GetColumns(br, ref FTable);

            // Rows are read until the byte budget is used up; a row that overruns it is still
            // completed.
            while (br.BaseStream.Position < tableendpos)
            {
                BuildNewRow(br, FTable, FColumnsType);
            }
            return FTable;
        }

        /// <summary>
        /// The Int16 header value is a byte length, not a column count. Each column is a
        /// length-prefixed name plus one type byte, so "Id" (1+2+1) and "Name" (1+4+1) give `fs` =
        /// 10.
        /// </summary>
        private static List<DataType> GetColumns(BinaryReader br, ref DataTable FTable)
        {
            Int16 fs = br.ReadInt16();
            long len = 0;
            List<DataType> FColumnsType = new System.Collections.Generic.List<DataType>();

            long setpos = br.BaseStream.Position;
            // The byte count is updated after each column, so reading stops at the first column
            // that reaches or passes `fs`; `fs` ≤ 0 yields no columns.
            while (len < fs)
            {
                string fi_name = br.ReadString();
                int tyIdx = br.ReadByte();
                // The type byte is turned into a `DataType` through its numeric string, and
                // `dataTypeMappings` then supplies the CLR type for the column.
                DataType dt = (DataType)System.Enum.Parse(typeof(DataType), tyIdx.ToString());

                Type trueType = DataTypeHelper.dataTypeMappings[dt];
                len = br.BaseStream.Position - setpos;

                FTable.Columns.Add(fi_name, trueType);
                FColumnsType.Add(dt);
            }
            return FColumnsType;
        }

        /// <summary>
        /// Fields are read in column order with no per-field markers, so the column types must
        /// match the writer's byte layout exactly.
        /// </summary>
        private static void BuildNewRow(BinaryReader br, DataTable FTable, List<DataType> FColumnsType)
        {
            DataRow FCurrentRecord = FTable.NewRow();

            for (int i = 0; i < FColumnsType.Count; i++)
            {
                switch (FColumnsType[i])
                {
                    // Strings are stored as read, so an empty string stays empty rather than
                    // becoming `DBNull`.
                    case DataType.String:
                        FCurrentRecord[i] = br.ReadString();
                        break;
                    case DataType.Float:
                        Single fvalue = br.ReadSingle();
                        if (fvalue != Single.MinValue && fvalue != NullFloat)
                            FCurrentRecord[i] = fvalue;
                        break;
                    case DataType.Double:
                        Double dvalue = br.ReadDouble();
                        if (dvalue != Double.MinValue && dvalue != NullDouble)
                            FCurrentRecord[i] = dvalue;
                        break;
                    case DataType.Decimal:
                        Decimal decValue = br.ReadDecimal();
                        if (decValue != System.Decimal.MinValue && decValue != NullDecimal)
                            FCurrentRecord[i] = decValue;
                        break;
                    case DataType.Bool:
                        FCurrentRecord[i] = br.ReadBoolean();
                        break;
                    case DataType.Byte:
                        FCurrentRecord[i] = br.ReadByte();
                        break;
                    // Byte arrays are an Int32 length followed by that many bytes.
                    case DataType.ByteArray:
                        int byLenght = br.ReadInt32();
                        FCurrentRecord[i] = br.ReadBytes(byLenght);
                        break;
                    // The reader was built with UTF-8, so one char can take one to four bytes of
                    // the stream.
                    case DataType.Char:
                        FCurrentRecord[i] = br.ReadChar();
                        break;
                    // Dates travel as strings parsed with `Convert.ToDateTime`; an empty string or
                    // `DateTime.MaxValue` leaves the cell `DBNull`.
                    case DataType.DateTime:
                        string dt = br.ReadString();
                        if (!string.IsNullOrEmpty(dt))
                        {
                            DateTime d = Convert.ToDateTime(dt);
                            if (d != NullDateTime)
                            {
                                FCurrentRecord[i] = Convert.ToDateTime(dt);
                            }
                        }
                        break;
                    case DataType.Short:
                        Int16 rvl16 = br.ReadInt16();
                        if (rvl16 != System.Int16.MinValue && rvl16 != NullInt16)
                        {
                            FCurrentRecord[i] = rvl16;
                        }
                        break;
                    case DataType.Int:
                        // Int values travel as a 4-byte Int32.
                        Int32 rvl32 = br.ReadInt32();
                        if (rvl32 != System.Int32.MinValue && rvl32 != NullInt32)
                        {
                            FCurrentRecord[i] = rvl32;
                        }
                        break;
                    case DataType.Long:
                        Int64 rvl64 = br.ReadInt64();
                        if (rvl64 != System.Int64.MinValue && rvl64 != NullInt64)
                        {
                            FCurrentRecord[i] = rvl64;
                        }
                        break;
                    case DataType.UShort:
                        // Values are read as signed 16-bit; the bits are compared with NullUInt16 (65535)
                        // as unsigned, so both that sentinel and Int16.MinValue are treated as
                        // missing.
                        Int16 uint16 = br.ReadInt16();
                        if (uint16 != System.Int16.MinValue && unchecked((UInt16)uint16) != NullUInt16)
                        {
                            FCurrentRecord[i] = uint16;
                        }
                        break;
                    case DataType.UInt:
                        // Read as signed Int32 and its bits compared against NullUInt32 (4,294,967,295)
                        // as unsigned; both that sentinel and Int32.MinValue map to a missing
                        // value.
                        Int32 rvlUint = br.ReadInt32();
                        if (rvlUint != System.Int32.MinValue && unchecked((UInt32)rvlUint) != NullUInt32)
                        {
                            FCurrentRecord[i] = rvlUint;
                        }
                        break;
                    // Read as a signed Int64 and checked against `Int64.MinValue` and `NullInt64`.
                    case DataType.ULong:
                        Int64 rvlunt64 = br.ReadInt64();
                        if (rvlunt64 != System.Int64.MinValue && rvlunt64 != NullInt64)
                        {
                            FCurrentRecord[i] = rvlunt64;
                        }
                        break;
                    // Other types read no bytes, so a writer must not emit any data for such a
                    // column.
                    default:
                        break;
                }
            }
            // The row is appended even when every cell stayed `DBNull`.
            FTable.Rows.Add(FCurrentRecord);
        }

        #endregion


    }
}

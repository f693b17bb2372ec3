// Stand-in for the product's data-server transport (EmSocketClient), which cannot be had here.
// Reply encodings: the table formats DorsaTec.DataTypeFormat reads (DataSetFromDataSource,
// DataSetForIndicator), BinaryFormatter objects (Entity) and UTF-8 text.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using ZenraBex;

namespace EmSocketClient.StandIn
{
    internal static class Wire
    {
        public const double NullDouble = 7E+28;

        public static byte[] Text(string text)
        {
            return Encoding.UTF8.GetBytes(text ?? string.Empty);
        }

        public static byte[] Serialize(object obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                new BinaryFormatter().Serialize(ms, obj);
                return ms.ToArray();
            }
        }

        public static object Deserialize(byte[] bytes)
        {
            using (MemoryStream ms = new MemoryStream(bytes))
                return new BinaryFormatter().Deserialize(ms);
        }

        /// <summary>
        /// DataSetFromDataSource: Int64 message id, server time, Int32 table count, then per table its
        /// name, Int32 total rows (before paging), Int32 rows sent, column header and rows.
        /// </summary>
        public static byte[] DataSourceTables(long msgId, IList<KeyValuePair<int, DataTable>> tables)
        {
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter bw = new BinaryWriter(ms, Encoding.UTF8))
            {
                bw.Write(msgId);
                bw.Write(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
                bw.Write(tables.Count);
                foreach (KeyValuePair<int, DataTable> t in tables)
                {
                    bw.Write(t.Value.TableName);
                    bw.Write(t.Key);
                    bw.Write(t.Value.Rows.Count);
                    WriteTable(bw, t.Value);
                }
                bw.Flush();
                return ms.ToArray();
            }
        }

        /// <summary>DataSetForIndicator: Int64 message id, then per table an Int64 length and name, column header, rows.</summary>
        public static byte[] IndicatorTables(long msgId, IList<DataTable> tables)
        {
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter bw = new BinaryWriter(ms, Encoding.UTF8))
            {
                bw.Write(msgId);
                foreach (DataTable table in tables)
                {
                    using (MemoryStream part = new MemoryStream())
                    using (BinaryWriter pw = new BinaryWriter(part, Encoding.UTF8))
                    {
                        pw.Write(table.TableName);
                        WriteTable(pw, table);
                        pw.Flush();
                        bw.Write(part.Length);
                        bw.Write(part.ToArray());
                    }
                }
                bw.Flush();
                return ms.ToArray();
            }
        }

        /// <summary>Int16 byte length of the column list (name, type code), then the rows.</summary>
        private static void WriteTable(BinaryWriter bw, DataTable table)
        {
            DataType[] types = new DataType[table.Columns.Count];
            using (MemoryStream header = new MemoryStream())
            using (BinaryWriter hw = new BinaryWriter(header, Encoding.UTF8))
            {
                for (int i = 0; i < types.Length; i++)
                {
                    types[i] = CodeOf(table.Columns[i].DataType);
                    hw.Write(table.Columns[i].ColumnName);
                    hw.Write((byte)types[i]);
                }
                hw.Flush();
                bw.Write((short)header.Length);
                bw.Write(header.ToArray());
            }
            foreach (DataRow row in table.Rows)
            {
                for (int i = 0; i < types.Length; i++)
                {
                    object v = row[i];
                    bool isNull = v == DBNull.Value;
                    switch (types[i])
                    {
                        case DataType.Int: bw.Write(isNull ? int.MaxValue : (int)v); break;
                        case DataType.Long: bw.Write(isNull ? long.MaxValue : (long)v); break;
                        case DataType.Double: bw.Write(isNull ? NullDouble : (double)v); break;
                        case DataType.Bool: bw.Write(!isNull && (bool)v); break;
                        case DataType.DateTime: bw.Write(isNull ? string.Empty : ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)); break;
                        default: bw.Write(isNull ? string.Empty : Convert.ToString(v, CultureInfo.InvariantCulture)); break;
                    }
                }
            }
        }

        private static DataType CodeOf(Type type)
        {
            if (type == typeof(int)) return DataType.Int;
            if (type == typeof(long)) return DataType.Long;
            if (type == typeof(double)) return DataType.Double;
            if (type == typeof(bool)) return DataType.Bool;
            if (type == typeof(DateTime)) return DataType.DateTime;
            return DataType.String;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using DorsaTec;
using EmSocketClient;
using LanraVel;
using Xunit;
using ZenraBex;

namespace Client.Tests.DorsaTec
{
    /// <summary>Table queries through DataQuery, answered by the data-server stand-in from stubs/data/tables.</summary>
    public class DataQueryTests
    {
        private static DataTransmission Prices()
        {
            DataTransmission dt = new DataTransmission { DataSource = "IND_STOCKDAILYPRICE", Fields = new[] { "CODE", "TDATE", "CLOSE" } };
            dt.Filters.Add(Expression.In("CODE", new object[] { "600901.SH", "000902.SZ" }));
            dt.Filters.Add(Expression.Ge("TDATE", new DateTime(2024, 1, 3)));
            dt.Orders.Add(Order.Desc("CLOSE"));
            return dt;
        }

        [Fact]
        public void PagedQueryReturnsTheFilteredOrderedPage()
        {
            DataTransmission dt = Prices();
            dt.FirstResult = 2;
            dt.MaxResult = 3;

            PagingData page = new DataQuery().QueryForPagging(dt);

            Assert.Equal(8, page.Total);
            Assert.Equal(1, page.PageIndex);
            Assert.Equal("IND_STOCKDAILYPRICE", page.ResultData.TableName);
            Assert.Equal(new[] { "CODE", "TDATE", "CLOSE" }, page.ResultData.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(new[] { 22.40, 21.88, 5.25 }, page.ResultData.Rows.Cast<DataRow>().Select(r => (double)r["CLOSE"]));
            Assert.Equal(new DateTime(2024, 1, 5), page.ResultData.Rows[2]["TDATE"]);
        }

        [Fact]
        public void PageBeyondTheEndIsEmptyButKeepsTheTotal()
        {
            DataTransmission dt = Prices();
            dt.FirstResult = 100;
            dt.MaxResult = 10;

            PagingData page = new DataQuery().QueryForPagging(dt);

            Assert.Equal(8, page.Total);
            Assert.Equal(0, page.ResultData.Rows.Count);
            Assert.Equal(11, page.PageIndex);
        }

        [Fact]
        public void SeveralRequestsGiveOneTableEachAndNullCellsStayEmpty()
        {
            DataTransmission indexes = new DataTransmission { DataSource = "IND_SECUINFO", DataTableName = "indexes" };
            indexes.Filters.Add(Expression.Eq("SECURITYTYPE", "指数"));
            DataTransmission days = new DataTransmission { DataSource = "MOD_TRADEDATE", DataTableName = "days" };
            days.Filters.Add(Expression.And(Expression.Eq("TEXCH", "CNSESH"), Expression.Between("DAT_TDATE", "2024-01-03", "2024-01-05")));

            DataSet result = new DataQuery().Query(new List<DataTransmission> { indexes, days });

            Assert.Equal(2, result.Tables["indexes"].Rows.Count);
            Assert.Equal(DBNull.Value, result.Tables["indexes"].Rows[0]["TOTALSHARE"]);
            Assert.Equal(3, result.Tables["days"].Rows.Count);
        }

        [Fact]
        public void AsyncStatisticsQueryHandsTheTablesToTheHandler()
        {
            ResultData received = null;
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                DataTransmission dt = new DataTransmission { DataSource = "IND_SECUINFO" };
                dt.Filters.Add(Expression.Like("SECURITYSHORTNAME", "示例%"));
                new DataQuery().QueryStatics(dt, r => { received = r; done.Set(); });
                Assert.True(done.WaitOne(10000));
            }
            Assert.Equal(ResultCode.Success, received.ErrCode);
            Assert.Equal(3, received.Data.Tables[0].Rows.Count);
        }

        [Fact]
        public void UnknownSourceOrColumnIsRefusedAsAConditionError()
        {
            EmQueryException table = Assert.Throws<EmQueryException>(() => new DataQuery().QueryStatics(new DataTransmission { DataSource = "NO_SUCH_TABLE" }));
            DataTransmission badColumn = new DataTransmission { DataSource = "IND_SECUINFO" };
            badColumn.Orders.Add(Order.Asc("NO_SUCH_COLUMN"));
            EmQueryException column = Assert.Throws<EmQueryException>(() => new DataQuery().QueryStatics(badColumn));

            Assert.Equal(EmErrorType.ENT_CONDITION_ERROR, table.ErrorType);
            Assert.Contains("NO_SUCH_TABLE", table.Message);
            Assert.Equal(EmErrorType.ENT_CONDITION_ERROR, column.ErrorType);
        }

        [Fact]
        public void RequestsWithoutSourceOrWithTheSameTableNameAreRejectedBeforeSending()
        {
            List<DataTransmission> twins = new List<DataTransmission>
            {
                new DataTransmission { DataSource = "IND_SECUINFO" },
                new DataTransmission { DataSource = "MOD_TRADEDATE" },
            };

            Assert.Equal(EmErrorType.ENT_CONDITION_ERROR, Assert.Throws<EmQueryException>(() => new DataQuery().Query(twins)).ErrorType);
            Assert.Throws<EmQueryException>(() => new DataQuery().Query(new List<DataTransmission> { new DataTransmission() }));
        }

        [Fact]
        public void WorkStatusHandleHearsAQueryStartAndEnd()
        {
            List<bool> heard = new List<bool>();
            DelegateMgr.BoolHandle handle = at => heard.Add(at);
            DataQuery.InitWorkStatusHandle(handle);
            try
            {
                new DataQuery().QueryStatics(new DataTransmission { DataSource = "IND_SECUINFO" });
            }
            finally
            {
                StaticEventHandle.WorkingStatusEvent -= handle;
            }
            Assert.Equal(new[] { true, false }, heard);
        }

        [Fact]
        public void UnsignedMissingValuesOfAnIndicatorTableStayEmpty()
        {
            MemoryStream table = new MemoryStream();
            using (BinaryWriter bw = new BinaryWriter(table))
            {
                bw.Write("T");
                bw.Write((short)6);
                bw.Write("A"); bw.Write((byte)DataType.UShort);
                bw.Write("B"); bw.Write((byte)DataType.UInt);
                bw.Write((ushort)7); bw.Write(9u);
                bw.Write(ushort.MaxValue); bw.Write(uint.MaxValue);
            }
            byte[] body = table.ToArray();
            MemoryStream reply = new MemoryStream();
            using (BinaryWriter bw = new BinaryWriter(reply))
            {
                bw.Write(1L);
                bw.Write((long)body.Length);
                bw.Write(body);
            }

            DataTable result = ((DataSet)DataTypeFormat.GetResponseObjByType(EmDataType.DataSetForIndicator, new SocketMessageStatus { ResponseBytes = reply.ToArray() })).Tables[0];

            Assert.Equal(new object[] { (ushort)7, 9u }, result.Rows[0].ItemArray);
            Assert.Equal(new object[] { DBNull.Value, DBNull.Value }, result.Rows[1].ItemArray);
        }

        [Fact]
        public void QuoteConnectionsReturnWhenTheLineHasNoQuoteServer()
        {
            DataQuery.NetType = EmNetType.Netcom;
            try
            {
                Thread init = new Thread(() => DataQuery.InitQuoteConnectionMult()) { IsBackground = true };
                init.Start();
                Assert.True(init.Join(10000));
            }
            finally
            {
                DataQuery.NetType = EmNetType.Telecom;
            }
        }
    }
}

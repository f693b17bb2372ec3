using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using ZenraBex;
using Xunit;

namespace Client.Tests.ZenraBex
{
    public class ResponseTests
    {
        private static readonly List<DataType> Types = new List<DataType> { DataType.String, DataType.Int, DataType.Double };

        /// <summary>A report body as a bond server writes it: header v1, column types, Stop, then the rows.</summary>
        private static byte[] ReportBody(params object[][] rows)
        {
            DataTable source = new DataTable();
            source.Columns.Add("c", typeof(string));
            source.Columns.Add("n", typeof(int));
            source.Columns.Add("p", typeof(double));
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms, SerializeHelper.encoding);
            new ReportHeader { recCount = rows.Length }.WriteStream(bw);
            foreach (DataType t in Types) bw.Write((byte)t);
            bw.Write(DataConst.StopDataType);
            foreach (object[] r in rows) DataTypeHelper.SerializeDataRow(source.Rows.Add(r), Types, bw);
            bw.Flush();
            return ms.ToArray();
        }

        [Fact]
        public void ReportReplyBecomesATableWithTheAskedColumns()
        {
            IResponse response = ResponseFactory.GetResponse(DataFormat.Report);
            response.ResponseBytes = ReportBody(new object[] { "019547", 3, 101.25 }, new object[] { "债券二", 5, 99.5 });

            DataTable table = ((ReportResponse)response).GetDataTable("code,days,price", null, null);

            Assert.Equal(new[] { "code", "days", "price" }, new[] { table.Columns[0].ColumnName, table.Columns[1].ColumnName, table.Columns[2].ColumnName });
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal("债券二", table.Rows[1]["code"]);
            Assert.Equal(101.25, table.Rows[0]["price"]);
        }

        [Fact]
        public void CompressedReplyIsUnpackedByItsHeader()
        {
            byte[] body = CompressionHelper.CompressGzip(ReportBody(new object[] { "a", 1, 2.0 }));
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            new DataHeader { size = body.Length, format = DataFormat.Report, compressType = CompressType.Gzip }.WriteToRequestStream(bw);
            bw.Write(body);

            ReportResponse response = new ReportResponse();
            response.DeSerialize(ms.ToArray());

            Assert.Equal(1, response.reportHeader.recCount);
            Assert.Equal("a", response.GetDataTable("x,y,z", null, null).Rows[0]["x"]);
        }

        [Fact]
        public void ColumnNamesNotMatchingTheTypesGiveAnEmptyTable()
        {
            ReportResponse response = new ReportResponse { ResponseBytes = ReportBody(new object[] { "a", 1, 2.0 }) };
            Assert.Equal(0, response.GetDataTable("only,two", null, null).Columns.Count);
        }

        [Fact]
        public void UnknownFormatFallsBackToPlainReply()
        {
            Assert.IsType<DefaultResponse>(ResponseFactory.GetResponse(DataFormat.Zip));
        }

        [Fact]
        public void EmptyRepliesGiveEmptyResults()
        {
            ReportsResponse reports = new ReportsResponse { ResponseBytes = BitConverter.GetBytes(0) };
            Assert.Equal(0, reports.GetDataSet(null, null, null).Tables.Count);

            MemoryStream ms = new MemoryStream();
            new IndicatorHeader { recCount = 0 }.WriteStream(new BinaryWriter(ms));
            IndicatorResponse indicator = new IndicatorResponse { ResponseBytes = ms.ToArray() };
            Assert.Empty(indicator.GetArray<int>());
            Assert.Empty(indicator.GetObjectArray());
        }

        [Fact]
        public void ErrorReplyCarriesItsMessage()
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            new DataHeader { statusCode = StatusCode.Error }.WriteToRequestStream(bw);
            SerializeHelper.WriteString(bw, "命令错误");

            DefaultResponse response = new DefaultResponse();
            response.DeSerialize(ms.ToArray());

            Assert.Equal(StatusCode.Error, response.DataHeader.statusCode);
            Assert.Equal("命令错误", response.messge);
        }
    }
}

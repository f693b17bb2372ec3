using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using ZenraBex;
using Xunit;

namespace Client.Tests.ZenraBex
{
    public class HelperTests
    {
        [Fact]
        public void CsvFileBecomesATable()
        {
            string path = Path.Combine(TestFiles.NewDir(), "bonds.csv");
            File.WriteAllText(path, "code,name\n019547,国债一\n019548,国债二\n");

            DataTable table = CsvHelper.CsvToDataTable(path);

            Assert.Equal("name", table.Columns[1].ColumnName);
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal("国债二", table.Rows[1]["name"]);
        }

        [Fact]
        public void ExportedTableIsWrittenToItsFile()
        {
            DataTable source = new DataTable();
            source.Columns.Add("code");
            source.Columns.Add("name");
            source.Rows.Add("019547", "国债一");
            string path = Path.Combine(TestFiles.NewDir(), "out.csv");

            new CsvHelper(source).DataToCSV(path);

            Assert.Equal("国债一", CsvHelper.CsvToDataTable(path).Rows[0]["name"]);
        }

        public class Quote
        {
            public string Code { get; set; }
            public double Price { get; set; }
        }

        [Fact]
        public void NullCellBecomesTheDefaultValue()
        {
            DataTable source = new DataTable();
            source.Columns.Add("Code");
            source.Columns.Add("Price", typeof(double));

            Quote quote = DataSetHelper.CreateItem<Quote>(source.Rows.Add("019547", DBNull.Value));

            Assert.Equal("019547", quote.Code);
            Assert.Equal(0.0, quote.Price);
        }

        [Fact]
        public void NullByteAndShortShowTheDefaultText()
        {
            List<DataType> types = new List<DataType> { DataType.Byte, DataType.Short };
            DataTable source = new DataTable();
            source.Columns.Add("b", typeof(byte));
            source.Columns.Add("s", typeof(short));
            MemoryStream ms = new MemoryStream();
            DataTypeHelper.SerializeDataRow(source.Rows.Add(DBNull.Value, DBNull.Value), types, new BinaryWriter(ms));
            DataTable text = new DataTable();
            text.Columns.Add("b");
            text.Columns.Add("s");
            DataRow row = text.NewRow(), copy = text.NewRow();

            DataTypeHelper.DeSerilizeFullStringDataRow(row, types, new BinaryReader(new MemoryStream(ms.ToArray())), "--", null);
            global::LanraVel.Utils.DataTypeHelper.DeSerilizeFullStringDataRow(copy, types, new BinaryReader(new MemoryStream(ms.ToArray())));

            Assert.Equal(new object[] { "--", "--" }, row.ItemArray);
            Assert.Equal(new object[] { "--", "--" }, copy.ItemArray);
        }

        [Fact]
        public void PagingTakesOneClippedPage()
        {
            DataTable source = new DataTable();
            source.Columns.Add("n", typeof(int));
            for (int i = 0; i < 25; i++) source.Rows.Add(i);

            DataTable page = DataSetHelper.GetSubDataTable(source, 10, 3);

            Assert.Equal(5, page.Rows.Count);
            Assert.Equal(20, page.Rows[0]["n"]);
            Assert.Equal(0, DataSetHelper.GetSubDataTable(source, 10, 4).Rows.Count);
        }

        [Fact]
        public void UnreadableEnumValueFallsBack()
        {
            Assert.Equal(Level.Error, EnumHelper.Object2Enum<Level>("Error", Level.Debug));
            Assert.Equal(Level.Debug, EnumHelper.Object2Enum<Level>("nonsense", Level.Debug));
        }
    }
}

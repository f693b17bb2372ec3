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

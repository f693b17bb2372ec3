using System;
using System.Data;
using System.Linq;
using ZenraBex;
using Xunit;

namespace Client.Tests.DorsaTec
{
    /// <summary>ZenraBex.Requestor text commands through DataQuery.QueryBond to the bond, indicator and "Matlab" services.</summary>
    public class RequestorTests
    {
        [Fact]
        public void BondReportReturnsTheAskedColumnsOfTheMatchingRows()
        {
            DataTable table = Requestor.GetDataTable("rpt name=BondMarketHistory emCode=240901.IB startDate=2024-01-03 endDate=2024-01-05 columns=date,ytm");

            Assert.Equal(new[] { "date", "ytm" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(new[] { 2.3296, 2.3214, 2.3071 }, table.Rows.Cast<DataRow>().Select(r => (double)r["ytm"]));
            Assert.Equal(new DateTime(2024, 1, 3), table.Rows[0]["date"]);
        }

        [Fact]
        public void IndexFunctionAndMatlabReportComeFromTheirServices()
        {
            double lastClose = Requestor.GetObject<double>("fun name=Index.LastClose CODE=000900.SH", "Index");
            DataTable curve = Requestor.GetDataTable("rpt name=CurveData curveName=国开债收益率曲线 columns=term,yield", null, null, "Matlab");

            Assert.Equal(3200.33, lastClose);
            Assert.Equal(new[] { 1.0, 5.0, 10.0 }, curve.Rows.Cast<DataRow>().Select(r => (double)r["term"]));
        }

        [Fact]
        public void SeveralReportsInOneCommandBecomeOneDataSet()
        {
            DataSet set = Requestor.GetDataSet("rpt name=BondInfo bondType=国债,公司债 columns=emCode#rpt name=BondMarket emCode=240903.SH columns=emCode,netPrice", "info,market");

            Assert.Equal(new[] { "240901.IB", "240904.SZ" }, set.Tables["info"].Rows.Cast<DataRow>().Select(r => (string)r[0]));
            Assert.Equal(118.60, set.Tables["market"].Rows[0]["netPrice"]);
        }

        [Fact]
        public void FunctionsComputeOverTheirTable()
        {
            Assert.Equal(6, Requestor.GetObject<int>("fun name=Index.TradeDays TEXCH=CNSESZ", "Index"));
            Assert.Equal(2.4290, Requestor.GetObject<double>("fun name=Bond.MaxYtm emCode=240902.IB"));
            Assert.Equal(new[] { "240901.IB", "240902.IB", "240903.SH", "240904.SZ" }, Requestor.GetArray<string>("fun name=Bond.Codes"));
        }

        [Fact]
        public void UnknownReportFailsWithTheServerStatusOrGivesNull()
        {
            Exception ex = Assert.Throws<Exception>(() => Requestor.GetDataTable("rpt name=NoSuchReport", null, null, "Bond", "", true));

            Assert.Contains("120", ex.Message);
            Assert.Null(Requestor.GetDataTable("rpt name=NoSuchReport"));
            Assert.Null(Requestor.GetDataTable("rpt name=BondMarketHistory emCode=000000.XX columns=emCode"));
        }
    }
}

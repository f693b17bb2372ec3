using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CyriTo;
using LanraVel;
using PriviVio;
using PriviVio.BLL;
using PriviVio.Common;
using PriviVio.DAL;
using Client.Tests.CyriTo;
using Xunit;

namespace Client.Tests.PriviVio
{
    [Collection("WinForms")]
    public class MacroForecastTests
    {
        static DataRow Row(DataTable table, string column, string value)
        {
            return table.Rows.Cast<DataRow>().Single(r => r[column].ToString() == value);
        }

        [Fact]
        public void MacroViewShowsActualAndForecastPeriodsAndTheMarketStatistics()
        {
            string root;
            using (ControlBaseForm main = ModuleHost.Start(out root))
            {
                MacroMainForm view = Assert.IsType<MacroMainForm>(ModuleHost.Open(main, "EM://MacroForecast"));
                Forecast macro = CyriToApp.Field<Forecast>(view, "macroForecast");
                ModuleHost.WaitFor(() => macro.MainTable != null);
                // GDP预测 (季报): actual periods, then forecasts marked E; a period without a value shows "--"
                Assert.Equal(new[] { "STR_INDEXCODE", "指标名称", "202303", "202306", "202309", "202312E", "202403E" },
                    macro.MainTable.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                Assert.Equal(new object[] { "EMM00000001", "GDP:当季同比(%)", "4.50", "6.30", "4.90", "5.30", "5.00" }, macro.MainTable.Rows[0].ItemArray);
                Assert.Equal("--", Row(macro.MainTable, "STR_INDEXCODE", "EMM00000002")["202303"]);

                CyriToApp.Field<EMTabControl>(view, "xtraTabControl1").SelectedTabPageIndex = 1;
                Forecast market = CyriToApp.Field<Forecast>(view, "marketForecast");
                ModuleHost.WaitFor(() => market.MainTable != null);
                DataRow gdp = Row(market.MainTable, "STR_INDEXCODE", "EMM00000001");
                Assert.Equal(new object[] { 3, 2, 1, 0, "0.32" }, new[] { gdp["公布次数"], gdp["高于预期"], gdp["低于预期"], gdp["等于预期"], gdp["平均涨跌幅(%)"] });
                main.Close();
            }
        }

        [Fact]
        public void DetailPopupListsTheForecastsOfOnePeriodAndRefusesAnEmptyChoice()
        {
            string root;
            using (ControlBaseForm main = ModuleHost.Start(out root))
            {
                QueryDetail.ShowDetailForm("202312", "EMM00000001");
                DetailForm form = Application.OpenForms.OfType<DetailForm>().Last();
                Assert.Equal(3, form.DetailTable.Rows.Count);
                Assert.Equal("甲证券研究所", form.DetailTable.Rows[0]["预测机构"]);
                Assert.Equal("预测家数：3  均值：5.30  最大值：5.40  最小值：5.20", form.Summary);
                form.Close();

                List<string> messages = CyriToApp.WithDialogs(() => QueryDetail.ShowDetailForm("", "EMM00000001"));
                Assert.Contains(messages, m => m.Contains("请选择要查看的预测值"));
                main.Close();
            }
        }

        [Fact]
        public void AdapterQueriesTheForecastSourcesWithTheFilters()
        {
            Assert.Equal("202310", MongoAdapter.GetDatesMaxOrMinData().Rows[0]["STR_SJZXYF"]);

            var done = new System.Threading.ManualResetEvent(false);
            ResultData result = null;
            var fact = new List<FilterMode> { new FilterMode("DEC_CODE", FILTER.IN, new[] { "7", "8", "9", "10" }), new FilterMode("DEC_YUCECODE", FILTER.DENGYU, "0") };
            // an IN filter whose value is not a string[] gives no condition: every forecast row of the source
            var fore = new List<FilterMode> { new FilterMode("DEC_CODE", FILTER.IN, new List<string> { "8" }), new FilterMode("DEC_YUCECODE", FILTER.DENGYU, "1") };
            MongoAdapter.GetMacroViewData(fact, fore, r => { result = r; done.Set(); });
            Assert.True(done.WaitOne(20000));
            Assert.Equal(new[] { "202309", "202310", "202310" }, result.Data.Tables["FactData"].Rows.Cast<DataRow>().Select(r => r["STR_BAOGAOQI"].ToString()).OrderBy(s => s));
            Assert.Equal(10, result.Data.Tables["ForeaData"].Rows.Count);
        }
    }
}

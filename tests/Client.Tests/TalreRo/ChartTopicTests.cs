using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CyriTo;
using EmGraph;
using EmGraph.EMChart;
using global::TalreRo;
using global::TalreRo.Controls;
using global::TalreRo.SpecialCommon;
using global::TalreRo.SpecialEntity.Entity;
using Xunit;
using App = Client.Tests.CyriTo.CyriToApp;

namespace Client.Tests.TalreRo
{
    /// <summary>The yield topic (国债收益率走势): filter bar, grid and a line chart over BSPE_YIELD.</summary>
    [Collection("WinForms")]
    public class ChartTopicTests
    {
        [Fact]
        public void Yield_topic_draws_the_chosen_norm_as_a_line()
        {
            using ControlBaseForm shell = TalreRoApp.Start(out _);
            SpecialManager page = TalreRoApp.Open(shell);
            TalreRoApp.Grid(page, g => g.SourceDataTable != null);
            page.ShowSpecialTopicForModSpecialtopic("100000000090021");
            EMChartControl chart = null;
            Assert.True(TalreRoApp.PumpUntil(() =>
            {
                var layout = App.Field<SpecialLayoutDetails>(page, "_specialLayoutDetails");
                chart = layout?._listControls.OfType<EMChartControl>().FirstOrDefault();
                return chart != null && chart.ChartControl1.SeriesInfos != null && chart.ChartControl1.SeriesInfos.Any(s => s.Visible);
            }));
            Assert.Equal(7, chart.ChartControl1.DataTable.Rows.Count);
            Assert.Equal(ChartType.LineChart, chart.ChartControl1.ChartType);
            Assert.Equal("Y1", chart.ChartControl1.SeriesInfos.Single(s => s.Visible).YAxisFiledName);
            // another norm in the chart's box redraws with that column
            chart.comb_Norm.SelectedIndex = 3;
            Assert.True(TalreRoApp.PumpUntil(() => chart.ChartControl1.SeriesInfos.Any(s => s.Visible && s.YAxisFiledName == "Y10")));
            Assert.Equal("10年", chart.ChartControl1.ChartTitle.Text);
        }

        [Fact]
        public void Yield_chart_takes_the_date_range_of_the_filter_bar()
        {
            using ControlBaseForm shell = TalreRoApp.Start(out _);
            SpecialManager page = TalreRoApp.Open(shell);
            TalreRoApp.Grid(page, g => g.SourceDataTable != null);
            page.ShowSpecialTopicForModSpecialtopic("100000000090021");
            EMChartControl chart = null;
            Assert.True(TalreRoApp.PumpUntil(() =>
            {
                chart = App.Field<SpecialLayoutDetails>(page, "_specialLayoutDetails")?._listControls.OfType<EMChartControl>().FirstOrDefault();
                return chart?.ChartControl1.DataTable != null && chart.ChartControl1.DataTable.Rows.Count == 7;
            }));
            // the topic's two date filters carry no chart operator of their own: each keeps its operator
            chart.ReceiveFilter(new List<FilterMode>
            {
                new FilterMode("TDATE", FILTER.DAYUDENGYU, new DateTime(2023, 8, 1)),
                new FilterMode("TDATE", FILTER.XIAOYUDENGYU, new DateTime(2023, 10, 31)),
            });
            Assert.True(TalreRoApp.PumpUntil(() => chart.ChartControl1.DataTable.Rows.Count != 7));
            Assert.Equal(new[] { new DateTime(2023, 8, 31), new DateTime(2023, 9, 28), new DateTime(2023, 10, 31) },
                chart.ChartControl1.DataTable.Rows.Cast<System.Data.DataRow>().Select(r => (DateTime)r["TDATE"]));
        }

        [Fact]
        public void Grouped_row_to_column_chart_draws_each_groups_norm_as_its_own_series()
        {
            using ControlBaseForm shell = TalreRoApp.Start(out _);
            using var chart = new MACChartControl { CommonContant = new CommonContant(), RecSourceType = new List<int> { 1 }, DataState = 1,
                BlnRowToColumn = true, BlnGrouByRowToColumn = true, StrExpressionOfCaption = "AREA Caption" };
            chart.DataSourceAdaptor = new global::TalreRo.SpecialAttribute.DataSourceAdaptor();
            chart.DataSourceAdaptor.XAxis.name = "STR_DATE";
            chart.DataSourceAdaptor.PropertiesToShow.Add(new global::TalreRo.SpecialAttribute.PropertiyName { Name = "AREA", BlnRowGroup = true });
            chart.DataSourceAdaptor.PropertiesToShow.Add(new global::TalreRo.SpecialAttribute.PropertiyName { Name = "VAL", Caption = "发行量" });
            var table = new DataTable("BSPE_ISSUE");
            table.Columns.Add("STR_DATE");
            table.Columns.Add("AREA");
            table.Columns.Add("VAL", typeof(double));
            table.Rows.Add("2024-02", "华北", 2.0);
            table.Rows.Add("2024-01", "华北", 1.0);
            table.Rows.Add("2024-02", "华南", 4.0);
            table.Rows.Add("2024-01", "华南", 3.0);
            chart.RecFilterTable(table);
            List<SeriesInfo> series = chart.ChartControl1.SeriesInfos;
            Assert.Equal(new[] { "华北 发行量", "华南 发行量" }, series.Select(s => s.LegendName));
            Assert.All(series, s => Assert.True(s.Visible));
            DataTable drawn = chart.ChartControl1.DataTable;
            Assert.Equal(new object[] { "2024-01", "2024-02" }, drawn.Rows.Cast<DataRow>().Select(r => r[series[0].XAxisFiledName]));
            Assert.Equal(new object[] { 1.0, 2.0 }, drawn.Rows.Cast<DataRow>().Select(r => r[series[0].YAxisFiledName]));
            Assert.Equal(new object[] { 3.0, 4.0 }, drawn.Rows.Cast<DataRow>().Select(r => r[series[1].YAxisFiledName]));
        }
    }
}

using System.Linq;
using CyriTo;
using EmGraph;
using global::TalreRo;
using global::TalreRo.Controls;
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
    }
}

using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EmGraph;
using EmGraph.EMChart;
using EmGraph.myChartSelect;
using Xunit;

namespace Client.Tests.EmGraph
{
    [Collection("WinForms")]
    public class EMChartTests
    {
        private static DataTable Quarterly()
        {
            var table = new DataTable();
            table.Columns.Add("REPORTDATE");
            table.Columns.Add("600000");
            table.Columns.Add("000001");
            table.Rows.Add("2023-03-31", "1.5", "2.5");
            table.Rows.Add("2023-06-30", "3.0", DBNull.Value);
            table.Rows.Add("2023-09-30", "2.0", "4.0");
            return table;
        }

        [Fact]
        public void TableWithoutSeriesDrawsOneSeriesPerColumnAndExportsPng()
        {
            string png = Path.Combine(TestFiles.NewDir(), "chart.png");
            using (var form = new Form { Width = 640, Height = 480 })
            using (var chart = new EMChart { Dock = DockStyle.Fill })
            {
                form.Controls.Add(chart);
                form.Show();
                chart.XAxisFiledName = "REPORTDATE";
                chart.XAxisDataType = AxisType.DateTime;
                chart.XAxisFormat = "yyyy-MM";
                chart.ChartType = ChartType.Bar;
                chart.DrawChart(Quarterly());
                chart.Export.ExportToImage(chart, png);

                Assert.Equal(new[] { "600000", "000001" }, chart.SeriesInfos.Select(s => s.YAxisFiledName));
                using (var bmp = new Bitmap(png))
                {
                    int first = 0, second = 0;
                    for (int x = 0; x < bmp.Width; x++)
                        for (int y = 0; y < bmp.Height; y++)
                        {
                            Color c = bmp.GetPixel(x, y);
                            if (c.ToArgb() == Color.FromArgb(47, 110, 186).ToArgb()) first++;
                            if (c.ToArgb() == Color.FromArgb(224, 75, 60).ToArgb()) second++;
                        }
                    Assert.True(first > 200 && second > 200, first + " / " + second);
                }
            }
        }

        [Fact]
        public void ToolbarTypeSelectionRedrawsWithChosenTypeAndHidesPieWhenNotAllowed()
        {
            using (var form = new Form { Width = 640, Height = 480 })
            using (var chart = new EMChart { Dock = DockStyle.Fill })
            {
                form.Controls.Add(chart);
                form.Show();
                chart.DrawChart(Quarterly());
                ChartTypeSelector selector = chart.Controls.OfType<ToolStrip>().Single().Items.OfType<ChartTypeSelector>().Single();

                selector.ItemOf(ChartType.Doughnut).PerformClick();
                Assert.Equal(ChartType.ProportionChart, chart.ChartType);
                Assert.Equal(ChartType.Doughnut, selector.SelectedType);

                chart.IsPieChartVisible = false;
                chart.ResetToolsState();
                Assert.False(selector.ItemOf(ChartType.PieChart).Available);
            }
        }
    }
}

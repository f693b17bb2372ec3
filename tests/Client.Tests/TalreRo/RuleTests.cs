using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using CyriTo;
using LanraVel;
using global::TalreRo.Business;
using global::TalreRo.Controls;
using global::TalreRo.SpecialCommon;
using global::TalreRo.SpecialEntity.Entity;
using Xunit;

namespace Client.Tests.TalreRo
{
    /// <summary>The utilities and the rules the report jobs rest on.</summary>
    [Collection("WinForms")]
    public class RuleTests
    {
        [Fact]
        public void Report_table_is_cached_compressed_and_read_back()
        {
            using ControlBaseForm shell = TalreRoApp.Start(out string root);
            var table = new DataTable("BSPE_YIELD");
            table.Columns.Add("TDATE", typeof(DateTime));
            table.Columns.Add("Y10", typeof(double));
            table.Rows.Add(new DateTime(2024, 1, 10), 2.52);
            // the first use after sign-in empties the day's cache folder
            string file = SerializerDataTable.GetFileName("yield.gz");
            SerializerDataTable.DataTableSerializerToFile("yield.gz", table);
            Assert.StartsWith(root, file);
            DataTable back = SerializerDataTable.DataTableDeserialize("yield.gz").Tables[0];
            Assert.Equal(2.52, back.Rows[0]["Y10"]);
            Assert.Equal(new DateTime(2024, 1, 10), back.Rows[0]["TDATE"]);
        }

        [Fact]
        public void Compound_growth_rate_and_custom_dates()
        {
            Assert.Equal(10.0, ComputeService.CompoundGrowthRate(100, 121, 2), 6);
            // growth from a negative base keeps the direction of the change
            Assert.True(ComputeService.CompoundGrowthRate(-100, -50, 1) > 0);
            DateTime day = new DateTime(2024, 5, 15);
            Assert.Equal(new DateTime(2024, 5, 31), CommonService.GetCustomDate(new CustomDate { CalType = "EndMonth" }, day));
            Assert.Equal(new DateTime(2024, 3, 31), CommonService.GetCustomDate(new CustomDate { CalType = "EndQuarter" }, day));
            Assert.Equal(new DateTime(2021, 5, 15), CommonService.GetCustomDate(new CustomDate { AddYears = -3 }, day));
            Assert.Equal(day, CommonService.GetCustomDate(null, day));
        }

        [Fact]
        public void Chinese_dates_with_a_one_digit_month_get_the_english_month()
        {
            Assert.Equal("15-Mar-2020", ComputeService.DateConvert("2020年03月15日"));
            Assert.Equal("5-Mar-2020", ComputeService.DateConvert("2020年3月5日"));
            Assert.Equal("Mar-2020", ComputeService.DateConvert("2020年3月"));
            Assert.Equal("5-Mar-2020", ComputeService.DateConvert("2020-3-5"));
        }

        [Fact]
        public void Quarter_frequency_gives_the_quarter_bounds_of_both_range_dates()
        {
            using var filters = new IUserControl();
            var quarter = new ComboxItem { MainType = "Frequency", SubType = "QUARTER", Type = "START" };
            // the end date of a range takes the quarter's last day, the start date still its first
            Assert.Equal(new DateTime(2024, 12, 31), Client.Tests.CyriTo.CyriToApp.Call(filters, "GetDateValue",
                new FilterMode("ENDDATE", FILTER.DAYUDENGYU, null), quarter, new DateTime(2024, 11, 15)));
            Assert.Equal(new DateTime(2024, 4, 1), Client.Tests.CyriTo.CyriToApp.Call(filters, "GetDateValue",
                new FilterMode("STARTDATE", FILTER.DAYUDENGYU, null), quarter, new DateTime(2024, 5, 15)));
        }

        [Fact]
        public void Filters_become_conditions_and_empty_ones_are_left_out()
        {
            var filters = new List<FilterMode>
            {
                new FilterMode("ISSUEDATE", FILTER.DAYUDENGYU, new DateTime(2023, 1, 1)),
                new FilterMode("BONDTYPE", FILTER.BAOHANS, "国债"),
                new FilterMode("RATING", FILTER.IN, "AAA,AA+"),
                new FilterMode("TERM", FILTER.DENGYU, ""),
                new FilterMode(null, FILTER.DENGYU, "x"),
            };
            DataTransmission dt = DataHelper.BuildRequest("BSPE_ISSUE", filters, null, new Dictionary<string, bool> { { "ISSUEDATE", false } }, null);
            Assert.Equal(3, dt.Filters.Count);
            Assert.Equal("ge", dt.Filters[0].op);
            Assert.Equal("%国债%", dt.Filters[1].parameters["value"]);
            Assert.Equal(new object[] { "AAA", "AA+" }, (object[])dt.Filters[2].parameters["value"]);
            Assert.Equal("ISSUEDATE", dt.Orders[0].propertyName);
        }

        [Fact]
        public void Layout_type_names_pick_the_most_specific_component()
        {
            var state = new CommonContant();
            Assert.Equal(typeof(SCGridGontrol), LayoutlHelper.FindTypeFromString("TalreRo.Controls.SCGridGontrol", state));
            Assert.Equal(typeof(SCExpBandGridControl), LayoutlHelper.FindTypeFromString("TalreRo.Controls.SCExpBandGridControl", state));
            Assert.Equal(typeof(EMChartControl), LayoutlHelper.FindTypeFromString("TalreRo.Controls.EMChartControl, TalreRo", state));
            Assert.Equal(typeof(global::TalreRo.SpecialAttribute.GridColumnsAttribute), LayoutlHelper.FindTypeFromString("TalreRo.SpecialAttribute.GridColumnsAttribute, TalreRo", state));
            Assert.Null(LayoutlHelper.FindTypeFromString("UnknownComponent", state));
        }

        [Fact]
        public void Month_end_offset_takes_the_last_day_of_the_earlier_month()
        {
            DateTime saved = CommonContant.ServerDateTime;
            try
            {
                // 30 April back one month: 31 March, not the 30th that April's day count would give
                CommonContant.ServerDateTime = new DateTime(2024, 4, 30, 10, 0, 0);
                Assert.Equal(new DateTime(2024, 3, 31), LayoutlHelper.GetFilterValue("DateTime", "MONTH", "END", 1));
            }
            finally
            {
                CommonContant.ServerDateTime = saved;
            }
        }

        [Fact]
        public void Layout_node_of_an_unknown_type_is_skipped_and_the_next_node_keeps_its_type()
        {
            using ControlBaseForm shell = TalreRoApp.Start(out _);
            var doc = new System.Xml.XmlDocument();
            doc.LoadXml("<Layout><Item X=\"0\" Y=\"0\" width=\"1\" height=\"0.1\"><Component type=\"Other.UnknownComponent\"><Attributes /></Component></Item>"
                + "<Item X=\"0\" Y=\"0.1\" width=\"1\" height=\"0.9\"><Component type=\"TalreRo.Controls.SCGridGontrol\"><Attributes>"
                + "<GridColumnsAttribute Type=\"TalreRo.SpecialAttribute.GridColumnsAttribute, TalreRo\"><DataSourceName>BSPE_ISSUE</DataSourceName></GridColumnsAttribute>"
                + "</Attributes></Component></Item></Layout>");
            using var host = new Panel { Size = new System.Drawing.Size(400, 300) };
            LayoutlHelper.BuildControl(host, doc.GetElementsByTagName("Component"), new CommonContant(), new LayoutlHelper(), out global::TalreRo.SpecialLayoutDetails layout);
            using (layout)
            {
                var grid = (IGridControl)Assert.Single(layout._listControls);
                Assert.IsType<SCGridGontrol>(grid);
                Assert.Equal("BSPE_ISSUE", grid.DataSourceName);
            }
        }

        [Fact]
        public void Saved_settings_without_columns_or_chart_source_still_apply_their_attributes()
        {
            using ControlBaseForm shell = TalreRoApp.Start(out _);
            using var grid = new SCGridGontrol();
            new global::TalreRo.SpecialAttribute.GridColumnsAttribute().Deserialize(grid, "<GridColumnsAttribute IntAverage=\"3\" ColumnsAsc=\"true\" />");
            Assert.Equal(3, grid.IntAverage);
            Assert.True(grid.ColumnsAsc);
            using var chart = new EMChartControl();
            new global::TalreRo.SpecialAttribute.EMChartAttribute().Deserialize(chart, "<EMChartAttribute ShowSideBar=\"true\"><LegendPosition>2</LegendPosition></EMChartAttribute>");
            Assert.True(chart.ShowSideBar);
            Assert.Equal(2, chart.LegendPosition);
        }

        [Fact]
        public void Saved_chart_style_keeps_the_size_of_its_norm_box()
        {
            using ControlBaseForm shell = TalreRoApp.Start(out _);
            var saved = new global::TalreRo.SpecialAttribute.EMChartAttribute();
            saved.ChartStyle = new global::TalreRo.SpecialEntity.ChartEntity.ChartDisplayAdaptor { comb_Norm = new global::TalreRo.SpecialAttribute.CombNorm() };
            saved.ChartStyle.comb_Norm.Appearance.size = new System.Drawing.Size(180, 24);
            saved.ChartStyle.comb_Norm.Appearance.Enabled = true;
            using var chart = new EMChartControl();
            new global::TalreRo.SpecialAttribute.EMChartAttribute().Deserialize(chart, saved.GeneraterXml());
            Assert.True(chart.ChartStyle.comb_Norm.Appearance.Enabled);
            Assert.Equal(new System.Drawing.Size(180, 24), chart.ChartStyle.comb_Norm.Appearance.size);
        }

        [Fact]
        public void Topic_without_layout_opens_nothing_and_keeps_the_tree()
        {
            var data = new global::TalreRo.Data.LoadSpecialData();
            Assert.Null(data.GetXml("100000000099999"));
            List<BindingType> tree = data.LoadDataNew("109006", new CommonContant());
            Assert.Equal(5, tree.Count);
            Assert.Equal("100000000090001", data.TreeData["100000000090011"].ParentID);
            Assert.Contains("<Component type=\"TalreRo.Controls.SCBandGridControl\">", data.GetXml("100000000090012"));
        }
    }
}

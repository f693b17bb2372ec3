using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CyriTo;
using Xunit;
using ZalroVo;
using ZalroVo.Entity;
using ZalroVo.Model.Entity.Formula;
using ZalroVo.Model.Enum;
using ZalroVo.Uctrol;
using ZalroVo.Uctrol.PopupWindow;
using App = Client.Tests.CyriTo.CyriToApp;

namespace Client.Tests.ZalroVo
{
    /// <summary>
    /// The economic database as the shell opens it (EM://China?modType=China through the module table), over the
    /// data stand-in's EDB_* tables: catalogue, value grid, a transformation, chart and export.
    /// </summary>
    [Collection("WinForms")]
    public class ScreenTests
    {
        const string Cpi = "EMM00072301";

        internal static ControlBaseForm Start()
        {
            string root;
            ControlBaseForm main = App.Start(out root);
            // ZalroVo's dialogs are owned by the main window it keeps from its first use (one per program): this test's
            typeof(ConstValues).GetField("CurrForm").SetValue(null, main);
            File.WriteAllText(Path.Combine(main.ConfigDir, "ModuleTable.xml"),
                "<Modules><Module key=\"China\" type=\"ZalroVo.MacroIndustryView, ZalroVo\" /></Modules>");
            return main;
        }

        /// <summary>Opens the China database from the shell and puts CPI (价格指数/CPI) into the indicator grid.</summary>
        internal static MacroIndustryView OpenWithCpi(ControlBaseForm shell)
        {
            shell.OpenPage("中国宏观数据库", "EM://China?modType=China", true);
            App.Pump(20);
            MacroIndustryView view = Assert.IsType<MacroIndustryView>(shell.SelectedModule);
            MacroIndustryList tree = App.Field<Dictionary<MacroDataType, IndicatorsContainer>>(view, "_dicTreeZoneMap")[MacroDataType.China].tlIndicators;
            for (int i = 0; i < 3000 && !(tree.treeList.DataSource is List<DetailBindingType>); i++) App.Pump(1);
            // 分类目录来自服务端；指标节点在定位时按上级节点向服务端取下级
            Assert.Contains((List<DetailBindingType>)tree.treeList.DataSource, b => b.ID == "1002" && b.Name == "价格指数");
            tree.LocateNodeAdd2Tempalte(MacroDataType.China, new object[] { "100201", "1002" });
            App.Pump(5);
            return view;
        }

        [Fact]
        public void A_commodity_database_opened_by_its_menu_key_shows_its_own_catalogue_and_values()
        {
            using ControlBaseForm shell = Start();
            File.WriteAllText(Path.Combine(shell.ConfigDir, "ModuleTable.xml"),
                "<Modules><Module key=\"Steel\" type=\"ZalroVo.MacroIndustryView, ZalroVo\" /></Modules>");
            shell.OpenPage("钢铁产业链数据库", "EM://Steel?modType=Steel", true);
            App.Pump(20);
            MacroIndustryView view = Assert.IsType<MacroIndustryView>(shell.SelectedModule);
            IndicatorsContainer zone = Assert.Single(App.Field<Dictionary<MacroDataType, IndicatorsContainer>>(view, "_dicTreeZoneMap")).Value;
            MacroIndustryList tree = zone.tlIndicators;
            for (int i = 0; i < 3000 && !(tree.treeList.DataSource is List<DetailBindingType>); i++) App.Pump(1);
            Assert.Contains((List<DetailBindingType>)tree.treeList.DataSource, b => b.Name == "钢铁产业链");
            // 粗钢:产量:当月值 under 生产, through the steel module's own commands ($-steel)
            tree.LocateNodeAdd2Tempalte(MacroDataType.Steel, new object[] { "600101", "6001" });
            App.Pump(5);
            view.ExtratValueData();
            DataTable grid = App.Field<DataTable>(view, "_valueGridDataSource");
            Assert.Equal(12, grid.Rows.Count);
            Assert.Equal(6744, (double)grid.Rows[0][1], 6);
        }

        [Fact]
        public void Catalogue_node_located_in_the_tree_puts_its_indicator_in_the_grid()
        {
            using ControlBaseForm shell = Start();
            MacroIndustryView view = OpenWithCpi(shell);
            MacroIndicator cpi = Assert.Single(view.IndicatorGridDataSource);
            Assert.Equal(Cpi, cpi.OldMacroID);
            Assert.Equal("月", cpi.CurrentFrequencyText);
        }

        [Fact]
        public void Indicator_search_finds_by_name_and_locates_the_indicator_into_the_grid()
        {
            using ControlBaseForm shell = Start();
            MacroIndustryView view = OpenWithCpi(shell);
            // 指标查找 searches the China, Industry and Global catalogues (the China module's search codes)
            DataRow m2 = Assert.Single(global::ZalroVo.Uctrol.CustomUserControl.SearchIndicatorTextBox.Search(
                global::ZalroVo.Model.Constant.MongoDBConstant.DictSearchType[MacroDataType.China], "M2"));
            Assert.Empty(global::ZalroVo.Uctrol.CustomUserControl.SearchIndicatorTextBox.Search(
                global::ZalroVo.Model.Constant.MongoDBConstant.DictSearchType[MacroDataType.China], "没有的指标"));
            view.LocateNodeGetIndicatorData(MacroDataType.China, m2, true);
            for (int i = 0; i < 3000 && view.IndicatorGridDataSource.Count < 2; i++) App.Pump(1);
            Assert.Equal("EMM00634721", view.IndicatorGridDataSource[1].OldMacroID);
        }

        [Fact]
        public void Extracting_data_fills_the_value_grid_newest_first()
        {
            using ControlBaseForm shell = Start();
            MacroIndustryView view = OpenWithCpi(shell);
            view.ExtratValueData();
            DataTable grid = App.Field<DataTable>(view, "_valueGridDataSource");
            Assert.Equal(24, grid.Rows.Count);
            Assert.Equal("2023-12", grid.Rows[0][0]);
            Assert.Equal(101.7, (double)grid.Rows[0][1], 6);
            Assert.Equal(101.5, (double)grid.Rows[23][1], 6);
        }

        [Fact]
        public void Same_term_change_window_adds_a_computed_indicator()
        {
            using ControlBaseForm shell = Start();
            MacroIndustryView view = OpenWithCpi(shell);
            view.ExtratValueData();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                ExtendXtraFrom window = Application.OpenForms.OfType<ChangeWindow>().FirstOrDefault(f => f.Visible);
                if (window != null) { timer.Stop(); window.BtnConfirm.PerformClick(); }
            };
            timer.Start();
            view.PopCalculateWindow(new ChangeWindow(view));
            timer.Dispose();
            view.ExtratValueData();
            Assert.Equal(2, view.IndicatorGridDataSource.Count);
            Assert.Equal("EM1", view.IndicatorGridDataSource[1].MacroID);
            // 2023-12 同比变化率: (101.7 - 101.51) / 101.51 * 100
            DataRow dec = App.Field<DataTable>(view, "_valueGridDataSource").Rows[0];
            Assert.Equal(101.7, (double)dec[1], 6);
            Assert.Equal((101.7 - 101.51) / 101.51 * 100, (double)dec[2], 4);
        }

        [Fact]
        public void Monthly_to_days_ascend_and_increase_runs_up_to_the_month_value()
        {
            // the work-day lists step through ConstValues, whose images come from the shell
            using ControlBaseForm shell = Start();
            // January 2023 = 31 (22 work days), February 2023 = 28
            foreach (OptionFrequency target in new[] { OptionFrequency.Day, OptionFrequency.WorkDay })
            {
                foreach (UpFrequencyAction aim in new[] { UpFrequencyAction.Copy, UpFrequencyAction.Increase, UpFrequencyAction.Partition })
                {
                    var value = new MacroIndicatorValue { Indicator = new MacroIndicator { CurrFrequency = DataFrequency.MonthlyUpdate, OriginalFrequency = DataFrequency.MonthlyUpdate } };
                    value.SeriesValues = new List<KeyValuePair<DateTime, string>> { new KeyValuePair<DateTime, string>(new DateTime(2023, 1, 31), "31"), new KeyValuePair<DateTime, string>(new DateTime(2023, 2, 28), "28") };
                    var result = new FrequencyFormula { OptionFrequency = target, UpFrequencyAim = aim, PreviousFrequency = DataFrequency.MonthlyUpdate }.GetCalculatedValue(value);
                    var dates = result.SeriesValues.Select(x => x.Key).ToList();
                    Assert.Equal(dates.OrderBy(d => d), dates);
                    if (aim != UpFrequencyAction.Increase) continue;
                    // the running share grows with each (work) day of January up to the month's value on 01-31
                    var january = result.SeriesValues.Where(x => x.Key.Month == 1).Select(x => double.Parse(x.Value)).ToList();
                    Assert.Equal(target == OptionFrequency.Day ? 31 : 22, january.Count);
                    Assert.Equal(31, january.Last(), 6);
                    Assert.True(january.Zip(january.Skip(1), (a, b) => a < b).All(x => x));
                }
            }
        }

        [Fact]
        public void Chart_page_draws_one_series_per_indicator()
        {
            using ControlBaseForm shell = Start();
            MacroIndustryView view = OpenWithCpi(shell);
            view.ExtratValueData();
            App.Field<EMTabControl>(view, "xtraTabControl2").SelectedTabPageIndex = 1;
            App.Pump(5);
            var chart = App.Field<global::EmGraph.EMChart.EMChart>(view.PaintChartControl, "EMChart_Chart");
            Assert.Equal("CPI:当月同比(上年同月=100)", Assert.Single(chart.SeriesInfos).LegendName);
            Assert.False(App.Field<bool>(view, "_isNeedRePaint"));
        }

        [Fact]
        public void Export_writes_the_header_and_values_to_an_excel_file()
        {
            using ControlBaseForm shell = Start();
            MacroIndustryView view = OpenWithCpi(shell);
            view.ExtratValueData();
            string file = Path.Combine(TestFiles.NewDir(), "edb.xls");
            using ExportFileWindow window = new ExportFileWindow("中国宏观数据库", view);
            window.Show();
            App.Pump(5);
            // 确定 shows whole: its panel sits in the table's last row (in row 7, 13 px high, it was cut off)
            var ok = App.Field<DevExpress.XtraEditors.SimpleButton>(window, "btnExportConfirm");
            Assert.True(ok.Parent.ClientRectangle.Contains(ok.Bounds) && window.ClientRectangle.Contains(ok.Parent.Bounds), ok.Bounds + " in " + ok.Parent.Bounds);
            App.Field<DevExpress.XtraEditors.TextEdit>(window, "txtSavedFilePath").Text = file;
            // xls with the chosen header rows (the other choice writes the Excel add-in's =EM_EDB() formula)
            App.Field<DevExpress.XtraEditors.CheckEdit>(window, "ckExcelFuc").Checked = false;
            App.Call(window, "ExportFunction");
            string text = File.ReadAllText(file);
            Assert.True(text.Contains("CPI:当月同比(上年同月=100)"), text.Substring(0, Math.Min(600, text.Length)));
            Assert.Contains("101.7", text);
            Assert.Contains("2023-12", text);
        }
    }
}

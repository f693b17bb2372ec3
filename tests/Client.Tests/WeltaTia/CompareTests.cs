using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using CyriTo;
using LanraVel;
using WeltaTia;
using WeltaTia.Component;
using WeltaTia.Entity;
using WeltaTia.Tools;
using Xunit;
using App = Client.Tests.CyriTo.CyriToApp;
using Indicator = WeltaTia.Entity.Indicator;

namespace Client.Tests.WeltaTia
{
    /// <summary>
    /// The financial comparison (财务纵比) as the shell opens it (EM://FinancialCompare), over the catalogue rows and
    /// statement tables the data stand-in ships (FC_STK_*: 营业总收入, 净利润, 资产总计, 负债合计).
    /// </summary>
    [Collection("WinForms")]
    public class CompareTests
    {
        static ControlBaseForm Start()
        {
            ControlBaseForm main = Client.Tests.QuateMex.QuateMexApp.Start();
            File.WriteAllText(Path.Combine(main.ConfigDir, "ModuleTable.xml"),
                "<Modules><Module key=\"FinancialCompare\" type=\"WeltaTia.FinancialCompareMain, WeltaTia\" /></Modules>");
            return main;
        }

        static FinancialCompareMain Open(ControlBaseForm shell)
        {
            shell.OpenPage("财务纵比", "EM://FinancialCompare", true);
            App.Pump(50);
            FinancialCompareMain page = Assert.IsType<FinancialCompareMain>(shell.SelectedModule);
            var tree = Tree(page);
            for (int i = 0; i < 3000 && tree.Nodes.Count == 0; i++) App.Pump(1);
            return page;
        }

        static DevExpress.XtraTreeList.TreeList Tree(FinancialCompareMain page)
        {
            return App.Field<ToolBox>(page, "toolBox").IndicatorsTree.containsTreeBase.treeListBase.treeList;
        }

        /// <summary>Checks the catalogue indicator named cn in the tree and adds the checked ones (the tree's 添加指标).</summary>
        static void AddIndicator(FinancialCompareMain page, string cn)
        {
            var tree = Tree(page);
            var node = tree.FindNodeByFieldValue("Name", cn);
            // as a click on its box: the node checked, its category partly
            node.CheckState = System.Windows.Forms.CheckState.Checked;
            node.ParentNode.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            tree.SetFocusedNode(node);
            App.Field<ToolBox>(page, "toolBox").IndicatorsTree.containsTreeBase.OnAddIndicator();
            node.CheckState = node.ParentNode.CheckState = System.Windows.Forms.CheckState.Unchecked;
            App.Pump(5);
        }

        static List<Indicator> Catalogue()
        {
            return DataHelper.TransformToListNew(DataHelper.LoadIndexData()).Where(b => b.Category == "0").Select(b => (Indicator)b.Entity).ToList();
        }

        static PeriodAdapter YearEnds(params int[] years)
        {
            PeriodAdapter spa = new PeriodAdapter { StartYear = years.Min(), EndYear = years.Max() };
            DataHelper.CreateStatementsPeriod(spa);
            foreach (StatementsPeriod p in spa.Periods)
                p.IsChecked = p.IsCategory == "0" && p.PeriodName == "1231" ? "1" : "0";
            return spa;
        }

        [Fact]
        public void Main_view_opens_from_the_shell_and_keeps_one_config_per_sheet()
        {
            using ControlBaseForm shell = Start();
            FinancialCompareMain page = Open(shell);
            EMTabControl tabs = App.Field<EMTabControl>(page, "TBC1");
            Assert.Equal(new[] { "Sheet1", "+" }, tabs.TabPages.Select(p => p.Text));
            App.Call(page, "Grid_InContentArea_EventAddNewSheet");
            App.Pump(20);
            Assert.Equal(new[] { "Sheet1", "Sheet2", "+" }, tabs.TabPages.Select(p => p.Text));
            Assert.Same(tabs.TabPages[1], tabs.SelectedTabPage);
            Assert.Equal(2, page.custConfs.Count);
            Assert.NotSame(page.custConfs[0], page.custConfs[1]);
            Assert.Same(page.custConfs[1], page.custConf);
        }

        [Fact]
        public void Data_fetch_reads_the_statement_values_and_the_year_on_year_growth()
        {
            using ControlBaseForm shell = Start();
            Indicator profit = Catalogue().Single(i => i._CNName == "净利润");
            CustomerConfig cc = new CustomerConfig();
            cc.IndicatorAdapter.Indicators.Add(profit);
            cc.StocksAdatper.Stocks.Add(new Stock { Code = "000902.SZ", CodeWithSuffix = "000902.SZ", CNName = "范例电子" });
            cc.periodAddapter = YearEnds(2022, 2023);
            DataTable dt = new FinancialCompareData().GetFinancialCompareData(cc);
            DataRow[] rows = dt.Select("SECURITYCODE = '000902.SZ' AND ENNAME = 'NETPROFIT'", "REPORTDATE DESC");
            Assert.Equal(2, rows.Length);
            double y2023 = Value("000902.SZ", "2023-12-31"), y2022 = Value("000902.SZ", "2022-12-31");
            Assert.Equal(y2023, double.Parse(rows[0]["RESULT"].ToString()), 2);
            Assert.Equal(y2023 - y2022, Convert.ToDouble(rows[0]["TBZZ"]), 2);
            Assert.Equal((y2023 - y2022) / y2022 * 100, Convert.ToDouble(rows[0]["TBZZL"]), 2);
            Assert.Equal("净利润(元)", rows[0]["NAME"]);
        }

        [Fact]
        public void Data_fetch_reads_an_index_service_indicator_that_has_no_parameter_text()
        {
            using ControlBaseForm shell = Start();
            Indicator profit = Catalogue().Single(i => i._CNName == "净利润");
            profit.parameter = null;
            CustomerConfig cc = new CustomerConfig();
            cc.IndicatorAdapter.Indicators.Add(profit);
            cc.StocksAdatper.Stocks.Add(new Stock { Code = "000902.SZ", CodeWithSuffix = "000902.SZ", CNName = "范例电子" });
            cc.periodAddapter = YearEnds(2023);
            DataTable dt = new FinancialCompareData().GetFinancialCompareData(cc);
            DataRow row = dt.Select("SECURITYCODE = '000902.SZ' AND ENNAME = 'NETPROFIT'").Single();
            Assert.Equal(Value("000902.SZ", "2023-12-31"), double.Parse(row["RESULT"].ToString()), 2);
        }

        [Fact]
        public void Half_year_columns_grow_against_the_previous_quarter_and_the_chosen_base_period()
        {
            using ControlBaseForm shell = Start();
            FinancialCompareMain page = Open(shell);
            // 纵比分析: 分析基期 2021 0630(中报); 报告期: the 中报 of 2022 and 2023 only
            AspectRatioAnalysis analysis = App.Field<ContentArea>(page, "ContentArea").Grid_InContentArea.aspectRatioAnalysis;
            App.Field<DevExpress.XtraEditors.SpinEdit>(analysis, "emSpinEdit_FixedYear").Value = 2021;
            App.Field<DevExpress.XtraEditors.ComboBoxEdit>(analysis, "emComboBoxEdit_StatementsPeriod").SelectedIndex = 2;
            CustomerConfig cc = page.custConf;
            cc.IndicatorAdapter.Indicators.Add(Catalogue().Single(i => i._CNName == "净利润"));
            cc.StocksAdatper.Stocks.Add(new Stock { Code = "600901.SH", CodeWithSuffix = "600901.SH", CNName = "示例银行" });
            cc.periodAddapter = YearEnds(2022, 2023);
            foreach (StatementsPeriod p in cc.periodAddapter.Periods)
                p.IsChecked = p.IsCategory == "0" && p.PeriodName == "0630" ? "1" : "0";
            DataTable dt = new FinancialCompareData().GetFinancialCompareData(cc);
            foreach (int y in new[] { 2022, 2023 })
            {
                DataRow row = dt.Select("ENNAME = 'NETPROFIT'").Single(r => (DateTime)r["REPORTDATE"] == new DateTime(y, 6, 30));
                double v = Value("600901.SH", y + "-06-30");
                Assert.Equal(v - Value("600901.SH", y + "-03-31"), Convert.ToDouble(row["HBZZ"]), 2);
                Assert.Equal(v - Value("600901.SH", "2021-06-30"), Convert.ToDouble(row["DJZZ"]), 2);
            }
        }

        static double Value(string code, string date)
        {
            foreach (string line in File.ReadAllLines(TestFiles.BinPath(Path.Combine("stubdata", "tables", "FC_STK_NETPROFIT.csv"))))
            {
                string[] f = line.Split(',');
                if (f[0] == code && f[2] == date) return double.Parse(f[1]);
            }
            throw new ArgumentException(code + date);
        }

        [Fact]
        public void Closing_a_sheet_that_is_not_selected_drops_its_own_config()
        {
            using ControlBaseForm shell = Start();
            FinancialCompareMain page = Open(shell);
            EMTabControl tabs = App.Field<EMTabControl>(page, "TBC1");
            App.Call(page, "Grid_InContentArea_EventAddNewSheet");
            App.Call(page, "Grid_InContentArea_EventAddNewSheet");
            App.Pump(20);
            List<CustomerConfig> before = page.custConfs.ToList();
            // 在Sheet1的标签上右键，关闭 (Sheet3 stays selected)
            typeof(FinancialCompareMain).GetField("etp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(page, tabs.TabPages[0]);
            App.Call(page, "closeTab_ItemClick", null, null);
            App.Pump(20);
            Assert.Equal(new[] { "Sheet2", "Sheet3", "+" }, tabs.TabPages.Select(p => p.Text));
            Assert.Equal(new[] { before[1], before[2] }, page.custConfs);
            Assert.Same(page.custConfs[tabs.SelectedTabPageIndex], page.custConf);
        }

        [Fact]
        public void Indicator_tree_adds_checked_indicators_once()
        {
            using ControlBaseForm shell = Start();
            FinancialCompareMain page = Open(shell);
            // 财务指标下的利润表、资产负债表
            Assert.Equal(new[] { "利润表", "资产负债表" }, Tree(page).Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().Select(n => n.GetValue("Name").ToString()));
            AddIndicator(page, "净利润");
            Assert.Equal(new[] { "净利润" }, page.custConf.IndicatorAdapter.Indicators.Select(i => i._CNName));
            List<string> messages = App.WithDialogs(() => AddIndicator(page, "净利润"));
            Assert.Contains(messages, m => m.Contains("包含重复指标"));
            Assert.Single(page.custConf.IndicatorAdapter.Indicators);
        }

        [Fact]
        public void Stock_list_takes_the_assistant_pick_and_refuses_the_21st()
        {
            using ControlBaseForm shell = Start();
            FinancialCompareMain page = Open(shell);
            StockList list = App.Field<ToolBox>(page, "toolBox").StockList;
            list.SecurityCallBack(new Security { EmCode = "600901.SH", Chinese = "示例银行" });
            App.Pump(10);
            Assert.Equal(new[] { "600901.SH" }, page.custConf.StocksAdatper.Stocks.Select(s => s.CodeWithSuffix));
            for (int i = 0; i < 19; i++) list.SecurityCallBack(new Security { EmCode = "60" + (1000 + i) + ".SH", Chinese = "股" + i });
            List<string> messages = App.WithDialogs(() => { list.SecurityCallBack(new Security { EmCode = "000902.SZ", Chinese = "范例电子" }); App.Pump(10); });
            Assert.Contains(messages, m => m.Contains("股票数超过20"));
            Assert.DoesNotContain(page.custConf.StocksAdatper.AllCandidateStocks, s => s.Code == "000902.SZ");
        }

        [Fact]
        public void Stock_list_keeps_its_checks_when_the_sheet_is_shown_again()
        {
            using ControlBaseForm shell = Start();
            FinancialCompareMain page = Open(shell);
            StockList list = App.Field<ToolBox>(page, "toolBox").StockList;
            list.SecurityCallBack(new Security { EmCode = "600901.SH", Chinese = "示例银行" });
            list.SecurityCallBack(new Security { EmCode = "000902.SZ", Chinese = "范例电子" });
            App.Pump(10);
            // 全选 off and on, then one stock unticked
            var checkAll = App.Field<DevExpress.XtraEditors.CheckEdit>(list, "checkEdit_CheckAll");
            checkAll.Checked = false;
            App.Pump(10);
            checkAll.Checked = true;
            App.Pump(10);
            Assert.Equal(2, page.custConf.StocksAdatper.Stocks.Count);
            App.Field<DevExpress.XtraEditors.CheckedListBoxControl>(list, "checkList_StockList").Items[0].CheckState = System.Windows.Forms.CheckState.Unchecked;
            App.Pump(10);
            // to Sheet2 and back to Sheet1
            EMTabControl tabs = App.Field<EMTabControl>(page, "TBC1");
            App.Call(page, "Grid_InContentArea_EventAddNewSheet");
            App.Pump(10);
            tabs.SelectedTabPage = tabs.TabPages[0];
            App.Pump(20);
            Assert.Equal(new[] { "000902.SZ" }, page.custConf.StocksAdatper.Stocks.Select(s => s.CodeWithSuffix));
            Assert.Equal(2, page.custConf.StocksAdatper.AllCandidateStocks.Count);
        }

        [Fact]
        public void Style_four_is_rebuilt_with_one_time_column_and_a_band_per_stock()
        {
            using ControlBaseForm shell = Start();
            FinancialCompareMain page = Open(shell);
            GridInContentArea grid = App.Field<ContentArea>(page, "ContentArea").Grid_InContentArea;
            StockList list = App.Field<ToolBox>(page, "toolBox").StockList;
            list.SecurityCallBack(new Security { EmCode = "600901.SH", Chinese = "示例银行" });
            list.SecurityCallBack(new Security { EmCode = "000902.SZ", Chinese = "范例电子" });
            App.Pump(10);
            App.Call(grid, "barCheckItem_Style4_ItemClick", null, null);
            App.Pump(10);
            Assert.Equal(EnumGridStyle.M4, page.custConf.GridStyle.CurrentGridStyle);
            // 纵比分析的平均值 rebuilds the header
            App.Field<DevExpress.XtraEditors.CheckEdit>(grid.aspectRatioAnalysis, "emCheckEdit_Average").Checked = true;
            App.Pump(10);
            var viewM4 = App.Field<DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView>(grid, "viewM4");
            Assert.Single(viewM4.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>(), c => c.FieldName == "时间");
            // 添加指标: the indicator's band holds one band per stock
            AddIndicator(page, "净利润");
            var band = viewM4.Bands.Cast<DevExpress.XtraGrid.Views.BandedGrid.GridBand>().Single(b => b.Caption.StartsWith("净利润"));
            Assert.Equal(new[] { "示例银行", "范例电子" }, band.Children.Cast<DevExpress.XtraGrid.Views.BandedGrid.GridBand>().Select(b => b.Caption));
        }

        [Fact]
        public void Indicator_modifier_opens_from_the_toolbar()
        {
            using ControlBaseForm shell = Start();
            FinancialCompareMain page = Open(shell);
            // 指标修改 on a sheet with three indicators: the window lists them, the first one selected
            foreach (string cn in new[] { "营业总收入", "净利润", "负债合计" }) AddIndicator(page, cn);
            IndicatorModifier shown = App.WhileOpen<IndicatorModifier>(() => App.Call(page, "Grid_InContentArea_EventShowIndicatorOrder"), dialog =>
            {
                var list = App.Field<DevExpress.XtraEditors.ListBoxControl>(dialog, "emListBoxControl_Indicators");
                Assert.Equal("指标数[3]", App.Field<System.Windows.Forms.Label>(dialog, "labelIndicaotrCount").Text);
                Assert.Equal("营业总收入", ((Indicator)list.SelectedItem)._CNName);
                // 删除 the last: the list shows the other two (a stale third row made the closing window's first-item selection throw)
                list.SelectedIndex = 2;
                App.Call(dialog, "simpleButton_Delete_Click", null, null);
                Assert.Equal(new[] { "营业总收入", "净利润" }, Enumerable.Range(0, list.ItemCount).Select(i => ((Indicator)list.GetItem(i))._CNName));
            });
            Assert.NotNull(shown);
        }

        [Fact]
        public void An_amount_indicator_from_the_tree_takes_the_unit_chosen_in_the_modifier()
        {
            using ControlBaseForm shell = Start();
            FinancialCompareMain page = Open(shell);
            GridInContentArea grid = App.Field<ContentArea>(page, "ContentArea").Grid_InContentArea;
            AddIndicator(page, "营业总收入");
            App.Field<ToolBox>(page, "toolBox").StockList.SecurityCallBack(new Security { EmCode = "600901.SH", Chinese = "示例银行" });
            App.Pump(5);
            // 修改单位: the unit choices 元 … 十亿元 with 元 chosen; 亿元, 确定
            IndicatorModifier shown = App.WhileOpen<IndicatorModifier>(() => App.Call(page, "Grid_InContentArea_EventShowIndicatorOrder"), dialog =>
            {
                var units = AllControls(App.Field<DevExpress.XtraEditors.RadioGroup>(dialog, "emRadioGroup_AutoUnit")).OfType<System.Windows.Forms.RadioButton>().ToList();
                Assert.Equal(new[] { "元", "千元", "万元", "百万元", "亿元", "十亿元" }, units.Select(b => b.Text));
                Assert.Equal("元", units.Single(b => b.Checked).Text);
                // shown on opening for the first (here the only) indicator, in front of the empty panel
                var shownUnits = App.Field<System.Windows.Forms.Control>(dialog, "emPanelControl_AutoUnit");
                Assert.Equal(0, shownUnits.Parent.Controls.GetChildIndex(shownUnits));
                units[4].PerformClick();
                App.Call(dialog, "simpleButton_Ensure_Click", null, EventArgs.Empty);
            });
            App.Call(page, "Grid_InContentArea_EventExtraData");
            string all = "";
            for (int i = 0; i < 3000 && !all.Contains("613.2439"); i++)
            {
                App.Pump(1);
                all = string.Join("|", grid.GetExcelValues().Cast<object>().Select(o => Convert.ToString(o)));
            }
            // 61,324,388,034.89 元 in 亿元
            Assert.Contains("营业总收入(亿元)", all);
            Assert.Contains("613.2439", all);
            // a copy of the 亿元 indicator (as the modifier and the chart take) divides by 亿 too
            Assert.Equal(100000000, ((Indicator)page.custConf.IndicatorAdapter.Indicators.Single().Clone()).Divisor);
            // closing the program disposes the dialog (left to the finalizer at exit, it ended the program with status 255)
            shell.Dispose();
            Assert.True(shown.IsDisposed);
        }

        [Fact]
        public void Period_selector_hands_on_the_checked_report_periods()
        {
            using ControlBaseForm shell = Start();
            FinancialCompareMain page = Open(shell);
            GridInContentArea grid = App.Field<ContentArea>(page, "ContentArea").Grid_InContentArea;
            PeriodSelector selector = grid.periodSelector;
            // 工具栏的选择报告期：弹出框里的控件用表格的字体 (the button's larger one left captions out under mono)
            var tool = AllControls(grid).OfType<System.Windows.Forms.ToolStrip>().SelectMany(t => t.Items.OfType<System.Windows.Forms.ToolStripDropDownItem>()).Single(t => t.Text == "选择报告期");
            tool.ShowDropDown();
            App.Pump(10);
            Assert.Contains(selector, AllControls(tool.DropDown));
            Assert.Equal(grid.Font, selector.Font);
            // 一季 in its 14-pixel table cell: mono draws a caption only in a box as tall as its line
            var firstQuarter = App.Field<DevExpress.XtraEditors.CheckEdit>(selector, "emCheckEdit_FirstQuarter");
            Assert.True(firstQuarter.Controls[0].Height >= System.Windows.Forms.TextRenderer.MeasureText("一季", firstQuarter.Font).Height);
            // a press on the open drop-down's button closes it (so does one on the chart's 图表类型)
            Press(tool);
            Assert.False(tool.DropDown.Visible);
            var chartType = AllControls(page).OfType<System.Windows.Forms.ToolStrip>().SelectMany(t => t.Items.OfType<global::EmGraph.myChartSelect.ChartTypeSelector>()).Single();
            chartType.ShowDropDown();
            Press(chartType);
            Assert.False(chartType.DropDown.Visible);
            App.Field<DevExpress.XtraEditors.SpinEdit>(selector, "spinEdit_StartYear").Value = 2022;
            App.Field<DevExpress.XtraEditors.SpinEdit>(selector, "spinEdit_EndYear").Value = 2023;
            App.Pump(5);
            App.Call(selector, "emSimpleButton_MakeSure_Click", null, EventArgs.Empty);
            App.Pump(20);
            Assert.Equal(new[] { new DateTime(2023, 12, 31), new DateTime(2022, 12, 31) }, page.custConf.periodAddapter.CheckedDatePeriod);
        }

        [Fact]
        public void Grid_shows_the_fetched_values_and_checks_for_stocks_first()
        {
            using ControlBaseForm shell = Start();
            FinancialCompareMain page = Open(shell);
            GridInContentArea grid = App.Field<ContentArea>(page, "ContentArea").Grid_InContentArea;
            AddIndicator(page, "净利润");
            List<string> messages = App.WithDialogs(() => App.Call(page, "Grid_InContentArea_EventExtraData"));
            Assert.Contains("请选择至少一只股票", messages);
            App.Field<ToolBox>(page, "toolBox").StockList.SecurityCallBack(new Security { EmCode = "000902.SZ", Chinese = "范例电子" });
            App.Pump(5);
            App.Call(page, "Grid_InContentArea_EventExtraData");
            string expected = Value("000902.SZ", "2023-12-31").ToString("#,##0.0000"), all = "";
            for (int i = 0; i < 3000 && !all.Contains(expected); i++)
            {
                App.Pump(1);
                all = string.Join("|", grid.GetExcelValues().Cast<object>().Select(o => Convert.ToString(o)));
            }
            // 单只股票：行为指标，列为报告期的本期数据(千分位、四位小数)
            Assert.Contains("范例电子|2025-12-31|2024-12-31|2023-12-31|2022-12-31|2021-12-31", all);
            Assert.Contains("净利润", all);
            Assert.Contains(expected, all);
            // 工具栏的纵比分析：弹出框显示纵比分析的选项
            var tool = AllControls(grid).OfType<System.Windows.Forms.ToolStrip>().SelectMany(t => t.Items.OfType<System.Windows.Forms.ToolStripDropDownItem>()).Single(t => t.Text == "纵比分析");
            tool.ShowDropDown();
            App.Pump(10);
            var shown = AllControls(tool.DropDown).ToList();
            Assert.Contains(grid.aspectRatioAnalysis, shown);
            Assert.Contains(shown, c => c.Visible && c.Text == "增长率");
            tool.HideDropDown();
            // 两只股票：多股票的表(M1)移到最前，即显示的表
            App.Field<ToolBox>(page, "toolBox").StockList.SecurityCallBack(new Security { EmCode = "600901.SH", Chinese = "示例银行" });
            App.Pump(5);
            App.Call(page, "Grid_InContentArea_EventExtraData");
            EMTabControl styles = App.Field<EMTabControl>(grid, "TBCStyle");
            EMTabPage m1 = App.Field<EMTabPage>(grid, "pageM1");
            for (int i = 0; i < 3000 && styles.SelectedTabPage != m1; i++) App.Pump(1);
            Assert.Same(m1, styles.SelectedTabPage);
        }

        [Fact]
        public void A_fetch_that_ends_on_another_sheet_fills_its_own_sheet_and_ends_its_progress()
        {
            using ControlBaseForm shell = Start();
            FinancialCompareMain page = Open(shell);
            GridInContentArea grid = App.Field<ContentArea>(page, "ContentArea").Grid_InContentArea;
            AddIndicator(page, "净利润");
            App.Field<ToolBox>(page, "toolBox").StockList.SecurityCallBack(new Security { EmCode = "000902.SZ", Chinese = "范例电子" });
            App.Pump(5);
            // 查看数据, then a new sheet (shown) before the result is back
            App.Call(grid, "barButtonItem_ExtractData_ItemClick", null, null);
            int pid = App.Field<int>(page, "Pid");
            App.Call(page, "Grid_InContentArea_EventAddNewSheet");
            string expected = Value("000902.SZ", "2023-12-31").ToString("#,##0.0000"), all = "";
            for (int i = 0; i < 3000 && !all.Contains(expected); i++)
            {
                App.Pump(1);
                all = string.Join("|", grid.GetExcelValues().Cast<object>().Select(o => Convert.ToString(o)));
            }
            Assert.Contains(expected, all);
            Assert.True(App.Field<DevExpress.XtraBars.BarButtonItem>(grid, "barButtonItem_ExtractData").Enabled);
            var tasks = (Dictionary<int, System.Diagnostics.Stopwatch>)typeof(TaskHelper).GetField("tasks", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            lock (tasks) Assert.False(tasks.ContainsKey(pid) && tasks[pid].IsRunning);
        }

        [Fact]
        public void Unticking_the_first_of_two_fetched_stocks_shows_the_second_ones_values()
        {
            using ControlBaseForm shell = Start();
            FinancialCompareMain page = Open(shell);
            GridInContentArea grid = App.Field<ContentArea>(page, "ContentArea").Grid_InContentArea;
            AddIndicator(page, "净利润");
            StockList list = App.Field<ToolBox>(page, "toolBox").StockList;
            list.SecurityCallBack(new Security { EmCode = "600903.SH", Chinese = "演示航空" });
            list.SecurityCallBack(new Security { EmCode = "000902.SZ", Chinese = "范例电子" });
            App.Pump(5);
            App.Call(page, "Grid_InContentArea_EventExtraData");
            string first = Value("600903.SH", "2023-12-31").ToString("#,##0.0000"), second = Value("000902.SZ", "2023-12-31").ToString("#,##0.0000"), all = "";
            for (int i = 0; i < 3000 && !(all.Contains(first) && all.Contains(second)); i++)
            {
                App.Pump(1);
                all = string.Join("|", grid.GetExcelValues().Cast<object>().Select(o => Convert.ToString(o)));
            }
            // 股票列表里去掉演示航空的勾：单只股票的表显示范例电子自己的数
            App.Field<DevExpress.XtraEditors.CheckedListBoxControl>(list, "checkList_StockList").Items[0].CheckState = System.Windows.Forms.CheckState.Unchecked;
            App.Pump(10);
            all = string.Join("|", grid.GetExcelValues().Cast<object>().Select(o => Convert.ToString(o)));
            Assert.Contains("范例电子", all);
            Assert.Contains(second, all);
            Assert.DoesNotContain(first, all);
        }

        [Fact]
        public void Unticking_the_second_of_two_fetched_stocks_charts_the_first_ones_values()
        {
            using ControlBaseForm shell = Start();
            FinancialCompareMain page = Open(shell);
            var chart = App.Field<ContentArea>(page, "ContentArea").ChartInContentArea.containsEMChart_ChartInContentArea;
            AddIndicator(page, "净利润");
            StockList list = App.Field<ToolBox>(page, "toolBox").StockList;
            list.SecurityCallBack(new Security { EmCode = "600903.SH", Chinese = "演示航空" });
            list.SecurityCallBack(new Security { EmCode = "000902.SZ", Chinese = "范例电子" });
            App.Pump(5);
            App.Call(page, "Grid_InContentArea_EventExtraData");
            for (int i = 0; i < 3000 && page.custConf.QueryData == null; i++) App.Pump(1);
            // 股票列表里去掉范例电子的勾：图表画演示航空自己的数
            App.Field<DevExpress.XtraEditors.CheckedListBoxControl>(list, "checkList_StockList").Items[1].CheckState = System.Windows.Forms.CheckState.Unchecked;
            App.Pump(10);
            Assert.Equal(Value("600903.SH", "2023-12-31"), double.Parse(chart.DataTable.Select("REPORTDATE = '2023-12-31'")[0]["NETPROFIT"].ToString()), 2);
        }

        /// <summary>A left press on a toolbar button as mono hands it on: its loop first tells the open drop-down of the click outside it.</summary>
        static void Press(System.Windows.Forms.ToolStripItem item)
        {
            App.PressAsMono(item.Owner.PointToScreen(new System.Drawing.Point(item.Bounds.X + item.Width / 2, item.Bounds.Y + item.Height / 2)),
                () => App.Call(item, "OnMouseDown", new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, item.Width / 2, item.Height / 2, 0)));
        }

        static IEnumerable<System.Windows.Forms.Control> AllControls(System.Windows.Forms.Control c)
        {
            foreach (System.Windows.Forms.Control child in c.Controls)
            {
                yield return child;
                foreach (var d in AllControls(child)) yield return d;
            }
        }

        [Fact]
        public void Templates_are_saved_per_user_and_read_back()
        {
            using ControlBaseForm shell = Start();
            string dir = Path.Combine(TestFiles.NewDir(), "FinancialCompare");
            CustomerConfig cc = new CustomerConfig();
            cc.IndicatorAdapter.Indicators.Add(Catalogue().Single(i => i._CNName == "资产总计"));
            cc.StocksAdatper.Stocks.Add(new Stock { Code = "600902.SH", CodeWithSuffix = "600902.SH", CNName = "样本钢铁" });
            cc.periodAddapter = YearEnds(2023);
            Directory.CreateDirectory(dir);
            FilesHelper.SaveTemplate(cc, Path.Combine(dir, "钢铁.FCT"));
            Assert.Equal(new[] { "钢铁.FCT" }, FilesHelper.GetAllTemplateName(dir));
            CustomerConfig back = FilesHelper.GetTemplate(Path.Combine(dir, "钢铁.FCT"));
            Assert.Equal("TOTALASSETS", back.IndicatorAdapter.Indicators.Single().ENName);
            Assert.Equal("600902.SH", back.StocksAdatper.Stocks.Single().CodeWithSuffix);
            Assert.Equal(new[] { new DateTime(2023, 12, 31) }, back.periodAddapter.CheckedDatePeriod);
            Assert.Null(FilesHelper.GetTemplate(Path.Combine(dir, "无此模板.FCT")));
        }

        [Fact]
        public void A_right_click_in_my_templates_selects_the_row_and_opens_its_menu()
        {
            using ControlBaseForm shell = Start();
            FinancialCompareMain page = Open(shell);
            string dir = TestFiles.NewDir() + Path.DirectorySeparatorChar;
            foreach (string name in new[] { "甲", "乙", "丙" }) FilesHelper.SaveTemplate(new CustomerConfig(), dir + name + ".FCT");
            MyTemplates mine = App.Field<ToolBox>(page, "toolBox").MyTemplates;
            mine.LoadTemplates(dir);
            var list = mine.lbc_DataTemplate;
            var menu = App.Field<System.Windows.Forms.ContextMenuStrip>(App.Field<DevExpress.XtraBars.PopupMenu>(mine, "popupMenu1"), "menu");
            // a right-button press and release on the second row
            IntPtr at = (IntPtr)((list.ItemHeight * 3 / 2) << 16 | 10);
            App.Call(list, "WndProc", System.Windows.Forms.Message.Create(list.Handle, 0x0204, (IntPtr)2, at));
            App.Call(list, "WndProc", System.Windows.Forms.Message.Create(list.Handle, 0x0205, IntPtr.Zero, at));
            App.Pump(5);
            Assert.Equal(1, list.SelectedIndex);
            Assert.True(menu.Visible);
            menu.Close();
        }

        [Fact]
        public void A_template_opened_after_a_restart_takes_an_added_indicator_in_style_four()
        {
            using ControlBaseForm shell = Start();
            FinancialCompareMain page = Open(shell);
            // a style-four template saved with fetched data and indicators 0..2 (Const.ID of the run that saved it)
            CustomerConfig cc = new CustomerConfig();
            string[] names = { "营业总收入", "净利润", "负债合计" };
            for (int n = 0; n < names.Length; n++)
            {
                Indicator ind = Catalogue().Single(i => i._CNName == names[n]);
                ind.ID = n.ToString();
                cc.IndicatorAdapter.Indicators.Add(ind);
            }
            cc.StocksAdatper.Stocks.Add(new Stock { Code = "600901.SH", CodeWithSuffix = "600901.SH", CNName = "示例银行" });
            cc.StocksAdatper.Stocks.Add(new Stock { Code = "000902.SZ", CodeWithSuffix = "000902.SZ", CNName = "范例电子" });
            cc.periodAddapter = YearEnds(2022, 2023);
            cc.QueryData = new FinancialCompareData().GetFinancialCompareData(cc);
            cc.GridStyle.CurrentGridStyle = EnumGridStyle.M4;
            string file = Path.Combine(TestFiles.NewDir(), "T18.FCT");
            FilesHelper.SaveTemplate(cc, file);
            // restart: the counter from 0 again; 我的模板 opens T18, then 资产总计 from the tree
            typeof(FinancialCompareMain).Assembly.GetType("WeltaTia.Entity.Const").GetField("i", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, 0);
            page.MyTemplates_EventUseTemplate(FilesHelper.GetTemplate(file), "T18.FCT");
            App.Pump(20);
            AddIndicator(page, "资产总计");
            List<Indicator> held = page.custConf.IndicatorAdapter.Indicators;
            Assert.Equal(4, held.Select(i => i.ID).Distinct().Count());
            DataTable m4 = (DataTable)App.Field<DevExpress.XtraGrid.GridControl>(App.Field<ContentArea>(page, "ContentArea").Grid_InContentArea, "gridM4").DataSource;
            Assert.Equal(1 + 4 * 2 * 7, m4.Columns.Count);
        }
    }
}

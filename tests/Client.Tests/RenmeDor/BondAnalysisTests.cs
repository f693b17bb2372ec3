using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CyriTo;
using DevExpress.XtraEditors;
using LanraVel;
using RenmeDor;
using Client.Tests.CyriTo;
using Client.Tests.PriviVio;
using Xunit;

namespace Client.Tests.RenmeDor
{
    /// <summary>The calculators, repo analyses and swap quotes with the results the data stand-in computes from the bonds' terms and prices.</summary>
    [Collection("WinForms")]
    public class BondAnalysisTests
    {
        static ControlBaseForm Start(params string[] types)
        {
            string root;
            ControlBaseForm main = CyriToApp.Start(out root);
            File.WriteAllText(Path.Combine(root, "config", "ModuleTable.xml"), "<Modules>\n" + string.Concat(types.Select(t =>
                "  <Module key=\"" + t + "\" type=\"RenmeDor." + t + ", RenmeDor\" />\n")) + "</Modules>\n");
            foreach (string dir in new[] { Path.Combine("config", "CashBond"), Path.Combine("data", "mdata", "BondData") })
            {
                Directory.CreateDirectory(Path.Combine(root, dir));
                foreach (string f in Directory.GetFiles(TestFiles.BinPath(dir)))
                    File.Copy(f, Path.Combine(root, dir, Path.GetFileName(f)));
            }
            Authentication.IsDebtMember = true;
            Assert.NotNull(CacheBondInfo.CacheBondPrimaryList);
            return main;
        }

        static double Num(object v)
        {
            return double.Parse(v.ToString(), CultureInfo.InvariantCulture);
        }

        [Fact]
        public void CalculatorsAnalyseTheLatestPriceAndGiveTheOptionBondsYieldToItsExerciseDate()
        {
            using (ControlBaseForm main = Start("ComprehensiveAnalysisMain"))
            {
                ComprehensiveAnalysisMain view = Assert.IsType<ComprehensiveAnalysisMain>(ModuleHost.Open(main, "EM://ComprehensiveAnalysisMain"));
                ComprehensiveAnalysisFixedBond fixedBond = CyriToApp.Field<ComprehensiveAnalysisFixedBond>(view, "analysisFixedBond");
                DataTable analyses = null;
                ModuleHost.WaitFor(() => (analyses = CyriToApp.Field<DataTable>(fixedBond, "m_FixedBondDataSource")) != null && analyses.Rows[2]["yield"].ToString() != "--");
                // 即时分析 of 120014.IB: the latest net price, its accrued interest and the yield of that full price
                DataRow instant = analyses.Rows[2];
                Assert.Equal("106.8698", instant["netPrice"]);
                Assert.Equal(Num(instant["netPrice"]) + Num(instant["interest"]), Num(instant["fullPrice"]), 3);
                Assert.True(Num(instant["modifiedDuration"]) < Num(instant["MecDuration"]));
                // 模拟分析: settle on 2027-06-30 at the same net price and 计算 (FixedMock): 353 of 365 days of the 3.36% coupon accrued
                analyses.Rows[3]["balanceDate"] = "2027-06-30";
                CyriToApp.Call(fixedBond, "buttonCalculate_Click", null, EventArgs.Empty);
                ModuleHost.WaitFor(() => analyses.Rows[3]["interest"].ToString() != instant["interest"].ToString());
                Assert.Equal(3.36 * 353 / 365, Num(analyses.Rows[3]["interest"]), 4);
                Assert.Equal("106.8698", analyses.Rows[3]["netPrice"]);
                // 080218.IB (含期权债券): 4.95% yearly to 2028-11-20, put at 102 on 2027-11-20
                CyriToApp.Field<EMTabControl>(view, "tabControlBond").SelectedTabPage = CyriToApp.Field<EMTabPage>(view, "tabPageIncludingBond");
                ComprehensiveAnalysisIncludingBond option = CyriToApp.Field<ComprehensiveAnalysisIncludingBond>(view, "analysisIncludingBond");
                ModuleHost.WaitFor(() => (analyses = CyriToApp.Field<DataTable>(option, "m_IncludingBondDataSource")) != null && analyses.Rows[0]["saleYield"].ToString() != "--");
                DataRow valuation = analyses.Rows[0];
                Assert.Equal((new DateTime(2027, 11, 20) - DateTime.Parse(valuation["balanceDate"].ToString())).Days / 365.0, Num(valuation["execDueYears"]), 0.0001);
                // 106.95 (coupon and 102) within the year against a full price near 105: a lower yield than to maturity
                Assert.True(Num(valuation["saleYield"]) < Num(valuation["yield"]));
                CyriToApp.Pump(20);
            }
        }

        [Fact]
        public void CalculatorDateAndClearingSpeedCellsEditInTheirOwnEditors()
        {
            using (ControlBaseForm main = Start("ComprehensiveAnalysisMain"))
            {
                ComprehensiveAnalysisMain view = Assert.IsType<ComprehensiveAnalysisMain>(ModuleHost.Open(main, "EM://ComprehensiveAnalysisMain"));
                ComprehensiveAnalysisFixedBond fixedBond = CyriToApp.Field<ComprehensiveAnalysisFixedBond>(view, "analysisFixedBond");
                DataTable analyses = null;
                ModuleHost.WaitFor(() => (analyses = CyriToApp.Field<DataTable>(fixedBond, "m_FixedBondDataSource")) != null && analyses.Rows[1]["yield"].ToString() != "--");
                DataGridView cells = CyriToApp.Field<UCGridVertical>(fixedBond, "ucGridVerticalBond").GridControl.Controls.OfType<DataGridView>().Single();
                // 历史分析's 交易日期 (row 1, record 1) opens a calendar editor; Enter takes its day and the analysis follows
                cells.CurrentCell = cells[2, 1];
                cells.BeginEdit(true);
                DateEdit date = Assert.Single(cells.Controls.OfType<DateEdit>());
                date.EditValue = new DateTime(2026, 12, 10);
                CyriToApp.Call(date, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                Assert.Empty(cells.Controls.OfType<DateEdit>());
                ModuleHost.WaitFor(() => analyses.Rows[1]["balanceDate"].ToString() == "2026-12-11");
                Assert.Equal("2026-12-10", analyses.Rows[1]["tradeDate"]);
                // its 清算速度 offers T+1/T+0: T+0 settles on the trade day
                cells.CurrentCell = cells[2, 2];
                cells.BeginEdit(true);
                ComboBoxEdit speed = Assert.Single(cells.Controls.OfType<ComboBoxEdit>());
                Assert.Equal(new object[] { "T+1", "T+0" }, speed.Properties.Items.Cast<object>());
                speed.EditValue = "T+0";
                CyriToApp.Call(speed, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                ModuleHost.WaitFor(() => analyses.Rows[1]["balanceDate"].ToString() == "2026-12-10");
                CyriToApp.Pump(20);
            }
        }

        [Fact]
        public void MultiBondOutrightRepoAddsABondWithBothLegsAtTheRepoRate()
        {
            using (ControlBaseForm main = Start("OutrightRepoMultiBondAnalysisMain"))
            {
                OutrightRepoMultiBondAnalysisMain view = Assert.IsType<OutrightRepoMultiBondAnalysisMain>(ModuleHost.Open(main, "EM://OutrightRepoMultiBondAnalysisMain"));
                using (OutrightRepoMultiBondAdd add = new OutrightRepoMultiBondAdd(view) { RepoCode = "OR007.IB", RepoDays = 7 })
                {
                    add.Show();
                    add.SecurityCallBack(new Security { EmCode = "080225.IB", Chinese = "08国债25" });
                    UCGridVertical legs = CyriToApp.Field<UCGridVertical>(add, "ucGridTradeInfo");
                    ModuleHost.WaitFor(() => CommonHelper.JudgeStringValidity(legs.GridGetRowCell(3, 1)));
                    // the maturity full price grows from the first one at OR007's 2.10% for 7 days
                    double first = Num(legs.GridGetRowCell(3, 0)), second = Num(legs.GridGetRowCell(3, 1));
                    Assert.Equal(2.10, (second / first - 1) * 365 / 7 * 100, 1);
                    // 保存并继续添加 hands the row to the analysis table
                    typeof(OutrightRepoMultiBondAdd).GetMethod("buttonSave_Click", CyriToApp.Private).Invoke(add, new object[] { null, EventArgs.Empty });
                }
                DataTable shown = CyriToApp.Field<UCGridTableView>(view, "ucGridBonds").GridControl.DataSource as DataTable;
                Assert.Equal("080225.IB", shown.Rows[0]["col2"]);
                // 回购代码 OR014.IB, 添加债券 with 120014 typed and 保存并计算: both bonds are summed, each over its own days
                CyriToApp.Field<ComboBox>(view, "comboRepoCode").SelectedItem = "OR014.IB";
                Timer timer = new Timer { Interval = 50 };
                timer.Tick += delegate
                {
                    OutrightRepoMultiBondAdd add = Application.OpenForms.OfType<OutrightRepoMultiBondAdd>().FirstOrDefault();
                    ButtonEdit code = add == null ? null : CyriToApp.Field<ButtonEdit>(add, "buttonBondCode");
                    if (code != null && code.Text.Length == 0)
                    {
                        code.Text = "120014";
                        add.SecurityCallBack(new Security { EmCode = "120014.IB", Chinese = "12附息国债14" });
                    }
                    else if (code != null && CommonHelper.JudgeStringValidity(CyriToApp.Field<UCGridVertical>(add, "ucGridTradeInfo").GridGetRowCell(3, 1)))
                    {
                        timer.Stop();
                        CyriToApp.Call(add, "buttonCalculation_Click", null, EventArgs.Empty);
                    }
                };
                timer.Start();
                CyriToApp.Call(view, "buttonAdd_Click", null, EventArgs.Empty);
                DataTable result = CyriToApp.Field<UCGridTableView>(view, "ucGridResult").GridControl.DataSource as DataTable;
                Assert.Equal(2, shown.Rows.Count);
                double amount = shown.Rows.Cast<DataRow>().Sum(r => Num(r["col4"]) * 100 * Num(r["col8"]));
                Assert.Equal(amount, Num(result.Rows[0]["col2"]), 1);
                Assert.InRange(Num(result.Rows[1]["col8"]), 2.0, 2.11);
                Assert.Equal(Num(result.Rows[1]["col3"]) - amount, Num(result.Rows[1]["col7"]), 1);
                CyriToApp.Pump(20);
            }
        }

        [Fact]
        public void AKeyValueGridShowsEveryCaptionAndAllTheDigitsOfItsValues()
        {
            using (UCGridKeyValue grid = new UCGridKeyValue())
            {
                Assert.NotEqual(IntPtr.Zero, grid.Handle);
                DataTable source = new DataTable();
                foreach (string column in new[] { "a", "b", "c", "d", "e" })
                    source.Columns.Add(column);
                source.Rows.Add("1", "12350223.92", "3", "4", "5");
                grid.CreateGridControl(new[] { "甲", "乙", "丙", "丁", "戊" }, source, 4);
                DataTable shown = (DataTable)CyriToApp.Field<DevExpress.XtraGrid.GridControl>(grid, "m_GridControl").DataSource;
                // two pairs a row: the fifth pair is on a third row
                Assert.Equal(new object[] { "戊", "5" }, new[] { shown.Rows[2][0], shown.Rows[2][1] });
                // the last column's value keeps all its digits
                Assert.Equal(12350223.92m.ToString("N4"), shown.Rows[0][3]);
            }
        }

        [Fact]
        public void AValueThatIsNoNumberGivesTheDefault()
        {
            // a cell showing "--" (no price) reads as the caller's default, a number as itself
            Assert.Equal(100.0, CommonHelper.DoubleTryParser("--", 100.0));
            Assert.Equal(98.0, CommonHelper.DoubleTryParser("98", 100.0));
        }

        [Fact]
        public void ConvertibleBondProvisionShowsTheBondsAndItsStocksTrend()
        {
            using (ControlBaseForm main = Start("ConvertibleBondProvisionMain"))
            {
                // the shell registers the block service the trend charts subscribe to (later tests' shells run without it: no block host answers there)
                IBlockService before = ServiceHelper.GetService<IBlockService>();
                if (before == null)
                    ServiceHelper.Register<IBlockService>(new global::TorroVan.Service.BlockService());
                ConvertibleBondProvisionMain view = Assert.IsType<ConvertibleBondProvisionMain>(ModuleHost.Open(main, "EM://ConvertibleBondProvisionMain?bondCode=240905"));
                ConvertibleBondAnalysisProvision provision = CyriToApp.Field<ConvertibleBondAnalysisProvision>(view, "provision");
                CyriToApp.Field<EMTabControl>(provision, "tabControlProvision").SelectedTabPage = CyriToApp.Field<EMTabPage>(provision, "xtraTabPageBondStock");
                ServiceHelper.Register<IBlockService>(before);
                // 240905.SZ converts into 000901.SZ (quote code 105, from the bond-stock links)
                ModuleHost.WaitFor(() => CyriToApp.Field<global::BribeLio.Controls.QuoteTrendControl>(provision, "m_StockQuoteTrend").Code == 105);
                Assert.Equal(240905, CyriToApp.Field<global::BribeLio.Controls.QuoteTrendControl>(provision, "m_BondQuoteTrend").Code);
                CyriToApp.Pump(20);
            }
        }

        [Fact]
        public void InterestRateSwapShowsTheLatestFixedRatesAndIsTheOneRefreshed()
        {
            using (ControlBaseForm main = Start("InterestRateSwapLastest"))
            {
                InterestRateSwapLastest view = Assert.IsType<InterestRateSwapLastest>(ModuleHost.Open(main, "EM://InterestRateSwapLastest"));
                UCGridTableView grid = CyriToApp.Field<UCGridTableView>(view, "ucGridTableView_Lastest");
                ModuleHost.WaitFor(() => grid.GridControl != null && grid.GridControl.DataSource is DataTable);
                Assert.Contains("FR007", ((DataTable)grid.GridControl.DataSource).Rows.Cast<DataRow>().Select(r => r[0].ToString()));
                // every served rate is one the 参考利率 filter offers (Shibor_3M, as the page names it)
                var offered = CyriToApp.Field<System.Collections.Generic.Dictionary<string, string[]>>(view, "lilvAndQixian");
                Assert.All(((DataTable)grid.GridControl.DataSource).Rows.Cast<DataRow>(), r => Assert.True(offered.ContainsKey(r[0].ToString()), r[0].ToString()));
                // the 参考利率 filter's editor (and its drop button) is as wide as the filter, after the page's scaling
                PopupControl rates = CyriToApp.Field<PopupControl>(view, "pcLiLv_Lastest");
                Assert.Equal(rates.Width, CyriToApp.Field<Control>(rates, "popupContainerEdit1").Width);
                // the shown quotes are the ones the 30-second refresh (ImmediatelyServer) queries again
                Assert.Same(view, ImmediatelyServer.CurrentQuery);
                CyriToApp.Pump(20);
            }
        }
    }
}

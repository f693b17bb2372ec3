using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CyriTo;
using RenmeDor;
using ZenraBex;
using Client.Tests.CyriTo;
using Client.Tests.PriviVio;
using Xunit;

namespace Client.Tests.RenmeDor
{
    /// <summary>The other bond screens as the shell's module table opens them, answered and computed by the data stand-in.</summary>
    [Collection("WinForms")]
    public class BondJobTests
    {
        static readonly string[] Keys =
        {
            "RenmeDor.FixedIncomePlatformNeeds", "RenmeDor.PledgedRepoMain", "RenmeDor.LendingQuotations", "RenmeDor.BondForward",
            "RenmeDor.ComprehensiveAnalysisMain", "RenmeDor.PricingAnalysisMainForm", "RenmeDor.HoldingPeriodGainsAnalysisMain",
            "RenmeDor.OutrightRepoSingleBondAnalysisMain", "RenmeDor.PledgedRepoAnalysisMain",
            "RenmeDor.ConvertibleBondAnalysisScatter", "RenmeDor.ConvertibleBondAnalysisProvision",
        };

        static ControlBaseForm Start()
        {
            string root;
            ControlBaseForm main = CyriToApp.Start(out root);
            File.WriteAllText(Path.Combine(root, "config", "ModuleTable.xml"), "<Modules>\n" + string.Concat(Keys.Select(t =>
                "  <Module key=\"" + t.Substring(t.IndexOf('.') + 1) + "\" type=\"" + t + ", RenmeDor\" />\n")) + "</Modules>\n");
            Copy(TestFiles.BinPath(Path.Combine("config", "CashBond")), Path.Combine(root, "config", "CashBond"));
            Copy(TestFiles.BinPath(Path.Combine("data", "mdata", "BondData")), Path.Combine(root, "data", "mdata", "BondData"));
            Authentication.IsDebtMember = true;
            // the bond list is loaded before a screen starts (in the program: since the first bond screen, kept by the Cacher)
            Assert.NotNull(CacheBondInfo.CacheBondPrimaryList);
            return main;
        }

        static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string f in Directory.GetFiles(from))
                File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
        }

        static DataTable Shown(UCGridTableView grid)
        {
            return grid.GridControl.DataSource as DataTable;
        }

        static string[] Column(DataTable table, int column)
        {
            return table.Rows.Cast<DataRow>().Select(r => r[column].ToString()).ToArray();
        }

        [Fact]
        public void FixedIncomePlatformShowsTodaysQuotesAndFillsTheFiltersFromTheServerTrailer()
        {
            using (ControlBaseForm main = Start())
            {
                FixedIncomePlatformNeeds view = Assert.IsType<FixedIncomePlatformNeeds>(ModuleHost.Open(main, "EM://FixedIncomePlatformNeeds"));
                UCGridTableView grid = CyriToApp.Field<UCGridTableView>(CyriToApp.Field<JinRiBaoJia>(view, "jinRiBaoJia"), "ucGridTableViewJinRiBaoJia");
                ModuleHost.WaitFor(() => Shown(grid) != null);
                // the trailer row (today's date and the initiator;type;coupon lists) is not a quote
                Assert.Equal(new[] { "240903.SH", "240904.SZ" }, Column(Shown(grid), 0).OrderBy(c => c));
                // the deals pane below fills too (the coupon-kind list of the trailer names CouponKind members)
                UCGridTableView deals = CyriToApp.Field<UCGridTableView>(CyriToApp.Field<JinRiBaoJia>(view, "jinRiBaoJia"), "ucGridTableViewChengJiaoHangQing");
                ModuleHost.WaitFor(() => Shown(deals) != null);
                Assert.Equal(2, Shown(deals).Rows.Count);
                CyriToApp.Pump(20);
            }
        }

        [Fact]
        public void RepoAndLendingShowTheirOwnMarketsLatestRates()
        {
            using (ControlBaseForm main = Start())
            {
                UCGridTableView repo = CyriToApp.Field<UCGridTableView>(CyriToApp.Field<LastestQuoControl>(ModuleHost.Open(main, "EM://PledgedRepoMain"), "lastestQuoControl"), "ucGridTableView1");
                ModuleHost.WaitFor(() => Shown(repo) != null);
                // type=9 is pledged repo: the outright OR007 (type 10) is not among them
                Assert.Equal(new[] { "204001.SH", "204007.SH", "R001", "R007", "R014", "R021" }, Column(Shown(repo), 0).OrderBy(c => c, StringComparer.Ordinal));
                UCGridTableView ibo = CyriToApp.Field<UCGridTableView>(CyriToApp.Field<LastestQuoControl>(ModuleHost.Open(main, "EM://LendingQuotations"), "lastestQuoControl"), "ucGridTableView1");
                ModuleHost.WaitFor(() => Shown(ibo) != null);
                Assert.Equal("1.7", Shown(ibo).Rows.Cast<DataRow>().Single(r => r[0].ToString() == "IBO001")[1].ToString());
                CyriToApp.Pump(20);
            }
        }

        /// <summary>A refresh reply as the server sends it: the shown rows with one value changed, then the date row.</summary>
        static DataTable Refresh(DataTable shown, string code, string column, string value, string day)
        {
            DataTable reply = shown.Copy();
            reply.Rows.Cast<DataRow>().First(r => r[0].ToString() == code)[column] = value;
            DataRow trailer = reply.NewRow();
            trailer[0] = day;
            reply.Rows.Add(trailer);
            return reply;
        }

        [Fact]
        public void ARefreshWithTheSameRowsButNewValuesIsShown()
        {
            using (ControlBaseForm main = Start())
            {
                // repo quotes: the 30-second refresh brings R001 at a new rate
                LastestQuoControl quotes = CyriToApp.Field<LastestQuoControl>(ModuleHost.Open(main, "EM://PledgedRepoMain"), "lastestQuoControl");
                UCGridTableView repo = CyriToApp.Field<UCGridTableView>(quotes, "ucGridTableView1");
                ModuleHost.WaitFor(() => Shown(repo) != null);
                CyriToApp.Call(quotes, "UpdateData", Refresh(Shown(repo), "R001", "Column1", "1.99", "2026-12-15"));
                Assert.Equal("1.99", Shown(repo).Rows.Cast<DataRow>().Single(r => r[0].ToString() == "R001")["Column1"].ToString());
                // forward prices: BFD0007's new latest price, under the new day's caption
                BondForwardLastest forward = CyriToApp.Field<BondForwardLastest>(ModuleHost.Open(main, "EM://BondForward"), "bondForwardLastest");
                UCGridTableView grid = CyriToApp.Field<UCGridTableView>(forward, "ucGridTableView_Lastest");
                ModuleHost.WaitFor(() => Shown(grid) != null);
                CyriToApp.Call(forward, "UpdateData", Refresh(Shown(grid), "BFD0007", "Column6", "99.5", "2026-12-15"));
                Assert.Equal("99.5", Shown(grid).Rows.Cast<DataRow>().First(r => r[0].ToString() == "BFD0007")["Column6"].ToString());
                Assert.Equal("2026-12-15", ((DevExpress.XtraGrid.Views.BandedGrid.BandedGridView)grid.GridView).Bands[0].Caption);
                CyriToApp.Pump(20);
            }
        }

        [Fact]
        public void BondForwardShowsTheLatestForwardPrices()
        {
            using (ControlBaseForm main = Start())
            {
                BondForward view = Assert.IsType<BondForward>(ModuleHost.Open(main, "EM://BondForward"));
                UCGridTableView grid = CyriToApp.Field<UCGridTableView>(CyriToApp.Field<BondForwardLastest>(view, "bondForwardLastest"), "ucGridTableView_Lastest");
                ModuleHost.WaitFor(() => Shown(grid) != null);
                Assert.Equal(new[] { "BFD0007", "BFD1M" }, Column(Shown(grid), 0).OrderBy(c => c));
                // 历史行情查询: the editors' drop buttons are beside the text (laid out while the page was hidden)
                CyriToApp.Field<EMTabControl>(view, "xtraTabControl1").SelectedTabPageIndex = 1;
                // the page's own first query (the last week) answers first: a later answer would replace the one asked below
                ModuleHost.WaitFor(() => CyriToApp.Field<DevExpress.XtraBars.BarButtonItem>(view, "btn_GetData").Enabled);
                foreach (string name in new[] { "cmbQuoteType_Histroy", "dateEditStart", "dateEditEnd" })
                {
                    Control edit = CyriToApp.Field<Control>(view, name);
                    Assert.True(edit.Controls.OfType<TextBox>().Single().Right <= edit.Controls.OfType<Button>().Single().Left, name);
                }
                // BFD0007 from 2026-12-01: its three days, 涨跌幅 from the previous day's close
                UCGridTableView history = CyriToApp.Field<UCGridTableView>(view, "ucGridTableView_History");
                CyriToApp.Field<PopupControl>(view, "pcTradeType_History").ValueString = "'BFD0007'";
                CyriToApp.Field<DevExpress.XtraEditors.DateEdit>(view, "dateEditStart").DateTime = new DateTime(2026, 12, 1);
                CyriToApp.Call(view, "QueryLiShiHangqing");
                ModuleHost.WaitFor(() => Shown(history) != null && Shown(history).Rows.Count == 6);
                Assert.Equal(new[] { "0.0397", "0.0795", "0.2992" }, Enumerable.Range(0, history.GridView.RowCount).Select(i => history.GridView.GetRowCellValue(i, "Column9").ToString()).OrderBy(v => v));
                CyriToApp.Pump(20);
            }
        }

        [Fact]
        public void BondListIsCachedOnFirstUseAndKeptFreshByTheCacher()
        {
            Assert.Equal(CouponKind.Float, CacheBondInfo.CacheBondPrimaryList["110313.ib"].BondType);
            Assert.True(CyriToApp.Field<System.Threading.Thread>(Cacher.Current, "thread").IsAlive);
        }

        [Fact]
        public void FixedBondCalculatorShowsTheCashFlowsComputedFromTheBondsTerms()
        {
            using (ControlBaseForm main = Start())
            {
                ComprehensiveAnalysisMain view = Assert.IsType<ComprehensiveAnalysisMain>(ModuleHost.Open(main, "EM://ComprehensiveAnalysisMain"));
                ComprehensiveAnalysisFixedBond fixedBond = CyriToApp.Field<ComprehensiveAnalysisFixedBond>(view, "analysisFixedBond");
                CyriToApp.Field<EMTabControl>(fixedBond, "xtraTabBondInfo").SelectedTabPageIndex = 1;
                ModuleHost.WaitFor(() => CyriToApp.Field<DataTable>(fixedBond, "m_CurrentBondCashFlowSource") != null);
                DataTable flows = CyriToApp.Field<DataTable>(fixedBond, "m_CurrentBondCashFlowSource");
                // 120014.IB: 3.36% yearly from 2012-07-12 to 2032-07-12, the face repaid with the last coupon
                Assert.Equal(20, flows.Rows.Count);
                Assert.Equal(new[] { "2032-07-12", "103.3600" }, flows.Rows[19].ItemArray.Take(2).Select(v => v.ToString()));
                CyriToApp.Pump(20);
            }
        }

        [Fact]
        public void PricingAnalysisShowsTheDefaultBondsTermsAndCashFlows()
        {
            using (ControlBaseForm main = Start())
            {
                PricingAnalysisMainForm view = Assert.IsType<PricingAnalysisMainForm>(ModuleHost.Open(main, "EM://PricingAnalysisMainForm"));
                PricingAnalysisFixed fixedPage = CyriToApp.Field<PricingAnalysisFixed>(view, "pricingAnalysisFixed");
                UCGridTableView flows = (UCGridTableView)typeof(PricingAnalysisFixed).GetField("ucGridCashFlow", CyriToApp.Private).GetValue(fixedPage);
                ModuleHost.WaitFor(() => Shown(flows) != null);
                Assert.Equal(10, Shown(flows).Rows.Count);
                Assert.Equal("102.3500", Shown(flows).Rows[9][1].ToString());
                CyriToApp.Pump(20);
            }
        }

        [Fact]
        public void HoldingPeriodAnalysisOpensAndShowsTheBondsComputedDetails()
        {
            using (ControlBaseForm main = Start())
            {
                HoldingPeriodGainsAnalysisMain view = Assert.IsType<HoldingPeriodGainsAnalysisMain>(ModuleHost.Open(main, "EM://HoldingPeriodGainsAnalysisMain"));
                UCGridKeyValue info = CyriToApp.Field<UCGridKeyValue>(view, "ucGridBondInfo");
                ModuleHost.WaitFor(() => "08附息国债25".Equals(info.GridGetRowCellValue(0, 1)));
                // next coupon date of a yearly coupon from 2008-11-13
                DateTime next = new DateTime(DateTime.Today.Year, 11, 13);
                Assert.Equal((next > DateTime.Today ? next : next.AddYears(1)).ToString("yyyy-MM-dd"), info.GridGetRowCellValue(4, 3));
                // bought at the latest net price, sold a year later at the same yield (TradeSet computed from the bond's terms)
                DataTable trades = CyriToApp.Field<DataTable>(view, "m_TradeSettingDataSource");
                Assert.Equal("102.48600000", trades.Rows[0][5]);
                Assert.Equal(DateTime.Today.AddYears(1).ToString("yyyy-MM-dd"), trades.Rows[1][1]);
                CyriToApp.Pump(20);
            }
        }

        [Fact]
        public void HoldingPeriodDetailRefreshesTodaysDealsAndKeepsTheFocusedDeal()
        {
            using (ControlBaseForm main = Start())
            {
                // tall enough that the deals grid shows all its rows (the stand-in grid, scrolled, rebinds badly)
                main.Height = 1400;
                HoldingPeriodGainsAnalysisMain view = Assert.IsType<HoldingPeriodGainsAnalysisMain>(ModuleHost.Open(main, "EM://HoldingPeriodGainsAnalysisMain"));
                ComprenhensDetail detail = CyriToApp.Field<ComprenhensDetail>(view, "_comprenhensDetail");
                EMTabControl tabs = CyriToApp.Field<EMTabControl>(detail, "xtraTabControl1");
                detail.CurrentEmCode = "240901.IB";
                tabs.SelectedTabPageIndex = 2;
                Assert.Equal("今日成交明细", tabs.SelectedTabPage.Text);
                UCGridTableView grid = (UCGridTableView)tabs.SelectedTabPage.Controls[0];
                ModuleHost.WaitFor(() => Shown(grid) != null && Shown(grid).Rows.Count == 3);
                DataTable first = Shown(grid);
                grid.GridView.FocusedRowHandle = 1;
                object focused = grid.GridView.GetDataRow(1)["Column3"];
                // the periodic refresh asks for today's deals again and keeps the focused deal
                detail.QueryData();
                ModuleHost.WaitFor(() => Shown(grid) != first);
                Assert.Equal(focused, grid.GridView.GetDataRow(grid.GridView.FocusedRowHandle)["Column3"]);
                CyriToApp.Pump(20);
            }
        }

        [Fact]
        public void HoldingPeriodComparisonShowsTheSettlementAmountWithAllItsDigits()
        {
            using (ControlBaseForm main = Start())
            {
                HoldingPeriodGainsAnalysisMain view = Assert.IsType<HoldingPeriodGainsAnalysisMain>(ModuleHost.Open(main, "EM://HoldingPeriodGainsAnalysisMain"));
                ModuleHost.WaitFor(() => CyriToApp.Field<DataTable>(view, "m_TradeSettingDataSource") != null);
                // the trade grid's 结算金额 row (9) shows the amount to the fen too
                object settled = CyriToApp.Field<DataTable>(view, "m_TradeSettingDataSource").Rows[0][9];
                var cell = new DevExpress.XtraVerticalGrid.Events.CustomDrawRowValueCellEventArgs(null, System.Drawing.Rectangle.Empty, new DevExpress.Utils.AppearanceObject(),
                    CyriToApp.Field<DevExpress.XtraVerticalGrid.VGridControl>(CyriToApp.Field<UCGridVertical>(view, "ucGridTradeSetting"), "m_GridControl").Rows[9], 0, settled, "");
                CyriToApp.Call(view, "ucGridTradeSetting_GridCustomDrawRowValueCell", null, cell);
                Assert.Equal(double.Parse(settled.ToString()).ToString("N4"), cell.CellText);
                // 保存结果 with the default 500万元 face: the buying 结算金额 is some five million yuan, to the fen
                CyriToApp.Call(view, "buttonSaveResult_Click", null, EventArgs.Empty);
                ComprenhensDetail detail = CyriToApp.Field<ComprenhensDetail>(view, "_comprenhensDetail");
                EMTabControl tabs = CyriToApp.Field<EMTabControl>(detail, "xtraTabControl1");
                tabs.SelectedTabPageIndex = tabs.TabPages.Count - 1;
                UCGridTableView grid = detail.CalculateResultView;
                string shown = null;
                grid.GridView.CustomDrawCell += (s, e) => { if (e.RowHandle == 0 && e.Column.FieldName == "Column8") shown = e.DisplayText; };
                grid.GridControl.Refresh();
                ModuleHost.WaitFor(() => shown != null);
                double amount = double.Parse(Shown(grid).Rows[0]["Column8"].ToString());
                Assert.True(amount > 1e6, amount.ToString());
                Assert.Equal(amount.ToString("N4"), shown);
                CyriToApp.Pump(20);
            }
        }

        /// <summary>Keeps the replies posted back to the window thread until the test runs them.</summary>
        sealed class HeldReplies : System.Threading.SynchronizationContext
        {
            public readonly System.Collections.Concurrent.ConcurrentQueue<Tuple<System.Threading.SendOrPostCallback, object>> Posted =
                new System.Collections.Concurrent.ConcurrentQueue<Tuple<System.Threading.SendOrPostCallback, object>>();

            public override void Post(System.Threading.SendOrPostCallback d, object state)
            {
                Posted.Enqueue(Tuple.Create(d, state));
            }
        }

        [Fact]
        public void HoldingPeriodDetailKeepsALateReplyOutOfTheTabShownSince()
        {
            using (ControlBaseForm main = Start())
            {
                HoldingPeriodGainsAnalysisMain view = Assert.IsType<HoldingPeriodGainsAnalysisMain>(ModuleHost.Open(main, "EM://HoldingPeriodGainsAnalysisMain"));
                ComprenhensDetail detail = CyriToApp.Field<ComprenhensDetail>(view, "_comprenhensDetail");
                EMTabControl tabs = CyriToApp.Field<EMTabControl>(detail, "xtraTabControl1");
                detail.CurrentEmCode = "240901.IB";
                tabs.SelectedTabPageIndex = 2;
                UCGridTableView deals = (UCGridTableView)tabs.SelectedTabPage.Controls[0];
                ModuleHost.WaitFor(() => Shown(deals) != null && Shown(deals).Rows.Count == 3);
                tabs.SelectedTabPageIndex = 6;
                Assert.Equal("试算结果比较", tabs.SelectedTabPage.Text);
                UCGridTableView results = (UCGridTableView)tabs.SelectedTabPage.Controls[0];
                // today's deals are asked for again; their reply is held while the user moves on to the trial results
                HeldReplies held = new HeldReplies();
                System.Threading.SynchronizationContext ui = System.Threading.SynchronizationContext.Current;
                System.Threading.SynchronizationContext.SetSynchronizationContext(held);
                tabs.SelectedTabPageIndex = 2;
                System.Threading.SynchronizationContext.SetSynchronizationContext(ui);
                tabs.SelectedTabPageIndex = 6;
                ModuleHost.WaitFor(() => !held.Posted.IsEmpty);
                Tuple<System.Threading.SendOrPostCallback, object> reply;
                Assert.True(held.Posted.TryDequeue(out reply));
                reply.Item1(reply.Item2);
                // the deals do not land in the trial results grid
                Assert.NotSame(reply.Item2, results.GridControl.DataSource);
                CyriToApp.Pump(20);
            }
        }

        [Fact]
        public void OutrightRepoAnalysisTakesTheRepoDaysFromTheRepoCodeTree()
        {
            using (ControlBaseForm main = Start())
            {
                OutrightRepoSingleBondAnalysisMain view = Assert.IsType<OutrightRepoSingleBondAnalysisMain>(ModuleHost.Open(main, "EM://OutrightRepoSingleBondAnalysisMain"));
                Assert.Equal("7", CyriToApp.Field<DevExpress.XtraEditors.TextEdit>(view, "textRepperiod").Text);
                // both legs priced at OR007's last rate (2.10%): the rate the screen derives from them
                DataTable legs = null;
                ModuleHost.WaitFor(() => (legs = CyriToApp.Field<DataTable>(view, "m_TradeInfoDataSource")) != null && legs.Rows[0][9].ToString() != "--");
                Assert.Equal(2.10, double.Parse(legs.Rows[0][9].ToString(), System.Globalization.CultureInfo.InvariantCulture), 1);
                // 回购代码 drops its tree down at the drop-down's top-left (the designer put the panel at 99,62 on the page)
                var repoCode = CyriToApp.Field<DevExpress.XtraEditors.PopupContainerEdit>(view, "popupRepoCode");
                repoCode.ShowPopup();
                CyriToApp.Pump();
                Assert.Equal(System.Drawing.Point.Empty, CyriToApp.Field<Control>(view, "popupContainerControl1").Location);
                // a left click on its ▼ while it is open closes it (mono's loop first tells the open drop-down of the click outside it)
                Button arrow = repoCode.Controls.OfType<Button>().Single();
                CyriToApp.PressAsMono(arrow.PointToScreen(new System.Drawing.Point(arrow.Width / 2, arrow.Height / 2)),
                    () => CyriToApp.Call(arrow, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0)));
                Assert.False(repoCode.IsPopupOpen);
                Assert.Null(typeof(Application).GetProperty("KeyboardCapture", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null));
                CyriToApp.Pump(20);
            }
        }

        [Fact]
        public void PledgedRepoAnalysisShowsTheCollateralBond()
        {
            using (ControlBaseForm main = Start())
            {
                PledgedRepoAnalysisMain view = Assert.IsType<PledgedRepoAnalysisMain>(ModuleHost.Open(main, "EM://PledgedRepoAnalysisMain"));
                UCGridKeyValue info = CyriToApp.Field<UCGridKeyValue>(view, "ucGridBondInfo");
                ModuleHost.WaitFor(() => "08国债25".Equals(info.GridGetRowCellValue(0, 1)));
                // a government bond pledged at 100%: 1000万 face finances 10,000,000 for R007's 7 days
                DataTable trade = null;
                ModuleHost.WaitFor(() => (trade = CyriToApp.Field<DataTable>(view, "m_TradeInfoDataSource")) != null && trade.Rows[0][12].ToString() != "--");
                Assert.Equal("100.0000", trade.Rows[0][1]);
                Assert.Equal("10000000.0000", trade.Rows[0][12]);
                // a click on the focused 回购券面额 cell edits it (its editor event rebinds the grid first): 2000万 finances twice as much
                DataGridView cells = CyriToApp.Field<Control>(CyriToApp.Field<UCGridKeyValue>(view, "ucGridTradeInfo"), "m_GridControl").Controls.OfType<DataGridView>().First();
                cells.Focus();
                cells.CurrentCell = cells[1, 0];
                CyriToApp.Pump();
                cells.BeginEdit(true);
                CyriToApp.Pump();
                Assert.True(cells.IsCurrentCellInEditMode);
                cells.EditingControl.Text = "2000";
                cells.EndEdit();
                ModuleHost.WaitFor(() => trade.Rows[0][12].ToString() == "20000000.0000");
                // a tick-box caption (到期结算金额) keeps all the digits of its amount
                Assert.Equal(12350223.92.ToString("N4"), ((DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit)CyriToApp.Call(view, "GetRepositoryItemCheck", null, "12350223.92", null)).Caption);
                CyriToApp.Pump(20);
            }
        }

        [Fact]
        public void ConvertibleBondScatterShowsTheLastTradingDatesPremiums()
        {
            using (ControlBaseForm main = Start())
            {
                Control view = ModuleHost.Open(main, "EM://ConvertibleBondAnalysisScatter");
                // today has no premiums yet: the server answers the last trading date before it
                ModuleHost.WaitFor(() => CyriToApp.Field<DataTable>(view, "m_ScatterDataSource") != null);
                Assert.Equal(new[] { "240903.SH", "240905.SZ", "240906.SH" }, Column(CyriToApp.Field<DataTable>(view, "m_ScatterDataSource"), 0).OrderBy(c => c));
                CyriToApp.Pump(20);
            }
        }
    }
}

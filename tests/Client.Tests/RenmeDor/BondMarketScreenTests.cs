using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CyriTo;
using RenmeDor;
using RenmeDor.BillMarket;
using Client.Tests.CyriTo;
using Client.Tests.PriviVio;
using Xunit;

namespace Client.Tests.RenmeDor
{
    /// <summary>The bond market screens opened from the shell's module table, answered by the data stand-in.</summary>
    [Collection("WinForms")]
    public class BondMarketScreenTests
    {
        static ControlBaseForm Start()
        {
            string root;
            ControlBaseForm main = CyriToApp.Start(out root);
            File.WriteAllText(Path.Combine(root, "config", "ModuleTable.xml"),
                "<Modules>\n" +
                "  <Module key=\"CashBond\" type=\"RenmeDor.CashBond, RenmeDor\" />\n" +
                "  <Module key=\"BillMarketMain\" type=\"RenmeDor.BillMarket.BillMarketMain, RenmeDor\" />\n" +
                "</Modules>\n");
            string cashBond = Path.Combine(root, "config", "CashBond");
            Directory.CreateDirectory(cashBond);
            foreach (string f in Directory.GetFiles(TestFiles.BinPath(Path.Combine("config", "CashBond"))))
                File.Copy(f, Path.Combine(cashBond, Path.GetFileName(f)));
            return main;
        }

        /// <summary>Lets the replies still on their way land while the screen is alive (they are bound with Invoke).</summary>
        static void Settle()
        {
            CyriToApp.Pump(100);
        }

        static DataTable Shown(UCGridTableView grid)
        {
            return grid.GridControl.DataSource as DataTable;
        }

        [Fact]
        public void BillMarketShowsTheRediscountQuotesAndFiltersThemByAcceptingBank()
        {
            using (ControlBaseForm main = Start())
            {
                BillMarketMain view = Assert.IsType<BillMarketMain>(ModuleHost.Open(main, "EM://BillMarketMain"));
                BillQuotationMainControl panel = CyriToApp.Field<BillQuotationMainControl>(view, "BillControlPanel0");
                // the shown first page is built when a page is chosen (the tab control reports no first selection)
                EMTabControl tabs = CyriToApp.Field<EMTabControl>(view, "xtraTabControl1");
                tabs.SelectedTabPageIndex = 1;
                tabs.SelectedTabPageIndex = 0;
                CyriToApp.Pump();
                ModuleHost.WaitFor(() => Shown(panel.GridTableView) != null);
                // rpt name=BillMarketDetail type=33: the four rediscount quotes, not the repo ones (34)
                Assert.Equal(new[] { "09:35", "09:42", "10:05", "10:16" }, Shown(panel.GridTableView).Rows.Cast<DataRow>().Select(r => r["Column0"].ToString()));

                // each 期限 choice keeps the days of its own range (BillTerm), terms 7/30/90/180
                ComboBox term = ((Control)panel.ComboxFilterPanel).Controls.OfType<ComboBox>().ElementAt(0);
                term.SelectedItem = "21-30天";
                Assert.Equal(new[] { "09:42" }, Shown(panel.GridTableView).Rows.Cast<DataRow>().Select(r => r["Column0"].ToString()));
                term.SelectedItem = "150-180天";
                Assert.Equal(new[] { "10:16" }, Shown(panel.GridTableView).Rows.Cast<DataRow>().Select(r => r["Column0"].ToString()));
                term.SelectedItem = "全部";
                Assert.Equal(4, Shown(panel.GridTableView).Rows.Count);

                ComboBox bank = ((Control)panel.ComboxFilterPanel).Controls.OfType<ComboBox>().ElementAt(1);
                Assert.Equal(new object[] { "全部", "国股", "城商", "农商" }, bank.Items.Cast<object>());
                bank.SelectedItem = "国股";
                Assert.Equal(new[] { "09:35", "10:05" }, Shown(panel.GridTableView).Rows.Cast<DataRow>().Select(r => r["Column0"].ToString()));
                Settle();
            }
        }

        [Fact]
        public void ARatingFilterChecksAgainOnlyTheRatingsChosenBefore()
        {
            using (PopupControl ratings = new PopupControl())
            {
                DataTable rows = DataHelper.GetPopupData(null, null);
                foreach (string rating in new[] { "AA", "AA+", "AAA" })
                    rows.Rows.Add(rating, "全部", rating);
                ratings.SetData(rows);
                // AA is part of 'AA+' and 'AAA' but was not chosen
                ratings.ValueString = "'AA+','AAA'";
                ratings.SetData(rows, true);
                Assert.Equal(new[] { "AA+", "AAA" }, ratings.SelectNodes.Select(n => n.GetValue("ID").ToString()));
            }
        }

        [Fact]
        public void BillHistoryQueriesTheChosenDatesAndAnEmptyRangeShowsNothing()
        {
            using (ControlBaseForm main = Start())
            {
                BillMarketMain view = Assert.IsType<BillMarketMain>(ModuleHost.Open(main, "EM://BillMarketMain"));
                CyriToApp.Field<EMTabControl>(view, "xtraTabControl1").SelectedTabPageIndex = 3;
                // the page's own first query (the last month, no quotes) is answered before ours goes out
                CyriToApp.Pump(50);
                BillQuotationMainControl history = CyriToApp.Field<BillQuotationMainControl>(view, "BillControlPanel3");
                Assert.True(history.IsInitComp);
                CyriToApp.Call(view, "control_QueryDataEvent", history, new DateTime(2024, 1, 1), new DateTime(2024, 1, 31));
                ModuleHost.WaitFor(() => Shown(history.GridTableView) != null && Shown(history.GridTableView).Rows.Count == 1);
                Assert.Equal("60", Shown(history.GridTableView).Rows[0]["Column3"].ToString());

                // end before start: the server finds no rows and the grid keeps no stale quote of another range
                CyriToApp.Call(view, "control_QueryDataEvent", history, new DateTime(2024, 2, 1), new DateTime(2024, 1, 1));
                ModuleHost.WaitFor(() => Shown(history.GridTableView) == null);
                Settle();
            }
        }

        [Fact]
        public void AnExportToAnExistingFileKeepsItsNameUnlessTheFileIsHeldOpen()
        {
            // the exports (历史报价.xls ...) ask CommonHelper.ReName for a free name; mono has no kernel32 _lopen
            string file = Path.Combine(TestFiles.NewDir(), "历史报价.xls");
            File.WriteAllText(file, "");
            Assert.Equal(file, CommonHelper.ReName(file));
            using (File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                Assert.Equal(Path.Combine(Path.GetDirectoryName(file), "历史报价(0).xls"), CommonHelper.ReName(file));
        }

        [Fact]
        public void CashBondShowsTheBestBidsWithTheValuationColumns()
        {
            using (ControlBaseForm main = Start())
            {
                Authentication.IsDebtMember = false;
                CashBond view = Assert.IsType<CashBond>(ModuleHost.Open(main, "EM://CashBond"));
                ZuiYouBaoJia best = CyriToApp.Field<ZuiYouBaoJia>(view, "zuiYouBaoJia");
                UCGridTableView grid = CyriToApp.Field<UCGridTableView>(best, "ucGridTableView1");
                ModuleHost.WaitFor(() => Shown(grid) != null);
                // the server's trailing date row becomes the band caption, the three quotes stay
                Assert.Equal(new[] { "240901.IB", "240902.IB", "240911.IB" }, Shown(grid).Rows.Cast<DataRow>().Select(r => r["emCode"].ToString()).OrderBy(c => c));
                Assert.Contains(grid.GridView.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>(), c => c.Caption == "中债估值净价");
                Settle();
            }
        }

        [Fact]
        public void CashBondFiltersTheBestBidsByTheChosenTypeCouponRatingAndGuarantee()
        {
            using (ControlBaseForm main = Start())
            {
                CashBond view = Assert.IsType<CashBond>(ModuleHost.Open(main, "EM://CashBond"));
                ZuiYouBaoJia best = CyriToApp.Field<ZuiYouBaoJia>(view, "zuiYouBaoJia");
                UCGridTableView grid = CyriToApp.Field<UCGridTableView>(best, "ucGridTableView1");
                ModuleHost.WaitFor(() => Shown(grid) != null);
                Func<string[]> rows = () => Enumerable.Range(0, grid.GridView.RowCount).Select(i => grid.GridView.GetDataRow(i)["emCode"].ToString()).OrderBy(c => c).ToArray();
                // a drop-down closed unchanged (全部) keeps every quote
                CyriToApp.Call(best, "FilterDataForSelectData");
                Assert.Equal(new[] { "240901.IB", "240902.IB", "240911.IB" }, rows());
                CyriToApp.Field<PopupControl>(best, "pcZhaiQuanLeiXing").ValueString = "'617004','617007'";
                CyriToApp.Call(best, "FilterDataForSelectData");
                Assert.Equal(new[] { "240902.IB", "240911.IB" }, rows());
                CyriToApp.Field<PopupControl>(best, "pcZhaiQuanPingJi").ValueString = "'AAA'";
                CyriToApp.Field<PopupControl>(best, "pcXiPiaoLeiBie").ValueString = "'0'";
                CyriToApp.Call(best, "FilterDataForSelectData");
                Assert.Equal(new[] { "240902.IB" }, rows());
                CyriToApp.Field<PopupControl>(best, "pcZhaiQuanPingJi").ValueString = "全部";
                CyriToApp.Field<PopupControl>(best, "pcXiPiaoLeiBie").ValueString = "全部";
                CyriToApp.Field<PopupControl>(best, "pcZhuTiPingJi").ValueString = "'AA'";
                CyriToApp.Field<DevExpress.XtraEditors.ComboBoxEdit>(best, "cmbDanBaoFangShi").SelectedIndex = 1;
                CyriToApp.Call(best, "FilterDataForSelectData");
                Assert.Equal(new[] { "240911.IB" }, rows());
                Settle();
            }
        }

        [Fact]
        public void CashBondFiltersTheLatestAndHistoricMarketByTheChosenTypeCouponAndGuarantee()
        {
            using (ControlBaseForm main = Start())
            {
                CashBond view = Assert.IsType<CashBond>(ModuleHost.Open(main, "EM://CashBond"));
                EMTabControl tabs = CyriToApp.Field<EMTabControl>(view, "xtraTabControl1");
                // 最新行情 (rpt BondMarket) and 历史行情 (rpt BondMarketHistory type=0, 2024-01-01 to 2024-03-01)
                tabs.SelectedTabPageIndex = 2;
                ZuiXinHangQing latest = CyriToApp.Field<ZuiXinHangQing>(view, "zuiXinHangQing");
                UCGridTableView latestGrid = CyriToApp.Field<UCGridTableView>(latest, "ucGridTableView1");
                ModuleHost.WaitFor(() => Shown(latestGrid) != null);
                tabs.SelectedTabPageIndex = 5;
                CyriToApp.Pump(50);
                LiShiBaoJia history = CyriToApp.Field<LiShiBaoJia>(view, "liShHangQing");
                UCGridTableView historyGrid = CyriToApp.Field<UCGridTableView>(history, "ucGridTableView1");
                CyriToApp.Field<DevExpress.XtraEditors.DateEdit>(history, "dateEditStart").DateTime = new DateTime(2024, 1, 1);
                CyriToApp.Call(history, "QueryData");
                ModuleHost.WaitFor(() => Shown(historyGrid) != null && Shown(historyGrid).Rows.Count > 0);
                Func<UCGridTableView, string[]> rows = g => Enumerable.Range(0, g.GridView.RowCount).Select(i => g.GridView.GetDataRow(i)[0].ToString()).Distinct().OrderBy(c => c).ToArray();
                foreach (Control screen in new Control[] { latest, history })
                {
                    CyriToApp.Field<PopupControl>(screen, "pcZhaiQuanLeiXing").ValueString = "'617001','617006','617012'";
                    CyriToApp.Field<PopupControl>(screen, "pcXiPiaoLeiBie").ValueString = "'0'";
                    CyriToApp.Field<PopupControl>(screen, "pcZhaiQuanPingJi").ValueString = "'AAA','AA+'";
                }
                CyriToApp.Field<DevExpress.XtraEditors.ComboBoxEdit>(latest, "cmbDanBao").SelectedIndex = 2;
                CyriToApp.Call(latest, "FilterDataBySelectType");
                Assert.Equal(new[] { "240901.IB", "240904.SZ" }, rows(latestGrid));
                CyriToApp.Field<DevExpress.XtraEditors.ComboBoxEdit>(history, "cmbDanBaoFangShi").SelectedIndex = 2;
                CyriToApp.Call(history, "FilterDataBySelectedData");
                Assert.Equal(new[] { "240901.IB" }, rows(historyGrid));
                CyriToApp.Field<DevExpress.XtraEditors.ComboBoxEdit>(history, "cmbDanBaoFangShi").SelectedIndex = 1;
                CyriToApp.Call(history, "FilterDataBySelectedData");
                Assert.Empty(rows(historyGrid));
                Settle();
            }
        }
    }
}

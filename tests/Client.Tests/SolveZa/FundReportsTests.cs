using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LorreNor;
using SolveZa.Base;
using Xunit;
using Client.Tests.QuoteServer;

namespace Client.Tests.SolveZa
{
    /// <summary>The stock page's fund tabs (重仓股, 行业配置, 重仓债券, 基金经理 of a fund; 持股基金 of a stock), each hosted as the
    /// page hosts it and fed by the quote-server stand-in from its fund holdings.</summary>
    [Collection("WinForms")]
    public class FundReportsTests : IClassFixture<QuoteServerFixture>
    {
        private const int Etf = 301, Bank = 101, Estate = 105;
        private readonly QuoteServerFixture f;

        public FundReportsTests(QuoteServerFixture fixture)
        {
            Client.Tests.LorreNor.QuoteFrames.Isolate();
            f = fixture;
            if (!DetailData.EmCodeToUnicode.ContainsKey("510901.SH"))
                Assert.NotNull(f.Ask<ResStockDictDataPacket>(new ReqStockDictDataPacket()));
        }

        /// <summary>Shows the tab (SolveZa.SimpleReportForm.name) for the code until its grid has rows (or the wait ends);
        /// returns the grid's rows.</summary>
        private static List<Dictionary<FieldIndex, object>> Rows(string name, int code, int expected = 1)
        {
            QuoteControlBase tab = (QuoteControlBase)Activator.CreateInstance(typeof(QuoteControlBase).Assembly.GetType("SolveZa.SimpleReportForm." + name), true);
            object grid = tab.GetType().GetField("_GridContainer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tab);
            Func<List<Dictionary<FieldIndex, object>>> rows = () => (List<Dictionary<FieldIndex, object>>)grid.GetType().GetProperty("DataSource").GetValue(grid);
            using (Form form = new Form { ClientSize = new Size(800, 300) })
            using (Host host = ReportGridTests.NewHost())
            {
                form.Controls.Add(host);
                form.Show();
                tab.ParentControl = host;
                tab.SetCode(code, false);
                tab.ClientRectangle = new Rectangle(0, 0, 800, 300);
                host.Add(tab);
                host.Active = true;
                ReportGridTests.Pump(() => rows() != null && rows().Count >= expected);
                ReportGridTests.Close(host);
            }
            return rows();
        }

        private static double Close(string emCode, int date)
        {
            return new global::QuoteServer.Market(global::QuoteServer.MarketData.Load(global::QuoteServer.MarketData.DefaultDir)).Data.DayBars[emCode].Last(b => b.Date <= date).Close;
        }

        [Fact]
        public void Tab_WithoutACode_SendsNoRequest()
        {
            QuoteControlBase tab = (QuoteControlBase)Activator.CreateInstance(typeof(QuoteControlBase).Assembly.GetType("SolveZa.SimpleReportForm.FundHeaveBondReport"), true);
            tab.RequestData();
            Assert.Equal(0, tab.CurrentMsgId);
        }

        [Fact]
        public void RelatedOptionsTab_LeftByItsPage_StopsItsReportsWork_AndResumesItWhenShownAgain()
        {
            QuoteControlBase tab = (QuoteControlBase)Activator.CreateInstance(typeof(QuoteControlBase).Assembly.GetType("SolveZa.SimpleReportForm.StockRelationOption"), true);
            global::SolveZa.ReportForm.ReportFormContainer report = (global::SolveZa.ReportForm.ReportFormContainer)tab.GetType().GetField("_QuoteReport", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tab);
            System.Reflection.FieldInfo working = typeof(global::SolveZa.ReportForm.ReportFormContainer).GetField("_DrawThreadWorking", BindingFlags.NonPublic | BindingFlags.Instance);
            using (Form form = new Form { ClientSize = new Size(800, 300) })
            using (Host host = ReportGridTests.NewHost())
            {
                form.Controls.Add(host);
                form.Show();
                tab.ParentControl = host;
                tab.SetCode(Etf, false);
                tab.ClientRectangle = new Rectangle(0, 0, 800, 300);
                host.Add(tab);
                host.Active = true;
                Assert.True((bool)working.GetValue(report));
                ReportGridTests.Close(host);
                Assert.False((bool)working.GetValue(report));
                host.Active = true;
                Assert.True((bool)working.GetValue(report));
                ReportGridTests.Close(host);
                report.DestroyWorkThread();
            }
        }

        [Fact]
        public void HeavyStockTab_ListsTheFundsStocks_ValuedAtTheReportDate()
        {
            List<Dictionary<FieldIndex, object>> rows = Rows("FundHeaveStockReport", Etf, 4);
            Assert.Equal(4, rows.Count);
            Dictionary<FieldIndex, object> bank = rows.Single(r => (string)r[FieldIndex.StockName] == "示例银行");
            Assert.Equal("600901.SH", bank[FieldIndex.StockCode]);
            Assert.Equal(6000f, bank[FieldIndex.FundHoldShare]);
            Assert.Equal(6000 * Close("600901.SH", 20231229), (float)bank[FieldIndex.FundHoldValue], 1);
            Assert.Equal(20231229, bank[FieldIndex.BGQDate]);
            // sorted by value, largest first
            Assert.True((float)rows[0][FieldIndex.FundHoldValue] >= (float)rows[3][FieldIndex.FundHoldValue]);
        }

        [Fact]
        public void IndustryTab_SumsTheHoldingsByIndustry()
        {
            List<Dictionary<FieldIndex, object>> rows = Rows("FundHeaveIndustryReport", Etf, 4);
            Assert.Equal(new[] { "医药生物", "电子", "钢铁", "银行" }, rows.Select(r => (string)r[FieldIndex.StockName]).OrderBy(n => n));
            List<Dictionary<FieldIndex, object>> stocks = Rows("FundHeaveStockReport", Etf, 4);
            Assert.Equal(stocks.Sum(r => (float)r[FieldIndex.FundStockValueRange]), rows.Sum(r => (float)r[FieldIndex.FundStockValueRange]), 1);
        }

        [Fact]
        public void BondTab_ListsTheKeyBonds()
        {
            List<Dictionary<FieldIndex, object>> rows = Rows("FundHeaveBondReport", Etf, 2);
            Assert.Equal(new[] { "示例国债01", "样本企业债" }, rows.Select(r => (string)r[FieldIndex.StockName]));
            Assert.Equal(100f, rows.Sum(r => (float)r[FieldIndex.FundBondRange]), 1);
            Assert.Equal("AAA", rows[0][FieldIndex.BondStrZtpj]);
        }

        [Fact]
        public void ManagerTab_ListsTheFundsManagers()
        {
            List<Dictionary<FieldIndex, object>> rows = Rows("FundManager", Etf, 2);
            Assert.Equal(new[] { "李样本", "张示例" }, rows.Select(r => (string)r[FieldIndex.FM_Manager]));
            Assert.Equal(0, rows[0][FieldIndex.FM_EndDate]);
        }

        /// <summary>宏观监控 (MacroIndexMonitorContainer): the bank's linked indicators through the data stand-in's $-edbrpt
        /// answer, the ranges computed from each indicator's observations.</summary>
        [Fact]
        public void MacroMonitorTab_ListsTheStocksIndicators_WithTheirRangesAndPreviousValues()
        {
            QuoteControlBase tab = (QuoteControlBase)Activator.CreateInstance(typeof(QuoteControlBase).Assembly.GetType("SolveZa.ReportForm.MacroIndexMonitorContainer"), true);
            Func<string, List<Dictionary<FieldIndex, object>>> rows = name =>
            {
                object grid = tab.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tab);
                return (List<Dictionary<FieldIndex, object>>)grid.GetType().GetProperty("DataSource").GetValue(grid);
            };
            using (Form form = new Form { ClientSize = new Size(800, 130) })
            using (Host host = ReportGridTests.NewHost())
            {
                form.Controls.Add(host);
                form.Show();
                tab.ParentControl = host;
                tab.SetCode(Bank, false);
                tab.ClientRectangle = new Rectangle(0, 0, 800, 130);
                host.Add(tab);
                host.Active = true;
                ReportGridTests.Pump(() => rows("_LeftGridContainer") != null && rows("_RightGridContainer") != null);
                ReportGridTests.Close(host);
            }
            Func<string, string, List<double>> values = (table, id) => System.IO.File.ReadAllLines(TestFiles.BinPath("stubdata/tables/" + table + ".csv"))
                .Where(l => l.StartsWith(id + ",")).Select(l => double.Parse(l.Split(',')[2], System.Globalization.CultureInfo.InvariantCulture)).ToList();
            Dictionary<FieldIndex, object> bond = rows("_LeftGridContainer").Single(r => (string)r[FieldIndex.MineCode] == "EMM01000101");
            List<double> yields = values("EDB_DAILY_INDICATOR_VALUE", "EMM01000101"); // 2023-11-01 .. 2024-01-31, the last 23 in 2024
            Assert.Equal("20240131", bond[FieldIndex.ShortDate]);
            Assert.Equal((yields.Last() / yields[yields.Count - 24] - 1) * 100, (float)bond[FieldIndex.UpDownRangeYear], 2);
            Assert.Equal(DateFrequency.DAILY, bond[FieldIndex.DateFrequency]);
            Dictionary<FieldIndex, object> cpi = rows("_RightGridContainer").Single(r => (string)r[FieldIndex.CnName] == "CPI:当月同比(上年同月=100)");
            List<double> cpis = values("EDB_MACRO_INDICATOR_VALUE", "EMM00072301");
            Assert.Equal(cpis[cpis.Count - 2], (float)cpi[FieldIndex.PreClosePrice], 3);
            Assert.Equal(cpis.Last() - cpis[cpis.Count - 2], (float)cpi[FieldIndex.UpDownAmount], 3);
            Assert.Equal(DateFrequency.MONTHLY, cpi[FieldIndex.DateFrequency]);
            Assert.Equal(3, rows("_RightGridContainer").Count);
        }

        [Fact]
        public void HoldingFundsTab_ListsTheFundsHoldingTheStock_AndNoneForAStockNoFundHolds()
        {
            List<Dictionary<FieldIndex, object>> rows = Rows("HeaveFundReport", Bank, 2);
            Assert.Equal(new[] { "510901.SH", "159901.SZ" }, rows.Select(r => (string)r[FieldIndex.StockCode]));
            Assert.Equal("混合型", rows[0][FieldIndex.FundParaname]);
            Assert.Equal("李样本", rows[0][FieldIndex.FundFmanager]);
            Assert.Empty(Rows("HeaveFundReport", Estate, 0));
        }
    }
}

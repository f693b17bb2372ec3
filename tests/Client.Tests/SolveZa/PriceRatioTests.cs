using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LorreNor;
using SolveZa.Base;
using SolveZa.QuoteMain;
using SolveZa.ReportForm;
using Xunit;
using Client.Tests.QuoteServer;

namespace Client.Tests.SolveZa
{
    /// <summary>The A/B and A/H price-ratio pages of the home page (A/B比价, A/H比价), fed by the quote-server stand-in.</summary>
    [Collection("WinForms")]
    public class PriceRatioTests : IClassFixture<QuoteServerFixture>
    {
        private readonly QuoteServerFixture f;

        public PriceRatioTests(QuoteServerFixture fixture)
        {
            Client.Tests.LorreNor.QuoteFrames.Isolate();
            f = fixture;
            if (!DetailData.EmCodeToUnicode.ContainsKey("900901.SH"))
                Assert.NotNull(f.Ask<ResStockDictDataPacket>(new ReqStockDictDataPacket()));
            // As the data center's start does: the A/B/H relation of the securities.
            Assert.NotNull(f.Ask<ResABHRelationDataPacket>(new ReqABHRelationDataPacket()));
        }

        [Theory]
        [InlineData(typeof(QM_ABStockPriceRatio), "600901.SH", "900901.SH", FieldIndex.AB_StockPriceRatio, FieldIndex.AB_PremiumRate)]
        [InlineData(typeof(QM_AHStockPriceRatio), "600903.SH", "02903.HK", FieldIndex.AH_StockPriceRatio, FieldIndex.AH_PremiumRate)]
        public void RatioPage_ListsTheAShareWithItsPartner_AndTheRatioInYuan(Type pageType, string aShare, string partner, FieldIndex ratioField, FieldIndex premiumField)
        {
            using (Form form = new Form { ClientSize = new Size(900, 600) })
            using (Host host = ReportGridTests.NewHost())
            {
                form.Controls.Add(host);
                form.Show();
                QM_BaseMainView page = (QM_BaseMainView)Activator.CreateInstance(pageType);
                page.ParentControl = host;
                page.ClientRectangle = new Rectangle(0, 0, 900, 600);
                host.Add(page);
                page.SetDefault();
                host.Active = true;

                ReportFormContainer grid = (ReportFormContainer)pageType.GetField("_ReportContainer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
                int a = DetailData.EmCodeToUnicode[aShare], p = DetailData.EmCodeToUnicode[partner];
                Func<List<int>> codes = () => { try { return grid.GetCodes(); } catch (ArgumentNullException) { return new List<int>(); } };
                // Only the A share with a partner is a row; its ratio is its price over the partner's in yuan
                // (HKDToRMB: yuan per unit of the partner's currency), the premium how far above that the A share trades.
                Assert.True(ReportGridTests.Pump(() => codes().SequenceEqual(new[] { a }) && ReportGridTests.Value(a, ratioField) > 0));
                float aNow = ReportGridTests.Value(a, FieldIndex.Now), pNow = ReportGridTests.Value(p, FieldIndex.Now);
                float inYuan = pNow * ReportGridTests.Value(p, FieldIndex.HKDToRMB);
                Assert.True(inYuan > 0 && inYuan != pNow);
                Assert.Equal(aNow / inYuan, ReportGridTests.Value(a, ratioField), 4);
                Assert.Equal((aNow - inYuan) / aNow, ReportGridTests.Value(a, premiumField), 4);
                // shown as a multiple and a percentage
                Assert.Equal((aNow / inYuan).ToString("0.00"), DalsaVexDataCore.ReadFieldInfo.GetFieldValue(a, ratioField.ToString()));
                Assert.Equal(((aNow - inYuan) / aNow * 100).ToString("0.00") + "%", DalsaVexDataCore.ReadFieldInfo.GetFieldValue(a, premiumField.ToString()));
                if (pageType == typeof(QM_AHStockPriceRatio))
                {
                    // the H share's trend below, its summary panel laid out for its market
                    object hTrend = pageType.GetField("_trendWithInfo2", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
                    object summary = hTrend.GetType().GetField("_hkGaiyaoChart", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(hTrend);
                    Assert.True(ReportGridTests.Pump(() => ((QuoteControlBase)hTrend).Code == p && summary.GetType().GetProperty("Chart").GetValue(summary) != null));
                }
                ReportGridTests.Close(host);
                grid.DestroyWorkThread();
            }
        }
    }
    /// <summary>The home page's 股指期货 page: the indices with a financial-futures relation, the futures of the chosen one
    /// and its stocks; and its 商品期货 page; fed by the quote-server stand-in.</summary>
    [Collection("WinForms")]
    public class IndexFuturePageTests : IClassFixture<QuoteServerFixture>
    {
        public IndexFuturePageTests(QuoteServerFixture f)
        {
            Client.Tests.LorreNor.QuoteFrames.Isolate();
            if (!DetailData.EmCodeToUnicode.ContainsKey("IF2401.CFE"))
                Assert.NotNull(f.Ask<ResStockDictDataPacket>(new ReqStockDictDataPacket()));
            DalsaVexDataCore.DataCenterCore.CreateInstance();
            // As the data center's start does: which index the futures and stocks belong to.
            Assert.NotNull(f.Ask<ResCFERelationDataPacket>(new ReqCFERelationDataPacket()));
        }

        [Fact]
        public void StockIndexFuturePage_ListsTheIndex_ItsFutures_AndItsStocks()
        {
            using (Form form = new Form { ClientSize = new Size(1000, 700) })
            using (Host host = ReportGridTests.NewHost())
            {
                form.Controls.Add(host);
                form.Show();
                QM_StockIndexFutureMainView page = new QM_StockIndexFutureMainView();
                page.ParentControl = host;
                page.ClientRectangle = new Rectangle(0, 0, 1000, 700);
                host.Add(page);
                host.Active = true;

                Func<string, ReportFormContainer> grid = name => (ReportFormContainer)typeof(QM_StockIndexFutureMainView).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
                Func<string, List<int>> codes = name => { try { return grid(name).GetCodes(); } catch (ArgumentNullException) { return new List<int>(); } };
                int index = DetailData.EmCodeToUnicode["000001.SH"], future = DetailData.EmCodeToUnicode["IF2401.CFE"];
                // The first index is chosen; its futures block and its stocks (上证A股) follow with their quotes.
                Assert.True(ReportGridTests.Pump(() => codes("_IndexMarketQuote").SequenceEqual(new[] { index })
                    && codes("_FutureMarketQuote").SequenceEqual(new[] { future }) && codes("_StockMarketQuote").Count == 5
                    && ReportGridTests.Value(future, FieldIndex.Now) > 0));
                Assert.Equal(MarketType.IF, DllImportHelper.GetMarketType(future));
                ReportGridTests.Close(host);
                foreach (string name in new[] { "_IndexMarketQuote", "_FutureMarketQuote", "_StockMarketQuote" })
                    grid(name).DestroyWorkThread();
            }
        }

        [Fact]
        public void CommodityFuturePage_ListsTheContractsOfItsFourSectors()
        {
            using (Form form = new Form { ClientSize = new Size(1000, 700) })
            using (Host host = ReportGridTests.NewHost())
            {
                form.Controls.Add(host);
                form.Show();
                QM_FutureMainView page = new QM_FutureMainView { ParentControl = host, ClientRectangle = new Rectangle(0, 0, 1000, 700) };
                host.Add(page);
                page.SetDefault();
                host.Active = true;

                Func<string, ReportFormContainer> grid = name => (ReportFormContainer)typeof(QM_FutureMainView).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
                Func<string, List<string>> names = name => { try { return grid(name).GetCodes().Select(c => DllImportHelper.GetFieldData(c, FieldIndex.StockName) as string).OrderBy(n => n, StringComparer.Ordinal).ToList(); } catch (ArgumentNullException) { return new List<string>(); } };
                int gold = DetailData.EmCodeToUnicode["AU2406.SHF"];
                // 农产品 top left (718001002), 能源化工 top right, 基本金属 bottom left, 贵金属 bottom right, each with its quotes.
                Assert.True(ReportGridTests.Pump(() => names("_TLQRep").SequenceEqual(new[] { "示例白糖405", "示例豆粕2405" })
                    && names("_TRQRep").SequenceEqual(new[] { "示例化纤405", "示例橡胶2405" }) && names("_BLQRep").SequenceEqual(new[] { "示例沪铜2402", "示例沪铝2402" })
                    && names("_BRQRep").SequenceEqual(new[] { "示例沪金2406", "示例沪银2406" }) && ReportGridTests.Value(gold, FieldIndex.Now) > 0));
                Assert.Equal(MarketType.SHF, DllImportHelper.GetMarketType(gold));
                ReportGridTests.Close(host);
                foreach (string name in new[] { "_TLQRep", "_TRQRep", "_BLQRep", "_BRQRep" })
                    grid(name).DestroyWorkThread();
            }
        }
    }
    /// <summary>The home page's 期权 page: the underlyings of the option blocks and the chosen one's calls and puts of
    /// the nearest month by strike, fed by the quote-server stand-in.</summary>
    [Collection("WinForms")]
    public class OptionPageTests : IClassFixture<QuoteServerFixture>
    {
        public OptionPageTests(QuoteServerFixture f)
        {
            Client.Tests.LorreNor.QuoteFrames.Isolate();
            if (!DetailData.EmCodeToUnicode.ContainsKey("10000901.SH"))
                Assert.NotNull(f.Ask<ResStockDictDataPacket>(new ReqStockDictDataPacket()));
            DalsaVexDataCore.DataCenterCore.CreateInstance();
            // As the data center's start does: the underlyings of the stock options and their months.
            Assert.NotNull(f.Ask<ResOptionBlockDataPacket>(new ReqOptionBlockDataPacket(1, new byte[] { (byte)OptionBlockType.StockOption })));
        }

        [Fact]
        public void OptionPage_ListsTheUnderlying_AndItsCallsLeftPutsRightByStrike()
        {
            using (Form form = new Form { ClientSize = new Size(1000, 700) })
            using (Host host = ReportGridTests.NewHost())
            {
                form.Controls.Add(host);
                form.Show();
                QM_OptionMainView page = new QM_OptionMainView();
                page.ParentControl = host;
                page.ClientRectangle = new Rectangle(0, 0, 1000, 700);
                host.Add(page);
                host.Active = true;
                page.SetDefault();

                Func<string, object> field = name => typeof(QM_OptionMainView).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
                OptionElementReport report = (OptionElementReport)field("_CurrentOptionElementReport");
                Func<string, object> reportField = name => typeof(OptionElementReport).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(report);
                Func<string[], List<int>> codes = ems => ems.Select(em => DetailData.EmCodeToUnicode[em]).ToList();
                List<int> calls = codes(new[] { "10000901.SH", "10000902.SH", "10000903.SH" }), puts = codes(new[] { "10000904.SH", "10000905.SH", "10000906.SH" });
                Func<List<string>> strikes = () => ((List<GridDataElement_New>)reportField("_CenterDataSet")).Select(e => e.DataContent).ToList();
                // The underlying 510901.SH is listed and chosen; its first month (202401) gives the T quote.
                Assert.True(ReportGridTests.Pump(() => ((List<int>)reportField("_LeftCodes")).SequenceEqual(calls)
                    && ((List<int>)reportField("_RightCodes")).SequenceEqual(puts) && strikes().SequenceEqual(new[] { "1.00", "1.05", "1.10" })));
                Assert.Equal("202401", reportField("_SelectedText"));
                Assert.True(ReportGridTests.Value(calls[0], FieldIndex.Now) > ReportGridTests.Value(puts[0], FieldIndex.Now));

                // 价值 and 风险, hand-computed at the fixture's 10:30 (510901.SH at 1.061, expiry 2024-01-24 = 14 days, r = 2%):
                // 溢价率 of the 1.000 call at 0.0712 = (1.000 + 0.0712 - 1.061) / 1.061; the 1.100 put at 0.0530 has the implied
                // volatility 35.75% and Delta N(d1) - 1 = -0.68.
                MethodInfo tab = typeof(QM_OptionMainView).GetMethod("_hTab2_ActiveChangedHandle", BindingFlags.NonPublic | BindingFlags.Instance);
                Func<string, string, int, FieldIndex, string> cell = (type, side, code, column) =>
                {
                    OptionElementReport r = ((Dictionary<string, OptionElementReport>)field("_OptionElementReports"))[type];
                    var set = (Dictionary<int, Dictionary<FieldIndex, GridDataElement_New>>)typeof(OptionElementReport).GetField(side, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(r);
                    // The report's draw thread rebuilds the set; a read that meets a rebuild is tried again.
                    try { return set[code][column].DataContent; } catch (Exception) { return null; }
                };
                tab.Invoke(page, new object[] { 0, 1 });
                Assert.True(ReportGridTests.Pump(() => cell("value", "_LeftReprotDataSet", calls[0], FieldIndex.FIELD_INDEX_OptionYJL) == "0.96%"));
                tab.Invoke(page, new object[] { 1, 2 });
                Assert.True(ReportGridTests.Pump(() => cell("venture", "_RightReprotDataSet", puts[2], FieldIndex.FIELD_INDEX_OptionDelta) == "-0.68"
                    && cell("venture", "_RightReprotDataSet", puts[2], FieldIndex.FIELD_INDEX_OptionWACHL) == "35.75%"));
                ReportGridTests.Close(host);
                ((ReportFormContainer)field("_quoteReport")).DestroyWorkThread();
                foreach (OptionElementReport r in ((Dictionary<string, OptionElementReport>)field("_OptionElementReports")).Values)
                    r.DestroyWorkThread();
            }
        }
    }
}

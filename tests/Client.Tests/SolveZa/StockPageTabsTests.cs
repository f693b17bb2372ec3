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
    /// <summary>The stock page's deals, F10 and research tabs and the home page's dashboard widgets, each hosted as its page
    /// hosts it and fed by the quote-server stand-in.</summary>
    [Collection("WinForms")]
    public class StockPageTabsTests : IClassFixture<QuoteServerFixture>
    {
        private const int Bank = 101;
        private readonly QuoteServerFixture f;

        public StockPageTabsTests(QuoteServerFixture fixture)
        {
            Client.Tests.LorreNor.QuoteFrames.Isolate();
            f = fixture;
            if (!DetailData.EmCodeToUnicode.ContainsKey("600901.SH"))
                Assert.NotNull(f.Ask<ResStockDictDataPacket>(new ReqStockDictDataPacket()));
        }

        private static T Field<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                System.Reflection.FieldInfo fi = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (fi != null)
                    return (T)fi.GetValue(o);
            }
            throw new MissingFieldException(name);
        }

        /// <summary>Shows the container alone on a screen for the bank (or the code), runs check, then leaves the screen.</summary>
        private static void Show(QuoteControlBase container, Func<bool> done, int code = Bank)
        {
            using (Form form = new Form { ClientSize = new Size(800, 500) })
            using (Host host = ReportGridTests.NewHost())
            {
                form.Controls.Add(host);
                form.Show();
                container.ParentControl = host;
                container.SetCode(code, false);
                container.ClientRectangle = new Rectangle(0, 0, 800, 500);
                host.Add(container);
                host.Active = true;
                bool ok = ReportGridTests.Pump(done);
                ReportGridTests.Close(host);
                Assert.True(ok);
            }
        }

        private static DalsaVexDataCore.DataCenterCore Dc
        {
            get { return DalsaVexDataCore.DataCenterCore.CreateInstance(); }
        }

        [Fact]
        public void DealsTab_ReceivesTodaysDeals()
        {
            Show(new global::SolveZa.DealDetail.FenShiZhuBiContainer(), () => (Dc.GetDealData(Bank) ?? new List<OneDealDataRec>()).Count > 0);
            Assert.All(Dc.GetDealData(Bank), d => Assert.InRange(d.Price, 4f, 7f));
        }

        [Fact]
        public void AlertsTab_ScrollsToItsListsEnd_AndStillDrawsWhenMadeTaller()
        {
            // 短线精灵 lays the alerts out in three columns of VisibleRowCount - 1 rows, scrolled to the list's end.
            global::SolveZa.Transactions.TransactionContainer alerts = new global::SolveZa.Transactions.TransactionContainer();
            int row = ((QuoteChartBase)alerts).RowHeight;
            using (Form form = new Form { ClientSize = new Size(800, 500) })
            using (Host host = ReportGridTests.NewHost())
            {
                form.Controls.Add(host);
                form.Show();
                alerts.ParentControl = host;
                alerts.SetCode(Bank, false);
                alerts.ClientRectangle = new Rectangle(0, 0, 800, 2 * row);
                host.Add(alerts);
                host.Active = true;
                Func<List<OneShortLineDataRec>> data = () => Field<List<OneShortLineDataRec>>(alerts, "_data");
                Assert.True(ReportGridTests.Pump(() => data().Count > 9));
                Assert.Equal(data().Count - 3, Field<int>(alerts, "_currentIndex"));
                // the list runs oldest first, so its end (the alerts in view) holds the newest one
                Assert.Equal(data().Max(l => l.Time), data().Last().Time);

                // four rows tall, the panel draws the list's last nine alerts
                alerts.ClientRectangle = new Rectangle(0, 0, 800, 4 * row);
                using (Bitmap bmp = new Bitmap(800, 4 * row))
                using (Graphics g = Graphics.FromImage(bmp))
                    alerts.DrawBackground(g);
                ReportGridTests.Close(host);
                // The panel cancels no subscription of its own: its alert pushes are ended here.
                foreach (int id in f.Received.OfType<ResShortLineStragedytDataPacket>().Select(p => p.MsgId).Distinct())
                    f.Cm.Request(new ReqShortLineStrategyDataPacket { MsgId = id });
            }
        }

        [Fact]
        public void AlertsTab_SubscribedAgainByAStockStep_HoldsEachAlertOnce()
        {
            // A stock step with 短线精灵 shown (the next code, then the page's RequestAll at the key's release) subscribes the
            // alerts again, and the stand-in answers with the day so far again: the tab holds each alert once, oldest first.
            global::SolveZa.Transactions.TransactionContainer alerts = new global::SolveZa.Transactions.TransactionContainer();
            Func<List<OneShortLineDataRec>> data = () => Field<List<OneShortLineDataRec>>(alerts, "_data");
            List<OneShortLineDataRec> first = null;
            Show(alerts, () =>
            {
                if (first == null && data().Count > 0)
                {
                    first = data();
                    ((CtrlCommon)alerts.ParentControl).SetCode(106, false);
                    ((CtrlCommon)alerts.ParentControl).RequestAll();
                }
                return first != null && data() != first;
            });
            // the stand-in's serials run 0, 1, ... in time order, one per alert of the day
            Assert.Equal(Enumerable.Range(0, data().Count), data().Select(l => l.SeriesId));
            // the panel cancels no subscription of its own: both are ended here
            foreach (int id in f.Received.OfType<ResShortLineStragedytDataPacket>().Select(p => p.MsgId).Distinct())
                f.Cm.Request(new ReqShortLineStrategyDataPacket { MsgId = id });
        }

        [Fact]
        public void BoardPageSummary_FollowsTheBoardIndexAtTheClock()
        {
            // 板块监测 → a board's page: its info panel (and banner) read the board index's detail (016007.BK 食品饮料).
            int board = DetailData.EmCodeToUnicode["016007.BK"];
            global::QuoteServer.Bar[] today = f.Data.MinuteBars["016007.BK"][f.Data.Today];
            int point = -1;
            QuoteControlBase summary = (QuoteControlBase)Activator.CreateInstance(typeof(QuoteControlBase).Assembly.GetType("SolveZa.InfoPanel.IndexGaiyao"), true);
            Show(summary, () =>
            {
                if (point < 0)
                {
                    f.Server.Tick();
                    point = f.Server.Market.Point;
                }
                return ReportGridTests.Value(board, FieldIndex.Now) == (float)today[point].Close
                    && ReportGridTests.Value(board, FieldIndex.High) == (float)today.Take(point + 1).Max(b => b.High);
            }, board);
        }

        [Fact]
        public void OrderQueueTab_ReceivesBothQueuesAtTheBestPrices()
        {
            Show(new global::SolveZa.OrderQueue.OrderQueueContainer(), () => Dc.GetOrderQueueData(Bank, true) != null && Dc.GetOrderQueueData(Bank, false) != null);
            Assert.All(new[] { Dc.GetOrderQueueData(Bank, true), Dc.GetOrderQueueData(Bank, false) }, q => Assert.Equal(q.TotalOrderNum, q.ItemDatas.Count));
            // The buy queue holds the orders at 买一, the sell queue those at 卖一 (side 0 buy, 1 sell).
            global::QuoteServer.Quote book = f.Server.Market.Quote(f.Data.Find(Bank));
            Assert.Equal(book.BuyVolumes[0], Dc.GetOrderQueueData(Bank, true).ItemDatas.Sum(i => (long)i.Volume));
            Assert.Equal(book.SellVolumes[0], Dc.GetOrderQueueData(Bank, false).ItemDatas.Sum(i => (long)i.Volume));
        }

        [Fact]
        public void F10Tab_ShowsTheLatestSection_ForTheCode()
        {
            global::SolveZa.F10.F10ControlsContainer f10 = new global::SolveZa.F10.F10ControlsContainer();
            Show(f10, () => (Field<string[]>(f10, "_content") ?? new string[0]).Any(l => l.Contains("示例银行(600901.SH)")));
            Assert.StartsWith("【最新动态】", Field<string[]>(f10, "_content")[0]);
        }

        [Fact]
        public void ResearchTab_ListsTheStocksReports()
        {
            QuoteControlBase reports = (QuoteControlBase)Activator.CreateInstance(typeof(QuoteControlBase).Assembly.GetType("SolveZa.NewsReport.ReportInfoContainer"), true);
            object companyList = Field<object>(reports, "_left");
            Show(reports, () => (Field<List<OneInfoMineOrgDataRec>>(companyList, "_data") ?? new List<OneInfoMineOrgDataRec>()).Count > 0);
            Assert.Contains(Field<List<OneInfoMineOrgDataRec>>(companyList, "_data"), r => r.Title.Contains("示例银行"));
        }

        [Fact]
        public void Dashboard_IndustryBlocksAndCapitalFlow_ListWhatTheServerComputes()
        {
            // 行业板块 lists the made-up industry block indices (016xxx.BK) with their quotes.
            Assembly solveZa = typeof(QuoteControlBase).Assembly;
            QuoteControlBase blocks = (QuoteControlBase)Activator.CreateInstance(solveZa.GetType("SolveZa.FullView.BlockViewContainer"), true);
            int[] industry = DetailData.EmCodeToUnicode.Where(kv => kv.Key.StartsWith("016") && kv.Key.EndsWith(".BK")).Select(kv => kv.Value).ToArray();
            Assert.Equal(9, industry.Length);
            blocks.GetType().GetMethod("SetContainerCodes").Invoke(blocks, new object[] { false });
            Show(blocks, () => industry.All(c => ReportGridTests.Value(c, FieldIndex.Now) > 0));

            // 资金流向: the members of 沪深A股 with the largest and smallest main net inflow, named.
            QuoteControlBase flow = (QuoteControlBase)Activator.CreateInstance(solveZa.GetType("SolveZa.FullView.CapitalFlowContainer"), true);
            Show(flow, () => Dc.GetNetInflowData(true).Count == 5 && Dc.GetNetInflowData(false).Count == 5);
            List<int> top = Dc.GetNetInflowData(true);
            Assert.True(Dc.GetFieldDataDouble(top[0], FieldIndex.MainNetFlow) >= Dc.GetFieldDataDouble(top[4], FieldIndex.MainNetFlow));
            Assert.Equal("示例银行", Dc.GetFieldDataString(Bank, FieldIndex.C_Name));

            // 沪A涨跌 and 深A涨跌 (blocks 001005, 001006): the Shanghai and the Shenzhen A shares, listed again as the clock moves.
            QuoteControlBase ranks = (QuoteControlBase)Activator.CreateInstance(solveZa.GetType("SolveZa.FullView.StockRankContainer"), true);
            RankOrgDataRec first = null;
            Show(ranks, () =>
            {
                RankOrgDataRec sz = Dc.GetRankOrgData("001006");
                if (first == null && sz != null && Dc.GetRankOrgData("001005") != null)
                {
                    first = sz;
                    f.Server.Tick();
                }
                return first != null && sz != first;
            });
            Func<int, string> emCode = c => DetailData.EmCodeToUnicode.First(kv => kv.Value == c).Key;
            Assert.All(Dc.GetRankOrgData("001005").RankData[RankType.DiffRangeTop], c => Assert.EndsWith(".SH", emCode(c)));
            Assert.All(Dc.GetRankOrgData("001006").RankData[RankType.DiffRangeTop], c => Assert.EndsWith(".SZ", emCode(c)));

            // 研究报告: the research reports, their rows drawn (more than the background and the lines).
            QuoteControlBase research = (QuoteControlBase)Activator.CreateInstance(solveZa.GetType("SolveZa.FullView.ResarchContainer"), true);
            Show(research, () => (Field<List<ResearchReportItem>>(research, "_ReportSet") ?? new List<ResearchReportItem>()).Count > 0);
            using (Bitmap bmp = new Bitmap(800, 500))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                    research.DrawBackground(g);
                HashSet<int> colours = new HashSet<int>();
                for (int x = 0; x < 300; x += 2)
                    for (int y = 50; y < 200; y += 2)
                        colours.Add(bmp.GetPixel(x, y).ToArgb());
                Assert.True(colours.Count > 3);
            }
            // 评级: the grid's rating column reads what the rows hold.
            object grid = Field<object>(research, "_ResearchContainer");
            GridColumn rating = Field<List<GridColumn>>(Field<object>(grid, "_Grid"), "_Columns").Single(c => c.Caption == "评级");
            Assert.All(Field<List<Dictionary<FieldIndex, object>>>(grid, "_DataSource"), r => Assert.IsType<EmratingValue>(r[rating.BindIndex]));
            // and shows the rating the report gives: 拟态芯片's 买入, 模拟地产's 增持.
            MethodInfo text = solveZa.GetType("SolveZa.Service.SimpleReportGridDrawTools").GetMethod("ConvertToString");
            Func<string, object> shown = secu => text.Invoke(null, new object[] { rating.BindIndex,
                Field<List<Dictionary<FieldIndex, object>>>(grid, "_DataSource").First(r => (string)r[FieldIndex.SECUCODE] == secu)[rating.BindIndex], null });
            Assert.Equal("买入", shown("688901.SH"));
            Assert.Equal("增持", shown("000901.SZ"));
        }

        [Fact]
        public void InfoTabs_AfterATabIsRemoved_AClickOnALaterTabSelectsIt()
        {
            // The stock page drops its option tab with RemoveAt; a tab after it must still select its own position.
            global::SolveZa.CommonControls.HTabContainerNew tabs = new global::SolveZa.CommonControls.HTabContainerNew();
            tabs.SetTabCaption(new[] { "简况", "期权", "新闻" }.Select(t => (global::SolveZa.CommonControls.HButtonItemContainerBase)
                new global::SolveZa.CommonControls.HButtonItemTabContainer { Text = t }).ToArray());
            tabs.ClientRectangle = new Rectangle(0, 0, 600, 20);
            tabs.RemoveAt(1);
            int active = -1;
            tabs.ActiveChangedHandle += (old, now) => active = now;
            Rectangle news = tabs.ListTabButtonContainer[1].ClientRectangle;
            tabs.OnMouseDown(null, new MouseEventArgs(MouseButtons.Left, 1, news.X + 2, news.Y + 2, 0));
            Assert.Equal(1, active);
        }

        [Fact]
        public void TextScrollBar_AtTheEnd_LeavesTheBottomWhenTheTextGrows()
        {
            // F10 and news text: a list scrolled to its end that then gets longer is no longer at its end.
            global::SolveZa.CommonControls.VScrollContainer bar = new global::SolveZa.CommonControls.VScrollContainer { ClientRectangle = new Rectangle(0, 0, 12, 212) };
            bar.SetScrollData(10, 20);
            bar.Position = 10;
            bar.SetScrollData(10, 40);
            Assert.True(Field<Rectangle>(bar, "rcThumb").Bottom < 212 - 12);
        }

        /// <summary>Moves the clock a minute on and counts the trend pushes of code it brings.</summary>
        private int TrendPushesPerMinute(int code)
        {
            // A subscription made last is pushed last: once its push is in, so are the minute's other pushes.
            ReqTrendOrgDataPacket last = new ReqTrendOrgDataPacket { Code = 103, IsPush = true };
            Assert.NotNull(f.Ask<ResTrendOrgDataPacket>(last));
            Assert.NotNull(f.Tick<ResTrendOrgDataPacket>(last.MsgId));
            last.IsPush = false;
            f.Cm.Request(last);
            return f.Received.OfType<ResTrendOrgDataPacket>().Count(p => p.IsPush && p.TrendData.Code == code);
        }

        [Fact]
        public void Trends_FollowTheClockWithOneSubscriptionPerShownCode_EndedWithTheCodeAndThePage()
        {
            const int Electronics = 106;
            // The stock page's 分时 (no detail subscription of its own there) and the report page's lower trend, which polls.
            using (global::SolveZa.TrendWidgetsUpdate.TrendContainer page = new global::SolveZa.TrendWidgetsUpdate.TrendContainer(2, true, MarketType.SHA) { FlagSubscribeData = false })
            using (global::SolveZa.TrendWidgets.TrendContainer lower = global::SolveZa.TrendWidgets.CreateTrendContainerInstance.CreateTrendInstance(MarketType.SHA, 2, true, true, true, false, false, false, true, false))
            using (Form form = new Form { ClientSize = new Size(800, 500) })
            using (Host host = ReportGridTests.NewHost())
            {
                form.Controls.Add(host);
                form.Show();
                page.ParentControl = lower.ParentControl = host;
                page.ClientRectangle = new Rectangle(0, 0, 800, 250);
                lower.ClientRectangle = new Rectangle(0, 250, 800, 250);
                host.Add(page);
                host.Add(lower);
                host.SetMarket(DllImportHelper.GetMarketType(Bank));
                host.SetCode(Bank, false);
                host.Active = true;
                // the lower trend asks every 3 s (RedGreenTimerElapsed does as RequestData)
                lower.RequestData();
                lower.RequestData();
                Assert.Equal(1, TrendPushesPerMinute(Bank));

                host.SetMarket(DllImportHelper.GetMarketType(Electronics));
                host.SetCode(Electronics);
                Assert.Equal(0, TrendPushesPerMinute(Bank));
                Assert.Equal(1, TrendPushesPerMinute(Electronics));

                ReportGridTests.Close(host);
                Assert.Equal(0, TrendPushesPerMinute(Electronics));
            }
        }

        [Fact]
        public void InfoPanel_CodeSetWhileCovered_EndsWithTheNewCodeSubscribed()
        {
            const int Electronics = 106;
            // 成交明细 covers the stock page's info panel (inactive); a code typed there reaches the panel with isRequest.
            global::SolveZa.InfoPanel.InfoPanelContainer panel = new global::SolveZa.InfoPanel.InfoPanelContainer();
            using (Form form = new Form { ClientSize = new Size(300, 500) })
            using (Host host = ReportGridTests.NewHost())
            {
                form.Controls.Add(host);
                form.Show();
                panel.ParentControl = host;
                panel.ClientRectangle = new Rectangle(0, 0, 300, 500);
                host.Add(panel);
                host.SetMarket(DllImportHelper.GetMarketType(Bank));
                host.SetCode(Bank, false);
                panel.Active = true;
                host.Active = true;
                panel.Active = false;
                panel.SetMarket(DllImportHelper.GetMarketType(Electronics));
                panel.SetCode(Electronics, true);
                // the panel's deal subscription is the new code's alone, and the next minute pushes its deals
                ReqDealSubscribeDataPacket deals = Field<List<DataPacket>>(panel, "PushDataPacketList").OfType<ReqDealSubscribeDataPacket>().Single();
                Assert.Equal(Electronics, deals.Code);
                Assert.True(ReportGridTests.Pump(() => f.Received.Any(p => p.MsgId == deals.MsgId)));
                Assert.Equal(Electronics, f.Tick<ResDealSubscribeDataPacket>(deals.MsgId).OneStockDealDatas.Code);
                ReportGridTests.Close(host);
                panel.Market = MarketType.Null;
            }
        }
    }
}

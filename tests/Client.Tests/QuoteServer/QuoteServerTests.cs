using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using EmQTCP;
using LorreNor;
using Xunit;
using QS = QuoteServer;

namespace Client.Tests.QuoteServer
{
    /// <summary>The quote-server stand-in on a free port with its clock still at 10:30, reached by the quote core's ConnectManager.</summary>
    public sealed class QuoteServerFixture : IDisposable
    {
        public readonly QS.MarketData Data = QS.MarketData.Load(QS.MarketData.DefaultDir);
        public readonly QS.Server Server;
        public readonly ConnectManager Cm;
        private readonly List<DataPacket> received = new List<DataPacket>();

        public QuoteServerFixture()
        {
            Server = new QS.Server(Data, Array.IndexOf(QS.MarketData.MinuteTimes, 1030));
            int port = Server.Listen("127.0.0.1:0");
            Cm = ConnectManager.CreateInstance();
            // A connection an earlier test left open would still take the requests meant for this server.
            Cm.Close();
            ConnectManager.ServerHost = "127.0.0.1";
            ConnectManager.ServerPort = port;
            Cm.DoCMReceiveData += (s, e) => { lock (received) { received.Add(e.DataPacket); Monitor.PulseAll(received); } };
        }

        /// <summary>Sends the requests and waits for the packet of type T answering the last one (a push when push is set) that matches.</summary>
        public T Ask<T>(bool push, Func<T, bool> match, params DataPacket[] requests) where T : DataPacket
        {
            lock (received)
                received.Clear();
            Cm.Request(requests.ToList());
            int msgId = requests[requests.Length - 1].MsgId;
            return Wait<T>(p => p.MsgId == msgId && p.IsPush == push && (match == null || match(p)));
        }

        public T Ask<T>(DataPacket request) where T : DataPacket
        {
            return Ask<T>(false, null, request);
        }

        /// <summary>Moves the stand-in's clock one minute on and waits for the push of type T for msgId.</summary>
        public T Tick<T>(int msgId) where T : DataPacket
        {
            lock (received)
                received.Clear();
            Server.Tick();
            return Wait<T>(p => p.MsgId == msgId && p.IsPush);
        }

        /// <summary>Every packet received since the last Ask or Tick.</summary>
        public List<DataPacket> Received
        {
            get { lock (received) return received.ToList(); }
        }

        private T Wait<T>(Func<T, bool> match) where T : DataPacket
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (true)
            {
                lock (received)
                {
                    T found = received.OfType<T>().FirstOrDefault(match);
                    if (found != null)
                        return found;
                    if (DateTime.Now >= end)
                        return null;
                    Monitor.Wait(received, 50);
                }
                // A screen an earlier test left open hands its copy of the reply to this thread (Control.Invoke) before ours comes.
                System.Windows.Forms.Application.DoEvents();
            }
        }

        public void Dispose()
        {
            Cm.Close();
            Server.Dispose();
        }
    }

    public class QuoteServerTests : IClassFixture<QuoteServerFixture>
    {
        private const int Bank = 101, Electronics = 106, ShIndex = 1000158679;
        private readonly QuoteServerFixture f;

        public QuoteServerTests(QuoteServerFixture fixture)
        {
            f = fixture;
            if (!DetailData.EmCodeToUnicode.ContainsKey("600901.SH"))
                Assert.NotNull(f.Ask<ResStockDictDataPacket>(new ReqStockDictDataPacket()));
        }

        private QS.Bar[] Minutes(string emCode, int date)
        {
            return f.Data.MinuteBars[emCode][date];
        }

        [Fact]
        public void InitAsTheDataCenterAsksIt_RegistersSecuritiesTradeDatesAndFinishes()
        {
            var init = new OrgDataPacket { RequestType = FuncTypeOrg.Init };
            Assert.NotNull(f.Ask<ResInitOrgDataPacket>(false, p => p.InitStatus == InitOrgStatus.Finished, new ReqStockDictDataPacket(), new ReqMarketTradeDateDataPacket(), init));

            Assert.Equal(Bank, DetailData.EmCodeToUnicode["600901.SH"]);
            Assert.Equal("示例银行", DllImportHelper.GetFieldDataString(Bank, FieldIndex.Name));
            Assert.Equal(MarketType.SHINDEX, DllImportHelper.GetMarketType(ShIndex));
            ResMarketTradeDateDataPacket dates = f.Ask<ResMarketTradeDateDataPacket>(new ReqMarketTradeDateDataPacket());
            List<int> sh = dates.Data[global::LorreNor.TypeCode.TC_SH].TradeDateList;
            Assert.Equal(f.Data.TradeDates["SH"].Count, sh.Count);
            Assert.Equal(20240110, sh[0]);
            ResHeartOrgDataPacket heart = f.Ask<ResHeartOrgDataPacket>(new ReqHeartOrgDataPacket());
            Assert.Equal(20240110, heart.Date);
            Assert.Equal(f.Server.Market.Time * 100, heart.Time);
        }

        [Fact]
        public void Detail_IsTheLatestMinuteAndIsPushedEveryMinute()
        {
            QS.Bar[] today = Minutes("000902.SZ", 20240110);
            var req = new ReqStockDetailLev2DataPacket { Code = Electronics };
            Assert.NotNull(f.Ask<ResStockDetailLev2DataPacket>(req));
            int point = f.Server.Market.Point;

            float now = DllImportHelper.GetFieldDataSingle(Electronics, FieldIndex.Now);
            float pre = DllImportHelper.GetFieldDataSingle(Electronics, FieldIndex.PreClose);
            Assert.Equal((float)today[point].Close, now);
            Assert.Equal((float)f.Data.Find("000902.SZ").PreClose, pre);
            Assert.Equal((now - pre) / pre, DllImportHelper.GetFieldDataSingle(Electronics, FieldIndex.DifferRange), 4);
            Assert.Equal(today.Take(point + 1).Sum(b => b.Volume), DllImportHelper.GetFieldDataInt64(Electronics, FieldIndex.Volume));

            Assert.NotNull(f.Tick<ResStockDetailLev2DataPacket>(req.MsgId));
            Assert.Equal((float)today[point + 1].Close, DllImportHelper.GetFieldDataSingle(Electronics, FieldIndex.Now));
            f.Cm.Request(new ReqStockDetailLev2DataPacket { Code = Electronics, MsgId = req.MsgId, IsPush = false });
        }

        [Fact]
        public void Trend_TodayUpToTheClockAndAHistoryDay_AverageIsCumulativeAmountOverVolume()
        {
            QS.Bar[] today = Minutes("600901.SH", 20240110);
            int point = f.Server.Market.Point;
            var req = new ReqTrendOrgDataPacket { Code = Bank, IsPush = true };
            ResTrendOrgDataPacket res = f.Ask<ResTrendOrgDataPacket>(req);

            Assert.Equal(point + 1, res.MinNum);
            Assert.Equal(20240110, res.TrendData.Date);
            OneMinuteDataRec last = res.TrendData.MintDatas[point];
            Assert.Equal((float)today[point].Close, last.Price);
            double avg = today.Take(point + 1).Sum(b => b.Amount) / today.Take(point + 1).Sum(b => b.Volume);
            Assert.Equal((float)avg, last.AverPrice, 4);

            ResTrendOrgDataPacket push = f.Tick<ResTrendOrgDataPacket>(req.MsgId);
            Assert.Equal(1, push.MinNum);
            Assert.Equal((float)today[point + 1].Close, push.TrendData.MintDatas[point + 1].Price);
            f.Cm.Request(new ReqTrendOrgDataPacket { Code = Bank, MsgId = req.MsgId, IsPush = false });

            ResTrendOrgDataPacket history = f.Ask<ResTrendOrgDataPacket>(new ReqTrendOrgHistoryDataPacket { Code = Bank, Date = 20240109 });
            Assert.Equal(241, history.MinNum);
            Assert.Equal((float)Minutes("600901.SH", 20240109)[240].Close, history.TrendData.MintDatas[240].Price);
        }

        [Fact]
        public void KLine_WeekBarAggregatesItsDays_AndTheRequestedSizeIsKept()
        {
            var req = new ReqHisKLineOrgDataPacket { Code = Bank, Cycle = KLineCycle.CycleWeek, ApplySize = 3 };
            ResHisKLineOrgDataPacket res = f.Ask<ResHisKLineOrgDataPacket>(req);

            Assert.Equal(3, res.KLineCount);
            OneKLineDataRec[] weeks = DllImportHelper.GetKLineData(Bank, KLineCycle.CycleWeek, IsDivideRightType.Non);
            OneKLineDataRec week = weeks.Single(w => w.Year == 2024 && w.Month == 1 && w.Day == 5);
            List<QS.Bar> days = f.Data.DayBars["600901.SH"].Where(d => d.Date >= 20240101 && d.Date <= 20240105).ToList();
            Assert.Equal(4, days.Count);
            Assert.Equal((float)days.First().Open, week.Open);
            Assert.Equal((float)days.Last().Close, week.Close);
            Assert.Equal((float)days.Max(d => d.High), week.High);
            Assert.Equal((float)days.Min(d => d.Low), week.Low);
            // SH/SZ volumes above 60 minutes go in 10,000 shares, as the client reads them
            Assert.Equal((long)Math.Round(days.Sum(d => d.Volume) / 10000.0), week.Volume);
        }

        [Fact]
        public void KLine_FiveMinuteBarsTakeTheOpeningAuctionIntoTheFirst()
        {
            var req = new ReqMintKLineOrgDataPacket { Code = Bank, Cycle = KLineCycle.CycleMint5, DataRange = ReqKLineDataRange.StartDateToNow, StartDate = 20240109 };
            Assert.NotNull(f.Ask<ResMintKLineOrgDataPacket>(req));
            OneKLineDataRec[] bars = DllImportHelper.GetKLineData(Bank, KLineCycle.CycleMint5, IsDivideRightType.Non);

            QS.Bar[] day = Minutes("600901.SH", 20240109);
            Assert.Equal(48 + Math.Max(1, (f.Server.Market.Point + 4) / 5), bars.Length);
            OneKLineDataRec first = bars[0];
            Assert.Equal(9, first.Hour);
            Assert.Equal(35, first.Minute);
            Assert.Equal(day.Take(6).Sum(b => b.Volume), first.Volume);
            Assert.Equal((float)day[0].Open, first.Open);
            Assert.Equal((float)day[5].Close, first.Close);

            // The real-time K-line packet sends running day totals; the client turns them back into each bar's volume.
            var realTime = new ReqMinKLineDataPacket { Code = Bank, Cycle = KLineCycle.CycleMint5, ApplySize = 3 };
            Assert.NotNull(f.Ask<ResHisKLineDataPacket>(realTime));
            OneKLineDataRec[] again = DllImportHelper.GetKLineData(Bank, KLineCycle.CycleMint5, IsDivideRightType.Non);
            Assert.Equal(bars.Last().Volume, again.Last().Volume);
            Assert.Equal(bars[bars.Length - 2].Volume, again[again.Length - 2].Volume);
        }

        [Fact]
        public void BlockReport_FullAnswerThenOnlyChangedFields_ChangeAgainstPrices()
        {
            var req = new ReqBlockReportDataPacket("001004");
            req.FieldIndexList = new List<short> { (short)ReqFieldIndexOrg.Name, (short)ReqFieldIndexOrg.Now, (short)ReqFieldIndexOrg.PreClose, (short)ReqFieldIndexOrg.High, (short)ReqFieldIndexOrg.Low,
                (short)ReqFieldIndexOrg.DifferRange, (short)ReqFieldIndexOrg.Delta, (short)ReqFieldIndexOrg.Turnover, (short)ReqFieldIndexOrg.DifferRange5D, (short)ReqFieldIndexOrg.HighW52 };
            ResBlockReportDataPacket full = f.Ask<ResBlockReportDataPacket>(req);

            Assert.Equal(1, full.PacketStatus);
            Assert.Equal(10, full.CodeList.Count);
            QS.Security s = f.Data.Find("000902.SZ");
            QS.Bar[] today = Minutes(s.EmCode, 20240110).Take(f.Server.Market.Point + 1).ToArray();
            float now = DllImportHelper.GetFieldDataSingle(s.Code, FieldIndex.Now);
            Assert.Equal((float)today.Last().Close, now);
            Assert.Equal((float)((now - s.PreClose) / s.PreClose), DllImportHelper.GetFieldDataSingle(s.Code, FieldIndex.DifferRange), 5);
            Assert.Equal((float)((today.Max(b => b.High) - today.Min(b => b.Low)) / s.PreClose), DllImportHelper.GetFieldDataSingle(s.Code, FieldIndex.Delta), 5);
            Assert.Equal((float)((double)today.Sum(b => b.Volume) / s.FloatShares), DllImportHelper.GetFieldDataSingle(s.Code, FieldIndex.Turnover), 6);
            List<QS.Bar> past = f.Data.DayBars[s.EmCode];
            Assert.Equal((float)((now - past[past.Count - 5].Close) / past[past.Count - 5].Close), DllImportHelper.GetFieldDataSingle(s.Code, FieldIndex.DifferRange5D), 5);

            ResBlockReportDataPacket push = f.Tick<ResBlockReportDataPacket>(req.MsgId);
            Assert.Equal(0, push.PacketStatus);
            Assert.All(push.ChangedFields.Values, fields => Assert.DoesNotContain(FieldIndex.Name, fields));
            Assert.All(push.ChangedFields.Values, fields => Assert.DoesNotContain(FieldIndex.PreClose, fields));
            f.Cm.Request(new ReqBlockReportDataPacket("001004") { MsgId = req.MsgId, IsPush = false, IsResponseData = false });
        }

        [Fact]
        public void TicksAndDealList_FourDealsPerMinuteShareItsVolume()
        {
            QS.Bar[] today = Minutes("600901.SH", 20240110);
            int point = f.Server.Market.Point;
            ResTickDataPacket res = f.Ask<ResTickDataPacket>(new ReqTickDataPacket { Code = Bank, Num = 8 });

            List<OneTickDataRec> deals = res.TickData.TickDatasList;
            Assert.Equal(8, deals.Count);
            Assert.Equal((int)Math.Round(today[point].Close * 1000), deals[7].Price);
            Assert.Equal(today[point].Volume, deals.Skip(4).Sum(d => (long)d.Volume));
            Assert.Equal(today[point].Time * 100, deals[7].Time);

            ResDealRequestDataPacket list = f.Ask<ResDealRequestDataPacket>(new ReqDealRequestDataPacket { Code = Bank });
            Assert.Equal(1 + 4 * point, list.OneStockDealDatas.DealDatas.Count);
            Assert.Equal(today.Take(point + 1).Sum(b => b.Volume), list.OneStockDealDatas.DealDatas.Sum(d => d.Volume));
        }

        [Fact]
        public void ShortLines_RocketAndDivingAgainstTheCloseFiveMinutesBefore_NewestFirst()
        {
            var req = new ReqShortLineStrategyDataPacket { IsPush = 1 };
            List<OneShortLineDataRec> lines = f.Ask<ResShortLineStragedytDataPacket>(false, null, req).ShortLineData;
            Assert.NotEmpty(lines);
            Assert.Equal(lines.Select(l => l.Time).OrderByDescending(t => t), lines.Select(l => l.Time));
            foreach (OneShortLineDataRec l in lines.Where(x => x.SlType == ShortLineType.RocketLaunch || x.SlType == ShortLineType.HighDiving))
            {
                QS.Bar[] day = Minutes(f.Data.Find(l.Code).EmCode, 20240110);
                int i = Array.FindIndex(day, b => b.Time * 100 == l.Time);
                double change = day[i].Close / day[Math.Max(0, i - 5)].Close;
                Assert.True(l.SlType == ShortLineType.RocketLaunch ? change >= 1.01 : change <= 0.99);
            }
            f.Cm.Request(new ReqShortLineStrategyDataPacket { MsgId = req.MsgId, IsPush = 0 });
        }

        [Fact]
        public void F10_ShareStructureAndFinanceFromTheTables_TopicsWithoutDataShowNothing()
        {
            QS.Security s = f.Data.Find("600901.SH");
            ResF10DataPacket res = f.Ask<ResF10DataPacket>(new ReqF10DataPacket { Code = Bank, F10Field = 3 });
            string text = res.F10Data.F10FieldData[3].Context;
            Assert.Contains(string.Format("总股本    {0:N2} 万股", s.TotalShares / 10000.0), text);
            Assert.Contains(string.Format("({0:F2}%)", 100.0 * s.FloatShares / s.TotalShares), text);

            // 财务分析 (topic 7) and the 财务数据 report fields come from the latest report in finance.csv.
            Dictionary<string, string> report = f.Data.Finance[s.EmCode];
            double profit = double.Parse(report["netProfit"]), assets = double.Parse(report["netAssets"]);
            text = f.Ask<ResF10DataPacket>(new ReqF10DataPacket { Code = Bank, F10Field = 7 }).F10Data.F10FieldData[7].Context;
            Assert.Contains(string.Format("每股收益  {0:F3} 元", profit / s.TotalShares), text);
            var finance = new ReqFinanceReportOrgDataPacket("001004") { IsPush = false, FieldIndexList = new List<short> { (short)ReqFieldIndexOrg.Now, (short)ReqFieldIndexOrg.MGSY, (short)ReqFieldIndexOrg.ROE, (short)ReqFieldIndexOrg.PE } };
            Assert.NotNull(f.Ask<ResFinanceReportOrgDataPacket>(finance));
            Assert.Equal((float)(profit / s.TotalShares), DllImportHelper.GetFieldDataSingle(Bank, FieldIndex.MGSY), 5);
            Assert.Equal((float)(profit / assets * 100), DllImportHelper.GetFieldDataSingle(Bank, FieldIndex.ROE), 3);
            Assert.Equal(DllImportHelper.GetFieldDataSingle(Bank, FieldIndex.Now) / (float)(profit / s.TotalShares), DllImportHelper.GetFieldDataSingle(Bank, FieldIndex.PE), 3);
            // A loss gives no PE.
            Assert.Equal(0f, DllImportHelper.GetFieldDataSingle(f.Data.Find("000901.SZ").Code, FieldIndex.PE));

            // An empty answer decodes to nothing, so the page keeps showing 暂无数据.
            var empty = new ReqF10DataPacket { Code = Bank, F10Field = 8 };
            Assert.NotNull(f.Ask<ResHeartOrgDataPacket>(false, null, empty, new ReqHeartOrgDataPacket()));
            Assert.DoesNotContain(f.Received, p => p.MsgId == empty.MsgId);
        }

        [Fact]
        public void PriceTable_DealtVolumeByPriceAddsUpToTheDaysVolume()
        {
            QS.Bar[] today = Minutes("600901.SH", 20240110).Take(f.Server.Market.Point + 1).ToArray();
            var req = new ReqPriceStatusDataPacket { Code = Bank, IsPush = false };
            ResPriceStatusDataPacket res = f.Ask<ResPriceStatusDataPacket>(req);

            List<OnePriceStatus> rows = res.PriceStatusData.PriceStatusList;
            Assert.Equal(today.Sum(b => b.Volume), rows.Sum(r => r.BuyVolume + r.SellVolume));
            Assert.All(rows, r => Assert.InRange(r.Price, (float)today.Min(b => b.Low) - 0.001f, (float)today.Max(b => b.High) + 0.001f));
            Assert.True(rows.First().Price > rows.Last().Price);
        }

        [Fact]
        public void NewsList_ACodesNewsNewestFirst_AndABatchSharingOneMsgIdDecodesEachKind()
        {
            List<QS.NewsItem> rows = f.Data.News.Where(n => n.Type == "news" && n.Codes.Contains(Bank)).OrderByDescending(n => n.Date * 1000000L + n.Time).ToList();
            var newsReq = new ReqCompanyNewsVersionedDataPacket { CodeList = new List<int> { Bank }, RecsCount = 3 };
            // The news lists send their kinds in one batch under the first packet's MsgId.
            var noticeReq = new ReqLatestNoticeVersionedDataPacket { CodeList = new List<int> { Bank }, RecsCount = 30, MsgId = newsReq.MsgId };
            ResLatestNoticeVersionedDataPacket notices = f.Ask<ResLatestNoticeVersionedDataPacket>(false, null, newsReq, noticeReq);
            ResCompanyNewsVersionedDataPacket res = f.Received.OfType<ResCompanyNewsVersionedDataPacket>().Single();

            List<OneInfoMineOrgDataRec> news = res.Data[Bank][InfoMineOrg.CompanyNews];
            Assert.Equal(rows.Take(3).Select(n => n.Title), news.Select(n => n.Title));
            Assert.Equal(rows[0].Source, news[0].MediaName);
            // The lists merge kinds and codes and sort with the record's own order: newest first.
            List<OneInfoMineOrgDataRec> merged = news.AsEnumerable().Reverse().ToList();
            merged.Sort();
            Assert.Equal(news, merged);
            Assert.Equal(new[] { Bank }, res.Data.Keys);
            Assert.Equal(f.Data.News.Count(n => n.Type == "notice" && n.Codes.Contains(Bank)), notices.Data[Bank][InfoMineOrg.LatestNotice].Count);

            // The home page's 24-hour list: every news item, newest first; asked again with the newest one held, nothing.
            ResNews24HOrgDataPacket all = f.Ask<ResNews24HOrgDataPacket>(new ReqNews24HOrgDataPacket { MaxCount = 500 });
            Assert.Equal(f.Data.News.Where(n => n.Type == "news").OrderByDescending(n => n.Date * 1000000L + n.Time).Select(n => n.Title), all.News24HData.Select(n => n.Title));
            OneNews24HOrgDataRec newest = all.News24HData[0];
            Assert.Empty(f.Ask<ResNews24HOrgDataPacket>(new ReqNews24HOrgDataPacket { MaxCount = 500, LastDate = newest.PublishDate, LastTime = newest.PublishTime }).News24HData);
        }

        [Fact]
        public void RequestsForUnknownCodesAreLeftUnanswered()
        {
            var unknown = new ReqHisKLineOrgDataPacket { Code = 999 };
            Assert.NotNull(f.Ask<ResHeartOrgDataPacket>(false, null, unknown, new ReqHeartOrgDataPacket()));
            Assert.DoesNotContain(f.Received, p => p.MsgId == unknown.MsgId);
        }
    }
}

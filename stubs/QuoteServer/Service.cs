// Stand-in for the product's quote server, which cannot be had here.
// Reads each request body as the client's Req*.Coding wrote it and answers with the body its Res*.DecodingBody
// reads (032 LorreNor), echoing the request's MsgId; a request with the push flag (or IsPush in its body) stays
// subscribed and gets what changed on every clock step. A non-push request with the MsgId of a subscription
// cancels it. Everything sent is computed from the market (Market.cs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using LorreNor;

namespace QuoteServer
{
    /// <summary>A request that stays subscribed.</summary>
    internal abstract class Subscription
    {
        public int MsgId;
        public abstract void Push(Service service, Session session);
    }

    public partial class Service
    {
        private readonly Market market;
        private static readonly Encoding Gbk = Encoding.GetEncoding(936);

        public Service(Market market)
        {
            this.market = market;
        }

        public void Handle(Session session, Frame request)
        {
            Subscription old = session.Subscriptions.FirstOrDefault(s => s.MsgId == request.MsgId);
            if (old != null)
            {
                session.Subscriptions.Remove(old);
                if (!request.IsPush)
                    return;
            }
            if (request.IsCancel)
                return;
            BinaryReader br = new BinaryReader(new MemoryStream(request.Body));
            try
            {
                if (request.Family == DataPacket.FamilyOrg)
                    HandleOrg(session, request, (FuncTypeOrg)request.Function, br);
                else if (request.Family == DataPacket.FamilyRealTime)
                    HandleRealTime(session, request, (FuncTypeRealTime)request.Function, br);
                else if (request.Family == DataPacket.FamilyInfoOrg && request.Function >= (int)FuncTypeInfoOrg.CompanyNews_Version && request.Function <= (int)FuncTypeInfoOrg.ImportantTrade_Version)
                    InfoOrg(session, request, (FuncTypeInfoOrg)request.Function, br);
                else if (request.Family == DataPacket.FamilyInfoOrg && request.Function >= (int)FuncTypeInfoOrg.News24H && request.Function <= (int)FuncTypeInfoOrg.ResearchReport)
                    InfoOrgList(session, request, (FuncTypeInfoOrg)request.Function, br);
            }
            catch (EndOfStreamException)
            {
                // a body shorter than its request kind: nothing to answer
            }
        }

        /// <summary>Sends what changed to every subscription of a session.</summary>
        public void Push(Session session)
        {
            foreach (Subscription subscription in session.Subscriptions.ToList())
                subscription.Push(this, session);
        }

        private void HandleOrg(Session session, Frame request, FuncTypeOrg func, BinaryReader br)
        {
            switch (func)
            {
                case FuncTypeOrg.Init:
                    Send(session, request, func, InitStatus(InitOrgStatus.Begin));
                    Send(session, request, func, InitStatus(InitOrgStatus.Finished));
                    break;
                case FuncTypeOrg.HeartOrg:
                    Send(session, request, func, Heart());
                    break;
                case FuncTypeOrg.MarketTradeDate:
                    Send(session, request, func, TradeDates(br));
                    break;
                case FuncTypeOrg.TrendOrg:
                case FuncTypeOrg.TrendOrgDP:
                case FuncTypeOrg.TrendOrgHistory:
                    TrendOrg(session, request, func, br);
                    break;
                case FuncTypeOrg.HisKLineOrg:
                case FuncTypeOrg.MinKLineOrg:
                case FuncTypeOrg.MinKLineOrgDP:
                    KLineOrg(session, request, func, br);
                    break;
                case FuncTypeOrg.BlockReport:
                case FuncTypeOrg.BlockIndexReport:
                case FuncTypeOrg.EmIndexReport:
                case FuncTypeOrg.GlobalIndexReport:
                case FuncTypeOrg.DDEReport:
                case FuncTypeOrg.CapitalFlowReport:
                case FuncTypeOrg.NetInFlowReport:
                case FuncTypeOrg.ProfitForecastReport:
                case FuncTypeOrg.FinanceReport:
                case FuncTypeOrg.CustomReport:
                case FuncTypeOrg.CustomDDEReport:
                case FuncTypeOrg.CustomCapitalFlowReport:
                case FuncTypeOrg.CustomNetInFlowReport:
                case FuncTypeOrg.CustomProfitForecastReport:
                case FuncTypeOrg.CustomFinanceStockReport:
                case FuncTypeOrg.StockPriceRatio:
                case FuncTypeOrg.OptionReport:
                    BlockReport(session, request, func, br);
                    break;
                case FuncTypeOrg.RankOrg:
                    RankOrg(session, request, br);
                    break;
                case FuncTypeOrg.NetInflowRank:
                    NetInflowRank(session, request, br);
                    break;
                case FuncTypeOrg.FundManager:
                case FuncTypeOrg.FinanceManager:
                case FuncTypeOrg.FundHeaveStock:
                case FuncTypeOrg.FinanceHeaveStock:
                case FuncTypeOrg.FundHY:
                case FuncTypeOrg.FinanceHY:
                case FuncTypeOrg.KeyBond:
                case FuncTypeOrg.FinanceKeyBond:
                case FuncTypeOrg.HeaveFund:
                    Funds(session, request, func, br);
                    break;
                case FuncTypeOrg.ABHRelation:
                    Send(session, request, func, ABHRelation());
                    break;
                case FuncTypeOrg.CFERelation:
                    Send(session, request, func, CFERelation());
                    break;
                case FuncTypeOrg.OptionBlock:
                    Send(session, request, func, OptionBlocks(br));
                    break;
            }
        }

        private void HandleRealTime(Session session, Frame request, FuncTypeRealTime func, BinaryReader br)
        {
            switch (func)
            {
                case FuncTypeRealTime.StockDict:
                    Send(session, request, func, StockDict());
                    break;
                case FuncTypeRealTime.StockDetailLev2:
                    StockDetail(session, request, br);
                    break;
                case FuncTypeRealTime.NOrderStockDetailLevel2:
                case FuncTypeRealTime.AllOrderStockDetailLevel2:
                    OrderDetail(session, request, func, br);
                    break;
                case FuncTypeRealTime.StockTrend:
                    StockTrend(session, request, br);
                    break;
                case FuncTypeRealTime.HisTrend:
                    HisTrend(session, request, br);
                    break;
                case FuncTypeRealTime.TickTrade:
                    Ticks(session, request, br);
                    break;
                case FuncTypeRealTime.DealRequest:
                    DealList(session, request, br);
                    break;
                case FuncTypeRealTime.DealSubscribe:
                    DealSubscribe(session, request, br);
                    break;
                case FuncTypeRealTime.HisKLine:
                case FuncTypeRealTime.MinKLine:
                    KLineRealTime(session, request, func, br);
                    break;
                case FuncTypeRealTime.ReqF10:
                    F10(session, request, br);
                    break;
                case FuncTypeRealTime.PriceStatus:
                    PriceStatus(session, request, br);
                    break;
                case FuncTypeRealTime.ShortLineStrategy:
                    ShortLineStrategy(session, request, br);
                    break;
                case FuncTypeRealTime.OrderQueue:
                    OrderQueue(session, request, br);
                    break;
            }
        }

        #region 初始化：代码表、交易日、心跳
        /// <summary>ResInitOrgDataPacket: Int16 status.</summary>
        private static byte[] InitStatus(InitOrgStatus status)
        {
            BodyWriter bw = new BodyWriter();
            bw.Write((short)status);
            return bw.ToArray();
        }

        /// <summary>ResHeartOrgDataPacket: Int32 date, Int32 time HHmmss of the clock.</summary>
        private byte[] Heart()
        {
            BodyWriter bw = new BodyWriter();
            bw.Write(market.Today);
            bw.Write(market.Time * 100);
            return bw.ToArray();
        }

        /// <summary>ResStockDictDataPacket: Int32 count; per security Int64 code, byte+GBK emCode, byte+GBK name, Int16 type,
        /// Int64 total shares, Int64 float shares.</summary>
        private byte[] StockDict()
        {
            BodyWriter bw = new BodyWriter();
            bw.Write(market.Data.Securities.Count);
            foreach (Security s in market.Data.Securities)
            {
                bw.Write((long)s.Code);
                WriteBytes(bw, Gbk.GetBytes(s.EmCode));
                WriteBytes(bw, Gbk.GetBytes(s.Name));
                bw.Write((short)TypeOf(s));
                bw.Write(s.TotalShares);
                bw.Write(s.FloatShares);
            }
            return bw.ToArray();
        }

        /// <summary>The client's security type of a row of the securities table.</summary>
        public static MarketType TypeOf(Security s)
        {
            if (s.IsIndex)
                return s.Market == "SH" ? MarketType.SHINDEX : MarketType.SZINDEX;
            if (s.Type == "基金")
                return s.Market == "SH" ? MarketType.SHFundLev1 : MarketType.SZFundLev1;
            MarketType other;
            if (OtherMarketType(s, out other))
                return other;
            return s.Market == "SH" ? MarketType.SHALev1 : MarketType.SZALev1;
        }

        /// <summary>
        /// Request: byte count, Int16 TypeCode per market. Answer: byte count; per market Int16 TypeCode, byte DST flag,
        /// byte count, Int32 dates newest first (the first is the current trade date). TC_SH is the A-share market.
        /// </summary>
        private byte[] TradeDates(BinaryReader br)
        {
            int count = br.ReadByte();
            List<short> asked = new List<short>();
            for (int i = 0; i < count; i++)
                asked.Add(br.ReadInt16());
            List<short> served = asked.Where(m => m == (short)LorreNor.TypeCode.TC_SH).ToList();
            BodyWriter bw = new BodyWriter();
            bw.Write((byte)served.Count);
            foreach (short m in served)
            {
                List<int> dates = market.TradeDates(market.Data.Securities.First(s => s.Market == "SH"));
                dates.Reverse();
                dates = dates.Take(byte.MaxValue).ToList();
                bw.Write(m);
                bw.Write((byte)0);
                bw.Write((byte)dates.Count);
                foreach (int d in dates)
                    bw.Write(d);
            }
            return bw.ToArray();
        }
        #endregion

        #region 分时
        private class TrendOrgSubscription : Subscription
        {
            public FuncTypeOrg Func;
            public Security Security;
            public int Sent;

            public override void Push(Service service, Session session)
            {
                List<TrendPoint> points = service.market.Trend(Security, service.market.Today);
                if (points.Count > Sent)
                {
                    service.Send(session, MsgId, Func, true, service.TrendOrgBody(Security, service.market.Today, points, Sent));
                    Sent = points.Count;
                }
            }
        }

        /// <summary>Request: Int64 code, Int32 date (0 = today), Int16 first point wanted.</summary>
        private void TrendOrg(Session session, Frame request, FuncTypeOrg func, BinaryReader br)
        {
            Security s = market.Data.Find((int)br.ReadInt64());
            int date = br.ReadInt32();
            int from = Math.Max(0, (int)br.ReadInt16());
            if (s == null)
                return;
            if (date <= 0)
                date = market.Today;
            List<TrendPoint> points = market.Trend(s, date);
            Send(session, request, func, TrendOrgBody(s, date, points, Math.Min(from, points.Count)));
            if (request.IsPush && date == market.Today && !market.Closed)
                session.Subscriptions.Add(new TrendOrgSubscription { MsgId = request.MsgId, Func = func, Security = s, Sent = points.Count });
        }

        /// <summary>
        /// ResTrendOrgDataPacket: Int64 code, float high/open/low/pre-close, Int32 date, Int16 0 points of the day
        /// before, Int16 n, then per point Int32 time HHmmss, float price, Int32 volume, double amount, float average
        /// price, Int32 sell volume, Int32 buy volume, Int32 deals.
        /// </summary>
        private byte[] TrendOrgBody(Security s, int date, List<TrendPoint> points, int from)
        {
            BodyWriter bw = new BodyWriter();
            bw.Write((long)s.Code);
            double pre = market.PreCloseOf(s, date);
            bw.Write((float)(points.Count > 0 ? points.Max(p => p.Price) : pre));
            bw.Write((float)(points.Count > 0 ? points[0].Price : pre));
            bw.Write((float)(points.Count > 0 ? points.Min(p => p.Price) : pre));
            bw.Write((float)pre);
            bw.Write(date);
            bw.Write((short)0);
            bw.Write((short)(points.Count - from));
            for (int i = from; i < points.Count; i++)
            {
                TrendPoint p = points[i];
                bw.Write(p.Time * 100);
                bw.Write((float)p.Price);
                bw.Write((int)p.Volume);
                bw.Write(p.Amount);
                bw.Write((float)p.AvgPrice);
                bw.Write((int)p.SellVolume);
                bw.Write((int)p.BuyVolume);
                bw.Write(p.Deals);
            }
            return bw.ToArray();
        }

        private class StockTrendSubscription : Subscription
        {
            public Security Security;
            public int Sent;

            public override void Push(Service service, Session session)
            {
                List<TrendPoint> points = service.market.Trend(Security, service.market.Today);
                if (points.Count > Sent)
                {
                    service.Send(session, MsgId, FuncTypeRealTime.StockTrend, true, service.StockTrendBody(Security, points));
                    Sent = points.Count;
                }
            }
        }

        /// <summary>Request: Int32 date, Int32 time, byte market, ASCII short code, byte trend flag.</summary>
        private void StockTrend(Session session, Frame request, BinaryReader br)
        {
            br.ReadInt32();
            br.ReadInt32();
            Security s = ReadMarketCode(br, request.Body.Length - 8 - 1 - 1);
            if (s == null)
                return;
            List<TrendPoint> points = market.Trend(s, market.Today);
            Send(session, request, FuncTypeRealTime.StockTrend, StockTrendBody(s, points));
            if (request.IsPush && !market.Closed)
                session.Subscriptions.Add(new StockTrendSubscription { MsgId = request.MsgId, Security = s, Sent = points.Count });
        }

        /// <summary>
        /// ResStockTrendDataPacket: byte market, 7-byte code, Int32 date, Int32 time, float high/low/pre-close,
        /// Int16 offsets (0, 0), Int16 0 points of the day before, Int16 n, per point float price, Int32 volume,
        /// float average price.
        /// </summary>
        private byte[] StockTrendBody(Security s, List<TrendPoint> points)
        {
            BodyWriter bw = new BodyWriter();
            WriteMarketCode(bw, s);
            bw.Write(market.Today);
            bw.Write(market.Time * 100);
            bw.Write((float)(points.Count > 0 ? points.Max(p => p.Price) : s.PreClose));
            bw.Write((float)(points.Count > 0 ? points.Min(p => p.Price) : s.PreClose));
            bw.Write((float)s.PreClose);
            bw.Write((short)0);
            bw.Write((short)0);
            bw.Write((short)0);
            bw.Write((short)points.Count);
            foreach (TrendPoint p in points)
            {
                bw.Write((float)p.Price);
                bw.Write((int)p.Volume);
                bw.Write((float)p.AvgPrice);
            }
            return bw.ToArray();
        }

        /// <summary>
        /// Request: Int32 date, Int32 time, Int32 days before, byte market, ASCII short code. Answer
        /// (ResHisTrendDataPacket): byte market, 7-byte code, Int32 date, Int16 n, per point float price, Int32 volume,
        /// double amount, Int32 buy volume, Int32 sell volume.
        /// </summary>
        private void HisTrend(Session session, Frame request, BinaryReader br)
        {
            int date = br.ReadInt32();
            br.ReadInt32();
            int before = br.ReadInt32();
            Security s = ReadMarketCode(br, request.Body.Length - 12 - 1);
            if (s == null)
                return;
            List<int> dates = market.TradeDates(s);
            int at = date > 0 ? dates.IndexOf(date) : dates.Count - 1;
            if (at >= 0)
                date = dates[Math.Max(0, at - Math.Max(0, before))];
            List<TrendPoint> points = market.Trend(s, date);
            BodyWriter bw = new BodyWriter();
            WriteMarketCode(bw, s);
            bw.Write(date);
            bw.Write((short)points.Count);
            foreach (TrendPoint p in points)
            {
                bw.Write((float)p.Price);
                bw.Write((int)p.Volume);
                bw.Write(p.Amount);
                bw.Write((int)p.BuyVolume);
                bw.Write((int)p.SellVolume);
            }
            Send(session, request, FuncTypeRealTime.HisTrend, bw.ToArray());
        }
        #endregion

        #region K线
        private class KLineSubscription : Subscription
        {
            public FuncTypeOrg Func;
            public Security Security;
            public KLineCycleOrg Cycle;
            public int Count;
            public Bar Last;

            /// <summary>The bar that changed; when a new bar began, the one before it (now complete) as well.</summary>
            public override void Push(Service service, Session session)
            {
                List<Bar> bars = service.market.KLine(Security, ToCycle(Cycle));
                int from = bars.Count > Count ? Math.Max(0, Count - 1) : bars.Count - 1;
                Bar last = bars[bars.Count - 1];
                if (bars.Count == Count && last.Equals(Last))
                    return;
                service.Send(session, MsgId, Func, true, service.KLineBody(Security, Cycle, bars.GetRange(from, bars.Count - from)));
                Count = bars.Count;
                Last = last;
            }
        }

        /// <summary>Request: Int64 code, Int16 KLineCycleOrg, byte range (ReqKLineDataRange), Int32 start, Int32 end, Int32 size.</summary>
        private void KLineOrg(Session session, Frame request, FuncTypeOrg func, BinaryReader br)
        {
            Security s = market.Data.Find((int)br.ReadInt64());
            KLineCycleOrg cycle = (KLineCycleOrg)br.ReadInt16();
            KLineRange range = (KLineRange)br.ReadByte();
            int start = br.ReadInt32();
            int end = br.ReadInt32();
            int size = br.ReadInt32();
            if (s == null || !Enum.IsDefined(typeof(KLineCycleOrg), cycle))
                return;
            List<Bar> all = market.KLine(s, ToCycle(cycle));
            Send(session, request, func, KLineBody(s, cycle, Market.Select(all, range, start, end, size)));
            // a security without minute bars (futures, B/H and US shares) has no minute K-line to push
            if (request.IsPush && !market.Closed && all.Count > 0)
                session.Subscriptions.Add(new KLineSubscription { MsgId = request.MsgId, Func = func, Security = s, Cycle = cycle, Count = all.Count, Last = all[all.Count - 1] });
        }

        private static Cycle ToCycle(KLineCycleOrg cycle)
        {
            return (Cycle)Enum.Parse(typeof(Cycle), cycle.ToString());
        }

        /// <summary>
        /// ResHisKLineOrgDataPacket / ResMintKLineOrgDataPacket: Int64 code, Int16 cycle, Int32 n, per bar Int32 date,
        /// Int32 time HHmmss (0 for day and longer), float high/open/low/close, Int64 volume, double amount, then
        /// Int64, Int64, float the client skips. SH/SZ volumes of cycles above 60 minutes are in 10,000 shares
        /// (rounded), as the client's DrawTools.GetRealVoumeByMarket reads them; the rest in shares.
        /// </summary>
        private byte[] KLineBody(Security s, KLineCycleOrg cycle, List<Bar> bars)
        {
            MarketType type = TypeOf(s);
            long unit = cycle > KLineCycleOrg.CycleMint60 && (SecurityAttribute.SHL1MarketType.ContainsKey(type) || SecurityAttribute.SZL1MarketType.ContainsKey(type)) ? 10000 : 1;
            BodyWriter bw = new BodyWriter();
            bw.Write((long)s.Code);
            bw.Write((short)cycle);
            bw.Write(bars.Count);
            foreach (Bar b in bars)
            {
                bw.Write(b.Date);
                bw.Write(b.Time * 100);
                bw.Write((float)b.High);
                bw.Write((float)b.Open);
                bw.Write((float)b.Low);
                bw.Write((float)b.Close);
                bw.Write((long)Math.Round((double)b.Volume / unit));
                bw.Write(b.Amount);
                bw.Write(0L);
                bw.Write(0L);
                bw.Write(0f);
            }
            return bw.ToArray();
        }

        /// <summary>
        /// Request: byte market, ASCII short code, byte KLineCycle + 1, byte range, Int32 start, Int32 end, Int32 size.
        /// Answer (ResHisKLineDataPacket): byte market, 7-byte code, byte cycle + 1, Int32 n, per bar Int32 date,
        /// float open/close/high/low, Int32 volume, double amount. The client places minute bars by their position in
        /// the day and reads volume and amount as running totals of the day, so minute answers start at a day's
        /// first bar. Int32 volumes of indices are in lots of 100, as in the detail packet.
        /// </summary>
        private void KLineRealTime(Session session, Frame request, FuncTypeRealTime func, BinaryReader br)
        {
            Security s = ReadMarketCode(br, request.Body.Length - 15);
            int cycleValue = br.ReadByte() - 1;
            KLineRange range = (KLineRange)br.ReadByte();
            int start = br.ReadInt32();
            int end = br.ReadInt32();
            int size = br.ReadInt32();
            if (s == null || !Enum.IsDefined(typeof(Cycle), cycleValue))
                return;
            Cycle cycle = (Cycle)cycleValue;
            List<Bar> all = market.KLine(s, cycle);
            List<Bar> bars = Market.Select(all, range, start, end, size);
            bool minutes = Market.MinutesOf(cycle) > 0;
            if (minutes && bars.Count > 0)
            {
                int first = all.FindIndex(b => b.Date == bars[0].Date);
                bars = all.GetRange(first, all.IndexOf(bars[bars.Count - 1]) - first + 1);
            }
            BodyWriter bw = new BodyWriter();
            WriteMarketCode(bw, s);
            bw.Write((byte)(cycleValue + 1));
            bw.Write(bars.Count);
            long volume = 0;
            double amount = 0;
            int day = 0;
            foreach (Bar b in bars)
            {
                if (!minutes || b.Date != day)
                {
                    volume = 0;
                    amount = 0;
                    day = b.Date;
                }
                volume += b.Volume;
                amount += b.Amount;
                bw.Write(b.Date);
                bw.Write((float)b.Open);
                bw.Write((float)b.Close);
                bw.Write((float)b.High);
                bw.Write((float)b.Low);
                bw.Write((int)(s.IsIndex ? volume / 100 : volume));
                bw.Write(amount);
            }
            Send(session, request, func, bw.ToArray());
        }
        #endregion

        #region 详细行情
        private class DetailSubscription : Subscription
        {
            public Security Security;
            public int Time;

            public override void Push(Service service, Session session)
            {
                if (service.market.Time != Time)
                {
                    Time = service.market.Time;
                    service.Send(session, MsgId, FuncTypeRealTime.StockDetailLev2, true, service.DetailBody(Security));
                }
            }
        }

        /// <summary>Request: Int32 packed code (ConvertCode.ConvertCodeToInt of short code and market), bool IsPush.</summary>
        private void StockDetail(Session session, Frame request, BinaryReader br)
        {
            int packed = br.ReadInt32();
            bool push = br.ReadBoolean();
            Security s = market.Data.Securities.FirstOrDefault(x => Packed(x) == packed);
            if (s == null)
                return;
            Send(session, request, FuncTypeRealTime.StockDetailLev2, DetailBody(s));
            if ((push || request.IsPush) && !market.Closed)
                session.Subscriptions.Add(new DetailSubscription { MsgId = request.MsgId, Security = s, Time = market.Time });
        }

        private class OrderDetailSubscription : Subscription
        {
            public FuncTypeRealTime Func;
            public List<Security> Securities;
            public int Time;

            public override void Push(Service service, Session session)
            {
                if (service.market.Time != Time)
                {
                    Time = service.market.Time;
                    service.Send(session, MsgId, Func, true, service.OrderDetailBody(MsgId, 0, Securities));
                }
            }
        }

        /// <summary>Request (N-level order book with the detail): bool IsPush, byte count, Int32 packed code each.</summary>
        private void OrderDetail(Session session, Frame request, FuncTypeRealTime func, BinaryReader br)
        {
            bool push = br.ReadBoolean();
            int count = br.ReadByte();
            List<Security> securities = new List<Security>();
            for (int i = 0; i < count; i++)
            {
                int packed = br.ReadInt32();
                Security s = market.Data.Securities.FirstOrDefault(x => Packed(x) == packed);
                if (s != null)
                    securities.Add(s);
            }
            if (securities.Count == 0)
                return;
            Send(session, request, func, OrderDetailBody(request.MsgId, 1, securities));
            if ((push || request.IsPush) && !market.Closed)
                session.Subscriptions.Add(new OrderDetailSubscription { MsgId = request.MsgId, Func = func, Securities = securities, Time = market.Time });
        }

        /// <summary>
        /// ResNOrderStockDetailLev2DataPacket: UInt32 msgId, byte packet type (1 first answer, 0 push), byte record count;
        /// each record UInt32 (unused), Int32 length and the deflated record: 4 bytes unused, byte market, Int32 time_t,
        /// 7-byte code, 1 byte unused, float pre-close, open, high, low, now, double amount, Int64 volume, buy 1-20 (20 float
        /// prices, 20 Int64 volumes, 20 Int32 order counts, 20 flag bytes), sell 1-20 alike, byte B/S flag, Int64 last,
        /// active buy and active sell volume, Int64 pre open interest, float pre settlement, Int64 current and open
        /// interest, float settlement, float volume ratio, Int64 5-day average volume, then float, Int64, Int16, Int32
        /// for the buy side (average price, volume, orders, trades) and the same for the sell side.
        /// </summary>
        private byte[] OrderDetailBody(int msgId, byte packetType, List<Security> securities)
        {
            BodyWriter bw = new BodyWriter();
            bw.Write((uint)msgId);
            bw.Write(packetType);
            bw.Write((byte)securities.Count);
            foreach (Security s in securities)
            {
                Quote q = market.Quote(s);
                BodyWriter rec = new BodyWriter();
                rec.Write(0);
                rec.Write((byte)MarketOf(s));
                rec.Write(UnixTime(q.Date, q.Time));
                rec.WriteCode7(s.ShortCode);
                rec.Write((byte)0);
                rec.Write((float)q.PreClose);
                rec.Write((float)q.Open);
                rec.Write((float)q.High);
                rec.Write((float)q.Low);
                rec.Write((float)q.Now);
                rec.Write(q.Amount);
                rec.Write(q.Volume);
                foreach (bool buy in new[] { true, false })
                {
                    double[] prices = buy ? q.BuyPrices : q.SellPrices;
                    long[] volumes = buy ? q.BuyVolumes : q.SellVolumes;
                    for (int i = 0; i < 20; i++)
                        rec.Write(i < prices.Length ? (float)prices[i] : 0f);
                    for (int i = 0; i < 20; i++)
                        rec.Write(i < volumes.Length ? volumes[i] : 0L);
                    for (int i = 0; i < 20; i++)
                        rec.Write(0);
                    for (int i = 0; i < 20; i++)
                        rec.Write((byte)0);
                }
                rec.Write((byte)0);
                rec.Write(q.LastVolume);
                rec.Write(q.BuyVolumeTotal);
                rec.Write(q.SellVolumeTotal);
                rec.Write(0L);
                rec.Write(0f);
                rec.Write(0L);
                rec.Write(0L);
                rec.Write(0f);
                rec.Write((float)q.VolumeRatio);
                rec.Write(q.Volume5DAvg);
                rec.Write(0f);
                rec.Write(q.BuyVolumeTotal);
                rec.Write((short)0);
                rec.Write(0);
                rec.Write(0f);
                rec.Write(q.SellVolumeTotal);
                rec.Write((short)0);
                rec.Write(0);
                byte[] packed = Deflate(rec.ToArray());
                bw.Write(0u);
                bw.Write(packed.Length);
                bw.Write(packed);
            }
            return bw.ToArray();
        }

        private static byte[] Deflate(byte[] data)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (System.IO.Compression.DeflateStream ds = new System.IO.Compression.DeflateStream(ms, System.IO.Compression.CompressionMode.Compress, true))
                    ds.Write(data, 0, data.Length);
                return ms.ToArray();
            }
        }

        private static int Packed(Security s)
        {
            return ConvertCode.ConvertCodeToInt(Encoding.ASCII.GetBytes(s.ShortCode), (byte)MarketOf(s));
        }

        /// <summary>
        /// ResStockDetailLev2DataPacket: byte market, Int32 time_t, 7-byte code, 10 bytes skipped, float pre-close,
        /// open, high, low, now, double amount, UInt32 volume (index: in lots of 100), buy 1-5 and sell 1-5 (float
        /// price, Int32 volume), float change, change ratio, amplitude in percent, (skipped), P/E, volume ratio,
        /// Int32 5-day average volume, last volume, active buy volume, active sell volume, 3 floats skipped, float
        /// 3-day and 6-day turnover, buy 6-10, sell 6-10.
        /// </summary>
        private byte[] DetailBody(Security s)
        {
            Quote q = market.Quote(s);
            BodyWriter bw = new BodyWriter();
            bw.Write((byte)MarketOf(s));
            bw.Write(UnixTime(q.Date, q.Time));
            bw.WriteCode7(s.ShortCode);
            bw.Write(new byte[10]);
            bw.Write((float)q.PreClose);
            bw.Write((float)q.Open);
            bw.Write((float)q.High);
            bw.Write((float)q.Low);
            bw.Write((float)q.Now);
            bw.Write(q.Amount);
            bw.Write((uint)(s.IsIndex ? q.Volume / 100 : q.Volume));
            for (int i = 0; i < 5; i++)
            {
                bw.Write((float)q.BuyPrices[i]);
                bw.Write((int)q.BuyVolumes[i]);
            }
            for (int i = 0; i < 5; i++)
            {
                bw.Write((float)q.SellPrices[i]);
                bw.Write((int)q.SellVolumes[i]);
            }
            bw.Write((float)q.Change);
            bw.Write((float)q.ChangeRatio);
            bw.Write((float)(q.Amplitude * 100));
            bw.Write(0f);
            bw.Write(Convert.ToSingle(FinanceValue(s, q, "PE")));
            bw.Write((float)q.VolumeRatio);
            bw.Write((int)q.Volume5DAvg);
            bw.Write((int)q.LastVolume);
            bw.Write((int)q.BuyVolumeTotal);
            bw.Write((int)q.SellVolumeTotal);
            bw.Write(0f);
            bw.Write(0f);
            bw.Write(0f);
            bw.Write((float)TurnoverOver(s, 3));
            bw.Write((float)TurnoverOver(s, 6));
            for (int i = 5; i < 10; i++)
            {
                bw.Write((float)q.BuyPrices[i]);
                bw.Write((int)q.BuyVolumes[i]);
            }
            for (int i = 5; i < 10; i++)
            {
                bw.Write((float)q.SellPrices[i]);
                bw.Write((int)q.SellVolumes[i]);
            }
            return bw.ToArray();
        }

        /// <summary>Turnover of the last n days, today included.</summary>
        private double TurnoverOver(Security s, int days)
        {
            if (s.FloatShares <= 0)
                return 0;
            List<Bar> bars = market.DayBars(s);
            return bars.Skip(Math.Max(0, bars.Count - days)).Sum(b => (double)b.Volume) / s.FloatShares;
        }

        private static int UnixTime(int date, int hhmm)
        {
            DateTime local = new DateTime(date / 10000, date / 100 % 100, date % 100, hhmm / 100, hhmm % 100, 0, DateTimeKind.Local);
            return (int)(local.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
        }
        #endregion

        #region 逐笔成交
        private class TickSubscription : Subscription
        {
            public Security Security;
            public int Sent;

            public override void Push(Service service, Session session)
            {
                List<Deal> deals = service.market.Deals(Security);
                if (deals.Count > Sent)
                {
                    service.Send(session, MsgId, FuncTypeRealTime.TickTrade, true, service.TickBody(Security, deals, Sent));
                    Sent = deals.Count;
                }
            }
        }

        /// <summary>Request: Int32 code, UInt16 count of the latest deals wanted (0 = all), byte flag.</summary>
        private void Ticks(Session session, Frame request, BinaryReader br)
        {
            Security s = market.Data.Find(br.ReadInt32());
            int count = br.ReadUInt16();
            if (s == null)
                return;
            List<Deal> deals = market.Deals(s);
            int from = count > 0 ? Math.Max(0, deals.Count - count) : 0;
            Send(session, request, FuncTypeRealTime.TickTrade, TickBody(s, deals, from));
            if (request.IsPush && !market.Closed)
                session.Subscriptions.Add(new TickSubscription { MsgId = request.MsgId, Security = s, Sent = deals.Count });
        }

        /// <summary>
        /// ResTickDataPacket: Int32 deals of the day, byte 0, UInt32 packed code, Int32 index of the first deal sent,
        /// Int32 n, per deal Int32 time HHmmss, Int32 0, byte flag, Int32 price x 1000, Int32 volume.
        /// </summary>
        private byte[] TickBody(Security s, List<Deal> deals, int from)
        {
            BodyWriter bw = new BodyWriter();
            bw.Write(deals.Count);
            bw.Write((byte)0);
            bw.Write((uint)Packed(s));
            bw.Write(from);
            bw.Write(deals.Count - from);
            for (int i = from; i < deals.Count; i++)
            {
                bw.Write(deals[i].Time);
                bw.Write(0);
                bw.Write(deals[i].Flag);
                bw.Write((int)Math.Round(deals[i].Price * 1000));
                bw.Write((int)deals[i].Volume);
            }
            return bw.ToArray();
        }

        private class DealSubscription : Subscription
        {
            public Security Security;
            public int Sent;
            /// <summary>Pushes of a DealSubscribe request (its own answer layout) rather than of a DealRequest.</summary>
            public bool Subscribe;

            public override void Push(Service service, Session session)
            {
                List<Deal> deals = service.market.Deals(Security);
                if (deals.Count > Sent)
                {
                    if (Subscribe)
                        service.Send(session, MsgId, FuncTypeRealTime.DealSubscribe, true, service.DealSubscribeBody(Security, deals, Sent));
                    else
                        service.Send(session, MsgId, FuncTypeRealTime.DealRequest, true, service.DealBody(Security, deals, Sent));
                    Sent = deals.Count;
                }
            }
        }

        /// <summary>Request: Int32 date (0 = today), Int32 time, Int32 0, byte market, ASCII short code.</summary>
        private void DealList(Session session, Frame request, BinaryReader br)
        {
            int date = br.ReadInt32();
            br.ReadInt32();
            br.ReadInt32();
            Security s = ReadMarketCode(br, request.Body.Length - 12 - 1);
            if (s == null || (date != 0 && date != market.Today))
                return;
            List<Deal> deals = market.Deals(s);
            Send(session, request, FuncTypeRealTime.DealRequest, DealBody(s, deals, 0));
            if (request.IsPush && !market.Closed)
                session.Subscriptions.Add(new DealSubscription { MsgId = request.MsgId, Security = s, Sent = deals.Count });
        }

        /// <summary>
        /// Request (the info panel's deal list): byte market, ASCII short code, byte push type (0: no pushes), Int32 count.
        /// Answer: all of today's deals (at least the count asked for), then the new ones while the market is open.
        /// </summary>
        private void DealSubscribe(Session session, Frame request, BinaryReader br)
        {
            Security s = ReadMarketCode(br, request.Body.Length - 1 - 1 - 4);
            if (s == null)
                return;
            byte push = br.ReadByte();
            br.ReadInt32(); // the count asked for: every deal of the day is sent
            List<Deal> deals = market.Deals(s);
            Send(session, request, FuncTypeRealTime.DealSubscribe, DealSubscribeBody(s, deals, 0));
            if (push != 0 && !market.Closed)
                session.Subscriptions.Add(new DealSubscription { MsgId = request.MsgId, Security = s, Sent = deals.Count, Subscribe = true });
        }

        /// <summary>ResDealSubscribeDataPacket: byte market, 7-byte code, Int32 n, per deal as in DealBody.</summary>
        private byte[] DealSubscribeBody(Security s, List<Deal> deals, int from)
        {
            byte[] body = DealBody(s, deals, from);
            // DealBody: Int32 date, Int32 time, market and code (8 bytes), Int32 first index, then n and the deals
            return body.Skip(8).Take(8).Concat(body.Skip(20)).ToArray();
        }

        /// <summary>
        /// ResDealRequestDataPacket: Int32 date, Int32 time, byte market, 7-byte code, Int32 index of the first deal
        /// sent, Int32 n, per deal byte hour, minute, second, flag, Int32 price x 1000, Int32 volume, Int16 trades.
        /// </summary>
        private byte[] DealBody(Security s, List<Deal> deals, int from)
        {
            BodyWriter bw = new BodyWriter();
            bw.Write(market.Today);
            bw.Write(market.Time * 100);
            WriteMarketCode(bw, s);
            bw.Write(from);
            bw.Write(deals.Count - from);
            for (int i = from; i < deals.Count; i++)
            {
                Deal d = deals[i];
                bw.Write((byte)(d.Time / 10000));
                bw.Write((byte)(d.Time / 100 % 100));
                bw.Write((byte)(d.Time % 100));
                bw.Write(d.Flag);
                bw.Write((int)Math.Round(d.Price * 1000));
                bw.Write((int)d.Volume);
                bw.Write((short)Math.Min(short.MaxValue, Math.Max(1, d.Volume / 1000)));
            }
            return bw.ToArray();
        }
        #endregion

        #region 板块报价
        /// <summary>Packet status of a report answer: all rows and fields / only what changed.</summary>
        private const byte FullAnswer = 1, ChangesOnly = 0;

        private class ReportSubscription : Subscription
        {
            public FuncTypeOrg Func;
            public List<Security> Stocks;
            public List<short> Fields;
            public Dictionary<int, object[]> Last;

            public override void Push(Service service, Session session)
            {
                Dictionary<int, object[]> now = service.ReportValues(Stocks, Fields);
                BodyWriter rows = new BodyWriter();
                int changed = 0;
                foreach (Security s in Stocks)
                {
                    object[] before = Last[s.Code];
                    object[] after = now[s.Code];
                    long mask = 0;
                    for (int k = 0; k < Fields.Count; k++)
                    {
                        if (!Equals(before[k], after[k]))
                            mask |= 1L << (Fields.Count - 1 - k);
                    }
                    if (mask == 0)
                        continue;
                    changed++;
                    service.WriteReportRow(rows, s, Fields, after, mask);
                }
                Last = now;
                if (changed > 0)
                    service.Send(session, MsgId, Func, true, service.ReportBody(ChangesOnly, Stocks.Count, changed, Fields, rows.ToArray()));
            }
        }

        /// <summary>
        /// Request: bool answer wanted, bool push, Int16 id count, Int64 ids ("91" + block id), byte field flag, byte
        /// field count, Int16 ReqFieldIndexOrg per field. The members of the blocks are answered in full (packet status
        /// 1), then while pushed only the fields that changed (status 0).
        /// </summary>
        private void BlockReport(Session session, Frame request, FuncTypeOrg func, BinaryReader br)
        {
            bool answer = br.ReadBoolean();
            bool push = br.ReadBoolean();
            int idCount = br.ReadInt16();
            List<Security> stocks = new List<Security>();
            for (int i = 0; i < idCount; i++)
            {
                string id = br.ReadInt64().ToString();
                Block block = id.StartsWith("91") ? market.Data.FindBlock(id.Substring(2)) : null;
                if (block == null)
                {
                    // the code-list requests (ReqCustom*ReportOrg) send each security's Int64 org code
                    Security one = market.Data.Find(ConvertCodeOrg.ConvertLongToCode(long.Parse(id)) ?? string.Empty);
                    if (one != null && !stocks.Contains(one))
                        stocks.Add(one);
                    continue;
                }
                foreach (string em in block.EmCodes)
                {
                    Security s = market.Data.Find(em);
                    if (s != null && !stocks.Contains(s))
                        stocks.Add(s);
                }
            }
            br.ReadByte();
            int fieldCount = br.ReadByte();
            List<short> fields = new List<short>();
            for (int i = 0; i < fieldCount; i++)
                fields.Add(br.ReadInt16());
            fields = fields.Where(f => ConvertOrgFieldIndex.DicFieldIndex.ContainsKey((ReqFieldIndexOrg)f)).Take(64).ToList();
            Dictionary<int, object[]> values = ReportValues(stocks, fields);
            if (answer)
            {
                BodyWriter rows = new BodyWriter();
                long all = fields.Count == 64 ? -1L : (1L << fields.Count) - 1;
                foreach (Security s in stocks)
                    WriteReportRow(rows, s, fields, values[s.Code], all);
                Send(session, request, func, ReportBody(FullAnswer, stocks.Count, stocks.Count, fields, rows.ToArray()));
            }
            if ((push || request.IsPush) && !market.Closed)
                session.Subscriptions.Add(new ReportSubscription { MsgId = request.MsgId, Func = func, Stocks = stocks, Fields = fields, Last = values });
        }

        /// <summary>
        /// ResBlockReportDataPacket: byte error, Int32 total, byte packet status, Int32 row count, byte field count,
        /// Int16 per field, then the rows (Int64 mask of the fields that follow, bit k = k-th field from the end;
        /// Int64 code; the values typed by ConvertOrgFieldIndex).
        /// </summary>
        private byte[] ReportBody(byte status, int total, int rowCount, List<short> fields, byte[] rows)
        {
            BodyWriter bw = new BodyWriter();
            bw.Write((byte)0);
            bw.Write(total);
            bw.Write(status);
            bw.Write(rowCount);
            bw.Write((byte)fields.Count);
            foreach (short f in fields)
                bw.Write(f);
            bw.Write(rows);
            return bw.ToArray();
        }

        private void WriteReportRow(BodyWriter bw, Security s, List<short> fields, object[] values, long mask)
        {
            bw.Write(mask);
            bw.Write((long)s.Code);
            for (int k = 0; k < fields.Count; k++)
            {
                if ((mask & (1L << (fields.Count - 1 - k))) == 0)
                    continue;
                WriteField(bw, ConvertOrgFieldIndex.DicFieldIndex[(ReqFieldIndexOrg)fields[k]].FieldTypeServer, values[k]);
            }
        }

        private static void WriteField(BodyWriter bw, ReqFieldIndexType type, object value)
        {
            switch (type)
            {
                case ReqFieldIndexType.FT_STRINGORG:
                    WriteBytes(bw, Encoding.Default.GetBytes(Convert.ToString(value)));
                    break;
                case ReqFieldIndexType.FT_TOPCODE:
                    bw.Write(ConvertCodeOrg.ConvertCodeToLong(Convert.ToString(value)));
                    break;
                case ReqFieldIndexType.FT_DOUBLE:
                    bw.Write(Convert.ToDouble(value));
                    break;
                case ReqFieldIndexType.FT_INT32:
                case ReqFieldIndexType.FT_INTTOLONG:
                    bw.Write(Convert.ToInt32(value));
                    break;
                case ReqFieldIndexType.FT_LONG:
                case ReqFieldIndexType.FT_LONGFINANCE:
                    bw.Write(Convert.ToInt64(value));
                    break;
                default:
                    bw.Write(Convert.ToSingle(value));
                    break;
            }
        }

        private Dictionary<int, object[]> ReportValues(List<Security> stocks, List<short> fields)
        {
            Dictionary<int, object[]> values = new Dictionary<int, object[]>();
            foreach (Security s in stocks)
            {
                Quote q = market.Quote(s);
                values[s.Code] = fields.Select(f => FieldValue(s, q, ConvertOrgFieldIndex.DicFieldIndex[(ReqFieldIndexOrg)f].FieldClient)).ToArray();
            }
            return values;
        }

        /// <summary>The value of one client field of a security at the clock (0 where the data has nothing for it).</summary>
        private object FieldValue(Security s, Quote q, FieldIndex field)
        {
            switch (field.ToString())
            {
                case "Code": return s.EmCode;
                case "Name": return s.Name;
                case "Now": return q.Now;
                case "PreClose": return q.PreClose;
                case "Open": return q.Open;
                case "High": return q.High;
                case "Low": return q.Low;
                case "Volume": return q.Volume;
                case "Amount": return q.Amount;
                case "AveragePrice": return q.AvgPrice;
                case "Difference": return q.Change;
                case "DifferRange": return q.ChangeRatio;
                case "Delta": return q.Amplitude;
                case "Turnover": return q.Turnover;
                case "VolumeRatio": return q.VolumeRatio;
                case "DifferRange5D": return q.Change5D;
                case "DifferRange20D": return q.Change20D;
                case "DifferRange60D": return q.Change60D;
                case "HighW52": return q.High52W;
                case "LowW52": return q.Low52W;
                case "Time": return q.Time * 100;
                case "Ltg": return s.FloatShares;
                case "ZGB": return s.TotalShares;
                case "LTSZ": return (long)(q.Now * s.FloatShares);
                case "ZSZ": return (long)(q.Now * s.TotalShares);
                case "BuyPrice1": return q.BuyPrices[0];
                case "SellPrice1": return q.SellPrices[0];
                case "BuyVolume1": return q.BuyVolumes[0];
                case "SellVolume1": return q.SellVolumes[0];
                case "InnerDisk": return q.SellVolumeTotal;
                case "OuterDisk": return q.BuyVolumeTotal;
                case "DifferRange5Mint": return FiveMinuteChange(s, q);
                case "UpLimit": return Math.Round(q.PreClose * (1 + LimitOf(s)), 2);
                case "DownLimit": return Math.Round(q.PreClose * (1 - LimitOf(s)), 2);
                case "Weibi":
                    long buy = q.BuyVolumes.Take(5).Sum(), sell = q.SellVolumes.Take(5).Sum();
                    return buy + sell == 0 ? 0 : (double)(buy - sell) / (buy + sell);
                case "UpNum": return MembersOf(s).Count(m => market.Quote(m).Change > 0);
                case "DownNum": return MembersOf(s).Count(m => market.Quote(m).Change < 0);
                case "EqualNum": return MembersOf(s).Count(m => market.Quote(m).Change == 0);
                case "HKDToRMB": return ToRmb(s);
                case "ExercisePrice": return market.Data.Strikes.TryGetValue(s.EmCode, out double strike) ? strike : 0;
                case "OpenInterest": case "InnerValue": case "TimedValue": case "OptionYJL": case "Factor": case "ActualFactor":
                case "ImpliedVolatility": case "OptionDelta": case "Gamma": case "Theta": case "Vega": case "Rho":
                    return OptionValue(s, q, field.ToString());
                case "MGSY": case "MGJZC": case "ROE": case "JLR": case "PE": case "PB":
                    return FinanceValue(s, q, field.ToString());
                case "LeadStockCode":
                    Security top = Leader(s);
                    return top == null ? "" : top.EmCode;
                case "DifferRangeLead1":
                    Security lead = Leader(s);
                    return lead == null ? 0 : market.Quote(lead).ChangeRatio;
            }
            return MoneyFlowValue(s, field.ToString());
        }

        /// <summary>Finance fields from the latest report (finance.csv): per-share profit and net assets over the total shares,
        /// ROE in percent, net profit in yuan, PE and PB at the price; 0 where the data has nothing (no report, loss for PE).</summary>
        private object FinanceValue(Security s, Quote q, string field)
        {
            if (!market.Data.Finance.TryGetValue(s.EmCode, out Dictionary<string, string> row) || s.TotalShares <= 0)
                return 0;
            double profit = double.Parse(row["netProfit"], CultureInfo.InvariantCulture), assets = double.Parse(row["netAssets"], CultureInfo.InvariantCulture);
            double eps = profit / s.TotalShares, bps = assets / s.TotalShares;
            switch (field)
            {
                case "MGSY": return eps;
                case "MGJZC": return bps;
                case "ROE": return assets == 0 ? 0 : profit / assets * 100;
                case "JLR": return profit;
                case "PE": return eps <= 0 ? 0 : q.Now / eps;
                default: return bps <= 0 ? 0 : q.Now / bps;
            }
        }

        /// <summary>The member with the largest change; a block index (016003.BK) is led by the block's own members.</summary>
        private Security Leader(Security s)
        {
            Block block = s.EmCode.EndsWith(".BK") ? market.Data.FindBlock(s.ShortCode) : null;
            IEnumerable<Security> members = block == null ? MembersOf(s) : block.EmCodes.Select(e => market.Data.Find(e)).Where(m => m != null);
            return members.OrderByDescending(m => market.Quote(m).ChangeRatio).FirstOrDefault();
        }

        /// <summary>The stocks an index stands for: every A share of its market.</summary>
        private List<Security> MembersOf(Security s)
        {
            if (!s.IsIndex)
                return new List<Security>();
            return market.Data.Securities.Where(m => !m.IsIndex && m.Market == s.Market && !OtherMarketType(m, out _)).ToList();
        }

        private double FiveMinuteChange(Security s, Quote q)
        {
            List<TrendPoint> points = market.Trend(s, market.Today);
            if (points.Count == 0)
                return 0;
            double before = points.Count > 5 ? points[points.Count - 6].Price : q.PreClose;
            return before == 0 ? 0 : (q.Now - before) / before;
        }

        /// <summary>Daily price limit: 20% on the growth boards (300xxx, 688xxx), else 10%.</summary>
        private static double LimitOf(Security s)
        {
            return s.Type == "创业板" || s.Type == "科创板" ? 0.2 : 0.1;
        }
        #endregion

        #region 帧
        private static ReqMarketType MarketOf(Security s)
        {
            // a block index (016007.BK, market SH in the data) goes by its suffix: MT_Plate
            return s.Market == "SH" && !s.EmCode.EndsWith(".BK") ? ReqMarketType.MT_SH : s.Market == "SZ" ? ReqMarketType.MT_SZ : OtherMarketOf(s);
        }

        private void WriteMarketCode(BodyWriter bw, Security s)
        {
            bw.Write((byte)MarketOf(s));
            bw.WriteCode7(s.ShortCode);
        }

        /// <summary>byte market then the ASCII short code of the given length.</summary>
        private Security ReadMarketCode(BinaryReader br, int codeLength)
        {
            ReqMarketType m = (ReqMarketType)br.ReadByte();
            string code = Encoding.ASCII.GetString(br.ReadBytes(Math.Max(0, codeLength))).TrimEnd('\0');
            return market.Data.Find(DataPacket.GetEmCode(m, code));
        }

        private static void WriteBytes(BodyWriter bw, byte[] bytes)
        {
            int n = Math.Min(bytes.Length, byte.MaxValue);
            bw.Write((byte)n);
            bw.Write(bytes, 0, n);
        }

        private void Send(Session session, Frame request, FuncTypeOrg func, byte[] body)
        {
            Send(session, request.MsgId, func, false, body);
        }

        private void Send(Session session, Frame request, FuncTypeRealTime func, byte[] body)
        {
            Send(session, request.MsgId, func, false, body);
        }

        private void Send(Session session, int msgId, FuncTypeOrg func, bool push, byte[] body)
        {
            session.Send(new Frame { Family = DataPacket.FamilyOrg, Function = (int)func, MsgId = msgId, Flags = push ? Frame.FlagPush : (byte)0, Body = body });
        }

        private void Send(Session session, int msgId, FuncTypeRealTime func, bool push, byte[] body)
        {
            session.Send(new Frame { Family = DataPacket.FamilyRealTime, Function = (int)func, MsgId = msgId, Flags = push ? Frame.FlagPush : (byte)0, Body = body });
        }
        #endregion
    }
}

// Stand-in for the product's quote server, which cannot be had here.
// The market as the stand-in sees it at its clock: today's minute bars are replayed one point at a time
// (Point 0 = 09:30 .. 240 = 15:00) and everything served (day bars, K-lines of every cycle, trend, quotes,
// report fields) is computed from the data up to that point.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace QuoteServer
{
    /// <summary>K-line cycles, named as the client names them.</summary>
    public enum Cycle
    {
        CycleMint1, CycleMint5, CycleMint15, CycleMint30, CycleMint60, CycleMint120,
        CycleDay, CycleWeek, CycleMonth, CycleSeason, CycleYear,
    }

    /// <summary>How a K-line request bounds its bars (values as the client's ReqKLineDataRange sends them).</summary>
    public enum KLineRange
    {
        All = 0,
        StartDateToNow = 1,
        SizeToNow = 2,
        StartDateToEndDate = 3,
        StartDateToSize = 4,
        SizeToEndDate = 5,
    }

    /// <summary>One point of an intraday trend.</summary>
    public struct TrendPoint
    {
        public int Time;
        public double Price;
        public long Volume;
        public double Amount;
        /// <summary>Cumulative amount / cumulative volume up to this point.</summary>
        public double AvgPrice;
        public long BuyVolume;
        public long SellVolume;
        public int Deals;
    }

    /// <summary>One deal: Time HHmmss, Flag 0 = active buy (outer), 1 = active sell (inner).</summary>
    public struct Deal
    {
        public int Time;
        public double Price;
        public long Volume;
        public byte Flag;
    }

    /// <summary>The quote of one security at the clock. Ratios are fractions (0.0123 = 1.23%).</summary>
    public class Quote
    {
        public Security Security;
        public int Date;
        public int Time;
        public double Now, Open, High, Low, PreClose, AvgPrice;
        public long Volume, LastVolume;
        public double Amount;
        public double Change, ChangeRatio, Amplitude, Turnover, VolumeRatio;
        public double Change5D, Change20D, Change60D;
        public double High52W, Low52W;
        public long Volume5DAvg;
        public long BuyVolumeTotal, SellVolumeTotal;
        public double[] BuyPrices = new double[10], SellPrices = new double[10];
        public long[] BuyVolumes = new long[10], SellVolumes = new long[10];
    }

    public class Market
    {
        public const double Tick = 0.01;

        public readonly MarketData Data;
        private int point;

        public Market(MarketData data, int point = 0)
        {
            Data = data;
            Point = point;
        }

        /// <summary>Index of today's latest minute point (0..240).</summary>
        public int Point
        {
            get { return point; }
            set { point = Math.Max(0, Math.Min(MarketData.MinuteTimes.Length - 1, value)); }
        }

        /// <summary>HHmm of the latest point.</summary>
        public int Time
        {
            get { return MarketData.MinuteTimes[point]; }
        }

        public int Today
        {
            get { return Data.Today; }
        }

        public bool Closed
        {
            get { return point == MarketData.MinuteTimes.Length - 1; }
        }

        /// <summary>Moves the clock one minute on; false once the day is over.</summary>
        public bool Advance()
        {
            if (Closed)
                return false;
            point++;
            return true;
        }

        /// <summary>Minute bars of a day as far as the clock has come (all of them for a past day); empty without data.</summary>
        public Bar[] Minutes(Security s, int date)
        {
            Bar[] day = Data.MinutesOf(s, date);
            if (day == null)
                return new Bar[0];
            return date == Today ? day.Take(point + 1).ToArray() : day;
        }

        /// <summary>Today's day bar built from the minutes so far.</summary>
        public Bar TodayBar(Security s)
        {
            Bar[] minutes = Minutes(s, Today);
            if (minutes.Length == 0)
                return new Bar { Date = Today, Open = s.PreClose, High = s.PreClose, Low = s.PreClose, Close = s.PreClose };
            Bar bar = Merge(minutes);
            bar.Time = 0;
            return bar;
        }

        /// <summary>Past day bars followed by today's.</summary>
        public List<Bar> DayBars(Security s)
        {
            List<Bar> bars = new List<Bar>(Data.DayBars[s.EmCode].Where(b => b.Date < Today));
            bars.Add(TodayBar(s));
            return bars;
        }

        /// <summary>Every bar of a cycle, oldest first: day cycles from the day bars, minute cycles from the minute bars.</summary>
        public List<Bar> KLine(Security s, Cycle cycle)
        {
            switch (cycle)
            {
                case Cycle.CycleDay: return DayBars(s);
                case Cycle.CycleWeek: return Group(DayBars(s), d => WeekStart(d));
                case Cycle.CycleMonth: return Group(DayBars(s), d => d / 100);
                case Cycle.CycleSeason: return Group(DayBars(s), d => d / 10000 * 10 + (d / 100 % 100 - 1) / 3);
                case Cycle.CycleYear: return Group(DayBars(s), d => d / 10000);
            }
            int n = MinutesOf(cycle);
            List<Bar> result = new List<Bar>();
            foreach (int date in Data.MinuteBars[s.EmCode].Keys)
            {
                Bar[] minutes = Minutes(s, date);
                // 09:30 (the opening auction) joins the 09:31 bar; then bars of n minutes end at 11:30 / 15:00.
                for (int first = 0; first < minutes.Length; )
                {
                    int bucketEnd = Math.Min(MarketData.MinuteTimes.Length - 1, (first == 0 ? 1 : first) + n - 1);
                    int last = Math.Min(minutes.Length - 1, bucketEnd);
                    Bar bar = Merge(minutes.Skip(first).Take(last - first + 1));
                    bar.Time = MarketData.MinuteTimes[bucketEnd];
                    result.Add(bar);
                    first = last + 1;
                }
            }
            return result;
        }

        /// <summary>The bars a request asks for: range by date (yyyyMMdd; 0 = open end) and count.</summary>
        public static List<Bar> Select(List<Bar> bars, KLineRange range, int startDate, int endDate, int size)
        {
            IEnumerable<Bar> from = bars;
            bool hasStart = range == KLineRange.StartDateToNow || range == KLineRange.StartDateToEndDate || range == KLineRange.StartDateToSize;
            bool hasEnd = range == KLineRange.StartDateToEndDate || range == KLineRange.SizeToEndDate;
            if (hasStart && startDate > 0)
                from = from.Where(b => b.Date >= startDate);
            if (hasEnd && endDate > 0)
                from = from.Where(b => b.Date <= endDate);
            List<Bar> list = from.ToList();
            if (size > 0 && (range == KLineRange.SizeToNow || range == KLineRange.SizeToEndDate) && list.Count > size)
                list = list.GetRange(list.Count - size, size);
            if (size > 0 && range == KLineRange.StartDateToSize && list.Count > size)
                list = list.GetRange(0, size);
            return list;
        }

        public static int MinutesOf(Cycle cycle)
        {
            switch (cycle)
            {
                case Cycle.CycleMint1: return 1;
                case Cycle.CycleMint5: return 5;
                case Cycle.CycleMint15: return 15;
                case Cycle.CycleMint30: return 30;
                case Cycle.CycleMint60: return 60;
                case Cycle.CycleMint120: return 120;
            }
            return 0;
        }

        /// <summary>The trend of a day: one point per minute up to the clock (today) or the whole day; empty without data.</summary>
        public List<TrendPoint> Trend(Security s, int date)
        {
            Bar[] minutes = Minutes(s, date);
            List<TrendPoint> points = new List<TrendPoint>(minutes.Length);
            long volume = 0;
            double amount = 0;
            double prev = date == Today ? s.PreClose : PreCloseOf(s, date);
            foreach (Bar bar in minutes)
            {
                volume += bar.Volume;
                amount += bar.Amount;
                // Active buying dominates a rising minute, selling a falling one.
                double buyShare = bar.Close > prev ? 2.0 / 3 : bar.Close < prev ? 1.0 / 3 : 0.5;
                long buy = (long)Math.Round(bar.Volume * buyShare / 100) * 100;
                points.Add(new TrendPoint
                {
                    Time = bar.Time,
                    Price = bar.Close,
                    Volume = bar.Volume,
                    Amount = bar.Amount,
                    AvgPrice = volume > 0 ? amount / volume : bar.Close,
                    BuyVolume = buy,
                    SellVolume = bar.Volume - buy,
                    Deals = bar.Volume == 0 ? 0 : (int)Math.Max(1, bar.Volume / (s.IsIndex ? 100000 : 1000)),
                });
                prev = bar.Close;
            }
            return points;
        }

        /// <summary>
        /// Today's deals up to the clock: the opening auction at 09:30:00, then four deals per minute at :15, :30,
        /// :45 and :00 through open, low, high, close of a rising bar (open, high, low, close of a falling one),
        /// sharing its volume.
        /// </summary>
        public List<Deal> Deals(Security s)
        {
            List<Deal> deals = new List<Deal>();
            double prev = s.PreClose;
            byte flag = 0;
            foreach (Bar bar in Minutes(s, Today))
            {
                if (bar.Volume <= 0)
                    continue;
                double[] prices = bar.Time == 930 ? new[] { bar.Close }
                    : bar.Close >= bar.Open ? new[] { bar.Open, bar.Low, bar.High, bar.Close } : new[] { bar.Open, bar.High, bar.Low, bar.Close };
                int minute = bar.Time / 100 * 60 + bar.Time % 100;
                long left = bar.Volume;
                for (int i = 0; i < prices.Length; i++)
                {
                    long volume = i == prices.Length - 1 ? left : bar.Volume / prices.Length / 100 * 100;
                    left -= volume;
                    int second = bar.Time == 930 ? minute * 60 : (minute - 1) * 60 + (i + 1) * 15;
                    if (prices[i] != prev)
                        flag = prices[i] > prev ? (byte)0 : (byte)1;
                    deals.Add(new Deal { Time = second / 3600 * 10000 + second / 60 % 60 * 100 + second % 60, Price = prices[i], Volume = volume, Flag = flag });
                    prev = prices[i];
                }
            }
            return deals;
        }

        /// <summary>The close of the trade date before date (the security's pre-close today).</summary>
        public double PreCloseOf(Security s, int date)
        {
            if (date >= Today)
                return s.PreClose;
            List<Bar> past = Data.DayBars[s.EmCode];
            int i = past.FindLastIndex(b => b.Date < date);
            return i >= 0 ? past[i].Close : 0;
        }

        /// <summary>Trade dates of a security's market up to today, newest last.</summary>
        public List<int> TradeDates(Security s)
        {
            List<int> dates;
            // a market without its own dates (HK, CFE) trades on the SH dates
            return Data.TradeDates.TryGetValue(s.Market, out dates) || Data.TradeDates.TryGetValue("SH", out dates) ? dates.Where(d => d <= Today).ToList() : new List<int>();
        }

        public Quote Quote(Security s)
        {
            Bar today = TodayBar(s);
            Bar[] minutes = Minutes(s, Today);
            List<Bar> past = Data.DayBars[s.EmCode].Where(b => b.Date < Today).ToList();
            Quote q = new Quote { Security = s, Date = Today, Time = Time, PreClose = s.PreClose };
            q.Now = today.Close;
            q.Open = today.Open;
            q.High = today.High;
            q.Low = today.Low;
            q.Volume = today.Volume;
            q.Amount = today.Amount;
            q.AvgPrice = q.Volume > 0 ? q.Amount / q.Volume : q.Now;
            q.LastVolume = minutes.Length > 0 ? minutes[minutes.Length - 1].Volume : 0;
            q.Change = q.Now - q.PreClose;
            q.ChangeRatio = Ratio(q.Change, q.PreClose);
            q.Amplitude = Ratio(q.High - q.Low, q.PreClose);
            q.Turnover = s.FloatShares > 0 ? (double)q.Volume / s.FloatShares : 0;
            List<Bar> last5 = past.Skip(Math.Max(0, past.Count - 5)).ToList();
            q.Volume5DAvg = last5.Count > 0 ? (long)last5.Average(b => b.Volume) : 0;
            // Volume ratio: volume per minute today against the average per minute of the last five days.
            int elapsed = Math.Max(1, point);
            q.VolumeRatio = q.Volume5DAvg > 0 ? (q.Volume / (double)elapsed) / (q.Volume5DAvg / 240.0) : 0;
            q.Change5D = ChangeSince(past, 5, q.Now);
            q.Change20D = ChangeSince(past, 20, q.Now);
            q.Change60D = ChangeSince(past, 60, q.Now);
            DateTime yearAgo = ToDate(Today).AddDays(-364);
            int from = int.Parse(yearAgo.ToString("yyyyMMdd"), CultureInfo.InvariantCulture);
            List<Bar> year = past.Where(b => b.Date >= from).ToList();
            year.Add(today);
            q.High52W = year.Max(b => b.High);
            q.Low52W = year.Min(b => b.Low);
            foreach (TrendPoint p in Trend(s, Today))
            {
                q.BuyVolumeTotal += p.BuyVolume;
                q.SellVolumeTotal += p.SellVolume;
            }
            if (!s.IsIndex && q.Now > 0)
            {
                // The book around the last price: the last minute traded at the bid when it fell, at the ask when it rose.
                bool rose = minutes.Length > 1 && minutes[minutes.Length - 1].Close > minutes[minutes.Length - 2].Close;
                double bid1 = rose ? q.Now - Tick : q.Now;
                for (int i = 0; i < 10; i++)
                {
                    q.BuyPrices[i] = Math.Round(bid1 - i * Tick, 2);
                    q.SellPrices[i] = Math.Round(bid1 + (i + 1) * Tick, 2);
                    q.BuyVolumes[i] = Math.Max(100, q.LastVolume / (i + 2) / 100 * 100);
                    q.SellVolumes[i] = Math.Max(100, q.LastVolume / (i + 3) / 100 * 100);
                }
            }
            return q;
        }

        private static double ChangeSince(List<Bar> past, int days, double now)
        {
            if (past.Count < days)
                return 0;
            double close = past[past.Count - days].Close;
            return Ratio(now - close, close);
        }

        private static double Ratio(double value, double of)
        {
            return of == 0 ? 0 : value / of;
        }

        private static Bar Merge(IEnumerable<Bar> bars)
        {
            Bar result = new Bar();
            bool first = true;
            foreach (Bar bar in bars)
            {
                if (first)
                {
                    result = bar;
                    first = false;
                    continue;
                }
                result.Date = bar.Date;
                result.Time = bar.Time;
                result.High = Math.Max(result.High, bar.High);
                result.Low = Math.Min(result.Low, bar.Low);
                result.Close = bar.Close;
                result.Volume += bar.Volume;
                result.Amount += bar.Amount;
            }
            return result;
        }

        /// <summary>Bars merged per period key; each merged bar carries the date of its last day.</summary>
        private static List<Bar> Group(List<Bar> days, Func<int, int> key)
        {
            return days.GroupBy(b => key(b.Date)).Select(g => Merge(g)).ToList();
        }

        private static int WeekStart(int date)
        {
            DateTime d = ToDate(date);
            d = d.AddDays(-(((int)d.DayOfWeek + 6) % 7));
            return d.Year * 10000 + d.Month * 100 + d.Day;
        }

        private static DateTime ToDate(int date)
        {
            return new DateTime(date / 10000, date / 100 % 100, date % 100);
        }
    }
}

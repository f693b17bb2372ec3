// Stand-in for the product's quote server (see Service.cs): the intraday alerts (短线精灵 / 盘口异动) of the A shares,
// found in today's minute bars up to the clock.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using LorreNor;

namespace QuoteServer
{
    public partial class Service
    {
        /// <summary>One alert: the minute it was seen (HHmmss), the security, its kind and a short text.</summary>
        private struct ShortLine
        {
            public int Time;
            public Security Security;
            public ReqShortLineTye Type;
            public string Content;
        }

        private class ShortLineSubscription : Subscription
        {
            public int Sent;

            public override void Push(Service service, Session session)
            {
                List<ShortLine> lines = service.ShortLines();
                if (lines.Count > Sent)
                {
                    service.Send(session, MsgId, FuncTypeRealTime.ShortLineStrategy, true, ShortLineBody(lines, Sent, lines.Count - Sent));
                    Sent = lines.Count;
                }
            }
        }

        /// <summary>Request: byte push, UInt16 count of the latest alerts wanted (0 = all of the day so far).</summary>
        private void ShortLineStrategy(Session session, Frame request, BinaryReader br)
        {
            bool push = br.ReadByte() != 0;
            int count = br.ReadUInt16();
            List<ShortLine> lines = ShortLines();
            int from = count > 0 ? Math.Max(0, lines.Count - count) : 0;
            Send(session, request, FuncTypeRealTime.ShortLineStrategy, ShortLineBody(lines, from, lines.Count - from));
            if ((push || request.IsPush) && !market.Closed)
                session.Subscriptions.Add(new ShortLineSubscription { MsgId = request.MsgId, Sent = lines.Count });
        }

        /// <summary>
        /// Today's alerts, oldest first. Per A share and minute (the opening auction aside): 封涨停板/封跌停板 when the
        /// minute's high/low first reaches the price limit; 火箭发射 (rocket) / 高台跳水 (diving) when the close first
        /// moves 1% or more above/below the close five minutes before; 大笔买入/大笔卖出 when the minute's volume is at
        /// least three times the day's average minute so far, on a rising/falling minute.
        /// </summary>
        private List<ShortLine> ShortLines()
        {
            List<ShortLine> lines = new List<ShortLine>();
            foreach (Security s in market.Data.Securities.Where(x => !x.IsIndex))
            {
                Bar[] minutes = market.Minutes(s, market.Today);
                double up = Math.Round(s.PreClose * (1 + LimitOf(s)), 2), down = Math.Round(s.PreClose * (1 - LimitOf(s)), 2);
                bool atUp = false, atDown = false, rising = false, falling = false;
                long volume = 0;
                for (int i = 1; i < minutes.Length; i++)
                {
                    Bar bar = minutes[i];
                    int time = bar.Time * 100;
                    string text = bar.Close.ToString("0.00") + " " + ((bar.Close - s.PreClose) / s.PreClose * 100).ToString("+0.00;-0.00") + "%";
                    if (bar.High >= up && !atUp)
                        lines.Add(new ShortLine { Time = time, Security = s, Type = ReqShortLineTye.SurgedLimit, Content = text });
                    if (bar.Low <= down && !atDown)
                        lines.Add(new ShortLine { Time = time, Security = s, Type = ReqShortLineTye.DeclineLimit, Content = text });
                    atUp = bar.High >= up;
                    atDown = bar.Low <= down;
                    double before = minutes[Math.Max(0, i - 5)].Close;
                    bool nowRising = bar.Close >= before * 1.01, nowFalling = bar.Close <= before * 0.99;
                    if (nowRising && !rising)
                        lines.Add(new ShortLine { Time = time, Security = s, Type = ReqShortLineTye.RocketLaunch, Content = text });
                    if (nowFalling && !falling)
                        lines.Add(new ShortLine { Time = time, Security = s, Type = ReqShortLineTye.HighDiving, Content = text });
                    rising = nowRising;
                    falling = nowFalling;
                    if (i > 1 && bar.Volume >= 3.0 * volume / (i - 1))
                        lines.Add(new ShortLine { Time = time, Security = s, Type = bar.Close >= bar.Open ? ReqShortLineTye.InstitutionBidTrans : ReqShortLineTye.InstitutionAskTrans, Content = (bar.Volume / 100) + " 手" });
                    volume += bar.Volume;
                }
            }
            return lines.OrderBy(l => l.Time).ThenBy(l => l.Security.Code).ToList();
        }

        /// <summary>
        /// ResShortLineStragedytDataPacket: byte valid, Int32 n, per alert (newest first) byte 0, Int32 kind, Int32 time
        /// HHmmss, Int32 serial, UInt32 packed code, Int16 length + text bytes, byte 0.
        /// </summary>
        private static byte[] ShortLineBody(List<ShortLine> lines, int from, int count)
        {
            BodyWriter bw = new BodyWriter();
            bw.Write((byte)1);
            bw.Write(count);
            for (int i = from + count - 1; i >= from; i--)
            {
                byte[] text = Encoding.Default.GetBytes(lines[i].Content);
                bw.Write((byte)0);
                bw.Write((int)lines[i].Type);
                bw.Write(lines[i].Time);
                bw.Write(i);
                bw.Write((uint)Packed(lines[i].Security));
                bw.Write((short)text.Length);
                bw.Write(text);
                bw.Write((byte)0);
            }
            return bw.ToArray();
        }
    }
}

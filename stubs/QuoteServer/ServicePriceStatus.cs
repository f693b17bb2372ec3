// Stand-in for the product's quote server (see Service.cs): the price-distribution table (分价表) of a security,
// computed from today's deals up to the clock.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LorreNor;

namespace QuoteServer
{
    public partial class Service
    {
        private class PriceStatusSubscription : Subscription
        {
            public Security Security;
            public int Sent;

            public override void Push(Service service, Session session)
            {
                List<Deal> deals = service.Deals(Security);
                if (deals.Count > Sent)
                {
                    service.Send(session, MsgId, FuncTypeRealTime.PriceStatus, true, service.PriceStatusBody(Security, deals));
                    Sent = deals.Count;
                }
            }
        }

        /// <summary>Request: Int32 packed code, bool push.</summary>
        private void PriceStatus(Session session, Frame request, BinaryReader br)
        {
            Security s = market.Data.Find(ConvertCode.ConvertIntToCode(br.ReadInt32()) ?? string.Empty);
            bool push = br.ReadBoolean();
            if (s == null)
                return;
            List<Deal> deals = Deals(s);
            Send(session, request, FuncTypeRealTime.PriceStatus, PriceStatusBody(s, deals));
            if ((push || request.IsPush) && !market.Closed)
                session.Subscriptions.Add(new PriceStatusSubscription { MsgId = request.MsgId, Security = s, Sent = deals.Count });
        }

        /// <summary>
        /// ResPriceStatusDataPacket: UInt32 packed code, Int32 n, per traded price (ascending; the client lists them
        /// in reverse) float price, double active-buy volume, double active-sell volume.
        /// </summary>
        private byte[] PriceStatusBody(Security s, List<Deal> deals)
        {
            BodyWriter bw = new BodyWriter();
            bw.Write((uint)Packed(s));
            var levels = deals.GroupBy(d => System.Math.Round(d.Price, 2)).OrderBy(g => g.Key).ToList();
            bw.Write(levels.Count);
            foreach (var level in levels)
            {
                bw.Write((float)level.Key);
                bw.Write((double)level.Where(d => d.Flag == 0).Sum(d => d.Volume));
                bw.Write((double)level.Where(d => d.Flag != 0).Sum(d => d.Volume));
            }
            return bw.ToArray();
        }
    }
}

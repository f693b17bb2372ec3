// Stand-in for the product's quote server (see Service.cs): the stock page's 分价表 (ReqPriceStatusDataPacket), the
// volume dealt at each price today up to the clock, split by active buys (deal flag 0) and active sells.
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
                List<Deal> deals = service.market.Deals(Security);
                if (deals.Count > Sent)
                {
                    service.Send(session, MsgId, FuncTypeRealTime.PriceStatus, true, service.PriceStatusBody(Security, deals));
                    Sent = deals.Count;
                }
            }
        }

        /// <summary>Request: Int32 packed code, bool IsPush.</summary>
        private void PriceStatus(Session session, Frame request, BinaryReader br)
        {
            int packed = br.ReadInt32();
            bool push = br.ReadBoolean();
            Security s = market.Data.Securities.FirstOrDefault(x => Packed(x) == packed);
            if (s == null)
                return;
            List<Deal> deals = market.Deals(s);
            Send(session, request, FuncTypeRealTime.PriceStatus, PriceStatusBody(s, deals));
            if ((push || request.IsPush) && !market.Closed)
                session.Subscriptions.Add(new PriceStatusSubscription { MsgId = request.MsgId, Security = s, Sent = deals.Count });
        }

        /// <summary>ResPriceStatusDataPacket: UInt32 packed code, Int32 n, per price (ascending) float price, double buy volume, double sell volume.</summary>
        private byte[] PriceStatusBody(Security s, List<Deal> deals)
        {
            var prices = deals.GroupBy(d => System.Math.Round(d.Price, 2)).OrderBy(g => g.Key).ToList();
            BodyWriter bw = new BodyWriter();
            bw.Write((uint)Packed(s));
            bw.Write(prices.Count);
            foreach (var g in prices)
            {
                bw.Write((float)g.Key);
                bw.Write((double)g.Where(d => d.Flag == 0).Sum(d => d.Volume));
                bw.Write((double)g.Where(d => d.Flag != 0).Sum(d => d.Volume));
            }
            return bw.ToArray();
        }
    }
}

// Stand-in for the product's quote server (see Service.cs): the order queues (买卖队列) at the best bid and ask,
// made up by splitting the book's first-level volume into orders of a fixed pattern of sizes.
using System.Collections.Generic;
using System.IO;
using LorreNor;

namespace QuoteServer
{
    public partial class Service
    {
        private static readonly int[] QueueLots = { 5, 12, 3, 30, 8, 1, 20, 2, 50, 6 };

        private class OrderQueueSubscription : Subscription
        {
            public Security Security;
            public int Time;

            public override void Push(Service service, Session session)
            {
                if (service.market.Time != Time)
                {
                    Time = service.market.Time;
                    service.Send(session, MsgId, FuncTypeRealTime.OrderQueue, true, service.OrderQueueBody(Security));
                }
            }
        }

        /// <summary>Request: Int32 internal code.</summary>
        private void OrderQueue(Session session, Frame request, BinaryReader br)
        {
            Security s = market.Data.Find(br.ReadInt32());
            if (s == null)
                return;
            Send(session, request, FuncTypeRealTime.OrderQueue, OrderQueueBody(s));
            if (request.IsPush && !market.Closed)
                session.Subscriptions.Add(new OrderQueueSubscription { MsgId = request.MsgId, Security = s, Time = market.Time });
        }

        /// <summary>
        /// ResOrderQueueDataPacket: UInt32 packed code, byte section count; per section Int32 sort key, float serial,
        /// byte side (0 buy, 1 sell), Int32 order count, byte orders shown, then per order
        /// Int32 volume (shares) and byte status (0 valid).
        /// </summary>
        private byte[] OrderQueueBody(Security s)
        {
            Quote q = market.Quote(s);
            BodyWriter bw = new BodyWriter();
            bw.Write((uint)Packed(s));
            bw.Write((byte)2);
            foreach (bool buy in new[] { true, false })
            {
                long rest = buy ? q.BuyVolumes[0] : q.SellVolumes[0];
                List<int> orders = new List<int>();
                for (int i = 0; rest > 0; i++)
                {
                    int v = (int)System.Math.Min(rest, QueueLots[i % QueueLots.Length] * 100L);
                    orders.Add(v);
                    rest -= v;
                }
                bw.Write(0);
                bw.Write(0f);
                bw.Write((byte)(buy ? 0 : 1));
                bw.Write(orders.Count);
                int shown = System.Math.Min(orders.Count, 200);
                bw.Write((byte)shown);
                for (int i = 0; i < shown; i++)
                {
                    bw.Write(orders[i]);
                    bw.Write((byte)0);
                }
            }
            return bw.ToArray();
        }
    }
}

// Stand-in for the product's quote server (see Service.cs): the money-flow fields of the report grids
// (DDE, money flow, position change), computed from today's deals of the security up to the clock.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LorreNor;

namespace QuoteServer
{
    public partial class Service
    {
        /// <summary>Deal sizes by amount (yuan): super from 1,000,000, big from 200,000, middle from 40,000, else small.</summary>
        private const double SuperAmount = 1000000, BigAmount = 200000, MidAmount = 40000;

        /// <summary>
        /// Net inflow (active-buy amount minus active-sell amount) of today's deals by size; the main force is super plus
        /// big. ZengCangRange is the main net inflow as a fraction of the day's amount; DayInFlow the main net inflow of the
        /// day. Other fields are 0 (the data has nothing for them).
        /// </summary>
        private object MoneyFlowValue(Security s, string field)
        {
            switch (field)
            {
                case "SuperNetInFlow": return NetInflow(s, a => a >= SuperAmount);
                case "BigNetInFlow": return NetInflow(s, a => a >= BigAmount && a < SuperAmount);
                case "MidNetInFlow": return NetInflow(s, a => a >= MidAmount && a < BigAmount);
                case "SmallNetInFlow": return NetInflow(s, a => a < MidAmount);
                case "MainNetFlow":
                case "DayInFlow":
                    return NetInflow(s, a => a >= BigAmount);
                case "ZengCangRange":
                    double amount = Deals(s).Sum(d => d.Price * d.Volume);
                    return amount == 0 ? 0 : NetInflow(s, a => a >= BigAmount) / amount;
            }
            return 0;
        }

        private double NetInflow(Security s, Func<double, bool> size)
        {
            double net = 0;
            foreach (Deal d in Deals(s))
            {
                double amount = d.Price * d.Volume;
                if (size(amount))
                    net += d.Flag == 0 ? amount : -amount;
            }
            return Math.Round(net, 2);
        }

        /// <summary>Today's deals up to the clock (HHmm of the latest minute point).</summary>
        private List<Deal> Deals(Security s)
        {
            int until = market.Time * 100 + 59;
            return market.Deals(s).Where(d => d.Time <= until).ToList();
        }
    }
}

namespace QuoteServer
{
    public partial class Service
    {
        /// <summary>How many securities each rank list holds.</summary>
        private const int RankSize = 10;

        private static readonly RankType[] RankLists =
        {
            RankType.DiffRangeTop, RankType.DiffRangeBottom, RankType.DiffRangeTop5Mint, RankType.DiffRangeBottom5Mint,
            RankType.Delta, RankType.VolumeRatio, RankType.Amount, RankType.WeiBiTop, RankType.WeiBiBottom,
        };

        /// <summary>A pushed rank request: the whole answer again on each clock step that changes it.</summary>
        private class RankSubscription : Subscription
        {
            public FuncTypeOrg Func;
            public Func<byte[]> Answer;
            public byte[] Last;

            public override void Push(Service service, Session session)
            {
                byte[] now = Answer();
                if (now.SequenceEqual(Last))
                    return;
                Last = now;
                service.Send(session, MsgId, Func, true, now);
            }
        }

        /// <summary>Answers a rank request and, while pushed, keeps it subscribed.</summary>
        private void SendRank(Session session, Frame request, FuncTypeOrg func, Func<byte[]> answer)
        {
            byte[] body = answer();
            Send(session, request, func, body);
            if (request.IsPush && !market.Closed)
                session.Subscriptions.Add(new RankSubscription { MsgId = request.MsgId, Func = func, Answer = answer, Last = body });
        }

        /// <summary>
        /// ReqRankOrgDataPacket: Int64 block id ("91" + id), Int32 rank type (SH_SZFocus or an unknown type: every list).
        /// ResRankOrgDataPacket: byte error, Int32 total, byte status, Int64 block id, Int32 record count, then per record
        /// Int32 rank type, Int64 org code, float price, double value; each list is the block's members ordered by the
        /// list's field (the top lists descending, the bottom lists ascending), at most RankSize of them. Pushed again
        /// on every clock step that changes it.
        /// </summary>
        private void RankOrg(Session session, Frame request, BinaryReader br)
        {
            long id = br.ReadInt64();
            RankType wanted = (RankType)br.ReadInt32();
            SendRank(session, request, FuncTypeOrg.RankOrg, () => RankBody(id, wanted));
        }

        private byte[] RankBody(long id, RankType wanted)
        {
            string text = id.ToString();
            Block block = text.StartsWith("91") ? market.Data.FindBlock(text.Substring(2)) : null;
            List<Security> members = block == null ? new List<Security>() : block.EmCodes.Select(market.Data.Find).Where(m => m != null).ToList();
            RankType[] lists = Array.IndexOf(RankLists, wanted) >= 0 ? new[] { wanted } : RankLists;
            BodyWriter records = new BodyWriter();
            int count = 0;
            foreach (RankType list in lists)
            {
                bool bottom = list == RankType.DiffRangeBottom || list == RankType.DiffRangeBottom5Mint || list == RankType.WeiBiBottom;
                IEnumerable<Security> ordered = bottom ? members.OrderBy(m => RankValue(m, list)) : members.OrderByDescending(m => RankValue(m, list));
                foreach (Security m in ordered.Take(RankSize))
                {
                    records.Write((int)list);
                    records.Write(ConvertCodeOrg.ConvertCodeToLong(m.EmCode));
                    records.Write((float)market.Quote(m).Now);
                    records.Write(RankValue(m, list));
                    count++;
                }
            }
            BodyWriter bw = new BodyWriter();
            bw.Write((byte)0);
            bw.Write(count);
            bw.Write(FullAnswer);
            bw.Write(id);
            bw.Write(count);
            bw.Write(records.ToArray());
            return bw.ToArray();
        }

        /// <summary>
        /// ReqNetInflowRankDataPacket: Int64 block id ("91" + id). ResNetInflowRankDataPacket: byte error, Int32 total, byte
        /// status, Int64 block id, Int32 record count, byte n + n Int16 (none), then per record Int64 (0), Int64 org code,
        /// Int64 big buy, big sell, super buy, super sell (yuan), float ZengCangRange, 3-day and 5-day (0: no history);
        /// the first half are the block's members with the largest main net inflow, the second half those with the smallest.
        /// Pushed again on every clock step that changes it.
        /// </summary>
        private void NetInflowRank(Session session, Frame request, BinaryReader br)
        {
            long id = br.ReadInt64();
            SendRank(session, request, FuncTypeOrg.NetInflowRank, () => NetInflowBody(id));
        }

        private byte[] NetInflowBody(long id)
        {
            string text = id.ToString();
            Block block = text.StartsWith("91") ? market.Data.FindBlock(text.Substring(2)) : null;
            List<Security> members = block == null ? new List<Security>() : block.EmCodes.Select(market.Data.Find).Where(m => m != null && !m.IsIndex).ToList();
            int half = Math.Min(RankSize / 2, members.Count / 2);
            List<Security> ordered = members.OrderByDescending(m => NetInflow(m, a => a >= BigAmount)).ToList();
            List<Security> listed = ordered.Take(half).Concat(ordered.Skip(ordered.Count - half).Reverse()).ToList();
            BodyWriter bw = new BodyWriter();
            bw.Write((byte)0);
            bw.Write(listed.Count);
            bw.Write(FullAnswer);
            bw.Write(id);
            bw.Write(listed.Count);
            bw.Write((byte)0);
            foreach (Security m in listed)
            {
                bw.Write(0L);
                bw.Write(ConvertCodeOrg.ConvertCodeToLong(m.EmCode));
                bw.Write(SideAmount(m, 0, a => a >= BigAmount && a < SuperAmount));
                bw.Write(SideAmount(m, 1, a => a >= BigAmount && a < SuperAmount));
                bw.Write(SideAmount(m, 0, a => a >= SuperAmount));
                bw.Write(SideAmount(m, 1, a => a >= SuperAmount));
                bw.Write(Convert.ToSingle(MoneyFlowValue(m, "ZengCangRange")));
                bw.Write(0f);
                bw.Write(0f);
            }
            return bw.ToArray();
        }

        /// <summary>Today's amount (yuan) of the active buys (flag 0) or sells (flag 1) of a deal size.</summary>
        private long SideAmount(Security s, byte flag, Func<double, bool> size)
        {
            return (long)Deals(s).Where(d => (d.Flag == 0) == (flag == 0) && size(d.Price * d.Volume)).Sum(d => d.Price * d.Volume);
        }

        private double RankValue(Security s, RankType list)
        {
            Quote q = market.Quote(s);
            switch (list)
            {
                case RankType.DiffRangeTop:
                case RankType.DiffRangeBottom:
                    return q.ChangeRatio;
                case RankType.DiffRangeTop5Mint:
                case RankType.DiffRangeBottom5Mint:
                    return FiveMinuteChange(s, q);
                case RankType.Delta:
                    return q.Amplitude;
                case RankType.VolumeRatio:
                    return q.VolumeRatio;
                case RankType.Amount:
                    return q.Amount;
                default:
                    return Convert.ToDouble(FieldValue(s, q, FieldIndex.Weibi));
            }
        }
    }
}

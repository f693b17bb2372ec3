// Stand-in for the product's quote server (see Service.cs): the money-flow fields of the report grids
// (DDE, money flow, position change), computed from today's deals of the security up to the clock.
using System;
using System.Collections.Generic;
using System.Linq;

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

/*
 * Builds the data requests for a fund information panel, choosing the request packet type from the
 * current Market. Each fund market listed in the switch gets a one-item list holding a detail
 * request for the current Code, while any other market falls back to the base class's requests.
 * The constructor passes false to the base class and switches off fixed row height.
 */
using LorreNor;
using System.Collections.Generic;

namespace SolveZa.InfoPanel
{
    // 基金(货币，ETF，分级，封闭ETF)
    internal class FundInfo : InfoPanelChartBase
    {
        public FundInfo()
            : base(false)
        {
            IsFixedRowHeight = false;
        }

        public override string ChartName
        {
            get
            {
                return "fundinfo";
            }
        }

        public override List<DataPacket> AddRequestPacket()
        {
            // The capacity is 1 because each fund case adds exactly one packet before returning.
            List<DataPacket> reqDataPakcetList = new List<DataPacket>(1);
            //货币基金
            switch (Market)
            {
                case MarketType.MARKET_MONEY_FUND: // 货币基金
                    ReqMonetaryFundDetailDataPacket reqMonetaryPacket = new ReqMonetaryFundDetailDataPacket();
                    reqMonetaryPacket.Code = Code;
                    reqDataPakcetList.Add(reqMonetaryPacket);
                    return reqDataPakcetList;
                case MarketType.MARKET_NON_MONEY_FUND: //非货币市场基金
                    ReqNonMonetaryFundDetailDataPacket reqNonMonetaryPacket = new ReqNonMonetaryFundDetailDataPacket();
                    reqNonMonetaryPacket.Code = Code;
                    reqDataPakcetList.Add(reqNonMonetaryPacket);
                    return reqDataPakcetList;
                case MarketType.MARKET_CIP_NONMONETARY: //上海货币ETF基金
                    ReqCIPNonMonetaryDetailDataPacket reqCIPNonMonetaryPacket = new ReqCIPNonMonetaryDetailDataPacket();
                    reqCIPNonMonetaryPacket.Code = Code;
                    reqDataPakcetList.Add(reqCIPNonMonetaryPacket);
                    return reqDataPakcetList;
                case MarketType.MARKET_CIP_MONETARY: //上海货币基金
                    ReqCIPMonetaryDetailDataPacket reqCIPMonetaryPacket = new ReqCIPMonetaryDetailDataPacket();
                    reqCIPMonetaryPacket.Code = Code;
                    reqDataPakcetList.Add(reqCIPMonetaryPacket);
                    return reqDataPakcetList;
                case MarketType.MARKET_BFP: //和合分级基金
                    ReqBFPDetailDataPacket reqBFPPacket = new ReqBFPDetailDataPacket();
                    reqBFPPacket.Code = Code;
                    reqDataPakcetList.Add(reqBFPPacket);
                    return reqDataPakcetList;
                // Both of these markets share one request type, so they fall through to the same
                // packet.
                case MarketType.MARKET_TRP: //和合ETF联接A 和合ETF联接B
                case MarketType.MARKET_SUN: //和合封闭ETF
                    ReqTrpAndSunDetailDataPacket reqTrpAndSunPacket = new ReqTrpAndSunDetailDataPacket();
                    reqTrpAndSunPacket.Code = Code;
                    reqDataPakcetList.Add(reqTrpAndSunPacket);
                    return reqDataPakcetList;
                // The base result is returned as is, and the list built above is dropped unused.
                default:
                    return base.AddRequestPacket();
            }
        }
    }
}

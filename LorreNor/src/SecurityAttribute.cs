using System;
using System.Collections.Generic;
using System.Linq;

namespace LorreNor
{
    /// <summary>
    /// 夏令时状态（与 TimeUtilities.SetSummerFlag 的 dstStatus 同值）
    /// </summary>
    public enum DaylightSaveTime : byte
    {
        Summer = 1,
        Winter = 2,
    }

    /// <summary>
    /// 证券类型的属性表：各类行情的请求包、显示方式和所属分类
    /// </summary>
    public static class SecurityAttribute
    {
        /// <summary>上海 Level-1 的证券类型</summary>
        public static readonly Dictionary<MarketType, string> SHL1MarketType = new Dictionary<MarketType, string>
        {
            { MarketType.SHALev1, "沪A" }, { MarketType.SHBLev1, "沪B" }, { MarketType.SHINDEX, "沪指数" },
            { MarketType.SHFundLev1, "沪基金" }, { MarketType.SHConvertBondLev1, "沪可转债" }, { MarketType.SHNonConvertBondLev1, "沪债券" },
        };

        /// <summary>上海 Level-2 的证券类型</summary>
        public static readonly Dictionary<MarketType, string> SHL2MarketType = new Dictionary<MarketType, string>
        {
            { MarketType.SHALev2, "沪A" }, { MarketType.SHBLev2, "沪B" }, { MarketType.SHFundLev2, "沪基金" },
            { MarketType.SHConvertBondLev2, "沪可转债" }, { MarketType.SHNonConvertBondLev2, "沪债券" },
        };

        /// <summary>深圳 Level-1 的证券类型</summary>
        public static readonly Dictionary<MarketType, string> SZL1MarketType = new Dictionary<MarketType, string>
        {
            { MarketType.SZALev1, "深A" }, { MarketType.SZBLev1, "深B" }, { MarketType.SZINDEX, "深指数" },
            { MarketType.SZFundLev1, "深基金" }, { MarketType.SZConvertBondLev1, "深可转债" }, { MarketType.SZNonConvertBondLev1, "深债券" },
        };

        /// <summary>深圳 Level-2 的证券类型</summary>
        public static readonly Dictionary<MarketType, string> SZL2MarketType = new Dictionary<MarketType, string>
        {
            { MarketType.SZALev2, "深A" }, { MarketType.SZBLev2, "深B" }, { MarketType.SZFundLev2, "深基金" },
            { MarketType.SZConvertBondLev2, "深可转债" }, { MarketType.SZNonConvertBondLev2, "深债券" },
        };

        /// <summary>上海 Level-2 股票（有逐笔、委托队列）</summary>
        public static readonly List<MarketType> SHLevel2Stock = new List<MarketType> { MarketType.SHALev2, MarketType.SHBLev2 };

        /// <summary>深圳 Level-2 股票</summary>
        public static readonly List<MarketType> SZLevel2Stock = new List<MarketType> { MarketType.SZALev2, MarketType.SZBLev2 };

        /// <summary>全部 Level-2 证券类型</summary>
        public static readonly List<MarketType> Level2MarketType = new List<MarketType>(new List<MarketType>(SHL2MarketType.Keys).Concat(SZL2MarketType.Keys));

        /// <summary>资金类品种（K线年线按日线请求）；行情类型表中暂无此类</summary>
        public static readonly List<MarketType> FundFinancingTypeList = new List<MarketType>();

        /// <summary>可看多日分时的证券类型</summary>
        public static readonly List<MarketType> HistoryTrendMarket = new List<MarketType>
        {
            MarketType.SHALev1, MarketType.SHALev2, MarketType.SZALev1, MarketType.SZALev2, MarketType.SHBLev1, MarketType.SHBLev2,
            MarketType.SZBLev1, MarketType.SZBLev2, MarketType.SHINDEX, MarketType.SZINDEX, MarketType.SHFundLev1, MarketType.SHFundLev2,
            MarketType.SZFundLev1, MarketType.SZFundLev2, MarketType.HK, MarketType.HSINDEX, MarketType.IF,
        };

        /// <summary>有除权的证券类型</summary>
        public static readonly List<MarketType> HasDivideRightTypeList = new List<MarketType>
        {
            MarketType.SHALev1, MarketType.SHALev2, MarketType.SZALev1, MarketType.SZALev2, MarketType.SHBLev1, MarketType.SHBLev2,
            MarketType.SZBLev1, MarketType.SZBLev2, MarketType.SHFundLev1, MarketType.SHFundLev2, MarketType.SZFundLev1, MarketType.SZFundLev2,
            MarketType.HK, MarketType.US,
        };

        /// <summary>有集合竞价的证券类型</summary>
        public static readonly List<MarketType> HasCallAuctionTypeList = new List<MarketType>
        {
            MarketType.SHALev1, MarketType.SHALev2, MarketType.SZALev1, MarketType.SZALev2, MarketType.SHBLev1, MarketType.SHBLev2,
            MarketType.SZBLev1, MarketType.SZBLev2, MarketType.SHINDEX, MarketType.SZINDEX, MarketType.SHFundLev1, MarketType.SHFundLev2,
            MarketType.SZFundLev1, MarketType.SZFundLev2, MarketType.IF, MarketType.HK,
        };

        /// <summary>债券类证券类型</summary>
        public static readonly List<MarketType> BMarketType = new List<MarketType>
        {
            MarketType.SHConvertBondLev1, MarketType.SHConvertBondLev2, MarketType.SZConvertBondLev1, MarketType.SZConvertBondLev2,
            MarketType.SHNonConvertBondLev1, MarketType.SHNonConvertBondLev2, MarketType.SZNonConvertBondLev1, MarketType.SZNonConvertBondLev2,
            MarketType.IB, MarketType.TB_NEW, MarketType.TB_OLD,
        };

        /// <summary>
        /// 分时图画法：1 画均价线，2 只有沪深两个主指数当天画均价线（未列出的按 2）
        /// </summary>
        public static readonly Dictionary<MarketType, byte> TrendStyleByMarket = BuildTrendStyle();

        /// <summary>
        /// 资讯分类：1 股票，2 指数，3 基金，4 债券（只有公告）
        /// </summary>
        public static readonly Dictionary<MarketType, byte> SameMarketValue = BuildSameMarketValue();

        private static Dictionary<MarketType, byte> BuildTrendStyle()
        {
            Dictionary<MarketType, byte> dic = new Dictionary<MarketType, byte>();
            foreach (MarketType t in HasDivideRightTypeList)
            {
                dic[t] = 1;
            }
            foreach (MarketType t in BMarketType)
            {
                dic[t] = 1;
            }
            dic[MarketType.SHINDEX] = 2;
            dic[MarketType.SZINDEX] = 2;
            return dic;
        }

        private static Dictionary<MarketType, byte> BuildSameMarketValue()
        {
            Dictionary<MarketType, byte> dic = new Dictionary<MarketType, byte>();
            foreach (MarketType t in new[] { MarketType.SHALev1, MarketType.SHALev2, MarketType.SZALev1, MarketType.SZALev2, MarketType.SHBLev1, MarketType.SHBLev2, MarketType.SZBLev1, MarketType.SZBLev2 })
            {
                dic[t] = 1;
            }
            dic[MarketType.SHINDEX] = 2;
            dic[MarketType.SZINDEX] = 2;
            foreach (MarketType t in new[] { MarketType.SHFundLev1, MarketType.SHFundLev2, MarketType.SZFundLev1, MarketType.SZFundLev2, MarketType.MonetaryFund, MarketType.NonMonetaryFund })
            {
                dic[t] = 3;
            }
            foreach (MarketType t in BMarketType)
            {
                dic[t] = 4;
            }
            return dic;
        }

        /// <summary>
        /// 价格的显示格式：基金、债券三位小数，其他两位
        /// </summary>
        public static string GetPriceAccuracy(int code)
        {
            MarketType type = DllImportHelper.GetMarketType(code);
            switch (type)
            {
                case MarketType.SHFundLev1:
                case MarketType.SHFundLev2:
                case MarketType.SZFundLev1:
                case MarketType.SZFundLev2:
                case MarketType.SHBLev1:
                case MarketType.SHBLev2:
                case MarketType.MonetaryFund:
                case MarketType.NonMonetaryFund:
                    return "0.000";
                default:
                    return BMarketType.Contains(type) ? "0.000" : "0.00";
            }
        }

        /// <summary>
        /// 报告期(yyyyMMdd)所在的季度，1-4；无效日期返回 0
        /// </summary>
        public static int GetQuarterBGRQ(int date)
        {
            int month = date / 100 % 100;
            if (month < 1 || month > 12)
            {
                return 0;
            }
            return (month - 1) / 3 + 1;
        }

        /// <summary>
        /// 右侧买卖盘面板的宽度类型
        /// </summary>
        public static InfoPanelWidthType GetInfoPanelWidthType(MarketType type)
        {
            switch (type)
            {
                case MarketType.IF:
                case MarketType.GoverFutures:
                case MarketType.SHF:
                case MarketType.DCE:
                case MarketType.CZC:
                    return InfoPanelWidthType.IFSingle;
                case MarketType.MonetaryFund:
                case MarketType.NonMonetaryFund:
                    return InfoPanelWidthType.OpenFund;
                case MarketType.IB:
                    return InfoPanelWidthType.IB;
                case MarketType.HSINDEX:
                case MarketType.NasdaqIndex:
                case MarketType.US:
                    return InfoPanelWidthType.CommonSingle;
                default:
                    return InfoPanelWidthType.Double;
            }
        }

        /// <summary>
        /// 各证券类型的请求/应答包类型，依次为：分时、详细行情、历史K线、当天分钟K线、历史分时（请求在偶数位，应答在其后）
        /// </summary>
        public static Type[] GetResAndReqDataPacketByMarket(MarketType type)
        {
            Type trend = typeof(ReqTrendOrgDataPacket);
            Type detail = typeof(ReqStockDetailLev2DataPacket);
            Type hisKLine = typeof(ReqHisKLineOrgDataPacket);
            Type minKLine = typeof(ReqMintKLineOrgDataPacket);
            Type hisTrend = typeof(ReqTrendOrgDataPacket);
            switch (type)
            {
                case MarketType.HK:
                case MarketType.HSINDEX:
                    detail = typeof(ReqHKDetail);
                    break;
                case MarketType.US:
                case MarketType.NasdaqIndex:
                    detail = typeof(ReqUSStockNewDetailDataPacket);
                    break;
                case MarketType.IF:
                case MarketType.GoverFutures:
                    trend = typeof(ReqIndexFuturesTrendDataPacket);
                    detail = typeof(ReqIndexFuturesDetailDataPacket);
                    break;
                case MarketType.SHF:
                case MarketType.DCE:
                case MarketType.CZC:
                    detail = typeof(ReqDomesticFuturesDataPacket);
                    break;
                case MarketType.OSFutures:
                case MarketType.OSFuturesCBOT:
                case MarketType.OSFuturesSGX:
                    detail = typeof(ReqOSFuturesDetailDataPacket);
                    break;
                case MarketType.OSFuturesLMEElec:
                case MarketType.OSFuturesLMEVenue:
                    detail = typeof(ReqOSFuturesLMEDetailDataPacket);
                    break;
                case MarketType.IB:
                    detail = typeof(ReqInterBankDetailDataPacket);
                    break;
                case MarketType.FME:
                    detail = typeof(ReqForexDetailDataPacket);
                    break;
                case MarketType.BRIMEVIK:
                    detail = typeof(ReqEmIndexDetailDataPacket);
                    break;
                case MarketType.CSIINDEX:
                    detail = typeof(ReqCSIIndexDetailDataPacket);
                    break;
                case MarketType.CSINDEX:
                    detail = typeof(ReqCSIndexDetailDataPacket);
                    break;
                case MarketType.CNINDEX:
                    detail = typeof(ReqCNIndexDetailDataPacket);
                    break;
                case MarketType.GLOBAL:
                    detail = typeof(ReqGlobalIndexNewDetailDataPacket);
                    break;
                case MarketType.NonMonetaryFund:
                    detail = typeof(ReqNonMonetaryFundDetailDataPacket);
                    break;
            }
            Type[] types = { trend, null, detail, null, hisKLine, null, minKLine, null, hisTrend, null };
            for (int i = 0; i < types.Length; i += 2)
            {
                types[i + 1] = ResponseOf(types[i]);
            }
            return types;
        }

        private static Type ResponseOf(Type request)
        {
            if (request == typeof(ReqMintKLineOrgDataPacket))
            {
                return typeof(ResMintKLineOrgDataPacket);
            }
            return typeof(SecurityAttribute).Assembly.GetType(request.Namespace + ".Res" + request.Name.Substring(3), false);
        }

        /// <summary>是否系统市场或板块（非空、不是自选股 ".U" 板块）</summary>
        public static bool CheckMarketOrSector(string sectorId)
        {
            return !string.IsNullOrEmpty(sectorId) && !sectorId.EndsWith(".U", StringComparison.OrdinalIgnoreCase);
        }
    }
}

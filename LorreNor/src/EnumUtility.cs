using System.Collections.Generic;

namespace LorreNor
{
    /// <summary>
    /// 枚举值的界面显示文字
    /// </summary>
    public static class EnumUtility
    {
        private static readonly Dictionary<ShortLineType, string> ShortLineNames = new Dictionary<ShortLineType, string>
        {
            { ShortLineType.SurgedLimit, "封涨停板" },
            { ShortLineType.DeclineLimit, "封跌停板" },
            { ShortLineType.OpenSurgedLimit, "打开涨停" },
            { ShortLineType.OpenDeclineLimit, "打开跌停" },
            { ShortLineType.BiggerAskOrder, "有大卖盘" },
            { ShortLineType.BiggerBidOrder, "有大买盘" },
            { ShortLineType.InstitutionAskOrder, "机构卖单" },
            { ShortLineType.InstitutionBidOrder, "机构买单" },
            { ShortLineType.RocketLaunch, "火箭发射" },
            { ShortLineType.StrongRebound, "快速反弹" },
            { ShortLineType.HighDiving, "高台跳水" },
            { ShortLineType.SpeedupDown, "加速下跌" },
            { ShortLineType.CancelBigAskOrder, "大卖撤单" },
            { ShortLineType.CancelBigBidOrder, "大买撤单" },
            { ShortLineType.InstitutionBidTrans, "机构吃货" },
            { ShortLineType.InstitutionAskTrans, "机构吐货" },
            { ShortLineType.MultiSameAskOrders, "多笔相同卖单" },
            { ShortLineType.MultiSameBidOrders, "多笔相同买单" },
        };

        /// <summary>短线精灵类型的名称；未知类型为空串</summary>
        public static string GetShortLineTypeString(ShortLineType type)
        {
            string name;
            return ShortLineNames.TryGetValue(type, out name) ? name : string.Empty;
        }

        /// <summary>信息地雷类型的名称（新闻、公告、研报……）</summary>
        public static string GetInfoMineString(InfoMineOrg type)
        {
            switch (type)
            {
                case InfoMineOrg.CompanyNews: return "新闻";
                case InfoMineOrg.IndustryNews: return "行业新闻";
                case InfoMineOrg.LatestNotice: return "公告";
                case InfoMineOrg.RegularNotice: return "定期报告";
                case InfoMineOrg.CompanyReport: return "研报";
                case InfoMineOrg.IndustryReport: return "行业研报";
                case InfoMineOrg.ImportantEvent: return "大事提醒";
                case InfoMineOrg.ImportantTrade: return "重要交易";
                case InfoMineOrg.ProfitForcast: return "盈利预测";
                default: return string.Empty;
            }
        }

        /// <summary>机构评级的名称</summary>
        public static string GetEmRatingValueString(EmratingValue value)
        {
            switch (value)
            {
                case EmratingValue.MRatingStrongBuy: return "买入";
                case EmratingValue.MRatingBuy: return "增持";
                case EmratingValue.MRatingHolding: return "持有";
                case EmratingValue.MRatingReduce: return "减持";
                case EmratingValue.MRatingSell: return "卖出";
                case EmratingValue.MRatingAvoid: return "回避";
                default: return "中性";
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using ZenraBex;

namespace RenmeDor
{
    /// <summary>
    /// 债券基本信息缓存（代码、息票类别、交易市场、税收类型），由 Cacher 每小时刷新。
    /// </summary>
    public static class CacheBondInfo
    {
        public static Dictionary<string, BondPrimaryInfo> CacheBondPrimaryList;

        /// <summary>
        /// 首个用到债券列表的界面读取时加载一次，再启动 Cacher 每小时刷新。
        /// </summary>
        static CacheBondInfo()
        {
            CacheBondPrimaryList = GetBondPrimayInfo() as Dictionary<string, BondPrimaryInfo>;
            Cacher.Current.Start();
        }

        /// <summary>
        /// 查询全部债券的基本信息，按代码（不区分大小写）建立字典；查询失败返回 null。
        /// </summary>
        public static object GetBondPrimayInfo()
        {
            DataTable dt = Requestor.GetDataTable("rpt name=BondPrimaryInfo columns=emCode,couponKind,tradeMarket,taxBondType");
            if (dt == null)
            {
                return null;
            }
            Dictionary<string, BondPrimaryInfo> dict = new Dictionary<string, BondPrimaryInfo>(StringComparer.CurrentCultureIgnoreCase);
            foreach (DataRow row in dt.Rows)
            {
                BondPrimaryInfo info = new BondPrimaryInfo();
                info.BondCode = row[0].ToString();
                int kind;
                info.BondType = int.TryParse(row[1].ToString(), out kind) ? (CouponKind)kind : CouponKind.Fixed;
                int market;
                info.TradeMarket = int.TryParse(row[2].ToString(), out market) ? (TradeMarketType)market : TradeMarketType.BankMarket;
                info.TaxBondType = row[3].ToString();
                dict[info.BondCode] = info;
            }
            return dict;
        }
    }
}

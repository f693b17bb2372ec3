using System;
using System.Collections.Generic;
using System.Linq;
using LorreNor;

namespace DalsaVexDataCore
{
    /// <summary>
    /// 行情主页各页用到的部分：指数贡献度、重要指数、个股盈利预测、期权板块、债券看板资讯、股指期货关联。
    /// </summary>
    public partial class DataCenterCore
    {
        /// <summary>重要指数（按此顺序，只列行情里有的）</summary>
        private static readonly string[] MainIndexEmCodes = { "000001.SH", "399001.SZ", "000300.SH", "399006.SZ", "000016.SH", "399005.SZ", "000905.SH", "000688.SH" };

        private readonly Dictionary<string, List<ContributionDataRec>> _contributions = new Dictionary<string, List<ContributionDataRec>>();
        private readonly Dictionary<OptionBlockType, Dictionary<StockInfoBase, StockOptionRec>> _optionBlocks = new Dictionary<OptionBlockType, Dictionary<StockInfoBase, StockOptionRec>>();
        private readonly Dictionary<string, List<OneInfoMineOrgDataRec>> _bondNews = new Dictionary<string, List<OneInfoMineOrgDataRec>>();
        private readonly Dictionary<string, List<OneInfoMineOrgDataRec>> _bondNewsReport = new Dictionary<string, List<OneInfoMineOrgDataRec>>();

        /// <summary>StoreOther 没有认领的包（在 _sync 锁内调用）</summary>
        private void StoreMainPages(DataPacket packet)
        {
            if (packet is ResContributionStockDataPacket)
            {
                ResContributionStockDataPacket p = (ResContributionStockDataPacket)packet;
                _contributions[ContributionKey(p.Mt, true)] = p.ContributionData;
            }
            else if (packet is ResContributionBlockDataPacket)
            {
                ResContributionBlockDataPacket p = (ResContributionBlockDataPacket)packet;
                _contributions[ContributionKey(p.Mt, false)] = p.ContributionData;
            }
            else if (packet is ResNewProfitForecastDataPacket)
            {
                OneProfitForecastOrgDataRec rec = ((ResNewProfitForecastDataPacket)packet).ProfitForecastDataByOneCode;
                Keep("ProfitForecast", rec.Code, rec);
            }
            else if (packet is ResOptionBlockDataPacket && ((ResOptionBlockDataPacket)packet).DictStocksOfOptionBlcok != null)
            {
                foreach (KeyValuePair<OptionBlockType, Dictionary<StockInfoBase, StockOptionRec>> kv in ((ResOptionBlockDataPacket)packet).DictStocksOfOptionBlcok)
                {
                    _optionBlocks[kv.Key] = kv.Value;
                }
            }
            else if (packet is ResInfoOrgByIdsDataPacket)
            {
                ResInfoOrgByIdsDataPacket p = (ResInfoOrgByIdsDataPacket)packet;
                foreach (KeyValuePair<string, List<OneInfoMineOrgDataRec>> kv in p.DicNewsInfoByBlock)
                {
                    _bondNews[kv.Key] = kv.Value;
                }
                foreach (KeyValuePair<string, List<OneInfoMineOrgDataRec>> kv in p.DicNewsReportInfoByBlock)
                {
                    _bondNewsReport[kv.Key] = kv.Value;
                }
            }
        }

        /// <summary>
        /// 应答的市场字节 0（请求的期货标志）解成 MT_SZ、1（股票）解成 MT_SH：期货的按 MT_FUTURES 存，股票的按 MT_SH 存。
        /// </summary>
        private static string ContributionKey(ReqMarketType mt, bool stock)
        {
            return (mt == ReqMarketType.MT_SZ ? ReqMarketType.MT_FUTURES : mt) + "|" + stock;
        }

        /// <summary>贡献度排名（stock=true 个股，false 板块）；MT_FUTURES 为期指，MT_SH 为沪深</summary>
        public List<ContributionDataRec> GetContributionData(ReqMarketType market, bool stock)
        {
            lock (_sync)
            {
                List<ContributionDataRec> list;
                return _contributions.TryGetValue(ContributionKey(market, stock), out list) ? list : null;
            }
        }

        /// <summary>重要指数的代码（行情里有的）</summary>
        public List<int> GetMainIndexCodes()
        {
            List<int> codes = new List<int>();
            foreach (string emCode in MainIndexEmCodes)
            {
                int code;
                if (DetailData.EmCodeToUnicode.TryGetValue(emCode, out code))
                {
                    codes.Add(code);
                }
            }
            return codes.Count == 0 ? null : codes;
        }

        /// <summary>个股盈利预测；预测市盈率按现价（没有时昨收）除以预测每股收益算，收益不为正时为 0</summary>
        public OneProfitForecastOrgDataRec GetProfitForecastOrg(int code)
        {
            OneProfitForecastOrgDataRec rec = Kept<OneProfitForecastOrgDataRec>("ProfitForecast", code);
            if (rec == null)
            {
                return null;
            }
            float price = GetFieldDataSingle(code, FieldIndex.Now);
            if (price <= 0)
            {
                price = GetFieldDataSingle(code, FieldIndex.PreClose);
            }
            for (int i = 0; i < rec.ProfitForecastData.Count; i++)
            {
                ProfitForecast item = rec.ProfitForecastData[i];
                item.PredictPe = item.BasicEPS > 0 ? price / item.BasicEPS : 0f;
                rec.ProfitForecastData[i] = item;
            }
            return rec;
        }

        /// <summary>某类期权板块的标的证券</summary>
        public bool TryGetOptionStocks(OptionBlockType type, ref StockInfoBase[] stocks)
        {
            lock (_sync)
            {
                Dictionary<StockInfoBase, StockOptionRec> dic;
                if (!_optionBlocks.TryGetValue(type, out dic))
                {
                    return false;
                }
                stocks = dic.Keys.ToArray();
                return true;
            }
        }

        /// <summary>某标的证券在某类期权板块中的到期月份与板块号</summary>
        public bool TryGetOptionStockDetailRecs(OptionBlockType type, int code, out StockOptionRec rec)
        {
            rec = null;
            lock (_sync)
            {
                Dictionary<StockInfoBase, StockOptionRec> dic;
                return _optionBlocks.TryGetValue(type, out dic) && dic.TryGetValue(new StockInfoBase(code, null, null), out rec);
            }
        }

        /// <summary>债券看板资讯（按资讯子类型）</summary>
        public List<OneInfoMineOrgDataRec> GetBondDashboardNews(string key)
        {
            lock (_sync)
            {
                List<OneInfoMineOrgDataRec> list;
                return key != null && _bondNews.TryGetValue(key, out list) ? list : null;
            }
        }

        /// <summary>债券看板研报（按资讯子类型）</summary>
        public List<OneInfoMineOrgDataRec> GetBondDashboardNewsReport(string key)
        {
            lock (_sync)
            {
                List<OneInfoMineOrgDataRec> list;
                return key != null && _bondNewsReport.TryGetValue(key, out list) ? list : null;
            }
        }

        /// <summary>有中金所关联的指数（指数代码 -> 关联的期货、股票板块）</summary>
        public bool TryGetIndexStaticInfo(out Dictionary<int, CFERelation> relations)
        {
            relations = new Dictionary<int, CFERelation>();
            lock (_sync)
            {
                foreach (KeyValuePair<string, object> kv in _perCode)
                {
                    if (kv.Key.StartsWith("CFE|", StringComparison.Ordinal))
                    {
                        relations[int.Parse(kv.Key.Substring(4))] = (CFERelation)kv.Value;
                    }
                }
            }
            return relations.Count > 0;
        }
    }
}

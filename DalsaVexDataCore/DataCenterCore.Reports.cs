using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DalsaVexDataIO;
using LorreNor;

namespace DalsaVexDataCore
{
    /// <summary>
    /// 报表网格与行情主页用到的部分：板块类型（决定网格列配置）、页签配置（QuoteReportTab.xml）、自选股代码、
    /// 板块指数列表与图标。
    /// </summary>
    public partial class DataCenterCore
    {
        private Dictionary<string, List<TabData>> _quoteReportTabData;

        #region 图标
        public Image Arrow_SetUserStock_Image { get { return Placeholder("Arrow_SetUserStock_Image"); } }
        public Image FullViewUserStockArrow { get { return Placeholder("FullViewUserStockArrow"); } }
        public Image HelpBtn_01_Image { get { return Placeholder("HelpBtn_01_Image"); } }
        public Image ImgAdd { get { return Placeholder("ImgAdd"); } }
        public Image ImgAdd_On { get { return Placeholder("ImgAdd_On"); } }
        public Image InitCustBlockOrderImg { get { return Placeholder("InitCustBlockOrderImg"); } }
        public Image InitCustBlockOrder_MouseOnImg { get { return Placeholder("InitCustBlockOrder_MouseOnImg"); } }
        public Image StockItemDot { get { return Placeholder("StockItemDot"); } }
        public Image StockTagTitleImage { get { return Placeholder("StockTagTitleImage"); } }
        public Image StockTag_1_Image { get { return Placeholder("StockTag_1_Image"); } }
        #endregion

        #region 板块
        /// <summary>自选股板块（行情模块内的 .U 板块）</summary>
        public static bool IsQuoteModuleCustomerBlock(string blockId)
        {
            return IsCustomerBlock(blockId);
        }

        /// <summary>持仓股板块：默认自选股 "0.U"</summary>
        public static bool IsCustomerHoldStockBlock(string blockId)
        {
            return string.Equals(blockId, DefaultUserBlock, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 板块的网格配置类型（ReportConfigDefines.ST_）：已知成分全是指数的板块为 ST_Index，其余（含自选股）为 ST_AStock。
        /// </summary>
        public static string SectorType(string sectorId)
        {
            if (!IsCustomerBlock(sectorId))
            {
                DataCenterCore dc = CreateInstance();
                List<int> members;
                lock (dc._sync)
                {
                    dc._blockStocks.TryGetValue(sectorId ?? string.Empty, out members);
                    members = members == null ? null : new List<int>(members);
                }
                if (members != null && members.Count > 0 && members.All(c => IsIndexMarket(dc.GetMarketType(c))))
                {
                    return ReportConfigDefines.ST_Index;
                }
            }
            return ReportConfigDefines.ST_AStock;
        }

        private static bool IsIndexMarket(MarketType type)
        {
            return type == MarketType.SHINDEX || type == MarketType.SZINDEX || type == MarketType.HSINDEX || type == MarketType.CSIINDEX
                || type == MarketType.CSINDEX || type == MarketType.CNINDEX;
        }

        /// <summary>板块报价页的页签组名（QuoteReportTab.xml 的 Group Id）：自选股 CustHoldStock，其余 SHSZ</summary>
        public static string GetQuoteReqortsHTableConfig(string blockId)
        {
            return IsCustomerBlock(blockId) ? "CustHoldStock" : "SHSZ";
        }

        /// <summary>默认自选股的代码</summary>
        public List<int> CustomCodesList
        {
            get
            {
                lock (_sync)
                {
                    LoadUserBlocks();
                    List<int> codes;
                    return _userBlockCodes.TryGetValue(DefaultUserBlock, out codes) ? new List<int>(codes) : new List<int>();
                }
            }
        }

        /// <summary>一组代码中最早的当前交易日（信息地雷从这天起取）；没有代码或都不知道时为 0</summary>
        public int GetTradeDate(List<int> codes)
        {
            List<int> dates = (codes ?? new List<int>()).Select(c => GetTradeDate(c)).Where(d => d > 0).ToList();
            return dates.Count == 0 ? 0 : dates.Min();
        }

        /// <summary>把自选股板块中的一只证券（EmCode）移到 index 处并存盘；不在其中返回 false</summary>
        public bool MoveUserSecurity(string blockId, string emCode, int index)
        {
            int code;
            lock (DetailData.EmCodeToUnicode)
            {
                if (emCode == null || !DetailData.EmCodeToUnicode.TryGetValue(emCode, out code))
                {
                    return false;
                }
            }
            lock (_sync)
            {
                LoadUserBlocks();
                List<int> codes;
                if (blockId == null || !_userBlockCodes.TryGetValue(blockId, out codes) || !codes.Remove(code))
                {
                    return false;
                }
                codes.Insert(Math.Max(0, Math.Min(index, codes.Count)), code);
                SaveUserBlocks();
                return true;
            }
        }

        /// <summary>
        /// 一类板块的板块指数（内码）：代码表里以 ".BK" 结尾的证券，按板块代码前三位分类（行业 016、概念 007、地域 015），
        /// BT_Unkown 为全部。代码表没有板块指数时为空表。
        /// </summary>
        public List<int> GetBlockItems(EnumBlockType type)
        {
            string prefix = type == EnumBlockType.BT_Industry ? "016" : type == EnumBlockType.BT_Concept ? "007" : type == EnumBlockType.BT_Region ? "015" : string.Empty;
            lock (DetailData.EmCodeToUnicode)
            {
                return DetailData.EmCodeToUnicode.Where(kv => kv.Key.EndsWith(".BK", StringComparison.OrdinalIgnoreCase) && kv.Key.StartsWith(prefix))
                    .OrderBy(kv => kv.Key).Select(kv => kv.Value).ToList();
            }
        }

        /// <summary>板块成员的证券类型（多股同列按它选画面）：指数板块为上证指数类，其余为 A 股</summary>
        public MarketType GetMarketByPublishCode(string blockId)
        {
            return SectorType(blockId) == ReportConfigDefines.ST_Index ? MarketType.SHINDEX : MarketType.AStock;
        }

        /// <summary>板块的显示名：自选股取其名称，系统板块取 ID</summary>
        public string GetBlockPublishName(string blockId)
        {
            lock (_sync)
            {
                LoadUserBlocks();
                string name;
                return blockId != null && _userBlockNames.TryGetValue(blockId, out name) ? name : blockId;
            }
        }
        #endregion

        #region 页签
        private Dictionary<string, List<TabData>> QuoteReportTabData
        {
            get
            {
                lock (_sync)
                {
                    if (_quoteReportTabData == null)
                    {
                        _quoteReportTabData = LoadTabData("QuoteReportTab.xml");
                    }
                    return _quoteReportTabData;
                }
            }
        }

        /// <summary>板块报价页页签（组：SHSZ、CustHoldStock）</summary>
        public Dictionary<string, List<TabData>> GetQuoteReportTabData()
        {
            return QuoteReportTabData;
        }

        /// <summary>行情首页页签（组：DefaultView）</summary>
        public Dictionary<string, List<TabData>> GetDefaultViewTabData()
        {
            return QuoteReportTabData;
        }

        /// <summary>报价页右上按钮（组：QuoteTabButton、QuoteTabButton_CB）</summary>
        public Dictionary<string, List<TabData>> GetMainQuoteButtonData()
        {
            return QuoteReportTabData;
        }
        #endregion
    }
}

namespace DalsaVexDataCore
{
    /// <summary>
    /// 板块分类表：分类名（小写） -> 板块代码 -> 名称。客户端只知道自选股板块的名称，分类 "custom" 为自选股。
    /// </summary>
    public class BlockDataRec
    {
        private readonly Dictionary<string, Dictionary<string, string>> _items = new Dictionary<string, Dictionary<string, string>>();

        public void SetBlockItems(string refName, Dictionary<string, string> blocks)
        {
            _items[refName.ToLower()] = blocks;
        }

        /// <summary>分类下的板块（代码 -> 名称）；没有这个分类返回 null</summary>
        public Dictionary<string, string> GetBlockItems(string refName)
        {
            Dictionary<string, string> blocks;
            return refName != null && _items.TryGetValue(refName.ToLower(), out blocks) ? blocks : null;
        }
    }

    public partial class DataCenterCore
    {
        /// <summary>板块分类表（现有自选股板块，分类 custom）</summary>
        public BlockDataRec GetBlockData()
        {
            BlockDataRec rec = new BlockDataRec();
            rec.SetBlockItems("custom", UserBlock.ToDictionary(kv => kv.Key, kv => kv.Value));
            return rec;
        }

        /// <summary>板块栏类型（SectorBar.xml 的 Bar Type）：指数板块 Default，其余 AStock</summary>
        public static string SectorBarType(string sectorId)
        {
            return SectorType(sectorId) == ReportConfigDefines.ST_Index ? "Default" : "AStock";
        }
    }
}

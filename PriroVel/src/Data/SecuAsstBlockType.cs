using System;

namespace PriroVel.Data
{
    /// <summary>
    /// 键盘精灵的检索范围：每一位是一个证券分类(页签)，可按位组合；同义的名称取同一个值
    /// </summary>
    [Flags]
    public enum SecuAsstBlockType
    {
        /// <summary>沪深股票(tabHS)</summary>
        gu = 1,
        Stock = gu,
        ASHARE = gu,
        OnlyStockSelector = gu,
        OnlyWarrantSelector = gu,
        StockBlock = gu,
        CustomBlockStock = gu,
        /// <summary>三板股票(tabSB)</summary>
        sanban = 2,
        /// <summary>香港股票(tabGG)</summary>
        HKSHARE = 4,
        Cross = HKSHARE,
        /// <summary>基金(tabJJ)</summary>
        fund = 8,
        Fund = fund,
        FUND = fund,
        fundOther = fund,
        openFund = fund,
        otcFund = fund,
        LOF = fund,
        OnlyFundSelector = fund,
        /// <summary>指数(tabZS)</summary>
        zhi = 16,
        Index = zhi,
        INDEX = zhi,
        OnlyIndexSelector = zhi,
        /// <summary>债券(tabZQ)</summary>
        zhai = 32,
        Bond = zhai,
        BOND = zhai,
        BOND_SECTOR = zhai,
        BondQuote = zhai,
        XingQing = zhai,
        SecurityAssistantBlock_CashBond = zhai,
        ConvertibleBondDetailForm = zhai,
        区间固定收益 = zhai,
        OnlyBondSelector = zhai,
        OnlyConversionSelector = zhai,
        /// <summary>期货(tabQH)</summary>
        Future = 64,
        FUTRUE = Future,
        OnlyCFFEXFuturesSelector = Future,
        /// <summary>按用户配置的全部分类检索(数据进程把功能排在最前)</summary>
        ByCategory = 128,
        ALLCATEGORY = ByCategory,
        /// <summary>理财(tabLC)；其后各位依次为 利率、功能、美国股票、外汇、外盘期货、现货、期权(见SecuAsstAPI的分类表)</summary>
        CPRODUCT = 256,
        /// <summary>板块(tabBK)</summary>
        OnlyBlockSelector = 65536,
        BlockSelector = OnlyBlockSelector,

        /// <summary>沪深与三板</summary>
        HSSBReport = gu | sanban,
        /// <summary>沪深与香港</summary>
        bothStock = gu | HKSHARE,
        /// <summary>全球股票(香港、美国)</summary>
        GGSHARE = HKSHARE | 2048,
        /// <summary>全部证券：除ByCategory、功能(1024)和板块外的各分类</summary>
        ALLSTOCK = 0xFFFF & ~ByCategory & ~1024,
        All = ALLSTOCK,
        ALL = ALLSTOCK,
        ok = ALLSTOCK,
        Global = ALLSTOCK,
        /// <summary>全部证券与板块</summary>
        ImportSelector = ALLSTOCK | OnlyBlockSelector
    }
}

/*
 * Lists the add-in's commands as one enum, each member paired with a Chinese display label through
 * System.ComponentModel.DescriptionAttribute. Nothing here reads those labels, so code elsewhere
 * has to fetch them by reflection. Members sit in runs that the trailing comments show as groups,
 * such as a heading followed by its items. The enum has no parent link, so that grouping exists
 * only in the order of values and in the comments.
 */
namespace TalvaTix.CommandBars
{
    /// <summary>
    /// Every member has an explicit value, running from 0 to 85 with no gaps or repeats, so
    /// reordering lines changes no number and a new member needs an unused value. Several labels
    /// repeat, so mapping a label back to a member is not one-to-one.
    /// </summary>
    public enum MenuEnum
    {
        /// <summary>
        /// Members 1 and 2 have labels that name where the wizard opens (a left pane, a popup
        /// window) rather than the wizard itself, so shown alone they read out of context.
        /// </summary>
        [System.ComponentModel.Description("函数向导")]
        FunctionWizard = 0,

        [System.ComponentModel.Description("左侧栏")]
        OpenLeftFunctionWizard = 1,

        [System.ComponentModel.Description("弹出窗口")]
        OpenCenterFunctionWizard = 2,

        [System.ComponentModel.Description("历史行情")]
        HistoryQuoteWizard = 3,     //历史行情

        [System.ComponentModel.Description("实时行情")]
        RealtimeQuoteWizard = 4,    //实时行情

        [System.ComponentModel.Description("行情图")]
        QuoteDiagram = 5,           //行情图
        /// <summary>
        /// An attribute binds to the next member even across a blank line, so this label belongs to
        /// PE_PB_Bands. The same holds for the attributes of 7, 8 and 9 below and for those of 50,
        /// 51 and 79.
        /// </summary>
        [System.ComponentModel.Description("PE/PB_Bands")]

        PE_PB_Bands = 6,        //PE/PB Bands
        [System.ComponentModel.Description("经济数据库")]

        EconomicDatabase = 7,   //经济数据库
        [System.ComponentModel.Description("中国宏观")]

        MacroChina = 8,         //中国宏观
        [System.ComponentModel.Description("行业经济")]

        MacroIndustry = 9,      //行业经济

        [System.ComponentModel.Description("全球宏观")]
        MacroGlobal = 10,       //全球宏观

        [System.ComponentModel.Description("世界银行")]
        MacroWorldBank = 11,    //世界银行

        [System.ComponentModel.Description("商品期货")]
        MacroFutureNew = 12,    //商品期货

        [System.ComponentModel.Description("Evaluator")]
        Evaluator = 13,     //Evaluator

        [System.ComponentModel.Description("财务纵比")]
        FinancialCompare = 14,      //财务纵比

        [System.ComponentModel.Description("财务报表")]
        FinanceReport = 15,     //财务报表

        [System.ComponentModel.Description("数据浏览器")]
        DataView = 16,      //数据浏览器

        /// <summary>
        /// Same label as StockSpecialWizard (27); likewise FundDataView and BondDataView share
        /// their labels with 36 and 42.
        /// </summary>
        [System.ComponentModel.Description("股票")]
        StockDataView = 17,     //股票

        [System.ComponentModel.Description("基金")]
        FundDataView = 18,      //基金

        [System.ComponentModel.Description("债券")]
        BondDataView = 19,      //债券

        [System.ComponentModel.Description("专题向导")]
        SpecialStatistics = 20,     //专题向导

        [System.ComponentModel.Description("股票专题")]
        StockSpecialStatistics = 21,      //股票专题

        [System.ComponentModel.Description("基金专题")]
        FundSpecialStatistics = 22,      //基金专题

        [System.ComponentModel.Description("债券专题")]
        BondSpecialStatistics = 23,      //债券专题

        [System.ComponentModel.Description("行业专题")]
        IndustrySpecialStatistics = 24,     //行业专题

        [System.ComponentModel.Description("宏观专题")]
        MacroSpecialStatistics = 25,      //宏观专题

        [System.ComponentModel.Description("商品专题")]
        CommoditySpecialStatistics = 26,      //商品专题

        /// <summary>
        /// Members 28 to 35 follow as the stock run, as 37 to 41 follow 36 for funds and 43 to 49
        /// follow 42 for bonds. Labels recur across these runs, such as the market-overview label
        /// at 28, 37 and 43 and the institutional-research label at 35, 41 and 49.
        /// </summary>
        [System.ComponentModel.Description("股票")]
        StockSpecialWizard = 27,        //股票

        [System.ComponentModel.Description("市场概况")]
        StockBaseMarket = 28,       //市场概况

        [System.ComponentModel.Description("一级市场")]
        StockLevelOneMarket = 29,   //一级市场

        [System.ComponentModel.Description("二级市场")]
        StockLevelTwoMarket = 30,   //二级市场

        [System.ComponentModel.Description("公司研究")]
        StockCompanyResearch = 31,  //公司研究

        [System.ComponentModel.Description("公司财务")]
        StockCompanyFinancial = 32, //公司财务

        [System.ComponentModel.Description("并购事件")]
        StockMergeEvents = 33,      //并购事件

        [System.ComponentModel.Description("盈利预测")]
        StockProfitForecast = 34,   //盈利预测

        [System.ComponentModel.Description("机构研究")]
        StockOgnResearch = 35,      //机构研究

        [System.ComponentModel.Description("基金")]
        FundSpecialWizard = 36,     //基金

        [System.ComponentModel.Description("市场概况")]
        FundMain = 37,      //市场概况

        [System.ComponentModel.Description("业绩评价")]
        FundProfit = 38,    //业绩评价

        [System.ComponentModel.Description("资产配置")]
        FundAssertConfig = 39,      //资产配置

        [System.ComponentModel.Description("基金公司")]
        FundCompany = 40,   //基金公司

        [System.ComponentModel.Description("机构研究")]
        FundOgnResearch = 41,   //机构研究

        [System.ComponentModel.Description("债券")]
        BondSpecialWizard = 42,     //债券

        [System.ComponentModel.Description("市场概况")]
        BondBaseMarket = 43,    //市场概况

        [System.ComponentModel.Description("一级市场")]
        BondLevelOneMarket = 44,    //一级市场

        [System.ComponentModel.Description("二级市场")]
        BondLevelTwoMarket = 45,    //二级市场

        [System.ComponentModel.Description("信用债研究")]
        CreditBond = 46,    //信用债研究

        [System.ComponentModel.Description("可转债研究")]
        SBondResearch = 47,     //可转债研究

        [System.ComponentModel.Description("公开市场操作")]
        BondMarketOperation = 48,    //公开市场操作

        [System.ComponentModel.Description("机构研究")]
        BondOgnResearch = 49,        //机构研究
        [System.ComponentModel.Description("宏观")]

        MacroData = 50,
        [System.ComponentModel.Description("行业")]

        IndustryData = 51,

        [System.ComponentModel.Description("自助报表")]
        ReportSelf = 52,     //自助报表

        [System.ComponentModel.Description("金融函数")]
        FinFunctionWizard = 53,     //金融函数

        /// <summary>
        /// The label reads in a different word order from the trailing comment; a Description
        /// lookup returns the attribute string, never the comment.
        /// </summary>
        [System.ComponentModel.Description("向导撤销到")]
        RevertToWizard = 54,     //撤销到向导

        [System.ComponentModel.Description("修改参数")]
        ModifyParam = 55,    //修改参数

        [System.ComponentModel.Description("Beta计算器")]
        ValueBate = 56,     //Beta计算器

        [System.ComponentModel.Description("WACC计算器")]
        ValueVacc = 57,

        [System.ComponentModel.Description("DDM计算器")]
        ValueDDM = 58,      //DDM计算器

        [System.ComponentModel.Description("估值模型")]
        EstimateModel = 59,     //估值模型

        [System.ComponentModel.Description("指数分析")]
        IndexAnalysis = 60,     //指数分析

        [System.ComponentModel.Description("EDB宏观图")]
        EDBMacro = 61,

        [System.ComponentModel.Description("盈利预测与投资评级")]
        EstimateandRank = 62,   //盈利预测与投资评级

        [System.ComponentModel.Description("应用模型库")]
        AppliedModel = 63,  //应用模型库

        [System.ComponentModel.Description("CPI与PPI相关性")]
        CPIVSPPI = 64,  //CPI与PPI相关性

        /// <summary>
        /// According to their trailing comments, 66 to 68 are choices under this snapshot entry,
        /// and 70 to 73 sit under Refresh the same way. Their labels omit the parent, so the
        /// current-worksheet label is identical at 67 and 72.
        /// </summary>
        [System.ComponentModel.Description("保存快照")]
        SaveSnap = 65,      //保存快照

        [System.ComponentModel.Description("当前文件")]
        SaveCurrentWorkbook = 66,       //保存快照：当前文件

        [System.ComponentModel.Description("当前工作表")]
        SaveCurrentWorksheet = 67,      //保存快照：当前工作表

        [System.ComponentModel.Description("指定工作表")]
        SaveAssignedWorksheet = 68,     //保存快照：指定工作表

        [System.ComponentModel.Description("重新计算")]
        Refresh = 69,      //刷新

        [System.ComponentModel.Description("当前单元格")]
        RefreshCurrentCell = 70,        //刷新：当前单元格

        [System.ComponentModel.Description("选择区域")]
        RefreshSelectedRange = 71,      //刷新：选择区域

        [System.ComponentModel.Description("当前工作表")]
        RefreshCurrentSheet = 72,       //刷新：当前工作表

        [System.ComponentModel.Description("刷新当前文件")]
        RefreshCurrentFile = 73,        //刷新：当前文件

        [System.ComponentModel.Description("自适应宽度")]
        AutoAdjustWidth = 74, //自适应宽度

        /// <summary>
        /// InsertCodeMenu and InsertCode have the same label, so only the member or its value tells
        /// the menu entry from the command.
        /// </summary>
        [System.ComponentModel.Description("插入代码")]
        InsertCodeMenu = 75,      //插入代码菜单

        [System.ComponentModel.Description("插入代码")]
        InsertCode = 76,        //插入代码

        [System.ComponentModel.Description("插入日期")]
        InsertDate = 77,        //插入日期

        [System.ComponentModel.Description("登录")]
        Login = 78,      //登录
        [System.ComponentModel.Description("系统设置")]

        Setting = 79,        //系统设置

        [System.ComponentModel.Description("使用帮助")]
        Help = 80,       //使用帮助

        [System.ComponentModel.Description("关于")]
        About = 81,      //关于

        /// <summary>
        /// From here on the members also have XML doc summaries that repeat their labels. The last
        /// value, 85, ends with a trailing comma, which C# allows, so appending a member needs no
        /// edit to it.
        /// </summary>
        [System.ComponentModel.Description("数据导出")]
        DataExport = 82,      //数据导出

        /// <summary>
        /// 其它功能
        /// </summary>
        [System.ComponentModel.Description("其它功能")]
        OtherFunctionalities = 83, 
        /// <summary>
        /// 选中区域函数转换
        /// </summary>
        [System.ComponentModel.Description("选中区域函数转换")]
        ConvertCurrentCell = 84, 
        /// <summary>
        /// 批量文件函数转换
        /// </summary>
        [System.ComponentModel.Description("批量文件函数转换")]
        ConvertTool = 85,
    }
}

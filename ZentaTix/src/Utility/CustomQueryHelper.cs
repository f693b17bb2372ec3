/*
 * Builds space-separated "key=value" command strings and sends them to the remote calculation
 * service named by Constant.CalIndexServiceName. QueryRisk turns a CalIndexArgument into a "fun"
 * command through GetFunCmd and runs it with ExecFun, getting back an array of doubles. The two
 * QueryReport overloads build a "rpt" command through GetRptCmd and look up the expected return
 * columns in DicRptType2Cols, then run ExecRpt to get a DataTable. The nested Constant class holds
 * the parameter keys, report names, source table and field names, and the lookup tables that tie
 * them together. All state is static and set once at type initialization, and any exception from
 * the service is logged and turned into a null result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CyriTo;
using LanraVel;
using ZenraBex;

namespace ZentaTix.Utility
{
    /// <summary>
    /// 自定义指标查询
    /// </summary>
    public sealed class CustomQueryHelper
    {
        #region 常量及状态

        /// <summary>
        /// 常量集合
        /// </summary>
        public static class Constant
        {
            /// <summary>
            /// 指标计算类名
            /// </summary>
            public const string FuncClassName = "CalIndexFun";

            /// <summary>
            /// 指标计算名
            /// </summary>
            public const string FuncName = "CalIndex";

            /// <summary>
            /// 默认考察指数
            /// </summary>
            /// <remarks>
            /// 业绩归因专用
            /// </remarks>
            public const string DefaultAimIndex = "000001";

            /// <summary>
            /// 默认风险无关收益利率
            /// </summary>
            /// <remarks>
            /// 业绩归因专用
            /// </remarks>
            public const string DefaultRate = "0.035";

            #region 指标计算参数

            /// <summary>
            /// 指标计算指标类型参数
            /// </summary>
            public const string ParamIndexType = "indexType";

            /// <summary>
            /// 代码列表
            /// </summary>
            public const string ParamCodes = "codes";

            /// <summary>
            /// 开始时间
            /// </summary>
            public const string ParamStartDate = "start";

            /// <summary>
            /// 结束时间
            /// </summary>
            public const string ParamEndDate = "end";

            /// <summary>
            /// 计算周期
            /// </summary>
            public const string ParamCircle = "circle";

            /// <summary>
            /// 指标计算的计算方法参数
            /// </summary>
            public const string ParamCalType = "method";

            /// <summary>
            /// 代码类型
            /// </summary>
            public const string ParamBlock = "block";

            /// <summary>
            /// 基准考察指数
            /// </summary>
            /// <remarks>
            /// 部分指标会用到，判空
            /// </remarks>
            public const string ParamIndexCode = "index";

            /// <summary>
            /// 无风险利率
            /// </summary>
            public const string ParamRate = "rate";

            /// <summary>
            /// 样本数
            /// </summary>
            public const string ParamSampleNum = "sample";

            #endregion 指标计算参数

            /// <summary>
            /// Service name passed to Requestor by both ExecFun and ExecRpt, so every command built
            /// here goes to the same service.
            /// </summary>
            public const string CalIndexServiceName = "Index";

            /// <summary>
            /// 默认风险无关收益利率
            /// </summary>
            public const string RiskRate = "0.035";

            /// <summary>
            /// 指数类型 - - 引用自 CodeType 定义
            /// </summary>
            public const ushort IndexBlockType = 4;

            #region 报表名称

            /// <summary>
            /// 业绩归因分析
            /// </summary>
            public const string RPT_IndexTP = "TPAnalysis";

            /// <summary>
            /// 具体指数指标分析
            /// </summary>
            public const string RPT_IndexTS = "TSAnalysis";

            /// <summary>
            /// 基金绝对风险收益指标分析
            /// </summary>
            public const string RPT_FundRisk = "FundRisk";

            /// <summary>
            /// 基金能力指标式分析
            /// </summary>
            public const string RPT_FundAbility = "FundAbility";

            /// <summary>
            /// 基金公司绩效评估
            /// </summary>
            public const string RPT_FundCorps = "FundCorps";

            /// <summary>
            /// 基金公司业绩评估
            /// </summary>
            public const string RPT_FundCorpOwnFunds = "FundCorpOwnFunds";

            #endregion 报表名称

            /// <summary>
            /// Character form of the list separator; it is the same comma that GetFunCmd and
            /// GetRptCmd write as a literal when joining codes.
            /// </summary>
            public const char DefaultSpliter = ',';
            /// <summary>
            /// String form of the separator, used by ExecRpt to join the expected return column
            /// names into one argument.
            /// </summary>
            public const string DefaultSpliterStr = ",";
            /// <summary>
            /// Every date in a command is written with this format: eight digits, year then month
            /// then day, with no separators.
            /// </summary>
            public const string DefaultDateFormat = "yyyyMMdd";

            /// <summary>
            /// Sample text of a report command, one key per line joined by CRLF; the keys match the
            /// Param constants, and "option" marks the keys that may be left out.
            /// </summary>
            public const string RptCmdSample = "(计算指标)\r\n" +
                "rpt \r\n" +
                "name=RptXX \r\n" +
                "codes=value \r\n" +
                "start=value \r\n" +
                "end=value \r\n" +
                "circle=value \r\n" +
                "method=value\r\n" +
                "block=value\r\n" +
                "index=option \r\n" +
                "rate=option";
            /// <summary>
            /// Sample text of a function command; it differs from the report sample by the "fun"
            /// verb, a Class.Function name and the extra indexType key.
            /// </summary>
            public const string FunCmdSample = "(计算指标)\r\n" +
                "fun \r\n" +
                "name=XXClass.XXFun\r\n" +
                "indexType=value \r\n" +
                "codes=value \r\n" +
                "start=value \r\n" +
                "end=value \r\n" +
                "circle=value \r\n" +
                "method=value\r\n" +
                "block=value\r\n" +
                "index=option \r\n" +
                "rate=option";

            /// <summary>
            /// Upper-case source field names; FieldCashFlowMap translates each one to a column
            /// name, so CODE becomes ColCode ("Code").
            /// </summary>
            public const string FieldCode = "CODE";
            /// <summary>
            /// Both DicStartDateField and DicEndDateField use TDATE for Daily and Interval, so
            /// those cycles take start and end from the same field.
            /// </summary>
            public const string FieldTDATE = "TDATE";
            /// <summary>
            /// Start-date field for the Weekly, Monthly and Yearly cycles; FieldCashFlowMap maps it
            /// to "TSDate", the same column that TDATE maps to.
            /// </summary>
            public const string FieldTSDATE = "TSDATE";
            /// <summary>
            /// End-date field for the Weekly, Monthly and Yearly cycles; it is mapped to "TNDate".
            /// </summary>
            public const string FieldTNDATE = "TNDATE";
            public const string FieldZDF = "ZDF";
            public const string FieldDSZDF = "DSZDF";
            /// <summary>
            /// LCLOSE and NEW appear only in the WithNewClose field lists, so they are queried only
            /// from the tables listed in NewLClsoeTable.
            /// </summary>
            public const string FieldLCLOSE = "LCLOSE";
            public const string FieldNEW = "NEW";
            /// <summary>
            /// Maps to the "Block" column in FieldCashFlowMap.
            /// </summary>
            public const string FieldBlock = "INT_CODETYPE";

            #region 源表名

            /// <summary>
            /// Twelve source tables, one for each pair of block kind (stock, index, fund) and cycle
            /// (daily, weekly, monthly, yearly). BlockCircle2SourceNameDic has no Interval entry,
            /// so looking up CircleType.Interval in any of its inner dictionaries throws
            /// KeyNotFoundException.
            /// </summary>
            public const string Table_Stock_DAILY = "IND_STOCKDAILYPRICE";
            public const string Table_Stock_WEEKL = "IND_STOCKWEEKLYPRICE";
            public const string Table_Stock_MONTHLY = "IND_STOCKMONTHLYPRICE";
            public const string Table_Stock_YEARLY = "IND_STOCKYEARLYPRICE";
            /// <summary>
            /// Index tables are tied to BlockType.Industry in both BlockCircle2SourceNameDic and
            /// Source2BlockDic.
            /// </summary>
            public const string Table_INDEX_DAILY = "IND_INDEXDAILYPRICE";
            public const string Table_INDEX_WEEKL = "IND_INDEXWEEKLYPRICE";
            public const string Table_INDEX_MONTHLY = "IND_INDEXMONTHLYPRICE";
            public const string Table_INDEX_YEARLY = "IND_INDEXYEARLYPRICE";
            /// <summary>
            /// Fund tables are tied to BlockType.OpenFund, and every fund cycle reads the NEW and
            /// LCLOSE fields.
            /// </summary>
            public const string Table_FUND_DAILY = "FUND_DAILYAANV";
            public const string Table_FUND_WEEKL = "FUND_WEEKLYAANV";
            public const string Table_FUND_MONTHLY = "FUND_MONTHLYAANV";
            public const string Table_FUND_YEARLY = "FUND_YEARLYAANV";

            #endregion 源表名

            /// <summary>
            /// 代码列名
            /// </summary>
            public const string ColCode = "Code";

            /// <summary>
            /// 截止日期列名
            /// </summary>
            public const string ColTNDATE = "TNDATE";

            /// <summary>
            /// 剔除类型参数
            /// </summary>
            public const string EliminateType = "eliminateType";

            /// <summary>
            /// 是否需要查询考察指数
            /// </summary>
            public static readonly Dictionary<IndexType, bool> DicNeedQueryAimIndex = new Dictionary<IndexType, bool>()
            {
                { IndexType.Alpha,           true },
                { IndexType.Beta,            true },
                { IndexType.Sharp,           false },
                { IndexType.Treynor,         true },
                { IndexType.Jensen,          true },
                { IndexType.AnnualReturn,    false },
                { IndexType.AnnualRisk,      false },
                { IndexType.AverageReturn,   false },
                { IndexType.DownsideRisk,    false },
                { IndexType.FunctionRisk,    false },
                { IndexType.NegBenchRate,    true },
                { IndexType.RankScore,       true },
                { IndexType.GeometricMean,   false },
                { IndexType.AverageRiskReturn, false },
                { IndexType.GeometricMeanRisk, false },
                { IndexType.Sortino,         false },
                { IndexType.Correlation,     true },
                { IndexType.MaxDrawdown,     false },
                { IndexType.RSquared,        true },
                { IndexType.ExcessReturn,    true },
                { IndexType.TimeAbility,        true },
                { IndexType.StockAbility,        true },
                { IndexType.TrackingError,        true },
                { IndexType.InformationRatio, true},
            };

            /// <summary>
            /// 通常情况下，指标计算参数列表
            /// </summary>
            public static readonly string[] FunCmdParamArr = new string[]
            {
                ParamIndexType,
                ParamCodes,
                ParamStartDate,
                ParamEndDate,
                ParamCircle,
                ParamCalType,
                ParamBlock,
                ParamIndexCode,
                ParamIndexCode,
                ParamRate,
            };

            /// <summary>
            /// 报表查询时的指标计算参数列表
            /// </summary>
            public static readonly string[] RptCmdParamArr = new string[]
            {
                ParamCodes,
                ParamStartDate,
                ParamEndDate,
                ParamCircle,
                ParamCalType,
                ParamBlock,
                ParamIndexCode,
                ParamIndexCode,
                ParamRate,
            };

            #region 表格、字段映射关系

            /// <summary>
            /// 现金流中的列名与表中列名的映射关系
            /// </summary>
            public static Dictionary<string, string> FieldCashFlowMap = new Dictionary<string, string>()
            {
                { FieldCode,  ColCode },
                { FieldTDATE, "TSDate" },
                { FieldTSDATE, "TSDate" },
                { FieldTNDATE, "TNDate" },
                { FieldZDF, FieldZDF },
                { FieldDSZDF, FieldDSZDF },
                { FieldLCLOSE, "LClose" },
                { FieldNEW, "NewValue" },
                { FieldBlock, "Block" },
            };

            /// <summary>
            /// 无最终收盘价字段
            /// </summary>
            public static readonly string[] NoneNewClose = new string[]
            {
                FieldZDF,
                FieldDSZDF,
            };

            /// <summary>
            /// Same fields as NoneNewClose with CODE, TSDATE and TNDATE placed in front. It is
            /// selected through FieldsMap2TableForTSRPT for the stock weekly, monthly and yearly
            /// tables.
            /// </summary>
            public static readonly string[] NoneNewCloseForTSPRT = new string[]
            {
                FieldCode,
                FieldTSDATE,
                FieldTNDATE,
                FieldZDF,
                FieldDSZDF,
            };

            /// <summary>
            /// 带最终收盘价字段
            /// </summary>
            public static readonly string[] WithNewClose = new string[]
            {
                FieldZDF,
                FieldDSZDF,
                FieldNEW,
                FieldLCLOSE,
            };

            /// <summary>
            /// Same fields as WithNewClose with CODE, TSDATE and TNDATE placed in front. It is
            /// selected through FieldsMap2TableForTSRPT for the nine tables that carry a closing
            /// value.
            /// </summary>
            public static readonly string[] WithNewCloseForTSPRT = new string[]
            {
                FieldCode,
                FieldTSDATE,
                FieldTNDATE,
                FieldZDF,
                FieldDSZDF,
                FieldNEW,
                FieldLCLOSE,
            };

            /// <summary>
            /// 源表格名 -- 查询的字段列表
            /// </summary>
            public static Dictionary<string, IEnumerable<string>> FieldsMap2Table = new Dictionary<string, IEnumerable<string>>()
            {
                { Table_Stock_DAILY, WithNewClose },
                { Table_Stock_WEEKL, NoneNewClose },
                { Table_Stock_MONTHLY, NoneNewClose },
                { Table_Stock_YEARLY, NoneNewClose },
                { Table_INDEX_DAILY, WithNewClose },
                { Table_INDEX_WEEKL, WithNewClose },
                { Table_INDEX_MONTHLY, WithNewClose },
                { Table_INDEX_YEARLY, WithNewClose },
                { Table_FUND_DAILY, WithNewClose },
                { Table_FUND_WEEKL, WithNewClose },
                { Table_FUND_MONTHLY, WithNewClose },
                { Table_FUND_YEARLY, WithNewClose },
            };

            /// <summary>
            /// Same table-to-field-list split as FieldsMap2Table, with the longer lists that also
            /// carry code and date fields. Only the stock weekly, monthly and yearly tables get the
            /// list without NEW and LCLOSE.
            /// </summary>
            public static Dictionary<string, IEnumerable<string>> FieldsMap2TableForTSRPT = new Dictionary<string, IEnumerable<string>>
            {
                { Table_Stock_DAILY, WithNewCloseForTSPRT },
                { Table_Stock_WEEKL, NoneNewCloseForTSPRT },
                { Table_Stock_MONTHLY, NoneNewCloseForTSPRT },
                { Table_Stock_YEARLY, NoneNewCloseForTSPRT },
                { Table_INDEX_DAILY, WithNewCloseForTSPRT },
                { Table_INDEX_WEEKL, WithNewCloseForTSPRT },
                { Table_INDEX_MONTHLY, WithNewCloseForTSPRT },
                { Table_INDEX_YEARLY, WithNewCloseForTSPRT },
                { Table_FUND_DAILY, WithNewCloseForTSPRT },
                { Table_FUND_WEEKL, WithNewCloseForTSPRT },
                { Table_FUND_MONTHLY, WithNewCloseForTSPRT },
                { Table_FUND_YEARLY, WithNewCloseForTSPRT },
            };

            /// <summary>
            /// 源表数据 -- 计算周期 -- 起始日期字段
            /// </summary>
            public static readonly Dictionary<CircleType, string> DicStartDateField = new Dictionary<CircleType, string>()
            {
                { CircleType.Daily,     FieldTDATE  },
                { CircleType.Weekly,    FieldTSDATE },
                { CircleType.Monthly,   FieldTSDATE },
                { CircleType.Yearly,    FieldTSDATE },
                { CircleType.Interval,  FieldTDATE  },
            };

            /// <summary>
            /// 源表数据 -- 计算周期 -- 截止日期字段
            /// </summary>
            public static readonly Dictionary<CircleType, string> DicEndDateField = new Dictionary<CircleType, string>()
            {
                { CircleType.Daily,     FieldTDATE   },
                { CircleType.Weekly,    FieldTNDATE  },
                { CircleType.Monthly,   FieldTNDATE  },
                { CircleType.Yearly,    FieldTNDATE  },
                { CircleType.Interval,  FieldTDATE   },
            };

            /// <summary>
            /// 数据块类型 - - 计算周期 --（源）表名
            /// </summary>
            public static readonly Dictionary<BlockType, Dictionary<CircleType, string>> 
                BlockCircle2SourceNameDic = new Dictionary<BlockType, Dictionary<CircleType, string>>()
            {
                 { BlockType.GPStock, 
                     new Dictionary<CircleType, string>()
                     {
                         { CircleType.Daily, Table_Stock_DAILY},
                         { CircleType.Weekly, Table_Stock_WEEKL},
                         { CircleType.Monthly, Table_Stock_MONTHLY},
                         { CircleType.Yearly, Table_Stock_YEARLY},
                     }
                 },
                 { BlockType.OpenFund,
                     new Dictionary<CircleType, string>()
                     {
                         { CircleType.Daily, Table_FUND_DAILY},
                         { CircleType.Weekly, Table_FUND_WEEKL},
                         { CircleType.Monthly, Table_FUND_MONTHLY},
                         { CircleType.Yearly, Table_FUND_YEARLY},
                     }
                 },
                 { BlockType.Industry,
                     new Dictionary<CircleType, string>()
                     {
                         { CircleType.Daily, Table_INDEX_DAILY},
                         { CircleType.Weekly, Table_INDEX_WEEKL},
                         { CircleType.Monthly, Table_INDEX_MONTHLY},
                         { CircleType.Yearly, Table_INDEX_YEARLY},
                     }
                 },
            };

            /// <summary>
            /// All twelve source table names, grouped as stock, index, then fund, each group
            /// ordered daily, weekly, monthly, yearly.
            /// </summary>
            public static readonly string[] SourceNames = new string[]
            {
                Table_Stock_DAILY,
                Table_Stock_WEEKL,
                Table_Stock_MONTHLY,
                Table_Stock_YEARLY,
                Table_INDEX_DAILY,
                Table_INDEX_WEEKL,
                Table_INDEX_MONTHLY,
                Table_INDEX_YEARLY,
                Table_FUND_DAILY,
                Table_FUND_WEEKL,
                Table_FUND_MONTHLY,
                Table_FUND_YEARLY,
            };

            /// <summary>
            /// Exactly the tables that FieldsMap2Table pairs with WithNewClose. A table added to or
            /// removed from one of the two must be changed in the other as well, or the two will
            /// disagree about which tables have NEW and LCLOSE.
            /// </summary>
            public static readonly string[] NewLClsoeTable = new string[]
            {
                Table_Stock_DAILY,
                Table_INDEX_DAILY,
                Table_INDEX_WEEKL,
                Table_INDEX_MONTHLY,
                Table_INDEX_YEARLY,
                Table_FUND_DAILY,
                Table_FUND_WEEKL,
                Table_FUND_MONTHLY,
                Table_FUND_YEARLY,
            };

            /// <summary>
            /// 表名 -- 代码类型
            /// </summary>
            public static readonly Dictionary<string, BlockType> Source2BlockDic = new Dictionary<string, BlockType>()
            {
                { Table_Stock_DAILY, BlockType.GPStock },
                { Table_Stock_WEEKL, BlockType.GPStock },
                { Table_Stock_MONTHLY, BlockType.GPStock },
                { Table_Stock_YEARLY, BlockType.GPStock },
                { Table_INDEX_DAILY, BlockType.Industry },
                { Table_INDEX_WEEKL, BlockType.Industry },
                { Table_INDEX_MONTHLY, BlockType.Industry },
                { Table_INDEX_YEARLY, BlockType.Industry },
                { Table_FUND_DAILY, BlockType.OpenFund },
                { Table_FUND_WEEKL, BlockType.OpenFund },
                { Table_FUND_MONTHLY, BlockType.OpenFund },
                { Table_FUND_YEARLY, BlockType.OpenFund },
            };

            #endregion 表格、字段映射关系

            #region 返回的指标列名

            /// <summary>
            /// These fields are static rather than const because an enum's ToString() is not a
            /// compile-time constant. Each value is the enum member name, so ColAlpha is "Alpha".
            /// </summary>
            public static string ColAlpha = IndexType.Alpha.ToString();
            public static string ColAnnFR = IndexType.AnnualRisk.ToString();
            public static string ColAnnRR = IndexType.AnnualReturn.ToString();
            public static string ColAveRR = IndexType.AverageReturn.ToString();
            public static string ColBeta = IndexType.Beta.ToString();
            /// <summary>
            /// The name does not match the text: the column is named after IndexType.DownsideRisk,
            /// so its value is "DownsideRisk".
            /// </summary>
            public static string ColCSD = IndexType.DownsideRisk.ToString();
            /// <summary>
            /// Holds "FunctionRisk"; the report column lists annotate it as the interval monthly
            /// risk.
            /// </summary>
            public static string ColFR = IndexType.FunctionRisk.ToString();
            public static string ColSharp = IndexType.Sharp.ToString();
            public static string ColJensen = IndexType.Jensen.ToString();
            public static string ColNSR = IndexType.NegBenchRate.ToString();
            public static string ColRS = IndexType.RankScore.ToString();
            public static string ColTreynor = IndexType.Treynor.ToString();
            public static string ColGeometricMean = IndexType.GeometricMean.ToString();
            public static string ColAveRiskReturn = IndexType.AverageRiskReturn.ToString();
            public static string ColGeometricMeanRisk = IndexType.GeometricMeanRisk.ToString();
            /// <summary>
            /// Holds "StockAbility", which is used only by FundAbilityReturnCols.
            /// </summary>
            public static string ColStockAbilty = IndexType.StockAbility.ToString();
            public static string ColTimeAbilty = IndexType.TimeAbility.ToString();
            /// <summary>
            /// Holds "TrackingError", which, like InformationRatio below, is used only by
            /// FundAbilityReturnCols.
            /// </summary>
            public static string ColTrackingError = IndexType.TrackingError.ToString();
            public static string ColInfoRatio = IndexType.InformationRatio.ToString();

            #endregion 返回指标列名

            /// <summary>
            /// 业绩归因返回的列名
            /// </summary>
            public static readonly string[] TPAnalysisReturnCols = new string[]
            {
                ColCode,
                ColAlpha,
                ColAnnFR,
                ColAnnRR,
                ColAveRR,
                ColBeta,
                ColCSD,
                ColFR,
                ColSharp,
                ColJensen,
                ColNSR,
                ColRS,
                ColTreynor,
            };

            /// <summary>
            /// 指标列名
            /// </summary>
            public static readonly string[] ValueColNames = new string[]
            {
                ColAlpha,
                ColAnnFR,
                ColAnnRR,
                ColAveRR,
                ColBeta,
                ColCSD,
                ColFR,
                ColSharp,
                ColJensen,
                ColNSR,
                ColRS,
                ColTreynor,
            };

            /// <summary>
            /// 具体指数指标分析返回列
            /// </summary>
            public static readonly string[] TSAnalysisReturnCols = new string[]
            {
                ColCode,
                ColAlpha,
                ColAnnFR,
                ColAnnRR,
                ColAveRR,
                ColBeta,
                ColCSD,
                ColFR,
                ColSharp,
                ColJensen,
                ColNSR,
                ColRS,
                ColTreynor,
                "TNDATE",
            };

            /// <summary>
            /// Expected columns for ReportType.FundRisk; ExecRpt joins them in this order into one
            /// comma-separated argument.
            /// </summary>
            public static readonly string[] FundRiskReturnCols = new string[]
            {
                ColCode,
                ColAlpha,
                ColSharp,
                ColTreynor,
                ColJensen,
                ColAveRR,
                ColAnnRR,
                ColGeometricMean,   // 区间年化累计收益率
                ColAveRiskReturn,   // 平均风险收益率
                ColGeometricMeanRisk,   // 区间年化累积风险收益率
                ColFR,  //区间月化风险
                ColAnnFR,   // 区间年化风险
                ColBeta,
                ColRS,
                ColNSR,
            };

            /// <summary>
            /// Expected columns for ReportType.FundAbility. ExecRpt sends them as
            /// "Code,StockAbility,TimeAbility,TrackingError,InformationRatio".
            /// </summary>
            public static readonly string[] FundAbilityReturnCols = new string[]
            {
                ColCode,
                ColStockAbilty,
                ColTimeAbilty,
                ColTrackingError,
                ColInfoRatio,
            };

            /// <summary>
            /// Expected columns for ReportType.FundCorps: the code plus eight metrics, with no risk
            /// or beta columns.
            /// </summary>
            public static readonly string[] FundCorpsReturnCols = new string[]
            {
                ColCode,
                ColAlpha,
                ColSharp,
                ColTreynor,
                ColJensen,
                ColAveRR,   // 区间月平均收益率
                ColGeometricMean,   // 区间年化累计收益率
                ColAveRiskReturn,   // 平均风险收益率
                ColGeometricMeanRisk,   // 区间年化累积风险收益率
            };

            /// <summary>
            /// Expected columns for ReportType.FundCorpOwnFunds; the names and their order are the
            /// same as FundRiskReturnCols.
            /// </summary>
            public static readonly string[] FundCorpsOwnFundsReturnCols = new string[]
            {
                ColCode,
                ColAlpha,
                ColSharp,
                ColTreynor,
                ColJensen,
                ColAveRR,   // 区间月平均收益率
                ColAnnRR,   // 区间年化收益率
                ColGeometricMean,   // 区间年化累计收益率
                ColAveRiskReturn,   // 平均风险收益率
                ColGeometricMeanRisk,   // 区间年化累积风险收益率
                ColFR,  //区间月化风险
                ColAnnFR,   // 区间年化风险
                ColBeta,
                ColRS,
                ColNSR,
            };

            /// <summary>
            /// TSAnalysis metric columns without Code and TNDATE. These are the eleven names of
            /// ValueColNames minus DownsideRisk, in a different order.
            /// </summary>
            public static readonly string[] TSAllButDateColNames = new string[]
            {
                ColAveRR,   // 区间月平均收益率
                ColFR,  //区间月化风险
                ColAnnRR,   // 区间年化收益率
                ColAnnFR,   // 区间年化风险
                ColAlpha,
                ColBeta,
                ColRS,
                ColNSR,
                ColSharp,
                ColTreynor,
                ColJensen,
            };
        }
        #endregion 常量及状态

        /// <summary>
        /// 自定义指标查询
        /// </summary>
        /// <param name="argu"></param>
        /// <returns></returns>
        public static double[] QueryRisk(CalIndexArgument argu)
        {
            // The command fully describes the calculation; no other request state is kept between
            // calls.
            string command = GetFunCmd(argu);

            // Returns null instead of throwing when the service call fails, so callers must check
            // the result for null.
            return ExecFun(command);
        }

        /// <summary>
        /// 报表查询
        /// </summary>
        /// <param name="reportType">报表类型</param>
        /// <param name="start">起始时间</param>
        /// <param name="end">截止时间</param>
        /// <param name="aimIndexCode">考察指数</param>
        /// <param name="circle">计算周期类型</param>
        /// <returns>查询结果</returns>
        public static System.Data.DataTable QueryReport(ReportType reportType, DateTime start, DateTime end, string aimIndexCode, CircleType circle)
        {
            // Stays null only if ExecRpt returns null after a logged failure.
            System.Data.DataTable result = null;

            // This overload leaves out the codes key, so the report is not limited to a code list.
            string command = GetRptCmd(reportType, start, end, aimIndexCode, circle);
            // Every ReportType member has an entry, so the lookup fails only for a value cast from
            // an integer outside the enum.
            string[] returnNames = DicRptType2Cols[reportType];

            // The column list is sent with the command; the service result, or null on failure, is
            // returned unchanged.
            result = ExecRpt(command, returnNames);
            return result;
        }

        /// <summary>
        /// 报表查询
        /// </summary>
        /// <param name="reportType">报表类型</param>
        /// <param name="start">起始时间</param>
        /// <param name="end">截止时间</param>
        /// <param name="aimIndexCode">考察指数</param>
        /// <param name="circle">计算周期类型</param>
        /// <param name="codes">代码列表</param>
        /// <returns>查询结果</returns>
        public static System.Data.DataTable QueryReport(ReportType reportType, DateTime start, DateTime end, string aimIndexCode, CircleType circle, string[] codes)
        {
            // Same flow as the overload above, except that the command limits the report to the
            // given codes.
            System.Data.DataTable result = null;

            // A null codes array makes string.Join inside GetRptCmd throw ArgumentNullException;
            // QueryReport does not catch it, because only ExecRpt handles exceptions.
            string command = GetRptCmd(reportType, start, end, aimIndexCode, circle, codes);
            // The return columns depend only on the report type, not on which codes are requested.
            string[] returnNames = DicRptType2Cols[reportType];

            // Returns null if the service call throws.
            result = ExecRpt(command, returnNames);
            return result;
        }

        #region Helper Method

        #region 指标计算

        /// <summary>
        /// 获取指标计算命令
        /// </summary>
        /// <param name="argu"></param>
        /// <returns></returns>
        static string GetFunCmd(CalIndexArgument argu)
        {
            // The result has the form "fun name=CalIndexFun.CalIndex  indexType=Alpha codes=A,B
            // start=<yyyyMMdd> end=<yyyyMMdd> circle=<int> method=<int> block=<int> index=000001
            // rate=0.035 eliminateType=<int>" when IndexCode and Rate are null.
            StringBuilder strb = new StringBuilder();

            // The trailing space here plus the leading space of the next pair puts two spaces
            // between the name and indexType; every later pair is separated by one space.
            strb.AppendFormat("fun name={0}.{1} ", Constant.FuncClassName, Constant.FuncName);
            // The enum is sent by member name (for example "Alpha"), unlike the cycle, method,
            // block and eliminate type, which are sent as integers.
            strb.AppendFormat(" {0}={1}", Constant.ParamIndexType,  argu.IndexType.ToString());
            // Codes are joined with commas, so { "A", "B" } becomes "codes=A,B" and an empty list
            // becomes "codes=" with no value. A null Codes makes string.Join throw
            // ArgumentNullException, and nothing here catches it.
            strb.AppendFormat(" {0}={1}", Constant.ParamCodes,      string.Join(",", argu.Codes));
            // The start and end dates are written with DefaultDateFormat, so no time-of-day part
            // reaches the service.
            strb.AppendFormat(" {0}={1}", Constant.ParamStartDate,  argu.StartDate.ToString(Constant.DefaultDateFormat));
            strb.AppendFormat(" {0}={1}", Constant.ParamEndDate,    argu.EndDate.ToString(Constant.DefaultDateFormat));
            // The cycle, method and block are cast to their integer values, so renumbering or
            // reordering the CircleType, CalType or BlockType members changes the command that is
            // sent.
            strb.AppendFormat(" {0}={1}", Constant.ParamCircle,     (int)argu.Circle);
            strb.AppendFormat(" {0}={1}", Constant.ParamCalType,    (int)argu.CalType);
            strb.AppendFormat(" {0}={1}", Constant.ParamBlock,      (int)argu.Block);
            // Only a null IndexCode falls back to DefaultAimIndex; an empty string is kept and
            // sent as "index=" with no value.
            strb.AppendFormat(" {0}={1}", Constant.ParamIndexCode,  (argu.IndexCode ?? Constant.DefaultAimIndex));
            // A missing Rate is replaced by the DefaultRate string; a present Rate is written with
            // the double's default ToString text.
            strb.AppendFormat(" {0}={1}", Constant.ParamRate,       (argu.Rate.HasValue ? argu.Rate.Value.ToString() : Constant.DefaultRate));
            // Appended last under the key "eliminateType" as an integer. It is the one key here
            // whose name is not one of the Param constants.
            strb.AppendFormat(" {0}={1}", Constant.EliminateType,   (int)argu.EliminateType);

            // The command is returned as one line with no line breaks.
            return strb.ToString();
        }

        #endregion 指标计算

        #region 报表查询

        /// <summary>
        /// 不限定代码列表的报表查询命令
        /// </summary>
        /// <param name="reportType">报表类型</param>
        /// <param name="start">起始日期</param>
        /// <param name="end">截止日期</param>
        /// <param name="aimIndexCode">考察指数</param>
        /// <param name="circle">计算周期</param>
        /// <returns>查询命令</returns>
        static string GetRptCmd(ReportType reportType, DateTime start, DateTime end, string aimIndexCode, CircleType circle)
        {
            // Produces "rpt name=<report> start=<yyyyMMdd> end=<yyyyMMdd> index=<code>
            // circle=<int>"; no codes, method, block or rate keys are written.
            StringBuilder strb = new StringBuilder();

            // A report type missing from DicRptType2Name would throw KeyNotFoundException here,
            // before any service call.
            strb.AppendFormat("rpt name={0}", DicRptType2Name[reportType]);
            strb.AppendFormat(" {0}={1}", Constant.ParamStartDate,  start.ToString(Constant.DefaultDateFormat));
            strb.AppendFormat(" {0}={1}", Constant.ParamEndDate,    end.ToString(Constant.DefaultDateFormat));
            // Unlike GetFunCmd, no default index is applied: a null aimIndexCode is formatted by
            // AppendFormat as empty text, giving "index=".
            strb.AppendFormat(" {0}={1}", Constant.ParamIndexCode,  aimIndexCode);
            // The cycle is sent as its integer value and comes after the index key in this
            // command.
            strb.AppendFormat(" {0}={1}", Constant.ParamCircle,     (int)circle);

            // Returned without any trailing separator.
            return strb.ToString();
        }

        /// <summary>
        /// 限定代码的查询命令
        /// </summary>
        /// <param name="reportType">报表类型</param>
        /// <param name="start">起始日期</param>
        /// <param name="end">截止日期</param>
        /// <param name="aimIndexCode">考察指数</param>
        /// <param name="circle">计算周期</param>
        /// <param name="codes">代码列表</param>
        /// <returns>查询命令</returns>
        static string GetRptCmd(ReportType reportType, DateTime start, DateTime end, string aimIndexCode, CircleType circle, string[] codes)
        {
            // Builds the same command as the overload above with a codes key placed right after
            // the report name.
            StringBuilder strb = new StringBuilder();

            // The trailing space after the name and the leading space of the codes pair leave two
            // spaces between them.
            strb.AppendFormat("rpt name={0} ", DicRptType2Name[reportType]);
            // { "A", "B" } becomes "codes=A,B". An empty array gives "codes=" with no value, and a
            // null array throws ArgumentNullException from string.Join.
            strb.AppendFormat(" {0}={1}",      Constant.ParamCodes, string.Join(",", codes));
            strb.AppendFormat(" {0}={1}",      Constant.ParamStartDate,  start.ToString(Constant.DefaultDateFormat));
            strb.AppendFormat(" {0}={1}",      Constant.ParamEndDate,    end.ToString(Constant.DefaultDateFormat));
            strb.AppendFormat(" {0}={1}",      Constant.ParamIndexCode,  aimIndexCode);
            // The cycle's integer value is written last.
            strb.AppendFormat(" {0}={1}",      Constant.ParamCircle,     (int)circle);

            // The only difference from the unrestricted command is the codes pair.
            return strb.ToString();
        }

        #endregion 报表查询

        /// <summary>
        /// Sends a function command to the Index service and reads the reply as an array of
        /// doubles. Any exception is caught and logged, and null is returned in its place.
        /// </summary>
        private static double[] ExecFun(string cmd)
        {
            // Remains null whenever the request throws.
            double[] result = null;

            try
            {
                // Requestor.GetArray<double> performs the call; the element type passed here fixes
                // the type of the returned array.
                result = Requestor.GetArray<double>(cmd, Constant.CalIndexServiceName);
            }
            catch (Exception e)
            {
                // Logged at debug level under Module.CalIndex: a fixed server-side marker, a
                // newline, the exception message, another newline, then the stack trace.
                Log.DebugFormat(Module.CalIndex, "***服务端***{0}{1}{0}{2}", Environment.NewLine,
                    e.Message,
                    e.StackTrace);
            }

            // Either the service array or null; the exception is never rethrown.
            return result;
        }

        /// <summary>
        /// Sends a report command and reads the reply as a DataTable. The expected column names are
        /// joined with commas, so TSAnalysis sends "Code,Alpha,...,Treynor,TNDATE".
        /// </summary>
        private static System.Data.DataTable ExecRpt(string cmd, string[] returnColNames)
        {
            // Remains null if GetDataTable throws.
            System.Data.DataTable result = null;

            try
            {
                // Besides the command and the joined column names, the call passes the fixed
                // arguments "--", the service name, "F4" and false unchanged.
                result = Requestor.GetDataTable(cmd, string.Join(Constant.DefaultSpliterStr, returnColNames), "--", Constant.CalIndexServiceName, "F4", false);
            }
            catch (Exception e)
            {
                // Uses the same log format and module as ExecFun, so failures of functions and
                // reports look alike in the log.
                Log.DebugFormat(Module.CalIndex, "***服务端***{0}{1}{0}{2}", Environment.NewLine,
                    e.Message,
                    e.StackTrace);
            }

            // Returns the table, or null after a logged failure.
            return result;
        }

        /// <summary>
        /// Gives each of the six ReportType members its report name constant, which GetRptCmd
        /// writes after "rpt name=". A new ReportType member needs an entry here and in
        /// DicRptType2Cols.
        /// </summary>
        private static readonly Dictionary<ReportType, string> DicRptType2Name = new Dictionary<ReportType, string>()
        {
            { ReportType.TPAnalysis,    CustomQueryHelper.Constant.RPT_IndexTP },
            { ReportType.TSAnalysis,    CustomQueryHelper.Constant.RPT_IndexTS },
            { ReportType.FundRisk,      CustomQueryHelper.Constant.RPT_FundRisk },
            { ReportType.FundAbility,   CustomQueryHelper.Constant.RPT_FundAbility },
            { ReportType.FundCorps,     CustomQueryHelper.Constant.RPT_FundCorps },
            { ReportType.FundCorpOwnFunds, CustomQueryHelper.Constant.RPT_FundCorpOwnFunds },
        };

        /// <summary>
        /// Gives each of the six ReportType members its expected return column list, which
        /// QueryReport reads before calling ExecRpt.
        /// </summary>
        private static readonly Dictionary<ReportType, string[]> DicRptType2Cols = new Dictionary<ReportType, string[]>()
        {
            { ReportType.TPAnalysis,    CustomQueryHelper.Constant.TPAnalysisReturnCols },
            { ReportType.TSAnalysis,    CustomQueryHelper.Constant.TSAnalysisReturnCols },
            { ReportType.FundRisk,      CustomQueryHelper.Constant.FundRiskReturnCols },
            { ReportType.FundAbility,   CustomQueryHelper.Constant.FundAbilityReturnCols },
            { ReportType.FundCorps,     CustomQueryHelper.Constant.FundCorpsReturnCols },
            { ReportType.FundCorpOwnFunds, CustomQueryHelper.Constant.FundCorpsOwnFundsReturnCols },
        };

        #endregion Helper Method

        /// <summary>
        /// 报告类型
        /// </summary>
        public enum ReportType
        {
            /// <summary>
            /// 业绩归因分析
            /// </summary>
            TPAnalysis,

            /// <summary>
            /// 具体指数指标分析
            /// </summary>
            TSAnalysis,

            /// <summary>
            /// 基金绝对风险收益指标分析
            /// </summary>
            FundRisk,

            /// <summary>
            /// 基金能力指标式分析
            /// </summary>
            FundAbility,

            /// <summary>
            /// 基金公司绩效评估
            /// </summary>
            FundCorps,

            /// <summary>
            /// 基金公司业绩评估
            /// </summary>
            FundCorpOwnFunds
        }
    }
}

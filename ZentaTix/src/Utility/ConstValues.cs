/*
 * Holds the fixed configuration of the index analysis module and a few helpers built on it.
 * AnalysisTreeData lays out nine analyses under two category nodes. Each AnalysisType then keys
 * parallel maps: whether the analysis is a time series, which columns its parent and sub grids
 * show, and which computed columns it needs. GetTableName turns an analysis and a period into
 * source table names paired with their field lists from DicSourceFields. The Get*Indicaros methods
 * caption the time-series grid columns by position, and the export helpers build a default Excel
 * file name from an analysis index and write a grid to the path the user confirms.
 */
using System.Collections.Generic;
using System.IO;
using DevExpress.XtraGrid;
using CyriTo;
using LanraVel;
using ZentaTix.Models;
using System.Drawing;
using TorroVan;
using DevExpress.XtraGrid.Columns;
using System.Windows.Forms;
using Constant = ZentaTix.Utility.CustomQueryHelper.Constant;

namespace ZentaTix.Utility
{
    /// <summary>
    /// Every member is static. Consts are fixed at compile time, so their order in the file does
    /// not matter; the Table_* names, for instance, are used well above their declarations. Static
    /// readonly initializers, by contrast, run top to bottom the first time the class is touched. A
    /// readonly field may therefore only read readonly fields declared above it, which is why App
    /// precedes FdfFilePath and the three shared field arrays precede DicSourceFields.
    /// </summary>
    public class ConstValues
    {
        /// <summary>
        /// Joined under App.MdataDir to form the folder part of FdfFilePath, so renaming it changes
        /// where the PDF path points.
        /// </summary>
        public const string ModuleName = "ZentaTix";
        /// <summary>
        /// Taken unchanged, spaces included, as the last segment of FdfFilePath.
        /// </summary>
        public const string PdfFileName = "Algorithm Descriptions.pdf";

        public const string ImgFileName = "icon2.png";
        public const string ImgFolderName = "PelriVex.FM.MacroIndustry";

        public const string ModuleFloder = "IndexAnalysis";

        public const string BindTypeCategoryName = "Category";
        public const string BindTypeEntityName = "Entity";

        public const int PageSize = 10000;

        /// <summary>
        /// Captions of the "01" and "02" category nodes in AnalysisTreeData. GetExportFileName
        /// writes the same text after the underscore, as in 交易特征_时点时段分析 for index 0.
        /// </summary>
        public const string TPAnalysisCategory = "时点时段分析";
        public const string TSAnalysisCategory = "时间序列分析";

        /// <summary>
        /// Analysis0 to Analysis8 caption the nine leaf nodes in tree order, and they line up with
        /// export indices 0 to 8 in GetExportFileName. The time-series captions repeat earlier
        /// ones: Analysis6 equals Analysis0, Analysis7 equals Analysis1 and Analysis8 equals
        /// Analysis4. A caption alone therefore does not identify an analysis; the node code or the
        /// AnalysisType does.
        /// </summary>
        public const string Analysis0 = "交易特征";
        public const string Analysis1 = "财务特征";
        public const string Analysis2 = "收益特征";
        public const string Analysis3 = "风险特征";
        public const string Analysis4 = "风险收益比";
        public const string Analysis5 = "指数成份";
        public const string Analysis6 = "交易特征";
        public const string Analysis7 = "财务特征";
        public const string Analysis8 = "风险收益比";

        /// <summary>
        /// Resolved once through ServiceHelper during type initialization, not on each use.
        /// FdfFilePath reads App.MdataDir in that same initialization pass, so App has to stay
        /// declared above it.
        /// </summary>
        public static readonly IApp App = ServiceHelper.GetService<IApp>();
        /// <summary>
        /// Full path of the algorithm description PDF, as
        /// MdataDir\ZentaTix\&lt;PdfFileName&gt;, with the platform's separators (the file is handed to the
        /// system to open, where no backslash mapping applies).
        /// </summary>
        public static readonly string FdfFilePath = Path.Combine(Path.Combine(App.MdataDir, ModuleName), PdfFileName).Replace('\\', Path.DirectorySeparatorChar);
        public static readonly Size ImgSize = new Size(16, 16);

        /// <summary>
        /// A two-level tree stored as a flat list. Category rows "01" and "02" pass "0" as their
        /// third argument and -1 where leaves pass an analysis. Each leaf passes its category's
        /// code as the third argument, a four-digit code that starts with that category code, and
        /// its AnalysisType cast to int. Leaves 0101 to 0106 are the six time-point analyses and
        /// 0201 to 0203 the three time-series ones, the same split DicThisAnalysisIsTimeSeriser
        /// records. A new leaf also needs entries in the AnalysisType-keyed maps below, because
        /// their indexers throw on a missing key.
        /// </summary>
        public static readonly List<BindingType> AnalysisTreeData = new List<BindingType>()
                                                               {
                                                                   new BindingType("01", TPAnalysisCategory, "0", "1", -1, "1"),
                                                                   new BindingType("0101", Analysis0, "01", "0",
                                                                                   (int) AnalysisType.
                                                                                             TradeTimePointAnalysis,
                                                                                   "0"),
                                                                   new BindingType("0102", Analysis1, "01", "0",
                                                                                   (int) AnalysisType.
                                                                                             FinanceTimePointAnalysis,
                                                                                   "0"),
                                                                   new BindingType("0103", Analysis2, "01", "0",
                                                                                   (int) AnalysisType.
                                                                                             ReturnTimePointAnalysis,
                                                                                   "0"),
                                                                   new BindingType("0104", Analysis3, "01", "0",
                                                                                   (int) AnalysisType.
                                                                                             RiskTimePointAnalysis,
                                                                                   "0"),
                                                                   new BindingType("0105", Analysis4, "01", "0",
                                                                                   (int) AnalysisType.
                                                                                             RiskRewardTimePointAnalysis
                                                                                   , "0"),
                                                                   new BindingType("0106", Analysis5, "01", "0",
                                                                                   (int) AnalysisType.
                                                                                             IndexComponentTimePointAnalysis
                                                                                   , "0"),
                                                                   new BindingType("02", TSAnalysisCategory, "0", "1", -1,
                                                                                   "1"),
                                                                   new BindingType("0201", Analysis6, "02", "0",
                                                                                   (int) AnalysisType.
                                                                                             TradeTimeSeriesAnalysis,
                                                                                   "0"),
                                                                   new BindingType("0202", Analysis7, "02", "0",
                                                                                   (int) AnalysisType.
                                                                                             FinanceTimeSeriesAnalysis,
                                                                                   "0"),
                                                                   new BindingType("0203", Analysis8, "02", "0",
                                                                                   (int) AnalysisType.
                                                                                             RiskRewardTimeSeriesAnalysis
                                                                                   , "0")
                                                               };

        /// <summary>
        /// Lists only trade tables: the time-point trade parent and sub tables plus the four
        /// time-series trade periods. Finance, return and component tables are not in it. Every
        /// name here is also a key of DicSourceFields and of the business-date map.
        /// </summary>
        public static readonly string[] StatisticsSource = new string[]
                                                      {
                                                          Table_TP_Trade_Parent, Table_TP_Trade_Sub,
                                                          Table_TS_TradeDaily_Parent,
                                                          Table_TS_TradeWeekly_Parent,
                                                          Table_TS_TradeMonthly_Parent,
                                                          Table_TS_TradeYearly_Parent
                                                      };


        /// <summary>
        /// True for exactly the three analyses under the "02" node and false for the six under
        /// "01". Indexing with an AnalysisType that is not listed throws KeyNotFoundException
        /// rather than returning false.
        /// </summary>
        public static readonly Dictionary<AnalysisType, bool> DicThisAnalysisIsTimeSeriser = new Dictionary
            <AnalysisType, bool>()
                                                                                       {
                                                                                           {
                                                                                               AnalysisType.
                                                                                                   TradeTimePointAnalysis
                                                                                               , false
                                                                                               },
                                                                                           {
                                                                                               AnalysisType.
                                                                                                   FinanceTimePointAnalysis
                                                                                               , false
                                                                                               },
                                                                                           {
                                                                                               AnalysisType.
                                                                                                   ReturnTimePointAnalysis
                                                                                               , false
                                                                                               },
                                                                                           {
                                                                                               AnalysisType.
                                                                                                   RiskTimePointAnalysis
                                                                                               , false
                                                                                               },
                                                                                           {
                                                                                               AnalysisType.
                                                                                                   RiskRewardTimePointAnalysis
                                                                                               , false
                                                                                               },
                                                                                           {
                                                                                               AnalysisType.
                                                                                                   IndexComponentTimePointAnalysis
                                                                                               , false
                                                                                               },
                                                                                           {
                                                                                               AnalysisType.
                                                                                                   TradeTimeSeriesAnalysis
                                                                                               , true
                                                                                               },
                                                                                           {
                                                                                               AnalysisType.
                                                                                                   FinanceTimeSeriesAnalysis
                                                                                               , true
                                                                                               },
                                                                                           {
                                                                                               AnalysisType.
                                                                                                   RiskRewardTimeSeriesAnalysis
                                                                                               , true
                                                                                               }
                                                                                       };

        //每张表对应的业务日期字段
        public static readonly Dictionary<string, string> DicSourceDateFieldName =
            new Dictionary<string, string>
                {
                    {Table_TP_Trade_Parent, "TDATE"},
                    {Table_TP_Trade_Sub, "TDATE"},
                    {Table_TP_Finance_Parent, "TDATE"},
                    {Table_TP_Finance_Sub, "TDATE"},
                    {Table_TP_ReturnDaily_Parent, "TNDATE"},
                    {Table_TP_ReturnWeekly_Parent, "TNDATE"},
                    {Table_TP_ReturnMonthly_Parent, "TNDATE"},
                    {Table_TP_ReturnYearly_Parent, "TNDATE"},
                    {Table_TP_Return_Sub, "TDATE"},
                    {Table_TP_Component_Parent, "TDATE"},
                    {Table_TP_Component_Sub, "TDATE"},
                    {Table_TS_FinanceDaily_Parent, "TNDATE"},
                    {Table_TS_FinanceWeekly_Parent, "TNDATE"},
                    {Table_TS_FinanceMonthly_Parent, "TNDATE"},
                    {Table_TS_FinanceYearly_Parent, "TNDATE"},
                    {Table_TS_TradeDaily_Parent, "ENDDATE"},
                    {Table_TS_TradeWeekly_Parent, "ENDDATE"},
                    {Table_TS_TradeMonthly_Parent, "ENDDATE"},
                    {Table_TS_TradeYearly_Parent, "ENDDATE"}
                };

        /// <summary>
        /// Built from the two private consts below. Because they are consts, their values are
        /// inlined at compile time, so using them before their declaration still yields the right
        /// text rather than null. Only the second caption is reused elsewhere, as the Beta
        /// indicator caption in GetRiskRewardIndicaros.
        /// </summary>
        public static readonly string[] PointChartAxesXCaptions = new string[]
                                                                      {
                                                                          PointChartAxesXFirst, PointChartAxesXSecond
                                                                      };

        /// <summary>
        /// Private and read only through PointChartAxesXCaptions, so changing it affects the first
        /// X axis caption and nothing else in this class.
        /// </summary>
        private const string PointChartAxesXFirst = "期间收益标准差[%]";

        /// <summary>
        /// Read both by PointChartAxesXCaptions and by GetRiskRewardIndicaros for the Beta column.
        /// Editing it relabels the chart axis and the indicator together.
        /// </summary>
        private const string PointChartAxesXSecond = "Beta值";

        /// <summary>
        /// Also the caption GetRiskRewardIndicaros gives the Constant.ColAveRR column, so the Y
        /// axis and that indicator always show the same words.
        /// </summary>
        public const string PointChartAxesYCaption = "期间平均收益率[%]";

        public const int IndicatorWidth = 45;
        #region Grid Fields

        /// <summary>
        /// Column lists for each analysis's parent grid. For analyses without computed columns, a
        /// list is the parent table's DicSourceFields list minus INDEXCODE. For example,
        /// TradeTimePointAnalysis keeps the other 13 names in their source order, and the two
        /// time-series lists equal TSTradeParentFields and TSFinanceParentFields entry for entry.
        /// For the Return, Risk and RiskReward analyses, a list is INDEXNAME and TNOC (TNDATE for
        /// the time series), followed by that analysis's computed columns from
        /// DicAnalysis2CalIndexFields in the same order, minus Code.
        /// </summary>
        public static readonly Dictionary<AnalysisType, string[]> DicParentGridFields = new Dictionary<AnalysisType, string[]>
                                                                                   {
                                                                                       {
                                                                                           AnalysisType.
                                                                                               FinanceTimePointAnalysis,
                                                                                           new string[]
                                                                                               {
                                                                                                   "INDEXNAME", "TDATE",
                                                                                                   "TNOC", "ER", "NR",
                                                                                                   "CDR", "CSR", "EPSA",
                                                                                                   "NAVPS", "RORONA",
                                                                                                   "DEC_TMC",
                                                                                                   "DEC_TFOTMV"
                                                                                               }
                                                                                           },
                                                                                       {
                                                                                           AnalysisType.
                                                                                               FinanceTimeSeriesAnalysis,
                                                                                           new string[]
                                                                                               {
                                                                                                   "TNDATE", "ER", "NR",
                                                                                                   "CDR", "CSR", "EPSA",
                                                                                                   "NAVPS", "RORONA",
                                                                                                   "TMC", "TFOTMV"
                                                                                               }
                                                                                           },
                                                                                       {
                                                                                           AnalysisType.
                                                                                               ReturnTimePointAnalysis,
                                                                                           new string[]
                                                                                               {
                                                                                                   "INDEXNAME", "TNOC",
                                                                                                   Constant.ColAveRR,
                                                                                                   Constant.ColAnnRR,
                                                                                                   Constant.ColAlpha,
                                                                                                   Constant.ColSharp,
                                                                                                   Constant.ColTreynor,
                                                                                                   Constant.ColJensen,
                                                                                                   Constant.ColRS
                                                                                               }
                                                                                           },
                                                                                       {
                                                                                           AnalysisType.
                                                                                               IndexComponentTimePointAnalysis,
                                                                                           new string[]
                                                                                               {
                                                                                                   "INDEXNAME", "TDATE",
                                                                                                   "TNOC", "NEW", "CHG",
                                                                                                   "DEC_ZSTVAL",
                                                                                                   "DEC_TFOTMV",
                                                                                                   "DEC_TMC",
                                                                                                   "DEC_CSHARE",
                                                                                                   "DEC_ISHARE"
                                                                                               }
                                                                                           },
                                                                                       {
                                                                                           AnalysisType.
                                                                                               RiskRewardTimePointAnalysis,
                                                                                           new string[]
                                                                                               {
                                                                                                   "INDEXNAME", "TNOC",
                                                                                                   Constant.ColAveRR,
                                                                                                   Constant.ColFR,
                                                                                                   Constant.ColAnnRR,
                                                                                                   Constant.ColAnnFR,
                                                                                                   Constant.ColBeta,
                                                                                                   Constant.ColCSD
                                                                                               }
                                                                                           },
                                                                                       {
                                                                                           AnalysisType.
                                                                                               RiskRewardTimeSeriesAnalysis,
                                                                                           new string[]
                                                                                               {
                                                                                                   "TNDATE",
                                                                                                   Constant.ColAveRR,
                                                                                                   Constant.ColFR,
                                                                                                   Constant.ColAnnRR,
                                                                                                   Constant.ColAnnFR,
                                                                                                   Constant.ColAlpha,
                                                                                                   Constant.ColBeta,
                                                                                                   Constant.ColRS,
                                                                                                   Constant.ColNSR,
                                                                                                   Constant.ColSharp,
                                                                                                   Constant.ColTreynor,
                                                                                                   Constant.ColJensen
                                                                                               }
                                                                                           },
                                                                                       {
                                                                                           AnalysisType.
                                                                                               RiskTimePointAnalysis,
                                                                                           new string[]
                                                                                               {
                                                                                                   "INDEXNAME", "TNOC",
                                                                                                   Constant.ColFR,
                                                                                                   Constant.ColAnnFR,
                                                                                                   Constant.ColBeta,
                                                                                                   Constant.ColNSR,
                                                                                                   Constant.ColRS
                                                                                               }
                                                                                           },
                                                                                       {
                                                                                           AnalysisType.
                                                                                               TradeTimePointAnalysis,
                                                                                           new string[]
                                                                                               {"INDEXNAME", "TDATE", "TNOC", "NEW", "FIZDF", "TEZDF", "THZDF", "DEC_QJZDF", "TVOL", "TVAL", "HUANSHOU", "ZHIBIAO", "AVGNEW"}
                                                                                           },
                                                                                       {
                                                                                           AnalysisType.
                                                                                               TradeTimeSeriesAnalysis,
                                                                                           new string[]
                                                                                               {
                                                                                                   "ENDDATE", "OPEN",
                                                                                                   "HIGH", "LOW", "NEW",
                                                                                                   "DEC_QJZDF", "DEC_TVOL",
                                                                                                   "DEC_TVAL",
                                                                                                   "DEC_HUANSHOU",
                                                                                                   "DEC_LIUDONG"
                                                                                               }
                                                                                           }
                                                                                   };

        /// <summary>
        /// Column lists for each analysis's sub grid. The time-point Trade, Finance and Component
        /// lists equal their sub tables' DicSourceFields lists. Return and Risk append their
        /// computed columns, in DicAnalysis2CalIndexFields order without Code, after SECINDEXR. The
        /// three time-series entries hold a one-element array containing an empty string, while
        /// RiskRewardTimePointAnalysis maps to null. Code reading this map therefore meets both
        /// forms, never a missing key, for any of the nine analyses.
        /// </summary>
        public static readonly Dictionary<AnalysisType, string[]> DicSubGridFields = new Dictionary<AnalysisType, string[]>
                                                                                {
                                                                                    {
                                                                                        AnalysisType.
                                                                                            FinanceTimePointAnalysis,
                                                                                        new string[]
                                                                                            {
                                                                                                "SECURITYCODE",
                                                                                                "SECURITYNAME", "TDATE",
                                                                                                "PE", "PB", "PCFJXJLL",
                                                                                                "PS",
                                                                                                "EPSFULLYDILUTED",
                                                                                                "PARENTBVPS",
                                                                                                "ROEFULLYDILUTED",
                                                                                                "DEC_ZSZ", "DEC_LTSZ"
                                                                                            }
                                                                                        },
                                                                                    {
                                                                                        AnalysisType.
                                                                                            FinanceTimeSeriesAnalysis,
                                                                                        new string[]
                                                                                            {
                                                                                                ""
                                                                                            }
                                                                                        },
                                                                                    {
                                                                                        AnalysisType.
                                                                                            ReturnTimePointAnalysis,
                                                                                        new string[]
                                                                                            {
                                                                                                "SECURITYCODE",
                                                                                                "SECURITYNAME",
                                                                                                "SECINDEXR",
                                                                                                Constant.ColAveRR,
                                                                                                Constant.ColAnnRR,
                                                                                                Constant.ColAlpha,
                                                                                                Constant.ColSharp,
                                                                                                Constant.ColTreynor,
                                                                                                Constant.ColJensen,
                                                                                                Constant.ColRS
                                                                                            }
                                                                                        },
                                                                                    {
                                                                                        AnalysisType.
                                                                                            IndexComponentTimePointAnalysis,
                                                                                        new string[]
                                                                                            {
                                                                                                "SECURITYCODE",
                                                                                                "SECURITYNAME", "TDATE",
                                                                                                "NEW", "CHG", "SECINDEXR",
                                                                                                "TCOP",
                                                                                                "DEC_LIUSHI",
                                                                                                "DEC_ZONGSHI",
                                                                                                "DEC_CSHARE",
                                                                                                "DEC_ISHARE"
                                                                                            }
                                                                                        },
                                                                                    {
                                                                                        AnalysisType.
                                                                                            RiskRewardTimePointAnalysis
                                                                                            ,
                                                                                        null
                                                                                        },
                                                                                    {
                                                                                        AnalysisType.
                                                                                            RiskRewardTimeSeriesAnalysis,
                                                                                        new string[]
                                                                                            {
                                                                                                ""
                                                                                            }
                                                                                        },
                                                                                    {
                                                                                        AnalysisType.
                                                                                            RiskTimePointAnalysis
                                                                                            ,
                                                                                        new string[]
                                                                                            {
                                                                                                "SECURITYCODE",
                                                                                                "SECURITYNAME",
                                                                                                "SECINDEXR",
                                                                                                Constant.ColFR,
                                                                                                Constant.ColAnnFR,
                                                                                                Constant.ColBeta,
                                                                                                Constant.ColNSR,
                                                                                                Constant.ColRS
                                                                                            }
                                                                                        },
                                                                                    {
                                                                                        AnalysisType.
                                                                                            TradeTimePointAnalysis,
                                                                                        new string[]
                                                                                            {
                                                                                                "SECURITYCODE",
                                                                                                "SECURITYNAME", "TDATE",
                                                                                                "NEW", "FIZDF", "TEZDF",
                                                                                                "THZDF",
                                                                                                "DEC_QJZDF", "TVOL",
                                                                                                "TVALCNY", "HUANSHOU",
                                                                                                "ZHIBIAO", "AVGNEW"
                                                                                            }
                                                                                        },
                                                                                    {
                                                                                        AnalysisType.
                                                                                            TradeTimeSeriesAnalysis,
                                                                                        new string[]
                                                                                            {
                                                                                                ""
                                                                                            }
                                                                                        }
                                                                                };

        /// <summary>
        /// One array instance shared by all four period return tables in DicSourceFields. Arrays
        /// are reference types, so changing an element through any of those keys, or through a
        /// dictionary returned by GetTableName, changes it for all four. It must stay declared
        /// above DicSourceFields: static readonly initializers run in textual order, and moved
        /// below, DicSourceFields would store null for these keys.
        /// </summary>
        private static readonly string[] TPReturnParentFields = new string[] {"INDEXCODE", "TNDATE", "INDEXNAME", "TNOC"};

        /// <summary>
        /// Holds the same names in the same order as DicParentGridFields[TradeTimeSeriesAnalysis],
        /// but as a separate array. Editing one leaves the other unchanged, and GetTradeIndicaros
        /// reads positions from the grid list, not from this one.
        /// </summary>
        private static readonly string[] TSTradeParentFields = new string[]
                                                                   {
                                                                       "ENDDATE", "OPEN", "HIGH", "LOW", "NEW",
                                                                       "DEC_QJZDF", "DEC_TVOL",
                                                                       "DEC_TVAL", "DEC_HUANSHOU",
                                                                       "DEC_LIUDONG"
                                                                   };

        /// <summary>
        /// Shared by the four time-series finance tables. It matches
        /// DicParentGridFields[FinanceTimeSeriesAnalysis] entry for entry while being a separate
        /// array, so a column change has to be made in both to keep grid columns and source fields
        /// aligned. Like the other shared arrays, it must stay above DicSourceFields.
        /// </summary>
        private static readonly string[] TSFinanceParentFields = new string[]
                                                                     {
                                                                         "TNDATE", "ER", "NR", "CDR", "CSR",
                                                                         "EPSA", "NAVPS", "RORONA", "TMC",
                                                                         "TFOTMV"
                                                                     };

        /// <summary>
        /// Maps each of 19 source table names to its field list, and is the lookup GetTableName
        /// relies on; that method throws KeyNotFoundException for any name missing here. The key
        /// set is the same 19 tables as the business-date map above, so a new table needs an entry
        /// in both. Every time-point parent list starts with BasicParentTablePK and every
        /// time-point sub list with BasicSubTablePK, while the time-series lists carry neither key
        /// column.
        /// </summary>
        public static readonly Dictionary<string, IEnumerable<string>> DicSourceFields =
            new Dictionary<string, IEnumerable<string>>
                {
                    {
                        Table_TP_Trade_Parent, new[]
                                                   {
                                                       "INDEXCODE", "INDEXNAME", "TDATE", "TNOC", "NEW", "FIZDF", "TEZDF", "THZDF", "DEC_QJZDF", "TVOL", "TVAL", "HUANSHOU", "ZHIBIAO", "AVGNEW"
                                                   }
                    },
                    {
                        Table_TP_Trade_Sub, new[]
                                                {
                                                    "SECURITYCODE", "SECURITYNAME", "TDATE", "NEW", "FIZDF", "TEZDF", "THZDF", "DEC_QJZDF", "TVOL", "TVALCNY", "HUANSHOU", "ZHIBIAO", "AVGNEW"
                                                }
                    },
                    {
                        Table_TP_Finance_Parent, new[]
                                                     {
                                                         "INDEXCODE", "INDEXNAME", "TDATE", "TNOC",
                                                         "ER", "NR", "CDR", "CSR", "EPSA",
                                                         "NAVPS", "RORONA", "DEC_TMC",
                                                         "DEC_TFOTMV"
                                                     }
                    },
                    {
                        Table_TP_Finance_Sub, new[]
                                                  {
                                                      "SECURITYCODE", "SECURITYNAME", "TDATE", "PE",
                                                      "PB", "PCFJXJLL", "PS", "EPSFULLYDILUTED",
                                                      "PARENTBVPS", "ROEFULLYDILUTED", "DEC_ZSZ", "DEC_LTSZ"
                                                  }
                    },
                    {
                        Table_TP_ReturnDaily_Parent, TPReturnParentFields
                    },
                    {
                        Table_TP_ReturnWeekly_Parent, TPReturnParentFields
                    },
                    {
                        Table_TP_ReturnMonthly_Parent, TPReturnParentFields
                    },
                    {
                        Table_TP_ReturnYearly_Parent, TPReturnParentFields
                    },
                    {
                        Table_TP_Return_Sub, new[]
                                                 {
                                                     "SECURITYCODE", "SECURITYNAME", "SECINDEXR"
                                                 }
                    },
                    {
                        Table_TP_Component_Parent, new[]
                                                       {
                                                           "INDEXCODE", "INDEXNAME", "TDATE", "TNOC", "NEW", "CHG", "DEC_ZSTVAL", "DEC_TFOTMV", "DEC_TMC", "DEC_CSHARE", "DEC_ISHARE"
                                                       }
                    },
                    {
                        Table_TP_Component_Sub, new[]
                                                    {
                                                        "SECURITYCODE", "SECURITYNAME", "TDATE", "NEW", "CHG", "SECINDEXR", "TCOP", "DEC_LIUSHI", "DEC_ZONGSHI", "DEC_CSHARE", "DEC_ISHARE"
                                                    }
                    },
                    {
                        Table_TS_TradeDaily_Parent, TSTradeParentFields
                    },
                    {
                        Table_TS_TradeWeekly_Parent, TSTradeParentFields
                    },
                    {
                        Table_TS_TradeMonthly_Parent, TSTradeParentFields
                    },
                    {
                        Table_TS_TradeYearly_Parent, TSTradeParentFields
                    },
                    {
                        Table_TS_FinanceDaily_Parent, TSFinanceParentFields
                    },
                    {
                        Table_TS_FinanceWeekly_Parent, TSFinanceParentFields
                    },
                    {
                        Table_TS_FinanceMonthly_Parent, TSFinanceParentFields
                    },
                    {
                        Table_TS_FinanceYearly_Parent, TSFinanceParentFields
                    }
                };

        //用于计算的指标
        public static readonly Dictionary<AnalysisType, string[]> DicAnalysis2CalIndexFields =
            new Dictionary<AnalysisType, string[]>
                {
                    {AnalysisType.TradeTimePointAnalysis, null},
                    {AnalysisType.FinanceTimePointAnalysis, null},
                    {
                        AnalysisType.ReturnTimePointAnalysis,
                        new[]
                            {
                                "Code", Constant.ColAveRR, Constant.ColAnnRR, Constant.ColAlpha,
                                Constant.ColSharp, Constant.ColTreynor, Constant.ColJensen, Constant.ColRS
                            }
                        },
                    {
                        AnalysisType.RiskTimePointAnalysis,
                        new[]
                            {
                                "Code", Constant.ColFR, Constant.ColAnnFR, Constant.ColBeta,
                                Constant.ColNSR, Constant.ColRS
                            }
                        },
                    {
                        AnalysisType.RiskRewardTimePointAnalysis,
                        new[]
                            {
                                "Code", Constant.ColAveRR, Constant.ColFR, Constant.ColAnnRR, Constant.ColAnnFR,
                                Constant.ColBeta, Constant.ColCSD
                            }
                        },
                    {AnalysisType.IndexComponentTimePointAnalysis, null},
                    {AnalysisType.TradeTimeSeriesAnalysis, null},
                    {AnalysisType.FinanceTimeSeriesAnalysis, null},
                    {
                        AnalysisType.RiskRewardTimeSeriesAnalysis,
                        new[]
                            {
                                "Code", Constant.ColAveRR, Constant.ColFR, Constant.ColAnnRR, Constant.ColAnnFR, Constant.ColAlpha,
                                Constant.ColBeta, Constant.ColRS, Constant.ColNSR,
                                Constant.ColSharp, Constant.ColTreynor, Constant.ColJensen
                            }
                        }
                };

        #endregion

        #region Source

        /// <summary>
        /// First entry of every time-point parent list in DicSourceFields, and absent from every
        /// DicParentGridFields list. It is listed among the source fields but never shown as a
        /// parent grid column.
        /// </summary>
        public const string BasicParentTablePK = "INDEXCODE";
        /// <summary>
        /// First entry of every time-point sub list in DicSourceFields. Unlike the parent key, it
        /// is also the first column of each sub grid list other than the null and empty-string
        /// entries.
        /// </summary>
        public const string BasicSubTablePK = "SECURITYCODE";


        public const string IndexTreeSourceName = "ISPE_BLOCKTREE";

        /// <summary>
        /// Time-point trade parent and sub tables, selected together for TradeTimePointAnalysis
        /// whatever the circle. Both use TDATE as their business date, and both also appear in
        /// StatisticsSource.
        /// </summary>
        public const string Table_TP_Trade_Parent = "ISPE_SHIDIANJYTZ1";
        public const string Table_TP_Trade_Sub = "ISPE_SHIDIANJYTZCFGMX1";

        /// <summary>
        /// Time-point finance parent and sub tables, also selected without regard to circle. Their
        /// DicSourceFields lists reappear as the FinanceTimePointAnalysis grid columns, with only
        /// INDEXCODE dropped on the parent side.
        /// </summary>
        public const string Table_TP_Finance_Parent = "ISPE_SHIDIANCWTZ";
        public const string Table_TP_Finance_Sub = "ISPE_SHIDIANCWTZCF";

        /// <summary>
        /// One return parent table per period, chosen in GetTableName by CircleType. The Return,
        /// Risk and RiskReward time-point analyses all share these four tables and the single sub
        /// table below. These parents date their rows by TNDATE, while the sub table uses TDATE.
        /// </summary>
        public const string Table_TP_ReturnDaily_Parent = "ISPE_SHIDIANSYTZRI";
        public const string Table_TP_ReturnWeekly_Parent = "ISPE_SHIDIANSYTZZHOU";
        public const string Table_TP_ReturnMonthly_Parent = "ISPE_SHIDIANSYTZYUE";
        public const string Table_TP_ReturnYearly_Parent = "ISPE_SHIDIANSYTZNIAN";
        /// <summary>
        /// The one sub table for every return period. Its field list holds only SECURITYCODE,
        /// SECURITYNAME and SECINDEXR; the further Return and Risk sub grid columns are the
        /// computed ones.
        /// </summary>
        public const string Table_TP_Return_Sub = "ISPE_SHIDIANSYTZCFG";
        /// <summary>
        /// Index component parent and sub tables, selected together for
        /// IndexComponentTimePointAnalysis regardless of circle.
        /// </summary>
        public const string Table_TP_Component_Parent = "ISPE_SHIDIANZSCF";
        public const string Table_TP_Component_Sub = "ISPE_SHIDIANZSCFCF";

        /// <summary>
        /// Time-series finance tables, one per period, with no sub table, so GetTableName returns
        /// only a parent for FinanceTimeSeriesAnalysis. All four date their rows by TNDATE and
        /// share TSFinanceParentFields.
        /// </summary>
        public const string Table_TS_FinanceDaily_Parent = "ISPE_SHIJIANCWTZRI";
        public const string Table_TS_FinanceWeekly_Parent = "ISPE_SHIJIANCWTZZHOU";
        public const string Table_TS_FinanceMonthly_Parent = "ISPE_SHIJIANCWTZYUE";
        public const string Table_TS_FinanceYearly_Parent = "ISPE_SHIJIANCWTZNIAN";

        /// <summary>
        /// Time-series trade tables, one per period, also parent-only. Their business date field is
        /// ENDDATE, which is also column 0 of the trade time-series grid that GetTradeIndicaros
        /// skips.
        /// </summary>
        public const string Table_TS_TradeDaily_Parent = "ISPE_SHIJIANJYTZRI1";
        public const string Table_TS_TradeWeekly_Parent = "ISPE_SHIJIANJYTZZHOU1";
        public const string Table_TS_TradeMonthly_Parent = "ISPE_SHIJIANJYTZYUE1";
        public const string Table_TS_TradeYearly_Parent = "ISPE_SHIJIANJYTZNIAN1";

        /// <summary>
        /// Resolves an analysis and period into a new dictionary from table name to its
        /// DicSourceFields list. The parent table is added first and the sub table second when
        /// there is one. Among the time-point analyses, only Return, Risk and RiskReward look at
        /// circle, to pick the return parent. Trade and finance time series yield only a parent.
        /// RiskRewardTimeSeriesAnalysis, and any AnalysisType value without a case, yields an empty
        /// dictionary.
        /// </summary>
        public static Dictionary<string, IEnumerable<string>> GetTableName(AnalysisType analysisType, CircleType circle)
        {
            // Capacity 2 because at most one parent and one sub table are ever added.
            Dictionary<string, IEnumerable<string>> dic = new Dictionary<string, IEnumerable<string>>(2);
            // An empty string marks "no table". The IsNullOrEmpty checks at the end rely on it, so
            // a branch that sets neither name returns an empty dictionary instead of failing.
            string No1Name = string.Empty;
            string No2Name = string.Empty;
            switch (analysisType)
            {
                case AnalysisType.TradeTimePointAnalysis:
                    No1Name = Table_TP_Trade_Parent;
                    No2Name = Table_TP_Trade_Sub;
                    break;
                case AnalysisType.FinanceTimePointAnalysis:
                    No1Name = Table_TP_Finance_Parent;
                    No2Name = Table_TP_Finance_Sub;
                    break;
                // Three analyses fall through to one branch. They read the same return tables and
                // differ only in their grid and computed columns.
                case AnalysisType.ReturnTimePointAnalysis:
                case AnalysisType.RiskTimePointAnalysis:
                case AnalysisType.RiskRewardTimePointAnalysis:
                    // Example: ReturnTimePointAnalysis with CircleType.周 gives
                    // ISPE_SHIDIANSYTZZHOU mapped to TPReturnParentFields, then
                    // ISPE_SHIDIANSYTZCFG mapped to SECURITYCODE, SECURITYNAME and SECINDEXR. A
                    // circle outside the four listed cases falls back to the daily table.
                    switch (circle)
                    {
                        case CircleType.日:
                            No1Name = Table_TP_ReturnDaily_Parent;
                            break;
                        case CircleType.周:
                            No1Name = Table_TP_ReturnWeekly_Parent;
                            break;
                        case CircleType.月:
                            No1Name = Table_TP_ReturnMonthly_Parent;
                            break;
                        case CircleType.年:
                            No1Name = Table_TP_ReturnYearly_Parent;
                            break;
                        default:
                            No1Name = Table_TP_ReturnDaily_Parent;
                            break;
                    }
                    // Set once after the period switch, so all four return periods share the same
                    // sub table.
                    No2Name = Table_TP_Return_Sub;
                    break;
                case AnalysisType.IndexComponentTimePointAnalysis:
                    No1Name = Table_TP_Component_Parent;
                    No2Name = Table_TP_Component_Sub;
                    break;
                // Sets No1Name only, so No2Name stays empty and the result holds one entry. A
                // circle outside the four listed cases falls back to the daily trade table.
                case AnalysisType.TradeTimeSeriesAnalysis:
                    switch (circle)
                    {
                        case CircleType.日:
                            No1Name = Table_TS_TradeDaily_Parent;
                            break;
                        case CircleType.周:
                            No1Name = Table_TS_TradeWeekly_Parent;
                            break;
                        case CircleType.月:
                            No1Name = Table_TS_TradeMonthly_Parent;
                            break;
                        case CircleType.年:
                            No1Name = Table_TS_TradeYearly_Parent;
                            break;
                        default:
                            No1Name = Table_TS_TradeDaily_Parent;
                            break;
                    }
                    break;
                // Same period selection for finance time series: parent only, with the daily table
                // as the fallback.
                case AnalysisType.FinanceTimeSeriesAnalysis:
                    switch (circle)
                    {
                        case CircleType.日:
                            No1Name = Table_TS_FinanceDaily_Parent;
                            break;
                        case CircleType.周:
                            No1Name = Table_TS_FinanceWeekly_Parent;
                            break;
                        case CircleType.月:
                            No1Name = Table_TS_FinanceMonthly_Parent;
                            break;
                        case CircleType.年:
                            No1Name = Table_TS_FinanceYearly_Parent;
                            break;
                        default:
                            No1Name = Table_TS_FinanceDaily_Parent;
                            break;
                    }
                    break;
                // Selects no table, so both names stay empty and the caller receives an empty
                // dictionary.
                case AnalysisType.RiskRewardTimeSeriesAnalysis:
                    break;
            }

            // Skips an unset slot; without this check DicSourceFields[""] would throw
            // KeyNotFoundException. Every name assigned in the switch is a key of DicSourceFields,
            // so the lookup succeeds in every branch shown.
            if (!string.IsNullOrEmpty(No1Name))
                dic.Add(No1Name, DicSourceFields[No1Name]);

            // Added after the parent. No branch sets the two names to the same table, so this Add
            // never meets a duplicate key.
            if (!string.IsNullOrEmpty(No2Name))
                dic.Add(No2Name, DicSourceFields[No2Name]);

            // May be empty. The dictionary is new on each call, but its values are the same array
            // instances held in DicSourceFields.
            return dic;
        }
        #endregion
        #region IndicatorComputer

        #region GetFinanceIndicaros

        /// <summary>
        /// Builds nine indicator entries for the finance time-series view. It pairs positions 1 to
        /// 9 of DicParentGridFields[FinanceTimeSeriesAnalysis] with captions, skipping position 0,
        /// TNDATE, the date column.
        /// </summary>
        public static IndicatorBaseInfo[] GetFinanceIndicaros()
        {
            // Strictly positional: fields[1] is ER and gets the first caption, while fields[8] is
            // TMC and gets the total market value caption in 亿. Inserting or reordering names in
            // that grid list shifts captions onto the wrong columns, and cutting it below ten
            // entries makes this method throw IndexOutOfRangeException.
            var fields = DicParentGridFields[AnalysisType.FinanceTimeSeriesAnalysis];
            // A new array is returned on every call, so a caller may keep or modify it without
            // affecting later calls.
            return new IndicatorBaseInfo[] 
                       {
                           new IndicatorBaseInfo(fields[1], "市盈率"), 
                           new IndicatorBaseInfo(fields[2], "市净率"), 
                           new IndicatorBaseInfo(fields[3], "市现率"),
                           new IndicatorBaseInfo(fields[4], "市销率"), 
                           new IndicatorBaseInfo(fields[5], "每股收益"), 
                           new IndicatorBaseInfo(fields[6], "每股净资产"),
                           new IndicatorBaseInfo(fields[7], "净资产收益率[%]"),
                           new IndicatorBaseInfo(fields[8], "总市值[亿]"), 
                           new IndicatorBaseInfo(fields[9], "流通市值[亿]") 
                       };
        }
        #endregion
        #region GetTradeIndicaros

        /// <summary>
        /// Same positional scheme over DicParentGridFields[TradeTimeSeriesAnalysis]: ENDDATE at
        /// index 0 is skipped, and OPEN through DEC_LIUDONG are labelled in order.
        /// </summary>
        public static IndicatorBaseInfo[] GetTradeIndicaros()
        {
            // For example, fields[4] is NEW and is captioned as the closing level, and fields[6]
            // is DEC_TVOL, captioned as interval volume in millions. The list must keep its ten
            // entries in this order.
            var fields = DicParentGridFields[AnalysisType.TradeTimeSeriesAnalysis];
            return new IndicatorBaseInfo[]
                       {
                           new IndicatorBaseInfo(fields[1], "开盘点位"),
                           new IndicatorBaseInfo(fields[2], "最高点位"),
                           new IndicatorBaseInfo(fields[3], "最低点位"),
                           new IndicatorBaseInfo(fields[4], "收盘点位"),
                           new IndicatorBaseInfo(fields[5], "区间涨跌幅[%]"),
                           new IndicatorBaseInfo(fields[6], "区间成交量[百万]"),
                           new IndicatorBaseInfo(fields[7], "区间成交金额[百万]"),
                           new IndicatorBaseInfo(fields[8], "区间换手率[%]"),
                           new IndicatorBaseInfo(fields[9], "流动性指标")
                       };
        }
        #endregion
        #region GetRiskRewardIndicaros

        /// <summary>
        /// Labels indices 1 to 11 of the RiskRewardTimeSeriesAnalysis grid list, skipping TNDATE at
        /// index 0. That list has twelve entries, so fields[11] is its last element.
        /// </summary>
        public static IndicatorBaseInfo[] GetRiskRewardIndicaros()
        {
            // fields[1] is Constant.ColAveRR and reuses PointChartAxesYCaption; fields[6] is
            // Constant.ColBeta and reuses PointChartAxesXSecond. The literal captions follow
            // ColFR, ColAnnRR, ColAnnFR, ColAlpha, then ColRS, ColNSR, ColSharp, ColTreynor and
            // ColJensen, in exactly the grid list's order.
            var fields = DicParentGridFields[AnalysisType.RiskRewardTimeSeriesAnalysis];
            return new IndicatorBaseInfo[]
                       {
                           new IndicatorBaseInfo(fields[1], PointChartAxesYCaption),
                           new IndicatorBaseInfo(fields[2], "期间收益率标准差[%]"),
                           new IndicatorBaseInfo(fields[3], "年化收益率[%]"),
                           new IndicatorBaseInfo(fields[4], "年化波动率[%]"),
                           new IndicatorBaseInfo(fields[5], "Alpha[%]"),
                           new IndicatorBaseInfo(fields[6], PointChartAxesXSecond),
                           new IndicatorBaseInfo(fields[7], "R-Square"),
                           new IndicatorBaseInfo(fields[8], "非系统风险"),
                           new IndicatorBaseInfo(fields[9], "Sharpe[%]"),
                           new IndicatorBaseInfo(fields[10], "Treynor[%]"),
                           new IndicatorBaseInfo(fields[11], "Jensen[%]")
                       };
        }
        #endregion
        #endregion
        #region ExportExcelFile

        /// <summary>
        /// Full default path for an export: the name from GetExportFileName plus .xlsx, inside
        /// Authentication.UserInfoDir. Example: index 3 gives UserInfoDir joined with
        /// 风险特征_时点时段分析.xlsx.
        /// </summary>
        internal static string GetExportExcelFileName(int CurrAnalysis)
        {
            // Appends .xlsx to whatever comes back, even an empty string. An index outside 0 to 8
            // therefore yields a file named just ".xlsx" in that folder.
            string fileName = GetExportFileName(CurrAnalysis) + ".xlsx";
            return Path.Combine(Authentication.UserInfoDir, fileName);
        }

        /// <summary>
        /// Maps an analysis index to a name of the form analysis caption, underscore, category
        /// caption, following the leaf order of AnalysisTreeData. Indices 0 to 5 pair Analysis0 to
        /// Analysis5 with TPAnalysisCategory, and 6 to 8 pair Analysis6 to Analysis8 with
        /// TSAnalysisCategory. The names are literals rather than built from those constants, so a
        /// caption change must be made here as well.
        /// </summary>
        internal static string GetExportFileName(int CurrAnalysis)
        {
            // Stays empty for any index without a case, and that empty string is what the caller
            // receives.
            var filename = string.Empty;
            switch (CurrAnalysis)
            {
                case 0:
                    filename = "交易特征_时点时段分析";
                    break;
                case 1:
                    filename = "财务特征_时点时段分析";
                    break;
                case 2:
                    filename = "收益特征_时点时段分析";
                    break;
                case 3:
                    filename = "风险特征_时点时段分析";
                    break;
                case 4:
                    filename = "风险收益比_时点时段分析";
                    break;
                case 5:
                    filename = "指数成份_时点时段分析";
                    break;
                case 6:
                    filename = "交易特征_时间序列分析";
                    break;
                case 7:
                    filename = "财务特征_时间序列分析";
                    break;
                case 8:
                    filename = "风险收益比_时间序列分析";
                    break;
            }
            return filename;
        }

        /// <summary>
        /// Opens a save dialog preset to the analysis's default name and to UserInfoDir. Only when
        /// the dialog returns OK does it write the whole grid with GridControl.ExportToXlsx;
        /// cancelling writes nothing.
        /// </summary>
        public static void ExportFile(GridControl grid, int CurrAnalysisIndex)
        {
            // A new dialog on each call, so nothing chosen in an earlier export carries over and
            // every export starts from the default name and folder.
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.Title = "Excel保存";
            fileDialog.Filter = "xls|*.xls|xlsx|*.xlsx";
            // Receives the full path from GetExportExcelFileName, so the dialog opens with that
            // folder and file name already filled in. The next line points InitialDirectory at the
            // same folder.
            fileDialog.FileName = GetExportExcelFileName(CurrAnalysisIndex);
            fileDialog.InitialDirectory = Authentication.UserInfoDir;
            // ShowDialog is modal and blocks until the user closes it, so this method has to be
            // called on the WinForms UI thread.
            if (DialogResult.OK == fileDialog.ShowDialog())
            {
                var filePath = fileDialog.FileName.ToString();
                grid.ExportToXlsx(filePath);
            }
        }
        #endregion
    }

}

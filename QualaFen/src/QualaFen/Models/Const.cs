/*
 * Holds constants and lookup tables for the index module: icon settings, names of the index
 * tables, file dialog filters, and dictionaries keyed by IndexCategory. For each category these
 * dictionaries give a description, labels for the weighting rules, and a rule-editing control. The
 * control map keeps a single control instance per category, created once when the class is
 * initialized and shared by all users. Static initializers run in textual order, so
 * NamespacePathStr must stay below App, which it reads.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using CyriTo;
using RenviLin;
using QualaFen.CustomControls.Controls;

namespace QualaFen.Models
{
    public sealed class Const
    {
        /// <summary>
        /// Resolved once during the type's static initialization and reused by every member that
        /// reads it.
        /// </summary>
        public static readonly IApp App = ServiceHelper.GetService<IApp>();
        public static readonly Size ImgSize = new System.Drawing.Size(16, 16);
        public static readonly string NamespacePathStr = App.Resource.GetString("FM_App_NameSpace");

        public const string ImgFileName = "icon2.png";
        public const string TreeNodeBelong2CategoryFalg = "1";
        public const string TreeNodeCategoryField = "Category";
        public const string TreeNodeEntiryField = "Entity";
        public const string TreeNodeIDField = "ID";
        /// <summary>
        /// Repeats the text of ModuleName instead of referring to it, so keep the two in sync if
        /// either one changes.
        /// </summary>
        public static readonly string SavePath = Path.Combine(Authentication.UserInfoDir, "PelriVex.FM.Index");

        #region Name of DB Table
        /// <summary>
        /// 指数目录树
        /// </summary>
        public const string IndexTreeSourceName = "ISPE_BLOCKTREE";
        /// <summary>
        /// 指数分类节点
        /// </summary>
        public const string IndexGroupNodeSourceName = "ISPE_FENLEIJIEDIAN";
        /// <summary>
        /// 指数进出记录表
        /// </summary>
        public const string IndexInOurRecSourceName = "ISPE_JINCHUJL";
        /// <summary>
        /// 指数历史靠档权重表
        /// </summary>
        public const string IndexHistoryWeight = "ISPE_LISHICFQZ";
        /// <summary>
        /// 指数值
        /// </summary>
        public const string IndexDataSourceName = "ISPE_ZHISHUSHUJU";
        /// <summary>
        /// 指数属性表
        /// </summary>
        public const string IndexPropertySourceName = "ISPE_ZHISHUSHUXING";
        /// <summary>
        /// 指数最新成份表
        /// </summary>
        public const string IndexLastComponentSourceName = "ISPE_ZUIXINCF";
        #endregion

        #region BindTypeFollowDll
        /// <summary>
        /// 与Entity动态库绑定
        /// </summary>
        public const string BindTypeEntityName = Const.TreeNodeEntiryField;
        /// <summary>
        /// 与Category动态库绑定
        /// </summary>
        public const string BindTypeCategoryName = Const.TreeNodeCategoryField;
        
        #endregion

        #region const string about file save and import filter
        public const string ModuleName = "PelriVex.FM.Index";
        /// <summary>
        /// Save dialogs offer only the .xls format.
        /// </summary>
        public const string SaveFileFilter = "Microsoft Excel Files(*.xls)|*.xls";
        /// <summary>
        /// Label and pattern alternate, separated by pipes; the first pair, all files, is the one a
        /// dialog selects by default.
        /// </summary>
        public const string ImportFileFilter = "所有文件(*.*)|*.*|文本文件(*.txt)|*.txt|CSV文件(*.csv)|*.csv|Excel文件(*.xls)|*.xls|Excel工作表(*.xlsx)|*.xlsx";
        /// <summary>
        /// Starts with a backslash, which makes it a rooted path, so Path.Combine(dir,
        /// ImportFileDirect) would drop dir; append it to a base directory as a string instead.
        /// </summary>
        public const string ImportFileDirect = "\\data\\PelriVex.FM.Index";
        #endregion

        /// <summary>
        /// 指数分类描述
        /// </summary>
        public static readonly Dictionary<IndexCategory, string> IndexCategoryDescDic
            = new Dictionary<IndexCategory, string>() {
            { IndexCategory.WeightNumIndex,"*权数类指数：该类指数的计算是根据指数成份参与指数计算的权数以及价格来计算指数点位的一种指数计算方式。这类指数是目前市场类指数的常用计算方式，上证综合、沪深300等指数都是采用此类计算方法。" },
            { IndexCategory.WeightPercentIndex,"*权重类指数：该类指数的计算是根据指数成份参与指数计算的权重以及成份的日涨跌幅来计算指数点位的一种指数计算方式。这类指数是目前市场上，基金业绩基准指数的常用计算方式"}
        };
        /// <summary>
        /// IndexCategory与WeightRule映射
        /// </summary>
        public static readonly Dictionary<IndexCategory, Dictionary<System.Enum, string>> IndexWeightTypesDic
            = new Dictionary<IndexCategory, Dictionary<System.Enum, string>> {
            {IndexCategory.WeightNumIndex, new  Dictionary<System.Enum, string>{
         { WeightNumRuleType.TotalShare, "总股本" },
            { WeightNumRuleType.TotalShareForSH, "总股本（上证综指规则）" },
            { WeightNumRuleType.CirculationOfCapital, "流通股本" },
            { WeightNumRuleType.SamePercentageShare, "等比例股数" },{ WeightNumRuleType.CustomShare, "自定义股数" }
        } },
        {IndexCategory.WeightPercentIndex,  new  Dictionary<System.Enum, string>{
        { WeightPercentRuleType.SamePercent, "等权重" }, { WeightPercentRuleType.CustomShare, "自定义权重" }}}
        };
        /// <summary>
        ///  指数类型与指数权重对应关系
        /// </summary>
        public static Dictionary<IndexCategory, RuleZoneControlBase> DicIndexRuleControl =
          new Dictionary<IndexCategory, RuleZoneControlBase> {
            { IndexCategory.WeightNumIndex, new WeightNumRuleZone()},
            {IndexCategory.WeightPercentIndex,new WeightPercentRuleZone()}
        };

        /// <summary>
        /// Maps a series display name to a code string; reading a name that is not listed with the
        /// indexer throws KeyNotFoundException, so use TryGetValue for names that may be missing.
        /// </summary>
        public static readonly Dictionary<string, string> DicMarketCodeMaaping = new Dictionary<string, string>
        {
            {"上证系列指数","15"},{"中证系列指数","16"},{"上证A股指数","2"},
            {"上证B股指数","3"},{"深证A股指数","6"},{"深证B股指数","7"}
        };
    }
}

/*
 * Maps fixed module flag strings to their display captions, and module names to a ModuleType.
 * Keeping the captions in one place makes all modules use the same naming.
 */
using System;

namespace PelveNor.Comm
{
    /// <summary>
    /// 软件模块的助手类
    /// </summary>
    /// <remarks>
    /// 该类主要为了统一约束所有模块的命名
    /// </remarks>
    public sealed class ModuleHelper
    {
        #region Module Const
        /// <summary>
        /// These constants are the captions that GetModuleCaption returns.
        /// </summary>
        private const string FundFilterModule = "基金筛选";
        private const string StkFilterModule = "股票筛选";
        private const string NotesFilterModule = "债券筛选";

        private const string StkViewModule = "股票数据浏览器";
        private const string FundViewModule = "基金数据浏览器";
        private const string FutureViewModule = "期货数据浏览器";
        private const string NotesViewModule = "债券数据浏览器";
        private const string FinancialCompare = "财务比较";
        private const string IndexFileterModule = "指数数据浏览器";
        #endregion


        /// <summary>
        /// Flags are matched exactly and case-sensitively. Any unknown flag, including null, falls
        /// to the default and returns the stock browser caption; for example, "stockbrowser" in
        /// lower case gets the default caption, not its own case.
        /// </summary>
        public static string GetModuleCaption(string flag)
        {
            string strName = string.Empty;
            switch (flag)
            {
                case "StockFiter":
                    strName = StkFilterModule;
                    break;
                case "FundFiter":
                    strName = FundFilterModule;
                    break;
                case "BondFiter":
                    strName = NotesFilterModule;
                    break;
                case "StockBrowser":
                    strName = StkViewModule;
                    break;
                case "FundBrowser":
                    strName = FundViewModule;
                    break;
                case "BondBrowser":
                    strName = NotesViewModule;
                    break;
                case "FutureBrowser":
                    strName = FutureViewModule;
                    break;
                case "FinancialCompare":
                    strName = FinancialCompare;
                    break;
                case "IndexBrowser":
                    strName = IndexFileterModule;
                    break;
                default:
                    // The default shares its result with "StockBrowser", so a misspelled flag
                    // cannot be told apart from that one.
                    strName = StkViewModule;
                    break;
            }
            return strName;
        }

        /// <summary>
        /// 根据模块名称获取模块类型
        /// </summary>
        /// <param name="moduleName"></param>
        /// <returns></returns>
        public static ModuleType GetModuleTypeByName(string moduleName)
        {
            // A null name throws here, before the switch. Every non-null name returns
            // ModuleType.StockBrowser, whether it matches the case or not.
            switch (moduleName.ToUpper())
            {
                case "STOCKBROWSER":
                    return ModuleType.StockBrowser;
            }
            return ModuleType.StockBrowser;
        }
    }

}

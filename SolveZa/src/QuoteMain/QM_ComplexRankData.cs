using System.Windows.Forms;
using LorreNor;
using SolveZa.Base;


namespace SolveZa.QuoteMain
{
    /// <summary>
    /// 委比委比结构
    /// </summary>
    internal struct QM_ComplexRankData
    {
        /// <summary>
        /// 代码
        /// </summary>
        public int Code;

        /// <summary>
        /// 股票代码
        /// </summary>
        public string StockCode;

        /// <summary>
        /// 股票名称
        /// </summary>
        public string StockName;

        /// <summary>
        /// 最新价
        /// </summary>
        public string NowPrice;
        /// <summary>
        /// 委比
        /// </summary>
        public string RankData;
    }
}

using System.Windows.Forms;
using System.Drawing.Drawing2D;
using LorreNor;
using SolveZa.TrendWidgets;
using SolveZa.TrendWidgetsUpdate;

namespace SolveZa.TrendWidgetsUpdate
{
    /// <summary>
    /// The chart-type of plugin
    /// </summary>
    public enum ChartType : int
    {
        /// <summary>
        /// Main chart
        /// </summary>
        Main = 1,
        /// <summary>
        /// Quote
        /// </summary>
        Quote = 2,
    }

    /// <summary>
    /// 买卖盘呈现方式
    /// </summary>
    public enum EntrustedState : int
    {
        /// <summary>
        /// 标准
        /// </summary>
        Standard = 0,
        /// <summary>
        /// 全部
        /// </summary>
        Full = 1,
        /// <summary>
        /// 隐藏
        /// </summary>
        Hide = 2,
    }
}

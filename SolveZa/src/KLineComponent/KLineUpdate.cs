using System.Windows.Forms;
using System.Drawing.Drawing2D;
using LorreNor;
using SolveZa.KLineComponent;

namespace SolveZa.KLineComponent
{
    /// <summary>
    /// 主图类型
    /// </summary>
    public enum MainChartType : int
    {
        /// <summary>
        ///  K线图
        /// </summary>
        LineCandle = 1,
        /// <summary>
        /// 美国线
        /// </summary>
        LineUSA = 2,
        /// <summary>
        /// 收盘价线
        /// </summary>
        LineClosing = 3,
    }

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
        /// Quote chart
        /// </summary>
        Quote = 2,
    }

    /// <summary>
    /// 指标坐标的类型
    /// </summary>
    public enum CoordType : int
    {
        /// <summary>
        /// 普通坐标系,等比例
        /// </summary>
        Normal = 1,
        /// <summary>
        /// 对数坐标系
        /// </summary>
        Logarithmic = 2,
        /// <summary>
        /// 百分比坐标系
        /// </summary>
        Percentage = 3,
    }
}

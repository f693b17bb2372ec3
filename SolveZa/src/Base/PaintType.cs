using System.Windows.Forms;
using LorreNor;

namespace SolveZa.Base
{
    /// <summary>
    /// 绘制类型
    /// </summary>
    public enum PaintType
    {
        /// <summary>
        /// Redraw every canvas.
        /// </summary>
        All = 0, //全部绘制
        /// <summary>
        /// Redraw one canvas, including its background.
        /// </summary>
        SingleChart = 1, //单个画布绘制
        SingleChartForeground = 2, //单个画布（前景）绘制
    }
}


namespace PelveNor.AnalysisEvent
{
    /// <summary>
    /// 工具条事件
    /// </summary>
    public class ToolManagerCustomEvent
    {

        /// <summary>
        /// 显示或隐藏统计
        /// </summary>
        /// <param name="flag">显示或者隐藏统计的标记</param>
        public delegate void ShowOrHide_Statistics(bool flag);

        /// <summary>
        /// 显示表格全屏
        /// </summary>
        /// <param name="flag">全屏显示的标记</param>
        public delegate void FullScreen_Grid(bool flag);
    }
}

namespace SolveZa.Base
{
    /// <summary>
    /// 小图的面板数：分时、小K线按“价格 + 成交量”两个面板画（CreateTrendInstance 的 hPanelCount，
    /// TinyKlineContainerConstructor 的图个数）。
    /// </summary>
    public static class KlineCycle
    {
        /// <summary>价格面板加成交量面板</summary>
        public const int MixMinute = 2;
    }
}

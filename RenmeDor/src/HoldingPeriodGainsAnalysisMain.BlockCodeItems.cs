using LanraVel;

namespace RenmeDor
{
    public partial class HoldingPeriodGainsAnalysisMain
    {
        /// <summary>
        /// 选券时导入窗口的板块类别。
        /// </summary>
        private static class BlockCodeItems
        {
            /// <summary>持有期分析的券：债券板块</summary>
            public const EBlockCategory CWHot = EBlockCategory.Bond;
        }
    }
}

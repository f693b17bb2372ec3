using DalsaVexDataCore;

namespace SolveZa.ReportForm
{
    /// <summary>
    /// 行情页对自选股板块的操作：当前显示的自选股板块、在板块里调整成员顺序（存回自选股文件）。
    /// </summary>
    public static class BlockService
    {
        /// <summary>行情页当前显示的自选股板块（不在自选股页时为空串）</summary>
        public static string CurrentCustomBlockID = string.Empty;

        /// <summary>把板块成员 instrument（EmCode）移到第 index 位</summary>
        public static bool MoveBlockDetails(string blockId, string instrument, int index)
        {
            return DataCenterCore.CreateInstance().MoveUserSecurity(blockId, instrument, index);
        }
    }
}

/*
 * Two callback delegate types that receive collapse event data, plus a two-state enum for whether
 * a directory tree shows all folders collapsed or expanded.
 */
namespace GalraNix.Globals
{
    public delegate void CollapsingHandler(CollapsingEventArgs collArgs);

    /// <param name="collArgs">事件相关数据</param>
    public delegate void WinformCollapsingHandler(WinformCollapsingEventArgs collArgs);

    

    public enum ContractionState
    {
        /// <summary>
        /// 目录树折叠所有文件夹
        /// </summary>
        Collapsed,

        /// <summary>
        /// 目录树展开所有文件夹
        /// </summary>
        Expansion
    }
}

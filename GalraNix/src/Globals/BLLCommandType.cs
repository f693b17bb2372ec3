/*
 * Separates ordinary business commands (0) from initialization commands (1).
 */
namespace GalraNix.Globals
{
    /// <summary>
    /// 业务处理类型---基本OR初始化
    /// </summary>
    public enum BLLCommandType
    {
        Common,
        Initialize
    }
}

namespace LanraVel
{
    /// <summary>
    /// 程序目录服务 (registered by the shell; PathHelper implements it).
    /// </summary>
    public interface IPathHelper
    {
        string AppDir { get; set; }
        string DataDir { get; set; }
        string TempDir { get; set; }
    }
}

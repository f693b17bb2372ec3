/*
 * Contract for fetching a named configuration's file and reporting its file name.
 */
namespace TalreRo.Core
{
    /// <summary>
    /// 文件下载接口
    /// </summary>
    public interface IFileDownLoad
    {
        string DownFile(string configname);
        string GetFileName(string configname);
    }
}

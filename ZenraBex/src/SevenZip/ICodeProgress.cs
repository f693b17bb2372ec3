/*
 * Declares a progress callback that receives input and output sizes as long values.
 */
namespace ZenraBex.SevenZip
{

    /// <summary>
    /// 定义一个接口获取信息
    /// </summary>
    public interface ICodeProgress
    {
        void SetProgress(long inSize, long outSize);
    };
}

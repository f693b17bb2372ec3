namespace LanraVel
{
    /// <summary>
    /// 页面标记接口: a form's Page property of this type is handed to TaskWorker.
    /// </summary>
    public interface IPage
    {
    }
}

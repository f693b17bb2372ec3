namespace ZenraBex
{
    /// <summary>
    /// 查询回调 
    /// </summary>
    /// <param name="response">响应</param>
    /// <returns>事件返回处理对象，如向服务器更新服务器等</returns>
    public delegate object QueryCallBackEventHandler(IResponse response);
}

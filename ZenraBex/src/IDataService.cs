namespace ZenraBex
{  
    /// <summary>
    /// 接收传入的request 字节数组,返回字节数组response
    /// 如果过连接中断,或出错返回空
    /// </summary>
    public interface IDataService
    {
        /// <summary>
        /// 获取当前请求的响应流
        /// </summary>
        /// <param name="request">请求流</param>
        /// <returns>响应流</returns>
        byte[] GetResponseStream(byte[] request);
    }
}

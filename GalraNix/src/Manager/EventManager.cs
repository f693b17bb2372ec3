/*
 * Declares the callback types that report when background data service requests finish or fail.
 */
#region

using GalraNix.Entity;

#endregion

namespace GalraNix.Manager
{
    #region

    /// <summary>
    /// 全部后台数据服务请求完成(用于全部数据加载完成之后的界面处理)
    /// </summary>
    public delegate void AllServicesCompletedEventHandler();

    /// <summary>
    /// 一个后台数据服务请求完成(单个数据加载完成的界面处理)
    /// </summary>
    /// <param name="userInfo"></param>
    public delegate void ServiceCompletedEventHandler(OfficeUserInfo userInfo);

    /// <summary>
    /// Same signature as ServiceCompletedEventHandler, receiving the OfficeUserInfo for a failed
    /// request.
    /// </summary>
    public delegate void ServiceErrorEventHandler(OfficeUserInfo userInfo);

    #endregion
}

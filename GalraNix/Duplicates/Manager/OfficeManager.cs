using GalraNix.Entity;
using GalraNix.Globals;
using LanraVel;

namespace GalraNix.Manager
{
    /// <summary>
    /// 事件处理委托，http返回异常
    /// </summary>
    public delegate void ServiceErrorEventHandler(OfficeUserInfo userInfo);
    /// <summary>
    /// 事件处理委托，http返回正常
    /// </summary>
    public delegate void ServiceCompletedEventHandler(OfficeUserInfo  userInfo);
    /// <summary>
    /// 事件处理委托 异步操作正确执行完后的回调
    /// </summary>
    public delegate void AllServicesCompletedEventHandler();
}

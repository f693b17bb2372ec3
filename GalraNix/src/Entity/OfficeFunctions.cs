using System.Collections.Generic;
using LanraVel;

namespace GalraNix.Entity
{
    #region 分类
    /// <summary>
    /// 登录状态
    /// </summary>
    public enum LoginStatues : byte
    {
        /// <summary>
        /// 未登录
        /// </summary>
        NotLogined,
        /// <summary>
        /// 登录中
        /// </summary>
        Logining,
        /// <summary>
        /// 已经登录
        /// </summary>
        AlreadyLogined,
        /// <summary>
        ///  已经拒绝登录
        /// </summary>
        RefusedLogin
    }
    #endregion

    /// <summary>
    /// 任务函数类
    /// </summary>
    /// <param name="arg"></param>
    /// <returns></returns>
    public delegate System.Collections.Generic.List<ObjectParamter> FunctionInvoker(string arg);

    /// <summary>
    /// 用户登陆插件状态
    /// </summary>
    public enum em_LoginState
    {
        /// <summary>
        /// 登录(登录插件可用)
        /// </summary>
        LoginOn,
        /// <summary>
        /// 正在登录
        /// </summary>
        Logining,
        /// <summary>
        /// 正在退出(退出插件不可用)
        /// </summary>
        LogingOut,
        /// <summary>
        /// 登录异常
        /// </summary>
        LoginException
    };
}

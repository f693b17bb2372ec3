namespace GalraNix.Enumerate
{
    /// <summary>
    /// The result of a login attempt, with Cancel kept apart from failure.
    /// </summary>
    public enum LoginStatus
    {
        /// <summary>
        /// 登录成功
        /// </summary>
        LoginSuccess,
        /// <summary>
        /// 登录失败
        /// </summary>
        LoginFailed,
        
        /// <summary>
        /// 取消登录
        /// </summary> 
        Cancel
    }
}

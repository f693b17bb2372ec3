using System;

namespace LanraVel
{
    /// <summary>
    /// 连接服务器失败 (HttpHelper wraps a WebException into it, naming the url).
    /// </summary>
    [Serializable]
    public class ServerConnectException : Exception
    {
        public ServerConnectException(string url)
            : base("无法连接服务器:" + url)
        {
        }
    }
}

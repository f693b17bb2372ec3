using System.Collections.Generic;

namespace AlnoRa
{
    /// <summary>
    /// 页面之间一次性传递的值（如指数页把自选股代码列表交给个股页），按名字存取，取用方用后删除
    /// </summary>
    public static class AppSession
    {
        private static readonly Dictionary<string, string> _sessions = new Dictionary<string, string>();

        /// <summary>没有时为 null</summary>
        public static string GetSession(string name)
        {
            lock (_sessions)
            {
                string value;
                return _sessions.TryGetValue(name, out value) ? value : null;
            }
        }

        public static void RemoveSession(string name)
        {
            lock (_sessions) { _sessions.Remove(name); }
        }
    }
}

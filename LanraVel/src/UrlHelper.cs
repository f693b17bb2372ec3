using System;

namespace LanraVel
{
    /// <summary>
    /// 模块地址(EM://key?name=value&amp;...)参数读取
    /// </summary>
    public static class UrlHelper
    {
        /// <summary>
        /// Value of the named query parameter (name matched ignoring case, value URL-decoded), or null
        /// when the url has no such parameter.
        /// </summary>
        public static string GetParamValue(string url, string name)
        {
            if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(name))
            {
                return null;
            }
            int start = url.IndexOf('?');
            foreach (string pair in url.Substring(start + 1).Split('&'))
            {
                int eq = pair.IndexOf('=');
                string key = eq < 0 ? pair : pair.Substring(0, eq);
                if (string.Equals(key, name, StringComparison.OrdinalIgnoreCase))
                {
                    return eq < 0 ? string.Empty : Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
                }
            }
            return null;
        }
    }
}

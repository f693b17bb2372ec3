using System;
using LanraVel;

namespace CyriTo
{
    /// <summary>
    /// 网络测试模式：ALL 经代理测试全部连接，Part 只报告当前连接
    /// </summary>
    public enum NetStateMode
    {
        ALL,
        Part,
    }

    /// <summary>
    /// 网络设置(temp\ServerTest.txt，逗号分隔：主站地址,主站端口,代理类型,代理地址,代理端口,用户名,密码,域,主站序号,网络服务商)
    /// </summary>
    public class NetModel
    {
        public string ServiceIP = string.Empty;
        public string ServicePort = string.Empty;
        public ServerVistorType ProxyType = ServerVistorType.NoSetProxy;
        public string ProxyIP = string.Empty;
        public string ProxyPort = string.Empty;
        public string UserName = string.Empty;
        public string UserPassWord = string.Empty;
        public string ProxyDomain = string.Empty;
        public string ServiceIndex = string.Empty;
        /// <summary>网络服务商(ServerList.json 的 Net)</summary>
        public string ServiceName = string.Empty;

        /// <summary>由文件内容填写；缺的字段留空，不认识的代理类型当作不用代理</summary>
        public void ToClass(string text)
        {
            string[] fields = (text ?? string.Empty).Trim().Split(',');
            string[] values = new string[10];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = i < fields.Length ? fields[i].Trim() : string.Empty;
            }
            ServiceIP = values[0];
            ServicePort = values[1];
            ServerVistorType type;
            ProxyType = Enum.TryParse(values[2], true, out type) && Enum.IsDefined(typeof(ServerVistorType), type) ? type : ServerVistorType.NoSetProxy;
            ProxyIP = values[3];
            ProxyPort = values[4];
            UserName = values[5];
            UserPassWord = values[6];
            ProxyDomain = values[7];
            ServiceIndex = values[8];
            ServiceName = values[9];
        }

        public override string ToString()
        {
            return string.Join(",", new string[] { ServiceIP, ServicePort, ProxyType.ToString(), ProxyIP, ProxyPort, UserName, UserPassWord, ProxyDomain, ServiceIndex, ServiceName });
        }
    }
}

/*
 * Loads and caches the list of TCP service endpoints from config/ServerList.json and picks an
 * endpoint for a service and network type. On the first access to ServerList, the JSON is read
 * once. If temp/ServerDefaultPort.txt holds a remembered port, that port replaces every entry's
 * port, and the backup ports from the XML setting are passed to ClientConfig. SetDefaultPort and
 * SetServersPort change the remembered port and the cached entries. The cached list is never
 * reloaded, so later edits to the JSON are not seen.
 */
using EmSocketClient;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;

namespace DorsaTec
{
    /// <summary>
    /// 数服务通道管理,从配置文件 config/ServerList.json
    /// </summary>
    public class ServiceAddressManager
    {
        private const string ServerListFileName = "ServerList.json";
        private const string DefaultPortFileName = "ServerDefaultPort.txt";

        /// <summary>
        /// Filled once, under LockObj, by ServerList; all lookups and port changes work on these
        /// same entity objects.
        /// </summary>
        private static List<TcpServerEntity> _serverList;

        private static object LockObj = new object();

        private static string NetConditionPath
        {
            get
            {
                return EmConfigManager.GetPath("config", NetConditionFileName);
            }
        }

        /// <summary>
        /// 判断端口列表文件是否存在
        /// </summary>
        public static bool ExistNetConditionFile() { return File.Exists(NetConditionPath); }

        private const string NetConditionFileName = "ServerListPort.xml";

        private static List<int> lsBackUpPort = null;

        public static List<int> LsBackUpPort
        {
            get
            {
                // Read once and cached; an empty list is cached too, so the setting is not read
                // again even if it was missing.
                if (lsBackUpPort == null)
                    lsBackUpPort = GetBckPorts();
                return lsBackUpPort;
            }
        }

        private static List<int> GetBckPorts()
        {
            List<int> bckPort = new List<int>();
            try
            {
                // The BackUpPort node value is expected as comma-separated integers; for example,
                // "8001,8002" gives [8001, 8002].
                string value = XmlHelper.GetSingleNodeValue(NetConditionFileName, "BackUpPort");
                if (!string.IsNullOrEmpty(value))
                {
                    string[] values = value.Split(',');
                    foreach (string item in values)
                    {
                        // A non-numeric item ends parsing, and the catch returns the ports added
                        // before it, so "8001,x,8003" yields [8001].
                        int bckValue = Convert.ToInt32(item);
                        bckPort.Add(bckValue);
                    }
                }
                return bckPort;
            }
            catch { return bckPort; }
        }

        private static string DefaultPortPath
        {
            get
            {
                return EmConfigManager.GetPath("temp", DefaultPortFileName);
            }
        }

        /// <summary>
        /// 获取默认的端口
        /// </summary>
        /// <returns></returns>
        public static bool ExistDefaultPort(ref int port)
        {
            try
            {
                // A missing, empty or unparsable file returns false and leaves port untouched; the
                // text is trimmed first, so "9000" followed by a newline gives 9000.
                if (!File.Exists(DefaultPortPath))
                    return false;

                string portStr = File.ReadAllText(DefaultPortPath);
                if (string.IsNullOrEmpty(portStr))
                    return false;
                port = Convert.ToInt32(portStr.Trim());
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// 设置默认的端口
        /// </summary>
        /// <param name="port"></param>
        public static void SetDefaultPort(int port)
        {
            try
            {
                // Write errors are ignored, so a failed save only means the port is not remembered
                // for the next load.
                File.WriteAllText(DefaultPortPath, port + "");
            }
            catch { }
        }

        /// <summary>
        ///  服务列表
        /// </summary>
        public static List<TcpServerEntity> ServerList
        {
            get
            {
                lock (LockObj)
                {
                    // The lock lets only the first caller load the file; a missing or invalid JSON
                    // file throws here and leaves the cache null, so the next access tries again.
                    if (_serverList == null)
                       _serverList = GetServers();
                }
                return _serverList;
            }
        }
        private static List<TcpServerEntity> GetServers()
        {
            string configPath = EmConfigManager.GetPath("config", ServerListFileName);
            string configJson = File.ReadAllText(configPath);
            List<TcpServerEntity> listServers = JsonConvert.DeserializeObject<List<TcpServerEntity>>(configJson);

            int port = 0;
            // A stored default port overrides the port of every server entry, whatever each entry
            // had in the JSON.
            if (ExistDefaultPort(ref port))     //如果存在找到的最合适的服务端口,进行地址替换
            {
                foreach (TcpServerEntity item in listServers)
                {
                    item.Port = port;
                }
            }
            // A side effect of the first load: the backup port list is handed to ClientConfig.
            ClientConfig.LsPorts = LsBackUpPort;        //设置备用端口
            return listServers;
        }

        public static List<TcpServerEntity> GetServers(int netType)
        {
            // Returns a new list, but its entries are the shared cached objects, so changing them
            // changes ServerList.
            return ServerList.FindAll(ent => { return ent.Net == netType; });
        }

        public static List<TcpServerEntity> GetServers(int netType, int serviceGroup)
        {
            return ServerList.FindAll(ent =>
            {
                return ent.Net == netType && ent.ServiceGroup == serviceGroup;
            });
        }

        /// <summary>
        /// 获取可以服务端口(先严格匹配查找服务;若查找不成功,宽松匹配(相同地址的服务均可),若宽松匹配找不到则,匹配客户的端直接找到所有服务端)
        /// </summary>
        /// <param name="serviceType">服务类型</param>
        /// <param name="netType">网络类型</param>
        /// <returns></returns>
        public static TcpServerEntity GetServer(TcpService serviceType, int netType)
        {
            try
            {
                // Three passes over ServerList: exact Net and Type, then the same Type with the
                // same tens group of Net, then any entry of that Type; in each pass, the first
                // match in list order wins.
                TcpServerEntity entSerer = ServerList.Find(ent => { return ent.Net == netType && ent.Type == serviceType; });
                if (entSerer == null)
                {
                    entSerer = ServerList.Find(ent =>
                    {
                        // Integer division groups network types by tens; for example, netType 21
                        // matches an entry with Net 23, since both give 2, but not one with Net
                        // 31.
                        return ent.Type == serviceType && ent.Net / 10 == netType / 10;
                    });
                    if (entSerer == null)
                    {
                        entSerer = ServerList.Find(ent =>
                        {
                            return ent.Type == serviceType;
                        });
                        // The lookup fails, with TcpRequestIllegal, only when no entry has this
                        // service type at all.
                        if (entSerer == null)
                            throw new EmQueryException(EmErrorType.TcpRequestIllegal, "未能获取到指定服务地址");
                    }
                }
                return entSerer;
            }
            catch { throw; }
        }

        /// <summary>
        /// 设置业务服务端口号
        /// </summary>
        /// <param name="port"></param>
        public static void SetServersPort(int port)
        {
            // Changes the shared cached entries in place, loading the list first if needed; unlike
            // SetDefaultPort, nothing is written to the default-port file.
            foreach (TcpServerEntity item in ServerList)
            {
                item.Port = port;
            }
        }
    }
}

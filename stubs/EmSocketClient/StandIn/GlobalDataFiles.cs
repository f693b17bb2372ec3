// Stand-in for the product's data-server transport (EmSocketClient), which cannot be had here.
// The global data file server: a small HTTP/1.0 server at the address RepairPath names in
// config\appsetting.xml (http://127.0.0.1:<port>/GloabData/, this machine only), which is where the
// data host downloads the global data from. It is started (or moved when that address changes) at
// sign-in and by the global data service's messages. It answers GET .../newest.txt with the current
// package version and GET .../<version>/full.zip (or copy.zip) with the package of GlobalData;
// anything else is 404.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

namespace EmSocketClient.StandIn
{
    internal static class GlobalDataFiles
    {
        private static readonly object Lock = new object();
        private static TcpListener listener;

        /// <summary>The address last read (host:port), served or failed.</summary>
        private static string endpoint;
        /// <summary>The config read last and its write time (read again only when it changes).</summary>
        private static string settingRead;
        private static DateTime settingTime;

        /// <summary>
        /// Serves at the RepairPath of the current config (this machine only); a changed address moves
        /// the server, an address that cannot be bound is tried once.
        /// </summary>
        public static void EnsureServing()
        {
            lock (Lock)
            {
                try
                {
                    string setting = EmConfigManager.GetPath("config", "appsetting.xml");
                    DateTime time = File.Exists(setting) ? File.GetLastWriteTimeUtc(setting) : DateTime.MinValue;
                    if (setting == settingRead && time == settingTime)
                        return;
                    settingRead = setting;
                    settingTime = time;
                    Uri repair = null;
                    if (File.Exists(setting))
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.Load(setting);
                        XmlElement x = doc.SelectSingleNode("//x[@key='RepairPath']") as XmlElement;
                        if (x != null)
                            Uri.TryCreate(x.GetAttribute("value"), UriKind.Absolute, out repair);
                    }
                    string address = repair == null ? null : repair.Host + ":" + repair.Port;
                    if (address == endpoint)
                        return;
                    if (listener != null)
                        listener.Stop();
                    listener = null;
                    endpoint = address;
                    IPAddress ip;
                    if (repair == null || repair.Scheme != Uri.UriSchemeHttp || !IPAddress.TryParse(repair.Host, out ip) || !IPAddress.IsLoopback(ip))
                    {
                        QueryLogger.LogInfo("全局数据文件服务替身：appsetting.xml 的 RepairPath 不是本机的 http 地址");
                        return;
                    }
                    TcpListener started = new TcpListener(ip, repair.Port);
                    started.Start();
                    listener = started;
                    new Thread(() => Accept(started)) { IsBackground = true, Name = "GlobalDataFiles" }.Start();
                }
                catch (Exception ex)
                {
                    QueryLogger.LogError("全局数据文件服务替身无法启动", ex);
                }
            }
        }

        private static void Accept(TcpListener server)
        {
            try
            {
                while (true)
                {
                    TcpClient client = server.AcceptTcpClient();
                    new Thread(() => Answer(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
                // stopped (the address moved)
            }
            catch (ObjectDisposedException)
            {
            }
            catch (InvalidOperationException)
            {
                // stopped before this thread waited again
            }
        }

        private static void Answer(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                    string[] request = (reader.ReadLine() ?? "").Split(' ');
                    while (!string.IsNullOrEmpty(reader.ReadLine()))
                    {
                    }
                    string[] path = request.Length > 1 ? Uri.UnescapeDataString(request[1].Split('?')[0]).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
                    byte[] body = null;
                    if (request[0] == "GET" && path.Length >= 1 && path[path.Length - 1] == "newest.txt")
                        body = Encoding.ASCII.GetBytes(GlobalData.Version);
                    else if (request[0] == "GET" && path.Length >= 2 && (path[path.Length - 1] == "full.zip" || path[path.Length - 1] == "copy.zip"))
                        body = GlobalData.Package(path[path.Length - 2]);
                    byte[] content = body ?? Encoding.ASCII.GetBytes("not found");
                    string head = (body != null ? "HTTP/1.0 200 OK" : "HTTP/1.0 404 Not Found") + "\r\nContent-Type: application/octet-stream\r\nContent-Length: "
                        + content.Length + "\r\nConnection: close\r\n\r\n";
                    byte[] headBytes = Encoding.ASCII.GetBytes(head);
                    stream.Write(headBytes, 0, headBytes.Length);
                    stream.Write(content, 0, content.Length);
                }
                catch (IOException)
                {
                }
                catch (Exception ex)
                {
                    QueryLogger.LogError("全局数据文件服务替身", ex);
                }
            }
        }
    }
}

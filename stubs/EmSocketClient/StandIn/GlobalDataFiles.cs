// Stand-in for the product's data-server transport (EmSocketClient), which cannot be had here.
// The global data file server: a small HTTP/1.0 server at the address of the ClientGlobal service
// in config\ServerList.json (this machine only), started (or moved when that address changes)
// with the requests the stand-in handles. It answers GET .../newest.txt with the current package version and
// GET .../<version>/full.zip (or copy.zip) with the package of GlobalData; anything else is 404.
// The data host finds it through RepairPath in config\appsetting.xml (http://127.0.0.1:<port>/GloabData/).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace EmSocketClient.StandIn
{
    internal static class GlobalDataFiles
    {
        private static readonly object Lock = new object();
        private static TcpListener listener;
        /// <summary>The ClientGlobal address last read (host:port), served or failed.</summary>
        private static string endpoint;
        /// <summary>The config read last and its write time (read again only when it changes).</summary>
        private static string listRead;
        private static DateTime listTime;

        /// <summary>
        /// Serves at the ClientGlobal address of the current config (this machine only); a changed
        /// address moves the server, an address that cannot be bound is tried once.
        /// </summary>
        public static void EnsureServing()
        {
            lock (Lock)
            {
                try
                {
                    string list = EmConfigManager.GetPath("config", "ServerList.json");
                    DateTime time = File.Exists(list) ? File.GetLastWriteTimeUtc(list) : DateTime.MinValue;
                    if (list == listRead && time == listTime)
                        return;
                    listRead = list;
                    listTime = time;
                    JToken server = File.Exists(list) ? JArray.Parse(File.ReadAllText(list)).FirstOrDefault(s => (string)s["Type"] == "ClientGlobal") : null;
                    string address = server == null ? null : (string)server["Host"] + ":" + (int)server["Port"];
                    if (address == endpoint)
                        return;
                    if (listener != null)
                        listener.Stop();
                    listener = null;
                    endpoint = address;
                    IPAddress ip;
                    if (server == null || !IPAddress.TryParse((string)server["Host"], out ip) || !IPAddress.IsLoopback(ip))
                    {
                        QueryLogger.LogInfo("全局数据文件服务替身：ServerList.json 中没有本机的 ClientGlobal 地址");
                        return;
                    }
                    TcpListener started = new TcpListener(ip, (int)server["Port"]);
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
            }
            catch (ObjectDisposedException)
            {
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

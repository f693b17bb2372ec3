// Stand-in for the product's data-server transport (EmSocketClient), which cannot be had here.
// The global data file server: a small HTTP/1.0 server at the address of the ClientGlobal service
// in config\ServerList.json (this machine only), started with the first request the stand-in
// handles. It answers GET .../newest.txt with the current package version and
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
        private static bool tried;

        /// <summary>Starts the server once (when the ClientGlobal address is on this machine).</summary>
        public static void EnsureServing()
        {
            lock (Lock)
            {
                if (tried)
                    return;
                tried = true;
                try
                {
                    string list = EmConfigManager.GetPath("config", "ServerList.json");
                    JToken server = File.Exists(list) ? JArray.Parse(File.ReadAllText(list)).FirstOrDefault(s => (string)s["Type"] == "ClientGlobal") : null;
                    IPAddress address;
                    if (server == null || !IPAddress.TryParse((string)server["Host"], out address) || !IPAddress.IsLoopback(address))
                    {
                        QueryLogger.LogInfo("全局数据文件服务替身：ServerList.json 中没有本机的 ClientGlobal 地址");
                        return;
                    }
                    listener = new TcpListener(address, (int)server["Port"]);
                    listener.Start();
                    new Thread(Accept) { IsBackground = true, Name = "GlobalDataFiles" }.Start();
                }
                catch (Exception ex)
                {
                    listener = null;
                    QueryLogger.LogError("全局数据文件服务替身无法启动", ex);
                }
            }
        }

        private static void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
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

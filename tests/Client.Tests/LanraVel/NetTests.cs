using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LanraVel;
using Xunit;

namespace Client.Tests.LanraVel
{
    public class NetTests
    {
        /// <summary>A loopback HTTP server that answers each request with its method, path+query and body.</summary>
        private static string Serve(int requests, out Thread worker)
        {
            int port = FreePort();
            string prefix = "http://127.0.0.1:" + port + "/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            worker = new Thread(() =>
            {
                for (int i = 0; i < requests; i++)
                {
                    HttpListenerContext ctx = listener.GetContext();
                    string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                    byte[] answer = Encoding.UTF8.GetBytes(ctx.Request.HttpMethod + " " + ctx.Request.Url.PathAndQuery + " " + body);
                    ctx.Response.KeepAlive = false;
                    ctx.Response.ContentLength64 = answer.Length;
                    ctx.Response.OutputStream.Write(answer, 0, answer.Length);
                    ctx.Response.Close();
                }
                listener.Stop();
            });
            worker.IsBackground = true;
            worker.Start();
            return prefix;
        }

        /// <summary>A loopback peer for one connection: reads the client's first message into heard (when given),
        /// sends each reply after a pause, waits holdMs and closes. Returns its port.</summary>
        private static int Peer(StringBuilder heard, int holdMs, params string[] replies)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Thread worker = new Thread(() =>
            {
                using (Socket s = listener.AcceptSocket())
                {
                    byte[] b = new byte[1024];
                    if (heard != null) heard.Append(Encoding.ASCII.GetString(b, 0, s.Receive(b)));
                    foreach (string reply in replies)
                    {
                        Thread.Sleep(300);
                        s.Send(Encoding.ASCII.GetBytes(reply));
                    }
                    Thread.Sleep(holdMs);
                }
                listener.Stop();
            });
            worker.IsBackground = true;
            worker.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        private static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        [Fact]
        public void GetAndPostCarryTheirParameters()
        {
            Thread worker;
            string url = Serve(2, out worker) + "api";

            string get = HttpHelper.GetResponseStringByGet(url, new Hashtable { { "code", "600000" } });
            string post = HttpHelper.GetResponseStringByPost(url, new Hashtable { { "name", "a b" } });

            Assert.Equal("GET /api?code=600000 ", get);
            Assert.Equal("POST /api name=a+b", post);
        }

        [Fact]
        public void GetAndDownloadEncodeTheirParameters()
        {
            Thread worker;
            string url = Serve(2, out worker) + "api";
            Hashtable parameters = new Hashtable { { "q", "a b&c=d" } };

            string get = HttpHelper.GetResponseStringByGet(url, parameters);
            string path = new FileDownloader().GetDownloadFile(url, parameters, "data", "f.txt", TestFiles.NewDir() + Path.DirectorySeparatorChar);

            foreach (string answer in new[] { get, File.ReadAllText(path) })
            {
                string query = answer.Split(' ')[1];
                Assert.Equal("a b&c=d", WebUtility.UrlDecode(query.Substring(query.IndexOf("?q=") + 3).Split('&')[0]));
            }
        }

        [Fact]
        public void DownloadReplacesAnEarlierCopy()
        {
            Thread worker;
            string url = Serve(1, out worker) + "file.txt";
            string cache = TestFiles.NewDir();
            Directory.CreateDirectory(Path.Combine(cache, "data"));
            File.WriteAllText(Path.Combine(cache, "data", "f.txt"), "old content that is longer");

            string path = new FileDownloader().GetDownloadFile(url, new Hashtable { { "v", "2" } }, "data", "f.txt", cache + Path.DirectorySeparatorChar);

            Assert.Equal("GET /file.txt?v=2 ", File.ReadAllText(path));
        }

        [Fact]
        public void ProxyConnectSignalsItsWaitHandleOnlyOnceDone()
        {
            HttpProxy pending = new HttpProxy(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp, IPAddress.Loopback, Peer(new StringBuilder(), 3000));
            IAsyncResult waiting = pending.BeginConnect("127.0.0.1", 80, null, null);
            Assert.False(waiting.AsyncWaitHandle.WaitOne(500));
            pending.Close();

            ManualResetEvent called = new ManualResetEvent(false);
            HttpProxy proxy = new HttpProxy(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp, IPAddress.Loopback,
                Peer(new StringBuilder(), 300, "HTTP/1.1 200 Connection established\r\n\r\n"));
            IAsyncResult done = proxy.BeginConnect("127.0.0.1", 80, ar => called.Set(), null);
            Assert.True(called.WaitOne(5000));
            Assert.True(done.AsyncWaitHandle.WaitOne(1000));
            proxy.EndConnect(done);
            proxy.Close();
        }

        [Fact]
        public void TcpClientConnectsThroughTheGivenProxy()
        {
            StringBuilder heard = new StringBuilder();
            int proxyPort = Peer(heard, 300, "HTTP/1.1 200 Connection established\r\n\r\n", "EMSuccess");
            int serverPort = FreePort();
            EMTcpClient client = new EMTcpClient(new IpAddressPort("127.0.0.1", serverPort));
            bool connected = false;
            client.OnConnectServSuccess += (s, e) => connected = true;

            client.Connect(new HttpProxy(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp, IPAddress.Loopback, proxyPort));

            Assert.True(connected);
            Assert.StartsWith("CONNECT 127.0.0.1:" + serverPort + " ", heard.ToString());
            client.CloseConnect();
        }

        [Fact]
        public void TcpClientReportsAServerThatClosesTheConnection()
        {
            int port = Peer(null, 300, "EMSuccess");
            EMTcpClient client = new EMTcpClient(new IpAddressPort("127.0.0.1", port));
            ManualResetEvent dropped = new ManualResetEvent(false);
            client.OnConnectException += (s, e) => dropped.Set();

            client.Connect("127.0.0.1", port, null);

            bool reported = dropped.WaitOne(5000);
            bool stillConnected = client.HaveConnected;
            client.CloseConnect();
            Assert.True(reported);
            Assert.False(stillConnected);
        }

        [Fact]
        public void UnreachableServerIsAConnectError()
        {
            string url = "http://127.0.0.1:" + FreePort() + "/";
            Assert.Throws<ServerConnectException>(() => HttpHelper.GetResponseStringByGet(url, null));
        }
    }
}

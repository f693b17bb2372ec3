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
        public void UnreachableServerIsAConnectError()
        {
            string url = "http://127.0.0.1:" + FreePort() + "/";
            Assert.Throws<ServerConnectException>(() => HttpHelper.GetResponseStringByGet(url, null));
        }
    }
}

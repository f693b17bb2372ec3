// Stand-in for the product's update server (the real one cannot be had here).
// A small HTTP/1.0 file server on 127.0.0.1 over one folder, answering GET and HEAD with the file at the URL path:
//   update/patchlist.xml, update/<patch>.zip   (RalraTo UpdateSettings.UpdatePath)
//   GloabData/newest.txt, GloabData/<ver>/full.zip   (RalraTo UpdateSettings.RepairPath)
//   reset.html   (RalraTo UpdateSettings.DownLoadPath)
//   Help/<manual>.pdf   (the add-in's 帮助 button, OfficeSettings HelpAddress; a blank placeholder page)
// By hand: UpdateServer.exe <folder> <port> [delay ms per 64 KB sent]; in tests: new Server(folder) takes a free port.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace UpdateServer
{
    public class Server : IDisposable
    {
        private readonly string root;
        private readonly TcpListener listener;
        private readonly int delay;

        public Server(string folder, int port = 0, int delay = 0)
        {
            root = Path.GetFullPath(folder);
            this.delay = delay;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        /// <summary>Base address ending in "/".</summary>
        public string Url
        {
            get { return "http://127.0.0.1:" + Port + "/"; }
        }

        private void Accept()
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
                // listener stopped
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Answer(TcpClient client)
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
                    string path = request.Length > 1 ? Uri.UnescapeDataString(request[1].Split('?')[0]).TrimStart('/') : "";
                    string file = Path.GetFullPath(Path.Combine(root, path));
                    bool found = file.StartsWith(root + Path.DirectorySeparatorChar) && File.Exists(file);
                    byte[] body = found ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("not found");
                    string head = (found ? "HTTP/1.0 200 OK" : "HTTP/1.0 404 Not Found") + "\r\nContent-Type: " + ContentType(file)
                        + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
                    byte[] headBytes = Encoding.ASCII.GetBytes(head);
                    stream.Write(headBytes, 0, headBytes.Length);
                    if (request[0] == "HEAD")
                    {
                        return;
                    }
                    for (int sent = 0; sent < body.Length; sent += 65536)
                    {
                        stream.Write(body, sent, Math.Min(65536, body.Length - sent));
                        Thread.Sleep(delay);
                    }
                }
                catch (IOException)
                {
                    // client went away
                }
            }
        }

        private static string ContentType(string file)
        {
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".html": return "text/html; charset=utf-8";
                case ".xml": return "text/xml; charset=utf-8";
                case ".txt": return "text/plain; charset=utf-8";
                case ".pdf": return "application/pdf";
                default: return "application/octet-stream";
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }

        public static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: UpdateServer.exe <folder> <port> [delay ms per 64 KB]");
                return;
            }
            Server server = new Server(args[0], int.Parse(args[1]), args.Length > 2 ? int.Parse(args[2]) : 0);
            Console.WriteLine("serving " + server.root + " at " + server.Url);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}

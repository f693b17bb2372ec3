// Stand-in for the add-in's template FTP server (cannot be had here): serves one folder to one user on 127.0.0.1,
// with the commands .NET's FtpWebRequest sends for download, upload, rename, delete and directory listing.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace FtpServer
{
    public sealed class FtpStandIn : IDisposable
    {
        private readonly TcpListener listener;
        private readonly string root;
        private readonly string user;
        private readonly string password;

        /// <summary>Serves root (the FTP "/") on 127.0.0.1:port (0 = any free port) to user/password.</summary>
        public FtpStandIn(string root, int port, string user, string password)
        {
            this.root = Path.GetFullPath(root);
            this.user = user;
            this.password = password;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        public void Dispose()
        {
            listener.Stop();
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream ns = client.GetStream())
            {
                var reader = new StreamReader(ns, Encoding.UTF8);
                var writer = new StreamWriter(ns, new UTF8Encoding(false)) { NewLine = "\r\n", AutoFlush = true };
                writer.WriteLine("220 template server stand-in");
                string givenUser = null, cwd = "/", renameFrom = null;
                bool loggedIn = false;
                TcpListener passive = null;
                try
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        int sp = line.IndexOf(' ');
                        string cmd = (sp < 0 ? line : line.Substring(0, sp)).ToUpperInvariant();
                        string arg = sp < 0 ? "" : line.Substring(sp + 1);
                        if (cmd == "USER") { givenUser = arg; writer.WriteLine("331 password please"); continue; }
                        if (cmd == "PASS")
                        {
                            loggedIn = givenUser == user && arg == password;
                            writer.WriteLine(loggedIn ? "230 logged in" : "530 login incorrect");
                            continue;
                        }
                        if (cmd == "QUIT") { writer.WriteLine("221 bye"); return; }
                        if (!loggedIn) { writer.WriteLine("530 not logged in"); continue; }
                        switch (cmd)
                        {
                            case "SYST": writer.WriteLine("215 UNIX Type: L8"); break;
                            case "OPTS": case "TYPE": case "MODE": case "STRU": case "NOOP": writer.WriteLine("200 ok"); break;
                            case "PWD": writer.WriteLine("257 \"" + cwd + "\""); break;
                            case "CWD":
                                string dir = Combine(cwd, arg);
                                if (Directory.Exists(Local(dir))) { cwd = dir; writer.WriteLine("250 ok"); }
                                else writer.WriteLine("550 no such directory");
                                break;
                            case "PASV":
                                if (passive != null) passive.Stop();
                                passive = new TcpListener(IPAddress.Loopback, 0);
                                passive.Start();
                                int p = ((IPEndPoint)passive.LocalEndpoint).Port;
                                writer.WriteLine("227 Entering Passive Mode (127,0,0,1," + (p / 256) + "," + (p % 256) + ")");
                                break;
                            case "SIZE":
                                string sizeFile = Local(Combine(cwd, arg));
                                writer.WriteLine(File.Exists(sizeFile) ? "213 " + new FileInfo(sizeFile).Length : "550 no such file");
                                break;
                            case "RETR":
                                string src = Local(Combine(cwd, arg));
                                if (!File.Exists(src)) { writer.WriteLine("550 no such file"); break; }
                                Transfer(writer, ref passive, data => { using (var fs = File.OpenRead(src)) fs.CopyTo(data); });
                                break;
                            case "STOR":
                                string dst = Local(Combine(cwd, arg));
                                if (!Directory.Exists(Path.GetDirectoryName(dst))) { writer.WriteLine("550 no such directory"); break; }
                                Transfer(writer, ref passive, data => { using (var fs = File.Create(dst)) data.CopyTo(fs); });
                                break;
                            case "NLST": case "LIST":
                                string listDir = Local(Combine(cwd, arg.StartsWith("-") ? "" : arg));
                                if (!Directory.Exists(listDir)) { writer.WriteLine("550 no such directory"); break; }
                                string names = string.Concat(Directory.GetFileSystemEntries(listDir).Select(e => Path.GetFileName(e) + "\r\n"));
                                Transfer(writer, ref passive, data => { byte[] b = Encoding.UTF8.GetBytes(names); data.Write(b, 0, b.Length); });
                                break;
                            case "DELE":
                                string del = Local(Combine(cwd, arg));
                                if (File.Exists(del)) { File.Delete(del); writer.WriteLine("250 deleted"); }
                                else writer.WriteLine("550 no such file");
                                break;
                            case "RNFR":
                                renameFrom = Local(Combine(cwd, arg));
                                writer.WriteLine(File.Exists(renameFrom) ? "350 ready" : "550 no such file");
                                break;
                            case "RNTO":
                                string to = Local(Combine(cwd, arg));
                                if (renameFrom == null || !File.Exists(renameFrom) || !Directory.Exists(Path.GetDirectoryName(to))) { writer.WriteLine("550 cannot rename"); break; }
                                if (File.Exists(to)) File.Delete(to);
                                File.Move(renameFrom, to);
                                renameFrom = null;
                                writer.WriteLine("250 renamed");
                                break;
                            default: writer.WriteLine("502 not implemented"); break;
                        }
                    }
                }
                catch (IOException) { }
                finally
                {
                    if (passive != null) passive.Stop();
                }
            }
        }

        private static void Transfer(StreamWriter writer, ref TcpListener passive, Action<Stream> work)
        {
            if (passive == null) { writer.WriteLine("425 use PASV first"); return; }
            writer.WriteLine("150 opening data connection");
            using (TcpClient data = passive.AcceptTcpClient())
            using (NetworkStream ds = data.GetStream())
            {
                work(ds);
            }
            passive.Stop();
            passive = null;
            writer.WriteLine("226 transfer complete");
        }

        private static string Combine(string cwd, string path)
        {
            path = Uri.UnescapeDataString(path ?? "");
            string full = path.StartsWith("/") ? path : cwd.TrimEnd('/') + "/" + path;
            var parts = new System.Collections.Generic.List<string>();
            foreach (string part in full.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (part == ".") continue;
                if (part == "..") { if (parts.Count > 0) parts.RemoveAt(parts.Count - 1); continue; }
                parts.Add(part);
            }
            return "/" + string.Join("/", parts);
        }

        private string Local(string ftpPath)
        {
            return Path.Combine(root, ftpPath.TrimStart('/').Replace('/', Path.DirectorySeparatorChar));
        }
    }
}

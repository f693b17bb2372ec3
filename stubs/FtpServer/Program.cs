// Stand-in for the add-in's template FTP server: FtpServer.exe <folder> [port] [user] [password]; runs until Enter.
using System;

namespace FtpServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            string root = args.Length > 0 ? args[0] : ".";
            int port = args.Length > 1 ? int.Parse(args[1]) : 21;
            using (var server = new FtpStandIn(root, port, args.Length > 2 ? args[2] : "template", args.Length > 3 ? args[3] : "template"))
            {
                Console.WriteLine("FTP stand-in on 127.0.0.1:" + server.Port + " serving " + root);
                Console.ReadLine();
            }
        }
    }
}

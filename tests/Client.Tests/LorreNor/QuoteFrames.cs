using System;
using System.IO;
using System.Text;
using LorreNor;

namespace Client.Tests.LorreNor
{
    /// <summary>Builds quote payloads the way the quote server writes them (12-byte header echoing the MsgId, then the body).</summary>
    internal static class QuoteFrames
    {
        /// <summary>
        /// Makes the test folder the program root (other tests register their own install folders), and points the
        /// connection at a closed port so that a quote server running on this machine does not answer the tests.
        /// </summary>
        public static void Isolate()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            global::CyriTo.ServiceHelper.Register<global::LanraVel.IPathHelper>(new global::LanraVel.PathHelper { AppDir = root });
            PathUtilities.RootPath = root;
            System.Net.Sockets.TcpListener free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            if (EmQTCP.ConnectManager.ServerPort == 18520)
            {
                EmQTCP.ConnectManager.ServerPort = port;
            }
        }

        public static byte[] Answer(DataPacket request, bool push, Action<BinaryWriter> body)
        {
            return Payload(request.Family, request.FunctionCode, request.MsgId, push, body);
        }

        public static byte[] Payload(byte family, int func, int msgId, bool push, Action<BinaryWriter> body)
        {
            using (MemoryStream bodyStream = new MemoryStream())
            using (BinaryWriter bw = new BinaryWriter(bodyStream))
            {
                body(bw);
                bw.Flush();
                using (MemoryStream ms = new MemoryStream())
                using (BinaryWriter w = new BinaryWriter(ms))
                {
                    DataPacket.WriteHeader(w, family, func, msgId, push ? DataPacket.FlagPush : (byte)0, (int)bodyStream.Length);
                    w.Write(bodyStream.ToArray());
                    w.Flush();
                    return ms.ToArray();
                }
            }
        }

        public static void Bar(BinaryWriter bw, int date, int time, float open, float high, float low, float close, long volume, double amount)
        {
            bw.Write(date);
            bw.Write(time);
            bw.Write(high);
            bw.Write(open);
            bw.Write(low);
            bw.Write(close);
            bw.Write(volume);
            bw.Write(amount);
            bw.Write(0L);
            bw.Write(0L);
            bw.Write(0f);
        }

        public static void GbkString(BinaryWriter bw, string s)
        {
            byte[] bytes = Encoding.GetEncoding("GBK").GetBytes(s);
            bw.Write((byte)bytes.Length);
            bw.Write(bytes);
        }
    }
}

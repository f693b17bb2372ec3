// Stand-in for the product's quote server, which cannot be had here.
// Serves the quote core's ConnectManager over TCP on this machine (frames of Wire.cs), answering from the made-up
// market (Market.cs). A clock replays today's minutes: every Step milliseconds it moves one minute on and pushes
// what changed to the requests that asked for pushes. Step 0 keeps the clock still (Tick moves it).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace QuoteServer
{
    /// <summary>One client connection: its pushes, and the way packets go back to it.</summary>
    public class Session
    {
        private readonly Stream stream;
        private readonly object writeGate = new object();
        private byte sequence;
        internal readonly List<Subscription> Subscriptions = new List<Subscription>();
        internal volatile bool Closed;

        internal Session(Stream stream)
        {
            this.stream = stream;
        }

        internal void Send(Frame frame)
        {
            if (Closed)
                return;
            try
            {
                lock (writeGate)
                {
                    byte[] bytes = frame.ToTransport(sequence++);
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
            catch (IOException)
            {
                Closed = true;
            }
            catch (ObjectDisposedException)
            {
                Closed = true;
            }
        }
    }

    public class Server : IDisposable
    {
        /// <summary>What the client expects first on a new connection.</summary>
        public const string Welcome = "EMSuccess";

        public readonly Market Market;
        private readonly Service service;
        private readonly List<Session> sessions = new List<Session>();
        private readonly List<TcpClient> clients = new List<TcpClient>();
        private readonly object gate = new object();
        private TcpListener listener;
        private Timer clock;

        /// <param name="point">today's minute point to start at (0 = 09:30, 240 = 15:00)</param>
        /// <param name="step">milliseconds per replayed minute; 0 = the clock moves only by Tick</param>
        public Server(MarketData data, int point = 0, int step = 0)
        {
            Market = new Market(data, point);
            service = new Service(Market);
            if (step > 0)
                clock = new Timer(_ => Tick(), null, step, step);
        }

        /// <summary>Starts listening on "host:port" (port 0 takes a free one) and returns the port.</summary>
        public int Listen(string address)
        {
            string[] parts = address.Split(':');
            listener = new TcpListener(IPAddress.Parse(parts[0]), parts.Length > 1 ? int.Parse(parts[1]) : 0);
            listener.Start();
            new Thread(Accept) { IsBackground = true, Name = "QuoteServer accept" }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        /// <summary>Moves the clock one minute on and pushes the changes; false once the day is over.</summary>
        public bool Tick()
        {
            lock (gate)
            {
                if (!Market.Advance())
                    return false;
                sessions.RemoveAll(s => s.Closed);
                foreach (Session session in sessions)
                    service.Push(session);
                return true;
            }
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    client.NoDelay = true;
                    new Thread(() => Serve(client)) { IsBackground = true, Name = "QuoteServer client" }.Start();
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

        private void Serve(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            Session session = new Session(stream);
            lock (gate)
            {
                sessions.Add(session);
                clients.Add(client);
            }
            try
            {
                byte[] welcome = Encoding.ASCII.GetBytes(Welcome);
                stream.Write(welcome, 0, welcome.Length);
                Frame frame;
                while ((frame = Frame.Read(stream)) != null)
                {
                    lock (gate)
                        service.Handle(session, frame);
                }
            }
            catch (IOException)
            {
            }
            catch (InvalidDataException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            finally
            {
                session.Closed = true;
                lock (gate)
                {
                    sessions.Remove(session);
                    clients.Remove(client);
                }
                client.Close();
            }
        }

        public void Dispose()
        {
            if (clock != null)
                clock.Dispose();
            if (listener != null)
                listener.Stop();
            lock (gate)
            {
                foreach (Session session in sessions)
                    session.Closed = true;
                foreach (TcpClient client in clients)
                    client.Close();
            }
        }
    }
}

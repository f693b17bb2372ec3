// Stand-in for Excel's real-time data (RTD) support: a cell =RTD(progId, server, topic1, ...) connects a topic of the
// RTD server registered under progId (ServerStart once per server, ConnectData once per distinct topic); when the server
// calls UpdateNotify the host waits Application.RTD.ThrottleInterval, calls RefreshData and recalculates the cells of the
// topics that changed. Heartbeat is asked every minute; ServerTerminate on close.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

namespace ExcelHost
{
    public sealed class RtdHost : IRTDUpdateEvent
    {
        sealed class Server
        {
            public string ProgId;
            public IRtdServer Instance;
        }

        sealed class Topic
        {
            public int Id;
            public Server Server;
            public object Value;
            public readonly List<Range> Cells = new List<Range>();
        }

        readonly ComRegistry registry;
        readonly ApplicationClass app;
        readonly Control ui;
        readonly Dictionary<string, Server> servers = new Dictionary<string, Server>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Topic> topics = new Dictionary<string, Topic>();
        readonly Dictionary<int, Topic> byId = new Dictionary<int, Topic>();
        readonly Timer throttle = new Timer();
        readonly Timer heartbeat = new Timer { Interval = 60000 };
        int nextId;
        DateTime lastRefresh = DateTime.MinValue;

        /// <summary>Raised on the UI thread after changed topics were written into their cells.</summary>
        public event EventHandler Refreshed;

        /// <param name="ui">A control of the host's UI thread (UpdateNotify may come from any thread).</param>
        public RtdHost(ComRegistry registry, ApplicationClass app, Control ui)
        {
            this.registry = registry;
            this.app = app;
            this.ui = ui;
            throttle.Tick += delegate { throttle.Stop(); Refresh(); };
            heartbeat.Tick += delegate { Heartbeat(); };
            heartbeat.Start();
        }

        /// <summary>Raised when a server cannot be started or a topic connected (the cell shows #VALUE!).</summary>
        public event Action<string> Failed;

        /// <summary>The worksheet function RTD(progId, server, topics...) for the calling cell.</summary>
        public object Rtd(object[] args, Range caller)
        {
            try { return Connect(args, caller); }
            catch (Exception ex)
            {
                var h = Failed;
                if (h != null) h("RTD: " + (ex.InnerException ?? ex).Message);
                throw;
            }
        }

        object Connect(object[] args, Range caller)
        {
            if (args.Length < 3 || !(args[0] is string)) return -2146826273; // #VALUE!
            var strings = args.Skip(2).Where(a => a != null && a != Type.Missing).Select(a => Convert.ToString(a)).ToArray();
            string progId = (string)args[0];
            string key = progId + "\u0001" + string.Join("\u0001", strings);
            Topic topic;
            lock (topics)
            {
                if (!topics.TryGetValue(key, out topic))
                {
                    Server server = GetServer(progId);
                    topic = new Topic { Id = ++nextId, Server = server };
                    Array a = strings.Cast<object>().ToArray();
                    bool getNew = true;
                    topic.Value = server.Instance.ConnectData(topic.Id, ref a, ref getNew);
                    topics[key] = topic;
                    byId[topic.Id] = topic;
                }
                if (caller != null && !topic.Cells.Any(c => c.Worksheet == caller.Worksheet && c.Row == caller.Row && c.Column == caller.Column))
                    topic.Cells.Add(caller);
            }
            return topic.Value;
        }

        Server GetServer(string progId)
        {
            Server s;
            if (servers.TryGetValue(progId, out s)) return s;
            var inst = (IRtdServer)registry.Create(progId);
            s = new Server { ProgId = progId, Instance = inst };
            servers[progId] = s;
            if (inst.ServerStart(this) <= 0) throw new InvalidOperationException("RTD server " + progId + " refused to start");
            return s;
        }

        /// <summary>Called by a server (any thread): new values are waiting.</summary>
        public void UpdateNotify()
        {
            if (ui.IsDisposed) return;
            ui.BeginInvoke((MethodInvoker)delegate
            {
                if (throttle.Enabled) return;
                double wait = app.RTD.ThrottleInterval - (DateTime.Now - lastRefresh).TotalMilliseconds;
                if (wait <= 0) Refresh();
                else { throttle.Interval = Math.Max(1, (int)wait); throttle.Start(); }
            });
        }

        /// <summary>RefreshData of every server, then the cells of the changed topics are calculated again.</summary>
        public void Refresh()
        {
            lastRefresh = DateTime.Now;
            var changed = new List<Range>();
            foreach (Server s in servers.Values.ToList())
            {
                int n = 0;
                Array data = s.Instance.RefreshData(ref n);
                if (data == null) continue;
                lock (topics)
                {
                    for (int i = 0; i < n; i++)
                    {
                        int id = Convert.ToInt32(data.GetValue(data.GetLowerBound(0), data.GetLowerBound(1) + i));
                        object value = data.GetValue(data.GetLowerBound(0) + 1, data.GetLowerBound(1) + i);
                        Topic t;
                        if (!byId.TryGetValue(id, out t)) continue;
                        t.Value = value;
                        changed.AddRange(t.Cells);
                    }
                }
            }
            lock (app.SyncRoot)
                foreach (Range cell in changed)
                {
                    try
                    {
                        object f = cell.Formula;
                        if (f is string && ((string)f).StartsWith("=")) cell.Formula = f; // entering it again calculates it
                    }
                    catch (Exception) { }
                }
            var h = Refreshed;
            if (h != null) h(this, EventArgs.Empty);
        }

        void Heartbeat()
        {
            foreach (Server s in servers.Values.ToList())
            {
                try { if (s.Instance.Heartbeat() != 1) UpdateNotify(); }
                catch (Exception) { }
            }
        }

        /// <summary>Disconnects every topic and ends every server (Excel closing).</summary>
        public void Terminate()
        {
            throttle.Stop();
            heartbeat.Stop();
            lock (topics)
            {
                foreach (Topic t in byId.Values) { try { t.Server.Instance.DisconnectData(t.Id); } catch (Exception) { } }
                topics.Clear(); byId.Clear();
            }
            foreach (Server s in servers.Values) { try { s.Instance.ServerTerminate(); } catch (Exception) { } }
            servers.Clear();
        }
    }
}
